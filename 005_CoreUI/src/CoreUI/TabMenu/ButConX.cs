/*
 * Draws one image button on a parent control and swaps its picture between the style's normal,
 * pressed, fire and prohibited images as mouse events arrive. Mouse down and move are private
 * handlers, while mouse up is public and reports whether the release hit the button, raising
 * OnMouseClick when it did. SetBitmap keeps the current picture and reports a change, so the
 * parent is refreshed only when the picture really changes. Hit tests use the style's click image
 * and click type.
 */
using System.Drawing;
using System.Windows.Forms;
namespace CoreUI.TabMenu
{
    public partial class ButConX
    {
        public ButtionStylt butStylt;
        public Control ParCon;
        public Point Location;
        /// <summary>
        /// Draw paints the button only when both Vislble and isCloseVislble are true.
        /// </summary>
        public bool Vislble = false;
        public bool isCloseVislble = false;
        public Bitmap bitmap;
        /// <summary>
        /// All three mouse handlers read this flag and do nothing while it is false.
        /// </summary>
        private bool mEnabled = true;
        /// <summary>
        /// 鼠标点击
        /// </summary>
        public event MouseClickHandler OnMouseClick;
        private void OnMouseClickMethod(ButConX sender, MouseEventArgs e)
        {
            if (OnMouseClick != null)
            {
                OnMouseClick(this, e);
            }
        }
        /// <summary>
        /// Disabled shows ImgProhibit and enabled shows ImgNor; the parent refreshes only if the
        /// picture actually changed.
        /// </summary>
        public void SetEnabled(bool Enabled)
        {
            if (Enabled == false)
            {
                if (SetBitmap(butStylt.ImgProhibit))
                {
                    ParCon.Refresh();
                }
            }
            else
            {
                if (SetBitmap(butStylt.ImgNor))
                {
                    ParCon.Refresh();
                }
            }
            // The flag is stored after the picture swap. Mouse handling reads it, so a
            // disabled button keeps its picture and raises no clicks.
            mEnabled = Enabled;
        }
        private void ParCon_MouseDown(object sender, MouseEventArgs e)
        {
            if (!Vislble || !mEnabled)
            {
                return;
            }
            if (!isInImg(e.X, e.Y))
            {
                return;
            }
            if (SetBitmap(butStylt.ImgDow))
            {
                ParCon.Refresh();
            }
        }
        /// <summary>
        /// Returns true only when the release point passes the hit test; a release elsewhere resets
        /// the picture to ImgNor and returns false.
        /// </summary>
        public bool ParCon_MouseUp(MouseEventArgs e)
        {
            if (!Vislble || !mEnabled)
            {
                return false;
            }
            if (isInImg(e.X, e.Y))
            {
                // After a click the picture stays ImgFire, since the pointer is still over the
                // button.
                if (SetBitmap(butStylt.ImgFire))
                {
                    ParCon.Refresh();
                }
                OnMouseClickMethod(this, e);
                return true;
            }
            if (SetBitmap(butStylt.ImgNor))
            {
                ParCon.Refresh();
            }
            return false;
        }
        private void ParCon_MouseMove(object sender, MouseEventArgs e)
        {
            if (!Vislble || !mEnabled)
            {
                return;
            }
            if (isInImg(e.X, e.Y))
            {
                if (SetBitmap(butStylt.ImgFire))
                {
                    ParCon.Refresh();
                }
            }
            else
            {
                if (SetBitmap(butStylt.ImgNor))
                {
                    ParCon.Refresh();
                }
            }
        }
        /// <summary>
        /// Returns true only when the stored picture was replaced; a null argument falls back to
        /// the style's ImgNor.
        /// </summary>
        private bool SetBitmap(Bitmap a)
        {
            if (a == bitmap)
            {
                return false;
            }
            if (a == null)
            {
                bitmap = butStylt.ImgNor;
            }
            else
            {
                if (bitmap == a)
                {
                    return false;
                }
                bitmap = a;
            }
            return true;
        }
        public void Draw(Graphics g)
        {
            if (bitmap == null || isCloseVislble != true)
            {
                return;
            }
            if (Vislble)
            {
                // The picture is drawn at its own size with its top-left corner at Location,
                // without scaling.
                g.DrawImage(bitmap, new Rectangle(Location.X, Location.Y, bitmap.Width, bitmap.Height));
            }
        }
        public bool isInImg(int X, int Y)
        {
            // The box comes from ClickImg's size, not the drawn picture's; with Location (10,5)
            // and a 20x16 ClickImg, X 10..29 and Y 5..20 pass.
            if (X >= Location.X && X < Location.X + butStylt.ClickImg.Width
                && Y >= Location.Y && Y < Location.Y + butStylt.ClickImg.Height)
            {
                // SX.isInImg receives coordinates relative to the click image's top-left corner.
                int x = X - Location.X;
                int y = Y - Location.Y;
                return SX.isInImg(x, y, butStylt.ClickImg, butStylt.isClickType);
            }
            return false;
        }
    }
}
