/*
 * Works out geometry for an object's vertex list `ps`: boundary segments, a grouping of those
 * segments into four sides (东/南/西/北), and two clip lines through `z质心最佳点`. `BuildSegments` stores
 * its segments in `LineSegments`, which `ReadJZX` and `ExcludeCollinear` read. `Get四至方位` finds
 * four corner vertices with `ComputeExtremeIndices` and labels each segment by the corners it lies
 * between. `Get四至方位2` fills any empty side from its neighbours. The clip-line properties orient
 * themselves by the longest side from that grouping.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValneBex.GisBase;
using GisMath;
using LanriNex.Engine;
using LanveRix.GisMath;

namespace LanveRix.Engine.CadDatOp
{

    public partial class ObjVer:ObjBase
    {
        /// <summary>
        /// Builds a line through `z质心最佳点` along the direction of the longest side from `Get四至方位2`,
        /// using the shorter box dimension as reach. If the side has no usable angle, the direction
        /// falls back to 0 degrees.
        /// </summary>
        public V3dLine z取裁剪线Fan
        {
            get
            {
                V3dLine sline = Get四至方位2(35).GETMaxSZLine();
                ValneBex.GisBase.Angle a = ComputeAngleOfSegment(sline);
                if (Double.IsNaN(a.Degrees)) { a = ValneBex.GisBase.Angle.FromDegrees(0); }

                double f长度 = box.Width;
                if (box.Width > box.Height)
                {
                    f长度 = box.Height;
                }

                double dis = 1;
                Point3d2 p = z质心最佳点;
                // `p1` is `p` shifted one unit along +x and then rotated by `a` about `p`, so
                // `p`→`p1` is the side's direction.
                Point3d2 p1 = GeometryMath.Rotate(p, a, new Point3d2(p.x + dis, p.y));
                Point3d2 near = GeometryMath.Extend(p, p1, f长度 - dis);
                Point3d2 far = GeometryMath.Extend(p1, p, f长度);
                // Finds the nearest polygon crossings from `p` toward each of the two reach
                // points. The clipped chord is built only if both crossings exist.
                Point3d2 IP = LineMath1.PointToPolygonIntersectMin(ps.ToArray(), p, far);
                Point3d2 IP2 = LineMath1.PointToPolygonIntersectMin(ps.ToArray(), p, near);
                if (IP != null && IP2 != null)
                {
                    double ys = GeometryMath.Distance(IP, IP2);
                    if (!Double.IsNaN(ys))
                    {
                        // The negative offset of 20% of the chord length is applied at each end. A
                        // chord of length 10 gives an offset of 2 at both ends.
                        Point3d2 kfp = GeometryMath.Extend(IP, IP2, -ys * 0.2);
                        Point3d2 kfp2 = GeometryMath.Extend(IP2, IP, -ys * 0.2);
                        return new V3dLine(kfp, kfp2);
                    }
                }

                // If no chord was found, a two-point line from `csl1` to `p1` is returned instead.
                Point3d2 csl1 = GeometryMath.Extend(p1, p, dis);
                if (Double.IsNaN(csl1.x))
                {
                    // A NaN coordinate means the extension could not be computed, so a 2-unit
                    // horizontal line centred on `p` is returned.
                    return new V3dLine(
                            new Point3d2(p.x - 1, p.y),
                            new Point3d2(p.x + 1, p.y));
                }
                return new V3dLine(csl1, p1);
            }
        }
        /// <summary>
        /// Same construction as `z取裁剪线Fan`, with two differences: the angle comes from `Get四至方位3`
        /// without the empty-side filling, and the reach is the longer box dimension.
        /// </summary>
        public V3dLine z取裁剪线
        {
            get
            {
                V3dLine sline = Get四至方位3(35).GETMaxSZLine();
                ValneBex.GisBase.Angle a = ComputeAngleOfSegment(sline);
                if (Double.IsNaN(a.Degrees)) { a = ValneBex.GisBase.Angle.FromDegrees(0); }

                double f长度 = box.Width;
                if (box.Width < box.Height)
                {
                    f长度 = box.Height;
                }

                double dis = 1;
                Point3d2 p = z质心最佳点;
                Point3d2 p1 = GeometryMath.Rotate(p, a, new Point3d2(p.x + dis, p.y));
                Point3d2 near = GeometryMath.Extend(p, p1, f长度 - dis);
                Point3d2 far = GeometryMath.Extend(p1, p, f长度);
                Point3d2 IP = LineMath1.PointToPolygonIntersectMin(ps.ToArray(), p, far);
                Point3d2 IP2 = LineMath1.PointToPolygonIntersectMin(ps.ToArray(), p, near);
                if (IP != null && IP2 != null)
                {
                    double ys = GeometryMath.Distance(IP, IP2);
                    if (!Double.IsNaN(ys))
                    {
                        Point3d2 kfp = GeometryMath.Extend(IP, IP2, -ys * 0.2);
                        Point3d2 kfp2 = GeometryMath.Extend(IP2, IP, -ys * 0.2);
                        return new V3dLine(kfp, kfp2);
                    }
                }

                Point3d2 csl1 = GeometryMath.Extend(p1, p, dis);
                if (Double.IsNaN(csl1.x))
                {
                    return new V3dLine(
                               new Point3d2(p.x - 1, p.y),
                            new Point3d2(p.x + 1, p.y));
                }
                else
                {

                    return new V3dLine(csl1, p1);
                }
            }
        }
        /// <summary>
        /// 排除共线的线段
        /// </summary>
        /// <param name="ps"></param>
        /// <returns></returns>
        public List<V3dLine> ExcludeCollinear(List<V3dLine> ps) {
            // Keeps only input lines that are not collinear, within 0.0001, with any stored
            // boundary segment. `LineSegments` must already be built, for example by `ReadJZX` or
            // `BuildSegments`.
            List<V3dLine> lines = new List<V3dLine>();
            foreach (var item in ps)
            {
                bool rc = false;
                foreach (var v1 in LineSegments)
                {
                    if (V3dLine.是否共线(item, v1, 0.0001)) { rc = true;break; }
                }
                if (!rc) { lines.Add(item); }
            }
            return lines;
        }
        /// <summary>
        /// 如果不存在JZX则创建
        /// </summary>
        /// <param name="isRead"></param>
        /// <returns></returns>
        public List<V3dLine> ReadJZX(bool isRead=false){
            // Rebuilds when nothing is cached or when `isRead` forces it. It produces only
            // consecutive vertex pairs, with no closing segment, and sets no indices, angles or
            // owner.
            if (this.LineSegments == null||isRead)
            {
                this.LineSegments = new List<V3dLine>();
                for (int i = 1; i < this.ps.Count; i++)
                {
                    this.LineSegments.Add(new V3dLine(this.ps[i - 1], this.ps[i]));
                }
            }
            return this.LineSegments;

        }
        /// <param name="isCpuPar">拉拽命令通用是否开启CPU处理JZX方位</param>
        /// <returns></returns>
        public List<V3dLine> BuildSegments(bool isCpuPar=true, bool isTest = false)
        {
            // This copy is closed with the first vertex so the point-in-polygon test sees a closed
            // ring. The loop still walks `this.ps`, so no segment from the last vertex back to the
            // first is added here.
            List<Point3d2> ps = this.ps.ToList();
            if (!this.isClosed) { ps.Add(ps[0]); }
            List<V3dLine> JZX = new List<V3dLine>() { };
            double deg = 0;
            double rdeg = 0;


            for (int i = 1; i < this.ps.Count; i++)
            {
                Point3d2 _1 = this.ps[i - 1];
                Point3d2 _2 = this.ps[i];

                V3dLine line;
                if (isCpuPar)
                {
                    // In CPU mode, segments no longer than `CadUtil.Tolerance` are skipped
                    // entirely. In the other mode every pair is kept.
                    if (!(GeometryMath.Distance(_1, _2) > CadUtil.Tolerance))
                    {
                        continue;
                    }
                    else
                    {
                        // Probes 0.1 units off the segment midpoint on both perpendicular sides to
                        // find which side lies outside the polygon.
                        Point3d2 _3 = V3dLine.GetCen(_1, _2, 0.5);
                        Point3d2 t直角逆时针 = GeometryMath.RotateExtend(_1, _3, 0.1, ValneBex.GisBase.Angle.FromDegrees360(90));
                        Point3d2 t直角顺时针 = GeometryMath.RotateExtend(_1, _3, 0.1, ValneBex.GisBase.Angle.FromDegrees360(270));
                        deg = 0;
                        rdeg = 0;
                        // If the counter-clockwise probe is outside, the outward normal is on that
                        // side and `rdeg` records 90. Otherwise the clockwise side is taken as
                        // outward and `rdeg` records 270.
                        if (!global::GisMath.GisBool.PointInPolygon(t直角逆时针, ps.ToArray()))
                        {
                            // `deg` is the angle at the midpoint between the +x direction and the
                            // outward probe, so it gives the outward normal's bearing in 0–360.
                            deg = GeometryMath.angle(_3, new Point3d2(_3.x + 10, _3.y), t直角逆时针).Degrees360;
                            rdeg = 90;
                            // Test mode draws the normal and a +x reference stub from the
                            // midpoint, then writes `deg` as text, for visual checking.
                            if (isTest)
                            {
                                var t3 = new List<Point3d2>() { };
                                t3.Add(_3); t3.Add(t直角逆时针);
                                ObjDat.CreatePolyline_(t3, 1, Resources2.StringTable.GetString2(9912), false);
                                var t4 = new List<Point3d2>() { };
                                t4.Add(_3); t4.Add(new Point3d2(_3.x + 0.1, _3.y));
                                ObjDat.CreatePolyline_(t4, 1, Resources2.StringTable.GetString2(9912), false);
                                ObjDat.CreateDBText_(text =>
                                {
                                    text.TextString = deg.ToString();
                                });
                            }
                        }
                        else
                        {
                            deg = GeometryMath.angle(_3, new Point3d2(_3.x + 10, _3.y), t直角顺时针).Degrees360;
                            rdeg = 270;
                            if (isTest)
                            {
                                var t3 = new List<Point3d2>() { };
                                t3.Add(_3); t3.Add(t直角顺时针);
                                ObjDat.CreatePolyline_(t3, 1, Resources2.StringTable.GetString2(9912), false);
                                var t4 = new List<Point3d2>() { };
                                t4.Add(_3); t4.Add(new Point3d2(_3.x + 0.1, _3.y));
                                ObjDat.CreatePolyline_(t4, 1, Resources2.StringTable.GetString2(9912), false);
                                ObjDat.CreateDBText_(text =>
                                {
                                    text.TextString = deg.ToString();
                                });
                            }
                        }
                        // `n1`/`n2` are the vertex indices `i-1` and `i`. `Get四至方位` uses them to
                        // match segments to corner vertices.
                        line = new V3dLine(_1, _2, i - 1, i, deg, rdeg);
                    }
                }
                else
                {
                    line = new V3dLine(_1, _2, i - 1, i, 0, 0);
                }

                line.par = obj;
                JZX.Add(line);
            }
            // Replaces the cached segments, so `ExcludeCollinear` and later `ReadJZX` calls see
            // this result.
            this.LineSegments = JZX;
            return JZX;
        }
       #region 四至方位

        /// <summary>
        /// Returns the index of the point closest to `a`, but only points nearer than 1.0 qualify.
        /// When none qualifies, or the list is empty, index 0 is returned.
        /// </summary>
        private static int NearestPointIndex(List<Point3d2> points, Point3d2 a, double b = 0.00001)
        {
            var p_最小值 = 1.0;
            var tIndex = -1;
            for (int j = 0; j < points.Count; j++)
            {
                var p_距离 = GeometryMath.Distance(points[j], a);
                if (p_距离 < p_最小值)
                {
                    tIndex = j; p_最小值 = p_距离;
                }
            }

            if (tIndex == -1) { return 0;/*0索引保留，-1错误报告值，没有点可以判断*/ }

            return tIndex; 
        }
        /// <summary>
        /// Picks the leftmost or rightmost point, with a tie-break for near-equal x. Within 0.5 in
        /// x, a point replaces the current pick when it is higher (upper) or lower (lower) by more
        /// than the x gap. For example, with the pick at (0,0) and a point at (0.3,0.5), the gap
        /// 0.3 is under 0.5, so the upper pick moves to (0.3,0.5). An empty list returns null.
        /// </summary>
        static Point3d2 PickExtremePoint(List<Point3d2> points, string mode, bool isUpper)
        {
            Point3d2 an = null;
            double slope = 1;
            double tolerance = 0.5;
            foreach (var item in points)
            {
                if (an == null) { an = item; } else
                {
                    if (mode == "MIN_X")
                    {

                        if (an.x > item.x) { an = item; }
                        else if (item.x - an.x < tolerance)

                        {
                            if (Math.Abs(item.x - an.x) * slope < item.y - an.y && isUpper) { an = item; }
                            else if (Math.Abs(item.x - an.x) * slope < an.y - item.y && !isUpper) { an = item; }
                        }
                    }
                    else if (mode == "MAX_X")
                    {
                        if (an.x < item.x) { an = item; }
                        else if (an.x - item.x < tolerance)

                        {
                            if (Math.Abs(item.x - an.x) * slope < item.y - an.y && isUpper) { an = item; }
                            else if (Math.Abs(item.x - an.x) * slope < an.y - item.y && !isUpper) { an = item; }

                        }
                    }
                    else if (mode == "MAX_Y") { if (an.y < item.y) { an = item; } }
                    else if (mode == "MIN_Y") { if (an.y > item.y) { an = item; } }
                }
            }
            return an;
        }
        /// <summary>
        ///  将点分化为左或右
        /// </summary>
        /// <param name="points"></param>
        /// <param name="side"></param>
        /// <param name="bounds"></param>
        /// <returns></returns>
        static List<Point3d2> FilterPointsBySide(List<Point3d2> points, string side, SortBox bounds)
        {
            // Points lying exactly on the box centre line pass both the `MAX_Y` and `MIN_Y`
            // filters, or both x filters, so a split can share vertices.
            var result = new List<Point3d2>();
            foreach (var item in points)
            {
                if (side == "MAX_Y")
                {
                    if (item.y >= bounds.CenY) { result.Add(item); }
                }

                else if (side == "MIN_Y") { if (item.y <= bounds.CenY) { result.Add(item); } }

                else if (side == "MIN_X") { if (item.x <= bounds.CenX) { result.Add(item); } }

                else if (side == "MAX_X") { if (item.x >= bounds.CenX) { result.Add(item); } }
            }
            return result;
        }
        /// <summary>
        /// 通用获取4个边界点
        /// </summary>
        /// <returns></returns>
        BoundSet ComputeExtremeIndices()
        {
            // Splits vertices into upper and lower halves at the box centre. Each half supplies
            // its left and right extremes.
            BoundSet r = new BoundSet();
            List<Point3d2> p上 = FilterPointsBySide(this.ps, "MAX_Y", box);
            List<Point3d2> p下 = FilterPointsBySide(this.ps, "MIN_Y", box);

            Point3d2 p上min = PickExtremePoint(p上, "MIN_X", true);
            Point3d2 p上max = PickExtremePoint(p上, "MAX_X", true);

            Point3d2 p下min = PickExtremePoint(p下, "MIN_X", false);
            Point3d2 p下max = PickExtremePoint(p下, "MAX_X", false);


            // Corners are stored clockwise from upper-left: upper-left, upper-right, lower-right,
            // lower-left. Each is mapped back to its index in `ps` so it can be compared with
            // segment vertex indices.
            r.FirstBound = NearestPointIndex(ps, p上min);
            r.SecondBound = NearestPointIndex(ps, p上max);
            r.ThirdBound = NearestPointIndex(ps, p下max);
            r.FourthBound = NearestPointIndex(ps, p下min);

            return r;
        }
        public SZLine Get四至方位()
        {

            SZLine sline = new SZLine();
            BoundSet byP = ComputeExtremeIndices();
            // Segments are rebuilt here, which also overwrites `LineSegments`.
            sline.lines = BuildSegments(true);

            foreach (var item in sline.lines)
            {
                // ResolveLabel names the side 东/南/西/北; the east label comes from the resource
                // table.
                if (byP.ResolveLabel(item.n1, item.n2) == Resources2.StringTable.GetString2(15824))
                {
                    sline.东.Add(item);
                }
                else if (byP.ResolveLabel(item.n1, item.n2) == "南")
                {
                    sline.南.Add(item);
                }
                else if (byP.ResolveLabel(item.n1, item.n2) == "西")
                {
                    sline.西.Add(item);
                }
                else if (byP.ResolveLabel(item.n1, item.n2) == "北")
                {
                    sline.北.Add(item);
                }
            }

            return sline;
        }
        /// <summary>
        /// Acts only when `current` is empty, and a donor side gives a segment only while it still
        /// has at least two. `next` gives its first segment when it holds more than `previous`.
        /// Otherwise `previous` gives its last one. For example, with 北=3, 东=0 and 南=1, 南 is not
        /// larger, so 东 takes 北's last segment, leaving 北=2 and 东=1.
        /// </summary>
        void RotateSegmentQueue(ref List<V3dLine> previous, ref List<V3dLine> current, ref List<V3dLine> next)
        {
            if (current.Count != 0) { return; }

            if (next.Count > previous.Count && next.Count >= 2)
            {
                current.Add(next[0]);
                next.RemoveAt(0);
                return;
            }

            if (previous.Count >= 2) { current.Add(previous[previous.Count - 1]); previous.RemoveAt(previous.Count - 1); }
        }
        public SZLine Get四至方位2(double 旋转纠偏度数 = 35)
        {
            SZLine sline = Get四至方位3(旋转纠偏度数);

            // With exactly four segments and any side empty, sides are reassigned one segment each
            // in segment order: 北, 东, 南, 西.
            if (sline.lines.Count == 4)
            {
                if (sline.东.Count == 0 || sline.南.Count == 0 || sline.西.Count == 0 || sline.北.Count == 0)
                {
                    sline.北 = new List<V3dLine>() { sline.lines[0] }; sline.东 = new List<V3dLine>() { sline.lines[1] };
                    sline.南 = new List<V3dLine>() { sline.lines[2] }; sline.西 = new List<V3dLine>() { sline.lines[3] };
                }
            }
            else
            {
                // Otherwise four passes around the ring let an empty side borrow from its
                // neighbours. Sides holding a single segment never give one away.
                for (int j = 0; j < 4; j++)
                {
                    RotateSegmentQueue(ref sline.北, ref sline.东, ref sline.南);
                    RotateSegmentQueue(ref sline.东, ref sline.南, ref sline.西);
                    RotateSegmentQueue(ref sline.南, ref sline.西, ref sline.北);
                    RotateSegmentQueue(ref sline.西, ref sline.北, ref sline.东);
                }
            }

            return sline;
        }

        /// <summary>
        /// Passes each clockwise-adjacent side pair, 北→东→南→西→北, to `SwapLineEnds`. All four calls
        /// use the same width from `GetDisCout` and the same endpoint selector.
        /// </summary>
        private void ConnectSides(SZLine sline, EndpointSelector selector)
        {
            var 绘制宽度 = sline.GetDisCout;
            SwapLineEnds(sline.北, sline.东, selector, ValneBex.GisBase.szEnum.北, ValneBex.GisBase.szEnum.东, 绘制宽度);
            SwapLineEnds(sline.东, sline.南, selector, ValneBex.GisBase.szEnum.东, ValneBex.GisBase.szEnum.南, 绘制宽度);
            SwapLineEnds(sline.南, sline.西, selector, ValneBex.GisBase.szEnum.南, ValneBex.GisBase.szEnum.西, 绘制宽度);
            SwapLineEnds(sline.西, sline.北, selector, ValneBex.GisBase.szEnum.西, ValneBex.GisBase.szEnum.北, 绘制宽度);
        }
        #endregion
    }
}
