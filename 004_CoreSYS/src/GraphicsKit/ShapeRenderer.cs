/*
 * Static drawing helpers for Windows Forms painting code that wrap System.Drawing calls with
 * guards on visibility and coordinates. Colours come in as ColorSwatch objects. Nothing is drawn
 * when the swatch is null or its Alpha is zero, and line and rectangle calls are skipped when any
 * coordinate lies outside the shared Min/MaxCoordinate range. Corner-based rectangle helpers first
 * sort their corner pairs with OrderPair and then hand off to one core outline or fill routine.
 * The class also holds static default styles and a default font, set once by the static
 * constructor, plus a checkerboard painter and a quality-hint helper.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ColorPalette;
using Ui.Styles;

namespace GraphicsKit;

internal static class ShapeRenderer
{
    /// <summary>
    /// Shared static styles. Every caller sees the same instances, so changing a field here changes
    /// all later drawing that uses it.
    /// </summary>
    public static ColorSwatch BackgroundStyle;
    public static ColorSwatch HighlightStyle;
    public static ColorSwatch EmptyStyle;
    public static FontDescriptor DefaultFont;
    /// <summary>
    /// Upper bound used by the coordinate checks. It is a public mutable field, so reassigning it
    /// widens or narrows what every draw helper accepts.
    /// </summary>
    public static double MaxCoordinate;
    public static double MinCoordinate;
    /// <summary>
    /// The two checkerboard colours used only by FillCheckerboard.
    /// </summary>
    private static ColorSwatch CheckerDark;

    private static ColorSwatch CheckerLight;

    /// <summary>
    /// Runs once before the first use of the class, so every public style and bound is set before
    /// any helper reads it.
    /// </summary>
    static ShapeRenderer()
    {
        // Default font built from a string-table entry at size 12.
        DefaultFont = new FontDescriptor(Resources2.StringTable.GetString(39570), 12);
        MaxCoordinate = 90000.0;
        MinCoordinate = -90000.0;
        CheckerDark = new ColorSwatch(204, 204, 204);
        CheckerLight = new ColorSwatch(255, 255, 255);
        BackgroundStyle = new ColorSwatch(255, 255, 255, 255);
        HighlightStyle = new ColorSwatch(Color.Red);
        // All-zero swatch. HasVisibleStyle sees its zero alpha, so drawing with it does nothing.
        EmptyStyle = new ColorSwatch(0, 0, 0, 0);
    }

    /// <summary>
    /// Strict test: exactly MinCoordinate or MaxCoordinate counts as invalid, unlike
    /// AreCoordinatesInRange, which accepts both ends.
    /// </summary>
    public static bool IsCoordinateValid(double value)
    {
        if (value > MinCoordinate && value < MaxCoordinate)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Inclusive bounds test on both axes. A point lying exactly on ±90000 passes.
    /// </summary>
    public static bool IsPointInBounds(Point point)
    {
        if (point.X < MinCoordinate || point.X > MaxCoordinate || point.Y < MinCoordinate || point.Y > MaxCoordinate)
        {
            return false;
        }

        return true;
    }

    public static RectangleF ToRectangleF(Rectangle rectangle)
    {
        return new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
    }

    /// <summary>
    /// Casting truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2. The result can shrink
    /// or shift by up to one pixel.
    /// </summary>
    public static Rectangle ToRectangle(RectangleF rectangle)
    {
        return new Rectangle((int)rectangle.X, (int)rectangle.Y, (int)rectangle.Width, (int)rectangle.Height);
    }

    /// <summary>
    /// Exclusive on every edge: a point on the border returns false. ContainsPointF is inclusive,
    /// so the two can disagree for border points.
    /// </summary>
    public static bool ContainsPoint(Rectangle rectangle, int x, int y)
    {
        if (x > rectangle.X && x < rectangle.X + rectangle.Width && y > rectangle.Y && y < rectangle.Y + rectangle.Height)
        {
            return true;
        }

        return false;
    }

    public static bool ContainsPointF(RectangleF rectangle, int x, int y)
    {
        if (x >= rectangle.X && x <= rectangle.X + rectangle.Width && y >= rectangle.Y && y <= rectangle.Y + rectangle.Height)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the overlap box from the larger left/top and the smaller right/bottom edges.
    /// Rectangles that only touch do not count, e.g. (0,0,10,10) and (10,0,5,5) give left=10 and
    /// right=10, so the result is false.
    /// </summary>
    public static bool RectanglesIntersect(Rectangle first, Rectangle second)
    {
        int left = System.Math.Max(first.X, second.X);
        int top = System.Math.Max(first.Y, second.Y);
        int right = System.Math.Min(first.X + first.Width, second.X + second.Width);
        int bottom = System.Math.Min(first.Y + first.Height, second.Y + second.Height);
        if (left < right && top < bottom)
        {
            return true;
        }

        return false;
    }

    public static bool AreCoordinatesInRange(double x, double y)
    {
        if (x < MinCoordinate || x > MaxCoordinate || y < MinCoordinate || y > MaxCoordinate)
        {
            return false;
        }

        return true;
    }

    public static void DrawStyledSegment(Point start, Point end, ColorSwatch style, Graphics graphics)
    {
        DrawStyledLine(start.X, start.Y, end.X, end.Y, style, graphics);
    }

    public static void DrawPenSegment(Point start, Point end, Pen pen, Graphics graphics)
    {
        DrawClippedLine(start.X, start.Y, end.X, end.Y, pen, graphics);
    }

    /// <summary>
    /// Draws nothing for an invisible style, or when any endpoint fails IsCoordinateValid. The line
    /// is dropped whole, not clipped at the bound.
    /// </summary>
    public static void DrawStyledLine(int x1, int y1, int x2, int y2, ColorSwatch style, Graphics graphics)
    {
        if (style == null || style.Alpha == 0)
        {
            return;
        }

        if (IsCoordinateValid(x1) && IsCoordinateValid(y1) && IsCoordinateValid(x2) && IsCoordinateValid(y2))
        {
            graphics.DrawLine(style.EnsurePen(), x1, y1, x2, y2);
        }
    }

    /// <summary>
    /// Same range guard as DrawStyledLine, but with a caller-supplied Pen and no visibility check.
    /// </summary>
    public static void DrawClippedLine(int x1, int y1, int x2, int y2, Pen pen, Graphics graphics)
    {
        if (IsCoordinateValid(x1) && IsCoordinateValid(y1) && IsCoordinateValid(x2) && IsCoordinateValid(y2))
        {
            graphics.DrawLine(pen, x1, y1, x2, y2);
        }
    }

    /// <summary>
    /// Arms reach size pixels on each side of the centre, so the cross spans 2*size+1 pixels. It
    /// needs a non-null style, because EnsurePen is called on it with no null check.
    /// </summary>
    public static void DrawCrossMarker(double x, double y, int size, Graphics graphics, ColorSwatch style)
    {
        if (!IsCoordinateValid(x) || !IsCoordinateValid(y) || !IsCoordinateValid(size))
        {
            return;
        }

        if (!AreCoordinatesInRange(x, y))
        {
            return;
        }

        int centerX = (int)x;
        int centerY = (int)y;
        int halfSize = size;
        graphics.DrawLine(style.EnsurePen(), centerX - halfSize, centerY, centerX + halfSize, centerY);
        graphics.DrawLine(style.EnsurePen(), centerX, centerY - halfSize, centerX, centerY + halfSize);
    }

    /// <summary>
    /// The two size/2 shifts and the -size offset centre the ellipse on (x,y) for even sizes. With
    /// x=10 and size=6: centerX=13, left=7, width 6, so it spans 7..13 around 10. Fill is drawn
    /// before outline, so the outline stays on top, and either part may be null.
    /// </summary>
    public static void DrawCircleMarker(double x, double y, int size, Graphics graphics, ColorSwatch outline, ColorSwatch fill)
    {
        if (!IsCoordinateValid(x) || !IsCoordinateValid(y) || !IsCoordinateValid(size))
        {
            return;
        }

        int centerX = (int)x + size / 2;
        int centerY = (int)y + size / 2;
        int offset = size;
        if (fill != null)
        {
            graphics.FillEllipse(fill.EnsureBrush(), new Rectangle(centerX - offset, centerY - offset, size, size));
        }

        if (outline != null)
        {
            graphics.DrawEllipse(outline.EnsurePen(), new Rectangle(centerX - offset, centerY - offset, size, size));
        }
    }

    /// <summary>
    /// Swaps the values so that low &lt;= high afterwards. Equal values are left as they are.
    /// </summary>
    public static void OrderPair(ref int low, ref int high)
    {
        if (low > high)
        {
            int temp = low;
            low = high;
            high = temp;
        }
    }

    /// <summary>
    /// Width and height are reduced by one because a GDI+ outline covers width+1 pixels. This keeps
    /// the border inside the clip rectangle. Its colour comes from ColorSwatch.NextPreset().
    /// </summary>
    public static void PaintFrame(PaintEventArgs e)
    {
        DrawRectBorder(new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width - 1, e.ClipRectangle.Height - 1), e.Graphics, ColorSwatch.NextPreset());
    }

    /// <summary>
    /// The fill is grown by one pixel in each direction. FillRectangle covers exactly width pixels
    /// while the outline covers width+1, so the fill then reaches under the border. Fill goes first
    /// so the border is painted over it.
    /// </summary>
    public static void DrawFramedRect(Rectangle bounds, Graphics graphics, ColorSwatch border, ColorSwatch fill)
    {
        Rectangle rectangle = bounds;
        rectangle.Height++;
        rectangle.Width++;
        DrawRectFrameSpec(rectangle, graphics, fill);
        DrawRectBorder(bounds, graphics, border);
    }

    /// <summary>
    /// Passes corners rather than a size, so the outline covers bounds.Width+1 by bounds.Height+1
    /// pixels.
    /// </summary>
    public static void DrawRectBorder(Rectangle bounds, Graphics graphics, ColorSwatch style)
    {
        DrawRectOutlineStyled(bounds.X, bounds.Y, bounds.X + bounds.Width, bounds.Y + bounds.Height, graphics, style);
    }

    public static void DrawRectBorderF(RectangleF bounds, Graphics graphics, ColorSwatch style)
    {
        DrawRectOutlineStyled((int)bounds.X, (int)bounds.Y, (int)(bounds.X + bounds.Width), (int)(bounds.Y + bounds.Height), graphics, style);
    }

    /// <summary>
    /// The visibility rule shared by the outline, fill and text helpers: null and zero alpha both
    /// mean "skip drawing".
    /// </summary>
    public static bool HasVisibleStyle(ColorSwatch style)
    {
        if (style == null)
        {
            return false;
        }

        if (style.Alpha == 0)
        {
            return false;
        }

        return true;
    }

    public static void DrawRectBorderDouble(double x1, double y1, double x2, double y2, Graphics graphics, ColorSwatch style)
    {
        DrawRectOutlineStyled((int)x1, (int)y1, (int)x2, (int)y2, graphics, style);
    }

    /// <summary>
    /// Core outline routine. It takes opposite corners in any order and sorts them, so (10,10,0,0)
    /// draws the same box as (0,0,10,10). After sorting, the size is the corner difference.
    /// </summary>
    public static void DrawRectOutlineStyled(int x1, int y1, int x2, int y2, Graphics graphics, ColorSwatch style)
    {
        if (!HasVisibleStyle(style))
        {
            return;
        }

        if (IsCoordinateValid(x1) && IsCoordinateValid(y1) && IsCoordinateValid(x2) && IsCoordinateValid(y2))
        {
            OrderPair(ref x1, ref x2);
            OrderPair(ref y1, ref y2);
            graphics.DrawRectangle(style.EnsurePen(), x1, y1, x2 - x1, y2 - y1);
        }
    }

    public static void FillRectFrameF(RectangleF bounds, Graphics graphics, ColorSwatch style)
    {
        FillRectStyled((int)bounds.X, (int)bounds.Y, (int)(bounds.X + bounds.Width), (int)(bounds.Y + bounds.Height), graphics, style);
    }

    public static void DrawRectFrameSpec(Rectangle bounds, Graphics graphics, ColorSwatch style)
    {
        FillRectStyled(bounds.X, bounds.Y, bounds.X + bounds.Width, bounds.Y + bounds.Height, graphics, style);
    }

    public static void FillRectDouble(double x1, double y1, double x2, double y2, Graphics graphics, ColorSwatch style)
    {
        FillRectStyled((int)x1, (int)y1, (int)x2, (int)y2, graphics, style);
    }

    /// <summary>
    /// Core fill routine with the same guards and corner sorting as DrawRectOutlineStyled. The
    /// filled area is exactly x2-x1 by y2-y1 pixels, one short of the outline's extent.
    /// </summary>
    public static void FillRectStyled(int x1, int y1, int x2, int y2, Graphics graphics, ColorSwatch style)
    {
        if (!HasVisibleStyle(style))
        {
            return;
        }

        if (IsCoordinateValid(x1) && IsCoordinateValid(y1) && IsCoordinateValid(x2) && IsCoordinateValid(y2))
        {
            OrderPair(ref x1, ref x2);
            OrderPair(ref y1, ref y2);
            graphics.FillRectangle(style.EnsureBrush(), x1, y1, x2 - x1, y2 - y1);
        }
    }

    /// <summary>
    /// Turns two corners in any order into a positive-size Rectangle. For example, (10,20,4,5)
    /// becomes X=4, Y=5, Width=6, Height=15. No coordinate range check is applied here.
    /// </summary>
    public static Rectangle NormalizeRect(int x1, int y1, int x2, int y2)
    {
        OrderPair(ref x1, ref x2);
        OrderPair(ref y1, ref y2);
        return new Rectangle(x1, y1, x2 - x1, y2 - y1);
    }

    public static void DrawRoundedRectInts(int x1, int y1, int x2, int y2, int radius, Graphics graphics, ColorSwatch border, ColorSwatch fill)
    {
        DrawRoundedRect(NormalizeRect(x1, y1, x2, y2), radius, graphics, border, fill);
    }

    public static void DrawRoundedRectF(RectangleF bounds, int radius, Graphics graphics, ColorSwatch border, ColorSwatch fill)
    {
        DrawRoundedRect(new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height), radius, graphics, border, fill);
    }

    /// <summary>
    /// Builds the path first, then fills and outlines it, skipping each part whose swatch is null
    /// or fully transparent. Fill comes before the border so the border stays visible.
    /// </summary>
    public static void DrawRoundedRect(Rectangle bounds, int radius, Graphics graphics, ColorSwatch border, ColorSwatch fill)
    {
        GraphicsPath graphicsPath = CreateRoundedPath(bounds, radius);
        if (fill != null && fill.Alpha != 0)
        {
            graphics.FillPath(fill.EnsureBrush(), graphicsPath);
        }

        if (border != null && border.Alpha != 0)
        {
            graphics.DrawPath(border.EnsurePen(), graphicsPath);
        }
    }

    /// <summary>
    /// Returns a new GraphicsPath each call. A radius of 0 yields a plain rectangle. Otherwise each
    /// corner arc uses a box of side 2*radius.
    /// </summary>
    public static GraphicsPath CreateRoundedPath(Rectangle bounds, int radius)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        if (radius == 0)
        {
            graphicsPath.AddRectangle(bounds);
            return graphicsPath;
        }
        // Builds the figure clockwise from the top-left corner: top-left arc, top edge, top-right
        // arc, right edge, bottom-right arc, bottom edge, bottom-left arc, left edge. Each arc
        // sweeps 90 degrees from its start angle.
        graphicsPath.AddArc(bounds.X, bounds.Y, radius * 2, radius * 2, 180f, 90f);
        graphicsPath.AddLine(bounds.X + radius, bounds.Y, bounds.Right - radius * 2, bounds.Y);
        graphicsPath.AddArc(bounds.X + bounds.Width - radius * 2, bounds.Y, radius * 2, radius * 2, 270f, 90f);
        graphicsPath.AddLine(bounds.Right, bounds.Y + radius * 2, bounds.Right, bounds.Y + bounds.Height - radius * 2);
        graphicsPath.AddArc(bounds.X + bounds.Width - radius * 2, bounds.Y + bounds.Height - radius * 2, radius * 2, radius * 2, 0f, 90f);
        graphicsPath.AddLine(bounds.Right - radius * 2, bounds.Bottom, bounds.X + radius * 2, bounds.Bottom);
        graphicsPath.AddArc(bounds.X, bounds.Bottom - radius * 2, radius * 2, radius * 2, 90f, 90f);
        graphicsPath.AddLine(bounds.X, bounds.Bottom - radius * 2, bounds.X, bounds.Y + radius * 2);
        // Joins the last point back to the start, so fill and outline treat the shape as one
        // closed outline.
        graphicsPath.CloseFigure();
        return graphicsPath;
    }

    /// <summary>
    /// The flags choose centring on each axis; otherwise GDI+'s default near alignment is used.
    /// Empty text, an invisible style, a negative origin, or a non-positive width or height all
    /// skip the draw.
    /// </summary>
    public static void DrawTextInRect(string text, FontDescriptor font, ColorSwatch style, RectangleF bounds, Graphics graphics, bool centerHorizontally, bool centerVertically)
    {
        if (!HasVisibleStyle(style))
        {
            return;
        }

        if (text == "")
        {
            return;
        }

        StringFormat stringFormat = new StringFormat();
        if (centerHorizontally)
        {
            stringFormat.Alignment = StringAlignment.Center;
        }

        if (centerVertically)
        {
            stringFormat.LineAlignment = StringAlignment.Center;
        }

        if (bounds.X < 0f || bounds.Y < 0f || bounds.Width <= 0f || bounds.Height <= 0f)
        {
            return;
        }

        graphics.DrawString(text, font.Font(), style.Brush(), bounds, stringFormat);
    }

    /// <summary>
    /// Draws the text once, shifted one pixel right and down from (x1,y1), in a box sized from the
    /// two corners. Its centring flags come in vertical-then-horizontal order, the reverse of
    /// DrawTextInRect.
    /// </summary>
    public static void DrawTextWithShadow(string text, FontDescriptor font, ColorSwatch style, float x1, float y1, float x2, float y2, Graphics graphics, bool centerVertically, bool centerHorizontally)
    {
        if (!HasVisibleStyle(style))
        {
            return;
        }

        if (text == "")
        {
            return;
        }

        StringFormat stringFormat = new StringFormat();
        if (centerHorizontally)
        {
            stringFormat.Alignment = StringAlignment.Center;
        }

        if (centerVertically)
        {
            stringFormat.LineAlignment = StringAlignment.Center;
        }

        int offset = 1;
        graphics.DrawString(text, font.Font(), style.Brush(), new RectangleF(x1 + offset, y1 + offset, x2 - x1, y2 - y1), stringFormat);
    }

    /// <summary>
    /// Casts DrawStyle values directly to StringAlignment, so this only works if their numeric
    /// values line up: Near=0, Center=1, Far=2.
    /// </summary>
    public static void DrawTextAligned(string text, FontDescriptor font, ColorSwatch style, float x1, float y1, float x2, float y2, Graphics graphics, DrawStyle horizontal, DrawStyle vertical)
    {
        if (!HasVisibleStyle(style))
        {
            return;
        }

        if (text == "")
        {
            return;
        }

        StringFormat stringFormat = new StringFormat();
        stringFormat.LineAlignment = (StringAlignment)vertical;
        stringFormat.Alignment = (StringAlignment)horizontal;
        graphics.DrawString(text, font.Font(), style.Brush(), new RectangleF(x1, y1, x2 - x1, y2 - y1), stringFormat);
    }

    /// <summary>
    /// A non-zero lineOffset moves the box down by that many pixels before drawing. By default the
    /// text does not wrap (NoWrap), so long lines are clipped or overflow rather than breaking onto
    /// new lines.
    /// </summary>
    public static void DrawTextLines(string text, FontDescriptor font, ColorSwatch style, Rectangle bounds, Graphics graphics, DrawStyle horizontal, DrawStyle vertical, int lineOffset = 0, StringFormatFlags formatFlags = StringFormatFlags.NoWrap)
    {
        if (lineOffset != 0)
        {
            bounds = new Rectangle(bounds.X, bounds.Y + lineOffset, bounds.Width, bounds.Height);
        }

        if (!HasVisibleStyle(style))
        {
            return;
        }

        if (text == "")
        {
            return;
        }

        StringFormat stringFormat = new StringFormat();
        stringFormat.FormatFlags = formatFlags;
        stringFormat.LineAlignment = (StringAlignment)vertical;
        stringFormat.Alignment = (StringAlignment)horizontal;
        graphics.DrawString(text, font.Font(), style.Brush(), new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), stringFormat);
    }

    /// <summary>
    /// Like DrawTextAligned, but takes a ready RectangleF, and it has no bounds check.
    /// </summary>
    public static void DrawTextBox(string text, FontDescriptor font, ColorSwatch style, RectangleF bounds, Graphics graphics, DrawStyle horizontal, DrawStyle vertical)
    {
        if (!HasVisibleStyle(style))
        {
            return;
        }

        if (text == "")
        {
            return;
        }

        StringFormat stringFormat = new StringFormat();
        stringFormat.LineAlignment = (StringAlignment)vertical;
        stringFormat.Alignment = (StringAlignment)horizontal;
        graphics.DrawString(text, font.Font(), style.Brush(), bounds, stringFormat);
    }

    /// <summary>
    /// Draws the whole bitmap scaled into destination, using its full pixel size as the source
    /// region.
    /// </summary>
    public static void DrawBitmap(Graphics graphics, Rectangle destination, Bitmap bitmap)
    {
        DrawBitmapRegion(graphics, destination, bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
    }

    /// <summary>
    /// The source rectangle is read in pixels, whatever the Graphics page unit is.
    /// </summary>
    public static void DrawBitmapRegion(Graphics graphics, Rectangle destination, Bitmap bitmap, Rectangle source)
    {
        graphics.DrawImage(bitmap, destination, source, GraphicsUnit.Pixel);
    }

    /// <summary>
    /// Paints 8-pixel cells across the area with alternating colours per column, and the order
    /// swaps on even rows. The row-1, column-1 cell comes out light and its neighbour dark. Cells
    /// at the right and bottom edges are still full 8x8, so they can spill past width and height.
    /// </summary>
    public static void FillCheckerboard(Graphics graphics, int width, int height)
    {
        if (!IsCoordinateValid(width) || !IsCoordinateValid(height))
        {
            return;
        }

        int cellSize = 8;
        int row = 1;
        for (int y = 0; y < height; y += cellSize)
        {
            ColorSwatch first = CheckerDark;
            ColorSwatch second = CheckerLight;
            if (row % 2 == 0)
            {
                first = CheckerLight;
                second = CheckerDark;
            }

            int column = 1;
            for (int x = 0; x < width; x += cellSize)
            {
                ColorSwatch swatch = first;
                // Odd columns take the second colour. That is why the pair is swapped on even
                // rows, to keep the checker pattern offset from row to row.
                if (column % 2 == 1)
                {
                    swatch = second;
                }

                graphics.FillRectangle(swatch.EnsureBrush(), new Rectangle(x, y, cellSize, cellSize));
                column++;
            }

            row++;
        }
    }

    /// <summary>
    /// Sets ClearType grid-fit text and anti-aliased shapes on the given Graphics. The settings
    /// stay in force for all later drawing on it until changed.
    /// </summary>
    public static void ApplyHighQualityRendering(Graphics graphics)
    {
        graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
    }
}
