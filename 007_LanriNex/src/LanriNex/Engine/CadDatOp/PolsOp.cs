/*
 * Merges polygon geometries and rebuilds grouped polygon objects from drawing objects. ForBJ2
 * calls ForBJ2ok up to four times. Between calls, 重复处理 turns the previous geometries back into
 * ObjDat lists, and the loop stops once one geometry is left. ForBJ2ok repairs contours and
 * collapses groups through ToPols_, then keeps unioning pairs with overlapping bounding boxes
 * while each union stays a single polygon. ToPols_ expands group members, removes duplicates by
 * object id, and builds one representative ObjDat per multi-member group that shares the group's
 * PolsDat and extended data. ForBJ does the same pairwise merge with NetTopologySuite geometries.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using LanriNex.CADBase.Engine.CadDatOp;
using LanriNex.Engine.Exp.SysTab;
using ValneBex.GisBase;
using ValneBex.GisVer;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using System.Linq;

namespace LanriNex.Engine.CadDatOp
{
    public static partial class PolsOp
    {
        /// <summary>
        /// 由一组对象求出几何结果 (重复处理 的回调)
        /// </summary>
        public delegate List<OSGeo.OGR.Geometry> GeometryListFunc(List<ObjDat> objs);
        /// <summary>
        /// 图斑脚本的屏蔽标签字符
        /// </summary>
        static class cs_code
        {
            public const string 地类代码转换 = "";
        }
        /// <summary>
        /// Subtracts each geometry in ges from obj's geometry in list order, so every overlap is
        /// cut away; with an empty ges the result is just obj.Version.ggdal.
        /// </summary>
        public static OSGeo.OGR.Geometry ForCJ(ObjDat obj, List<ObjDat> ges)
        {
            var r = obj.Version.ggdal;

            foreach (var v in ges)
            {
                var g = v.Version.ggdal;
                r = r.Difference(g);
            }

            return r;
        }

        /// <summary>
        /// 求一组多边形的包络多面体
        /// C语言动态库版本
        /// 用处:用于做图斑反构前的数据预处理
        /// </summary>
        /// <param name="ges"></param>
        /// <returns></returns>
        public static List<OSGeo.OGR.Geometry> ForBJ2(List<ObjDat> ges)
        {
            //先做三次C语言代码运算
            //第一保证不了C语言代码一次能否完全运算出合并的效果

            //C在处理时,即如果有两个图形其中有过交叠,交叠的相关信息是错乱的
            //以下循环使得图形相关线相交处做一次线相交处理
            //以尽可能的保证可以算完全
            int error = 0;

            var es = ForBJ2ok(ges, out error);
            // Allows at most three extra passes after the first, so ForBJ2ok runs up to four
            // times, and leaves early as soon as a single geometry remains.
            for (int i = 0; i < 3; i++)
            {
                if (es.Count == 1)
                {
                    break;
                }

                // Each extra pass splits the previous results back into ObjDat outlines and merges
                // them again, catching intersections an earlier pass left unresolved.
                es = 重复处理(es, (p) => ForBJ2ok(p, out error));
            }

            return es;
        }

        public static List<OSGeo.OGR.Geometry> ForBJ2ok(List<ObjDat> ges, out int error)
        {
            // 1.调用C动态库处理
            error = 0;

            // The return value is not used; the call only matters for its effect on the passed
            // objects, which happens before grouping.
            ContourRepair.重构(ges, false, 0.01, 0.1);
            ges = ges.ToList();
            // Passing true for 无内环分离 collapses each multi-member group into its single
            // representative object.
            ges = PolsOp.ToPols_(ges, true);

            // A single object needs no pairwise merging, so its geometry is returned at once.
            if (ges.Count == 1)
            {
                var r = new List<OSGeo.OGR.Geometry>();
                r.Add(ges[0].Version.ggdal);
                return r;
            }

            // 2.调用C#代码运算

            var gs = new List<GeometryModels.SortEntry>();
            foreach (var v in ges)
            {
                gs.Add(new GeometryModels.SortEntry(v.Version.ggdal));
            }

            // Sweeps repeat until one full sweep over all pairs performs no merge.
            bool cx = true;
            while (cx)
            {
                cx = false;
                for (int i = 0; i < gs.Count; i++)
                {
                    if (i % 8 == 0)
                    {
                        // Progress is reported every eight outer indices, measured against
                        // ges.Count, which is the count before any merge shrinks gs.
                        CadUtil.Exp.sel.OutMsg($"正在处理{i}/{ges.Count}");
                    }
                    for (int j = i + 1; j < gs.Count; j++)
                    {
                        try
                        {
                            var g1 = gs[i];
                            var g2 = gs[j];
                            // The bounding-box test, with tolerance 0.0001, skips the costly Union
                            // for pairs that cannot touch.
                            if (g1.SortBox.包围盒是否重叠(g2.SortBox, 0.0001))
                            {


                                OSGeo.OGR.Geometry gr = gs[i].Geometry.Union(gs[j].Geometry);
                                if (gr != null)
                                {
                                    var gt = gr.GetGeometryType();
                                    // Only a single polygon result (2D or 2.5D) replaces the pair;
                                    // a multi-part result leaves both inputs in place.
                                    if (gt == OSGeo.OGR.wkbGeometryType.wkbPolygon || gt == OSGeo.OGR.wkbGeometryType.wkbPolygon25D)
                                    {
                                        // Index i is removed first, and since j > i the second
                                        // entry has shifted down to j - 1; for example i=0, j=3
                                        // removes the former index 3 at index 2.
                                        gs.RemoveAt(i);
                                        gs.RemoveAt(j - 1);

                                        // The merged shape goes to the end of the list, so later
                                        // comparisons in this sweep or the next can merge it
                                        // again.
                                        gs.Add(new GeometryModels.SortEntry(gr));
                                        cx = true;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A pair whose union throws is counted and left unmerged, and the
                            // sweep continues.
                            error++;
                        }
                    }
                }
            }


            var rs = new List<OSGeo.OGR.Geometry>();
            foreach (var v in gs)
            {
                rs.Add(v.Geometry);
            }

            return rs;
        }

        /// <summary>
        /// Builds a VerGe from each geometry and makes one ObjDat per entry of its vs.v list. The
        /// flattened list is then passed to fun, so every geometry is reprocessed from its
        /// outlines.
        /// </summary>
        public static List<OSGeo.OGR.Geometry> 重复处理(List<OSGeo.OGR.Geometry> oks, GeometryListFunc fun)
        {
            var v = new List<ObjDat>();
            foreach (var vv in oks)
            {
                var n = new VerGe(vv);
                for (int i = 0; i < n.vs.v.Count; i++)
                {
                    var g = new ObjDat(n.vs.v[i].vs);
                    v.Add(g);
                }
            }

            return fun(v);
        }


        public static List<NetTopologySuite.Geometries.Geometry> ForBJ(List<ObjDat> ges)
        {
            // Works on a copy so the removals and additions below leave the caller's list
            // unchanged.
            ges = ges.ToList();
            if (ges.Count == 1)
            {
                var r = new List<NetTopologySuite.Geometries.Geometry>();
                r.Add(ges[0].Version.Geometry);
                return r;
            }

            var cx = true;
            while (cx)
            {
                cx = false;
                for (int i = 0; i < ges.Count; i++)
                {
                    if (i % 8 == 0)
                    {
                        CadUtil.Exp.sel.OutMsg($"正在处理{i}/{ges.Count}");
                    }
                    for (int j = i + 1; j < ges.Count; j++)
                    {
                        {
                            try
                            {
                                // Pairs are first filtered by bounding-box overlap with tolerance
                                // 0.0001.
                                if (ges[i].Version.box.包围盒是否重叠(ges[j].Version, 0.0001))
                                {
                                    NetTopologySuite.Geometries.Geometry g = ges[i].Version.Geometry.Union(ges[j].Version.Geometry);

                                    if (g != null && g.OgcGeometryType == NetTopologySuite.Geometries.OgcGeometryType.Polygon)
                                    {
                                        // Removing ges[i] shifts the later entry down, so ges[j -
                                        // 1] is the original ges[j].
                                        ges.Remove(ges[i]);
                                        ges.Remove(ges[j - 1]);

                                        var p = g as NetTopologySuite.Geometries.Polygon;

                                        // The new object is built from the exterior ring's X and Y
                                        // only, so holes and Z values of the union are not carried
                                        // over.
                                        var vers = new List<Point3d2>();
                                        for (int k = 0; k < p.ExteriorRing.Coordinates.Length; k++)
                                        {
                                            vers.Add(new Point3d2(p.ExteriorRing.Coordinates[k].X, p.ExteriorRing.Coordinates[k].Y));
                                        }
                                        ObjDat od = new ObjDat(vers);
                                        // The rebuilt outline is cleaned with 删除回头线和直线点 before it
                                        // joins the list.
                                        od.Version.删除回头线和直线点();

                                        ges.Add(od);

                                        cx = true;
                                    }
                                }
                            }
                            catch (Exception e)
                            {

                            }
                        }
                    }
                }
            }
            var rs = new List<NetTopologySuite.Geometries.Geometry>();
            foreach (var v in ges)
            {
                rs.Add(v.Version.Geometry);
            }
            return rs;
        }

        /// <summary>
        /// Convenience overload that discards the list of rebuilt group objects.
        /// </summary>
        public static List<ObjDat> ToPols_(List<ObjDat> objs, bool 无内环分离 = false)
        {
            List<ObjDat> LoopObj;
            return ToPols_(objs, out LoopObj, 无内环分离);
        }



        /// <summary>
        /// 反构 获取 可见对象
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public static List<ObjDat> Get取可视(List<ObjDat> objs)
        {
            // Keeps, in input order, only objects that have an en whose Visible is true.
            var r = new List<ObjDat>();
            foreach (var obj in objs)
            {
                if (obj.en != null && obj.en.Visible == true)
                {
                    r.Add(obj);
                }
            }
            return r;
        }



        /// <summary>
        /// 将输入的图形对象集合反构出图
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="LoopObj"></param>
        /// <returns></returns>
        public static List<ObjDat> ToPols_(List<ObjDat> objs, out List<ObjDat> LoopObj, bool 无内环分离 = false)
        {

            //实验级别
            //2表示内面
            //1表示外环
            LoopObj = new List<ObjDat>();

            // Any object that belongs to a group is replaced by all members of that group, so
            // passing one member brings in the whole group.
            var objs2 = new List<ObjDat>();
            foreach (var obj in objs)
            {
                if (obj.PolsGroup != null)
                {
                    var ss = obj.PolsGroup.GetGroupObjdats_();
                    objs2.AddRange(ss);
                }
                else
                {
                    objs2.Add(obj);
                }
            }


            {
                int ppp = 0;
                // Expanding several members of the same group adds it repeatedly, so entries are
                // deduplicated by OldId. Objects without en get an increasing counter as their
                // key, so they never collapse with each other.
                objs2 = objs2.Distinct(t => t.en == null ? ++ppp : t.en.ObjectId.OldId).ToList();
            }
            var objs3 = new List<ObjDat>();

            var objs_Null = new List<ObjDat>();

            foreach (var v in objs2)
            {
                if (v.PolsGroup == null)
                {
                    objs_Null.Add(v);
                }
                else
                {
                    objs3.Add(v);
                }
            }




            // Groups are formed by reference equality of PolsGroup.
            var fzs = LinqExp.GroupByPredicate(objs3, (a, b) => { return a.PolsGroup == b.PolsGroup; });
            for (int i = 0; i < fzs.Count; i++)
            {
                var tr = fzs[i];

                // A group with only one member present is treated like an ungrouped object.
                if (tr.Count == 1)
                {
                    objs_Null.Add(tr[0]);
                }
                else
                {
                    var PP1 = tr[0];
                    // The group record is looked up through the first member's ObjectId, so that
                    // member must have an en.
                    var gop = CadUtil.TabOps.SharedGroupOp.GetPols(PP1.en.ObjectId);

                    var PolDat = new PolsDat(gop, tr);

                    //通过PolsAKeyDat对象间接生成 图斑对象
                    foreach (var v in PolDat.Polygons)
                    {
                        v.obj.PolDat_Level = 1;
                        foreach (var vvv in v.GetAllBodys())
                        {
                            vvv.obj.PolDat_Level = 2;
                        }
                    }

                    // The first object from GetObjDatForSheelToNei becomes the representative for
                    // the whole group.
                    var objDats = PolDat.GetObjDatForSheelToNei();

                    var objdat = objDats[0];
                    objdat.ReadZD_(true);
                    objdat.ReadVer_(true);
                    objdat.ReadDatLab(true);

                    objdat.Lab.RunScript("图斑新建脚本.cs", cs_code.地类代码转换);

                    var ddddd = objdat.Version.Geometry.Area;
                    ddddd.ToString();

                    // The object's own ExtendedData and Lab references are kept here before
                    // ExtendedData is replaced by the group's below.
                    objdat.codeZD = objdat.ExtendedData;
                    objdat.codeLab = objdat.Lab;

                    objdat.pols = gop;
                    objdat.PolygonData = PolDat;

                    foreach (var v in PolDat.dats)
                    {
                        v.PolygonData = PolDat;
                    }

                    objdat.Version.Setg_(null);

                    // Existing group data wins. Otherwise the group takes the object's xdat list.
                    // Either way the object and the group end up sharing one ExtendedData.
                    if (objdat.PolsGroup.ExtendedData.xdat.Count != 0)
                    {
                        objdat.ExtendedData = objdat.PolsGroup.ExtendedData;
                    }
                    else
                    {
                        objdat.PolsGroup.ExtendedData.xdat = objdat.ExtendedData.xdat;
                        objdat.ExtendedData = objdat.PolsGroup.ExtendedData;
                    }
                    // The label is read again because the extended data behind it has just
                    // changed.
                    objdat.ReadDatLab(true);

                    objdat.PolsObjDats = tr;
                    // Points the shared extended data back at the representative object.
                    objdat.ExtendedData.obj = objdat;

                    LoopObj.Add(objdat);
                    objdat.Version.box.polDat = PolDat;

                    //扩展块参数化设置
                    foreach (var kk in PolDat.dats)
                    {
                        // Every member gets the representative as its parent object.
                        kk.parObj = objdat;
                    }



                }

            }

            var all = new List<ObjDat>();

            // Rebuilt group objects come first, followed by ungrouped and single-member entries.
            all.AddRange(LoopObj);
            all.AddRange(objs_Null);

            return all;
        }



        /// <summary>
        ///  读取/反构 一个图斑组 对象
        /// </summary>
        /// <param name="gop"></param>
        /// <returns></returns>
        public static PolsDat GetPolsDat(GroupDat gop)
        {
            // Returns null unless the group's Description equals string-table entry 14934.
            if (gop.Description != Resources2.StringTable.GetString2(14934))
            {
                return null;
            }
            var objs = gop.GetGroupObjdats_();
            return new PolsDat(gop, objs);
        }

        public static PolsDat GetPolsDat(List<ObjDat> objs)
        {
            // Builds polygon data from loose objects with no group record.
            return new PolsDat(null, objs);
        }


    }
}
