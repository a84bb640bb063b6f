/*
 * Shows a settings dialog that edits a ZJTextConf object in place. The constructor copies the
 * config's fields into the controls and fills the drop-downs with font names, CADColor values and
 * layer names. Clicking the button runs isRight, which checks each control in turn and writes its
 * value straight back into the same config object, stopping at the first field that fails. Only
 * when every check passes is Confirmed set and the form closed, so callers read Confirmed after
 * the dialog ends.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using CoreUI.Cons.baseCon;
using LanriNex;

#endregion

namespace TextNoteDialogs
{
    /// <summary>
    ///     文字设置窗体
    /// </summary>
    internal class TextNoteSettingsForm : Form
    {
        /// <summary>
        /// Holds the caller's own object, not a copy; isRight writes into its fields by ref, so
        /// every accepted change is visible to the caller.
        /// </summary>
        private readonly ZJTextConf config;
        private readonly List<string> NameStrings;
        /// <summary>
        /// Stays false unless isRight succeeds on a button click, so closing the window any other
        /// way leaves it false.
        /// </summary>
        public bool Confirmed;
        private IContainer components = null;

        /// <summary>
        ///     文字设置窗体
        /// </summary>
        /// <param name="conf">配置</param>
        /// <param name="names">名称</param>
        /// <param name="is从计算文字长度导入注记">为真时清空预设名称项</param>
        /// <param name="is具有注记">为真时隐藏注记位置项,为假时显示注记位置项</param>
        public TextNoteSettingsForm(ZJTextConf conf, List<string> names, bool is从计算文字长度导入注记 = false,
            bool is具有注记 = true)
        {
            config = conf;
            NameStrings = names;
            InitializeComponent();
            // isRight only reads the position box while it is visible, so with is具有注记 true the
            // stored 注记位置 is never checked or changed.
            if (is具有注记)
            {
                positionComboBox.Visible = false;
                positionLabel.Visible = false;
            }
            else
            {
                positionComboBox.Visible = true;
                positionLabel.Visible = true;
            }

            positionComboBox.Text = conf.注记位置;
            nameTextBox.Text = conf.name;
            // Without clearing, the names are appended after the preset entries added in
            // InitializeComponent.
            if (is从计算文字长度导入注记) presetComboBox.Items.Clear();
            presetComboBox.Items.AddRange(NameStrings.ToArray());
            scaleTextBox.Text = conf.Spacing.ToString();
            字体样式.Text = config.字体样式;
            字体样式.Items.AddRange(LanveRix.CadUtil.TabOps.font.Names);
            字体大小Edit.Text = config.字体大小.ToString();
            字体颜色.Text = config.字体颜色.ToString();
            字体颜色.Items.AddRange(CoreSYS.enumOp.EnumToListForString<CADColor>(CADColor.白).ToArray());
            文本图层.Text = config.字体图层;
            文本图层.Items.AddRange(LanveRix.CadUtil.TabOps.layer.layerNames.ToArray());
            // These fallbacks read Items[0], so they need at least one font name or layer name; an
            // empty list would throw.
            if (字体样式.Text == "") 字体样式.Text = 字体样式.Items[0].ToString();
            if (字体大小Edit.Text == "") 字体大小Edit.Text = RProperties.Resources.DefaultFontSize;
            if (文本图层.Text == "") 文本图层.Text = 文本图层.Items[0].ToString();
            disabledCheckBox.Checked = config.is禁用;
        }

        /// <summary>
        ///     判断参数设置是否正确
        /// </summary>
        /// <returns>true正确，false错误</returns>
        private bool isRight()
        {
            // 获取参数
            var str = "";
            // Written before any check, so the disabled flag is saved even if a later field fails
            // validation.
            config.is禁用 = disabledCheckBox.Checked;
            if (positionComboBox.Visible && !BoxSelector.isBoxSel(positionComboBox, ref config.注记位置, true)) return false; //标注端点
            if (nameTextBox.Text.Trim() == "")
            {
                Steep.SteepShowhd(nameTextBox, RProperties.Resources.NameIsEmpty);
                return false;
            }

            // Trimming is only used for the empty test; " A " is stored with its spaces.
            config.name = nameTextBox.Text; //设置名称

            // Callers can hide the public scaleTextBox; Spacing then keeps its old value.
            if (scaleTextBox.Visible)
            {
                if (!double.TryParse(scaleTextBox.Text, out var temxoff))
                {
                    Steep.SteepShowhd(scaleTextBox, RProperties.Resources.注记参数偏移量_);
                    return false;
                }

                // Zero is accepted: "0" stores 0, "-1" is rejected here, and "abc" was already
                // rejected by TryParse.
                if (temxoff < 0)
                {
                    Steep.SteepShowhd(scaleTextBox, RProperties.Resources.注记参数偏移不能小于0);
                    return false;
                }

                config.Spacing = temxoff;
            }

            if (BoxSelector.isBoxSel(字体样式, ref config.字体样式, true) == false) return false;
            if (BoxSelector.IsDoubleEdit(字体大小Edit, ref config.字体大小, 0d) == false) return false;
            // The colour combo holds enum names from EnumToListForString, so the text is read into
            // str and converted with TextToEnum.
            if (BoxSelector.isBoxSel(字体颜色, ref str, true) == false) return false;
            config.字体颜色 = enumOp.TextToEnum<CADColor>(str);
            if (BoxSelector.isBoxSel(文本图层, ref config.字体图层, true) == false) return false;
            return true;
        }

        /// <summary>
        ///     按钮确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // On failure the form stays open; fields written before the failing one keep their new
            // values in config.
            if (!isRight()) return;
            Confirmed = true;
            Close(); //关闭窗体
        }

        /// <summary>
        ///     源文本下拉框索引改变显示的值变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void src_Com_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a preset copies it into the name box; an empty preset text leaves the typed
            // name untouched.
            if (presetComboBox.Text != "") //保证不为空
                nameTextBox.Text = presetComboBox.Text;
        }

        /// <summary>
        ///     修改编辑便签（都可以改变）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void src_Com_TextUpdate(object sender, EventArgs e)
        {
            // Covers typing in the preset box, which SelectedIndexChanged does not report, so
            // typed text also reaches the name box.
            if (presetComboBox.Text != "")
                nameTextBox.Text = presetComboBox.Text;
        }

        /// <summary>
        ///     帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkLabel1_LinkClicked(object sender, EventArgs e)
        {
            OSEnvironment.OpenUrl(RProperties.Resources.HelpUrl);
        }

        /// <summary>
        ///     清理正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds container-owned parts, so this is
            // checked before disposing.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        ///     设计器支持所需的方法 - 不要修改
        ///     使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            var resources =
                new CoreUI.Properties.BlankResourceManager(typeof(TextNoteSettingsForm).FullName, typeof(TextNoteSettingsForm).Assembly);

            文本图层 = new ComboBox();
            label7 = new Label();
            字体颜色 = new ComboBox();
            label3 = new Label();
            字体大小Edit = new TextBox();
            字体大小_Label = new Label();
            字体样式 = new ComboBox();
            字体样式_Label = new Label();
            下层_Panel = new SkyTitlePanel();
            标注参数_Panel = new SkyTitlePanel();
            positionLabel = new Label();
            positionComboBox = new ComboBox();
            scaleTextBox = new TextBox();
            nameTextBox = new TextBox();
            文本标注_Label = new Label();
            验证_Help = new HelpButtion();
            presetComboBox = new ComboBox();
            hintLabel = new Label();
            Cancel = new Button();
            disabledCheckBox = new CheckBox();
            kuai = new Button();
            下层_Panel.SuspendLayout();
            标注参数_Panel.SuspendLayout();
            SuspendLayout();

            // 文本图层
            文本图层.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            文本图层.BackColor = Color.FromArgb(250, 250, 250);
            文本图层.FormattingEnabled = true;
            文本图层.Location = new Point(92, 116);
            文本图层.Name = "文本图层";
            文本图层.Size = new Size(391, 20);
            文本图层.TabIndex = 30;

            // label7
            label7.AutoSize = true;
            label7.BackColor = Color.FromArgb(250, 250, 250);
            label7.Location = new Point(19, 119);
            label7.Name = "label7";
            label7.Size = new Size(65, 12);
            label7.TabIndex = 29;
            label7.Text = RProperties.Resources.FontColorLabel;

            // 字体颜色
            字体颜色.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            字体颜色.BackColor = Color.FromArgb(250, 250, 250);
            字体颜色.FormattingEnabled = true;
            字体颜色.Location = new Point(92, 90);
            字体颜色.Name = "字体颜色";
            字体颜色.Size = new Size(391, 20);
            字体颜色.TabIndex = 28;

            // label3
            label3.AutoSize = true;
            label3.BackColor = Color.FromArgb(250, 250, 250);
            label3.Location = new Point(19, 93);
            label3.Name = "label3";
            label3.Size = new Size(65, 12);
            label3.TabIndex = 27;
            label3.Text = RProperties.Resources.TextLayerLabel;

            // 字体大小Edit
            字体大小Edit.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            字体大小Edit.BackColor = Color.FromArgb(250, 250, 250);
            字体大小Edit.Location = new Point(92, 63);
            字体大小Edit.Name = "字体大小Edit";
            字体大小Edit.Size = new Size(391, 21);
            字体大小Edit.TabIndex = 26;

            // 字体大小_Label
            字体大小_Label.AutoSize = true;
            字体大小_Label.BackColor = Color.FromArgb(250, 250, 250);
            字体大小_Label.Location = new Point(19, 66);
            字体大小_Label.Name = "字体大小_Label";
            字体大小_Label.Size = new Size(65, 12);
            字体大小_Label.TabIndex = 25;
            字体大小_Label.Text = RProperties.Resources.FontSizeLabel;

            // 字体样式
            字体样式.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            字体样式.BackColor = Color.FromArgb(250, 250, 250);
            字体样式.FormattingEnabled = true;
            字体样式.Location = new Point(92, 36);
            字体样式.Name = "字体样式";
            字体样式.Size = new Size(391, 20);
            字体样式.TabIndex = 24;

            // 字体样式_Label
            字体样式_Label.AutoSize = true;
            字体样式_Label.BackColor = Color.FromArgb(250, 250, 250);
            字体样式_Label.Location = new Point(19, 38);
            字体样式_Label.Name = "字体样式_Label";
            字体样式_Label.Size = new Size(65, 12);
            字体样式_Label.TabIndex = 23;
            字体样式_Label.Text = RProperties.Resources.FontStyleLabel;

            // 下层_Panel
            下层_Panel.aliType = AliType.中;
            下层_Panel.AllCon = null;
            下层_Panel.BodyNoBackColor = false;
            下层_Panel.Controls.Add(字体样式);
            下层_Panel.Controls.Add(文本图层);
            下层_Panel.Controls.Add(字体样式_Label);
            下层_Panel.Controls.Add(label7);
            下层_Panel.Controls.Add(字体大小_Label);
            下层_Panel.Controls.Add(字体颜色);
            下层_Panel.Controls.Add(字体大小Edit);
            下层_Panel.Controls.Add(label3);
            下层_Panel.direction = Direction.横向;
            下层_Panel.Location = new Point(12, 155);
            下层_Panel.Name = "下层_Panel";
            下层_Panel.Size = new Size(498, 145);
            下层_Panel.TabIndex = 31;
            下层_Panel.TitleHeight = 25;
            下层_Panel.TitleText = RProperties.Resources.TextStyleTitle;
            下层_Panel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            下层_Panel.字体颜色 = Color.FromArgb(0, 0, 0);
            下层_Panel.是否自动颜色 = false;
            下层_Panel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            下层_Panel.边框颜色 = Color.FromArgb(180, 180, 180);

            // 标注参数_Panel
            标注参数_Panel.aliType = AliType.中;
            标注参数_Panel.AllCon = null;
            标注参数_Panel.BodyNoBackColor = false;
            标注参数_Panel.Controls.Add(kuai);
            标注参数_Panel.Controls.Add(positionLabel);
            标注参数_Panel.Controls.Add(positionComboBox);
            标注参数_Panel.Controls.Add(scaleTextBox);
            标注参数_Panel.Controls.Add(nameTextBox);
            标注参数_Panel.Controls.Add(文本标注_Label);
            标注参数_Panel.Controls.Add(验证_Help);
            标注参数_Panel.Controls.Add(presetComboBox);
            标注参数_Panel.Controls.Add(hintLabel);
            标注参数_Panel.direction = Direction.横向;
            标注参数_Panel.Location = new Point(12, 12);
            标注参数_Panel.Name = "标注参数_Panel";
            标注参数_Panel.Size = new Size(498, 121);
            标注参数_Panel.TabIndex = 32;
            标注参数_Panel.TitleHeight = 25;
            标注参数_Panel.TitleText = RProperties.Resources.NoteParametersTitle;
            标注参数_Panel.内容填充颜色 = Color.FromArgb(250, 250, 250);
            标注参数_Panel.字体颜色 = Color.FromArgb(0, 0, 0);
            标注参数_Panel.是否自动颜色 = false;
            标注参数_Panel.标题填充颜色 = Color.FromArgb(230, 230, 230);
            标注参数_Panel.边框颜色 = Color.FromArgb(180, 180, 180);

            // 注记位置_Label
            positionLabel.AutoSize = true;
            positionLabel.BackColor = Color.FromArgb(250, 250, 250);
            positionLabel.Location = new Point(36, 64);
            positionLabel.Name = "注记位置_Label";
            positionLabel.Size = new Size(65, 12);
            positionLabel.TabIndex = 65;
            positionLabel.Text = RProperties.Resources.NotePositionLabel;
            positionLabel.Visible = false;

            // 注记位置
            positionComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            positionComboBox.BackColor = Color.FromArgb(250, 250, 250);
            positionComboBox.FormattingEnabled = true;
            positionComboBox.Items.AddRange(new object[]
            {
                RProperties.Resources.CentreNote,
                RProperties.Resources.起点_,
                RProperties.Resources.StartOutsideNote,
                RProperties.Resources.终点_,
                RProperties.Resources.EndOutsideNote
            });
            positionComboBox.Location = new Point(107, 59);
            positionComboBox.Name = "注记位置";
            positionComboBox.Size = new Size(354, 20);
            positionComboBox.TabIndex = 63;
            positionComboBox.Text = RProperties.Resources.CentreNote;
            positionComboBox.Visible = false;

            // xoffText
            scaleTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            scaleTextBox.BackColor = Color.FromArgb(250, 250, 250);
            scaleTextBox.Location = new Point(107, 90);
            scaleTextBox.Name = "xoffText";
            scaleTextBox.Size = new Size(354, 21);
            scaleTextBox.TabIndex = 26;

            // src文本
            nameTextBox.BackColor = Color.FromArgb(250, 250, 250);
            nameTextBox.Location = new Point(107, 31);
            nameTextBox.Name = "src文本";
            nameTextBox.Size = new Size(338, 21);
            nameTextBox.TabIndex = 60;

            // 文本标注_Label
            文本标注_Label.AutoSize = true;
            文本标注_Label.BackColor = Color.FromArgb(250, 250, 250);
            文本标注_Label.Location = new Point(36, 36);
            文本标注_Label.Name = "文本标注_Label";
            文本标注_Label.Size = new Size(65, 12);
            文本标注_Label.TabIndex = 62;
            文本标注_Label.Text = RProperties.Resources.TextNoteLabel;

            // 验证_Help
            验证_Help.BackColor = Color.FromArgb(250, 250, 250);
            验证_Help.BackgroundImage = (Image)resources.GetObject("取消.BackgroundImage");
            验证_Help.Cursor = Cursors.Hand;
            验证_Help.HelpCon = presetComboBox;
            验证_Help.HelpText = RProperties.Resources.TextNoteHint;
            验证_Help.Location = new Point(467, 31);
            验证_Help.Name = "验证_Help";
            验证_Help.Size = new Size(24, 24);
            验证_Help.TabIndex = 59;
            验证_Help.Text = "验证_Help";

            // src_Com
            presetComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            presetComboBox.BackColor = Color.FromArgb(250, 250, 250);
            presetComboBox.FormattingEnabled = true;
            presetComboBox.Items.AddRange(new object[]
            {
                Resources2.StringTable.GetString2(42702),
                Resources2.StringTable.GetString2(42722),
                Resources2.StringTable.GetString2(50158),
                Resources2.StringTable.GetString2(50170),
                Resources2.StringTable.GetString2(50184),
                Resources2.StringTable.GetString2(50204),
                Resources2.StringTable.GetString2(50224),
                Resources2.StringTable.GetString2(50240),
                Resources2.StringTable.GetString2(50256)
            });
            presetComboBox.Location = new Point(107, 31);
            presetComboBox.Name = "src_Com";
            presetComboBox.Size = new Size(354, 20);
            presetComboBox.TabIndex = 58;
            presetComboBox.SelectedIndexChanged += src_Com_SelectedIndexChanged;
            presetComboBox.TextUpdate += src_Com_TextUpdate;

            // xoffLab
            hintLabel.AutoSize = true;
            hintLabel.BackColor = Color.FromArgb(250, 250, 250);
            hintLabel.Location = new Point(12, 93);
            hintLabel.Name = "xoffLab";
            hintLabel.Size = new Size(89, 12);
            hintLabel.TabIndex = 25;
            hintLabel.Text = RProperties.Resources.OffsetLabel;

            // Cancel
            Cancel.Location = new Point(449, 316);
            Cancel.Name = "Cancel";
            Cancel.Size = new Size(57, 32);
            Cancel.TabIndex = 33;
            Cancel.Text = Resources2.StringTable.GetString2(6306);
            Cancel.UseVisualStyleBackColor = true;
            Cancel.Click += CancelButton_Click;

            // is禁用群体Check
            disabledCheckBox.AutoSize = true;
            disabledCheckBox.Location = new Point(12, 316);
            disabledCheckBox.Name = "is禁用群体Check";
            disabledCheckBox.Size = new Size(84, 16);
            disabledCheckBox.TabIndex = 34;
            disabledCheckBox.Text = Resources2.StringTable.GetString2(50560);
            disabledCheckBox.UseVisualStyleBackColor = true;

            // kuai
            kuai.BackColor = Color.DodgerBlue;
            kuai.FlatStyle = FlatStyle.Popup;
            kuai.ForeColor = Color.White;
            kuai.Location = new Point(0, 0);
            kuai.Name = "kuai";
            kuai.Size = new Size(112, 26);
            kuai.TabIndex = 69;
            kuai.Text = RProperties.Resources.HelpButtonText;
            kuai.UseVisualStyleBackColor = false;
            kuai.Click += LinkLabel1_LinkClicked;

            // TextNoteSettingsForm
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(522, 360);
            Controls.Add(disabledCheckBox);
            Controls.Add(Cancel);
            Controls.Add(标注参数_Panel);
            Controls.Add(下层_Panel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = RProperties.Resources.FormName;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = RProperties.Resources.FormTitle;
            下层_Panel.ResumeLayout(false);
            下层_Panel.PerformLayout();
            标注参数_Panel.ResumeLayout(false);
            标注参数_Panel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #region 控件

        private ComboBox 文本图层;
        private Label label7;
        private ComboBox 字体颜色;
        private Label label3;
        private TextBox 字体大小Edit;
        private Label 字体大小_Label;
        private ComboBox 字体样式;
        private Label 字体样式_Label;
        private SkyTitlePanel 下层_Panel;
        private SkyTitlePanel 标注参数_Panel;
        private Label 文本标注_Label;
        private HelpButtion 验证_Help;
        private Button Cancel;
        /// <summary>
        /// The public controls let the caller change or hide these fields before the form is shown;
        /// isRight honours their Visible state.
        /// </summary>
        public CheckBox disabledCheckBox;
        public Label hintLabel;
        public TextBox scaleTextBox;
        public ComboBox presetComboBox;
        public TextBox nameTextBox;
        public ComboBox positionComboBox;
        public Label positionLabel;
        private Button kuai;

        #endregion

        #endregion
    }
}
