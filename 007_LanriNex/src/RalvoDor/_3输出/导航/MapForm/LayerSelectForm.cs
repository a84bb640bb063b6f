using System.Drawing;
using System.Windows.Forms;
using RalvoDor._3输出.导航.MapForm.Conf;

namespace RalvoDor._3输出.导航.MapForm
{
    /// <summary>
    /// 裁剪与缩放的图层表：勾选图层并选它的生效条件（ZoomDat：从大到小 只在图幅内，从小到大 只在图幅外，Acad后台任务 内外都保留）
    /// </summary>
    internal class LayerSelectForm : UserControl
    {
        /// <summary>
        /// The order matters: index 2 is the default condition for new rows.
        /// </summary>
        public static readonly string[] 生效条件s = { "从大到小", "从小到大", "Acad后台任务" };

        private DataGridView grid;

        public LayerSelectForm()
        {
            grid = new DataGridView();
            grid.Name = "grid";
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "选择", HeaderText = "", Width = 24 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "图层", HeaderText = "图层", ReadOnly = true, Width = 120 });
            DataGridViewComboBoxColumn cond = new DataGridViewComboBoxColumn { Name = "生效条件", HeaderText = "生效条件", Width = 100 };
            cond.Items.AddRange(生效条件s);
            grid.Columns.Add(cond);
            Controls.Add(grid);
            Size = new Size(260, 200);
        }

        public void LoadLayers(zdCachOp zdop)
        {
            grid.Rows.Clear();
            foreach (string layer in zdop.GetLayers())
            {
                // Every layer starts unchecked, with the third condition.
                grid.Rows.Add(false, layer, 生效条件s[2]);
            }
        }

        /// <summary>
        /// 勾选的图层都要有生效条件
        /// </summary>
        public bool CanClose()
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                // true.Equals treats a null check cell as unchecked. A null or empty condition on
                // a checked row fails.
                if (true.Equals(row.Cells[0].Value) && string.IsNullOrEmpty(row.Cells[2].Value as string))
                {
                    UiHelper.qpk气泡框(this, "图层 " + row.Cells[1].Value + " 未选生效条件");
                    return false;
                }
            }
            return true;
        }

        public GeZoomConfig BuildZoomConfig()
        {
            GeZoomConfig c = new GeZoomConfig();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Only checked rows go into the config.
                if (true.Equals(row.Cells[0].Value))
                {
                    c.lays.Add(new ZoomDat { layer = (string)row.Cells[1].Value, 生效条件 = (string)row.Cells[2].Value });
                }
            }
            return c;
        }

        public void ApplyZoomConfig(GeZoomConfig c)
        {
            // A null config leaves the grid as it is.
            if (c == null)
                return;
            foreach (ZoomDat z in c.lays)
            {
                DataGridViewRow found = null;
                // There is no break, so if layer names repeat, the last matching row wins.
                foreach (DataGridViewRow row in grid.Rows)
                {
                    if ((string)row.Cells[1].Value == z.layer) found = row;
                }
                if (found == null)
                {
                    // A saved layer missing from the current list is added, so the config is kept
                    // rather than dropped.
                    found = grid.Rows[grid.Rows.Add(false, z.layer, 生效条件s[2])];
                }
                found.Cells[0].Value = true;
                found.Cells[2].Value = z.生效条件;
            }
        }
    }
}
