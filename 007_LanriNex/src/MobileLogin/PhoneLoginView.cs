namespace MobileLogin
{
    internal partial class PhoneLoginView
    {
        /// <summary>
        /// 手机号登录页：显示上次登录的手机号；保存了密码的 MD5 且开启自动登录时，用它自动登录
        /// </summary>
        public PhoneLoginView()
        {
            InitializeComponent();
            SetTextBoxDefaultText(phoneTextBox, Resources2.StringTable.GetString2(17550));
            LoginSettings.Config saved = LoginSettings.LoginState.Current;
            if (!string.IsNullOrEmpty(saved.user))
                phoneTextBox.Text = saved.user;
            // Auto-login needs both the setting switched on and a saved hash. Otherwise only the
            // phone number is prefilled.
            if (!saved.isAutoLogin || string.IsNullOrEmpty(saved.pasmd5))
                return;
            var dat = new SkyNet.zmq手机登录 { 手机号 = saved.user, pasmd5 = saved.pasmd5 };
            LoginToServer(GalvaLia.SkyZmq.ClientHost.msg, dat, new GalvaLia.SkyZmq.SkyClient.receiveFun(t =>
            {
                // Any reply other than that table text counts as failure and is shown as a tip at
                // the login button. OnLoggedIn runs only on success.
                if (t.dat != Resources2.StringTable.GetString2(18092))
                {
                    ShowControlTip(loginButton, t.dat);
                    return;
                }
                if (OnLoggedIn != null)
                    OnLoggedIn();
            }));
        }
    }
}
