/*
 * Walks and annotates point paths whose last list entry is skipped as a repeat of the first, so
 * the list forms a closed ring. V3d holds coordinates, many annotation fields and basic vector
 * arithmetic, while wDat groups a point with its previous and next neighbours. SetIndex should run
 * first so that each point's index equals its list position, because GetSN_升序, GetSN_逆序 and fs
 * choose their start and stop points by that index. f turns the ring into neighbour triples,
 * starting at a chosen position and wrapping around. fs calls f again from every point, so its
 * callback sees each point together with a walk starting there and a reversed copy of that walk.
 */
using ValneBex.CoreSYS;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ValneBex.GisBase
{
    /// <summary>
    /// 线段信息，本组件使用
    /// </summary>
    public partial class wDat
    {
        /// <summary>
        /// 前一点、当前点、下一点
        /// </summary>
        public V3d back, curr, next;
        /// <summary>
        /// Keeps only the middle point of each triple, in list order; an empty input gives an empty
        /// list.
        /// </summary>
        public static List<V3d> toV3d(List<wDat> ws)
        {
            List<V3d> ps = new List<V3d>();
            foreach (wDat w in ws) ps.Add(w.curr);
            return ps;
        }
        /// <summary>
        /// 前一点、当前点、下一点组成的列表
        /// </summary>
        public List<V3d> ps 
        { get
            {
                // A new three-element list is built on each read, so adding to or removing from
                // the result does not change this wDat.
                return new List<V3d> { back,curr,next};
            }  }
        /// <summary>
        /// 交换前一点与下一点的位置
        /// </summary>
        public void swap()
        {
            // Only back and next are exchanged and curr stays in place, so the triple reads in the
            // opposite direction; fs relies on this after reversing a walk.
            V3d v = back;
            back = next;
            next = v;
        }
    }
    /// <summary>
    /// 矢量路径坐标
    /// </summary>
    public partial class V3d
    {
        public V3d Copy() { return new V3d(x, y, z); }
        /// <summary>
        /// 判断是否与某点重叠
        /// </summary>
        /// <param name="v"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool is重叠(V3d v,double rc)
        {
            // Strict less-than, so a distance exactly equal to rc does not count as overlapping.
            if (Cal.Distance2(v, this) < rc) return true;
            return false;
        }
         /// <summary>
         /// 判断两段段是否重叠，方法为判断每段的端点是否重叠
         /// </summary>
         /// <param name="a1"></param>
         /// <param name="a2"></param>
         /// <param name="b1"></param>
         /// <param name="b2"></param>
         /// <returns></returns>
        public static bool isLine重叠(V3d a1,V3d a2,V3d b1,V3d b2,double rc)
        {
            // Either orientation matches, a1 with b1 and a2 with b2 or crossed, so a segment and
            // its reverse count as the same segment.
            if (a1.is重叠(b1, rc) && a2.is重叠(b2, rc)) return true;
            if (a1.is重叠(b2, rc) && a2.is重叠(b1, rc)) return true;
            return false;
        }
        public static bool z是否闭合(List<V3d> vs,double rc=1E-5)
        {
            // A single point is never closed; otherwise only the first and last points are
            // compared under the tolerance.
            if (vs.Count == 1) return false;
            if (Cal.Distance(vs[0],vs[vs.Count-1])<rc) return true;
            return false;
        }
        public static  List<V3d> GetSN_升序(List<V3d> ps,V3d p1,V3d p2)
        {
            List<V3d> vs =new List<V3d>();
            // The first pass runs from the start of the list, skips the closing repeat and
            // collects points from p1 onward. It returns as soon as it reaches p2 at or after p1.
            for(int i = 0; i < ps.Count-1; i++)
            {
                if (ps[i].index >= p1.index) vs.Add(ps[i]);
                if (ps[i].index == p2.index && ps[i].index >= p1.index) return vs;
            }
            // This pass is reached only when p2 lies before p1. It wraps to the start and adds
            // points up to and including p2; with distinct indices 0 to 4, p1=3 and p2=1 give 3,4
            // then 0,1.
            for (int i = 0; i < ps.Count-1; i++)
            {
                if (ps[i].index <= p2.index) vs.Add(ps[i]);
                else return vs;
            }
            return vs;
        }
        public static List<V3d> GetSN_逆序(List<V3d> ps, V3d p1, V3d p2)
        {
            List<V3d> vs = new List<V3d>();
            // This mirrors GetSN_升序 backward from the last distinct point, collecting indices at
            // or below p1 and returning at p2 when p2 is not above p1.
            for (int i = ps.Count - 2; i >= 0; i--)
            {
                if (ps[i].index <= p1.index) vs.Add(ps[i]);
                if (ps[i].index == p2.index && ps[i].index <= p1.index) return vs;
            }
            for (int i = ps.Count - 2; i >= 0; i--)
            {
                // Wrap-around when p2 is above p1: points are added from the end downward while
                // the index stays at or above p2. With distinct indices 0 to 4, p1=1 and p2=3 give
                // 1,0 then 4,3.
                if (ps[i].index >= p2.index) vs.Add(ps[i]);
                else return vs;
            }
            return vs;
        }
        /// <summary>
        /// 遍历所有的点
        /// </summary>
        /// <param name="fun">第一个是正序</param>
        /// <returns></returns>
        public static List<wDat> f(List<V3d> ps, ForFun fun=null,int p=0)
        {
            List<wDat> ws = new List<wDat>();
            List<List<V3d>> vss = new List<List<V3d>>();
            // One triple is built per distinct point. Point 0 takes the last distinct point as its
            // previous neighbour, and the last distinct point takes point 0 as its next. For five
            // entries (0 to 3 plus the repeat) the triples are (3,0,1), (0,1,2), (1,2,3) and
            // (2,3,0).
            for(int i=0;i<ps.Count-1; i++)
            {
                int b=0, c=0, div=0;
                if(i==0)
                {
                    b = ps.Count - 2;
                    c = 0;div = 1;
                }else if(i == ps.Count - 2)
                {
                    b = ps.Count - 3;
                    c = ps.Count-2;div = 0;

                }else 
                {
                    b = i-1;
                    c = i;div = i+1;
                }
                vss.Add(new List<V3d> { ps[b], ps[c], ps[div] });
            }
            // A start at the closing repeat is moved back to position 0, because the repeat has no
            // triple of its own.
            if (p == ps.Count - 1) p = 0;
            #region 正序
            // The forward part runs from p to the end and keeps back, curr, next order. When fun
            // returns true, the walk stops and the returned list still includes the wDat that
            // stopped it.
            for(int i=p;i<vss.Count; i++)
            {
                wDat w = new wDat(vss[i][0], vss[i][1], vss[i][2]); ws.Add(w);
                if ( fun!=null &&fun(w))
                {
                    return ws;
                }
            }
            for (int i=0;i<p;i++)
            {
                // The wrapped part, from 0 up to p, builds each wDat with back and next exchanged
                // compared with the forward part.
                wDat w = new wDat(vss[i][2], vss[i][1], vss[i][0]); ws.Add(w);
                if (fun != null && fun(w))
                {
                    return ws;
                }
            }
            #endregion
            return ws;
        }
        public static void fs(List<V3d> ps,ForFun1 fun, int p = 0)
        {
            // The outer walk starts at position 0. For each point t, ws1 is the walk starting at
            // t's index, which assumes that index equals position, as SetIndex sets it.
            f (ps, t =>
            {
                List<wDat> ws1 = f(ps, null, t.curr.index);
                // ws2 is ws1 passed through Z.Invertj, and then each entry has back and next
                // swapped. A true result from fun stops the outer walk.
                List<wDat> ws2 = CoreSYS.Z.Invertj(ws1);
                foreach (wDat w in ws2) w.swap();
                return fun(t, ws1, ws2);
            }, 0);
        }
        /// <summary>
        /// 将给定的点集，编号
        /// </summary>
        /// <param name="vs"></param>
        public static void SetIndex(List<V3d> vs)
        {
            // The closing repeat also gets a number, the last one, which f maps back to position 0
            // when asked to start there.
            for (int i=0;i<vs.Count;i++)
            {
                vs[i].index = i;
            }
        }
        /// <summary>
        /// 临时的位置编号
        /// </summary>
        public int tagIndex;
        /// <summary>
        /// 是否与其他点是共点
        /// </summary>
        public bool z是否共点;
        /// <summary>
        /// 当前点的点位编号
        /// </summary>
        public string JZDnumS { get { return  JZDnum.ToString(); } }
        /// <summary>
        /// 标注角度
        /// </summary>
        public double tagAngle;
        /// <summary>
        /// 全局点的起始宽度和终止宽度
        /// </summary>
        public double starWidth, endWidth;
        /// <summary>
        /// 路径属性：中间点与前后的两线段为正切的曲线；
        /// 正反两条直线段（即前后两点与中间点成一线）则为：负无穷大
        /// 所有的点之间都可能存在突变，所以两个点之间可以有多个“直线”按顺序添加到图层，最后按“移动点”命令可以移动一个断裂点，达到突变效果。
        /// </summary>
        public double bulge;
        /// <summary>
        /// 此点与下一个点的距离
        /// </summary>
        public double tagDis;

        /// <summary>
        /// 构造函数，两点p1指向p2,p2-p1形成矢量dir
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        public V3d(V3d vector1, V3d vector2)
        {
            // The difference vector2 minus vector1 is stored in x and y, and z is forced to 0, so
            // the result is a planar direction rather than a point. Example: from (1,2) to (4,6)
            // it gives (3,4).
            x = 0; y = 0; z = 0;
            z优先级 = 10;
            if(true)
            {
                x = vector2.x - vector1.x;
                y = vector2.y - vector1.y;
            }
            z = 0;
        }
        /// <summary>
        /// 构造函数，平面坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public V3d(double x, double y)
        {
            z优先级 = 10;
            this.x = x;
            this.y = y;
            z = 0;
        }
        /// <summary>
        /// 绘制优先级
        /// </summary>
        public int z优先级;
        /// <summary>
        /// 本体额外的数据
        /// </summary>
        public object tag;
        /// <summary>
        /// 坐标信息
        /// </summary>
        public double x = 0, y = 0, z = 0;

        /// <summary>
        /// X, Y and Z read and write the public fields directly, so both forms change the same
        /// value; crossProduct uses these properties.
        /// </summary>
        public double X
        {
            get => x; set => x = value;

        }   

        public double Y
        {
            get=> y; set => y = value;
    
        }
        public double Z
        {
            get => z; set => z = value;
          
        }

        public string tagText;
        /// <summary>
        /// 该点是否与其他点共点
        /// </summary>
        public bool z是否是交点;
        /// <summary>
        /// 是否是大角度拐弯点
        /// </summary>
        public bool z是否大角度拐弯;
        /// <summary>
        /// 是否产生界址点
        /// </summary>
        public bool z是否产生界址点;
        /// <summary>
        /// 是否是四至关键点
        /// </summary>
        public bool z是否是四至关键点;
        /// <summary>
        /// （与界址点有关）tag周围界址点
        /// </summary>
        public List<V3d> tag周围界址点;
        /// <summary>
        /// 界址点描述
        /// </summary>
        public string z界址点描述;
        /// <summary>
        /// 对于PDFMakerClass组件：当前点p3与前一点p1相连为线段line_s；与后一点p2相连为线段line_e
        /// </summary>
        public object line_s, line_e;
        /// <summary>
        /// 存储的对应的对象的信息
        /// </summary>
        public object Objdat;
        /// <summary>
        /// 存储的对应的对象的信息
        /// </summary>
        public object jzd;
        public bool tagBool;
        /// <summary>
        /// 对于PDFMakerClass组件：线段最后一点的编号
        /// </summary>
        public int JZDnum;

        /// <summary>
        /// 是否是起点
        /// </summary>
        public bool 是否起点;
        /// <summary>
        /// 发包方编码
        /// </summary>
        public string 发包方编码;
        /// <summary>
        /// 承包方编码
        /// </summary>
        public string 承包方编码;
        /// <summary>
        /// 地块编码
        /// </summary>
        public string 地块编码;
        /// <summary>
        /// 共用点数
        /// </summary>
        public int 共用点数;
        public bool tem忽略;
        public List<V3d> tem共点队列;
        /// <summary>
        /// The position number set by SetIndex; f, fs and both GetSN methods use it to locate start
        /// and stop points.
        /// </summary>
        public int index;
        /// <summary>
        /// 判断与形参v3d的距离是否小于0.0001，是返回true
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        public bool Sameto( V3d vector)
        {
            // Uses a fixed tolerance of 0.0001 through Cal.Distance, whereas is重叠 takes a caller
            // tolerance and uses Cal.Distance2.
            if (Cal.Distance(this, vector) < 0.0001)
            {
                return true;
            }

            return false;
        }
        public double Mode()
        {
            // Euclidean length over all three components; a direction built by the two-point
            // constructor has z of 0, so (3,4) gives 5.
            return Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
        }

        /// <summary>
        /// 矢量的减法，用于两个平面坐标做减法
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public V3d Subtract2D(V3d v)
        {
            return (new V3d(this.x- v.x, this.y- v.y, 0.0));
        }

        /// <summary>
        /// 矢量的叉积，计算线段的方向
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public V3d crossProduct(V3d v)
        {
            // Right-handed cross product. For two planar vectors only the z component is non-zero,
            // and it is positive when v lies counterclockwise of this vector.
            return new V3d(this.Y * v.Z - this.Z * v.Y, this.Z * v.X - this.X * v.Z, this.X * v.Y - this.Y * v.X);
        }

        public static  V3d operator +(V3d P1, V3d P2)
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
            // Returns a scalar equal to (x+y+z)*k; for example, (1,2,3) with k=2 gives 12.
            return P1.x * k + P1.y * k + P1.z * k;
        }

        public static  V3d operator /(V3d P1,double k)
        {
            // Each component is divided by k; a k of 0 follows double arithmetic and yields
            // infinities or NaN instead of throwing.
            return new V3d(P1.x/k, P1.y/k, P1.z/k);
        }

      
      
        public override string ToString()
        {
            // Comma-separated values in the order bulge, x, y, z, JZDnum, with numbers formatted
            // by the current culture.
            return bulge + "," + x + "," + y + "," + z+","+JZDnum;
        }

        public static  string ToStringS2D(V3d[] vs)
        {
            string s = "";
            foreach(V3d v in vs)
            {
                s += v.ToString2D() + ";";
            }
            // Removes the trailing semicolon, so points are separated by ';' and the coordinates
            // within a point by ','.
            s=s.Substring(0, s.Length - 1);
            return s;
        }

        public string ToString2D()
        {
            return x.ToString() + "," + y.ToString();
        }

        public static Point[] ToPoints(V3d[] vs)
        {
            Point[] ps = new Point[vs.Length];
            for(int i=0;i<vs.Length;i++)
            {
                ps[i] = ToPoint(vs[i]);
            }
            return ps;
        }

        public static Point ToPoint(V3d v)
        {
            // The int casts truncate toward zero, so 3.7 becomes 3 and -3.7 becomes -3; z is
            // dropped.
            return new Point((int)v.x, (int)v.y);
        }
    }
}
