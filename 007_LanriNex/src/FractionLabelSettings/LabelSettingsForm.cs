/*
 * Edits a FractionLabel in place. The constructor copies the label's flags and position text into
 * the controls, and each checkbox's CheckedChanged handler writes its state straight back to the
 * label, so those changes stick even if the dialog is closed without OK. The numerator and
 * denominator buttons open TextNoteSettingsForm on the label's 分子 and 分母 objects, and the line
 * style button opens LineStyleForm on 分数线. OK commits only the position text, through
 * BoxSelector.isBoxSel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using CoreSYS;
using App.LineStyle;
using TextNoteDialogs;

namespace FractionLabelSettings
{
    internal class LabelSettingsForm : Form
    {
        private CoreUI.SkyTitlePanel titlePanel;
        public CheckBox GreenLineCheckBox;
        public CheckBox SmartLeaderCheckBox;
        public CheckBox AllowNeighborLeaderCheckBox;
        private Button numeratorButton;
        private Button lineStyleButton;
        private Button denominatorButton;
        public ComboBox LabelPositionComboBox;
        private Label positionLabel;
        private IContainer components;
        private CheckBox disabledCheckBox;
        private CheckBox skipEmptyFieldCheckBox;
        private LanriNex.FractionLabel fractionLabel;
        /// <summary>
        /// The constructor replaces this empty list with the caller's list reference.
        /// </summary>
        private List<string> fieldNames = new List<string>();
        private bool useCad = false;
        private Button okButton;
        /// <summary>
        /// Callers read this after ShowDialog; it stays false unless OK passed the isBoxSel check.
        /// </summary>
        public bool PositionConfirmed;
        public LabelSettingsForm(LanriNex.FractionLabel label, List<string> names, bool cadMode = false, bool hideLeaderOptions = false)
        {
            useCad = cadMode;
            fieldNames = names;
            // This must be assigned before the Checked assignments below, because those
            // assignments fire the wired handlers, which write to fractionLabel.
            fractionLabel = label;
            InitializeComponent();
            disabledCheckBox.Checked = label.是否禁用;
            skipEmptyFieldCheckBox.Checked = label.任意字段值为空不绘制;
            GreenLineCheckBox.Checked = label.压线绘制为绿色;
            SmartLeaderCheckBox.Checked = label.智能牵引注记;
            AllowNeighborLeaderCheckBox.Checked = label.允许牵引到邻地;
            LabelPositionComboBox.Text = label.注记位置;
            if (hideLeaderOptions)
            {
                GreenLineCheckBox.Visible = false;
                SmartLeaderCheckBox.Visible = false;
                AllowNeighborLeaderCheckBox.Visible = false;
                // Height is the outer window height, unlike the ClientSize of 252 set in
                // InitializeComponent. okButton is anchored Bottom|Right, so it moves with the new
                // height.
                Height = 272;

            }
            
        }
        private void NumeratorButton_Click(object sender, EventArgs e)
        {
            // The modal dialog edits the shared 分子 object directly, and this form keeps no copy of
            // it.
            new TextNoteSettingsForm(fractionLabel.分子, fieldNames, useCad, true).ShowDialog();
        }
        private void LineStyleButton_Click(object sender, EventArgs e)
        {
            new LineStyleForm(fractionLabel.分数线).ShowDialog();
        }
        private void DenominatorButton_Click(object sender, EventArgs e)
        {
            new TextNoteSettingsForm(fractionLabel.分母, fieldNames, useCad, true).ShowDialog();
        }
        private void DisabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            fractionLabel.是否禁用 = disabledCheckBox.Checked;
        }
        private void SkipEmptyFieldCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            fractionLabel.任意字段值为空不绘制 = skipEmptyFieldCheckBox.Checked;
        }
        private void OkButton_Click(object sender, EventArgs e)
        {
            // 注记位置 is passed by ref, so isBoxSel may write into the label's field. A false result
            // leaves the form open and PositionConfirmed unchanged.
            if (BoxSelector.isBoxSel(LabelPositionComboBox, ref fractionLabel.注记位置, true))
            {
                PositionConfirmed = true;
                Close();
            }
        }
        private void GreenLineCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            fractionLabel.压线绘制为绿色 = GreenLineCheckBox.Checked;
        }
        private void SmartLeaderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            fractionLabel.智能牵引注记 = SmartLeaderCheckBox.Checked;
        }
        private void AllowNeighborLeaderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            fractionLabel.允许牵引到邻地 = AllowNeighborLeaderCheckBox.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            titlePanel = new SkyTitlePanel();
            LabelPositionComboBox = new ComboBox();
            positionLabel = new Label();
            numeratorButton = new Button();
            lineStyleButton = new Button();
            denominatorButton = new Button();
            okButton = new Button();
            GreenLineCheckBox = new System.Windows.Forms.CheckBox();
            SmartLeaderCheckBox = new System.Windows.Forms.CheckBox();
            AllowNeighborLeaderCheckBox = new System.Windows.Forms.CheckBox();
            skipEmptyFieldCheckBox = new System.Windows.Forms.CheckBox();
            disabledCheckBox = new System.Windows.Forms.CheckBox();

            titlePanel.SuspendLayout();
            SuspendLayout();

            okButton.Location = new System.Drawing.Point(267, 207);
            okButton.Name = Resources2.StringTable.GetString2(5910);
            okButton.Size = new System.Drawing.Size(58, 37);
            okButton.TabIndex = 12;
            okButton.Text = "导出xml";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(this.OkButton_Click);
            okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            skipEmptyFieldCheckBox.AutoSize = true;
            skipEmptyFieldCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            skipEmptyFieldCheckBox.Location = new System.Drawing.Point(102, 14);
            skipEmptyFieldCheckBox.Name = "任意字段值为空不绘制";
            skipEmptyFieldCheckBox.Size = new System.Drawing.Size(144, 16);
            skipEmptyFieldCheckBox.TabIndex = 11;
            skipEmptyFieldCheckBox.Text = "任意字段值为空不绘制";
            skipEmptyFieldCheckBox.UseVisualStyleBackColor = false;
            skipEmptyFieldCheckBox.CheckedChanged += new System.EventHandler(SkipEmptyFieldCheckBox_CheckedChanged);
            titlePanel.Location = new System.Drawing.Point(12, 43);
            titlePanel.Name = "注记设置";
            titlePanel.Size = new System.Drawing.Size(313, 136);
            titlePanel.TabIndex = 10;
            titlePanel.TitleHeight = 25;
            titlePanel.BodyNoBackColor = false;
            titlePanel.AllCon = null;
            titlePanel.TitleText = "注记设置";
            titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            titlePanel.字体颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            titlePanel.direction = CoreUI.Direction.横向;
            titlePanel.是否自动颜色 = false;
            titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            titlePanel.边框颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            titlePanel.Controls.Add(positionLabel);
            titlePanel.Controls.Add(LabelPositionComboBox);
            titlePanel.Controls.Add(numeratorButton);
            titlePanel.Controls.Add(lineStyleButton);
            titlePanel.Controls.Add(denominatorButton);
            titlePanel.aliType = CoreUI.AliType.中;

            denominatorButton.Size = new System.Drawing.Size(45, 23);
            denominatorButton.TabIndex = 5;
            denominatorButton.Text = "下载";
            denominatorButton.UseVisualStyleBackColor = false;
            denominatorButton.Click += new System.EventHandler(this.DenominatorButton_Click);
            denominatorButton.Name = "下载";
            denominatorButton.Location = new System.Drawing.Point(130, 82);
            denominatorButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);

            numeratorButton.Location = new System.Drawing.Point(130, 31);
            numeratorButton.Name = "设置参数";
            numeratorButton.Size = new System.Drawing.Size(45, 23);
            numeratorButton.TabIndex = 4;
            numeratorButton.Text = "参数";
            numeratorButton.UseVisualStyleBackColor = false;
            numeratorButton.Click += new System.EventHandler(this.NumeratorButton_Click);
            numeratorButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);

            disabledCheckBox.AutoSize = true;
            disabledCheckBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            disabledCheckBox.Location = new System.Drawing.Point(12, 14);
            disabledCheckBox.Name = "是否禁用";
            disabledCheckBox.Size = new System.Drawing.Size(72, 16);
            disabledCheckBox.TabIndex = 8;
            disabledCheckBox.Text = "是否禁用";
            disabledCheckBox.CheckedChanged += new System.EventHandler(DisabledCheckBox_CheckedChanged);
            disabledCheckBox.UseVisualStyleBackColor = false;
            positionLabel.AutoSize = true;
            positionLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            positionLabel.Location = new System.Drawing.Point(8, 114);
            positionLabel.Name = "注记位置";
            positionLabel.Size = new System.Drawing.Size(65, 12);
            positionLabel.TabIndex = 67;
            positionLabel.Text = "注记位置";
            LabelPositionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));

            // 
            // _ComboBoxLeft2
            // 
            LabelPositionComboBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            LabelPositionComboBox.FormattingEnabled = true;
            LabelPositionComboBox.Items.AddRange(new object[] {
            "autoPosition",
            "左上",
            "中上",
            "右上",
            "左下"});
            LabelPositionComboBox.Location = new System.Drawing.Point(79, 110);
            LabelPositionComboBox.Name = "_ComboBoxLeft2";
            LabelPositionComboBox.Size = new System.Drawing.Size(223, 20);
            LabelPositionComboBox.TabIndex = 66;
            LabelPositionComboBox.Text = "autoPosition";
            lineStyleButton.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            lineStyleButton.Location = new System.Drawing.Point(108, 56);
            lineStyleButton.Name = "设置注记方式";
            lineStyleButton.Size = new System.Drawing.Size(99, 23);
            lineStyleButton.TabIndex = 6;
            lineStyleButton.Text = "分线级数设置";
            lineStyleButton.UseVisualStyleBackColor = false;
            lineStyleButton.Click += new System.EventHandler(this.LineStyleButton_Click);

            GreenLineCheckBox.AutoSize = true;
            GreenLineCheckBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            GreenLineCheckBox.Location = new System.Drawing.Point(13, 185);
            GreenLineCheckBox.Name = "压线绘制为绿色";
            GreenLineCheckBox.Size = new System.Drawing.Size(156, 16);
            GreenLineCheckBox.TabIndex = 38;
            GreenLineCheckBox.Text = "薄图纸的压线绘制绿色";
            GreenLineCheckBox.UseVisualStyleBackColor = false;
            GreenLineCheckBox.CheckedChanged += new System.EventHandler(GreenLineCheckBox_CheckedChanged);

            SmartLeaderCheckBox.AutoSize = true;
            SmartLeaderCheckBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            SmartLeaderCheckBox.Location = new System.Drawing.Point(13, 207);
            SmartLeaderCheckBox.Name = "智能牵引注记";
            SmartLeaderCheckBox.Size = new System.Drawing.Size(120, 16);
            SmartLeaderCheckBox.TabIndex = 37;
            SmartLeaderCheckBox.Text = "智能牵引注  记";
            SmartLeaderCheckBox.UseVisualStyleBackColor = false;
            SmartLeaderCheckBox.CheckedChanged += new System.EventHandler(SmartLeaderCheckBox_CheckedChanged);

            AllowNeighborLeaderCheckBox.AutoSize = true;
            AllowNeighborLeaderCheckBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            AllowNeighborLeaderCheckBox.Location = new System.Drawing.Point(13, 229);
            AllowNeighborLeaderCheckBox.Name = "允许牵引到邻地";
            AllowNeighborLeaderCheckBox.Size = new System.Drawing.Size(156, 16);
            AllowNeighborLeaderCheckBox.TabIndex = 39;
            AllowNeighborLeaderCheckBox.Text = "允许牵引到阻碍地";
            AllowNeighborLeaderCheckBox.UseVisualStyleBackColor = false;
            AllowNeighborLeaderCheckBox.CheckedChanged += new System.EventHandler(AllowNeighborLeaderCheckBox_CheckedChanged);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(337, 252);
            Controls.Add(AllowNeighborLeaderCheckBox);
            Controls.Add(GreenLineCheckBox);
            Controls.Add(SmartLeaderCheckBox);
            Controls.Add(okButton);
            Controls.Add(skipEmptyFieldCheckBox);
            Controls.Add(titlePanel);
            Controls.Add(disabledCheckBox);

            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TagSetForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Resources2.StringTable.GetString2(49874);

            titlePanel.ResumeLayout(false);
            titlePanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
