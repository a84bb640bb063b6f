/*
 * Helpers for shaping and painting WinForms controls from bitmaps. CreateControlRegion resizes a
 * control to a bitmap and clips it to the bitmap's non-transparent pixels, which GetControlPiexl
 * gathers row by row into a path. openImg loads bitmaps and falls back to a gray placeholder for
 * missing files. isInImg hit-tests a point against a bitmap's pixels, and the remaining methods
 * fill curved rounded rectangles, set text rendering and draw centered text.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CoreUI
{
    public class SX
    {
        /// <summary>
        /// 窗体有2种情况，1种是上层窗体，另一种是非上层窗体
        /// </summary>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            // A null control or bitmap leaves everything unchanged.
            if (control == null || bitmap == null)
                return;

            // The size comes from the bitmap, so the region's pixel coordinates line up with the
            // control.
            control.Width = bitmap.Width;
            control.Height = bitmap.Height;

            //窗体是一个特殊的控件如果是最上层窗体时
            if (control is Form)
            {
                Form form = control as Form;
                form.Width = control.Width;
                form.Height = control.Height;
                form.FormBorderStyle = FormBorderStyle.None;//图片以外的边框部分设置为无边框
                form.BackgroundImage = bitmap;//设置窗体上下文背景的一个图片==需要和之前控件大小相同

                System.Drawing.Drawing2D.GraphicsPath graphPath = GetControlPiexl(bitmap);
                form.Region = new System.Drawing.Region(graphPath);//设置窗体的渲染区域
                return;
            }
            else
            {
                System.Drawing.Drawing2D.GraphicsPath graphPath = GetControlPiexl(bitmap);
                control.Region = new System.Drawing.Region(graphPath);//设置窗体的渲染区域
            }
        }

        /// <summary>
        /// Builds a path covering every pixel whose ARGB is not all zero, as one 1-pixel-tall
        /// rectangle per horizontal run. For a row reading clear, opaque, opaque, clear, the run
        /// starts at 1 and ends at 3, adding rectangle (1, y, 2, 1). Each pixel is read through
        /// GetPixel, so cost grows with width times height.
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath GetControlPiexl(Bitmap bitmap)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Color transparent = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            int y = 0;
            while (y < bitmap.Height)
            {
                int x = 0;
                while (x < bitmap.Width)
                {
                    if (bitmap.GetPixel(x, y) != transparent)
                    {
                        int start = x;
                        int end = start;
                        // Extends the run up to a clear pixel or the row end; end ends one past
                        // the last non-clear pixel.
                        while (end < bitmap.Width)
                        {
                            if (bitmap.GetPixel(end, y) != transparent)
                                end++;
                            else
                                break;
                        }
                        path.AddRectangle(new Rectangle(start, y, end - start, 1));
                        // Jumping to end and then incrementing skips the pixel at end, which is
                        // already known to be clear or past the row.
                        x = end;
                    }

                    x++;
                }

                y++;
            }

            return path;
        }

        public static void FillRoundRectangle(System.Drawing.Graphics g, Rectangle rectangle,
                                       System.Drawing.Color backColor, int r)
        {
            // Shrinking by 1 puts the path's right and bottom edges on the last pixel inside the
            // original rectangle.
            rectangle = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);
            Brush brush = new SolidBrush(backColor);
            g.FillPath(brush, ToPath(rectangle, r));
        }


        /// <summary>
        /// 矩形圆角方法
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <param name="radius">半径</param>
        private static System.Drawing.Drawing2D.GraphicsPath ToPath(Rectangle rect, int radius)
        {
            // Builds a closed outline clockwise from the top edge: each side stops radius short of
            // the corners, and a quarter arc in a diameter-sized box joins it to the next. For
            // rect (0,0,99,49) and radius 10, the top line runs from (10,0) to (89,0) and the
            // first arc box is (79,0,20,20), sweeping from 270 to 360 degrees.
            int diameter = 2 * radius;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddLine(new Point(rect.X + radius, rect.Y), new Point(rect.Right - radius, rect.Y));
            path.AddArc(new Rectangle(rect.Right - diameter, rect.Y, diameter, diameter), 270F, 90F);
            path.AddLine(new Point(rect.Right, rect.Y + radius), new Point(rect.Right, rect.Bottom - radius));
            path.AddArc(new Rectangle(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter), 0F, 90F);
            path.AddLine(new Point(rect.Right - radius, rect.Bottom), new Point(rect.X + radius, rect.Bottom));
            path.AddArc(new Rectangle(rect.X, rect.Bottom - diameter, diameter, diameter), 90F, 90F);
            path.AddLine(new Point(rect.X, rect.Bottom - radius), new Point(rect.X, rect.Y + radius));
            path.AddArc(new Rectangle(rect.X, rect.Y, diameter, diameter), 180F, 90F);
            return path;
        }

        /// <summary>
        /// 打开一个图片文件
        /// </summary>
        public static Bitmap openImg(string imgUrl)
        {
            // 皮肤文件不在时，用空白占位图代替
            if (!string.IsNullOrEmpty(imgUrl) && !File.Exists(imgUrl))
                return Placeholder();
            // Reached only for a null or empty path or an existing file; a null or empty path
            // fails File.Exists and gives null.
            if (File.Exists(imgUrl))
            {
                try
                {
                    // Copying into a new Bitmap lets the using block dispose the loaded image, so
                    // the file is not held open for the bitmap's lifetime. Any load failure, such
                    // as a file that is not an image, returns null.
                    using (Image image = Image.FromFile(imgUrl))
                    {
                        return new Bitmap(image);
                    }
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 空白占位图：24x24 的浅灰色方块
        /// </summary>
        public static Bitmap Placeholder()
        {
            // The fill colour is opaque, so isInImg and the region builder treat every placeholder
            // pixel as solid.
            Bitmap bitmap = new Bitmap(24, 24);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(Color.FromArgb(225, 225, 225));
            return bitmap;
        }

        /// <summary>
        /// 文字渲染
        /// </summary>
        public static void SetTextRender(System.Drawing.Graphics GS)
        {
            GS.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        }

        /// <summary>
        /// Clears the surface to white and centers name within con's size. With con 100 wide and
        /// text measuring 40, x is 50 - 20 = 30.
        /// </summary>
        public static void DrawMode(Graphics g, string name, Control con)
        {
            g.Clear(Color.FromArgb(255, 255, 255));
            ARGB color = new ARGB(0, 0, 0);
            PELVILIAFont font = new PELVILIAFont("微软雅黑", 9);

            SizeF size = g.MeasureString(name, font.GetFont());
            float x = con.Width * 0.5f - size.Width * 0.5f;
            float y = con.Height * 0.5f - size.Height * 0.5f;

            g.DrawString(name, font.GetFont(), color.GetBrush(), new PointF(x, y));
        }

        /// <summary>
        /// A null bitmap or a point outside its bounds is never a hit.
        /// </summary>
        public static bool isInImg(int X, int Y, System.Drawing.Bitmap bit_, ClickType isClickType)
        {
            if (bit_ == null)
                return false;
            if (X < 0 || Y < 0)
                return false;
            if (X >= bit_.Width || Y >= bit_.Height)
                return false;

            System.Drawing.Color color = bit_.GetPixel(X, Y);
            // PixeON counts only fully opaque pixels, so a pixel with alpha 254 misses.
            if (isClickType == ClickType.PixeON)
                return color.A == 255;

            // Any other non-zero ClickType is a hit anywhere inside the bitmap, regardless of
            // colour.
            if (isClickType != default(ClickType))
                return true;

            // For the zero ClickType value, only a pixel with all four channels zero misses; a
            // transparent pixel with any nonzero colour channel still counts.
            if (color.A == 0 && color.R == 0 && color.G == 0 && color.B == 0)
                return false;
            return true;
        }
    }
}
