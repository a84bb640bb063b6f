// Stand-in for AutoCAD (not Autodesk code): the host's own drawing commands, PLINE, LINE, TEXT and
// INSERT, so that a user or a script can make a job's input.
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using AcadStandIn;

namespace AcadHost
{
    static class Drawing
    {
        internal static void Register()
        {
            CommandLine.Register("PLINE", Pline);
            CommandLine.Register("LINE", Line);
            CommandLine.Register("TEXT", Text);
            CommandLine.Register("INSERT", Insert);
            Save.Register();
        }

        static void Append(Entity e)
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                space.AppendEntity(e);
                tr.AddNewlyCreatedDBObject(e, true);
                tr.Commit();
            }
        }

        static void Pline()
        {
            var ed = Application.DocumentManager.MdiActiveDocument.Editor;
            var first = ed.GetPoint("\nSpecify start point: ");
            if (first.Status != PromptStatus.OK) return;
            var pl = new Polyline();
            pl.AddVertexAt(0, first.Value.Convert2d(), 0, 0, 0);
            var last = first.Value;
            while (true)
            {
                // Only Close and Undo are offered; AutoCAD's PLINE also has Arc, Halfwidth, Length
                // and Width.
                var o = new PromptPointOptions("\nSpecify next point or [Close/Undo]: ", "Close Undo") { UseBasePoint = true, BasePoint = last, AllowNone = true };
                var r = ed.GetPoint(o);
                if (r.Status == PromptStatus.Keyword && r.StringResult == "Close") { pl.Closed = true; break; }
                if (r.Status == PromptStatus.Keyword && r.StringResult == "Undo") { if (pl.NumberOfVertices > 1) pl.RemoveVertexAt(pl.NumberOfVertices - 1); last = pl.GetPoint3dAt(pl.NumberOfVertices - 1); continue; }
                if (r.Status != PromptStatus.OK) break;
                pl.AddVertexAt(pl.NumberOfVertices, r.Value.Convert2d(), 0, 0, 0);
                last = r.Value;
            }
            if (pl.NumberOfVertices > 1) Append(pl);
        }

        static void Line()
        {
            var ed = Application.DocumentManager.MdiActiveDocument.Editor;
            var first = ed.GetPoint("\nSpecify first point: ");
            if (first.Status != PromptStatus.OK) return;
            Point3d start = first.Value, last = first.Value;
            int n = 0;
            while (true)
            {
                var o = new PromptPointOptions(n >= 2 ? "\nSpecify next point or [Close/Undo]: " : "\nSpecify next point or [Undo]: ", n >= 2 ? "Close Undo" : "Undo") { UseBasePoint = true, BasePoint = last, AllowNone = true };
                var r = ed.GetPoint(o);
                if (r.Status == PromptStatus.Keyword && r.StringResult == "Close") { Append(new Line(last, start)); break; }
                // Undo is offered but ends the command here, unlike AutoCAD's LINE, which takes
                // back the last segment.
                if (r.Status != PromptStatus.OK) break;
                Append(new Line(last, r.Value));
                last = r.Value; n++;
            }
        }

        static void Text()
        {
            var ed = Application.DocumentManager.MdiActiveDocument.Editor;
            var p = ed.GetPoint("\nSpecify start point of text: ");
            if (p.Status != PromptStatus.OK) return;
            var h = ed.GetDouble(new PromptDoubleOptions("\nSpecify height") { UseDefaultValue = true, DefaultValue = 2.5, AllowZero = false, AllowNegative = false });
            if (h.Status != PromptStatus.OK) return;
            var a = ed.GetDouble(new PromptDoubleOptions("\nSpecify rotation angle of text") { UseDefaultValue = true, DefaultValue = 0 });
            if (a.Status != PromptStatus.OK) return;
            var s = ed.GetString(new PromptStringOptions("\nEnter text: ") { AllowSpaces = true });
            if (s.Status != PromptStatus.OK) return;
            Append(new DBText { Position = p.Value, Height = h.Value, Rotation = a.Value * Math.PI / 180, TextString = s.StringResult });
        }

        /// <summary>A reference to a block by its name; a new name is defined first as an empty block.</summary>
        static void Insert()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var name = doc.Editor.GetString(new PromptStringOptions("\nEnter block name: ") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK || name.StringResult.Trim() == "") return;
            var p = doc.Editor.GetPoint("\nSpecify insertion point: ");
            if (p.Status != PromptStatus.OK) return;
            var a = doc.Editor.GetDouble(new PromptDoubleOptions("\nSpecify rotation angle") { UseDefaultValue = true, DefaultValue = 0 });
            if (a.Status != PromptStatus.OK) return;
            ObjectId block;
            using (var tr = doc.Database.TransactionManager.StartTransaction())
            {
                var blocks = (BlockTable)tr.GetObject(doc.Database.BlockTableId, OpenMode.ForWrite);
                if (blocks.Has(name.StringResult.Trim())) block = blocks[name.StringResult.Trim()];
                else
                {
                    // AutoCAD's INSERT does not define an empty block for an unknown name; it
                    // looks for a drawing file of that name.
                    var rec = new BlockTableRecord { Name = name.StringResult.Trim() };
                    block = blocks.Add(rec);
                    tr.AddNewlyCreatedDBObject(rec, true);
                }
                tr.Commit();
            }
            Append(new BlockReference(p.Value, block) { Rotation = a.Value * Math.PI / 180 });
        }
    }
}
