/*
 * Tests whether points fall inside ObjVer shapes, measures and reorders their vertices, and picks
 * interior reference points for labels. Most label points start from a centroid or interior point.
 * Such a point is kept only if 点是否在多边形内 accepts it and it lies more than 0.01 from the boundary.
 * Otherwise the code falls back to the midpoint of a horizontal or vertical chord from
 * 取某点相对于多边形横向或纵向的中心点, or to the bounding-box centre. The result of 计算质心点 is cached in cachedPoint
 * and reused by z质心点, x内部最佳点 and z质心最佳点 until 刷新质心最佳点 or Readz质心点 recomputes it, so code that
 * changes ps must call one of those to get a fresh point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneBex.GisBase;
using NetTopologySuite.Geometries;
using CoreSYS;
using LanveRix.GisMath;
using LanriNex.Engine;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjVer : ObjBase
    {
        /// <summary>
        /// Open shapes always give false. A closed shape with obj and obj.PolsGroup set first
        /// refreshes its geometry. It then tests each part of obj.PolygonData and returns true if
        /// any part contains the point; without that data it tests its own Geometry. Any other
        /// closed shape uses the plain vertex test GisBool.PointInPolygon on ps.
        /// </summary>
        public bool 点是否在多边形内(Point3d2 v)
        {
            if (isClosed)
            {
                if (obj != null && obj.PolsGroup != null)
                {
                    UpdateGeometry();
                    if (obj.PolygonData != null)
                    {
                        ObjVer pv = new ObjVer(new List<Point3d2>() { v }, (ObjDat)null);
                        foreach (Geometry geo in obj.PolygonData.GetGeometrys())
                        {
                            // An exception from one part is ignored so the remaining parts are
                            // still tested.
                            try
                            {
                                if (geo.Contains(pv.Geometry))
                                {
                                    return true;
                                }
                            }
                            catch { }
                        }
                        return false;
                    }
                    try
                    {
                        return this.Geometry.Contains(new ObjVer(new List<Point3d2>() { v }, (ObjDat)null).Geometry);
                    }
                    catch
                    {
                        return false;
                    }
                }
                return global::GisMath.GisBool.PointInPolygon(v, ps);
            }
            return false;
        }

        /// <summary>
        /// Indices are treated as a closed ring whose last vertex repeats the first, so index 0
        /// uses neighbours 1 and Count-2 and skips the duplicate. Out-of-range values are folded
        /// once: with Count 5, p=-1 becomes 3 and p=5 becomes 1.
        /// </summary>
        public double GetAngle(int p)
        {
            if (p < 0)
            {
                p = ps.Count - Math.Abs(p) - 1;
            }
            if (p >= ps.Count)
            {
                p = ps.Count - p + 1;
            }
            int and, and2;
            if (p == 0)
            {
                and = 1;
                and2 = ps.Count - 2;
            }
            else
            {
                and = p + 1;
                and2 = p - 1;
                if (and >= ps.Count)
                {
                    and = 1;
                }
                if (and2 < 0)
                {
                    and2 = ps.Count - 2;
                }
            }
            Point3d2 pp = ps[p];
            Point3d2 ppc = ps[and];
            Point3d2 ppl = ps[and2];
            // The vertex itself is passed first, then its next neighbour, then its previous one.
            return GeometryMath.angle_弯道(pp, ppc, ppl);
        }

        public bool get从右上角开始重排()
        {
            int first = 0;
            // The start vertex is n1 of the first entry in the north list of Get四至方位3(35), else
            // the east, south or west list in that order; if all are empty it stays 0.
            SZLine shcldk = Get四至方位3(35);
            if (shcldk.北.Count != 0)
            {
                first = shcldk.北[0].n1;
            }
            else
                if (shcldk.东.Count != 0)
                {
                    first = shcldk.东[0].n1;
                }
                else
                    if (shcldk.南.Count != 0)
                    {
                        first = shcldk.南[0].n1;
                    }
                    else
                        if (shcldk.西.Count != 0)
                        {
                            first = shcldk.西[0].n1;
                        }
            // A start angle below 30 is moved to the nearest vertex within two steps whose angle
            // exceeds 30. At each distance the previous vertex is checked before the next; if none
            // qualifies the start is kept.
            if (GetAngle(first) < 30)
            {
                int 最近25度的角 = -1;
                int tb = 1;
                while (tb <= 2)
                {
                    int a = first - tb;
                    int b = first + tb;
                    double 角a = GetAngle(a);
                    if (角a > 30)
                    {
                        最近25度的角 = a;
                        break;
                    }
                    else
                    {
                        double 角b = GetAngle(b);
                        if (角b > 30)
                        {
                            最近25度的角 = b;
                            break;
                        }
                    }
                    tb++;
                }
                if (最近25度的角 != -1)
                {
                    first = 最近25度的角;
                }
            }
            // The body runs at most once. A negative start, possible when first-1 or first-2 was
            // chosen, leaves ps unchanged.
            while (first >= 0)
            {
                List<Point3d2> p = new List<Point3d2>();
                // The second pass skips index 0 because it duplicates the old closing vertex.
                // Example: p0,p1,p2,p3,p0 with first=2 gives p2,p3,p0,p1, then p2 is appended to
                // close the ring.
                for (int i = first; i < ps.Count; i++)
                {
                    p.Add(ps[i]);
                }
                for (int i = 1; i < first; i++)
                {
                    p.Add(ps[i]);
                }
                if (GeometryMath.Distance(p[0], p[p.Count - 1]) > CadUtil.Tolerance)
                {
                    p.Add(new Point3d2(p[0]));
                }

                ps = p;

                return true;
            }
            return true;
        }

        /// <summary>
        /// 将页排为必须为顺时针
        /// </summary>
        public bool get转换为顺时针()
        {
            // The cached best point is the reference for ClockWise. A result of -1 reverses the
            // vertex order, and the return value tells whether ps was replaced.
            int cw = global::GisMath.GisCalc.ClockWise(ps, z质心最佳点);
            if (cw == -1)
            {
                ps = ListCounter.Invertj(ps);
                return true;
            }
            return false;
        }

        public double DisCout
        {
            get
            {
                // Recomputed from ps on every read; nothing is cached.
                return GeometryMath.Distances(ps);
            }
        }

        public void 刷新质心最佳点()
        {
            cachedPoint = 计算质心点();
        }

        /// <summary>
        /// 质心点
        /// </summary>
        public Point3d2 z质心点
        {
            get
            {
                // The first read computes and caches the point; later reads reuse it even if ps
                // has changed since.
                if (cachedPoint == null)
                {
                    刷新质心最佳点();
                }
                return cachedPoint;
            }
        }

        public void Readz质心点()
        {
            cachedPoint = 计算质心点();
        }

        private Point3d2 计算质心点()
        {

            Point3d2 oV=null,ot;
            try
            {
                // InteriorPoint is used because NetTopologySuite places it inside the area, unlike
                // a centroid. A failure falls back to the bounding-box centre.
                Point fjk = Geometry.InteriorPoint;
                oV = new Point3d2(fjk.X, fjk.Y);
            }
            catch (Exception)
            {
                oV = this.box.CenV3d;
            }
            // A point is accepted only if it is inside and more than 0.01 from the nearest ring
            // edge, which keeps labels off the boundary. Otherwise the horizontal chord midpoint
            // is tried, then the vertical one, and finally the unchecked point is returned.
            if (点是否在多边形内(oV) && LineMath.GetPointPolMinDis(GetShpVers(), oV) > 0.01)
            {
                return oV;
            }
            if (取某点相对于多边形横向或纵向的中心点(oV, out ot, false))
            {
                return ot;
            }
            Point3d2 ok;
            if (取某点相对于多边形横向或纵向的中心点(oV, out ok, true))
            {
                return ok;
            }
            return oV;
        }

        /// <summary>
        /// 内部最佳点
        /// </summary>
        public Point3d2 x内部最佳点
        {
            get
            {
                return z质心点;
            }
        }

        /// <summary>
        /// 几何中心点
        /// </summary>
        public Point3d2 x中心点
        {
            get
            {
                   return this.box.CenV3d;
            }
        }

        /// <summary>
        /// 质心点
        /// </summary>
        public Point3d2 x质心点
        {
            get
            {
                Point3d2 okv=null;
                // Closed shapes use Geometry.Centroid with the same inside and 0.01 checks as
                // 計算質心点 and finish at the cached x内部最佳点. Open shapes return the bounding-box
                // centre.
                if (this.isClosed)
                {
                        try
                        {
                            Point fjk = Geometry.Centroid;
                            okv = new Point3d2(fjk.X, fjk.Y);
                        }
                        catch (Exception)
                        {
                            okv = this.box.CenV3d;
                        }
                        if (点是否在多边形内(okv) && LineMath.GetPointPolMinDis(GetShpVers(), okv) > 0.01)
                        {
                            return okv;
                        }
                        Point3d2 ook;
                        if (取某点相对于多边形横向或纵向的中心点(okv, out ook, false) && 点是否在多边形内(okv) && LineMath.GetPointPolMinDis(GetShpVers(), okv) > 0.01)
                        {
                            return ook;
                        }
                        Point3d2 ok;
                        if (取某点相对于多边形横向或纵向的中心点(okv, out ok, true) && 点是否在多边形内(okv) && LineMath.GetPointPolMinDis(GetShpVers(), okv) > 0.01)
                        {
                            return ok;
                        }
                }
                else
                {
                    return x中心点;
                }
                return x内部最佳点;
            }
        }
        
        /// <summary>
        /// 质心点横轴中心
        /// </summary>
        public Point3d2 x质心点横轴中心
        {
            get
            {
                return z质心点横轴中心;
            }
        }

        /// <summary>
        /// 质心点纵轴中心
        /// </summary>
        public Point3d2 x质心点纵轴中心
        {
            get
            {
                return z质心点纵轴中心;
            }
        }

        /// <summary>
        /// 最佳点
        /// 使用质心坐标
        /// </summary>
        public Point3d2 z质心最佳点
        {
            get
            {
                return z质心点;
            }
        }

        /// <summary>
        /// 根据配置名称取注记点
        /// </summary>
        public Point3d2 x根据配置取注记点(string name)
        {
            // Any name not listed here, including null, returns x内部最佳点.
            switch (name)
            {
                case ("中心点"):
                    return x质心点;
                case ("横轴中心点"):
                    return x质心点横轴中心;
                case ("纵轴中心点"):
                    return this.x质心点纵轴中心;
                case ("几何中心"):
                    return this.x中心点;
            }
            return this.x内部最佳点;
        }

        /// <summary>
        /// Picks the ring with the most vertices, taking the first one on ties, and returns its
        /// vertex at index Count/2, e.g. index 2 of five. A one-vertex ring returns that vertex,
        /// and an empty list gives null.
        /// </summary>
        private Point3d2 GetMedianVertexOfLongestRing(List<List<Point3d2>> vs)
        {
            if (vs.Count != 0)
            {
                Point3d2 ok = null;

                List<Point3d2> vsxz = vs[0];
                foreach (List<Point3d2> vso in vs)
                {
                    if (vsxz.Count < vso.Count)
                    {
                        vsxz = vso;
                    }
                }
                if (vsxz.Count > 1)
                {
                    if (vsxz.Count % 2 == 1)
                    {
                        ok = vsxz[vsxz.Count / 2 + 1];
                    }
                    ok = vsxz[vsxz.Count / 2];
                }
                else
                {
                    ok = vsxz[0];
                }

                return ok;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// 几何横轴中点中点
        /// </summary>
        public Point3d2 z质心点横轴中心
        {
            get
            {
                // A null centroid or a chord search that throws falls back to z质心点. When no chord
                // is found, the box centre is returned instead.
                Point g = this.Geometry.Centroid;
                if (g == null)
                {
                    return z质心点;
                }
                Point3d2 okv = null;
                try
                {
                    取某点相对于多边形横向或纵向的中心点(new Point3d2(g.X, g.Y), out okv, false);
                }
                catch (Exception)
                {
                    return z质心点;
                }
                if (okv != null)
                {
                    return okv;
                }
                return new Point3d2(box.CenX, box.CenY);
            }
        }

        /// <summary>
        /// 几何纵轴轴中点中点
        /// </summary>
        public Point3d2 z质心点纵轴中心
        {
            get
            {
                // Works like the horizontal version but searches vertically, and has no exception
                // handling around the chord search.
                Point jcenxz = this.Geometry.Centroid;
                if (jcenxz != null)
                {
                    Point3d2 okv;
                    取某点相对于多边形横向或纵向的中心点(new Point3d2(jcenxz.X, jcenxz.Y), out okv, true);
                    if (okv != null)
                    {
                        return okv;
                    }
                    else
                    {
                        return new Point3d2(box.CenX, box.CenY);
                    }
                }
                return z质心点;
            }
        }
        
        public double z最佳点距离
        {
            get
            {
                // The value comes from bestPointDistance. On the first call z质心最佳点 is evaluated,
                // filling cachedPoint if needed, before the flag is set.
                if (hasBestDistance)
                {
                    return bestPointDistance;
                }
                Point3d2 odk = this.z质心最佳点;
                this.hasBestDistance = true;
                return bestPointDistance;
            }
        }

        /// <summary>
        /// 取某点相对于多边形横向或纵向的中心点
        /// </summary>
        public bool 取某点相对于多边形横向或纵向的中心点(Point3d2 v, out Point3d2 okv, bool 是否纵向 = false)
        {
            // Origin is the start of the probe segment and serves as the reference for sorting the
            // crossings.
            IntersectionKey a = new IntersectionKey();
            okv = null;
            Point3d2 b;
            if (!是否纵向)
            {
                // The probe extends one box width, or height, on each side of v, so from any point
                // within the bounding box it spans the whole shape.
                a.Origin = new Point3d2(v.x - box.Width, v.y);
                b = new Point3d2(v.x + box.Width, v.y);
            }
            else
            {
                a.Origin = new Point3d2(v.x, v.y - box.Height);
                b = new Point3d2(v.x, v.y + box.Height);
            }
            List<Point3d2> vsLx = LineMath1.PointToPolygonsIntersects(GetShpVers(), a.Origin, b);
            // Crossings are sorted with IntersectionKey.IsFarther against the segment start.
            // Neighbours within 0.001 by Distance2 are then merged, so a vertex hit by two edges
            // counts once.
            vsLx.SortSky(new LinqExp.SortPredicate<Point3d2>(a.IsFarther));
            List<Point3d2> arrszZdGSzjg = new List<Point3d2>();
            if (vsLx.Count > 0)
            {
                arrszZdGSzjg.Add(vsLx[0]);
            }
            for (int i = 1; i < vsLx.Count; i++)
            {
                if (GeometryMath.Distance2(arrszZdGSzjg[arrszZdGSzjg.Count - 1], vsLx[i]) > 0.001)
                {
                    arrszZdGSzjg.Add(vsLx[i]);
                }
            }
            vsLx = arrszZdGSzjg;
            // The result is the midpoint of the first two distinct crossings, which is the chord
            // nearest the segment start and need not be the one containing v. Example: v=(5,5) in
            // a 10 by 10 square at the origin gives crossings (0,5) and (10,5) and returns (5,5).
            // Fewer than two crossings return false with okv null.
            if (vsLx.Count > 1)
            {
                Point3d2 p1 = vsLx[0];
                Point3d2 p2 = vsLx[1];
                double oj = GeometryMath.Distance(p1, p2);
                okv = GeometryMath.Extend(p1, p2, 0 - oj * 0.5);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the segment midpoint v and a point v2 half the segment length to its right on the
        /// same y. It returns GeometryMath.angle(v, v2, p2), which relates the segment's direction
        /// to the horizontal.
        /// </summary>
        private Angle ComputeAngleOfSegment(V3dLine a)
        {
            Point3d2 p = a.p1;
            Point3d2 p2 = a.p2;
            double l = GeometryMath.Distance(p, p2);
            Point3d2 v = GeometryMath.Extend(p, p2, 0 - l * 0.5);
            Point3d2 v2 = new Point3d2(v.x + l * 0.5, v.y);
            return GeometryMath.angle(v, v2, p2);
        }
    }
}
