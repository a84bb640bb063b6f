/*
 * Holds a bounding box as two corner points plus a zoom factor, derives a box scaled about its
 * centre, and lists the unscaled box as a closed rectangle.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ValneBex.GisBase;

namespace LanriNex.Engine.Exp
{
    public class ZoomExtent
    {
        public string fileName;
        public Autodesk.AutoCAD.Geometry.Point2d minP;//原始的极小值
        public Autodesk.AutoCAD.Geometry.Point2d maxP;//原始的极大值
        public double zoom;

        //返回放大后的极小值
        public Autodesk.AutoCAD.Geometry.Point2d minPzoom
        {
            get
            {
                // Half of the growth in size goes on each side; for example, a width of 10 with
                // zoom 1.2 becomes 12, so outX is 1 and the minimum X moves left by 1. A zoom
                // below 1 makes outX negative and shrinks the box.
                double outX = ((maxP.X - minP.X) * zoom - (maxP.X - minP.X)) * 0.5;
                double outY = ((maxP.Y - minP.Y) * zoom - (maxP.Y - minP.Y)) * 0.5;
                return new Autodesk.AutoCAD.Geometry.Point2d(minP.X - outX, minP.Y - outY);
            }
        }
        //返回放大后的极大值
        public Autodesk.AutoCAD.Geometry.Point2d maxPzoom
        {
            get
            {
                double outX = ((maxP.X - minP.X) * zoom - (maxP.X - minP.X)) * 0.5;
                double outY = ((maxP.Y - minP.Y) * zoom - (maxP.Y - minP.Y)) * 0.5;
                return new Autodesk.AutoCAD.Geometry.Point2d(maxP.X + outX, maxP.Y + outY);
            }
        }

        //取得范围参数
        public List<Point3d2> GetPol()
        {
            List<Point3d2> po = new List<Point3d2>();
            po.Add(new Point3d2(minP.X, minP.Y));
            po.Add(new Point3d2(maxP.X, minP.Y));
            po.Add(new Point3d2(maxP.X, maxP.Y));
            po.Add(new Point3d2(minP.X, maxP.Y));
            // The first corner is repeated so that the five points close the ring.
            po.Add(new Point3d2(minP.X, minP.Y));
            return po;
        }
    }
}
