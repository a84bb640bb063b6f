/*
 * Builds distance labels for the sides of the polylines in a curOp: each side whose anchor
 * settings allow drawing is turned into a DistanceSegment, optionally merged with its neighbours,
 * and drawn as a text entity beside the side. For each polyline, the per-polyline Draw pairs
 * consecutive vertices and calls GetPar on each pair. GetPar maps the pair back to original
 * coordinates and finds the matching boundary line in code.Version.四至.jzxs. 直线合并 then groups the
 * segments, and DrawZJ places, rotates and pushes each label off its line. Sides shorter than the
 * minimum label distance are returned to the caller through a ref list. One static Random shared
 * by every instance adds jitter to a length label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using LanriNex;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using CoreSYS2;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix.GisMath;
using BellaLor;

namespace TDQQ.s9.ZDTConfig
{
    /// <summary>
    /// 文字定位文字间距配置
    /// </summary>
    public class MoveDisConfig:MoveBase
    {
        /// <summary>
        /// 定位
        /// </summary>
        public AnchorConfig 定位 = new AnchorConfig();

        /// <summary>
        /// 间距
        /// </summary>
        public ZJ_DisConfig 注记 = new ZJ_DisConfig();

        /// <summary>
        /// 随机对象
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// 绘图
        /// </summary>
        public System.Collections.Generic.List<CurDrawDat> Draw(CurDatConf conf,  curOp curs, double zoom, BellaLor.CurPar par, Point3d2 rotCen, boxPar boxRotation)
        {
            // This overload gives the full Draw a throw-away list for skipped segments and
            // discards the first-polyline outputs, so callers who only want the drawings need not
            // supply them.
            System.Collections.Generic.List<DistanceSegment> a = new System.Collections.Generic.List<DistanceSegment>();
            curOKDat b;
            ObjDat c;
            return Draw(conf, curs, zoom, par, rotCen, boxRotation, ref a, out b, out c);
        }

        /// <summary>
        /// 绘图
        /// </summary>
        public System.Collections.Generic.List<CurDrawDat> Draw(CurDatConf conf,  curOp curs, double zoom, BellaLor.CurPar par, Point3d2 rotCen, boxPar boxRotation, ref System.Collections.Generic.List<DistanceSegment> tabdats, out curOKDat cur, out ObjDat code)
        {
            // Both outputs stay null when curs has no polylines. Otherwise they take the first
            // pair whose per-polyline Draw returned a list. That Draw always returns a list, even
            // an empty one, so this is the first pair visited.
            cur = null;
            code = null;
            System.Collections.Generic.List<CurDrawDat> a = new System.Collections.Generic.List<CurDrawDat>();
            // Every polyline of every curDat is drawn, and all their skipped segments build up in
            // the same tabdats list.
            foreach (curDat dat in curs.curs)
            {
                foreach (curOKDat dat2 in dat.curs2)
                {
                    System.Collections.Generic.List<CurDrawDat> drawn = this.Draw(curs, conf, dat2, dat.codeObjDat, zoom, par, rotCen, boxRotation, ref tabdats);
                    if (drawn == null)
                    {
                        continue;
                    }
                    a.AddRange(drawn);
                    if (cur == null)
                    {
                        cur = dat2;
                    }
                    if (code == null)
                    {
                        code = dat.codeObjDat;
                    }
                }
            }
            return a;
        }

        /// <summary>
        /// 绘图
        /// </summary>
        public System.Collections.Generic.List<CurDrawDat> Draw(curOp curs, CurDatConf conf, curOKDat dat, ObjDat code, double zoom, BellaLor.CurPar par, Point3d2 rotCen, boxPar boxRotation, ref System.Collections.Generic.List<DistanceSegment> tabs)
        {
            System.Collections.Generic.List<CurDrawDat> a = new System.Collections.Generic.List<CurDrawDat>();
            // When the label is disabled, the result is an empty list and tabs is left unchanged.
            if (this.注记.注记.是否禁用)
            {
                return a;
            }
            if (this.定位.isDraw(dat, code))
            {
                // Called once per polyline before any segment is built. It acts on the same code
                // object whose boundary lines GetPar later searches.
                MoveJZDConfig.Create界址点界址线(code);
                System.Collections.Generic.List<DistanceSegment> segments = new System.Collections.Generic.List<DistanceSegment>();
                // Starting at 1 pairs ps[i-1] with ps[i], so n points give n-1 sides; 4 points
                // give 3 sides, and 0 or 1 point give none.
                int pointIndex = 1;
                while (pointIndex < dat.curObj.Version.ps.Count)
                {
                    Point3d2 start = dat.curObj.Version.ps[pointIndex - 1];
                    Point3d2 end = dat.curObj.Version.ps[pointIndex];
                    // GetPar returns null for a side with no matching boundary line. The null is
                    // kept in the list because 直线合并 uses it to break runs.
                    DistanceSegment segment = DistanceSegment.GetPar(dat.curObj, start, end, par, rotCen, boxRotation, code);
                    segments.Add(segment);
                    pointIndex++;
                }
                segments = DistanceSegment.直线合并(dat, curs, segments, this.注记);
                // DrawZJ adds sides shorter than 最短注记距离 to this list instead of drawing them.
                System.Collections.Generic.List<DistanceSegment> skippedSegments = new System.Collections.Generic.List<DistanceSegment>();
                foreach (DistanceSegment seg in segments)
                {
                    if (seg != null)
                    {
                        CurDrawDat item = seg.DrawZJ(this.注记, this.定位, zoom, ref skippedSegments);
                        if (item != null)
                        {
                            // The drawing remembers the polyline it came from and its segment,
                            // including any merged parts.
                            item.焦点对象 = dat.curObj;
                            item.disPar = seg;
                            a.Add(item);
                        }
                    }
                }
                // Skipped sides are handed back to the caller, who may collect them across many
                // polylines.
                tabs.AddRange(skippedSegments);
            }
            return a;
        }

        /// <summary>
        /// 复制
        /// </summary>
        public MoveDisConfig Copy()
        {
            // The two settings objects are copied through their own Copy methods rather than
            // shared with the source.
            MoveDisConfig config = new MoveDisConfig();
            config.定位 = 定位.Copy();
            config.注记 = this.注记.Copy();
            return config;
        }

        public override string 注记内容
        {
            get
            {
                return this.注记.注记.注记内容;
            }
        }

        public override LanriNex.AnchorDat anchor
        {
            get
            {
                // The alignment is stored as text and converted to the AnchorDat enum each time
                // the property is read.
                return CoreSYS.enumOp.TextToEnum<AnchorDat>(this.定位.对齐方式);
            }
        }

        public override bool is禁用
        {
            get
            {
                return this.注记.注记.是否禁用;
            }
        }

        /// <summary>
        /// 内部对象
        /// </summary>
        public class DistanceSegment
        {
            /// <summary>
            /// 界址线
            /// </summary>
            public ObjDat LineObject;

            /// <summary>
            /// 起点
            /// </summary>
            public Point3d2 StartPoint;

            /// <summary>
            /// 终点
            /// </summary>
            public Point3d2 EndPoint;

            /// <summary>
            /// 原始坐标下的起点
            /// </summary>
            public Point3d2 v1_code;

            /// <summary>
            /// 原始坐标下的终点
            /// </summary>
            public Point3d2 v2_code;

            /// <summary>
            /// 图框坐标下的对象
            /// </summary>
            public ObjDat codeTK;

            /// <summary>
            /// 裁剪后
            /// </summary>
            public ObjDat 裁剪后;

            /// <summary>
            /// 距离
            /// </summary>
            public double code_dis;

            /// <summary>
            /// 合并对象
            /// </summary>
            public List<DistanceSegment> 合并对象;
            
            /// <summary>
            /// 是否共边
            /// </summary>
            public bool is是否共边;

            /// <summary>
            /// 复制
            /// </summary>
            public DistanceSegment Copy()
            {
                // A shallow copy: both copies share the line objects and the 合并对象 list. is是否共边 is
                // not copied, so the copy starts with false.
                DistanceSegment par = new DistanceSegment();
                par.LineObject = LineObject;
                par.StartPoint = StartPoint;
                par.EndPoint = EndPoint;
                par.v1_code = v1_code;
                par.v2_code = v2_code;
                par.codeTK = codeTK;
                par.裁剪后 = 裁剪后;
                par.code_dis = code_dis;
                par.合并对象 = 合并对象;
                return par;
            }

            /// <summary>
            /// 获取
            /// </summary>
            public static DistanceSegment GetPar(
                ObjDat 裁剪后, Point3d2 v1, Point3d2 v2, CurPar par, Point3d2 rotCen, boxPar boxRotation, ObjDat code)
            {
                DistanceSegment segment = new DistanceSegment();
                segment.裁剪后 = 裁剪后;
                segment.StartPoint = v1;
                segment.EndPoint = v2;
                // Each drawn endpoint is first passed back through fanzhuan with the rotation
                // centre, box rotation and par. BoxMoveZoom then carries it from the frame output
                // range into the clip range, so it can be compared with the boundary lines in
                // original coordinates.
                Point3d2 origin = MoveJZDConfig.fanzhuan(v1, rotCen, boxRotation, par);
                Point3d2 end = MoveJZDConfig.fanzhuan(v2, rotCen, boxRotation, par);
                Point3d2 startOnCode = CurMath.BoxMoveZoom(origin, par.图框输出范围, par.图形裁剪范围);
                Point3d2 endOnCode = CurMath.BoxMoveZoom(end, par.图框输出范围, par.图形裁剪范围);
                // codeTK goes the opposite way: code's own points are mapped from the clip range
                // into the frame output range.
                ObjDat dat = new ObjDat(CurMath.BoxMoveZoom(code.Version.ps, par.图形裁剪范围, par.图框输出范围));
                ObjDat match = null;
                // Only the first two points of each boundary line are compared, in either
                // direction, with a 0.001 tolerance. The first match wins.
                for (int i = 0; i < code.Version.四至.jzxs.Count; i++)
                {
                    ObjDat boundary = code.Version.四至.jzxs[i];
                    Point3d2 boundaryStart = boundary.Version.ps[0];
                    Point3d2 boundaryEnd = boundary.Version.ps[1];
                    if (IsSameSegment(startOnCode, endOnCode, boundaryStart, boundaryEnd, 0.001))
                    {
                        match = boundary;
                        break;
                    }
                }
                if (match == null)
                {
                    // A side with no boundary line is dropped; the caller sees null for it.
                    return null;
                }
                segment.LineObject = match;
                segment.v1_code = startOnCode;
                segment.v2_code = endOnCode;
                segment.codeTK = dat;
                // code_dis is measured in original coordinates. Both the minimum-distance test and
                // the merged sums use this value, not the drawn length.
                segment.code_dis = GeometryMath.Distance2(segment.v1_code, segment.v2_code);
                return segment;
            }

            /// <summary>
            /// 调整字头方向
            /// </summary>
            public static Angle 调整字头方向(Angle rotang)
            {
                // Angles strictly between 90 and 270 are turned half a circle so the text is not
                // upside down. For example, 120 becomes 300.
                double degrees = rotang.Degrees360;
                if ((degrees > 90.0) && (degrees < 270.0))
                {
                    rotang = Angle.FromDegrees360(rotang.Degrees360 + 180.0);
                }
                // After the first step, text still within 5 degrees of 270 is flipped to near 90.
                // For example, 272 becomes 92, and exactly 270 becomes 90.
                if (Math.Abs(rotang.Degrees360 - 270.0) < 5.0)
                {
                    rotang = Angle.FromDegrees360(rotang.Degrees360 + 180.0);
                }
                return rotang;
            }

            /// <summary>
            /// 计算垂直角度
            /// </summary>
            void 计算垂直角度(ZJ_DisConfig 注记, double zoom, double dis, out Point3d2 注记点_final, out Angle rotang_final, out Point3d2 注记点)
            {
                // rotang starts at 90 degrees and changes to 270 only when the trial point falls
                // on the side opposite to the one 是否注记在外部 asks for.
                Angle rotang = Angle.FromDegrees(90.0);
                double a = GeometryMath.Distance(this.StartPoint, this.EndPoint);
                // 注记点 comes from Extend with minus half the side length. It is also returned, as
                // the anchor that DrawZJ pushes the label away from.
                注记点 = GeometryMath.Extend(this.StartPoint, this.EndPoint, -a * 0.5);
                // The offset is half the text height plus the spacing scaled by zoom. For example,
                // height 2, spacing 1 and zoom 1.5 give 1 + 1.5 = 2.5.
                double b = (dis * 0.5) + (注记.与线段间隔距离 * zoom);
                Point3d2 offsetPoint = GeometryMath.Extend(this.StartPoint, 注记点, b);
                // The trial point is offsetPoint turned 90 degrees about 注记点. Whether it lies
                // inside the clipped polygon tells which side of the line that turn leads to.
                Point3d2 trial = GeometryMath.Rotate(注记点, Angle.FromDegrees(90.0), offsetPoint);
                // Inside with outside wanted, or outside with inside wanted, both choose 270. The
                // other two cases keep 90.
                if (this.裁剪后.Version.点是否在多边形内(trial))
                {
                    if (注记.是否注记在外部)
                    {
                        rotang = Angle.FromDegrees(270.0);
                    }
                }
                else if (!注记.是否注记在外部)
                {
                    rotang = Angle.FromDegrees(270.0);
                }
                注记点_final = GeometryMath.Rotate(注记点, rotang, offsetPoint);
                // The text angle is the angle at 注记点 between the +x direction and EndPoint, so the
                // text follows the side's direction.
                Angle textAngle = GeometryMath.angle(注记点, new Point3d2(注记点.x + 10.0, 注记点.y, 0.0), this.EndPoint);
                if (注记.智能调整字头方向)
                {
                    textAngle = 调整字头方向(textAngle);
                }
                rotang_final = textAngle;
            }

            /// <summary>
            /// 移动距离注记
            /// </summary>
            public static Point3d2 移动距离注记(Entity en_txt, Point3d2 注记出发点, double dis, ZJ_DisConfig 注记, double fontHeight)
            {
                SortBox box = new SortBox(en_txt);
                Point3d2 cenV3d = box.CenV3d;
                // The centre-to-start line is extended by width plus height, long enough to leave
                // the text box, so that it crosses one of the box edges.
                Point3d2 vd2 = GeometryMath.Extend(cenV3d, 注记出发点, box.Width + box.Height);
                List<Point3d2> hits = LineMath1.GetLineIntersect(box.GetPs().ToArray(), vd2, cenV3d, 1E-08);
                // With no crossing, the text is not moved and its box centre is returned.
                if (hits.Count < 1)
                {
                    return box.CenV3d;
                }
                // x is the distance from the centre to the box edge along that line. With rotation
                // on, the font height is used instead, since the box was measured after rotating.
                double x = GeometryMath.Distance2(hits[0], cenV3d);
                if (注记.启用旋转)
                {
                    x = fontHeight;
                }
                // The text is moved to the point Extend gives at minus (x + dis) along the
                // centre-to-start line. The new position is returned so the caller can work out
                // the shift.
                Point3d2 newPoint = GeometryMath.Extend(cenV3d, 注记出发点, -(x + dis));
                MatrixOp.MoveToPoint(en_txt, newPoint, false);
                return newPoint;
            }

            /// <summary>
            /// 绘制注记
            /// </summary>
            public CurDrawDat DrawZJ(ZJ_DisConfig 注记, AnchorConfig 定位, double zoom, ref List<DistanceSegment> noJzxs)
            {
                // kd is the total length along the line object's points. The jitter is minVal plus
                // a random fraction of |maxVal - minVal|; for example, min -0.01, max 0.01 and
                // fraction 0.25 give -0.005.
                double kd = GeometryMath.Distances(this.LineObject.Version.ps);
                double randomFraction = random.NextDouble();
                double range = Math.Abs(注记.maxVal - 注记.minVal);
                double jitter = 注记.minVal + (randomFraction * range);
                double jitteredLength = kd + jitter;
                string name = "所属对象";
                bool noOwnerLabel = true;
                foreach (DatLabel lab in this.LineObject.RunLabDat.dats)
                {
                    if (lab.name == name)
                    {
                        noOwnerLabel = false;
                        break;
                    }
                }
                // The "所属对象" label is added only when no label of that name exists, so an existing
                // value is never overwritten.
                if (noOwnerLabel)
                {
                    this.LineObject.RunLabDat.dats.Add(new DatLabel(name, jitteredLength.ToString(), false));
                }
                // Written as a negated >=, so a NaN code_dis also counts as too short. Short sides
                // go into noJzxs and produce no drawing.
                if (!(this.code_dis >= 注记.最短注记距离))
                {
                    noJzxs.Add(this);
                    return null;
                }
                // When the label configuration produces no text, the side is neither drawn nor
                // added to noJzxs.
                ObjDat dat = 注记.注记.Draw(this.LineObject, zoom, false);
                if (dat == null)
                {
                    return null;
                }
                // Text equal to this fixed string is deleted from the drawing and the side
                // produces no result.
                if (dat.DBTextString == "内蒙古中鼎鸿测绘")
                {
                    dat.Del();
                    return null;
                }
                CurDrawDat drawDat = new CurDrawDat();
                drawDat.objs.Add(dat.en);
                Point3d2 labelPos;
                Point3d2 anchor;
                Angle angle;
                // The text height is read from the unrotated box before the label is moved.
                this.计算垂直角度(注记, zoom, dat.Version.box.Height, out labelPos, out angle, out anchor);
                // Order matters here: move to the label point, then rotate, then push off the
                // line. 移动距离注记 measures the box after rotation.
                MatrixOp.MoveToPoint(dat.en, labelPos.x, labelPos.y, false);
                if (注记.启用旋转)
                {
                    MatrixOp.Rotation(dat.en, angle, null, false);
                }
                Point3d2 moved = 移动距离注记(dat.en, anchor, 注记.与线段间隔距离 * zoom, 注记, dat.DBText.Height);
                // The shift is how far the label ended up from the anchor. Both guide lines are
                // the side moved by this shift, once forward and once backward. For example, start
                // (0,0) with shift (0,3) gives (0,3) and (0,-3).
                double x = moved.x - anchor.x;
                double y = moved.y - anchor.y;
                Point3d2 guideStart = new Point3d2(this.StartPoint.x + x, this.StartPoint.y + y);
                Point3d2 guideEnd = new Point3d2(this.EndPoint.x + x, this.EndPoint.y + y);
                Point3d2 reverseStart = new Point3d2(this.StartPoint.x - x, this.StartPoint.y - y);
                Point3d2 reverseEnd = new Point3d2(this.EndPoint.x - x, this.EndPoint.y - y);
                drawDat.距离防压盖引导线 = new List<Point3d2> { guideStart, guideEnd };
                drawDat.距离防压盖引导线_反向 = new List<Point3d2> { reverseStart, reverseEnd };
                drawDat.距离线 = this.LineObject;
                // For a merged segment, the line objects of its parts are also recorded, in side
                // order.
                if (this.合并对象 != null)
                {
                    drawDat.距离线_合并 = new List<ObjDat>();
                    foreach (DistanceSegment par in 合并对象)
                    {
                        drawDat.距离线_合并.Add(par.LineObject);
                    }
                }
                // The box is taken after every move and rotation, so it reflects where the label
                // finally sits.
                drawDat.box = new SortBox(dat.en);
                return drawDat;
            }

            /// <summary>
            /// 端点是否重合
            /// </summary>
            static bool IsSameSegment(Point3d2 a, Point3d2 b, Point3d2 c, Point3d2 d, double e = 1E-06)
            {
                // Two segments match when their endpoints agree within e in either direction.
                // GetPar passes 0.001 instead of the default.
                if ((GeometryMath.Distance2(a, c) < e) && (GeometryMath.Distance2(b, d) < e))
                {
                    return true;
                }
                if ((GeometryMath.Distance2(a, d) < e) && (GeometryMath.Distance2(b, c) < e))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// 直线合并
            /// </summary>
            public static List<DistanceSegment> 直线合并(curOKDat cur, curOp curs, List<DistanceSegment> pars, ZJ_DisConfig zj)
            {
                // With merging off, the input comes back unchanged, including its null entries.
                if (!zj.是否合并注记)
                {
                    return pars;
                }
                // First pass: segments are split into runs at every null entry and wherever
                // CanMerge fails between neighbours. For example, [A, B, null, C] with A and B
                // mergeable gives [[A, B], [C]].
                List<List<DistanceSegment>> runs = new List<List<DistanceSegment>>();
                List<DistanceSegment> item = new List<DistanceSegment>();
                for (int parIndex = 0; parIndex < pars.Count; parIndex++)
                {
                    DistanceSegment par0 = pars[parIndex];
                    if (par0 == null)
                    {
                        if (item.Count != 0)
                        {
                            runs.Add(item);
                            item = new List<DistanceSegment>();
                        }
                    }
                    else if (item.Count == 0)
                    {
                        item.Add(par0);
                    }
                    else if (CanMerge(item[item.Count - 1], par0, zj))
                    {
                        item.Add(par0);
                    }
                    else
                    {
                        runs.Add(item);
                        item = new List<DistanceSegment> { par0 };
                    }
                }
                if (item.Count != 0)
                {
                    runs.Add(item);
                }
                // For a ring, the last run joins the front of the first when the bend between them
                // passes CanMerge. This is checked only when there are at least two runs.
                if ((runs.Count >= 2) && CanMerge(runs[runs.Count - 1][runs[runs.Count - 1].Count - 1], runs[0][0], zj))
                {
                    runs[runs.Count - 1].AddRange(runs[0]);
                    runs.RemoveAt(0);
                }
                // Second pass: each run is cut again after any segment whose end point is a vertex
                // of another closed polyline on the same layer that turns there by more than the
                // tolerance.
                List<List<DistanceSegment>> pieces = new List<List<DistanceSegment>>();
                List<DistanceSegment> piece = new List<DistanceSegment>();
                foreach (List<DistanceSegment> run in runs)
                {
                    // The last segment of a run is not tested, because a run always ends after it
                    // anyway.
                    for (int segIndex = 0; segIndex < (run.Count - 1); segIndex++)
                    {
                        piece.Add(run[segIndex]);
                        DistanceSegment par = run[segIndex];
                        Point3d2 vd = par.EndPoint;
                        bool cut = false;
                        foreach (curDat dat in curs.curs)
                        {
                            foreach (curOKDat dat2 in dat.curs2)
                            {
                                // The current polyline itself is skipped by reference. Only
                                // polylines on the same layer are considered.
                                if (!ReferenceEquals(dat2, cur) && (dat2.BoundEntity.Layer == cur.BoundEntity.Layer))
                                {
                                    bool closed = dat2.curObj.Version.IsPsClosed;
                                    for (int vertexIndex = 0; vertexIndex < dat2.curObj.Version.ps.Count; vertexIndex++)
                                    {
                                        // For a closed polyline, the last point repeats the first
                                        // and is not visited again. The indices wrap, so the point
                                        // after Count-2 is ps[0] and the point before 0 is
                                        // ps[Count-2].
                                        if (!closed || (vertexIndex != (dat2.curObj.Version.ps.Count - 1)))
                                        {
                                            Point3d2 vd3 = null;
                                            Point3d2 vd4 = null;
                                            Point3d2 vd5 = null;
                                            if (closed)
                                            {
                                                vd3 = dat2.curObj.Version.ps[vertexIndex];
                                                if (vertexIndex == (dat2.curObj.Version.ps.Count - 2))
                                                {
                                                    vd4 = dat2.curObj.Version.ps[0];
                                                }
                                                else
                                                {
                                                    vd4 = dat2.curObj.Version.ps[vertexIndex + 1];
                                                }
                                                if (vertexIndex == 0)
                                                {
                                                    vd5 = dat2.curObj.Version.ps[dat2.curObj.Version.ps.Count - 2];
                                                }
                                                else
                                                {
                                                    vd5 = dat2.curObj.Version.ps[vertexIndex - 1];
                                                }
                                                // The test only applies when the neighbour's vertex
                                                // coincides with this segment's end within 0.001.
                                                // Open neighbours never reach it.
                                                if (GeometryMath.Distance2(vd3, vd) < 0.001)
                                                {
                                                    // A near-straight reading between 179 and 181 is
                                                    // folded to its distance from 180. For example,
                                                    // 179.5 becomes 0.5, so a straight run through the
                                                    // vertex counts as a small bend.
                                                    double angleToNext = GeometryMath.angle_弯道(vd3, par.StartPoint, vd4);
                                                    if ((angleToNext > 179.0) && (angleToNext < 181.0))
                                                    {
                                                        angleToNext = Math.Abs(180.0 - angleToNext);
                                                    }
                                                    double angleToPrev = GeometryMath.angle_弯道(vd3, par.StartPoint, vd5);
                                                    if ((angleToPrev > 179.0) && (angleToPrev < 181.0))
                                                    {
                                                        angleToPrev = Math.Abs(180.0 - angleToPrev);
                                                    }
                                                    // A bend larger than the tolerance toward either the
                                                    // next or the previous vertex cuts the run here.
                                                    if ((angleToNext > zj.合并注记角度容差) || (angleToPrev > zj.合并注记角度容差))
                                                    {
                                                        cut = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (cut)
                                {
                                    break;
                                }
                            }
                            if (cut)
                            {
                                break;
                            }
                        }
                        if (cut)
                        {
                            pieces.Add(piece);
                            piece = new List<DistanceSegment>();
                        }
                    }
                    // The final segment always closes the current piece, so pieces never span two
                    // runs.
                    piece.Add(run[run.Count - 1]);
                    pieces.Add(piece);
                    piece = new List<DistanceSegment>();
                }
                runs = pieces;
                List<DistanceSegment> merged = new List<DistanceSegment>();
                foreach (List<DistanceSegment> par2 in runs)
                {
                    // Each piece becomes one segment. It is a shallow copy of the first part, with
                    // a cloned line object whose geometry is cut down to two points: the first
                    // part's ps[0] and the last part's ps[1].
                    DistanceSegment item3 = par2[0].Copy();
                    item3.LineObject = par2[0].LineObject.CloneObjDat();
                    item3.LineObject.DataLabel = par2[0].LineObject.DataLabel.Copy();
                    List<Point3d2> ends = new List<Point3d2>();
                    ends.Add(par2[0].LineObject.Version.ps[0]);
                    ends.Add(par2[par2.Count - 1].LineObject.Version.ps[1]);
                    item3.LineObject.Version = new ObjVer(ends, null);
                    item3.合并对象 = par2;
                    // The data labels are rebuilt as new DatLabel objects with the same names and
                    // values.
                    List<DatLabel> labels = new List<DatLabel>();
                    foreach (DatLabel item4 in item3.LineObject.DataLabel.dats)
                    {
                        labels.Add(new DatLabel(item4.name, item4.value, false));
                    }
                    item3.LineObject.DataLabel.dats = labels;
                    // A one-part piece keeps its own distance and endpoints. With two or more
                    // parts, the distances are summed (for example, 3.2 + 4.8 = 8.0), written into
                    // the "注记" label, and the end points are taken from the last part.
                    if (par2.Count >= 2)
                    {
                        item3.code_dis = ((from t in par2 select t.code_dis)).Sum();
                        foreach (DatLabel item5 in item3.LineObject.Lab.dats)
                        {
                            if (item5.name == "注记")
                            {
                                item5.value = item3.code_dis.ToString();
                            }
                        }
                        item3.EndPoint = par2[par2.Count - 1].EndPoint;
                        item3.v2_code = par2[par2.Count - 1].v2_code;
                    }
                    merged.Add(item3);
                }
                return merged;
            }

            /// <summary>
            /// 是否可合并
            /// </summary>
            static bool CanMerge(DistanceSegment a, DistanceSegment b, ZJ_DisConfig c)
            {
                // Mergeable when the bend at a's end, between a's start and b's end, is at most
                // the absolute tolerance. No 180-degree folding is done here.
                if (GeometryMath.angle_弯道(a.EndPoint, a.StartPoint, b.EndPoint) <= Math.Abs(c.合并注记角度容差))
                {
                    return true;
                }
                return false;
            }
        }
    }
}
