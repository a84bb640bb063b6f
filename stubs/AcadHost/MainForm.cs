// Stand-in for AutoCAD (not Autodesk code): the host's main window. Palette sets dock on the left, the
// drawing (model space) is drawn in the middle, and the command line sits at the bottom: the output
// area and the input box, where a command is typed, or the answer to the prompt that waits.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Windows;
using AcadStandIn;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace AcadHost
{
    public class MainForm : Form
    {
        readonly TextBox output = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9) };
        readonly TextBox input = new TextBox { Dock = DockStyle.Bottom };
        readonly Panel palettes = new Panel { Dock = DockStyle.Left, Width = 320 };
        readonly Canvas canvas = new Canvas { Dock = DockStyle.Fill, BackColor = Color.FromArgb(33, 40, 48) };
        readonly Dictionary<PaletteSet, Control> docked = new Dictionary<PaletteSet, Control>();
        readonly MenuStrip menus = new MenuStrip { Dock = DockStyle.Top, Visible = false };
        string answer;
        bool waiting, cancelled;

        public MainForm()
        {
            Text = "AcadHost - Drawing1.dwg";
            Size = new Size(1280, 800);
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 160 };
            bottom.Controls.Add(output);
            bottom.Controls.Add(input);
            Controls.Add(canvas);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(palettes);
            Controls.Add(bottom);
            Controls.Add(menus);
            MainMenuStrip = menus;
            Host.MenuChanged = ShowMenus;
            input.KeyDown += OnKey;
            CommandLine.Input = Wait;
            Host.PaletteShown = ShowPalette;
            Host.PixelSize = canvas.PixelSize;
            var t = new Timer { Interval = 500 };
            t.Tick += (s, e) => canvas.Invalidate();
            t.Start();
        }

        public void Print(string text)
        {
            output.AppendText(text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
        }

        string Wait(string prompt)
        {
            waiting = true; cancelled = false; answer = null;
            while (waiting && !IsDisposed) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return cancelled ? null : answer;
        }

        void OnKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { if (waiting) { cancelled = true; waiting = false; } input.Clear(); e.Handled = true; }
            if (e.KeyCode != Keys.Enter) return;
            e.Handled = e.SuppressKeyPress = true;
            var text = input.Text; input.Clear();
            if (waiting) { answer = text; waiting = false; return; }
            if (text.Trim().Length == 0) return;
            Print("Command: " + text.Trim() + "\n");
            AcApp.DocumentManager.MdiActiveDocument.SendStringToExecute(text.Trim() + "\n", true, false, false);
            canvas.Invalidate();
            Print("Command: ");
        }

        void ShowPalette(PaletteSet set, bool visible)
        {
            Control box;
            if (!docked.TryGetValue(set, out box))
            {
                box = new GroupBox { Text = set.Name, Dock = DockStyle.Fill };
                docked[set] = box;
                palettes.Controls.Add(box);
            }
            box.Text = set.Name;
            box.Controls.Clear();
            if (set.Count == 1) { var c = set[0].Control; c.Dock = DockStyle.Fill; box.Controls.Add(c); }
            else
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                foreach (var p in set.Palettes)
                {
                    var page = new TabPage(p.Name);
                    p.Control.Dock = DockStyle.Fill;
                    page.Controls.Add(p.Control);
                    tabs.TabPages.Add(page);
                }
                box.Controls.Add(tabs);
            }
            box.Visible = visible;
            if (visible) box.BringToFront();   // the palette set shown last is the one seen
            palettes.Visible = docked.Keys.Any(s => s.Visible);
        }

        /// <summary>The menus the plug-in put on the COM menu bar; an item runs its macro as typed.</summary>
        void ShowMenus(AcadMenuBar bar)
        {
            menus.Items.Clear();
            for (int i = 0; i < bar.Count; i++) menus.Items.Add(MenuItem(bar.Item(i).Name, bar.Item(i)));
            menus.Visible = menus.Items.Count > 0;
        }

        ToolStripMenuItem MenuItem(string label, AcadPopupMenu menu)
        {
            var m = new ToolStripMenuItem(label.Split('\t')[0]);
            for (int i = 0; i < menu.Count; i++)
            {
                var it = menu.Item(i);
                if (it.Type == AcMenuItemType.acMenuSeparator) { m.DropDownItems.Add(new ToolStripSeparator()); continue; }
                if (it.SubMenu != null) { m.DropDownItems.Add(MenuItem(it.Label, it.SubMenu)); continue; }
                var macro = it.Macro ?? "";
                var item = new ToolStripMenuItem(it.Label) { Enabled = it.Enable };
                item.Click += (s, e) => AcApp.DocumentManager.MdiActiveDocument.SendStringToExecute(macro.Replace("\r", "\n"), true, false, true);
                m.DropDownItems.Add(item);
            }
            return m;
        }

        public void Snapshot(string file)
        {
            using (var bmp = new Bitmap(Width, Height))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    var p = PointToScreen(Point.Empty);
                    try { g.CopyFromScreen(Location, Point.Empty, Size); }
                    catch (Exception) { DrawToBitmap(bmp, new Rectangle(0, 0, Width, Height)); }
                }
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
    }

    /// <summary>Draws the entities of model space, fitted to the window; tells the editor what is under the pointer.</summary>
    class Canvas : Panel
    {
        Extents3d? shown;
        public Canvas() { DoubleBuffered = true; }

        static Extents3d? Extents(IEnumerable<Entity> ents)
        {
            Extents3d? ext = null;
            foreach (var en in ents) { try { var x = en.GeometricExtents; if (ext == null) ext = x; else { var y = ext.Value; y.AddExtents(x); ext = y; } } catch (Autodesk.AutoCAD.Runtime.Exception) { } }
            return ext;
        }

        static List<Entity> Entities(Database db)
        {
            var ents = new List<Entity>();
            foreach (ObjectId id in (BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForRead)) ents.Add((Entity)id.GetObject(OpenMode.ForRead));
            return ents;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var db = AcApp.DocumentManager.MdiActiveDocument.Database;
            shown = Extents(Entities(db));
            if (shown != null) Render.Draw(e.Graphics, db, shown.Value, ClientRectangle, false);
        }

        /// <summary>The size of a pixel in drawing units as the drawing is shown now.</summary>
        public double PixelSize()
        {
            var ext = Extents(Entities(AcApp.DocumentManager.MdiActiveDocument.Database));
            double px = double.PositiveInfinity;
            if (ext != null) Render.ToWorld(ext.Value, ClientRectangle, Point.Empty, out px);
            return px;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (shown == null) return;
            var doc = AcApp.DocumentManager.MdiActiveDocument;
            double px;
            var p = Render.ToWorld(shown.Value, ClientRectangle, e.Location, out px);
            var under = Entities(doc.Database).Where(en => en is Curve c && c.GetClosestPointTo(p, false).GetDistanceTo(p) <= 4 * px).Select(en => en.ObjectId).ToArray();
            doc.Editor.MonitorPoint(p, under);
        }
    }
}
