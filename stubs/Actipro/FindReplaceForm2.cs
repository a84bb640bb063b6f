// Stand-in for the find/replace window of ActiproSoftware SyntaxEditor's SDI editor sample, not
// Actipro code: finds the next match in the editor, replaces it, or replaces every match.
using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor
{
    public class FindReplaceForm2 : Form
    {
        readonly FindReplaceOptions options;
        readonly TextBox find = new TextBox(), replace = new TextBox();
        readonly CheckBox matchCase = new CheckBox { Text = "区分大小写", AutoSize = true };

        public FindReplaceForm2(SyntaxEditor.SyntaxEditor editor, FindReplaceOptions options)
        {
            SyntaxEditor = editor;
            this.options = options ?? new FindReplaceOptions();
            Text = "查找和替换";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(360, 110);
            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4 };
            panel.Controls.Add(new Label { Text = "查找", AutoSize = true }, 0, 0);
            panel.Controls.Add(find, 1, 0);
            panel.SetColumnSpan(find, 3);
            panel.Controls.Add(new Label { Text = "替换为", AutoSize = true }, 0, 1);
            panel.Controls.Add(replace, 1, 1);
            panel.SetColumnSpan(replace, 3);
            panel.Controls.Add(matchCase, 0, 2);
            panel.Controls.Add(Button("查找下一个", (s, e) => FindNext()), 1, 2);
            panel.Controls.Add(Button("替换", (s, e) => { if (!Selected()) FindNext(); ReplaceSelection(); FindNext(); }), 2, 2);
            panel.Controls.Add(Button("全部替换", (s, e) => { SyntaxEditor.Selection.StartOffset = 0; while (FindNext()) ReplaceSelection(); }), 3, 2);
            find.Dock = replace.Dock = DockStyle.Fill;
            Controls.Add(panel);
            find.Text = this.options.FindText;
            replace.Text = this.options.ReplaceText;
        }

        public SyntaxEditor.SyntaxEditor SyntaxEditor { get; set; }

        static Button Button(string text, EventHandler click)
        {
            var b = new Button { Text = text, AutoSize = true };
            b.Click += click;
            return b;
        }

        StringComparison Comparison { get { return matchCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase; } }

        bool Selected()
        {
            RichTextBox box = SyntaxEditor.Box;
            return box.SelectionLength == find.Text.Length && string.Equals(box.SelectedText, find.Text, Comparison);
        }

        void ReplaceSelection()
        {
            if (!Selected()) return;
            RichTextBox box = SyntaxEditor.Box;
            int at = box.SelectionStart;
            box.Text = box.Text.Remove(at, box.SelectionLength).Insert(at, replace.Text);
            box.Select(at + replace.Text.Length, 0);
        }

        /// <summary>Selects the next match after the selection.</summary>
        bool FindNext()
        {
            options.FindText = find.Text; options.ReplaceText = replace.Text; options.MatchCase = matchCase.Checked;
            if (find.Text == "") return false;
            RichTextBox box = SyntaxEditor.Box;
            int from = box.SelectionStart + box.SelectionLength;
            int at = box.Text.IndexOf(find.Text, Math.Min(from, box.TextLength), Comparison);
            if (at < 0) return false;
            box.Select(at, find.Text.Length);
            return true;
        }
    }
}
