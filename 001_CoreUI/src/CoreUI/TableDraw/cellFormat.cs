/*
 * Holds the colors, font and alignment for one cell and paints it. draw fills the rectangle with
 * backColor, outlines it with bkColor, then writes the text on one line.
 */
using System.Drawing;

namespace CoreUI.TableDraw
{
    public class cellFormat
    {
        public ARGB backColor;
        public ARGB bkColor;
        public ARGB fontColor;
        public PELVILIAFont font;
        public AliType xAliType;
        public AliType yAliType;

        public void draw(Graphics g, string text,
            Rectangle rect)
        {
            Dr.DrawRectangleFill(rect, g, backColor);
            Dr.DrawRectangle(rect, g, bkColor);

            // Moves the text box down one pixel; rect is a struct copy, so the caller's rectangle
            // is unchanged.
            rect.Offset(0, 1);
            Dr.DrawString(text, font, fontColor, rect, g, xAliType, yAliType, 0, StringFormatFlags.NoWrap);
        }
        public cellFormat(ARGB fontColor,
            ARGB backColor,
            PELVILIAFont font,
            AliType xAliType,
            AliType yAliType)
        {
            this.fontColor = fontColor;
            this.backColor = backColor;
            this.font = font;
            this.xAliType = xAliType;
            this.yAliType = yAliType;
        }
        public cellFormat()
        {
        }

        /// <summary>
        /// Copy also carries bkColor, which the five-argument constructor does not set.
        /// </summary>
        public cellFormat Copy()
        {
            cellFormat con = new cellFormat();
            con.fontColor = fontColor;
            con.backColor = backColor;
            con.bkColor = bkColor;
            con.font = font;
            con.xAliType = xAliType;
            con.yAliType = yAliType;
            return con;
        }
    }
}
