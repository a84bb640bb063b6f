/*
 * Edits an AreaFractionLabel in place. The constructor copies the label's flags and position into
 * the controls, and each checkbox then writes its new state straight back to the label. The
 * numerator, denominator and area buttons, and the fraction-line button, open child dialogs on
 * those parts of the label. The OK button alone checks the position combo box, sets Modified and
 * closes. Closing any other way still keeps the checkbox and child-dialog edits already applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.LineStyle;
using CoreSYS;
using CoreUI;
using LanriNex;
using TextNoteDialogs;

namespace AnnotationSettings
{
	internal class AnnotationSettingsForm : Form
	{
		/// <summary>
		/// Compact mode hides the three lower checkboxes and cuts the form height to 269, so the OK
		/// button sits right under the title panel.
		/// </summary>
		public AnnotationSettingsForm(AreaFractionLabel fractionLabel, List<string> fieldNames, bool textOption = false, bool compact = false)
		{
			this.textOption = textOption;
			this.fieldNames = fieldNames;
			this.fractionLabel = fractionLabel;
			this.InitializeComponent();
			if (compact)
			{
				this.GreenLineCheckBox.Visible = false;
				this.SmartPullCheckBox.Visible = false;
				this.PullToNeighborCheckBox.Visible = false;
				base.Height = 269;
			}
			this.positionComboBox.Text = fractionLabel.注记位置;
			// The CheckedChanged handlers are already wired at this point, so these assignments
			// fire them and write the same values back to the label.
			this.disableCheckBox.Checked = fractionLabel.是否禁用;
			this.skipEmptyCheckBox.Checked = fractionLabel.任意字段值为空不绘制;
			this.GreenLineCheckBox.Checked = fractionLabel.压线绘制为绿色;
			this.SmartPullCheckBox.Checked = fractionLabel.智能牵引注记;
			this.PullToNeighborCheckBox.Checked = fractionLabel.允许牵引到邻地;
		}

		public AnnotationSettingsForm()
		{
			this.InitializeComponent();
		}

		private void NumeratorButton_Click(object sender, EventArgs e)
		{
			// Numerator, denominator and area all pass the shared field list and text option with
			// the last flag fixed at true. This form never reads the child dialog's result.
			new TextNoteSettingsForm(this.fractionLabel.分子, this.fieldNames, this.textOption, true).ShowDialog();
		}

		private void FractionLineButton_Click(object sender, EventArgs e)
		{
			new LineStyleForm(this.fractionLabel.分数线).ShowDialog();
		}

		private void DenominatorButton_Click(object sender, EventArgs e)
		{
			new TextNoteSettingsForm(this.fractionLabel.分母, this.fieldNames, this.textOption, true).ShowDialog();
		}

		private void AreaButton_Click(object sender, EventArgs e)
		{
			new TextNoteSettingsForm(this.fractionLabel.面积, this.fieldNames, this.textOption, true).ShowDialog();
		}

		private void DisableCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.fractionLabel.是否禁用 = this.disableCheckBox.Checked;
		}

		private void SkipEmptyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.fractionLabel.任意字段值为空不绘制 = this.skipEmptyCheckBox.Checked;
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			// The position is passed by ref, so isBoxSel can store the combo selection into the
			// label. If it returns false, the form stays open and Modified stays false.
			if (BoxSelector.isBoxSel(this.positionComboBox, ref this.fractionLabel.注记位置, true))
			{
				this.Modified = true;
				base.Close();
			}
		}

		private void GreenLineCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.fractionLabel.压线绘制为绿色 = this.GreenLineCheckBox.Checked;
		}

		private void SmartPullCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.fractionLabel.智能牵引注记 = this.SmartPullCheckBox.Checked;
		}

		private void PullToNeighborCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.fractionLabel.允许牵引到邻地 = this.PullToNeighborCheckBox.Checked;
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
			this.disableCheckBox = new CheckBox();
			this.skipEmptyCheckBox = new CheckBox();
			this.okButton = new Button();
			this.GreenLineCheckBox = new CheckBox();
			this.SmartPullCheckBox = new CheckBox();
			this.PullToNeighborCheckBox = new CheckBox();
			this.titlePanel = new SkyTitlePanel();
			this.fractionLineButton = new Button();
			this.numeratorButton = new Button();
			this.areaButton = new Button();
			this.denominatorButton = new Button();
			this.positionLabel = new Label();
			this.positionComboBox = new ComboBox();
			this.titlePanel.SuspendLayout();
			base.SuspendLayout();
			this.disableCheckBox.AutoSize = true;
			this.disableCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.disableCheckBox.Location = new Point(14, 13);
			this.disableCheckBox.Name = "checkBox22(AddControl)";
			this.disableCheckBox.Size = new Size(72, 16);
			this.disableCheckBox.TabIndex = 8;
			this.disableCheckBox.Text = "禁用该字";
			this.disableCheckBox.UseVisualStyleBackColor = false;
			this.disableCheckBox.CheckedChanged += this.DisableCheckBox_CheckedChanged;
			this.skipEmptyCheckBox.AutoSize = true;
			this.skipEmptyCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.skipEmptyCheckBox.Location = new Point(94, 14);
			this.skipEmptyCheckBox.Name = "checkBox1";
			this.skipEmptyCheckBox.Size = new Size(144, 16);
			this.skipEmptyCheckBox.TabIndex = 12;
			this.skipEmptyCheckBox.Text = "任意字段值为空不绘制";
			this.skipEmptyCheckBox.UseVisualStyleBackColor = false;
			this.skipEmptyCheckBox.CheckedChanged += this.SkipEmptyCheckBox_CheckedChanged;
			this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.okButton.Location = new Point(260, 213);
			this.okButton.Name = "button5";
			this.okButton.Size = new Size(56, 32);
			this.okButton.TabIndex = 13;
			this.okButton.Text = "确定";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += this.OkButton_Click;
			this.GreenLineCheckBox.AutoSize = true;
			this.GreenLineCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.GreenLineCheckBox.Location = new Point(14, 181);
			this.GreenLineCheckBox.Name = "checkBox17";
			this.GreenLineCheckBox.Size = new Size(156, 16);
			this.GreenLineCheckBox.TabIndex = 36;
			this.GreenLineCheckBox.Text = "接边错误线用绿色绘制";
			this.GreenLineCheckBox.UseVisualStyleBackColor = false;
			this.GreenLineCheckBox.CheckedChanged += this.GreenLineCheckBox_CheckedChanged;
			this.SmartPullCheckBox.AutoSize = true;
			this.SmartPullCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.SmartPullCheckBox.Location = new Point(14, 203);
			this.SmartPullCheckBox.Name = "checkBox2";
			this.SmartPullCheckBox.Size = new Size(120, 16);
			this.SmartPullCheckBox.TabIndex = 35;
			this.SmartPullCheckBox.Text = "智能牵引注记边缘";
			this.SmartPullCheckBox.UseVisualStyleBackColor = false;
			this.SmartPullCheckBox.CheckedChanged += this.SmartPullCheckBox_CheckedChanged;
			this.PullToNeighborCheckBox.AutoSize = true;
			this.PullToNeighborCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.PullToNeighborCheckBox.Location = new Point(14, 225);
			this.PullToNeighborCheckBox.Name = "checkBox3";
			this.PullToNeighborCheckBox.Size = new Size(156, 16);
			this.PullToNeighborCheckBox.TabIndex = 37;
			this.PullToNeighborCheckBox.Text = "允许牵引到邻地注记内部";
			this.PullToNeighborCheckBox.UseVisualStyleBackColor = false;
			this.PullToNeighborCheckBox.CheckedChanged += this.PullToNeighborCheckBox_CheckedChanged;
			this.titlePanel.aliType = AliType.中;
			this.titlePanel.AllCon = null;
			this.titlePanel.BodyNoBackColor = false;
			this.titlePanel.Controls.Add(this.positionComboBox);
			this.titlePanel.Controls.Add(this.positionLabel);
			this.titlePanel.Controls.Add(this.fractionLineButton);
			this.titlePanel.Controls.Add(this.numeratorButton);
			this.titlePanel.Controls.Add(this.areaButton);
			this.titlePanel.Controls.Add(this.denominatorButton);
			this.titlePanel.direction = Direction.横向;
			this.titlePanel.Location = new Point(12, 39);
			this.titlePanel.Name = "panel1";
			this.titlePanel.Size = new Size(304, 133);
			this.titlePanel.TabIndex = 9;
			this.titlePanel.TitleHeight = 25;
			this.titlePanel.TitleText = "符号类型字段";
			this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.titlePanel.是否自动颜色 = false;
			this.titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
			this.titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
			this.fractionLineButton.BackColor = Color.FromArgb(250, 250, 250);
			this.fractionLineButton.Location = new Point(72, 52);
			this.fractionLineButton.Name = "button1";
			this.fractionLineButton.Size = new Size(99, 23);
			this.fractionLineButton.TabIndex = 2;
			this.fractionLineButton.Text = "选择字段";
			this.fractionLineButton.UseVisualStyleBackColor = false;
			this.fractionLineButton.Click += this.FractionLineButton_Click;
			this.numeratorButton.BackColor = Color.FromArgb(250, 250, 250);
			this.numeratorButton.Location = new Point(94, 28);
			this.numeratorButton.Name = "button2";
			this.numeratorButton.Size = new Size(45, 23);
			this.numeratorButton.TabIndex = 0;
			this.numeratorButton.Text = "分子";
			this.numeratorButton.UseVisualStyleBackColor = false;
			this.numeratorButton.Click += this.NumeratorButton_Click;
			this.areaButton.BackColor = Color.FromArgb(250, 250, 250);
			this.areaButton.Location = new Point(176, 43);
			this.areaButton.Name = "button4";
			this.areaButton.Size = new Size(45, 40);
			this.areaButton.TabIndex = 3;
			this.areaButton.Text = "阴";
			this.areaButton.UseVisualStyleBackColor = false;
			this.areaButton.Click += this.AreaButton_Click;
			this.denominatorButton.BackColor = Color.FromArgb(250, 250, 250);
			this.denominatorButton.Location = new Point(94, 75);
			this.denominatorButton.Name = "button3";
			this.denominatorButton.Size = new Size(45, 23);
			this.denominatorButton.TabIndex = 1;
			this.denominatorButton.Text = "分母";
			this.denominatorButton.UseVisualStyleBackColor = false;
			this.denominatorButton.Click += this.DenominatorButton_Click;
			this.positionLabel.AutoSize = true;
			this.positionLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.positionLabel.Location = new Point(7, 109);
			this.positionLabel.Name = "label8";
			this.positionLabel.Size = new Size(65, 12);
			this.positionLabel.TabIndex = 69;
			this.positionLabel.Text = "显示注记：";
			this.positionComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.positionComboBox.BackColor = Color.FromArgb(250, 250, 250);
			this.positionComboBox.FormattingEnabled = true;
			this.positionComboBox.Items.AddRange(new object[]
			{
				"无",
				"左上角",
				"中间上",
				"右上角",
				"右中间"
			});
			this.positionComboBox.Location = new Point(78, 105);
			this.positionComboBox.Name = "comboBox1";
			this.positionComboBox.Size = new Size(223, 20);
			this.positionComboBox.TabIndex = 68;
			this.positionComboBox.Text = "无";
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(328, 258);
			base.Controls.Add(this.PullToNeighborCheckBox);
			base.Controls.Add(this.GreenLineCheckBox);
			base.Controls.Add(this.SmartPullCheckBox);
			base.Controls.Add(this.okButton);
			base.Controls.Add(this.skipEmptyCheckBox);
			base.Controls.Add(this.titlePanel);
			base.Controls.Add(this.disableCheckBox);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.Name = "Form_GZB_INFO";
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "注记设置";
			this.titlePanel.ResumeLayout(false);
			this.titlePanel.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Every handler writes into this object directly, not into a working copy.
		/// </summary>
		private AreaFractionLabel fractionLabel;

		private List<string> fieldNames;

		private bool textOption;

		/// <summary>
		/// Only OkButton_Click sets this to true, so callers can read it after ShowDialog returns.
		/// </summary>
		public bool Modified;

		private IContainer components;

		private Button numeratorButton;

		private Button denominatorButton;

		private Button fractionLineButton;

		private Button areaButton;

		private CheckBox disableCheckBox;

		private SkyTitlePanel titlePanel;

		private CheckBox skipEmptyCheckBox;

		private Button okButton;

		public CheckBox PullToNeighborCheckBox;

		public CheckBox GreenLineCheckBox;

		public CheckBox SmartPullCheckBox;

		private Label positionLabel;

		public ComboBox positionComboBox;
	}
}
