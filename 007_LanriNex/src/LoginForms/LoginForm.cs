using System.Windows.Forms;

namespace LoginForms
{
    /// <summary>
    /// 登录窗口：手机号登录页放在对话框里，登录成功后关闭
    /// </summary>
    public class LoginForm : Form
    {
        public LoginForm()
        {
            Text = "会员登录";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            MobileLogin.PhoneLoginView view = new MobileLogin.PhoneLoginView { Dock = DockStyle.Fill };
            // The dialog is sized to the view's designed size before docking fills it.
            ClientSize = view.Size;
            Controls.Add(view);
            // Callers of ShowDialog see OK only after a successful login.
            view.OnLoggedIn = () => { DialogResult = DialogResult.OK; Close(); };
        }
    }
}
