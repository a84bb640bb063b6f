/*
 * Holds the data of a bounding rectangle fitted to a point set: the Vertices list, width, height,
 * a rotation value and the corner list code. MiniAngle scans consecutive vertex pairs for the edge
 * angle of smallest magnitude. The rotation methods turn a point or point list about a given
 * centre by that angle (Zheng) or by its negation (Fan), so Vertices must be filled before they
 * are called. The fields are public and set by callers; nothing here computes width, height, arem
 * or code.
 */
using System;
using System.Collections.Generic;
using ValneBex.GisBase;
namespace LanveRix.Engine.CadDatOp
{
    /// <summary>
    /// 获取对象最小包围矩形时的相关参数
    /// </summary>
    public class boxPar
    {
        /// <summary>
        /// 获取的坐标点集合
        /// </summary>
        public List<Point3d2> Vertices = new List<Point3d2>();
        /// <summary>
        /// 矩形宽度
        /// </summary>
        public double width = 0;
        /// <summary>
        /// 矩形的高度
        /// </summary>
        public double height = 0;
        /// <summary>
        /// 旋转量
        /// </summary>
        public double arem = 0;
        /// <summary>
        /// 矩形的与坐标轴方向不一致时,矩形四个点的坐标
        /// </summary>
        public List<Point3d2> code;


        /// <summary>
        /// 对椭圆和圆的顺时针旋转方式
        /// </summary>
        /// <param name="v">需要旋转的点</param>
        /// <param name="cen">旋转中心</param>
        /// <returns>旋转之后的点</returns>
        public Point3d2 RotationZheng(Point3d2 v, Point3d2 cen)
        {
            // The angle is recomputed from Vertices on every call, so rotating many points one at
            // a time repeats the scan for each point.
            Angle angle = MiniAngle();
            return GeometryMath.Rotate(cen, angle, v);
        }/// <summary>
        /// 对椭圆和圆的逆时针旋转方式
        /// </summary>
        /// <param name="v">需要旋转的点</param>
        /// <param name="cen">旋转中心</param>
        /// <returns>旋转之后的点</returns>
        public Point3d2 RotationFan(Point3d2 v, Point3d2 cen)
        {
            Angle angle = MiniAngle();
            // Negating the degrees gives the opposite turn, so for the same centre and Vertices,
            // RotationFan reverses RotationZheng.
            angle = Angle.FromDegrees(-angle.Degrees);
            return GeometryMath.Rotate(cen, angle, v);
        }/// <summary>
        /// 对椭圆和圆的顺时针旋转方式
        /// </summary>
        /// <param name="vs">需要旋转的点</param>
        /// <param name="cen">旋转中心</param>
        /// <returns>旋转之后的点</returns>
        public List<Point3d2> RotationZheng(List<Point3d2> vs, Point3d2 cen)
        {
            // The angle is computed once for the whole list. The result is a new list in input
            // order, and an empty input gives an empty list.
            List<Point3d2> out1 = new List<Point3d2>();
            Angle angle = MiniAngle();
            foreach (Point3d2 v in vs)
            {
                Point3d2 v2 = GeometryMath.Rotate(cen, angle, v);
                out1.Add(v2);
            }
            return out1;
        }/// <summary>
        /// 对椭圆和圆的逆时针旋转方式
        /// </summary>
        /// <param name="vs">需要旋转的点集</param>
        /// <param name="cen">旋转中心</param>
        /// <returns>旋转之后的点集</returns>
        public List<Point3d2> RotationFan(List<Point3d2> vs, Point3d2 cen)
        {
            List<Point3d2> out1 = new List<Point3d2>();
            Angle angle = MiniAngle();
            angle = Angle.FromDegrees(-angle.Degrees);
            foreach (Point3d2 v in vs)
            {
                Point3d2 v2 = GeometryMath.Rotate(cen, angle, v);
                out1.Add(v2);
            }
            return out1;
        }
        /// <summary>
        /// 获取以坐标轴方向与坐标方向不一致的坐标点集的旋转量
        /// </summary>
        /// <returns>获取到的旋转量</returns>
        public Angle MiniAngleFan()
        {
            // This is the same angle that RotationFan applies.
            Angle angle = MiniAngle();
            return Angle.FromDegrees(-angle.Degrees);
        }
        /// <summary>
        /// 获取以坐标轴方向与坐标方向不一致的坐标点集的旋转量
        /// </summary>
        /// <returns>获取到的旋转量</returns>
        public Angle MiniAngle()
        {
            // The starting value is the 180-degree rotation. With fewer than two vertices the loop
            // never runs and this value is returned unchanged.
            Angle an = Angle.FromDegrees360(180);//默认值为-180到180之间的值
            for (int i = 1; i < Vertices.Count; i++)
            {
                Point3d2 v1=Vertices[i-1];
                // v3 lies 10 units along +x from v1, giving a horizontal reference direction
                // against which the edge from v1 to v2 is measured. Only its direction matters,
                // not the distance 10.
                Point3d2 v3 = new Point3d2(v1.x+10, v1.y);
                Point3d2 v2 = Vertices[i];
                Angle an1 = GeometryMath.angle(v1, v2, v3);
                // Keeps the angle with the smallest absolute value, and the strict comparison
                // keeps the earliest edge on ties. For example, edges measuring 30 and -10 degrees
                // leave -10.
                if (Math.Abs(an1.Degrees) < Math.Abs(an.Degrees))
                    an = an1;
            }
            return an;
        }
        /// <summary>
        /// 获取的坐标点集合的宽度与长度中较大的那一个
        /// </summary>
        public double maxWidth
        {
            get
            {
                // When width and height are equal, height is returned, which is the same number.
                if (width > height)
                    return width;
                return height;
            }
        }
    }
}
