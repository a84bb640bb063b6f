// Stand-in for AutoCAD (not Autodesk code): saving the drawing that is open (the COM document's Save and
// SaveAs, in the stand-in's own file format; the document then bears the file's name), and the input a
// command sends to the command line (SendStringToExecute) while it waits in a message loop of its own:
// as AutoCAD takes typed input when its window runs, that input is run then, unless a dialog is open.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadDocument
    {
        public bool Saved { get { return false; } }
        public void Save() { SaveAs(doc.Database.Filename); }
        public void SaveAs(string fullFileName)
        {
            doc.Database.SaveAs(fullFileName, DatabaseServices.DwgVersion.Current);
            doc.Name = fullFileName;
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed partial class Document
    {
        Timer waiting;

        /// <summary>Called when input is sent while a command runs: the input is run if the command is still running at the next tick and no dialog is open.</summary>
        void RunWhenWaiting()
        {
            if (waiting == null)
            {
                waiting = new Timer { Interval = 100 };
                waiting.Tick += (s, e) =>
                {
                    if (!running || pending.Count == 0) { waiting.Stop(); return; }
                    if (System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible)) return;
                    waiting.Stop();
                    RunPending();
                    running = true;
                };
            }
            waiting.Start();
        }
    }
}
