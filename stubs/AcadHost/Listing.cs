// Stand-in for AutoCAD (not Autodesk code): the host's listing commands, so that a user or a script
// can read a job's result back from the drawing: -LAYER ? (the layers with their state, colour and
// description), XDLIST (the extended data of the selected entities, as the Express Tools command), VIEWCTR and
// VIEWSIZE (the view); and REGEN, which has nothing to do here (the host draws the drawing as it is each time).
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
        internal static void Register()
        {
            CommandLine.Register("-LAYER", Layer);
            CommandLine.Register("XDLIST", Xdlist);
            CommandLine.Register("REGEN", () => CommandLine.Write("Regenerating model.\n"));
            foreach (var name in new[] { "VIEWCTR", "VIEWSIZE" })
                CommandLine.Register(name, () => CommandLine.Write(name + " = " + Convert.ToString(Application.GetSystemVariable(name), System.Globalization.CultureInfo.InvariantCulture) + " (read only)\n"));
        }

        static void Layer()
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

        static void Xdlist()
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
