/*
 * Draws text in FontColor, with an optional shadow in FontBackColor offset by one pixel down and
 * to the right. The default constructor sets only a black FontColor and leaves FFont unset.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace CoreUI
{
    [Serializable]
    public class FontStylt
    {
        public ARGB FontColor;

        public ARGB FontBackColor;

        public PELVILIAFont FFont;

        public FontStylt() {
            FontColor=new ARGB ( new Pen(Color.Black) );
        }

        public FontStylt(ARGB FontColor, ARGB FontBackColor, PELVILIAFont FFont) {
            this.FontColor = FontColor;
            this.FontBackColor = FontBackColor;
            this.FFont = FFont;
        }

        public void Draw(Graphics GS, int x, int y, string text) 
        {
            SX.SetTextRender(GS);
            if (FontBackColor != null) {
                // The shadow is drawn first, so the main text drawn next paints over it.
                GS.DrawString(text, FFont.GetFont(), FontBackColor.GetBrush(), new PointF(1 + x, 1 + y));
            }
            if (FontColor != null)
            {
                GS.DrawString(text, FFont.GetFont(), FontColor.GetBrush(), new PointF(x, y));
            }
        }
    }
}
