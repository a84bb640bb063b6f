/*
 * Draws a picture button that switches among normal, hover, pressed and disabled bitmaps taken
 * from a ButtionStylt, and calls OnClick listeners after a press and release. Init must supply the
 * style first; before that butStylt is null, and the move, leave, paint and hit-test code return
 * early. Mouse handlers change the shared bitmap field and call Invalidate, and Paint draws that
 * field at the control's origin. Every hit test goes through isInImg, which reads pixels of
 * ClickImg to decide whether a point belongs to the button.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
    public partial class ButX : SkyCon
    {
        private ToolTip toolTip1;
        /// <summary>
        /// Style supplying every picture and the click type; it is null until Init runs.
        /// </summary>
        public ButtionStylt butStylt;
        /// <summary>
        /// Picture currently shown; handlers compare it by reference with the style's pictures to
        /// avoid needless repaints.
        /// </summary>
        private Bitmap bitmap;
        /// <summary>
        /// Records whether the last press started inside the picture; OnMouseUp reads it and then
        /// clears it.
        /// </summary>
        private bool isClick;
        /// <summary>
        /// Backing delegate for the OnClick event, called with this button as its argument.
        /// </summary>
        private OnClickHan bb;

        /// <summary>
        /// 设置禁用
        /// </summary>
        public void SetEnabled(bool Enabled)
        {
            // When disabling without an ImgProhibit picture, the current picture is kept as it is,
            // so a hover or pressed look can stay visible.
            if (Enabled)
            {
                if (bitmap != butStylt.ImgNor)
                {
                    bitmap = butStylt.ImgNor;
                    Invalidate();
                }
            }
            else
            {
                if (butStylt.ImgProhibit != null && bitmap != butStylt.ImgProhibit)
                {
                    bitmap = butStylt.ImgProhibit;
                    Invalidate();
                }
            }

            this.Enabled = Enabled;
        }

        /// <summary>
        /// 初始化按钮样式信息
        /// </summary>
        /// <param name="butStylt"></param>
        public void Init(ButtionStylt butStylt)
        {
            // Must run before the button is usable, since most handlers depend on butStylt.
            this.butStylt = butStylt;
            initOper();
        }

        /// <summary>
        /// 初始化基本操作
        /// </summary>
        private void initOper()
        {
            this.bitmap = butStylt.ImgNor;

            // With no normal picture, sizing and the tooltip are skipped, leaving the control at
            // its current size.
            if (bitmap == null)
            {
                return;
            }

            Size = new Size(butStylt.ImgNor.Width, butStylt.ImgNor.Height);
            initToolText(butStylt.toolText);
        }

        /// <summary>
        /// Builds a new ToolTip on each call and attaches it to any control, with a 6000 ms display
        /// time against the 3000 ms used by initToolText.
        /// </summary>
        public static void SetToolTip(Control con, string toolText)
        {
            ToolTip toolTip1;

            toolTip1 = new ToolTip();

            toolTip1.AutoPopDelay = 6000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;
            toolTip1.SetToolTip(con, toolText);
        }

        /// <summary>
        /// 初始化提示信息
        /// </summary>
        /// <param name="toolText"></param>
        private void initToolText(string toolText)
        {
            toolTip1.AutoPopDelay = 3000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;
            toolTip1.SetToolTip(this, toolText);
        }

        /// <summary>
        /// Add and remove use a compare-and-swap loop so that concurrent subscribers don't
        /// overwrite each other's changes.
        /// </summary>
        public event OnClickHan OnClick
        {
            add
            {
                OnClickHan original;
                OnClickHan previous;

                original = bb;

                do
                {
                    previous = original;
                    OnClickHan combined = (OnClickHan) Delegate.Combine(previous, value);
                    // If another thread replaced bb after it was read, the returned value differs
                    // from previous and the loop retries with the newer delegate.
                    original = Interlocked.CompareExchange(ref bb, combined, previous);
                } while (original != previous);
            }
            remove
            {
                OnClickHan original;
                OnClickHan previous;

                original = bb;

                do
                {
                    previous = original;
                    OnClickHan removed = (OnClickHan) Delegate.Remove(previous, value);
                    original = Interlocked.CompareExchange(ref bb, removed, previous);
                } while (original != previous);
            }
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Bitmap bb;
            if (this.butStylt == null)
            {
                return;
            }

            // Hover uses ImgFire, or ImgNor when there is no ImgFire; leaving the picture area
            // while still over the control restores ImgNor.
            if (isInImg(e.X, e.Y))
            {
                // While the pressed picture is showing, movement does not replace it until the
                // button is released.
                if (bitmap == butStylt.ImgDow)
                {
                    return;
                }

                if (butStylt.ImgFire == null)
                {
                    bb = butStylt.ImgNor;
                }
                else
                {
                    bb = butStylt.ImgFire;
                }

                if (bb == bitmap)
                {
                    base.OnMouseMove(e);
                    return;
                }

                bitmap = bb;
            }
            else
            {
                if (bitmap == butStylt.ImgNor)
                {
                    base.OnMouseMove(e);
                    return;
                }

                bitmap = butStylt.ImgNor;
            }

            // Reached only when the picture actually changed, so a plain move causes no repaint.
            Invalidate();
            base.OnMouseMove(e);
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Showing of the tooltip is turned off once the button is pressed; base.OnMouseDown is
            // not called.
            toolTip1.ShowAlways = false;

            if (isInImg(e.X, e.Y))
            {
                if (bitmap != butStylt.ImgDow)
                {
                    bitmap = butStylt.ImgDow;
                    Invalidate();
                }
            }

            // isClick is set only when the press lands inside the picture, so OnMouseUp treats
            // only such a press as a click.
            isClick = isInImg(e.X, e.Y);
        }

        /// <summary>
        /// 鼠标弹起
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Calling OnMouseEnter then OnMouseLeave resets the picture to ImgNor after a press.
            // Listeners run when the press landed inside the picture, even if the mouse is
            // released outside it.
            OnMouseEnter(e);
            OnMouseLeave(e);

            if (bb != null && isClick)
            {
                bb(this);
            }

            isClick = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // base.OnMouseLeave is never called, so the control's MouseLeave event is not raised
            // from here.
            if (butStylt == null || (bitmap == butStylt.ImgNor))
            {
                return;
            }

            bitmap = butStylt.ImgNor;
            Invalidate();
        }

        /// <summary>
        /// 重绘
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Paint(e.Graphics);
        }

        private Bitmap upImg;

        /// <summary>
        /// 重绘
        /// </summary>
        /// <param name="g"></param>
        private void Paint(Graphics g)
        {
            // In design mode only the SX drawing runs, and no picture is shown.
            if (OSEnvironment.IsInDesignMode())
            {
                SX.DrawMode(g, Name, this);
                return;
            }

            g.Clear(BackColor);

            if(butStylt==null)
            {
                return;
            }

            // For click types other than BoxC, the control's region is rebuilt from the picture
            // only when it differs from the one used at the last paint, which upImg remembers.
            if (butStylt.isClickType != ClickType.BoxC)
            {
                if (upImg == null)
                {
                    SX.CreateControlRegion(this, bitmap);
                }
                else if (upImg != bitmap)
                {
                    SX.CreateControlRegion(this, bitmap);
                }

                upImg = bitmap;
            }

            if (bitmap != null)
            {
                g.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height)); //绘制背景图片
            }
        }

        /// <summary>
        /// 大小变化处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The base MouseClick event is raised only for clicks that pass the same picture hit
            // test.
            if (isInImg(e.X, e.Y))
            {
                base.OnMouseClick(e);
            }
        }

        Graphics g;

        /// <summary>
        /// 判断点击点是否在图片之内
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>True:表示合法，False:表示不合法</returns>
        private bool isInImg(int x, int y)
        {
            if (butStylt == null)
            {
                return false;
            }

            return isInImg(x, y, butStylt.ClickImg);
        }

        /// <summary>
        /// 判断点击点是否在图片之内
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>True:表示合法，False:表示不合法</returns>
        private bool isInImg(int x, int y, Bitmap bit_)
        {
            // Without a ClickImg, every point counts as inside, including points outside the
            // control.
            if (null == bit_)
            {
                return true;
            }
            else if ((x >= bit_.Width) || (y >= bit_.Height))
            {
                return false;
            }
            else if (0 > x || 0 > y)
            {
                return false;
            }
            else
            {
                // Points are read directly as pixel coordinates, so ClickImg is expected to align
                // with the control's top-left corner.
                Color color = bit_.GetPixel(x, y);

                // Under PixeON only fully opaque pixels count; a pixel with alpha 254 is treated
                // as outside.
                if (butStylt.isClickType == ClickType.PixeON)
                {
                    if (color.A == 255)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // Any click type other than PixeON and the default accepts every point within the
                // bitmap's bounds.
                if (butStylt.isClickType != default(ClickType))
                {
                    return true;
                }

                // Under the default type, only fully transparent black (A, R, G and B all 0) is
                // outside; for example, a transparent pixel with R = 255 still counts as inside.
                if (color.A == 0 && color.R == 0 && color.G == 0 && color.B == 0)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
