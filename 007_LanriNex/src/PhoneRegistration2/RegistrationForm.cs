/*
 * Runs a registration dialog that validates the entries, sends a phone verification request, and
 * on an accepted reply records the registration and counts down to closing. The button click hands
 * 新获取验证码1 to TextSender.SenWait. That method checks each field in turn and sends a zmq手机验证 through
 * ClientHost.msg.SendObject. A SubmitState object carries the request and receives the reply. On
 * acceptance it fills the public IsSubmitted and Registration fields, hides the input panels and
 * starts a one-second timer that closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SkyNet;
using CoreSYS;
using Resources2;

namespace PhoneRegistration2
{
    internal class RegistrationForm : Form
    {
        /// <summary>
        /// Set to true only by SubmitState.OnRegisterResponse after an accepted reply; otherwise it
        /// stays false.
        /// </summary>
        public bool IsSubmitted;
        /// <summary>
        /// Stays null until an accepted reply. The phone number comes from the verification that
        /// was sent; the other values are read from the text boxes when the reply arrives.
        /// </summary>
        public SkyNet.zmq手机注册 Registration;
        /// <summary>
        /// Null until 启动倒计时 runs, which happens only from the accepted-reply path.
        /// </summary>
        System.Windows.Forms.Timer tm;
        private IContainer components = null;
        private Label lb提示1;
        private Label lb提示2;
        private Label lb倒计时;
        private Panel 标题栏;
        private Label lb标题;
        private CoreUI.SkyTitlePanel 一级注册;
        private TextBox tx职务;
        private Label lb职务;
        private TextBox tx单位;
        private Label lb单位;
        private TextBox tx姓名;
        private Label lb姓名;
        private Button 立即验证;
        private TextBox tx手机号;
        private Label lb手机号;
        private CoreUI.SkyTitlePanel 引荐人面板;
        private TextBox tx引荐人;
        private Label lb引荐人;

        public RegistrationForm()
        {
            InitializeComponent();
        }

        void 立即验证_Click(object sender, EventArgs e)
        {
            TextSender.SenWait(立即验证, 新获取验证码1);
        }

        /// <summary>
        /// Builds a fresh timer that ticks every 1000 ms; tm_Tick does the counting and stops it.
        /// </summary>
        void 启动倒计时()
        {
            tm = new System.Windows.Forms.Timer();
            tm.Interval = 1000;
            tm.Tick += new EventHandler(tm_Tick);
            tm.Enabled = true;
        }

        void 面板_Paint(object sender, PaintEventArgs e)
        {
        }

        void RegistrationForm_Load(object sender, EventArgs e)
        {
            立即验证.Focus();
        }

        /// <summary>
        /// Wired to a double-click on the title label; fills the four main fields with string table
        /// entries.
        /// </summary>
        void 问候(object sender, EventArgs e)
        {
            tx单位.Text = StringTable.GetString2(17638);
            tx姓名.Text = StringTable.GetString2(17670);
            tx职务.Text = StringTable.GetString2(17680);
            tx手机号.Text = StringTable.GetString2(17194);
        }

        void 一级注册_Paint(object sender, PaintEventArgs e)
        {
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
            this.lb提示1 = new Label();
            this.lb提示2 = new Label();
            this.lb倒计时 = new Label();
            this.标题栏 = new Panel();
            this.lb标题 = new Label();
            this.一级注册 = new CoreUI.SkyTitlePanel();
            this.tx职务 = new TextBox();
            this.lb职务 = new Label();
            this.tx单位 = new TextBox();
            this.lb单位 = new Label();
            this.tx姓名 = new TextBox();
            this.lb姓名 = new Label();
            this.tx手机号 = new TextBox();
            this.lb手机号 = new Label();
            this.立即验证 = new Button();
            this.引荐人面板 = new CoreUI.SkyTitlePanel();
            this.tx引荐人 = new TextBox();
            this.lb引荐人 = new Label();
            this.标题栏.SuspendLayout();
            this.一级注册.SuspendLayout();
            this.引荐人面板.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb提示1
            // 
            this.lb提示1.Anchor = AnchorStyles.Top;
            this.lb提示1.AutoSize = true;
            this.lb提示1.Font = new Font(StringTable.GetString2(3718), 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lb提示1.ForeColor = Color.FromArgb(56, 158, 172);
            this.lb提示1.Location = new Point(145, 131);
            this.lb提示1.Name = StringTable.GetString2(3526);
            this.lb提示1.Size = new Size(100, 29);
            this.lb提示1.TabIndex = 12;
            this.lb提示1.Text = StringTable.GetString2(17690);
            // 
            // lb提示2
            // 
            this.lb提示2.Anchor = AnchorStyles.Top;
            this.lb提示2.AutoSize = true;
            this.lb提示2.Font = new Font(StringTable.GetString2(3718), 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lb提示2.ForeColor = Color.FromArgb(56, 158, 172);
            this.lb提示2.Location = new Point(40, 179);
            this.lb提示2.Name = StringTable.GetString2(3680);
            this.lb提示2.Size = new Size(289, 20);
            this.lb提示2.TabIndex = 13;
            this.lb提示2.Text = StringTable.GetString2(17700);
            // 
            // lb倒计时
            // 
            this.lb倒计时.Anchor = AnchorStyles.Top;
            this.lb倒计时.AutoSize = true;
            this.lb倒计时.Font = new Font(StringTable.GetString2(3718), 21.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lb倒计时.ForeColor = Color.FromArgb(56, 158, 172);
            this.lb倒计时.Location = new Point(169, 213);
            this.lb倒计时.Name = StringTable.GetString2(3962);
            this.lb倒计时.Size = new Size(43, 29);
            this.lb倒计时.TabIndex = 14;
            this.lb倒计时.Text = StringTable.GetString2(17732);
            // 
            // 标题栏
            // 
            this.标题栏.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.标题栏.BackColor = Color.DodgerBlue;
            this.标题栏.Controls.Add(this.lb标题);
            this.标题栏.Location = new Point(-2, 0);
            this.标题栏.Name = StringTable.GetString2(3408);
            this.标题栏.Size = new Size(383, 50);
            this.标题栏.TabIndex = 15;
            // 
            // lb标题
            // 
            this.lb标题.Anchor = AnchorStyles.Top;
            this.lb标题.AutoSize = true;
            this.lb标题.BackColor = Color.DodgerBlue;
            this.lb标题.Font = new Font(StringTable.GetString2(3514), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lb标题.ForeColor = Color.White;
            this.lb标题.Location = new Point(118, 14);
            this.lb标题.Name = StringTable.GetString2(17220);
            this.lb标题.Size = new Size(154, 21);
            this.lb标题.TabIndex = 0;
            this.lb标题.Text = StringTable.GetString2(17740);
            this.lb标题.DoubleClick += new EventHandler(this.问候);
            // 
            // 一级注册
            // 
            this.一级注册.aliType = (CoreUI.AliType)1;
            this.一级注册.AllCon = null;
            this.一级注册.BodyNoBackColor = false;
            this.一级注册.Controls.Add(this.tx职务);
            this.一级注册.Controls.Add(this.lb职务);
            this.一级注册.Controls.Add(this.tx单位);
            this.一级注册.Controls.Add(this.lb单位);
            this.一级注册.Controls.Add(this.tx姓名);
            this.一级注册.Controls.Add(this.lb姓名);
            this.一级注册.Controls.Add(this.tx手机号);
            this.一级注册.Controls.Add(this.lb手机号);
            this.一级注册.direction = (CoreUI.Direction)0;
            this.一级注册.Location = new Point(20, 67);
            this.一级注册.Name = StringTable.GetString2(5264);
            this.一级注册.Size = new Size(338, 191);
            this.一级注册.TabIndex = 16;
            this.一级注册.TitleHeight = 32;
            this.一级注册.TitleText = StringTable.GetString2(17762);
            this.一级注册.内容填充颜色 = Color.FromArgb(255, 255, 255);
            this.一级注册.字体颜色 = Color.FromArgb(30, 144, 255);
            this.一级注册.是否自动颜色 = false;
            this.一级注册.标题填充颜色 = Color.FromArgb(248, 249, 249);
            this.一级注册.边框颜色 = Color.FromArgb(180, 180, 180);
            this.一级注册.Paint += new PaintEventHandler(this.一级注册_Paint);
            // 
            // tx职务
            // 
            this.tx职务.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tx职务.ForeColor = Color.Gray;
            this.tx职务.Location = new Point(81, 118);
            this.tx职务.Name = StringTable.GetString2(3660);
            this.tx职务.Size = new Size(244, 21);
            this.tx职务.TabIndex = 3;
            // 
            // lb职务
            // 
            this.lb职务.AutoSize = true;
            this.lb职务.BackColor = Color.White;
            this.lb职务.ForeColor = Color.FromArgb(56, 158, 172);
            this.lb职务.Location = new Point(37, 122);
            this.lb职务.Name = StringTable.GetString2(17780);
            this.lb职务.Size = new Size(35, 12);
            this.lb职务.TabIndex = 24;
            this.lb职务.Text = StringTable.GetString2(17796);
            // 
            // tx单位
            // 
            this.tx单位.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tx单位.ForeColor = Color.Gray;
            this.tx单位.Location = new Point(81, 47);
            this.tx单位.Name = StringTable.GetString2(3604);
            this.tx单位.Size = new Size(244, 21);
            this.tx单位.TabIndex = 1;
            // 
            // lb单位
            // 
            this.lb单位.AutoSize = true;
            this.lb单位.BackColor = Color.White;
            this.lb单位.ForeColor = Color.FromArgb(56, 158, 172);
            this.lb单位.Location = new Point(13, 52);
            this.lb单位.Name = StringTable.GetString2(3624);
            this.lb单位.Size = new Size(59, 12);
            this.lb单位.TabIndex = 22;
            this.lb单位.Text = StringTable.GetString2(17806);
            // 
            // tx姓名
            // 
            this.tx姓名.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tx姓名.ForeColor = Color.Gray;
            this.tx姓名.Location = new Point(81, 81);
            this.tx姓名.Name = StringTable.GetString2(11342);
            this.tx姓名.Size = new Size(244, 21);
            this.tx姓名.TabIndex = 2;
            // 
            // lb姓名
            // 
            this.lb姓名.AutoSize = true;
            this.lb姓名.BackColor = Color.White;
            this.lb姓名.ForeColor = Color.FromArgb(56, 158, 172);
            this.lb姓名.Location = new Point(37, 86);
            this.lb姓名.Name = StringTable.GetString2(8740);
            this.lb姓名.Size = new Size(35, 12);
            this.lb姓名.TabIndex = 20;
            this.lb姓名.Text = StringTable.GetString2(17820);
            // 
            // tx手机号
            // 
            this.tx手机号.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tx手机号.ForeColor = Color.Gray;
            this.tx手机号.Location = new Point(81, 153);
            this.tx手机号.Name = StringTable.GetString2(17138);
            this.tx手机号.Size = new Size(244, 21);
            this.tx手机号.TabIndex = 4;
            // 
            // lb手机号
            // 
            this.lb手机号.AutoSize = true;
            this.lb手机号.BackColor = Color.White;
            this.lb手机号.ForeColor = Color.FromArgb(56, 158, 172);
            this.lb手机号.Location = new Point(25, 157);
            this.lb手机号.Name = StringTable.GetString2(17158);
            this.lb手机号.Size = new Size(47, 12);
            this.lb手机号.TabIndex = 17;
            this.lb手机号.Text = StringTable.GetString2(17830);
            // 
            // 立即验证
            // 
            this.立即验证.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.立即验证.BackColor = Color.DodgerBlue;
            this.立即验证.FlatStyle = FlatStyle.Flat;
            this.立即验证.ForeColor = Color.White;
            this.立即验证.Location = new Point(280, 375);
            this.立即验证.Name = StringTable.GetString2(5754);
            this.立即验证.Size = new Size(78, 44);
            this.立即验证.TabIndex = 5;
            this.立即验证.Text = StringTable.GetString2(4946);
            this.立即验证.UseVisualStyleBackColor = false;
            this.立即验证.Click += new EventHandler(this.立即验证_Click);
            // 
            // 引荐人面板
            // 
            this.引荐人面板.aliType = (CoreUI.AliType)1;
            this.引荐人面板.AllCon = null;
            this.引荐人面板.BodyNoBackColor = false;
            this.引荐人面板.Controls.Add(this.tx引荐人);
            this.引荐人面板.Controls.Add(this.lb引荐人);
            this.引荐人面板.direction = (CoreUI.Direction)0;
            this.引荐人面板.Location = new Point(20, 273);
            this.引荐人面板.Name = StringTable.GetString2(8672);
            this.引荐人面板.Size = new Size(338, 83);
            this.引荐人面板.TabIndex = 17;
            this.引荐人面板.TitleHeight = 32;
            this.引荐人面板.TitleText = StringTable.GetString2(17842);
            this.引荐人面板.内容填充颜色 = Color.FromArgb(255, 255, 255);
            this.引荐人面板.字体颜色 = Color.FromArgb(30, 144, 255);
            this.引荐人面板.是否自动颜色 = false;
            this.引荐人面板.标题填充颜色 = Color.FromArgb(248, 249, 249);
            this.引荐人面板.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // tx引荐人
            // 
            this.tx引荐人.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tx引荐人.ForeColor = Color.Gray;
            this.tx引荐人.Location = new Point(81, 47);
            this.tx引荐人.Name = StringTable.GetString2(17852);
            this.tx引荐人.Size = new Size(244, 21);
            this.tx引荐人.TabIndex = 1;
            // 
            // lb引荐人
            // 
            this.lb引荐人.AutoSize = true;
            this.lb引荐人.BackColor = Color.White;
            this.lb引荐人.ForeColor = Color.FromArgb(56, 158, 172);
            this.lb引荐人.Location = new Point(25, 51);
            this.lb引荐人.Name = StringTable.GetString2(17872);
            this.lb引荐人.Size = new Size(47, 12);
            this.lb引荐人.TabIndex = 22;
            this.lb引荐人.Text = StringTable.GetString2(17830);
            // 
            // RegistrationForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(235, 240, 242);
            this.ClientSize = new Size(373, 435);
            this.Controls.Add(this.引荐人面板);
            this.Controls.Add(this.一级注册);
            this.Controls.Add(this.标题栏);
            this.Controls.Add(this.lb提示2);
            this.Controls.Add(this.lb提示1);
            this.Controls.Add(this.lb倒计时);
            this.Controls.Add(this.立即验证);
            this.Name = StringTable.GetString2(17888);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StringTable.GetString2(17474);
            this.Load += new EventHandler(this.RegistrationForm_Load);
            this.标题栏.ResumeLayout(false);
            this.标题栏.PerformLayout();
            this.一级注册.ResumeLayout(false);
            this.一级注册.PerformLayout();
            this.引荐人面板.ResumeLayout(false);
            this.引荐人面板.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void RegistrationForm_Shown(object sender, EventArgs e)
        {
            tx单位.Focus();
        }

        /// <summary>
        /// Checks run in order: unit, name, post, phone. The first failure shows its message at
        /// that text box and stops, so later fields are not checked.
        /// </summary>
        void 新获取验证码1()
        {
            SubmitState o = new SubmitState();
            o.owner = this;

            string sr = "";
            if (!Validators.gs公司(tx单位.Text, out sr))
            {
                Steep.SteepShowhd(tx单位, sr);
                return;
            }
            if (!Validators.xm姓名(tx姓名.Text, out sr))
            {
                Steep.SteepShowhd(tx姓名, sr);
                return;
            }
            if (!Validators.zw职务(tx职务.Text, out sr))
            {
                Steep.SteepShowhd(tx职务, sr);
                return;
            }
            if (!Validators.sj手机号(tx手机号.Text, out sr))
            {
                Steep.SteepShowhd(tx手机号, sr);
                return;
            }

            // A referrer equal to the box's Tag counts as none. For example, Tag "a" with text " a
            // " trims to "a" and becomes "".
            o.referrer = tx引荐人.Text.Trim();
            if (tx引荐人.Tag != null && tx引荐人.Tag.ToString() == o.referrer)
            {
                o.referrer = "";
            }

            // A non-empty referrer must pass the same phone-number check, with an extra table
            // entry added to the message.
            if (o.referrer != "")
            {
                if (!Validators.sj手机号(tx引荐人.Text.Trim(), out sr))
                {
                    Steep.SteepShowhd(tx引荐人, sr + StringTable.GetString2(17908));
                    return;
                }
            }

            o.verification = new zmq手机验证();
            o.verification.手机号 = tx手机号.Text;
            o.verification.引荐人 = o.referrer;

            // A non-empty result is an error shown at the button, and nothing is sent.
            string b = o.verification.验证();
            if (b != "")
            {
                Steep.SteepShowhd(立即验证, b);
                return;
            }

            // The reply goes to this SubmitState, which keeps the referrer and verification as
            // they were at send time.
            GalvaLia.SkyZmq.ClientHost.msg.SendObject(o.verification, SkyNet.RequestType.验证手机, o.OnRegisterResponse);
        }

        void tm_Tick(object sender, EventArgs e)
        {
            // The label must hold an integer, since it drops by one per tick. The form closes when
            // the text equals table entry 9912.
            int c = int.Parse(lb倒计时.Text) - 1;
            lb倒计时.Text = c.ToString();
            if (lb倒计时.Text == StringTable.GetString2(9912))
            {
                tm.Enabled = false;
                Close();
            }
        }

        private sealed class SubmitState
        {
            public zmq手机验证 verification;
            public string referrer;
            public RegistrationForm owner;

            internal void OnRegisterResponse(MsgDat t)
            {
                // Any reply other than table entry 18092 is shown at the button and changes
                // nothing, so the user can press it again.
                if (t.dat != StringTable.GetString2(18092))
                {
                    Steep.SteepShowhd(owner.立即验证, t.dat);
                    return;
                }

                owner.IsSubmitted = true;
                owner.Registration = new zmq手机注册();
                owner.Registration.手机号 = verification.手机号;
                owner.Registration.单位名称 = owner.tx单位.Text.Trim();
                owner.Registration.姓名 = owner.tx姓名.Text.Trim();
                owner.Registration.职务 = owner.tx职务.Text.Trim();
                owner.Registration.引荐人 = referrer;
                // Hides every input and the button, leaving only the prompts and the countdown
                // reset to its starting entry.
                owner.一级注册.Visible = false;
                owner.立即验证.Visible = false;
                owner.引荐人面板.Visible = false;
                owner.lb倒计时.Text = StringTable.GetString2(17732);
                owner.启动倒计时();
            }
        }
    }
}
