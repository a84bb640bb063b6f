/*
 * Plane geometry and map projection helpers, all static and sharing no state. VectorSwitch runs
 * longitude/latitude in degrees through ellipsoid constants, meridian-arc coefficients and a
 * projection-zone series to get planar coordinates. ClockWise and calcArea sum over polygon
 * vertices. The point, line and circle methods build on each other: Center(Circle_,…) calls
 * CircleNode, and CircleNodes calls Node, which falls back to the slope-based Node overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneBex.GisBase;

namespace GisMath
{
    /// <summary>
    /// 计算相关
    /// </summary>
    public class GisCalc
    {
        /// <summary>
        /// 坐标转换
        /// </summary>
        /// <param name="point">需要转换的坐标:经度/纬度 </param>
        /// <param name="Type">转换坐标下的标准椭球体:beijing1954/xian1980/wgs84 </param>
        public static void VectorSwitch(V3d point, string Type)
        {
            double X = 0;
            double Y = 0;
            int L = 0;
            int n = 3; //投影带宽
            double Rn = 0; //卯酉圈曲率半径
            // Input is read as degrees: x is longitude and y is latitude.
            double l = point.x;
            double v = point.y;
            double a = 0;
            double b = 0;
            double c = 0;
            double e2 = 0;
            double m2 = 0;
            double m4 = 0;
            double m6 = 0;
            double m8 = 0;
            double L0 = 0;
            double A0 = 0;
            double A2 = 0;
            double A4 = 0;
            double A6 = 0;
            double A8 = 0;
            double x1 = 0;
            double x3 = 0;
            double x4 = 0;
            double tv = 0;
            double n2 = 0;

            //第一步：确定参考椭球体参数
            if (Type == "wgs84")
            {
                // In the Rn formula, a acts as the semi-major axis and b as the squared first
                // eccentricity; c scales cos² of the latitude into n2. An unrecognised Type leaves
                // all three at zero, so X and the series part of Y both become zero.
                a = 6378137;
                b = 0.0066943799013;
                c = 0.00673949674227;
            }
            if (Type == "beijing1954")
            {
                a = 6378245;
                b = 0.006693421622966;
                c = 0.006738525414683;
            }
            if (Type == "xian1980")
            {
                a = 6378140;
                b = 0.006694384999588;
                c = 0.006739501819473;
            }

            //第二步：计算辅助函数

            e2 = a * (1 - b);
            // Each m term builds on the previous one through another factor of b, and A0–A8
            // combine them into the coefficients of the meridian arc series used for x1.
            m2 = 3 * b * e2 / 2;
            m4 = 5 * b * m2 / 4;
            m6 = 7 * b * m4 / 6;
            m8 = 9 * b * m6 / 8;
            A0 = e2 + m2 / 2 + 3 * m4 / 8 + 5 * m6 / 16 + 35 * m8 / 128;
            A2 = m2 / 2 + m4 / 2 + 15 * m6 / 32 + 7 * m8 / 16;
            A4 = m4 / 8 + 3 * m6 / 16 + 7 * m8 / 32;
            A6 = m6 / 32 + m8 / 16;
            A8 = m8 / 128;

            //选择进行投影的坐标系       
            if (n == 6)
            {
                L = (int)(l / 6) + 1;
                L0 = L * n - 3;
            }
            else
            {
                // Because n is 3, only this 3-degree branch runs. Example: longitude 117 gives
                // (int)(115.5/3)+1 = 39, so the central meridian L0 is 117.
                L = (int)((l - 1.5) / 3) + 1;
                L0 = L * 3;
            }

            //经度、纬度弧度化
            L0 = L0 * Math.PI / 180;
            l = l * Math.PI / 180;
            v = v * Math.PI / 180;


            tv = Math.Tan(v);
            n2 = c * (Math.Cos(v) * Math.Cos(v));
            // x1 is the arc length along the meridian from the equator to latitude v.
            x1 = A0 * v - A2 * Math.Sin(2 * v) / 2 + A4 * Math.Sin(4 * v) / 4 - A6 * Math.Sin(6 * v) / 6 + A8 * Math.Sin(8 * v) / 8;
            Rn = a / Math.Sqrt(1 - b * Math.Sin(v) * Math.Sin(v));
            // x3 is the radian offset from the zone's central meridian scaled by cos(latitude). It
            // is the small quantity that the power series in X and Y are expanded in.
            x3 = (l - L0) * Math.Cos(v);
            x4 = tv * tv * tv * tv;

            X = x1 + Rn * tv * ((0.5 + ((5 - tv * tv + 9 * n2 + 4 * n2 * n2) / 24 + (61 - 58 * tv * tv + x4) * x3 * x3 / 720) * x3 * x3) * x3 * x3);
            Y = Rn * ((1 + ((1 - tv * tv + n2) / 6 + (5 - 18 * tv * tv + x4 + 14 * n2 - 58 * n2 * tv * tv) * x3 * x3 / 120) * x3 * x3) * x3);
            // Adds a 500000 false easting plus the zone number in millions, so zone 39 yields
            // values near 39500000.
            Y = Y + 1000000 * L + 500000;

            // The axes are swapped on output: x receives the easting Y and y receives the northing
            // X, and z is reset to 0.
            point.x = Y;//赋值
            point.y = X;
            point.z = 0;
        }

        /// <summary>
        /// 坐标转换
        /// </summary>
        /// <param name="X">经度 </param>
        /// <param name="Y">纬度 </param>
        /// <param name="Type">转换坐标下的标准椭球体:beijing1954/xian1980/wgs84 </param>
        /// <param name="n">投影带的带宽（6,3,..） </param>
        public static void VectorSwitch(double X, double Y, string Type, int n)
        {
            double q = 0;
            int i = 0;
            double a = 0, b = 0;
            double c = 0; double e2;
            double m2, m4, m6, m8;
            double x1, x2, x3, x4, A0, A2, A4, A6, A8;
            double Rn, tv, n2;
            if (Type == "wgs84")
            {
                a = 6378137; b = 0.0066943799013; c = 0.00673949674227;
            }
            if (Type == "beijing1954")
            {
                a = 6378245; b = 0.006693421622966; c = 0.006738525414683;
            }
            if (Type == "xian1980")
            {
                a = 6378140; b = 0.006694384999588; c = 0.006739501819473;
            }

            // i is fixed at 3, so q = 3·n makes n the 3-degree zone number and q its central
            // meridian in degrees.
            i = 3;
            if (i == 6)
            { q = n * i - 3; }
            else
            {
                q = 3 * n;
            }

            e2 = a * (1 - b);
            m2 = 3 * b * e2 / 2;
            m4 = 5 * b * m2 / 4;
            m6 = 7 * b * m4 / 6;
            m8 = 9 * b * m6 / 8;
            A0 = e2 + m2 / 2 + 3 * m4 / 8 + 5 * m6 / 16 + 35 * m8 / 128;
            A2 = m2 / 2 + m4 / 2 + 15 * m6 / 32 + 7 * m8 / 16;
            A4 = m4 / 8 + 3 * m6 / 16 + 7 * m8 / 32;
            A6 = m6 / 32 + m8 / 16;
            A8 = m8 / 128;
            // Only the latitude Y is turned into radians here.
            Y = Y * Math.PI / 180;
            x1 = A0 * Y - A2 * (Math.Sin(2 * Y)) / 2 + A4 * (Math.Sin(4 * Y)) / 4 - A6 * (Math.Sin(6 * Y)) / 6 + A8 * (Math.Sin(8 * Y)) / 8;
            tv = Math.Tan(Y);
            n2 = c * (Math.Cos(Y) * Math.Cos(Y));
            x3 = (X - q) * Math.Cos(Y);
            Rn = a / Math.Sqrt(1 - b * Math.Sin(Y) * Math.Sin(Y));
            x4 = tv * tv * tv * tv;
            x2 = ((61 - 58 * tv * tv + x4) * x3 * x3) / 720;
            x2 = (1 - tv * tv + n2) / 6;
            x2 = ((5 - 18 * tv * tv + x4 + 14 * n2 - 58 * n2 * tv * tv) * x3 * x3) / 120;
            x2 = (5 - tv * tv + 9 * n2 + 4 * n2 * n2) / 24;
        }

        /// <summary>
        /// 判断多边形的方向
        /// </summary>
        /// <param name="p">多边形的点</param>
        /// <param name="cen">参考点</param>
        /// <returns>角度和为正返回-1，为负返回1，否则返回0 </returns>
        public static int ClockWise(List<V3d> p, V3d cen)
        {
            double area = 0;
            for (int i = 1; i < p.Count; i++)
            {
                // Adds up the angle that each consecutive vertex pair subtends at cen. The pair
                // from the last point back to the first is only included if the list repeats its
                // first point at the end. Fewer than two points leave the sum at 0, so 0 is
                // returned.
                area += Cal.angle(cen, p[i - 1], p[i]).Degrees;
            }

            if (area > 0)
                return -1;
            else if (area < 0)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// 计算多边形的面积
        /// </summary>
        /// <param name="ps"></param>
        /// <returns></returns>
        public static double calcArea(List<V3d> ps)
        {
            List<V3d> points = new List<V3d>(ps);
            // The polygon must be closed: more than three points, with the last within 1e-6 of the
            // first, otherwise 0 is returned.
            if (points.Count <= 3)
                return 0;

            if (Cal.Distance(points[0], points[points.Count - 1]) > 0.000001)
                return 0;
            // A local copy of the list is used: the first point is appended to it again.
            points.Add(points[0]);
            // Trapezoid form of the shoelace sum, Σ(x₂−x₁)(y₂+y₁)/2, so vertex order does not
            // change the result. Example: the closed unit square (0,0),(1,0),(1,1),(0,1),(0,0)
            // gives −2, so the area is 1. The appended duplicate edge adds zero.
            return Math.Abs(points.Take(points.Count - 1).Select((p, i) => (points[i + 1].X - p.X) * (points[i + 1].Y + p.Y)).Sum()) / 2;
        }

        /// <summary>
        /// 二维向量的外积(叉积)
        /// </summary>
        /// <param name="vector1">二维向量1</param>
        /// <param name="vector2">二维向量2</param>
        /// <returns>外积值</returns>
        public static double Area(V3d vector1, V3d vector2)
        {
            // z is ignored. The sign gives the turn direction, e.g. (1,0)×(0,1) = 1.
            return vector1.x * vector2.y - vector1.y * vector2.x;
        }

        #region - 点、线相关 -

        /// <summary>
        /// 计算两个点之间的直线距离
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public static double Distance(V3d vector1, V3d vector2)
        {
            V3d t = new V3d(vector1, vector2);
            // Length of the V3d built from the two points, with z included.
            return Math.Sqrt(t.x * t.x + t.y * t.y + t.z * t.z);
        }

        /// <summary>
        /// 获得两个点的中点
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public static V3d Center(V3d vector1, V3d vector2)
        {
            double x = (vector1.x + vector2.x) / 2;
            double y = (vector1.y + vector2.y) / 2;
            // z is always 0 in the result, whatever the inputs hold.
            return new V3d(x, y, 0.0);
        }
        public static V3d Center(Circle_ Circle, V3d vector1, V3d vector2)
        {
            // The midpoint is pushed outward along its ray from the centre onto the circle.
            V3d vector = Center(vector1, vector2);
            vector = CircleNode(Circle, vector);
            return vector;
        }

        /// <summary>
        /// 求点对一条线段(两点) 垂线的交点
        /// </summary>
        /// <param name="point"></param>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static V3d Node(V3d point, V3d point1, V3d point2)
        {
            V3d returnValue;
            new GisBool();
            // When PointInBeeline, with tolerance argument 0, reports the point on the line, that
            // same instance is returned.
            if (GisBool.PointInBeeline(point, point1, point2, 0))
                return point;
            returnValue = new V3d(point);
            // A vertical line only needs x replaced and a horizontal line only y. Two identical
            // points collapse the result onto point1.
            if (point1.x == point2.x)
            {
                returnValue.x = point1.x;
                if (point1.y == point2.y)
                    returnValue.y = point1.y;
            }
            else if (point1.y == point2.y)
            {
                returnValue.y = point1.y;
            }
            else
            {
                double slope = (point2.y - point1.y) / (point2.x - point1.x);
                double n_slope = -1 / slope;
                // Otherwise the perpendicular through point is intersected with the line. Example:
                // point (0,2) with line (0,0)-(2,2) has slope 1 and n_slope −1, giving (1,1).
                returnValue = Node(point, n_slope, point1, slope);
            }
            return returnValue;
        }

        public static Matrix MatrixNodes(Matrix Matrix1, Matrix Matrix2)
        {
            // Intersects two boxes edge by edge and returns null when they do not overlap.
            // Touching edges give a zero-width box, and each box is assumed to have South ≤ North
            // and West ≤ East.
            Matrix rvalue = new Matrix();
            rvalue.South = (Math.Max(Matrix1.South, Matrix2.South));
            rvalue.North = (Math.Min(Matrix1.North, Matrix2.North));
            if (rvalue.South > rvalue.North)
                return null;
            rvalue.East = (Math.Min(Matrix1.East, Matrix2.East));
            rvalue.West = (Math.Max(Matrix1.West, Matrix2.West));
            if (rvalue.West > rvalue.East)
                return null;
            return rvalue;
        }

        /// <summary>
        /// 根据圆心，半径，和另一个半径求出改半径和圆的交点(顺时针：tanR = (p.y - center.y) / (p.x - center.x),返回离p最进的交点,多用于圆形的多个点确定下一个点)
        /// </summary>
        /// <param name="Circle"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static V3d CircleNode(Circle_ Circle, V3d point)
        {
            double x = 0;
            double y = 0;
            if (Circle.center.x == point.x)
            {
                // On the centre's vertical, x stays 0. A point equal to the centre therefore maps
                // to the top of the circle.
                y = Circle.radius;
            }
            else
            {
                // x = r/√(tan²+1) is r·|cos|, and y = x·|tan| is r·|sin|. The signs are restored
                // by quadrant below. Example: centre (0,0), r = 5, point (3,−4) gives x = 3, y =
                // 4, then y becomes −4.
                double tanR = (point.y - Circle.center.y) / (point.x - Circle.center.x);
                x = Circle.radius / Math.Sqrt(tanR * tanR + 1);
                y = x * Math.Abs(tanR);
            }
            if (point.x < Circle.center.x)
                x = -x;
            if (point.y < Circle.center.y)
                y = -y;
            return new V3d(Circle.center.x + x, Circle.center.y + y, 0);
        }

        /// <summary>
        /// 求一个点对一条线段的所有垂线(假设是半径，那么最少会返回两个点)
        /// </summary>
        /// <param name="Circle"></param>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static V3d[] CircleNodes(Circle_ Circle, V3d point1, V3d point2)
        {
            // point0 is the foot of the perpendicular from the centre to the infinite line through
            // point1 and point2, so the hits are not limited to the segment.
            V3d point0 = Node(Circle.center, point1, point2);
            double part = Distance(Circle.center, point0);
            if (part > Circle.radius) return null;
            // Half-chord length is √(r²−d²). A tangent line (d = r) returns two equal points.
            part = Circle.radius * Circle.radius - part * part;
            part = Math.Sqrt(part);
            double yPart = 0, xPart = 0, slope = 0;
            //结果
            if (point1.x == point2.x)
            {
                yPart = part;
            }
            else
            {
                // The half-chord is split along the line direction. Example: centre (0,0), r = 5,
                // line y = 3 gives point0 (0,3), part 4 and points (−4,3) and (4,3).
                slope = (point2.y - point1.y) / (point2.x - point1.x);
                xPart = part / Math.Sqrt(slope * slope + 1);
                yPart = xPart * slope;
            }
            return new V3d[] { new V3d(point0.x - xPart, point0.y - yPart, 0), new V3d(point0.x + xPart, point0.y + yPart, 0) };
        }

        public static V3d Node(V3d point1, double slope1, V3d point2, double slope2)
        {
            // Solves y = slope1(x−x1)+y1 = slope2(x−x2)+y2 for x. Equal slopes divide by zero,
            // which gives infinite or NaN coordinates.
            double x = (slope1 * point1.x - slope2 * point2.x + point2.y - point1.y) / (slope1 - slope2); //求出交点的X
            double y = (x - point1.x) * slope1 + point1.y;
            return new V3d(x, y, 0);
        }
        #endregion
    }
}
