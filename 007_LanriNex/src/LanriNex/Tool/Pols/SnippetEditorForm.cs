using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SnippetEditor
{
    /// <summary>
    /// 置顶字段编辑: 勾选的字段按列表顺序排在属性页最前 (存入 AppConfig.sx置顶字段)
    /// </summary>
    public class SnippetEditorForm : Form
    {
        CheckedListBox fieldList = new CheckedListBox();
        Button upButton = new Button();
        Button downButton = new Button();
        Button okButton = new Button();

        public SnippetEditorForm(List<string> names)
        {
            Text = "置顶字段";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(260, 360);
            fieldList.SetBounds(8, 8, 170, 344);
            fieldList.CheckOnClick = true;
            upButton.SetBounds(186, 8, 66, 26);
            upButton.Text = "上移";
            downButton.SetBounds(186, 40, 66, 26);
            downButton.Text = "下移";
            okButton.SetBounds(186, 326, 66, 26);
            okButton.Text = "确定";
            upButton.Click += (s, e) => MoveSelected(-1);
            downButton.Click += (s, e) => MoveSelected(1);
            okButton.Click += okButton_Click;
            Controls.AddRange(new Control[] { fieldList, upButton, downButton, okButton });

            // 已置顶的字段按原顺序在前并勾选, 其余字段在后
            List<string> pinned = LanriNex.AppState.AppConfig.sx置顶字段;
            // Pinned fields are listed even when they are missing from names.
            foreach (string n in pinned) fieldList.Items.Add(n, true);
            // A name repeated in names is listed once per occurrence.
            foreach (string n in names) if (!pinned.Contains(n)) fieldList.Items.Add(n, false);
        }

        void MoveSelected(int step)
        {
            int i = fieldList.SelectedIndex;
            int j = i + step;
            // With no selection, or a move past either end, nothing happens.
            if (i < 0 || j < 0 || j >= fieldList.Items.Count) return;
            object item = fieldList.Items[i];
            // The checked state is read before RemoveAt, because removing the item drops it, and
            // it is restored at the new index.
            bool isChecked = fieldList.GetItemChecked(i);
            fieldList.Items.RemoveAt(i);
            fieldList.Items.Insert(j, item);
            fieldList.SetItemChecked(j, isChecked);
            fieldList.SelectedIndex = j;
        }

        void okButton_Click(object sender, EventArgs e)
        {
            // Only checked items are saved, in the list's current order. Closing without OK saves
            // nothing.
            LanriNex.AppState.AppConfig.sx置顶字段 = fieldList.CheckedItems.Cast<string>().ToList();
            LanriNex.AppState.AppConfig.Save();
            Close();
        }
    }
}
