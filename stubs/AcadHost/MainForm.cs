// Stand-in for AutoCAD (not Autodesk code): the host's main window. Palette sets dock on the left, the
// drawing (model space) is drawn in the middle, and the command line sits at the bottom: the output
// area and the input box, where a command is typed, or the answer to the prompt that waits.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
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
            input.KeyDown += OnKey;
            CommandLine.Input = Wait;
            Host.PaletteShown = ShowPalette;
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
            palettes.Visible = docked.Values.Any(x => x.Visible);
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

    /// <summary>Draws the entities of model space, fitted to the window.</summary>
    class Canvas : Panel
    {
        public Canvas() { DoubleBuffered = true; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var db = AcApp.DocumentManager.MdiActiveDocument.Database;
            var ents = new List<Entity>();
            foreach (ObjectId id in (BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForRead)) ents.Add((Entity)id.GetObject(OpenMode.ForRead));
            if (ents.Count == 0) return;
            Extents3d? ext = null;
            foreach (var en in ents) { try { var x = en.GeometricExtents; if (ext == null) ext = x; else { var y = ext.Value; y.AddExtents(x); ext = y; } } catch (Autodesk.AutoCAD.Runtime.Exception) { } }
            if (ext == null) return;
            var min = ext.Value.MinPoint; var max = ext.Value.MaxPoint;
            double w = Math.Max(max.X - min.X, 1e-6), h = Math.Max(max.Y - min.Y, 1e-6);
            double s = Math.Min((Width - 40) / w, (Height - 40) / h);
            Func<double, double, PointF> map = (x, y) => new PointF((float)(20 + (x - min.X) * s), (float)(Height - 20 - (y - min.Y) * s));
            var g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (var en in ents)
            {
                var c = en.Color.IsByLayer ? LayerColor(db, en.Layer) : en.Color.ColorValue;
                using (var pen = new Pen(c))
                {
                    if (en is Curve cv)
                    {
                        int n = en is Line ? 1 : en is Polyline pl && !pl.HasBulges ? pl.NumberOfVertices - (pl.Closed ? 0 : 1) : 64;
                        if (en is Polyline) n = Math.Max(n, 1) * (((Polyline)en).HasBulges ? 16 : 1);
                        var pts = new List<PointF>();
                        for (int i = 0; i <= n; i++) { var p = cv.GetPointAtParameter(cv.StartParam + (cv.EndParam - cv.StartParam) * i / n); pts.Add(map(p.X, p.Y)); }
                        if (pts.Count > 1) g.DrawLines(pen, pts.ToArray());
                    }
                    else if (en is DBText t)
                    {
                        var p = map(t.Position.X, t.Position.Y);
                        using (var f = new Font(FontFamily.GenericSansSerif, Math.Max(6f, (float)(t.Height * s)), GraphicsUnit.Pixel))
                        using (var b = new SolidBrush(c))
                        {
                            var st = g.Save();
                            g.TranslateTransform(p.X, p.Y); g.RotateTransform((float)(-t.Rotation * 180 / Math.PI));
                            g.DrawString(t.TextString, f, b, 0, -f.Height);
                            g.Restore(st);
                        }
                    }
                    else if (en is MText m)
                    {
                        var p = map(m.Location.X, m.Location.Y);
                        using (var f = new Font(FontFamily.GenericSansSerif, Math.Max(6f, (float)(m.TextHeight * s)), GraphicsUnit.Pixel))
                        using (var b = new SolidBrush(c)) g.DrawString(m.Text, f, b, p);
                    }
                    else
                    {
                        try { var x = en.GeometricExtents; var a = map(x.MinPoint.X, x.MaxPoint.Y); var bb = map(x.MaxPoint.X, x.MinPoint.Y); g.DrawRectangle(pen, a.X, a.Y, Math.Max(1, bb.X - a.X), Math.Max(1, bb.Y - a.Y)); } catch (Autodesk.AutoCAD.Runtime.Exception) { }
                    }
                }
            }
        }

        static Color LayerColor(Database db, string layer)
        {
            var lt = (LayerTable)db.LayerTableId.GetObject(OpenMode.ForRead);
            if (layer == null || !lt.Has(layer)) return Color.White;
            return ((LayerTableRecord)lt[layer].GetObject(OpenMode.ForRead)).Color.ColorValue;
        }
    }
}
