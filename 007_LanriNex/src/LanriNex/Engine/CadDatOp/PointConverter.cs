using System.Runtime.Remoting.Contexts;
using ValneBex.GisBase;
using Autodesk.AutoCAD.Geometry;

namespace LanriNex.Engine.CadDatOp
{
    /// <summary>
    /// Builds CAD geometry points from the program's own point type by copying coordinates.
    /// </summary>
    public static class PointConverter
    {
        /// <summary>
        /// .net 坐标Point3d2 转 cad坐标Point3d
        /// </summary>
        public static Point3d V3dToPoint3d (Point3d2 v)
        {
            return new Point3d(v.x, v.y, v.z);
        }
        /// <summary>
        /// .net 坐标Point3d2 转 cad坐标Point2d
        /// </summary>
        public static Point2d V3dToPoint2d(Point3d2 v)
        {
            // The z coordinate is dropped; the point is projected onto the XY plane.
            return new Point2d(v.x, v.y);
        }
    }
}
