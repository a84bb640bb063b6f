/*
 * Static GDI+ drawing helpers that put lines, crosses, ellipses, plain and rounded rectangles,
 * text, images and a checkerboard backdrop onto a caller-supplied Graphics. Most shape methods
 * test coordinates with numok against the shared min/max window and do nothing when a value falls
 * outside it. Most also skip a colour that is null or has alpha 0, so a transparent ARGB is a
 * cheap way to turn one part off. Overloads that take points, Rectangle, RectangleF or double
 * values convert to int corners and forward to a core overload, and several of those reorder
 * corners with SawpMinToMax. The static fields are built once in the static constructor and shared
 * by every caller.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using CoreUI;

namespace CoreUI
{
    public static class Dr
    {
        #region 成员与构造
        /// <summary>
        /// Public and writable, so changing any of these colours or the font affects every later
        /// caller in the process.
        /// </summary>
        public static ARGB White;
        public static ARGB Red;
        public static ARGB Black;
        public static PELVILIAFont Song;
        /// <summary>
        /// Upper bound used by numok and PointYZ; because it is public and writable, changing it
        /// moves the clipping window for every drawing call.
        /// </summary>
        public static double max;
        public static double min;
        /// <summary>
        /// Two cell colours alternated by DrawAlpha to draw its checkerboard.
        /// </summary>
        private static ARGB Alpha1;
        private static ARGB Alpha2;
        /// <summary>
        /// Runs once, before the first member of Dr is used, so the shared colours, font and
        /// coordinate bounds are set before any drawing.
        /// </summary>
        static Dr()
        {
            White = new ARGB(255, 255, 255, 255);
            Red = new ARGB(System.Drawing.Color.Red);
            Black = new ARGB(255, 0, 0, 0);
            Song = new PELVILIAFont("宋体", 12);
            // Gives a coordinate window of -90000 to 90000 in both directions.
            max = 90 * 1000;
            min =-90 * 1000;
            Alpha1 = new ARGB(204, 204, 204);
            Alpha2 = new ARGB(255, 255, 255);
        }
        /// <summary>
        /// Open-interval test: exactly 90000 or -90000 is rejected, so 89999 passes and 90000
        /// fails.
        /// </summary>
        public static bool numok(double num)
        {
            if (num > min && num < max)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 坐标下线
        /// <summary>
        /// Unlike numok, the bounds here are inclusive, so a coordinate of exactly 90000 is
        /// accepted.
        /// </summary>
        public static bool PointYZ(Point p)
        {
            if (p.Y > max) { return false; }
            if (p.X > max) { return false; }
            if (p.X < min) { return false; }
            if (p.Y < min) { return false; }
            return true;
        }
        public static RectangleF rectToRectF(Rectangle rect)
        {
            float x = (float)rect.X;
            float y = (float)rect.Y;
            float width = (float)rect.Width;
            float height = (float)rect.Height;
            return new RectangleF(x, y, width, height);
        }
        /// <summary>
        /// Each cast truncates toward zero, so 1.9 becomes 1 and -1.7 becomes -1; width and height
        /// are truncated separately from the origin.
        /// </summary>
        public static Rectangle rectFToRect(RectangleF rect)
        {
            int x = (int)rect.X;
            int y = (int)rect.Y;
            int width = (int)rect.Width;
            int height = (int)rect.Height;
            return new Rectangle(x, y, width, height);
        }
        /// <summary>
        /// Interior test that excludes all four edges, so for rect (0,0,10,10) the points (0,5) and
        /// (10,5) both return false.
        /// </summary>
        public static bool RectInP(Rectangle rect, int x, int y)
        {
            if (x <= rect.X) { return false; }
            if (x >= rect.X + rect.Width) { return false; }
            if (y >= rect.Y + rect.Height) { return false; }
            if (y <= rect.Y) { return false; }
            return true;
        }
        /// <summary>
        /// Inclusive version for float rectangles: a point lying on any edge, such as (0,5) for
        /// rect (0,0,10,10), returns true.
        /// </summary>
        public static bool RectInP(RectangleF rect, int x, int y)
        {
            if (x < rect.X) { return false; }
            if (x > rect.X + rect.Width) { return false; }
            if (y > rect.Y + rect.Height) { return false; }
            if (y < rect.Y) { return false; }
            return true;
        }
        /// <summary>
        /// True only when the overlap has positive width and height; rectangles that merely touch,
        /// such as (0,0,10,10) and (10,0,5,5), give left = right = 10 and return false.
        /// </summary>
        public static bool RectInRect(Rectangle mina, Rectangle minb)
        {
            int left = Math.Max(mina.X, minb.X);
            int top = Math.Max(mina.Y, minb.Y);
            int right = Math.Min(mina.X + mina.Width, minb.X + minb.Width);
            int bottom = Math.Min(mina.Y + mina.Height, minb.Y + minb.Height);
            if (left < right)
            {
                if (top < bottom) return true;
                return false;
            }
            return false;
        }
        public static bool PointYZ(double X, double Y)
        {
            if (Y > max) { return false; }
            if (X > max) { return false; }
            if (X < min) { return false; }
            if (Y < min) { return false; }
            return true;
        }
        public static void DrawLine(Point a, Point b, ARGB color, Graphics g)
        {
            DrawLine(a.X, a.Y, b.X, b.Y, color, g);
        }
        public static void DrawLine(Point a, Point b, Pen color, Graphics g)
        {
            DrawLine(a.X, a.Y, b.X, b.Y, color, g);
        }
        /// <summary>
        /// Returns without drawing when the colour is null or fully transparent; otherwise converts
        /// the colour to a pen and uses the Pen overload.
        /// </summary>
        public static void DrawLine(int x1, int y1, int x2, int y2, ARGB color, Graphics g)
        {
            if (color == null)
            {
                return;
            }
            if (color.a == 0)
            {
                return;
            }
                DrawLine(x1, y1, x2, y2, color.GetPen(), g);      
        }
        /// <summary>
        /// Draws only when all four coordinates pass numok; otherwise the call quietly does
        /// nothing.
        /// </summary>
        public static void DrawLine(int x1, int y1, int x2, int y2, Pen color, Graphics g)
        {
            if (numok(x1) && numok(y1))
            {
                if (numok(x2) && numok(y2))
                {
                    g.DrawLine(color, x1, y1, x2, y2);
                }
            }
        }
        /// <summary>
        /// Draws a plus sign with arms of length size on each side of (x, y), so size 5 spans from
        /// X-5 to X+5; p is not checked for null.
        /// </summary>
        public static void DrawCros(double x, double y, int size, Graphics g, ARGB p)
        {
            if (numok(x) && numok(y) && numok(size))
            {
                    if (PointYZ(x, y))
                    {
                        int X = (int)x;
                        int Y = (int)y;
                        
                                int l = size;
                                g.DrawLine(p.GetPen(), X - l, Y, X + l, Y);
                            
                                g.DrawLine(p.GetPen(), X, Y - l, X, Y + l);
                            
                    }
                    return;                
            }
        }
        /// <summary>
        /// The bounding box starts at x + size/2 - size, so for x = 100 and size = 10 the ellipse
        /// spans 95 to 105 and is centred on x; the fill is drawn before the outline so the outline
        /// stays visible.
        /// </summary>
        public static void DrawEllipse(double x, double y, int size, Graphics g, ARGB bk, ARGB tc)
        {
            if (numok(x) && numok(y) && numok(size))
            {
                int X = (int)x + size / 2;
                int Y = (int)y + size / 2;
                int d = size;
                if (tc != null)
                {
                    g.FillEllipse(tc.GetBrush(), X - d, Y - d, size, size);
                }
                if (bk != null)
                    g.DrawEllipse(bk.GetPen(), X - d, Y - d, size, size);
                return;                    
            }
        }
        /// <summary>
        /// 前小后大比较
        /// </summary>
        public static void SawpMinToMax(ref int n1, ref int n2)
        {
            // Afterwards n1 <= n2; equal values are left as they are.
            if (n1 > n2)
            {
                int temp = n1;
                n1 = n2;
                n2 = temp;
            }
        }
        /// <summary>
        /// Width and height are reduced by one because a GDI+ outline covers one more pixel than
        /// its width, which keeps the border inside the clip rectangle.
        /// </summary>
        public static void DrawPaintRect(PaintEventArgs e)
        {
            Rectangle clip = e.ClipRectangle;
            DrawRectangle(new Rectangle(clip.X, e.ClipRectangle.Y, e.ClipRectangle.Width - 1, e.ClipRectangle.Height - 1), e.Graphics, ARGB.GetARGB());
        }
        /// <summary>
        /// The fill is one pixel wider and taller than the rectangle because FillRectangle covers
        /// exactly width pixels while DrawRectangle covers width+1; the outline is drawn last so it
        /// sits on top.
        /// </summary>
        public static void DrawRectangleBKorTC(Rectangle rect, Graphics g, ARGB bk, ARGB tc)
        {
            if (true)
            {
                Rectangle temp = rect;
                temp.Width += 1;
                temp.Height += 1;
                DrawRectangleFill(temp, g, tc);
            }
            DrawRectangle(rect, g, bk);
        }
        /// <summary>
        /// Converts the rectangle to its two corners so that the int corner overload can check
        /// bounds and draw.
        /// </summary>
        public static void DrawRectangle(Rectangle rect, Graphics g, ARGB p)
        {
            DrawRectangle(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height, g, p);
        }
        /// <summary>
        /// Gate shared by the rectangle and string helpers: a null colour or alpha 0 means nothing
        /// is drawn.
        /// </summary>
        public static bool isDraw(ARGB p)
        {
            if (p==null)
            {
                return false;
            }
            if (p.a == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The casts truncate toward zero before the bounds check, so fractional corners snap to
        /// whole pixels.
        /// </summary>
        public static void DrawRectangle(double x1, double y1, double x2, double y2, Graphics g, ARGB p)
        {
            DrawRectangle((int)x1, (int)y1, (int)x2, (int)y2, g, p);
        }
        /// <summary>
        /// Corners may be given in any order: (10,20) to (5,8) is reordered to x 5..10 and y 8..20,
        /// giving a 5 by 12 outline.
        /// </summary>
        public static void DrawRectangle(int x1, int y1, int x2, int y2, Graphics g, ARGB p)
        {
            if (numok(x1) && numok(y1))
            {
                if (numok(x2) && numok(y2))
                {
                    if (isDraw(p))
                    {
                        SawpMinToMax(ref x1, ref x2);
                        SawpMinToMax(ref y1, ref y2);
                        g.DrawRectangle(p.GetPen(), x1, y1, x2 - x1, y2 - y1);
                    }
                }
            }
        }
        public static void DrawRectangleFill(RectangleF rect, Graphics g, ARGB p)
        {
            // The right edge is computed before truncation, so X = 1.5 and Width = 2.7 give x1 = 1
            // and x2 = 4, a fill 3 pixels wide.
            DrawRectangleFill((int)rect.X, (int)rect.Y, (int)(rect.X + rect.Width), (int)(rect.Y + rect.Height), g, p);
        }
        public static void DrawRectangleFill(Rectangle rect, Graphics g, ARGB p)
        {
            DrawRectangleFill(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height, g, p);
        }
        public static void DrawRectangleFill(double x1, double y1, double x2, double y2, Graphics g, ARGB p)
        {
            DrawRectangleFill((int)x1, (int)y1, (int)x2, (int)y2, g, p);
        }
        /// <summary>
        /// Same checks as DrawRectangle in a different order; reversed corners are normalised
        /// before filling, so (10,10,0,0) fills the same 10 by 10 area as (0,0,10,10).
        /// </summary>
        public static void DrawRectangleFill(int x1, int y1, int x2, int y2, Graphics g, ARGB p)
        {
            if (p != null)
            {
                if (p.a != 0)
                {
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
            }
        }
        #endregion
        /// <summary>
        /// Builds a rectangle from two corners in any order, for example (8,3,2,9) gives X 2, Y 3,
        /// Width 6, Height 6.
        /// </summary>
        public static Rectangle GetRect(int x1, int y1, int x2, int y2)
        {
            SawpMinToMax(ref x1, ref x2);
            SawpMinToMax(ref y1, ref y2);
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }
        public static void DrawRoundedRectangle(int x1, int y1, int x2, int y2, int radius, Graphics g, ARGB bkCol, ARGB FillCol)
        {
            DrawRoundedRectangle(GetRect(x1, y1, x2, y2), radius, g, bkCol, FillCol);
        }
        public static void DrawRoundedRectangle(RectangleF rect, int radius, Graphics g, ARGB bkCol, ARGB FillCol)
        {
            DrawRoundedRectangle(new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height), radius, g, bkCol, FillCol);
        }
        /// <summary>
        /// The fill is drawn before the outline so the border is not painted over; either part is
        /// skipped when its colour is null or alpha 0.
        /// </summary>
        public static void DrawRoundedRectangle(Rectangle rect, int radius, Graphics g, ARGB bkCol, ARGB FillCol)
        {

            GraphicsPath path = GetRoundedRectangle(rect, radius);
            if (FillCol != null)
            {
                if (FillCol.a != 0)
                {
                    g.FillPath(FillCol.GetBrush(), path);
                }
            }
            if (bkCol != null)
            {
                if(bkCol.a!=0)
                g.DrawPath(bkCol.GetPen(), path);
            }
        }
        /// <summary>
        /// Radius 0 gives a plain rectangle; otherwise four quarter arcs with a diameter of twice
        /// the radius are added clockwise from the top-left corner, joined by edge lines, and the
        /// figure is closed.
        /// </summary>
        public static GraphicsPath GetRoundedRectangle(Rectangle rect, int cornerRadius)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            if (cornerRadius == 0)
            {
                graphicsPath.AddRectangle(rect);
                return graphicsPath;
            }
            graphicsPath.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            graphicsPath.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            graphicsPath.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            graphicsPath.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            graphicsPath.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            graphicsPath.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            graphicsPath.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            graphicsPath.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            graphicsPath.CloseFigure();
            return graphicsPath;
        }
        /// <summary>
        /// The alignment is chosen first, but nothing is drawn when the rectangle has a negative
        /// origin, no width or height, the text is empty, or the colour fails isDraw.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, System.Drawing.RectangleF rect, Graphics g, bool xCen, bool yCen)
        {
            StringFormat sf = new StringFormat();
            if (xCen)
            {
                if (yCen)
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                }
                else
                {
                    sf.Alignment = StringAlignment.Center;
                }
            }
            else
            {
                if (yCen)
                {
                    sf.LineAlignment = StringAlignment.Center;
                }
            }
            if (rect.X < 0 || rect.Y < 0)
            {
                return;
            }
            if (rect.Width <= 0)
            {
                return;
            }
            if (rect.Height <= 0)
            {
                return;
            }
            if (text == "")
            {
                return;
            }
            if (isDraw(color))
            {
                g.DrawString(text, font.Font, color.Brush, rect, sf);
            }
        }
        /// <summary>
        /// The layout box is moved one pixel right and down from (x1, y1), while its size stays
        /// x2-x1 by y2-y1.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, float x1, float y1, float x2, float y2, Graphics g, bool xCen, bool yCen)
        {
            System.Drawing.StringFormat sf;
            if (xCen)
            {
                if (yCen)
                {
                    sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                }
                else
                {
                    sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Center;
                }
            }
            else
            {
                if (yCen)
                {
                    sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                }
                else
                {
                    sf = new StringFormat();
                }
            }
            if (text == "")
            {
                return;
            }
            if (isDraw(color))
            {
                int add = 1;
                g.DrawString(text, font.Font, color.Brush, new RectangleF(x1 + add, y1 + add, x2 - x1, y2 - y1), sf);
            }
        }

        /// <summary>
        /// AliType values are cast straight to StringAlignment, so they map by number and must use
        /// the same numbering as StringAlignment.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, float x1, float y1, float x2, float y2, Graphics g, AliType x, AliType y)
        {
            if (isDraw(color))
            {
                System.Drawing.StringFormat sf;
                if (text == "")
                {
                    return;
                }
                else
                {
                    sf = new StringFormat();
                }

                sf.LineAlignment = (StringAlignment)y;
                sf.Alignment = (StringAlignment)x;
                g.DrawString(text, font.Font, color.Brush, new RectangleF(x1, y1, x2 - x1, y2 - y1), sf);
            }

        }

        /// <summary>
        /// ypy shifts the text box vertically by that many pixels, and the default NoWrap flag
        /// keeps the text on one line instead of wrapping it inside the box.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, System.Drawing.Rectangle rect, Graphics g, AliType x, AliType y, int ypy = 0, System.Drawing.StringFormatFlags sff = StringFormatFlags.NoWrap)
        {
            if (isDraw(color))
            {
                System.Drawing.StringFormat sf;
                if (text == "")
                {
                    return;
                }
                else
                {
                    sf = new StringFormat();
                    sf.FormatFlags = sff;
                }
                if (ypy != 0)
                {
                    rect = new Rectangle(rect.X, rect.Y + ypy, rect.Width, rect.Height);
                }
                sf.LineAlignment = (StringAlignment)y;
                sf.Alignment = (StringAlignment)x;
                g.DrawString(text, font.Font, color.Brush, new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), sf);
            }
        }
        /// <summary>
        /// Same as the int-rectangle version but keeps fractional coordinates and uses the default
        /// StringFormat flags.
        /// </summary>
        public static void DrawString(string text, PELVILIAFont font, ARGB color, System.Drawing.RectangleF rect, Graphics g, AliType x, AliType y)
        {
            if (isDraw(color))
            {
                System.Drawing.StringFormat sf;
                if (text == "")
                {
                    return;
                }
                else
                {
                    sf = new StringFormat();
                }

                sf.LineAlignment = (StringAlignment)y;
                sf.Alignment = (StringAlignment)x;
                g.DrawString(text, font.Font, color.Brush, rect, sf);
            }

        }
        /// <summary>
        /// Uses the whole bitmap as the source area; img must not be null because its size is read
        /// first.
        /// </summary>
        public static void DrawImage(Graphics g, Rectangle drawRect, Bitmap img)
        {
            DrawImage(g, drawRect, img, new Rectangle(0, 0, img.Width, img.Height));
        }
        /// <summary>
        /// imgRect is measured in source pixels and is scaled to fit drawRect.
        /// </summary>
        public static void DrawImage(Graphics g, Rectangle drawRect, Bitmap img, Rectangle imgRect)
        {
            g.DrawImage(img,drawRect, imgRect, GraphicsUnit.Pixel);
        }
        /// <summary>
        /// Fills width by height with 8-pixel cells that alternate between Alpha1 and Alpha2; the
        /// cells in the last column and row are full size and can extend past width and height.
        /// </summary>
        public static void DrawAlpha(Graphics g, int width, int height)
        {
            int aw = 8, l = 0;
            ARGB a = Alpha1, b = Alpha2;
            if (numok(width))
            {
                if (numok(height))
                {
                    aw = 8;
                    l = 1;
                    for (int y = 0; y < height; y += aw)
                    {
                        // l starts at 1 and is incremented first, so the first row has l = 2 and
                        // uses a = Alpha1 and b = Alpha2; each following row swaps them, which
                        // offsets the pattern row by row.
                        l++;
                        a = Alpha2;
                        b = Alpha1;

                        if (l % 2 == 0)
                        {
                            a = Alpha1;
                            b = Alpha2;
                        }


                        for (int x = 0, i = 1; x < width; x += aw, i++)
                        {

                            ARGB m = a;
                            // Within a row, i starts at 1, so odd cells take b; in the first row
                            // the top-left cell is Alpha2 and the next is Alpha1.
                            if (i % 2 == 1)
                            {
                                m = b;
                            }

                            g.FillRectangle(m.GetBrush(), new Rectangle(x, y, aw, aw));
                        
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Changes the state of g itself, so it affects every shape and string drawn afterwards on
        /// that Graphics, not only calls made through Dr.
        /// </summary>
        public static void SetRender(Graphics g)
        {
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            g.SmoothingMode = SmoothingMode.AntiAlias;
        }

    }
}
