/*
 * Holds a font as a family name, a whole-number size and an integer style, and builds the matching
 * System.Drawing.Font the first time Font or GetFont is read, then returns that cached object on
 * every later read.
 */
using System;
using System.Drawing;

namespace CoreUI
{
    [Serializable]
    public class PELVILIAFont
    {
        public string FontName = "";
        public int FontSize = 12;
        public int fontStyle;
        private Font font;

        public Font Font
        {
            get { return GetFont(); }
        }

        /// <summary>
        /// If building from FontName throws, a fixed fallback family with the same size and style
        /// is used. Because the cache is never cleared, changing FontName, FontSize or fontStyle
        /// after the first read has no effect.
        /// </summary>
        public Font GetFont()
        {
            if (font == null)
            {
                try
                {
                    font = new Font(FontName, FontSize, (FontStyle) fontStyle);
                }
                catch (Exception)
                {
                    font = new Font("宋体", FontSize, (FontStyle) fontStyle);
                }
            }
            return font;
        }

        public PELVILIAFont(Font font)
        {
            // The given Font is cached as is, so a size of 10.5 stays 10.5 when drawing while
            // FontSize records 10.
            this.font = font;
            fontStyle = (int) font.Style;
            FontName = font.Name;
            FontSize = (int) font.Size;
        }

        public PELVILIAFont(string FontName, float FontSize, int fontStyle = 0)
        {
            this.FontName = FontName;
            // FontSize is kept whole: 10.5 is stored as 10, as in PELVILIAFont(Font).
            this.FontSize = (int)FontSize;
            this.fontStyle = fontStyle;
        }

        public PELVILIAFont()
        {
            fontStyle = (int) FontStyle.Regular;
            FontName = "微软雅黑";
            FontSize = 10;
            font = null;
        }
    }
}
