using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace RalvoDor
{
    /// <summary>
    /// 录入对话框：用 SkyListView 显示一个 ItemPage，点“确定”时验证并保存页面（AttributeOp.ShowPage 用）
    /// </summary>
    public class InputForm : Form
    {
        /// <summary>
        /// Set only when SavePage succeeds. Cancelling or closing the window leaves it false.
        /// </summary>
        public bool isOK;
        public SkyListView listView = new SkyListView();
        public ItemPage page;

        public InputForm(ItemPage page, string title = "")
        {
            this.page = page;
            // An empty title falls back to the page's own text.
            Text = title == "" ? page.Text : title;
            ClientSize = new Size(420, 520);
            StartPosition = FormStartPosition.CenterScreen;

            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Button ok = new Button { Name = "ok", Text = "确定", Size = new Size(80, 28), Location = new Point(ClientSize.Width - 180, 6), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            Button cancel = new Button { Name = "cancel", Text = "取消", Size = new Size(80, 28), Location = new Point(ClientSize.Width - 90, 6), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            ok.Click += (s, e) =>
            {
                // 验证不通过时留在对话框里
                if (page.SavePage())
                {
                    isOK = true;
                    Close();
                }
            };
            cancel.Click += (s, e) => Close();
            bottom.Controls.Add(ok);
            bottom.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            listView.Dock = DockStyle.Fill;
            listView.init(page);
            // The filling list is added before the bottom panel, so the panel docks first and the
            // list takes the remaining space.
            Controls.Add(listView);
            Controls.Add(bottom);
        }
    }
}
