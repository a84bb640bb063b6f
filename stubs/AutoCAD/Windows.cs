// Stand-in for the AutoCAD .NET API, namespaces Autodesk.AutoCAD.Windows and GraphicsInterface (not
// Autodesk code): palette sets (shown by the host as docked panels) and the jig drawing calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using AcadStandIn;

namespace Autodesk.AutoCAD.Windows
{
    [Flags]
    public enum DockSides { None = 0, Left = 4096, Right = 8192, Top = 16384, Bottom = 32768 }
    [Flags]
    public enum PaletteSetStyles { NameEditable = 1, ShowPropertiesMenu = 2, ShowAutoHideButton = 4, ShowCloseButton = 8, Snappable = 16, ShowTabForSingle = 64, UsePaletteNameAsTitleForSingle = 128, NoTitleBar = 32768, Notify = 65536 }
    public enum StateEventIndex { Hide = 0, Show = 1, ThemeChange = 2 }

    public partial class PaletteSetStateEventArgs : EventArgs
    {
        internal PaletteSetStateEventArgs(StateEventIndex s) { NewState = s; }
        public StateEventIndex NewState { get; }
    }
    public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);

    public partial class Palette
    {
        internal Palette(string name, Control c) { Name = name; Control = c; }
        public string Name { get; set; }
        public Control Control { get; }
    }

    /// <summary>A set of palettes; the host shows it as a docked panel with one tab per palette.</summary>
    public partial class PaletteSet : IDisposable
    {
        internal readonly List<Palette> palettes = new List<Palette>();
        bool visible;
        public PaletteSet(string name) { Name = name; }
        public PaletteSet(string name, Guid id) { Name = name; Id = id; }
        /// <summary>
        /// The command name is ignored in this stub; AutoCAD keeps it with the palette set.
        /// </summary>
        public PaletteSet(string name, string cmd, Guid id) { Name = name; Id = id; }
        public string Name { get; set; }
        public Guid Id { get; }
        public int Count { get { return palettes.Count; } }
        public Palette this[int i] { get { return palettes[i]; } }
        public PaletteSetStyles Style { get; set; }
        public DockSides Dock { get; set; } = DockSides.Left;
        public DockSides DockEnabled { get; set; } = DockSides.Left | DockSides.Right;
        public Size Size { get; set; } = new Size(300, 600);
        public Size MinimumSize { get; set; }
        public Point Location { get; set; }
        public bool KeepFocus { get; set; }
        public double Opacity { get; set; } = 100;
        public string Text { get { return Name; } set { Name = value; } }
        public Icon Icon { get; set; }
        public bool AutoRollUp { get; set; }
        public bool RolledUp { get; set; }
        public event PaletteSetStateEventHandler StateChanged;
        public event EventHandler Load;
        public event EventHandler Focused;
        public Palette Add(string name, Control control) { var p = new Palette(name, control); palettes.Add(p); Host.PaletteChanged(this); return p; }
        public void Remove(int index) { palettes.RemoveAt(index); Host.PaletteChanged(this); }
        public void Activate(int index) { Host.PaletteActivated(this, index); }
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (value) Load?.Invoke(this, EventArgs.Empty);
                Host.PaletteVisible(this, value);
                StateChanged?.Invoke(this, new PaletteSetStateEventArgs(value ? StateEventIndex.Show : StateEventIndex.Hide));
            }
        }
        public IReadOnlyList<Palette> Palettes { get { return palettes; } }
        public void Dispose() { Visible = false; }
        public void Close() { Visible = false; }
    }

    /// <summary>AutoCAD's colour picker, as a small dialog with the colour index (1-255): a script sets
    /// "ColorIndex" and clicks "OK".</summary>
    public partial class ColorDialog : IDisposable
    {
        [Flags]
        public enum ColorTabs { ACITab = 1, TrueColorTab = 2, ColorBookTab = 4 }
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
        public bool IncludeByBlockByLayer { get; set; }
        /// <summary>
        /// Does nothing in this stub: the dialog always shows only the colour index, whatever tabs
        /// are asked for.
        /// </summary>
        public void SetDialogTabs(ColorTabs tabs) { }
        public DialogResult ShowDialog()
        {
            using (var f = new Form { Text = "Select Color", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(240, 80), StartPosition = FormStartPosition.CenterScreen })
            {
                var index = new NumericUpDown { Name = "ColorIndex", Minimum = IncludeByBlockByLayer ? 0 : 1, Maximum = IncludeByBlockByLayer ? 256 : 255, Value = Math.Max(1, Math.Min(255, (int)Color.ColorIndex)), Location = new Point(10, 10) };
                var ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(70, 45) };
                var cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(155, 45) };
                f.Controls.AddRange(new Control[] { index, ok, cancel });
                f.AcceptButton = ok; f.CancelButton = cancel;
                var r = f.ShowDialog(Host.MainForm);
                if (r == DialogResult.OK)
                {
                    short i = (short)index.Value;
                    Color = i == 256 ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByLayer, 256) : i == 0 ? Colors.Color.FromColorIndex(Colors.ColorMethod.ByBlock, 0) : Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, i);
                }
                return r;
            }
        }
        public void Dispose() { }
    }
}

namespace Autodesk.AutoCAD.GraphicsInterface
{
    [Serializable]
    public partial struct FontDescriptor
    {
        public FontDescriptor(string typeFace, bool bold, bool italic, int characterSet, int pitchAndFamily) { TypeFace = typeFace; Bold = bold; Italic = italic; CharacterSet = characterSet; PitchAndFamily = pitchAndFamily; }
        public string TypeFace { get; }
        public bool Bold { get; }
        public bool Italic { get; }
        public int CharacterSet { get; }
        public int PitchAndFamily { get; }
    }

    /// <summary>What a jig draws while it is dragged; the stand-in keeps the last lines drawn.</summary>
    public partial class WorldGeometry
    {
        public List<Point3d[]> Drawn { get; } = new List<Point3d[]>();
        public bool WorldLine(Point3d a, Point3d b) { Drawn.Add(new[] { a, b }); return true; }
        public bool Polyline(Point3dCollection pts, Vector3d normal, IntPtr subEntityMarker) { Drawn.Add(pts.ToArray()); return true; }
        public bool Polygon(Point3dCollection pts) { Drawn.Add(pts.ToArray()); return true; }
        /// <summary>
        /// Draw, Circle and Text add nothing to Drawn here; in AutoCAD they draw while the jig is
        /// dragged.
        /// </summary>
        public bool Draw(object drawable) { return true; }
        public bool Circle(Point3d center, double radius, Vector3d normal) { return true; }
        public bool Text(Point3d position, Vector3d normal, Vector3d direction, double height, double width, double oblique, string message) { return true; }
    }
    public partial class SubEntityTraits
    {
        public short Color { get; set; }
        public object LayerId { get; set; }
    }
    public partial class WorldDraw
    {
        public WorldGeometry Geometry { get; } = new WorldGeometry();
        public SubEntityTraits SubEntityTraits { get; } = new SubEntityTraits();
        public bool RegenAbort { get { return false; } }
    }
}

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    /// <summary>The tool palettes' manager: the stand-in has no tool palettes and keeps no catalogs.</summary>
    public partial class ToolPaletteManager
    {
        public static ToolPaletteManager Manager { get; } = new ToolPaletteManager();
        public void LoadCatalogs() { }
    }
}
