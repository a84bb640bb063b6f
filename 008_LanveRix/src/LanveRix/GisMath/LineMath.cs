/*
 * Two groups of 2D geometry helpers. The first cuts a segment against a grid: Getlist builds the
 * segment and takes its angle from GetAngle. ComputeNode finds where the segment crosses the GridX
 * and GridY values. Orderby then keeps only points inside the grid's bounding box, orders them by
 * distance from the start and drops adjacent exact duplicates. The second group measures shortest
 * distances: GetPointXJ clamps a point's projection onto one segment, and the other overloads take
 * the minimum over consecutive vertex pairs of polylines, groups of polylines or pairs of
 * polylines. Only x and y take part in these calculations.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using System.Windows.Forms;
using System.Linq;
using ValneBex.GisBase;
namespace LanveRix.GisMath
{
    public class LineMath
    {
        //直线类
        public class Line
        {
            public V3d StartingPoint;
            public V3d EndPoint;

            public Line(V3d StartingPointS, V3d EndPointS)
            {
                this.StartingPoint = StartingPointS;
                this.EndPoint = EndPointS;
            }
        }

        //矩形
        public class Rectangle
        {
            public V3d VertexUpperLeft;
            public V3d VertexLowerLeft;
            public V3d VertexLowerRight;
            public V3d VertexUpperRight;
            public Rectangle(V3d VertexUpperLeftS, V3d VertexLowerLeftS, V3d VertexLowerRightS,V3d VertexUpperRightS)
            {
                this.VertexUpperLeft = VertexUpperLeftS;
                this.VertexLowerLeft = VertexLowerLeftS;
                this.VertexLowerRight = VertexLowerRightS;
                this.VertexUpperRight = VertexUpperRightS;
            }
        }
        //求交点
        public static List<V3d> ComputeNode(Line line, List<double> gridX, List<double> gridY, bool XorY, double radians)
        {
            List<V3d> vector3D = new List<V3d>();
            List<double> list = null;
            if (XorY)
            {
                list = gridY;
            }
            else
            {
                list = gridX;
            }
            foreach (double NodeOne in list)
            {
                if (XorY)
                {
                    // The lower bound is strict and the upper bound inclusive, so a grid value
                    // equal to the lower endpoint is not added here; Getlist adds both endpoints
                    // itself.
                    if (Math.Min(line.StartingPoint.y, line.EndPoint.y) < NodeOne && NodeOne <= Math.Max(line.StartingPoint.y, line.EndPoint.y))
                    {
                        if (line.StartingPoint.y == line.EndPoint.y)
                        {
                            //平行或重合的情况
                            vector3D.Add(new V3d(NodeOne, line.StartingPoint.y));
                        }
                        else
                        {
                            // Example: start (0,0), end (2,4), grid line y=2 gives tan = 2, so H =
                            // 2, X1 = 1 and the point is (1,2). Because tan repeats every π, the
                            // start-to-end or end-to-start direction gives the same slope.
                            double H = NodeOne - line.StartingPoint.y;
                            double X1 = H / Math.Tan(radians);
                            V3d NewV3DOne = new V3d(line.StartingPoint.x + X1, line.StartingPoint.y + H);
                            vector3D.Add(NewV3DOne);
                        }
                    }
                }
                else
                {
                    if (Math.Min(line.StartingPoint.x, line.EndPoint.x) < NodeOne && NodeOne <= Math.Max(line.StartingPoint.x, line.EndPoint.x))
                    {
                        if (line.StartingPoint.x == line.EndPoint.x)
                        {
                            //平行或重合的情况
                            vector3D.Add(new V3d(line.StartingPoint.x, NodeOne));
                        }
                        else
                        {
                            // Same example through vertical lines: x=1 gives LengthX = 1 and
                            // LengthY = 2, so the point is (1,2).
                            double LengthX = NodeOne - line.StartingPoint.x;
                            double LengthY = Math.Tan(radians)*LengthX;
                            V3d NewV3DOne = new V3d(line.StartingPoint.x + LengthX, line.StartingPoint.y + LengthY);
                            vector3D.Add(NewV3DOne);
                        }
                    }
                }
            }
            return vector3D;
        }

        //将交点添加链表
        public static void AddNode(List<double> outX, List<double> outY, V3d node)
        {
            for (int i = 0; i < outY.Count; i++)
            {
                if (outX[i] == node.x && outY[i] == node.y)
                {
                    //发现有重复
                    return;
                }
            }
            outX.Add(node.x);
            outY.Add(node.y);
        }
        //合并交点，排序去重
        public static bool Getlist(double x1, double y1, double x2, double y2, List<double> GridX, List<double> GridY, List<V3d> CoorList)
        {
            V3d start = new V3d(x1, y1);
            V3d end = new V3d(x2, y2);
            Line line = new Line(start, end);
            // The box comes from only the first and last grid values. PointInsideTest uses their
            // min and max, so the lists may run in either direction.
            V3d Rpoints1 = new V3d(GridX[0], GridY[0]);
            V3d Rpoints2 = new V3d(GridX[0], GridY[GridY.Count - 1]);
            V3d Rpoints3 = new V3d(GridX[GridX.Count - 1], GridY[GridY.Count - 1]);
            V3d Rpoints4 = new V3d(GridX[GridX.Count - 1], GridY[0]);
            Rectangle rectangle = new Rectangle(Rpoints1, Rpoints2, Rpoints3, Rpoints4);//外接矩形
            double s = 0.0;
            double radians = 0.0;
            GetAngle(start, end, ref radians, ref s);
            List<V3d> line1s = new List<V3d>();//经纬度垂线集合
            List<V3d> line2s = new List<V3d>();//纵向垂线集合
            line1s = ComputeNode(line, GridX, null, false, radians);
            line2s = ComputeNode(line, null, GridY, true, radians);
            CoorList.Add(line.StartingPoint);
            CoorList.AddRange(line1s);
            CoorList.AddRange(line2s);
            CoorList.Add(line.EndPoint);
            // After this call, the start and end points survive only if they lie inside the box;
            // the result is false only when every point was removed.
            Orderby(CoorList, line, rectangle);
            if (CoorList.Count == 0)
            {
                return false;
            }
            return true;
        }
        //交点排序
        public static void Orderby(List<V3d> nodes, Line line, Rectangle rectangle)
        {
            //剔除多余的节点
            for (int i = 0; i < nodes.Count; i++)
            {
                if (!PointInsideTest(rectangle, nodes[i]))
                {
                    nodes.RemoveAt(i);
                    i--;
                }
            }
            //从起点向末端排序
            for (int j = 0; j < nodes.Count; j++)
            {
                // Bubble sort by straight-line distance from the segment start. Along one segment,
                // this orders points from start to end.
                for (int t = 0; t < (nodes.Count - j - 1); t++)
                {
                    if (P2PDistance(line.StartingPoint, nodes[t]) > P2PDistance(line.StartingPoint, nodes[t + 1]))
                    {
                        V3d s = nodes[t];
                        nodes[t] = nodes[t + 1];
                        nodes[t + 1] = s;
                    }

                    //去重
                    if (nodes[t].x == nodes[t + 1].x && nodes[t].y == nodes[t + 1].y)
                    {
                        nodes.RemoveAt(t);
                        t--;
                    }

                }
            }

        }

        //对度数的操作
        public static double ToDegrees(double radians)
        {
            // The factor is 180/π written as a float literal, so the result carries float
            // precision.
            return radians * 57.29578f;
        }

        //对弧度的操作
        public static double ToRadians(double degrees)
        {
            // The factor is π/180 written as a float literal, with the same float-level precision.
            return degrees * 0.01745329f;
        }

        //判断点是否在矩形中
        public static bool PointInsideTest(Rectangle rectangle, V3d point)
        {
            // Bounds are inclusive, so a point lying on an edge or corner of the box counts as
            // inside.
            if ((point.y <= Math.Max(rectangle.VertexUpperLeft.y, rectangle.VertexLowerLeft.y)) && (point.y >= Math.Min(rectangle.VertexUpperLeft.y, rectangle.VertexLowerLeft.y)) && (point.x >= Math.Min(rectangle.VertexUpperLeft.x, rectangle.VertexUpperRight.x)) && (point.x <= Math.Max(rectangle.VertexUpperLeft.x, rectangle.VertexUpperRight.x)))
            { return true; }
            return false;
        }
        //求点到点之间的弧度值，和角度值
        public static void GetAngle(V3d point1, V3d point2, ref double radians, ref double degrees)
        {
            // Atan2 of point1 minus point2 gives the direction from point2 to point1, in the range
            // -π to π. For example, (0,0) and (2,4) give atan2(-4,-2), about -2.03 rad.
            radians = Math.Atan2(point1.y - point2.y, point1.x - point2.x);
            degrees = ToDegrees(radians);
        }
        //求两点之间的距离
        public static double P2PDistance(V3d point1, V3d point2)
        {
            double sum1 = ((point2.x - point1.x) * (point2.x - point1.x));
            double sum2 = ((point2.y - point1.y) * (point2.y - point1.y));
            return (Math.Sqrt(sum1 + sum2));
        }
        //另一种求两点之间的距离
        public static double lineSpace(double x1, double y1, double x2, double y2)
        {
            // The same Euclidean 2D distance as P2PDistance, taking raw coordinates instead of
            // V3d.
            return Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        }
        //点到直线的最短距离垂直点
        public static double GetPointMinDis(V3d a, V3d b, V3d c)
        {
            V3d ok;
            return GetPointXJ(a, b, c, out ok);
        }

        //点到直线的最短距离垂直点
        public static double GetPointMinDis(V3d a, V3d b, V3d c, out V3d ok)
        {
            return GetPointXJ(a, b, c, out ok);
        }

        //点到多线段的最短距离垂直点
        public static double GetPointPolMinDis(List<V3d> vs, V3d point)
        {
            List<double> dis = new List<double>();
            for (int i = 1; i < vs.Count; i++)
            {
                dis.Add(GetPointMinDis(vs[i - 1], vs[i], point));
            }
            if (dis.Count == 0)
            {
                return 0;
            }
            dis.SortSky((a, b) => a > b);//升序
            return dis[0];
        }

        //点到多线段的最短距离垂直点,多线段与点的最短垂距，以及最短的垂直点，多线段在这里是不可交的
        public static double GetPointPolMinDis(List<V3d> vs, V3d point, out V3d ok)
        {
            // A lone vertex is measured directly; an empty list falls through to return 0 with ok
            // null.
            if (vs.Count == 1)
            {
                ok = vs[0];
                return Cal.Distance2(vs[0], point);
            }
            List<V3d> dis = new List<V3d>();
            for (int i = 1; i < vs.Count; i++)
            {
                V3d ok2;
                double sty = GetPointMinDis(vs[i - 1], vs[i], point, out ok2);
                // Storing each distance on its own foot point lets one sort carry the distance and
                // the point together.
                ok2.tagDis = sty;
                dis.Add(ok2);
            }

            ok = null;
            if (dis.Count == 0)
            {
                return 0;
            }
            dis.SortSky((a, b) => a.tagDis > b.tagDis);//升序
            ok = dis[0];
            return dis[0].tagDis;
        }

        //点到多区的最短距离垂直点，点到多区的垂距，多区之间是不可交的,面与点的垂距，垂准点
        public static double GetPointPolMinDis(List<List<V3d>> vs, V3d point)
        {
            List<double> dis = new List<double>();
            for (int i = 0; i < vs.Count; i++)
            {
                dis.Add(GetPointPolMinDis(vs[i], point));
            }
            if (dis.Count == 0)
            {
                return 0;
            }
            dis.SortSky((a, b) => a > b);//升序
            return dis[0];
        }
        //点到直线的最短距离垂直点
        public static double GetPointXJ(V3d a, V3d b, V3d c)
        {
            V3d ok;
            return GetPointXJ(a, b, c, out ok);
        }

        //多边形与多边形的最短距离
        public static LineDisDat 多边形与多边形的最短距离(List<V3d> ps, List<V3d> ps2)
        {
            if (ps.Count == 0 || ps2.Count == 0)
            {
                return null;
            }
            List<LineDisDat> dis = new List<LineDisDat>();
            if (ps.Count == 1)
            {
                dis.Add(线与多边形的最短距离(ps2, ps[0], ps[0]));
            }
            else
            {
                for (int i = 1; i < ps.Count; i++)
                {
                    dis.Add(线与多边形的最短距离(ps2, ps[i - 1], ps[i]));
                }
            }
            dis = dis.Where(t => t != null).ToList();
            dis.SortSky((a, b) => a.dis > b.dis);//升序
            return dis[0];
        }

        //线与多边形的最短距离
        public static LineDisDat 线与多边形的最短距离(List<V3d> ps, V3d a, V3d b)
        {
            if (ps.Count == 0)
            {
                return null;
            }
            List<LineDisDat> dis = new List<LineDisDat>();
            if (ps.Count == 1)
            {
                dis.Add(线与线之间的最短路径(ps[0], ps[0], a, b));
            }
            else
            {
                for (int i = 1; i < ps.Count; i++)
                {
                    dis.Add(线与线之间的最短路径(ps[i - 1], ps[i], a, b));
                }
            }
            dis.SortSky((aa, bb) => aa.dis > bb.dis);//升序
            return dis[0];
        }
        //两线之间最短距离
        public static LineDisDat 线与线之间的最短路径(V3d a1, V3d a2, V3d b1, V3d b2)
        {
            // The segment-to-segment distance is taken as the smallest of the four
            // endpoint-to-other-segment distances, plus the crossing point when the segments cross.
            List<LineDisDat> dis = new List<LineDisDat>()
            {
                new LineDisDat(a1,a2,b1),
                new LineDisDat(a1,a2,b2),
                new LineDisDat(b1,b2,a1),
                new LineDisDat(b1,b2,a2),
            };
            double ux = a2.x - a1.x, uy = a2.y - a1.y;
            double vx = b2.x - b1.x, vy = b2.y - b1.y;
            // c1 and c2 are cross products that tell which side of a1a2 the points b1 and b2 fall
            // on; c3 and c4 do the same for a1 and a2 against b1b2.
            double c1 = ux * (b1.y - a1.y) - uy * (b1.x - a1.x);
            double c2 = ux * (b2.y - a1.y) - uy * (b2.x - a1.x);
            double c3 = vx * (a1.y - b1.y) - vy * (a1.x - b1.x);
            double c4 = vx * (a2.y - b1.y) - vy * (a2.x - b1.x);
            // Both products must be strictly negative, so segments that only touch or overlap are
            // covered by the endpoint entries alone.
            if (c1 * c2 < 0 && c3 * c4 < 0)
            {
                // t is how far along b1b2 the crossing lies. Example: a (0,0)-(2,2) and b
                // (0,2)-(2,0) give c1 = 4 and c2 = -4, so t = 0.5 and the crossing is (1,1).
                double t = c1 / (c1 - c2);
                dis.Add(new LineDisDat(a1, a2, new V3d(b1.x + t * vx, b1.y + t * vy)));
            }
            dis.SortSky((a, b) => a.dis > b.dis);//升序
            return dis[0];
        }

        //点到直线的最短距离垂直点
        public static double GetPointXJ(V3d a, V3d b, V3d c, out V3d ok)
        {
            // Projects c onto AB and clamps the foot of the perpendicular to the segment, so ok
            // always lies between a and b.
            V3d AB = b - a;
            V3d AC = c - a;
            double x;

            //按矢量合成
            x = AB * AC;//向量AB点乘向量AC
            // A negative dot product puts the projection before a, so a is the nearest point.
            if (x < 0) //若向量AC与AB的夹角大于90度
            {
                ok = new V3d(a);
                return LineMath.lineSpace(a.x, a.y, c.x, c.y);
            }
            else
            {
                double d2 = AB * AB;//向量AB点乘向量AB
                // x >= AB·AB means the projection lies at or past b.
                if (x >= d2)
                {
                    // This branch also handles a == b: AB is zero, so x and d2 are both 0 and the
                    // distance is measured to b.
                    ok = new V3d(b);
                    return LineMath.lineSpace(b.x, b.y, c.x, c.y);
                }
                else
                {
                    // Example: a (0,0), b (4,0), c (1,3) gives x = 4 and d2 = 16, so the fraction
                    // is 0.25, ok is (1,0) and the distance is 3.
                    x = x / d2; //AD长度是点乘向量AC到向量AD投影 
                }
            }
            ok = new V3d(a.x + x * AB.x, a.y + x * AB.y, 0);
            //计算结果为垂距
            return LineMath.lineSpace(ok.x, ok.y, c.x, c.y);
        }
        //点到多段线的垂距，垂点
        public static double GetPointXJ(List<V3d> ps, V3d c)
        {
            V3d ok;
            return GetPointXJ(ps, c, out ok);
        }

        //点到多段线的垂距，垂点
        public static double GetPointXJ(List<V3d> ps, V3d c, out V3d ok)
        {
            // With fewer than two vertices no segment is tested, so the result is double.MaxValue
            // and ok stays null, unlike the 0 returned by GetPointPolMinDis.
            ok = null;
            double minD = double.MaxValue;
            for (int i = 1; i < ps.Count; i++)
            {
                V3d a = ps[i - 1];
                V3d b = ps[i];
                V3d ok2;
                double result = GetPointXJ(a, b, c, out ok2);
                // The strict comparison keeps the earliest segment when distances tie.
                if (minD > result)
                {
                    minD = result;
                    ok = ok2;
                }
            }
            return minD;
        }
    }
}
