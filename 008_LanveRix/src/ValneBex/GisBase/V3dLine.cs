/*
 * Holds one segment between points p1 and p2, together with many public tag fields that other code
 * fills in and reads back. The length, the x and y extents and the midpoint come from the two
 * points, and static helpers fold these values over a list of segments. 朝向四至 sorts the
 * caller-supplied 朝向角度 into a szEnum quadrant, and 是否允许误差 compares two segments through those
 * quadrants. 朝向角度名称 and 走向方位 turn 朝向角度 and 走向角度 into text labels using 15° bands first and 45°
 * bands after. Only the second constructor sets 走向角度, computing it from the two points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanveRix.GisMath;
namespace ValneBex.GisBase
{
    /// <summary>
    /// 方位枚举【2016-11-18 15:41:28】
    /// </summary>
    public enum szEnum
    {
        /// <summary>
        /// Several names share each value, so 北至上, 北 and 北4 all equal 1 and compare equal to each
        /// other.
        /// </summary>
        北至上 = 1, 西至左 = 4, 东至右 = 2, 南至下 = 3,
        // 四至 in the order of the sides, 北 to 西 as 1 to 4, and the same sides under their other names
        北 = 1, 东 = 2, 南 = 3, 西 = 4,
        北4 = 1, 东1 = 2, 南2 = 3, 西3 = 4
    }
    public class V3dLine
    {
        #region  方向判断0

        /// <summary>
        /// 【2016-9-20 08:35:07】线长度
        /// </summary>
        public double Dis
        {
            get
            {
                // Recomputed from p1 and p2 on every read, so moving an endpoint changes it at
                // once.
                return Cal.Distance(p1, p2);
            }
        }

        /// <summary>
        /// 线集合的总长度
        /// </summary>
        /// <param name="ls"></param>
        /// <returns></returns>
        public static double Distance(List<V3dLine> ls)
        {
            // Starts at 0, so an empty list gives 0; Distance and GetDisCout add up the same
            // per-line Dis values.
            double rv = 0;
            foreach (var s in ls)
            {
                rv += s.Dis;
            }
            return rv;
        }
        /// <summary>
        /// 【2016-8-24 12:54:39】获取长度
        /// </summary>
        /// <param name="ls"></param>
        /// <returns></returns>
        public static double GetDisCout(List<V3dLine> ls)
        {
            double dis = 0;
            foreach (var s in ls)
            {
                dis += s.Dis;
            }
            return dis;
        }

        /// <summary>
        /// Each read builds a new two-item list, so changing that list leaves p1 and p2 as they
        /// are; lines does the same.
        /// </summary>
        public List<V3d> ps { get { return new List<V3d>() { p1, p2 }; } }
        public List<V3d> lines { get { return new List<V3d>() { p1, p2 }; } }

        /// <summary>
        /// 求最小的X值
        /// </summary>
        /// <returns></returns>
        public double GetMinX()
        {
            // When the two x values are equal, p2's value is returned, which is the same number.
            if (this.p1.x < this.p2.x)
                return this.p1.x;
            else
                return this.p2.x;
        }
        /// <summary>
        /// 求最大的X值
        /// </summary>
        /// <returns></returns>
        public double GetMaxX()
        {
            if (this.p1.x > this.p2.x)
                return this.p1.x;
            else
                return this.p2.x;
        }
        /// <summary>
        /// 求最小的Y值
        /// </summary>
        /// <returns></returns>
        public double GetMinY()
        {
            if (this.p1.y < this.p2.y)
                return this.p1.y;
            else
                return this.p2.y;
        }
        /// <summary>
        /// 求最大的Y值
        /// </summary>
        /// <returns></returns>
        public double GetMaxY()
        {
            if (this.p1.y > this.p2.y)
                return this.p1.y;
            else
                return this.p2.y;
        }
        /// <summary>
        /// 求最小的X值
        /// </summary>
        /// <returns></returns>
        public static double GetMinX(List<V3dLine> ls)
        {
            // NaN stands for "nothing seen yet", so an empty list returns NaN; for lines whose
            // minimum x values are 3, 1 and 2 the result is 1.
            double rv = double.NaN;
            foreach (var s in ls)
            {
                var lineMinX = s.GetMinX();
                if (double.IsNaN(rv))
                {
                    rv = lineMinX;
                }
                else
                {
                    if (rv > lineMinX) rv = lineMinX;
                }
            }
            return rv;
        }
        /// <summary>
        /// 求最大的X值
        /// </summary>
        /// <returns></returns>
        public static double GetMaxX(List<V3dLine> ls)
        {
            // Same NaN-seeded scan as GetMinX(List), keeping the largest per-line maximum.
            double rv = double.NaN;
            foreach (var s in ls)
            {
                var lineMaxX = s.GetMaxX();
                if (double.IsNaN(rv))
                {
                    rv = lineMaxX;
                }
                else
                {
                    if (rv < lineMaxX) rv = lineMaxX;
                }
            }
            return rv;
        }
        /// <summary>
        /// 求最小的Y值
        /// </summary>
        /// <returns></returns>
        public static double GetMinY(List<V3dLine> ls)
        {
            // Same scan over per-line minimum y values; an empty list returns NaN.
            double rv = double.NaN;
            foreach (var s in ls)
            {
                var lineMinY = s.GetMinY();
                if (double.IsNaN(rv))
                {
                    rv = lineMinY;
                }
                else
                {
                    if (rv > lineMinY) rv = lineMinY;
                }
            }
            return rv;
        }
        /// <summary>
        /// 求最大的Y值
        /// </summary>
        /// <returns></returns>
        public static double GetMaxY(List<V3dLine> ls)
        {
            // Same scan over per-line maximum y values; an empty list returns NaN.
            double rv = double.NaN;
            foreach (var s in ls)
            {
                var lineMaxY = s.GetMaxY();
                if (double.IsNaN(rv))
                {
                    rv = lineMaxY;
                }
                else
                {
                    if (rv < lineMaxY) rv = lineMaxY;
                }
            }
            return rv;
        }
        /// <summary>
        /// 获取两点间的中点(或去多一点)按照比例
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="bl"></param>
        /// <returns></returns>
        public static V3d GetCen(V3d p1, V3d p2, double bl = 0.5)
        {
            // The offset handed to Cal.Extend is the point distance scaled by bl and negated; for
            // points 10 apart with bl 0.5 it is -5.
            double dis = Cal.Distance(p1, p2);
            return Cal.Extend(p1, p2, -(dis * bl));
        }
        /// <summary>
        /// 求两线交点
        /// </summary>
        /// <returns></returns>
        public V3d Intersect(V3dLine l)
        {
            // The other line's points go in first, and the tolerance is fixed at 1e-08.
            return LineMath1.GetLineIntersect(l.p1, l.p2, this.p1, this.p2, 1e-08);
        }


        /// <summary>
        /// 【2016-9-18 13:43:03】测试中断中点
        /// </summary>
        public V3d cen { get { return GetCen(p1, p2); } }
        /// <summary>
        /// Takes the point at ratio bl along the line, then passes p1, that point, ExpDis and 旋转角度
        /// (read as degrees) to Cal.RotateExtend. 旋转角度 stays 0 unless the second constructor was
        /// given one.
        /// </summary>
        public V3d GetSZtest(double ExpDis, double bl = 0.5)
        {
            V3d a = GetCen(p1, p2, bl);
            return Cal.RotateExtend(p1, a, ExpDis, Angle.FromDegrees(旋转角度));
        }
        public V3d GetSZtest(double ExpDis, out List<V3d> ps, double bl = 0.5)
        {
            V3d a = default(V3d); V3d r = default(V3d);

            // The out list always holds the ratio point first and the returned point second.
            ps = new List<V3d>();
            a = GetCen(p1, p2, bl);
            r = Cal.RotateExtend(p1, a, ExpDis, Angle.FromDegrees(旋转角度));
            ps.Add(a);
            ps.Add(r);
            return r;
        }
        /// <summary>
        /// 方位角
        /// </summary>
        public szEnum 朝向四至
        {
            get
            {
                // With ds at 0 the band edges are exact: [225,315) 南至下, [135,225) 西至左, [45,135)
                // 北至上. Everything else, including angles below 0, at or above 315, or NaN, stays
                // 东至右. For example, 200 fails the first test and falls in [135,225), giving 西至左.
                double ds = 0; szEnum sz = default(szEnum);

                sz = szEnum.东至右;

                if (朝向角度 >= 225 + ds && 朝向角度 < 315 - ds)
                { sz = szEnum.南至下; }
                else if (朝向角度 >= 135 - ds && 朝向角度 < 225 + ds)
                { sz = szEnum.西至左; }
                else if (朝向角度 >= 45 + ds && 朝向角度 < 135 - ds)
                { sz = szEnum.北至上; }

                return sz;
            }
        }

        /// <summary>
        /// 【2016-9-5 10:25:59】法向的判断是否允许容差
        /// </summary>
        /// <param name="sz"></param>
        /// <returns></returns>
        public bool 是否允许误差(V3dLine sz)
        {
            // d caps how far apart the two angles may be, and ps is a 5° margin below each
            // quadrant's lower edge. A matching quadrant returns true straight away.
            double d = 45; double ps = 5;

            if (sz.朝向四至 == 朝向四至)
            { return true; }

            // The difference is taken without wrapping at 360, so 10 and 300 differ by 290 and
            // give false.
            if (System.Math.Abs(sz.朝向角度 - 朝向角度) > d)
            {
                return false;
            }

            // Only four ordered quadrant pairs pass here, with sz's quadrant first and this line's
            // second. For sz at 50 (北至上) and this line at 42 (东至右), the gap is 8 and 42 > 40, so
            // the result is true. With the roles swapped, the call falls through to false.
            if (sz.朝向四至 == szEnum.北至上)
            {
                if (朝向四至 == szEnum.东至右)
                {
                    if (朝向角度 > 45 - ps)
                    { return true; }
                }
            }

            if (sz.朝向四至 == szEnum.东至右)
            {
                if (朝向四至 == szEnum.南至下)
                {
                    if (朝向角度 > 315 - ps)
                    { return true; }
                }
            }

            if (sz.朝向四至 == szEnum.南至下)
            {
                if (朝向四至 == szEnum.西至左)
                {
                    if (朝向角度 > 225 - ps)
                    { return true; }
                }
            }

            if (sz.朝向四至 == szEnum.西至左)
            {
                if (朝向四至 == szEnum.北至上)
                {
                    if (朝向角度 > 135 - ps)
                    { return true; }
                }
            }

            return false;
        }

        /// <summary>
        /// 朝向角度名称
        /// </summary>
        public string 朝向角度名称
        {
            get
            {
                // The labels here don't follow 朝向四至's buckets; for example, 90 gives "南至下" here
                // but 北至上 there. The first four tests use open bands 15° either side of 90, 180,
                // 270 and 0/360, so 100 gives "南至下".
                double n = 0;

                n = 15;
                if (朝向角度 > 90 - n && 朝向角度 < 90 + n)
                    return "南至下";
                if (朝向角度 > 180 - n && 朝向角度 < 180 + n)
                    return "西至左";
                if (朝向角度 > 270 - n && 朝向角度 < 270 + n)
                    return "北至上";
                if (朝向角度 < n || 朝向角度 > 360 - n)
                    return "东至右";

                // Whatever the 15° bands miss, including their exact edges such as 75, is matched
                // against 45, 135 and 225 in turn. So 75 gives "东北至", and 300 falls through to
                // "西北至".
                n = 45;
                if (System.Math.Abs(朝向角度 - 45) < n)
                { return "东北至"; }
                if (System.Math.Abs(朝向角度 - 135) < n)
                { return "东南至"; }
                if (System.Math.Abs(朝向角度 - 225) < n)
                { return "西南至"; }

                return "西北至";
            }

        }

        /// <summary>
        /// 获取走向方位
        /// </summary>
        public string 走向方位
        {
            get
            {
                // Same band scheme as 朝向角度名称 but applied to 走向角度 with its own labels, so 走向角度 100
                // gives "东至右" and 0 gives "南至下".
                double n = 0;
                n = 15;
                if (走向角度 < 90 + n && 走向角度 > 90 - n)
                { return "东至右"; }
                if (走向角度 < 180 + n && 走向角度 > 180 - n)
                { return "北至上"; }
                if (走向角度 < 270 + n && 走向角度 > 270 - n)
                { return "西至左"; }
                if (走向角度 < n || 走向角度 > 360 - n)
                { return "南至下"; }

                // The diagonal fallback maps 135 to "西北至" and leaves "东南至" for what remains, such
                // as 300.
                n = 45;
                if (System.Math.Abs(走向角度 - 45) < n)
                { return "东北至"; }
                if (System.Math.Abs(走向角度 - 135) < n)
                { return "西北至"; }
                if (System.Math.Abs(走向角度 - 225) < n)
                { return "西南至"; }

                return "东南至";
            }

        }

        /// <summary>
        /// 重写toString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // 优先级 is concatenated into the format text. The placeholders then take the quadrant
            // name, Dis to five decimals, both lists joined by ListToText, the 四至 text and 所属四至.
            return string.Format("优先级" + 优先级.ToString() + "\t方向为{0}\t长\t{1:F5}\t{2}\t线内\t{3}\t{4}\t所属四至\t{5}", 朝向四至, Dis, CoreSYS.ListCounter.ListToText<string>(this.线外地物, "", ""), CoreSYS.ListCounter.ListToText<string>(this.线内地物, "", ""), this.四至, this.所属四至);
        }
        #endregion
        #region   自有属性方法

        /// <summary>
        /// 【2016-8-24 13:05:47】四至
        /// </summary>
        public string 四至
        {
            // A null 线外地物 gives an empty string; otherwise the joined list text is returned with
            // every "四至" removed.
            get { if (this.线外地物 == null)return ""; return CoreSYS.ListCounter.ListToText<string>(线外地物, "", "").Replace("四至", "");
            }
        }


        /// <summary>
        /// 【2016-8-24 13:05:54】邻接
        /// </summary>
        public string 邻接S
        {
            get
            {
                string s;
                if (邻接)
                { s = "邻接"; }
                else { s = ""; }

                return s;
            }
        }


        /// <summary>
        /// 【2016-8-31 10:47:20】共线
        /// </summary>
        public string 共线S
        {
            get
            {
                // Returns the same "邻接" text as 邻接S, so the two properties can't be told apart by
                // their text.
                string s;
                if (共线)
                {
                    s = "邻接";
                }
                else { s = ""; }
                return s;

            }
        }
        #endregion
        #region 连接线点集合
        /// <summary>
        /// 线集合转换为连续节点集合
        /// </summary>
        /// <param name="ls"></param>
        /// <returns></returns>
        public static List<V3d> LinesToPolyline(List<V3dLine> ls)
        {
            // Takes each line's p1 and then the last line's p2, so n lines give n+1 points; for
            // A→B, B→C the result is A, B, C. This only traces a path when each line starts where
            // the previous one ends, because the inner p2 values are never read.
            List<V3d> rv = new List<V3d>();
            if (ls.Count == 0) { return rv; };

            for (int i = 0; i < ls.Count; i++)
            {
                rv.Add(ls[i].p1);
            }
            rv.Add(ls.Last().p2);
            return rv;
        }
        #endregion
        /// <summary>
        /// 是否含共线
        /// </summary>
        /// <param name="line"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool 是否共线(V3dLine line, double rc = 0.0001)
        {
            // Delegates to the static overload with this line as l1.
            return 是否共线(this, line, rc);
        }
        public static bool 是否共线(V3dLine l1, V3dLine l2, double rc = 0.0001)
        {
            // Two lines match only when both endpoints coincide within rc (inclusive), in the same
            // or reversed order. For example, (0,0)-(1,0) against (1,0)-(0,0) passes the second
            // test. Lines that overlap but have different endpoints return false.
            if ((Cal.Distance(l1.p1, l2.p1) <= rc) && (Cal.Distance(l1.p2, l2.p2) <= rc))
            { return true; }
            if ((Cal.Distance(l1.p2, l2.p1) <= rc) && (Cal.Distance(l1.p1, l2.p2) <= rc))
            { return true; }
            return false;
        }
        #region 公式计算

        public object jzx;
        public object jzd;
        /// <summary>
        /// 简称
        /// </summary>
        public string tagText;
        /// <summary>
        /// 【2016-8-25 15:14:54】所属四至地物
        /// </summary>
        public string 所属四至;
        /// <summary>
        /// 【2016-9-4 15:34:40】保存的玩意
        /// </summary>
        public string sz四至朝向名称;
        /// <summary>
        /// 优先级
        /// </summary>
        public int 优先级;
        public int intTem;
        /// <summary>
        /// 过路
        /// </summary>
        public double tagCoutDis;
        /// <summary>
        /// 长度
        /// </summary>
        public double tagDis;
        /// <summary>
        /// 例如北北东
        /// </summary>
        public szEnum tagsz;

        /// <summary>
        /// 过了多少个地物
        /// </summary>
        public int tagCout;

        public int n1;
        public int n2;
        /// <summary>
        /// p1 and p2 are public fields, so assigning them directly updates Dis and the extents but
        /// not 走向角度.
        /// </summary>
        public V3d p1;
        public V3d p2;
        public object par;
        public object tagObj;

        /// <summary>
        /// 朝向角度
        /// </summary>
        public double 朝向角度;
        /// <summary>
        /// 【2016-10-13 19:48:23】走向角度
        /// </summary>
        public double 走向角度;

        /// <summary>
        /// 【2016-10-13 19:48:18】旋转角度
        /// </summary>
        public double 旋转角度;
        /// <summary>
        /// 【2016-8-24 13:06:02】线外地物
        /// </summary>
        public List<string> 线外地物;
        /// <summary>
        /// 【2016-8-24 13:06:08】线内地物
        /// </summary>
        public List<string> 线内地物;
        /// <summary>
        /// 【2016-8-24 13:19:29】邻接线
        /// </summary>
        public bool 邻接;
        /// <summary>
        /// 【2016-8-24 13:19:34】共线线
        /// </summary>
        public bool 共线;
        /// <summary>
        /// 【2016-8-31 10:38:24】共线对象
        /// </summary>
        public V3dLine 共线对象;
        /// <summary>
        /// 【2016-9-5 10:39:16】【多方法】四至是内地块的地物
        /// </summary>
        public object 四至外地块;
        /// <summary>
        /// 【2016-9-5 15:52:31】【2方法】上下左右四至是否为地块
        /// </summary>
        public bool 四至是否为地块;
        /// <summary>
        /// 【2016-9-7 21:59:32】【公共】毗邻地块是视线对象
        /// </summary>
        public object 毗邻地块;

        /// <summary>
        /// 【2016-9-20 09:22:20】所在位置，如上右下左
        /// </summary>
        public string 位置;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public V3dLine(V3d p1, V3d p2)
        {
            // This constructor leaves n1, n2 and all three angles at 0, so 朝向四至 reads 东至右 and 走向方位
            // reads "南至下".
            this.线外地物 = new List<string>();
            this.线内地物 = new List<string>();
            this.位置 = "上右下左";
            this.p1 = p1;
            this.p2 = p2;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="n1"></param>
        /// <param name="n2"></param>
        /// <param name="朝向角度"></param>
        /// <param name="旋转角度"></param>
        public V3dLine(V3d p1, V3d p2, int n1, int n2, double 朝向角度 = 0, double 旋转角度 = 0)
        {
            // 朝向角度 and 旋转角度 come from the caller and are not derived from the points.
            this.旋转角度 = 旋转角度;
            // p3 sits straight up the y axis from p1 with z 0, giving a fixed reference direction
            // for the angle that becomes 走向角度.
            V3d p3 = new V3d(p1.x, p1.y + 10, 0);
            走向角度 = Cal.angle(p1, p2, p3).Degrees360;
            this.n1 = n1;
            this.n2 = n2;
            this.朝向角度 = 朝向角度;

            线外地物 = new List<string>();
            线内地物 = new List<string>();
            this.位置 = "上右下左";
            this.p1 = p1;
            this.p2 = p2;
        }
        #endregion
    }
}
