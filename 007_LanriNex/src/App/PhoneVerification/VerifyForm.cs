/*
 * Asks for an 11-digit phone number, checks it locally and through 验证, then sends it over
 * ClientHost.msg with RequestType.CheckPickApplication. A matching reply sets IsVerified and
 * VerifiedPhone and hides inputPanel, which reveals resultPanel beneath it. A one-second countdown
 * on resultPanel then closes the form.
 */
namespace App.PhoneVerification
{
    using CoreSYS;
    using CoreUI;
    using Resources2;
    using GalvaLia;
    using GalvaLia.SkyZmq;
    using SkyNet;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class VerifyForm : Form
    {
        private System.Windows.Forms.Timer countdownTimer;
        private IContainer components;
        /// <summary>
        /// IsVerified and VerifiedPhone are set only in the success branch of the reply callback in
        /// SendVerification.
        /// </summary>
        public bool IsVerified;
        public string VerifiedPhone;
        private SkyPanel inputPanel;
        private Button verifyButton;
        private TextBox phoneTextBox;
        private Label phoneLabel;
        private Label messageLabel;
        private Label doneLabel;
        private Label countdownLabel;
        private SkyPanel resultPanel;

        public VerifyForm()
        {
            this.InitializeComponent();
        }

        private void VerifyButton_Click(object sender, EventArgs e)
        {
            // Passes SendVerification to TextSender.SenWait as a zmqSenFunction together with the
            // button, instead of calling it directly.
            TextSender.SenWait(this.verifyButton, new TextSender.zmqSenFunction(this.SendVerification));
        }
        private void StartCountdown()
        {
            this.countdownTimer = new System.Windows.Forms.Timer();
            this.countdownTimer.Tick += new EventHandler(this.CountdownTimer_Tick);
            // The interval is in milliseconds, so each tick comes every 1000 ms.
            this.countdownTimer.Interval = 0x3e8;
            this.countdownTimer.Enabled = true;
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
            this.inputPanel = new SkyPanel();
            this.verifyButton = new Button();
            this.phoneTextBox = new TextBox();
            this.phoneLabel = new Label();
            this.messageLabel = new Label();
            this.doneLabel = new Label();
            this.countdownLabel = new Label();
            this.resultPanel = new SkyPanel();
            this.inputPanel.SuspendLayout();
            this.resultPanel.SuspendLayout();
            base.SuspendLayout();
            this.inputPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.inputPanel.BackColor = Color.FromArgb(0xf8, 0xf9, 0xf9);
            this.inputPanel.ColorBK = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.inputPanel.Controls.Add(this.verifyButton);
            this.inputPanel.Controls.Add(this.phoneTextBox);
            this.inputPanel.Controls.Add(this.phoneLabel);
            this.inputPanel.Location = new Point(11, 13);
            this.inputPanel.Name = StringTable.GetString2(5486);
            this.inputPanel.Size = new Size(0x126, 150);
            this.inputPanel.TabIndex = 11;
            this.verifyButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.verifyButton.BackColor = Color.DodgerBlue;
            this.verifyButton.FlatStyle = FlatStyle.Flat;
            this.verifyButton.ForeColor = Color.White;
            this.verifyButton.Location = new Point(0xab, 0x59);
            this.verifyButton.Name = StringTable.GetString2(3574);
            this.verifyButton.Size = new Size(0x6a, 0x2e);
            this.verifyButton.TabIndex = 6;
            this.verifyButton.Text = StringTable.GetString2(17942);
            this.verifyButton.UseVisualStyleBackColor = false;
            this.verifyButton.Click += new EventHandler(this.VerifyButton_Click);
            this.phoneTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.phoneTextBox.Location = new Point(0x4d, 0x30);
            this.phoneTextBox.Name = StringTable.GetString2(17138);
            this.phoneTextBox.Size = new Size(200, 0x15);
            this.phoneTextBox.TabIndex = 3;
            this.phoneLabel.AutoSize = true;
            this.phoneLabel.ForeColor = Color.FromArgb(0x38, 0x9e, 0xac);
            this.phoneLabel.Location = new Point(0x18, 0x34);
            this.phoneLabel.Name = StringTable.GetString2(17158);
            this.phoneLabel.Size = new Size(0x2f, 12);
            this.phoneLabel.TabIndex = 2;
            this.phoneLabel.Text = StringTable.GetString2(17830);
            this.messageLabel.Anchor = AnchorStyles.Top;
            this.messageLabel.AutoSize = true;
            this.messageLabel.Font = new Font(StringTable.GetString2(3718), 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.messageLabel.ForeColor = Color.FromArgb(0x38, 0x9e, 0xac);
            this.messageLabel.Location = new Point(0x1f, 0x3f);
            this.messageLabel.Name = StringTable.GetString2(3680);
            this.messageLabel.Size = new Size(0xe8, 0x10);
            this.messageLabel.TabIndex = 16;
            this.messageLabel.Text = StringTable.GetString2(17700);
            this.doneLabel.Anchor = AnchorStyles.Top;
            this.doneLabel.AutoSize = true;
            this.doneLabel.Font = new Font(StringTable.GetString2(3718), 21.75f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.doneLabel.ForeColor = Color.FromArgb(0x38, 0x9e, 0xac);
            this.doneLabel.Location = new Point(0x6a, 0x60);
            this.doneLabel.Name = StringTable.GetString2(3526);
            this.doneLabel.Size = new Size(100, 0x1d);
            this.doneLabel.TabIndex = 15;
            this.doneLabel.Text = StringTable.GetString2(17690);
            this.countdownLabel.Anchor = AnchorStyles.Top;
            this.countdownLabel.AutoSize = true;
            this.countdownLabel.Font = new Font(StringTable.GetString2(3718), 21.75f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.countdownLabel.ForeColor = Color.FromArgb(0x38, 0x9e, 0xac);
            this.countdownLabel.Location = new Point(0x84, 0x13);
            this.countdownLabel.Name = StringTable.GetString2(3962);
            this.countdownLabel.Size = new Size(0x2b, 0x1d);
            this.countdownLabel.TabIndex = 17;
            this.countdownLabel.Text = StringTable.GetString2(17732);
            this.resultPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.resultPanel.BackColor = Color.FromArgb(0xf8, 0xf9, 0xf9);
            this.resultPanel.ColorBK = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.resultPanel.Controls.Add(this.messageLabel);
            this.resultPanel.Controls.Add(this.doneLabel);
            this.resultPanel.Controls.Add(this.countdownLabel);
            this.resultPanel.Location = new Point(14, 13);
            this.resultPanel.Name = StringTable.GetString2(5356);
            this.resultPanel.Size = new Size(0x123, 150);
            this.resultPanel.TabIndex = 18;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0xeb, 240, 0xf2);
            base.ClientSize = new Size(0x13d, 0xaf);
            base.Controls.Add(this.inputPanel);
            base.Controls.Add(this.resultPanel);
            this.ForeColor = Color.White;
            base.Name = StringTable.GetString2(17960);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StringTable.GetString2(17972);
            this.inputPanel.ResumeLayout(false);
            this.inputPanel.PerformLayout();
            this.resultPanel.ResumeLayout(false);
            this.resultPanel.PerformLayout();
            base.ResumeLayout(false);
        }
        private void SendVerification()
        {
            zmq安全验证 sj = new zmq安全验证();
            long result = 0L; ;
            // Only text that parses as a long and is exactly 11 characters long goes on. For
            // example, "12345" fails the length check and "1234567890a" fails the parse.
            if (!long.TryParse(this.phoneTextBox.Text, out result) || (this.phoneTextBox.Text.Length != 11))
            {
                Steep.SteepShowhd(this.phoneTextBox, StringTable.GetString2(17984));
            }
            else
            {
                sj.手机号 = this.phoneTextBox.Text;
                string msg = sj.验证();
                // A non-empty result from 验证 is shown at the button, and nothing is sent.
                if (msg != "")
                {
                    Steep.SteepShowhd(this.verifyButton, msg);
                }
                else
                {
                    VerifyForm q = this;
                    GalvaLia.SkyZmq.ClientHost.msg.SendObject(sj, RequestType.CheckPickApplication, delegate (MsgDat t)
                    {
                        // Any reply other than the looked-up string is shown at the button as a
                        // message.
                        if (t.dat != StringTable.GetString2(18092))
                        {
                            Steep.SteepShowhd(q.verifyButton, t.dat);
                        }
                        else
                        {
                            q.IsVerified = true;
                            q.VerifiedPhone = sj.手机号;
                            // inputPanel lies over resultPanel, so hiding it shows the countdown.
                            // The label is reset before the timer starts.
                            q.inputPanel.Visible = false;
                            q.countdownLabel.Text = StringTable.GetString2(17732);
                            q.StartCountdown();
                        }
                    });
                }
            }
        }
        private void CountdownTimer_Tick(object sender, EventArgs e)
        {
            Label label1 = this.countdownLabel;
            // The label text must parse as an int. Each tick lowers it by one, so "5" becomes "4".
            int num1 = int.Parse(this.countdownLabel.Text) - 1;
            label1.Text = num1.ToString();
            if ((string)this.countdownLabel.Text == StringTable.GetString2(9912))
            {
                this.countdownTimer.Enabled = false;
                base.Close();
            }
        }
    }
}
