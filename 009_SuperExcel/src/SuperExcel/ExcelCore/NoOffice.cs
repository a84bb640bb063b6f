/*
 * A user control that shows a titled panel holding two things: a rich text message loaded from
 * resources, and a link label. Clicking the link opens a location through OSEnvironment.OpenUrl.
 */
namespace SuperExcel.ExcelCore
{
    using System.Drawing;
    using System.Windows.Forms;
    using CoreSYS;
    using CoreUI;
    using System.Resources;
    using System.ComponentModel;

    public partial class NoOffice : UserControl
    {
        private IContainer components;
        private SkyTitlePanel skyTitlePanel1;
        private RichTextBox richTextBox1;
        private LinkLabel linkLabel1;

        public NoOffice()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NoOffice));
            this.skyTitlePanel1 = new SkyTitlePanel();
            this.linkLabel1 = new LinkLabel();
            this.richTextBox1 = new RichTextBox();
            this.skyTitlePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // skyTitlePanel1
            // 
            this.skyTitlePanel1.aliType = AliType.中;
            this.skyTitlePanel1.AllCon = null;
            this.skyTitlePanel1.Anchor = AnchorStyles.Top;
            this.skyTitlePanel1.BackColor = Color.White;
            this.skyTitlePanel1.BodyNoBackColor = false;
            this.skyTitlePanel1.Controls.Add(this.linkLabel1);
            this.skyTitlePanel1.Controls.Add(this.richTextBox1);
            this.skyTitlePanel1.direction = default(CoreUI.Direction);
            this.skyTitlePanel1.Location = new Point(9, 0x33);
            this.skyTitlePanel1.Name = "skyTitlePanel1";
            this.skyTitlePanel1.Size = new Size(0x227, 0x10c);
            this.skyTitlePanel1.TabIndex = 0;
            this.skyTitlePanel1.TitleHeight = 0x19;
            this.skyTitlePanel1.TitleText = "titlePanel1";
            this.skyTitlePanel1.内容填充颜色 = Color.FromArgb(0xff, 0xff, 0xff);
            this.skyTitlePanel1.字体颜色 = Color.FromArgb(0xff, 0xff, 0xff);
            this.skyTitlePanel1.是否自动颜色 = false;
            this.skyTitlePanel1.标题填充颜色 = Color.FromArgb(0xc0, 0, 0);
            this.skyTitlePanel1.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(0xb7, 0xdd);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(0xbf, 0x0c);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "获取安装excel程序用于excel导入导出。";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.Location = new Point(0x10, 0x2a);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new Size(0x20d, 0xde);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = (string)resources.GetString("richTextBox1.Text");
            // 
            // NoOffice
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.skyTitlePanel1);
            this.Name = "NoOffice";
            this.Size = new Size(0x237, 0x188);
            this.skyTitlePanel1.ResumeLayout(false);
            this.skyTitlePanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The label's displayed Text is passed as the address, so editing that text changes
            // what gets opened.
            OSEnvironment.OpenUrl(this.linkLabel1.Text);
        }
    }
}
