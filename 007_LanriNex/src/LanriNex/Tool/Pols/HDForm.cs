/*
 * Builds a centered window without icon, minimize or maximize buttons that shows resource-loaded
 * text in a grey panel above a resource-loaded picture.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace LanriNex.Tool.Pols
{
	public class HDForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.PictureBox pictureBox1;

		private CoreUI.SkyPanel skyPanel1;

		private RichTextBox richTextBox1;

		public HDForm()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit Dispose call, not during
			// finalization.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout stays suspended while every control is configured, so it is calculated once when
		/// resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager componentResourceManager = new CoreUI.Properties.BlankResourceManager(typeof(HDForm).FullName, typeof(HDForm).Assembly);
			this.pictureBox1 = new PictureBox();
			this.skyPanel1 = new CoreUI.SkyPanel();
			this.richTextBox1 = new RichTextBox();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			((Control)this.skyPanel1).SuspendLayout();
			((Control)this).SuspendLayout();
			this.pictureBox1.Image = (Image)componentResourceManager.GetObject(Resources2.StringTable.GetString2(9694));
			((Control)this.pictureBox1).Location = new Point(12, 224);
			((Control)this.pictureBox1).Name = Resources2.StringTable.GetString2(9732);
			((Control)this.pictureBox1).Size = new Size(512, 385);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			((Control)this.skyPanel1).Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.skyPanel1.ColorBK = Color.FromArgb(180, 180, 180);
			((Control)this.skyPanel1).Controls.Add(this.richTextBox1);
			((Control)this.skyPanel1).Location = new Point(12, 16);
			((Control)this.skyPanel1).Name = Resources2.StringTable.GetString2(5486);
			((Control)this.skyPanel1).Size = new Size(512, 193);
			((Control)this.skyPanel1).TabIndex = 41;
			this.richTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.richTextBox1.BackColor = Color.FromArgb(250, 250, 250);
			this.richTextBox1.BorderStyle = BorderStyle.None;
			this.richTextBox1.ForeColor = Color.Green;
			this.richTextBox1.Location = new Point(3, 3);
			this.richTextBox1.Name = Resources2.StringTable.GetString2(3726);
			this.richTextBox1.ScrollBars = RichTextBoxScrollBars.None;
			this.richTextBox1.Size = new Size(506, 187);
			((Control)this.richTextBox1).TabIndex = 27;
			this.richTextBox1.Text = componentResourceManager.GetString(Resources2.StringTable.GetString2(51650));
			((ContainerControl)this).AutoScaleDimensions = new SizeF(6f, 12f);
			((ContainerControl)this).AutoScaleMode = AutoScaleMode.Font;
			((Control)this).ClientSize = new Size(543, 611);
			((Control)this).Controls.Add((Control)this.skyPanel1);
			((Control)this).Controls.Add(this.pictureBox1);
			((Form)this).MaximizeBox = false;
			((Form)this).MinimizeBox = false;
			((Control)this).Name = Resources2.StringTable.GetString2(51688);
			((Form)this).ShowIcon = false;
			((Form)this).StartPosition = FormStartPosition.CenterScreen;
			((Control)this).Text = Resources2.StringTable.GetString2(51704);
			((ISupportInitialize)this.pictureBox1).EndInit();
			((Control)this.skyPanel1).ResumeLayout(false);
			((Control)this).ResumeLayout(false);
		}
	}
}
