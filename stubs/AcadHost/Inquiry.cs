// Stand-in for AutoCAD (not Autodesk code): script actions, not host commands, so that a script can
// give a parcel its fields and read back what a job drew (the host itself takes only PLINE, LINE, TEXT
// and INSERT):
//   @list SELECTION          what the selected objects are (type, layer, handle, colour, geometry, text)
//   @xdata ENTITY APP TEXT   attach a string of extended data under an application name (as the
//                            Express Tools XDATA command)
//   @layers                  the layers with their state, colour and description
//   @xdlist SELECTION        the extended data of the selected objects
//   @sysvar NAME             a system variable (the view: VIEWCTR, VIEWSIZE)
// A SELECTION and an ENTITY are written as the answers to a prompt (ALL, handles, a point, W x1,y1 x2,y2).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcadStandIn;

namespace AcadHost
{
    static class Inquiry
    {
        internal static bool Act(string line)
        {
            var args = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            string name = args[0];
            args.RemoveAt(0);
            Action run;
            switch (name)
            {
                case "@list": run = List; args.Add(""); break;
                case "@xdlist": run = Listing.Xdlist; args.Add(""); break;
                case "@xdata": run = Xdata; break;
                case "@layers": run = Listing.Layer; args = new List<string> { "?" }; break;
                case "@sysvar":
                    CommandLine.Write(args[0] + " = " + Convert.ToString(Application.GetSystemVariable(args[0]), CultureInfo.InvariantCulture) + " (read only)\n");
                    return true;
                default: return false;
            }
            CommandLine.Push(args);
            try { run(); }
            finally { CommandLine.ClearPushed(); }
            return true;
        }

        static string N(double d) { return d.ToString("0.####", CultureInfo.InvariantCulture); }

        static void List()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var r = doc.Editor.GetSelection();
            if (r.Status != PromptStatus.OK) return;
            using (var tr = doc.Database.TransactionManager.StartTransaction())
            {
                foreach (var id in r.Value.GetObjectIds())
                {
                    var e = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    var s = new StringBuilder();
                    s.AppendFormat("{0}  Layer: \"{1}\"  Handle = {2}  Color = {3}", e.GetType().Name.ToUpperInvariant(), e.Layer, e.Handle, e.ColorIndex);
                    var t = e as DBText;
                    if (t != null)
                        s.AppendFormat("  Style = \"{0}\"  Height = {1}  Text = \"{2}\"  Position = ({3},{4})", t.TextStyleName, N(t.Height), t.TextString, N(t.Position.X), N(t.Position.Y));
                    var pl = e as Polyline;
                    if (pl != null)
                        s.AppendFormat("  {0}  Length = {1}  Area = {2}  Vertices = {3}", pl.Closed ? "Closed" : "Open", N(pl.Length), N(pl.Area),
                            string.Join(" ", Enumerable.Range(0, pl.NumberOfVertices).Select(i => "(" + N(pl.GetPoint2dAt(i).X) + "," + N(pl.GetPoint2dAt(i).Y) + ")")));
                    var l = e as Line;
                    if (l != null)
                        s.AppendFormat("  From ({0},{1}) To ({2},{3})  Length = {4}", N(l.StartPoint.X), N(l.StartPoint.Y), N(l.EndPoint.X), N(l.EndPoint.Y), N(l.Length));
                    var c = e as Circle;
                    if (c != null) s.AppendFormat("  Center ({0},{1})  Radius = {2}", N(c.Center.X), N(c.Center.Y), N(c.Radius));
                    var b = e as BlockReference;
                    if (b != null) s.AppendFormat("  Block = \"{0}\"  Position = ({1},{2})  Rotation = {3}", b.Name, N(b.Position.X), N(b.Position.Y), N(b.Rotation * 180 / Math.PI));
                    CommandLine.Write(s.Append("\n").ToString());
                }
                tr.Commit();
            }
        }

        static void Xdata()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;
            var en = ed.GetEntity("\nSelect object: ");
            if (en.Status != PromptStatus.OK) return;
            var app = ed.GetString("\nEnter application name: ");
            if (app.Status != PromptStatus.OK || app.StringResult.Trim() == "") return;
            var val = ed.GetString(new PromptStringOptions("\nEnter string: ") { AllowSpaces = true });
            if (val.Status != PromptStatus.OK) return;
            using (var tr = doc.Database.TransactionManager.StartTransaction())
            {
                var apps = (RegAppTable)tr.GetObject(doc.Database.RegAppTableId, OpenMode.ForWrite);
                if (!apps.Has(app.StringResult))
                {
                    var rec = new RegAppTableRecord { Name = app.StringResult };
                    apps.Add(rec);
                    tr.AddNewlyCreatedDBObject(rec, true);
                }
                var obj = tr.GetObject(en.ObjectId, OpenMode.ForWrite);
                obj.XData = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, app.StringResult),
                    new TypedValue((int)DxfCode.ExtendedDataAsciiString, val.StringResult));
                tr.Commit();
            }
        }
    }
}
