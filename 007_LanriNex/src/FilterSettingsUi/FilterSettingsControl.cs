/*
 * Builds a WinForms control of two stacked titled panels: a main panel with main, condition, field
 * and value pickers and a close button, and an advanced panel of four checkbox-and-combo filter
 * rows offering the condition picker's five choices. Help buttons point at combos through HelpCon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using CoreUI.Cons.baseCon;
using Resources2;

namespace FilterSettingsUi
{
	internal partial class FilterSettingsControl : UserControl
	{
		private IContainer components;
		private SkyTitlePanel mainPanel;
		private SkyPanel optionPanel;
		private ComboBox fieldCombo;
		private ComboBox conditionCombo;
		private Label conditionLabel;
		private HelpButtion conditionHelpButton;
		private HelpButtion fieldHelpButton;
		private CheckBox fieldCheckBox;
		private Label fieldLabel;
		/// <summary>
		/// Public with no handler attached here, so the host wires its click.
		/// </summary>
		public Button CloseButton;
		private HelpButtion mainHelpButton;
		public ComboBox MainCombo;
		private Label mainLabel;
		private SkyTitlePanel advancedPanel;
		private HelpButtion valueHelpButton;
		private ComboBox valueCombo;
		private Label valueLabel;
		private ComboBox fourthFilterCombo;
		private CheckBox fourthFilterCheckBox;
		private ComboBox thirdFilterCombo;
		private CheckBox thirdFilterCheckBox;
		private ComboBox secondFilterCombo;
		private CheckBox secondFilterCheckBox;
		private ComboBox firstFilterCombo;
		private CheckBox firstFilterCheckBox;

		static FilterSettingsControl()
		{
		}

		public FilterSettingsControl()
		{
			this.InitializeComponent();
		}

		private void FilterSettingsControl_Load(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended on all panels before properties are set and resumed after, so
		/// children are arranged once.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainPanel = new SkyTitlePanel();
			this.optionPanel = new SkyPanel();
			this.fieldCombo = new ComboBox();
			this.conditionCombo = new ComboBox();
			this.conditionLabel = new Label();
			this.conditionHelpButton = new HelpButtion();
			this.fieldHelpButton = new HelpButtion();
			this.fieldCheckBox = new CheckBox();
			this.fieldLabel = new Label();
			this.CloseButton = new Button();
			this.mainHelpButton = new HelpButtion();
			this.MainCombo = new ComboBox();
			this.mainLabel = new Label();
			this.advancedPanel = new SkyTitlePanel();
			this.valueLabel = new Label();
			this.valueCombo = new ComboBox();
			this.valueHelpButton = new HelpButtion();
			this.firstFilterCheckBox = new CheckBox();
			this.firstFilterCombo = new ComboBox();
			this.secondFilterCombo = new ComboBox();
			this.secondFilterCheckBox = new CheckBox();
			this.thirdFilterCombo = new ComboBox();
			this.thirdFilterCheckBox = new CheckBox();
			this.fourthFilterCombo = new ComboBox();
			this.fourthFilterCheckBox = new CheckBox();
			this.mainPanel.SuspendLayout();
			this.optionPanel.SuspendLayout();
			this.advancedPanel.SuspendLayout();
			this.SuspendLayout();
			this.mainPanel.aliType = AliType.下或右;
			this.mainPanel.AllCon = null;
			this.mainPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.mainPanel.BodyNoBackColor = false;
			this.mainPanel.Controls.Add(this.valueHelpButton);
			this.mainPanel.Controls.Add(this.valueCombo);
			this.mainPanel.Controls.Add(this.valueLabel);
			this.mainPanel.Controls.Add(this.optionPanel);
			this.mainPanel.Controls.Add(this.CloseButton);
			this.mainPanel.Controls.Add(this.mainHelpButton);
			this.mainPanel.Controls.Add(this.MainCombo);
			this.mainPanel.Controls.Add(this.mainLabel);
			this.mainPanel.direction = Direction.纵向;
			this.mainPanel.Location = new Point(0, 0);
			this.mainPanel.Name = StringTable.GetString2(5264);
			this.mainPanel.Size = new Size(370, 149);
			this.mainPanel.TabIndex = 71;
			this.mainPanel.TitleHeight = 24;
			this.mainPanel.TitleText = StringTable.GetString2(56470);
			this.mainPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.mainPanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.mainPanel.是否自动颜色 = false;
			this.mainPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
			this.mainPanel.边框颜色 = Color.FromArgb(180, 180, 180);
			this.optionPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.optionPanel.BackColor = Color.FromArgb(250, 250, 250);
			this.optionPanel.ColorBK = Color.FromArgb(180, 180, 180);
			this.optionPanel.Controls.Add(this.fieldCombo);
			this.optionPanel.Controls.Add(this.conditionCombo);
			this.optionPanel.Controls.Add(this.conditionLabel);
			this.optionPanel.Controls.Add(this.conditionHelpButton);
			this.optionPanel.Controls.Add(this.fieldHelpButton);
			this.optionPanel.Controls.Add(this.fieldCheckBox);
			this.optionPanel.Controls.Add(this.fieldLabel);
			this.optionPanel.Location = new Point(0, 57);
			this.optionPanel.Name = StringTable.GetString2(5486);
			this.optionPanel.Size = new Size(370, 56);
			this.optionPanel.TabIndex = 91;
			this.fieldCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.fieldCombo.BackColor = Color.White;
			this.fieldCombo.FormattingEnabled = true;
			this.fieldCombo.Location = new Point(139, 31);
			this.fieldCombo.Name = StringTable.GetString2(54316);
			this.fieldCombo.Size = new Size(120, 20);
			this.fieldCombo.TabIndex = 86;
			this.conditionCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.conditionCombo.BackColor = Color.White;
			this.conditionCombo.FormattingEnabled = true;
			this.conditionCombo.Items.AddRange(new object[]
			{
				StringTable.GetString2(24946),
				StringTable.GetString2(56522),
				StringTable.GetString2(56536),
				StringTable.GetString2(24930),
				StringTable.GetString2(24958)
			});
			this.conditionCombo.Location = new Point(79, 4);
			this.conditionCombo.Name = StringTable.GetString2(23752);
			this.conditionCombo.Size = new Size(261, 20);
			this.conditionCombo.TabIndex = 76;
			this.conditionCombo.Text = StringTable.GetString2(24946);
			this.conditionLabel.AutoSize = true;
			this.conditionLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.conditionLabel.Location = new Point(15, 8);
			this.conditionLabel.Name = StringTable.GetString2(17220);
			this.conditionLabel.Size = new Size(65, 12);
			this.conditionLabel.TabIndex = 75;
			this.conditionLabel.Text = StringTable.GetString2(56734);
			this.conditionHelpButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.conditionHelpButton.BackColor = Color.FromArgb(250, 250, 250);
			this.conditionHelpButton.Cursor = Cursors.Hand;
			this.conditionHelpButton.HelpCon = this.conditionCombo;
			this.conditionHelpButton.HelpText = StringTable.GetString2(56492);
			this.conditionHelpButton.Location = new Point(343, 1);
			this.conditionHelpButton.Name = StringTable.GetString2(23172);
			this.conditionHelpButton.Size = new Size(24, 24);
			this.conditionHelpButton.TabIndex = 81;
			this.conditionHelpButton.Text = StringTable.GetString2(23172);
			this.fieldHelpButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.fieldHelpButton.BackColor = Color.FromArgb(250, 250, 250);
			this.fieldHelpButton.Cursor = Cursors.Hand;
			this.fieldHelpButton.HelpCon = this.fieldCombo;
			this.fieldHelpButton.HelpText = StringTable.GetString2(57990);
			this.fieldHelpButton.Location = new Point(343, 29);
			this.fieldHelpButton.Name = StringTable.GetString2(23548);
			this.fieldHelpButton.Size = new Size(24, 21);
			this.fieldHelpButton.TabIndex = 88;
			this.fieldHelpButton.Text = StringTable.GetString2(23548);
			this.fieldCheckBox.AutoSize = true;
			this.fieldCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.fieldCheckBox.Location = new Point(79, 33);
			this.fieldCheckBox.Name = StringTable.GetString2(5400);
			this.fieldCheckBox.Size = new Size(60, 16);
			this.fieldCheckBox.TabIndex = 85;
			this.fieldCheckBox.Text = StringTable.GetString2(58036);
			this.fieldCheckBox.UseVisualStyleBackColor = false;
			this.fieldLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.fieldLabel.AutoSize = true;
			this.fieldLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.fieldLabel.Location = new Point(260, 35);
			this.fieldLabel.Name = StringTable.GetString2(17872);
			this.fieldLabel.Size = new Size(77, 12);
			this.fieldLabel.TabIndex = 87;
			this.fieldLabel.Text = StringTable.GetString2(58046);
			this.CloseButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.CloseButton.Location = new Point(266, 32);
			this.CloseButton.Name = StringTable.GetString2(3574);
			this.CloseButton.Size = new Size(74, 23);
			this.CloseButton.TabIndex = 89;
			this.CloseButton.Text = StringTable.GetString2(56478);
			this.CloseButton.UseVisualStyleBackColor = true;
			this.mainHelpButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.mainHelpButton.BackColor = Color.FromArgb(250, 250, 250);
			this.mainHelpButton.Cursor = Cursors.Hand;
			this.mainHelpButton.HelpCon = this.MainCombo;
			this.mainHelpButton.HelpText = StringTable.GetString2(56550);
			this.mainHelpButton.Location = new Point(343, 32);
			this.mainHelpButton.Name = StringTable.GetString2(22946);
			this.mainHelpButton.Size = new Size(24, 24);
			this.mainHelpButton.TabIndex = 80;
			this.mainHelpButton.Text = StringTable.GetString2(22946);
			this.MainCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.MainCombo.BackColor = Color.White;
			this.MainCombo.FormattingEnabled = true;
			this.MainCombo.Location = new Point(79, 32);
			this.MainCombo.Name = StringTable.GetString2(8806);
			this.MainCombo.Size = new Size(180, 20);
			this.MainCombo.TabIndex = 74;
			this.mainLabel.AutoSize = true;
			this.mainLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.mainLabel.Location = new Point(15, 35);
			this.mainLabel.Name = StringTable.GetString2(17780);
			this.mainLabel.Size = new Size(65, 12);
			this.mainLabel.TabIndex = 73;
			this.mainLabel.Text = StringTable.GetString2(56748);
			this.advancedPanel.aliType = AliType.下或右;
			this.advancedPanel.AllCon = null;
			this.advancedPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.advancedPanel.BodyNoBackColor = false;
			this.advancedPanel.Controls.Add(this.fourthFilterCombo);
			this.advancedPanel.Controls.Add(this.fourthFilterCheckBox);
			this.advancedPanel.Controls.Add(this.thirdFilterCombo);
			this.advancedPanel.Controls.Add(this.thirdFilterCheckBox);
			this.advancedPanel.Controls.Add(this.secondFilterCombo);
			this.advancedPanel.Controls.Add(this.secondFilterCheckBox);
			this.advancedPanel.Controls.Add(this.firstFilterCombo);
			this.advancedPanel.Controls.Add(this.firstFilterCheckBox);
			this.advancedPanel.direction = Direction.纵向;
			this.advancedPanel.Location = new Point(0, 158);
			this.advancedPanel.Name = StringTable.GetString2(8672);
			this.advancedPanel.Size = new Size(370, 147);
			this.advancedPanel.TabIndex = 72;
			this.advancedPanel.TitleHeight = 24;
			this.advancedPanel.TitleText = StringTable.GetString2(8098);
			this.advancedPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.advancedPanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.advancedPanel.是否自动颜色 = false;
			this.advancedPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
			this.advancedPanel.边框颜色 = Color.FromArgb(180, 180, 180);
			this.valueLabel.AutoSize = true;
			this.valueLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.valueLabel.Location = new Point(15, 124);
			this.valueLabel.Name = StringTable.GetString2(3962);
			this.valueLabel.Size = new Size(65, 12);
			this.valueLabel.TabIndex = 76;
			this.valueLabel.Text = StringTable.GetString2(58420);
			this.valueCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.valueCombo.BackColor = Color.White;
			this.valueCombo.FormattingEnabled = true;
			this.valueCombo.Items.AddRange(new object[]
			{
				StringTable.GetString2(29928)
			});
			this.valueCombo.Location = new Point(79, 121);
			this.valueCombo.Name = StringTable.GetString2(8842);
			this.valueCombo.Size = new Size(261, 20);
			this.valueCombo.TabIndex = 77;
			this.valueCombo.Text = StringTable.GetString2(29928);
			this.valueHelpButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.valueHelpButton.BackColor = Color.FromArgb(250, 250, 250);
			this.valueHelpButton.Cursor = Cursors.Hand;
			this.valueHelpButton.HelpCon = this.fieldCombo;
			this.valueHelpButton.HelpText = StringTable.GetString2(57990);
			this.valueHelpButton.Location = new Point(343, 120);
			this.valueHelpButton.Name = StringTable.GetString2(23048);
			this.valueHelpButton.Size = new Size(24, 21);
			this.valueHelpButton.TabIndex = 89;
			this.valueHelpButton.Text = StringTable.GetString2(23048);
			this.firstFilterCheckBox.AutoSize = true;
			this.firstFilterCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.firstFilterCheckBox.Location = new Point(17, 36);
			this.firstFilterCheckBox.Name = StringTable.GetString2(5508);
			this.firstFilterCheckBox.Size = new Size(96, 16);
			this.firstFilterCheckBox.TabIndex = 86;
			this.firstFilterCheckBox.Text = StringTable.GetString2(54144);
			this.firstFilterCheckBox.UseVisualStyleBackColor = false;
			this.firstFilterCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.firstFilterCombo.BackColor = Color.White;
			this.firstFilterCombo.FormattingEnabled = true;
			this.firstFilterCombo.Items.AddRange(new object[]
			{
				StringTable.GetString2(24946),
				StringTable.GetString2(56522),
				StringTable.GetString2(56536),
				StringTable.GetString2(24930),
				StringTable.GetString2(24958)
			});
			this.firstFilterCombo.Location = new Point(115, 34);
			this.firstFilterCombo.Name = StringTable.GetString2(23076);
			this.firstFilterCombo.Size = new Size(225, 20);
			this.firstFilterCombo.TabIndex = 87;
			this.secondFilterCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.secondFilterCombo.BackColor = Color.White;
			this.secondFilterCombo.FormattingEnabled = true;
			this.secondFilterCombo.Items.AddRange(new object[]
			{
				StringTable.GetString2(24946),
				StringTable.GetString2(56522),
				StringTable.GetString2(56536),
				StringTable.GetString2(24930),
				StringTable.GetString2(24958)
			});
			this.secondFilterCombo.Location = new Point(115, 59);
			this.secondFilterCombo.Name = StringTable.GetString2(22660);
			this.secondFilterCombo.Size = new Size(225, 20);
			this.secondFilterCombo.TabIndex = 89;
			this.secondFilterCheckBox.AutoSize = true;
			this.secondFilterCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.secondFilterCheckBox.Location = new Point(17, 61);
			this.secondFilterCheckBox.Name = StringTable.GetString2(49670);
			this.secondFilterCheckBox.Size = new Size(96, 16);
			this.secondFilterCheckBox.TabIndex = 88;
			this.secondFilterCheckBox.Text = StringTable.GetString2(54160);
			this.secondFilterCheckBox.UseVisualStyleBackColor = false;
			this.thirdFilterCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.thirdFilterCombo.BackColor = Color.White;
			this.thirdFilterCombo.FormattingEnabled = true;
			this.thirdFilterCombo.Items.AddRange(new object[]
			{
				StringTable.GetString2(24946),
				StringTable.GetString2(56522),
				StringTable.GetString2(56536),
				StringTable.GetString2(24930),
				StringTable.GetString2(24958)
			});
			this.thirdFilterCombo.Location = new Point(115, 88);
			this.thirdFilterCombo.Name = StringTable.GetString2(49088);
			this.thirdFilterCombo.Size = new Size(225, 20);
			this.thirdFilterCombo.TabIndex = 91;
			this.thirdFilterCheckBox.AutoSize = true;
			this.thirdFilterCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.thirdFilterCheckBox.Location = new Point(17, 90);
			this.thirdFilterCheckBox.Name = StringTable.GetString2(49718);
			this.thirdFilterCheckBox.Size = new Size(96, 16);
			this.thirdFilterCheckBox.TabIndex = 90;
			this.thirdFilterCheckBox.Text = StringTable.GetString2(54176);
			this.thirdFilterCheckBox.UseVisualStyleBackColor = false;
			this.fourthFilterCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.fourthFilterCombo.BackColor = Color.White;
			this.fourthFilterCombo.FormattingEnabled = true;
			this.fourthFilterCombo.Items.AddRange(new object[]
			{
				StringTable.GetString2(24946),
				StringTable.GetString2(56522),
				StringTable.GetString2(56536),
				StringTable.GetString2(24930),
				StringTable.GetString2(24958)
			});
			this.fourthFilterCombo.Location = new Point(115, 116);
			this.fourthFilterCombo.Name = StringTable.GetString2(58434);
			this.fourthFilterCombo.Size = new Size(225, 20);
			this.fourthFilterCombo.TabIndex = 93;
			this.fourthFilterCheckBox.AutoSize = true;
			this.fourthFilterCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.fourthFilterCheckBox.Location = new Point(17, 118);
			this.fourthFilterCheckBox.Name = StringTable.GetString2(49760);
			this.fourthFilterCheckBox.Size = new Size(96, 16);
			this.fourthFilterCheckBox.TabIndex = 92;
			this.fourthFilterCheckBox.Text = StringTable.GetString2(58456);
			this.fourthFilterCheckBox.UseVisualStyleBackColor = false;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.advancedPanel);
			this.Controls.Add(this.mainPanel);
			this.Name = StringTable.GetString2(58472);
			this.Size = new Size(370, 334);
			this.Load += new EventHandler(this.FilterSettingsControl_Load);
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.optionPanel.ResumeLayout(false);
			this.optionPanel.PerformLayout();
			this.advancedPanel.ResumeLayout(false);
			this.advancedPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
