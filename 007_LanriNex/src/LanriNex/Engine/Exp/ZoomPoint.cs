/*
 * Pairs a Point3d2 with an isBoxZer flag; the parameterless constructor uses a default Point3d2
 * and false.
 */
using ValneBex.GisBase;

namespace LanriNex.Engine.Exp
{
    /// <summary>
    /// 缩图数据
    /// </summary>
    public class ZoomPoint
    {
        public Point3d2 point;
        public bool isBoxZer;
        public ZoomPoint() : this(new Point3d2(), false)
        {
        }
        public ZoomPoint(Point3d2 v, bool isBoxZer)
        {
            this.point = v;
            this.isBoxZer = isBoxZer;
        }
    }
}
