using System;
using System.Drawing;
using System.Windows.Forms;

namespace PublicLib.Reg
{
    /// <summary>
    /// 授权校验失败时的提示窗口：可导入注册文件
    /// </summary>
    public class KeyForm : Form
    {
        public KeyForm()
        {
            Text = "授权提示";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 110);
            var label = new Label { Left = 12, Top = 14, Width = 296, Height = 40, Text = "未检测到有效授权，请插入加密锁或导入注册文件。" };
            var load = new Button { Left = 120, Top = 70, Width = 100, Text = "导入注册文件" };
            var close = new Button { Left = 228, Top = 70, Width = 80, Text = "关闭", DialogResult = DialogResult.Cancel };
            // The form closes once the import call returns, whatever its outcome.
            load.Click += (a, b) => { CalbeVio.UserReg.UsingLicense(); Close(); };
            Controls.AddRange(new Control[] { label, load, close });
            // Escape acts as the close button, which returns Cancel.
            CancelButton = close;
        }
    }
}
