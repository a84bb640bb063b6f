/*
 * Provides a WinForms control for editing one text annotation style: content, font, size, colour,
 * drawing layer and a disable flag, all placed inside a titled panel. Callers fill the drop-downs
 * with PopulateOptionLists, load a stored style with ApplyStyleConfig, check input with
 * ValidateInput and read the result with GetStyleConfig. The two conversion methods map the same
 * six fields in opposite directions.
 */
using CoreSYS;
using CoreUI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AnnotationControls
{
    internal class TextStyleSettingsControl : UserControl
    {
        private IContainer components;
        private System.Windows.Forms.Label fontLabel;
        private ComboBox fontCombo;
        private System.Windows.Forms.Label sizeLabel;
        private TextBox sizeTextBox;
        private ComboBox colorCombo;
        private System.Windows.Forms.Label colorLabel;
        private ComboBox layerCombo;
        private System.Windows.Forms.Label layerLabel;
        private SkyTitlePanel titlePanel;
        private System.Windows.Forms.Label annotationLabel;
        public CheckBox disableCheckBox;
        public ComboBox annotationCombo;
        private Button helpButton;

        static TextStyleSettingsControl()
        {
        }

        public string GetTitleText() => titlePanel.TitleText;

        public void SetTitleText(string a)
        {
            titlePanel.TitleText = a;
        }

        /// <summary>
        /// Clears all four lists, then fills font and layer names from the shared CAD tables and
        /// colour names from the CADColor enum; annotationCombo gets no items here, so its text
        /// comes only from ApplyStyleConfig or typing.
        /// </summary>
        public void PopulateOptionLists(RalvoDor._3输出.导航.MapForm.zdCachOp cacheOp)
        {
            annotationCombo.Items.Clear();
            fontCombo.Items.Clear();
            colorCombo.Items.Clear();
            layerCombo.Items.Clear();

            fontCombo.Items.AddRange(LanveRix.CadUtil.TabOps.font.Names.ToArray());
            colorCombo.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.绿).ToArray());
            layerCombo.Items.AddRange(LanveRix.CadUtil.TabOps.layer.layerNames.ToArray());
        }

        /// <summary>
        /// A checked disable box passes everything; otherwise font and colour must have a selection
        /// and sizeTextBox must pass BoxSelector's number check, while layer and annotation text
        /// are not examined.
        /// </summary>
        public bool ValidateInput()
        {
            if (disableCheckBox.Checked)
            {
                return true;
            }

            if (!CoreSYS.BoxSelector.isBoxSel(fontCombo, true))
            {
                return false;
            }

            if (!CoreSYS.BoxSelector.con是否为大于0的小数(sizeTextBox))
            {
                return false;
            }

            if (CoreSYS.BoxSelector.isBoxSel(colorCombo, true))
            {
                return true;
            }

            return false;
        }

        public LanriNex.TextStyleConfig GetStyleConfig()
        {
            var config = new LanriNex.TextStyleConfig();
            config.注记内容 = annotationCombo.Text;
            config.字体样式 = fontCombo.Text;
            // The TryParse result is ignored, so text such as "abc" leaves 字体大小 at 0; run
            // ValidateInput first to avoid storing that.
            double.TryParse(sizeTextBox.Text, out config.字体大小);
            config.字体颜色 = colorCombo.Text;
            config.绘制图层 = layerCombo.Text;
            config.是否禁用 = disableCheckBox.Checked;
            return config;
        }

        public void ApplyStyleConfig(LanriNex.TextStyleConfig a)
        {
            annotationCombo.Text = a.注记内容;
            fontCombo.Text = a.字体样式;
            // ToString and the TryParse in GetStyleConfig both use the current culture, so a value
            // like 2.5 round-trips unchanged.
            sizeTextBox.Text = a.字体大小.ToString();
            colorCombo.Text = a.字体颜色;
            layerCombo.Text = a.绘制图层;
            disableCheckBox.Checked = a.是否禁用;
        }

        private void helpButton_Click(object a, EventArgs b)
        {
            CoreSYS.OSEnvironment.OpenUrl(Resources2.StringTable.GetString2(27476));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        public TextStyleSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Children are added to titlePanel, which fills the control; the disable box and help
        /// button sit within the 25-pixel title bar. Layout stays suspended until every child is
        /// configured.
        /// </summary>
        private void InitializeComponent()
        {
            fontLabel = new System.Windows.Forms.Label();
            fontCombo = new ComboBox();
            sizeLabel = new System.Windows.Forms.Label();
            sizeTextBox = new TextBox();
            colorCombo = new ComboBox();
            colorLabel = new System.Windows.Forms.Label();
            layerCombo = new ComboBox();
            layerLabel = new System.Windows.Forms.Label();
            titlePanel = new SkyTitlePanel();
            helpButton = new Button();
            annotationCombo = new ComboBox();
            annotationLabel = new System.Windows.Forms.Label();
            disableCheckBox = new CheckBox();
            titlePanel.SuspendLayout();
            this.SuspendLayout();

            fontLabel.AutoSize = true;
            fontLabel.BackColor = Color.FromArgb(250, 250, 250);
            fontLabel.Location = new Point(13, 62);
            fontLabel.Name = Resources2.StringTable.GetString2(3962);
            fontLabel.Size = new Size(65, 12);
            fontLabel.TabIndex = 0;
            fontLabel.Text = Resources2.StringTable.GetString2(27360);

            fontCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            fontCombo.BackColor = Color.White;
            fontCombo.FormattingEnabled = true;
            fontCombo.Location = new Point(80, 58);
            fontCombo.Name = Resources2.StringTable.GetString2(8806);
            fontCombo.Size = new Size(265, 20);
            fontCombo.TabIndex = 2;

            sizeLabel.AutoSize = true;
            sizeLabel.BackColor = Color.FromArgb(250, 250, 250);
            sizeLabel.Location = new Point(13, 87);
            sizeLabel.Name = Resources2.StringTable.GetString2(3526);
            sizeLabel.Size = new Size(65, 12);
            sizeLabel.TabIndex = 2;
            sizeLabel.Text = Resources2.StringTable.GetString2(27374);

            sizeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            sizeTextBox.BackColor = Color.White;
            sizeTextBox.Location = new Point(80, 83);
            sizeTextBox.Name = Resources2.StringTable.GetString2(3604);
            sizeTextBox.Size = new Size(265, 21);
            sizeTextBox.TabIndex = 3;

            colorCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            colorCombo.BackColor = Color.White;
            colorCombo.FormattingEnabled = true;
            colorCombo.Location = new Point(80, 109);
            colorCombo.Name = Resources2.StringTable.GetString2(23076);
            colorCombo.Size = new Size(265, 20);
            colorCombo.TabIndex = 4;

            colorLabel.AutoSize = true;
            colorLabel.BackColor = Color.FromArgb(250, 250, 250);
            colorLabel.Location = new Point(13, 112);
            colorLabel.Name = Resources2.StringTable.GetString2(8740);
            colorLabel.Size = new Size(65, 12);
            colorLabel.TabIndex = 19;
            colorLabel.Text = Resources2.StringTable.GetString2(27388);

            layerCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            layerCombo.BackColor = Color.White;
            layerCombo.FormattingEnabled = true;
            layerCombo.Location = new Point(80, 133);
            layerCombo.Name = Resources2.StringTable.GetString2(22660);
            layerCombo.Size = new Size(265, 20);
            layerCombo.TabIndex = 5;

            layerLabel.AutoSize = true;
            layerLabel.BackColor = Color.FromArgb(250, 250, 250);
            layerLabel.Location = new Point(13, 136);
            layerLabel.Name = Resources2.StringTable.GetString2(3680);
            layerLabel.Size = new Size(65, 12);
            layerLabel.TabIndex = 21;
            layerLabel.Text = Resources2.StringTable.GetString2(27402);

            titlePanel.aliType = AliType.中;
            titlePanel.AllCon = null;
            titlePanel.BodyNoBackColor = false;
            titlePanel.Controls.Add(helpButton);
            titlePanel.Controls.Add(annotationCombo);
            titlePanel.Controls.Add(fontCombo);
            titlePanel.Controls.Add(layerCombo);
            titlePanel.Controls.Add(sizeTextBox);
            titlePanel.Controls.Add(colorCombo);
            titlePanel.Controls.Add(annotationLabel);
            titlePanel.Controls.Add(disableCheckBox);
            titlePanel.Controls.Add(fontLabel);
            titlePanel.Controls.Add(sizeLabel);
            titlePanel.Controls.Add(layerLabel);
            titlePanel.Controls.Add(colorLabel);
            titlePanel.direction = Direction.纵向;
            titlePanel.Dock = DockStyle.Fill;
            titlePanel.Location = new Point(0, 0);
            titlePanel.Name = Resources2.StringTable.GetString2(5264);
            titlePanel.Size = new Size(354, 160);
            titlePanel.TabIndex = 69;
            titlePanel.TitleHeight = 25;
            titlePanel.TitleText = "";
            titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
            titlePanel.是否自动颜色 = false;
            titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);

            helpButton.BackColor = Color.Gray;
            helpButton.FlatStyle = FlatStyle.Popup;
            helpButton.ForeColor = Color.White;
            helpButton.Location = new Point(0, 1);
            helpButton.Name = Resources2.StringTable.GetString2(5754);
            helpButton.Size = new Size(112, 25);
            helpButton.TabIndex = 71;
            helpButton.Text = Resources2.StringTable.GetString2(27574);
            helpButton.UseVisualStyleBackColor = false;
            helpButton.Click += new EventHandler(helpButton_Click);

            annotationCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            annotationCombo.BackColor = Color.White;
            annotationCombo.FormattingEnabled = true;
            annotationCombo.Location = new Point(80, 33);
            annotationCombo.Name = Resources2.StringTable.GetString2(8842);
            annotationCombo.Size = new Size(265, 20);
            annotationCombo.TabIndex = 1;

            annotationLabel.AutoSize = true;
            annotationLabel.BackColor = Color.FromArgb(250, 250, 250);
            annotationLabel.Location = new Point(13, 37);
            annotationLabel.Name = Resources2.StringTable.GetString2(3624);
            annotationLabel.Size = new Size(65, 12);
            annotationLabel.TabIndex = 66;
            annotationLabel.Text = Resources2.StringTable.GetString2(27594);

            disableCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            disableCheckBox.AutoSize = true;
            disableCheckBox.BackColor = Color.FromArgb(230, 230, 230);
            disableCheckBox.Location = new Point(291, 5);
            disableCheckBox.Name = Resources2.StringTable.GetString2(5400);
            disableCheckBox.Size = new Size(60, 16);
            disableCheckBox.TabIndex = 65;
            disableCheckBox.Text = Resources2.StringTable.GetString2(27608);
            disableCheckBox.UseVisualStyleBackColor = false;

            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(titlePanel);
            this.Name = Resources2.StringTable.GetString2(27618);
            this.Size = new Size(354, 160);
            titlePanel.ResumeLayout(false);
            titlePanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
