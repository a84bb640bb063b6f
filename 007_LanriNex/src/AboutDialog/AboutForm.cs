using System.Windows.Forms;

namespace AboutDialog
{
    /// <summary>
    /// 注册完成后的关于窗口：产品名称、版本和注册的手机号（ProductAbout.AboutForm 是某个应用功能的关于窗口，要一个 MenuCommand）
    /// </summary>
    internal class AboutForm : Form
    {
        public AboutForm(string phone)
        {
            // When ProductInfo is null the name and version print empty, and only the registration
            // line with the phone remains.
            CoreSYS.Product p = SystemInfo.SystemProbe.ProductInfo;
            Text = "关于";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(320, 120);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Text = string.Format("{0} {1}\n\n注册成功，账号：{2}", p == null ? "" : p.name, p == null ? "" : p.ProVer_Short, phone)
            });
        }
    }
}
