/*
 * Groups a set of closed CAD outlines into land parcels, each made of an outer shell plus the
 * outlines nested inside it, and derives geometry, check results, tree views and highlighting from
 * that grouping. The constructor nests every outline inside the outlines that strictly contain it,
 * keeps only the outlines no other one holds as top-level Polygons, and orders them. The remaining
 * methods read Polygons and dats without changing them, except SetFire and BackFire. Those two
 * share oldColors, so BackFire only has something to restore after SetFire has run.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using CoreSYS;
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Algorithm;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using LanveRix.Shape;
using LanriNex.Engine.Exp.SysTab;
using System.Windows.Forms;
using OSGeo.OGR;
using LanriNex.Engine.DatError;
using Geometry = NetTopologySuite.Geometries.Geometry;
using Exception = System.Exception;


namespace LanriNex.Engine.CadDatOp
{
    /// <summary>
    /// 地类图斑支持一组多面体, 环岛, 封闭内环( 不支持不封闭内环 ).
    /// 要求:
    /// 1. 面实体对象分组,合并,分层,填内空,重叠哪几个重叠原则.
    /// 2. 生成图斑
    /// ========================================================================================
    /// 过程实例类PolsDat,
    /// PolsDat类为过程类,数据处理实体类,标记类,数据类,零拷贝映射,draw调用awCAD操作,编辑调度管理(批量).
    /// PolObj.为过程类部份,数据处理实体类,标记类,数据类,零拷贝映射,draw调用awCAD操作,编辑调度管理(批量)
    /// </summary>
    public class PolsDat
    {
        /// <summary>
        /// 多对象面
        /// </summary>
        public List<PolObj> Polygons = new List<PolObj>();//生成时环岛是否对等,如环岛有的是内环有的是环岛

        /// <summary>
        /// The source outlines as passed to the constructor; their order matters because several
        /// methods fall back to dats[0].
        /// </summary>
        public List<LanveRix.Engine.CadDatOp.ObjDat> dats;//环岛,主图斑应是最大的一个
        public LanriNex.Engine.Exp.SysTab.GroupDat Group;
        /// <summary>
        /// Matches by ObjectId.OldId against every nested body of every top-level polygon; an entry
        /// with a null entity never matches.
        /// </summary>
        public bool IsBody(LanveRix.Engine.CadDatOp.ObjDat obj)
        {
            foreach (var p in Polygons)
            {
                if (p.GetAllBodys().Where(g => g.obj.en != null && obj.en != null && g.obj.en.ObjectId.OldId==obj.en.ObjectId.OldId).Count() != 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// True only when obj's OldId equals that of a top-level shell, not of a nested body.
        /// </summary>
        public bool IsSheel(LanveRix.Engine.CadDatOp.ObjDat obj)
        {
            foreach (var p in Polygons)
            {
                if (p.obj.en != null && obj.en != null && p.obj.en.ObjectId.OldId == obj.en.ObjectId.OldId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 排序
        /// </summary>
        public void SortPol()
        {
            // Orders by the number of nested bodies, using the SortSky comparer with a less-than
            // test.
            Polygons.SortSky((a, b) => a.GetAllBodys().Count < b.GetAllBodys().Count);
        }

        /// <summary>
        /// 环岛溢出 returns a non-empty list whenever Polygons.Count is not 1, so with zero or several
        /// top-level polygons this is true before the other two checks run.
        /// </summary>
        public bool isError
        {
            get
            {
                var overflow = 环岛溢出();
                if (overflow != null && overflow.Count != 0)
                    return true;
                if (环岛内有重叠() != null)
                    return true;
                if (有多个环岛() != null)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// With one polygon the result is empty; otherwise it is a single summary node listing the
        /// polygon count, data count and total area, with one child node per source outline.
        /// </summary>
        public List<NodeItem> 环岛溢出(NodeItem par = null)
        {
            if (Polygons.Count == 1)
                return new List<NodeItem>();


            var n = new NodeItem($"面个数:{Polygons.Count},数据个数:{dats.Count},面积:{GetGeometry().Area}",par,null,true);
            foreach (var d in dats)
            {
                new NodeItem(d, n, true);
            }
            n.objs = dats;
            List<NodeItem> nlist = new List<NodeItem>();
            nlist.Add(n);
            return nlist;
        }
        /// <summary>
        /// Tests every pair of nested bodies under the same top-level polygon, each pair once (j
        /// starts at n+1). Only results with typeInt of at least 3 are reported, one node per
        /// vector with its area. Returns null, not an empty list, when nothing is found.
        /// </summary>
        public List<NodeItem> 环岛内有重叠( NodeItem par = null)
        {
            List<NodeItem> itlist = new List<NodeItem>();

            for (int i = 0; i < Polygons.Count; i++)
            {
                if (Polygons[i].bodyPols.Count != 0)
                {
                    List<PolObj> rys = Polygons[i].GetAllBodys();
                    for ( int n=  0; n < rys.Count; n++)
                    {
                        for (int j = n + 1; j < rys.Count; j++)
                        {
                            List<vsObj> vsObjList = new List<vsObj>();
                            var objs = rys[n].obj.Version.qjj交集检查(rys[j].obj.Version);

                            if (objs != null)
                            {
                                foreach (var d in objs)
                                {
                                    if (d != null && d.typeInt >= 3)
                                    {
                                        foreach (var v in d.vs)
                                        {
                                            vsObjList.Add(v);
                                        }
                                    }
                                }
                            }
                            if (vsObjList.Count != 0)
                            {
                                foreach (var v in vsObjList)
                                {
                                    itlist.Add(new NodeItem(v.vs,par,$"环岛被遮盖矢量:{v.Area}", false, true));
                                }
                            }
                        }
                    }
                }
            }
            if (itlist.Count == 0)
                return null;

            return itlist;
        }
        /// <summary>
        /// Index 0 is skipped because it is treated as the main polygon; any later polygon that has
        /// nested bodies is reported. Returns null when there is nothing to report.
        /// </summary>
        public List<NodeItem> 有多个环岛(NodeItem par = null)
        {
            if (Polygons.Count == 1)
                return null;
            List<NodeItem> nlist = new List<NodeItem>();
            // 一般第一个是主图
            for (int i = 1;i<Polygons.Count;i++)
            {
                if (Polygons[i].bodyPols.Count != 0)
                    nlist.Add(new NodeItem(Polygons[i].obj,par,true));
            }
            if (nlist.Count == 0)
                return null;
            return nlist;
        }
        /// <summary>
        /// 前提 dats图必须是有效的,这是操作图斑的前提.
        /// </summary>
        /// <param name="gop"></param>
        /// <param name="dats"></param>
        public PolsDat(LanriNex.Engine.Exp.SysTab.GroupDat gop, List<LanveRix.Engine.CadDatOp.ObjDat> dats)
        {
            this.Group = gop;
            this.dats = dats;
            // Nesting is worked out over every ordered pair of distinct closed outlines.
            var pols = PolObj.CreatePolObjs(dats);
            //判断内环body.body一定包含 body环.
            for (int i = 0; i < pols.Count; i++)
            {
                var pi = pols[i];
                for (int j = 0; j < pols.Count; j++)
                {
                    var pj = pols[j];
                    if (pi != pj && (pj.obj.Version.isClosed && pi.obj.Version.isClosed))
                    {
                        try
                        {
                            // The two-way test keeps identical outlines, which contain each other,
                            // from being nested inside one another. Geometry errors in this test
                            // are swallowed, so that pair is just left unnested.
                            if (pi.obj.Version.Geometry.Contains(pj.obj.Version.Geometry) && !pj.obj.Version.Geometry.Contains(pi.obj.Version.Geometry))
                            {
                                pi.bodyPols.Add(pj);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // Any outline found by another outline's GetObj is marked with tabBool and dropped
            // from Polygons below. For example, with A containing B and B containing C, only A
            // stays top-level.
            foreach (var p in pols)
            {
                foreach (var p2 in pols)
                {
                    if (p != p2 && p2.GetObj(p.obj) != null)
                        p.tabBool = true;
                }
            }
            Polygons = pols.Where(t => t.tabBool == false).ToList();
            //排序,主图斑是面积最大一块
            Polygons.SortSky((a, b) => a.GeometryOne.Area < b.GeometryOne.Area);

        }
        /// <summary>
        /// 非法的内环(一般是少了一块主图,只会多不会期少)
        /// </summary>
        /// <returns></returns>
        public List<ObjDat> 非法的内环()
        {
            // With fewer than two outlines nothing can be an illegal inner ring.
            if (dats.Count < 2)
                return null;
            PolObj maxObj = null;
            List<PolObj> pols = new List<PolObj>();
            int max = 0;//查找最合适的主图
            foreach (var p in Polygons)
            {
                var d = p.GetAllBodys();
                // The strict greater-than with max starting at 0 picks the first polygon with the
                // most bodies. If no polygon has any body, maxObj stays null.
                if (d.Count > max)
                {
                    max = d.Count;
                    maxObj = p;
                }
            }
            foreach (var p in Polygons)
            {
                if (p != maxObj)
                {
                    pols.Add(p);
                    pols.AddRange(p.GetAllBodys());
                }
            }
            // No polygon holds anything, so every outline after the first is reported. For
            // example, three disjoint outlines give dats[1] and dats[2].
            if (maxObj == null)
            {
                List<ObjDat> list = new List<ObjDat>();
                for (int i = 1; i < dats.Count; i++)
                {
                    list.Add(dats[i]);
                }
                return list;
            }
            return null;
        }
        /// <summary>
        /// 为GDAL提供特台的分组体,一个先不要内环掉.内环是可以的
        /// </summary>
        /// <returns></returns>
        public OSGeo.OGR.Geometry GetGeometryForGDAL()
        {
            // A single outline is turned directly into a polygon from its points.
            if (dats.Count == 1)
            {
                return ShapeOP.AddPolygon(dats[0].Version.ps.ToArray());
            }
            // GDAL满足不了相交的要求，必须满足无交的情况下，构建的几何体
            PolObj main = null;
            List<PolObj> pols = new List<PolObj>();
            int max = 0;//查找最合适的主图
            foreach (var p in Polygons)
            {
                var d = p.GetAllBodys();
                if (d.Count > max)
                {
                    max = d.Count;
                    main = p;
                }
            }
            // The rings passed on as holes are every other top-level polygon with its bodies,
            // followed by the main polygon's own bodies.
            foreach (var p in Polygons)
            {
                if (p != main)
                {
                    pols.Add(p);
                    pols.AddRange(p.GetAllBodys());
                }
            }
            // No nesting at all: only the first outline's GDAL geometry is returned.
            if (main == null)
            {
                return dats[0].Version.GetGDALGe(false);
            }
            pols.AddRange(main.GetAllBodys());

            List<List<ValneBex.GisBase.V3d>> v3dlist = new List<List<ValneBex.GisBase.V3d>>();
            foreach (var p in pols)
            {
                v3dlist.Add(p.obj.Version.ps);
            }
            // The main outline's points form the exterior ring, and each collected outline becomes
            // an inner ring.
            return ShapeOP.AddPolygon(main.obj.Version.ps.ToArray(), v3dlist);
        }
        /// <summary>
        /// (同图斑编辑器模块)
        /// 为图斑做提供几何体
        /// </summary>
        /// <returns></returns>
        public Geometry GetGeometry()
        {
            var ps = GetGeometrys();
            return (new GeometryFactory()).CreateGeometryCollection(ps.ToArray());
        }
        public List<Geometry> GetGeometrys()
        {
            List<Geometry> pls = new List<Geometry>();
            foreach (var p in Polygons)
            {
                pls.Add(p.GetGeometryOne());
            }
            return pls;
        }
        //以后不使用了
        public Geometry GetGeometry_老版()
        {
            // A single outline returns its stored geometry unchanged.
            if (dats.Count < 2)
                return dats[0].Version.Geometry;

            PolObj main = null;
            List<PolObj> pols = new List<PolObj>();
            int max = 0;//查找最合适的主图
            foreach (var p in Polygons)
            {
                var d = p.GetAllBodys();
                if (d.Count > max)
                {
                    max = d.Count;
                    main = p;
                }
            }
            foreach (var p in Polygons)
            {
                if (p != main)
                {
                    pols.Add(p);
                    pols.AddRange(p.GetAllBodys());
                }
            }
            if (main == null)
            {
                main = pols[0];
                pols.RemoveAt(0);
                return dats[0].Version.GetGe(false);
            }
            pols.AddRange(main.GetAllBodys());
            GeometryFactory gm = new GeometryFactory();
            LinearRing shell = main.GetLineRing();
            List<LinearRing> holes = new List<LinearRing>();
            foreach (var p in pols)
            {
                LinearRing ext = p.GetLineRing();

                // Outlines that yield no ring are left out of the holes.
                if (ext == null)
                    continue;
                holes.Add(ext);
            }

            Geometry ge;
            // If the polygon cannot be built from these rings, the caller gets null.
            try
            {
                ge = gm.CreatePolygon(shell, holes.ToArray());
            }
            catch (Exception)
            {
                return null;
            }
            return ge;
        }

        /// <summary>
        /// Flattens each top-level polygon through GetObjs with no parent.
        /// </summary>
        public List<ObjDat> GetObjDatForSheelToNei()
        {
            List<ObjDat> vs = new List<ObjDat>();
            foreach (var p in Polygons)
            {
                vs.AddRange(p.GetObjs(null));
            }
            return vs;
        }
        public List<ObjDat> GetObjDatForSheel()
        {
            List<ObjDat> vs = new List<ObjDat>();
            foreach (var p in Polygons)
            {
                vs.Add(p.obj);
            }
            return vs;
        }
        /// <summary>
        /// Collects the objects under each direct nested body, passing its owning polygon to
        /// GetObjs.
        /// </summary>
        public List<ObjDat> GetObjDatForNeiHuan()
        {
            List<ObjDat> vs = new List<ObjDat>();
            foreach (var p in Polygons)
            {
                foreach (var p2 in p.bodyPols)
                {
                    vs.AddRange(p2.GetObjs(p));
                }
            }
            return vs;
        }
        /// <summary>
        /// Every source outline whose OldId matches no top-level shell.
        /// </summary>
        public List<ObjDat> GetNeiHuanBody()
        {
            List<ObjDat> vs = new List<ObjDat>();
            foreach (var d in dats)
            {
                if (!IsSheel(d))
                {
                    vs.Add(d);
                }
            }
            return vs;
        }

        /// <summary>
        /// Returns rings with the exterior first and the rest after it, in the same order as
        /// GetGeometryForGDAL.
        /// </summary>
        public List<List<ValneBex.GisBase.V3d>> GetV3dlist()
        {
            List<List<ValneBex.GisBase.V3d>> v3dlist = new List<List<ValneBex.GisBase.V3d>>();
            if (dats.Count < 2)
            {
                v3dlist.Add(dats[0].Version.ps);
                return v3dlist;
            }
            PolObj main = null;
            List<PolObj> pols = new List<PolObj>();
            int max = 0;//查找最合适的主图
            foreach (var p in Polygons)
            {
                var d = p.GetAllBodys();
                if (d.Count > max)
                {
                    max = d.Count;
                    main = p;
                }
            }
            foreach (var p in Polygons)
            {
                if (p != main)
                {
                    pols.Add(p);
                    pols.AddRange(p.GetAllBodys());
                }
            }
            // With no nesting, pols holds just the top-level polygons, so the first of them
            // becomes the exterior and the others follow it.
            if (main == null)
            {
                main = pols[0];
                pols.RemoveAt(0);
            }
            else
                pols.AddRange(main.GetAllBodys());


            v3dlist.Add(main.obj.Version.ps);
            foreach (var p in pols)
            {
                v3dlist.Add(p.obj.Version.ps);
            }
            return v3dlist;
        }
        /// <summary>
        /// The root node's Tag holds all objects of the parcel. Each top-level polygon then adds
        /// its own subtree below the root, starting at depth 0.
        /// </summary>
        public TreeNode GetNodes(ContextMenuStrip men,string lab)
        {
            TreeNode n = new TreeNode("地类图斑", 0, 0);
            n.Tag = GetObjDatForSheelToNei();
            foreach (var p in Polygons)
            {
                int tab = 0;
                p.GetNode(n, men, lab, tab);
            }
            return n;
        }
        /// <summary>
        /// 对图斑进行染色
        /// </summary>
        public void SetFire()
        {
            // Clearing first means a second SetFire records the colours current at that time,
            // which may already be the highlight colour.
            oldColors.Clear();
            foreach (var d in dats)
            {
                // Outlines whose entity cannot be opened for write are skipped and store no
                // colour.
                Entity en = LanveRix.CadUtil.GetEn_(d.en.ObjectId, OpenMode.ForWrite);
                if (en != null)
                {
                    oldColors.Add(en.Color);
                    en.Color = Color.FromRgb(255, 255, 128);
                }
            }
        }
        /// <summary>
        /// 恢复颜色
        /// </summary>
        public void BackFire()
        {
            // Does nothing unless SetFire has stored colours. Colours are restored by position, so
            // oldColors[i] goes back to dats[i].
            if (oldColors.Count == 0)
                return;

            for (int i = 0; i < dats.Count; i++)
            {
                Entity en = LanveRix.CadUtil.GetEn_(dats[i].en.ObjectId, OpenMode.ForWrite);
                if (en != null)
                    en.Color = oldColors[i];
            }
        }

        /// <summary>
        /// Entity colours stored by SetFire, in dats order, for BackFire to put back.
        /// </summary>
        private List<Color> oldColors = new List<Color>();
    }
}
