/*
 * Holds a bitmap obtained through SX.openImg for a stored path, with a clickable flag, and can
 * turn that bitmap into a black mask whose alpha follows each pixel's darkness, edited in place.
 */
using System.Drawing;

namespace CoreUI
{
    /// <summary>
    /// 图片类
    /// </summary>
    public class Img
    {
        /// <summary>
        /// 图片地址
        /// </summary>
        public string IcoPath;
        /// <summary>
        /// 图片
        /// </summary>
        private Bitmap bitmap;
        /// <summary>
        /// Stays false unless the two-argument constructor sets it.
        /// </summary>
        public bool isClick;


        public Bitmap img
        {
            get
            {
                return bitmap;
            }
        }

        #region 构造函数

        /// <summary>
        /// 构造
        /// </summary>
        public Img()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="IcoPath">图片路径</param>
        public Img(string IcoPath)
        {
            this.IcoPath = IcoPath;
            bitmap = SX.openImg(IcoPath);
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="IcoPath">图片地址</param>
        /// <param name="isClick">是否可单击</param>
        public Img(string IcoPath, bool isClick)
        {
            this.isClick = isClick;
            this.IcoPath = IcoPath;
            bitmap = SX.openImg(IcoPath);
        }
        #endregion

        #region 功能开关
        /// <summary>
        /// 将图片设置为透明背景
        /// </summary>
        public void SetImgAlpha()
        {
            for (int i = 0; i < img.Width; i++)
            { //循环，获得图片的全部宽度
                for (int j = 0; j < img.Height; j++)
                { //循环，获得图片的高度
                    Color color = img.GetPixel(i, j); //使用色值变量集合，获得图片色值集合
                    // Integer average of the channels, inverted: (90,120,150) gives 360/3=120, so
                    // alpha 135; white gives 0.
                    int value = (255 - ((color.R + color.G + color.B) / 3)); //将色值重新定义
                    // Pure black would give 255, so black pixels also end fully transparent.
                    if (value == 255)
                    {
                        value = 0;
                    }
                    // Writes into the same Bitmap that img returns, so every holder of it sees the
                    // change.
                    img.SetPixel(i, j, Color.FromArgb(value, 0, 0, 0));//设置新的色值给图片
                }
            }
        }
        #endregion
    }
}
