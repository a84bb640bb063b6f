/*
 * Editor control for one text style: font, size, color and drawing layer, laid out in a titled
 * panel. PopulateComboBoxes fills the font, color and layer lists. ApplyStyle copies a
 * TextStyleOneConfig into the inputs, IsInputValid checks them, and ReadStyle builds a new
 * TextStyleOneConfig from their current text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using RalvoDor._3输出.导航.MapForm;
using LanriNex;
using LanveRix;

namespace TextStyles
{
	internal class TextStyleEditor : UserControl
	{
		private IContainer components;
		private Label fontLabel;
		private ComboBox fontComboBox;
		private Label sizeLabel;
		private TextBox sizeTextBox;
		private ComboBox colorComboBox;
		private Label colorLabel;
		private ComboBox layerComboBox;
		private Label layerLabel;
		/// <summary>
		/// Holds every input control and supplies the heading that GetTitle and SetTitle read and
		/// write.
		/// </summary>
		private SkyTitlePanel titlePanel;

		public string GetTitle()
		{
			return titlePanel.TitleText;
		}


		public void SetTitle(string a)
		{
			titlePanel.TitleText = a;
		}


		/// <summary>
		/// The argument is not used; all lists come from CadUtil.TabOps and CADColor.
		/// </summary>
		public void PopulateComboBoxes(zdCachOp a)
		{
			// Clearing first keeps repeated calls from duplicating entries.
			fontComboBox.Items.Clear();
			colorComboBox.Items.Clear();
			layerComboBox.Items.Clear();
			fontComboBox.Items.AddRange(CadUtil.TabOps.font.Names.ToArray<string>());
			colorComboBox.Items.AddRange(CoreSYS.enumOp.EnumToListForString<CADColor>(CADColor.绿).ToArray<object>());
			layerComboBox.Items.AddRange(CadUtil.TabOps.layer.layerNames.ToArray<string>());
		}


		/// <summary>
		/// Checks run in order and stop at the first failure; the layer box is not checked, so an
		/// empty layer passes.
		/// </summary>
		public bool IsInputValid()
		{
			if (!BoxSelector.isBoxSel(fontComboBox, true))
			{
				return false;
			}
			if (!BoxSelector.con是否为大于0的小数(sizeTextBox))
			{
				return false;
			}
			if (!BoxSelector.isBoxSel(colorComboBox, true))
			{
				return false;
			}
			return true;
		}


		public TextStyleOneConfig ReadStyle()
		{
			TextStyleOneConfig result = new TextStyleOneConfig();
			result.字体样式 = fontComboBox.Text;
			// The parse result is ignored: if the text is not a number, such as "abc", 字体大小 is
			// left at 0.
			double.TryParse(sizeTextBox.Text, out result.字体大小);
			result.字体颜色 = colorComboBox.Text;
			result.绘制图层 = layerComboBox.Text;
			return result;
		}


		public void ApplyStyle(TextStyleOneConfig a)
		{
			fontComboBox.Text = a.字体样式;
			sizeTextBox.Text = a.字体大小.ToString();
			colorComboBox.Text = a.字体颜色;
			layerComboBox.Text = a.绘制图层;
		}


		protected override void Dispose(bool a)
		{
			if (a && components != null)
			{
				components.Dispose();
			}
			base.Dispose(a);
		}


		public TextStyleEditor()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.fontLabel = new System.Windows.Forms.Label();
			this.fontComboBox = new System.Windows.Forms.ComboBox();
			this.sizeLabel = new System.Windows.Forms.Label();
			this.sizeTextBox = new System.Windows.Forms.TextBox();
			this.colorComboBox = new System.Windows.Forms.ComboBox();
			this.colorLabel = new System.Windows.Forms.Label();
			this.layerComboBox = new System.Windows.Forms.ComboBox();
			this.layerLabel = new System.Windows.Forms.Label();
			this.titlePanel = new SkyTitlePanel();
			this.titlePanel.SuspendLayout();
			this.SuspendLayout();
			// fontLabel
			this.fontLabel.AutoSize = true;
			this.fontLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.fontLabel.Location = new System.Drawing.Point(13, 37);
			this.fontLabel.Name = Resources2.StringTable.GetString2(3962);
			this.fontLabel.Size = new System.Drawing.Size(65, 12);
			this.fontLabel.TabIndex = 0;
			this.fontLabel.Text = Resources2.StringTable.GetString2(27360);
			// fontComboBox
			this.fontComboBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.fontComboBox.BackColor = System.Drawing.Color.White;
			this.fontComboBox.FormattingEnabled = true;
			this.fontComboBox.Location = new System.Drawing.Point(80, 33);
			this.fontComboBox.Name = Resources2.StringTable.GetString2(8806);
			this.fontComboBox.Size = new System.Drawing.Size(265, 20);
			this.fontComboBox.TabIndex = 2;
			// sizeLabel
			this.sizeLabel.AutoSize = true;
			this.sizeLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.sizeLabel.Location = new System.Drawing.Point(13, 62);
			this.sizeLabel.Name = Resources2.StringTable.GetString2(3526);
			this.sizeLabel.Size = new System.Drawing.Size(65, 12);
			this.sizeLabel.TabIndex = 2;
			this.sizeLabel.Text = Resources2.StringTable.GetString2(27374);
			// sizeTextBox
			this.sizeTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.sizeTextBox.BackColor = System.Drawing.Color.White;
			this.sizeTextBox.Location = new System.Drawing.Point(80, 58);
			this.sizeTextBox.Name = Resources2.StringTable.GetString2(3604);
			this.sizeTextBox.Size = new System.Drawing.Size(265, 21);
			this.sizeTextBox.TabIndex = 3;
			// colorComboBox
			this.colorComboBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.colorComboBox.BackColor = System.Drawing.Color.White;
			this.colorComboBox.FormattingEnabled = true;
			this.colorComboBox.Location = new System.Drawing.Point(80, 84);
			this.colorComboBox.Name = Resources2.StringTable.GetString2(23076);
			this.colorComboBox.Size = new System.Drawing.Size(265, 20);
			this.colorComboBox.TabIndex = 4;
			// colorLabel
			this.colorLabel.AutoSize = true;
			this.colorLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.colorLabel.Location = new System.Drawing.Point(13, 87);
			this.colorLabel.Name = Resources2.StringTable.GetString2(8740);
			this.colorLabel.Size = new System.Drawing.Size(65, 12);
			this.colorLabel.TabIndex = 19;
			this.colorLabel.Text = Resources2.StringTable.GetString2(27388);
			// layerComboBox
			this.layerComboBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.layerComboBox.BackColor = System.Drawing.Color.White;
			this.layerComboBox.FormattingEnabled = true;
			this.layerComboBox.Location = new System.Drawing.Point(80, 108);
			this.layerComboBox.Name = Resources2.StringTable.GetString2(22660);
			this.layerComboBox.Size = new System.Drawing.Size(265, 20);
			this.layerComboBox.TabIndex = 5;
			// layerLabel
			this.layerLabel.AutoSize = true;
			this.layerLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.layerLabel.Location = new System.Drawing.Point(13, 111);
			this.layerLabel.Name = Resources2.StringTable.GetString2(3680);
			this.layerLabel.Size = new System.Drawing.Size(65, 12);
			this.layerLabel.TabIndex = 21;
			this.layerLabel.Text = Resources2.StringTable.GetString2(27402);
			// titlePanel
			this.titlePanel.aliType = AliType.上或左;
			this.titlePanel.AllCon = null;
			this.titlePanel.BodyNoBackColor = false;
			this.titlePanel.Controls.Add(this.fontComboBox);
			this.titlePanel.Controls.Add(this.layerComboBox);
			this.titlePanel.Controls.Add(this.sizeTextBox);
			this.titlePanel.Controls.Add(this.colorComboBox);
			this.titlePanel.Controls.Add(this.fontLabel);
			this.titlePanel.Controls.Add(this.sizeLabel);
			this.titlePanel.Controls.Add(this.layerLabel);
			this.titlePanel.Controls.Add(this.colorLabel);
			this.titlePanel.direction = Direction.横向;
			this.titlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.titlePanel.Location = new System.Drawing.Point(0, 0);
			this.titlePanel.Name = Resources2.StringTable.GetString2(5264);
			this.titlePanel.Size = new System.Drawing.Size(354, 160);
			this.titlePanel.TabIndex = 69;
			this.titlePanel.TitleHeight = 25;
			this.titlePanel.TitleText = Resources2.StringTable.GetString2(27416);
			this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			this.titlePanel.是否自动颜色 = false;
			this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			// TextStyleEditor
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.titlePanel);
			this.Name = Resources2.StringTable.GetString2(27428);
			this.Size = new System.Drawing.Size(354, 160);
			this.titlePanel.ResumeLayout(false);
			this.titlePanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
