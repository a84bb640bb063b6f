using System.Collections.Generic;
using System.Windows.Forms;
using CoreUI.Cons;

namespace LanveRix.UI
{
    /// <summary>
    /// 折叠栏中的一项：标题条 bar（isExp 为展开）与其下的设置控件
    /// </summary>
    public class BarDat
    {
        public PsCheck bar;
        public Control con;

        public BarDat(Control con)
        {
            this.con = con;
            bar = new PsCheck();
            bar.label1.Text = con.Text;
            // The check box is hidden, so clicking the bar only expands or collapses it.
            bar.checkBox1.Visible = false;
        }
    }

    /// <summary>
    /// 竖向折叠栏：每项一条标题，点标题展开或收起其设置控件，各项自上而下排列
    /// </summary>
    public class SkyBar : Panel
    {
        public List<BarDat> bars = new List<BarDat>();

        public long TimeLeft { get; set; }

        public SkyBar()
        {
            AutoScroll = true;
        }

        public void init(List<BarDat> dats)
        {
            // Replaces the existing items entirely; each bar is followed by its own control.
            Controls.Clear();
            bars = dats;
            foreach (BarDat b in bars)
            {
                b.bar.ClickControlEvent += OnBarClick;
                Controls.Add(b.bar);
                Controls.Add(b.con);
            }
            LayoutBars();
        }

        private void OnBarClick(PsCheck sender)
        {
            sender.isExp = !sender.isExp;
            LayoutBars();
        }

        /// <summary>
        /// 只展开 c 所在的一项，其余收起
        /// </summary>
        public void SetExpControl(Control c)
        {
            foreach (BarDat b in bars)
            {
                b.bar.isExp = b.con == c;
            }
            LayoutBars();
            // Called after layout so c is already at its new position.
            ScrollControlIntoView(c);
        }

        public void LayoutBars()
        {
            // Starts at AutoScrollPosition.Y, which is 0 or negative, so items follow the scroll.
            // For example, scrolled down 50 gives y = -50.
            int y = AutoScrollPosition.Y;
            int width = ClientSize.Width;
            foreach (BarDat b in bars)
            {
                b.bar.SetBounds(0, y, width, b.bar.Height);
                y += b.bar.Height;
                // A collapsed item's control is hidden and takes no height.
                b.con.Visible = b.bar.isExp;
                if (b.bar.isExp)
                {
                    b.con.SetBounds(0, y, width, b.con.Height);
                    y += b.con.Height;
                }
            }
        }

        /// <summary>
        /// Widths follow ClientSize, so every resize lays the items out again.
        /// </summary>
        protected override void OnResize(System.EventArgs eventargs)
        {
            base.OnResize(eventargs);
            LayoutBars();
        }
    }
}
