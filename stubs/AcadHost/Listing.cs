// Stand-in for AutoCAD (not Autodesk code): the listings behind the script actions @layers and
// @xdlist (see Inquiry.cs).
using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcadStandIn;

namespace AcadHost
{
    static class Listing
    {
        internal static void Layer()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var o = doc.Editor.GetString("\nEnter an option [?]: ");
            if (o.Status != PromptStatus.OK || o.StringResult.Trim() != "?") return;
            using (var tr = doc.Database.TransactionManager.StartTransaction())
            {
                var cur = (LayerTableRecord)tr.GetObject(doc.Database.Clayer, OpenMode.ForRead);
                foreach (ObjectId id in (LayerTable)tr.GetObject(doc.Database.LayerTableId, OpenMode.ForRead))
                {
                    var l = (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead);
                    CommandLine.Write("\n" + l.Name + "  " + (l.IsOff ? "off" : "on") + (l.IsFrozen ? " frozen" : "") + (l.IsLocked ? " locked" : "")
                        + "  color " + l.Color.ColorNameForDisplay + (l.Name == cur.Name ? "  current" : "") + (l.Description != "" ? "  \"" + l.Description + "\"" : ""));
                }
            }
            CommandLine.Write("\n");
        }

        internal static void Xdlist()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var sel = doc.Editor.GetSelection();
            if (sel.Status != PromptStatus.OK) return;
            using (var tr = doc.Database.TransactionManager.StartTransaction())
                foreach (var id in sel.Value.GetObjectIds())
                {
                    var e = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    CommandLine.Write("\n" + e.GetType().Name.ToUpperInvariant() + "  Layer: \"" + e.Layer + "\"  Handle = " + e.Handle);
                    if (e.XData != null)
                        CommandLine.Write("\n  Xdata: " + string.Join(" ", e.XData.AsArray().Select(v => Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture))));
                }
            CommandLine.Write("\n");
        }
    }
}
