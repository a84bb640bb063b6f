// Stand-in for AutoCAD (not Autodesk code): draws the entities of a drawing's model space into a
// rectangle, the given area fitted to it. The host's canvas and the plot engine (Plotting.cs) use it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace AcadStandIn
{
    public static partial class Render
    {
        /// <summary>Draws model space; on paper, white (colour 7) is drawn black. Returns how many entities were drawn.</summary>
        public static int Draw(Graphics g, Database db, Extents3d area, Rectangle target, bool paper)
        {
            var ms = (BlockTableRecord)((BlockTable)db.BlockTableId.GetObject(OpenMode.ForRead))[BlockTableRecord.ModelSpace].GetObject(OpenMode.ForRead);
            double s, ox, oy;
            Fit(area, target, out s, out ox, out oy);
            var min = area.MinPoint;
            Func<Point3d, PointF> map = p => new PointF((float)(ox + (p.X - min.X) * s), (float)(oy - (p.Y - min.Y) * s));
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            int n = 0;
            foreach (ObjectId id in ms)
            {
                var en = (Entity)id.GetObject(OpenMode.ForRead);
                if (!Visible(db, en)) continue;
                var c = ColorOf(db, en);
                if (paper && c.R > 240 && c.G > 240 && c.B > 240) c = Color.Black;
                DrawOne(g, en, c, map, s);
                n++;
            }
            return n;
        }

        /// <summary>The scale and offset that fit the area into the rectangle (a 20 pixel margin).</summary>
        static void Fit(Extents3d area, Rectangle target, out double s, out double ox, out double oy)
        {
            var min = area.MinPoint; var max = area.MaxPoint;
            double w = Math.Max(max.X - min.X, 1e-6), h = Math.Max(max.Y - min.Y, 1e-6);
            s = Math.Min((target.Width - 40) / w, (target.Height - 40) / h);
            ox = target.X + (target.Width - w * s) / 2; oy = target.Y + (target.Height + h * s) / 2;
        }

        /// <summary>The drawing point under a pixel of the rectangle the area was drawn into, and the size of a pixel there.</summary>
        public static Point3d ToWorld(Extents3d area, Rectangle target, System.Drawing.Point pixel, out double pixelSize)
        {
            double s, ox, oy;
            Fit(area, target, out s, out ox, out oy);
            pixelSize = 1 / s;
            return new Point3d(area.MinPoint.X + (pixel.X - ox) / s, area.MinPoint.Y + (oy - pixel.Y) / s, 0);
        }

        static bool Visible(Database db, Entity en)
        {
            if (!en.Visible) return false;
            var lt = (LayerTable)db.LayerTableId.GetObject(OpenMode.ForRead);
            if (en.Layer == null || !lt.Has(en.Layer)) return true;
            var l = (LayerTableRecord)lt[en.Layer].GetObject(OpenMode.ForRead);
            return !l.IsOff && !l.IsFrozen;
        }

        static Color ColorOf(Database db, Entity en)
        {
            if (!en.Color.IsByLayer) return en.Color.ColorValue;
            var lt = (LayerTable)db.LayerTableId.GetObject(OpenMode.ForRead);
            if (en.Layer == null || !lt.Has(en.Layer)) return Color.White;
            return ((LayerTableRecord)lt[en.Layer].GetObject(OpenMode.ForRead)).Color.ColorValue;
        }

        static void DrawOne(Graphics g, Entity en, Color c, Func<Point3d, PointF> map, double s)
        {
            using (var pen = new Pen(c))
            using (var brush = new SolidBrush(c))
            {
                if (en is Hatch ht)
                {
                    foreach (var loop in ht.Outlines()) if (loop.Count > 2) { if (ht.IsSolidFill) g.FillPolygon(brush, loop.Select(map).ToArray()); else g.DrawPolygon(pen, loop.Select(map).ToArray()); }
                }
                else if (en is Curve cv)
                {
                    var pts = new List<PointF>();
                    try
                    {
                        foreach (var seg in cv.Segments()) { if (pts.Count == 0) pts.Add(map(seg.Item1)); pts.Add(map(seg.Item2)); }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception) { }
                    if (pts.Count > 1) g.DrawLines(pen, pts.ToArray());
                }
                else if (en is DBText t)
                {
                    var p = map(t.LeftBase());
                    using (var f = new Font(FontFamily.GenericSansSerif, Math.Max(6f, (float)(t.Height * s)), GraphicsUnit.Pixel))
                    {
                        var st = g.Save();
                        g.TranslateTransform(p.X, p.Y); g.RotateTransform((float)(-t.Rotation * 180 / Math.PI));
                        g.DrawString(t.TextString, f, brush, 0, -f.Height);
                        g.Restore(st);
                    }
                }
                else if (en is MText m)
                {
                    var x = m.GeometricExtents;
                    using (var f = new Font(FontFamily.GenericSansSerif, Math.Max(6f, (float)(m.TextHeight * s)), GraphicsUnit.Pixel))
                        g.DrawString(m.Text, f, brush, map(new Point3d(x.MinPoint.X, x.MaxPoint.Y, 0)));
                }
                else if (en is BlockReference br)
                {
                    var parts = new DBObjectCollection();
                    br.Explode(parts);
                    foreach (Entity e in parts) DrawOne(g, e, e.Color.IsByLayer || e.Color.IsByBlock ? c : e.Color.ColorValue, map, s);
                    foreach (ObjectId a in br.AttributeCollection) DrawOne(g, (Entity)a.GetObject(OpenMode.ForRead), c, map, s);
                }
                else if (en is DBPoint pt)
                {
                    var p = map(pt.Position); g.FillEllipse(brush, p.X - 2, p.Y - 2, 4, 4);
                }
                else
                {
                    try { var x = en.GeometricExtents; var a = map(new Point3d(x.MinPoint.X, x.MaxPoint.Y, 0)); var b = map(new Point3d(x.MaxPoint.X, x.MinPoint.Y, 0)); g.DrawRectangle(pen, a.X, a.Y, Math.Max(1, b.X - a.X), Math.Max(1, b.Y - a.Y)); }
                    catch (Autodesk.AutoCAD.Runtime.Exception) { }
                }
            }
        }
    }
}
