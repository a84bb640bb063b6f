/*
 * Splits a polygon, given as a point list, into two parts so that one part's area is within 0.01
 * of a target. Cut runs 切分非封口楼板. That method pairs each edge reported by Point3d2.fs with other
 * edges whose four endpoints are all distinct. It steps a cut line along each pair in increments
 * of about 0.1 of the longer edge, and it keeps only cuts that stay inside the polygon. When the
 * target area lies between two consecutive valid cuts, BisectSearch halves their position
 * parameter until an area matches, and the first match after sorting by cut length decides which
 * part is returned and which goes to the out list. 切分 follows the same path, but it also tries
 * perpendicular cuts dropped from either edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using LanveRix.GisMath;

namespace LanriNex.Tool.FenTan
{
    /// <summary>
    /// 切分楼板
    /// </summary>
    public class PolygonSplitter
    {
        /// <summary>
        /// 切分楼板
        /// </summary>
        /// <param name="ps">楼板数据</param>
        /// <param name="mj">缩尺面积</param>
        /// <param name="os">面积大的分割数据</param>
        public static List<Point3d2> Cut(List<Point3d2> ps, double mj, out List<Point3d2> os)
        {
            // A fresh instance is built for each call. The method returns the part whose area is
            // within 0.01 of mj and puts the other part in os; it returns null, with os as an
            // empty list, when no cut reaches that area.
            return new PolygonSplitter().切分非封口楼板(ps, mj, out os);
        }



        ObjDat cut直线;
        ObjDat cut区域;
        /// <summary>
        /// 切分楼板
        /// </summary>
        /// <param name="ps">楼板数据</param>
        /// <param name="mj">缩尺面积</param>
        /// <param name="os">面积大的分割数据</param>
        List<Point3d2> 切分(List<Point3d2> ps, double mj, out List<Point3d2> os)
        {
            // 构建索引
            Point3d2.SetIndex(ps);
            os = new List<Point3d2>();

            // Collects every matched cut from all edge pairs; the best one is chosen only after
            // the whole walk has finished.
            List<SplitResult> datoks = new List<SplitResult>();
            
            // 穷举加粗线
            Point3d2.fs(ps, delegate(wDat dat, List<wDat> back, List<wDat> next)
            {
                // 枚举加没有的边
                Point3d2 p0 = dat.curr,
                     p1 = dat.next;
                for (int j = 0; j < next.Count; j++)
                {
                    // 枚举B 的边
                    Point3d2 p2 = next[j].curr,
                        p3 = next[j].next;
                    // Pairs that share a vertex, such as neighbouring edges, fail this test and
                    // are skipped.
                    if (AllDistinct(p0, p1, p2, p3))
                    {
                        // If the connectors p0–p2 and p1–p3 intersect, the ends of edge B are
                        // swapped so that the connectors no longer cross.
                        if (LineMath1.GetLineIntersect(p0, p2, p1, p3, 1e-8) != null)
                        { // 需要交叉
                            Point3d2 v333 = p2;
                            p2 = p3;
                            p3 = v333;
                        }
                        // If the connectors still cross after the swap, the pair is skipped.
                        if (LineMath1.GetLineIntersect(p0, p2, p1, p3, 1e-8) == null)
                        { // 不相交
                            Segment edgeA = new Segment(p0, p1);
                            Segment edgeB = new Segment(p2, p3);

                            // 计算缩尺
                            double len = edgeA.Length;
                            if (edgeB.Length > edgeA.Length) len = edgeB.Length;
                            // 计算分割步长
                            int c0 = (int)(len / 0.1);
                            // c0 counts 0.1 steps along the longer edge. A 2.35 long edge gives c0
                            // = 23 and dt ≈ 0.0435, so samples run from t = dt to 22·dt; an edge
                            // shorter than 0.1 gives c0 = 0, dt becomes infinite and no sample is
                            // taken.
                            double dt = 1.0 / c0;

                            // prev holds the previous valid cut. Only two consecutive valid
                            // samples form a bracket, so an invalid sample resets prev to null and
                            // no search spans a gap.
                            SplitResult prev = null;
                            for (int i = 1; i < c0; i++)
                            {
                                double t = i * dt;
                                Segment v = PerpendicularCut(edgeA, edgeB, t);
                                List<Point3d2> o0 = null, o1 = null;
                                if (v != null)
                                {
                                    o0 = SplitPart(ps, v);
                                    o1 = SplitPartReversed(ps, v);
                                }
                                if (v != null && v.IsValidCut(ps) && o0 != null && o1 != null)
                                {
                                    ObjVer ov0 = new ObjVer(o0),
                                           ov1 = new ObjVer(o1);
                                    SplitResult dao = new SplitResult(o0, ov0.Geometry.Area, o1, ov1.Geometry.Area, t, v);
                                    if (prev == null)
                                    {
                                        prev = dao;
                                    }
                                    else
                                    {
                                        // The bracket is searched only when the target lies
                                        // strictly between the two samples' areas. The same cut
                                        // builder is passed to Search, so refinement uses the cut
                                        // family that produced the bracket.
                                        BisectSearch d = new BisectSearch(prev, dao, mj, ps, edgeA, edgeB);
                                        if (d.NeedsSplit())
                                        {
                                            SplitResult dx = d.Search(PerpendicularCut);
                                            if (dx != null) datoks.Add(dx);
                                        }
                                        prev = dao;
                                    }
                                }
                                else prev = null;
                            }

                            // 此处不与一头相连 纵线
                            prev = null;
                            // Second family: the parameter is measured along edge B and the
                            // perpendicular is dropped onto edge A.
                            for (int i = 1; i < c0; i++)
                            {
                                double t = i * dt;
                                Segment v = PerpendicularCutReverse(edgeA, edgeB, t);
                                List<Point3d2> o0 = null, o1 = null;
                                if (v != null)
                                {
                                    o0 = SplitPart(ps, v);
                                    o1 = SplitPartReversed(ps, v);
                                }
                                if (v != null && v.IsValidCut(ps) && o0 != null && o1 != null)
                                {
                                    ObjVer ov0 = new ObjVer(o0),
                                           ov1 = new ObjVer(o1);
                                    SplitResult dao = new SplitResult(o0, ov0.Geometry.Area, o1, ov1.Geometry.Area, t, v);
                                    if (prev == null)
                                    {
                                        prev = dao;
                                    }
                                    else
                                    {
                                        BisectSearch d = new BisectSearch(prev, dao, mj, ps, edgeA, edgeB);
                                        if (d.NeedsSplit())
                                        {
                                            SplitResult dx = d.Search(PerpendicularCutReverse);
                                            if (dx != null) datoks.Add(dx);
                                        }
                                        prev = dao;
                                    }
                                }
                                else prev = null;
                            }

                            // 此处不与一头外 纵线
                            prev = null;
                            // Third family: straight lines joining the points at equal t on both
                            // edges; the parameterless Search() falls back to the same
                            // InterpolatedCut.
                            for (int i = 1; i < c0; i++)
                            {
                                double t = i * dt;
                                Segment v = InterpolatedCut(edgeA, edgeB, t);
                                List<Point3d2> o0 = null, o1 = null;
                                if (v != null)
                                {
                                    o0 = SplitPart(ps, v);
                                    o1 = SplitPartReversed(ps, v);
                                }
                                if (v != null && v.IsValidCut(ps) && o0 != null && o1 != null)
                                {
                                    ObjVer ov0 = new ObjVer(o0),
                                           ov1 = new ObjVer(o1);
                                    SplitResult dao = new SplitResult(o0, ov0.Geometry.Area, o1, ov1.Geometry.Area, t, v);
                                    if (prev == null)
                                    {
                                        prev = dao;
                                    }
                                    else
                                    {
                                        BisectSearch d = new BisectSearch(prev, dao, mj, ps, edgeA, edgeB);
                                        if (d.NeedsSplit())
                                        {
                                            SplitResult dx = d.Search();
                                            if (dx != null) datoks.Add(dx);
                                        }
                                        prev = dao;
                                    }
                                }
                                else prev = null;
                            }
                        }
                    }
                }
                return false;
            }, 0);

            // 排序符合要求的结果
            datoks.SortSky(delegate(SplitResult a, SplitResult b)
            {
                // Matches are ordered by comparing cut lengths with this predicate, and the first
                // entry after sorting wins.
                return a.line.Length > b.line.Length;
            });

            SplitResult best;
            // With no match, os keeps the empty list created at the start and the result is null.
            if (datoks.Count == 0) return null;
            best = datoks[0];
            // If part A is within 0.01 of mj, part A is returned and part B goes to os. Otherwise
            // the parts are swapped.
            if (Math.Abs(mj - best.areaA) < 0.01)
            {
                os = best.partB;
                return best.partA;
            }
            else
            {
                os = best.partA;
                return best.partB;
            }
        }

        /// <summary>
        /// 切分楼板
        /// </summary>
        /// <param name="ps">楼板数据</param>
        /// <param name="mj">缩尺面积</param>
        /// <param name="os">面积大的分割数据</param>
        List<Point3d2> 切分非封口楼板(List<Point3d2> ps, double mj, out List<Point3d2> os)
        {
            // 构建索引
            Point3d2.SetIndex(ps);
            os = new List<Point3d2>();

            List<SplitResult> datoks = new List<SplitResult>();

            // 穷举加粗线
            Point3d2.fs(ps, delegate(wDat dat, List<wDat> back, List<wDat> next)
            {
                // 枚举加没有的边
                Point3d2 p0 = dat.curr,
                     p1 = dat.next;
                for (int j = 0; j < next.Count; j++)
                {
                    // 枚举B 的边
                    Point3d2 p2 = next[j].curr,
                        p3 = next[j].next;
                    if (AllDistinct(p0, p1, p2, p3))
                    {
                        if (LineMath1.GetLineIntersect(p0, p2, p1, p3, 1e-8) != null)
                        { // 需要交叉
                            Point3d2 v333 = p2;
                            p2 = p3;
                            p3 = v333;
                        }
                        if (LineMath1.GetLineIntersect(p0, p2, p1, p3, 1e-8) == null)
                        { // 不相交
                            Segment edgeA = new Segment(p0, p1);
                            Segment edgeB = new Segment(p2, p3);

                            // 计算缩尺
                            double len = edgeA.Length;
                            if (edgeB.Length > edgeA.Length) len = edgeB.Length;
                            // 计算分割步长
                            int c0 = (int)(len / 0.1);
                            double dt = 1.0 / c0;

                            SplitResult prev = null;
                            for (int i = 1; i < c0; i++)
                            {
                                double t = i * dt;
                                // Only the interpolated cut family is tried in this variant.
                                Segment v = InterpolatedCut(edgeA, edgeB, t);
                                if (v != null && v.IsValidCut(ps))
                                {
                                    // Each of SplitPart and SplitPartReversed returns null when
                                    // the cut's end lies on no walked edge.
                                    List<Point3d2> o0 = SplitPart(ps, v),
                                                   o1 = SplitPartReversed(ps, v);
                                    ObjVer ov0 = new ObjVer(o0),
                                           ov1 = new ObjVer(o1);
                                    SplitResult dao = null;
                                    if (o0 != null && o1 != null)
                                        dao = new SplitResult(o0, ov0.Geometry.Area, o1, ov1.Geometry.Area, t, v);

                                    // A cut that produced no part A or no part B leaves dao null, and
                                    // that null becomes prev for the next step, as for an invalid cut.
                                    if (prev == null || dao == null)
                                    {
                                        prev = dao;
                                    }
                                    else
                                    {
                                        BisectSearch d = new BisectSearch(prev, dao, mj, ps, edgeA, edgeB);
                                        if (d.NeedsSplit())
                                        {
                                            // Passing null makes Search build each refined cut
                                            // with InterpolatedCut, matching how the samples were
                                            // made.
                                            SplitResult dx = d.Search(null);
                                            if (dx != null) datoks.Add(dx);
                                        }
                                        prev = dao;
                                    }
                                }
                                else prev = null;
                            }
                        }
                    }
                }
                return false;
            }, 0);

            // 排序符合要求的结果
            datoks.SortSky(delegate(SplitResult a0, SplitResult b0)
            {
                return a0.line.Length > b0.line.Length;
            });

            SplitResult best;
            if (datoks.Count == 0) return null;
            best = datoks[0];
            // Search returns only results whose part A or part B is within 0.01 of mj, so the else
            // branch means only part B matched. The returned part is therefore always the matching
            // one.
            if (Math.Abs(mj - best.areaA) < 0.01)
            {
                os = best.partB;
                return best.partA;
            }
            else
            {
                os = best.partA;
                return best.partB;
            }
        }

        /// <summary>
        /// Joins the point at parameter t on edgeA to the point at the same t on edgeB; unlike the
        /// perpendicular builders, it never returns null.
        /// </summary>
        static Segment InterpolatedCut(Segment edgeA, Segment edgeB, double t)
        {
            Point3d2 p0 = edgeA.PointAt(t);
            Point3d2 p1 = edgeB.PointAt(t);

            return new Segment(p0, p1);
        }

        // 在A 上的点沿垂直方向作射线, 与B 求交
        static Segment PerpendicularCut(Segment edgeA, Segment edgeB, double t)
        {
            Point3d2 p00 = edgeA.PointAt(t);
            // v0 and v1 extend edgeA by 99999999 past each end. Rotating both by 90 degrees around
            // p00 gives a very long line through p00 that is perpendicular to edgeA.
            Point3d2 v0 = GeometryMath.Extend(edgeA.Start, edgeA.End, 99999999),
                v1 = GeometryMath.Extend(edgeA.End, edgeA.Start, 99999999);
            Point3d2 r0 = GeometryMath.Rotate(p00, Angle.FromDegrees(90), v0), // 旋转90度
                r1 = GeometryMath.Rotate(p00, Angle.FromDegrees(90), v1);

            // 交线
            Point3d2 vjx = LineMath1.GetLineIntersect(r0, r1, edgeB.Start, edgeB.End, 1e-8);
            // No intersection with edgeB at 1e-8 tolerance gives null, which callers treat as an
            // invalid sample.
            if (vjx == null) return null;
            return new Segment(p00, vjx);
        }

        // 交换两条边后作垂线切割
        static Segment PerpendicularCutReverse(Segment edgeA, Segment edgeB, double t)
        {
            // The same t is measured along edgeB, and the perpendicular is dropped onto edgeA.
            return PerpendicularCut(edgeB, edgeA, t);
        }

        /// <summary>
        /// 沿切割线取出楼板的一部分
        /// </summary>
        static List<Point3d2> SplitPart(List<Point3d2> ps, Segment line)
        {
            // Walks edges as consecutive list pairs starting at ps[0]. The part starts on the edge
            // holding line.Start, follows vertices until the edge holding line.End, and closes
            // back along the cut.
            List<Point3d2> os = new List<Point3d2>();
            // A cut end counts as lying on an edge when its distance to that edge is under 0.0001.
            double tol = 0.0001;
            for (int i = 1; i < ps.Count; i++)
            {
                Point3d2 p0 = ps[i - 1],
                    p1 = ps[i];
                // The start edge adds the cut start and that edge's end vertex. This test runs
                // before the end test, so an End lying on the same edge is not seen there.
                if (LineMath.GetPointMinDis(p0, p1, line.Start) < tol)
                {
                    os.Add(line.Start);
                    os.Add(p1);
                }
                else if (os.Count > 0)
                {
                    if (LineMath.GetPointMinDis(p0, p1, line.End) < tol)
                    {
                        os.Add(line.End);
                        os.Add(line.Start);
                        return os;
                    }
                    os.Add(p1);
                }
            }

            // If the end was not reached before the list ran out, the walk wraps to ps[0] and adds
            // each edge's first vertex until it reaches the edge holding the end.
            for (int i = 1; i < ps.Count; i++)
            {
                Point3d2 p0 = ps[i - 1],
                    p1 = ps[i];
                if (LineMath.GetPointMinDis(p0, p1, line.End) < tol)
                {
                    os.Add(p0);
                    os.Add(line.End);
                    os.Add(line.Start);
                    return os;
                }
                os.Add(p0);
            }
            // Returns null when no edge in the wrap-around pass holds line.End.
            return null;
        }

        /// <summary>
        /// 反向后沿切割线取出楼板的另一部分
        /// </summary>
        static List<Point3d2> SplitPartReversed(List<Point3d2> ps, Segment line)
        {
            // Performs the same walk over the list that ListCounter.Invertj returns; callers store
            // the result as part B.
            ps = ListCounter.Invertj(ps);
            return SplitPart(ps, line);
        }

        bool AllDistinct(params Point3d2[] ps)
        {
            // Equality comes from the Distinct overload with a selector applied to Point3d2, so
            // two equal points among the four give false.
            if (ps.Distinct(p => p).Count() == ps.Length) return true;
            return false;
        }


        #region ==私有类==

        class Segment
        {
            public Point3d2 Start;
            public Point3d2 End;
            /// <summary>
            /// Length is set only by the two-point constructor, so assigning Start or End later
            /// leaves it unchanged.
            /// </summary>
            public double Length;

            /// <summary>
            /// Leaves both ends null and Length at 0.
            /// </summary>
            public Segment()
            {
            }

            public Segment(Point3d2 start, Point3d2 end)
            {
                Start = start;
                End = end;
                计算长度();
            }

            /// <summary>
            /// 0、1时左右端点
            /// </summary>
            /// <param name="t">位置参数</param>
            public Point3d2 PointAt(double t)
            {
                // The distance passed to Extend is minus t times Length; for example, t = 0.25 on
                // a segment of length 4 passes -1.
                return GeometryMath.Extend(Start, End, -t * Length);
            }

            /// <summary>
            /// 画出切割线
            /// </summary>
            public void Draw()
            {
                List<Point3d2> ps = new List<Point3d2>();
                ps.Add(Start);
                ps.Add(End);
                // Draws the segment as a two-point polyline through ObjDat.CreatePolyline_, using
                // the 白 colour index and a name from the resource string table.
                ObjDat.CreatePolyline_(ps, CADColorIndex.白, Resources2.StringTable.GetString2(9912), false);
            }

            void 计算长度()
            {
                Length = GeometryMath.Distance(Start, End);
            }

            /// <summary>
            /// 查询断线是是否在楼板选面里面
            /// </summary>
            public bool IsValidCut(List<Point3d2> ps)
            {
                // 中点在外面
                if (!global::GisMath.GisBool.PointInPolygon(PointAt(0.5), ps)) return false;

                // Boundary hits are computed at 1e-8 tolerance, and a hit within 0.00001 of either
                // cut end counts as an end hit. For example, three hits with two at the ends leave
                // one crossing inside the span, so the cut is rejected.
                List<Point3d2> hits = LineMath1.GetLineIntersect(ps.ToArray(), Start, End, 1e-8);
                double tol = 0.00001;
                int endCount = 0; // 可以是端点的交点个数
                foreach (Point3d2 t in hits)
                {
                    if (GeometryMath.Distance(Start, t) < tol || GeometryMath.Distance(End, t) < tol) endCount++;
                }

                // 要求切割线 跟 楼板边线只能相交在端底
                if (hits.Count - endCount == 0) return true;
                return false;
            }
        }

        /// <summary>
        /// Holds one cut with its two parts and their areas, plus the t it was made at, which
        /// BisectSearch averages.
        /// </summary>
        class SplitResult
        {
            public SplitResult(List<Point3d2> pa, double sa, List<Point3d2> pb, double sb, double t, Segment cutLine)
            {
                line = cutLine;
                parameter = t;
                partA = pa;
                areaA = sa;
                partB = pb;
                areaB = sb;
            }

            public override string ToString()
            {
                // Debug text showing the cut length and both areas to two decimals.
                return string.Format("占空长度:{0:F2};   面积: {1:F2}; {2:F2}", line.Length, areaA, areaB);
            }

            /// <summary>
            /// 切割后的第一部分
            /// </summary>
            public List<Point3d2> partA;

            /// <summary>
            /// 第一部分的面积
            /// </summary>
            public double areaA;

            /// <summary>
            /// 切割后的第二部分
            /// </summary>
            public List<Point3d2> partB;
            /// <summary>
            /// 第二部分的面积
            /// </summary>
            public double areaB;

            /// <summary>
            /// 切割线在边上的位置参数
            /// </summary>
            public double parameter;

            /// <summary>
            /// 第二部分面积符合目标
            /// </summary>
            public bool isFinal;

            /// <summary>
            /// 切割线
            /// </summary>
            public Segment line;
        }

        /// <summary>
        /// 判断一次面积调到新的面积的方向
        /// </summary>
        class BisectSearch
        {
            /// <summary>
            /// Matches InterpolatedCut, PerpendicularCut and PerpendicularCutReverse, so any of
            /// them can drive the refinement.
            /// </summary>
            public delegate Segment CutDelegate(Segment edgeA, Segment edgeB, double t);

            public List<Point3d2> polygon;
            public double targetArea;
            Segment edgeA, edgeB;
           /// <summary>
           /// low and high are the two cuts that bracket the target; each recursion replaces one of
           /// them with the midpoint cut.
           /// </summary>
           public SplitResult low, high;

            /// <param name="lo">左边方向一直降低</param>
            /// <param name="hi">右边方向一直升高</param>
            /// <param name="target">目标寻找值</param>
            public BisectSearch(SplitResult lo, SplitResult hi, double target, List<Point3d2> ps, Segment lineA, Segment lineB)
            {
                edgeA = lineA;
                edgeB = lineB;
                polygon = ps;
                targetArea = target;
                low = lo;
                high = hi;
            }

            public SplitResult Search(CutDelegate cut = null, int depth = 0)
            {
                // Depth is capped by CadUtil.Config.ft最大尝试次数; past that cap the search returns
                // null.
                if (depth > CadUtil.Config.ft最大尝试次数) return null;

                double t = MidParameter();
                Segment line = null;

                // A null builder falls back to InterpolatedCut.
                if (cut == null) line = PolygonSplitter.InterpolatedCut(edgeA, edgeB, t);
                else line = cut(edgeA, edgeB, t);

                // 没切割的或者切割的达不到要求
                if (line == null) { return null; }

                // 在外面终止
                if (line.IsValidCut(polygon))
                {
                    List<Point3d2> p0 = SplitPart(polygon, line),
                       p1 = SplitPartReversed(polygon, line);
                    // A cut end that lies on no walked edge gives no part.
                    if (p0 == null || p1 == null) return null;
                    ObjVer ov0 = new ObjVer(p0),
                       ov1 = new ObjVer(p1);
                    SplitResult res = new SplitResult(p0, ov0.Geometry.Area, p1, ov1.Geometry.Area, t, line);

                    // A match on part A within 0.01 ends the search; a match only on part B is
                    // returned with isFinal set.
                    if (Math.Abs(res.areaA - targetArea) < 0.01) return res;
                    else if (Math.Abs(res.areaB - targetArea) < 0.01)
                    {
                        res.isFinal = true;
                        return res;
                    }
                    else
                    {
                        // Keeps the half whose ends bracket the target. If low..res does not
                        // bracket it, res..high is used even when it doesn't either, and the
                        // search then continues until a match, an invalid cut or the depth cap.
                        BisectSearch half = new BisectSearch(low, res, targetArea, polygon, edgeA, edgeB);
                        if (!half.NeedsSplit())
                            half = new BisectSearch(res, high, targetArea, polygon, edgeA, edgeB);
                        return half.Search(cut, depth + 1);
                    }
                }
                else
                { // 在圈里面相交
                    return null;
                }
            }

            /// <summary>
            /// 目标面积是否在两次切割之间
            /// </summary>
            public bool NeedsSplit()
            {
                // For example, low.areaA 8, high.areaA 12 and target 10 give true. The comparisons
                // are strict, so a sample exactly at the target does not form a bracket.
                if (high.areaA > targetArea && low.areaA < targetArea) return true;
                // This test catches brackets where part A's area falls from low to high while part
                // B's area rises.
                if (low.areaB < targetArea && high.areaB > targetArea) return true;
                return false;
            }

            /// <summary>
            /// 两次切割位置参数的中点
            /// </summary>
            public double MidParameter()
            {
                // Both branches give the mean of the two parameters; for example, 0.3 and 0.4 give
                // 0.35.
                if (low.parameter > high.parameter)
                    return low.parameter + (high.parameter - low.parameter) * 0.5;
                else
                    return high.parameter + (low.parameter - high.parameter) * 0.5;
            }

        }

        #endregion
    }
}
