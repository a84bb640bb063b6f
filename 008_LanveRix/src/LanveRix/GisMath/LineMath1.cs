/*
 * Computes 2D intersections between segments, rectangular grids, polygons and bulged polylines,
 * using only the x and y of V3d points. Getlist builds a bounding rectangle from two grid
 * coordinate lists, clips a segment against it and tests horizontal and vertical grid lines
 * through ComputeNodes, returning crossings ordered from the segment's start point. The polygon
 * routines walk consecutive vertex pairs and call the cross-product based GetLineIntersect,
 * several of them screening each edge first with GisBool.LineCross. PointToPolygonIntersects also
 * handles arc edges through LineInterCircle and records, for each hit, its edge index and distance
 * along the polyline. No state is shared between calls; results go back through return values, out
 * or ref parameters and the tag fields of V3d.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using ValneBex.GisBase;

namespace LanveRix.GisMath
{
    /// <summary>
    /// 线段的数学计算类
    /// </summary>
    public partial class LineMath1
    {
        //*******
        //***  直角栅格图与多条线段的相交的点
        //*******/
        public static bool Getlist(double x1, double y1, double x2, double y2, List<double> GridX, List<double> GridY, List<double> outX, List<double> outY)
        {


            //直角栅格图与多条线段的相交的点，多条线段｜｜相交应该带入此处
            List<V3d> pArray = new List<V3d>();

            // 1-创建线段
            V3d startingPoint = new V3d(x1, y1);
            V3d endPoint = new V3d(x2, y2);
            Line line = new Line(startingPoint, endPoint);

            // 2-计算
            V3d node = new V3d();//初始化node对象

            /* 起始化直角栅格的四个点坐标 */
            V3d vur = new V3d(GridX[0], GridY[0]);  // 左上角点
            V3d vbr = new V3d(GridX[0], GridY[GridY.Count - 1]);  // 左下角点
            V3d vbl = new V3d(GridX[GridX.Count - 1], GridY[GridY.Count - 1]);  // 右下角点
            V3d vul = new V3d(GridX[GridX.Count - 1], GridY[0]);     // 右上角点
            // The corners come from the first and last entries of GridX and GridY, so each list
            // needs at least one value and the grid extent is taken from the list ends; with this
            // corner order PointInsideTest reads its x range from GridX[0]..GridX[last] and its y
            // range from GridY[0]..GridY[last], in either numeric order.
            LineMath1.Rectangle rectangle = new Rectangle(vur, vbr, vbl, vul); // 初始化一个矩形

            //判断线段是否与栅格相交点集或者输入线段端点是否在栅格矩形内（）－－本句判断的是线段与栅格相交或者端点是否在栅格矩形内
            if (LineRentangleIntersectTest(rectangle, line) || PointInsideTest(rectangle, startingPoint))
            {
                //判断线段端点是否在栅格矩形内（）
                if (PointInsideTest(rectangle, startingPoint))
                {
                    // The start-point test in the outer condition is what admits a segment lying
                    // wholly inside the grid, since LineRentangleIntersectTest only reports
                    // touching a side; the start point is emitted first, before any grid crossing.
                    outX.Add(startingPoint.x); outY.Add(startingPoint.y);
                }


                // One index walks both lists up to the longer count, and the i < Count guards skip
                // a list once it runs out. A grid line is tried only when its coordinate lies
                // within the segment's y (or x) span, and it is tested as a full line across the
                // grid from first to last coordinate.
                for (int i = 0; i < Math.Max(GridX.Count, GridY.Count); i++)//取出每个栅格大线段，进行循环
                {
                    //水平方向小线段
                    if (i < GridY.Count && min(line.StartingPoint.y, line.EndPoint.y) <= GridY[i] && GridY[i] <= max(line.StartingPoint.y, line.EndPoint.y))
                    {
                        V3d vstart = new V3d(GridX[0], GridY[i]);
                        V3d vend = new V3d(GridX[GridX.Count - 1], GridY[i]);
                        Line linei = new Line(vstart, vend);
                        // ComputeNodes assigns a new V3d to node on each hit, so every added entry
                        // is a separate object even though the same variable is reused.
                        if (ComputeNodes(line, linei, ref node)) { pArray.Add(node); };
                    }
                    //垂直方向小线段
                    if (i < GridX.Count && min(line.StartingPoint.x, line.EndPoint.x) <= GridX[i] && GridX[i] <= max(line.StartingPoint.x, line.EndPoint.x))
                    {
                        V3d vstart = new V3d(GridX[i], GridY[0]);
                        V3d vend = new V3d(GridX[i], GridY[GridY.Count - 1]);
                        Line linei = new Line(vstart, vend);
                        if (ComputeNodes(line, linei, ref node)) { pArray.Add(node); };

                    }
                }

                // Bubble sort of the crossings by distance from the segment's start point; a point
                // equal in x and y to its right neighbour is removed on the spot, for example
                // where the segment passes a grid vertex and both a horizontal and a vertical line
                // report the same point.
                V3d v3 = new V3d();
                for (int i = 1; i < pArray.Count; i++)
                {
                    for (int j = 0; j < pArray.Count - i; j++)
                    {

                        if (P2PDistance(line.StartingPoint, pArray[j]) > P2PDistance(line.StartingPoint, pArray[j + 1]))
                        {
                            v3 = pArray[j];
                            pArray[j] = pArray[j + 1];
                            pArray[j + 1] = v3;
                        }
                        //去重复点
                        if (pArray[j].x == pArray[j + 1].x && pArray[j].y == pArray[j + 1].y)
                        {
                            pArray.RemoveAt(j);
                        }

                    }
                }

                // Example: segment (0.5,0.5)-(2.5,0.5) with GridX {0,1,2,3} and GridY {0,1}: no
                // horizontal line lies in the y span 0.5..0.5, the vertical lines x=1 and x=2 give
                // (1,0.5) and (2,0.5), and with both endpoints inside the output is (0.5,0.5),
                // (1,0.5), (2,0.5), (2.5,0.5).
                for (int i = 0; i < pArray.Count; i++)
                {
                    outX.Add(pArray[i].x); outY.Add(pArray[i].y);
                }

                //判断线段端点是否在栅格矩形内（）
                if (PointInsideTest(rectangle, endPoint))
                {
                    // The end point goes last, so the output runs from start to end along the
                    // segment.
                    outX.Add(endPoint.x); outY.Add(endPoint.y);
                }
                
            }

            // The result reflects the total count of outX, including any values the caller placed
            // in it before the call.
            if (outX.Count == 0) { return false; }
            else { return true; };
        }

      
        //*******
        //***  线段是否与栅格图相交
        //*******/

        public static Boolean LineRentangleIntersectTest(Rectangle rectangle, Line line)
        {
            // The four sides join the corners in ring order; the first side the segment touches or
            // crosses gives true, so a segment lying wholly inside the rectangle returns false.
            Line[] array = new Line[4];
            array[0] = new Line(rectangle.VertexUpperLeft, rectangle.VertexLowerLeft);
            array[1] = new Line(rectangle.VertexLowerLeft, rectangle.VertexLowerRight);
            array[2] = new Line(rectangle.VertexLowerRight, rectangle.VertexUpperRight);
            array[3] = new Line(rectangle.VertexUpperRight, rectangle.VertexUpperLeft);
            V3d v3d = new V3d();
            for (int side = 0; side < 4; side++)
            {
                if (ComputeNodes(line, array[side], ref v3d))
                {
                    return true;
                }
            }
            return false;
        }


        //*******
        //***  计算两条线段的交点，相交时输出交点
        //*******/

        public static Boolean ComputeNodes(Line line1, Line line2, ref V3d node)
        {
            // Treats both segments as infinite lines, solves for the x where they meet, then
            // checks the point against both segments' coordinate ranges; node is written only when
            // the result is true.
            double x1 = line1.StartingPoint.x;
            double y1 = line1.StartingPoint.y;
            double x2 = line1.EndPoint.x;
            double y2 = line1.EndPoint.y;
            double x3 = line2.StartingPoint.x;
            double y3 = line2.StartingPoint.y;
            double x4 = line2.EndPoint.x;
            double y4 = line2.EndPoint.y;

            // The denominator is the cross product of the two direction vectors; for parallel or
            // collinear segments it is zero, x becomes infinite or NaN and the range checks below
            // fail, so such pairs return false. Example: (0,0)-(2,2) against (0,2)-(2,0) gives
            // 8/8, x = 1, then y = 1.
            double x = ((x2 - x1) * (x4 - x3) * (y4 - y2) + (y2 - y1) * (x4 - x3) * x2 - (y4 - y3) * (x2 - x1) * x4)
                / ((y2 - y1) * (x4 - x3) - (y4 - y3) * (x2 - x1));
            // y is taken from line1's slope at the computed x, or from line2's slope when line1
            // is vertical.
            double y = (x2 != x1) ? (y2 - y1) / (x2 - x1) * (x - x2) + y2 : (y4 - y3) / (x4 - x3) * (x - x4) + y4;
            double eps = 1e-12;

            // Checking both ranges turns the line-line meeting point into a segment-segment test;
            // the 1e-12 margin keeps points that land on an endpoint or on a grid edge despite
            // rounding.
            if (min(x1, x2) - eps <= x && x <= max(x1, x2) + eps
                && min(y1, y2) - eps <= y && y <= max(y1, y2) + eps
                && min(x3, x4) - eps <= x && x <= max(x3, x4) + eps
                && min(y3, y4) - eps <= y && y <= max(y3, y4) + eps)
            {
                node = new V3d(x, y);
                return true;
            }
            return false;
        }

  

        //*******
        //***取数值小的元素
        //*******/

        public static double min(double a, double b)
        {
            // Returns b when the values are equal or either is NaN, because the comparison is then
            // false.
            double result;
            if (a < b)
            {
                result = a;
                return result;
            }
            result = b;
            return result;
        }

        //*******
        //***取数值大的元素
        //*******/

        public static double max(double a, double b)
        {
            // Returns b when the values are equal or either is NaN, because the comparison is then
            // false.
            double result;
            if (a > b)
            {
                result = a;
                return result;
            }
            result = b;
            return result;
        }
        //*******
        //***  判断点是否在矩形内部
        //*******/

        public static Boolean PointInsideTest(Rectangle rectangle, V3d point)
        {
            // The x range comes from the upper-left and upper-right corners and the y range from
            // the upper-left and lower-left corners, ordered by min and max, so the test is
            // inclusive on every side and independent of which corner holds the smaller
            // coordinate; the lower-right corner is not read.
            return min(rectangle.VertexUpperLeft.x, rectangle.VertexUpperRight.x) <= point.x
                && point.x <= max(rectangle.VertexUpperLeft.x, rectangle.VertexUpperRight.x)
                && min(rectangle.VertexUpperLeft.y, rectangle.VertexLowerLeft.y) <= point.y
                && point.y <= max(rectangle.VertexUpperLeft.y, rectangle.VertexLowerLeft.y);
        }
        //*******
        //***  根据两点计算连线与水平方向的夹角（弧度）
        //*******/

        public static Double GetAngle(V3d point1, V3d point2)
        {           
            // Absolute differences put both arguments in the first quadrant, so the result is the
            // unsigned angle to the horizontal in radians, from 0 to pi/2, whatever the point
            // order; for example (0,0) and (1,1) give pi/4.
            return Math.Atan2(Math.Abs(point1.y - point2.y), Math.Abs(point1.x - point2.x));
        }

        /**
          * 已知两点 b、c 和一个顶点 a，求两边的夹角的度数的方法
          */

        public static Double Angle(V3d c, V3d a, V3d b)
        {
            // Each ray's direction comes from Math.Atan of its slope, which folds opposite
            // directions together: b at (1,1) or (-1,-1) from a both give 45. A vertical ray is
            // set to +90 or -90 by the sign of its y difference, and a point equal to a falls into
            // the -90 branch.
            double deta_x = b.x - a.x;
            double deta_y = b.y - a.y;
            double angel;
            if (deta_x != 0.0)
            {
                angel = LineMath.ToDegrees(Math.Atan(deta_y / deta_x));
            }
            else if (deta_y > 0.0)
            {
                angel = 90.0;
            }
            else
            {
                angel = -90.0;
            }

            deta_x = c.x - a.x;
            deta_y = c.y - a.y;
            double angel2;
            if (deta_x != 0.0)
            {
                angel2 = LineMath.ToDegrees(Math.Atan(deta_y / deta_x));
            }
            else if (deta_y > 0.0)
            {
                angel2 = 90.0;
            }
            else
            {
                angel2 = -90.0;
            }
            // Returns the direction of a to b minus that of a to c on the same scale, so the sign
            // follows the order of the two atan values rather than a turning direction; for
            // a=(0,0), b=(0,1), c=(1,0) the result is 90 - 0 = 90.
            return angel - angel2;
        }

        /// <summary>
        /// 计算两点之间的距离
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static Double P2PDistance(V3d point1, V3d point2)
        {
            Double disX = (point2.x - point1.x) * (point2.x - point1.x);
            Double disY = (point2.y - point1.y) * (point2.y - point1.y);

            return Math.Sqrt((disX + disY));
        }
        /// <summary>
        /// 考虑重叠
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="d"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public static V3d GetLineIntersect_考虑重叠(V3d a, V3d b, V3d c, V3d d, double rc = 1e-8)
        {
            // Shared endpoints are checked first because GetLineIntersect rejects them: a shared
            // point makes one of its areas zero and the product test returns null. Checks run a-c,
            // a-d, b-c, b-d, so a is returned when both ends of ab coincide with cd.
            if (a.is重叠(c, rc))
            {
                return a;
            }
            if (a.is重叠(d, rc))
            {
                return a;
            }
            if (b.is重叠(c, rc))
            {
                return b;
            }
            if (b.is重叠(d, rc))
            {
                return b;
            }
            return GetLineIntersect(a, b, c, d, rc);
        }
        
        //*******
        //***  计算两条线段的交点，不相交时返回null
        //***  端点重叠的情况由另外一个方法处理
        //*******/
        public static V3d GetLineIntersect(V3d a, V3d b, V3d c, V3d d, double rc = 1e-8)
        {
            // areaAbc and areaAbd are twice the signed areas of triangles abc and abd; their
            // product is negative only when c and d lie strictly on opposite sides of the line
            // through a and b, so a zero product (an endpoint on that line, or a degenerate
            // segment) returns null.
            double areaAbc = (a.x - c.x) * (b.y - c.y) - (a.y - c.y) * (b.x - c.x);
            double areaAbd = (a.x - d.x) * (b.y - d.y) - (a.y - d.y) * (b.x - d.x);
            if (areaAbc * areaAbd >= 0.0)
            {
                return null;
            }
            double areaCda = (c.x - a.x) * (d.y - a.y) - (c.y - a.y) * (d.x - a.x);
            // areaCdb is derived from the three areas already computed instead of a fourth cross
            // product. The -rc margin in the next test means a and b must lie on opposite sides of
            // cd by more than rc in the product, so near-touching cases also return null.
            double areaCdb = areaCda + areaAbc - areaAbd;
            if (areaCda * areaCdb >= 0.0 - rc)
            {
                return null;
            }
            // t is the fraction of the way from a to b. Example: a=(0,0), b=(2,0), c=(1,-1),
            // d=(1,1) give areaAbc=-2, areaAbd=2, areaCda=2, areaCdb=-2, so t = 2/4 = 0.5 and the
            // point is (1,0).
            double t = areaCda / (areaAbd - areaAbc);
            double dx = t * (b.x - a.x);
            double dy = t * (b.y - a.y);
            return new V3d(a.x + dx, a.y + dy);
        }
        //*******
        //***  取一条线段与多边形的第一个交点
        //*******/

        public static V3d GetLineIntersectOne(V3d[] ps, V3d a, V3d b, Double rc = 1e-8)
        {
            // Edges are consecutive vertex pairs, so the closing edge from the last vertex back to
            // the first is tested only if the array repeats the first vertex; fewer than two
            // vertices return null. The first hit in vertex order is returned, not the one nearest
            // a.
            for (int i = 1; i < ps.Length; i++)
            {
                V3d v = ps[i - 1];
                V3d v2 = ps[i];
                V3d node = GetLineIntersect(a, b, v, v2, rc);
                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }

        //*******
        //***  取一条线段与多边形的第一个交点，输出相交边的两个端点 l1、l2
        //*******/

        public static V3d GetLineIntersectOne_OutLine(V3d[] ps, V3d a, V3d b, out V3d l1, out V3d l2, double rc = 1e-8)
        {
            // l1 and l2 are set before each test, so on a hit they are that edge's ends, and on
            // null they hold the last edge tried, or stay null with fewer than two vertices.
            l1 = null;
            l2 = null;
            for (int i = 1; i < ps.Length; i++)
            {
                V3d v = ps[i - 1];
                V3d v2 = ps[i];
                l1 = v;
                l2 = v2;
                V3d node = GetLineIntersect(a, b, v, v2, rc);
                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }
        /// <summary>
        /// 取一条与多边形相交的线段，交点数组
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public static List<V3d> GetLineIntersect(V3d[] ps, V3d a, V3d b, Double rc = 1e-8)
        {
            List<V3d> Vs = new List<V3d>();
            for (int i = 1; i < ps.Length; i++)
            {
                V3d v1 = ps[i - 1];
                V3d v2 = ps[i];
                V3d v = GetLineIntersect(a, b, v1, v2, rc);
                if (v != null)
                {
                    // Each crossing edge yields one point, in edge order, and its tag keeps that
                    // edge's two vertices so callers can tell which side was crossed.
                    v.tag = new List<V3d>() { v1, v2 };
                    Vs.Add(v);
                }
            }
            return Vs;
        }


        //*******
        //***  返回一条直线与一个多边形的第一个交点
        //*******/
        /// <summary>
        /// 返回一条直线与一个多边形的第一个交点
        /// </summary>
        /// <param name="dbx"></param>
        /// <param name="linev1"></param>
        /// <param name="linev2"></param>
        /// <returns></returns>
        public static V3d PointToPolygonIntersect(V3d[] dbx, V3d linev1, V3d linev2)
        {
            for (int i = 1; i < dbx.Length; i++)
            {
                // GisBool.LineCross screens each edge before the point is computed; the edge is
                // passed as a,b and the line as c,d to GetLineIntersect.
                if (!global::GisMath.GisBool.LineCross(new V3d[] { dbx[i - 1], dbx[i] }, new V3d[] { linev1, linev2 }))
                {
                    continue;
                }
                V3d v = GetLineIntersect(dbx[i - 1], dbx[i], linev1, linev2, 1e-08);
                if (v != null)
                {
                    return v;
                }
            }
            return null;
        }
        /// <summary>
        /// 直接出所有交点
        /// </summary>
        /// <param name="pols"></param>
        /// <param name="linev1"></param>
        /// <param name="linev2"></param>
        /// <returns></returns>
        public static List<V3d> PointToPolygonsIntersects(List<List<V3d>> pols, V3d linev1, V3d linev2)
        {
            List<V3d> vds = new List<V3d>();
            // Results are concatenated polygon by polygon without merging, so a location on two
            // polygons can appear twice.
            foreach (List<V3d> item in pols)
            {
                vds.AddRange(PointToPolygonIntersects(item, linev1, linev2));
            }
            return vds;
        }
        /// <summary>
        /// 增加交点的返回
        /// </summary>
        /// <param name="dbx"></param>
        /// <param name="linev1"></param>
        /// <param name="linev2"></param>
        /// <returns></returns>
        public static List<V3d> PointToPolygonIntersects(List<V3d> dbx, V3d linev1, V3d linev2)
        {           
            // Each hit's tagDis is ff, the length up to the current edge's start vertex, plus the
            // distance from that vertex to the hit.
            double ff = 0;
            List<V3d> vff = new List<V3d>();
            for (int i = 1; i < dbx.Count; i++)
            {
                V3d P = null;
                // A zero bulge on the start vertex marks a straight edge to dbx[i]; a nonzero
                // bulge makes the edge an arc, handled through the center and radius from
                // Cal.DistanceAngleBulge.
                if (dbx[i - 1].bulge == 0)
                {
                    P = GetLineIntersect(dbx[i - 1], dbx[i], linev1, linev2, 1e-8); //GetLineIntersect方法的返回值不为null即表示两线段相交
                }
                else
                {
                    V3d p = dbx[i - 1];
                    V3d v2 = dbx[i];                 

                    BulgePar ret;
                    //计算dBulge，在建立多段线的顶点时需要使用，注意：两个点的顺序不能颠倒，如果顺序不正确则计算的结果将会完全不正确！
                    Cal.DistanceAngleBulge(p, v2, p.bulge, out ret); //首先求出半径，长度，以及凸度与会知道圆心的位置

                    V3d p1, p2;
                    // LineInterCircle takes the squared radius, hence dfR*dfR, and returns the
                    // circle hits lying on the segment linev1-linev2; each is then kept only if
                    // its angle from p about the center falls within the arc's sweep from p to v2,
                    // between 0 and a positive sweep or between a negative sweep and 0.
                    if (LineInterCircle(linev1, linev2, ret.Cen, ret.dfR*ret.dfR, out p1, out p2))   //圆弧与直线相交
                    {
                        double angle = Cal.angle(ret.Cen, p, v2).Degrees;
                        if (p1!=null)
                        {
                            double angle1 = Cal.angle(ret.Cen, p, p1).Degrees;
                            if (angle>0)
                            {
                                if (angle1 >=0 &&angle1<=angle)
                                {
                                    P = p1;
                                }
                            }
                            else
                            {
                                if (angle1 < 0 && angle1 >= angle)
                                {
                                    P = p1;
                                }
                            }
                        }
                        // p2 is tested after p1 and overwrites P, so when both hits lie on the arc
                        // only p2 is recorded for this edge.
                        if (p2 != null)
                        {
                            double angle1 = Cal.angle(ret.Cen, p, p2).Degrees;
                            if (angle > 0)
                            {
                                if (angle1 >= 0 && angle1 <= angle)
                                {
                                    P = p2;
                                }
                            }
                            else
                            {
                                if (angle1 < 0 && angle1 >= angle)
                                {
                                    P = p2;
                                }
                            }
                        }                       
                    }

                }

                //多边形的顶点落在直线上时，有时候会出现交叉不相交
                V3d Pterm = null;
                // With no crossing found, a vertex whose GetPointXJ distance to the line is under
                // 0.01 gives the hit, the start vertex first; only a start-vertex hit sets Pterm,
                // from Cal.Extend of the edge's end and start vertices, and Pterm then replaces
                // the start vertex in Objdat.
                if (P==null)
                {
                    V3d PJ;
                    Double ll = LineMath.GetPointXJ(linev1, linev2, dbx[i - 1],out PJ);

                   
                    if (ll< 0.01)
                    {
                        P = PJ;
                        Pterm = Cal.Extend(dbx[i], dbx[i - 1],1);
                    }
                    else
                    {
                        V3d PJ2;
                        Double ll2 = LineMath.GetPointXJ(linev1, linev2, dbx[i], out PJ2);
                        if (ll2 < 0.01)
                        {
                            P = PJ2;
                        }
                    }
                }

                if (P != null)
                {
                    P.Objdat = dbx[i - 1];
                    if (Pterm!=null)
                    {
                        P.Objdat = Pterm;
                    }
                    P.tagIndex = i;//多边形点序号
                    // A hit within the Distance2 threshold of dbx[0] gets distance 0. Otherwise a
                    // straight edge adds the distance from its start vertex: for polyline
                    // (0,0),(10,0),(10,10), a crossing at (5,0) gets tagIndex 1 and tagDis 5, and
                    // one at (10,5) gets tagIndex 2 and tagDis 10 + 5 = 15.
                    if (Cal.Distance2(P, dbx[0]) < 0.00000001)
                    {
                        P.tagDis = 0;
                    }
                    else
                    {
                        if (dbx[i - 1].bulge == 0)
                        {
                            P.tagDis = ff + Cal.Distance(dbx[i - 1], P);//和第一个点的距离
                        }
                        else
                        {
                            V3d p1, p2, p11;
                            p1 = dbx[i - 1];
                            p2 = P;
                            p11 = dbx[i];
                            BulgePar ret;
                            //计算dBulge，在建立多段线的顶点时需要使用，注意：两个点的顺序不能颠倒，如果顺序不正确则计算的结果将会完全不正确！
                            Cal.DistanceAngleBulge(p1, p11, p1.bulge, out ret); //首先求出半径，长度，以及凸度与会知道圆心的位置

                            // For an arc edge, the angle from the start vertex to the hit,
                            // measured 0 to 360 about the center, is reversed when
                            // dConvexityDegree is negative and then turned into a length as that
                            // fraction of a full turn times ret.dis.
                            double angle = Cal.angle(new V3d(ret.dCenterX, ret.dCenterY), p1, p2).Degrees360;
                            if (ret.dConvexityDegree < 0)
                            {
                                angle = 360 - angle;
                            }

                            double ckll = (angle / 360) * ret.dis;
                            P.tagDis = ff + ckll;

                        }                       
                        
                    }
                    vff.Add(P);
                }
                // ff accumulates the chord length of every edge; an edge with a hit adds its own
                // after the hit is stored.
                ff = ff + Cal.Distance(dbx[i - 1], dbx[i]);
            }
            // Points within 0.0001 of an earlier one are nulled, scanning from the back, so the
            // first occurrence in edge order survives; the nulls are then compacted out.
            for (int i = vff.Count - 1; i >= 0; i--)
            {
                V3d v1 = vff[i];
                for (int j = 0; j < i; j++)
                {
                    if (Cal.Distance(v1, vff[j])<0.0001)
                    {
                        vff[i] = null;;
                    }
                }
            }
            List<V3d> re = new List<V3d>();
            for (int i = 0; i < vff.Count; i++)
            {
                if (vff[i] != null)
                {
                    re.Add(vff[i]);
                }
            }
            return re;
        }



        public static Boolean LineInterCircle(V3d ptStart, V3d ptEnd, V3d ptCenter, double Radius2, out V3d ptInter1,out V3d ptInter2)
        {
            // Projects the center onto the segment's direction: u is the unit direction, e the
            // distance from ptStart to the foot of the perpendicular, and g - f the squared
            // distance from the center to the infinite line, so Radius2 - g + f is the squared
            // half-chord.
            V3d dlt = new V3d();
            dlt.X = ptCenter.X - ptStart.X;
            dlt.Y = ptCenter.Y - ptStart.Y;

            double b = (float)Math.Sqrt((ptEnd.X - ptStart.X) * (ptEnd.X - ptStart.X) + (ptEnd.Y - ptStart.Y) * (ptEnd.Y - ptStart.Y));
            V3d u = new V3d();
            u.X = (ptEnd.X - ptStart.X) / b;
            u.Y = (ptEnd.Y - ptStart.Y) / b;

            double e = dlt.X * u.X + dlt.Y * u.Y;
            double a = 0.00001;

            double f = e * e;
            double g = dlt.X * dlt.X + dlt.Y * dlt.Y;

            // A negative half-chord square means the line misses the circle: both outputs are null
            // and the result is false.
            if ((Radius2 - g + f) < 0)
            {
                ptInter1 = null;ptInter2 = null;
                return false;
            }
            else
            {
                double h = (float)Math.Sqrt(Radius2 - g + f);
                double i = e - h;
                // Each hit at distance e - h or e + h from ptStart is kept only within the segment
                // length b, with a 1e-5 margin; true is still returned when both hits fall outside
                // the segment. Example: ptStart (0,0), ptEnd (10,0), center (5,0), Radius2 9 give
                // e=5, h=3 and hits (2,0) and (8,0).
                if (i > -a && i < b + a)
                {
                    ptInter1 = new V3d();
                    ptInter1.X = ptStart.X + i * u.X;
                    ptInter1.Y = ptStart.Y + i * u.Y;
                }
                else
                {
                    ptInter1 = null;
                }
                i = e + h;
                if (i > -a && i < b + a)
                {
                    ptInter2 = new V3d();
                    ptInter2.X = ptStart.X + i * u.X;
                    ptInter2.Y = ptStart.Y + i * u.Y;
                }
                else
                {
                    ptInter2 = null;
                }
                return true;
            }
        }

        /// <summary>
        /// 求一条直线与一条多段线的交点
        /// </summary>
        /// <param name="dbx"></param>
        /// <param name="linev1"></param>
        /// <param name="linev2"></param>
        /// <param name="dis"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static V3d PointToPolygonIntersect(V3d[] dbx, V3d linev1, V3d linev2, out double dis, out V3d v1, out V3d v2)
        {
            // dis adds the full length of each edge LineCross rejects and, on a hit, the distance
            // from that edge's start to the hit; v1 and v2 return the crossed edge's vertices.
            dis = 0.0;
            v1 = null;
            v2 = null;
            for (int i = 1; i < dbx.Length; i++)
            {
                if (global::GisMath.GisBool.LineCross(new V3d[] { dbx[i - 1], dbx[i] }, new V3d[] { linev1, linev2 }))
                {
                    V3d v = GetLineIntersect(dbx[i - 1], dbx[i], linev1, linev2, 1e-08);
                    if (v != null)
                    {
                        dis += Cal.Distance(dbx[i - 1], v);
                        v1 = dbx[i - 1];
                        v2 = dbx[i];
                        return v;
                    }
                }
                else
                {
                    dis += Cal.Distance(dbx[i - 1], dbx[i]);
                }
            }
            return null;
        }

        public static Boolean IsPolygonIntersect(V3d[] dbx, V3d linev1, V3d linev2)
        {
            for (int i = 1; i < dbx.Length; i++)
            {
                // Only the LineCross screen decides here; no intersection point is computed.
                if (global::GisMath.GisBool.LineCross(new V3d[] { dbx[i - 1], dbx[i] }, new V3d[] { linev1, linev2 }))
                {
                    return true;
                }
            }
            return false;
        }
        public static V3d PointToPolygonIntersectMin(V3d[] dbx, V3d CenV1, V3d v2)
        {
            // PointToPolygonIntersectDisUp returns null when nothing crosses; Min takes the first
            // entry of its sorted list and Max the last.
            List<V3d> aa = PointToPolygonIntersectDisUp(dbx, CenV1, v2);
            if (aa == null)
            {
                return null;
            }
            if (aa.Count != 0)
            {
                return aa[0];
            }
            return null;
        }

        public static V3d PointToPolygonIntersectMax(V3d[] dbx, V3d CenV1, V3d v2)
        {
            // A non-null list from PointToPolygonIntersectDisUp always holds at least one point,
            // so the null check alone guards the last-index access.
            List<V3d> vd = PointToPolygonIntersectDisUp(dbx, CenV1, v2);           
            if (vd == null)
            {                
                return null;
            }
            return vd[vd.Count - 1]; ;
        }

        public static Boolean PointToPolygonIntersect(V3d[] dbx, V3d linev1, V3d linev2,ref List<V3d> vlist)
        {
            // vlist is appended to, not cleared, and the return value says only whether this call
            // added points; each added point's tagIndex is the index of its edge's end vertex.
            int n = 0;
            for (int i = 1; i < dbx.Length; i++)
            {
                if (global::GisMath.GisBool.LineCross(new V3d[] { dbx[i - 1], dbx[i] }, new V3d[] { linev1, linev2 }))
                {
                    V3d v3d = GetLineIntersect(dbx[i - 1], dbx[i], linev1, linev2, 1E-08);
                    if (v3d != null)
                    {
                        n++;
                        v3d.tagIndex = i;
                        vlist.Add(v3d);
                    }
                }
            }
            return n != 0;
        }

        /// <summary>
        /// 基于距离起点的距离返回序列
        /// </summary>
        /// <param name="dbx"></param>
        /// <param name="cenV"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static List<V3d> PointToPolygonIntersectDisUp(V3d[] dbx, V3d cenV, V3d v2)
        {
            List<V3d> vlist = new List<V3d>();
            // vlist starts empty, so the returned list holds exactly this call's hits, ordered by
            // LinqExp.SortSky with a comparison on distance from cenV; null is returned instead of
            // an empty list.
            if (LineMath1.PointToPolygonIntersect(dbx, cenV, v2, ref vlist))
            {
                LinqExp.SortSky(vlist, (V3d a, V3d b) => Cal.Distance(cenV, a) > Cal.Distance(cenV, b));
                return vlist;
            }
            return null;
        }

        /// <summary>
        /// Holds the two endpoint references as given; the segment routines read only their x and
        /// y.
        /// </summary>
        public class Line
        {
            public V3d StartingPoint;//线段的起点坐标
            public V3d EndPoint;//线段的终点坐标
            public Line(V3d StartingPointS, V3d EndPointS)
            {
                StartingPoint = StartingPointS;
                EndPoint = EndPointS;
            }
        }

        //*******
        //***  矩形的定义
        //*******/
        public partial class Rectangle
        {

            public V3d VertexUpperLeft;//矩形左上角坐标点

            public V3d VertexLowerLeft;//矩形左下角坐标点

            public V3d VertexLowerRight;//矩形右下角坐标点

            public V3d VertexUpperRight;//矩形右上角坐标点

            /// <summary>
            /// Stores the corners by reference in the order given; PointInsideTest reads only the
            /// upper-left, upper-right and lower-left corners, while LineRentangleIntersectTest
            /// joins all four in ring order.
            /// </summary>
            public Rectangle(V3d upperLeft, V3d lowerLeft, V3d lowerRight, V3d upperRight)
            {
                VertexUpperLeft = upperLeft;
                VertexLowerLeft = lowerLeft;
                VertexLowerRight = lowerRight;
                VertexUpperRight = upperRight;
            }
        }
    }
}
