/*
 * A panel that paints a title band beside a content area and fits one hosted control, AllCon, into
 * that content area. On the first paint, OnPaint positions AllCon through SetALLCon and, when
 * 是否自动颜色 is set, copies the content fill colour to the child controls. It then sets layoutApplied
 * so this setup runs only once. Every paint fills and outlines both bands from the ARGB fields.
 * With Direction.横向 the title takes the top TitleHeight pixels; otherwise it takes the left
 * TitleHeight pixels and the text is drawn vertically.
 */
using System.Windows.Forms;
using System.Drawing;

namespace CoreUI
{
    public partial class SkyTitlePanel : Panel
    {
        /// <summary>
        /// Callback for SetALLCon. It runs after the child is sized and placed but before
        /// anchoring, so it can change the child's bounds.
        /// </summary>
        public delegate void AllConFun(Control con);

        /// <summary>
        /// Thickness of the title band in pixels: its height under Direction.横向, otherwise its
        /// width.
        /// </summary>
        public int TitleHeight { get; set; }
        public AliType aliType { get; set; }

        public Direction direction { get; set; }

        public Color 字体颜色
        {
            set { TitleFontColor = new ARGB(value); }
            get { return TitleFontColor.Color; }
        }

        public ARGB TitleFontColor;

        public PELVILIAFont TitleFont = new PELVILIAFont("宋体", 9);

        public string TitleText { get; set; }

        public Color 标题填充颜色
        {
            set { ColorTitleTC = new ARGB(value); }
            get { return ColorTitleTC.Color; }
        }

        public Color 内容填充颜色
        {
            set { ColorConTC = new ARGB(value); }
            get { return ColorConTC.Color; }
        }

        public ARGB ColorTitleTC;
        public ARGB ColorConTC;

        public Color 边框颜色
        {
            set { bkColor = new ARGB(value); }
            get { return bkColor.Color; }
        }

        public ARGB bkColor;

        public Control AllCon { set; get; }

        /// <summary>
        /// Stays false until the first OnPaint. Setting AllCon after that has no effect until
        /// SetALLCon is called directly.
        /// </summary>
        private bool layoutApplied;

        /// <summary>
        /// 让子页面不再自动识别Size，在页面管理初始化后，请设置Control里面的Size，以及需要锚定的状态
        /// </summary>
        /// <param name="con"></param>
        public void SetALLConNo(Control con)
        {
            this.SuspendLayout();
            // Parks the control at the right edge at 1x1 with a top-right anchor, so it stays at
            // that edge and does not grow when the panel resizes.
            con.Location = new Point(Width, 0);
            con.Size = new Size(1, 1);
            con.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ResumeLayout(false);

            PerformLayout();
        }

        public void SetALLCon(Control con, AllConFun fun = null)
        {
            // OnPaint passes AllCon as it stands, so an unset AllCon makes this a no-op.
            if (con == null) return;
            this.SuspendLayout();
            if (direction == Direction.横向)
            {
                // A nested SkyTitlePanel overlaps the title by one pixel so its border lies on the
                // parent's line; other controls are inset one pixel inside the border. With Width
                // 200, Height 100 and TitleHeight 24, a nested panel gets (0,23) and 200x77, and
                // any other control gets (1,25) and 198x74.
                if (con is SkyTitlePanel)
                {
                    con.Location = new Point(0, TitleHeight - 1);
                    con.Size = new Size(Width, Height - TitleHeight + 1);
                }
                else
                {
                    con.Location = new Point(1, TitleHeight + 1);
                    con.Size = new Size(Width - 2, Height - TitleHeight - 2);
                }
            }
            else
            {
                if (con is SkyTitlePanel)
                {
                    con.Location = new Point(TitleHeight - 1, 0);
                    con.Size = new Size(Width - TitleHeight + 1, Height);
                }
                else
                {
                    // In the vertical layout the child starts at the title band's right edge, with
                    // a one-pixel inset at the top, bottom and right.
                    con.Location = new Point(TitleHeight, 1);
                    con.Size = new Size(Width - TitleHeight - 1, Height - 2);
                }

            }

            if (fun != null) fun(con);

            // This is applied after fun, so it replaces any Anchor set by the callback. It keeps
            // the computed margins fixed as the panel resizes.
            con.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                AnchorStyles.Left | AnchorStyles.Right;

            // The Contains check lets repeated calls only re-lay out the child instead of adding
            // it twice.
            if (!this.Controls.Contains(con))
                this.Controls.Add(con);
            this.ResumeLayout(false);

            PerformLayout();
        }

        /// <summary>
        /// 如果Body有背景，则设置为通用背景,全局无作用
        /// </summary>
        public bool BodyNoBackColor { set; get; }

        public bool 是否自动颜色 { get; set; }

        public SkyTitlePanel()
        {
            this.BackColor = Color.Transparent;
            this.SetStyle(ControlStyles.ResizeRedraw
                 | ControlStyles.OptimizedDoubleBuffer
                 | ControlStyles.AllPaintingInWmPaint
                 | ControlStyles.UserPaint, true);
            // A size change forces a full repaint, so the bands and borders are redrawn at the new
            // size.
            this.SizeChanged += new System.EventHandler(this.SkyTitlePanel_SizeChanged);
        }

        private void SkyTitlePanel_SizeChanged(object sender, System.EventArgs e)
        {
            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!layoutApplied)
            {
                SetALLCon(AllCon, null);

                if (是否自动颜色)
                    foreach (Control c in this.Controls)
                    {
                        // Children tagged "NoBackNow" keep their own back colour; when
                        // BodyNoBackColor is set, no child is recoloured.
                        if (c.Tag != null && c.Tag.ToString() == "NoBackNow")
                            continue;
                        if (BodyNoBackColor)
                            continue;
                        c.BackColor = ColorConTC.Color;
                    }
                layoutApplied = true;
            }

            if (direction == Direction.横向)
            {
                Rectangle r = new Rectangle(0, 0, Width, TitleHeight);
                Rectangle r1 = new Rectangle(0, TitleHeight, Width, Height - TitleHeight);
                e.Graphics.FillRectangle(ColorTitleTC.Brush, r);
                e.Graphics.FillRectangle(ColorConTC.Brush, r1);

                // Outline rectangles are one pixel narrower and shorter than the fills, so a
                // one-pixel pen's right and bottom edges stay inside the client area.
                Rectangle rTitle = new Rectangle(0, 0, Width - 1, TitleHeight);
                Rectangle vTitle = new Rectangle(0, TitleHeight, Width - 1, Height - TitleHeight - 1);
                e.Graphics.DrawRectangle(bkColor.GetPen(), rTitle);
                e.Graphics.DrawRectangle(bkColor.GetPen(), vTitle);
                // The text rectangle is moved down 2 pixels before the title is drawn on a single
                // line.
                r.Offset(0, 2);
                Dr.DrawString(TitleText, TitleFont, TitleFontColor, r, e.Graphics, aliType,
                    AliType.中, 0, StringFormatFlags.NoWrap);
            }
            else
            {
                Rectangle rTitle = new Rectangle(0, 0, TitleHeight, Height);
                Rectangle vTitle = new Rectangle(TitleHeight, 0, Width - TitleHeight, Height);
                e.Graphics.FillRectangle(ColorTitleTC.Brush, rTitle);
                e.Graphics.FillRectangle(ColorConTC.Brush, vTitle);
                Rectangle rTitle1 = new Rectangle(0, 0, TitleHeight, Height - 1);
                Rectangle vTitle1 = new Rectangle(TitleHeight, 0, Width - TitleHeight - 1, Height - 1);
                e.Graphics.DrawRectangle(bkColor.GetPen(), rTitle1);
                e.Graphics.DrawRectangle(bkColor.GetPen(), vTitle1);
                rTitle.Offset(0, 2);
                Dr.DrawString(TitleText, TitleFont, TitleFontColor, rTitle, e.Graphics, aliType,
                    AliType.中, 0, StringFormatFlags.DirectionVertical);
            }
            // The base call comes last, so Paint event handlers draw on top of the bands and
            // title.
            base.OnPaint(e);
        }

    }
}
