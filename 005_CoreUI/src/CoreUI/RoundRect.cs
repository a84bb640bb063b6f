/*
 * Draws and fills small rounded rectangles on a GDI+ Graphics, cutting each corner with a straight
 * diagonal instead of a curve. The outline and fill methods share the same clamping and
 * eight-point layout. The Rectangle overloads only convert their arguments to edge coordinates,
 * supplying a corner size of 2 and, for filling, an indent of 0 when none is given.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    /// <summary>
    /// 此处用来画圆角
    /// </summary>
    public class RoundRect
    {
        /// <summary>
        /// Upper bound in pixels for the corner cut; larger requested values are clamped down to
        /// it.
        /// </summary>
        protected const int MaxRoundRadius = 3;

        /// <summary>
        /// When both width and height are below this, the corner cut is forced to 1.
        /// </summary>
        protected const int MinBorderLength = 20;

        /// <summary>
        /// 用画线的方法，画圆角矩形
        /// </summary>
        public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, int nLeft,
            int nTop, int nRight, int nBottom, int round)
        {
            // Clamps round into 0..3, so a request of 5 draws as 3 and -2 as 0.
            if (round > MaxRoundRadius)
                round = MaxRoundRadius;
            else if (round < 0)
                round = 0;

            // Only when both sides are under 20 does round become 1, even if it was 0 after
            // clamping; a 10x10 box always gets 1-pixel corners.
            if (Math.Abs(nRight - nLeft) < MinBorderLength)
            {
                if (Math.Abs(nBottom - nTop) < MinBorderLength)
                    round = 1;
            }

            // Octagon points: a,b on the top, c,e on the left, d,f on the right, h,g on the
            // bottom; right and bottom get +1 to cover the pixel at nRight/nBottom. With nLeft=0,
            // nRight=30, round=3, a is (3,0) and b is (28,0).
            Point a = new Point(nLeft + round, nTop);
            Point b = new Point(nRight - round + 1, nTop);
            Point c = new Point(nLeft, nTop + round);
            Point d = new Point(nRight + 1, nTop + round);
            Point e = new Point(nLeft, nBottom - round);
            Point f = new Point(nRight + 1, nBottom - round);
            Point h = new Point(nLeft + round, nBottom + 1);
            Point g = new Point(nRight - round, nBottom + 1);

            // Four straight edges come first, then the four diagonals that join them at the
            // corners.
            currentGraphicObject.DrawLine(new Pen(lineColor), a.X, a.Y, b.X, b.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), h.X, h.Y, g.X, g.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), c.X, c.Y, e.X, e.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), d.X, d.Y, f.X, f.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), a.X, a.Y, c.X, c.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), b.X, b.Y, d.X, d.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), e.X, e.Y, h.X, h.Y);
            currentGraphicObject.DrawLine(new Pen(lineColor), f.X, f.Y, g.X, g.Y);
        }

        /// <summary>
        /// 用画线的方法，画圆角矩形
        /// </summary>
        public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect, int round)
        {
            DrawRoundRect(currentGraphicObject, lineColor, rect.Left, rect.Top,
                rect.Right, rect.Bottom, round);
        }

        /// <summary>
        /// 用画线的方法，画圆角矩形
        /// </summary>
        public static void DrawRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect)
        {
            DrawRoundRect(currentGraphicObject, lineColor, rect.Left, rect.Top,
                rect.Right, rect.Bottom, 2);
        }

        /// <summary>
        /// 用填充，画圆角矩形
        /// </summary>
        public static void FillRoundRect(Graphics currentGraphicObject, Color fillColor,
            int nLeft, int nTop, int nRight, int nBottom, int round)
        {
            // Same clamping and small-box rule as DrawRoundRect, so the fill uses the same points
            // as the outline for identical arguments.
            if (round > MaxRoundRadius)
                round = MaxRoundRadius;
            else if (round < 0)
                round = 0;

            if (Math.Abs(nRight - nLeft) < MinBorderLength)
            {
                if (Math.Abs(nBottom - nTop) < MinBorderLength)
                    round = 1;
            }

            Point a = new Point(nLeft + round, nTop);
            Point b = new Point(nRight - round + 1, nTop);
            Point c = new Point(nLeft, nTop + round);
            Point d = new Point(nRight + 1, nTop + round);
            Point e = new Point(nLeft, nBottom - round);
            Point g = new Point(nRight + 1, nBottom - round);
            Point i = new Point(nLeft + round, nBottom + 1);
            Point k = new Point(nRight - round, nBottom + 1);
            // Points go around the octagon from the top-left cut down the left side, across the
            // bottom and up the right, so the polygon never crosses itself.
            currentGraphicObject.FillPolygon(new SolidBrush(fillColor), new Point[]
                {a, c, e, i, k, g, d, b});
        }

        /// <summary>
        /// 用填充的方法，画圆角矩形
        /// </summary>
        public static void FillRoundRect(Graphics currentGraphicObject, Color lineColor,
            Rectangle rect, int indentSize, int round)
        {
            // Moves left and top in by indentSize and right and bottom by indentSize - 1; with
            // indentSize 0 the right and bottom passed are rect.Right + 1 and rect.Bottom + 1.
            FillRoundRect(currentGraphicObject, lineColor, rect.Left + indentSize, rect.Top + indentSize,
                rect.Right - indentSize + 1, rect.Bottom - indentSize + 1, round);
        }

        /// <summary>
        /// 用填充的方法，画圆角矩形
        /// </summary>
        public static void FillRoundRect(Graphics currentGraphicObject, Color lineColor, Rectangle rect)
        {
            FillRoundRect(currentGraphicObject, lineColor, rect, 0, 2);
        }
    }
}
