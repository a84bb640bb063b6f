using System.Windows.Forms;

namespace LanriNex.Tool.Pols
{
    /// <summary>
    /// 属性编辑器的一页: 属性列表, 没有属性时在上方显示提示
    /// </summary>
    public class GridListPanel : UserControl
    {
        public CoreUI.SkyListView listView;
        public Label statusLabel;

        public GridListPanel()
        {
            this.listView = new CoreUI.SkyListView();
            this.statusLabel = new Label();
            this.SuspendLayout();
            this.listView.Dock = DockStyle.Fill;
            this.statusLabel.Dock = DockStyle.Top;
            this.statusLabel.Height = 24;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.statusLabel.Text = "没有属性数据";
            // Hidden until a page has no properties.
            this.statusLabel.Visible = false;
            this.Controls.Add(this.listView);
            // Added after the list so it docks first at the top, and the list fills the rest.
            this.Controls.Add(this.statusLabel);
            this.ResumeLayout(false);
        }
    }
}
