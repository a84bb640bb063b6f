// Stand-in for the AutoCAD COM type library, namespaces Autodesk.AutoCAD.Interop and
// Interop.Common (not Autodesk code): the application and document objects that the plug-in reaches
// through Application.AcadApplication, and the pull-down menus it adds. The menu bar is kept here;
// the host shows it above the drawing (AcadStandIn.Host.MenuChanged) and a script lists it (@menu).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Autodesk.AutoCAD.Interop
{
    public interface IAcadApplication
    {
        AcadDocument ActiveDocument { get; set; }
        AcadApplication Application { get; }
        AcadMenuGroups MenuGroups { get; }
        AcadMenuBar MenuBar { get; }
        long HWND { get; }
        bool Visible { get; set; }
        string Caption { get; }
        void Update();
        void ZoomCenter(object center, double magnify);
        void ZoomExtents();
    }

    public interface IAcadDocument
    {
        string Name { get; }
        string FullName { get; }
        AcadApplication Application { get; }
        object GetVariable(string name);
        void SetVariable(string name, object value);
        void Activate();
        void SendCommand(string command);
        void Regen(int whichViewports);
    }

    /// <summary>The running application as COM hands it out (one object for the session).</summary>
    public partial class AcadApplication : IAcadApplication
    {
        internal static readonly AcadApplication Instance = new AcadApplication();
        readonly AcadMenuGroups groups = new AcadMenuGroups();
        AcadApplication() { }
        public AcadDocument ActiveDocument
        {
            get { var d = AcApp.DocumentManager.MdiActiveDocument; return d == null ? null : (AcadDocument)d.AcadDocument; }
            set { value?.Activate(); }
        }
        public AcadApplication Application { get { return this; } }
        public AcadMenuGroups MenuGroups { get { return groups; } }
        public AcadMenuBar MenuBar { get { return AcadMenuBar.Bar; } }
        public long HWND { get { return AcApp.MainWindow.Handle.ToInt64(); } }
        /// <summary>
        /// The window is always reported visible and a new value is dropped, unlike AutoCAD, where
        /// setting Visible hides or shows the application window.
        /// </summary>
        public bool Visible { get { return true; } set { } }
        public string Caption { get { return AcApp.MainWindow.Text; } }
        public void Update() { }
        /// <summary>Centres the view on the point with the given view height (VIEWCTR, VIEWSIZE).</summary>
        public void ZoomCenter(object center, double magnify)
        {
            var ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            var v = ed.GetCurrentView();
            var c = (double[])center;
            v.CenterPoint = new Point2d(c[0], c[1]);
            v.Width = v.Width / Math.Max(v.Height, 1e-12) * magnify;
            v.Height = magnify;
            ed.SetCurrentView(v);
        }
        public void ZoomExtents()
        {
            var d = AcApp.DocumentManager.MdiActiveDocument;
            var a = d.Database.Extmin; var b = d.Database.Extmax;
            ZoomCenter(new[] { (a.X + b.X) / 2, (a.Y + b.Y) / 2, 0 }, Math.Max(b.Y - a.Y, 1));
        }
    }

    public partial class AcadDocument : IAcadDocument
    {
        readonly ApplicationServices.Document doc;
        internal AcadDocument(ApplicationServices.Document doc) { this.doc = doc; }
        public string Name { get { return System.IO.Path.GetFileName(doc.Name); } }
        public string FullName { get { return doc.Database.Filename; } }
        public AcadApplication Application { get { return AcadApplication.Instance; } }
        /// <summary>As COM returns them: points as double[], integers as short.</summary>
        public object GetVariable(string name)
        {
            var v = AcApp.GetSystemVariable(name);
            if (v is Point3d p) return p.ToArray();
            if (v is Point2d q) return q.ToArray();
            if (v is int i) return (short)i;
            return v;
        }
        public void SetVariable(string name, object value)
        {
            if (value is double[] a) value = a.Length == 2 ? (object)new Point2d(a[0], a[1]) : new Point3d(a);
            AcApp.SetSystemVariable(name, value);
        }
        public void Activate() { AcApp.DocumentManager.MdiActiveDocument = doc; }
        public void SendCommand(string command) { doc.SendStringToExecute(command, true, false, false); }
        /// <summary>
        /// Does nothing here, where AutoCAD regenerates the drawing in the active viewport or in
        /// all viewports.
        /// </summary>
        public void Regen(int whichViewports) { }
    }

    public partial class AcadMenuGroups
    {
        readonly List<AcadMenuGroup> groups = new List<AcadMenuGroup> { new AcadMenuGroup("ACAD") };
        public int Count { get { return groups.Count; } }
        public AcadMenuGroup Item(object index) { return index is string s ? groups.First(g => g.Name == s) : groups[Convert.ToInt32(index)]; }
    }

    public partial class AcadMenuGroup
    {
        internal AcadMenuGroup(string name) { Name = name; }
        public string Name { get; }
        public AcadPopupMenus Menus { get; } = new AcadPopupMenus();
    }

    public partial class AcadPopupMenus
    {
        readonly List<AcadPopupMenu> menus = new List<AcadPopupMenu>();
        public int Count { get { return menus.Count; } }
        public AcadPopupMenu Item(object index) { return index is string s ? menus.First(m => m.Name == s) : menus[Convert.ToInt32(index)]; }
        public AcadPopupMenu Add(string menuName) { var m = new AcadPopupMenu(menuName); menus.Add(m); return m; }
    }

    /// <summary>The menus shown on the menu bar, in order.</summary>
    public partial class AcadMenuBar
    {
        internal static readonly AcadMenuBar Bar = new AcadMenuBar();
        internal readonly List<AcadPopupMenu> menus = new List<AcadPopupMenu>();
        public int Count { get { return menus.Count; } }
        public AcadPopupMenu Item(object index) { return menus[Convert.ToInt32(index)]; }
        internal static void Changed() { AcadStandIn.Host.MenuChanged(Bar); }
    }

    public partial class AcadPopupMenu
    {
        internal readonly List<AcadPopupMenuItem> items = new List<AcadPopupMenuItem>();
        internal AcadPopupMenu(string name) { Name = name; }
        public string Name { get; set; }
        public string NameNoMnemonic { get { return Name.Replace("&", ""); } }
        public int Count { get { return items.Count; } }
        public bool OnMenuBar { get { return AcadMenuBar.Bar.menus.Contains(this); } }
        public AcadPopupMenuItem Item(object index) { return items[Convert.ToInt32(index)]; }
        AcadPopupMenuItem Insert(object index, AcadPopupMenuItem item)
        {
            int i = index is string ? items.Count : Math.Max(0, Math.Min(items.Count, Convert.ToInt32(index)));
            items.Insert(i, item);
            if (OnMenuBar) AcadMenuBar.Changed();
            return item;
        }
        public AcadPopupMenuItem AddMenuItem(object index, string label, string macro) { return Insert(index, new AcadPopupMenuItem(label, macro, null)); }
        public AcadPopupMenu AddSubMenu(object index, string label) { var m = new AcadPopupMenu(label); Insert(index, new AcadPopupMenuItem(label, null, m)); return m; }
        public AcadPopupMenuItem AddSeparator(object index) { return Insert(index, new AcadPopupMenuItem("", null, null) { Type = Common.AcMenuItemType.acMenuSeparator }); }
        public void InsertInMenuBar(object index)
        {
            var bar = AcadMenuBar.Bar.menus;
            if (bar.Contains(this)) return;
            bar.Insert(Math.Max(0, Math.Min(bar.Count, Convert.ToInt32(index))), this);
            AcadMenuBar.Changed();
        }
        public void RemoveFromMenuBar() { AcadMenuBar.Bar.menus.Remove(this); AcadMenuBar.Changed(); }
    }

    public partial class AcadPopupMenuItem
    {
        internal AcadPopupMenuItem(string label, string macro, AcadPopupMenu sub) { Label = label; Macro = macro; SubMenu = sub; Type = sub != null ? Common.AcMenuItemType.acMenuSubMenu : Common.AcMenuItemType.acMenuItem; }
        public string Label { get; set; }
        public string Macro { get; set; }
        public string TagString { get; set; }
        public bool Enable { get; set; } = true;
        public bool Check { get; set; }
        public Common.AcMenuItemType Type { get; internal set; }
        public AcadPopupMenu SubMenu { get; }
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public enum AcMenuItemType { acMenuItem = 0, acMenuSeparator = 1, acMenuSubMenu = 2 }
}
