using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanriNex.MainUI.outShp;
using ValneBex.GisVer;

namespace TDQQ.outShp
{
    /// <summary>
    /// 导出字段设置: 每行一个 shp 字段 (名称、类型、宽度、小数位、取值), 取值是标签脚本, 可从标签名中选
    /// </summary>
    public class ShpFieldForm : Form
    {
        public bool isOK;
        public List<ShpConvert> shapes = new List<ShpConvert>();

        DataGridView grid = new DataGridView();
        Button okButton = new Button();
        /// <summary>
        /// Order matters: typeNames[0], the string type, is the default for new rows and for rows
        /// with no type chosen. The texts are enum names, so Enum.Parse below can read them back.
        /// </summary>
        static readonly string[] typeNames = { ZDType.字符串.ToString(), ZDType.整数.ToString(), ZDType.浮点数.ToString(), ZDType.DoubleTime.ToString() };

        public ShpFieldForm(List<string> labelNames, List<string> fieldNames)
        {
            Text = "导出字段";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(620, 400);
            grid.SetBounds(8, 8, 604, 348);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            okButton.SetBounds(540, 364, 72, 28);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Text = "确定";
            okButton.Click += okButton_Click;
            Controls.Add(grid);
            Controls.Add(okButton);

            grid.Columns.Add("name", "字段名");
            var type = new DataGridViewComboBoxColumn { Name = "type", HeaderText = "类型" };
            type.Items.AddRange(typeNames);
            grid.Columns.Add(type);
            grid.Columns.Add("length", "宽度");
            grid.Columns.Add("precision", "小数位");
            var value = new DataGridViewComboBoxColumn { Name = "value", HeaderText = "取值", Width = 220 };
            foreach (string n in labelNames) value.Items.Add(string.Format(Resources2.StringTable.GetString2(4622), n));
            grid.Columns.Add(value);

            // 先按字段名各给一行字符串字段, 取值为同名标签
            foreach (string n in fieldNames)
            {
                string v = string.Format(Resources2.StringTable.GetString2(4622), n.Replace(";", "；"));
                // A combo cell whose value is not among its column's items makes DataGridView
                // raise DataError, so each value is added to the items, and only once.
                if (!value.Items.Contains(v)) value.Items.Add(v);
                // 254 is the widest character field a dBase table allows.
                grid.Rows.Add(n, typeNames[0], "254", "0", v);
            }
        }

        void okButton_Click(object sender, EventArgs e)
        {
            var list = new List<ShpConvert>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow) continue;
                string name = Convert.ToString(row.Cells["name"].Value).Trim();
                // Rows with a blank name are dropped without a warning.
                if (name == "") continue;
                int length, precision;
                // One bad row stops the whole save: the form stays open, and shapes and isOK keep
                // their old values.
                if (!int.TryParse(Convert.ToString(row.Cells["length"].Value), out length) || length <= 0
                    || !int.TryParse(Convert.ToString(row.Cells["precision"].Value), out precision) || precision < 0)
                {
                    CoreSYS.Steep.SteepShowhd(grid, "宽度和小数位必须是整数");
                    return;
                }
                var type = (ZDType)Enum.Parse(typeof(ZDType), Convert.ToString(row.Cells["type"].Value ?? typeNames[0]));
                var item = new ShpConvert(name, type, length, precision);
                item.value = Convert.ToString(row.Cells["value"].Value);
                list.Add(item);
            }
            shapes = list;
            isOK = true;
            Close();
        }
    }
}
