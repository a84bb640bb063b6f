// Stand-in for AutoCAD (not Autodesk code): runs a script of commands and answers, as AutoCAD's
// SCRIPT command does. A line at command level is a command; the lines after it answer its prompts.
// Lines starting with ';' are comments. Lines starting with '@' act on the window or dialog that is
// open at that moment (the dialog waiting for an answer, else the newest window the plug-in showed,
// else the main window with its palettes):
//   @dump             print the open dialog's controls (type, name, text)
//   @set NAME VALUE   set a control's value (text, check, number, list item, tree node by its path
//                     A/B) by its Name; \n in VALUE is a line break. Where two controls share a name,
//                     PARENT/NAME names the one inside the control PARENT (in every action)
//   @paste NAME TEXT  replace a text box's text as a paste (Ctrl+V: its KeyDown and KeyPress run);
//                     "\n" in TEXT starts a new line
//   @click NAME       click a control (by Name, or by its text)
//   @shot FILE.png    save a picture of the open dialog, or of the main window, as it is on the screen
//   @wait MS          let the window run for a while
//   @close            close the window acted on (not the main window)
//   @menu             print the menus the plug-in put on the menu bar (label and macro of each item)
// A dialog that the plug-in opens itself (Form.ShowDialog) is found while it waits and handled the same
// way; a message box (MessageBox.Show) is printed as "[message] TEXT" and answered with its first button.
// More actions: ScriptMouse.cs (@mouse, @item, @file, @cell, @table, @type), ScriptKeys.cs (@key, @hold,
// @rows, @tree), ScriptHover.cs (@hover), Inquiry.cs (@list, @xdata, @layers, @xdlist, @sysvar).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using AcadStandIn;

namespace AcadHost
{
    public partial class Script
    {
        readonly string[] lines;
        readonly MainForm main;
        int pos;

        readonly HashSet<Form> handled = new HashSet<Form>();
        readonly Timer watch = new Timer { Interval = 200 };

        public Script(string[] lines, MainForm main)
        {
            this.lines = lines; this.main = main;
            CommandLine.Input = prompt => Next(true);
            Host.ShowModal = (owner, form) => { handled.Add(form); return Dialog(form); };
            Host.ShowModeless = (owner, form) => { handled.Add(form); form.Show(); Application.DoEvents(); Dialog(form, false); };
            watch.Tick += (s, e) => Watch();
            watch.Start();
        }

        /// <summary>Finds a dialog that the plug-in opened with ShowDialog (it waits in its own loop) and handles it.</summary>
        void Watch()
        {
            var open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != main && f.Modal && f.Visible && !handled.Contains(f));
            if (open == null) return;
            handled.Add(open);
            if (!open.InvokeRequired) { Handle(open); return; }
            // A dialog that another thread of the plug-in shows (the update check's) is handled in that thread's
            // own loop while this one waits until it is gone: Mono's X11 driver is not safe for two threads at
            // once (the caret of such a dialog, closed from here, crashed this thread's painting).
            // A message box that the dialog opens in that loop (the update window's, when it is shown) is found while it waits.
            open.Invoke((Action)(() => Handle(open)));
            while (!open.IsDisposed && open.Visible) { System.Threading.Thread.Sleep(10); Watch(); }
        }

        void Handle(Form open)
        {
            // A timer does not tick again while its own tick runs: another one finds a dialog or
            // message box that this dialog opens (a button's ShowDialog) and handles it the same way.
            var inner = new Timer { Interval = 200 };
            inner.Tick += (s, e) => Watch();
            inner.Start();
            try
            {
                if (open.GetType().FullName.Contains("MessageBox")) Message(open);
                else Dialog(open, true, true);
            }
            finally { inner.Stop(); inner.Dispose(); }
        }

        /// <summary>Prints a message box's text and presses its first button.</summary>
        static void Message(Form box)
        {
            var text = box.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box) as string).FirstOrDefault(t => !string.IsNullOrEmpty(t) && t != box.Text);
            CommandLine.Write("[message] " + (box.Text.Length > 0 ? box.Text + ": " : "") + text + "\n");
            var button = All(box).OfType<Button>().FirstOrDefault();
            if (button != null) button.PerformClick(); else box.Close();
        }

        /// <summary>The next line that is not a comment; '@' lines are acted on first when actions is true.</summary>
        string Next(bool actions)
        {
            while (pos < lines.Length)
            {
                var l = lines[pos];
                if (l.TrimStart().StartsWith(";")) { pos++; continue; }
                if (actions && l.TrimStart().StartsWith("@")) { pos++; Act(l.Trim(), null); continue; }
                pos++;
                return l;
            }
            return null;
        }

        public void Run()
        {
            string l;
            while ((l = Next(true)) != null)
            {
                if (l.Trim().Length == 0) continue;
                CommandLine.Write("Command: " + l.Trim() + "\n");
                var doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                doc.SendStringToExecute(l.Trim() + "\n", true, false, false);
                Application.DoEvents();
            }
        }

        /// <summary>A dialog opened during the script: the '@' lines that follow act on it; then it is closed.</summary>
        DialogResult Dialog(Form form, bool modal = true, bool shown = false)
        {
            CommandLine.Write("[dialog] " + form.Text + "\n");
            if (modal && !shown) { form.StartPosition = FormStartPosition.CenterScreen; form.Show(); }
            Application.DoEvents();
            // A timer does not tick again while its own tick runs: a dialog opened from this one is found by a timer of its own.
            var nested = new Timer { Interval = 200 };
            nested.Tick += (s, e) => Watch();
            nested.Start();
            while (pos < lines.Length && (lines[pos].TrimStart().StartsWith("@") || lines[pos].TrimStart().StartsWith(";")))
            {
                var l = lines[pos++].Trim();
                if (l.StartsWith(";")) continue;
                if (l.StartsWith("@end")) break;
                Act(l, form);
                Application.DoEvents();
                if (form.IsDisposed || !form.Visible) break;
            }
            nested.Dispose();
            var r = form.DialogResult;
            if (modal && !form.IsDisposed)
            {
                if (r == DialogResult.None) r = DialogResult.Cancel;
                if (shown) form.DialogResult = r;   // ends the plug-in's ShowDialog
                else { form.Close(); form.Dispose(); }
            }
            CommandLine.Write("[dialog closed: " + r + "]\n");
            return r;
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (var y in All(x)) yield return y; }
        }

        static Control Find(Control root, string key)
        {
            // Of controls with the same name (one on each palette tab), the one shown comes first.
            var all = All(root).OrderBy(c => c.Visible ? 0 : 1).ToList();
            var found = all.FirstOrDefault(c => c.Name == key) ?? all.FirstOrDefault(c => c.Text == key) ?? all.FirstOrDefault(c => (c.Text ?? "").Trim() == key.Trim());
            int slash = key.IndexOf('/');
            if (found == null && slash > 0 && Find(root, key.Substring(0, slash)) is Control parent) found = Find(parent, key.Substring(slash + 1));
            return found;
        }

        /// <summary>As AutoCAD does with an exception in a dialog's handler, one that an action sets off is shown and the script goes on.</summary>
        void Act(string line, Form form)
        {
            try { Perform(line, form); }
            catch (Exception ex) { CommandLine.Report(ex); }
        }

        void Perform(string line, Form form)
        {
            var words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // At command level the '@' lines act on the newest window the plug-in has open (Form.Show), else on the main window.
            Control root = form ?? (Control)Application.OpenForms.Cast<Form>().LastOrDefault(f => f != main && f.Visible && !f.Modal) ?? main;
            switch (words[0])
            {
                case "@dump":
                    foreach (var c in All(root)) CommandLine.Write("  " + c.GetType().Name + " " + c.Name + " \"" + c.Text + "\"" + (c.Visible ? "" : " (hidden)") + "\n");
                    break;
                case "@menu":
                    {
                        var bar = ((Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication).MenuBar;
                        for (int i = 0; i < bar.Count; i++) PrintMenu(bar.Item(i), "  ");
                        break;
                    }
                case "@close":
                    if (root is Form w && w != main) { CommandLine.Write("[closed] " + w.Text + "\n"); w.Close(); }
                    break;
                case "@wait":
                    var until = DateTime.Now.AddMilliseconds(words.Length > 1 ? int.Parse(words[1]) : 500);
                    while (DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                    break;
                case "@shot":
                    Snapshot(root, words[1]);
                    CommandLine.Write("[shot] " + words[1] + "\n");
                    break;
                case "@set":
                    {
                        var c = Find(root, words[1]);
                        var value = words.Length > 2 ? words[2].Replace("\\n", "\n") : "";
                        if (c == null) { CommandLine.Write("[no control " + words[1] + "]\n"); break; }
                        // a grid of check boxes (SourceGrid over a DataGridView): VALUE is ROW,COL of the cell to tick
                        if (c.Controls.OfType<DataGridView>().FirstOrDefault() is DataGridView dg) { var rc = value.Split(','); dg[int.Parse(rc[1]), int.Parse(rc[0])].Value = true; }
                        else if (c is CheckBox cb) cb.Checked = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                        else if (c is RadioButton rb) rb.Checked = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                        else if (c is NumericUpDown nu) nu.Value = decimal.Parse(value, CultureInfo.InvariantCulture);
                        else if (c is ComboBox co && co.DropDownStyle == ComboBoxStyle.DropDownList) co.SelectedIndex = co.Items.Cast<object>().ToList().FindIndex(i => co.GetItemText(i) == value);
                        else if (c is TreeView tv) tv.SelectedNode = value.Split('/').Aggregate((TreeNode)null, (n, t) => (n == null ? tv.Nodes : n.Nodes).Cast<TreeNode>().FirstOrDefault(x => x.Text == t) ?? n);
                        else c.Text = value;
                        break;
                    }
                case "@paste":
                    {
                        var c = Find(root, words[1]) as TextBoxBase;
                        if (c == null) { CommandLine.Write("[no text box " + words[1] + "]\n"); break; }
                        c.Focus();
                        c.Text = (words.Length > 2 ? words[2] : "").Replace("\\n", "\r\n");
                        c.SelectionStart = c.Text.Length;
                        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                        typeof(Control).GetMethod("OnKeyDown", flags).Invoke(c, new object[] { new KeyEventArgs(Keys.Control | Keys.V) });
                        typeof(Control).GetMethod("OnKeyPress", flags).Invoke(c, new object[] { new KeyPressEventArgs('\x16') });
                        break;
                    }
                case "@click":
                    {
                        var c = Find(root, words.Length > 2 ? words[1] + " " + words[2] : words[1]);
                        if (c == null) { CommandLine.Write("[no control " + words[1] + "]\n"); break; }
                        if (c is Button b) b.PerformClick();
                        else if (c is LinkLabel ll && ll.Links.Count > 0)   // a click on its link
                            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { new LinkLabelLinkClickedEventArgs(ll.Links[0]) });
                        else typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
                        break;
                    }
                default:
                    if (Mouse(words, root) || Hover(words) || Inquiry.Act(line)) break;
                    CommandLine.Write("[unknown action " + words[0] + "]\n");
                    break;
            }
        }

        static void PrintMenu(Autodesk.AutoCAD.Interop.AcadPopupMenu m, string indent)
        {
            CommandLine.Write(indent + "[" + m.Name + "]\n");
            for (int i = 0; i < m.Count; i++)
            {
                var it = m.Item(i);
                if (it.SubMenu != null) PrintMenu(it.SubMenu, indent + "  ");
                else if (it.Type == Autodesk.AutoCAD.Interop.Common.AcMenuItemType.acMenuSeparator) CommandLine.Write(indent + "  ----\n");
                else CommandLine.Write(indent + "  " + it.Label + " = " + (it.Macro ?? "").TrimEnd('\r', '\n') + "\n");
            }
        }

        internal static void Snapshot(Control c, string file)
        {
            // Taken from the screen: under Mono DrawToBitmap draws nothing of a dialog.
            c.Refresh();
            Application.DoEvents();
            using (var bmp = new Bitmap(Math.Max(1, c.Width), Math.Max(1, c.Height)))
            {
                using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(c.Location, Point.Empty, bmp.Size);
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
    }
}
