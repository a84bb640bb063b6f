/*
 * Provides a WinForms panel for editing a ZJ_JZDConfig: a text-style editor for the note, plus
 * circle, fill and block-reference settings. BindMapOptions fills the color and layer lists,
 * ValidateInput checks the fields, GetConfig reads the controls into a new config and ApplyConfig
 * writes a config back. The block-reference checkbox drives the fill and skip-circle checkboxes
 * through its change handler.
 */
using CoreSYS;
using CoreUI;
using CoreUI.Cons.baseCon;
using AnnotationControls;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using LanveRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CuttingConfig
{
	internal class CuttingConfigPanel : UserControl
	{
		public CuttingConfigPanel()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Each call appends to the lists and clears nothing, so a second call shows every color
		/// and layer twice. The color lists hold CADColor enum names, and the layer lists hold the
		/// current layer names.
		/// </summary>
		public void BindMapOptions(RalvoDor._3输出.导航.MapForm.zdCachOp cad)
		{
			this.noteEditor.PopulateOptionLists(cad);
			this.circleColorComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.绿).ToArray());
			this.circleLayerComboBox.Items.AddRange(CadUtil.TabOps.layer.layerNames.ToArray());
			this.fillColorComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<LanriNex.CADColor>(LanriNex.CADColor.绿).ToArray());
			this.fillLayerComboBox.Items.AddRange(CadUtil.TabOps.layer.layerNames.ToArray());
		}

		/// <summary>
		/// Stops at the first failing group. The circle radius must be above 0 and a color must be
		/// chosen, and these are checked only while skipCircleCheckBox is unchecked. The fill group
		/// is checked the same way against fillCheckBox but accepts a radius of 0.
		/// </summary>
		public bool ValidateInput()
		{
			bool result;
			if (!this.noteEditor.ValidateInput())
			{
				result = false;
			}
			else if (!this.skipCircleCheckBox.Checked && (!BoxSelector.con是否为大于0的小数(this.circleRadiusComboBox) || !BoxSelector.isBoxSel(this.circleColorComboBox, true)))
			{
				result = false;
			}
			else if (!this.fillCheckBox.Checked && (!BoxSelector.con是否为大于等于0的小数(this.fillRadiusComboBox) || !BoxSelector.isBoxSel(this.fillColorComboBox, true)))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A radius box whose text is not a number, such as the preset item "步距", leaves that
		/// radius at the config's default. Both radius boxes are read even when the circle or
		/// fill is not drawn.
		/// </summary>
		public ZJ_JZDConfig GetConfig()
		{
			ZJ_JZDConfig zj_JZDConfig = new ZJ_JZDConfig();
			zj_JZDConfig.注记 = this.noteEditor.GetStyleConfig();
			zj_JZDConfig.圆圈不绘制 = this.skipCircleCheckBox.Checked;
			double circleRadius;
			if (double.TryParse(this.circleRadiusComboBox.Text, out circleRadius))
			{
				zj_JZDConfig.圆圈半径 = circleRadius;
			}
			// Layer and color are taken as raw combo text, so a typed name that is not in the list
			// passes through unchanged.
			zj_JZDConfig.圆圈图层 = this.circleLayerComboBox.Text;
			zj_JZDConfig.圆圈颜色 = this.circleColorComboBox.Text;
			zj_JZDConfig.绘制内部填充 = this.fillCheckBox.Checked;
			double fillRadius;
			if (double.TryParse(this.fillRadiusComboBox.Text, out fillRadius))
			{
				zj_JZDConfig.填充半径 = fillRadius;
			}
			zj_JZDConfig.填充颜色 = this.fillColorComboBox.Text;
			zj_JZDConfig.填充图层 = this.fillLayerComboBox.Text;
			zj_JZDConfig.自动消隐 = this.autoHideCheckBox.Checked;
			zj_JZDConfig.是否块参照绘制 = this.blockReferenceCheckBox.Checked;
			zj_JZDConfig.块参照ID = this.blockIdTextBox.Text;
			return zj_JZDConfig;
		}

		public void ApplyConfig(ZJ_JZDConfig cof)
		{
			this.noteEditor.ApplyStyleConfig(cof.注记);
			// The block-reference box goes first: its change handler sets the fill and
			// skip-circle boxes, which the loaded values then replace.
			this.blockReferenceCheckBox.Checked = cof.是否块参照绘制;
			this.skipCircleCheckBox.Checked = cof.圆圈不绘制;
			// ToString and the TryParse in GetConfig both use the current culture, so a radius
			// such as 2.5 reads back as the same value.
			this.circleRadiusComboBox.Text = cof.圆圈半径.ToString();
			this.circleLayerComboBox.Text = cof.圆圈图层;
			this.circleColorComboBox.Text = cof.圆圈颜色;
			this.fillCheckBox.Checked = cof.绘制内部填充;
			this.fillRadiusComboBox.Text = cof.填充半径.ToString();
			this.fillColorComboBox.Text = cof.填充颜色;
			this.fillLayerComboBox.Text = cof.填充图层;
			this.autoHideCheckBox.Checked = cof.自动消隐;
			this.blockIdTextBox.Text = cof.块参照ID;
		}

		/// <summary>
		/// Mirrors the block-reference state onto both boxes. Checking it sets fill on and
		/// skip-circle on, which makes ValidateInput ignore the circle fields. CheckedChanged fires
		/// only on an actual change, so ApplyConfig triggers this only when the loaded value
		/// differs.
		/// </summary>
		private void blockReferenceCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (this.blockReferenceCheckBox.Checked)
			{
				this.fillCheckBox.Checked = true;
			}
			else
			{
				this.fillCheckBox.Checked = false;
			}
			if (this.blockReferenceCheckBox.Checked)
			{
				this.skipCircleCheckBox.Checked = true;
			}
			else
			{
				this.skipCircleCheckBox.Checked = false;
			}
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
		/// Nests fillPanel inside circlePanel. The only event wired here is the block-reference
		/// CheckedChanged. Each help button is bound to the box it describes through HelpCon.
		/// </summary>
		private void InitializeComponent()
		{
			this.blockPanel = new SkyTitlePanel();
			this.blockNoteTextBox = new RichTextBox();
			this.blockIdHelpButton = new HelpButtion();
			this.blockIdTextBox = new TextBox();
			this.blockIdLabel = new Label();
			this.blockReferenceCheckBox = new CheckBox();
			this.circlePanel = new SkyTitlePanel();
			this.fillPanel = new SkyTitlePanel();
			this.fillRadiusHelpButton = new HelpButtion();
			this.fillRadiusComboBox = new ComboBox();
			this.autoHideCheckBox = new CheckBox();
			this.fillCheckBox = new CheckBox();
			this.fillLayerComboBox = new ComboBox();
			this.fillColorComboBox = new ComboBox();
			this.fillRadiusLabel = new Label();
			this.fillColorLabel = new Label();
			this.fillLayerLabel = new Label();
			this.skipCircleCheckBox = new CheckBox();
			this.circleLayerComboBox = new ComboBox();
			this.circleRadiusComboBox = new ComboBox();
			this.circleColorComboBox = new ComboBox();
			this.circleRadiusLabel = new Label();
			this.circleColorLabel = new Label();
			this.circleLayerLabel = new Label();
			this.noteEditor = new TextStyleSettingsControl();
			this.blockPanel.SuspendLayout();
			this.circlePanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			base.SuspendLayout();
			this.blockPanel.aliType = AliType.中;
			this.blockPanel.AllCon = null;
			this.blockPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.blockPanel.BodyNoBackColor = false;
			this.blockPanel.Controls.Add(this.blockNoteTextBox);
			this.blockPanel.Controls.Add(this.blockIdHelpButton);
			this.blockPanel.Controls.Add(this.blockIdTextBox);
			this.blockPanel.Controls.Add(this.blockIdLabel);
			this.blockPanel.Controls.Add(this.blockReferenceCheckBox);
			this.blockPanel.direction = Direction.横向;
			this.blockPanel.Location = new Point(208, 166);
			this.blockPanel.Name = "sTitlePanel1";
			this.blockPanel.Size = new Size(155, 219);
			this.blockPanel.TabIndex = 76;
			this.blockPanel.TitleHeight = 25;
			this.blockPanel.TitleText = "";
			this.blockPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.blockPanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.blockPanel.是否自动颜色 = false;
			this.blockPanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
			this.blockPanel.边框颜色 = Color.FromArgb(180, 180, 180);
			this.blockNoteTextBox.Anchor = AnchorStyles.Top;
			this.blockNoteTextBox.BackColor = Color.FromArgb(250, 250, 250);
			this.blockNoteTextBox.BorderStyle = BorderStyle.None;
			this.blockNoteTextBox.ForeColor = Color.Green;
			this.blockNoteTextBox.Location = new Point(11, 106);
			this.blockNoteTextBox.Name = "richTextBox1";
			this.blockNoteTextBox.ReadOnly = true;
			this.blockNoteTextBox.ScrollBars = RichTextBoxScrollBars.None;
			this.blockNoteTextBox.Size = new Size(135, 74);
			this.blockNoteTextBox.TabIndex = 83;
			this.blockNoteTextBox.Text = "块注记说明：\r\n注时转时绘块。(纯图层绘制不用选择)";
			this.blockIdHelpButton.BackColor = Color.FromArgb(250, 250, 250);
			this.blockIdHelpButton.Cursor = Cursors.Hand;
			this.blockIdHelpButton.HelpCon = this.blockIdTextBox;
			this.blockIdHelpButton.HelpText = "示例：07AD1E18CE0C0E61EFFD35DC99005B9D";
			this.blockIdHelpButton.Location = new Point(69, 30);
			this.blockIdHelpButton.Name = "sHelpButton2";
			this.blockIdHelpButton.Size = new Size(24, 24);
			this.blockIdHelpButton.TabIndex = 81;
			this.blockIdHelpButton.Text = "sHelpButton1";
			this.blockIdTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.blockIdTextBox.Location = new Point(9, 58);
			this.blockIdTextBox.Name = "textBox5";
			this.blockIdTextBox.Size = new Size(130, 21);
			this.blockIdTextBox.TabIndex = 3;
			this.blockIdLabel.AutoSize = true;
			this.blockIdLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.blockIdLabel.Location = new Point(7, 37);
			this.blockIdLabel.Name = "label4";
			this.blockIdLabel.Size = new Size(59, 12);
			this.blockIdLabel.TabIndex = 2;
			this.blockIdLabel.Text = "块参照ID:";
			this.blockReferenceCheckBox.AutoSize = true;
			this.blockReferenceCheckBox.BackColor = Color.FromArgb(230, 230, 230);
			this.blockReferenceCheckBox.Location = new Point(7, 5);
			this.blockReferenceCheckBox.Name = "checkBox_11";
			this.blockReferenceCheckBox.Size = new Size(144, 16);
			this.blockReferenceCheckBox.TabIndex = 1;
			this.blockReferenceCheckBox.Text = "是否绘制块参照注记";
			this.blockReferenceCheckBox.UseVisualStyleBackColor = false;
			this.blockReferenceCheckBox.CheckedChanged += new EventHandler(this.blockReferenceCheckBox_CheckedChanged);
			this.circlePanel.aliType = AliType.中;
			this.circlePanel.AllCon = null;
			this.circlePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.circlePanel.BackColor = Color.FromArgb(250, 250, 250);
			this.circlePanel.BodyNoBackColor = false;
			this.circlePanel.Controls.Add(this.fillPanel);
			this.circlePanel.Controls.Add(this.skipCircleCheckBox);
			this.circlePanel.Controls.Add(this.circleLayerComboBox);
			this.circlePanel.Controls.Add(this.circleRadiusComboBox);
			this.circlePanel.Controls.Add(this.circleColorComboBox);
			this.circlePanel.Controls.Add(this.circleRadiusLabel);
			this.circlePanel.Controls.Add(this.circleColorLabel);
			this.circlePanel.Controls.Add(this.circleLayerLabel);
			this.circlePanel.direction = Direction.横向;
			this.circlePanel.Location = new Point(0, 166);
			this.circlePanel.Name = "sTitleAndMiddlePanel1";
			this.circlePanel.Size = new Size(209, 219);
			this.circlePanel.TabIndex = 74;
			this.circlePanel.TitleHeight = 25;
			this.circlePanel.TitleText = "外部填充";
			this.circlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.circlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.circlePanel.是否自动颜色 = false;
			this.circlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
			this.circlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
			this.fillPanel.aliType = AliType.中;
			this.fillPanel.AllCon = null;
			this.fillPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.fillPanel.BackColor = Color.FromArgb(250, 250, 250);
			this.fillPanel.BodyNoBackColor = false;
			this.fillPanel.Controls.Add(this.fillRadiusHelpButton);
			this.fillPanel.Controls.Add(this.autoHideCheckBox);
			this.fillPanel.Controls.Add(this.fillCheckBox);
			this.fillPanel.Controls.Add(this.fillLayerComboBox);
			this.fillPanel.Controls.Add(this.fillRadiusComboBox);
			this.fillPanel.Controls.Add(this.fillColorComboBox);
			this.fillPanel.Controls.Add(this.fillRadiusLabel);
			this.fillPanel.Controls.Add(this.fillColorLabel);
			this.fillPanel.Controls.Add(this.fillLayerLabel);
			this.fillPanel.direction = Direction.横向;
			this.fillPanel.Location = new Point(10, 104);
			this.fillPanel.Name = "sTitleAndMiddlePanel4";
			this.fillPanel.Size = new Size(190, 109);
			this.fillPanel.TabIndex = 75;
			this.fillPanel.TitleHeight = 24;
			this.fillPanel.TitleText = "外部填充设置:";
			this.fillPanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.fillPanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.fillPanel.是否自动颜色 = false;
			this.fillPanel.标题填充颜色 = Color.FromArgb(250, 250, 250);
			this.fillPanel.边框颜色 = Color.FromArgb(180, 180, 180);
			this.fillRadiusHelpButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.fillRadiusHelpButton.Cursor = Cursors.Hand;
			this.fillRadiusHelpButton.HelpCon = this.fillRadiusComboBox;
			this.fillRadiusHelpButton.HelpText = "请输入0-1800之间的度数。\r\n按住 ALT 键拾取一组对象上的用户坐标轴。\r\n示例：按住 ALT 键拾取一组对象上的用户坐标轴。\r\n1、X 轴正向为 40°（从矩形的顶点 A 开始）\r\n2、矩形的顶点为 A(33, 2)、B(44, 4)、C(3, 6) 和 D(6, 55)。\r\n矩形被绘制为：30,\r\n33,2 44,4 3,6 6,55\r\n";
			this.fillRadiusHelpButton.Location = new Point(163, 29);
			this.fillRadiusHelpButton.Name = "sHelpButton1";
			this.fillRadiusHelpButton.Size = new Size(24, 24);
			this.fillRadiusHelpButton.TabIndex = 80;
			this.fillRadiusHelpButton.Text = "sHelpButton1";
			this.fillRadiusComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.fillRadiusComboBox.BackColor = Color.White;
			this.fillRadiusComboBox.FormattingEnabled = true;
			this.fillRadiusComboBox.Items.AddRange(new object[]
			{
				"青岛自定义设置"
			});
			this.fillRadiusComboBox.Location = new Point(71, 31);
			this.fillRadiusComboBox.Name = "textBox_1";
			this.fillRadiusComboBox.Size = new Size(86, 20);
			this.fillRadiusComboBox.TabIndex = 68;
			this.autoHideCheckBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.autoHideCheckBox.AutoSize = true;
			this.autoHideCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.autoHideCheckBox.Location = new Point(136, 59);
			this.autoHideCheckBox.Name = "checkBox2";
			this.autoHideCheckBox.Size = new Size(48, 16);
			this.autoHideCheckBox.TabIndex = 79;
			this.autoHideCheckBox.Text = "自动";
			this.autoHideCheckBox.UseVisualStyleBackColor = false;
			this.fillCheckBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.fillCheckBox.AutoSize = true;
			this.fillCheckBox.BackColor = Color.FromArgb(250, 250, 250);
			this.fillCheckBox.Location = new Point(129, 4);
			this.fillCheckBox.Name = "checkBox_1";
			this.fillCheckBox.Size = new Size(60, 16);
			this.fillCheckBox.TabIndex = 78;
			this.fillCheckBox.Text = "是否填充";
			this.fillCheckBox.UseVisualStyleBackColor = false;
			this.fillLayerComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.fillLayerComboBox.BackColor = Color.White;
			this.fillLayerComboBox.FormattingEnabled = true;
			this.fillLayerComboBox.Location = new Point(71, 82);
			this.fillLayerComboBox.Name = "comboBox_1";
			this.fillLayerComboBox.Size = new Size(115, 20);
			this.fillLayerComboBox.TabIndex = 77;
			this.fillColorComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.fillColorComboBox.BackColor = Color.White;
			this.fillColorComboBox.FormattingEnabled = true;
			this.fillColorComboBox.Location = new Point(71, 56);
			this.fillColorComboBox.Name = "comboBox_2";
			this.fillColorComboBox.Size = new Size(59, 20);
			this.fillColorComboBox.TabIndex = 69;
			this.fillRadiusLabel.AutoSize = true;
			this.fillRadiusLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.fillRadiusLabel.Location = new Point(8, 35);
			this.fillRadiusLabel.Name = "label_3";
			this.fillRadiusLabel.Size = new Size(65, 12);
			this.fillRadiusLabel.TabIndex = 76;
			this.fillRadiusLabel.Text = "填充半径:";
			this.fillColorLabel.AutoSize = true;
			this.fillColorLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.fillColorLabel.Location = new Point(8, 60);
			this.fillColorLabel.Name = "label_2";
			this.fillColorLabel.Size = new Size(65, 12);
			this.fillColorLabel.TabIndex = 67;
			this.fillColorLabel.Text = "填充颜色:";
			this.fillLayerLabel.AutoSize = true;
			this.fillLayerLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.fillLayerLabel.Location = new Point(8, 85);
			this.fillLayerLabel.Name = "label_1";
			this.fillLayerLabel.Size = new Size(65, 12);
			this.fillLayerLabel.TabIndex = 70;
			this.fillLayerLabel.Text = "填充图层:";
			this.skipCircleCheckBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.skipCircleCheckBox.AutoSize = true;
			this.skipCircleCheckBox.BackColor = Color.FromArgb(230, 230, 230);
			this.skipCircleCheckBox.Location = new Point(148, 5);
			this.skipCircleCheckBox.Name = "checkBox_3";
			this.skipCircleCheckBox.Size = new Size(60, 16);
			this.skipCircleCheckBox.TabIndex = 78;
			this.skipCircleCheckBox.Text = "圆圈不绘";
			this.skipCircleCheckBox.UseVisualStyleBackColor = false;
			this.circleLayerComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.circleLayerComboBox.BackColor = Color.White;
			this.circleLayerComboBox.FormattingEnabled = true;
			this.circleLayerComboBox.Location = new Point(81, 77);
			this.circleLayerComboBox.Name = "comboBox_3";
			this.circleLayerComboBox.Size = new Size(119, 20);
			this.circleLayerComboBox.TabIndex = 77;
			this.circleRadiusComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.circleRadiusComboBox.BackColor = Color.White;
			this.circleRadiusComboBox.FormattingEnabled = true;
			this.circleRadiusComboBox.Items.AddRange(new object[]
			{
				"步距"
			});
			this.circleRadiusComboBox.Location = new Point(81, 31);
			this.circleRadiusComboBox.Name = "textBox_1";
			this.circleRadiusComboBox.Size = new Size(119, 20);
			this.circleRadiusComboBox.TabIndex = 68;
			this.circleColorComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.circleColorComboBox.BackColor = Color.White;
			this.circleColorComboBox.FormattingEnabled = true;
			this.circleColorComboBox.Location = new Point(81, 54);
			this.circleColorComboBox.Name = "comboBox_4";
			this.circleColorComboBox.Size = new Size(119, 20);
			this.circleColorComboBox.TabIndex = 69;
			this.circleRadiusLabel.AutoSize = true;
			this.circleRadiusLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.circleRadiusLabel.Location = new Point(14, 35);
			this.circleRadiusLabel.Name = "label_3";
			this.circleRadiusLabel.Size = new Size(65, 12);
			this.circleRadiusLabel.TabIndex = 76;
			this.circleRadiusLabel.Text = "圆圈半径:";
			this.circleColorLabel.AutoSize = true;
			this.circleColorLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.circleColorLabel.Location = new Point(14, 58);
			this.circleColorLabel.Name = "label_2";
			this.circleColorLabel.Size = new Size(65, 12);
			this.circleColorLabel.TabIndex = 67;
			this.circleColorLabel.Text = "圆圈颜色:";
			this.circleLayerLabel.AutoSize = true;
			this.circleLayerLabel.BackColor = Color.FromArgb(250, 250, 250);
			this.circleLayerLabel.Location = new Point(14, 80);
			this.circleLayerLabel.Name = "label_1";
			this.circleLayerLabel.Size = new Size(65, 12);
			this.circleLayerLabel.TabIndex = 70;
			this.circleLayerLabel.Text = "圆圈图层:";
			this.noteEditor.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.noteEditor.Location = new Point(0, 0);
			this.noteEditor.Name = "sJsonValueViewer1";
			this.noteEditor.Size = new Size(363, 160);
			this.noteEditor.TabIndex = 73;
			this.noteEditor.SetTitleText("当前块参照块注记内容:\r\n");
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.blockPanel);
			base.Controls.Add(this.circlePanel);
			base.Controls.Add(this.noteEditor);
			base.Name = "UserControl3";
			base.Size = new Size(363, 392);
			this.blockPanel.ResumeLayout(false);
			this.blockPanel.PerformLayout();
			this.circlePanel.ResumeLayout(false);
			this.circlePanel.PerformLayout();
			this.fillPanel.ResumeLayout(false);
			this.fillPanel.PerformLayout();
			base.ResumeLayout(false);
		}

		private IContainer components;

		private SkyTitlePanel circlePanel;

		private ComboBox circleRadiusComboBox;

		private ComboBox circleColorComboBox;

		private Label circleRadiusLabel;

		private Label circleColorLabel;

		private Label circleLayerLabel;

		private ComboBox circleLayerComboBox;

		private CheckBox skipCircleCheckBox;

		/// <summary>
		/// Public, so callers can reach the note style editor directly as well as through the
		/// methods above.
		/// </summary>
		public TextStyleSettingsControl noteEditor;

		private SkyTitlePanel fillPanel;

		private CheckBox fillCheckBox;

		private ComboBox fillLayerComboBox;

		private ComboBox fillRadiusComboBox;

		private ComboBox fillColorComboBox;

		private Label fillRadiusLabel;

		private Label fillColorLabel;

		private Label fillLayerLabel;

		private CheckBox autoHideCheckBox;

		private HelpButtion fillRadiusHelpButton;

		private SkyTitlePanel blockPanel;

		private CheckBox blockReferenceCheckBox;

		private Label blockIdLabel;

		private TextBox blockIdTextBox;

		private HelpButtion blockIdHelpButton;

		private RichTextBox blockNoteTextBox;
	}
}
