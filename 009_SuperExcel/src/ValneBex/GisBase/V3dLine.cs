/*
 * Represents a segment between two points, p1 and p2, and carries data about that segment: its
 * length in the x–y plane, its bounding extremes, direction classes worked out from the stored
 * 朝向角度 and 走向角度 fields, and lists of strings for things outside and inside the line. The angle
 * fields are only read in this code, so they must be set elsewhere before 朝向四至, 是否允许误差 or the
 * label properties give useful results. Static helpers apply the instance methods across a
 * List<V3dLine> or a List<V3d>, and LinesToPolyline turns an ordered chain of segments back into a
 * list of points.
 */
using System;
using System.Collections.Generic;

namespace ValneBex.GisBase
{
    /// <summary>
    /// 地块线
    /// </summary>
    public partial class V3dLine
    {
        /// <summary>
        /// 点的优先级
        /// </summary>
        public int 优先级;

        public int intTem;

        /// <summary>
        /// 相邻距离
        /// </summary>
        public double tagCoutDis;

        /// <summary>
        /// 相邻距离
        /// </summary>
        public double tagDis;

        /// <summary>
        /// 点
        /// </summary>
        public szEnum tagsz;

        public int tagCout;

        /// <summary>
        /// 长度
        /// </summary>
        public double Dis
        {
            get
            {
               
                // Computed on every read from the current p1 and p2, so it follows any later
                // change to either point.
                return V3dLine.Distance(p1, p2);
            }
        }

        /// <summary>
        /// 相邻距离
        /// </summary>
        /// <param name="ls"></param>
        /// <returns></returns>
        public static double Distance(List<V3dLine> ls)
        {
            // Adds up each segment's own length, so the segments do not need to touch; an empty
            // list gives 0.
            double dr = 0;
            foreach (V3dLine item in ls)
            {
                dr += item.Dis;
            }
            return dr;
        }

        /// <summary>
        /// 获取线段距离
        /// </summary>
        /// <param name="ls"></param>
        /// <returns></returns>
        public static double GetDisCout(List<V3dLine> ls)
        {
            // Gives the same sum as Distance(List<V3dLine>).
            double dr = 0;
            foreach (V3dLine item in ls)
            {
                dr += item.Dis;
            }
            return dr;
        }
       
        /// <summary>
        /// 面
        /// </summary>
        public List<V3d> ps
        {
            get
            {
                // A new two-item list is built on each read, so adding to or removing from it does
                // not change p1 or p2.
                return new List<V3d> { p1, p2 };
            }
        }

        /// <summary>
        /// 线
        /// </summary>
        public List<V3d> lines
        {
            get
            {
                return new List<V3d>() { p1, p2 };
            }
        }

        /// <summary>
        /// MinX
        /// </summary>
        /// <returns></returns>
        public double GetMinX()
        {
            // On a tie p2.x is returned, which has the same value as p1.x.
            if (p1.x < p2.x)
            {
                return p1.x;
            }
            return p2.x;
        }

        /// <summary>
        /// MaxX
        /// </summary>
        /// <returns></returns>
        public double GetMaxX()
        {
            if (p1.x > p2.x)
            {
                return p1.x;
            }
            return p2.x;
        }

        /// <summary>
        /// MinY
        /// </summary>
        /// <returns></returns>
        public double GetMinY()
        {
            if (p1.y < p2.y)
            {
                return p1.y;
            }
            return p2.y;
        }

        /// <summary>
        /// MaxY
        /// </summary>
        /// <returns></returns>
        public double GetMaxY()
        {
            if (p1.y > p2.y)
            {
                return p1.y;
            }
            return p2.y;
        }

        #region 						List<V3dLine>
        /// <summary>
        /// MinX
        /// </summary>
        /// <returns></returns>
        public static double GetMinX(List<V3dLine> ls)
        {
            // NaN marks that no value has been taken yet, so an empty list returns NaN rather than
            // 0 or an infinity.
            double tm11 = double.NaN;
            foreach (V3dLine item in ls)
            {
                double tm2 = item.GetMinX();
                // The first item's value becomes the starting minimum and is not compared; each
                // later item only replaces it when it is smaller.
                if (double.IsNaN(tm11))
                {
                    tm11 = tm2;
                    continue;
                }
                if (tm11 > tm2)
                {
                    tm11 = tm2;
                }
            }
            return tm11;
        }
        /// <summary>
        /// MaxX
        /// </summary>
        /// <returns></returns>
        public static double GetMaxX(List<V3dLine> ls)
        {
            double tm11 = double.NaN;
            foreach (V3dLine item in ls)
            {
                double tm2 = item.GetMaxX();
                if (double.IsNaN(tm11))
                {
                    tm11 = tm2;
                    continue;
                }
                if (tm11 < tm2)
                {
                    tm11 = tm2;
                }
            }
            return tm11;
        }
        /// <summary>
        /// MinY
        /// </summary>
        /// <returns></returns>
        public static double GetMinY(List<V3dLine> ls)
        {
            double tm11 = double.NaN;
            foreach (V3dLine item in ls)
            {
                double tm2 = item.GetMinY();
                if (double.IsNaN(tm11))
                {
                    tm11 = tm2;
                    continue;
                }
                if (tm11 > tm2)
                {
                    tm11 = tm2;
                }
            }
            return tm11;
        }
        /// <summary>
        /// MaxY
        /// </summary>
        /// <returns></returns>
        public static double GetMaxY(List<V3dLine> ls)
        {
            double tm11 = double.NaN;
            foreach (V3dLine item in ls)
            {
                double tm2 = item.GetMaxY();
                if (double.IsNaN(tm11))
                {
                    tm11 = tm2;
                    continue;
                }
                if (tm11 < tm2)
                {
                    tm11 = tm2;
                }
            }
            return tm11;
        }
        #endregion

        #region 静态函数

        /// <summary>
        /// 相邻距离
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public static double Distance(List<V3d> vs)
        {
            // Sums the gaps between neighbouring points, so fewer than two points gives 0; for
            // example (0,0),(3,4),(3,10) gives 5 + 6 = 11.
            double d = 0d;
            for (int i = 1; i < vs.Count; i++)
            {
                d += V3dLine.Distance(vs[i - 1], vs[i]);
            }
            return d;
        }

        /// <summary>
        /// 相邻距离
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double Distance(V3d a, V3d b)
        {
            // Only x and y are read, so the length is measured flat in the plane; for example
            // (0,0) to (3,4) gives 5.
            double d1 = (b.x - a.x) * (b.x - a.x);
            double d2 = (b.y - a.y) * (b.y - a.y);
            return System.Math.Sqrt(d1 + d2);
        }

        #endregion


        /// <summary>
        /// 朝向四至
        /// </summary>
        public szEnum 朝向四至
        {
            get
            {
                // With d at 0 the borders are exactly 45, 135, 225 and 315 degrees; a nonzero d
                // would make the north and south bands narrower and the east and west bands wider.
                double d = 0;
                szEnum sz = szEnum.东至右;

                // For example, an angle of 100 falls in [45,135) and gives 北至上, and 200 gives 西至左.
                if (朝向角度 >= 45 + d && 朝向角度 < 135 - d)
                {
                    sz = szEnum.北至上;
                }
                else if (朝向角度 >= 135 - d && 朝向角度 < 225 + d)
                {
                    sz = szEnum.西至左;
                }
                else if (朝向角度 >= 225 + d && 朝向角度 < 315 - d)
                {
                    sz = szEnum.南至下;
                }
                else
                {
                    // Angles at or above 315 and below 45 both map to 东至右; an angle that passes no
                    // test, such as NaN, keeps the starting 东至右.
                    if (朝向角度 >= 315 - d) sz = szEnum.东至右;
                    if (朝向角度 < 45 + d) sz = szEnum.东至右;
                }

                return sz;
            }
        }

        /// <summary>
        /// 是否允许误差
        /// </summary>
        /// <param name="sz"></param>
        /// <returns></returns>
        public bool 是否允许误差(V3dLine sz)
        {
            // d1 is the largest angle difference allowed between two lines in neighbouring bands,
            // and d2 is how close to the band border this line's angle must be.
            double d1 = 45;
            double d2 = 5;

            // Lines in the same band always match, however far apart their angles are.
            if (sz.朝向四至 == this.朝向四至)
            {
                return true;
            }

            // For example, angles of 43 and 100 differ by 57, which is more than 45, so the result
            // is false.
            if (System.Math.Abs(sz.朝向角度 - this.朝向角度) > d1)
            {
                return false;
            }

            // Each of the four checks below accepts only the case where this line lies just under
            // a border and the other line lies in the band above that border; for example, this
            // line at 43 (东至右) and the other at 60 (北至上) gives true, but swapping the two lines
            // gives false.
            if (sz.朝向四至 == szEnum.北至上 && this.朝向四至 == szEnum.东至右 && this.朝向角度 > 45 - d2)
            {
                return true;
            }

            if (sz.朝向四至 == szEnum.东至右 && this.朝向四至 == szEnum.南至下 && this.朝向角度 > 315 - d2)
            {
                return true;
            }

            if (sz.朝向四至 == szEnum.南至下 && this.朝向四至 == szEnum.西至左 && this.朝向角度 > 225 - d2)
            {
                return true;
            }

            if (sz.朝向四至 == szEnum.西至左 && this.朝向四至 == szEnum.北至上 && this.朝向角度 > 135 - d2)
            {
                return true;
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
                // The first four checks are windows of ±15 degrees around 90, 180, 270 and 0/360;
                // the check around 0 is the only one that wraps past 360.
                double d1 = 15;
                if (this.朝向角度 < 90 + d1 && this.朝向角度 > 90 - d1) return "上";
                if (this.朝向角度 < 180 + d1 && this.朝向角度 > 180 - d1) return "左";
                if (this.朝向角度 < 270 + d1 && this.朝向角度 > 270 - d1) return "下";
                // Window limits are strict, so exactly 105 misses "上" and falls through to the
                // wider checks below.
                if (this.朝向角度 < d1 || this.朝向角度 > 360 - d1) return "正";

                // For example, 30 is outside every ±15 window, then is within 45 of 45 and gives
                // "左上"; 300 misses every window and ends at "右上".
                d1 = 45;
                if (System.Math.Abs(this.朝向角度 - 45) < d1) return "左上";
                if (System.Math.Abs(this.朝向角度 - 135) < d1) return "左下";
                if (System.Math.Abs(this.朝向角度 - 225) < d1) return "右下";

                return "右上";
            }
        }


        /// <summary>
        /// 走向方位
        /// </summary>
        public string 走向方位
        {
            get
            {
                // Uses the same windows as 朝向角度名称 but reads 走向角度 and gives different labels; for
                // example 90 gives "正" here.
                double d1 = 15;

                if (走向角度 < 90 + d1 && 走向角度 > 90 - d1) return "正";
                if (走向角度 < 180 + d1 && 走向角度 > 180 - d1) return "下";
                if (走向角度 < 270 + d1 && 走向角度 > 270 - d1) return "左";
                if (走向角度 < d1 || 走向角度 > 360 - d1) return "上";

                d1 = 45;
                // For example, 200 is 20 from 180, which misses the ±15 window, and is 25 from
                // 225, so it gives "右下".
                if (System.Math.Abs(走向角度 - 45) < d1) return "左上";
                if (System.Math.Abs(走向角度 - 135) < d1) return "右上";
                if (System.Math.Abs(走向角度 - 225) < d1) return "右下";

                return "左下";
            }
        }

        public override string ToString()
        {
            // 优先级 is joined into the format string before formatting, so a "{" or "}" in its text
            // would be read as a format item.
            return string.Format("优先级：" + this.优先级.ToString() + ",{0},角度：{1},外：{2},内：{3},四至：{4}",
                this.朝向四至, this.Dis, this.线外地物, this.线内地物, 四至);
        }

        public string 四至
        {
            get
            {
                // A null list gives an empty string, so ToString and other callers never need to
                // check for null.
                if (线外地物==null)
                {
                    return "";
                }
                else
                {
                    // Every "¤" is removed from the returned text.
                    return CoreSYS.Z.ListToText(线外地物, "¤").Replace("¤", "");
                }
            }
        }
       
        public List<string> 线外地物;
        public List<string> 线内地物;

        public V3dLine()
        {
            线外地物 = new List<string>();
            线内地物 = new List<string>();
            位置 = "";
            // Init runs after the two lists and 位置 have been set.
            Init();
        }

        public V3dLine(V3d p1, V3d p2)
        {
            线外地物 = new List<string>();
            线内地物 = new List<string>();
            位置 = "";
            // Init runs before the points are set, so any value it gives p1 or p2 is overwritten
            // by the arguments.
            this.Init();
            this.p1 = p1;
            this.p2 = p2;
        }


        public int n1;
        public int n2;

        public V3d p1;
        public V3d p2;
        public object par;
       
        public double 朝向角度;
        public double 走向角度;
        public double 旋转角度;
        public bool 邻接;
        public bool 共线;
        public V3dLine 共线对象;
        public object 四至外地块;
        public bool 四至是否为地块;
        public object 毗邻地块;
        public string 位置;
       
        public string 邻接S
        {
            get
            {
                // Gives a check mark for true and an empty string for false, to use as display
                // text; 共线S below does the same for 共线.
                if (邻接 == true)
                {
                    return "√";
                }
                return "";
            }
        }
        public string 共线S
        {
            get
            {
                if (共线 == true)
                {
                    return "√";
                }
                return "";
            }
        }

        public static List<V3d> LinesToPolyline(List<V3dLine> ls)
        {
            List<V3d> pts = new List<V3d>();
            // An empty input returns an empty list rather than throwing on ls[ls.Count - 1] below.
            if (ls.Count ==0)
            {
                return pts;
            }
            for (int i = 0; i < ls.Count; i++)
            {
                // Only each line's start point is taken, so the points form a continuous path only
                // when each line starts where the one before it ends.
                pts.Add(ls[i].p1);
            }
            // The last line's end point closes the chain, so n lines give n + 1 points; for
            // example, 3 lines give 4 points.
            pts.Add(ls[ls.Count - 1].p2);
            return pts;
        }
    }
}
