/*
 * Stores an axis-aligned extent as four bounds, tests points against it and turns it into a vertex
 * list. The corner constructors sort their inputs so West ≤ East and South ≤ North. The fields
 * stay public, and the parameterless constructor leaves all four at zero.
 */
using System;
using System.Linq;
using ValneBex.GisBase;

namespace GisMath
{
    public class Matrix
    {
        public double East; // 最东
        public double South; // 最南
        public double West; // 最西
        public double North; // 最北

        public Matrix() { }
        /// <summary>
        /// 两角点（西南、东北）构成的范围
        /// </summary>
        public Matrix(double west, double south, double east, double north)
        {
            // Sorting lets callers pass any two opposite corners: (5, 2, 1, 8) becomes West 1,
            // East 5, South 2, North 8.
            West = Math.Min(west, east);
            East = Math.Max(west, east);
            South = Math.Min(south, north);
            North = Math.Max(south, north);
        }
        /// <summary>
        /// 线段两端点的外包范围
        /// </summary>
        public Matrix(V3d p1, V3d p2) : this(p1.x, p1.y, p2.x, p2.y) { }

        public bool IsPointIn(V3d point)
        {
            // Min and Max still give the right range if the public fields were set out of order.
            // The bounds are inclusive, so points on an edge count as inside.
            if (point.x >= Math.Min(this.West, this.East))
            {
                if (point.x <= Math.Max(this.West, this.East))
                {
                    if (point.y >= Math.Min(this.South, this.North))
                    {
                        if (point.y <= Math.Max(this.South, this.North))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public V3d[] ToLines()
        {
            V3d[] lines = null;
            // An extent with zero width and zero height collapses to a single point.
            if (this.East == this.West && this.North == this.South)
            {
                return new V3d[] { new V3d(this.West, this.South, 0) };
            }

            if (this.East != this.West && this.North != this.South)
            {// 四个都不同
                // Builds a closed ring: NW, SW, SE, NE, then NW again.
                lines = new V3d[5];
                lines[0] = new V3d(this.West, this.North, 0);
                lines[1] = new V3d(this.West, this.South, 0);
                lines[2] = new V3d(this.East, this.South, 0);
                lines[3] = new V3d(this.East, this.North, 0);
                lines[4] = new V3d(lines[0]);
                return lines;
            }

            // Exactly one dimension is zero here, so the extent becomes a two-point segment along
            // the nonzero side.
            lines = new V3d[2];
            lines[0] = new V3d(this.West, this.South, 0);
            if (this.East == this.West)
            {
                lines[1] = new V3d(this.West, this.North, 0);
            }
            else
            {
                lines[1] = new V3d(this.East, this.South, 0);
            }
            return lines;
        }

        public override string ToString()
        {
            // The order is East, South, West, North joined by '&', which differs from the
            // constructor's argument order.
            return string.Format("{0}&{1}&{2}&{3}", this.East, this.South, this.West, this.North);
        }
    }
}
