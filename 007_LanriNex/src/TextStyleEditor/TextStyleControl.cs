/*
 * A WinForms control for editing a text style: font, size, color and layer. The constructor builds
 * the controls, keeps the given config in TextConfig and fills the fields from it. TryReadSettings
 * later writes the edited values back into TextConfig.
 */
namespace TextStyleEditor
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    internal class TextStyleControl : UserControl
    {
        /// <summary>
        /// The constructor replaces this default with the config passed in, and TryReadSettings
        /// writes into whichever object this field holds.
        /// </summary>
        public LanriNex.TextConf TextConfig = new LanriNex.TextConf();
        private IContainer components;
        private Label styleLabel;
        private ComboBox fontComboBox;
        private Label sizeLabel;
        private TextBox sizeTextBox;
        private ComboBox colorComboBox;
        private Label colorLabel;
        private ComboBox layerComboBox;
        private Label layerLabel;

        public TextStyleControl(LanriNex.TextConf config)
        {
            this.InitializeComponent();
            this.TextConfig = config;
            this.ShowConfig(config);
        }

        public void ShowConfig(LanriNex.TextConf config)
        {
            // Each field's text is set before its list items are added, so an empty value is
            // caught by the checks further down.
            this.fontComboBox.Text = config.字体样式;
            this.fontComboBox.Items.AddRange(LanveRix.CadUtil.TabOps.font.Names);
            this.sizeTextBox.Text = config.字体大小.ToString();
            this.colorComboBox.Text = config.字体颜色.ToString();
            this.colorComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.白).ToArray());
            this.layerComboBox.Text = config.字体图层;
            this.layerComboBox.Items.AddRange(LanveRix.CadUtil.TabOps.layer.layerNames.ToArray());
            // Empty values fall back to the first listed font, a size of 4.5 and the first listed
            // layer. Color has no fallback.
            if (this.fontComboBox.Text == "")
            {
                this.fontComboBox.Text = this.fontComboBox.Items[0].ToString();
            }
            if (this.sizeTextBox.Text == "")
            {
                this.sizeTextBox.Text = "4.5";
            }
            if (this.layerComboBox.Text == "")
            {
                this.layerComboBox.Text = this.layerComboBox.Items[0].ToString();
            }
        }

        /// <summary>
        /// The checks stop at the first field that fails and return false. Font and size may
        /// already have been written into TextConfig by then.
        /// </summary>
        public bool TryReadSettings()
        {
            if (!CoreSYS.BoxSelector.isBoxSel(this.fontComboBox, ref this.TextConfig.字体样式, true))
            {
                return false;
            }
            if (!CoreSYS.BoxSelector.IsDoubleEdit(this.sizeTextBox, ref this.TextConfig.字体大小, 0.0))
            {
                return false;
            }
            // Color is read as text and then turned into a CADColor value, because the combo box
            // holds the enum names as strings.
            string str = "";
            if (!CoreSYS.BoxSelector.isBoxSel(this.colorComboBox, ref str, true))
            {
                return false;
            }
            this.TextConfig.字体颜色 = CoreSYS.enumOp.TextToEnum<LanriNex.CADColor>(str);
            return CoreSYS.BoxSelector.isBoxSel(this.layerComboBox, ref this.TextConfig.字体图层, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.styleLabel = new Label();
            this.fontComboBox = new ComboBox();
            this.sizeLabel = new Label();
            this.sizeTextBox = new TextBox();
            this.colorComboBox = new ComboBox();
            this.colorLabel = new Label();
            this.layerComboBox = new ComboBox();
            this.layerLabel = new Label();
            this.SuspendLayout();
            this.styleLabel.AutoSize = true;
            this.styleLabel.Location = new Point(1, 4);
            this.styleLabel.Name = "label17";
            this.styleLabel.Size = new Size(0x41, 12);
            this.styleLabel.TabIndex = 0;
            this.styleLabel.Text = "样式";
            this.fontComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fontComboBox.FormattingEnabled = true;
            this.fontComboBox.Location = new Point(0x4a, 2);
            this.fontComboBox.Name = "NoteFontUI";
            this.fontComboBox.Size = new Size(0x12d, 0x14);
            this.fontComboBox.TabIndex = 1;
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Location = new Point(1, 0x20);
            this.sizeLabel.Name = "label20";
            this.sizeLabel.Size = new Size(0x41, 12);
            this.sizeLabel.TabIndex = 2;
            this.sizeLabel.Text = "字体大小";
            this.sizeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sizeTextBox.Location = new Point(0x4a, 0x1d);
            this.sizeTextBox.Name = "NoteFontSize";
            this.sizeTextBox.Size = new Size(0x12d, 0x15);
            this.sizeTextBox.TabIndex = 3;
            this.colorComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.colorComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.colorComboBox.FormattingEnabled = true;
            this.colorComboBox.Location = new Point(0x4a, 0x38);
            this.colorComboBox.Name = "NoteRGB";
            this.colorComboBox.Size = new Size(0x12d, 20);
            this.colorComboBox.TabIndex = 20;
            this.colorLabel.AutoSize = true;
            this.colorLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.colorLabel.Location = new Point(1, 0x3b);
            this.colorLabel.Name = "label19";
            this.colorLabel.Size = new Size(0x41, 12);
            this.colorLabel.TabIndex = 0x13;
            this.colorLabel.Text = "字体颜色";
            this.layerComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.layerComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.layerComboBox.FormattingEnabled = true;
            this.layerComboBox.Location = new Point(0x4a, 0x52);
            this.layerComboBox.Name = "ComboBoxUI222";
            this.layerComboBox.Size = new Size(0x12d, 20);
            this.layerComboBox.TabIndex = 0x16;
            this.layerLabel.AutoSize = true;
            this.layerLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.layerLabel.Location = new Point(1, 0x55);
            this.layerLabel.Name = "label22";
            this.layerLabel.Size = new Size(0x41, 12);
            this.layerLabel.TabIndex = 0x15;
            this.layerLabel.Text = "字体图层";
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layerComboBox);
            this.Controls.Add(this.layerLabel);
            this.Controls.Add(this.colorComboBox);
            this.Controls.Add(this.colorLabel);
            this.Controls.Add(this.sizeTextBox);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.fontComboBox);
            this.Controls.Add(this.styleLabel);
            this.Name = "TextConfUI2017";
            this.Size = new Size(0x177, 0x69);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
