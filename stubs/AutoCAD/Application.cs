// Stand-in for the AutoCAD .NET API, namespace Autodesk.AutoCAD.ApplicationServices (not Autodesk
// code): the application with one open drawing, its documents, system variables and dialogs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcadStandIn;

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>The main window of the host, as AutoCAD hands it to plug-ins; a document's window is the same window titled with its name.</summary>
    public partial class Window : IWin32Window
    {
        readonly ApplicationServices.Document doc;
        internal Window(ApplicationServices.Document doc) { this.doc = doc; }
        public IntPtr Handle { get { return Host.MainForm?.Handle ?? IntPtr.Zero; } }
        public string Text { get { return doc != null ? doc.Name : Host.MainForm?.Text; } set { if (doc == null && Host.MainForm != null) Host.MainForm.Text = value; } }
        /// <summary>
        /// Setting Visible does nothing here, unlike AutoCAD, which shows or hides the window.
        /// </summary>
        public bool Visible { get { return Host.MainForm?.Visible ?? false; } set { } }
        public System.Drawing.Point DeviceIndependentLocation { get { return Host.MainForm?.Location ?? System.Drawing.Point.Empty; } }
        public System.Drawing.Size DeviceIndependentSize { get { return Host.MainForm?.Size ?? System.Drawing.Size.Empty; } }
        public void Focus() { Host.MainForm?.Focus(); }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed partial class Document : IDisposable
    {
        readonly Queue<string> pending = new Queue<string>();
        internal Document(Database db, string name) { Database = db; Name = name; Editor = new Editor(this); }
        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; internal set; }
        public bool IsActive { get { return Application.DocumentManager.MdiActiveDocument == this; } }
        public bool IsReadOnly { get { return false; } }
        public Hashtable UserData { get; } = new Hashtable();
        public DatabaseServices.TransactionManager TransactionManager { get { return Database.TransactionManager; } }
        public string CommandInProgress { get; internal set; } = "";
        public event CommandEventHandler CommandWillStart;
        public event CommandEventHandler CommandEnded;
        public event CommandEventHandler CommandCancelled;
        public event EventHandler BeginDocumentClose;
        /// <summary>
        /// The lock does nothing here, unlike AutoCAD, which locks the document until the lock is
        /// disposed.
        /// </summary>
        public DocumentLock LockDocument() { return new DocumentLock(); }
        public DocumentLock LockDocument(DocumentLockMode mode, string globalCommandName, string localCommandName, bool promptIfFails) { return new DocumentLock(); }
        /// <summary>Queues the text as typed on the command line; the host runs it when the current command ends.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            foreach (var part in command.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)) pending.Enqueue(part.Trim());
            // AutoCAD runs the queued text only after the calling command or handler returns; this
            // stub runs it at once inside the call, unless a queued command is already running.
            if (!running) RunPending(); else RunWhenWaiting();
        }
        bool running;
        internal void RunPending()
        {
            running = true;
            try
            {
                while (pending.Count > 0)
                {
                    var line = pending.Dequeue();
                    if (line.Length == 0) continue;
                    var words = line.Split(new[] { ' ' }, 2);
                    if (words.Length > 1) CommandLine.Push(words[1].Split(' '));
                    RunCommand(words[0]);
                }
            }
            finally { running = false; }
        }
        internal void RunCommand(string name)
        {
            name = name.TrimStart('_', '.');
            CommandInProgress = name.ToUpperInvariant();
            CommandWillStart?.Invoke(this, new CommandEventArgs(CommandInProgress));
            Editor.Quiescent(false);
            CommandLine.Execute(name);
            CommandEnded?.Invoke(this, new CommandEventArgs(CommandInProgress));
            CommandInProgress = "";
            Editor.Quiescent(true);
        }
        public void CloseAndDiscard() { BeginDocumentClose?.Invoke(this, EventArgs.Empty); Application.DocumentManager.Remove(this); }
        public void CloseAndSave(string fileName) { Database.SaveAs(fileName, DwgVersion.Current); CloseAndDiscard(); }
        public void Dispose() { }
        Interop.AcadDocument com;
        public object AcadDocument { get { return com ?? (com = new Interop.AcadDocument(this)); } }
        Windows.Window window;
        public Windows.Window Window { get { return window ?? (window = new Windows.Window(this)); } }
    }

    public enum DocumentLockMode { NotLocked = 0, Write = 4, ProtectedAutoWrite = 20, Read = 32, ExclusiveWrite = 64 }
    public sealed partial class DocumentLock : IDisposable { public void Dispose() { } }

    public partial class CommandEventArgs : EventArgs
    {
        internal CommandEventArgs(string name) { GlobalCommandName = name; }
        public string GlobalCommandName { get; }
    }
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public partial class DocumentCollectionEventArgs : EventArgs
    {
        internal DocumentCollectionEventArgs(Document d) { Document = d; }
        public Document Document { get; }
    }
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public partial class DocumentDestroyedEventArgs : EventArgs
    {
        internal DocumentDestroyedEventArgs(string fileName) { FileName = fileName; }
        public string FileName { get; }
    }
    public delegate void DocumentDestroyedEventHandler(object sender, DocumentDestroyedEventArgs e);

    public sealed partial class DocumentCollection : IEnumerable
    {
        readonly List<Document> docs = new List<Document>();
        Document active;
        internal DocumentCollection() { active = new Document(new Database(true, false), "Drawing1.dwg"); docs.Add(active); }
        public Document MdiActiveDocument
        {
            get { return active; }
            set
            {
                if (value == null || value == active) return;
                active = value;
                DocumentBecameCurrent?.Invoke(this, new DocumentCollectionEventArgs(value));
                DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(value));
            }
        }
        public int Count { get { return docs.Count; } }
        /// <summary>
        /// Always false here, while AutoCAD gives true when called in application context.
        /// </summary>
        public bool IsApplicationContext { get { return false; } }
        public event DocumentCollectionEventHandler DocumentActivated;
        public event DocumentCollectionEventHandler DocumentCreated;
        public event DocumentCollectionEventHandler DocumentToBeDestroyed;
        public event DocumentCollectionEventHandler DocumentBecameCurrent;
        public event DocumentDestroyedEventHandler DocumentDestroyed;
        public Document Add(string template)
        {
            var d = new Document(new Database(true, false), "Drawing" + (docs.Count + 1) + ".dwg");
            docs.Add(d); DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(d)); MdiActiveDocument = d; return d;
        }
        public Document Open(string fileName) { return Open(fileName, false); }
        public Document Open(string fileName, bool forReadOnly, string password) { return Open(fileName, forReadOnly); }
        /// <summary>
        /// forReadOnly and password are ignored, so the document always opens writable and
        /// IsReadOnly is always false.
        /// </summary>
        public Document Open(string fileName, bool forReadOnly)
        {
            var db = new Database(false, true);
            db.ReadDwgFile(fileName, System.IO.FileShare.Read, true, "");
            var d = new Document(db, fileName);
            docs.Add(d); DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(d)); MdiActiveDocument = d; return d;
        }
        public Document GetDocument(Database db) { return docs.Find(d => d.Database == db); }
        internal void Remove(Document d)
        {
            DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(d));
            docs.Remove(d);
            if (docs.Count == 0) docs.Add(new Document(new Database(true, false), "Drawing1.dwg"));
            DocumentDestroyed?.Invoke(this, new DocumentDestroyedEventArgs(d.Name));
            if (active == d) MdiActiveDocument = docs[docs.Count - 1];
        }
        public IEnumerator GetEnumerator() { return docs.GetEnumerator(); }
    }

    public static partial class Application
    {
        // Integer variables are kept as short, as AutoCAD returns them.
        static readonly Dictionary<string, object> sysvars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "OSMODE", (short)0 }, { "CMDECHO", (short)1 }, { "FILEDIA", (short)1 }, { "PICKFIRST", (short)1 }, { "ORTHOMODE", (short)0 }, { "LUNITS", (short)2 },
            { "LUPREC", (short)4 }, { "DIMZIN", (short)0 }, { "PDMODE", (short)0 }, { "PDSIZE", 0.0 }, { "TEXTSIZE", 2.5 }, { "ACADVER", "18.0s (LMS Tech)" },
            { "TILEMODE", (short)1 }, { "CTAB", "Model" }, { "MIRRTEXT", (short)0 }, { "ANGDIR", (short)0 }, { "ANGBASE", 0.0 }, { "HPNAME", "SOLID" },
            { "BACKGROUNDPLOT", (short)2 }, { "LWDISPLAY", (short)0 }, { "PLINEWID", 0.0 }, { "QAFLAGS", (short)0 }, { "NOMUTT", (short)0 },
            { "PICKBOX", (short)3 }
        };
        /// <summary>Variables that follow the drawing, the view or the command in progress.</summary>
        static object Live(string name)
        {
            var doc = DocumentManager.MdiActiveDocument;
            switch (name.ToUpperInvariant())
            {
                case "CLAYER": return ((LayerTableRecord)doc.Database.Clayer.GetObject(OpenMode.ForRead)).Name;
                case "DWGNAME": return System.IO.Path.GetFileName(doc.Name);
                case "DWGPREFIX": var dir = System.IO.Path.GetDirectoryName(doc.Database.Filename); return string.IsNullOrEmpty(dir) ? "" : dir + System.IO.Path.DirectorySeparatorChar;
                case "CMDACTIVE": return (short)(doc.CommandInProgress != "" ? 1 : 0);
                case "VIEWCTR": var v = doc.Editor.GetCurrentView(); return new Geometry.Point3d(v.CenterPoint.X, v.CenterPoint.Y, 0);
                case "VIEWSIZE": return doc.Editor.GetCurrentView().Height;
                case "SCREENSIZE": var s = Host.MainForm?.ClientSize ?? new System.Drawing.Size(1280, 800); return new Geometry.Point2d(s.Width, s.Height);
                case "PLINEWID": return doc.Database.Plinewid;
                default: return null;
            }
        }
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Windows.Window MainWindow { get; } = new Windows.Window(null);
        public static object AcadApplication { get { return Interop.AcadApplication.Instance; } }
        /// <summary>
        /// Fixed at 18.0 in this stub, where AutoCAD reports its own release.
        /// </summary>
        public static Version Version { get { return new Version(18, 0); } }
        public static event EventHandler Idle;
        public static event EventHandler QuitWillStart;
        public static event SystemVariableChangedEventHandler SystemVariableChanged;
        public static object GetSystemVariable(string name)
        {
            object v = Live(name);
            if (v != null) return v;
            if (!sysvars.TryGetValue(name, out v)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "eInvalidInput");
            return v;
        }
        public static void SetSystemVariable(string name, object value)
        {
            if (string.Equals(name, "CLAYER", StringComparison.OrdinalIgnoreCase))
            {
                var db = DocumentManager.MdiActiveDocument.Database;
                db.Clayer = ((LayerTable)db.LayerTableId.GetObject(OpenMode.ForRead))[Convert.ToString(value)];
            }
            else if (string.Equals(name, "PLINEWID", StringComparison.OrdinalIgnoreCase)) DocumentManager.MdiActiveDocument.Database.Plinewid = Convert.ToDouble(value);
            sysvars[name] = value is int i ? (short)i : value;
            SystemVariableChanged?.Invoke(null, new SystemVariableChangedEventArgs(name));
        }
        public static DialogResult ShowModalDialog(Form form) { return Host.ShowModal(null, form); }
        public static DialogResult ShowModalDialog(IWin32Window owner, Form form) { return Host.ShowModal(owner, form); }
        public static DialogResult ShowModalDialog(IWin32Window owner, Form form, bool persist) { return Host.ShowModal(owner, form); }
        public static void ShowModelessDialog(Form form) { Host.ShowModeless(null, form); }
        public static void ShowModelessDialog(IWin32Window owner, Form form) { Host.ShowModeless(owner, form); }
        public static void ShowModelessDialog(IWin32Window owner, Form form, bool persist) { Host.ShowModeless(owner, form); }
        /// <summary>
        /// Writes the message to the command line instead of showing the modal alert box that
        /// AutoCAD shows.
        /// </summary>
        public static void ShowAlertDialog(string message) { CommandLine.Write("[alert] " + message + "\n"); }
        public static void UpdateScreen() { }
        public static void Quit() { QuitWillStart?.Invoke(null, EventArgs.Empty); Host.Quit?.Invoke(); }
        internal static void RaiseIdle() { Idle?.Invoke(null, EventArgs.Empty); }
        public static string GetFullCommandName(string name) { return name; }
    }

    public partial class SystemVariableChangedEventArgs : EventArgs
    {
        internal SystemVariableChangedEventArgs(string name) { Name = name; }
        public string Name { get; }
        public bool Changed { get { return true; } }
    }
    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);
}
