/*
 * Dialog that edits a lineConfig in place. Load copies the config's scale, line width, draw flag,
 * color and layer into the controls. Save checks each field in turn, writes it back to the config
 * and closes the form. Fields saved before a failed check stay written, and the form stays open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriNex;
using CoreSYS;
using CoreUI;
namespace App.LineStyle {
	class LineStyleForm:Form {
		private IContainer components = null;
		private LanriNex.lineConfig config;
		private Label lineWidthLabel;
		private ComboBox colorComboBox;
		private Label colorLabel;
		private ComboBox layerComboBox;
		private Label layerLabel;
		private Label scaleLabel;
		private TextBox scaleTextBox;
		private TextBox lineWidthTextBox;
		private CheckBox defaultOnCheckBox;
		private Button saveButton;
		private CoreUI.SkyTitlePanel settingsPanel;
		private CoreUI.Cons.baseCon.HelpButtion helpButton;
		public LineStyleForm(LanriNex.lineConfig config) {
			this.config = config;
			InitializeComponent();
			// Filling the color list in the constructor means the items exist before Load sets the
			// combo's Text.
			var colorNames = enumOp.EnumToListForString(default(LanriNex.CADColor));
			colorComboBox.Items.AddRange(colorNames.ToArray());
		}
		private void LineStyleForm_Load(object sender, EventArgs e) {
			scaleTextBox.Text = config.BeiZen.ToString();
			lineWidthTextBox.Text = config.lineWidth.ToString();
			defaultOnCheckBox.Checked = !config.isDraw;
			colorComboBox.Text = config.ColorIndex.ToString();
			layerComboBox.Items.AddRange(LanveRix.CadUtil.TabOps.layer.layerNames.ToArray());
			layerComboBox.Text = config.layer;
		}
		private void SaveButton_Click(object sender, EventArgs e) {
			double scale;
			double width;
			if (!double.TryParse(scaleTextBox.Text, out scale)) {
				Steep.SteepShowhd(scaleTextBox , Resources2.StringTable.GetString2(28876));
				return;
			}
			// Scale must be strictly positive, while width below only rejects negatives, so a
			// width of 0 is accepted.
			if (scale<=0) {
				Steep.SteepShowhd(scaleTextBox , Resources2.StringTable.GetString2(49916));
				return;
			}
			config.BeiZen = scale;
			if (!double.TryParse(lineWidthTextBox.Text, out width)) {
				Steep.SteepShowhd(lineWidthTextBox , Resources2.StringTable.GetString2(28876));
				return;
			}
			if (width<0) {
				Steep.SteepShowhd(lineWidthTextBox , Resources2.StringTable.GetString2(49930));
				return;
			}
			config.lineWidth = width;
			// The selected layer is written straight into config.layer through the ref parameter;
			// a false result keeps the dialog open.
			if (!BoxSelector.isBoxSel(layerComboBox, ref config.layer, true)) {
				return;
			}
			var colorText = "";
			if (!BoxSelector.isBoxSel(colorComboBox, ref colorText, true)) {
				return;
			}
			// The chosen color name is converted back to a CADColor value.
			config.ColorIndex = enumOp.TextToEnum<CADColor>(colorText);
			config.isDraw = !defaultOnCheckBox.Checked;
			Close();
		}
		protected override void Dispose(bool disposing)	{
			if (disposing && (components != null)){
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()		{
			System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(LineStyleForm).FullName, typeof(LineStyleForm).Assembly);
			this.saveButton = new Button ();
			this.settingsPanel = new CoreUI.SkyTitlePanel ();
			this.helpButton = new CoreUI.Cons.baseCon.HelpButtion ();
			this.scaleTextBox = new TextBox ();
			this.colorLabel = new Label ();
			this.defaultOnCheckBox = new CheckBox ();
			this.colorComboBox = new ComboBox ();
			this.lineWidthTextBox = new TextBox ();
			this.lineWidthLabel = new Label ();
			this.layerLabel = new Label ();
			this.scaleLabel = new Label ();
			this.layerComboBox = new ComboBox ();
			this.settingsPanel.SuspendLayout ();
			this.SuspendLayout ();
			this.saveButton.Location = new Point (282 , 213);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size (59 , 28);
			this.saveButton.TabIndex = 41;
			this.saveButton.Text = "保存";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler (SaveButton_Click);
			this.settingsPanel.aliType = CoreUI.AliType.中;
			this.settingsPanel.Controls.Add (this.helpButton);
			this.settingsPanel.Controls.Add (this.scaleTextBox);
			this.settingsPanel.Controls.Add (this.colorLabel);
			this.settingsPanel.Controls.Add (this.defaultOnCheckBox);
			this.settingsPanel.Controls.Add (this.colorComboBox);
			this.settingsPanel.Controls.Add (this.lineWidthTextBox);
			this.settingsPanel.Controls.Add (this.lineWidthLabel);
			this.settingsPanel.Controls.Add (this.layerLabel);
			this.settingsPanel.Controls.Add (this.scaleLabel);
			this.settingsPanel.Controls.Add (this.layerComboBox);
			this.settingsPanel.direction = CoreUI.Direction.横向;
			this.settingsPanel.Location = new Point (12 , 12);
			this.settingsPanel.Name = "settingsPanel";
			this.settingsPanel.Size = new System.Drawing.Size (329 , 191);
			this.settingsPanel.TabIndex = 42;
			this.settingsPanel.TitleHeight = 25;
			this.settingsPanel.TitleText = "设置";
			this.settingsPanel.内容填充颜色 = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.settingsPanel.字体颜色 = System.Drawing.Color.FromArgb (0 , 0 , 0);
			this.settingsPanel.标题填充颜色 = System.Drawing.Color.FromArgb (230 , 230 , 230);
			this.settingsPanel.边框颜色 = System.Drawing.Color.FromArgb (180 , 180 , 180);
			this.helpButton.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.helpButton.BackgroundImage = ((Image)(resources.GetObject ("Q5PZAvoYSq.BackgroundImage")));
			this.helpButton.HelpCon = scaleTextBox;
			this.helpButton.HelpText = "图层";
			this.helpButton.Location = new Point (301 , 38);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size (24 , 24);
			this.helpButton.TabIndex = 41;
			this.helpButton.Text = "helpButton";
			this.scaleTextBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.scaleTextBox.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.scaleTextBox.Location = new Point (83 , 39);
			this.scaleTextBox.Name = "scaleTextBox";
			this.scaleTextBox.Size = new System.Drawing.Size (216 , 21);
			this.scaleTextBox.TabIndex = 38;
			this.colorLabel.AutoSize = true;
			this.colorLabel.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.colorLabel.Location = new Point (36 , 130);
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.Size = new System.Drawing.Size (41 , 12);
			this.colorLabel.TabIndex = 31;
			this.colorLabel.Text = Resources2.StringTable.GetString2(50032);
			this.defaultOnCheckBox.AutoSize = true;
			this.defaultOnCheckBox.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.defaultOnCheckBox.Location = new Point (83 , 160);
			this.defaultOnCheckBox.Name = "defaultOnCheckBox";
			this.defaultOnCheckBox.Size = new System.Drawing.Size (96 , 16);
			this.defaultOnCheckBox.TabIndex = 40;
			this.defaultOnCheckBox.Text = "是否默认开启";
			this.defaultOnCheckBox.UseVisualStyleBackColor = false;
			this.colorComboBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.colorComboBox.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.colorComboBox.FormattingEnabled = true;
			this.colorComboBox.Location = new Point (83 , 127);
			this.colorComboBox.Name = "colorComboBox";
			this.colorComboBox.Size = new System.Drawing.Size (215 , 20);
			this.colorComboBox.TabIndex = 32;
			this.lineWidthTextBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.lineWidthTextBox.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.lineWidthTextBox.Location = new Point (83 , 67);
			this.lineWidthTextBox.Name = "lineWidthTextBox";
			this.lineWidthTextBox.Size = new System.Drawing.Size (216 , 21);
			this.lineWidthTextBox.TabIndex = 39;
			this.lineWidthLabel.AutoSize = true;
			this.lineWidthLabel.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.lineWidthLabel.Location = new Point (36 , 71);
			this.lineWidthLabel.Name = "lineWidthLabel";
			this.lineWidthLabel.Size = new System.Drawing.Size (41 , 12);
			this.lineWidthLabel.TabIndex = 33;
			this.lineWidthLabel.Text = "线宽：";
			this.layerLabel.AutoSize = true;
			this.layerLabel.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.layerLabel.Location = new Point (36 , 102);
			this.layerLabel.Name = "layerLabel";
			this.layerLabel.Size = new System.Drawing.Size (41 , 12);
			this.layerLabel.TabIndex = 35;
			this.layerLabel.Text = "图层：";
			this.scaleLabel.AutoSize = true;
			this.scaleLabel.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.scaleLabel.Location = new Point (12 , 42);
			this.scaleLabel.Name = "scaleLabel";
			this.scaleLabel.Size = new System.Drawing.Size (65 , 12);
			this.scaleLabel.TabIndex = 37;
			this.scaleLabel.Text = "比例/缩放:";
			this.layerComboBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.layerComboBox.BackColor = System.Drawing.Color.FromArgb (250 , 250 , 250);
			this.layerComboBox.FormattingEnabled = true;
			this.layerComboBox.Location = new Point (83 , 99);
			this.layerComboBox.Name = "layerComboBox";
			this.layerComboBox.Size = new System.Drawing.Size (216 , 20);
			this.layerComboBox.TabIndex = 36;
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F , 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (353 , 252);
			this.Controls.Add (this.settingsPanel);
			this.Controls.Add (this.saveButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LineStyleForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Resources2.StringTable.GetString2(50116);
			this.Load += new System.EventHandler (LineStyleForm_Load);
			this.settingsPanel.ResumeLayout (false);
			this.settingsPanel.PerformLayout ();
			this.ResumeLayout (false);
		}
	}
}
