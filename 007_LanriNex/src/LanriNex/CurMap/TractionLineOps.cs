/*
 * Places labels inside their polygons and, when they cannot fit, draws leader lines to them or
 * leaves a small filled marker. 执行 handles one label at a time. It first checks whether the
 * label's body boxes already lie within the polygon (是否不压线), then slides the label along the
 * polygon's vertical centre line (压线自适应). If traction is allowed, it next tries leaders of growing
 * length over the polygon's segments (牵引注记), and otherwise falls back to a position that tries to
 * avoid other labels, plus a marker. 刷新牵引线_ works on its own over groups described as 工程地块,
 * joining each group's 牵引小标 entity to the group by the shortest of four polyline routes; labels
 * are moved in place through MoveEntity.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.Engine;
using LanriNex.Engine.Exp.SysTab;
using LanriNex.Engine.CadDatOp;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;
using NetTopologySuite.Geometries;
namespace LanriNex.CurMap
{
    public class TractionLineOps
    {
        /// <summary>
        /// Counts polylines drawn. The counter is incremented inside the creation callback, so a
        /// group only adds to the count when ObjDat.CreatePolyline_ runs that callback.
        /// </summary>
        public static int 刷新牵引线_()
        {
            int drawnCount = 0;
            foreach (GroupDat item in CadUtil.TabOps.SharedGroupOp.objs)
            {
                if (item.Description == "工程地块")
                {
                    item.ReadZD_();
                    //数据分析
                    List<ObjDat> groupObjs = item.GetGroupObjdats_();
                    // The box spans every group member; its centre and vertical extent fix the
                    // start points of the bottom and top routes below.
                    SortBox box = new SortBox(groupObjs);
                    double minx = box.minX;
                    double maxx = box.maxX;
                    double minY = box.minY;
                    double maxY = box.maxY;
                    // Left and right start points use the x-extent of the first polyline member
                    // instead of the whole group's box, so a stub starts at that outline; only the
                    // first polyline found counts.
                    foreach (ObjDat member in groupObjs)
                    {
                        if (member.type.typeCAD == CadObjType.Polyline)
                        {
                            minx = member.Version.box.minX;
                            maxx = member.Version.box.maxX;
                            break;
                        }
                    }
                    // The group's 牵引小标 value is resolved to an entity opened for write; when none
                    // is found the group draws nothing.
                    Entity en = item.ExtendedData.GetZDvalue("牵引小标", "", CADCode.字符串).GetEn_(OpenMode.ForWrite);
                    if (en != null)
                    {
                        ObjDat objDat = new ObjDat(en);
                        // A line is only drawn when the marker's box centre lies farther from the
                        // group centre than a fifth of the group height, e.g. height 50 needs a
                        // distance over 10.
                        if (GeometryMath.Distance(objDat.Version.box.CenV3d, box.CenV3d) > box.Height * 0.2)
                        {
                            string lay = "牵引线";
                            // Left and right routes run horizontally out from the outline by a
                            // fifth of the group width before turning to the marker's 质心最佳点;
                            // bottom and top go straight from the edge midpoints.
                            double stubLength = box.Width * 0.2;
                            Point3d2 x = objDat.Version.z质心最佳点;
                            List<Point3d2> leftRoute = new List<Point3d2>
                            {
                                new Point3d2(minx, box.CenY),
                                new Point3d2(minx-stubLength, box.CenY),
                                x
                            };
                            List<Point3d2> rightRoute = new List<Point3d2>
                            {
                                new Point3d2(maxx, box.CenY),
                                new Point3d2(maxx+stubLength, box.CenY),
                                x
                            };
                            List<Point3d2> bottomRoute = new List<Point3d2>
                            {
                                new Point3d2(box.CenX, minY),
                                x
                            };
                            List<Point3d2> topRoute = new List<Point3d2>
                            {
                                new Point3d2(box.CenX, maxY),
                                x
                            };
                            List<List<Point3d2>> otherRoutes = new List<List<Point3d2>> { rightRoute, bottomRoute, topRoute };
                            // Picks the route with the smallest GeometryMath.Distances value; the
                            // comparison is strict, so on a tie the earlier route in the order
                            // left, right, bottom, top is kept.
                            double shortest = GeometryMath.Distances(leftRoute);
                            double length;
                            List<Point3d2> ok = leftRoute;
                            foreach (List<Point3d2> route in otherRoutes)
                            {
                                if ((length = GeometryMath.Distances(route)) < shortest)
                                {
                                    shortest = length;
                                    ok = route;
                                }
                            }
                            ObjDat.CreatePolyline_(delegate (Polyline z)
                            {
                                // The layer is created on demand before the polyline is assigned
                                // to it.
                                if (!CadUtil.TabOps.layer.isLayer(lay))
                                {
                                    CadUtil.TabOps.layer.CreateLayer_(lay);
                                }
                                z.Layer = lay;
                                ObjVer.SetPolyline(z, ok, false);
                                z.ColorIndex = CADColorIndex.白;
                                drawnCount++;
                            });
                        }
                    }
                }
            }
            return drawnCount;
        }
        /// <summary>
        /// Returns the TractionLabel only when a leader was drawn; a label that already fits, one
        /// moved inside by 压线自适应, and one handled by the fallback all yield null.
        /// </summary>
        public static TractionLabel 执行(LandParcel zj, List<ObjDat> dks, List<LandParcel> zjs, List<TractionLabel> 牵引线列表, bool 是否牵引, bool 允许牵引到邻地, bool 标记为绿色, string 牵引线图层 = "牵引线", bool 压注记处理 = true)
        {
            ObjDat obj = zj.obj;
            // Order matters here: 压线自适应 moves the label, so it runs only when the fit test fails,
            // and nothing more happens once either succeeds.
            if (!是否不压线(zj, obj) && !压线自适应(zj, obj))
            {
                if (是否牵引)
                {
                    // Obstacles are the dks objects overlapping the polygon's box after Zoom by
                    // twice the label size; other labels are gathered from a much wider window,
                    // zoomed by ten times the label size.
                    SortBox obstacleWindow = new SortBox(obj.en);
                    obstacleWindow.Zoom(zj.box.Width * 2.0, zj.box.Height * 2.0);
                    List<ObjDat> expObjs = obstacleWindow.取重叠对象(dks, obj);
                    SortBox labelWindow = new SortBox(obj.en);
                    labelWindow.Zoom(zj.box.Width * 10.0, zj.box.Height * 10.0);
                    List<LandParcel> nearbyLabels = new List<LandParcel>();
                    foreach (LandParcel item in zjs)
                    {
                        // The label itself is excluded, and overlap uses a 0.0001 tolerance.
                        if (item != zj && labelWindow.包围盒是否重叠(item.box, 0.0001))
                        {
                            nearbyLabels.Add(item);
                        }
                    }
                    // With 3 retries the leader lengths run from half the label height up to 3.5
                    // heights.
                    TractionLabel towPar = 牵引注记(zj, obj, nearbyLabels, expObjs, 牵引线图层, 牵引线列表, 3, 允许牵引到邻地);
                    if (towPar == null)
                    {
                        // No leader fits: fall back to the marker placement, then optionally flag
                        // the label through 标记.
                        if (压注记处理)
                        {
                            压注记自适应(zj, zjs, obj);
                        }
                        if (标记为绿色)
                        {
                            zj.标记();
                        }
                    }
                    else
                    {
                        return towPar;
                    }
                }
                else
                {
                    if (压注记处理)
                    {
                        压注记自适应(zj, zjs, obj);
                    }
                    if (标记为绿色)
                    {
                        zj.标记();
                    }
                }
            }
            return null;
        }
        private static void 压注记自适应(LandParcel zj, List<LandParcel> zjs, ObjDat obj, int 尝试次数 = 30)
        {
            List<Point3d2> candidates = new List<Point3d2>();
            candidates.Add(obj.Version.box.CenV3d);
            bool horizontal = false;
            int step = 1;
            // Labels in tall parcels are slid vertically, and those in wide parcels horizontally.
            // horizontal records this so that the centre lookup below uses the matching axis.
            if (obj.Version.box.Height > obj.Version.box.Width)
            {
                while (true)
                {
                    // Candidates step outwards both ways by a tenth of the label height until the
                    // upper one plus half the label height reaches the polygon's top. E.g. centre
                    // y 50, top 100, label height 10: step k gives offset k, the loop stops at k =
                    // 45, adding 88 candidates after the centre.
                    double offset = zj.box.Height * 0.1 * (double)step;
                    double above = obj.Version.box.CenY + offset;
                    double below = obj.Version.box.CenY - offset;
                    if (above + zj.box.Height * 0.5 >= obj.Version.box.maxY)
                    {
                        break;
                    }
                    candidates.Add(new Point3d2(zj.Center.x, above));
                    candidates.Add(new Point3d2(zj.Center.x, below));
                    step++;
                }
            }
            else
            {
                horizontal = true;
                double right;
                double left;
                while (true)
                {
                    // The horizontal step also uses a tenth of the label height, while the stop
                    // test uses half the label width against the polygon's right edge.
                    double offset = zj.box.Height * 0.1 * (double)step;
                    right = obj.Version.box.CenX + offset;
                    left = obj.Version.box.CenX - offset;
                    if (right + zj.box.Width * 0.5 >= obj.Version.box.maxX)
                    {
                        break;
                    }
                    candidates.Add(new Point3d2(right, zj.Center.y));
                    candidates.Add(new Point3d2(left, zj.Center.y));
                    step++;
                }
            }
            Point3d2 target = null;
            Point3d2 markerPos = null;
            for (int i = 0; i < candidates.Count; i++)
            {
                Point3d2 candidate = candidates[i];
                Point3d2 labelPos = null;
                Point3d2 centre = null;
                // Candidates whose centre lookup fails are skipped. The lookup's point is kept in
                // centre as the marker position, while labelPos is shifted by the gap between the
                // label's centre x and the annotation line's right end when that end differs from
                // the label box's by more than 1E-08.
                if (obj.Version.取某点相对于多边形横向或纵向的中心点(candidate, out labelPos, horizontal))
                {
                    centre = new Point3d2(labelPos);
                    ObjDat zJLine = zj.GetZJLine();
                    if (zJLine != null && Math.Abs(zJLine.Version.box.maxX - zj.box.maxX) > 1E-08)
                    {
                        double gap = zj.box.CenX - zJLine.Version.box.maxX;
                        labelPos = new Point3d2(labelPos.x + gap, labelPos.y);
                    }
                    // Overlap is tested with the box around the body boxes moved to labelPos,
                    // against every other label.
                    SortBox sortBox = new SortBox(zj.MoveBodyBoxs(labelPos));
                    bool noOverlap = true;
                    foreach (LandParcel item in zjs)
                    {
                        if (item != zj && item.box.包围盒是否重叠(sortBox, 0.0001))
                        {
                            noOverlap = false;
                            break;
                        }
                    }
                    // The first candidate, the polygon centre, becomes the fallback target if its
                    // lookup succeeded; the first overlap-free candidate replaces it and ends the
                    // search.
                    if (i == 0)
                    {
                        target = labelPos;
                        markerPos = centre;
                    }
                    if (noOverlap)
                    {
                        target = labelPos;
                        markerPos = centre;
                        break;
                    }
                }
            }
            // When every centre lookup fails the label stays where it is, and the marker goes to
            // its centre, offset like the label by the annotation line's gap.
            if (target != null)
            {
                zj.MoveEntity(target);
            }
            else
            {
                markerPos = new Point3d2(zj.box.CenX, zj.box.CenY);
                ObjDat zJLine2 = zj.GetZJLine();
                if (zJLine2 != null && Math.Abs(zJLine2.Version.box.maxX - zj.box.maxX) > 1E-08)
                {
                    double lineGap = zj.box.CenX - zJLine2.Version.box.maxX;
                    markerPos = new Point3d2(zj.box.CenX + lineGap, zj.box.CenY);
                }
            }
            ObjDat zJLine3 = zj.GetZJLine();
            // The marker is placed at the height of the annotation line's first vertex, if the
            // label has one.
            if (zJLine3 != null)
                markerPos.y = zJLine3.Version.ps[0].y;
            string markerLayer = "牵引小标";
            // The circle, with radius a twentieth of the label height, only supplies the boundary
            // for the solid hatch in colour 7. The hatch joins the label's group when there is
            // one, and the circle is deleted afterwards.
            CadUtil.TabOps.layer.CreateLayer_("牵引小标");
            ObjDat objDat = ObjDat.CreateCircle_(markerPos, zj.box.Height * 0.05, markerLayer, 1);
            Hatch hatch = HatchOp.Instance.CreateHatch((objDat.en as DBObject).ObjectId, "SOLID", HatchType.预定义, 0.0, 1.0, markerLayer, 7);
            if (zj.groupDat != null)
            {
                zj.groupDat.Add((hatch as DBObject).ObjectId);
            }
            objDat.Del();
        }
        /// <summary>
        /// A label fits when every one of its body boxes lies within the polygon.
        /// </summary>
        public static bool 是否不压线(LandParcel zj, ObjDat obj)
        {
            return 是否不压线(zj.bodyBoxs, obj);
        }
        public static bool 是否不压注记(LandParcel zj, List<LandParcel> zjs)
        {
            return 是否不压注记(zj.box, zjs);
        }
        /// <summary>
        /// True when no label in zjs overlaps the box within 0.0001. The list is not filtered, so a
        /// label present in zjs counts against its own box.
        /// </summary>
        public static bool 是否不压注记(SortBox zj, List<LandParcel> zjs)
        {
            foreach (LandParcel item in zjs)
            {
                if (item.box.包围盒是否重叠(zj, 0.0001))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Probes points up the label's vertical line at fractions step, 2·step and so on below 1
        /// of its box height, with step = 1/尝试次数. It collects each probe's polygon centre point
        /// where the moved label overlaps nothing in zjs, and stops at the first blocked probe
        /// after a clear one, so only the first contiguous clear run is kept.
        /// </summary>
        public static bool 压注记自适应(LandParcel zj, ObjDat obj, List<LandParcel> zjs, int 尝试次数 = 30)
        {
            double ratioStep = 1.0 / (double)尝试次数;
            List<Point3d2> clearPoints = new List<Point3d2>();
            for (double ratio = ratioStep; ratio < 1.0; ratio += ratioStep)
            {
                Point3d2 probe = new Point3d2(zj.Center.x, zj.box.minY + zj.box.Height * ratio);
                Point3d2 centre;
                if (obj.Version.取某点相对于多边形横向或纵向的中心点(probe, out centre, false))
                {
                    if (是否不压注记(new SortBox(zj.MoveBodyBoxs(centre)), zjs))
                    {
                        clearPoints.Add(centre);
                    }
                    else if (clearPoints.Count != 0)
                    {
                        break;
                    }
                }
            }
            if (clearPoints.Count == 0)
            {
                return false;
            }
            Point3d2 chosen = clearPoints[0];
            // From three clear points on, the choice is index count/2 + count%2: 3 points give
            // index 2, 4 give 2, 5 give 3. With one or two points the first is used.
            if (clearPoints.Count >= 3)
            {
                int index = clearPoints.Count / 2 + clearPoints.Count % 2;
                chosen = clearPoints[index];
            }
            zj.MoveEntity(chosen);
            return true;
        }
        /// <summary>
        /// Builds each box's geometry lazily through UpObj, then requires the polygon to contain
        /// that box's envelope; an empty list returns true.
        /// </summary>
        public static bool 是否不压线(List<SortBox> boxs, ObjDat obj)
        {
            foreach (SortBox box in boxs)
            {
                if (box.objVer == null)
                {
                    box.UpObj();
                }
                // The box of a line (the fraction line) has no height: a polygon of no area counts as
                // empty, its envelope is the line itself.
                if (!obj.Version.Geometry.Contains(box.objVer.Geometry.Envelope))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Same probe scan and choice rule as the public 压注记自适应, but a point is clear when the
        /// moved body boxes lie inside the polygon.
        /// </summary>
        public static bool 压线自适应(LandParcel zj, ObjDat obj, int 尝试次数 = 30)
        {
            double ratioStep = 1.0 / (double)尝试次数;
            List<Point3d2> clearPoints = new List<Point3d2>();
            for (double ratio = ratioStep; ratio < 1.0; ratio += ratioStep)
            {
                Point3d2 probe = new Point3d2(zj.Center.x, zj.box.minY + zj.box.Height * ratio);
                Point3d2 centre;
                if (obj.Version.取某点相对于多边形横向或纵向的中心点(probe, out centre, false))
                {
                    if (是否不压线(zj.MoveBodyBoxs(centre), obj))
                    {
                        clearPoints.Add(centre);
                    }
                    else if (clearPoints.Count != 0)
                    {
                        break;
                    }
                }
            }
            if (clearPoints.Count == 0)
            {
                return false;
            }
            Point3d2 chosen = clearPoints[0];
            if (clearPoints.Count >= 3)
            {
                int index = clearPoints.Count / 2 + clearPoints.Count % 2;
                chosen = clearPoints[index];
            }
            zj.MoveEntity(chosen);
            return true;
        }
        /// <summary>
        /// Tries outer leader lengths from half the label height in half-height steps while below
        /// 0.5 + 重试次数 + 0.05 heights, so 重试次数 = 1 gives 0.5, 1.0 and 1.5 heights. Inner length is
        /// 0.382 × 0.618 of the label height.
        /// </summary>
        public static TractionLabel 牵引注记(LandParcel zj, ObjDat zjObj, List<LandParcel> expZJ, List<ObjDat> expObjs, string 牵引线图层, List<TractionLabel> 牵引线列表, int 重试次数 = 1, bool 允许牵引到附近地块 = true)
        {
            for (double leaderLength = zj.box.Height * 0.5; leaderLength < zj.box.Height * 0.5 + (double)重试次数 * zj.box.Height + zj.box.Height * 0.05; leaderLength += zj.box.Height * 0.5)
            {
                double innerLength = zj.box.Height * 0.382 * 0.61799999999999999;
                double outerLength = leaderLength;
                List<V3dLine> jZX = zjObj.Version.BuildSegments();
                // Segments are rebuilt on each length pass and reordered by LinqExp.SortSky using
                // their Dis values.
                LinqExp.SortSky(jZX, (V3dLine b, V3dLine a) => a.Dis > b.Dis);
                for (int i = 0; i < jZX.Count; i++)
                {
                    Point3d2 p = jZX[i].p1;
                    Point3d2 p2 = jZX[i].p2;
                    // The ratio passed as bodyBL is tried from the middle outwards: 0.5, then 0.4
                    // and 0.6, down to 0.2 and 0.8.
                    double[] ratios = new double[7]
                    {
                        0.5,
                        0.4,
                        0.6,
                        0.3,
                        0.7,
                        0.2,
                        0.8
                    };
                    foreach (double bodyBL in ratios)
                    {
                        // The first accepted candidate, whether within the plot or, if allowed,
                        // reaching a neighbouring plot, moves the label to 注记中心, draws on 牵引线图层
                        // and ends the whole search.
                        TractionLabel towPar = TractionLabel.Create(zj, p, p2, zjObj, innerLength, outerLength, zj.box.Height * 0.382, bodyBL);
                        if (towPar != null)
                        {
                            if (towPar.是否可牵引(zj, expObjs, expZJ, towPar, 牵引线列表))
                            {
                                zj.MoveEntity(towPar.注记中心);
                                towPar.Draw(牵引线图层);
                                return towPar;
                            }
                            if (允许牵引到附近地块 && towPar.是否可牵引到邻地块(zj, expObjs, expZJ, towPar, 牵引线列表))
                            {
                                zj.MoveEntity(towPar.注记中心);
                                towPar.Draw(牵引线图层);
                                return towPar;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
