namespace MobileLogin
{
    internal partial class PhoneLoginView : CoreUI.CadUI.ViewBase
    {
        public delegate void LoginCompletedHandler();

        public LoginCompletedHandler OnLoggedIn;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label phoneLabel;
        private System.Windows.Forms.TextBox phoneTextBox;
        private CoreUI.SkyPanel loginPanel;
        private System.Windows.Forms.Button loginButton;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.LinkLabel forgotPasswordLinkLabel;
        private System.Windows.Forms.LinkLabel registerLinkLabel;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Panel backgroundPanel;
        private System.Windows.Forms.Panel contentPanel;

        static PhoneLoginView()
        {
        }

        private void OnRegisterLinkClicked(object a, System.Windows.Forms.LinkLabelLinkClickedEventArgs b)
        {
            var registrationForm = new PhoneRegistration2.RegistrationForm();
            registrationForm.ShowDialog();
            if (!registrationForm.IsSubmitted)
                return;

            var registerForm = new App.Registration.RegisterForm { Registration = registrationForm.Registration };
            registerForm.ShowDialog();
            if (!registerForm.Registered)
                return;

            new AboutDialog.AboutForm(registerForm.Registration.手机号).ShowDialog();
            phoneTextBox.Text = registerForm.Registration.手机号;
            SetForeColor(phoneTextBox, System.Drawing.Color.Black);
            LoginSettings.LoginState.Current.user = (string)GetControlText(phoneTextBox);
            LoginSettings.LoginState.Current.pasmd5 = "";
            ShowControlTip(loginButton, Resources2.StringTable.GetString2(17340));
        }

        private void OnForgotPasswordLinkClicked(object a, System.Windows.Forms.LinkLabelLinkClickedEventArgs b)
        {
            var verifyForm = new App.PhoneVerification.VerifyForm();
            ShowDialogForm(verifyForm);
            if (!verifyForm.IsVerified)
                return;

            var recoveryForm = new PasswordRecovery.PasswordRecoveryForm(verifyForm.VerifiedPhone);
            ShowDialogForm(recoveryForm);
            if (recoveryForm.RecoverySucceeded)
            {
                phoneTextBox.Text = verifyForm.VerifiedPhone;
                phoneTextBox.ForeColor = System.Drawing.Color.Black;
                CoreSYS.Steep.SteepShowhd(loginButton, Resources2.StringTable.GetString2(17372));
            }

            LoginSettings.LoginState.Current.user = (string)GetControlText(phoneTextBox);
            LoginSettings.LoginState.Current.pasmd5 = "";
        }

        private void OnLoginButtonClick(object a, System.EventArgs b)
        {
            SkyNet.TextSender.SenWait(loginButton, new SkyNet.TextSender.zmqSenFunction(SubmitLogin));
        }

        private void SubmitLogin()
        {
            if (phoneTextBox.Text == "" || Equals(GetControlText(phoneTextBox), phoneTextBox.Tag))
            {
                ShowControlTip(phoneTextBox, Resources2.StringTable.GetString2(17550));
                return;
            }

            if (passwordTextBox.Text == "")
            {
                CoreSYS.Steep.SteepShowhd(passwordTextBox, Resources2.StringTable.GetString2(17292));
                return;
            }

            if (((string)GetControlText(passwordTextBox)).Length < 6)
            {
                CoreSYS.Steep.SteepShowhd(passwordTextBox, Resources2.StringTable.GetString2(17566));
                return;
            }

            var dat = new SkyNet.zmq手机登录();
            dat.手机号 = phoneTextBox.Text;
            dat.pasmd5 = CoreSYS.MD5Op.MD5Encoding(passwordTextBox.Text);

            string error = dat.验证();
            if (IsNotEqualString(error, ""))
            {
                CoreSYS.Steep.SteepShowhd(loginButton, error);
                return;
            }

            LoginToServer(GalvaLia.SkyZmq.ClientHost.msg, dat, new GalvaLia.SkyZmq.SkyClient.receiveFun(t =>
            {
                string message = t.dat;
                if (message != Resources2.StringTable.GetString2(18092))
                {
                    CoreSYS.Steep.SteepShowhd(loginButton, message);
                    return;
                }

                LoginSettings.LoginState.Current.user = dat.手机号;
                LoginSettings.LoginState.Current.pasmd5 = dat.pasmd5;
                LoginSettings.LoginState.Current.isAutoLogin = true;
                LoginSettings.LoginState.Current.Save();
                if (OnLoggedIn != null)
                    OnLoggedIn();
            }));
        }

        protected override void Dispose(bool a)
        {
            if (a && components != null)
                DisposeObject(components);
            base.Dispose(a);
        }

        private void InitializeComponent()
        {
            titleLabel = new System.Windows.Forms.Label();
            phoneLabel = new System.Windows.Forms.Label();
            phoneTextBox = new System.Windows.Forms.TextBox();
            loginPanel = new CoreUI.SkyPanel();
            registerLinkLabel = new System.Windows.Forms.LinkLabel();
            forgotPasswordLinkLabel = new System.Windows.Forms.LinkLabel();
            loginButton = new System.Windows.Forms.Button();
            passwordTextBox = new System.Windows.Forms.TextBox();
            passwordLabel = new System.Windows.Forms.Label();
            headerPanel = new System.Windows.Forms.Panel();
            backgroundPanel = new System.Windows.Forms.Panel();
            contentPanel = new System.Windows.Forms.Panel();
            ((System.Windows.Forms.Control)loginPanel).SuspendLayout();
            headerPanel.SuspendLayout();
            backgroundPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            base.SuspendLayout();

            SetAnchor(titleLabel, System.Windows.Forms.AnchorStyles.Top);
            titleLabel.AutoSize = true;
            titleLabel.BackColor = GetHeaderBackColor();
            titleLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(17400), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
            SetForeColor(titleLabel, GetWhiteColor());
            SetLocation(titleLabel, new System.Drawing.Point(77, 14));
            SetControlName(titleLabel, Resources2.StringTable.GetString2(3962));
            SetControlSize(titleLabel, new System.Drawing.Size(192, 16));
            titleLabel.TabIndex = 0;
            titleLabel.Text = Resources2.StringTable.GetString2(17410);

            SetAutoSize(phoneLabel, true);
            phoneLabel.ForeColor = GetBlackColor();
            phoneLabel.Location = new System.Drawing.Point(13, 20);
            phoneLabel.Name = Resources2.StringTable.GetString2(8740);
            phoneLabel.Size = new System.Drawing.Size(35, 12);
            SetTabIndex(phoneLabel, 2);
            SetControlText(phoneLabel, Resources2.StringTable.GetString2(17440));

            phoneTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            phoneTextBox.ForeColor = GetBlackColor();
            phoneTextBox.Location = new System.Drawing.Point(53, 16);
            phoneTextBox.Name = Resources2.StringTable.GetString2(3604);
            phoneTextBox.Size = new System.Drawing.Size(170, 21);
            phoneTextBox.TabIndex = 1;

            ((System.Windows.Forms.Control)loginPanel).Anchor = System.Windows.Forms.AnchorStyles.Top;
            SetBackColor(loginPanel, MakeColor(250, 250, 250));
            loginPanel.ColorBK = System.Drawing.Color.FromArgb(224, 224, 224);
            AddControl(((System.Windows.Forms.Control)loginPanel).Controls, registerLinkLabel);
            ((System.Windows.Forms.Control)loginPanel).Controls.Add((System.Windows.Forms.Control)forgotPasswordLinkLabel);
            ((System.Windows.Forms.Control)loginPanel).Controls.Add((System.Windows.Forms.Control)loginButton);
            AddControl(GetControls(loginPanel), passwordTextBox);
            ((System.Windows.Forms.Control.ControlCollection)GetControls(loginPanel)).Add((System.Windows.Forms.Control)passwordLabel);
            AddControl(((System.Windows.Forms.Control)loginPanel).Controls, phoneTextBox);
            AddControl(GetControls(loginPanel), phoneLabel);
            ((System.Windows.Forms.Control)loginPanel).Location = new System.Drawing.Point(41, 50);
            SetControlName(loginPanel, Resources2.StringTable.GetString2(5356));
            ((System.Windows.Forms.Control)loginPanel).Size = new System.Drawing.Size(235, 126);
            SetTabIndex(loginPanel, 4);

            SetAutoSize(registerLinkLabel, true);
            SetFont(registerLinkLabel, new System.Drawing.Font(Resources2.StringTable.GetString2(17400), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134));
            SetForeColor(registerLinkLabel, System.Drawing.Color.Black);
            registerLinkLabel.LinkColor = System.Drawing.Color.FromArgb(64, 64, 64);
            SetLocation(registerLinkLabel, new System.Drawing.Point(108, 93));
            registerLinkLabel.Name = Resources2.StringTable.GetString2(17450);
            registerLinkLabel.Size = new System.Drawing.Size(53, 12);
            registerLinkLabel.TabIndex = 5;
            ((System.Windows.Forms.Label)registerLinkLabel).TabStop = true;
            registerLinkLabel.Text = Resources2.StringTable.GetString2(17474);
            registerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnRegisterLinkClicked);

            forgotPasswordLinkLabel.AutoSize = true;
            forgotPasswordLinkLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(17400), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
            SetForeColor(forgotPasswordLinkLabel, GetBlackColor());
            forgotPasswordLinkLabel.LinkColor = MakeColor(64, 64, 64);
            forgotPasswordLinkLabel.Location = new System.Drawing.Point(52, 93);
            forgotPasswordLinkLabel.Name = Resources2.StringTable.GetString2(3916);
            SetControlSize(forgotPasswordLinkLabel, new System.Drawing.Size(53, 12));
            SetTabIndex(forgotPasswordLinkLabel, 4);
            ((System.Windows.Forms.Label)forgotPasswordLinkLabel).TabStop = true;
            SetControlText(forgotPasswordLinkLabel, Resources2.StringTable.GetString2(17486));
            forgotPasswordLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnForgotPasswordLinkClicked);

            loginButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            loginButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            SetFont(loginButton, new System.Drawing.Font(Resources2.StringTable.GetString2(17400), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134));
            loginButton.ForeColor = System.Drawing.Color.Black;
            loginButton.Location = new System.Drawing.Point(167, 86);
            SetControlName(loginButton, Resources2.StringTable.GetString2(3574));
            SetControlSize(loginButton, new System.Drawing.Size(56, 27));
            loginButton.TabIndex = 3;
            loginButton.Text = Resources2.StringTable.GetString2(17498);
            loginButton.UseVisualStyleBackColor = true;
            loginButton.Click += new System.EventHandler(OnLoginButtonClick);

            passwordTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            passwordTextBox.ForeColor = System.Drawing.Color.Black;
            passwordTextBox.Location = new System.Drawing.Point(53, 49);
            SetControlName(passwordTextBox, Resources2.StringTable.GetString2(11342));
            passwordTextBox.PasswordChar = '●';
            passwordTextBox.Size = new System.Drawing.Size(170, 21);
            passwordTextBox.TabIndex = 2;

            SetAutoSize(passwordLabel, true);
            passwordLabel.ForeColor = GetBlackColor();
            SetLocation(passwordLabel, new System.Drawing.Point(13, 53));
            SetControlName(passwordLabel, Resources2.StringTable.GetString2(3680));
            SetControlSize(passwordLabel, new System.Drawing.Size(35, 12));
            passwordLabel.TabIndex = 4;
            passwordLabel.Text = Resources2.StringTable.GetString2(17506);

            SetAnchor(headerPanel, System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            SetBackColor(headerPanel, GetHeaderBackColor());
            AddControl(headerPanel.Controls, titleLabel);
            headerPanel.Location = new System.Drawing.Point(-7, -2);
            SetControlName(headerPanel, Resources2.StringTable.GetString2(3408));
            headerPanel.Size = new System.Drawing.Size(327, 43);
            headerPanel.TabIndex = 7;

            SetBackColor(backgroundPanel, System.Drawing.Color.WhiteSmoke);
            backgroundPanel.Controls.Add((System.Windows.Forms.Control)contentPanel);
            SetDock(backgroundPanel, System.Windows.Forms.DockStyle.Fill);
            backgroundPanel.Location = new System.Drawing.Point(0, 0);
            backgroundPanel.Name = Resources2.StringTable.GetString2(3798);
            backgroundPanel.Size = new System.Drawing.Size(320, 759);
            backgroundPanel.TabIndex = 10;

            contentPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            contentPanel.Controls.Add((System.Windows.Forms.Control)loginPanel);
            AddControl(contentPanel.Controls, headerPanel);
            SetLocation(contentPanel, new System.Drawing.Point(0, 0));
            SetControlName(contentPanel, Resources2.StringTable.GetString2(17516));
            contentPanel.Size = new System.Drawing.Size(320, 202);
            contentPanel.TabIndex = 8;

            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            SetAutoScaleMode(this, System.Windows.Forms.AutoScaleMode.Font);
            SetBackColor(this, System.Drawing.Color.FromArgb(0, 51, 116));
            base.Controls.Add((System.Windows.Forms.Control)backgroundPanel);
            SetFormName(this, Resources2.StringTable.GetString2(17532));
            SetFormSize(this, new System.Drawing.Size(320, 759));
            ResumeControlLayout(loginPanel, false);
            PerformControlLayout(loginPanel);
            headerPanel.ResumeLayout(false);
            PerformControlLayout(headerPanel);
            ResumeControlLayout(backgroundPanel, false);
            contentPanel.ResumeLayout(false);
            ResumeFormLayout(this, false);
        }

        internal static void SetTextBoxDefaultText(
            System.Object a,
            System.Object b)
        {
            CoreSYS.OsHelper.z置编辑框默认文本((System.Windows.Forms.TextBox)a, (System.String)b);
        }

        internal static void SetControlText(
            System.Object a,
            System.Object b)
        {
            ((System.Windows.Forms.Control)a).Text = (System.String)b;
        }

        internal static void SetForeColor(
            System.Object a,
            System.Drawing.Color b)
        {
            ((System.Windows.Forms.Control)a).ForeColor = b;
        }

        internal static System.Object GetControlText(
            System.Object a)
        {
            return ((System.Windows.Forms.Control)a).Text;
        }

        internal static void ShowControlTip(
            System.Object a,
            System.Object b)
        {
            CoreSYS.Steep.SteepShowhd((System.Windows.Forms.Control)a, (System.String)b);
        }

        internal static System.Windows.Forms.DialogResult ShowDialogForm(
            System.Object a)
        {
            return ((System.Windows.Forms.Form)a).ShowDialog();
        }

        internal static void DisposeObject(
            System.Object a)
        {
            ((System.IDisposable)a).Dispose();
        }

        internal static void SetAnchor(
            System.Object a,
            System.Windows.Forms.AnchorStyles b)
        {
            ((System.Windows.Forms.Control)a).Anchor = b;
        }

        internal static System.Drawing.Color GetHeaderBackColor()
        {
            return System.Drawing.Color.DodgerBlue;
        }

        internal static System.Drawing.Color GetWhiteColor()
        {
            return System.Drawing.Color.White;
        }

        internal static void SetLocation(
            System.Object a,
            System.Drawing.Point b)
        {
            ((System.Windows.Forms.Control)a).Location = b;
        }

        internal static void SetControlName(
            System.Object a,
            System.Object b)
        {
            ((System.Windows.Forms.Control)a).Name = (System.String)b;
        }

        internal static void SetControlSize(
            System.Object a,
            System.Drawing.Size b)
        {
            ((System.Windows.Forms.Control)a).Size = b;
        }

        internal static void SetAutoSize(
            System.Object a,
            System.Boolean b)
        {
            ((System.Windows.Forms.Control)a).AutoSize = b;
        }

        internal static System.Drawing.Color GetBlackColor()
        {
            return System.Drawing.Color.Black;
        }

        internal static void SetTabIndex(
            System.Object a,
            System.Int32 b)
        {
            ((System.Windows.Forms.Control)a).TabIndex = b;
        }

        internal static System.Drawing.Color MakeColor(
            System.Int32 a,
            System.Int32 b,
            System.Int32 c)
        {
            return System.Drawing.Color.FromArgb(a, b, c);
        }

        internal static void SetBackColor(
            System.Object a,
            System.Drawing.Color b)
        {
            ((System.Windows.Forms.Control)a).BackColor = b;
        }

        internal static void AddControl(
            System.Object a,
            System.Object b)
        {
            ((System.Windows.Forms.Control.ControlCollection)a).Add((System.Windows.Forms.Control)b);
        }

        internal static System.Object GetControls(
            System.Object a)
        {
            return ((System.Windows.Forms.Control)a).Controls;
        }

        internal static void SetFont(
            System.Object a,
            System.Object b)
        {
            ((System.Windows.Forms.Control)a).Font = (System.Drawing.Font)b;
        }

        internal static void SetDock(
            System.Object a,
            System.Windows.Forms.DockStyle b)
        {
            ((System.Windows.Forms.Control)a).Dock = b;
        }

        internal static void SetAutoScaleMode(
            System.Object a,
            System.Windows.Forms.AutoScaleMode b)
        {
            ((System.Windows.Forms.ContainerControl)a).AutoScaleMode = b;
        }

        internal static void SetFormName(
            System.Object a,
            System.Object b)
        {
            ((System.Windows.Forms.Control)a).Name = (System.String)b;
        }

        internal static void SetFormSize(
            System.Object a,
            System.Drawing.Size b)
        {
            ((System.Windows.Forms.Control)a).Size = b;
        }

        internal static void ResumeControlLayout(
            System.Object a,
            System.Boolean b)
        {
            ((System.Windows.Forms.Control)a).ResumeLayout(b);
        }

        internal static void PerformControlLayout(
            System.Object a)
        {
            ((System.Windows.Forms.Control)a).PerformLayout();
        }

        internal static void ResumeFormLayout(
            System.Object a,
            System.Boolean b)
        {
            ((System.Windows.Forms.Control)a).ResumeLayout(b);
        }

        internal static bool IsNotEqualString(
            System.Object a,
            System.Object b)
        {
            return (System.String)a != (System.String)b;
        }

        internal static void LoginToServer(
            System.Object a,
            System.Object b,
            System.Object c)
        {
            ((GalvaLia.SkyZmq.SkyClient)a).Login((SkyNet.zmq手机登录)b, (GalvaLia.SkyZmq.SkyClient.receiveFun)c);
        }
    }
}
