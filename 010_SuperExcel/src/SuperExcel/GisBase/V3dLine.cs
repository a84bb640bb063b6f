/*
 * Models a 2D segment from p1 to p2 that carries public, freely settable attribute fields, and
 * derives everything else on demand. It computes lengths for a segment, a list of segments or a
 * point path, and bounding extents over segment lists. It also turns 朝向角度 into a szEnum side and
 * text labels. The class never assigns 朝向角度 or 走向角度 itself, so callers must set them before
 * reading 朝向四至, 朝向角度名称, 走向方位 or 是否允许误差; left at 0, a line reads as 东至右.
 */
using System;
using System.Collections.Generic;
using Cache = CoreSYS.Z;

namespace SuperExcel.GisBase
{
    public class V3dLine
    {
        public int 优先级;

        public int intTem;

        //-------
        public double tagCoutDis;
        public double tagDis;
        public szEnum tagsz;
        public int tagCout;

        public int n1;
        public int n2;

        public V3d p1;
        public V3d p2;


        public object par;//--任意对象


        public double 朝向角度;
        public double 走向角度;
        public double 旋转角度;
        public List<string> 线外地物;
        public List<string> 线内地物;


        public bool 邻接;
        public bool 共线;

        public V3dLine 共线对象;



        //--16年新加

        public object 四至外地块;

        public bool 四至是否为地块;

        //--毗邻地块
        public object 毗邻地块;

        public string 位置;

        //-------



        public double Dis { get { return Distance(p1, p2); } }

        public static double Distance(List<V3dLine> ls)
        {

            double d = 0;
            foreach (V3dLine l in ls)
            {
                d = d + l.Dis;
            }

            return d;
        }




        /// <summary>
        /// 获取距离
        /// </summary>
        public static double GetDisCout(List<V3dLine> ls)
        {
            double d = 0;
            foreach (V3dLine l in ls)
            {
                d = d + l.Dis;
            }
            return d;
        }

        /// <summary>
        /// Builds a new list on each call, so adding to or removing from the result does not change
        /// p1 or p2.
        /// </summary>
        public List<V3d> ps { get { return new List<V3d>() { p1, p2 }; } }


        public List<V3d> lines { get { return new List<V3d>() { p1, p2 }; } }

        public double GetMinX()
        {
            if (p1.x < p2.x) return p1.x;
            return p2.x;
        }
        public double GetMaxX()
        {
            if (p1.x > p2.x) return p1.x;
            return p2.x;
        }

        public double GetMinY()
        {
            if (p1.y < p2.y) return p1.y;
            return p2.y;
        }
        public double GetMaxY()
        {
            if (p1.y > p2.y) return p1.y;
            return p2.y;
        }


        /// <summary>
        /// NaN marks the case where no value has been seen yet, so the first segment sets the
        /// result and later ones only lower it; an empty list returns NaN. The other three list
        /// extents follow the same pattern.
        /// </summary>
        public static double GetMinX(List<V3dLine> ls)
        {
            double r = double.NaN;
            foreach (V3dLine l in ls)
            {
                double t = l.GetMinX();
                if (double.IsNaN(r)) r = t;
                else if (r > t) r = t;
            }
            return r;
        }
        public static double GetMaxX(List<V3dLine> ls)
        {
            double r = double.NaN;
            foreach (V3dLine l in ls)
            {
                double t = l.GetMaxX();
                if (double.IsNaN(r)) r = t;
                else if (r < t) r = t;
            }
            return r;
        }

        public static double GetMinY(List<V3dLine> ls)
        {
            double r = double.NaN;
            foreach (V3dLine l in ls)
            {
                double t = l.GetMinY();
                if (double.IsNaN(r)) r = t;
                else if (r > t) r = t;
            }
            return r;
        }
        public static double GetMaxY(List<V3dLine> ls)
        {
            double r = double.NaN;
            foreach (V3dLine l in ls)
            {
                double t = l.GetMaxY();
                if (double.IsNaN(r)) r = t;
                else if (r < t) r = t;
            }
            return r;
        }


        /// <summary>
        /// Adds up the lengths between each pair of neighbouring points, giving a path length; with
        /// fewer than two points the loop never runs and 0 is returned.
        /// </summary>
        public static double Distance(List<V3d> vs)
        {
            double d = 0;
            for (int i = 1; i < vs.Count; i++)
            {
                d = d + Distance(vs[i - 1], vs[i]);
            }
            return d;
        }
        /// <summary>
        /// Planar distance from x and y only, e.g. (0,0) to (3,4) gives 5.
        /// </summary>
        public static double Distance(V3d a, V3d b)
        {
            double dx = (b.x - a.x) * (b.x - a.x);
            double dy = (b.y - a.y) * (b.y - a.y);
            return Math.Sqrt(dx + dy);
        }


        public szEnum 朝向四至
        {
            get
            {
                // With 误差 at 0 the bands are [225,315) 南至下, [135,225) 西至左, [45,135) 北至上.
                // Everything else, including angles below 45, at or above 315, negative or past
                // 360, falls to 东至右; for example 300 gives 南至下 and 10 gives 东至右.
                double 误差 = 0;
                szEnum sz = szEnum.东至右;

                if (朝向角度 >= 225 + 误差 && 朝向角度 < 315 - 误差) sz = szEnum.南至下;
                else if (朝向角度 >= 135 - 误差 && 朝向角度 < 225 + 误差) sz = szEnum.西至左;
                else if (朝向角度 >= 45 + 误差 && 朝向角度 < 135 - 误差) sz = szEnum.北至上;

                return sz;
            }
        }





        /// <summary>
        /// Lines in the same side always match. Otherwise the angles must lie within 45 of each
        /// other, and only four neighbouring side pairs pass, each when this angle is within 5
        /// degrees above the boundary. For example, this at 44 (东至右) and the other at 60 (北至上)
        /// differ by 16, and 44 &gt; 40, so the result is true.
        /// </summary>
        public bool 是否允许误差(V3dLine sz)
        {

            double 误差45 = 45;
            double 误差5 = 5;

            //获取对方四至
            if (sz.朝向四至 == this.朝向四至) return true;

            //--朝向角度相差超过45度
            if (Math.Abs(sz.朝向角度 - this.朝向角度) > 误差45) return false;

            if (sz.朝向四至 == szEnum.北至上 && this.朝向四至 == szEnum.东至右)
            {
                if (this.朝向角度 > 45 - 误差5) return true;
            }

            if (sz.朝向四至 == szEnum.东至右 && this.朝向四至 == szEnum.南至下)
            {
                if (this.朝向角度 > 315 - 误差5) return true;
            }

            if (sz.朝向四至 == szEnum.南至下 && this.朝向四至 == szEnum.西至左)
            {
                if (this.朝向角度 > 225 - 误差5) return true;
            }

            if (sz.朝向四至 == szEnum.西至左 && this.朝向四至 == szEnum.北至上)
            {
                if (this.朝向角度 > 135 - 误差5) return true;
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
                double 误差 = 15;
                // The order of checks matters. First come open windows of ±15 around 90, 180, 270
                // and 0/360, then open ±45 windows around 45, 135 and 225. For example, 100 gives
                // 方位1, while exactly 105 misses the first window and gives 方位6 because |105-135|
                // is 30. Anything left over, such as 300, gives 方位8.
                if (朝向角度 < 90 + 误差 && 朝向角度 > 90 - 误差) return "方位1";
                if (朝向角度 < 180 + 误差 && 朝向角度 > 180 - 误差) return "方位2";
                if (朝向角度 < 270 + 误差 && 朝向角度 > 270 - 误差) return "方位3";

                if (朝向角度 < 误差 || 朝向角度 > 360 - 误差) return "方位4";

                误差 = 45;
                if (Math.Abs(朝向角度 - 45) < 误差) return "方位5";
                if (Math.Abs(朝向角度 - 135) < 误差) return "方位6";
                if (Math.Abs(朝向角度 - 225) < 误差) return "方位7";
                return "方位8";
            }
        }


        /// <summary>
        /// 走向方位名
        /// </summary>
        public string 走向方位
        {
            get
            {
                double 误差 = 15;
                // Same window scheme as 朝向角度名称 but with a different label for each window; for
                // example, 300 falls through to 方位6.
                if (走向角度 < 90 + 误差 && 走向角度 > 90 - 误差) return "方位4";
                if (走向角度 < 180 + 误差 && 走向角度 > 180 - 误差) return "方位3";
                if (走向角度 < 270 + 误差 && 走向角度 > 270 - 误差) return "方位2";
                if (走向角度 < 误差 || 走向角度 > 360 - 误差) return "方位1";

                误差 = 45;
                if (Math.Abs(走向角度 - 45) < 误差) return "方位5";
                if (Math.Abs(走向角度 - 135) < 误差) return "方位8";

                if (Math.Abs(走向角度 - 225) < 误差) return "方位7";

                return "方位6";
            }
        }



        public override string ToString()
        {
            return string.Format(优先级 + "级边--朝向:{0},长度:{1}m;线内:{2},线外:{3},角度{4}", 朝向四至, Dis, 线外地物, 线内地物, 四至);
        }




        public string 四至
        {
            get
            {
                // A null list yields an empty string. Otherwise the entries are joined with "->"
                // and every "前缀:" is removed from the text.
                if (线外地物 == null) return "";

                return Cache.ListToText<string>(线外地物, "->", "", new int[0]).Replace("前缀:", "");
            }
        }



        public string 邻接S { get { return 邻接 ? "是" : ""; } }

        public string 共线S { get { return 共线 ? "是" : ""; } }

        /// <summary>
        /// 线段集合转多段线
        /// </summary>
        public static List<V3d> LinesToPolyline(List<V3dLine> ls)
        {
            List<V3d> vs = new List<V3d>();
            if (ls.Count == 0) return vs;
            for (int i = 0; i < ls.Count; i++)
            {
                vs.Add(ls[i].p1);
            }
            vs.Add(ls[ls.Count - 1].p2);
            return vs;


        }



    }
}
