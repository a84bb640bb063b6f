/*
 * Groups boundary edges (V3dLine) into four side lists by each edge's 朝向四至 value and derives
 * per-side results from them. AddLine fills the lists. Create所属四至 then writes each edge's side
 * name and an ordinal label into the edge objects in place. The 东至…北至 properties build neighbour
 * text from the edges' 线外地物 through GetSZText and the CadUtil.Config options. 四至线 exposes the four
 * live lists, and 最长四至, GETMaxSZLine and GetDisCout read them through it, so every read reflects
 * the lists' current contents.
 */
using CoreSYS;
using ValneBex.GisBase;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanriNex.Engine
{
    public partial class SZLine
    {
        /// <summary>
        /// Edges whose 朝向四至 is szEnum.东, in the order AddLine received them. The first edge's p1
        /// and the last edge's p2 serve as the side's chord ends in several methods below.
        /// </summary>
        public List<V3dLine> 东 = new List<V3dLine>();
        public List<V3dLine> 南 = new List<V3dLine>();
        public List<V3dLine> 西 = new List<V3dLine>();
        public List<V3dLine> 北 = new List<V3dLine>();
        System.Random zt = new System.Random();
        public List<V3dLine> lines = new List<V3dLine>();

        public List<ObjDat> jzxs = new List<ObjDat>();//界址线
        public List<ObjDat> jzds = new List<ObjDat>();//界址点

        /// <summary>
        /// Turns a chain of segments into its vertices: the first start point, then every end
        /// point. For example, 3 segments give 4 points, and an empty list gives an empty result.
        /// Joins between segments are not checked.
        /// </summary>
        public static List<Point3d2> V3dLineToListV3d(List<V3dLine> lines)
        {
            // 将V3dLine列表转化为V3d列表
            var Rva = new List<Point3d2>();
            if (lines.Count >= 1) Rva.Add(lines[0].p1);
            foreach (var v in lines)
            {
                Rva.Add(v.p2);
            }
            return Rva;
        }

        /// <summary>
        /// True when v equals, by ==, the start point of the first edge of any non-empty side. A
        /// match also sets v.tagBool to true, but a miss leaves tagBool unchanged.
        /// </summary>
        public bool isKeyPoint(Point3d2 v)
        {
            bool isKey = false;
            if (东.Count != 0 && 东[0].p1 == v)
                isKey = true;
            else if (南.Count != 0 && 南[0].p1 == v)
                isKey = true;
            else if (西.Count != 0 && 西[0].p1 == v)
                isKey = true;
            else if (北.Count != 0 && 北[0].p1 == v)
                isKey = true;
            if (isKey) v.tagBool = true;
            return isKey;
        }

        /// <summary>
        /// Each read returns a new array, so reordering or replacing its slots does not change the
        /// underlying list.
        /// </summary>
        public V3dLine[] 东a { get { return 东.ToArray(); } }
        public V3dLine[] 南a { get { return 南.ToArray(); } }
        public V3dLine[] 西a { get { return 西.ToArray(); } }
        public V3dLine[] 北a { get { return 北.ToArray(); } }

        /// <summary>
        /// The list must be non-empty, or the indexing throws. A single edge yields a line equal to
        /// its own ends.
        /// </summary>
        public V3dLine Get列表收尾两点(List<V3dLine> lines)
        {
            return new V3dLine(lines[0].p1, lines[lines.Count - 1].p2);
        }

        public List<V3dLine> 最长四至
        {
            get
            {
                // ToList copies only the outer list, so the element returned is one of the four
                // field lists itself. GETMaxSZLine depends on this when it compares it with ==
                // against 东, 西 and 北.
                var sS = this.四至线.ToList();
                LinqExp.SortSky(sS, (a, b) => {
                    return V3dLine.GetDisCout(b) > V3dLine.GetDisCout(a);
                });

                return sS[0];
            }
        }

        /// <summary>
        /// Builds a line between two facing chords a1→a2 and b1→b2. For example, a1=(0,0),
        /// a2=(10,0), b1=(10,4), b2=(0,4): b2 is nearer a1 (4 against about 10.77), so a=(0,4) and
        /// b=(10,4). Each end is then passed to GeometryMath.Extend with minus half its gap, which
        /// is 2 here.
        /// </summary>
        public V3dLine GetCenLine(Point3d2 a1, Point3d2 a2, Point3d2 b1, Point3d2 b2)
        {
            Point3d2 a = a1;
            Point3d2 b;

            // The b endpoint nearer a1 is paired with a1, and the other with a2, so the result
            // does not depend on which way the second chord runs.
            if (GeometryMath.Distance(a1, b1) <= GeometryMath.Distance(a1, b2))
            {
                a = b1;
                b = b2;
            }
            else
            {
                a = b2;
                b = b1;
            }
            var s1Dis = GeometryMath.Distance(a1, a) * 0.5;//半宽 

            a = GeometryMath.Extend(a1, a, 0 - s1Dis);
            var B1l = GeometryMath.Distance(a2, b) * 0.5;

            b = GeometryMath.Extend(a2, b, 0 - B1l);
            return new V3dLine(a, b);
        }

        /// <summary>
        /// 暂时只考虑一个宗地的情况，没考虑多个宗地的情况(也就是多个多边形的空间关系)(真要考虑，恐怕不可能在狭义上统一嗯)
        /// </summary>
        public V3dLine GETMaxSZLine()
        {
            // Pairs the chosen side with its opposite: 东 with 西, 西 with 东, 北 with 南, and otherwise
            // (南) with 北. The chosen side must be non-empty, or es[0] throws.
            var es = this.最长四至;
            List<V3dLine> b = null;
            if (es == 东)
            {
                b = 西;
            }
            if (es == 西)
            {
                b = 东;
            }
            if (b == null)
            {
                if (es == 北)
                    b = 南;
                else
                    b = 北;
            }
            // With no opposite edges there is nothing to average, so the chosen side's own chord
            // is returned.
            if (b.Count == 0) return new V3dLine(es[0].p1, es[es.Count - 1].p2);
            return GetCenLine(es[0].p1, es[es.Count - 1].p2, b[0].p1, b[b.Count - 1].p2);

        }
        /// <summary>
        /// Adds V3dLine.GetDisCout over the four side lists in 东, 南, 西, 北 order.
        /// </summary>
        public double GetDisCout
        {
            get
            {
                if (四至线 == null)
                    return 0;
                var Rva = 0.0;
                try
                {
                    foreach (var v in 四至线)
                    {
                        Rva += V3dLine.GetDisCout(v);
                    }
                }
                catch (Exception ex)
                {
                    foreach (var v in 四至线)
                    {
                        Rva += V3dLine.GetDisCout(v);
                    }
                }

                return Rva;
            }
        }

        /// <summary>
        /// The loop always exits on its first pass, so the result is the input's integer value plus
        /// one, except that 4 becomes 1. So 1→2, 2→3, 3→4, 4→1.
        /// </summary>
        public static szEnum GetNextSZ(szEnum sz)
        {
            int i = (int)sz;

            for (; ; )
            {
                i++;
                if (i == 5) i = 1;

                if (i != 5) break;
            }


            return (szEnum)i;
        }

        /// <summary>
        /// Collects every edge start point in 北, 东, 南, 西 order, which differs from 四至线's order, and
        /// then repeats the first point to close the ring. If all sides are empty the result is
        /// empty.
        /// </summary>
        public List<Point3d2> 四至坐标_按左上角排序()
        {
            List<Point3d2> Rq = new List<Point3d2>();

            for (int i = 0; i < 北.Count; i++)
            {
                Rq.Add(北[i].p1);
            }
            for (int i = 0; i < 东.Count; i++)
            {
                Rq.Add(东[i].p1);
            }
            for (int i = 0; i < 南.Count; i++)
            {
                Rq.Add(南[i].p1);
            }
            for (int i = 0; i < 西.Count; i++)
            {
                Rq.Add(西[i].p1);
            }
            if (Rq.Count != 0)
                Rq.Add(Rq[0]);

            return Rq;
        }

        /// <summary>
        /// Builds a new outer list on each read, holding the four field lists themselves in 东, 南,
        /// 西, 北 order. Changes made through its elements change the fields.
        /// </summary>
        public List<List<V3dLine>> 四至线
        {
            get
            {
                var Rs = new List<List<V3dLine>>();
                Rs.Add(东);
                Rs.Add(南);
                Rs.Add(西);
                Rs.Add(北);
                return Rs;
            }
        }

        /// <summary>
        /// Each side gets its own name and the same three labels, "丙", "乙" and "甲", in first,
        /// middle and last positions.
        /// </summary>
        public void Create所属四至()
        {
            AssignSide(东, "东", (v1, v2) =>
            {
                var d = Math.Abs(v1.y - v2.y);
                var y = Math.Min(v1.y, v2.y) + d * 0.5;
                return new Point3d2(Math.Min(v1.x, v2.x) - d, y);
            }, "丙", "乙", "甲");
            AssignSide(西, "西", (v1, v2) =>
            {
                var d = Math.Abs(v1.y - v2.y);
                var y = Math.Min(v1.y, v2.y) + d * 0.5;
                return new Point3d2(Math.Max(v1.x, v2.x) + d, y);
            }, "丙", "乙", "甲");
            AssignSide(南, "南", (v1, v2) =>
            {
                var d = Math.Abs(v1.x - v2.x);
                var x = Math.Min(v1.x, v2.x) + d * 0.5;
                var y = Math.Max(v1.y, v2.y) + d;
                return new Point3d2(x, y);
            }, "丙", "乙", "甲");
            AssignSide(北, "北", (v1, v2) =>
            {
                var d = Math.Abs(v1.x - v2.x);
                var x = Math.Min(v1.x, v2.x) + d * 0.5;
                var y = Math.Min(v1.y, v2.y) - d;
                return new Point3d2(x, y);
            }, "丙", "乙", "甲");
        }

        /// <summary>
        /// 由一条边的弦的两端求标注点
        /// </summary>
        private delegate Point3d2 PointSelector(Point3d2 v1, Point3d2 v2);

        /// <summary>
        /// An empty side returns at once, and values from an earlier run stay on edges that have
        /// left the list.
        /// </summary>
        private void AssignSide(List<V3dLine> side, string a, PointSelector getGwPoint, string first, string middle, string last)
        {
            if (side.Count == 0)
                return;
            var x = side[0].p1;
            var y = side[side.Count - 1].p2;
            var xy = GeometryMath.angle(getGwPoint(x, y), y, x);
            var Rt = xy.Degrees360;
            var Rs = new List<string>();

            if (side.Count == 1)
                Rs = new List<string>() { first };
            else
            {
                // Each edge is classed by the length walked before it starts. Starts below 40% of
                // the side length get first, starts below 60% get middle, and the rest get last.
                // For example, four edges of length 4 (total 16, Re=8, d1=1.6) start at 0, 4, 8
                // and 12, giving first, first, middle, last.
                var Re = side.Sum(t => t.Dis) * 0.5;
                var d1 = Re * 0.2;
                var t1 = 0.0;
                for (int i = 0; i < side.Count; i++)
                {
                    if (t1 < Re - d1)
                    {
                        Rs.Add(first);
                    }
                    else if (t1 < Re + d1)
                    {
                        Rs.Add(middle);
                    }
                    else
                    {
                        Rs.Add(last);
                    }
                    t1 += side[i].Dis;
                }
            }
            // Rs has one entry per edge in side order, so index i labels side[i].
            for (int i = 0; i < side.Count; i++)
            {
                var Rq = side[i];
                Rq.所属四至 = a;
                Rq.sz四至朝向名称 = Rs[i];
            }
        }

        /// <summary>
        /// An empty side falls back to Config.sz二次四至文本 without reading any edge.
        /// </summary>
        private string GetSZText(List<V3dLine> szLines)
        {
            if (szLines.Count == 0)
                return LanveRix.CadUtil.Config.sz二次四至文本;
            var Rs = new List<string>();
            foreach (var v in szLines)
            {

                Rs.AddRange(v.线外地物);
            }
            Rs = Rs.Distinct(t => t).ToList();

            // In partial mode the distinct names are discarded. Edges are instead grouped by the
            // joined text of their 线外地物, and each group's Dis values are summed. After the SortSky
            // ordering by total length, at most sz最大输出多少根线 non-blank labels are kept, in that
            // order.
            if (LanveRix.CadUtil.Config.sz是否输出部分四至)
            {
                var Rog = new List<LabelLength>();
                foreach (var v in szLines)
                {
                    bool merged = false;
                    for (int i = 0; i < Rog.Count; i++)
                    {
                        if (ListCounter.ListToText(v.线外地物, LanveRix.CadUtil.Config.sz四至间隔符, "") == Rog[i].Label)
                        {
                            merged = true;
                            Rog[i].TotalLength = Rog[i].TotalLength + v.Dis;
                        }
                    }
                    if (!merged)
                        Rog.Add(new LabelLength(ListCounter.ListToText(v.线外地物, LanveRix.CadUtil.Config.sz四至间隔符, ""), v.Dis));
                }
                LinqExp.SortSky(Rog, (a, b) => { return a.TotalLength < b.TotalLength; });
                Rs = new List<string>();
                int jC = 0;
                for (int i = 0; i < Rog.Count && jC < LanveRix.CadUtil.Config.sz最大输出多少根线; i++)
                {
                    if (Rog[i].Label.Trim() != "")
                    {
                        Rs.Add(Rog[i].Label);
                        jC++;
                    }
                }
            }
            var sz = ListCounter.ListToText(Rs, LanveRix.CadUtil.Config.sz四至间隔符, "");
            // An empty join, for example when every label was blank, also falls back to the
            // configured second text.
            if (sz == "") sz = LanveRix.CadUtil.Config.sz二次四至文本;

            sz = sz.Replace(LanveRix.CadUtil.Config.sz四至间隔符, ProjectInfo.xpg_sz四至间隔符);
            // After the separator swap, the text is cut on '♂' and repeated pieces are dropped,
            // keeping the first occurrence's position.
            string[] Rv = sz.Split('♂');
            var name = new List<string>();
            for (int i = 0; i < Rv.Length; i++)
            {
                bool isNew = true;
                foreach (var v in name)
                {
                    if (v == Rv[i]) isNew = false;
                }
                if (isNew)
                    name.Add(Rv[i]);
            }

            // Stable partition: for example, "A", "B权利人", "C" becomes "B权利人", "A", "C", with the
            // relative order kept inside each group.
            if (LanveRix.CadUtil.Config.zsz优先采用权利人作为四至)
            {
                var Rd = new List<string>();
                var Rf = new List<string>();
                for (int i = 0; i < name.Count; i++)
                {
                    if (name[i].Contains("权利人"))
                        Rd.Add(name[i]);
                    else
                        Rf.Add(name[i]);
                }
                name.Clear();
                name.AddRange(Rd);
                name.AddRange(Rf);
            }
            // The 权利人 marker is removed from the returned names only; each edge's own 线外地物
            // keeps it, so every read orders the names the same way.
            for (int i = 0; i < name.Count; i++)
            {
                if (name[i].Contains("权利人"))
                {
                    name[i] = name[i].Replace("权利人", "");
                }
            }
            var Rg = new List<string>();
            // Truncation applies after the reordering, so with the priority option on, 权利人 entries
            // are kept first.
            if (LanveRix.CadUtil.Config.sz开启四至截取)
            {
                for (int i = 0; i < LanveRix.CadUtil.Config.sz四至截取个数 && i < name.Count; i++)
                {
                    Rg.Add(name[i]);
                }
            }
            else Rg = name;



            // The result is joined with the Config separator, not the ProjectInfo one substituted
            // above.
            return ListCounter.ListToText(Rg, LanveRix.CadUtil.Config.sz四至间隔符, "");
        }

        /// <summary>
        /// Computed anew on every read from the current 东 edges, so the result follows later
        /// AddLine calls and edits to 线外地物.
        /// </summary>
        public string 东至 { get { return GetSZText(东); } }
        public string 南至 { get { return GetSZText(南); } }
        public string 西至 { get { return GetSZText(西); } }
        public string 北至 { get { return GetSZText(北); } }


        public SZLine()
        {
        }

        /// <summary>
        /// Edges whose 朝向四至 matches none of the four cases are not stored. The returned value lets
        /// the caller see which list, if any, received the edge.
        /// </summary>
        public szEnum AddLine(V3dLine v)
        {
            switch (v.朝向四至)
            {
                case szEnum.东:
                    东.Add(v);
                    break;
                case szEnum.南:
                    南.Add(v);
                    break;
                case szEnum.西:

                    西.Add(v);
                    break;
                case szEnum.北:
                    北.Add(v);
                    break;
                default:
                    break;
            }
            return v.朝向四至;
        }


        private partial class LabelLength
        {
            public string Label;
            public double TotalLength;

            public LabelLength()
            {
            }

            public LabelLength(string label, double totalLength)
            {
                Label = label;
                TotalLength = totalLength;
            }
        }
    }
}
