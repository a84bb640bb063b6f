/*
 * Holds the working state for laying out groups of drawing objects into frame tiles and places
 * those tiles in a grid in the drawing. initTK must run first, because tk_全部, tk_外 and outPoint
 * are read by PlanPages and DrawTK. PlanPages groups the child nodes of the frames into rows and
 * columns of page configurations. SplitPagesByConfig tries a list of configurations in order to
 * decide how objects spread over pages. DrawTK hands each entry of activeObjs to a layout callback
 * run under CadUtil.LockCAD_t, then advances a shared placement cursor.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using CoreSYS;
using RalvoDor;
using RalvoDor._3输出.导航;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using ValneBex;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BellaLor
{
    public partial class CurDat
    {
        /// <summary>
        /// One inner list per layout tile, in placement order; DrawTK treats a null entry as a gap
        /// rather than a tile.
        /// </summary>
        public List<List<ObjDat>> activeObjs;
        public Dictionary<int, ObjDat> dicActiveObjs;
        public Dictionary<int, ObjDat> dicAllObjs;
        public LayerConvert LayerConverter;
        public List<ObjDat> curPolObjs;
        public List<ObjDat> curTxtObjs;
        public List<ObjDat> curCirObjs;
        public List<ObjDat> CandidateObjs;
        /// <summary>
        /// Lazy caches behind curens and curPolObjsDic; they are filled on first read and are not
        /// rebuilt here, so changes made later to the three cur lists do not reach them.
        /// </summary>
        private List<Entity> cachedEntities;
        private Dictionary<int, ObjDat> cachedPolObjById;
        public RalvoDor._3输出.导航.MapForm.CuttingMainDat conf;

        public List<Entity> curens
        {
            get
            {
                // Entities are gathered in a fixed order: polylines, then texts, then circles.
                if (cachedEntities == null)
                {
                    cachedEntities = new List<Entity>();
                    foreach (var item in curPolObjs)
                    {
                        cachedEntities.Add(item.en);
                    }
                    foreach (var item in curTxtObjs)
                    {
                        cachedEntities.Add(item.en);
                    }
                    foreach (var item in curCirObjs)
                    {
                        cachedEntities.Add(item.en);
                    }
                }
                return cachedEntities;
            }
        }

        public Dictionary<int, ObjDat> curPolObjsDic
        {
            get
            {
                if (cachedPolObjById == null)
                {
                    cachedPolObjById = new Dictionary<int, ObjDat>();
                    foreach (var item in curPolObjs)
                    {
                        // Despite the property name, all three lists are indexed by
                        // ObjectId.OldId; Dictionary.Add throws if the same id appears twice
                        // across them.
                        cachedPolObjById.Add(item.en.ObjectId.OldId, item);
                    }
                    foreach (var item in curTxtObjs)
                    {
                        cachedPolObjById.Add(item.en.ObjectId.OldId, item);
                    }
                    foreach (var item in curCirObjs)
                    {
                        cachedPolObjById.Add(item.en.ObjectId.OldId, item);
                    }
                }
                return cachedPolObjById;
            }
        }

        public ObjDat tk_外;
        public ObjDat tk_内;
        public List<ObjDat> tk_全部;

        /// <summary>
        /// Replaces tk_全部 with a fresh ObjDat for every id, each opened for write, and stores the
        /// outer frame, inner frame and layout origin used by later calls.
        /// </summary>
        public void initTK(List<ObjectId> tk_ids, ObjDat tk_外, ObjDat tk_内, Point3d2 outPoint)
        {
            tk_全部 = new List<ObjDat>();
            foreach (var id in tk_ids)
            {
                ObjDat objDat = new ObjDat(CadUtil.GetDB_(id, OpenMode.ForWrite), true, true);
                tk_全部.Add(objDat);
            }
            this.tk_外 = tk_外;
            this.tk_内 = tk_内;
            this.outPoint = outPoint;
        }

        public Point3d2 outPoint;

        /// <summary>
        /// Returns one string holding the RunLab value of every object in every inner list, for the
        /// given field.
        /// </summary>
        private string BuildLabelText(List<List<ObjDat>> objs, string _项名)
        {
            List<string> labels = new List<string>();
            foreach (List<ObjDat> objDats in objs)
            {
                foreach (ObjDat objDat in objDats)
                {
                    labels.Add(objDat.RunLab(_项名));
                }
            }
            // Duplicate labels are removed before the join, so an object repeated across lists or
            // sharing a label adds one entry.
            labels = SkyExtensions.sc删除重复<string>(labels);
            return ListCounter.ListToTextDelVoid<string>(labels, Resources2.StringTable.GetString2(4544), "", new int[0]);
        }

        /// <summary>
        /// Returns null, with op_tk_全部 empty or holding the data frames, when no frame passes
        /// HasZdData or when the frames yield no child nodes.
        /// </summary>
        private PageConfigGroup PlanPages(out List<ObjDat> op_tk_全部)
        {
            op_tk_全部 = new List<ObjDat>();
            List<PageConfig> pageConfigs = new List<PageConfig>();
            List<ObjDat> framesWithData = tk_全部.Where(FuncCache.Instance.HasZdData).ToList<ObjDat>();
            if (framesWithData.Count == 0)
            {
                return null;
            }
            op_tk_全部 = framesWithData.ToList<ObjDat>();
            List<SearchNode> nodes = new List<SearchNode>();
            foreach (var source in framesWithData)
            {
                InitHelper helper = new InitHelper(source);
                if (helper.Children.Count > 0)
                {
                    nodes.AddRange(helper.Children);
                }
            }
            if (nodes.Count == 0)
            {
                return null;
            }
            // The first grouping by SameFunEs sets how many PageConfig objects come back: one per
            // group.
            List<List<SearchNode>> groups = SkyExtensions.fz分组<SearchNode>(nodes, new SkyExtensions.二参数<SearchNode>(FuncCache.Instance.SameFunEs));
            for (int h = 0; h < groups.Count; h++)
            {
                List<List<SearchNode>> k2dGroups = SkyExtensions.fz分组<SearchNode>(groups[h], new SkyExtensions.二参数<SearchNode>(FuncCache.Instance.SameK2d));
                // Within a group, nodes sharing a SameK2d value become one column, and the columns
                // are ordered by CompareFirstK2dGreater.
                LinqExp.SortSky<List<SearchNode>>(k2dGroups, new LinqExp.SortPredicate<List<SearchNode>>(FuncCache.Instance.CompareFirstK2dGreater));
                List<PageRow> pageRows = new List<PageRow>();
                PageRow pageRow = new PageRow(pageRows.Count);
                for (int j = 0; j < k2dGroups.Count; j++)
                {
                    List<SearchNode> k2dGroup = k2dGroups[j];
                    SearchNode firstNode = k2dGroup[0];
                    PageCol pageCol2 = new PageCol(pageRow.col.Count);
                    foreach (SearchNode node in k2dGroup)
                    {
                        pageCol2.boxObj.Add(node.Group.Source);
                    }
                    pageRow.col.Add(pageCol2);
                    // A selected first node closes the current row after its column. For example,
                    // columns A (unselected), B (selected) and C (unselected) give row 0 = [A, B]
                    // and row 1 = [C].
                    if (firstNode.IsSelected)
                    {
                        pageRows.Add(pageRow);
                        pageRow = new PageRow(pageRows.Count);
                    }
                }
                // Keeps the trailing row only when its last column did not already close it.
                if (pageRow.col.Count > 0)
                {
                    pageRows.Add(pageRow);
                }
                PageConfig pageConfig = new PageConfig();
                pageConfig.rows = pageRows;
                pageConfigs.Add(pageConfig);
            }
            return new PageConfigGroup(pageConfigs);
        }

        /// <summary>
        /// Tries the configurations in list order and returns the pages of the first one that fits.
        /// Configurations that give no pages are skipped, and null comes back when none gives any.
        /// </summary>
        private List<List<List<ObjDat>>> SplitPagesByConfig(List<PageConfig> _pageConf, List<ObjDat> js, out List<PageConfig> remainPageConf, out List<ObjDat> remainjs, bool 合页输出 = false, bool 合页跳行 = false)
        {
            remainPageConf = new List<PageConfig>();
            remainjs = new List<ObjDat>();
            for (int i = 0; i < _pageConf.Count; i++)
            {
                PageConfig pageConfig = _pageConf[i];
                List<List<List<ObjDat>>> pages = this.SplitIntoPages(js, pageConfig, 合页输出, 合页跳行);
                if (pages.Count != 0)
                {
                    // A single page under this config is passed over when the next config also
                    // gives at most one page, so the later config in the list wins.
                    if (pages.Count == 1)
                    {
                        if (i == _pageConf.Count - 1)
                        {
                            return pages;
                        }
                        PageConfig nextPageConfig = _pageConf[i + 1];
                        if (this.SplitIntoPages(js, nextPageConfig, 合页输出, 合页跳行).Count <= 1)
                        {
                            continue;
                        }
                        pages = this.SplitIntoPages(js, pageConfig, 合页输出, 合页跳行);
                        return pages;
                    }
                    else
                    {
                        // With several pages, the objects on the last page are checked against the
                        // next config to see whether they can be carried over.
                        if (i == _pageConf.Count - 1)
                        {
                            return pages;
                        }
                        PageConfig nextConfig = _pageConf[i + 1];
                        List<ObjDat> js2 = new List<ObjDat>();
                        foreach (List<ObjDat> objDats in pages[pages.Count - 1])
                        {
                            js2.AddRange(objDats);
                        }
                        // If the leftover objects would still need several pages under the next
                        // config, the whole set stays with the current config.
                        if (this.SplitIntoPages(js2, nextConfig, 合页输出, 合页跳行).Count > 1)
                        {
                            pages = this.SplitIntoPages(js, pageConfig, 合页输出, 合页跳行);
                            return pages;
                        }
                        // Otherwise every page but the last is returned, and the last page's
                        // objects go back through remainjs with the configs after i. For example,
                        // with configs [A, B, C], three pages under A and page 3 fitting one page
                        // of B, pages 1 and 2 come back and remainPageConf is [B, C].
                        pages = this.SplitIntoPages(js, pageConfig, 合页输出, 合页跳行);
                        List<List<List<ObjDat>>> keptPages = new List<List<List<ObjDat>>>();
                        for (int j = 0; j < pages.Count - 1; j++)
                        {
                            List<List<ObjDat>> item = new List<List<ObjDat>>();
                            List<List<ObjDat>> page = pages[j];
                            if (i + 1 != _pageConf.Count)
                            {
                                List<ObjDat> pageObjs = new List<ObjDat>();
                                foreach (List<ObjDat> objDats2 in page)
                                {
                                    pageObjs.AddRange(objDats2);
                                }
                                PageConfig pageConfig2 = null;
                                // Looks for the furthest consecutive later config that still fits
                                // this page on exactly one page; it stops at the first config that
                                // does not.
                                for (int k = i + 1; k < _pageConf.Count; k++)
                                {
                                    if (this.SplitIntoPages(pageObjs, _pageConf[k], 合页输出, 合页跳行).Count != 1)
                                    {
                                        break;
                                    }
                                    pageConfig2 = _pageConf[k];
                                }
                                if (pageConfig2 != null)
                                {
                                    page = this.SplitIntoPages(pageObjs, pageConfig2, 合页输出, 合页跳行)[0];
                                }
                                else
                                {
                                    page = pages[j];
                                }
                            }
                            item.AddRange(page);
                            keptPages.Add(item);
                        }
                        remainjs = js2;
                        for (int l = i + 1; l < _pageConf.Count; l++)
                        {
                            remainPageConf.Add(_pageConf[l]);
                        }
                        return keptPages;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns js itself when outer-loop clipping is off or no outer polyline matches.
        /// </summary>
        private ObjDat FindOuterLoopMatch(ObjDat js)
        {
            if (!this.conf.不满幅.启用外圈线裁剪)
            {
                return js;
            }
            // Builds the matching key from js's label with the main-figure field; the outer
            // polyline's key is built the same way with its own field.
            string 名数 = js.Lab.RunScript(this.conf.不满幅.主图形关联字段, "", true, Resources2.StringTable.GetString2(4544));
            foreach (ObjDat objDat in this.curPolObjs)
            {
                if (objDat.en.Layer == this.conf.不满幅.外圈多段线图层 && objDat.type.typeCAD == CadObjType.Polyline && objDat.Version.包围盒是否重叠(js.Version, 0.0001))
                {
                    string outerKey = objDat.Lab.RunScript(this.conf.不满幅.外圈线关联字段, "", true, Resources2.StringTable.GetString2(4544));
                    if (名数 == outerKey)
                    {
                        // The first match takes js's body and page tag and keeps js as its
                        // secondary tag, so it can stand in for js in later layout.
                        objDat.body = js.body;
                        objDat.tagPage = js.tagPage;
                        objDat.SecondaryTag = js;
                        return objDat;
                    }
                }
            }
            return js;
        }

        /// <summary>
        /// Places one tile per non-null activeObjs entry, left to right, and wraps to a new row
        /// every columns tiles. It writes the wrapped row's y back into outPoint.
        /// </summary>
        public void DrawTK(AnchorLayerOp layOp, bool is隐藏主裁剪图层 = false, bool 合页输出 = false, bool 合页跳行 = false, bool isDebug = false)
        {
            AnchorLayerOp.Instance = layOp;
            LayerHideState state = new LayerHideState();
            state.Owner = this;
            state.合页输出 = 合页输出;
            state.合页跳行 = 合页跳行;
            state.isDebug = isDebug;
            ZJ_JZDConfig.块参照ObjectID = null;
            state.SortBox = new SortBox(tk_外);
            double x = conf.排版.横向间隔;
            state.BaseY = conf.排版.纵向间隔;
            state.point = new Point3d2(outPoint.x, outPoint.y, 0d);
            state.主图层s = new List<string>();

            int columns = conf.排版.排版列数;
            // A column count of zero or less falls back to 200 tiles per row.
            if (columns <= 0)
            {
                columns = 200;
            }
            int tilesInRow = 0;
            // Starts at double.MaxValue; the row wrap below reads it after the tiles of the row
            // have been laid out.
            state.最大Y值 = double.MaxValue;

            CallSiteHelpers helper = new CallSiteHelpers();
            helper.Context = state;
            for (helper.Index = 0; helper.Index < activeObjs.Count; helper.Index++)
            {
                if (activeObjs[helper.Index] != null)
                {
                    // RunLayout reads helper.Index and the shared state, so the index must be set
                    // before each locked call.
                    CadUtil.LockCAD_t(new CadUtil.ObjMangFunction(helper.RunLayout), true, true);
                }
                if (activeObjs[helper.Index] != null)
                {
                    // Each tile moves the cursor by the outer frame's width plus the horizontal
                    // spacing. For example, with width 100, spacing 10 and origin x 0, tiles land
                    // at x 0, 110, 220.
                    state.point.x = state.point.x + (state.SortBox.Width + x);
                    tilesInRow++;
                }
                else if (tilesInRow > 0)
                {
                    // A null entry adds a double-spacing gap, but only once the row already holds
                    // a tile; a null entry counts toward no column.
                    state.point.x = state.point.x + x * 2d;
                }
                state.point.y = outPoint.y;
                if (tilesInRow == columns)
                {
                    tilesInRow = 0;
                    state.point.x = outPoint.x;
                    // The next row starts three vertical spacings below 最大Y值, and outPoint keeps
                    // that y for this and later calls.
                    outPoint.y = state.最大Y值 - state.BaseY * 3d;
                    state.point.y = outPoint.y;
                }
            }

            // Removes duplicate layer names collected during layout before the optional hiding
            // step runs on them.
            state.主图层s = SkyExtensions.sc删除重复<string>(state.主图层s, new SkyExtensions.一参数<string>(FuncCache.Instance.AsObject));

            if (is隐藏主裁剪图层)
            {
                CadUtil.LockCAD_t(new CadUtil.ObjMangFunction(state.HideMainLayers), true, true);
            }
        }
    }
}
