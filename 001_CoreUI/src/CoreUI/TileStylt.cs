/*
 * Describes and paints a form's title bar. Drawing goes in order: a background fill, a two-line
 * separator below it in colours the caller passes in, an image layer, and optionally the form's
 * caption. The bar's height and position depend on WindowState, taking TileMaxHeight_ when
 * maximized and TileHeight_ otherwise. Both constructors start from SetDefaultView.
 */
using System;
using CoreSYS;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI
{
    [Serializable]
    public partial class TileStylt
    {

        /// <summary>
        /// Bar height in normal state; TileMaxHeight_ replaces it when the form is maximized.
        /// </summary>
        public int TileHeight_;
        public int TileMaxHeight_;
        public BackStylt TileBack;
        public int TileTextX;
        public int TileTextY;
        public FontStylt TileFont;

        public int GetTileHeight(Form form)
        {
            if (form.WindowState == FormWindowState.Maximized)
            {
                return TileMaxHeight_;
            }
            else
            {
                return TileHeight_;
            }
        }

        /// <summary>
        /// 默认的标题栏风格：蓝色背景，黑色文字
        /// </summary>
        public void SetDefaultView()
        {
            TileHeight_ = 36;
            TileMaxHeight_ = 20;
            TileBack = new BackStylt(new ARGB(82, 129, 210));
            TileTextX = 4;
            TileTextY = 5;
            TileFont = new FontStylt(new ARGB(0, 0, 0), null, new PELVILIAFont());
        }

        public TileStylt()
        {
            this.SetDefaultView();
        }

        public TileStylt(int TileHeight, int TileMaxHeight, BackStylt TileBack, int TileTextX, int TileTextY, FontStylt TileFont)
        {
            this.SetDefaultView();
            this.TileHeight_ = TileHeight;
            this.TileMaxHeight_ = TileMaxHeight;
            this.TileBack = TileBack;
            this.TileTextX = TileTextX;
            this.TileTextY = TileTextY;
            this.TileFont = TileFont;
        }

        public void Draw(Graphics GS, Form form, ARGB FrameColor3, ARGB FrameColor4, bool isDrawTileText)
        {
            int tileHeight = 0;
            int pos_y = 0;
            int pos_x = 0;
            int formWidth = 0;
            int fHeight = 0;
            int lineOffset = 0;
            Rectangle tileRect ;

            tileHeight = GetTileHeight(form);
            pos_y = 2;
            pos_x = 2;
            formWidth = 0;
            // When maximized, the bar starts at the form edge with no frame inset, and formWidth
            // becomes -2 so the rectangle grows two pixels taller.
            if (form.WindowState == FormWindowState.Maximized)
            {
                pos_x = 0;
                pos_y = 0;
                formWidth = -2;
            }
            // With Width 800 and the defaults, normal state gives (2, 2, 796, 38), ending at y 39;
            // maximized gives (0, 0, 800, 22), ending at y 21.
            tileRect = new Rectangle(pos_x, pos_y, (form.Width) - (pos_x * 2), pos_y + tileHeight + (-formWidth));
            TileBack.DrawBackColor(GS, tileRect, null, default(Rectangle));
            // The separator sits directly below tileRect, at y 40 in normal state and y 22 when
            // maximized; the FrameColor4 line follows one row lower.
            fHeight = pos_y + tileHeight + 2;
            GS.DrawLine(FrameColor3.GetPen(), new Point(pos_x, fHeight), new Point((form.Width) - (pos_x * 2) + 1, fHeight));
            fHeight++;
            lineOffset = 1;
            // In normal state the second line starts one pixel further right than the first.
            if (form.WindowState == FormWindowState.Maximized)
            {
                lineOffset = 0;
            }
            GS.DrawLine(FrameColor4.GetPen(), new Point(pos_x + lineOffset, fHeight), new Point((form.Width) - (pos_x * 2), fHeight));
            // The image layer is drawn over the colour fill within the same rectangle, after the
            // separator lines.
            TileBack.DrawBackImg(GS, tileRect, null, default(Rectangle));

            // The caption is drawn only when the caller asks for it and the form has text; x is
            // fixed at 4 and y comes from TileTextY.
            if (((form.Text != "") && isDrawTileText))
            {
                TileFont.Draw(GS, 4, TileTextY, form.Text);
            }
        }
    }
}
