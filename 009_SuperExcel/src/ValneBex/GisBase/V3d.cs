/*
 * Represents polygon vertices as V3d points that carry coordinates, per-vertex flags and codes,
 * vector arithmetic, and conversion to text and System.Drawing.Point. It also walks a closed ring
 * of these points through wDat triples of previous, current and next vertex. The walking methods
 * expect the ring to repeat its first vertex as its last entry, so they stop before Count - 1.
 * SetIndex must run first, because GetSN_升序, GetSN_逆序 and fs compare or look up positions through
 * each point's index field. f builds the triples and feeds them to a callback that can stop the
 * walk, and fs starts a second full walk from every vertex.
 */
using CoreSYS;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

namespace ValneBex.GisBase
{
    /// <summary>
    /// Holds one vertex of a ring together with its two neighbours; swap reverses which neighbour
    /// counts as back and which as next.
    /// </summary>
    public class wDat
    {
        public V3d back;
        public V3d curr;
        public V3d next;

        public List<V3d> ps
        {
            get
            {
                // Builds a new list on every read, so adding to or removing from it leaves back,
                // curr and next unchanged.
                return new List<V3d>()
                {
                    back,
                    curr,
                    next
                };

            }
        }
        public static List<V3d> toV3d(List<wDat> ws)
        {

            List<V3d> tmp = new List<V3d>();


            foreach (var w in ws)
            {
                // Only the middle vertex is kept, so a list of triples from f maps back to the
                // ring's vertices in walk order.
                tmp.Add(w.curr);
            }


            return tmp;
        }

        public wDat(V3d back, V3d curr, V3d next)
        {
            this.back = back;
            this.curr = curr;
            this.next = next;


        }

        public void swap()
        {
            V3d tmp;
            // Reverses the walking direction of this triple; curr stays in place.
            tmp = back;

            back = next;
            next = tmp;

        }

    }




    public partial class V3d
    {

        public bool z是否共点 = false;

        public int  z优先级 = 10;

        public bool z是否是交点 = false;

        public bool z是否大角度拐弯 = false;//切线角超过160度

        public bool z是否产生界址点 = false;
        public bool z是否是四至关键点 = false;//简单到四至表
        public List<V3d> tag周围界址点 = null;

        public string z界址点描述;

        public object line_s;
        public object line_e;
        public object Objdat;
        public bool 是否起点 = false;
        public string 发包方编码;
        public string 承包方编码;
        public string 地块编码;
        public int 共用点数 = 0;
        public double x;
        public double y;
        public double z;
        /// <summary>
        /// 获取 p1,p2两个点的 顺序点的的集合 包含2点本身 排除 2边的点
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static List<V3d> GetSN_升序(List<V3d> ps, V3d p1, V3d p2)
        {
            // Collects forward from p1 to p2, wrapping past the ring's end when p2 comes before
            // p1. With 5 distinct points plus the closing copy, p1 = 3 and p2 = 1 give 3, 4, then
            // 0, 1.
            List<V3d> v3ds = new List<V3d>();

            for (int i = 0; i < ps.Count - 1; i++)
            {
                if (ps[i].index >= p1.index)
                {
                    v3ds.Add(ps[i]);
                }

                // When p2 lies ahead of p1, reaching p2 ends the run without wrapping; for p1 = 1
                // and p2 = 3 the result is 1, 2, 3.
                if (ps[i].index == p2.index && p2.index >= p1.index)
                {
                    return v3ds;
                }
            }

            // This second pass is reached only in the wrap case; it takes the ring's start up to
            // p2 and stops at the first index past it.
            for (int i = 0; i < ps.Count - 1; i++)
            {
                if (ps[i].index <= p2.index)
                {
                    v3ds.Add(ps[i]);
                }
                else
                {

                    return v3ds;
                }
            }

            return v3ds;
        }
        /// <summary>
        /// 获取 p1,p2两个点的 顺序点的的集合 包含2点本身 排除 2边的点
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static List<V3d> GetSN_逆序(List<V3d> ps, V3d p1, V3d p2)
        {
            List<V3d> v3ds = new List<V3d>();

            // Mirror of GetSN_升序 that walks backward from the last distinct point. With 5 distinct
            // points, p1 = 1 and p2 = 3 give 1, 0, then 4, 3.
            for (int i = ps.Count - 2; i >= 0; i--)
            {
                if (ps[i].index <= p1.index)
                {
                    v3ds.Add(ps[i]);
                }

                if (ps[i].index == p2.index && p2.index <= p1.index)
                {
                    return v3ds;
                }
            }

            for (int i = ps.Count - 2; i >= 0; i--)
            {
                if (ps[i].index >= p2.index)
                {
                    v3ds.Add(ps[i]);
                }
                else
                {

                    return v3ds;
                }
            }

            return v3ds;
        }

        public static List<wDat> f(List<V3d> ps, ForFun fun = null, int p = 0)
        {


            List<wDat> ws = new List<wDat>();

         

            List<List<V3d>> tmp = new List<List<V3d>>();

            // Builds one (previous, current, next) triple per distinct vertex, skipping the
            // closing copy. With Count = 6, vertex 0 gets [4, 0, 1] and vertex 4 gets [3, 4, 0].
            for (int i = 0; i < ps.Count - 1; i++)
            {
                int j = 0;
                int j1 = 0;
                int j2 = 0;

                if (i == 0)
                {
                    j = ps.Count - 2;
                    j1 = 0;
                    j2 = 1;
                }
                else if (i == ps.Count - 2)
                {
                    j = ps.Count - 3;
                    j1 = ps.Count - 2;
                    j2 = 0;
                }
                else
                {
                    j = i - 1;
                    j1 = i;
                    j2 = i + 1;
                }
                tmp.Add(new List<V3d>
                {
                    ps[j],
                    ps[j1],
                    ps[j2]

                });

            }

            // Index Count - 1 is the closing copy of vertex 0, so starting there means starting at
            // 0.
            if (p == ps.Count - 1)
                p = 0;
            // Emits triples from p to the end. A callback returning true stops the walk and
            // returns only the triples produced so far.
            for (int i = p; i < tmp.Count; i++)
            {
              

                var tw1 = new wDat(tmp[i][0], tmp[i][1], tmp[i][2]);


                ws.Add(tw1);

                if (fun != null)
                    if (fun(tw1) == true)
                        return ws;

            }

            for (int i = 0; i < p; i++)
            {
                // The triples before p are emitted after the wrap with back and next exchanged.
                var tw1 = new wDat(tmp[i][2], tmp[i][1], tmp[i][0]);



                ws.Add(tw1);
                if (fun != null)
                    if (fun(tw1) == true)
                        return ws;

            }

            return ws;
        }

        public delegate bool ForFun(wDat t);
        public delegate bool ForFun1(wDat t, List<wDat> prev, List<wDat> back);


        public static void fs(List<V3d> ps, ForFun1 fun, int p = 0)
        {
            f(ps, (t) =>
            {

                // Relies on index equalling list position (SetIndex), since it restarts the walk
                // at the current vertex.
                var prev = f(ps, null, t.curr.index);

                var back = CoreSYS.Z.Invertj(prev);

                foreach (var f in back)
                {
                    // Each triple in the second list has its neighbours exchanged before fun
                    // receives both lists.
                    f.swap();
                }

                // Returning true from fun ends the outer walk through f.
                return fun(t, prev, back);

            }, 0);
        }
        public static void SetIndex(List<V3d> vs)
        {
            // Gives each point its list position, including the closing copy at Count - 1, which f
            // maps back to 0.
            for (int i = 0; i < vs.Count; i++)
            {
                vs[i].index = i;
            }
        }

        public int index = 0;
        public string JZDnumS {
            get
            {
                return JZDnum.ToString();
            }
        }

        public bool tagBool = false;

        public int JZDnum = 0;
        public bool tem忽略 = false;
        public List<V3d> tem共点队列 = null;

        public V3d()
        {
        }
        public V3d(V3d v)
        {
            // Copies coordinates only; flags, codes and index keep their defaults.
            this.x = v.x;
            this.y = v.y;
            this.z = v.z;
        }

        /// <summary>
        /// Vector
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>

        public V3d(V3d vector1, V3d vector2)
        {
            // Builds the 2D vector from vector1 to vector2, so (1, 1) to (4, 5) gives (3, 4, 0).
            x = vector2.x - vector1.x;
            y = vector2.y - vector1.y;
            z = 0;

        }
        public double X
        {
            get
            {
                return x;
            }

            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
            }
        }

        public double Z
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }

        public V3d(double x, double y)
        {

            this.x = x;
            this.y = y;
            z = 0;
        }

        public V3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }


        /// <summary>
        /// 以‘,’分隔
        /// </summary>
        /// <param name="s"></param>
        public V3d(string s)
        {
            string[] sa = s.Split(',');
            Debug.Assert(sa.Length > 1, "字符串格式出错");
            x = Convert.ToDouble(sa[0]);
            y = Convert.ToDouble(sa[1]);
            if (sa.Length != 2)
            {
                z = Convert.ToDouble(sa[2]);
            }
            else
            {
                z = 0;
            }

        }

        /// <summary>
        /// return the modal of the vector
        /// </summary>
        /// <returns></returns>
        public double Mode()
        {
            // Euclidean length; (3, 4, 0) gives 5.
            double T = x * x + y * y + z * z;

            T = Math.Sqrt(T);
            return T;
        }

        public V3d Subtract2D(V3d v)
        {
            // The z values of both points are ignored, and the result always lies in the plane.
            return new V3d(x - v.x, y - v.y, 0);
        }

        /// <summary>
        /// 叉乘
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public V3d crossProduct(V3d v)
        {
            // Right-handed cross product: (1, 0, 0) × (0, 1, 0) = (0, 0, 1).
            return new V3d(
            y * v.z - z * v.y,
            z * v.x - x * v.z,
            x * v.y - y * v.x);
        }


        public static V3d operator +(V3d P1, V3d P2)
        {
            return new V3d(P1.x + P2.x, P1.y + P2.y, P1.z + P2.z);
        }

        public static V3d operator -(V3d P1, V3d P2)
        {
            return new V3d(P1.x - P2.x, P1.y - P2.y, P1.z - P2.z);
        }

        public static double operator *(V3d P1, V3d P2)
        {
            return P1.x * P2.x + P1.y * P2.y + P1.z * P2.z;
        }

        public static double operator *(V3d P1, double k)
        {
            // Returns the scalar k·(x + y + z), so (1, 2, 3) * 2 = 12.
            return P1.x * k + P1.y * k + P1.z * k;
        }

        public static V3d operator /(V3d P1, double k)
        {
            // Follows IEEE double rules, so dividing by 0 yields infinities or NaN rather than
            // throwing.
            return new V3d(P1.x / k, P1.y / k, P1.z / k);
        }

        public override string ToString()
        {
            // Produces "x,y,z JZDnum", for example "1,2,0 7".
            return string.Concat(new object[] {  x.ToString() ,",", y.ToString() ,",", z.ToString() ,
                " ", JZDnum });
        }

        public static string ToStringS2D(V3d[] vs)
        {
            string res = "";
            foreach (var p in vs)
            {
                res += p.ToString2D() + " ";
            }
            // Drops the trailing space; an empty array returns "".
            if (res.Length > 0)
                res = res.Substring(0, res.Length - 1);
            return res;
        }

        public string ToString2D()
        {
            return x.ToString() + "," + y.ToString();
        }

        public static Point[] ToPoints(V3d[] vs)
        {
            Point[] ps = new Point[vs.Length];

            for (int i = 0; i < vs.Length; i++)
            {
                ps[i] = ToPoint(vs[i]);
            }

            return ps;
        }
        public static Point ToPoint(V3d v)
        {
            // The int casts truncate toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
            return new Point((int)v.x, (int)v.y);
        }
    }




}
