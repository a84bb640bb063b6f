using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreUI;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;

namespace CadTextStyle
{
    /// <summary>
    /// 文字连写（多行注记）样式面板：注记内容每行一条，选预设字段插入光标处；字体、大小、行高、颜色、图层
    /// </summary>
    internal class TextStyleForm : UserControl
    {
        private SkyTitlePanel titlePanel;
        private TextBox contentTextBox;
        public ComboBox PresetComboBox;
        public CheckBox DisabledCheckBox;
        private ComboBox fontCombo;
        private TextBox sizeTextBox;
        private TextBox lineHeightTextBox;
        private ComboBox colorCombo;
        private ComboBox layerCombo;

        public TextStyleForm()
        {
            InitializeComponent();
        }

        public void SetStyleGroupTitle(string a)
        {
            titlePanel.TitleText = a;
        }

        public void LoadComboBoxes(RalvoDor._3输出.导航.MapForm.zdCachOp cacheOp)
        {
            PresetComboBox.Items.Clear();
            fontCombo.Items.Clear();
            colorCombo.Items.Clear();
            layerCombo.Items.Clear();
            fontCombo.Items.AddRange(LanveRix.CadUtil.TabOps.font.Names.ToArray());
            colorCombo.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.绿).ToArray());
            layerCombo.Items.AddRange(LanveRix.CadUtil.TabOps.layer.layerNames.ToArray());
        }

        public bool ValidateInput()
        {
            // A disabled annotation skips every check, so its fields may be empty or unparsable.
            if (DisabledCheckBox.Checked)
            {
                return true;
            }
            // Content made only of whitespace counts as empty.
            if (contentTextBox.Text.Trim() == "")
            {
                RalvoDor.UiHelper.qpk气泡框(contentTextBox, "注记内容/不能为空");
                return false;
            }
            if (!CoreSYS.BoxSelector.isBoxSel(fontCombo, true))
            {
                return false;
            }
            if (!CoreSYS.BoxSelector.con是否为大于0的小数(sizeTextBox))
            {
                return false;
            }
            if (!CoreSYS.BoxSelector.con是否为大于0的小数(lineHeightTextBox))
            {
                return false;
            }
            // The layer is not checked, so an empty layer text passes.
            return CoreSYS.BoxSelector.isBoxSel(colorCombo, true);
        }

        public TextStyleMuilConfig CollectConfig()
        {
            TextStyleMuilConfig config = new TextStyleMuilConfig();
            // Content is stored with \n breaks, and ApplyConfig turns them back into \r\n for the
            // multiline box.
            config.注记内容 = contentTextBox.Text.Replace("\r\n", "\n");
            config.字体样式 = fontCombo.Text;
            // If parsing fails, the field is left at 0. Only ValidateInput keeps that out.
            double.TryParse(sizeTextBox.Text, out config.字体大小);
            double.TryParse(lineHeightTextBox.Text, out config.行高);
            config.字体颜色 = colorCombo.Text;
            config.绘制图层 = layerCombo.Text;
            config.是否禁用 = DisabledCheckBox.Checked;
            return config;
        }

        public void ApplyConfig(TextStyleMuilConfig a)
        {
            // Null content shows as an empty box.
            contentTextBox.Text = (a.注记内容 ?? "").Replace("\n", "\r\n");
            fontCombo.Text = a.字体样式;
            // ToString and the TryParse in CollectConfig both use the current culture, so the
            // value round-trips.
            sizeTextBox.Text = a.字体大小.ToString();
            lineHeightTextBox.Text = a.行高.ToString();
            colorCombo.Text = a.字体颜色;
            layerCombo.Text = a.绘制图层;
            DisabledCheckBox.Checked = a.是否禁用;
        }

        private void PresetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 所选字段替换选中文字，或插入光标处
            contentTextBox.SelectedText = PresetComboBox.Text;
        }

        /// <summary>
        /// Puts the label at x 8 and the box at x 80 on row y, and forces the box to 180×21.
        /// Callers that need another size set it after the call.
        /// </summary>
        private static Label AddRow(Control parent, string text, Control box, int y)
        {
            Label label = new Label { AutoSize = true, Location = new Point(8, y + 4), Text = text };
            box.Location = new Point(80, y);
            box.Size = new Size(180, 21);
            parent.Controls.Add(label);
            parent.Controls.Add(box);
            return label;
        }

        private void InitializeComponent()
        {
            titlePanel = new SkyTitlePanel();
            contentTextBox = new TextBox();
            PresetComboBox = new ComboBox();
            DisabledCheckBox = new CheckBox();
            fontCombo = new ComboBox();
            sizeTextBox = new TextBox();
            lineHeightTextBox = new TextBox();
            colorCombo = new ComboBox();
            layerCombo = new ComboBox();
            SuspendLayout();
            titlePanel.Dock = DockStyle.Fill;
            titlePanel.Name = "titlePanel";
            titlePanel.TitleHeight = 29;
            titlePanel.TitleText = "文字连写";
            titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
            contentTextBox.Multiline = true;
            contentTextBox.ScrollBars = ScrollBars.Vertical;
            contentTextBox.Name = "contentTextBox";
            AddRow(titlePanel, "注记内容", contentTextBox, 36);
            contentTextBox.Size = new Size(330, 84);
            PresetComboBox.Name = "PresetComboBox";
            PresetComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            PresetComboBox.SelectedIndexChanged += PresetComboBox_SelectedIndexChanged;
            AddRow(titlePanel, "插入字段", PresetComboBox, 126);
            DisabledCheckBox.Name = "DisabledCheckBox";
            DisabledCheckBox.Text = "不绘制";
            DisabledCheckBox.Location = new Point(280, 126);
            titlePanel.Controls.Add(DisabledCheckBox);
            fontCombo.Name = "fontCombo";
            AddRow(titlePanel, "字体样式", fontCombo, 153);
            sizeTextBox.Name = "sizeTextBox";
            AddRow(titlePanel, "字体大小", sizeTextBox, 180);
            lineHeightTextBox.Name = "lineHeightTextBox";
            AddRow(titlePanel, "行高", lineHeightTextBox, 207);
            colorCombo.Name = "colorCombo";
            AddRow(titlePanel, "字体颜色", colorCombo, 234);
            layerCombo.Name = "layerCombo";
            AddRow(titlePanel, "绘制图层", layerCombo, 261);
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(titlePanel);
            Name = "TextStyleForm";
            Size = new Size(422, 308);
            ResumeLayout(false);
        }
    }
}
