/*
 * A BoundarySegment wraps an ordered list of V3dLine pieces, each with endpoints p1 and p2. Its
 * points, length, first and last pieces and label rows are all recomputed from that list on every
 * access. Merger joins several segments' lists, and 按长度分隔 cuts one list into consecutive runs
 * bounded by length. Almost every member reads 多拐点s[0] or the last item, so the list must hold at
 * least one piece.
 */
using CoreSYS;
using CoreSYS2;
using ValneBex.GisBase;
using System.Collections.Generic;

namespace LanveRix.Engine.CadDatOp
{
    public class BoundarySegment
    {
        /// <summary>
        /// 由多个最短界址线组成
        /// </summary>
        public List<V3dLine> 多拐点s;
        /// <summary>
        /// Keeps the caller's list itself, not a copy, so later edits to that list show up in this
        /// segment.
        /// </summary>
        public BoundarySegment(List<V3dLine> 多拐点s)
        {
            this.多拐点s = 多拐点s;
        }

        public override string ToString()
        {
            return $"JZXDGD:{StartPoint.JZDnum}=>{EndPoint.JZDnum}";
        }

        /// <summary>
        /// Appends each segment's pieces in list order. An empty input yields a segment with no
        /// pieces.
        /// </summary>
        public static BoundarySegment Merger(List<BoundarySegment> list)
        {
            List<V3dLine> v3dLines = new List<V3dLine>();
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                v3dLines.AddRange(item.多拐点s);
            }
            return new BoundarySegment(v3dLines);
        }

        /// <summary>
        /// Sums z长度, which is recomputed for each segment. An empty list gives 0.
        /// </summary>
        public static double GetListDis(List<BoundarySegment> list)
        {
            double dis = 0;
            foreach (var item in list)
            {
                dis += item.z长度;
            }
            return dis;
        }

        /// <summary>
        /// 界址点集合
        /// </summary>
        public List<Point3d2> Points
        {
            // Takes p1 of every piece, then p2 of the last one, so n pieces give n+1 points. Each
            // inner point therefore comes from the later piece's p1.
            get
            {
                List<Point3d2> vs = new List<Point3d2>();
                for (int i = 0; i < 多拐点s.Count; i++)
                {
                    vs.Add(多拐点s[i].p1);
                }
                vs.Add(多拐点s[多拐点s.Count - 1].p2);
                return vs;
            }
        }

        /// <summary>
        /// Reads the first piece of both this segment and next, so next must not be null.
        /// </summary>
        public string z界址线说明(BoundarySegment next)
        {
            return $"界址线：{z首.朝向角度名称}的方向,四至为{z首.四至},相邻界址线四至为{next.z首.朝向角度名称}";
        }
        public DatLabelOperations Labels
        {
            get
            {
                // "长度" holds the piece count, while "界址线长" holds the measured length rounded to 2
                // decimals.
                DatLabelOperations lab = new DatLabelOperations();
                lab.dats.Add(new DatLabel("编号", z首.p1.JZDnumS, false));
                lab.dats.Add(new DatLabel("角度", z尾.p2.JZDnumS, false));
                lab.dats.Add(new DatLabel("X", z首.p1.x.ToString(), false));
                lab.dats.Add(new DatLabel("Y", z首.p1.y.ToString(), false));

                lab.dats.Add(new DatLabel("X", z尾.p2.x.ToString(), false));
                lab.dats.Add(new DatLabel("X", z尾.p2.y.ToString(), false));
                lab.dats.Add(new DatLabel("长度", 多拐点s.Count.ToString(), false));

                lab.dats.Add(new DatLabel("说明", z首.朝向角度名称, false));
                lab.dats.Add(new DatLabel("朝向角度", RoundOp.RoundText(z首.朝向角度, 0, RoundType.四舍五入), false));
                lab.dats.Add(new DatLabel("界址线长", RoundOp.RoundText(z长度, 2, RoundType.四舍五入), false));
                lab.dats.Add(new DatLabel("共线", z首.共线 ? "是" : "否", false));
                if (多拐点s.Count != 0)
                {
                    // Marked "是" only when the first piece has a 四至外地块 and is not 共线.
                    lab.dats.Add(new DatLabel("边界", z首.四至外地块 != null && !z首.共线 ? "是" : "否", false));
                    lab.dats.Add(new DatLabel("四至", z首.四至, false));
                }
                else
                {
                    lab.dats.Add(new DatLabel("边界", "否", false));
                    lab.dats.Add(new DatLabel("四至", "", false));
                }
                return lab;
            }
        }
        public DatLabelOperations SummaryLabels
        {
            get
            {
                // Emits the same keys in the same order as Labels so rows line up. Only 边界 and 四至
                // get values.
                DatLabelOperations lab = new DatLabelOperations();
                lab.dats.Add(new DatLabel("编号", "", false));
                lab.dats.Add(new DatLabel("角度", "", false));
                lab.dats.Add(new DatLabel("X", "", false));
                lab.dats.Add(new DatLabel("Y", "", false));

                lab.dats.Add(new DatLabel("X", "", false));
                lab.dats.Add(new DatLabel("X", "", false));
                lab.dats.Add(new DatLabel("长度", "", false));

                lab.dats.Add(new DatLabel("说明", "", false));
                lab.dats.Add(new DatLabel("朝向角度", "", false));
                lab.dats.Add(new DatLabel("界址线长", "", false));
                lab.dats.Add(new DatLabel("共线", "", false));
                if (多拐点s.Count != 0)
                {
                    lab.dats.Add(new DatLabel("边界", z首.四至外地块 != null && !z首.共线 ? "是" : "否", false));
                    lab.dats.Add(new DatLabel("四至", this.z首.四至, false));
                }
                else
                {
                    lab.dats.Add(new DatLabel("边界", "否", false));
                    lab.dats.Add(new DatLabel("四至", "", false));
                }
                return lab;
            }
        }


        /// <summary>
        /// 界址线长度
        /// </summary>
        public double z长度
        {
            get
            {
                // Delegates to V3dLine.Distance over all pieces and recomputes it on every read.
                return V3dLine.Distance(多拐点s);
            }
        }
        /// <summary>
        /// 分隔界址线串
        /// </summary>
        /// <param name="maxDis"></param>
        /// <returns></returns>
        public List<BoundarySegment> 按长度分隔(double maxDis)
        {
            // Greedy split. For pieces of length 6, 6, 6 and maxDis 15, the run holds 6, then 12.
            // Adding the third piece would reach 18, so [6,6] is emitted and [6] starts a new run.
            List<BoundarySegment> jZXDGDs = new List<BoundarySegment>();
            List<V3dLine> tmp = new List<V3dLine>();
            for (int i = 0; i < 多拐点s.Count; i++)
            {
                V3dLine vi = 多拐点s[i];
                // The tmp.Count check means a single piece longer than maxDis is still taken alone
                // into a run, and that run is closed by the next piece.
                if (V3dLine.Distance(tmp) + vi.Dis > maxDis && tmp.Count != 0)
                {
                    jZXDGDs.Add(new BoundarySegment(tmp));
                    tmp = new List<V3dLine>();
                    tmp.Add(vi);
                    continue;
                }
                else
                {
                    tmp.Add(vi);
                }
            }
            // Flushes the last run. An empty piece list returns an empty result.
            if (tmp.Count != 0)
            {
                jZXDGDs.Add(new BoundarySegment(tmp));
            }
            return jZXDGDs;
        }
        /// <summary>
        /// 界址线首拐点
        /// </summary>
        public V3dLine z首 => 多拐点s[0];
        /// <summary>
        /// 界址线尾拐点
        /// </summary>
        public V3dLine z尾 => 多拐点s[多拐点s.Count - 1];

        /// <summary>
        /// 起始 界址点
        /// </summary>
        public Point3d2 StartPoint => 多拐点s[0].p1;
        /// <summary>
        /// 结束 界址点
        /// </summary>
        public Point3d2 EndPoint => 多拐点s[多拐点s.Count - 1].p2;
        public BoundarySegment next;
    }
}
