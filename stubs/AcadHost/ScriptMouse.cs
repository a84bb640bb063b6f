// Stand-in for AutoCAD (not Autodesk code): script actions for controls that the plug-in draws itself
// (rows and cells that are not child controls), and for its pop-up menus:
//   @mouse NAME X,Y [right] [double]   press and release a mouse button at X,Y in the control NAME
//                                      (its Name, its text, or its type name); right on a tree node opens its menu
//   @item TEXT                         click the item TEXT of the pop-up menu that is open
//   @file PATH                         answer the open or save file dialog with PATH
//   @cell NAME ROW,COL [VALUE]         click the cell of the table NAME (a DataGridView, or a control holding one),
//                                      then give it VALUE, or tick or untick it when it is a check box
//   @table NAME                        print the rows of the table NAME, its cells separated by " | "
//   @type NAME TEXT                    type TEXT into the text box NAME, or into the first text box inside the control NAME
//                                      (its Name, its text, or the type name of the one shown);
//                                      into a combo box key by key, as a user types (its TextUpdate runs on each)
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcadStandIn;

namespace AcadHost
{
    public partial class Script
    {
        bool Mouse(string[] words, Control root)
        {
            if (words[0] == "@item") return Item(string.Join(" ", words.Skip(1)), root);
            if (words[0] == "@file") return File(string.Join(" ", words.Skip(1)), root);
            if (KeysOrRows(words, root)) return true;
            if (words[0] == "@cell" && words.Length > 2) return Cell(words[1], words[2], root);
            if (words[0] == "@table" && words.Length > 1) return Table(words[1], root);
            if (words[0] == "@type" && words.Length > 1)
            {
                var owner = new[] { root, main }.Select(r => Find(r, words[1]) ?? All(r).FirstOrDefault(x => x.Visible && x.GetType().Name == words[1])).FirstOrDefault(x => x != null);
                if (owner is ComboBox combo)
                {
                    // WM_CHAR for each character, which the combo box hands to its edit box
                    foreach (char ch in words.Length > 2 ? words[2] : "")
                        typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { System.Windows.Forms.Message.Create(combo.Handle, 0x0102, (IntPtr)ch, IntPtr.Zero) });
                    return true;
                }
                var box = owner as TextBoxBase ?? (owner == null ? null : All(owner).OfType<TextBoxBase>().FirstOrDefault());
                if (box == null) CommandLine.Write("[no text box " + words[1] + "]\n");
                else box.Text = words.Length > 2 ? words[2] : "";
                return true;
            }
            if (words[0] != "@mouse" || words.Length < 3) return false;
            // A tip or other window the plug-in shows on top does not hide the main window's controls.
            var c = new[] { root, main }.Select(r => Find(r, words[1]) ?? All(r).FirstOrDefault(x => x.GetType().Name == words[1])).FirstOrDefault(x => x != null);
            if (c == null) { CommandLine.Write("[no control " + words[1] + "]\n"); return true; }
            var rest = words[2].Split(' ');
            var xy = rest[0].Split(',');
            var button = rest.Contains("right") ? MouseButtons.Right : MouseButtons.Left;
            bool twice = rest.Contains("double");
            var e = new MouseEventArgs(button, twice ? 2 : 1, int.Parse(xy[0]), int.Parse(xy[1]), 0);
            // The pointer comes over the place first: controls that draw their own rows find the row under it as they paint.
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.None, 0, e.X, e.Y, 0) });
            c.Refresh();
            foreach (var name in twice ? new[] { "OnMouseDown", "OnMouseUp", "OnMouseDoubleClick" } : new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
            // A right click on a tree node opens the node's own menu, as Windows does.
            var nodeMenu = button == MouseButtons.Right ? (c as TreeView)?.GetNodeAt(e.X, e.Y)?.ContextMenuStrip : null;
            if (nodeMenu != null) nodeMenu.Show(c, e.Location);
            Application.DoEvents();
            return true;
        }

        DataGridView View(string name, Control root)
        {
            var c = new[] { root, main }.Select(r => Find(r, name) ?? All(r).FirstOrDefault(x => x.GetType().Name == name)).FirstOrDefault(x => x != null);
            var view = c as DataGridView ?? (c == null ? null : All(c).OfType<DataGridView>().FirstOrDefault());
            if (view == null) CommandLine.Write("[no table " + name + "]\n");
            return view;
        }

        bool Table(string name, Control root)
        {
            var view = View(name, root);
            if (view != null)
                foreach (DataGridViewRow r in view.Rows)
                    CommandLine.Write("  " + string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue))) + "\n");
            return true;
        }

        bool Cell(string name, string rest, Control root)
        {
            var view = View(name, root);
            if (view == null) return true;
            var words = rest.Split(new[] { ' ' }, 2);
            var rc = words[0].Split(',');
            int row = int.Parse(rc[0]), col = int.Parse(rc[1]);
            var cell = view.Rows[row].Cells[col];
            view.CurrentCell = cell;
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(DataGridView).GetMethod("OnCellMouseDown", flags).Invoke(view, new object[] { new DataGridViewCellMouseEventArgs(col, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            typeof(DataGridView).GetMethod("OnCellClick", flags).Invoke(view, new object[] { new DataGridViewCellEventArgs(col, row) });
            if (words.Length > 1) cell.Value = words[1];
            else if (cell is DataGridViewCheckBoxCell) cell.Value = !(cell.Value is bool b && b);
            Application.DoEvents();
            return true;
        }

        /// <summary>The file dialog (Mono's own form) names none of its controls: the file name is its editable combo box.</summary>
        bool File(string path, Control root)
        {
            var name = All(root).FirstOrDefault(c => c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
            var ok = All(root).OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "Save");
            if (name == null || ok == null) { CommandLine.Write("[no file dialog]\n"); return true; }
            name.Text = path;
            ok.PerformClick();
            Application.DoEvents();
            return true;
        }

        /// <summary>A pop-up menu is not a child control: it is found among the fields of the controls on the window.</summary>
        bool Item(string text, Control root)
        {
            var menus = All(root).Concat(root == main ? Enumerable.Empty<Control>() : All(main)).SelectMany(c => c.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                    .Where(f => typeof(ToolStripDropDown).IsAssignableFrom(f.FieldType)).Select(f => f.GetValue(c) as ToolStripDropDown))
                .Where(m => m != null && m.Visible).ToList();
            var item = menus.SelectMany(m => Items(m.Items)).FirstOrDefault(i => i.Text == text && i.Available);
            if (item == null) { CommandLine.Write("[no menu item " + text + "]\n"); return true; }
            menus.ForEach(m => m.Close());
            item.PerformClick();
            Application.DoEvents();
            return true;
        }

        static System.Collections.Generic.IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem i in items)
            {
                yield return i;
                if (i is ToolStripMenuItem m) foreach (var s in Items(m.DropDownItems)) yield return s;
            }
        }
    }
}
