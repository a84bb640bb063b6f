using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalvoDor;

namespace ConfigEditor
{
    /// <summary>
    /// 配置支持的配置窗口: 每个配置节一行标题, 其下每个配置项一行 (名称、值、字典); 确定时检查后写回配置项的值
    /// </summary>
    public class ConfigEditForm : Form
    {
        public bool IsAccepted;
        readonly 配置支持 conf;
        readonly DataGridView grid = new DataGridView();
        readonly Button okButton = new Button();
        /// <summary>
        /// Parallel to the grid rows: a null entry marks a section title row, so index i always
        /// matches grid.Rows[i].
        /// </summary>
        readonly List<配置项> rowItems = new List<配置项>();

        public ConfigEditForm(配置支持 conf)
        {
            this.conf = conf;
            Text = conf.界面标题;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(560, 420);
            grid.SetBounds(8, 8, 544, 368);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            okButton.SetBounds(472, 384, 80, 28);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Text = conf.确定按钮标题;
            okButton.Click += okButton_Click;
            Controls.Add(grid);
            Controls.Add(okButton);

            grid.Columns.Add("name", conf.名称标题);
            grid.Columns.Add("value", conf.值标题);
            grid.Columns.Add("dict", conf.数据字典标题);
            grid.Columns[0].ReadOnly = true;
            grid.Columns[1].Width = 220;
            foreach (配置节 section in conf.配置.配置集)
            {
                int r = grid.Rows.Add(section.名称, "", "");
                grid.Rows[r].ReadOnly = true;
                grid.Rows[r].DefaultCellStyle.BackColor = System.Drawing.Color.Gainsboro;
                // A title row gets a null entry so the indexes stay aligned.
                rowItems.Add(null);
                foreach (配置项 item in section.配置项)
                {
                    r = grid.Rows.Add(item.名称, item.值, item.字典);
                    // An item's own tips take precedence over the form-wide dictionary. If both
                    // are empty, the value stays a plain text cell.
                    List<string> tips = item.提示项.Count != 0 ? item.提示项 : conf.数据字典;
                    if (conf.是否仅使用提示项 && tips.Count != 0)
                    {
                        var cell = new DataGridViewComboBoxCell();
                        cell.Items.AddRange(tips.ToArray());
                        // A combo box cell rejects a value not in its Items, so the current value
                        // is added when the list lacks it.
                        if (!tips.Contains(item.值)) cell.Items.Add(item.值);
                        grid.Rows[r].Cells[1] = cell;
                        cell.Value = item.值;
                    }
                    grid.Rows[r].Cells[0].ToolTipText = item.说明;
                    rowItems.Add(item);
                }
            }
        }

        void okButton_Click(object sender, EventArgs e)
        {
            // Commits the edit in progress so the cell values below are current.
            grid.EndEdit();
            // The first pass only checks, so an empty value stops the dialog before any item is
            // changed.
            for (int i = 0; i < rowItems.Count; i++)
            {
                if (rowItems[i] == null) continue;
                // Convert.ToString turns a null cell into "", which counts as empty.
                string value = Convert.ToString(grid.Rows[i].Cells[1].Value);
                if (!conf.是否允许为空 && value.Trim() == "")
                {
                    grid.CurrentCell = grid.Rows[i].Cells[1];
                    CoreSYS.Steep.SteepShowhd(grid, rowItems[i].名称 + " 不能为空");
                    return;
                }
            }
            for (int i = 0; i < rowItems.Count; i++)
            {
                if (rowItems[i] == null) continue;
                // Values are written before 验证 runs, since it checks the items themselves. On an
                // error the form stays open with the items already updated.
                rowItems[i].值 = Convert.ToString(grid.Rows[i].Cells[1].Value);
                rowItems[i].字典 = Convert.ToString(grid.Rows[i].Cells[2].Value);
            }
            string error = conf.验证();
            if (error != "")
            {
                CoreSYS.Steep.SteepShowhd(grid, error);
                return;
            }
            // Only set here; closing the form any other way leaves it false.
            IsAccepted = true;
            Close();
        }
    }
}
