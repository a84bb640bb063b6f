using System.Windows.Forms;

namespace CoreUI.CadUI
{
    /// <summary>
    /// 面板页的基类：放在主工具面板页签里的用户控件
    /// </summary>
    public class ViewBase : UserControl
    {
        public ViewBase()
        {
            // Light grey background shared by every panel page.
            this.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
        }
    }
}
