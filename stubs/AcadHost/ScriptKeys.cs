// Stand-in for AutoCAD (not Autodesk code): script actions for keys, list rows and tree nodes:
//   @key KEYS     press keys on the window acted on (as Keys names: F5, Control+S); a window with
//                 KeyPreview hears them first, as it does when the user presses them
//   @rows NAME    print the rows of the list view NAME, one line each, its cells separated by " | "
//   @tree NAME    print the nodes of the tree view NAME, one line each, indented by their depth
//   @hold [KEY]   hold KEY down (a Keys name: ControlKey, ShiftKey, Menu) until the next @hold, which lets it go;
//                 @hold lines at the top of the script hold their key while the plug-in loads
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcadStandIn;

namespace AcadHost
{
    public partial class Script
    {
        bool KeysOrRows(string[] words, Control root)
        {
            if (words[0] == "@key")
            {
                var keys = (Keys)Enum.Parse(typeof(Keys), string.Join(",", words.Skip(1)).Replace('+', ','));
                var target = root is Form f && f.KeyPreview ? root : (root.ContainsFocus ? FocusedIn(root) : root);
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { new KeyEventArgs(keys) });
                Application.DoEvents();
                return true;
            }
            if (words[0] == "@hold")
            {
                // Mono's X11 driver answers Control.ModifierKeys from its table of the keys that are down.
                var keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                var down = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
                foreach (var k in new[] { Keys.ControlKey, Keys.ShiftKey, Keys.Menu }) down[(int)k] = 0;
                if (words.Length > 1) down[(int)(Keys)Enum.Parse(typeof(Keys), words[1])] = 0x80;
                return true;
            }
            if (words[0] == "@rows")
            {
                var list = All(root).OfType<ListView>().FirstOrDefault(l => l.Name == words[1]);
                if (list == null) { CommandLine.Write("[no list " + words[1] + "]\n"); return true; }
                foreach (ListViewItem row in list.Items)
                    CommandLine.Write("  " + string.Join(" | ", row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)) + "\n");
                return true;
            }
            if (words[0] == "@tree")
            {
                var tree = All(root).OfType<TreeView>().FirstOrDefault(t => t.Name == words[1]);
                if (tree == null) { CommandLine.Write("[no tree " + words[1] + "]\n"); return true; }
                Nodes(tree.Nodes, "  ");
                return true;
            }
            return false;
        }

        static void Nodes(TreeNodeCollection nodes, string indent)
        {
            foreach (TreeNode n in nodes)
            {
                CommandLine.Write(indent + n.Text + "\n");
                Nodes(n.Nodes, indent + "  ");
            }
        }

        /// <summary>Acts on the '@hold' lines at the top of the script, before the plug-in loads.</summary>
        public void HoldAtStart()
        {
            while (pos < lines.Length && lines[pos].TrimStart().StartsWith("@hold")) Act(lines[pos++].Trim(), null);
        }

        static Control FocusedIn(Control c)
        {
            foreach (Control x in c.Controls) if (x.ContainsFocus) return FocusedIn(x);
            return c;
        }
    }
}
