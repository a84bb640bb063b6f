/*
 * Static WinForms helpers that shape and draw controls from bitmaps. CreateControlRegion resizes a
 * control to a bitmap and clips it to that bitmap's non-transparent pixels, using
 * CalculateControlGraphicsPath to turn each pixel row into one-pixel-high rectangles.
 * FillRoundRectangle fills the rounded outline built by GetRoundRectangle. openImg loads a file
 * into a Bitmap or returns null, DrawMode centres a caption on a white background, and isInImg
 * tests the alpha and colour of a pixel for hit-testing. The class holds no state, so the methods
 * can be called in any order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace CoreUI
{
  public class SX
  {
    public static void CreateControlRegion(Control control, System.Drawing.Bitmap bitmap)
    {
      Form form;
      GraphicsPath graphicsPath = null;
      if (control == null)
      {
        return;
      }
      if (bitmap == null)
      {
        return;
      }
      // The size is set before the region is built so that the region's pixel coordinates line up
      // with the control's bounds.
      control.Width = bitmap.Width;
      control.Height = bitmap.Height;
      if (control is Form)
      {
        form = (Form)control;
        form.Width = control.Width;
        form.Height = control.Height;
        // With no border the window and the client area coincide, so the region lines up with the
        // background image drawn at the origin.
        form.FormBorderStyle = FormBorderStyle.None;
        form.BackgroundImage = bitmap;
        graphicsPath = CoreUI.SX.CalculateControlGraphicsPath(bitmap);
        form.Region = new System.Drawing.Region(graphicsPath);
      }
      else
      {
        graphicsPath = CoreUI.SX.CalculateControlGraphicsPath(bitmap);
        control.Region = new System.Drawing.Region(graphicsPath);
      }
    }


    /// <summary>
    /// Builds the region path scanline by scanline; cost grows with width times height because
    /// every pixel is read through GetPixel.
    /// </summary>
    private static GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
    {
      int left;
      int right;
      int top;
      var bt = System.Drawing.Color.FromArgb(0, 0, 0, 0);
      GraphicsPath graphhicsPath = new GraphicsPath();
      int bitmap_w = bitmap.Width;
      int bitmap_H = bitmap.Height;
      left = 0;
      for (top = 0; top < bitmap_H; top++)
      {
        left = 0;
        for (int i = 0; i < bitmap_w; i++)
        {
          // Any pixel differing from fully transparent black counts as solid, including
          // semi-transparent ones.
          if (bitmap.GetPixel(i, top) != bt)
          {
            left = i;
            // Walks right to the first transparent pixel or the row end. For example, solid pixels
            // 2 to 4 in row 5 give the rectangle (2, 5, 3, 1).
            for (right = left; right < bitmap_w; right++)
            {
              if (bitmap.GetPixel(right, top) == bt)
              {
                break;
              }
            }
            graphhicsPath.AddRectangle(new System.Drawing.Rectangle(left, top, right - left, 1));
            // Resumes after the run; the loop's increment then skips the pixel at right, which is
            // already known to be transparent or past the edge.
            i = right;
          }
        }
      }
      return graphhicsPath;
    }

    public static void FillRoundRectangle(Graphics g, System.Drawing.Rectangle rectangle, System.Drawing.Color backColor, int r)
    {
      Brush brush = new SolidBrush(backColor);
      // Shrinking by one pixel keeps the right and bottom edges inside the original area; a 100×40
      // rectangle at the origin gets Right 99 and Bottom 39.
      rectangle = new System.Drawing.Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);
      g.FillPath(brush, CoreUI.SX.GetRoundRectangle(rectangle, r));
    }

    /// <summary>
    /// Traces the outline clockwise from the top edge, placing one arc of diameter 2r at each
    /// corner; the path joins each edge to the next arc.
    /// </summary>
    private static GraphicsPath GetRoundRectangle(System.Drawing.Rectangle rectangle, int r)
    {
      int num = 0;
      num = 2 * r;
      var path = new GraphicsPath();
      path.AddLine(new Point(rectangle.X + r, rectangle.Y), new Point(rectangle.Right - r, rectangle.Y));
      path.AddArc(new System.Drawing.Rectangle(rectangle.Right - num, rectangle.Y, num, num), 270f, 90f);
      path.AddLine(new Point(rectangle.Right, rectangle.Y + r), new Point(rectangle.Right, rectangle.Bottom - r));
      path.AddArc(new System.Drawing.Rectangle(rectangle.Right - num, rectangle.Bottom - num, num, num), 0f, 90f);
      path.AddLine(new Point(rectangle.Right - r, rectangle.Bottom), new Point(rectangle.X + r, rectangle.Bottom));
      path.AddArc(new System.Drawing.Rectangle(rectangle.X, rectangle.Bottom - num, num, num), 90f, 90f);
      path.AddLine(new Point(rectangle.X, rectangle.Bottom - r), new Point(rectangle.X, rectangle.Y + r));
      path.AddArc(new System.Drawing.Rectangle(rectangle.X, rectangle.Y, num, num), 180f, 90f);
      return path;
    }

    /// <summary>
    /// Returns null when the file does not exist or cannot be loaded as an image.
    /// </summary>
    public static System.Drawing.Bitmap openImg(string imgUrl)
    {

      System.Drawing.Image img;
      System.Drawing.Bitmap bit;
      if (File.Exists(imgUrl))
      {


        try
        {
          img = System.Drawing.Image.FromFile(imgUrl);
          bit = new System.Drawing.Bitmap(img);//不加这一句 文件在下次访问 就会报错
          img.Dispose();
        }
        catch (System.Exception)
        {
          bit = null;
        }
      }
      else
      {
        return null;
      }

      return bit;
    }


    public static void SetTextRender(System.Drawing.Graphics GS)
    {
      GS.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
    }

    /// <summary>
    /// The caption is centred: a control 100 wide and text 40 wide give x = 50 − 20 = 30.
    /// </summary>
    public static void DrawMode(System.Drawing.Graphics g, string name, Control con)
    {

      ARGB ARGB_;
      PELVILIAFont PELVILIAFont_;
      g.Clear(System.Drawing.Color.FromArgb(255, 255, 255));
      ARGB_ = new ARGB(0, 0, 0);
      PELVILIAFont_ = new PELVILIAFont(ApplicationSetting.Ins().GetFontName(262), 9);


      System.Drawing.SizeF strF = g.MeasureString(name, PELVILIAFont_.GetFont());

      float drawPointX = con.Width * 0.5f - strF.Width * 0.5f;
      float drawPointY = con.Height * 0.5f - strF.Height * 0.5f;
      g.DrawString(name, PELVILIAFont_.GetFont(), ARGB_.GetBrush(), new System.Drawing.PointF(drawPointX, drawPointY));
    }


    /// <summary>
    /// Every branch inside the loops returns, so only the pixel at (X, Y) is ever examined.
    /// </summary>
    public static bool isInImg(int X, int Y, System.Drawing.Bitmap bit_, ClickType isClickType)
    {
      if (bit_ == null)
      {
        return false;
      }

      if (X < 0 || Y < 0)
      {
        return false;
      }

      if (X >= bit_.Width || Y >= bit_.Height)
      {
        return false;
      }
      for (int x = X; x < bit_.Width; x++)
      {
        for (int y = Y; y < bit_.Height; y++)
        {
          if (x < 0 || y < 0)
          {
            return false;
          }
          System.Drawing.Color c = bit_.GetPixel(x, y);
          switch (isClickType)
          {
            case ClickType.PixeON:
              {
                // PixeON counts as a hit only for a fully opaque pixel.
                if (c.A != 255)
                {
                  return false;
                }
                return true;
              }
            default:
              {
                // Any other click type is a hit unless it is the enum's default value and all four
                // channels of the pixel are zero.
                if (isClickType != default(ClickType) || c.A != 0 || c.R != 0)
                {
                  return true;
                }
                if (c.G != 0 || c.B != 0)
                {
                  return true;
                }
                return false;
              }
          }
        }
      }

      return false;

    }

  }







}
