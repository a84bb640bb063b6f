/*
 * Draws an image button whose picture follows its style object: normal, hover, pressed and
 * disabled bitmaps swap in response to mouse and enable changes, and each swap invalidates so
 * OnPaint draws b_current. Init must run first; until a style is set, painting only clears the
 * background and the mouse handlers change no image. Hit testing goes through pos, which checks a
 * mask bitmap pixel by pixel, so press, hover, click and the OnClick event apply only over the
 * mask's clickable pixels. Unless the click type is BoxC, the control region is rebuilt from the
 * shown bitmap whenever that bitmap changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
    public class ButX : SkyCon
    {
        ToolTip tool = new System.Windows.Forms.ToolTip();
        ButtionStylt bul;

        /// <summary>
        /// The bitmap currently painted; handlers compare it by reference with the style's images
        /// so a repaint happens only on a real change.
        /// </summary>
        Bitmap b_current;

        /// <summary>
        /// True when the last press landed on a clickable pixel; every release clears it.
        /// </summary>
        bool mouseD;
        public delegate void OnClickHan(ButX Do);
        public event OnClickHan OnClick;


        Graphics MainGraphic;
        /// <summary>
        /// The bitmap the region was last built from, so the region is rebuilt only when b_current
        /// differs from it.
        /// </summary>
        Bitmap LastData;
        public void SetEnabled(bool Enabled)
        {
            if (Enabled)
            {
                if (b_current != bul.ImgNor)
                {
                    b_current = bul.ImgNor;
                    Invalidate();
                }
            }
            else if (bul.ImgProhibit != null)
            {
                if (b_current != bul.ImgProhibit)
                {
                    b_current = bul.ImgProhibit;
                    Invalidate();
                }
            }
            // With no ImgProhibit image, disabling leaves the current picture as it is.
            this.Enabled = Enabled;
        }
        public void Init(ButtionStylt butStylt)
        {
            bul = butStylt;

            init();
        }
        private void init()
        {
            b_current = bul.ImgNor;
            // With no normal image, the size and tooltip are left unset.
            if (b_current == null) return;
            Width = bul.ImgNor.Width;
            Height = bul.ImgNor.Height;
            initToolText(bul.toolText);
        }
        private void initToolText(string a)
        {
            tool.AutoPopDelay = 3000;
            tool.InitialDelay = 500;
            tool.ReshowDelay = 500;
            tool.ShowAlways = true;
            tool.SetToolTip(this, a);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Bitmap img = null;
            if (bul == null) return;
            if (pos(e.X, e.Y))
            {
                // While the button is held, the pressed picture stays as long as the pointer is on
                // clickable pixels; moving off them drops back to ImgNor.
                if (b_current == bul.ImgDow) return;
                if (bul.ImgFire != null)
                    img = bul.ImgFire;
                else
                    img = bul.ImgNor;
                if (img != b_current)
                {
                    b_current = img;
                    Invalidate();
                }
            }
            else if (b_current != bul.ImgNor)
            {
                b_current = bul.ImgNor;
                Invalidate();
            }
            base.OnMouseMove(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            tool.ShowAlways = false;
            if (pos(e.X, e.Y))
            {
                if (b_current != bul.ImgDow)
                {
                    b_current = bul.ImgDow;
                    Invalidate();
                }
            }
            mouseD = pos(e.X, e.Y);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The leave handler resets the picture to ImgNor once the button is released.
            OnMouseEnter(e);
            OnMouseLeave(e);
            // OnClick fires on a release that followed a press on the clickable pixels, even if
            // the release fell outside them.
            if (OnClick != null)
                if (mouseD)
                    OnClick(this);
            mouseD = false;
        }
        protected override void OnMouseLeave(System.EventArgs e)
        {
            if (bul == null) return;
            if (b_current == bul.ImgNor) return;
            b_current = bul.ImgNor;
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics a = e.Graphics;
            draw(a);
        }
        private void draw(Graphics a)
        {
            if (OSEnvironment.IsInDesignMode())
            {
                SX.DrawMode(a, this.Name, this);
                return;
            }
            a.Clear(BackColor);
            if (bul == null) return;
            if (bul.isClickType != ClickType.BoxC)
            {
                if (LastData == null || LastData != b_current)
                {
                    SX.CreateControlRegion(this, b_current);
                    LastData = b_current;
                }
            }
            if (b_current != null)
                a.DrawImage(b_current, new Rectangle(0, 0, b_current.Width, b_current.Height));
        }
        protected override void OnResize(System.EventArgs e)
        {
            Invalidate();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Only clicks on clickable pixels reach the base handler and its Click event.
            if (pos(e.X, e.Y))
                base.OnMouseClick(e);
        }


        private bool pos(int x, int y)
        {
            if (bul == null) return false;
            return produceBool(x, y, bul.ClickImg);
        }
        /// <summary>
        /// With no mask every point counts, and points outside the mask never do. PixeON accepts
        /// only fully opaque pixels. PixeOFF rejects only pixels whose four channels are all zero:
        /// ARGB(0,0,0,0) fails but ARGB(0,5,0,0) passes. Any other type accepts every in-bounds
        /// point.
        /// </summary>
        private bool produceBool(int x, int y, Bitmap c)
        {
            if (c == null)
                return true;
            if (x >= c.Width)
                return false;
            if (y >= c.Height)
                return false;
            if (x < 0 || y < 0)
                return false;
            Color co = c.GetPixel(x, y);
            if (bul.isClickType == ClickType.PixeON)
                return co.A == 255;
            if (bul.isClickType != ClickType.PixeOFF)
                return true;
            if (co.A != 0 || co.R != 0)
                return true;
            if (co.G != 0 || co.B != 0)
                return true;
            return false;
        }
    }
}
