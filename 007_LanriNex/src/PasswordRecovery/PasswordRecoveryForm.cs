/*
 * Resets the password for a phone number the caller passes in. The user enters a verification code
 * and the new password twice, and the click handler runs the checks through TextSender.SenWait.
 * The request then goes out over ClientHost.msg and its reply is handled in a callback. On "ok"
 * the callback saves the number as the login user, empties pasmd5, sets RecoverySucceeded and
 * closes the form, so callers can read that flag afterwards.
 */
using CoreUI;
using LoginSettings;
using GalvaLia.SkyZmq;
using SkyNet;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordRecovery
{
    internal class PasswordRecoveryForm : Form
    {
        public PasswordRecoveryForm(string txtuser)
        {
            InitializeComponent();
            // PhoneNumber is shown in no control; it is only copied into the request.
            PhoneNumber = txtuser;
        }

        public string PhoneNumber = "";
        public SkyNet.zmq手机注册 registration = null;
        public bool RecoverySucceeded = false;

        private System.ComponentModel.IContainer components = null;
        private SkyPanel skyPanel1;
        private Label label3;
        private TextBox textBox3;
        private TextBox textBox1;
        private Label label2;
        private Button button1;
        private TextBox textBox2;
        private Label label1;
        private Label label4;
        private Label label5;

        private void button1_Click(object sender, EventArgs e)
        {
            TextSender.SenWait(button1, SubmitRecovery);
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
            skyPanel1 = new SkyPanel();
            label3 = new Label();
            textBox3 = new TextBox();
            textBox1 = new TextBox();
            label2 = new Label();
            button1 = new Button();
            textBox2 = new TextBox();
            label1 = new Label();
            label4 = new Label();
            label5 = new Label();
            skyPanel1.SuspendLayout();
            SuspendLayout();

            skyPanel1.BackColor = Color.FromArgb(248, 249, 249);
            skyPanel1.ColorBK = Color.FromArgb(224, 224, 224);
            skyPanel1.Controls.Add(label3);
            skyPanel1.Controls.Add(textBox3);
            skyPanel1.Controls.Add(textBox1);
            skyPanel1.Controls.Add(label2);
            skyPanel1.Controls.Add(textBox2);
            skyPanel1.Controls.Add(label1);
            skyPanel1.Location = new Point(14, 54);
            skyPanel1.Name = Resources2.StringTable.GetString2(5486);
            skyPanel1.Size = new Size(258, 120);
            skyPanel1.TabIndex = 14;

            label3.AutoSize = true;
            label3.ForeColor = Color.FromArgb(56, 158, 172);
            label3.Location = new Point(31, 87);
            label3.Name = Resources2.StringTable.GetString2(8740);
            label3.Size = new Size(71, 12);
            label3.TabIndex = 10;
            label3.Text = Resources2.StringTable.GetString2(18008);

            textBox3.Location = new Point(110, 83);
            textBox3.Name = Resources2.StringTable.GetString2(11342);
            textBox3.PasswordChar = '●';
            textBox3.Size = new Size(131, 21);
            textBox3.TabIndex = 3;

            textBox1.Location = new Point(110, 17);
            textBox1.Name = Resources2.StringTable.GetString2(3604);
            textBox1.Size = new Size(131, 21);
            textBox1.TabIndex = 1;

            label2.AutoSize = true;
            label2.ForeColor = Color.FromArgb(56, 158, 172);
            label2.Location = new Point(31, 54);
            label2.Name = Resources2.StringTable.GetString2(3526);
            label2.Size = new Size(71, 12);
            label2.TabIndex = 7;
            label2.Text = Resources2.StringTable.GetString2(18024);

            button1.BackColor = Color.DodgerBlue;
            button1.FlatStyle = FlatStyle.Flat;
            button1.ForeColor = Color.White;
            button1.Location = new Point(193, 190);
            button1.Name = Resources2.StringTable.GetString2(5754);
            button1.Size = new Size(79, 42);
            button1.TabIndex = 4;
            button1.Text = Resources2.StringTable.GetString2(18040);
            button1.UseVisualStyleBackColor = false;
            button1.Click += new EventHandler(button1_Click);

            textBox2.Location = new Point(110, 50);
            textBox2.Name = Resources2.StringTable.GetString2(17138);
            textBox2.PasswordChar = '●';
            textBox2.Size = new Size(131, 21);
            textBox2.TabIndex = 2;

            label1.AutoSize = true;
            label1.ForeColor = Color.FromArgb(56, 158, 172);
            label1.Location = new Point(19, 21);
            label1.Name = Resources2.StringTable.GetString2(17158);
            label1.Size = new Size(83, 12);
            label1.TabIndex = 2;
            label1.Text = Resources2.StringTable.GetString2(17176);

            label4.AutoSize = true;
            label4.Font = new Font(Resources2.StringTable.GetString2(3718), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            label4.ForeColor = Color.FromArgb(0, 192, 0);
            label4.Location = new Point(170, 22);
            label4.Name = Resources2.StringTable.GetString2(3680);
            label4.Size = new Size(84, 13);
            label4.TabIndex = 16;
            label4.Text = Resources2.StringTable.GetString2(17194);

            label5.AutoSize = true;
            label5.Font = new Font(Resources2.StringTable.GetString2(3718), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            label5.ForeColor = Color.FromArgb(56, 158, 172);
            label5.Location = new Point(15, 22);
            label5.Name = Resources2.StringTable.GetString2(3962);
            label5.Size = new Size(157, 13);
            label5.TabIndex = 15;
            label5.Text = Resources2.StringTable.GetString2(18052);

            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(235, 240, 242);
            ClientSize = new Size(284, 245);
            Controls.Add(label4);
            Controls.Add(skyPanel1);
            Controls.Add(label5);
            Controls.Add(button1);
            Name = Resources2.StringTable.GetString2(18080);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Resources2.StringTable.GetString2(18040);
            skyPanel1.ResumeLayout(false);
            skyPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The checks stop at the first failure and show its message beside that control. The blank
        /// checks trim the text, but the two passwords are compared untrimmed, so differing spaces
        /// count as a mismatch.
        /// </summary>
        private void SubmitRecovery()
        {
            if (textBox1.Text.Trim() == "")
            {
                CoreSYS.Steep.SteepShowhd(textBox1, "手机验证码不能空");
                return;
            }
            if (textBox2.Text.Trim() == "")
            {
                CoreSYS.Steep.SteepShowhd(textBox2, "密码不能空");
                return;
            }
            if (textBox3.Text.Trim() == "")
            {
                CoreSYS.Steep.SteepShowhd(textBox3, "密码不能空");
                return;
            }
            if (textBox2.Text != textBox3.Text)
            {
                CoreSYS.Steep.SteepShowhd(textBox3, "两次输入密码不一样");
                return;
            }

            registration = new SkyNet.zmq手机注册();
            registration.密码 = textBox3.Text;
            registration.手机号 = PhoneNumber;
            registration.验证码 = textBox1.Text;
            // Any non-empty string returned here is shown as the error and the request is not
            // sent.
            var er = registration.验证_找回密码();
            if (er != "")
            {
                CoreSYS.Steep.SteepShowhd(button1, er);
                return;
            }
            // OnResetReply reads the registration field, so the field must still hold this object
            // when the reply arrives.
            ClientHost.msg.SendObject(registration, RequestType.修改密码, OnResetReply);
        }

        private void OnResetReply(MsgDat a)
        {
            if (a.dat == "ok")
            {
                LoginState.Current.user = registration.手机号;
                LoginState.Current.pasmd5 = "";
                LoginState.Current.Save();
                RecoverySucceeded = true;
                Close();

                return;
            }
            // Any reply other than exactly "ok" is shown beside the button, and the form stays
            // open for another try.
            CoreSYS.Steep.SteepShowhd(button1, a.dat);

        }
    }
}
