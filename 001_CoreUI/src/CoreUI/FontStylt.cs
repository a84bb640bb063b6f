/*
 * Holds a text colour, a second colour and a font, and draws a string with them. Draw sets up text
 * rendering, then draws the string in FontBackColor one pixel right and down before drawing it in
 * FontColor at the given point, so the first copy shows as an offset layer beneath the second. A
 * copy whose colour is null is skipped.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    /// <summary>
    /// 字体样式[属性]区
    /// </summary>
    [Serializable]
    public class FontStylt
    {
        public ARGB FontColor;
        public ARGB FontBackColor;
        public PELVILIAFont FFont;
        public FontStylt()
        {
        }
        /// <param name="FontColor">字符颜色</param>
        /// <param name="FontBackColor">字体背景颜色</param>
        /// <param name="FFont">字体</param>
        public FontStylt(ARGB FontColor, ARGB FontBackColor, PELVILIAFont FFont)
        {
            this.FontColor = FontColor;
            this.FontBackColor = FontBackColor;
            this.FFont = FFont;
        }
        /// <summary>
        /// 绘制
        /// </summary>
        public void Draw(Graphics GS, int x, int y, string text)
        {
            //绘制微软雅黑需要设置相关的参数
            SX.SetTextRender(GS);
            // Drawn first so the main text covers it; for x = 10, y = 20 this copy lands at (11,
            // 21).
            if (FontBackColor != null)
            {
                GS.DrawString(text, FFont.GetFont(), FontBackColor.GetBrush(), new PointF(x + 1, y + 1));
            }

            if (FontColor != null)
            {
                GS.DrawString(text, FFont.GetFont(), FontColor.GetBrush(), new PointF(x, y));
            }
        }
    }
}
