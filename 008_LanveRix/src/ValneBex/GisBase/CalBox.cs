/*
 * Tracks an axis-aligned bounding rectangle of V3d points as four min/max fields, with derived
 * width, height, centre and corner points. Every constructor starts from inverted extremes, so the
 * first point or box merged in sets all four bounds. AddBox widens the bounds to a union, ForBoxs
 * folds a list of boxes through AddBox, and GetPs turns the bounds back into a closed outline.
 */
using System.Collections.Generic;

namespace ValneBex.GisBase
{
    //计算范围
    public class CalBox
    {
   
        public double minX;
        public double minY;
        public double maxX;
        public double maxY;
        /// <summary>
        /// On a box that never received a point, Width and Height are double.MinValue minus
        /// double.MaxValue, which overflows to negative infinity.
        /// </summary>
        public double Width { get { return maxX - minX; } }
        public double Height { get { return maxY - minY; } }

        public V3d CenV3d { get { return new V3d(CenX, CenY); } }
        public double CenY
        {
            get
            {
                return minY + (maxY - minY) * 0.5;
            }
        }
        public double CenX
        {
            get
            {
                return minX + (maxX - minX) * 0.5;
            }
        }

        public V3d TopLeftV3D { get { return new V3d(minX, maxY); } }
        public V3d TopRightV3D { get { return new V3d(maxX, maxY); } }
        public V3d BotLeftV3D { get { return new V3d(minX, minY); } }
        public V3d BotRightV3D { get { return new V3d(maxX, minY); } }

        public CalBox()
        {
            minX = double.MaxValue;
            minY = double.MaxValue;
            maxX = double.MinValue;
            maxY = double.MinValue;
        }

        public static CalBox ForBoxs(List<CalBox> boxs)
        {
            // ForBoxs returns null for an empty list. The box it returns is the list's first
            // element itself, whose fields the later AddBox calls overwrite.
            CalBox res = null;
            foreach (CalBox b in boxs)
            {
                if (res == null) res = b;
                else res.AddBox(b);
            }
            return res;
        }

        public void AddBox(CalBox box)
        {
            // Each bound only moves outward. Merging an empty box changes nothing, because its
            // MaxValue minimums and MinValue maximums never win these comparisons.
            if (minX > box.minX) minX = box.minX;
            if (minY > box.minY) minY = box.minY;
            if (maxX < box.maxX) maxX = box.maxX;
            if (maxY < box.maxY) maxY = box.maxY;
        }

        public CalBox(List<V3d> ps)
        {
            minX = double.MaxValue;
            minY = double.MaxValue;
            maxX = double.MinValue;
            maxY = double.MinValue;

            foreach (V3d p in ps)
            {
                if (minX > p.X)
                {
                    minX = p.X;
                }

                if (minY > p.Y)
                {
                    minY = p.Y;
                }

                if (maxX < p.X)
                {
                    maxX = p.X;
                }

                if (maxY < p.Y)
                {
                    maxY = p.Y;
                }
            }
        }



        public CalBox(V3d[] ps)
        {
            minX = double.MaxValue;
            minY = double.MaxValue;
            maxX = double.MinValue;
            maxY = double.MinValue;

            foreach (V3d p in ps)
            {
                if (minX > p.X)
                {
                    minX = p.X;
                }

                if (minY > p.Y)
                {
                    minY = p.Y;
                }

                if (maxX < p.X)
                {
                    maxX = p.X;
                }

                if (maxY < p.Y)
                {
                    maxY = p.Y;
                }
            }
        }

        public List<V3d> GetPs()
        {
            // Five corners, starting and ending at (minX, minY) and running counterclockwise, so
            // the outline is closed; Z is 0.
            return new List<V3d>() { new V3d(minX, minY, 0), new V3d(maxX, minY, 0), new V3d(maxX, maxY, 0), new V3d(minX, maxY, 0), new V3d(minX, minY, 0) };
        }
    }
}
