// Stand-in for AutoCAD (not Autodesk code): a script action that moves the pointer over the drawing:
//   @hover X,Y        the pointer comes to rest over the drawing point X,Y: the canvas is drawn, the
//                     mouse moves to the pixel of that point, and the editor's PointMonitor hears of it
//                     with the entities under it, as when a user moves the mouse there
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcadStandIn;

namespace AcadHost
{
    public partial class Script
    {
        bool Hover(string[] words)
        {
            if (words[0] != "@hover" || words.Length < 2) return false;
            var xy = words[1].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            var canvas = All(main).FirstOrDefault(c => c.GetType().Name == "Canvas");
            var db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            Extents3d? ext = null;
            foreach (ObjectId id in (BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForRead))
            {
                try { var x = ((Entity)id.GetObject(OpenMode.ForRead)).GeometricExtents; if (ext == null) ext = x; else { var y = ext.Value; y.AddExtents(x); ext = y; } }
                catch (Autodesk.AutoCAD.Runtime.Exception) { }
            }
            if (canvas == null || ext == null) { CommandLine.Write("[nothing to hover over]\n"); return true; }
            // the canvas fits what it draws to its size: the pixel of X,Y is found from the corner pixel and the pixel size
            canvas.Refresh();
            double px;
            var corner = Render.ToWorld(ext.Value, canvas.ClientRectangle, new System.Drawing.Point(0, 0), out px);
            var e = new MouseEventArgs(MouseButtons.None, 0, (int)Math.Round((xy[0] - corner.X) / px), (int)Math.Round((corner.Y - xy[1]) / px), 0);
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(canvas, new object[] { e });
            Application.DoEvents();
            return true;
        }
    }
}
