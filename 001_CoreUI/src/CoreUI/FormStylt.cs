/*
 * Holds a form's background style and four frame colours, and paints them. The background always
 * fills the whole form. Unless the form is maximized, a four-pixel border of nested one-pixel
 * rings is added, with small corner touches. GetFarameWidth and GetFarameHeight report border
 * thicknesses for each window state. The two Draw overloads differ only in how the corner pixels
 * are set: through short Graphics lines, or directly on a Bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
    [Serializable]
    public partial class FormStylt
    {
        /// <summary>
        /// Fills the whole form before any frame line is drawn; both Draw overloads dereference it,
        /// so it must be set first.
        /// </summary>
        public BackStylt BackStylt;
        /// <summary>
        /// Outermost ring and most corner pixels; FrameColor2 to FrameColor4 colour the next rings
        /// inward, one pixel each.
        /// </summary>
        public ARGB FrameColor1;
        public ARGB FrameColor2;
        public ARGB FrameColor3;
        public ARGB FrameColor4;

        /// <summary>
        /// Leaves every field at its type default; SetDefaultView or direct assignment must supply
        /// BackStylt before Draw is called.
        /// </summary>
        public FormStylt() { }

        public FormStylt(BackStylt BackStylt, ARGB FrameColor1, ARGB FrameColor2, ARGB FrameColor3, ARGB FrameColor4)
        {
            this.SetDefaultView();
            this.BackStylt = BackStylt;
            this.FrameColor1 = FrameColor1;
            this.FrameColor2 = FrameColor2;
            this.FrameColor3 = FrameColor3;
            this.FrameColor4 = FrameColor4;
        }

        /// <summary>
        /// 默认的窗体风格：浅灰背景，蓝色外框
        /// </summary>
        public void SetDefaultView()
        {
            BackStylt = new BackStylt(new ARGB(246, 246, 247));
            FrameColor1 = new ARGB(73, 73, 73);
            FrameColor2 = new ARGB(97, 136, 210);
            FrameColor3 = new ARGB(59, 101, 181);
            FrameColor4 = new ARGB(46, 79, 140);
        }

        /// <summary>
        /// Returns 4 in normal state, matching the four rings Draw paints at offsets 0 to 3, and 2
        /// when maximized.
        /// </summary>
        public int GetFarameHeight(Form form)
        {
            if (form.WindowState == FormWindowState.Maximized)
            {
                return 2;
            }
            else
            {
                return 4;
            }
        }

        /// <summary>
        /// Returns 0 when maximized, which matches Draw painting no frame in that state.
        /// </summary>
        public int GetFarameWidth(Form form)
        {
            if (form.WindowState == FormWindowState.Maximized)
            {
                return 0;
            }
            else
            {
                return 4;
            }
        }

        public void Draw(Graphics GS, Form form)
        {
            int formWidth = 0, formHeight = 0;
            // The background is painted first, so the frame lines drawn afterwards sit on top; it
            // is painted even for a maximized form.
            this.BackStylt.Draw(GS, new Rectangle(0, 0, form.Width, form.Height));
            if (form.WindowState == FormWindowState.Maximized)
            {
                return;
            }
            formWidth = form.Width;
            formHeight = form.Height;
            // Each ring is inset one pixel and is two pixels narrower, since DrawRectangle covers
            // width + 1 pixels; for a 100-pixel-wide form the rings span x 0–99, 1–98, 2–97 and
            // 3–96.
            GS.DrawRectangle(this.FrameColor1.GetPen(), new Rectangle(0, 0, formWidth - 1, formHeight - 1));
            GS.DrawRectangle(this.FrameColor2.GetPen(), new Rectangle(1, 1, formWidth - 3, formHeight - 3));
            GS.DrawRectangle(this.FrameColor3.GetPen(), new Rectangle(2, 2, formWidth - 5, formHeight - 5));
            GS.DrawRectangle(this.FrameColor4.GetPen(), new Rectangle(3, 3, formWidth - 7, formHeight - 7));
            // Corner touches: FrameColor1 marks pixels around each ring corner, and at the two top
            // corners FrameColor2 fills the pixel between them.
            GS.DrawLine(this.FrameColor1.GetPen(), 2, 1, 2, 2);
            DrawPoint(2, 1, this.FrameColor1, GS);
            DrawPoint(1, 2, this.FrameColor1, GS);
            DrawPoint(2, 2, this.FrameColor2, GS);
            DrawPoint(formWidth - 3, 1, this.FrameColor1, GS);
            DrawPoint(formWidth - 2, 2, this.FrameColor1, GS);
            DrawPoint(formWidth - 3, 2, this.FrameColor2, GS);
            DrawPoint(formWidth - 2, formHeight - 3, this.FrameColor1, GS);
            DrawPoint(formWidth - 3, formHeight - 2, this.FrameColor1, GS);
            DrawPoint(1, formHeight - 3, this.FrameColor1, GS);
            DrawPoint(2, formHeight - 2, this.FrameColor1, GS);
        }


        /// <summary>
        /// Paints the same way as Draw(Graphics, Form), but writes the corner pixels with
        /// Bitmap.SetPixel. The bitmap must therefore be at least form.Width by form.Height, or
        /// SetPixel throws ArgumentOutOfRangeException.
        /// </summary>
        public void Draw(Graphics GS, Bitmap bitmap, Form form)
        {
            int formWidth = 0, formHeight = 0;
            this.BackStylt.Draw(GS, new Rectangle(0, 0, form.Width, form.Height));
            if (form.WindowState != FormWindowState.Maximized)
            {
                formWidth = form.Width;
                formHeight = form.Height;
                GS.DrawRectangle(this.FrameColor1.GetPen(), new Rectangle(0, 0, formWidth - 1, formHeight - 1));
                GS.DrawRectangle(this.FrameColor2.GetPen(), new Rectangle(1, 1, formWidth - 3, formHeight - 3));
                GS.DrawRectangle(this.FrameColor3.GetPen(), new Rectangle(2, 2, formWidth - 5, formHeight - 5));
                GS.DrawRectangle(this.FrameColor4.GetPen(), new Rectangle(3, 3, formWidth - 7, formHeight - 7));
                bitmap.SetPixel(2, 1, FrameColor1.GetColor());
                bitmap.SetPixel(1, 2, FrameColor1.GetColor());
                bitmap.SetPixel(2, 2, FrameColor2.GetColor());
                bitmap.SetPixel(formWidth - 3, 1, FrameColor1.GetColor());
                bitmap.SetPixel(formWidth - 2, 2, FrameColor1.GetColor());
                bitmap.SetPixel(formWidth - 3, 2, FrameColor2.GetColor());
                bitmap.SetPixel(formWidth - 2, formHeight - 3, FrameColor1.GetColor());
                bitmap.SetPixel(formWidth - 3, formHeight - 2, FrameColor1.GetColor());
                bitmap.SetPixel(1, formHeight - 3, FrameColor1.GetColor());
                bitmap.SetPixel(2, formHeight - 2, FrameColor1.GetColor());
            }
        }

        /// <summary>
        /// Draws a line from (x, y) to (x + 1, y + 1), so the mark can cover the diagonal neighbour
        /// as well as the given pixel.
        /// </summary>
        private void DrawPoint(int x, int y, ARGB color, Graphics g)
        {
            g.DrawLine(color.GetPen(), x, y, x + 1, y + 1);
        }

    }
}
