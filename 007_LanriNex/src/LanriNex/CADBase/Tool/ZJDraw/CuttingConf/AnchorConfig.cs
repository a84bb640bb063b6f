/*
 * Places a group of CAD entities (a label) relative to a reference shape, following one placement
 * rule made of string keys, offsets and flags. isDraw decides from layer, label text and object
 * type whether the rule applies at all. Move picks a target point, either from a reference box via
 * GetBoxPoint or from the object's own geometry via edge midpoints, vertex snapping, ray crossings
 * and FindOuterAnchor. It then moves the anchor point chosen by 对齐方式 onto that target and may
 * rotate the group. MoveJZD and the "上匹"/"下匹" branch of Move instead set the label beside a vertex
 * on its angle bisector.
 */
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using LanveRix.GisMath;
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;
using LanriNex.Engine;
using TDQQ.s9.ZDTConfig;
using StringTable = Resources2.StringTable;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf {
    public class AnchorConfig {
        /// <summary>
        /// Chooses the reference in Move: "外图框", "版面区" and "边框" are matched literally, two more
        /// values come from the string table, and any other value leaves the target at a default
        /// point.
        /// </summary>
        public string 定位参考;
        /// <summary>
        /// Matched both by equality and by Contains, so one value can hit several branches in
        /// GetBoxPoint and Move; later branches overwrite earlier ones.
        /// </summary>
        public string 绘制位置;
        /// <summary>
        /// Selects the point of the entity group's box that is moved onto the target; an unmatched
        /// value keeps the box centre.
        /// </summary>
        public string 对齐方式;
        /// <summary>
        /// Scaled by zoom wherever used; MoveJZD adds X偏移 and Y偏移 together and applies the sum
        /// along the bisector instead of per axis.
        /// </summary>
        public double X偏移;
        public double Y偏移;
        /// <summary>
        /// Scaled by zoom; used in the vertex-bisector branch of Move and in its outward shift
        /// along the edge-midpoint direction.
        /// </summary>
        public double 偏移距离;
        /// <summary>
        /// Compared in isDraw against fixed strings and object types; no match means the rule is
        /// not drawn.
        /// </summary>
        public string 生效条件;
        /// <summary>
        /// Accepted if it equals, or AnchorLayerOp relates it to, either the entity's layer or its
        /// virtual layer name.
        /// </summary>
        public string 作用图层;
        /// <summary>
        /// Not read by the placement code here; only carried over by Copy.
        /// </summary>
        public double 压盖级别;
        /// <summary>
        /// When set, isDraw rejects the object if running 标签失效文本 on it yields only whitespace.
        /// </summary>
        public bool 启用标签为空失效;
        public string 标签失效文本;
        /// <summary>
        /// Enables the rotation attempt at the end of Move, only for closed objects.
        /// </summary>
        public bool 旋转防压盖;

        /// <summary>
        /// Each condition is a separate if, so for a position string matching several keys the last
        /// matching branch decides. For "居中", BaseX and BaseY are fractions measured from the
        /// top-left corner, with y going down: top-left (0,100), width 50, height 20, BaseX 0.5,
        /// BaseY 0.5 gives (25,90). r_ang stays NaN and r_exp null unless an edge-midpoint branch
        /// runs; if nothing matches, a new default point is returned.
        /// </summary>
        public Point3d2 GetBoxPoint(SortBox box, MoveBase move, out Angle r_ang, out Point3d2 r_exp) {
            Point3d2 result = new Point3d2();
            r_ang = Angle.NaN;
            r_exp = null;
            if (绘制位置 == "居中") {
                result.x = box.TopLeftV3D.x + box.Width * move.BaseX;
                result.y = box.TopLeftV3D.y - box.Height * move.BaseY;
            }
            if (绘制位置 == "定位点" || 绘制位置 == "标签") {
                result = box.CenV3d;
            }
            // Corner keys use Contains, so compound position strings still select a corner.
            if (绘制位置.Contains("压盖")) {
                result = box.TopLeftV3D;
            }
            if (绘制位置.Contains(StringTable.GetString2(58330))) {
                result = box.TopRightV3D;
            }
            if (绘制位置.Contains(StringTable.GetString2(58340))) {
                result = box.BotLeftV3D;
            }
            if (绘制位置.Contains("角")) {
                result = box.BotRightV3D;
            }
            // Each edge-centre case accepts either of two table strings and keeps the box's centre
            // coordinate on the other axis.
            if (绘制位置.Contains(StringTable.GetString2(57584)) || 绘制位置.Contains(StringTable.GetString2(57762))) {
                result = new Point3d2(box.CenX, box.TopLeftV3D.y);
            }
            if (绘制位置.Contains(StringTable.GetString2(57592)) || 绘制位置.Contains(StringTable.GetString2(57750))) {
                result = new Point3d2(box.CenX, box.BotLeftV3D.y);
            }
            if (绘制位置.Contains(StringTable.GetString2(57600)) || 绘制位置.Contains(StringTable.GetString2(57756))) {
                result = new Point3d2(box.TopLeftV3D.x, box.CenY);
            }
            if (绘制位置.Contains(StringTable.GetString2(57608)) || 绘制位置.Contains(StringTable.GetString2(57744))) {
                result = new Point3d2(box.TopRightV3D.x, box.CenY);
            }
            // These four branches pass the same box outline; GetEdgeMidPoint picks the edge from
            // the position string itself and also fills the outward point and text angle.
            if (绘制位置.Contains(StringTable.GetString2(57804))) {
                GetEdgeMidPoint(box.GetPs(), out result, out r_exp, out r_ang, 绘制位置);
            }
            if (绘制位置.Contains(StringTable.GetString2(57780))) {
                GetEdgeMidPoint(box.GetPs(), out result, out r_exp, out r_ang, 绘制位置);
            }
            if (绘制位置.Contains(StringTable.GetString2(57792))) {
                GetEdgeMidPoint(box.GetPs(), out result, out r_exp, out r_ang, 绘制位置);
            }
            if (绘制位置.Contains(StringTable.GetString2(57768))) {
                GetEdgeMidPoint(box.GetPs(), out result, out r_exp, out r_ang, 绘制位置);
            }
            return result;
        }
        /// <summary>
        /// Closes an open polyline against a straight line so it has an area. The ring runs from
        /// the first vertex's point on the line from GetPointMinDis, through all vertices, to the
        /// last vertex's point on the line, and back to the first. Example: line (0,0)-(10,0),
        /// vertices (2,3),(5,4),(8,3) give ring (2,0),(2,3),(5,4),(8,3),(8,0),(2,0). The object
        /// needs at least one vertex.
        /// </summary>
        private ObjDat CloseToLine(curOKDat dat, Point3d2 lineStart, Point3d2 lineEnd) {
            var ring = new List<Point3d2>();
            Point3d2 firstFoot = null;
            LanveRix.GisMath.LineMath.GetPointMinDis(lineStart, lineEnd, dat.curObj.Version.ps[0], out firstFoot);
            Point3d2 lastFoot = null;
            LanveRix.GisMath.LineMath.GetPointMinDis(lineStart, lineEnd, dat.curObj.Version.ps[dat.curObj.Version.ps.Count - 1], out lastFoot);
            ring.Add(firstFoot);
            ring.AddRange(dat.curObj.Version.ps);
            ring.Add(lastFoot);
            ring.Add(firstFoot);
            return new ObjDat(ring);
        }
        /// <summary>
        /// Closed objects return origin unchanged, and objects that are neither 外部 nor 邻宗 return a
        /// copy of it. Otherwise four axis rays, as long as the layout width or height, are cast
        /// from origin, and each hit is the first crossing with the layout border on a side the
        /// object does not block. One hit: the object is closed against that border segment and the
        /// centroid of the result is used. Two or more hits: the first two closed shapes are
        /// intersected, falling back to PushOutOfOverlap when there is no intersection.
        /// </summary>
        private Point3d2 FindOuterAnchor(CurDrawDat drawDat, CurDatConf conf, curOKDat curOK, MoveBase move, double zoom, Point3d2 origin) {
            if (curOK.curObj.Version.isClosed) {
                return origin;
            }
            Point3d2 v3d = new Point3d2(origin);
            if (curOK.type == curType.外部 || curOK.type == curType.邻宗) {
                SortBox 版面区 = conf.版面区;
                var rays = new List<List<Point3d2>> {
                    new List<Point3d2>
                    {
                        origin,
                        new Point3d2(origin.x + 版面区.Width, origin.y)
                    },
                    new List<Point3d2>
                    {
                        origin,
                        new Point3d2(origin.x - 版面区.Width, origin.y)
                    },
                    new List<Point3d2>
                    {
                        origin,
                        new Point3d2(origin.x, origin.y + 版面区.Height)
                    },
                    new List<Point3d2>
                    {
                        origin,
                        new Point3d2(origin.x, origin.y - 版面区.Height)
                    }
                };
                // Collects one border crossing per usable ray; each crossing's tag is later read
                // as the border segment it lies on.
                var borderHits = new List<Point3d2>();
                foreach (List<Point3d2> item in rays) {
                    // A ray that crosses the object's own polyline means the object sits between
                    // origin and that border side, so that side is skipped.
                    if (LanveRix.GisMath.LineMath1.GetLineIntersect(curOK.curObj.Version.ps.ToArray(), item[0], item[1], 1E-08).Count != 0) {
                        continue;
                    }
                    List<Point3d2> crossings = LanveRix.GisMath.LineMath1.GetLineIntersect(版面区.BoxPS, item[0], item[1], 1E-08);
                    if (crossings.Count >= 1) {
                        borderHits.Add(crossings[0]);
                    }
                }
                // Hits are ordered by distance to origin through SortSky with this comparison;
                // only the first one or two are used afterwards.
                LinqExp.SortSky(borderHits, new LinqExp.SortPredicate<Point3d2>((p1, p2) => GeometryMath.Distance(p1, origin) > GeometryMath.Distance(p2, origin)));
                if (borderHits.Count >= 1) {
                    if (borderHits.Count < 2) {
                        List<Point3d2> segment = borderHits[0].tag as List<Point3d2>;
                        v3d = CloseToLine(curOK, segment[0], segment[1]).Version.x质心点;
                    } else {
                        // Builds a closed shape per hit whose tag holds a segment; hits without a
                        // segment tag are skipped.
                        var shapes = new List<ObjDat>();
                        foreach (Point3d2 hit in borderHits) {
                            List<Point3d2> hitSegment = hit.tag as List<Point3d2>;
                            if (hitSegment == null) {
                                continue;
                            }
                            shapes.Add(CloseToLine(curOK, hitSegment[0], hitSegment[1]));
                        }
                        List<InterDat> intersections = shapes[0].Version.qjj交集检查(shapes[1].Version);
                        // A null intersection result means the two closed shapes do not meet, so
                        // the point is pushed along the first hit's border segment instead.
                        if (intersections == null) {
                            v3d = PushOutOfOverlap(borderHits[0].tag as List<Point3d2>, drawDat, curOK, origin);
                        } else {
                            ObjDat objDat = null;
                            foreach (InterDat item2 in intersections) {
                                // Only results with typeInt of at least 3 are used. From each,
                                // only its first vs entry is taken, so the last qualifying result
                                // wins. Its centroid becomes the anchor and its shape is stored on
                                // drawDat.obj_包含.
                                if (item2 == null || item2.typeInt < 3) {
                                    continue;
                                }
                                foreach (vsObj item3 in item2.vs) {
                                    objDat = new ObjDat(item3.vs);
                                    break;
                                }
                            }
                            if (objDat != null) {
                                v3d = objDat.Version.x质心点;
                                drawDat.obj_包含 = objDat;
                            }
                        }
                    }
                }
            }
            return v3d;
        }
        /// <summary>
        /// Keeps point when segment is null or the ray finds no crossing. Otherwise the closed
        /// shape against the segment is stored on drawDat. A ray runs from the GetPointXJ point on
        /// the segment through point, twice the object's larger box side long, and the chosen
        /// crossing with the object becomes the limit. Candidates are then produced from the limit
        /// in steps of 0.05 of the label size, and the overlap state reported by 是否压盖 picks the
        /// result.
        /// </summary>
        private Point3d2 PushOutOfOverlap(List<Point3d2> segment, CurDrawDat drawDat, curOKDat curOK, Point3d2 point) {
            Point3d2 result = point;
            if (segment != null) {
                Point3d2 segStart = segment[0];
                Point3d2 segEnd = segment[1];
                drawDat.obj_包含 = CloseToLine(curOK, segStart, segEnd);
                Point3d2 foot = null;
                LanveRix.GisMath.LineMath.GetPointXJ(segStart, segEnd, point, out foot);
                Point3d2 rayEnd = GeometryMath.Extend(foot, point, curOK.curObj.Version.box.maxWidthorHeight * 2.0);
                List<Point3d2> crossings = LanveRix.GisMath.LineMath1.GetLineIntersect(curOK.curObj.Version.ps.ToArray(), foot, rayEnd, 1E-08);
                // Crossings are ordered so that crossings[0] is the crossing used as the stop limit for
                // the stepping.
                LinqExp.SortSky(crossings, new LinqExp.SortPredicate<Point3d2>((p1, p2) => GeometryMath.Distance(p1, foot) > GeometryMath.Distance(p2, foot)));
                if (crossings.Count >= 1) {
                    Point3d2 limit = crossings[0];
                    double factor = 0.0;
                    double stepSize = 0.05;
                    // Factor 0 places the first candidate at the limit itself; it stays the answer
                    // if no overlapping candidate is collected.
                    var best = ShiftPoint(drawDat, factor, limit, foot);
                    var overlapping = new List<Point3d2>();
                    while (true) {
                        Point3d2 shifted = ShiftPoint(drawDat, factor, limit, foot);
                        // Stepping ends once a candidate lies farther from the foot than the limit
                        // does.
                        if (GeometryMath.Distance(foot, shifted) > GeometryMath.Distance(foot, limit)) {
                            break;
                        }
                        double state = 0.0;
                        // Overlapping candidates keep their state in tagDis and their step factor
                        // in endWidth, so a chosen candidate can be re-shifted later from its
                        // factor.
                        if (drawDat.是否压盖(shifted, out state)) {
                            shifted.tagDis = state;
                            shifted.endWidth = factor;
                            overlapping.Add(shifted);
                        }
                        // Also stops once the reported state is 1e-5 or less.
                        if (state <= 1E-05) {
                            break;
                        }
                        factor += stepSize;
                    }
                    // Candidates are ordered by state through SortSky; the first one after
                    // ordering is used.
                    LinqExp.SortSky(overlapping, new LinqExp.SortPredicate<Point3d2>((p1, p2) => p1.tagDis > p2.tagDis));
                    if (overlapping.Count > 0) {
                        best = overlapping[0];
                    }
                    // A state of zero or less takes the chosen factor plus 0.15 and shifts again
                    // from the limit.
                    if (best.tagDis <= 0.0) {
                        // 就近的位置仍然很近，再延伸一段，碰撞基本没解了。
                        result = ShiftPoint(drawDat, best.endWidth + 0.15, limit, foot);
                    }else {
                        result = best;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Holds a segment's end points, its midpoint and a distance value together.
        /// </summary>
        private class SegmentData {
            public Point3d2 StartPoint;
            public Point3d2 EndPoint;
            public Point3d2 MidPoint;
            public double Distance;

            public SegmentData(Point3d2 start, Point3d2 end, Point3d2 mid, double distance) {
                StartPoint = start;
                EndPoint = end;
                MidPoint = mid;
                Distance = distance;
            }
        }

        /// <summary>
        /// Returns GeometryMath.Extend on the origin→edge line with the distance negated. The
        /// distance is factor times the label box width, or its height when the line is more
        /// vertical than horizontal. Example: width 4, height 2, origin (0,0), edge (1,5): |dy| 5
        /// exceeds |dx| 1, so factor 0.25 gives a distance of 0.5.
        /// </summary>
        private Point3d2 ShiftPoint(CurDrawDat drawDat, double factor, Point3d2 edge, Point3d2 origin) {
            double distance = drawDat.box.Width * factor;
            if (Math.Abs(origin.y - edge.y) > Math.Abs(origin.x - edge.x)) {
                distance = drawDat.box.Height * factor;
            }
            return GeometryMath.Extend(origin, edge, 0.0 - distance);
        }

        /// <summary>
        /// Sets the label beside vertex index of code, on the bisector of the corner angle. The
        /// offset is half the label height, negated for "下匹". The vertex, its neighbours and the
        /// polygon are mapped from par.图形裁剪范围 to par.图框输出范围 first, so all geometry shares one
        /// space. The method returns without moving anything when a neighbour is missing.
        /// </summary>
        public void MoveJZD(CurDrawDat objs, ObjDat code, int index, double zoom, BellaLor.CurPar par) {
            if (绘制位置.Contains("上匹")) {
                objs.obj_包含 = code;
            } else {
                objs.obj_反包含 = code;
            }
            double offset = objs.box.Height * 0.5;
            if (绘制位置.Contains("上匹")) {
                objs.obj_包含 = code;
            } else {
                objs.obj_反包含 = code;
            }
            if (绘制位置.Contains("下匹")) {
                offset *= -1.0;
            }
            Point3d2 target = code.Version.ps[index];
            Point3d2 vertex = new Point3d2(target);
            Point3d2 prev = null;
            // At index 0 of a closed shape the previous vertex is Count-2 and after the last index
            // the next is 1; both skip the last entry, which on a closed ring repeats the first
            // vertex.
            if (index - 1 >= 0) {
                prev = code.Version.ps[index - 1];
            } else if (code.Version.isClosed) {
                prev = code.Version.ps[code.Version.ps.Count - 2];
            }
            Point3d2 next = null;
            if (index + 1 < code.Version.ps.Count) {
                next = code.Version.ps[index + 1];
            } else if (code.Version.isClosed) {
                next = code.Version.ps[1];
            }
            // Open shapes at their first or last vertex have no corner, so nothing is moved.
            if (ReferenceEquals(next, null) || ReferenceEquals(prev, null)) {
                return;
            }
            vertex = CurMath.BoxMoveZoom(vertex, par.图形裁剪范围, par.图框输出范围);
            target = vertex;
            prev = CurMath.BoxMoveZoom(prev, par.图形裁剪范围, par.图框输出范围);
            next = CurMath.BoxMoveZoom(next, par.图形裁剪范围, par.图框输出范围);
            // A point offset away along the incoming edge, rotated about the vertex by half the
            // corner angle, lies on the bisector. Adding 180° gives the opposite side.
            Point3d2 pivot = GeometryMath.Extend(prev, vertex, -offset);
            // Example: a 90° corner gives half 45° and opposite 225°; rotating the offset point by
            // these gives the two ends of the bisector.
            Angle rotang = GeometryMath.angle(vertex, prev, next);
            Angle halfAngle = Angle.FromDegrees360(rotang.Degrees360 * 0.5);
            Angle oppositeAngle = Angle.FromDegrees360(halfAngle.Degrees360 + 180.0);
            Point3d2 inner = GeometryMath.Rotate(vertex, halfAngle, pivot);
            Point3d2 outer = GeometryMath.Rotate(vertex, oppositeAngle, pivot);
            // Inside and outside can only be told apart for closed shapes. For open shapes target
            // stays the mapped vertex.
            if (code.Version.isClosed) {
                ObjDat p = new ObjDat(CurMath.BoxMoveZoom(code.Version.ps, par.图形裁剪范围, par.图框输出范围));
                if (p.Version.点是否在多边形内(inner)) {
                    target = 绘制位置.Contains("上匹") ? inner : outer;
                } else {
                    target = 绘制位置.Contains("上匹") ? outer : inner;
                }
            }
            // The label is first centred on the target so its box can be measured where it will
            // sit.
            foreach (Autodesk.AutoCAD.DatabaseServices.Entity item in objs.objs) {
                MatrixOp.MoveToPoint(item, objs.box.CenV3d, target, false);
            }
            List<SortBox> labelBoxes = new List<SortBox>();
            foreach (Autodesk.AutoCAD.DatabaseServices.Entity item2 in objs.objs) {
                SortBox sortBox = new SortBox(item2);
                labelBoxes.Add(sortBox);
            }
            SortBox labelBox = new SortBox(labelBoxes);
            // The bisector runs from target to the other bisector point; it is intersected with
            // the label box's outline.
            Point3d2 edgeEnd = ReferenceEquals(target, inner) ? outer : inner;
            var boxHits = LanveRix.GisMath.LineMath1.GetLineIntersect(labelBox.BoxPS, target, edgeEnd, 1E-08);
            // With one crossing, that crossing point is moved to target pushed along the
            // vertex→target line by offset plus (X偏移+Y偏移)·zoom. Example: height 3, X偏移 1, Y偏移 0
            // and zoom 2 give a shift of 1.5+2 = 3.5.
            if (boxHits.Count == 1) {
                double shift = offset + (X偏移 + Y偏移) * zoom;
                Point3d2 dest = GeometryMath.Extend(target, vertex, 0.0 - shift);
                foreach (Autodesk.AutoCAD.DatabaseServices.Entity item3 in objs.objs) {
                    MatrixOp.MoveToPoint(item3, boxHits[0], dest, false);
                }
            } else {
                // Otherwise the label centre is moved instead, so half the label width is added to
                // the shift.
                double centreShift = labelBox.Width * 0.5 + (offset + (X偏移 + Y偏移) * zoom);
                Point3d2 mZ = GeometryMath.Extend(target, vertex, 0.0 - centreShift);
                foreach (Autodesk.AutoCAD.DatabaseServices.Entity item4 in objs.objs) {
                    MatrixOp.MoveToPoint(item4, labelBox.CenV3d, mZ, false);
                }
            }
        }

        /// <summary>
        /// Uses the points' minimum bounding box, turned clockwise, with corners from
        /// Get四至方位2(35.0) ordered from top-left. The position string picks a pair of consecutive
        /// corners as the edge. If there is no box, or the corner count differs from the box's, the
        /// first and last input points form the edge instead. textAngle is the edge's angle from
        /// the +x direction, flipped by 调整字头方向 to keep text upright.
        /// </summary>
        private void GetEdgeMidPoint(List<Point3d2> points, out Point3d2 midPoint, out Point3d2 outerPoint, out Angle textAngle, string position) {
            List<Point3d2> miniBox = new ObjVer(points, (ObjDat)null).GetMiniBoxForV3D();
            Point3d2 start, end, left, right;
            if (miniBox != null) {
                ObjVer ver = new ObjVer(miniBox, (ObjDat)null);
                ver.get转换为顺时针();
                List<Point3d2> corners = ver.Get四至方位2(35.0).四至坐标_按左上角排序();
                if (corners.Count != miniBox.Count) {
                    start = points[0];
                    end = points[points.Count - 1];
                } else if (position.Contains(StringTable.GetString2(57762))) {
                    start = corners[0];
                    end = corners[1];
                } else if (position.Contains(StringTable.GetString2(57744))) {
                    start = corners[1];
                    end = corners[2];
                } else if (position.Contains(StringTable.GetString2(57750))) {
                    start = corners[2];
                    end = corners[3];
                } else {
                    start = corners[3];
                    end = corners[4];
                }
            } else {
                start = points[0];
                end = points[points.Count - 1];
            }
            // The midpoint is the edge's end pulled back by half its length along the edge.
            midPoint = GeometryMath.Extend(start, end, GeometryMath.Distance2(start, end) * -0.5);
            textAngle = GeometryMath.angle(midPoint, new Point3d2(midPoint.x + 10.0, midPoint.y), end);
            textAngle = 调整字头方向(textAngle);
            // Rotating the edge end ±90° about the midpoint gives two points perpendicular to the
            // edge, one on each side.
            left = GeometryMath.Rotate(midPoint, Angle.FromDegrees360(90.0), end);
            right = GeometryMath.Rotate(midPoint, Angle.FromDegrees360(270.0), end);
            // The first key takes the higher point, the second the one further right, the third
            // the lower one, and any other position the one further left.
            if (position.Contains(StringTable.GetString2(57762))) {
                outerPoint = left.y > right.y ? left : right;
                return;
            }
            if (position.Contains(StringTable.GetString2(57744))) {
                outerPoint = left.x > right.x ? left : right;
                return;
            }
            if (position.Contains(StringTable.GetString2(57750))) {
                outerPoint = left.y > right.y ? right : left;
                return;
            }
            outerPoint = left.x > right.x ? right : left;
        }

        /// <summary>
        /// Picks the target v3d, picks the group's anchor v3d2 from 对齐方式, moves v3d2 onto v3d and
        /// may then rotate. The "上匹"/"下匹" branch returns early after its own move once a box
        /// crossing is found, so it skips the final move, rotation and anti-overlap step. Setting
        /// moveAngle to false skips vertex snapping and the bisector branch.
        /// </summary>
        public void Move(CurDrawDat objs, CurDatConf conf, curOKDat curOK, MoveBase move, double zoom, bool moveAngle = true) {
            Point3d2 v3d = new Point3d2();
            Point3d2 v3d2 = new Point3d2();
            Angle angle = Angle.NaN;
            Point3d2 exp = null;
            // For box references GetBoxPoint also fills angle and exp; these feed the rotation and
            // outward shift further down.
            if (定位参考 == "外图框") {
                v3d = GetBoxPoint(conf.外图框.Version.box, move, out angle, out exp);
            }
            if (定位参考 == StringTable.GetString2(55736)) {
                v3d = GetBoxPoint(conf.版面区加留白, move, out angle, out exp);
            }
            if (定位参考 == "版面区") {
                v3d = GetBoxPoint(conf.版面区, move, out angle, out exp);
            }
            if (定位参考 == StringTable.GetString2(55756)) {
                v3d = GetBoxPoint(curOK.curObj.Version.box, move, out angle, out exp);
            }
            // "边框" reads the object itself rather than a layout box and uses several refinements
            // not available for other references.
            if (定位参考 == "边框") {
                if (绘制位置 == "居中") {
                    v3d.x = curOK.curObj.Version.box.TopLeftV3D.x + curOK.curObj.Version.box.Width * move.BaseX;
                    v3d.y = curOK.curObj.Version.box.TopLeftV3D.y - curOK.curObj.Version.box.Height * move.BaseY;
                } else if (绘制位置 == "标签") {
                    v3d = curOK.curObj.Version.box.CenV3d;
                    v3d = FindOuterAnchor(objs, conf, curOK, move, zoom, v3d);
                } else if (绘制位置 == "定位点") {
                    v3d = curOK.curObj.Version.x质心点;
                    v3d = FindOuterAnchor(objs, conf, curOK, move, zoom, v3d);
                } else {
                    // Starts from the box point, then side keys replace it with the outer extreme
                    // of the matching 四至 edge from Get四至方位2(35.0).
                    v3d = GetBoxPoint(curOK.curObj.Version.box, move, out angle, out exp);
                    LanriNex.Engine.SZLine e = curOK.curObj.Version.Get四至方位2(35.0);
                    if (绘制位置.Contains(StringTable.GetString2(57762))) {
                        SortBox northBox = new SortBox(LanriNex.Engine.SZLine.V3dLineToListV3d(e.北));
                        v3d = new Point3d2(northBox.CenX, northBox.maxY);
                    }
                    if (绘制位置.Contains(StringTable.GetString2(57750))) {
                        SortBox southBox = new SortBox(LanriNex.Engine.SZLine.V3dLineToListV3d(e.南));
                        v3d = new Point3d2(southBox.CenX, southBox.minY);
                    }
                    if (绘制位置.Contains(StringTable.GetString2(57756))) {
                        SortBox westBox = new SortBox(LanriNex.Engine.SZLine.V3dLineToListV3d(e.西));
                        v3d = new Point3d2(westBox.minX, westBox.CenY);
                    }
                    if (绘制位置.Contains(StringTable.GetString2(57744))) {
                        SortBox eastBox = new SortBox(LanriNex.Engine.SZLine.V3dLineToListV3d(e.东));
                        v3d = new Point3d2(eastBox.maxX, eastBox.CenY);
                    }
                    // exp from GetBoxPoint is discarded, so only the edge-midpoint branches below
                    // provide an outward point for the shift in the else branch.
                    exp = null;
                    if (绘制位置.Contains(StringTable.GetString2(57804))) {
                        GetEdgeMidPoint(LanriNex.Engine.SZLine.V3dLineToListV3d(e.北), out v3d, out exp, out angle, 绘制位置);
                    }
                    if (绘制位置.Contains(StringTable.GetString2(57780))) {
                        GetEdgeMidPoint(LanriNex.Engine.SZLine.V3dLineToListV3d(e.南), out v3d, out exp, out angle, 绘制位置);
                    }
                    if (绘制位置.Contains(StringTable.GetString2(57792))) {
                        GetEdgeMidPoint(LanriNex.Engine.SZLine.V3dLineToListV3d(e.西), out v3d, out exp, out angle, 绘制位置);
                    }
                    if (绘制位置.Contains(StringTable.GetString2(57768))) {
                        GetEdgeMidPoint(LanriNex.Engine.SZLine.V3dLineToListV3d(e.东), out v3d, out exp, out angle, 绘制位置);
                    }
                    // Snaps to the vertex nearest the current target. Each copy records its index,
                    // which the bisector branch below needs to find the neighbours.
                    if (绘制位置.Contains(StringTable.GetString2(58360)) && moveAngle) {
                        List<Point3d2> vertices = new List<Point3d2>();
                        int vertexIndex = 0;
                        foreach (Point3d2 item in curOK.curObj.Version.ps) {
                            Point3d2 vertex = new Point3d2(item.x, item.y, item.z);
                            vertex.tagDis = GeometryMath.Distance2(item, v3d);
                            vertex.index = vertexIndex;
                            vertices.Add(vertex);
                            vertexIndex++;
                        }
                        LinqExp.SortSky(vertices, new LinqExp.SortPredicate<Point3d2>((p1, p2) => p1.tagDis > p2.tagDis));
                        if (vertices.Count != 0) {
                            v3d = vertices[0];
                        }
                    }
                    // Casts a line from the target across the object, starting 1 unit behind it
                    // and reaching the box height or width plus 1 beyond. The direction depends on
                    // which of four keys is present. Among polyline segments the line crosses, the
                    // midpoint of the one whose crossing is nearest the target becomes the new
                    // target.
                    if (绘制位置.Contains(StringTable.GetString2(15886))) {
                        Point3d2 lineStart = null;
                        Point3d2 lineEnd = null;
                        if (绘制位置.Contains(StringTable.GetString2(15812))) {
                            lineStart = new Point3d2(v3d.x, v3d.y + 1.0);
                            lineEnd = new Point3d2(v3d.x, v3d.y - curOK.curObj.Version.box.Height - 1.0);
                        }
                        if (绘制位置.Contains(StringTable.GetString2(15818))) {
                            lineStart = new Point3d2(v3d.x, v3d.y - 1.0);
                            lineEnd = new Point3d2(v3d.x, v3d.y + curOK.curObj.Version.box.Height + 1.0);
                        }
                        if (绘制位置.Contains(StringTable.GetString2(15800))) {
                            lineStart = new Point3d2(v3d.x - 1.0, v3d.y);
                            lineEnd = new Point3d2(v3d.x + curOK.curObj.Version.box.Width + 1.0, v3d.y);
                        }
                        if (绘制位置.Contains(StringTable.GetString2(15806))) {
                            lineStart = new Point3d2(v3d.x + 1.0, v3d.y);
                            lineEnd = new Point3d2(v3d.x - curOK.curObj.Version.box.Width - 1.0, v3d.y);
                        }
                        if (!ReferenceEquals(lineStart, null) && !ReferenceEquals(lineEnd, null)) {
                            List<Point3d2> ps = curOK.curObj.Version.ps;
                            var midPoints = new List<Point3d2>();
                            // Starting at 1 pairs each vertex with its predecessor; fewer than two
                            // vertices means no segments.
                            for (int i = 1; i < ps.Count && ps.Count >= 2; i++) {
                                Point3d2 cross = LanveRix.GisMath.LineMath1.GetLineIntersect_考虑重叠(lineStart, lineEnd, ps[i - 1], ps[i], 1E-08);
                                if (ReferenceEquals(cross, null)) {
                                    continue;
                                }
                                // Example: segment (0,0)-(10,0) gives the midpoint (5,0).
                                Point3d2 midPoint = GeometryMath.Extend(ps[i - 1], ps[i], GeometryMath.Distance(ps[i - 1], ps[i]) * -0.5);
                                midPoint.tagDis = GeometryMath.Distance2(v3d, cross);
                                midPoints.Add(midPoint);
                            }
                            if (midPoints.Count >= 1) {
                                LinqExp.SortSky(midPoints, new LinqExp.SortPredicate<Point3d2>((p1, p2) => p1.tagDis > p2.tagDis));
                                v3d = midPoints[0];
                            }
                        }
                    }
                }
            }
            // The centre is the default anchor; each matched key replaces it with a copy of a
            // corner or edge-centre point of the group's box.
            v3d2 = objs.box.CenV3d;
            if (对齐方式 == StringTable.GetString2(57544)) {
                v3d2 = new Point3d2(objs.box.TopLeftV3D);
            }
            if (对齐方式 == StringTable.GetString2(57552)) {
                v3d2 = new Point3d2(objs.box.BotLeftV3D);
            }
            if (对齐方式 == StringTable.GetString2(57560)) {
                v3d2 = new Point3d2(objs.box.TopRightV3D);
            }
            if (对齐方式 == StringTable.GetString2(57568)) {
                v3d2 = new Point3d2(objs.box.BotRightV3D);
            }
            if (对齐方式 == StringTable.GetString2(57584)) {
                v3d2 = new Point3d2(objs.box.CenV3d.x, objs.box.TopLeftV3D.y);
            }
            if (对齐方式 == StringTable.GetString2(57592)) {
                v3d2 = new Point3d2(objs.box.CenV3d.x, objs.box.BotLeftV3D.y);
            }
            if (对齐方式 == StringTable.GetString2(57600)) {
                v3d2 = new Point3d2(objs.box.TopLeftV3D.x, objs.box.CenV3d.y);
            }
            if (对齐方式 == StringTable.GetString2(57608)) {
                v3d2 = new Point3d2(objs.box.TopRightV3D.x, objs.box.CenV3d.y);
            }
            // Uses v3d.index, which the vertex-snapping step sets; without that step the point
            // carries whatever index it already had.
            if ((绘制位置.Contains("上匹") || 绘制位置.Contains("下匹")) && moveAngle) {
                if (绘制位置.Contains("上匹")) {
                    objs.obj_包含 = curOK.curObj;
                } else {
                    objs.obj_反包含 = curOK.curObj;
                }
                // The full label height is used here, twice the offset in MoveJZD.
                double offset = objs.box.Height;
                if (绘制位置.Contains("下匹")) {
                    offset *= -1.0;
                }
                Point3d2 cZh = v3d;
                List<Point3d2> ps = curOK.curObj.Version.ps;
                Point3d2 prev = null;
                if (cZh.index - 1 >= 0) {
                    prev = ps[cZh.index - 1];
                } else if (curOK.curObj.Version.isClosed) {
                    prev = ps[ps.Count - 2];
                }
                Point3d2 next = null;
                if (cZh.index + 1 < ps.Count) {
                    next = ps[cZh.index + 1];
                } else if (curOK.curObj.Version.isClosed) {
                    next = ps[1];
                }
                if (!ReferenceEquals(next, null) && !ReferenceEquals(prev, null)) {
                    Point3d2 pivot = GeometryMath.Extend(prev, cZh, 0.0 - offset);
                    Angle cornerAngle = GeometryMath.angle(cZh, prev, next);
                    Angle halfAngle = Angle.FromDegrees360(cornerAngle.Degrees360 * 0.5);
                    Angle oppositeAngle = Angle.FromDegrees360(halfAngle.Degrees360 + 180.0);
                    Point3d2 inner = GeometryMath.Rotate(cZh, halfAngle, pivot);
                    Point3d2 outer = GeometryMath.Rotate(cZh, oppositeAngle, pivot);
                    if (curOK.curObj.Version.isClosed) {
                        if (curOK.curObj.Version.点是否在多边形内(inner)) {
                            v3d = 绘制位置.Contains("上匹") ? inner : outer;
                        } else {
                            v3d = 绘制位置.Contains("上匹") ? outer : inner;
                        }
                    }
                    foreach (Autodesk.AutoCAD.DatabaseServices.Entity item in objs.objs) {
                        MatrixOp.MoveToPoint(item, objs.box.CenV3d, v3d, false);
                    }
                    List<SortBox> labelBoxes = new List<SortBox>();
                    foreach (Autodesk.AutoCAD.DatabaseServices.Entity item in objs.objs) {
                        labelBoxes.Add(new SortBox(item));
                    }
                    SortBox labelBox = new SortBox(labelBoxes);
                    // Both ends are pushed outward by width plus twice height so the line surely
                    // spans the label box before it is intersected with it.
                    Point3d2 edgeEnd = ReferenceEquals(v3d, inner) ? outer : inner;
                    double length = labelBox.Width + labelBox.Height * 2.0;
                    edgeEnd = GeometryMath.Extend(v3d, edgeEnd, length);
                    v3d = GeometryMath.Extend(edgeEnd, v3d, length);
                    List<Point3d2> boxHits = LanveRix.GisMath.LineMath1.GetLineIntersect(labelBox.BoxPS, v3d, edgeEnd, 1E-08);
                    Point3d2 nearestHit = null;
                    double nearest = double.MaxValue;
                    // Of the box crossings, the one closest to the vertex is the label's near
                    // edge.
                    foreach (Point3d2 item in boxHits) {
                        double distance = GeometryMath.Distance2(item, cZh);
                        if (distance < nearest) {
                            nearestHit = item;
                            nearest = distance;
                        }
                    }
                    // The near edge is moved to the vertex pushed out by offset plus 偏移距离·zoom,
                    // then X偏移 and Y偏移 are added per axis.
                    if (!ReferenceEquals(nearestHit, null)) {
                        double shift = offset + 偏移距离 * zoom;
                        Point3d2 mZ = GeometryMath.Extend(v3d, cZh, 0.0 - shift);
                        mZ.x += X偏移 * zoom;
                        mZ.y += Y偏移 * zoom;
                        foreach (Autodesk.AutoCAD.DatabaseServices.Entity item in objs.objs) {
                            MatrixOp.MoveToPoint(item, nearestHit, mZ, false);
                        }
                        return;
                    }
                }
            } else {
                // Moves the target along the target→exp direction so the label clears the edge by
                // half its height plus 偏移距离·zoom; exp is set only by the edge-midpoint branches.
                if (绘制位置.Contains(StringTable.GetString2(57486)) && 定位参考 == "边框") {
                    v3d = GeometryMath.Extend(v3d, exp, 0.0 - GeometryMath.Distance2(v3d, exp) + objs.box.Height * 0.5 + 偏移距离 * zoom);
                }
                Point3d2 mZ = v3d;
                mZ.x += X偏移 * zoom;
                Point3d2 mZ2 = v3d;
                mZ2.y += Y偏移 * zoom;
            }
            foreach (Autodesk.AutoCAD.DatabaseServices.Entity item2 in objs.objs) {
                MatrixOp.MoveToPoint(item2, v3d2, v3d, false);
            }
            // The box is rebuilt after the move so the rotation pivots on the label's new centre.
            objs.box = new SortBox(objs.objs);
            // angle comes from GetEdgeMidPoint; otherwise it stays NaN.
            if (绘制位置.Contains(StringTable.GetString2(58366))) {
                foreach (Autodesk.AutoCAD.DatabaseServices.Entity item3 in objs.objs) {
                    MatrixOp.Rotation(item3, angle, objs.box.CenV3d, false);
                }
            }
            // Acts only when the label box sticks out of the closed object while its centre lies
            // inside. It then tries aligning the label with the longer side of the object's
            // minimum box.
            if (旋转防压盖 && curOK.curObj.Version.isClosed) {
                var objDat = new ObjDat(objs.box.GetPs());
                if (!curOK.curObj.Version.qbh包含检查(objDat.Version) && curOK.curObj.Version.点是否在多边形内(objs.box.CenV3d)) {
                    List<Point3d2> miniBox = curOK.curObj.Version.GetMiniBoxForV3D();
                    double length1 = GeometryMath.Distance2(miniBox[0], miniBox[1]);
                    double length2 = GeometryMath.Distance2(miniBox[1], miniBox[2]);
                    Angle rotang = GeometryMath.angle(miniBox[0], new Point3d2(miniBox[0].x + 10.0, miniBox[0].y), miniBox[1]);
                    // The longer side decides the angle: sides 10 and 30 use the second side's
                    // direction.
                    if (length1 < length2) {
                        rotang = GeometryMath.angle(miniBox[1], new Point3d2(miniBox[1].x + 10.0, miniBox[1].y), miniBox[2]);
                    }
                    rotang = 调整字头方向(rotang);
                    // A temporary polyline of the label box is rotated first to test the result
                    // before the entities are touched; it is deleted afterwards either way.
                    ObjDat polyline = ObjDat.CreatePolyline_(objDat.Version.ps, CADColorIndex.绿, StringTable.GetString2(9912), false);
                    MatrixOp.Rotation(polyline.en, rotang, objs.box.CenV3d, false);
                    var rotated = new ObjDat((Autodesk.AutoCAD.DatabaseServices.DBObject)polyline.en, true, true);
                    // The entities are rotated if the rotated box fits inside the object, or if
                    // the object's area is under twice the rotated box's area.
                    if (curOK.curObj.Version.qbh包含检查(rotated.Version) || curOK.curObj.Version.Geometry.Area < rotated.Version.Geometry.Area * 2.0) {
                        foreach (Autodesk.AutoCAD.DatabaseServices.Entity item6 in objs.objs) {
                            MatrixOp.Rotation(item6, rotang, objs.box.CenV3d, false);
                        }
                    }
                    LanveRix.CadUtil.DelEn_(rotated.en);
                }
            }
        }

        /// <summary>
        /// Adds 180° to angles strictly between 90° and 270° so text does not read upside down;
        /// 120° becomes 300°. An angle within 5° of 270°, such as 272°, gets another 180° as well.
        /// </summary>
        public static Angle 调整字头方向(Angle rotang) {
            double degrees = rotang.Degrees360;
            if (degrees > 90.0 && degrees < 270.0) {
                rotang = Angle.FromDegrees360(rotang.Degrees360 + 180.0);
            }

            if (Math.Abs(rotang.Degrees360 - 270.0) < 5.0) {
                rotang = Angle.FromDegrees360(rotang.Degrees360 + 180.0);
            }
            return rotang;
        }

        /// <summary>
        /// Rejects objects with no vertices, then objects with empty label text when that check is
        /// on, then objects on a non-matching layer. Only after those checks does the condition
        /// string decide, and an unknown condition returns false.
        /// </summary>
        public bool isDraw(curOKDat dat, ObjDat code) {
            if (dat.curObj.Version.ps.Count == 0) {
                return false;
            }
            if (启用标签为空失效 && code.RunLab(标签失效文本).Trim() == "") {
                return false;
            }
            // Any of the four layer comparisons passing is enough to continue.
            if (作用图层 != code.en.Layer && !AnchorLayerOp.Instance.isLayer(作用图层, code.en.Layer) && 作用图层 != code.layerName_虚拟 && !AnchorLayerOp.Instance.isLayer(作用图层, code.layerName_虚拟)) {
                return false;
            }
            if (生效条件 == "总是") {
                return true;
            }
            if (生效条件 == StringTable.GetString2(56522) && dat.type == curType.主图形) {
                return true;
            }
            if (生效条件 == "仅对邻宗有效" && dat.type == curType.邻宗) {
                return true;
            }
            // "主图形内部" checks 是否隶属于主图形 only and ignores the object type.
            if ((生效条件 == "内部" && dat.type == curType.内部) || (生效条件 == "主图形内部" && dat.是否隶属于主图形)) {
                return true;
            }
            if (生效条件 == "主图形内部且为外部" && dat.是否隶属于主图形 && dat.type == curType.外部) {
                return true;
            }
            if (生效条件 == "仅在外部" && (dat.type == curType.外部 || dat.type == curType.邻宗)) {
                return true;
            }
            if (生效条件 == StringTable.GetString2(57958) && !dat.是否隶属于主图形 && dat.type == curType.外部) {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Copies all twelve fields, so the copy can be changed without affecting the source.
        /// </summary>
        public AnchorConfig Copy() {
            var ds = new AnchorConfig();
            ds.定位参考 = 定位参考;
            ds.对齐方式 = 对齐方式;
            ds.绘制位置 = 绘制位置;
            ds.X偏移 = X偏移;
            ds.Y偏移 = Y偏移;
            ds.偏移距离 = 偏移距离;
            ds.生效条件 = 生效条件;
            ds.作用图层 = 作用图层;
            ds.压盖级别 = 压盖级别;
            ds.启用标签为空失效 = 启用标签为空失效;
            ds.标签失效文本 = 标签失效文本;
            ds.旋转防压盖 = 旋转防压盖;
            return ds;
        }
    }
}
