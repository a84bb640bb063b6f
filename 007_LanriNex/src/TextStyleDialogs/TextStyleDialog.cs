/*
 * Edits a LanriNex.ZJTextConf through a form. The constructor copies the config's values into the
 * controls and fills their dropdowns. The user edits the fields and can insert preset snippets
 * into the note text at the caret. The OK button runs ValidateInput, which writes each field back
 * into the config held by the form, and Confirmed becomes true only when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TextStyleDialogs
{
    /// <summary>
    /// 注记样式设置窗口
    /// </summary>
    internal class TextStyleDialog : Form
    {
        private LanriNex.ZJTextConf config;
        private List<string> presets;
        /// <summary>
        /// Set true only by okButton_Click after validation passes; it stays false if the form is
        /// closed any other way.
        /// </summary>
        public bool Confirmed;
        private System.ComponentModel.IContainer components = null;
        private ComboBox layerComboBox;
        private Label layerLabel;
        private ComboBox colorComboBox;
        private Label colorLabel;
        private TextBox sizeTextBox;
        private Label sizeLabel;
        private ComboBox fontComboBox;
        private Label fontLabel;
        private CoreUI.SkyTitlePanel fontPanel;
        private CoreUI.SkyTitlePanel textPanel;
        private Label presetLabel;
        private Button okButton;
        public ComboBox presetComboBox;
        public TextBox noteTextBox;
        private Label spacingLabel;
        private TextBox spacingTextBox;
        public ComboBox positionComboBox;
        private Label positionLabel;
        private Button helpButton;

        public TextStyleDialog(LanriNex.ZJTextConf config, List<string> presets, bool clearPresets = false)
        {
            this.config = config;
            this.presets = presets;
            InitializeComponent();
            positionComboBox.Text = config.注记位置;
            noteTextBox.Text = config.name;
            // The stored name is shown with one string-table text removed and another replaced by
            // a third. ValidateInput writes the edited text back as it is, without reversing this.
            noteTextBox.Text = noteTextBox.Text.Replace(Resources2.StringTable.GetString2(2818), "");
            noteTextBox.Text = noteTextBox.Text.Replace(Resources2.StringTable.GetString2(2714), Resources2.StringTable.GetString2(2698));
            // With clearPresets, the nine designer-defined presets are dropped, so only the
            // supplied list appears; otherwise the supplied entries follow them.
            if (clearPresets)
            {
                presetComboBox.Items.Clear();
            }
            presetComboBox.Items.AddRange(this.presets.ToArray());
            // Text is assigned before the font names are added, so the saved value is kept as
            // typed text even if it is not among the names.
            fontComboBox.Text = this.config.字体样式;
            fontComboBox.Items.AddRange(LanveRix.CadUtil.TabOps.font.Names);
            sizeTextBox.Text = this.config.字体大小.ToString();
            spacingTextBox.Text = config.Spacing.ToString();
            colorComboBox.Text = this.config.字体颜色.ToString();
            colorComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.白).ToArray());
            layerComboBox.Text = this.config.字体图层;
            layerComboBox.Items.AddRange(LanveRix.CadUtil.TabOps.layer.layerNames.ToArray());
            // An empty font or layer falls back to the first list entry, which needs at least one
            // name in that list. An empty size takes a default from the string table.
            if (fontComboBox.Text == "")
            {
                fontComboBox.Text = fontComboBox.Items[0].ToString();
            }
            if (sizeTextBox.Text == "")
            {
                sizeTextBox.Text = Resources2.StringTable.GetString2(9554);
            }
            if (layerComboBox.Text == "")
            {
                layerComboBox.Text = layerComboBox.Items[0].ToString();
            }
        }

        /// <summary>
        /// 校验输入并写回配置
        /// </summary>
        private bool ValidateInput()
        {
            // Each check stops at the first failure and returns false. Fields checked before it
            // have already been written into config, so a failed OK can leave config partly
            // updated.
            if (!CoreSYS.BoxSelector.isBoxSel(positionComboBox, ref config.注记位置, true))
            {
                return false;
            }
            if (noteTextBox.Text.Trim() == "")
            {
                CoreSYS.Steep.SteepShowhd(noteTextBox, Resources2.StringTable.GetString2(50130));
                return false;
            }
            // Stored untrimmed; the trim only serves the emptiness check.
            config.name = noteTextBox.Text;
            if (!CoreSYS.BoxSelector.IsDoubleEdit(spacingTextBox, ref config.Spacing, 0d))
            {
                return false;
            }
            if (!CoreSYS.BoxSelector.isBoxSel(fontComboBox, ref config.字体样式, true))
            {
                return false;
            }
            if (!CoreSYS.BoxSelector.IsDoubleEdit(sizeTextBox, ref config.字体大小, 0d))
            {
                return false;
            }
            // The colour is read into a local first and then converted with TextToEnum, because
            // config holds an enum rather than text.
            string colorText = "";
            if (!CoreSYS.BoxSelector.isBoxSel(colorComboBox, ref colorText, true))
            {
                return false;
            }
            config.字体颜色 = CoreSYS.enumOp.TextToEnum<LanriNex.CADColor>(colorText);
            return CoreSYS.BoxSelector.isBoxSel(layerComboBox, ref config.字体图层, true);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (ValidateInput())
            {
                Confirmed = true;
                Close();
            }
        }

        /// <summary>
        /// 在光标处插入所选的预设内容
        /// </summary>
        private void presetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Replaces the current selection with the chosen preset. For example, text "abcdef"
            // with SelectionStart 2 and SelectionLength 2 gives before "ab" and after "ef"; preset
            // "X" yields "abXef" with the caret at 3.
            string before = noteTextBox.Text.Substring(0, noteTextBox.SelectionStart);
            string after = noteTextBox.Text.Substring(noteTextBox.SelectionStart + noteTextBox.SelectionLength, noteTextBox.Text.Length - (noteTextBox.SelectionStart + noteTextBox.SelectionLength));
            noteTextBox.Text = string.Concat(before, presetComboBox.Text, after);
            // Assigning Text resets the caret, so it is moved back to just after the inserted
            // preset.
            noteTextBox.SelectionStart = before.Length + presetComboBox.Text.Length;
            noteTextBox.Focus();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            CoreSYS.OSEnvironment.OpenUrl(Resources2.StringTable.GetString2(27476));
        }

        /// <summary>
        /// Releases the designer's component container, if any, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two titled panels and their controls. Layout is suspended while children are
        /// added and resumed at the end, so it runs with all children in place.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.textPanel = new CoreUI.SkyTitlePanel();
            this.positionComboBox = new ComboBox();
            this.positionLabel = new Label();
            this.noteTextBox = new TextBox();
            this.presetLabel = new Label();
            this.presetComboBox = new ComboBox();
            this.fontPanel = new CoreUI.SkyTitlePanel();
            this.spacingLabel = new Label();
            this.spacingTextBox = new TextBox();
            this.fontComboBox = new ComboBox();
            this.layerComboBox = new ComboBox();
            this.fontLabel = new Label();
            this.layerLabel = new Label();
            this.sizeLabel = new Label();
            this.colorComboBox = new ComboBox();
            this.sizeTextBox = new TextBox();
            this.colorLabel = new Label();
            this.helpButton = new Button();
            this.textPanel.SuspendLayout();
            this.fontPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new Point(453, 428);
            this.okButton.Name = Resources2.StringTable.GetString2(3574);
            this.okButton.Size = new Size(57, 32);
            this.okButton.TabIndex = 33;
            this.okButton.Text = Resources2.StringTable.GetString2(6306);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // textPanel
            // 
            this.textPanel.aliType = CoreUI.AliType.中;
            this.textPanel.AllCon = null;
            this.textPanel.BodyNoBackColor = false;
            this.textPanel.Controls.Add(this.helpButton);
            this.textPanel.Controls.Add(this.positionComboBox);
            this.textPanel.Controls.Add(this.positionLabel);
            this.textPanel.Controls.Add(this.noteTextBox);
            this.textPanel.Controls.Add(this.presetLabel);
            this.textPanel.Controls.Add(this.presetComboBox);
            this.textPanel.direction = CoreUI.Direction.横向;
            this.textPanel.Location = new Point(12, 12);
            this.textPanel.Name = Resources2.StringTable.GetString2(8672);
            this.textPanel.Size = new Size(498, 232);
            this.textPanel.TabIndex = 32;
            this.textPanel.TitleHeight = 25;
            this.textPanel.TitleText = "";
            this.textPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.textPanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.textPanel.是否自动颜色 = false;
            this.textPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.textPanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // positionComboBox
            // 
            this.positionComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.positionComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.positionComboBox.FormattingEnabled = true;
            this.positionComboBox.Items.AddRange(new object[] {
                Resources2.StringTable.GetString2(27350),
                Resources2.StringTable.GetString2(15744),
                Resources2.StringTable.GetString2(15754),
                Resources2.StringTable.GetString2(15764),
                Resources2.StringTable.GetString2(15782)});
            this.positionComboBox.Location = new Point(78, 203);
            this.positionComboBox.Name = Resources2.StringTable.GetString2(23752);
            this.positionComboBox.Size = new Size(416, 20);
            this.positionComboBox.TabIndex = 70;
            this.positionComboBox.Text = Resources2.StringTable.GetString2(27350);
            // 
            // positionLabel
            // 
            this.positionLabel.AutoSize = true;
            this.positionLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.positionLabel.Location = new Point(7, 207);
            this.positionLabel.Name = Resources2.StringTable.GetString2(17220);
            this.positionLabel.Size = new Size(65, 12);
            this.positionLabel.TabIndex = 71;
            this.positionLabel.Text = Resources2.StringTable.GetString2(49842);
            // 
            // noteTextBox
            // 
            this.noteTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.noteTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.noteTextBox.Location = new Point(3, 28);
            this.noteTextBox.Multiline = true;
            this.noteTextBox.Name = Resources2.StringTable.GetString2(3660);
            this.noteTextBox.Size = new Size(491, 166);
            this.noteTextBox.TabIndex = 60;
            // 
            // presetLabel
            // 
            this.presetLabel.AutoSize = true;
            this.presetLabel.BackColor = Color.FromArgb(230, 230, 230);
            this.presetLabel.Location = new Point(12, 6);
            this.presetLabel.Name = Resources2.StringTable.GetString2(3624);
            this.presetLabel.Size = new Size(65, 12);
            this.presetLabel.TabIndex = 62;
            this.presetLabel.Text = Resources2.StringTable.GetString2(50144);
            // 
            // presetComboBox
            // 
            this.presetComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.presetComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.presetComboBox.FormattingEnabled = true;
            this.presetComboBox.Items.AddRange(new object[] {
                Resources2.StringTable.GetString2(42702),
                Resources2.StringTable.GetString2(42722),
                Resources2.StringTable.GetString2(50158),
                Resources2.StringTable.GetString2(50170),
                Resources2.StringTable.GetString2(50184),
                Resources2.StringTable.GetString2(50204),
                Resources2.StringTable.GetString2(50224),
                Resources2.StringTable.GetString2(50240),
                Resources2.StringTable.GetString2(50256)});
            this.presetComboBox.Location = new Point(78, 2);
            this.presetComboBox.Name = Resources2.StringTable.GetString2(23076);
            this.presetComboBox.Size = new Size(302, 20);
            this.presetComboBox.TabIndex = 58;
            this.presetComboBox.SelectedIndexChanged += new EventHandler(this.presetComboBox_SelectedIndexChanged);
            // 
            // fontPanel
            // 
            this.fontPanel.aliType = CoreUI.AliType.中;
            this.fontPanel.AllCon = null;
            this.fontPanel.BodyNoBackColor = false;
            this.fontPanel.Controls.Add(this.spacingLabel);
            this.fontPanel.Controls.Add(this.spacingTextBox);
            this.fontPanel.Controls.Add(this.fontComboBox);
            this.fontPanel.Controls.Add(this.layerComboBox);
            this.fontPanel.Controls.Add(this.fontLabel);
            this.fontPanel.Controls.Add(this.layerLabel);
            this.fontPanel.Controls.Add(this.sizeLabel);
            this.fontPanel.Controls.Add(this.colorComboBox);
            this.fontPanel.Controls.Add(this.sizeTextBox);
            this.fontPanel.Controls.Add(this.colorLabel);
            this.fontPanel.direction = CoreUI.Direction.横向;
            this.fontPanel.Location = new Point(12, 250);
            this.fontPanel.Name = Resources2.StringTable.GetString2(5264);
            this.fontPanel.Size = new Size(498, 172);
            this.fontPanel.TabIndex = 31;
            this.fontPanel.TitleHeight = 25;
            this.fontPanel.TitleText = Resources2.StringTable.GetString2(50270);
            this.fontPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            this.fontPanel.字体颜色 = Color.FromArgb(0, 0, 0);
            this.fontPanel.是否自动颜色 = false;
            this.fontPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            this.fontPanel.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // spacingLabel
            // 
            this.spacingLabel.AutoSize = true;
            this.spacingLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.spacingLabel.Location = new Point(43, 147);
            this.spacingLabel.Name = Resources2.StringTable.GetString2(17780);
            this.spacingLabel.Size = new Size(41, 12);
            this.spacingLabel.TabIndex = 31;
            this.spacingLabel.Text = Resources2.StringTable.GetString2(50278);
            // 
            // spacingTextBox
            // 
            this.spacingTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.spacingTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.spacingTextBox.Location = new Point(92, 144);
            this.spacingTextBox.Name = Resources2.StringTable.GetString2(11342);
            this.spacingTextBox.Size = new Size(391, 21);
            this.spacingTextBox.TabIndex = 32;
            // 
            // fontComboBox
            // 
            this.fontComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fontComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.fontComboBox.FormattingEnabled = true;
            this.fontComboBox.Location = new Point(92, 36);
            this.fontComboBox.Name = Resources2.StringTable.GetString2(8842);
            this.fontComboBox.Size = new Size(391, 20);
            this.fontComboBox.TabIndex = 24;
            // 
            // layerComboBox
            // 
            this.layerComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.layerComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.layerComboBox.FormattingEnabled = true;
            this.layerComboBox.Location = new Point(92, 116);
            this.layerComboBox.Name = Resources2.StringTable.GetString2(8806);
            this.layerComboBox.Size = new Size(391, 20);
            this.layerComboBox.TabIndex = 30;
            // 
            // fontLabel
            // 
            this.fontLabel.AutoSize = true;
            this.fontLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.fontLabel.Location = new Point(19, 38);
            this.fontLabel.Name = Resources2.StringTable.GetString2(3962);
            this.fontLabel.Size = new Size(65, 12);
            this.fontLabel.TabIndex = 23;
            this.fontLabel.Text = Resources2.StringTable.GetString2(27360);
            // 
            // layerLabel
            // 
            this.layerLabel.AutoSize = true;
            this.layerLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.layerLabel.Location = new Point(19, 119);
            this.layerLabel.Name = Resources2.StringTable.GetString2(3680);
            this.layerLabel.Size = new Size(65, 12);
            this.layerLabel.TabIndex = 29;
            this.layerLabel.Text = Resources2.StringTable.GetString2(27664);
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.sizeLabel.Location = new Point(19, 66);
            this.sizeLabel.Name = Resources2.StringTable.GetString2(3526);
            this.sizeLabel.Size = new Size(65, 12);
            this.sizeLabel.TabIndex = 25;
            this.sizeLabel.Text = Resources2.StringTable.GetString2(27374);
            // 
            // colorComboBox
            // 
            this.colorComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.colorComboBox.BackColor = Color.FromArgb(250, 250, 250);
            this.colorComboBox.FormattingEnabled = true;
            this.colorComboBox.Location = new Point(92, 90);
            this.colorComboBox.Name = Resources2.StringTable.GetString2(22660);
            this.colorComboBox.Size = new Size(391, 20);
            this.colorComboBox.TabIndex = 28;
            // 
            // sizeTextBox
            // 
            this.sizeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sizeTextBox.BackColor = Color.FromArgb(250, 250, 250);
            this.sizeTextBox.Location = new Point(92, 63);
            this.sizeTextBox.Name = Resources2.StringTable.GetString2(3604);
            this.sizeTextBox.Size = new Size(391, 21);
            this.sizeTextBox.TabIndex = 26;
            // 
            // colorLabel
            // 
            this.colorLabel.AutoSize = true;
            this.colorLabel.BackColor = Color.FromArgb(250, 250, 250);
            this.colorLabel.Location = new Point(19, 93);
            this.colorLabel.Name = Resources2.StringTable.GetString2(8740);
            this.colorLabel.Size = new Size(65, 12);
            this.colorLabel.TabIndex = 27;
            this.colorLabel.Text = Resources2.StringTable.GetString2(27388);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.helpButton.BackColor = Color.DodgerBlue;
            this.helpButton.FlatStyle = FlatStyle.Popup;
            this.helpButton.ForeColor = Color.White;
            this.helpButton.Location = new Point(386, 0);
            this.helpButton.Name = Resources2.StringTable.GetString2(5754);
            this.helpButton.Size = new Size(112, 26);
            this.helpButton.TabIndex = 70;
            this.helpButton.Text = Resources2.StringTable.GetString2(27574);
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new EventHandler(this.helpButton_Click);
            // 
            // TextStyleDialog
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(522, 471);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.textPanel);
            this.Controls.Add(this.fontPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Resources2.StringTable.GetString2(50288);
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resources2.StringTable.GetString2(22232);
            this.textPanel.ResumeLayout(false);
            this.textPanel.PerformLayout();
            this.fontPanel.ResumeLayout(false);
            this.fontPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
