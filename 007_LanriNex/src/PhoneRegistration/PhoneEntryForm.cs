/*
 * Collects a recipient phone number and name, checks them, and sends a transfer request over the
 * client message channel. The click handler stops on empty or invalid input, or on a recipient
 * equal to the identity's own phone. Otherwise it attaches a text summary to the identity and
 * sends it. The nested Customer keeps the entered values and handles the reply: it either shows
 * the reply text or asks for confirmation, then opens a share link from the logged-in phone and
 * closes the form.
 */
using CoreSYS;
using CoreUI;
using GalvaLia;
using GalvaLia.SkyZmq;
using LanriNex.MainUI.MainUI.Buy;
using SkyNet;
using Sharing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PhoneRegistration
{
	internal class PhoneEntryForm : CenForm
	{
		/// <summary>
		/// 转账给手机号：从当前登录的账号转出，确认后打开会员服务的转账页
		/// </summary>
		public PhoneEntryForm()
		{
			this.InitializeComponent();
			// Read once at construction, so a later login change is not seen when the share link
			// is opened.
			this.sourcePhone = ClientHost.login.手机号;
		}

		private void TransferButton_Click(object a, EventArgs b)
		{
			PhoneEntryForm.Customer customer = new PhoneEntryForm.Customer();
			customer.Owner = this;
			customer.PhoneNumber = this.phoneTextBox.Text;
			customer.name = this.nameTextBox.Text;
			// Trim is used only for the emptiness test; the untrimmed text is validated and sent.
			// Empty checks run before the validators, whose message comes back in a2.
			if (customer.PhoneNumber.Trim() == "")
			{
				RalvoDor.UiHelper.qpk气泡框((Control)this.phoneTextBox, "手机号不能为空!");
				return;
			}
			if (customer.name.Trim() == "")
			{
				RalvoDor.UiHelper.qpk气泡框((Control)this.nameTextBox, "姓名不能为空!");
				return;
			}
			string a2;
			if (!Validators.sj手机号(customer.PhoneNumber, out a2))
			{
				RalvoDor.UiHelper.qpk气泡框((Control)this.phoneTextBox, a2);
				return;
			}
			if (!Validators.xm姓名(customer.name, out a2))
			{
				RalvoDor.UiHelper.qpk气泡框((Control)this.nameTextBox, a2);
				return;
			}
			string text = string.Format("转账手机号: {0}\r\n转账姓名: {1}", customer.PhoneNumber, customer.name);
			zmq身份 zmq身份 = BuyView.Getzmq身份("");
			zmq身份.其他信息 = text;
			// Exact string comparison, so the same number typed with surrounding spaces is not
			// caught here.
			if (zmq身份.手机号 == customer.PhoneNumber)
			{
				RalvoDor.UiHelper.qpk气泡框((Control)this.phoneTextBox, "与本机手机号相同，不能转账给自己!");
				return;
			}
			ClientHost.msg.SendObject(zmq身份, RequestType.Transfer, new SkyClient.receiveFun(customer.OnReceive));
		}

		protected override void Dispose(bool a)
		{
			if (a)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(a);
		}

		private void InitializeComponent()
		{
			this.contentPanel = new Panel();
			this.headerPanel = new Panel();
			this.titleLabel = new Label();
			this.phoneLabel = new Label();
			this.phoneTextBox = new TextBox();
			this.nameLabel = new Label();
			this.nameTextBox = new TextBox();
			this.transferButton = new Button();
			this.inputPanel = new SkyPanel();
			this.headerPanel.SuspendLayout();
			this.inputPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			base.SuspendLayout();
			this.contentPanel.BackColor = Color.FromArgb(235, 240, 242);
			this.contentPanel.Controls.Add(this.inputPanel);
			this.contentPanel.Controls.Add(this.transferButton);
			this.contentPanel.Controls.Add(this.headerPanel);
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.Location = new Point(0, 0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new Size(306, 235);
			this.contentPanel.TabIndex = 10;
			this.headerPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.headerPanel.BackColor = Color.DodgerBlue;
			this.headerPanel.Controls.Add(this.titleLabel);
			this.headerPanel.Location = new Point(-7, 1);
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.Size = new Size(313, 53);
			this.headerPanel.TabIndex = 7;
			this.titleLabel.Anchor = AnchorStyles.Top;
			this.titleLabel.BackColor = Color.DodgerBlue;
			this.titleLabel.Font = new Font("SimSun", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.titleLabel.ForeColor = Color.White;
			this.titleLabel.Location = new Point(63, 16);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new Size(204, 21);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "转账";
			this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.phoneLabel.AutoSize = true;
			this.phoneLabel.ForeColor = Color.FromArgb(56, 158, 172);
			this.phoneLabel.Location = new Point(13, 20);
			this.phoneLabel.Name = "phoneLabel";
			this.phoneLabel.Size = new Size(59, 12);
			this.phoneLabel.TabIndex = 2;
			this.phoneLabel.Text = "手 机 号";
			this.phoneTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.phoneTextBox.ForeColor = Color.Gray;
			this.phoneTextBox.Location = new Point(71, 16);
			this.phoneTextBox.Name = "phoneTextBox";
			this.phoneTextBox.Size = new Size(168, 21);
			this.phoneTextBox.TabIndex = 1;
			this.nameLabel.AutoSize = true;
			this.nameLabel.ForeColor = Color.FromArgb(56, 158, 172);
			this.nameLabel.Location = new Point(13, 53);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new Size(59, 12);
			this.nameLabel.TabIndex = 4;
			this.nameLabel.Text = "转账姓名";
			this.nameTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.nameTextBox.ForeColor = Color.Black;
			this.nameTextBox.Location = new Point(71, 49);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new Size(168, 21);
			this.nameTextBox.TabIndex = 2;
			this.transferButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.transferButton.BackColor = Color.FromArgb(240, 160, 0);
			this.transferButton.FlatStyle = FlatStyle.Flat;
			this.transferButton.Font = new Font("黑体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.transferButton.ForeColor = Color.White;
			this.transferButton.Location = new Point(215, 177);
			this.transferButton.Name = "transferButton";
			this.transferButton.Size = new Size(64, 35);
			this.transferButton.TabIndex = 3;
			this.transferButton.Text = "转  账";
			this.transferButton.UseVisualStyleBackColor = false;
			this.transferButton.Click += this.TransferButton_Click;
			this.inputPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.inputPanel.BackColor = Color.FromArgb(248, 249, 249);
			this.inputPanel.ColorBK = Color.FromArgb(224, 224, 224);
			this.inputPanel.Controls.Add(this.nameTextBox);
			this.inputPanel.Controls.Add(this.nameLabel);
			this.inputPanel.Controls.Add(this.phoneTextBox);
			this.inputPanel.Controls.Add(this.phoneLabel);
			this.inputPanel.Location = new Point(28, 73);
			this.inputPanel.Name = "inputPanel";
			this.inputPanel.Size = new Size(252, 85);
			this.inputPanel.TabIndex = 4;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(306, 235);
			base.Controls.Add(this.contentPanel);
			base.Name = "PhoneEntryForm";
			this.Text = "转账";
			this.headerPanel.ResumeLayout(false);
			this.inputPanel.ResumeLayout(false);
			this.inputPanel.PerformLayout();
			this.contentPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private string sourcePhone;

		private IContainer components;

		private Panel headerPanel;

		private Label titleLabel;

		private Button transferButton;

		private SkyPanel inputPanel;

		private TextBox nameTextBox;

		private Label nameLabel;

		private TextBox phoneTextBox;

		private Label phoneLabel;

		private Panel contentPanel;

		private sealed class Customer
		{
			internal void OnReceive(MsgDat dat)
			{
				string text = dat.dat;
				// An empty reply means the request was accepted; any other text is shown as an
				// error at the transfer button.
				if (text != "")
				{
					RalvoDor.UiHelper.qpk气泡框((Control)this.Owner.transferButton, text);
				}
				else if (CoreSYS.OSEnvironment.ShowBox(string.Format("请再次确认转账账户\r\n\r\n转账姓名: {0}\r\n转账手机号: {1}", this.name, this.PhoneNumber), "确认"))
				{
					// The form closes only after the user confirms; declining leaves it open with
					// the entered values.
					ShareHelper.OpenShareLink(this.Owner.sourcePhone, this.PhoneNumber, this.name);
					this.Owner.Close();
				}
			}
			public PhoneEntryForm Owner;
			public string name;
			public string PhoneNumber;
		}
	}
}
