// Stand-in for AutoCAD (not Autodesk code): the command line and window hooks that the host program
// (AcadHost) plugs into the stand-in. Editor prompts read their answers here, Editor.WriteMessage
// writes here, and the commands that the host found ([CommandMethod]) and its own drawing commands
// are kept here. Palette sets and dialogs are handed to the host's window.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;

namespace AcadStandIn
{
    public static partial class CommandLine
    {
        /// <summary>Reads the answer to a prompt; null when there is no more input (the prompt is cancelled).</summary>
        public static Func<string, string> Input = prompt => null;
        /// <summary>Receives everything the command line prints.</summary>
        public static Action<string> Output = text => Console.Write(text);

        static readonly Dictionary<string, Action> commands = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly Queue<string> pushed = new Queue<string>();

        public static void Register(string name, Action run) { commands[name] = run; }
        public static void Unregister(string name) { commands.Remove(name); }
        public static bool Has(string name) { return commands.ContainsKey(name.Trim().TrimStart('_', '.')); }
        public static IEnumerable<string> Names { get { return commands.Keys; } }

        public static void Write(string text) { Output(text); }

        /// <summary>Answers given with a command (SendStringToExecute "CMD a b"): read before the input.</summary>
        public static void Push(IEnumerable<string> answers) { foreach (var a in answers) pushed.Enqueue(a); }
        public static void ClearPushed() { pushed.Clear(); }

        public static string Ask(string prompt)
        {
            Output(prompt);
            string answer = pushed.Count > 0 ? pushed.Dequeue() : Input(prompt);
            Output((answer ?? "*Cancel*") + "\n");
            return answer;
        }

        /// <summary>Runs a command by name as typed on the command line; false when no such command is known.</summary>
        public static bool Execute(string name)
        {
            Action run;
            if (!commands.TryGetValue(name.Trim(), out run)) { Output("Unknown command \"" + name.Trim().ToUpperInvariant() + "\".  Press F1 for help.\n"); return false; }
            try { run(); }
            catch (Exception ex) { Report(ex); }
            finally { pushed.Clear(); }
            return true;
        }

        /// <summary>Shows an exception that a command or a window's handler threw; the host goes on.</summary>
        public static void Report(Exception ex)
        {
            var e = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
            Output("\n" + e.GetType().FullName + ": " + e.Message + "\n");
            if (Environment.GetEnvironmentVariable("ACADHOST_TRACE") == "1") Output(e.StackTrace + "\n");
        }
    }

    /// <summary>The host's window, as far as the stand-in needs it.</summary>
    public static partial class Host
    {
        public static Form MainForm;
        public static Action Quit;
        /// <summary>The size of a screen pixel in drawing units where the host shows the drawing (picking's pick box); no window, no limit.</summary>
        public static Func<double> PixelSize = () => double.PositiveInfinity;
        /// <summary>Shows a modal dialog; the host replaces it (a script run shows the dialog and closes it).</summary>
        public static Func<IWin32Window, Form, DialogResult> ShowModal = (owner, form) => owner == null ? form.ShowDialog() : form.ShowDialog(owner);
        public static Action<IWin32Window, Form> ShowModeless = (owner, form) => { if (owner == null) form.Show(); else form.Show(owner); };
        public static Action<PaletteSet, bool> PaletteShown = (p, v) => { };
        /// <summary>The COM menu bar changed (menus added by the plug-in); the host shows it.</summary>
        public static Action<Autodesk.AutoCAD.Interop.AcadMenuBar> MenuChanged = bar => { };
        public static readonly List<PaletteSet> PaletteSets = new List<PaletteSet>();

        internal static void PaletteVisible(PaletteSet p, bool visible) { if (!PaletteSets.Contains(p)) PaletteSets.Add(p); PaletteShown(p, visible); }
        internal static void PaletteChanged(PaletteSet p) { if (p.Visible) PaletteShown(p, true); }
        internal static void PaletteActivated(PaletteSet p, int index) { PaletteShown(p, p.Visible); }
    }
}
