using System.Drawing;
using System.Windows.Forms;

namespace LanriNex.CADBase.Tool.ZJDraw.MapForm
{
    /// <summary>
    /// 标签浏览窗口：定位设置面板旁的非模态窗口，labView1 显示当前图层的字段树并试算注记模板
    /// </summary>
    public class LabBrowseForm : Form
    {
        public LabView labView1;

        public LabBrowseForm()
        {
            labView1 = new LabView();
            SuspendLayout();
            // The field tree fills the window.
            labView1.Dock = DockStyle.Fill;
            labView1.Name = "labView1";
            ClientSize = new Size(232, 339);
            Controls.Add(labView1);
            // A resizable tool window that stays out of the taskbar.
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Name = "LabBrowseForm";
            Text = "标签浏览";
            ResumeLayout(false);
        }
    }
}
