/*
 * Spatial relations between one ObjVer outline and other outlines or points: union, intersection,
 * difference, containment, bounding-box overlap, point-in-polygon and segment-crossing tests. Most
 * set operations work on g_删除直线点回头点, split by GetGeometryCollection into parts and combined pair
 * by pair through NetTopologySuite. Their results go through the 取图形结果集 overloads into InterDat
 * lists of point lists. The box searches read obj, obj.Version and obj.body, and 寻找包围盒 also
 * rewrites a named reference list on obj.body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneBex.GisBase;
using LanveRix.GisMath;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;

namespace LanveRix.Engine.CadDatOp
{
    /// <summary>
    /// 坐标与图形，在同级中（不放在union 方便子对象直接访问）
    /// </summary>
    public partial class ObjVer:ObjBase
    {

        /// <summary>
        /// 取获取图形结果集
        /// 取图形交集返回的图形解析结果
        /// </summary>
        /// <param name="ok"></param>
        /// <param name="oks"></param>
        public static void 取图形结果集(Geometry ok,ref List<List<Point3d2>> oks)
        {
            // Recursion flattens nested collections, so only leaf geometries reach the default
            // branch.
            switch (ok.OgcGeometryType)
            {
                case OgcGeometryType.GeometryCollection:
                    var igs = (ok as GeometryCollection).Geometries;
                    foreach (var ig in igs)
                    {
                        取图形结果集(ig, ref oks);
                    }
                    break;
                default:
                    // Leaf pieces with area 0.001 or less are dropped, so lines, points and
                    // slivers left by an intersection never produce an outline.
                    if (ok.Area > 0.001)
                    {
                        // Each outline point list found by InterDat is appended to oks, so one
                        // polygon can add several lists.
                        var list = new InterDat(ok, null, null);

                        foreach (var vs in list.vs)//取凸出的多段线
                        {
                            oks.Add(vs.vs);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 是否完全重叠（能查找出边界曲线）
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public bool sfcd是否完全重叠(List<Point3d2> vs)
        {
            // Two-way tolerance match: every vertex of ps needs some vertex of vs within 0.0001,
            // and every vertex of vs needs one in ps. Counts and order are not compared, so ps
            // {A,B} and vs {B,A,A} match. Both lists empty gives true, but only one empty gives
            // false.
            foreach (var v_1 in ps)
            {
                var isin = false;
                foreach (var v_2 in vs)
                {
                    if (GeometryMath.Distance(v_1, v_2) < 0.0001)
                    {
                        isin = true;
                        break;
                    }
                }
                if (!isin)
                    return false;
            }

            foreach (var v_1 in vs)
            {
                var isin = false;
                foreach (var v_2 in ps)
                {
                    if (GeometryMath.Distance(v_1, v_2) < 0.0001)
                    {
                        isin = true;
                        break;
                    }
                }
                if (!isin)
                    return false;
            }
            return true;


        }

        /// <summary>
        /// 线段是否在多边形内部
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public bool sf线段是否在多边形内部(List<Point3d2> v)
        {
            Point3d2 pd = null;
            // For each segment of v, the point l.cen is tested against polygon ps. The method
            // returns true at the first such point that lies inside and more than 0.1 from every
            // edge of ps. A point inside but within 0.1 of an edge does not count.
            for (int i = 1; i < v.Count; i++)
            {
                var l = new V3dLine(v[i-1], v[i]);
                if(global::GisMath.GisBool.PointInPolygon(l.cen,ps.ToArray()))
                {
                    var d1 = double.MaxValue;
                    // d1 keeps the smallest distance from l.cen to any edge of ps.
                    for (int j = 1; j < ps.Count; j++)
                    {
                        var d2 = GisMath.LineMath.GetPointXJ(ps[j-1],ps[j],l.cen,out pd);
                        if (d1 > d2)
                            d1 = d2;
                    }
                    if (d1 > 0.1)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 取并集
        /// </summary>
        /// <param name="ver"></param>
        /// <returns></returns>
        public List<InterDat> qbj取并集(ObjVer ver)
        {
            // Both outlines are unioned as whole geometries, not part by part.
            var g1 = g_删除直线点回头点.Union(ver.g_删除直线点回头点);
            if (g1 == null) return null;
            // Only a single Polygon is returned; outlines that union into separate pieces, or any
            // other result type, give null.
            if(g1.OgcGeometryType== OgcGeometryType.Polygon)
            {
                var list = new List<InterDat>();
                取图形结果集(ver, g1, list, null, null);
                return list;
            }
            return null;

        }

        /// <summary>
        /// qjj交集检查2
        /// 求交集
        /// </summary>
        public ObjDat qjj交集检查2(ObjVer ver)
        {
            // The list of pieces goes through here: null, or more than one piece, gives null at
            // once.
            var ods= qjj交集检查(ver);
            if (ods == null || ods.Count > 1)
            {
                return null;
            }
            var vs = new List<Point3d2>();
            foreach (var od in ods)
            {
                foreach (var v in od.vs)
                {
                    vs.AddRange(v.vs);
                }
            }

            // The outline points of the single intersection piece are joined into one list; when
            // the intersection falls apart into several separate pieces, the result is null.
            if (vs.Count == 0)
            {
                return null;
            }
            return new ObjDat(vs);
        }

        /// <summary>
        /// GetGeometryCollection
        /// </summary>
        public static List<Geometry> GetGeometryCollection(Geometry g)
        {
            var gs = new List<Geometry>();
            // A MultiPolygon is a GeometryCollection in NetTopologySuite, so it is split into its
            // polygons; any other geometry becomes a one-element list.
            if (g is NetTopologySuite.Geometries.GeometryCollection)
            {
                gs= (g as NetTopologySuite.Geometries.GeometryCollection).Geometries.ToList();
            }
            else
            {
                gs.Add(g);
            }
            return gs;
        }

        /// <summary>
        /// 是否包含图形
        /// </summary>
        public bool qbh包含检查(ObjVer ver)
        {
            // Containment is tested only between two closed outlines; an open one on either side
            // gives false.
            if(!ver.isClosed)
            {
                return false;
            }

            if(!isClosed)
            {
                return false;
            }

            var g1 = g_删除直线点回头点;
            var g2 = ver.g_删除直线点回头点;
            if (g2 == null || g1 == null) return false;
            var gs_1 = GetGeometryCollection(g1);  //某一单边，包括三角形 四边形  或 大的闭合多边形
            var gs_2 = GetGeometryCollection(g2);

            // Each part of ver must lie wholly inside a single part of this outline. A part spread
            // over two touching parts of this outline therefore fails. If Contains throws, that
            // part is treated as not contained.
            foreach (var g_2 in gs_2)
            {
                var isin = false;
                for (int i = 0; i < gs_1.Count; i++)
                {
                    var g_1 = gs_1[i];
                    try
                    {
                        if (g_1.Contains(g_2))
                        {
                            isin = true;
                            break;
                        }
                    }
                    catch (Exception)
                    {

                    }

                }
                if (!isin)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 求交集
        /// </summary>
        public List<InterDat> qjj交集检查(ObjVer ver)
        {
            // Only ver must be closed here; this outline may be open.
            if (!ver.isClosed) return null;
            var g1 = ver.g_删除直线点回头点;
            var g2 =  g_删除直线点回头点;
            if (g1 == null || g2 == null) return null;
            var gs_1 = GetGeometryCollection(g1);  //某一单边，包括三角形 四边形  或 大的闭合多边形
            var gs_2 = GetGeometryCollection(g2);

            var result = new List<InterDat>();
            // Every part of ver is intersected with every part of this outline. A NetTopologySuite
            // error on any pair discards all results collected so far and returns null.
            for (int i = 0; i < gs_1.Count; i++)
            {
                var g_1 = gs_1[i];
                for (int j = 0; j < gs_2.Count; j++)
                {
                    var g_2 = gs_2[j];
                    try
                    {
                        var g3 = g_1.Intersection(g_2);
                        if (g3 != null)
                        {
                            var r = new List<InterDat>();
                            // Pieces are parsed by the overload that takes ver and this as the two
                            // sources.
                            取图形结果集(ver,g3, r, this, ver);
                            result.AddRange(r);
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 求交集
        /// </summary>
        public List<Geometry> qjj交集检查_IGeometry(ObjVer ver)
        {
            // Same pairwise intersection as qjj交集检查, but raw geometries are returned without the
            // area filter. Empty, line or point results can appear.
            if (!ver.isClosed) return null;
            var g1 = ver.g_删除直线点回头点;
            var g2 = g_删除直线点回头点;
            if (g1 == null || g2 == null) return null;
            var gs_1 = GetGeometryCollection(g1);  //某一单边，包括三角形 四边形  或 大的闭合多边形
            var gs_2 = GetGeometryCollection(g2);

            var result = new List<Geometry>();
            for (int i = 0; i < gs_1.Count; i++)
            {
                var g_1 = gs_1[i];
                for (int j = 0; j < gs_2.Count; j++)
                {
                    var g_2 = gs_2[j];
                    try
                    {
                        // Any exception on one pair makes the whole call return null.
                        var g3 = g_1.Intersection(g_2);
                        if (g3 != null)
                        {
                            result.Add(g3);
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 求差集 结果是带 100 这个边的 建筑面积
        /// </summary>
        public List<InterDat> qcj差集检查(ObjVer ver)
        {
            if (!ver.isClosed) return null;
            var g1 = ver.g_删除直线点回头点;
            var g2 = g_删除直线点回头点;
            if (g1 == null || g2 == null) return null;
            var gs_1 = GetGeometryCollection(g1);  //某一单边，包括三角形 四边形  或 大的闭合多边形
            var gs_2 = GetGeometryCollection(g2);

            var result = new List<InterDat>();
            for (int i = 0; i < gs_1.Count; i++)
            {
                var g_1 = gs_1[i];
                for (int j = 0; j < gs_2.Count; j++)
                {
                    var g_2 = gs_2[j];
                    try
                    {
                        // Each part of this outline minus one part of ver. When ver has several
                        // parts, each difference removes only that one part, so results are per
                        // pair and not this outline minus all of ver.
                        var g3 = g_2.Difference(g_1);
                        if (g3 != null)
                        {
                            var r = new List<InterDat>();
                            取图形结果集(ver,g3, r, this, ver);
                            result.AddRange(r);
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            // The collected pieces pass through sc删除重复 before being returned.
            return RalvoDor.SkyExtensions.sc删除重复(result, d => d.vs[0].vs.Count == d.vs[0].vs.Count);
        }


        /// <summary>
        /// 寻找严格包围盒 - 开始
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="name"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public List<ObjDat> 寻找包围盒(List<ObjDat> objs,string name= "包围盒",double rc = 0.1)
        {
            // The named reference list on obj.body is cleared first, so it ends up holding only
            // this call's matches. Objects matched by an earlier call with the same name do not
            // stay in it.
            var result = new List<ObjDat>();
            obj.body.GetObjRef(name).objs.Clear();
            foreach (var item in objs)
            {
                // obj itself is skipped by reference, so it is never reported as overlapping
                // itself.
                if (obj == item) continue;
                if (obj.Version.包围盒是否重叠(item.Version, rc))
                {
                    result.Add(item);
                    // Each match is added to both the returned list and obj.body under name.
                    obj.body.Add(name, item);
                }
            }
            
            return result;

        }

        /// <summary>
        /// 寻找严格包围盒 - 清单
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public List<ObjDat> 寻找包围盒2(List<ObjDat> objs, double rc = 0.1)
        {
            // Same box search as 寻找包围盒, but nothing is written to obj.body.
            var result = new List<ObjDat>();
            foreach (var item in objs)
            {
                if (obj == item) continue;
                if (obj.Version.包围盒是否重叠(item.Version, rc))
                {
                    result.Add(item);
                }
            }

            return result;

        }

        /// <summary>
        /// 取两图像之间的最近距离
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double qzdjl取两图像之间的最近距离(ObjDat a,ObjDat b)
        {
            // Only vertices are compared, never points along edges. Two long segments crossing at
            // their middles still report the gap between their nearest endpoints. If either
            // outline has no vertices, the result stays double.MaxValue.
            var result = double.MaxValue;
            foreach (var v1 in a.Version.ps)
            {
                foreach (var v2 in b.Version.ps)
                {
                    var d = GeometryMath.Distance(v1, v2);
                    if (d < result)
                        result = d;
                }
            }

            return result;
        }

        /// <summary>
        /// 包围盒是否重叠
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool 包围盒是否重叠(ObjVer obj,double rc = 0.0001)
        {
            // The overlap test with tolerance rc is left to box.
            return box.包围盒是否重叠(obj,rc);
        }


        /// <summary>
        /// 包围盒 缓冲后 查找到的图形
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public List<ObjDat> GetBoxObjs(List<ObjDat> objs, double rc = 0.01)
        {
            // Same as 寻找包围盒2 with a default tolerance of 0.01.
            var result = new List<ObjDat>();
            foreach (var item in objs)
            {
                if (obj == item) continue;
                if (obj.Version.包围盒是否重叠(item.Version, rc))
                {
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// 点是否在多边形内，如果文本，查找外轮框图形，文本范围
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool 点是否在多边形内(ObjDat text)
        {
            // Needs a closed outline and a one-point ObjDat whose box overlaps this outline's box;
            // any other case is false before geometry is tested.
            if (!isClosed)
            {
                return false;
            }

            if (text.Version.ps.Count != 1)
            {
                return false;
            }

            if (!包围盒是否重叠(text.Version,0.0001))
            {
                return false;
            }

            // Parts come from Geometry here, not from g_删除直线点回头点 as in the set operations.
            foreach (var item in GetGeometryCollection(Geometry))
            {
                // For DBText and MText the centre of the text's box is tested first. If Contains
                // throws, the answer comes from GisBool.PointInPolygon on ps with that centre. If
                // the centre is not inside, the object's own geometry is still tested below.
                if(text.type.typeCAD==CadObjType.DBText || text.type.typeCAD == CadObjType.MText)
                {
                    var pc = new GeometryFactory().CreatePoint(new Coordinate(text.Version.box.CenX,text.Version.box.CenY));

                    try
                    {
                        if (item.Contains(pc))
                        {
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                        return global::GisMath.GisBool.PointInPolygon(text.Version.box.CenV3d, ps);

                    }
                }

                // A Contains error here falls back to GisBool.PointInPolygon on the object's
                // single point against ps.
                try
                {
                    if (item.Contains(text.Version.Geometry))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    return global::GisMath.GisBool.PointInPolygon(text.Version.ps[0], ps);
                }

            }
            return false;
        }

        /// <summary>
        /// 点是否在多边形内
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public bool 点是否在多边形内(List<Point3d2> vs)
        {
            // Stops at the first point outside; an empty list gives true.
            foreach (var v in vs)
            {
                if (!点是否在多边形内(v))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 点是否在多边形内
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public bool 点是否在多边形内(List<Point3d2> vs,out List<Point3d2> 内部点)
        {
            bool b = true;
            内部点 = new List<Point3d2>();
            // Unlike the overload above, the loop does not stop early, so every inside point is
            // collected even after one is found outside.
            foreach (var v in vs)
            {
                if (!点是否在多边形内(v))
                {
                    b = false;
                }
                else
                {
                    内部点.Add(v);
                }
            }

            return b;
        }

        /// <summary>
        /// 线段任意一点在多边形内
        /// </summary>
        /// <param name="pol_v2"></param>
        /// <returns></returns>
        public bool 线段任意一点在多边形内(ObjDat pol_v2)
        {
            if (!isClosed)
            {
                return false;
            }

            // pol_v2 must have at least two vertices and an overlapping box.
            if (pol_v2.Version.ps.Count <= 1)
            {
                return false;
            }

            if (包围盒是否重叠(pol_v2.Version,0.0001))
            {
                // Only the first two vertices of pol_v2 are tested; later vertices never affect
                // the result.
                if (点是否在多边形内(pol_v2.Version.ps[0]))
                {
                    return true;
                }
                else if (点是否在多边形内(pol_v2.Version.ps[1]))
                {
                    return true;
                }

            }
            else
            {
                return false;
            }


            return false;
        }


        /// <summary>
        /// 是否与指定线段相交
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="ep"></param>
        /// <returns></returns>
        public bool 是否与指定线段相交(Point3d2 sp,Point3d2 ep,out double dis)
        {
            Point3d2 pd = null;
            dis = double.MaxValue;
            // Each edge of ps is tested against sp–ep, allowing overlapping segments, with
            // tolerance 1e-8. dis keeps the smallest distance from sp to any crossing point found.
            for (int i = 1; i < ps.Count; i++)
            {
               var pd2= LineMath1.GetLineIntersect_考虑重叠(sp, ep, ps[i - 1], ps[i], 0.00000001);
               if (pd2 != null)
               {
                   var dis3 = GeometryMath.Distance(pd2, sp);
                   if (dis3 < dis)
                   {
                       dis = dis3;
                   }
               }
               else
               {
                   // With no crossing on this edge, sp lying within 1e-6 of the edge also counts,
                   // and dis takes that near-zero distance.
                   var dis2 = GisMath.LineMath.GetPointXJ(ps[i - 1], ps[i], sp, out pd);
                   if (dis2 < 0.000001)
                   {
                       dis = dis2;
                   }
               }
                
            }

            // dis still at double.MaxValue means no edge crossed or touched the segment.
            if (dis < double.MaxValue)
            {

                return true;
            }
            return false;
        }

    }
}
