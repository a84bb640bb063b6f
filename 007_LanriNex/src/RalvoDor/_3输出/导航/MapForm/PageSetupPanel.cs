using System.Drawing;
using System.Windows.Forms;
using RalvoDor._3输出.导航.MapForm.Conf;

namespace RalvoDor._3输出.导航.MapForm
{
    /// <summary>
    /// 裁剪的纸张设置：纸张宽度（毫米）、比例尺取整倍数、图框留白距离、注记字体单位、统一使用最大比例尺
    /// </summary>
    internal class PageSetupPanel : UserControl
    {
        private TextBox widthTextBox;
        private TextBox roundTextBox;
        private TextBox marginTextBox;
        private ComboBox fontUnitCombo;
        private CheckBox maxScaleCheckBox;

        public PageSetupPanel()
        {
            widthTextBox = new TextBox { Name = "widthTextBox" };
            roundTextBox = new TextBox { Name = "roundTextBox" };
            marginTextBox = new TextBox { Name = "marginTextBox" };
            fontUnitCombo = new ComboBox { Name = "fontUnitCombo" };
            fontUnitCombo.Items.AddRange(new object[] { "毫米", "米" });
            // Sits at y 112, below the fourth row, whose box spans 82 to 103.
            maxScaleCheckBox = new CheckBox { Name = "maxScaleCheckBox", Text = "同页使用最大比例尺", AutoSize = true, Location = new Point(8, 112) };
            Control[] boxes = { widthTextBox, roundTextBox, marginTextBox, fontUnitCombo };
            string[] names = { "纸张宽度", "比例尺取整", "图框留白", "字体单位" };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { AutoSize = true, Location = new Point(8, 8 + i * 26), Text = names[i] });
                // Rows are 26 pixels apart, and each label sits 4 pixels lower than its box. For
                // example, i = 2 puts the label at y 60 and the box at 56.
                boxes[i].Location = new Point(90, 4 + i * 26);
                boxes[i].Size = new Size(150, 21);
                Controls.Add(boxes[i]);
            }
            Controls.Add(maxScaleCheckBox);
            Size = new Size(260, 140);
            // Shows the defaults of a new PageConfig until SetPageConfig is called.
            SetPageConfig(new PageConfig());
        }

        public void Noop()
        {
        }

        public bool ValidateInputs()
        {
            // Width and rounding multiple must be greater than 0; the margin may be 0.
            if (!CoreSYS.BoxSelector.con是否为大于0的小数(widthTextBox))
                return false;
            if (!CoreSYS.BoxSelector.con是否为大于0的小数(roundTextBox))
                return false;
            if (!CoreSYS.BoxSelector.con是否为大于等于0的小数(marginTextBox))
                return false;
            return CoreSYS.BoxSelector.isBoxSel(fontUnitCombo, true);
        }

        public PageConfig GetPageConfig()
        {
            PageConfig c = new PageConfig();
            // TryParse leaves 0 on bad text, so call ValidateInputs first. Both parsing and
            // ToString use the current culture.
            double.TryParse(widthTextBox.Text, out c.纸张宽度);
            double.TryParse(roundTextBox.Text, out c.比例尺取整倍数);
            double.TryParse(marginTextBox.Text, out c.图框留白距离);
            c.注记字体单位 = fontUnitCombo.Text;
            c.使用最大比例尺 = maxScaleCheckBox.Checked;
            return c;
        }

        public void SetPageConfig(PageConfig c)
        {
            widthTextBox.Text = c.纸张宽度.ToString();
            roundTextBox.Text = c.比例尺取整倍数.ToString();
            marginTextBox.Text = c.图框留白距离.ToString();
            // With the default DropDown style, Text may hold a value that is not one of the two
            // items.
            fontUnitCombo.Text = c.注记字体单位;
            maxScaleCheckBox.Checked = c.使用最大比例尺;
        }
    }
}
