/*
 * Static planar predicates relate points, segments, polylines, polygons, axis-aligned rectangles
 * (Matrix) and circles, and the code reads only x and y of each V3d. The low-level tests
 * (Sameside, PointInPolygon, PointInLines, PointInMatrix and PointInCircle) feed the higher ones.
 * LineCross combines a bounding-rectangle check with two Sameside straddle tests, and SideCross
 * and LineInPolygon build on it. LineInPolygon also gathers boundary touch points with PointAdd,
 * orders them with Sord and probes their midpoints with PointInPolygon. Containment in rectangles
 * and circles reduces to checking vertices, because both shapes are convex.
 */
using ValneBex.GisBase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GisMath
{
    public class GisBool
    {


        // 两点测试
        public static bool isEqualPoint3d(V3d a, V3d b, double rc)
        {
            // Only x and y enter the distance, so points that differ only in z compare equal. The
            // test passes when the planar distance is at most rc, e.g. (0,0) and (3,4) with rc 5.
            var xx = (b.x - a.x) * (b.x - a.x);
            var xy = (b.y - a.y) * (b.y - a.y);
            if (Math.Abs(Math.Sqrt(xx + xy)) <= rc) return true;
            return false;
        }
        public static GisCalc gisCalc = new GisCalc();


        //方向向量测试
        public static bool Sameside(V3d[] line, V3d point, V3d vector)
        {
            V3d v2;
            double vy, vy2;
            v2 = new V3d(point, line[0]);
            V3d v1 = new V3d(point, line[1]);
            // Each endpoint's vector from point is paired with vector in GisCalc.Area. The result
            // is true only when both areas are strictly positive or both strictly negative, so an
            // endpoint giving zero area makes it false; LineCross and LineCrossCircle depend on
            // that zero case.
            vy2 = GisCalc.Area(v2, vector);
            vy = GisCalc.Area(v1, vector);
            if (vy2 > 0 && vy > 0 || vy2 < 0 && vy < 0) return true;
            return false;
        }

        //点是否在两点之间测试
        public static bool PointInBeeline(V3d point, V3d point1, V3d point2, double rc = 0.0)
        {
            // The absolute area of the two vectors from point is compared with rc, so the sign of
            // the area does not matter.
            V3d p1 = new V3d(point, point1);
            // Only this area is tested, and no check bounds the point between point1 and point2.
            V3d p12 = new V3d(point, point2);
            if (Math.Abs(GisCalc.Area(p1, p12)) <= rc) return true;
            return false;
        }
        //点是否在两点之间测试
        public static bool PtInSegment(double x, double y, double ax, double ay, double bx, double by)

        {
            // The first two tests form an inclusive bounding-box check that works whichever end
            // has the larger coordinate.
            if (x >= ax && x <= bx || x <= ax && x >= bx)
            {
                if (y <= ay && y >= by || y <= by && y >= ay)
                {
                    // A horizontal or vertical segment fills its own box, so the box test alone
                    // decides, and this also avoids a zero divisor in the slope from a to b.
                    if (ax == bx || ay == by)
                    {
                        return true;
                    }
                    // Returning here keeps x - ax from being zero when the point is the first end.
                    // A point with x equal to ax but a different y gives an infinite slope and
                    // fails the comparison.
                    if (x == ax && y == ay) return true;
                    // The slopes from a to b and from a to the point must differ by less than 0.1,
                    // which is a tolerance on slope, not distance. With a (0,0), b (2,2) and point
                    // (1,1.05) the slopes are 1 and 1.05, so it passes.
                    return Math.Abs((by - ay) / (bx - ax) - (y - ay) / (x - ax)) < 0.1;
                }
            }
            return false;

        }
        public static bool PointInLines(V3d point, V3d[] lines, double rc = 0.0)
        {
            foreach (V3d v1 in lines)
            {
                // Exact vertex matches via Sameto are accepted before any tolerance test.
                if (point.Sameto(v1)) return true;
            }

            for (int i = 0; i < lines.Length - 1; i++)
            {
                V3d pxj;

                // Each consecutive pair is one segment. GetPointXJ's return value is compared with
                // rc, and the out point is not used.
                if (LanveRix.GisMath.LineMath.GetPointXJ(lines[i], lines[i + 1], point, out pxj) <= rc) return true;

            }

            // The closing pair from last back to first is also tested, so the vertices form a
            // ring. An empty array fails on lines[0] here and the exception returns false, as does
            // any exception from this call; a single vertex is tested against itself.
            try
            {
                V3d pxj;

                if (LanveRix.GisMath.LineMath.GetPointXJ(lines[0], lines[lines.Length - 1], point, out pxj) <= rc) return true;
            }
            catch (System.Exception)
            {
                return false;
            }
            return false;
        }//点是否在多线上及线端点上测试

        /// <summary>
        /// Single-segment form of the PointInLines test, with a small default tolerance instead of
        /// zero.
        /// </summary>
        public static bool PointInLine2(V3d a, V3d b, V3d p, double rc = 0.00001)
        {
            V3d pxj;

            if (LanveRix.GisMath.LineMath.GetPointXJ(a, b, p, out pxj) <= rc) return true;

            else return false;
        }


        public static bool PointInLines2(List<V3d> ps, V3d p, double rc = 0.00001)
        {
            foreach (var v in ps)
            {
                if (v.Sameto(p)) return true;
            }


            // Starting at 1 pairs each point with its predecessor. Unlike PointInLines, no segment
            // from last back to first is tested, so ps is an open polyline.
            for (int i = 1; i < ps.Count; i++)
            {
                V3d v1 = ps[i - 1];
                V3d v2 = ps[i];
                if (PointInLine2(v1, v2, p)) return true;
            }

            return false;
        }



        //点是否在面象上测试
        public static bool PointInPolygon(V3d point, V3d[] polygon)
        {
            // Even-odd ray casting: i tracks the vertex after j and wraps to 0 at the last one, so
            // each edge, the closing one included, is visited once.
            int i = 0, n = 0;
            for (int j = 0; j < polygon.Length; j++)
            {
                i = j == polygon.Length - 1 ? 0 : i + 1;
                // Horizontal edges cannot cross a horizontal ray and would divide by zero below. A
                // zero-length closing edge, from a repeated first and last vertex, is skipped here
                // too, so open and closed rings give the same result.
                if (polygon[j].y == polygon[i].y) continue;
                // The half-open y range counts a vertex shared by two edges only once.
                if (point.y >= polygon[j].y && point.y < polygon[i].y
                    || point.y >= polygon[i].y && point.y < polygon[j].y)
                {
                    // Counts edges whose crossing x lies to the right of the point. For the square
                    // (0,0),(2,0),(2,2),(0,2) and point (1,1), only the edge at x 2 counts, so n
                    // is 1 and the point is inside.
                    if (point.x < (polygon[i].x - polygon[j].x) * (point.y - polygon[j].y) / (polygon[i].y - polygon[j].y) + polygon[j].x)
                    {
                        n++;
                    }
                }
            }
            // An odd count means inside, and an empty polygon gives 0 and false.
            if ((n % 2) > 0)
                return true;
            else
                return false;


        }

        //点是否在面象上测试
        public static bool PointInPolygon(V3d point, List<V3d> polygon)
        {
            // Same even-odd test as the array overload, with the horizontal-edge skip written as a
            // guard.
            int i = 0, n = 0;
            for (int j = 0; j < polygon.Count; j++)
            {
                i = j == polygon.Count - 1 ? 0 : i + 1;
                if (polygon[j].y != polygon[i].y)
                {
                    if (point.y >= polygon[j].y && point.y < polygon[i].y
                        || point.y >= polygon[i].y && point.y < polygon[j].y)
                    {
                        if (point.x < (polygon[i].x - polygon[j].x) * (point.y - polygon[j].y) / (polygon[i].y - polygon[j].y) + polygon[j].x)
                        {
                            n++;
                        }
                    }
                }
            }
            if ((n % 2) > 0) return true;

            else return false;

        }

        //点是否在Matrix上测试
        public static bool PointInMatrix(V3d point, Matrix Matrix)
        {
            // All bounds are inclusive, so points on the rectangle's edge count as inside.
            if (point.x >= Matrix.West) if (point.x <= Matrix.East) if (point.y >= Matrix.South) if (point.y <= Matrix.North) return true;
            return false;
        }

        //点是否在Circle上测试
        public static bool PointInCircle(V3d point, Circle_ Circle)
        {
            // A point at exactly the radius counts as inside.
            if (GisCalc.Distance(point, Circle.center) > Circle.radius) return false;
            return true;
        }

        //折线是否在面象上测试
        public static bool LinesInPolygon(V3d[] lines, V3d[] polygon)
        {

            // A one-point line reduces to a point test. An empty array skips the loop and returns
            // true.
            if (lines.Length == 1) return PointInPolygon(lines[0], polygon);
            int index = 0;
            // Every segment between consecutive vertices must pass LineInPolygon, and the first
            // failing one ends the test.
            while (index < lines.Length - 1)
            {
                if (!LineInPolygon(new V3d[] { lines[index], lines[index + 1] }, polygon))
                {
                    return false;
                }
                index++;
            }
            return true;

        }

        //折线是否在Matrix上测试
        public static bool LinesInMatrix(V3d[] lines, Matrix Matrix)
        {
            // A rectangle is convex, so all vertices inside means every segment between them is
            // inside too. An empty array returns true.
            int i = 0;
            while (i < lines.Length)
            {
                if (!GisBool.PointInMatrix(lines[i], Matrix))
                {
                    return false;
                }
                i++;

            }
            return true;
        }

        //折线是否在圆上测试
        public static bool LinesInCircle(V3d[] lines, Circle_ Circle)
        {
            // Same vertex-only reasoning as LinesInMatrix, since a circle is convex.
            int i = 0;
            while (i < lines.Length)
            {
                if (!PointInCircle(lines[i], Circle))
                {
                    return false;
                }
                i++;
            }
            return true;
        }

        //折线是否穿过面象测试
        public static bool SideCross(V3d[] Geometry, V3d[] lines)
        {
            int i = 0;
            // Every segment of Geometry is paired with every segment of lines. Neither gets a
            // closing segment unless its last point repeats the first, and the first pair
            // LineCross accepts returns true.
            while (i < Geometry.Length - 1)
            {
                V3d[] l1 = new V3d[] { Geometry[i], Geometry[i + 1] };
                for (int j = 0; j < lines.Length - 1; j++)
                {
                    V3d[] l2 = new V3d[] { lines[j], lines[j + 1] };
                    if (LineCross(l1, l2))
                    {
                        return true;
                    }


                }
                i++;
            }
            return false;
        }

        //线是否与圆相交测试
        public static bool LineCrossCircle(V3d[] line, Circle_ Circle)
        {
            V3d p1, v;
            // GisCalc.Node supplies p1 from the centre and the segment ends, and v runs from the
            // centre to p1. If p1 lies beyond the radius, the segment is rejected before any
            // endpoint test.
            p1 = GisCalc.Node(Circle.center, line[0], line[1]); v = new V3d(Circle.center, p1);
            if (GisCalc.Distance(Circle.center, p1) > Circle.radius) return false;
            // The segment meets the circle when an endpoint lies inside it, or when its endpoints
            // fall on opposite sides of the perpendicular through the centre.
            if (PointInCircle(line[0], Circle) || PointInCircle(line[1], Circle)) return true;
            // Sameside is false when either area is zero, so that case falls through to true.
            if (Sameside(line, Circle.center, v)) return false;
            return true;
        }

        //线是否在面象上测试
        public static bool LineInPolygon(V3d[] line, V3d[] polygon)
        {
            List<V3d> v3s;

            // Both ends must pass PointInPolygon, and a start point outside returns false at the
            // end.
            if (PointInPolygon(line[0], polygon))
            {
                if (!PointInPolygon(line[1], polygon))
                {
                    return false;
                }
                v3s = new List<V3d>();
                // Edges are consecutive vertex pairs, so the closing edge is tested only when the
                // polygon repeats its first vertex at the end.
                for (int i = 0; i < polygon.Length - 1; i++)
                {
                    V3d[] p1 = new V3d[] { polygon[i], polygon[i + 1] };

                    // Both ends lying on one edge (rc 0) means the segment runs along that edge,
                    // and it is accepted at once.
                    if (PointInLines(line[0], p1) && PointInLines(line[1], p1))
                    {
                        return true;
                    }
                    // A LineCross with no endpoint of either segment lying on the other is a
                    // crossing through the edge's interior, so the segment leaves the polygon.
                    if (LineCross(line, p1) && !PointInLines(line[0], p1))
                    {
                        if (!PointInLines(line[1], p1) && !PointInLines(p1[0], line) && !PointInLines(p1[1], line))
                        {
                            return false;
                        }
                    }

                    // Points where the segment and this edge touch are gathered for the midpoint
                    // check.
                    PointAdd(line, p1, v3s);
                }


                // With fewer than two touch points there is no stretch between them to test.
                if (v3s.Count < 2) return true;
                // Sorted by x, then y, collinear touch points follow their order along the
                // segment, so each neighbouring pair bounds one piece of it. A piece whose
                // midpoint lies outside passes outside between boundary contacts, as across a
                // concave notch.
                Sord(v3s);

                for (int j = 0; j < v3s.Count - 1; j++)
                {
                    if (!(PointInPolygon(GisCalc.Center(v3s[j], v3s[j + 1]), polygon)))
                    {
                        return false;
                    }


                }

                return true;

            }



            return false;
        }

        //线是否相交函数
        public static bool LineCross(V3d[] Line1, V3d[] Line2)
        {
            Matrix Matrix1, Matrix;
            // Each segment's bounding rectangle is built. When GisCalc.MatrixNodes returns null
            // for the pair, the segments are rejected without the side tests.
            Matrix1 = new Matrix(Line1[0], Line1[1]);
            Matrix = new Matrix(Line2[0], Line2[1]);
            if (GisCalc.MatrixNodes(Matrix1, Matrix) == null)
            {
                return false;
            }
            V3d v1 = new V3d(Line1[0], Line1[1]);
            V3d v2 = new V3d(Line2[0], Line2[1]);
            // The segments cross only if each one's ends straddle the other's direction. Since
            // Sameside is false on a zero area, an end touching the other segment counts as
            // crossing.
            if (Sameside(Line1, Line2[0], v2))
            {
                return false;
            }
            if (Sameside(Line2, Line1[0], v1))
            {
                return false;
            }
            return true;

        }

        //是否可成面象测试
        public static bool CanPolygon(V3d[] Geometry)
        {
            // A ring needs at least four points with the last equal to the first, e.g. a closed
            // triangle of four points passes while three points fail.
            if (Geometry.Length <= 3) return false;
            if (Geometry[Geometry.Length - 1].Sameto(Geometry[0])) return true;


            return false;

        }

        //是否可成面积测试
        public bool CanArea(V3d[] Geometry)
        {
            // Instance counterpart that gives the same answer as CanPolygon.
            if (CanPolygon(Geometry) == false) return false;
            return true;
        }





        public static void Change(object obj1, object obj2)
        {
            object nn = obj1;
            obj1 = obj2;
            obj2 = nn;
        }
        public static void PointAdd(V3d[] l, V3d[] p1, List<V3d> v)
        {
            // Only one end of l is added per edge, and the start takes precedence, while both ends
            // of p1 that lie on l are added. A polygon vertex shared by two edges can be added
            // twice.
            if (PointInLines(l[0], p1))
            {
                v.Add(l[0]);
            }
            else if (PointInLines(l[1], p1))
            {
                v.Add(l[1]);
            }
            if (PointInLines(p1[0], l))
            {
                v.Add(p1[0]);
            }
            if (PointInLines(p1[1], l))
            {
                v.Add(p1[1]);
            }
        }
        public static void Sord(List<V3d> nodes)
        {
            // Bubble sort in place by x, then by y for equal x, and Count - 1 full passes are
            // enough to finish. The second test sees the pair after any swap, so a pair is never
            // swapped back.
            for (int i = 0; i < nodes.Count - 1; i++)
            {
                for (int j = 0; j < nodes.Count - 1; j++)
                {
                    if (nodes[j].x > nodes[j + 1].x)
                    {
                        V3d t = nodes[j]; nodes[j] = nodes[j + 1]; nodes[j + 1] = t;
                    }
                    if (nodes[j].x == nodes[j + 1].x)
                    {
                        if (nodes[j].y > nodes[j + 1].y)
                        {
                            V3d t = nodes[j]; nodes[j] = nodes[j + 1]; nodes[j + 1] = t;
                        }
                    }
                }

            }
        }

        public static bool MatrixInMatrix(Matrix Matrix1, Matrix Matrix)
        {
            // Inclusive bounds, so a rectangle equal to Matrix is inside it.
            if (Matrix1.West >= Matrix.West)
                if (Matrix1.East <= Matrix.East)
                    if (Matrix1.South >= Matrix.South)
                        if (Matrix1.North <= Matrix.North)

                            return true;
            return false;
        }

        public static bool CircleInMatrix(Circle_ Circle, Matrix Matrix)
        {
            double R = 0.0;
            // R is the smallest of the four centre-to-side distances. For West 0, East 10, South
            // 0, North 4 and centre (3,2), it is min(3,7,2,2) = 2, so radius 2 fits and 2.5 does
            // not.
            if (PointInMatrix(Circle.center, Matrix))
            {
                double area1 = Math.Min(Circle.center.x - Matrix.West, Matrix.East - Circle.center.x);
                double area2 = Math.Min(Circle.center.y - Matrix.South, Matrix.North - Circle.center.y);
                R = Math.Min(area1, area2);
            }
            else return false;
            if (Circle.radius <= R) return true;
            return false;

        }

        public static bool CircleInCircle(Circle_ Circle1, Circle_ Circle)
        {

            // The inner circle fits when the centre distance is at most the difference of the
            // radii, tangency included: radii 5 and 2 with centres 3 apart pass.
            if (GisCalc.Distance(Circle1.center, Circle.center) > Circle.radius - Circle1.radius) return false;
            if (Circle1.radius > Circle.radius) return false;
            return true;
        }

        public static bool MatrixInCircle(Matrix Matrix, Circle_ Circle)
        {


            // Only the points from Matrix.ToLines are tested, as in LinesInCircle.
            if (LinesInCircle(Matrix.ToLines(), Circle)) return true;
            return false;
        }

        public static bool CircleInPolygon(Circle_ Circle, V3d[] polygon)
        {
            V3d[] tempLine; V3d jd;
            // The centre must lie inside, then the distance from the centre to each edge is checked. An edge closer than the
            // radius rejects the circle, and tangency, where the distance equals the radius, is
            // allowed.
            if (!PointInPolygon(Circle.center, polygon)) return false;
            // As in LineInPolygon, only consecutive pairs are edges, so the closing edge counts
            // only when the last vertex repeats the first.
            for (int i = 0; i < polygon.Length - 1; i++)
            {
                tempLine = new V3d[] { polygon[i], polygon[i + 1] };
                jd = GisCalc.Node(Circle.center, tempLine[0], tempLine[1]);
                if (GisCalc.Distance(Circle.center, jd) < Circle.radius)
                {
                    return false;
                }
            }
            return true;

        }

    }//结束计算

}
