using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SuperExcel.ExcelCore
{
	public class NoOffice : UserControl
	{
		private IContainer components;

		private CoreUI.SkyTitlePanel skyTitlePanel1;

		private LinkLabel llabOfficeWeb;

		private RichTextBox txtInf;

		private void llabOfficeWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			CoreSYS.OSEnvironment.OpenUrl(llabOfficeWeb.Text);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuperExcel.ExcelCore.NoOffice));
			this.skyTitlePanel1 = new CoreUI.SkyTitlePanel();
			this.llabOfficeWeb = new System.Windows.Forms.LinkLabel();
			this.txtInf = new System.Windows.Forms.RichTextBox();
			this.skyTitlePanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// skyTitlePanel1
			// 
			this.skyTitlePanel1.aliType = CoreUI.AliType.LeftTop;
			this.skyTitlePanel1.AllCon = null;
			this.skyTitlePanel1.Anchor = AnchorStyles.Top;
			this.skyTitlePanel1.BackColor = System.Drawing.Color.White;
			this.skyTitlePanel1.BodyNoBackColor = false;
			this.skyTitlePanel1.Controls.Add(this.llabOfficeWeb);
			this.skyTitlePanel1.Controls.Add(this.txtInf);
			this.skyTitlePanel1.direction = CoreUI.Direction.Normal;
			this.skyTitlePanel1.Location = new System.Drawing.Point(9, 51);
			this.skyTitlePanel1.Name = "skyTitlePanel1";
			this.skyTitlePanel1.Size = new System.Drawing.Size(551, 268);
			this.skyTitlePanel1.TabIndex = 0;
			this.skyTitlePanel1.TitleHeight = 25;
			this.skyTitlePanel1.TitleText = "技术支持";
			this.skyTitlePanel1.内容填充颜色 = System.Drawing.Color.FromArgb(255, 255, 255);
			this.skyTitlePanel1.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			this.skyTitlePanel1.字体颜色 = System.Drawing.Color.FromArgb(255, 255, 255);
			this.skyTitlePanel1.是否自动颜色 = false;
			this.skyTitlePanel1.标题填充颜色 = System.Drawing.Color.FromArgb(192, 0, 0);
			// 
			// llabOfficeWeb
			// 
			this.llabOfficeWeb.AutoSize = true;
			this.llabOfficeWeb.Location = new System.Drawing.Point(183, 221);
			this.llabOfficeWeb.Name = "llabOfficeWeb";
			this.llabOfficeWeb.Size = new System.Drawing.Size(191, 12);
			this.llabOfficeWeb.TabIndex = 2;
			this.llabOfficeWeb.TabStop = true;
			this.llabOfficeWeb.Text = "https://products.office.com/zh-cn/office";
			this.llabOfficeWeb.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llabOfficeWeb_LinkClicked);
			// 
			// txtInf
			// 
			this.txtInf.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtInf.Location = new System.Drawing.Point(16, 42);
			this.txtInf.Name = "txtInf";
			this.txtInf.Size = new System.Drawing.Size(525, 222);
			this.txtInf.TabIndex = 1;
			this.txtInf.Text = resources.GetString("txtInf.Text");
			// 
			// NoOffice
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.skyTitlePanel1);
			this.Name = "NoOffice";
			this.Size = new System.Drawing.Size(567, 392);
			this.skyTitlePanel1.ResumeLayout(false);
			this.skyTitlePanel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
