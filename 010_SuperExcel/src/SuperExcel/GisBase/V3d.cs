/*
 * Holds a mutable point or vector with x, y and z components, vector arithmetic, and per-point
 * flags, codes and lists used when the point is a vertex of a boundary ring. The static helpers
 * treat a list as a closed ring whose last element is never visited, so the real vertices sit at
 * positions 0 to Count-2. GetSN_升序, GetSN_逆序 and fs compare each point's index field with
 * positions, so SetIndex must number the list first. f builds a (previous, current, next) triple
 * for every vertex and walks them from a chosen start. fs runs one such walk inside another,
 * calling its callback per vertex until it returns true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SuperExcel.GisBase;
using SuperExcel.Tool;

namespace SuperExcel.GisBase
{
    public partial class V3d
    {
        public bool z是否共点 = false;

        public int z优先级 = 10;

        public bool z是否是交点 = false;

        public bool z是否大角度拐弯 = false;

        public bool z是否产生界址点;

        public bool z是否是四至关键点 = false;

        public List<V3d> tag周围界址点;

        public string z界址点描述;

        public object line_s, line_e;

        public object Objdat;

        public bool 是否起点;

        public string 发包方编码;
        public string 承包方编码;
        public string 地块编码;

        /// <summary>
        ///  共用点数
        /// </summary>
        public int 共用点数;



        /// <summary>
        /// Leaves every coordinate at 0, and the list fields tag周围界址点 and tem共点队列 stay null until
        /// assigned.
        /// </summary>
        public V3d()
        {
        }


        /// <summary>
        /// Builds the planar difference vector2 minus vector1 with Z forced to 0, e.g. from (1,2)
        /// to (4,6) gives (3,4,0).
        /// </summary>
        public V3d(V3d vector1, V3d vector2)
        {
            X = vector2.X - vector1.X;
            Y = vector2.Y - vector1.Y;
            Z = 0;
        }


        /// <summary>
        /// Backing storage for X, Y and Z; the static helpers read these fields directly.
        /// </summary>
        public double x, y, z;

        public bool tagBool;

        public int JZDnum;

        public bool tem忽略;

        public List<V3d> tem共点队列;

        public int index;

        /// <summary>
        /// JZDnum as text, e.g. 12 gives "12".
        /// </summary>
        public string JZDnumS {
            get {
                return JZDnum + "";
            }
        }

        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
        public double Z { get => z; set => z = value; }


        /// <summary>
        /// Euclidean length of all three components, e.g. (3,4,0) gives 5.
        /// </summary>
        public double Mode()
        {
            return Math.Sqrt(x * x + y * y + z * z);
        }

        /// <summary>
        /// Drops z from both operands, so the result always lies in the plane.
        /// </summary>
        public V3d Subtract2D(V3d v)
        {
            return new V3d(x - v.x, y - v.y, 0.0);
        }

        /// <summary>
        /// Standard right-handed cross product, e.g. (1,0,0) crossed with (0,1,0) gives (0,0,1).
        /// </summary>
        public V3d crossProduct(V3d v)
        {
            return new V3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        }

        public static V3d operator +(V3d P1, V3d P2)
        {
            return new V3d(P1.x + P2.x, P1.y + P2.y, P1.z + P2.z);
        }

        public static V3d operator -(V3d P1, V3d P2)
        {
            return new V3d(P1.x - P2.x, P1.y - P2.y, P1.z - P2.z);
        }

        /// <summary>
        /// 点积(内积积)
        /// </summary>
        /// <param name="P1"></param>
        /// <param name="P2"></param>
        /// <returns></returns>
        public static double operator *(V3d P1, V3d P2)
        {
            return P1.x * P2.x + P1.y * P2.y + P1.z * P2.z;
        }

        public static double operator *(V3d P1, double k)
        {
            return P1.x * k + P1.y * k + P1.z * k;
        }

        public static V3d operator /(V3d P1, double k)
        {
            // Divides each component; with k equal to 0, double arithmetic yields infinities or
            // NaN rather than an exception.
            return new V3d(P1.x / k, P1.y / k, P1.z / k);
        }

        /// <summary>
        /// 获得顺序的序列
        /// 起点，终点都是>=第2个一直到倒数第二个
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public static List<V3d> GetSN_升序(List<V3d> ps, V3d p1, V3d p2)
        {
            List<V3d> ret = new List<V3d>();
            for (int i = 0; i < ps.Count - 1; i++)
            {
                // Relies on index matching list position. While the walk is still before p1
                // nothing is added, so the result starts at p1.
                if (ps[i].index >= p1.index)
                {
                    ret.Add(ps[i]);
                }
                // When p2 lies at or after p1, the run p1..p2 is complete, e.g. p1=1, p2=3 gives
                // [1,2,3].
                if (ps[i].index == p2.index && p2.index >= p1.index)
                {
                    return ret;
                }
            }
            // Reached only when p2 lies before p1: the tail after p1 is done, so the walk wraps to
            // position 0 and adds up to p2, e.g. with vertices 0..4, p1=3, p2=1 gives [3,4,0,1].
            for (int i = 0; i < ps.Count - 1; i++)
            {
                if (ps[i].index <= p2.index)
                {
                    ret.Add(ps[i]);
                }
                else
                {
                    return ret;
                }
            }



            return ret;
        }
        /// <summary>
        ///  逆序 第一个>=
        /// 
        /// 缺点 终点不会被加入
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static List<V3d> GetSN_逆序(List<V3d> ps, V3d p1, V3d p2)
        {
            List<V3d> ret = new List<V3d>();

            // Starts at Count-2 to skip the closing element and walks backwards, e.g. with
            // vertices 0..4, p1=3, p2=1 gives [3,2,1].
            for (int i = ps.Count - 2; i >= 0; i--)
            {
                if (ps[i].index <= p1.index)
                {
                    ret.Add(ps[i]);
                }
                if (ps[i].index == p2.index && p2.index <= p1.index)
                {
                    return ret;
                }
            }
            // Wraps from the back for the case where p2 lies after p1, e.g. p1=1, p2=3 gives
            // [1,0,4,3].
            for (int i = ps.Count - 2; i >= 0; i--)
            {
                if (ps[i].index >= p2.index)
                {
                    ret.Add(ps[i]);
                }
                else
                {
                    return ret;
                }
            }



            return ret;
        }
        /// <summary>
        /// 遍历探测
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="fun"></param>
        public static List<wDat> f(List<V3d> ps, ForFun fun = null, int p = 0)
        {
            List<wDat> os = new List<wDat>();
            //计算夹角
            List<List<V3d>> angos = new List<List<V3d>>();
            // A list with fewer than two elements produces no triples, so f returns an empty list.
            for (int i = 0; i < ps.Count - 1; i++)
            {
                int s1 = 0;
                int curr = 0;
                int s2 = 0;
                // Vertex 0 takes Count-2 as its neighbour instead of the closing element, closing
                // the ring.
                if (i == 0)
                {
                    s1 = ps.Count - 2;
                    curr = 0;
                    s2 = 1;
                }
                else if (i == ps.Count - 2)
                {
                    s1 = ps.Count - 3;
                    curr = ps.Count - 2;
                    s2 = 0;
                }
                else
                {
                    s1 = i - 1;
                    curr = i;
                    s2 = i + 1;
                }

                angos.Add(new List<V3d> { ps[s1], ps[curr], ps[s2] });//{ o1,o2,o3 }    
            }
            // Triples exist only for positions 0 to Count-2, so a start at the closing element's
            // position begins at vertex 0.
            if (p == ps.Count - 1)
            {
                p = 0;
            }
            //正序循环
            for (int i = p; i < angos.Count; i++)
            {
                wDat t = new wDat(angos[i][0], angos[i][1], angos[i][2]);
                os.Add(t);
                if (fun != null)
                {
                    if (fun(t))
                    {
                        return os;
                    }
                }
            }
            //逆序循环
            for (int i = 0; i < p; i++)
            {

                wDat t = new wDat(angos[i][2], angos[i][1], angos[i][0]);
                os.Add(t);
                if (fun != null)
                {
                    if (fun(t))
                    {
                        return os;
                    }
                }
            }
            return os;
        }
        /// <summary>
        /// 
        /// s1 s2也会遍历
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="fun"></param>
        /// <param name="p"></param>
        public static void fs(List<V3d> ps, ForFun1 fun, int p = 0)
        {
            // Runs a full walk of f for each vertex, so n vertices cost about n squared triples.
            f(ps, (t) =>
            {
                //上一个顶点
                List<wDat> os1 = f(ps, null, t.curr.index);
                //下一个顶点
                List<wDat> os = CoreSYS.Z.Invertj<wDat>(os1);
                foreach (var item in os)
                {
                    item.swap();
                }

                // A true result from fun ends the outer walk early.
                return fun(t, os1, os);
            }, 0);
        }

        /// <summary>
        /// Must be rerun after points are inserted, removed or reordered, since the ring helpers
        /// compare index with position.
        /// </summary>
        public static void SetIndex(List<V3d> vs)
        {
            for (int i = 0; i < vs.Count; i++)
            {
                vs[i].index = i;
            }
        }

        public string ToString2D()
        {
            return x + "," + y;
        }
        public override string ToString()
        {
            // JZDnum is appended after a space.
            return x + "," + y + "," + z + " " + JZDnum;
        }

        public static string ToStringS2D(V3d[] vs)
        {
            string t = "";
            for (int i = 0; i < vs.Length; i++)
            {
                var v = vs[i];
                t += v.ToString2D() + " ";
            }
            // Drops the trailing separator; an empty array yields an empty string.
            if (t.Length > 0)
            {
                t = t.Substring(0, t.Length - 1);
            }
            return t;
        }

        public static Point[] ToPoints(V3d[] vs)
        {
            Point[] ps = null;
            ps = new Point[vs.Length];
            for (int i = 0; i < vs.Length; i++)
            {
                ps[i] = ToPoint(vs[i]);
            }
            return ps;
        }


        public static Point ToPoint(V3d v)
        {
            // The int casts truncate toward zero, e.g. (2.7, -1.5) becomes (2, -1).
            return new Point((int)(v.x), (int)(v.y));
        }
    }
}
