/*
 * Static hit tests that decide whether a list of V3d vertices touches or lies within a polygon, a
 * Matrix or a Circle_. With the contains flag false, each test returns true at the first sign of
 * overlap: a vertex inside the shape, the shape lying inside the geometry, or an edge crossing.
 * With the flag true, the work goes to the GisBool whole-inside checks instead. The Matrix test
 * turns the matrix into a polygon with ToLines and then reuses the polygon test.
 */
using System;
using ValneBex.GisBase;

namespace GisMath
{
    public class GisSelect
    {
        /// <summary>
        /// Shared instance used only for the instance method CanArea.
        /// </summary>
        private static GisBool giMath = new GisBool();

        public static Boolean PointInGeometry(V3d point, V3d[] Geometry)
        {
            if (point == null || Geometry == null) throw new Exception("数据无效");

            // CanPolygon decides whether the vertices are treated as a closed polygon or as a
            // polyline; a polyline is tested with PointInLines, passing 0d as the third argument.
            if (GisBool.CanPolygon(Geometry))
                return GisBool.PointInPolygon(point, Geometry);            
            else
                return GisBool.PointInLines(point, Geometry, 0d);
        }

        public static Boolean GeometryInPolygon(V3d[] Polygon, V3d[] Geometry)
        {
            return GeometryInPolygon(Polygon, Geometry, false);
        }

        public static Boolean GeometryInPolygon(V3d[] Polygon, V3d[] Geometry, bool Contains, bool PolygonClose = false)
        {
            // The polygon is checked with CanArea only when PolygonClose is set.
            if (PolygonClose)
            {
                if (!giMath.CanArea(Polygon)) throw new Exception("多边形数据无效");
            }

            if (Geometry == null) throw new Exception("数据无效");

            if (Contains)
            {
                return GisBool.LinesInPolygon(Geometry, Polygon);
            }

            // Returns at the first vertex found inside the polygon.
            for (int i = 0; i < Geometry.Length; i++)
            {
                if (GisBool.PointInPolygon(Geometry[i], Polygon))
                {
                    return true;
                }
            }

            // A single point that is not inside can still sit on the polygon outline, so that case
            // is checked separately.
            if (Geometry.Length == 1)
            {
                return GisBool.PointInLines(Geometry[0], Polygon, 0d);
            }
            
            // Catches a polygon that lies inside the geometry with no geometry vertex inside the
            // polygon, such as a small box inside a large area.
            if (giMath.CanArea(Geometry))
            {
                for (int i = 0; i < Polygon.Length; i++)
                {
                    if (PointInGeometry(Polygon[i], Geometry))
                    {
                        return true;
                    }
                }
            }

            // Last case: the two shapes overlap only where their edges cross.
            return GisBool.SideCross(Geometry, Polygon);
        }

        public static Boolean GeometryInMatrix(Matrix Matrix, V3d[] Geometry)
        {
            return GeometryInMatrix(Matrix, Geometry, false);
        }

        public static Boolean GeometryInMatrix(Matrix Matrix, V3d[] Geometry, bool Contains)
        {
            if (Matrix == null || Geometry == null) throw new Exception("数据无效");
            
            return GeometryInPolygon(Matrix.ToLines(), Geometry, Contains);
        }

        public static Boolean GeometryInRound(Circle_ Circle, V3d[] Geometry)
        {
            return GeometryInRound(Circle, Geometry, false);
        }

        public static Boolean GeometryInRound(Circle_ Circle, V3d[] Geometry, bool contains)
        {
            if (Circle == null || Geometry == null) throw new Exception("数据无效");

            if (contains)
                return GisBool.LinesInCircle(Geometry, Circle);
            
            for (int i = 0; i < Geometry.Length; i++)
            {
                if (GisBool.PointInCircle(Geometry[i], Circle))
                {
                    return true;
                }
            }
            
            // A lone point that is not inside the circle cannot overlap it in any other way.
            if (Geometry.Length == 1)
                return false;

            // Catches a circle that lies wholly inside the geometry.
            if (PointInGeometry(Circle.center, Geometry))
            {
                return true;
            }
            
            // Tests each pair of neighbouring vertices as a two-point segment.
            for (int i = 0; i < Geometry.Length - 1; i++)
            {
                if (GisBool.LineCrossCircle(new V3d[2] { Geometry[i], Geometry[i + 1] }, Circle))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
