// Stand-in for AutoCAD (not Autodesk code): the host's QSAVE and SAVEAS commands, which save the drawing
// in the stand-in's own file format. A drawing that has no file yet is saved under the name typed.
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using AcadStandIn;

namespace AcadHost
{
    static class Save
    {
        internal static void Register()
        {
            CommandLine.Register("QSAVE", () => SaveAs(false));
            CommandLine.Register("SAVEAS", () => SaveAs(true));
        }

        static void SaveAs(bool ask)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            string file = doc.Database.Filename;
            if (ask || string.IsNullOrEmpty(file))
            {
                var r = doc.Editor.GetString(new PromptStringOptions("\nSave drawing as <" + doc.Name + ">: ") { AllowSpaces = true });
                if (r.Status != PromptStatus.OK) return;
                file = r.StringResult.Trim() == "" ? doc.Name : r.StringResult.Trim();
            }
            ((Autodesk.AutoCAD.Interop.AcadDocument)doc.AcadDocument).SaveAs(System.IO.Path.GetFullPath(file));
            CommandLine.Write("Saved " + doc.Name + "\n");
        }
    }
}
