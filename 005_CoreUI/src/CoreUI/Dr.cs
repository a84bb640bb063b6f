/*
 * Static drawing helpers over System.Drawing for lines, crosses, ellipses, plain and rounded
 * rectangles, strings, images and a checkerboard background, plus hit-test and conversion helpers
 * for points and rectangles. Most line and rectangle overloads turn their arguments into int
 * corners and pass them to one int overload. That overload does nothing when the ARGB is null or
 * its a field is zero, or when any coordinate falls outside the shared min/max range. Corner pairs
 * are sorted with SawpMinToMax, so callers may pass opposite corners in either order. SetRender
 * sets quality modes on a Graphics and affects whatever is drawn on it afterwards.
 */
using System;
using System.Drawing;

namespace CoreUI
{
    public static class Dr
    {
        /// <summary>
        /// Shared ARGB instances; these are public non-readonly static fields, so assigning one
        /// replaces it for every caller.
        /// </summary>
        public static ARGB White = new ARGB(255, 255, 255, 255);
        public static ARGB Red = new ARGB(System.Drawing.Color.Red);
        public static ARGB Black = new ARGB(System.Drawing.Color.Black);
        public static PELVILIAFont Song = new PELVILIAFont("Microsoft YaHei UI", 12);


        /// <summary>
        /// Range checked by numok (exclusive) and PointYZ (inclusive); being mutable statics,
        /// changing them widens or narrows the clipping of every draw call at once.
        /// </summary>
        public static double max = 90000;
        public static double min = -90000;



        /// <summary>
        /// Strict bounds: a value equal to max or min fails here, while PointYZ accepts it (90000
        /// passes PointYZ but fails numok).
        /// </summary>
        public static bool numok(double num)
        {
            if(num>min&&num<max)return true ;
            return false;
        }
        public static bool PointYZ(System.Drawing.Point p)
        {
            if (p.X > max)
                return false;
            if (p.X < min)
                return false;
            if (p.Y > max)
                return false;
            if (p.Y < min)
                return false;
            return true;
        }
        /// <summary>
        /// Exact widening from int to float fields.
        /// </summary>
        public static System.Drawing.RectangleF rectToRectF(System.Drawing.Rectangle rect)
        {
            return new System.Drawing.RectangleF(rect.X,rect.Y,rect.Width,rect.Height);
        }
        /// <summary>
        /// Each field is truncated toward zero by the int casts, so X = -1.7 becomes -1 and Width =
        /// 10.9 becomes 10.
        /// </summary>
        public static System.Drawing.Rectangle rectFToRect(System.Drawing.RectangleF rect)
        {
            return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }

        /// <summary>
        /// Exclusive test: a point on any edge is outside. For rect (0,0,10,10), point (0,5) gives
        /// false here but true in the RectangleF overload.
        /// </summary>
        public static bool RectInP(System.Drawing.Rectangle rect, int x, int y)
        {
            if (x > rect.X && y > rect.Y && x < rect.X + rect.Width && y < rect.Y + rect.Height)
                return true;
            return false;
        }
        /// <summary>
        /// Inclusive test: points on the edges, including the right and bottom edges at X+Width and
        /// Y+Height, count as inside.
        /// </summary>
        public static bool RectInP(System.Drawing.RectangleF rect, int x, int y)
        {
            if (x >= rect.X && y >= rect.Y && x <= rect.X + rect.Width && y <= rect.Y + rect.Height)
                return true;
            return false;
        }

        /// <summary>
        /// Computes the overlap box from the larger left/top and the smaller right/bottom;
        /// rectangles that only share an edge give no overlap. Example: a = (0,0,10,10), b =
        /// (10,0,5,5) gives _ax = 10 and _aX = min(10,15) = 10, so 10 &lt; 10 fails and the result
        /// is false.
        /// </summary>
        public static bool RectInRect(System.Drawing.Rectangle mina, System.Drawing.Rectangle minb)
        {
            int _ax = Math.Max(mina.X, minb.X);
            int _ay = Math.Max(mina.Y, minb.Y);
            int _aX = Math.Min(mina.X + mina.Width, minb.X + minb.Width);
            int _aY = Math.Min(mina.Y + mina.Height, minb.Y + minb.Height);
            if (_ax < _aX && _ay < _aY)
                return true;
            return false;
        }
        public static bool PointYZ(double X, double Y)
        {
            if (X > max)
                return false;
            if (X < min)
                return false;
            if (Y > max)
                return false;
            if (Y < min)
                return false;
            return true;
        }


        public static void DrawLine(System.Drawing.Point a, System.Drawing.Point b, ARGB color, System.Drawing.Graphics g)
        {
            DrawLine(a.X, a.Y, b.X, b.Y, color, g);
        }

        public static void DrawLine(System.Drawing.Point a, System.Drawing.Point b, System.Drawing.Pen color, System.Drawing.Graphics g)
        {
            DrawLine(a.X, a.Y, b.X, b.Y, color, g);
        }
        /// <summary>
        /// Draws nothing if color is null, if its a field is zero, or if any endpoint fails numok;
        /// an out-of-range line is dropped whole, not clipped.
        /// </summary>
        public static void DrawLine(int x1, int y1, int x2, int y2, ARGB color, System.Drawing.Graphics g)
        {

            if (color == null)
                return;
            if (color.a == 0)
                return;
            if (numok(x1) && numok(y1) && numok(x2) && numok(y2))
                g.DrawLine(color.GetPen(), x1, y1, x2, y2);

        }
        /// <summary>
        /// Same range rule as the ARGB overload, but the caller's Pen is used as given, with no
        /// colour check.
        /// </summary>
        public static void DrawLine(int x1, int y1, int x2, int y2, System.Drawing.Pen color, System.Drawing.Graphics g)
        {
            if (numok(x1) && numok(y1) && numok(x2) && numok(y2))
                g.DrawLine(color, x1, y1, x2, y2);
        }

        /// <summary>
        /// Draws a plus sign centred on the truncated (x, y), with arms of length size on each
        /// side, so it spans 2*size pixels each way.
        /// </summary>
        public static void DrawCros(double x, double y, int size, System.Drawing.Graphics g, ARGB p)
        {
            int _x, _y, _s = size;
            if (numok(x) && numok(y) && numok(size))
                if (PointYZ(x, y))
                {
                    _x = (int)x;
                    _y = (int)y;
                    _s = size;
                    g.DrawLine(p.GetPen(), _x - _s, _y, _x + _s, _y);
                    g.DrawLine(p.GetPen(), _x, _y - _s, _x, _y + _s);
                }
        }
        /// <summary>
        /// The centre shift and the offset by size give a bounding box whose left edge is x +
        /// size/2 - size, which places the circle around (x, y). For x = 100 and size = 10: _x =
        /// 105, box 95..105. For odd size 11, integer halving gives a box 94..105. The fill (tc) is
        /// drawn before the outline (bk) so the outline stays on top. Either colour may be null to
        /// skip that part.
        /// </summary>
        public static void DrawEllipse(double x, double y, int size, System.Drawing.Graphics g, ARGB bk, ARGB tc)
        {
            int _x, _y, _s = size;
            if (numok(x) && numok(y) && numok(size))
            {
                _x = (int)x + size / 2;
                _y = (int)y + size / 2;
                _s = size;
                if (tc != null)
                    g.FillEllipse(tc.GetBrush(), new System.Drawing.Rectangle(_x - _s, _y - _s, size, size));
                if (bk != null)
                    g.DrawEllipse(bk.GetPen(), new System.Drawing.Rectangle(_x - _s, _y - _s, size, size));
            }
        }
        /// <summary>
        /// After the call n1 &lt;= n2; equal values are left as they are.
        /// </summary>
        public static void SawpMinToMax(ref int n1, ref int n2)
        {
            if (n1 > n2)
            {
                int t;
                t = n1;
                n1 = n2;
                n2 = t;
            }
        }

        /// <summary>
        /// Width and height are reduced by 1 because a 1-pixel GDI+ outline covers X..X+Width
        /// inclusive; without this, the right and bottom edges would fall outside the clip area.
        /// </summary>
        public static void DrawPaintRect(System.Windows.Forms.PaintEventArgs e)
        {
            Dr.DrawRectangle(new System.Drawing.Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y,
                   e.ClipRectangle.Width - 1, e.ClipRectangle.Height - 1), e.Graphics, ARGB.GetARGB());
        }


        /// <summary>
        /// The fill rectangle is one pixel larger each way because FillRectangle covers
        /// X..X+Width-1 while the outline reaches X+Width; this makes the fill reach under the
        /// outline. The fill is drawn first so the border paints over it, and a null or zero-a bk
        /// skips the border.
        /// </summary>
        public static void DrawRectangleBKorTC(System.Drawing.Rectangle rect, System.Drawing.Graphics g, ARGB bk, ARGB tc)
        {
            if (tc != null)
            {
                System.Drawing.Rectangle trect = rect;
                trect.Height += 1;
                trect.Width += 1;

                DrawRectangleFill(trect, g, tc);
            }
            DrawRectangle(rect, g, bk);
        }
        /// <summary>
        /// Turns the rectangle into corner coordinates for the int overload.
        /// </summary>
        public static void DrawRectangle(System.Drawing.Rectangle rect, System.Drawing.Graphics g, ARGB p)
        {
            DrawRectangle(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height, g, p);
        }
        /// <summary>
        /// The casts truncate the right and bottom corners after adding, not the width and height.
        /// </summary>
        public static void DrawRectangle(System.Drawing.RectangleF rect, System.Drawing.Graphics g, ARGB p)
        {
            DrawRectangle((int)rect.X, (int)rect.Y, (int)(rect.X + rect.Width), (int)(rect.Y + rect.Height), g, p);
        }
        /// <summary>
        /// Shared visibility test: null or an a field of zero means skip drawing.
        /// </summary>
        public static bool isDraw(ARGB p)
        {
            if (p == null)
                return false;
            if (p.a == 0)
                return false;
            return true;
        }
        public static void DrawRectangle(double x1, double y1, double x2, double y2, System.Drawing.Graphics g, ARGB p)
        {
            DrawRectangle((int)x1, (int)y1, (int)x2, (int)y2, g, p);
        }
        /// <summary>
        /// Corners may arrive in any order. For (50,20,10,40) the swaps give x1 = 10, x2 = 50, so
        /// the drawn rectangle is (10,20,40,20). All four values must pass numok, or nothing is
        /// drawn.
        /// </summary>
        public static void DrawRectangle(int x1, int y1, int x2, int y2, System.Drawing.Graphics g, ARGB p)
        {
            if (!isDraw(p))
                return;
            if (numok(x1) && numok(y1) && numok(x2))
            {
                if (numok(y2))
                {
                    SawpMinToMax(ref x1, ref x2);
                    SawpMinToMax(ref y1, ref y2);

                    g.DrawRectangle(p.GetPen(), x1, y1, x2 - x1, y2 - y1);
                }


            }
        }

        public static void DrawRectangleFill(System.Drawing.RectangleF rect, System.Drawing.Graphics g, ARGB p)
        {
            DrawRectangleFill((int)rect.X, (int)rect.Y, (int)(rect.X + rect.Width), (int)(rect.Y + rect.Height), g, p);
        }
        public static void DrawRectangleFill(System.Drawing.Rectangle rect, System.Drawing.Graphics g, ARGB p)
        {
            DrawRectangleFill(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height, g, p);
        }
        public static void DrawRectangleFill(double x1, double y1, double x2, double y2, System.Drawing.Graphics g, ARGB p)
        {
            DrawRectangleFill((int)x1, (int)y1, (int)x2, (int)y2, g, p);
        }
        /// <summary>
        /// Same corner sorting and range rule as DrawRectangle, but this fills with the ARGB brush.
        /// A fill covers one pixel less on the right and bottom than an outline over the same
        /// corners.
        /// </summary>
        public static void DrawRectangleFill(int x1, int y1, int x2, int y2, System.Drawing.Graphics g, ARGB p)
        {
            if (p == null)
                return;
            if (p.a == 0)
                return;
            if (!isDraw(p))
                return;
            if (numok(x1) && numok(y1))
            {
                if (numok(x2) && numok(y2))
                {
                    SawpMinToMax(ref x1, ref x2);
                    SawpMinToMax(ref y1, ref y2);
                    g.FillRectangle(p.GetBrush(), x1, y1, x2 - x1, y2 - y1);
                }
            }
        }
        /// <summary>
        /// Builds a normalized Rectangle from two corners in any order. Example: (30,5,10,25) gives
        /// (10,5,20,20).
        /// </summary>
        public static System.Drawing.Rectangle GetRect(int x1, int y1, int x2, int y2)
        {
            SawpMinToMax(ref x1, ref x2);
            SawpMinToMax(ref y1, ref y2);
            return new System.Drawing.Rectangle(x1, y1, x2 - x1, y2 - y1);
        }



        public static void DrawRoundedRectangle(int x1, int y1, int x2, int y2, int radius, System.Drawing.Graphics g, ARGB bkCol, ARGB FillCol)
        {
            DrawRoundedRectangle(GetRect(x1, y1, x2, y2), radius, g, bkCol, FillCol);
        }
        /// <summary>
        /// Unlike the RectangleF DrawRectangle overload, this one truncates X, Y, Width and Height
        /// separately rather than the corners.
        /// </summary>
        public static void DrawRoundedRectangle(System.Drawing.RectangleF rect, int radius, System.Drawing.Graphics g, ARGB bkCol, ARGB FillCol)
        {

            DrawRoundedRectangle(new Rectangle((int)rect.X,(int)rect.Y,(int)rect.Width,(int)rect.Height), radius, g, bkCol, FillCol);
        }
        /// <summary>
        /// Fills the path first, then outlines it so the border sits on top. Each step is skipped
        /// when its colour is null or has an a field of zero.
        /// </summary>
        public static void DrawRoundedRectangle(System.Drawing.Rectangle rect, int radius, System.Drawing.Graphics g, ARGB bkCol, ARGB FillCol)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = GetRoundedRectangle(rect, radius);
            if (FillCol != null)
                if (FillCol.a != 0)
                {
                    g.FillPath(FillCol.GetBrush(), gp);

                }
            if (bkCol != null && bkCol.a != 0)
            {
                g.DrawPath(bkCol.GetPen(), gp);
            }


        }
        /// <summary>
        /// A radius of zero gives a plain rectangle path. Otherwise four arcs with diameter
        /// 2*cornerRadius are added clockwise from the top-left corner: top-left at 180°, top-right
        /// at 270°, bottom-right at 0° and bottom-left at 90°. GraphicsPath joins consecutive
        /// segments, and CloseFigure connects the last one back to the start.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath GetRoundedRectangle(System.Drawing.Rectangle rect, int cornerRadius)
        {

            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            if (cornerRadius == 0)
            {
                gp.AddRectangle(rect);
                return gp;
            }
            gp.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            gp.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            gp.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            gp.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            gp.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            gp.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            gp.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            gp.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            gp.CloseFigure();
            return gp;
        }
        /// <summary>
        /// Returns before drawing when the text is empty, the colour is not drawable, the rectangle
        /// has a non-positive width or height, or it starts at a negative X or Y. Flags that are
        /// false leave StringFormat at its default Near alignment.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, System.Drawing.RectangleF rect, System.Drawing.Graphics g, bool xCen, bool yCen)
        {
            if (text == "")
                return;
            if (!isDraw(color))
                return;
            if (rect.Width <= 0)
                return;
            if (rect.Height <= 0)
                return;
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            if (xCen)
                sf.Alignment = System.Drawing.StringAlignment.Center;
            if (yCen)
                sf.LineAlignment = System.Drawing.StringAlignment.Center;
            if (rect.X < 0 || rect.Y < 0)
                return;
            g.DrawString(text, font.Font, color.Brush, rect, sf);
        }

        /// <summary>
        /// The layout box is moved 1 pixel right and down, keeping its width x2-x1 and height
        /// y2-y1, so the text is offset rather than inset. Unlike the RectangleF overload, there is
        /// no size or position check.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, float x1, float y1, float x2, float y2, System.Drawing.Graphics g, bool xCen, bool yCen)
        {
            if (!isDraw(color))
                return;
            if (text == "")
                return;
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            if (xCen)
                sf.Alignment = System.Drawing.StringAlignment.Center;
            if (yCen)
                sf.LineAlignment = System.Drawing.StringAlignment.Center;
            int a = 1;
            g.DrawString(text, font.Font, color.Brush, new System.Drawing.RectangleF(x1 + a, y1 + a, x2 - x1, y2 - y1), sf);
        }
        /// <summary>
        /// The casts map AliType to StringAlignment by numeric value, so AliType members must carry
        /// the same numbers as StringAlignment's Near, Center and Far (0, 1 and 2).
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, float x1, float y1, float x2, float y2, System.Drawing.Graphics g, AliType x, AliType y)
        {
            if (!isDraw(color))
                return;
            if (text == "")
                return;
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            sf.Alignment = (System.Drawing.StringAlignment)x;
            sf.LineAlignment = (System.Drawing.StringAlignment)y;
            g.DrawString(text, font.Font, color.Brush, new System.Drawing.RectangleF(x1, y1, x2 - x1, y2 - y1), sf);
        }


        /// <summary>
        /// ypy moves the rectangle down by that many pixels before drawing. The sff flags replace
        /// the StringFormat flags entirely, and the default NoWrap keeps the text on one line.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, System.Drawing.Rectangle rect, System.Drawing.Graphics g, AliType x, AliType y, int ypy = 0, System.Drawing.StringFormatFlags sff = System.Drawing.StringFormatFlags.NoWrap)
        {
            if (ypy != 0)
                rect = new System.Drawing.Rectangle(rect.X, rect.Y + ypy, rect.Width, rect.Height);
            if (!isDraw(color))
                return;
            if (text == "")
                return;
            System.Drawing.StringFormat sf;
            sf = new System.Drawing.StringFormat();
            sf.FormatFlags = sff;
            sf.Alignment = (System.Drawing.StringAlignment)x;
            sf.LineAlignment = (System.Drawing.StringAlignment)y;
            g.DrawString(text, font.Font, color.Brush, new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height), sf);

        }
        /// <summary>
        /// Same AliType mapping as above, with no offset and no format flags.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, System.Drawing.RectangleF rect, System.Drawing.Graphics g, AliType x, AliType y)
        {
            if (!isDraw(color))
                return;
            if (text == "")
                return;
            System.Drawing.StringFormat sf;
            sf = new System.Drawing.StringFormat();
            sf.Alignment = (System.Drawing.StringAlignment)x;
            sf.LineAlignment = (System.Drawing.StringAlignment)y;
            g.DrawString(text, font.Font, color.Brush, rect, sf);

        }
        /// <summary>
        /// Uses the whole bitmap as the source, so it is scaled to fill drawRect.
        /// </summary>
        public static void DrawImage(System.Drawing.Graphics g, System.Drawing.Rectangle drawRect, System.Drawing.Bitmap img)
        {
            DrawImage(g, drawRect, img, new Rectangle(0, 0, img.Width, img.Height));

        }

        public static void DrawImage(System.Drawing.Graphics g, System.Drawing.Rectangle drawRect, System.Drawing.Bitmap img, System.Drawing.Rectangle imgRect)
        {
            g.DrawImage(img, drawRect, imgRect, GraphicsUnit.Pixel);
        }
        /// <summary>
        /// Colours of the two alternating cells in the DrawAlpha checkerboard.
        /// </summary>
        private static ARGB GridDark = new ARGB(204,204,204);
        private static ARGB GridLight = new ARGB(255, 255, 255);
        /// <summary>
        /// Tiles from the origin in 8-pixel cells, row by row. Each row flips which colour starts.
        /// Row 1 begins with GridLight (n = 1 is odd, so c1 is used) and row 2 begins with
        /// GridDark. The last cell in a row or column is still a full 8 pixels, so the pattern can
        /// run past width or height by up to 7 pixels. For width 20, cells start at 0, 8 and 16 and
        /// end at 24. A width or height of zero or less draws nothing.
        /// </summary>
        public static void DrawAlpha(System.Drawing.Graphics g, int width, int height)
        {
            if (!numok(width) || !numok(height))
                return;
            int a = 8;//a为格的大小

            ARGB c0 = GridDark;

            ARGB c1 = GridLight;
            int k = 0, q;
            for (int i = 1; k < height; i++)//绘制小方格背景
            {
                c0 = GridDark;
                c1 = GridLight;
                if (i % 2 == 0)
                {
                    c0 = GridLight;
                    c1 = GridDark;
                }
                int n = 1;
                for (q = 0; q < width; q = q + a)
                {

                    ARGB c2 = c0;
                    if (n % 2 == 1)
                    {
                        c2 = c1;
                    }


                    g.FillRectangle(c2.GetBrush(), new System.Drawing.Rectangle(q, k, a, a));
                    n++;
                }
                k = k + a;
            }

        }






        /// <summary>
        /// Sets grid-fitted ClearType text and anti-aliased shapes on g; everything drawn on g
        /// afterwards uses these modes.
        /// </summary>
        public static void SetRender(System.Drawing.Graphics g)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        }



    }
}
