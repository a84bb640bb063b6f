/*
 * Paints a panel split into a title strip and a body, with the strip across the top when direction
 * is Direction.Top and down the left side otherwise. TitleHeight sets the strip's thickness.
 * OnPaint fills both regions, outlines them with the border color and draws TitleText. SetALLCon
 * fits a child control into the body area. On the first paint, if 是否自动颜色 is set, OnPaint places
 * AllCon through SetALLCon and gives the children the body fill color.
 */
namespace CoreUI
{
    using Core.UI;
    using Drawing;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class SkyTitlePanel : Panel
    {
        public ARGB TitleFontColor;
        public PELVILIAFont TitleFont;
        public ARGB ColorTitleTC;
        public ARGB ColorConTC;
        public ARGB bkColor;
        /// <summary>
        /// Set on the first OnPaint, so the automatic layout and recoloring run only once; later
        /// changes to AllCon or the colors do not repeat them.
        /// </summary>
        private bool isInit;
        private int titleHeight;
        private AliType titleAliType;
        private Direction titleDirection;
        private string titleText;
        private Control allCon;
        private bool bodyNoBackColor;
        private bool autoColor;

        /// <summary>
        /// Parks the control at the panel's right edge at 1x1 size, anchored top-right so it stays
        /// at that edge when the panel resizes. It does not add the control to Controls.
        /// </summary>
        public void SetALLConNo(Control con)
        {
            base.SuspendLayout();
            con.Location = new Point(this.Width, 0);
            con.Size = new Size(1, 1);
            con.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void SetALLCon(Control con, AllConFun fun = null)
        {
            if (con == null)
            {
                return;
            }
            base.SuspendLayout();
            // With TitleHeight 30 and a 200x100 panel, a nested SkyTitlePanel lands at (0,29) with
            // size 200x71, overlapping this panel's border by one pixel. Any other control lands
            // at (1,31) with size 198x68, inside the one-pixel border on every side.
            if (this.direction == Direction.Top)
            {
                if (con is SkyTitlePanel)
                {
                    con.Location = new Point(0, this.TitleHeight - 1);
                    con.Size = new Size(this.Width, this.Height - this.TitleHeight + 1);
                }
                else
                {
                    con.Location = new Point(1, this.TitleHeight + 1);
                    con.Size = new Size(this.Width - 2, this.Height - this.TitleHeight - 2);
                }
            }
            else if (con is SkyTitlePanel)
            {
                // Left-side title mirrors the top case, with x and y swapped: the body starts
                // TitleHeight pixels from the left.
                con.Location = new Point(this.TitleHeight - 1, 0);
                con.Size = new Size(this.Width - this.TitleHeight + 1, this.Height);
            }
            else
            {
                con.Location = new Point(this.TitleHeight, 1);
                con.Size = new Size(this.Width - this.TitleHeight - 1, this.Height - 2);
            }
            // The callback runs after the default placement, so it can change location or size. It
            // runs before the anchor is set, so any anchor it assigns is overwritten.
            if (fun != null)
            {
                fun(con);
            }
            con.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The Contains check lets SetALLCon be called again on a control already added, to
            // re-fit it without adding it twice.
            if (!this.Controls.Contains(con))
            {
                this.Controls.Add(con);
            }
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void SkyTitlePanel_SizeChanged(object sender, EventArgs e)
        {
            // Repaints at once, since every fill and border rectangle is computed from the current
            // Width and Height.
            base.Refresh();
        }

        /// <summary>
        /// The setter neither repaints nor moves children. A new value shows at the next paint, and
        /// child placement changes only on the next SetALLCon call.
        /// </summary>
        public int TitleHeight
        {
            get
            {
                return this.titleHeight;
            }
            set
            {
                this.titleHeight = value;
            }
        }

        public AliType aliType
        {
            get
            {
                return this.titleAliType;
            }
            set
            {
                this.titleAliType = value;
            }
        }

        public Direction direction
        {
            get
            {
                return this.titleDirection;
            }
            set
            {
                this.titleDirection = value;
            }
        }

        public Color 字体颜色
        {
            get
            {
                return this.TitleFontColor.Color;
            }
            set
            {
                this.TitleFontColor = new ARGB(value);
            }
        }

        public string TitleText
        {
            get
            {
                return this.titleText;
            }
            set
            {
                this.titleText = value;
            }
        }

        public Color 标题填充颜色
        {
            get
            {
                return this.ColorTitleTC.Color;
            }
            set
            {
                this.ColorTitleTC = new ARGB(value);
            }
        }

        public Color 内容填充颜色
        {
            get
            {
                return this.ColorConTC.Color;
            }
            set
            {
                this.ColorConTC = new ARGB(value);
            }
        }

        public Color 边框颜色
        {
            get
            {
                return this.bkColor.Color;
            }
            set
            {
                this.bkColor = new ARGB(value);
            }
        }

        public Control AllCon
        {
            get
            {
                return this.allCon;
            }
            set
            {
                this.allCon = value;
            }
        }

        public bool BodyNoBackColor
        {
            get
            {
                return this.bodyNoBackColor;
            }
            set
            {
                this.bodyNoBackColor = value;
            }
        }

        public bool 是否自动颜色
        {
            get
            {
                return this.autoColor;
            }
            set
            {
                this.autoColor = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (!this.isInit)
            {
                if (this.是否自动颜色)
                {
                    // SetALLCon returns without effect when AllCon is null. Children are recolored
                    // either way.
                    this.SetALLCon(this.AllCon, null);
                    foreach (Control control in this.Controls)
                    {
                        // Children whose Tag string equals this looked-up string keep their own
                        // BackColor. BodyNoBackColor leaves every child's BackColor unchanged.
                        if ((control.Tag != null) && (control.Tag.ToString() == PartStrings.CoreSysStrings.Get(172)))
                        {
                            continue;
                        }
                        if (this.BodyNoBackColor)
                        {
                            continue;
                        }
                        control.BackColor = this.ColorConTC.Color;
                    }
                }
                this.isInit = true;
            }
            if (this.direction == Direction.Top)
            {
                Rectangle rect = new Rectangle(0, 0, this.Width, this.TitleHeight);
                Rectangle rectangle2 = new Rectangle(0, this.TitleHeight, this.Width, this.Height - this.TitleHeight);
                g.FillRectangle(this.ColorTitleTC.Brush, rect);
                g.FillRectangle(this.ColorConTC.Brush, rectangle2);
                // The outlines are one pixel narrower than the fills because DrawRectangle covers
                // width+1 pixels; this keeps the right edge inside the panel. The two outlines
                // share the line at y = TitleHeight.
                Rectangle rectangle3 = new Rectangle(0, 0, this.Width - 1, this.TitleHeight);
                Rectangle rectangle4 = new Rectangle(0, this.TitleHeight, this.Width - 1, this.Height - this.TitleHeight - 1);
                g.DrawRectangle(this.bkColor.GetPen(), rectangle3);
                g.DrawRectangle(this.bkColor.GetPen(), rectangle4);
                // Nudges the title text two pixels down. The left-side branch also shifts it down,
                // not right.
                rect.Offset(0, 2);
                Dr.DrawString(this.TitleText, this.TitleFont, this.TitleFontColor, rect, g, this.aliType, AliType.中, 0, StringFormatFlags.NoWrap);
            }
            else
            {
                Rectangle rect = new Rectangle(0, 0, this.TitleHeight, this.Height);
                Rectangle rectangle2 = new Rectangle(this.TitleHeight, 0, this.Width - this.TitleHeight, this.Height);
                g.FillRectangle(this.ColorTitleTC.Brush, rect);
                g.FillRectangle(this.ColorConTC.Brush, rectangle2);
                Rectangle rectangle3 = new Rectangle(0, 0, this.TitleHeight, this.Height - 1);
                Rectangle rectangle4 = new Rectangle(this.TitleHeight, 0, this.Width - this.TitleHeight - 1, this.Height - 1);
                g.DrawRectangle(this.bkColor.GetPen(), rectangle3);
                g.DrawRectangle(this.bkColor.GetPen(), rectangle4);
                rect.Offset(0, 2);
                // The vertical flag makes the title read down the left strip.
                Dr.DrawString(this.TitleText, this.TitleFont, this.TitleFontColor, rect, g, this.aliType, AliType.中, 0, StringFormatFlags.DirectionVertical);
            }
            // The base call comes after the custom drawing, so Paint event handlers draw on top of
            // the title and borders.
            base.OnPaint(e);
        }
    }
}
