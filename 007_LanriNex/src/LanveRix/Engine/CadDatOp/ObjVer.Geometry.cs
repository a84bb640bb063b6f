/*
 * Builds geometry from the vertex list ps in two libraries: NetTopologySuite through GetGe and
 * GDAL/OGR through GetGDALGe, each cached lazily in cachedGeometry or cachedGdalGeometry by the
 * Geometry and ggdal properties and refreshed explicitly by UpdateGeometry and UpGeGDAL. A closed
 * vertex list becomes a polygon, a single vertex becomes a point and anything else becomes a line,
 * unless obj carries polygon data, which then takes precedence. Static helpers clean vertex lists
 * by dropping near-duplicate neighbours, finding segment crossings and repeated vertices, and
 * trimming a repeated loop. 共线相切加点 inserts vertices taken from neighbouring objects into each
 * segment, can densify the result, and stores it in z共线相切结果; 取图形结果集 flattens a geometry collection
 * into InterDat records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using ValneBex.GisVer;
using ValneBex.GisBase;
using LanveRix.GisMath;
using LanveRix.Shape;
namespace LanveRix.Engine.CadDatOp
{
    /// <summary>
    /// 从Entity换的顶点数据
    /// </summary>
    public partial class ObjVer : ObjBase
    {

        /// <summary>
        /// The Geometry property rebuilds only while cachedGeometry is null, so call this after ps
        /// changes or the cached shape stays stale.
        /// </summary>
        public void UpdateGeometry()
        {
            cachedGeometry = this.GetGe();
        }
        /// <summary>
        /// Refreshes the cache read by ggdal, in the same way UpdateGeometry refreshes the one read
        /// by Geometry.
        /// </summary>
        public void UpGeGDAL()
        {
            cachedGdalGeometry = this.GetGDALGe();
        }
        /// <summary>
        /// Chooses by precedence: obj's polygon data (only when isHD is set and obj, PolsGroup and
        /// PolygonData are all non-null), then a polygon when IsPsClosed, then a point for exactly
        /// one vertex, and otherwise a line through every vertex.
        /// </summary>
        public OSGeo.OGR.Geometry GetGDALGe(bool isHD = true)
        {
            OSGeo.OGR.Geometry gl = null;

            if (this.obj != null && this.obj.PolsGroup != null && this.obj.PolygonData != null
                    && isHD)
            {
                return this.obj.PolygonData.GetGeometryForGDAL();
            }
            if (this.IsPsClosed)
            {
                // Vertices go in as 2D, so Z is dropped; no closing point is appended here, so the
                // ring holds exactly the points in ps.
                gl = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbLinearRing);
                for (int i = 0; i < this.ps.Count; i++)
                {
                    gl.AddPoint_2D(this.ps[i].X, this.ps[i].Y);
                }
                OSGeo.OGR.Geometry polygon = new OSGeo.OGR.Geometry(OSGeo.OGR.wkbGeometryType.wkbPolygon);
                polygon.AddGeometry(gl);
                return polygon;
            }
            if (this.ps.Count == 1)
            {
                return ShapeOP.CreateGeometryPoint(ps[0]);
            }
            return ShapeOP.CreateGeometryLine(this.ps.ToArray());
        }
        /// <summary>
        /// Returns null when ps is null, and uses polygon data only when dats has more than one
        /// entry, which differs from the GDAL version. Coordinates come from ps_coor, while the
        /// single-point test still counts ps.
        /// </summary>
        public NetTopologySuite.Geometries.Geometry GetGe(bool isHD = true)
        {
            if (ps == null)
            {
                return null;
            }
            if (isHD && obj != null && obj.PolsGroup != null && obj.PolygonData != null && obj.PolygonData.dats.Count > 1)
            {
                return obj.PolygonData.GetGeometry();
            }
            if (this.IsPsClosed)
            {
                var factory = new NetTopologySuite.Geometries.GeometryFactory();
                // NetTopologySuite's CreateLinearRing throws when the coordinates cannot form a
                // valid ring, for example when first and last differ or there are too few points;
                // the catch then returns a line string built from the same coordinates.
                try
                {
                    var linearRing = factory.CreateLinearRing((Coordinate[])ToCoordinateArray(ps_coor));
                    return factory.CreatePolygon(linearRing);
                }
                catch (Exception)
                {
                    factory.CreateLineString((Coordinate[])ToCoordinateArray(ps_coor));
                    return factory.CreateLineString((Coordinate[])ToCoordinateArray(ps_coor));
                }
            }

            if (ps.Count == 1)
            {
                return new NetTopologySuite.Geometries.GeometryFactory().CreatePoint(this.ps_coor[0]);
            }

            return new NetTopologySuite.Geometries.GeometryFactory().CreateLineString(this.ps_coor.ToArray());
        }

        /// <summary>
        /// Cleans a closed vertex list in several passes and collects every dropped point in
        /// removed. Returns null when no vertex survives the angle pass.
        /// </summary>
        private static List<Point3d2> ExtractSimplifiedRing(List<Point3d2> source, out List<Point3d2> removed)
        {
            List<Point3d2> kept = new List<Point3d2>();
            List<Point3d2> overlaps;
            // First pass: consecutive near-duplicates are removed by 删除重叠点, and the points it
            // drops seed removed.
            source = ObjVer.删除重叠点(source, out overlaps);
            removed = new List<Point3d2>();
            removed.AddRange(overlaps);

            List<Point3d2> distinct = new List<Point3d2>();
            // Second pass: points within cg距离容差 of v that follow it directly are absorbed into v.
            // The i++ makes the outer loop skip them, so each run keeps only its first point.
            for (int i = 0; i < source.Count; i++)
            {
                Point3d2 v = source[i];
                distinct.Add(v);
                for (int j = i + 1; j < source.Count; j++)
                {
                    Point3d2 next = source[j];
                    if (!(GeometryMath.Distance(v, next) < CadUtil.Config.cg距离容差))
                    {
                        break;
                    }
                    i++;
                    removed.Add(next);
                }
            }
            source = distinct;

            // Angle pass: for each vertex from index 1, the angle at cur is measured between prev
            // and next. At the last index next wraps to source[1], which treats the last point as
            // the start again. A vertex is dropped when its angle is within cg直线点容差 of 180° (a
            // straight-through point) or within cg回头线容差 of 0° or 360° (a point where the line
            // doubles back).
            for (int i = 1; i < source.Count; i++)
            {
                Point3d2 prev;
                Point3d2 cur;
                Point3d2 next;
                if (i < source.Count - 1)
                {
                    prev = source[i - 1];
                    cur = source[i];
                    next = source[i + 1];
                }
                else
                {
                    prev = source[i - 1];
                    cur = source[i];
                    next = source[1];
                }
                Angle angle = GeometryMath.angle(cur, prev, next);
                double straightTolerance = CadUtil.Config.cg直线点容差;
                double backTolerance = CadUtil.Config.cg回头线容差;
                double toStraight = Math.Abs(angle.Degrees360 - 180);
                double toZero = Math.Abs(angle.Degrees360 - 0);
                double toFull = Math.Abs(angle.Degrees360 - 360);
                if (toStraight < straightTolerance || toZero < backTolerance || toFull < backTolerance)
                {
                    // A dropped interior vertex goes to removed. If the closing vertex is dropped
                    // instead, the ring is closed with kept[0], and source[0] is never added.
                    if (i < source.Count - 1)
                    {
                        removed.Add(cur);
                    }
                    else if (kept.Count > 0)
                    {
                        kept.Add(kept[0]);
                    }
                }
                else if (i < source.Count - 1)
                {
                    kept.Add(source[i]);
                }
                else
                {
                    // source[0] can only enter the output here, because the loop starts at 1. It
                    // is placed both first and last, so the result starts and ends on the same
                    // point.
                    kept.Insert(0, source[0]);
                    kept.Add(source[0]);
                }
            }
            if (kept.Count == 0)
            {
                return null;
            }

            // Each kept point is compared with its predecessor in kept, not with the last point
            // accepted into simplified. Points within CadUtil.Tolerance of that predecessor go to
            // removed.
            List<Point3d2> simplified = new List<Point3d2>();
            simplified.Add(kept[0]);
            for (int i = 1; i < kept.Count; i++)
            {
                if (GeometryMath.Distance(kept[i - 1], kept[i]) > CadUtil.Tolerance)
                {
                    simplified.Add(kept[i]);
                }
                else
                {
                    removed.Add(kept[i]);
                }
            }
            return simplified;
        }

        /// <summary>
        /// 取多边形自缠晓
        /// </summary>
        public List<Point3d2> 取多边形自相交(double rc)
        {
            // Same as the overload below, with the message and the repair flag discarded.
            string ss; bool bb;
            return ObjVer.计算多边形自相交(ps, rc, out ss, out bb);
        }
        /// <summary>
        /// 取多边形自缠晓
        /// </summary>
        public List<Point3d2> 取多边形自相交(double rc, out string msg, out bool 可修复的自缠绕)
        {
            return ObjVer.计算多边形自相交(ps, rc, out msg, out 可修复的自缠绕);
        }
        /// <summary>
        /// 获取重叠点
        /// </summary>
        public static List<Point3d2> Get重叠点(List<Point3d2> vs, double rc, out List<Point3d2> errors)
        {
            // Walks vs and keeps each point whose GeometryMath.Distance2 to the last kept point
            // exceeds rc. Points at or below rc go to errors.
            List<Point3d2> OK = new List<Point3d2>();
            errors = new List<Point3d2>();
            if (vs.Count > 0)
            {
                OK.Add(vs[0]);
            }

            // isMap is set when there are at least three points and the first and last lie within
            // rc of each other. The last point is then skipped in the loop and appended at the
            // end, so a closing point is not reported as an overlap. Example: for A, B, A' with A'
            // within rc of A, the result is A, B, A' and errors is empty.
            bool isMap = false;
            if (vs.Count < 3)
            {
                isMap = false;
            }
            else if (GeometryMath.Distance2(vs[0], vs[vs.Count - 1]) < rc)
            {
                isMap = true;
            }
            for (int i = 1; i < vs.Count; i++)
            {
                if (i == vs.Count - 1 & isMap)
                {
                    break;
                }
                Point3d2 v = vs[i];
                if (GeometryMath.Distance2(v, OK[OK.Count - 1]) > rc)
                {
                    OK.Add(v);
                }
                else
                {
                    errors.Add(v);
                }
            }
            if (isMap)
            {
                OK.Add(vs[vs.Count - 1]);
            }
            return OK;
        }

        /// <summary>
        /// 取多边形自缠晓
        /// </summary>
        public static List<Point3d2> 计算多边形自相交(List<Point3d2> ok, double rc)
        {
            string ss = ""; bool bb;
            return ObjVer.计算多边形自相交(ok, rc, out ss, out bb);
        }
        /// <summary>
        /// 取多边形自缠晓
        /// </summary>
        public static List<Point3d2> 计算多边形自相交(List<Point3d2> ok, double rc, out string bz, out bool 可修复的自缠绕)
        {
            // Pairs every segment (i-1, i) with each later segment (j-1, j) and collects the
            // crossing points returned by LineMath1.GetLineIntersect. Repeated vertices found by
            // 自缠绕修复 are then marked tagBool = true and appended, so the result lists crossings
            // first and repeated vertices after them.
            可修复的自缠绕 = false;
            bz = "";
            List<Point3d2> own = new List<Point3d2>();
            for (int i = 1; i < ok.Count; i++)
            {
                Point3d2 vi1 = ok[i - 1];

                Point3d2 vi = ok[i];
                for (int j = i + 1; j < ok.Count; j++)
                {
                    Point3d2 vj1 = ok[j - 1];
                    Point3d2 vj = ok[j];
                    if (j == i)
                    {
                        continue;
                    }
                    Point3d2 v = LineMath1.GetLineIntersect(vi1, vi, vj1, vj);
                    if (v != null)
                    {
                        own.Add(v);
                    }
                }

            }
            List<Point3d2> errors;
            // Only errors and the repair flag are used here; the list this call returns is
            // ignored.
            自缠绕修复(ok, rc, out errors, out 可修复的自缠绕);
            if (errors.Count > 0)
            {
                foreach (Point3d2 v in errors)
                {
                    v.tagBool = true;
                }
                if (own.Count == 0)
                {
                    if (!可修复的自缠绕)
                    {
                        bz = "";
                    }
                    else
                    {
                        bz = "";
                    }
                }


                own.AddRange(errors);
            }

            return own;
        }

        public static List<Point3d2> 自缠绕修复(List<Point3d2> ok, double rc, out List<Point3d2> errors, out bool 是否可修复)
        {
            // Drops each point within rc of the previous kept point, then trims leading points
            // while the first lies within rc of the last, so a closing duplicate is not counted.
            // Any later point within rc of an earlier one is an error. With no errors, ok is
            // returned unchanged. Otherwise the result of 修复的自缠绕 is returned and 是否可修复 is set, or
            // ok is returned when that repair yields null.
            是否可修复 = false;
            errors = new List<Point3d2>();
            List<Point3d2> newOK = new List<Point3d2>();
            if (ok.Count == 0)
            {
                return newOK;
            }
            else
            {

                newOK.Add(ok[0]);
            }

            for (int i = 1; i < ok.Count; i++)
            {
                Point3d2 v = ok[i];
                if (GeometryMath.Distance2(v, newOK[newOK.Count - 1]) > rc)
                {
                    newOK.Add(v);
                }
            }
            // The loop stops once two or fewer points remain. Example: A, B, C, A' with A' within
            // rc of A drops the first A, giving B, C, A'; B is not near A', so the loop ends.
            while (true)
            {
                if (GeometryMath.Distance2(newOK[0], newOK[newOK.Count - 1]) < rc)
                {
                    newOK.RemoveAt(0);
                    if (newOK.Count <= 2)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }

            // A point that lies near several earlier points is added to errors once for each
            // match.
            for (int i = 0; i < newOK.Count; i++)
            {
                Point3d2 v3d = newOK[i];
                for (int j = i + 1; j < newOK.Count; j++)
                {
                    if (GeometryMath.Distance2(v3d, newOK[j]) < rc)
                    {
                        errors.Add(newOK[j]);
                    }
                }
            }
            if (errors.Count == 0)
            {
                return ok;
            }
            // This runs on the original ok, not on newOK, and uses the default closeRC of 修复的自缠绕
            // rather than rc.
            var fs = 修复的自缠绕(ok);
            if (fs == null)
            {
                return ok;
            }
            else
            {
                是否可修复 = true;
                return fs;
            }

        }
        /// <summary>
        /// Keeps the prefix up to the first return to ok[0] (searched from index 2 onward). It
        /// accepts that prefix only if every later point lies within closeRC of some point already
        /// in it. For example, the sequence A,B,C,A,B,C yields A,B,C,A. A list that never closes
        /// gives null: it has no loop to keep.
        /// </summary>
        public static List<Point3d2> 修复的自缠绕(List<Point3d2> ok, double closeRC = 0.000001)
        {
            List<Point3d2> newOK = new List<Point3d2>();
            var s = 0;
            for (int i = 0; i < ok.Count; i++)
            {
                newOK.Add(ok[i]);
                if (i >= 2)
                {
                    if (GeometryMath.Distance2(ok[0], ok[i]) < closeRC)
                    {

                        // s becomes one past the closing index. When the list never returns to
                        // ok[0], s stays 0 and the test below fails.
                        s = i + 1;
                        break;
                    }
                }

            }
            bool isok = true;
            for (int i = s; i < ok.Count; i++)
            {
                bool isTrue = false;
                foreach (Point3d2 v in newOK)
                {
                    if (GeometryMath.Distance2(ok[i], v) < closeRC)
                    {
                        isTrue = true;
                        break;
                    }
                }
                if (!isTrue)
                {
                    isok = false;
                    break;
                }

            }
            if (isok && s > 0)
            {
                return newOK;
            }
            else
            {

                // null means the outline never closes or some trailing point leaves the first
                // loop, so it is not a mere repetition and cannot be repaired this way.
                return null;
            }
        }
        /// <summary>
        /// 判断是否自相交/自缠绕
        /// </summary>
        public static bool 是否自相交(List<Point3d2> ok)
        {
            // Uses the same pairwise segment test as 计算多边形自相交 but returns at the first crossing
            // found. The worst case is quadratic in the number of points.
            for (int i = 1; i < ok.Count; i++)
            {
                Point3d2 vi1 = ok[i - 1];
                Point3d2 vi = ok[i];
                for (int j = i + 1; j < ok.Count; j++)
                {
                    Point3d2 vj1 = ok[j - 1];
                    Point3d2 vj = ok[j];
                    if (j == i)
                    {
                        continue;
                    }
                    Point3d2 v = LineMath1.GetLineIntersect(vi1, vi, vj1, vj);
                    if (v != null)
                    {
                        return true;
                    }
                }

            }

            return false;
        }
        /// <summary>
        /// 删除重叠点
        /// </summary>
        public void 删除重叠点()
        {
            // ps is replaced while both caches are kept. Call UpdateGeometry or UpGeGDAL
            // afterwards so that Geometry and ggdal follow the new points.
            List<Point3d2> hh;
            ps = ObjVer.删除重叠点(ps, out hh);
        }
        public static List<Point3d2> 删除重叠点(List<Point3d2> fhx)
        {
            List<Point3d2> hh;
            return ObjVer.删除重叠点(fhx, out hh);
        }
        /// <summary>
        /// 删除重叠点
        /// </summary>
        public static List<Point3d2> 删除重叠点(List<Point3d2> fhx, out List<Point3d2> errOut)
        {
            // A list of zero or one point is returned as the same instance. A longer list yields a
            // new list that keeps a point only when it is farther than cg距离容差 from the last kept
            // point.
            errOut = new List<Point3d2>();
            if (fhx.Count <= 1)
            {
                return fhx;
            }
            List<Point3d2> beCut = new List<Point3d2>();
            beCut.Add(fhx[0]);
            for (int i = 1; i < fhx.Count; i++)
            {
                Point3d2 v = fhx[i];
                if (GeometryMath.Distance(beCut[beCut.Count - 1], v) > CadUtil.Config.cg距离容差)
                {
                    beCut.Add(v);
                }
                else
                {
                    if (i == fhx.Count - 1)
                    {
                        // A near-duplicate at the very end replaces the last kept point instead of
                        // being lost, so the final coordinate survives. Example: with tolerance
                        // 0.01, the points (0,0), (5,0), (5,0.005) give (0,0), (5,0.005), and
                        // (5,0.005) is also reported in errOut.
                        beCut[beCut.Count - 1] = v;
                    }
                    errOut.Add(v);
                }
            }
            return beCut;
        }

        /// <summary>
        /// 去掉多余的共线的点和做相切加点
        /// </summary>
        /// <param name="bs">全部可能相切的目标</param>
        public List<Point3d2> 共线相切加点(List<ObjDat> bs, double rc = 0.00001, bool jzx = false, bool jzxRand = false, double jzxDis = 0)
        {
            // For each segment v1→v, this gathers points from every other object whose bounding
            // box overlaps this one: vertices within rc of the segment but more than rc from both
            // of its ends, plus crossings with that object's segments. The gathered points are
            // inserted before ps[i].
            List<Point3d2> outPs = new List<Point3d2>();
            if (ps.Count > 0)
            {
                outPs.Add(ps[0]);
            }
            Point3d2 xjPoint = null;

            for (int i = 1; i < ps.Count; i++)
            {
                Point3d2 v1 = ps[i - 1];
                Point3d2 v = ps[i];
                #region 对每一段所在的目标遍历。找多并修改
                List<Point3d2> curPs = new List<Point3d2>();

                foreach (ObjDat objDat2 in bs)
                {
                    //三级：  过滤掉包围盒以外的目标
                    if (objDat2.Version.包围盒是否重叠(this))
                    {
                        //要相加的目标
                        ObjVer otherObjVer = objDat2.Version;
                        if (otherObjVer != this)
                        {

                            //四级：  遍历目标的每一个点，判断其是否与线段共线

                            for (int j = 0; j < otherObjVer.ps.Count; j++)
                            {
                                Point3d2 v3 = otherObjVer.ps[j];


                                // A vertex that passes the closeness test is not also checked for
                                // a crossing. The crossing test uses the segment j→j+1, so the
                                // other object's last vertex only takes part as an end point.
                                if (LineMath.GetPointXJ(v1, v, v3, out xjPoint) < rc)
                                {

                                    var d1 = GeometryMath.Distance(v1, v3);
                                    var d2 = GeometryMath.Distance(v, v3);
                                    if (d1 > rc && d2 > rc)
                                    {
                                        curPs.Add(v3);
                                    }

                                }
                                else if (j < otherObjVer.ps.Count - 1)
                                {
                                    var vvv = LineMath1.GetLineIntersect(v1, v, otherObjVer.ps[j], otherObjVer.ps[j + 1]);
                                    if (vvv != null)
                                    {
                                        curPs.Add(vvv);
                                    }

                                }
                            }
                            //去重
                            curPs = CoreSYS.LinqExp.Distinct(curPs, p => p.ToString()).ToList();
                            if (curPs.Count > 1)
                            {
                                curPs.Sort((p1, p2) => GeometryMath.Distance(v1, p1).CompareTo(GeometryMath.Distance(v1, p2)));
                            }

                        }

                    }
                }
                //五级：  将v1和v3按顺序插入ps11-ps12之间

                outPs.AddRange(curPs);
                outPs.Add(ps[i]);
                #endregion
            }
            // Near-duplicates created by the insertions are removed. The returned list is this
            // undensified result; the densified version is kept only in z共线相切结果.
            outPs = 删除重叠点(outPs);
            this.z共线相切结果 = outPs;

            // Densifying reads z共线相切结果[0], so the point list must not be empty. Each segment
            // longer than jzxDis gets count = floor(dmm / jzxDis) extra points.
            if (jzx)
            {
                List<Point3d2> r = new List<Point3d2>();
                r.Add(z共线相切结果[0]);
                for (int i = 1; i < z共线相切结果.Count; i++)
                {
                    Point3d2 v1 = z共线相切结果[i - 1];
                    Point3d2 v2 = z共线相切结果[i];
                    var dmm = GeometryMath.Distance(v1, v2);

                    if (dmm > jzxDis)
                    {
                        int count = (int)(dmm / jzxDis);
                        var jl = dmm / (count + 1);
                        // Random mode draws steps of jzxDis times a random factor between cgRanMin
                        // and cgRanMax, in thousandths, until the next step would pass dmm. The
                        // leftover length becomes its own step, or is merged into the previous
                        // step when it is under 0.2 × jzxDis.
                        if (jzxRand)
                        {
                            List<double> ds_0 = new List<double>();
                            List<double> sds_0 = new List<double>();
                            var yu = dmm;
                            double curz = 0;
                            while (true)
                            {
                                double rr = 0.1;
                                rr = SharedRandom.Next((int)(LanveRix.CadUtil.Config.cgRanMin * 1000), (int)(LanveRix.CadUtil.Config.cgRanMax * 1000)) * 0.001;
                                var fs = jzxDis * rr;
                                bool jh = false;
                                if (curz + fs > yu)
                                {
                                    fs = yu - curz;
                                    jh = true;
                                }
                                if (jh)
                                {
                                    if (jzxDis * 0.2 > fs)
                                    {
                                        ds_0[ds_0.Count - 1] += fs;
                                    }
                                    else
                                    {
                                        ds_0.Add(fs);
                                    }

                                    break;
                                }
                                else
                                {
                                    ds_0.Add(fs);
                                    curz += fs;
                                }

                            }

                            double curds = 0;
                            for (int j = 0; j < ds_0.Count; j++)
                            {
                                curds += ds_0[j];
                                sds_0.Add(curds);
                            }

                            // The running sums give the distances for the new points. The last sum
                            // equals dmm, which is v2 itself, so it is skipped.
                            for (int j = 0; j < sds_0.Count - 1; j++)
                            {
                                var pp = GeometryMath.Extend(v2, v1, 0 - sds_0[j]);
                                r.Add(pp);
                            }

                        }
                        else
                        {
                            // Even mode uses spacing jl = dmm / (count + 1). Example: dmm 10 and
                            // jzxDis 3 give count 3 and jl 2.5, so the offsets passed are 7.5, 5
                            // and 2.5.
                            for (int j = 1; j <= count; j++)
                            {
                                var pp = GeometryMath.Extend(v1, v2, 0 - (dmm - (jl * j)));
                                r.Add(pp);
                            }
                        }


                    }
                    r.Add(v2);

                }
                // Inserted points that land within tolerance of a neighbour are removed again.
                r = ObjVer.删除重叠点(r);
                this.z共线相切结果 = r;
            }
            return outPs;
        }
        #region 2nd

        /// <summary>
        /// Overwrites the cache directly. Passing null forces a rebuild on the next read of
        /// Geometry.
        /// </summary>
        public void Setg_(Geometry g_ = null)
        {
            this.cachedGeometry = g_;
        }
        /// <summary>
        /// 计算面积
        /// </summary>
        public double Arem
        {
            // Returns 0 when there is no geometry, for example when ps is null. Points and lines
            // also have zero area in NetTopologySuite.
            get
            {
                if (Geometry != null)
                {
                    return Geometry.Area;
                }
                else
                {
                    return 0;
                }
            }

        }
        /// <summary>
        /// 计算几何
        /// </summary>
        public Geometry Geometry
        {
            get
            {
                // Built lazily with isHD = true and reused until UpdateGeometry or Setg_ replaces
                // it.
                if (cachedGeometry == null)
                {
                    cachedGeometry = this.GetGe();
                }
                return cachedGeometry;
            }
        }
        /// <summary>
        /// 获取凸闭区域
        /// </summary>
        /// <returns></returns>
        public List<Point3d2> GetConvexHull()
        {
            // Falls back to the GDAL convex hull of ggdal, read through VerGe, and then to the
            // points of box when that throws. The same fallback chain runs when Geometry or its
            // ConvexHull throws.
            List<Point3d2> z;
            try
            {
                var fs = Geometry.ConvexHull();
                var vers = new List<List<Point3d2>>();
                if (vers.Count > 0)
                {
                    ObjVer.取图形结果集(fs, ref vers);
                    z = vers[0];
                }
                else
                {
                    try
                    {
                        z = new VerGe(ggdal.ConvexHull()).vs.AllV3d;
                    }
                    catch (Exception)
                    {

                        z = (this.box.GetPs());
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    z = new VerGe(ggdal.ConvexHull()).vs.AllV3d;
                }
                catch (Exception)
                {

                    z = (this.box.GetPs());
                }

            }

            return z;
        }
        /// <summary>
        /// 计算几何
        /// </summary>
        public OSGeo.OGR.Geometry ggdal
        {
            get
            {
                // Built lazily with isHD = true and reused until UpGeGDAL replaces it.
                if (cachedGdalGeometry == null)
                {
                    cachedGdalGeometry = this.GetGDALGe();
                }
                return cachedGdalGeometry;
            }
        }
        /// <summary>
        /// 获取去掉直线点和回头点的几何
        /// </summary>
        public Geometry g_删除直线点回头点
        {
            get
            {
                // Returns the cached Geometry as it is; no points are removed at this step.
                return this.Geometry;
            }
        }
        #endregion
        public static void 取图形结果集(ObjVer ver, Geometry ok, List<InterDat> outdat, ObjVer v1, ObjVer v2)
        {
            // Nested collections are walked recursively. Multi-types such as MultiPolygon report
            // their own OgcGeometryType, not GeometryCollection, so they are added whole.
            if (ok.OgcGeometryType == OgcGeometryType.GeometryCollection)
            {
                var geos = (ok as GeometryCollection).Geometries;
                for (int i = 0; i < geos.Length; i++)
                {
                    var geo = geos[i];
                    ObjVer.取图形结果集(ver, geo, outdat, v1, v2);
                }
            }
            else
            {
                // Only pieces typed 交集 are reclassified. EqualsExact compares coordinates in
                // order, so an equal shape with a different start vertex or winding stays 交集. v2
                // plays no part in this check.
                InterDat dat = new InterDat(ok, v1, v2);

                //护来补充类型
                if (dat.type == InterType.交集)
                {

                    // A piece equal to ver is contained in the other shape, v1; one equal to v1
                    // contains it.
                    if (ok.EqualsExact(ver.Geometry))
                    {
                        dat.type = InterType.被包含;

                    }
                    else if (v1 != null && ok.EqualsExact(v1.Geometry))
                    {
                        dat.type = InterType.包含;
                    }
                }
                outdat.Add(dat);
            }

        }
    }
}
