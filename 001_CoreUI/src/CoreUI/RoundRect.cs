/*
 * Draws and fills rectangles with cut corners using System.Drawing, shaped as an octagon whose
 * diagonal corner cut comes from the round argument. Each operation has an edge-coordinate
 * overload that does the work, and Rectangle overloads that forward to it. Drawing traces eight
 * line segments, and filling passes the same eight points to one polygon fill. Both bodies compute
 * the corner points identically, so a change to one needs the same change in the other.
 */
using System;

namespace CoreUI
{
    public class RoundRect
    {
        /// <summary>
        /// Upper bound for the corner cut; larger requests are clamped down to this value.
        /// </summary>
        protected const int MaxRoundRadius = 3;
        /// <summary>
        /// When both width and height are below this, the cut is forced to 1, even if 0 was
        /// requested.
        /// </summary>
        protected const int MinBorderLength = 20;
        public static void DrawRoundRect(System.Drawing.Graphics currentGraphicObject, System.Drawing.Color lineColor, int nLeft, int nTop, int nRight, int nBottom, int round)
        {
            System.Drawing.Point leftUpPoint;
            System.Drawing.Point rightUpPoint;
            System.Drawing.Point leftDownPoint;
            System.Drawing.Point rightDownPoint;
            System.Drawing.Point LT;
            System.Drawing.Point LB;
            System.Drawing.Point RB;
            System.Drawing.Point RT;
            if (round > MaxRoundRadius)
            {
                round = MaxRoundRadius;
            }
            else if (round < 0)
            {
                round = 0;
            }
            // Both sides must be short: a 10x10 rectangle asked for 3 gets 1, while a 10x50 one
            // keeps 3.
            if (Math.Abs(nRight - nLeft) < MinBorderLength && Math.Abs(nBottom - nTop) < MinBorderLength)
            {
                round = 1;
            }
            // Worked trace for left 0, top 0, right 40, bottom 30, round 2: LT (2,0), rightUpPoint
            // (39,0), leftUpPoint (0,2), RT (41,2), leftDownPoint (0,28), rightDownPoint (41,28),
            // LB (2,31), RB (38,31). The right and bottom sides therefore sit one pixel beyond
            // nRight and nBottom.
            LT = new System.Drawing.Point(nLeft + round, nTop);
            rightUpPoint = new System.Drawing.Point(nRight - round + 1, nTop);
            leftUpPoint = new System.Drawing.Point(nLeft, nTop + round);
            RT = new System.Drawing.Point(nRight + 1, nTop + round);
            leftDownPoint = new System.Drawing.Point(nLeft, nBottom - round);
            rightDownPoint = new System.Drawing.Point(nRight + 1, nBottom - round);
            LB = new System.Drawing.Point(nLeft + round, nBottom + 1);
            RB = new System.Drawing.Point(nRight - round, nBottom + 1);
            // The first four calls draw the straight top, bottom, left and right sides, and the
            // last four draw the diagonal segments that join them at each corner.
            currentGraphicObject.DrawLine(new System.Drawing.Pen(lineColor), LT.X, LT.Y, rightUpPoint.X, rightUpPoint.Y);
            currentGraphicObject.DrawLine(new System.Drawing.Pen(lineColor), LB.X, LB.Y, RB.X, RB.Y);
            currentGraphicObject.DrawLine(new System.Drawing.Pen(lineColor), leftUpPoint.X, leftUpPoint.Y, leftDownPoint.X, leftDownPoint.Y);
            currentGraphicObject.DrawLine(new System.Drawing.Pen(lineColor), RT.X, RT.Y, rightDownPoint.X, rightDownPoint.Y);
            currentGraphicObject.DrawLine(new System.Drawing.Pen(lineColor), LT.X, LT.Y, leftUpPoint.X, leftUpPoint.Y);
            currentGraphicObject.DrawLine(new System.Drawing.Pen(lineColor), rightUpPoint.X, rightUpPoint.Y, RT.X, RT.Y);
            currentGraphicObject.DrawLine(new System.Drawing.Pen(lineColor), leftDownPoint.X, leftDownPoint.Y, LB.X, LB.Y);
            currentGraphicObject.DrawLine(new System.Drawing.Pen(lineColor), rightDownPoint.X, rightDownPoint.Y, RB.X, RB.Y);
        }
        public static void DrawRoundRect(System.Drawing.Graphics currentGraphicObject, System.Drawing.Color lineColor, System.Drawing.Rectangle rect, int round)
        {
            // Rectangle.Right and Bottom are Left+Width and Top+Height, so they are passed
            // straight through as the far edges.
            RoundRect.DrawRoundRect(currentGraphicObject, lineColor, rect.Left, rect.Top, rect.Right, rect.Bottom, round);
        }
        public static void DrawRoundRect(System.Drawing.Graphics currentGraphicObject, System.Drawing.Color lineColor, System.Drawing.Rectangle rect)
        {
            // With no cut given, a cut of 2 is used before clamping.
            RoundRect.DrawRoundRect(currentGraphicObject, lineColor, rect.Left, rect.Top, rect.Right, rect.Bottom, 2);
        }
        public static void FillRoundRect(System.Drawing.Graphics currentGraphicObject, System.Drawing.Color fillColor, int nLeft, int nTop, int nRight, int nBottom, int round)
        {
            System.Drawing.Point LT;
            System.Drawing.Point leftDownPoint;
            System.Drawing.Point leftUpPoint;
            System.Drawing.Point rightDownPoint;
            System.Drawing.Point rightUpPoint;
            System.Drawing.Point RT;
            System.Drawing.Point LB;
            System.Drawing.Point RB;
            if (round > MaxRoundRadius)
            {
                round = MaxRoundRadius;
            }
            else if (round < 0)
            {
                round = 0;
            }
            if (Math.Abs(nRight - nLeft) < MinBorderLength && Math.Abs(nBottom - nTop) < MinBorderLength)
            {
                round = 1;
            }
            LT = new System.Drawing.Point(nLeft + round, nTop);
            rightUpPoint = new System.Drawing.Point(nRight - round + 1, nTop);
            leftUpPoint = new System.Drawing.Point(nLeft, nTop + round);
            RT = new System.Drawing.Point(nRight + 1, nTop + round);
            leftDownPoint = new System.Drawing.Point(nLeft, nBottom - round);
            rightDownPoint = new System.Drawing.Point(nRight + 1, nBottom - round);
            LB = new System.Drawing.Point(nLeft + round, nBottom + 1);
            RB = new System.Drawing.Point(nRight - round, nBottom + 1);
            // The points run in order around the outline (down the left side, along the bottom, up
            // the right side, back across the top), so the polygon is the same octagon that
            // DrawRoundRect outlines.
            currentGraphicObject.FillPolygon(new System.Drawing.SolidBrush(fillColor), new System.Drawing.Point[]{LT, leftUpPoint, leftDownPoint, LB, RB, rightDownPoint, RT, rightUpPoint});
        }
        public static void FillRoundRect(System.Drawing.Graphics currentGraphicObject, System.Drawing.Color lineColor, System.Drawing.Rectangle rect, int indentSize, int round)
        {
            // The near edges move inward by indentSize and the far edges by indentSize-1. For
            // example, indent 2 on a rectangle from (0,0) to (40,30) fills edges 2, 2, 39, 29.
            RoundRect.FillRoundRect(currentGraphicObject, lineColor, rect.Left + indentSize, rect.Top + indentSize, rect.Right - indentSize + 1, rect.Bottom - indentSize + 1, round);
        }
        public static void FillRoundRect(System.Drawing.Graphics currentGraphicObject, System.Drawing.Color lineColor, System.Drawing.Rectangle rect)
        {
            // No indent and a cut of 2, so the fill covers the rectangle's own edges.
            RoundRect.FillRoundRect(currentGraphicObject, lineColor, rect, 0, 2);
        }
    }
}
