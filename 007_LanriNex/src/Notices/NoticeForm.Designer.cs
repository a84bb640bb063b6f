using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;

namespace Notices
{
	partial class NoticeForm
	{
		private System.Windows.Forms.Timer scrollTimer = new System.Windows.Forms.Timer();
		private IContainer components;
		private Label valueLabel;
		private LinkLabel websiteLinkLabel;
		private Label captionLabel;
		private Label infoLabel;
		private Label detailLabel;
		private PictureBox bannerPictureBox;
		private Panel separatorPanel;
		private Panel scrollPanel;
		private RichTextBox noticeTextBox;

		private void websiteLinkLabel_LinkClicked(object a, LinkLabelLinkClickedEventArgs b)
		{
			OSEnvironment.OpenUrl(Resources2.StringTable.GetString2(26602));
		}

		private void NoticeForm_Load(object a, EventArgs b)
		{
			this.noticeTextBox.LoadFile(OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(26648));
			this.StartScrolling();
		}

		private void StartScrolling()
		{
			int num = this.noticeTextBox.Text.Split(new char[]
			{
				'\n'
			}).Length * 20;
			this.scrollTimer.Interval = 20;
			this.scrollTimer.Tick += this.scrollTimer_Tick;
			this.noticeTextBox.Height = num + 50;
			this.scrollTimer.Start();
			this.noticeTextBox.Location = new Point(9, this.scrollPanel.Height);
		}

		private void scrollTimer_Tick(object a, EventArgs b)
		{
			Point location = this.noticeTextBox.Location;
			this.noticeTextBox.Location = new Point(9, location.Y - 1);
			location = this.noticeTextBox.Location;
			if (location.Y + this.noticeTextBox.Height < 0)
			{
				this.noticeTextBox.Location = new Point(9, this.scrollPanel.Height);
			}
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(NoticeForm).FullName, typeof(NoticeForm).Assembly);
			this.valueLabel = new Label();
			this.websiteLinkLabel = new LinkLabel();
			this.captionLabel = new Label();
			this.infoLabel = new Label();
			this.detailLabel = new Label();
			this.bannerPictureBox = new PictureBox();
			this.separatorPanel = new Panel();
			this.scrollPanel = new Panel();
			this.noticeTextBox = new RichTextBox();
			((ISupportInitialize)this.bannerPictureBox).BeginInit();
			this.scrollPanel.SuspendLayout();
			this.SuspendLayout();
			this.valueLabel.AutoSize = true;
			this.valueLabel.ForeColor = Color.FromArgb(64, 64, 64);
			this.valueLabel.Location = new Point(190, 64);
			this.valueLabel.Name = Resources2.StringTable.GetString2(8740);
			this.valueLabel.Size = new Size(47, 12);
			this.valueLabel.TabIndex = 2;
			this.valueLabel.Text = Resources2.StringTable.GetString2(26672);
			this.websiteLinkLabel.AutoSize = true;
			this.websiteLinkLabel.DisabledLinkColor = Color.Green;
			this.websiteLinkLabel.Font = new Font(Resources2.StringTable.GetString2(3718), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.websiteLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
			this.websiteLinkLabel.LinkColor = Color.ForestGreen;
			this.websiteLinkLabel.LinkVisited = true;
			this.websiteLinkLabel.Location = new Point(143, 122);
			this.websiteLinkLabel.Name = Resources2.StringTable.GetString2(26690);
			this.websiteLinkLabel.Size = new Size(159, 19);
			this.websiteLinkLabel.TabIndex = 3;
			this.websiteLinkLabel.TabStop = true;
			this.websiteLinkLabel.Text = Resources2.StringTable.GetString2(26714);
			this.websiteLinkLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.websiteLinkLabel.UseCompatibleTextRendering = true;
			this.websiteLinkLabel.VisitedLinkColor = Color.FromArgb(64, 64, 64);
			this.websiteLinkLabel.LinkClicked += this.websiteLinkLabel_LinkClicked;
			this.captionLabel.AutoSize = true;
			this.captionLabel.ForeColor = Color.FromArgb(64, 64, 64);
			this.captionLabel.Location = new Point(143, 64);
			this.captionLabel.Name = Resources2.StringTable.GetString2(3624);
			this.captionLabel.Size = new Size(47, 12);
			this.captionLabel.TabIndex = 7;
			this.captionLabel.Text = Resources2.StringTable.GetString2(26764);
			this.infoLabel.AutoSize = true;
			this.infoLabel.ForeColor = Color.FromArgb(64, 64, 64);
			this.infoLabel.Location = new Point(143, 84);
			this.infoLabel.Name = Resources2.StringTable.GetString2(3962);
			this.infoLabel.Size = new Size(173, 12);
			this.infoLabel.TabIndex = 8;
			this.infoLabel.Text = Resources2.StringTable.GetString2(17638);
			this.detailLabel.AutoSize = true;
			this.detailLabel.ForeColor = Color.FromArgb(64, 64, 64);
			this.detailLabel.Location = new Point(143, 104);
			this.detailLabel.Name = Resources2.StringTable.GetString2(3680);
			this.detailLabel.Size = new Size(197, 12);
			this.detailLabel.TabIndex = 9;
			this.detailLabel.Text = Resources2.StringTable.GetString2(26776);
			this.bannerPictureBox.Image = (Image)resources.GetObject(Resources2.StringTable.GetString2(9694));
			this.bannerPictureBox.Location = new Point(1, 4);
			this.bannerPictureBox.Name = Resources2.StringTable.GetString2(9732);
			this.bannerPictureBox.Size = new Size(499, 143);
			this.bannerPictureBox.TabIndex = 10;
			this.bannerPictureBox.TabStop = false;
			this.separatorPanel.BackColor = Color.Silver;
			this.separatorPanel.Location = new Point(-1, 152);
			this.separatorPanel.Name = Resources2.StringTable.GetString2(3408);
			this.separatorPanel.Size = new Size(599, 1);
			this.separatorPanel.TabIndex = 11;
			this.scrollPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.scrollPanel.BackColor = Color.FromArgb(240, 240, 240);
			this.scrollPanel.Controls.Add(this.noticeTextBox);
			this.scrollPanel.Location = new Point(-8, 154);
			this.scrollPanel.Name = Resources2.StringTable.GetString2(17516);
			this.scrollPanel.Size = new Size(517, 103);
			this.scrollPanel.TabIndex = 12;
			this.noticeTextBox.BorderStyle = BorderStyle.None;
			this.noticeTextBox.Font = new Font(Resources2.StringTable.GetString2(3514), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.noticeTextBox.Location = new Point(9, 5);
			this.noticeTextBox.Name = Resources2.StringTable.GetString2(3726);
			this.noticeTextBox.ReadOnly = true;
			this.noticeTextBox.ScrollBars = RichTextBoxScrollBars.None;
			this.noticeTextBox.Size = new Size(499, 44);
			this.noticeTextBox.TabIndex = 0;
			this.noticeTextBox.Text = Resources2.StringTable.GetString2(26824);
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.ClientSize = new Size(503, 254);
			this.Controls.Add(this.detailLabel);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.valueLabel);
			this.Controls.Add(this.captionLabel);
			this.Controls.Add(this.websiteLinkLabel);
			this.Controls.Add(this.scrollPanel);
			this.Controls.Add(this.separatorPanel);
			this.Controls.Add(this.bannerPictureBox);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = Resources2.StringTable.GetString2(27190);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = Resources2.StringTable.GetString2(27212);
			this.Load += this.NoticeForm_Load;
			this.VisibleChanged += (s, e) => this.scrollTimer.Enabled = this.Visible;
			((ISupportInitialize)this.bannerPictureBox).EndInit();
			this.scrollPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal static void OpenUrl(object a)
		{
			OSEnvironment.OpenUrl((string)a);
		}

		internal static object GetAppDirectory()
		{
			return OSEnvironment.RunPath_Dir();
		}

		internal static object GetControlText(object a)
		{
			return ((Control)a).Text;
		}

		internal static object SplitString(object a, object b)
		{
			return ((string)a).Split((char[])b);
		}

		internal static void SetControlHeight(object a, int b)
		{
			((Control)a).Height = b;
		}

		internal static void SetTimerInterval(object a, int b)
		{
			((System.Windows.Forms.Timer)a).Interval = b;
		}

		internal static void AddTimerTick(object a, object b)
		{
			((System.Windows.Forms.Timer)a).Tick += (EventHandler)b;
		}

		internal static int GetControlHeight(object a)
		{
			return ((Control)a).Height;
		}

		internal static void SetControlLocation(object a, Point b)
		{
			((Control)a).Location = b;
		}

		internal static Point GetControlLocation(object a)
		{
			return ((Control)a).Location;
		}

		internal static void DisposeObject(object a)
		{
			((IDisposable)a).Dispose();
		}


		internal static void BeginInitialize(object a)
		{
			((ISupportInitialize)a).BeginInit();
		}

		internal static void SetAutoSize(object a, bool b)
		{
			((Control)a).AutoSize = b;
		}

		internal static Color MakeColor(int a, int b, int c)
		{
			return Color.FromArgb(a, b, c);
		}

		internal static void SetForeColor(object a, Color b)
		{
			((Control)a).ForeColor = b;
		}

		internal static void SetControlName(object a, object b)
		{
			((Control)a).Name = (string)b;
		}

		internal static void SetFont(object a, object b)
		{
			((Control)a).Font = (Font)b;
		}

		internal static void SetLinkVisited(object a, bool b)
		{
			((LinkLabel)a).LinkVisited = b;
		}

		internal static void SetTabIndex(object a, int b)
		{
			((Control)a).TabIndex = b;
		}

		internal static void SetControlText(object a, object b)
		{
			((Control)a).Text = (string)b;
		}

		internal static void AddLinkClicked(object a, object b)
		{
			((LinkLabel)a).LinkClicked += (LinkLabelLinkClickedEventHandler)b;
		}

		internal static void SetTabStop(object a, bool b)
		{
			((PictureBox)a).TabStop = b;
		}

		internal static Color GetSilverColor()
		{
			return Color.Silver;
		}

		internal static object GetChildControls(object a)
		{
			return ((Control)a).Controls;
		}

		internal static void SetControlSize(object a, Size b)
		{
			((Control)a).Size = b;
		}

		internal static void SetScrollBars(object a, RichTextBoxScrollBars b)
		{
			((RichTextBox)a).ScrollBars = b;
		}

		internal static void SetAutoScaleMode(object a, AutoScaleMode b)
		{
			((ContainerControl)a).AutoScaleMode = b;
		}

		internal static Color GetWhiteColor()
		{
			return Color.White;
		}

		internal static void SetClientSize(object a, Size b)
		{
			((Form)a).ClientSize = b;
		}

		internal static object GetControlCollection(object a)
		{
			return ((Control)a).Controls;
		}

		internal static void AddControl(object a, object b)
		{
			((Control.ControlCollection)a).Add((Control)b);
		}

		internal static void SetFormBorderStyle(object a, FormBorderStyle b)
		{
			((Form)a).FormBorderStyle = b;
		}

		internal static void SetMaximizeBox(object a, bool b)
		{
			((Form)a).MaximizeBox = b;
		}

		internal static void SetStartPosition(object a, FormStartPosition b)
		{
			((Form)a).StartPosition = b;
		}

		internal static void SetResumeLayout(object a, bool b)
		{
			((Control)a).ResumeLayout(b);
		}

		internal static void RunBootstrap()
		{
		}
	}
}
