/*
 * Repairs CAD contour point lists that overlap other contours within a tolerance. The list form of
 * 重构 runs the steps in a fixed order. First it snaps nearby points between objects and drops spike
 * vertices. It then links objects whose bounding boxes overlap under a named relation, inserts
 * points where linked neighbours touch or cross each segment, and finally drops consecutive points
 * closer than rc. Each step replaces obj.Version.ps with a new list, so later steps read the
 * updated points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using CoreSYS;
using LanveRix;
using LanveRix.GisMath;

namespace LanriNex.CADBase.Engine.CadDatOp
{
    ///<summary>
    ///CAD删除重合点，空间数据库重复几何叠加导致错误，需要容差检测
    ///</summary>
    public static class ContourRepair
    {
        ///<summary>
        ///重构
        ///</summary>
        public static void 重构(ObjDat obj, bool isSave=false, double rc = 0.01, double angrc = 0.1)
        {
            // Wraps the single object so it runs through the batch pipeline; with one object, 容差修复
            // has no second object to snap against.
            List<ObjDat> objs = new List<ObjDat>();
            objs.Add(obj);
            重构(objs, isSave, rc, angrc);
        }
        ///<summary>
        ///重构
        ///</summary>
        public static void 重构(List<ObjDat> objs, bool isSave=false, double rc = 0.01, double angrc = 0.1)
        {
            // Snapping runs across all objects before any list is rebuilt, so shared vertices
            // coincide before spikes and tangents are checked.
            容差修复(objs, rc);
            foreach (var obj in objs)
            {
                // The spike triples reported by Get回头线 are collected but not used here.
                List<List<Point3d2>> errors = null;
                obj.Version.ps = Get回头线(obj.Version.ps, rc, angrc, out errors);
            }
            // objs is both the object list and the candidate neighbour list, so each object is
            // linked to every other object whose box overlaps it. The relation name from the
            // string table must match the one read back in the next loop.
            objs.jlbwh建立包围盒(objs, Resources2.StringTable.GetString2(9490));
            foreach (var obj in objs)
            {
                List<Point3d2> 直线点, 相切;
                // Neighbours are read back through the same relation name. Their ps lists are read
                // at this moment, so objects earlier in objs contribute points that this loop has
                // already rebuilt.
                obj.Version.ps = Get直线点相切点(obj.Version.ps, rc, angrc, out 直线点, out 相切, obj.body.GetObjRefObjDats(new string[] { Resources2.StringTable.GetString2(9490) }));
            }
            foreach (var obj in objs)
            {
                List<Point3d2> errors;
                // Duplicate removal runs last, so points inserted by the tangent step that land
                // within rc of a neighbour are collapsed.
                obj.Version.ps = Get重叠点(obj.Version.ps, rc, out errors);
            }
            
            // Changes stay only in Version.ps unless isSave is true, in which case SaveVer_ is
            // called on each object.
            if (isSave) { foreach (var obj in objs) obj.Version.SaveVer_(); }
            
        }

        ///<summary>
        ///建立包围盒
        ///</summary>
        public static void jlbwh建立包围盒(this List<ObjDat> objs,List<ObjDat> topologyObjs, string name = "包围盒", int 进度步长 = 100, double rc = 0.01)
        {
            // Compares every object with every topology object, so the cost grows with the product
            // of both counts. 进度步长 is the modulo divisor and must not be zero.
            for (int i = 0; i < objs.Count; i++)
            {
                try
                {
                    // With 进度步长 100, a progress message appears at the 100th, 200th and later
                    // objects; the closing message after the loop reports the full count.
                    if ((i + 1) % 进度步长 == 0)
                        CadUtil.Exp.sel.OutMsg(string.Format("{0}/{1}{2}", i + 1, objs.Count, "建立包围盒ing"));
                    foreach (var item in topologyObjs)
                    {
                        if (item != objs[i])
                        {
                            // The overlap test takes rc, so boxes that are slightly apart but
                            // within the tolerance still count as neighbours.
                            if (objs[i].Version.box.包围盒是否重叠(item.Version.box, rc))
                            {
                                objs[i].body.Add(name, item);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    if ((i + 1) % 进度步长 == 0)
                        CadUtil.Exp.sel.OutMsg(string.Format("{0}/{1}{2}", i + 1, objs.Count, "建立包围盒ing"));
                    foreach (var item in topologyObjs)
                    {
                        if (item != objs[i])
                        {
                            if (objs[i].Version.box.包围盒是否重叠(item.Version.box, rc))
                            {
                                objs[i].body.Add(name, item);
                            }
                        }
                    }
                }
            }
            CadUtil.Exp.sel.OutMsg(string.Format("{0}/{1}{2}", objs.Count, objs.Count, "建立包围盒ing"));

        }
        ///<summary>
        ///容差修复 这里没考虑被包围的覆盖修改的问题
        ///</summary>
        public static void 容差修复(List<ObjDat> objs, double rc = 0.01)
        {
            // j starts at i+1, so each pair is visited once and the earlier object's points are
            // the reference. An object can still change as ds1 if an earlier object already
            // snapped its points.
            for (int i = 0; i < objs.Count; i++)
            {
                ObjDat ds1 = objs[i];
                for (int j = i + 1; j < objs.Count; j++)
                {
                    ObjDat ds2 = objs[j];
                    // Objects whose boxes do not overlap skip the costly point-by-point
                    // comparison.
                    if (ds1.Version.box.包围盒是否重叠(ds2.Version.box, rc))
                    {
                        for (int k = 0; k < ds1.Version.ps.Count; k++)
                        {
                            Point3d2 v34 = ds1.Version.ps[k];
                            for (int l = 0; l < ds2.Version.ps.Count; l++)
                            {
                                Point3d2 v342 = ds2.Version.ps[l];
                                // When a ds2 point lies near several ds1 points, each later k
                                // overwrites the earlier match. The last matching ds1 point wins,
                                // and the comparisons that follow use the replaced coordinates.
                                if (GeometryMath.Distance2(v34, v342) < rc)
                                {
                                    ds2.Version.ps[l] = v34;
                                }
                            }
                        }
                    }
                }
            }
        }
        ///<summary>
        ///回头线
        ///</summary>
        public static List<Point3d2> Get回头线(List<Point3d2> ddx, double rc, double angrc, out List<List<Point3d2>> errors)
        {
            for (int i = 0; i < ddx.Count; i++)
            {
                // tagIndex records each point's position in the input before the list is copied
                // and rebuilt.
                ddx[i].tagIndex = i;
            }
            errors = new List<List<Point3d2>>();
            List<Point3d2> vs = ddx.ToList();
            List<Point3d2> ps = new List<Point3d2>();
            // Empty input returns an empty list with an empty errors list.
            if (vs.Count == 0)
                return vs;
            ps.Add(vs[0]);
            for (int i = 1; i < vs.Count; i++)
            {
                Point3d2 v1 = vs[i - 1];
                Point3d2 v2 = vs[i];

                // j starts at 1, so vs[0] is never tested as v3. Points that are v1 or v2
                // themselves, or lie within 0.001 of either, are skipped.
                for (int j = 1; j < vs.Count; j++)
                {
                    Point3d2 v3 = vs[j];
                    if (v3 == v1 || v3 == v2) continue;
                    if (GeometryMath.Distance(v3, v1) > 0.001 && GeometryMath.Distance(v3, v2) > 0.001)
                    {

                    }
                    else { continue; }
                    Point3d2 v = default(Point3d2);
                    // GetPointXJ gives v3's distance to the line v1–v2 and the foot v. Within the
                    // fixed 0.01, the foot is inserted between v1 and v2. Several feet are added
                    // in j order, not ordered along the segment.
                    double dis = LineMath.GetPointXJ(v1, v2, v3, out v);
                    if (dis < 0.01)
                    {
                        ps.Add(v);
                    }
                }
                // The segment's end point follows any feet inserted for that segment.
                ps.Add(v2);
            }
            vs = ps.ToList();






            errors = new List<List<Point3d2>>();
            List<Point3d2> vs_ = new List<Point3d2>();
            // Second phase: removes spike vertices, where the contour runs out and doubles back on
            // itself.
            do
            {
                vs_ = new List<Point3d2>();
                ps = new List<Point3d2>();
                if (vs.Count > 0)
                    vs_.Add(vs[0]);
                for (int i = 1; i < vs.Count; i++)
                {
                    Point3d2 v1, v2, v3;
                    // Inner points use their next neighbour. The last point is tested only on a
                    // closed ring. There vs[0] repeats the last point, so vs[1] is the true
                    // successor; on an open line the last point is kept as is.
                    if (i < vs.Count - 1)
                    {
                        v1 = vs[i - 1];
                        v2 = vs[i];
                        v3 = vs[i + 1];
                    }
                    else
                    {
                        if (isClose(vs, rc))
                        {
                            v1 = vs[i - 1];
                            v2 = vs[i];
                            v3 = vs[1];
                        }
                        else
                        {
                            vs_.Add(vs[i]);
                            break;
                        }
                    }
                    // Neighbours come from vs, not from the kept list. After a spike is removed,
                    // the next triple still uses the removed point as v1.
                    Angle ang = GeometryMath.angle(v2, v1, v3);
                    double deg = ang.Degrees360;
                    // This is the spike test. The angle at v2 counts as a spike when it is within
                    // angrc of 360 or of 0. With angrc 0.1, angles of 359.95 and 0.05 both match.
                    if (Math.Abs(deg - 360) < angrc || deg < angrc)
                    {
                        // Stores the deviation from a full fold, so 359.95 becomes 0.05 in
                        // tagAngle.
                        if (deg > 270)
                        {
                            deg = 360 - deg;
                        }
                        v2.tagAngle = deg;
                        errors.Add(new List<Point3d2>(new Point3d2[] { v1, v2, v3 }));
                        // When the closing point is removed, the first point becomes a copy of the
                        // last kept point, so the ring stays closed. For example, A,B,C,D,A with
                        // the last A removed gives D,B,C,D.
                        if (i == vs.Count - 1)
                        {
                            vs_[0] = vs_[vs_.Count - 1].Copy();
                        }
                        continue;
                    }
                    vs_.Add(v2);
                }
                vs = vs_.ToList();
            }
            while (ps.Count != 0);
            return vs;
        }

        ///<summary>
        ///点相切
        ///</summary>
        public static List<Point3d2> Get直线点相切点(List<Point3d2> vs, double rc, double angrc, out List<Point3d2> 直线点, out List<Point3d2> 相切, List<ObjDat> box1, List<ObjDat> box2=null)
        {
            // 直线点 and 相切 are returned empty and angrc is not read; the result comes entirely from
            // 相切加点.
            相切 = new List<Point3d2>();
            直线点 = new List<Point3d2>();
            List<Point3d2> addPoints = null;
            List<List<Point3d2>> boxs3 = new List<List<Point3d2>>();
            List<List<Point3d2>> box2s3 = null;


            // Each neighbour's current ps list is passed as is, so 相切加点's reference check can
            // recognise the contour's own list.
            foreach (var item in box1)
                boxs3.Add(item.Version.ps);
            if (box2 != null)
            {
                 box2s3 = new List<List<Point3d2>>();
                foreach (var item in box2)
                    box2s3.Add(item.Version.ps);
            }
            
            return 相切加点(vs, boxs3, rc, out addPoints, box2s3);
        }

        ///<summary>
        ///获取顺时针
        ///</summary>
        public static List<Point3d2> Get顺时针(List<Point3d2> ddx, Point3d2 cen, out bool 是否为逆时针)
        {
            是否为逆时针 = false;
            // A ClockWise result of -1 is treated as counter-clockwise. ddx must be non-empty
            // because its first and last items are read.
            if (GisMath.GisCalc.ClockWise(ddx, cen) == -1)
            {
                是否为逆时针 = true;
                // A closed ring is simply reversed, which keeps the repeated endpoints. An open
                // list is reversed and then rotated so that the original first point stays first:
                // A,B,C becomes A,C,B.
                if (GeometryMath.Distance2(ddx[0], ddx[ddx.Count - 1]) < 0.00000001)
                {
                    return ListCounter.Invertj(ddx);
                }
                List<Point3d2> ddx_ = ListCounter.Invertj(ddx);
                ddx_.Insert(0, ddx_[ddx_.Count - 1]);
                ddx_.RemoveAt(ddx_.Count - 1);
                return ddx_;
            }

            return ddx;
        }
        ///<summary>
        ///获取逆时针
        ///</summary>
        public static List<Point3d2> Get逆时针(List<Point3d2> ddx, Point3d2 cen, out bool 是否为顺时针)
        {
            是否为顺时针 = false;
            // Mirror of Get顺时针: a ClockWise result of 1 triggers the same reversal, with the first
            // point kept first.
            if (GisMath.GisCalc.ClockWise(ddx, cen) == 1)
            {
                是否为顺时针 = true;
                if (GeometryMath.Distance2(ddx[0], ddx[ddx.Count - 1]) < 0.00000001)
                {
                    return ListCounter.Invertj(ddx);
                }
                List<Point3d2> ddx_ = ListCounter.Invertj(ddx);
                ddx_.Insert(0, ddx_[ddx_.Count - 1]);
                ddx_.RemoveAt(ddx_.Count - 1);
                return ddx_;
            }
            return ddx;
        }

        ///<summary>
        ///出重复点
        ///</summary>
        public static List<Point3d2> Get重叠点(List<Point3d2> vs, double rc, out List<Point3d2> errors)
        {
            List<Point3d2> retdd = new List<Point3d2>();
            // errors receives every dropped point, in input order.
            errors = new List<Point3d2>();
            if (vs.Count > 0) retdd.Add(vs[0]);
            for (int i = 1; i < vs.Count; i++)
            {
                Point3d2 v1 = retdd[retdd.Count - 1];
                Point3d2 v2 = vs[i];
                // Each point is compared with the last kept point. With rc 0.01, points at 0,
                // 0.006 and 0.012 along a line keep the first and the third.
                if (GeometryMath.Distance(v1, v2) < rc)
                {
                    errors.Add(v2);
                    continue;
                }
                retdd.Add(v2);
            }
            return retdd;
        }


        ///<summary>
        ///是否关闭
        ///</summary>
        public static bool isClose(List<Point3d2> vs, double rc)
        {
            // A closed ring needs at least four points, as in A,B,C,A, so a three-point list never
            // counts as closed. The endpoint test is inclusive of rc.
            if (vs.Count < 4)
            {
                return false;
            }
            if (GeometryMath.Distance(vs[0], vs[vs.Count - 1]) <= rc)
            {
                return true;
            }
            return false;
        }


        #region 相交加点

        ///<summary>
        ///相切加点
        ///</summary>
        public static List<Point3d2> 相切加点(List<Point3d2> v3d, List<ObjDat> box1, double rc, out List<Point3d2> addPoints, List<ObjDat> box2 = null)
        {
            // Converts each ObjDat to its point list and delegates; a null box2 becomes an empty
            // list.
            List<List<Point3d2>> boxs3 = new List<List<Point3d2>>();
            List<List<Point3d2>> box2s3 = new List<List<Point3d2>>();
            foreach (var item in box1)
                boxs3.Add(item.Version.ps);
            if (box2 != null)
            {
                foreach (var item in box2)
                    box2s3.Add(item.Version.ps);
            }
            return 相切加点(v3d, boxs3, rc, out addPoints, box2s3);
        }



        /// <summary>
        /// For segment v1–v2, collects the points that one neighbour list contributes: feet of its
        /// vertices on the segment and crossings of its edges with the segment.
        /// </summary>
        static List<Point3d2> 测试1850(Point3d2 v1, Point3d2 v2, List<Point3d2> box, double rc)
        {
            List<Point3d2> retdd = new List<Point3d2>();
            Point3d2 foot = default(Point3d2);
            for (int i = 0; i < box.Count; i++)
            {
                Point3d2 item = box[i];
                double dis1 = LineMath.GetPointXJ(v1, v2, item, out foot);
                if (Math.Abs(GeometryMath.Distance2(v1, item) - dis1) < 0.0001)
                    continue;
                if (Math.Abs(GeometryMath.Distance2(v2, item) - dis1) < 0.0001)
                    continue;
                // A foot is added only when the vertex lies within rc of the line and the foot is
                // more than rc from both ends. Points that would merge into v1 or v2 are therefore
                // not inserted.
                if (dis1 < rc && !foot.is重叠(v1, rc) && !foot.is重叠(v2, rc))//在线上
                {
                    retdd.Add(foot);
                }
            }

            // Uses the neighbour's consecutive edges. Its closing edge is tested only if the list
            // repeats its first point at the end. A null result means no crossing; crossings
            // within rc of either end are dropped.
            for (int i = 1; i < box.Count; i++)
            {
                Point3d2 xp1 = box[i - 1];
                Point3d2 xp2 = box[i];
                Point3d2 v = LineMath1.GetLineIntersect(xp1, xp2, v1, v2, rc);
                if (v != null && GeometryMath.Distance2(v, v1) > rc && GeometryMath.Distance2(v, v2) > rc)
                {
                    retdd.Add(v);
                }
            }
            // Results are sorted by distance from v1 only when there are at least two, using
            // LinqExp.SortSky.
            if (retdd.Count >= 2)
                LinqExp.SortSky(retdd, new LinqExp.SortPredicate<Point3d2>((a, b) => GeometryMath.Distance(v1, a) > GeometryMath.Distance(v1, b)));

            return retdd;
        }
        static bool isje(Point3d2 v34, List<Point3d2> ss, double rc)
        {
            // A null list means no points are protected.
            if (ss == null)
                return false;
            foreach (var item in ss)
            {
                if (GeometryMath.Distance2(v34, item) < rc) return true;
            }
            return false;
        }
        ///<summary>
        ///直线删点
        ///</summary>
        public static List<Point3d2> Get直线删点(List<Point3d2> vs, double rc, double angrc, out List<Point3d2> 直线点, List<Point3d2> noPoint = null)
        {
            // Removes vertices where the path is nearly straight. With angrc 0.1, an angle of
            // 179.95 gives dega 0.05, and the vertex is dropped.
            List<Point3d2> ps = new List<Point3d2>();
            直线点 = new List<Point3d2>();
            if (vs.Count > 0) ps.Add(vs[0]);
            for (int i = 1; i < vs.Count; i++)
            {
                Point3d2 v1, v2, v3;
                if (i < vs.Count - 1)
                {
                    v1 = vs[i - 1];
                    v2 = vs[i];
                    v3 = vs[i + 1];
                }
                else
                {
                    if (isClose(vs, rc))
                    {
                        v1 = vs[i - 1];
                        v2 = vs[i];
                        v3 = vs[1];
                    }
                    else
                    {
                        ps.Add(vs[i]);
                        break;
                    }
                }
                Angle ang = GeometryMath.angle(v2, v1, v3);
                double deg = ang.Degrees360;
                double dega = Math.Abs(deg - 180);
                if (dega < angrc)
                {
                    // A vertex within rc of any noPoint entry is kept even when the path is
                    // straight there.
                    if (!isje(v2, noPoint, rc))
                    {
                        v2.tagAngle = dega;
                        直线点.Add(v2);
                        // As in the spike pass, removing the closing vertex copies the last kept
                        // point into the first slot, which keeps the ring closed.
                        if (i == vs.Count - 1)
                        {
                            ps[0] = ps[ps.Count - 1].Copy();
                        }
                        continue;
                    }
                }
                ps.Add(v2);
            }
            return ps;
        }


        ///<summary>
        ///相切加点
        ///</summary>
        public static List<Point3d2> 相切加点(List<Point3d2> v3d, List<List<Point3d2>> box, double rc, out List<Point3d2> addPoints, List<List<Point3d2>> box2 = null)
        {
            // A null box2 becomes an empty list so both loops can run unchanged.
            if (box2 == null)
                box2 = new List<List<Point3d2>>();
            List<Point3d2> retps = new List<Point3d2>();
            // Every original vertex is kept. Each segment emits its inserted points and then its
            // end vertex, so the order along the contour is preserved.
            if (v3d.Count >= 1) retps.Add(v3d[0]);
            addPoints = new List<Point3d2>();
            for (int i = 1; i < v3d.Count; i++)
            {
                Point3d2 v1 = v3d[i - 1];
                Point3d2 v2 = v3d[i];
                List<Point3d2> vds = new List<Point3d2>();
                foreach (var boxItem in box)
                {
                    // The reference comparison skips the contour's own point list, so it is not
                    // matched against itself.
                    if (boxItem == v3d)
                        continue;
                    List<Point3d2> dd = 测试1850(v1, v2, boxItem, rc);
                    addPoints.AddRange(dd);
                    vds.AddRange(dd);
                }
                foreach (var boxItem in box2)
                {
                    if (boxItem == v3d)
                        continue;
                    List<Point3d2> dd = 测试1850(v1, v2, boxItem, rc);
                    addPoints.AddRange(dd);
                    vds.AddRange(dd);
                }
                // Each 测试1850 call sorts only its own results, so points gathered from all
                // neighbours are sorted again by distance from v1 before insertion.
                LinqExp.SortSky(vds, new LinqExp.SortPredicate<Point3d2>((a, b) => GeometryMath.Distance(v1, a) > GeometryMath.Distance(v1, b)));
                retps.AddRange(vds);
                retps.Add(v2);
            }
            return retps;
        }

        #endregion
    }
}
