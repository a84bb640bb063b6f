/*
 * A custom-painted button that draws an optional image and a centred caption over a fill colour
 * chosen from its state. The fill depends on whether the button is selected, hovered or pressed
 * with the left button. One of the two init overloads sets images or the palette and records the
 * control's size. OnPaint then uses the recorded height to force the control back to it on every
 * paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.Cons.baseCon
{
    public partial class ButSelX : SkyCon
    {
        public delegate void butMouseUpFun(object sender, MouseEventArgs e);

        public event butMouseUpFun butMouseUp;

        /// <summary>
        /// Backing value for IsSel, read by OnPaint to pick selColor and selImg.
        /// </summary>
        bool isSel;

        public bool IsSel
        {
            get { return isSel; }
            // Assigning repaints at once, so a selection change shows without waiting for another
            // invalidation.
            set 
            { 
                isSel = value;
                Refresh();
            }
        }

        /// <summary>
        /// Fill used when no state colour applies, and the colour cleared to before any parent
        /// colour.
        /// </summary>
        public ARGB backColor;

        /// <summary>
        /// Fill while the pointer is inside the control and the left button is not down.
        /// </summary>
        public ARGB fireColor;

        /// <summary>
        /// Fill while the pointer is inside and the left button is down.
        /// </summary>
        public ARGB dowColor;

        /// <summary>
        /// Fill for a selected button; hover and press colours still override it.
        /// </summary>
        public ARGB selColor;

        /// <summary>
        /// Border colour; when null no border is drawn.
        /// </summary>
        public ARGB bkColor;

        /// <summary>
        /// When false, state colours are ignored and the background is cleared to the parent's
        /// BackColor instead.
        /// </summary>
        public bool isDrawColor = false;

        public Bitmap img;
        public Bitmap selImg;

        /// <summary>
        /// Size snapshot taken by init; OnPaint resets Height to oHeight, so init must run after
        /// the control has its final height.
        /// </summary>
        int oWidth;

        int oHeight;

        /// <summary>
        /// Pixel gap between the image's right edge and the caption area.
        /// </summary>
        public int pyl = 3;

        /// <summary>
        /// 初始化定义
        /// </summary>
        public void init(string HelpText, Bitmap img, Bitmap selImg = null, ARGB dowColor = null, ARGB backColor = null, ARGB fireColor = null, bool IsSel = false)
        {
            if (HelpText != "")
            {
                SetHelpText(HelpText);
            }
            this.img = img;
            this.selImg = selImg;
            // A null colour argument keeps whatever value the field already had.
            if (backColor != null)
            {
                this.backColor = backColor;
            }
            if (fireColor != null)
            {
                this.fireColor = fireColor;
            }
            if (dowColor != null)
            {
                this.dowColor = dowColor;
            }
            // Set through the property so the control repaints with the new state.
            this.IsSel = IsSel;
            oWidth = Width;
            oHeight = Height;
        }
        
        /// <summary>
        /// 初始化定义2
        /// </summary>
        public void init(string Text, string HelpText, bool isDrawColor = true)
        {
            this.Text = Text;
            // Default palette: grey fill, darker grey on hover, yellow when selected, white while
            // pressed.
            backColor          = new ARGB(239, 239, 239);
            fireColor          = new ARGB(220, 220, 220);
            selColor           = new ARGB(255, 205, 69);
            dowColor = new ARGB(255, 255, 255);
            oWidth = Width;
            oHeight = Height;
            if (HelpText != "")
            {
                SetHelpText(HelpText);
            }
            bkColor = new ARGB(204, 204, 204);
            this.isDrawColor = isDrawColor;
        }

        /// <summary>
        /// Raises butMouseUp only when it has subscribers, passing the original sender and
        /// arguments through.
        /// </summary>
        private void butMouseUp_MouseUp(object sender,MouseEventArgs e)
        {
            if (butMouseUp != null)
            {
                butMouseUp(sender, e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r1, r2;
            Graphics g;
            bool MouseIn;
            ARGB argb;
            Bitmap bmp;
            // In the designer only the control's Name is drawn on a plain fill, with no state
            // logic.
            if (CoreSYS.OSEnvironment.IsInDesignMode() == true)
            {
                e.Graphics.Clear(Color.YellowGreen);
                Dr.DrawString(Name, defFont, defColor, new RectangleF(0, 0, Width, Height), e.Graphics, AliType.中, AliType.中);
                return;
            }
            else
            {
                // Keeps the height fixed at the value recorded by init whenever something has
                // resized it.
                if (Height != oHeight)
                {
                    Height = oHeight;
                }
            }
            g = e.Graphics;
            MouseIn = MouseInCon;
            argb = backColor;
            // Precedence: selColor replaces backColor, then hover replaces both, and a press
            // replaces hover.
            if (isDrawColor)
            {
                if (IsSel)
                {
                    argb = selColor;
                }
                if (MouseIn)
                {
                    if (dowColor != null && isMouseLeftDown)
                    {
                        argb = dowColor;
                    }
                    else if (fireColor != null)
                    {
                        argb = fireColor;
                    }
                }
            }
            g.Clear(argb.Color);
            // The earlier clear is overwritten here, so without isDrawColor the button blends with
            // its parent.
            if (Parent != null && !isDrawColor)
            {
                g.Clear(Parent.BackColor);
            }
            bmp = img;
            if (IsSel && selImg != null)
            {
                bmp = selImg;
            }
            r1 = new Rectangle(0, 0, Width, Height);
            if (bmp != null)
            {
                // The image is inset equally from top and left; Height 24 with a 16-pixel image
                // puts it at (4,4).
                r1 = new Rectangle((int)(Height * 0.5 - bmp.Height * 0.5), (int)(Height * 0.5 - bmp.Height * 0.5), bmp.Width, bmp.Height);
                if (isMouseLeftDown)
                {
                    r1.Offset(1, 1);
                }
                Dr.DrawImage(g, r1, bmp);
            }
            if (!string.Equals(Text, ""))
            {
                r2 = r1;
                if (bmp != null)
                {
                    // Caption starts pyl pixels after the image; with the image at X 4, width 16
                    // and pyl 3, it spans from X 23 to the right edge.
                    r2 = new Rectangle(r1.X + r1.Width + pyl, 0, Width - r1.X - r1.Width - pyl, Height);
                }
                if (isMouseLeftDown)
                {
                    r2.Offset(1, 1);
                }
                Dr.DrawString(Text, defFont, defColor, r2, g, AliType.中, AliType.中, 1, StringFormatFlags.NoWrap);
            }
            if (bkColor != null)
            {
                // Width-1 and Height-1 keep the one-pixel border inside the client area.
                Dr.DrawRectangle(new Rectangle(0, 0, Width - 1, Height - 1), g, bkColor);
            }
        }
    }
}
