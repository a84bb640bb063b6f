/*
 * Draws an image button into a reused off-screen buffer and raises its own OnClick event. init
 * must run before normal painting, because it stores the image, the optional background and the
 * tooltip text, and sizes the control to the image. Each paint clears the buffer, copies a slice
 * of the background, adds extra drawing while MouseInCon is true, then draws the image and puts
 * the buffer on screen.
 */
namespace CoreUI
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    ///   此类用来构建一个具有特定样式的按钮，不再依赖用户操作系统的版本
    /// </summary>
    public partial class ButImgX : SkyCon
    {
        private Img img;
        private AlphaBitmap ImgD = new AlphaBitmap();//画图板
        private AlphaBitmap backImg;
        private ToolTip toolTip1;

        public string HelpText
        {
            get => toolTip1.GetToolTip(this);
            set => toolTip1.SetToolTip(this, value);
        }

        /// <summary>
        /// 界面按钮将显示的图像。（按钮背景）
        /// </summary>
        /// <param name="img">按钮背景</param>
        /// <param name="isAlpha">图片是否是四通道的绘制图片</param>
        /// <param name="helpText">帮助标题</param>
        /// <param name="backImg">按下按钮之前作为图片背景的内容</param>
        public void init(Img img, bool isAlpha, AlphaBitmap backImg, string helpText = "")
        {
            this.img = img;

            // This may be null; painting then skips the background step.
            this.backImg = backImg;


            toolTip1.AutoPopDelay = 3000;
            //设置提示框显示前和显示时间
            toolTip1.InitialDelay = 500;
            //设置工具条提示框的重显示时间
            toolTip1.ReshowDelay = 500;
            //控制标题条一直显示
            toolTip1.ShowAlways = true;

            HelpText = helpText;//设置提示信息

            if (isAlpha)
            {
                img.SetImgAlpha();//析取通道
            }


            // The control takes the image's pixel size, so a 32×24 image gives a 32×24 button.
            this.Size = new Size(img.img.Width, ((Image)img.img).Height);//使按钮尺寸与必须图片资源尺寸一样大小
        }

        public delegate void OnClickHan();
        public event OnClickHan OnClick;

        /// <summary>
        /// BK and TC are the first arguments of the two ARGB values used for hover drawing; both
        /// start at 0.
        /// </summary>
        public int BK;
        public int TC;
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Dr.SetRender(g);
            // This branch never reads img, so it works before init has run.
            if (CoreSYS.OSEnvironment.IsInDesignMode())
            {//当处于设计视图，按设计模式绘制
                SX.DrawMode(g, Name, this);
            }
            else
            {
                g.Clear(Color.White);
                ImgD.UpImg(Width, Height);
                // The buffer keeps the last paint's pixels when the size is unchanged, so it is
                // cleared first.
                ImgD.g.Clear(Color.Transparent);
                if (backImg != null)
                {
                    // The source rectangle sits at the control's Location, so backImg is addressed
                    // in the parent's coordinates.
                    Dr.DrawImage(ImgD.g, new Rectangle(0, 0, Width, Height), backImg.img,
                                     new Rectangle(Location.X, Location.Y, Width, Height));
                }



                if (MouseInCon)
                {//当鼠标移动到按钮上
                    if (isMouseLeftDown)
                    {
                        Dr.DrawRoundedRectangle(new Rectangle(0, 0, Width - 1, Height - 1), 3, ImgD.g, new ARGB(BK, 0, 0, 0), new ARGB(TC, 255, 255, 255));
                        Dr.DrawImage(ImgD.g, new Rectangle(0, 0, Width, Height), img.img);
                    }
                    else
                    {
                        Dr.DrawRoundedRectangle(new Rectangle(0, 0, Width - 1, Height - 1), 3, ImgD.g, new ARGB(BK, 0, 0, 0), new ARGB(TC, 255, 255, 255));
                    }
                }
                Dr.DrawImage(ImgD.g, new Rectangle(0, 0, Width, Height), img.img);
                // Only the finished buffer reaches the screen, in one draw call.
                g.DrawImage(ImgD.img, 0, 0);
            }

        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            isClick = true;
            base.OnMouseDown(e);

        }
        private bool isClick = false;
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A click needs a preceding mouse-down on this control; resetting the flag makes each
            // press give at most one click.
            if (OnClick != null && isClick)
            {
                OnClick();
            }
            isClick = false;
            base.OnMouseUp(e);
        }

    }


}
