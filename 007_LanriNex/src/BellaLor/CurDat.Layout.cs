/*
 * Lays out one list of active objects as map sheets in the CAD drawing. The objects are split into
 * page groups of rows and cells, using either a fixed row-and-column grid or template page
 * configs. For each group a frame is placed at Context.point and every cell gets a clip box and a
 * rounded scale. Each cell's entities may be rotated to the object's minimum box, then clipped
 * through CurPar, sorted onto derived layers, annotated and styled, and rotated back. The page
 * texts are then filled in. Shared state is read from owner (configuration, object lists, template
 * inner frame) and Context (insertion point, debug flag, layer lists). Context.point moves down
 * after each group so the next frame lands below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LanveRix;
using LanveRix.Engine.CadDatOp;

using Autodesk.AutoCAD.DatabaseServices;

using ValneBex.GisBase;

using TDQQ.s9.ZDTConfig;

namespace BellaLor
{
    public partial class CurDat
    {
        private sealed partial class CallSiteHelpers
        {
            /// <summary>
            /// Handles the object list at position Index in owner.activeObjs; the state argument is
            /// not read. Page groups are decided first, then each group is placed, measured,
            /// clipped, annotated and labelled in turn, and the insertion point is shifted after
            /// every group, so the order of groups decides where each frame lands.
            /// </summary>
            internal void RunLayout(object state)
            {
                // owner supplies the configuration, the active object lists, the entities to clip
                // and the template inner frame tk_内 used throughout; Context carries the insertion
                // point, the debug flag and lists shared across calls.
                CurDat owner = Context.Owner;

                // The layer named by string 65116 is created only for the first list, so later
                // lists reuse it; the grid rectangles and template cell rectangles drawn below are
                // all put on that layer.
                if (Index == 0)
                {
                    CadUtil.TabOps.layer.CreateLayer_(new string[] { Resources2.StringTable.GetString2(65116) });
                }

                // pageGroups is nested three deep: page groups, then the rows of a page, then the
                // objects of a row, one object per cell.
                List<ObjDat> activeObjs = owner.activeObjs[Index];
                List<List<List<ObjDat>>> pageGroups = null;
                // Default split by the configured 行数 and 列数 with the 合页输出 and 合页跳行 flags from
                // Context; this result stands unless the template layout below yields a non-empty
                // split.
                pageGroups = owner.SplitIntoPages(activeObjs, new PageConfig(owner.conf.排版.行数, owner.conf.排版.列数), Context.合页输出, Context.合页跳行);
                // pageObjs is the empty list made here unless template layout is on, in which case
                // PlanPages supplies it through its out parameter; it is handed to
                // MoveObjectsRelative for every group.
                List<ObjDat> pageObjs = new List<ObjDat>();
                // uniformPages stays true while pages come from the plain grid split and turns
                // false once a template plan is used; later it decides whether grid rectangles or
                // template cell rectangles are drawn.
                bool uniformPages = true;

                //按模板子图框排版
                if (owner.conf.排版.使用模板子图框排版)
                {
                    // A null or empty plan leaves the grid split in force and uniformPages
                    // untouched.
                    PageConfigGroup plan = owner.PlanPages(out pageObjs);
                    if (plan != null && plan.Pages.Count != 0)
                    {
                        uniformPages = false;
                        // Without adaptive layout only the first template page config is passed on
                        // to the split.
                        if (!owner.conf.排版.启用自适应排版)
                        {
                            plan.Pages = new List<PageConfig>() { plan.Pages[0] };
                        }

                        var splitGroups = new List<List<List<ObjDat>>>();
                        List<PageConfig> pageConfigs = plan.Pages;
                        // The split works on copies: each pass takes the configs and objects not
                        // yet used and returns, through its out parameters, what is left for the
                        // next pass.
                        List<ObjDat> remainingObjs = owner.activeObjs[Index].ToList();
                        do
                        {
                            var part = owner.SplitPagesByConfig(pageConfigs.ToList(), remainingObjs.ToList(), out pageConfigs, out remainingObjs, Context.合页输出, Context.合页跳行);
                            // A null result ends the loop early; otherwise it ends once the
                            // returned config list is empty. Parts are appended in the order the
                            // passes return them, which sets the page order.
                            if (part == null) break;
                            splitGroups.AddRange(part);
                        } while (pageConfigs.Count != 0);

                        // If no pass produced any pages, the grid split from above is kept.
                        if (splitGroups.Count != 0) pageGroups = splitGroups;
                    }
                }

                // Page labels are added once over all groups before any frame is placed.
                owner.AddPageLabels(pageGroups);

                for (int groupIndex = 0; groupIndex < pageGroups.Count; groupIndex++)
                {
                    Entity outerFrameEntity, innerFrameEntity;
                    List<Entity> movedEntities;
                    Dictionary<int, Entity> replacedEntities;
                    // Places this group's frame at Context.point and returns the page texts filled
                    // in at the end, the outer and inner frame entities, the entities it moved,
                    // and the entities it replaced, which are removed further down.
                    List<Entity> texts = owner.MoveObjectsRelative(out outerFrameEntity, out innerFrameEntity, Context.point, out movedEntities, pageObjs, out replacedEntities);
                    bool rotate = false;
                    // Rotation of the clipped content is switched on for the whole group as soon
                    // as at least one moved entity is reported.
                    if (movedEntities.Count >= 1) rotate = true;

                    ObjDat outerFrame = new ObjDat(outerFrameEntity, true, true);
                    ObjDat innerFrame = new ObjDat(innerFrameEntity, true, true);
                    // The offset is how far the placed inner frame's centre lies from the template
                    // inner frame tk_内. Template cell boxes are in template coordinates, so adding
                    // this offset moves them onto this page: a template centre at (100, 100) and a
                    // placed centre at (100, -500) give an offset of (0, -600).
                    double offsetX = innerFrame.Version.box.CenX - owner.tk_内.Version.box.CenX;
                    double offsetY = innerFrame.Version.box.CenY - owner.tk_内.Version.box.CenY;

                    List<List<ObjDat>> rows = pageGroups[groupIndex];
                    bool labelsDone = false;
                    // With adaptive layout the inner height is shared among the rows this page
                    // actually has; otherwise it is divided by 行数 even when fewer rows are filled.
                    // A 400-unit inner frame with 2 filled rows of a 4-row layout gives rows 200
                    // high in the first case and 100 in the second.
                    double rowHeight = innerFrame.Version.box.Height / rows.Count;
                    if (!owner.conf.排版.启用自适应排版)
                    {
                        rowHeight = innerFrame.Version.box.Height / owner.conf.排版.行数;
                    }

                    //均匀页面网格
                    if (uniformPages && !owner.conf.排版.启用自适应排版)
                    {
                        // Draws the full 行数 by 列数 grid, empty cells included, starting at the
                        // inner frame's top-left corner and stepping right and down; 2 rows and 3
                        // columns give six rectangles.
                        double cellHeight = innerFrame.Version.box.Height / owner.conf.排版.行数;
                        double cellWidth = innerFrame.Version.box.Width / owner.conf.排版.列数;
                        for (int gridRow = 0; gridRow < owner.conf.排版.行数; gridRow++)
                        {
                            for (int gridCol = 0; gridCol < owner.conf.排版.列数; gridCol++)
                            {
                                double left = innerFrame.Version.box.TopLeftV3D.x + gridCol * cellWidth;
                                double top = innerFrame.Version.box.TopLeftV3D.y - gridRow * cellHeight;
                                Point3d2 p1 = new Point3d2(left, top);
                                Point3d2 p2 = new Point3d2(left + cellWidth, top - cellHeight);
                                ObjDat.CreatePolyline_(new SortBox(new Point3d2[] { p1, p2 }).GetPs(), LanriNex.CADColorIndex.白, Resources2.StringTable.GetString2(65116), true);
                            }
                        }
                    }

                    //统一最大比例尺
                    double maxScale = 0d;
                    // First pass over the cells. It only computes the rounded scale each cell
                    // would need and keeps the largest in maxScale. The second pass uses that
                    // value as one common scale for the page. maxScale starts at zero for every
                    // group, so different groups can end with different scales.
                    if (owner.conf.纸张.使用最大比例尺)
                    {
                        for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
                        {
                            List<ObjDat> rowObjs = rows[rowIndex];
                            // Column width follows the row-height rule: the row's own object count
                            // when adaptive, else 列数; a 600-unit frame with 3 objects in the row
                            // gives 200-unit columns.
                            double colWidth = innerFrame.Version.box.Width / rowObjs.Count;
                            if (!owner.conf.排版.启用自适应排版)
                            {
                                colWidth = innerFrame.Version.box.Width / owner.conf.排版.列数;
                            }

                            for (int colIndex = 0; colIndex < rowObjs.Count; colIndex++)
                            {
                                // FindOuterLoopMatch gives the object whose geometry, body and
                                // page tags stand for this cell.
                                ObjDat cellObj = owner.FindOuterLoopMatch(rowObjs[colIndex]);
                                var clipObjs = new List<ObjDat>();

                                double left = innerFrame.Version.box.TopLeftV3D.x + colIndex * colWidth;
                                double top = innerFrame.Version.box.TopLeftV3D.y - rowIndex * rowHeight;
                                Point3d2 topLeft = new Point3d2(left, top);
                                Point3d2 bottomRight = new Point3d2(left + colWidth, top - rowHeight);
                                // When the object carries a template cell that has box objects,
                                // that cell's box, shifted by the frame offset, replaces the grid
                                // cell.
                                if (cellObj.tagPageCell != null)
                                {
                                    PageCol cell = cellObj.tagPageCell as PageCol;
                                    if (cell.boxObj.Count != 0)
                                    {
                                        SortBox cellArea = cell.box;
                                        topLeft = new Point3d2(cellArea.TopLeftV3D.x + offsetX, cellArea.TopLeftV3D.y + offsetY);
                                        bottomRight = new Point3d2(cellArea.BotRightV3D.x + offsetX, cellArea.BotRightV3D.y + offsetY);
                                    }
                                }

                                // The margin 图框留白距离 is turned into drawing units by the ratio of
                                // outer frame width to 纸张宽度. Outer edges of the page get the full
                                // margin and shared edges half, so two neighbouring cells leave
                                // one full margin between them. An 840-unit frame on a 420 paper
                                // width gives a factor of 2, so a margin of 5 becomes 10 units
                                // outside and 5 between cells.
                                double frameScale = outerFrame.Version.box.Width / owner.conf.纸张.纸张宽度;
                                double margin = owner.conf.纸张.图框留白距离 * frameScale;
                                if (rowIndex == 0) topLeft.y = topLeft.y - margin;
                                else topLeft.y = topLeft.y - margin * 0.5;
                                if (colIndex == 0) topLeft.x = topLeft.x + margin;
                                else topLeft.x = topLeft.x + margin * 0.5;
                                if (rowIndex == rows.Count - 1) bottomRight.y = bottomRight.y + margin;
                                else bottomRight.y = bottomRight.y + margin * 0.5;
                                if (colIndex == rowObjs.Count - 1) bottomRight.x = bottomRight.x - margin;
                                else bottomRight.x = bottomRight.x - margin * 0.5;

                                SortBox cellBox = new SortBox(new List<Point3d2>() { topLeft, bottomRight });

                                // Extra clip objects are gathered only when exactly one 裁剪图层 entry
                                // passes IsPrimaryLayer; then each body item whose layer matches
                                // exactly one entry adds all of its objects.
                                if (owner.conf.裁剪图层.lays.Where(FuncCache.Instance.IsPrimaryLayer).Count() == 1)
                                {
                                    foreach (var item in cellObj.body.ObjItem)
                                    {
                                        var clipItem = new LayerClipItem();
                                        clipItem.obj = item;
                                        if (owner.conf.裁剪图层.lays.Where(clipItem.MatchesLayer).Count() == 1)
                                        {
                                            foreach (ObjDat obj in clipItem.obj.objs)
                                            {
                                                clipObjs.Add(obj);
                                            }
                                        }
                                    }
                                }

                                var points = new List<Point3d2>();
                                boxPar miniBox = null;
                                Point3d2 center = cellObj.Version.box.CenV3d;
                                if (rotate)
                                {
                                    miniBox = cellObj.Version.GetMiniBoxForBox();
                                    points.AddRange(miniBox.RotationZheng(cellObj.Version.ps, center));
                                    foreach (ObjDat obj in clipObjs)
                                    {
                                        points.AddRange(miniBox.RotationZheng(obj.Version.ps, center));
                                    }
                                }
                                else
                                {
                                    points.AddRange(cellObj.Version.ps);
                                    foreach (ObjDat obj in clipObjs)
                                    {
                                        points.AddRange(obj.Version.ps);
                                    }
                                }

                                // contentBox bounds the gathered clip objects together with the
                                // cell object's body data.
                                List<ObjDat> boxObjs = clipObjs.ToList();
                                boxObjs.AddRange(cellObj.GetBodyDat());
                                SortBox contentBox = new SortBox(boxObjs);

                                // Two ways to reconcile content and cell shapes, chosen by 外延方式.
                                // When it equals string 23650, the content box is enlarged to the
                                // cell's aspect ratio. Otherwise the content box first grows in
                                // height by 不满幅距离 when 距离单位 equals string 23330, and the cell box
                                // is then shrunk to the content's aspect ratio.
                                if (owner.conf.不满幅.外延方式 == Resources2.StringTable.GetString2(23650))
                                {
                                    contentBox = cellBox.z配准纵横比_放大(contentBox);
                                }
                                else
                                {
                                    if (owner.conf.不满幅.距离单位 == Resources2.StringTable.GetString2(23330))
                                    {
                                        contentBox.ZoomHeight(owner.conf.不满幅.不满幅距离);
                                    }
                                    cellBox = contentBox.z配准纵横比_缩小(cellBox);
                                }

                                // When 距离单位 equals string 23348, 不满幅距离 counts on paper and is
                                // converted through the frame as outer width / (纸张宽度/1000) *
                                // (不满幅距离/1000). With an 840-unit frame, 纸张宽度 420 and 不满幅距离 10 that
                                // is 840 / 0.42 * 0.01 = 20. The cell box is shrunk in height by
                                // the gap, or grown instead when shrinking would make its height
                                // negative.
                                if (owner.conf.不满幅.距离单位 == Resources2.StringTable.GetString2(23348))
                                {
                                    SortBox shrunk = new SortBox(cellBox);
                                    double gap = outerFrame.Version.box.Width / (owner.conf.纸张.纸张宽度 / 1000d) * (owner.conf.不满幅.不满幅距离 / 1000d);
                                    shrunk.ZoomHeight(-gap);
                                    if (shrunk.Height < 0d)
                                    {
                                        shrunk = new SortBox(cellBox);
                                        shrunk.ZoomHeight(gap);
                                    }
                                    if (Context.isDebug)
                                    {
                                        ObjDat.CreatePolyline_(shrunk.GetPs(), LanriNex.CADColorIndex.绿, Resources2.StringTable.GetString2(9912), false);
                                    }
                                    // The content box grows by the gap divided by the ratio of
                                    // shrunk cell height to content height: a shrunk height of 80
                                    // over content 40 gives ratio 2, so a gap of 20 adds 10.
                                    double ratio = shrunk.Height / contentBox.Height;
                                    double grow = 1d / ratio * gap;
                                    contentBox.ZoomHeight(grow);
                                }

                                if (Context.isDebug)
                                {
                                    ObjDat.CreatePolyline_(contentBox.GetPs(), LanriNex.CADColorIndex.绿, Resources2.StringTable.GetString2(9912), false);
                                }

                                // paperWidth is the cell width in 纸张宽度 units, and rawScale is the
                                // content width times 1000 over it. rawScale is rounded up to the
                                // next multiple of 比例尺取整倍数 unless it is at most 1 above the lower
                                // multiple. Example: 纸张宽度 420 over an 840-unit frame and a
                                // 200-unit cell give paperWidth 100. Content 55 wide gives 550.
                                // With multiple 100 the lower multiple is 500 and the excess 50 is
                                // over 1, so the scale is 600. A rawScale of 500.5 would stay at
                                // 500.
                                double paperWidth = owner.conf.纸张.纸张宽度 / outerFrame.Version.box.Width * cellBox.Width;
                                double rawScale = contentBox.Width * 1000d / paperWidth;
                                int steps = (int)(rawScale / owner.conf.纸张.比例尺取整倍数);
                                double roundedScale = owner.conf.纸张.比例尺取整倍数 * steps;
                                double scale = roundedScale;
                                if (rawScale - roundedScale > 1d)
                                {
                                    scale = scale + owner.conf.纸张.比例尺取整倍数;
                                }
                                // The content box is padded in height so that, at the chosen
                                // scale, it fills the cell height. mmPerUnit turns drawing units
                                // into 纸张宽度/1000 units, and half the gap is passed to ZoomHeight.
                                // With mmPerUnit 0.0005, a 150-unit cell and scale 600 the target
                                // is 45, so content 40 high gets 2.5.
                                double mmPerUnit = owner.conf.纸张.纸张宽度 / 1000d / outerFrame.Version.box.Width;
                                double extra = (scale * (cellBox.Height * mmPerUnit) - contentBox.Height) * 0.5;
                                contentBox.ZoomHeight(extra);

                                // Only the largest cell scale of this page group is kept.
                                if (maxScale < scale)
                                {
                                    maxScale = scale;
                                }
                            }
                        }
                    }

                    // Replaced entities are dropped from the page texts by id through
                    // IsDifferentId and then deleted, so the text filling at the end never touches
                    // them.
                    foreach (KeyValuePair<int, Entity> pair in replacedEntities)
                    {
                        var bundle = new EntityBundle();
                        bundle.Entity = pair.Value;
                        texts = texts.Where(bundle.IsDifferentId).ToList();
                        CadUtil.DelEn_(bundle.Entity);
                    }

                    // Second pass over the cells. It repeats the cell box, margin, aspect and
                    // scale steps of the first pass to get the layout and clip boxes. It then
                    // clips, classifies, restyles and annotates the cell's entities.
                    for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
                    {
                        List<ObjDat> rowObjs = rows[rowIndex];
                        double colWidth = innerFrame.Version.box.Width / rowObjs.Count;
                        if (!owner.conf.排版.启用自适应排版)
                        {
                            colWidth = innerFrame.Version.box.Width / owner.conf.排版.列数;
                        }

                        for (int colIndex = 0; colIndex < rowObjs.Count; colIndex++)
                        {
                            var collector = new EntityCollector();
                            ObjDat pageObj = rowObjs[colIndex];
                            ObjDat mapInfo = owner.FindOuterLoopMatch(pageObj);

                            // Only for the page's first cell, the template cells of the page
                            // config attached to it are outlined, shifted by the frame offset.
                            // Grid pages skip this drawing because their rectangles come from the
                            // grid or from frameBox.
                            if (rowIndex == 0 && colIndex == 0)
                            {
                                foreach (PageRow pageRow in (mapInfo.tagPage as PageConfig).rows)
                                {
                                    foreach (PageCol pageCol in pageRow.col)
                                    {
                                        SortBox colBox = pageCol.box;
                                        Point3d2 colTopLeft = new Point3d2(colBox.TopLeftV3D.x + offsetX, colBox.TopLeftV3D.y + offsetY);
                                        Point3d2 colBottomRight = new Point3d2(colBox.BotRightV3D.x + offsetX, colBox.BotRightV3D.y + offsetY);
                                        if (uniformPages) continue;
                                        ObjDat.CreatePolyline_(new SortBox(new Point3d2[] { colTopLeft, colBottomRight }).GetPs(), LanriNex.CADColorIndex.白, Resources2.StringTable.GetString2(65116), true);
                                    }
                                }
                            }

                            // The entities to clip start as a copy of owner.curens. dic优先原始对象 maps
                            // entity ids to the ObjDat preferred when a cut is traced back to its
                            // source.
                            collector.Entities = owner.curens.ToList();
                            collector.dic优先原始对象 = new Dictionary<int, ObjDat>();
                            var clipObjs = new List<ObjDat>();

                            //版面区
                            double left = innerFrame.Version.box.TopLeftV3D.x + colIndex * colWidth;
                            double top = innerFrame.Version.box.TopLeftV3D.y - rowIndex * rowHeight;
                            Point3d2 topLeft = new Point3d2(left, top);
                            Point3d2 bottomRight = new Point3d2(left + colWidth, top - rowHeight);
                            // Same template-cell override as in the first pass.
                            if (mapInfo.tagPageCell != null)
                            {
                                PageCol cell = mapInfo.tagPageCell as PageCol;
                                if (cell.boxObj.Count != 0)
                                {
                                    SortBox cellArea = cell.box;
                                    topLeft = new Point3d2(cellArea.TopLeftV3D.x + offsetX, cellArea.TopLeftV3D.y + offsetY);
                                    bottomRight = new Point3d2(cellArea.BotRightV3D.x + offsetX, cellArea.BotRightV3D.y + offsetY);
                                }
                            }

                            // frameBox is the cell before margins; it is drawn for grid pages only
                            // under adaptive layout, and it reaches the annotation writers as
                            // 版面区加留白.
                            SortBox frameBox = new SortBox(new Point3d2[] { topLeft, bottomRight });
                            if (uniformPages)
                            {
                                if (owner.conf.排版.启用自适应排版)
                                {
                                    ObjDat.CreatePolyline_(frameBox.GetPs(), LanriNex.CADColorIndex.白, Resources2.StringTable.GetString2(65116), true);
                                }
                            }

                            // Same margin rule as in the first pass: full margin on the page's
                            // outer edges, half on edges shared with a neighbouring cell.
                            double frameScale = outerFrame.Version.box.Width / owner.conf.纸张.纸张宽度;
                            double margin = owner.conf.纸张.图框留白距离 * frameScale;
                            if (rowIndex == 0) topLeft.y = topLeft.y - margin;
                            else topLeft.y = topLeft.y - margin * 0.5;
                            if (colIndex == 0) topLeft.x = topLeft.x + margin;
                            else topLeft.x = topLeft.x + margin * 0.5;
                            if (rowIndex == rows.Count - 1) bottomRight.y = bottomRight.y + margin;
                            else bottomRight.y = bottomRight.y + margin * 0.5;
                            if (colIndex == rowObjs.Count - 1) bottomRight.x = bottomRight.x - margin;
                            else bottomRight.x = bottomRight.x - margin * 0.5;

                            SortBox layoutBox = new SortBox(new List<Point3d2>() { topLeft, bottomRight });

                            //收集参与裁剪的对象
                            if (owner.conf.裁剪图层.lays.Where(FuncCache.Instance.IsPrimaryLayerAlt).Count() == 1)
                            {
                                // 本幅的宗地也在裁剪图层上时已在其中，只裁一次
                                if (!collector.Entities.Contains(mapInfo.en)) collector.Entities.Add(mapInfo.en);
                                // A SecondaryTag that is an ObjDat adds its own entity to the clip
                                // set, or all of its PolygonData parts when it has them.
                                if (mapInfo.SecondaryTag != null && mapInfo.SecondaryTag is ObjDat)
                                {
                                    ObjDat tagged = mapInfo.SecondaryTag as ObjDat;
                                    if (tagged.PolygonData != null)
                                    {
                                        foreach (ObjDat dat in tagged.PolygonData.dats)
                                        {
                                            collector.Entities.Add(dat.en);
                                        }
                                    }
                                    else
                                    {
                                        collector.Entities.Add(tagged.en);
                                    }
                                }

                                // The cell's own entity id is tied to mapInfo so that cuts of that
                                // entity resolve to mapInfo before owner.curPolObjsDic is
                                // consulted.
                                collector.dic优先原始对象.Add(mapInfo.en.ObjectId.OldId, mapInfo);

                                // Body items whose layer matches exactly one 裁剪图层 entry supply
                                // their objects as clip objects for this cell.
                                foreach (var item in mapInfo.body.ObjItem)
                                {
                                    var filter = new ObjFilter();
                                    filter.obj = item;
                                    if (owner.conf.裁剪图层.lays.Where(filter.MatchesLayerName).Count() == 1)
                                    {
                                        foreach (ObjDat obj in filter.obj.objs)
                                        {
                                            clipObjs.Add(obj);
                                        }
                                    }
                                }

                                // Each clip object is walked with ForBody, and the callback gets a
                                // CurHolder that has the collector as its Store.
                                foreach (ObjDat obj in clipObjs)
                                {
                                    var holder = new CurHolder();
                                    holder.Store = collector;
                                    holder.cur = obj;
                                    holder.cur.ForBody(new ObjDat.bodyFunction(holder.ProcessObject));
                                }
                            }

                            //旋转
                            var idMap = new Dictionary<int, int>();
                            Entity mainEntity = null;
                            boxPar rotationBox = null;
                            ValneBex.GisBase.Angle angle = default(ValneBex.GisBase.Angle);
                            ValneBex.GisBase.Angle angleBack = default(ValneBex.GisBase.Angle);
                            // The rotation centre is the centre of the object's box, or of its
                            // PolygonData parts when present.
                            Point3d2 rotationCenter = mapInfo.Version.box.CenV3d;
                            if (mapInfo.PolygonData != null)
                            {
                                rotationCenter = new SortBox(mapInfo.PolygonData.dats).CenV3d;
                            }

                            // Both angles come from the object's minimum box: angle is applied now
                            // and angleBack at the end of the cell.
                            if (rotate)
                            {
                                rotationBox = mapInfo.Version.GetMiniBoxForBox();
                                angle = rotationBox.MiniAngle();
                                angleBack = rotationBox.MiniAngleFan();

                                // The moved frame entities are rotated once per page, during the
                                // first cell, about the centre of their combined box.
                                if (rowIndex == 0 && colIndex == 0)
                                {
                                    SortBox movedBox = new SortBox(movedEntities);
                                    foreach (Entity entity in movedEntities)
                                    {
                                        LanriNex.MatrixOp.Rotation(entity, angle, movedBox.CenV3d, false);
                                    }
                                }

                                // Each entity to clip is rotated about rotationCenter and replaced
                                // in the list by the result. idMap records result id to original
                                // id so cuts can later be traced to their source. The result for
                                // the cell's own entity is kept as mainEntity for the hull below.
                                for (int k = 0; k < collector.Entities.Count; k++)
                                {
                                    Entity original = collector.Entities[k];
                                    Entity rotated = LanriNex.MatrixOp.Rotation(original, angle, rotationCenter, true);
                                    idMap.Add(rotated.ObjectId.OldId, original.ObjectId.OldId);
                                    if (original.ObjectId.OldId == mapInfo.en.ObjectId.OldId)
                                    {
                                        mainEntity = rotated;
                                    }
                                    collector.Entities[k] = rotated;
                                }

                                // Body vertices are rotated the same way and their boxes rebuilt,
                                // so the box steps below work in the rotated orientation.
                                foreach (ObjDat body in mapInfo.GetBodyDat())
                                {
                                    body.Version.ps = rotationBox.RotationZheng(body.Version.ps, rotationCenter);
                                    body.Version.box = new SortBox(body.Version.ps);
                                }
                            }
                            else
                            {
                                // Without rotation the centre is cleared and passed on as null to
                                // the drawing calls below.
                                rotationCenter = null;
                            }

                            //图形裁剪范围
                            if (Context.isDebug)
                            {
                                ObjDat.CreatePolyline_(layoutBox.GetPs(), LanriNex.CADColorIndex.白, Resources2.StringTable.GetString2(9912), false);
                            }

                            // Every box is rebuilt from its current vertices before the union
                            // clipBox is taken.
                            List<ObjDat> clipContent = clipObjs.ToList();
                            clipContent.AddRange(mapInfo.GetBodyDat());
                            foreach (ObjDat dat in clipContent)
                            {
                                dat.Version.box = new SortBox(dat.Version.ps);
                            }
                            SortBox clipBox = new SortBox(clipContent);

                            // Same aspect-ratio reconciliation as in the first pass, here between
                            // layoutBox and clipBox.
                            if (owner.conf.不满幅.外延方式 == Resources2.StringTable.GetString2(23650))
                            {
                                clipBox = (SortBox)ZoomToMatchAspect(layoutBox, clipBox);
                            }
                            else
                            {
                                if (owner.conf.不满幅.距离单位 == Resources2.StringTable.GetString2(23330))
                                {
                                    clipBox.ZoomHeight(owner.conf.不满幅.不满幅距离);
                                }
                                layoutBox = clipBox.z配准纵横比_缩小(layoutBox);
                            }

                            if (Context.isDebug)
                            {
                                ObjDat.CreatePolyline_(layoutBox.GetPs(), LanriNex.CADColorIndex.蓝, Resources2.StringTable.GetString2(9912), false);
                            }
                            if (Context.isDebug)
                            {
                                ObjDat.CreatePolyline_(clipBox.GetPs(), LanriNex.CADColorIndex.蓝, Resources2.StringTable.GetString2(9912), false);
                            }

                            // Same paper-gap rule as in the first pass, applied to layoutBox and
                            // clipBox.
                            if (owner.conf.不满幅.距离单位 == Resources2.StringTable.GetString2(23348))
                            {
                                SortBox shrunk = new SortBox(layoutBox);
                                double gap = outerFrame.Version.box.Width / (owner.conf.纸张.纸张宽度 / 1000d) * (owner.conf.不满幅.不满幅距离 / 1000d);
                                shrunk.ZoomHeight(-gap);
                                if (shrunk.Height < 0d)
                                {
                                    shrunk = new SortBox(layoutBox);
                                    shrunk.ZoomHeight(gap);
                                }
                                if (Context.isDebug)
                                {
                                    ObjDat.CreatePolyline_(shrunk.GetPs(), LanriNex.CADColorIndex.绿, Resources2.StringTable.GetString2(9912), false);
                                }
                                double ratio = shrunk.Height / clipBox.Height;
                                double grow = 1d / ratio * gap;
                                clipBox.ZoomHeight(grow);
                            }

                            if (Context.isDebug)
                            {
                                ObjDat.CreatePolyline_(clipBox.GetPs(), LanriNex.CADColorIndex.绿, Resources2.StringTable.GetString2(9912), false);
                            }

                            //比例尺
                            double paperWidth = owner.conf.纸张.纸张宽度 / outerFrame.Version.box.Width * layoutBox.Width;
                            // Same scale derivation and rounding as in the first pass.
                            double rawScale = clipBox.Width * 1000d / paperWidth;
                            int steps = (int)(rawScale / owner.conf.纸张.比例尺取整倍数);
                            double roundedScale = owner.conf.纸张.比例尺取整倍数 * steps;
                            double scale = roundedScale;
                            if (rawScale - roundedScale > 1d)
                            {
                                scale = scale + owner.conf.纸张.比例尺取整倍数;
                            }
                            // When 使用最大比例尺 is set and the first pass found a scale, the page's
                            // largest scale replaces the cell's own one, so every cell of the
                            // group shares it.
                            if (maxScale > 0d)
                            {
                                if (owner.conf.纸张.使用最大比例尺)
                                {
                                    scale = maxScale;
                                }
                            }

                            // clipBox is padded in height to match the chosen scale, as in the
                            // first pass; its final corners are what the labels below record.
                            double mmPerUnit = owner.conf.纸张.纸张宽度 / 1000d / outerFrame.Version.box.Width;
                            double extra = (scale * (layoutBox.Height * mmPerUnit) - clipBox.Height) * 0.5;
                            clipBox.ZoomHeight(extra);

                            // Old scale and corner labels are deleted before new ones are added,
                            // so running the layout again replaces values instead of adding them.
                            // Two scale labels hold a formatted text and the bare number. Four
                            // corner labels hold the top-left and bottom-right corners of clipBox
                            // and of layoutBox.
                            string scaleText = string.Format(Resources2.StringTable.GetString2(65126), (object)scale);
                            double scaleValue = scale;
                            pageObj.Lab.DelDatLab(Resources2.StringTable.GetString2(65140));
                            pageObj.Lab.DelDatLab(Resources2.StringTable.GetString2(65150));
                            pageObj.AddLab(Resources2.StringTable.GetString2(65140), scaleText);
                            pageObj.AddLab(Resources2.StringTable.GetString2(65150), scaleValue.ToString());
                            pageObj.Lab.DelDatLab(Resources2.StringTable.GetString2(65164));
                            pageObj.Lab.DelDatLab(Resources2.StringTable.GetString2(65174));
                            pageObj.Lab.DelDatLab(Resources2.StringTable.GetString2(65184));
                            pageObj.Lab.DelDatLab(Resources2.StringTable.GetString2(65194));
                            pageObj.AddLab(Resources2.StringTable.GetString2(65164), string.Format(Resources2.StringTable.GetString2(65204), (object)clipBox.TopLeft.X, (object)clipBox.TopLeft.Y));
                            pageObj.AddLab(Resources2.StringTable.GetString2(65174), string.Format(Resources2.StringTable.GetString2(65204), (object)clipBox.BotRight.X, (object)clipBox.BotRight.Y));
                            pageObj.AddLab(Resources2.StringTable.GetString2(65184), string.Format(Resources2.StringTable.GetString2(65204), (object)layoutBox.TopLeft.X, (object)layoutBox.TopLeft.Y));
                            pageObj.AddLab(Resources2.StringTable.GetString2(65194), string.Format(Resources2.StringTable.GetString2(65204), (object)layoutBox.BotRight.X, (object)layoutBox.BotRight.Y));

                            //每组首页写入图框信息
                            if (!labelsDone)
                            {
                                // labelsDone is reset for every page group, so this block runs for
                                // the group's first cell only. It writes the 1-based group number,
                                // the group count and a frame name from the 图框文件名 script to the
                                // outer frame, then saves the frame data with SaveObjZd.
                                labelsDone = true;
                                ProcessEvents(0);
                                outerFrame.ExtendedData.SetZDvalue(Resources2.StringTable.GetString2(8054), (groupIndex + 1).ToString(), true, false, CADCode.字符串);
                                outerFrame.ExtendedData.SetZDvalue(Resources2.StringTable.GetString2(8062), pageGroups.Count.ToString(), true, false, CADCode.字符串);

                                CoreSYS2.LabNode labels = mapInfo.DataLabel;
                                if (mapInfo.SecondaryTag is ObjDat)
                                {
                                    labels = (mapInfo.SecondaryTag as ObjDat).DataLabel;
                                }
                                string frameName = labels.RunScript(owner.conf.图框文件名, "", true, Resources2.StringTable.GetString2(4544));
                                outerFrame.ExtendedData.SetZDvalue(Resources2.StringTable.GetString2(50820), frameName, true, false, CADCode.字符串);
                                // Progress line with the 1-based list position, the number of
                                // lists and the frame name.
                                RalvoDor.CadConsole.Print(Resources2.StringTable.GetString2(65222), new object[] { (object)(Index + 1), (object)owner.activeObjs.Count, frameName });

                                for (int k = 0; k < labels.dats.Count; k++)
                                {
                                    // Labels whose name contains string 15880 are skipped; the
                                    // rest are stored under a name with two substrings replaced by
                                    // string 4484.
                                    if (!labels.dats[k].name.Contains(Resources2.StringTable.GetString2(15880)))
                                    {
                                        outerFrame.ExtendedData.SetZDvalue(labels.dats[k].name.Replace(Resources2.StringTable.GetString2(4550), Resources2.StringTable.GetString2(4484)).Replace(Resources2.StringTable.GetString2(4556), Resources2.StringTable.GetString2(4484)), labels.dats[k].value, true, false, CADCode.字符串);
                                    }
                                }
                                SaveObjZd(outerFrame.ExtendedData);
                            }

                            //不规则裁剪轮廓
                            double inset = clipBox.Width - mapInfo.Version.box.Width;
                            // inset is the smaller of the width and height excess of clipBox over
                            // the object's box, later halved: a 120 by 90 clip box around a 100 by
                            // 80 object gives 20 and 10, so 10, then 5.
                            double insetHeight = clipBox.Height - mapInfo.Version.box.Height;
                            if (inset > insetHeight)
                            {
                                inset = insetHeight;
                            }

                            List<Point3d2> hull = null;
                            // The irregular clip outline is a convex hull, of the rotated main
                            // entity when one exists, else of every vertex in clipContent.
                            if (mainEntity != null)
                            {
                                hull = new ObjDat(CadUtil.GetEn_(mainEntity.ObjectId, OpenMode.ForWrite) as Polyline, true, true).Version.GetConvexHull();
                            }
                            else
                            {
                                var hullPoints = new List<Point3d2>();
                                foreach (ObjDat dat in clipContent)
                                {
                                    hullPoints.AddRange(dat.Version.ps);
                                }
                                hull = new ObjVer(hullPoints, (ObjDat)null).GetConvexHull();
                            }

                            inset = inset * 0.5;
                            // The hull is offset by inset and then mapped from clipBox onto
                            // layoutBox, giving the same outline in source coordinates and in
                            // sheet coordinates.
                            List<Point3d2> offsetOutline = ValneBex.GisBase.Cal.PolZoomOffset(hull, inset);
                            List<Point3d2> targetOutline = LanriNex.CurMath.BoxMoveZoom(offsetOutline, clipBox, layoutBox);

                            // CurPar gathers the frames, the cell object, both boxes, both
                            // outlines, the configuration and the rotation flag; Cur clips
                            // collector.Entities with them, and each entry of cutResult.curs pairs
                            // a source entity in code with its pieces in curs.
                            CurPar curPar = new CurPar();
                            curPar.WorkingTrimObject = outerFrame;
                            curPar.NextTrimObject = innerFrame;
                            curPar.当前裁剪对象 = mapInfo;
                            curPar.图框输出范围 = layoutBox;
                            curPar.图形裁剪范围 = clipBox;
                            curPar.地块不规则裁剪_原始 = offsetOutline;
                            curPar.地块不规则裁剪_目标 = targetOutline;
                            curPar.conf = owner.conf;
                            curPar.是否旋转 = rotate;
                            LanriNex.curOp cutResult = curPar.Cur(collector.Entities);

                            double clipRatio = curPar.图形裁剪范围.Width / curPar.图框输出范围.Width;
                            var insideObjs = new Dictionary<int, ObjDat>();
                            var outsideObjs = new Dictionary<int, ObjDat>();
                            var otherObjs = new Dictionary<int, ObjDat>();
                            var mainObjs = new Dictionary<int, ObjDat>();

                            // With rotation on, the rotated entities that fed the cut are deleted
                            // once cutting is done.
                            if (rotate)
                            {
                                foreach (Entity entity in collector.Entities)
                                {
                                    DeleteEntity(entity);
                                }
                            }

                            //邻图裁剪距离
                            foreach (LanriNex.curDat cut in cutResult.curs)
                            {
                                var farPieces = new List<Entity>();
                                foreach (Entity piece in cut.curs)
                                {
                                    ObjDat pieceObj = null;
                                    outsideObjs.TryGetValue(piece.ObjectId.OldId, out pieceObj);
                                    if (pieceObj == null)
                                    {
                                        otherObjs.TryGetValue(piece.ObjectId.OldId, out pieceObj);
                                    }
                                    if (pieceObj != null)
                                    {
                                        var distances = new List<LanveRix.GisMath.LineDisDat>();
                                        foreach (ObjDat mainObj in mainObjs.Values)
                                        {
                                            distances.Add(LanveRix.GisMath.LineMath.多边形与多边形的最短距离(mainObj.Version.ps, pieceObj.Version.ps));
                                        }
                                        CoreSYS.LinqExp.SortSky(distances, new CoreSYS.LinqExp.SortPredicate<LanveRix.GisMath.LineDisDat>(FuncCache.Instance.DisGreater));
                                        if (distances[0].dis * clipRatio > owner.conf.不满幅.邻图最大裁剪距离)
                                        {
                                            farPieces.Add(piece);
                                        }
                                    }
                                }
                                foreach (Entity piece in farPieces)
                                {
                                    cut.Del_(piece);
                                }
                            }

                            //细小碎片
                            double unitScale = 1d;
                            double frameWidth = outerFrame.Version.box.Width;
                            double paperMeters = owner.conf.纸张.纸张宽度 * 0.001;
                            unitScale = frameWidth / paperMeters * 0.001;
                            foreach (LanriNex.curDat cut in cutResult.curs)
                            {
                                var smallPieces = new List<Entity>();
                                foreach (Entity piece in cut.curs)
                                {
                                    ObjDat known = null;
                                    outsideObjs.TryGetValue(piece.ObjectId.OldId, out known);
                                    if (known == null)
                                    {
                                        otherObjs.TryGetValue(piece.ObjectId.OldId, out known);
                                    }
                                    if (known == null) continue;

                                    ObjDat pieceObj = new ObjDat(piece, true, true);
                                    if (pieceObj.Version.ps.Count < 2) continue;
                                    List<Point3d2> ring = pieceObj.Version.ps;
                                    ring.Add(ring[0]);
                                    if (!(new ObjVer(ring, (ObjDat)null).DisCout < 5d * unitScale)) continue;
                                    smallPieces.Add(piece);
                                }
                                foreach (Entity piece in smallPieces)
                                {
                                    cut.Del_(piece);
                                }
                            }

                            //主图框对象
                            var frameParts = new List<ObjDat>();
                            // The frame object is the SecondaryTag ObjDat when present, else
                            // mapInfo; with PolygonData each part counts separately, and every
                            // part is given the frame object's DataLabel.
                            ObjDat frameObj = mapInfo;
                            if (mapInfo.SecondaryTag != null && mapInfo.SecondaryTag is ObjDat)
                            {
                                frameObj = mapInfo.SecondaryTag as ObjDat;
                            }
                            if (frameObj.PolygonData != null)
                            {
                                frameParts.AddRange(frameObj.PolygonData.dats);
                            }
                            else
                            {
                                frameParts.Add(frameObj);
                            }
                            foreach (ObjDat part in frameParts)
                            {
                                part.DataLabel = frameObj.DataLabel;
                            }

                            var innerShapes = new List<ObjDat>();
                            var innerRings = new List<List<Point3d2>>();
                            // Pieces cut from a frame part or from the cell object become
                            // innerShapes and closed innerRings, used to test whether other pieces
                            // lie inside. The break keeps a cut's pieces from being added once per
                            // frame part.
                            foreach (LanriNex.curDat cut in cutResult.curs)
                            {
                                int sourceId;
                                // Sources are looked up in idMap first, since with rotation the
                                // cut ran on rotated entities; without a mapping the cut's own id
                                // is used.
                                if (!idMap.TryGetValue(cut.code.ObjectId.OldId, out sourceId))
                                {
                                    sourceId = cut.code.ObjectId.OldId;
                                }
                                foreach (ObjDat part in frameParts)
                                {
                                    if (part.en.ObjectId.OldId != sourceId)
                                    {
                                        if (mapInfo.en.ObjectId.OldId != sourceId) continue;
                                    }
                                    foreach (Entity piece in cut.curs)
                                    {
                                        ObjDat shape = new ObjDat(piece, true, true);
                                        innerShapes.Add(shape);
                                        if (!shape.Version.IsPsClosed)
                                        {
                                            shape.Version.ps.Add(shape.Version.ps[0]);
                                        }
                                        innerRings.Add(shape.Version.ps);
                                    }
                                    break;
                                }
                            }

                            //分层
                            var styledObjs = new List<ObjDat>();
                            // Sorting pass: every piece of every cut is classified, given a
                            // derived layer, and possibly marked for deletion.
                            foreach (LanriNex.curDat cut in cutResult.curs)
                            {
                                int sourceId;
                                if (!idMap.TryGetValue(cut.code.ObjectId.OldId, out sourceId))
                                {
                                    sourceId = cut.code.ObjectId.OldId;
                                }

                                // A cut counts as main when its source is one of the frame parts,
                                // which then becomes its codeObjDat, or is the cell object itself.
                                bool isMain = false;
                                foreach (ObjDat part in frameParts)
                                {
                                    if (part.en.ObjectId.OldId != sourceId) continue;
                                    isMain = true;
                                    cut.codeObjDat = part;
                                    break;
                                }
                                if (!isMain)
                                {
                                    if (sourceId == mapInfo.en.ObjectId.OldId)
                                    {
                                        isMain = true;
                                    }
                                }

                                cut.curs2 = new List<LanriNex.curOKDat>();
                                // codeObjDat is resolved in order: matching frame part, then
                                // dic优先原始对象, then owner.curPolObjsDic.
                                if (cut.codeObjDat == null && !collector.dic优先原始对象.TryGetValue(sourceId, out cut.codeObjDat))
                                {
                                    owner.curPolObjsDic.TryGetValue(sourceId, out cut.codeObjDat);
                                }

                                var removed = new List<Entity>();
                                foreach (Entity piece in cut.curs)
                                {
                                    string layerName = piece.Layer;
                                    ObjDat pieceObj = new ObjDat(piece, true, true);
                                    bool mainShape = false;
                                    bool keepInside = true;

                                    // Main pieces stay inside and go on a layer built from their
                                    // layer between strings 4556 and 65264. That layer is recorded
                                    // in Context.主图层s. The piece gets constant width 0.025 and is
                                    // typed 主图形.
                                    if (isMain)
                                    {
                                        keepInside = true;
                                        mainShape = true;
                                        layerName = string.Concat(Resources2.StringTable.GetString2(4556), piece.Layer, Resources2.StringTable.GetString2(65264));
                                        Context.主图层s.Add(layerName);
                                        (piece as Polyline).ConstantWidth = 0.025;
                                        cut.curs2.Add(new LanriNex.curOKDat(piece, LanriNex.curType.主图形, pieceObj, true));
                                        mainObjs.Add(pieceObj.en.ObjectId.OldId, pieceObj);
                                    }
                                    else
                                    {
                                        // A non-main piece is inside when every vertex lies in one
                                        // of the innerShapes or within 0.01 of an inner ring; a
                                        // single-vertex piece is tested at its box centre. A line
                                        // with one end 3 units outside every shape fails at that
                                        // vertex.
                                        var matcher = new IdMatcher();
                                        bool inside = true;
                                        foreach (Point3d2 vertex in pieceObj.Version.ps)
                                        {
                                            Point3d2 point = vertex;
                                            if (pieceObj.Version.ps.Count == 1)
                                            {
                                                point = pieceObj.Version.box.CenV3d;
                                            }
                                            bool inShape = false;
                                            foreach (ObjDat shape in innerShapes)
                                            {
                                                inShape = IsPointInPolygon(shape.Version, point);
                                                if (inShape) break;
                                            }
                                            if (!inShape && LanveRix.GisMath.LineMath.GetPointPolMinDis(innerRings, point) > 0.01)
                                            {
                                                inside = false;
                                                break;
                                            }
                                        }

                                        // A closed piece that failed the vertex test still counts
                                        // as inside when its best interior point lies in one of
                                        // the innerShapes.
                                        if (!inside)
                                        {
                                            Point3d2 bestPoint = null;
                                            if (pieceObj.Version.isClosed)
                                            {
                                                bestPoint = pieceObj.Version.x内部最佳点;
                                                foreach (ObjDat shape in innerShapes)
                                                {
                                                    if (shape.Version.点是否在多边形内(bestPoint))
                                                    {
                                                        inside = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // isOwn is set when the cut's source id appears among the
                                        // frame object's body references under string 57912.
                                        bool isOwn = false;
                                        List<ObjDat> ownObjs = frameObj.body.GetObjRef(Resources2.StringTable.GetString2(57912)).objs;
                                        matcher.OldId = cut.codeObjDat.en.ObjectId.OldId;
                                        if (ownObjs.Where(matcher.MatchesId).Count() >= 1)
                                        {
                                            isOwn = true;
                                        }

                                        // Inside pieces become 内部. Outside pieces of own objects
                                        // become 外部. Other outside pieces become 邻宗 when their
                                        // source is closed, else 外部. Each branch picks its own
                                        // layer suffix (65264, 65272, 65286) and sets keepInside,
                                        // which the deletion rules below test.
                                        if (inside)
                                        {
                                            keepInside = true;
                                            layerName = string.Concat(Resources2.StringTable.GetString2(4556), piece.Layer, Resources2.StringTable.GetString2(65264));
                                            cut.curs2.Add(new LanriNex.curOKDat(piece, LanriNex.curType.内部, pieceObj, isOwn));
                                            insideObjs.Add(piece.ObjectId.OldId, pieceObj);
                                        }
                                        else if (isOwn)
                                        {
                                            keepInside = false;
                                            layerName = string.Concat(Resources2.StringTable.GetString2(4556), piece.Layer, Resources2.StringTable.GetString2(65272));
                                            LanriNex.curOKDat okDat = new LanriNex.curOKDat(piece, LanriNex.curType.外部, pieceObj, isOwn);
                                            cut.curs2.Add(okDat);
                                            outsideObjs.Add(piece.ObjectId.OldId, pieceObj);
                                        }
                                        else
                                        {
                                            keepInside = false;
                                            layerName = string.Concat(Resources2.StringTable.GetString2(4556), piece.Layer, Resources2.StringTable.GetString2(65286));
                                            // a piece of a closed source (a neighbouring parcel) is typed 邻宗
                                            cut.curs2.Add(new LanriNex.curOKDat(piece, cut.codeObjDat.Version.isClosed ? LanriNex.curType.邻宗 : LanriNex.curType.外部, pieceObj, isOwn));
                                            outsideObjs.Add(piece.ObjectId.OldId, pieceObj);
                                        }
                                    }

                                    // Deletion marks for non-main pieces come from rule lists
                                    // matched by source layer, with 图层转义 giving a second name to
                                    // match. 裁剪图层 is used when the source has two or more
                                    // vertices, 缩放_文本 for text pieces, and 缩放_圆圈 for the rest.
                                    // Marked pieces wait in removed until annotations and styles
                                    // are drawn.
                                    if (!mainShape)
                                    {
                                        string sourceLayer = cut.codeObjDat.layerName;
                                        // A non-empty layerName_虚拟 takes precedence over the
                                        // source layer name.
                                        if (cut.codeObjDat.layerName_虚拟 != null && cut.codeObjDat.layerName_虚拟 != "")
                                        {
                                            sourceLayer = cut.codeObjDat.layerName_虚拟;
                                        }
                                        string escapedLayer = owner.LayerConverter.图层转义(sourceLayer);

                                        if (cut.codeObjDat.Version.ps.Count >= 2)
                                        {
                                            foreach (var zoom in owner.conf.裁剪图层.lays)
                                            {
                                                if ((zoom.layer == sourceLayer || zoom.layer == escapedLayer) && CheckDeleted(zoom, keepInside))
                                                {
                                                    removed.Add(piece);
                                                }
                                            }
                                        }
                                        else if (pieceObj.type.typeCAD == CadObjType.DBText || pieceObj.type.typeCAD == CadObjType.MText)
                                        {
                                            foreach (var zoom in owner.conf.缩放_文本.lays)
                                            {
                                                if ((zoom.layer == sourceLayer || zoom.layer == escapedLayer) && CheckDeleted(zoom, keepInside))
                                                {
                                                    removed.Add(piece);
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            foreach (var zoom in owner.conf.缩放_圆圈.lays)
                                            {
                                                if ((zoom.layer == sourceLayer || zoom.layer == escapedLayer) && zoom.isDel(keepInside))
                                                {
                                                    removed.Add(piece);
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    string suffix = "";
                                    cut.codeObjDat.Lab.RunScript(Resources2.StringTable.GetString2(65294), "", true, Resources2.StringTable.GetString2(4544));
                                    // The style from the source's label script picks the layer
                                    // suffix. A source with an empty style but with PolygonData
                                    // borrows the style of an earlier styled source, kept in
                                    // styledObjs, that shares the same PolygonData instance.
                                    string style = cut.codeObjDat.Lab.RunScript(Resources2.StringTable.GetString2(65314), "", true, Resources2.StringTable.GetString2(4544));
                                    if (style == "" && cut.codeObjDat.PolygonData != null)
                                    {
                                        foreach (ObjDat styled in styledObjs)
                                        {
                                            if (!ReferenceEquals(styled.PolygonData, cut.codeObjDat.PolygonData)) continue;
                                            style = styled.Lab.RunScript(Resources2.StringTable.GetString2(65314), "", true, Resources2.StringTable.GetString2(4544));
                                            styled.Lab.RunScript(Resources2.StringTable.GetString2(65294), "", true, Resources2.StringTable.GetString2(4544));
                                        }
                                    }

                                    // Strings 15504 and 15498 select suffixes 65334 and 65344; any
                                    // other style, empty included, gives 65354.
                                    if (style == Resources2.StringTable.GetString2(15504))
                                    {
                                        suffix = Resources2.StringTable.GetString2(65334);
                                    }
                                    else if (style == Resources2.StringTable.GetString2(15498))
                                    {
                                        suffix = Resources2.StringTable.GetString2(65344);
                                    }
                                    else
                                    {
                                        suffix = Resources2.StringTable.GetString2(65354);
                                    }

                                    if (suffix != "" && cut.codeObjDat.PolygonData != null)
                                    {
                                        styledObjs.Add(cut.codeObjDat);
                                    }

                                    // The final layer is created with the colour of the piece's
                                    // current layer before the piece is moved onto it, so derived
                                    // layers keep their source colour.
                                    layerName = string.Concat(layerName, suffix);
                                    CreateLayerWithColor(CadUtil.TabOps.layer, layerName, "", CadUtil.TabOps.layer.GetLayer(piece.Layer).Color);
                                    piece.Layer = layerName;
                                }
                                // removed is stored on the cut and processed only after the clip
                                // styles are drawn.
                                cut.dels = removed;
                            }

                            //注记
                            var annotations = new List<ZJobjs>();
                            // The list starts empty for each cell; whatever it holds after
                            // annotation drawing is deleted further down.
                            moveVoidText.Entities = new List<Entity>();
                            // drawConf hands the frames and this cell's boxes to every annotation
                            // writer.
                            CurDatConf drawConf = new CurDatConf();
                            drawConf.外图框 = outerFrame;
                            drawConf.内图框 = innerFrame;
                            drawConf.版面区 = layoutBox;
                            drawConf.图框输出范围 = clipBox;
                            drawConf.版面区加留白 = frameBox;
                            double textScale = 1d;
                            // When 注记字体单位 equals string 25628, text is scaled by outer frame width
                            // over paper width in thousandths, times 0.001: an 840-unit frame on
                            // 纸张宽度 420 gives 840 / 0.42 * 0.001 = 2.
                            if (owner.conf.纸张.注记字体单位 == Resources2.StringTable.GetString2(25628))
                            {
                                double frameWidthForText = outerFrame.Version.box.Width;
                                double paperMetersForText = owner.conf.纸张.纸张宽度 * 0.001;
                                textScale = frameWidthForText / paperMetersForText * 0.001;
                            }

                            // Each annotation kind draws against cutResult and yields its drawn
                            // items with a 压盖级别 priority, wrapped in a ZJobjs and collected in
                            // annotations.
                            foreach (var item in owner.conf.单行注记)
                            {
                                ZJobjs mooveObj = new ZJobjs();
                                mooveObj.CutDraws = item.Draw(drawConf, cutResult, textScale);
                                mooveObj.防压盖优先级 = item.定位.压盖级别;
                                annotations.Add(mooveObj);
                            }

                            foreach (var item in owner.conf.多行注记)
                            {
                                ZJobjs mooveObj = new ZJobjs();
                                mooveObj.CutDraws = item.Draw(drawConf, cutResult, textScale);
                                mooveObj.防压盖优先级 = item.定位.压盖级别;
                                annotations.Add(mooveObj);
                            }

                            foreach (var item in owner.conf.分子分母)
                            {
                                ZJobjs mooveObj = new ZJobjs();
                                mooveObj.CutDraws = item.Draw(drawConf, cutResult, textScale);
                                mooveObj.防压盖优先级 = item.定位.压盖级别;
                                annotations.Add(mooveObj);
                            }

                            foreach (var item in owner.conf.分子分母面积)
                            {
                                ZJobjs mooveObj = new ZJobjs();
                                mooveObj.CutDraws = item.Draw(drawConf, cutResult, textScale);
                                mooveObj.防压盖优先级 = item.定位.压盖级别;
                                annotations.Add(mooveObj);
                            }

                            // Tables are drawn directly and add nothing to annotations.
                            foreach (var item in owner.conf.表格)
                            {
                                item.Draw(drawConf, cutResult, textScale);
                            }

                            // Corner annotations also receive the cut parameters and the rotation
                            // centre and box.
                            foreach (var item in owner.conf.拐点注记)
                            {
                                ZJobjs mooveObj = new ZJobjs();
                                mooveObj.CutDraws = item.Draw(drawConf, cutResult, textScale, curPar, rotationCenter, rotationBox);
                                mooveObj.防压盖优先级 = item.定位.压盖级别;
                                annotations.Add(mooveObj);
                            }

                            //沿线注记
                            foreach (var item in owner.conf.沿线注记)
                            {
                                // Each along-line setting also returns distance segments and the
                                // item and line object it used, which feed the optional table and
                                // the collinear pruning. Every draw is flagged isDel exactly when
                                // 共线不注记 is set.
                                var comparer = new CutDrawComparer();
                                comparer.MoveSettings = item;
                                bool skipCollinear = false;
                                var drawn = new List<CurDrawDat>();
                                var segments = new List<MoveDisConfig.DistanceSegment>();
                                if (comparer.MoveSettings.注记.共线不注记)
                                {
                                    skipCollinear = true;
                                }

                                LanriNex.curOKDat okDat;
                                ObjDat lineObj;
                                ZJobjs mooveObj = new ZJobjs();
                                mooveObj.CutDraws = comparer.MoveSettings.Draw(drawConf, cutResult, textScale, curPar, rotationCenter, rotationBox, ref segments, out okDat, out lineObj);
                                foreach (CurDrawDat draw in mooveObj.CutDraws)
                                {
                                    draw.isDel = comparer.MoveSettings.注记.共线不注记;
                                }
                                drawn.AddRange(mooveObj.CutDraws);
                                mooveObj.防压盖优先级 = comparer.MoveSettings.定位.压盖级别;
                                annotations.Add(mooveObj);

                                // With a table enabled and segments present, the table gets the
                                // head row, then one row per segment with merged segments expanded
                                // into their members; each value is passed through RunLab2 against
                                // that segment's line object.
                                if (segments.Count != 0 && comparer.MoveSettings.注记.is启用表格)
                                {
                                    var table = new List<List<LanriNex.CADBase.Tool.ZJDraw.CuttingConf.tabDat>>();
                                    var head = comparer.MoveSettings.注记.tab.GetTableHead();
                                    table.Add(head);

                                    var tableSegments = new List<MoveDisConfig.DistanceSegment>();
                                    foreach (var segment in segments)
                                    {
                                        if (segment.合并对象 != null)
                                        {
                                            tableSegments.AddRange(segment.合并对象);
                                        }
                                        else
                                        {
                                            tableSegments.Add(segment);
                                        }
                                    }

                                    foreach (var segment in tableSegments)
                                    {
                                        var values = comparer.MoveSettings.注记.tab.GetTableVals();
                                        foreach (var value in values)
                                        {
                                            value.val = (string)RunLab2(segment.LineObject, value.val);
                                        }
                                        table.Add(values);
                                    }

                                    comparer.MoveSettings.注记.tab.Draw(table, drawConf, okDat, lineObj, textScale, curPar, rotationCenter, rotationBox, comparer.MoveSettings);
                                }

                                // Drawn items are grouped by AreCollinearGroups. In every group of
                                // two or more, sorted with CompareCutDraws, the first item flagged
                                // isDel is kept and each later flagged one is deleted and marked
                                // isDelOK. With all items flagged, a group of three keeps only the
                                // first after sorting.
                                if (skipCollinear)
                                {
                                    List<List<CurDrawDat>> groups = RalvoDor.SkyExtensions.fz分组(drawn, new RalvoDor.SkyExtensions.二参数<CurDrawDat>(FuncCache.Instance.AreCollinearGroups));
                                    foreach (List<CurDrawDat> group in groups.Where(FuncCache.Instance.HasAtLeastTwo).ToList())
                                    {
                                        CoreSYS.LinqExp.SortSky(group, new CoreSYS.LinqExp.SortPredicate<CurDrawDat>(comparer.CompareCutDraws));
                                        bool keptFirst = false;
                                        for (int k = 0; k < group.Count; k++)
                                        {
                                            if (keptFirst)
                                            {
                                                if (group[k].isDel)
                                                {
                                                    foreach (Entity entity in group[k].objs)
                                                    {
                                                        DeleteEntity(entity);
                                                    }
                                                    group[k].isDelOK = true;
                                                }
                                            }
                                            else if (group[k].isDel)
                                            {
                                                keptFirst = true;
                                            }
                                        }
                                    }

                                    var remaining = new List<CurDrawDat>();
                                    foreach (CurDrawDat draw in drawn)
                                    {
                                        if (draw.isDelOK) continue;
                                        remaining.Add(draw);
                                    }

                                    // Among the items still present, each segment of an item made
                                    // of two or more merged segments is marked is是否共边 when it is
                                    // collinear, within 0.0001, with a segment of another item
                                    // that has fewer merged segments. If then no segment passes
                                    // IsNotSharedEdge, the item's entities are deleted.
                                    for (int k = 0; k < remaining.Count; k++)
                                    {
                                        CurDrawDat current = remaining[k];
                                        if (current.disPar.合并对象 != null && current.disPar.合并对象.Count >= 2)
                                        {
                                            foreach (var segment in current.disPar.合并对象)
                                            {
                                                for (int m = 0; m < remaining.Count; m++)
                                                {
                                                    if (k == m) continue;
                                                    CurDrawDat other = remaining[m];
                                                    if (other.disPar.合并对象 != null && other.disPar.合并对象.Count < current.disPar.合并对象.Count)
                                                    {
                                                        foreach (var otherSegment in other.disPar.合并对象)
                                                        {
                                                            ValneBex.GisBase.V3dLine line1 = new ValneBex.GisBase.V3dLine(segment.StartPoint, segment.EndPoint);
                                                            ValneBex.GisBase.V3dLine line2 = new ValneBex.GisBase.V3dLine(otherSegment.StartPoint, otherSegment.EndPoint);
                                                            if (!IsCollinear(line1, line2, 0.0001)) continue;
                                                            segment.is是否共边 = true;
                                                        }
                                                    }
                                                }
                                            }

                                            if (current.disPar.合并对象.Where(FuncCache.Instance.IsNotSharedEdge).Count() == 0)
                                            {
                                                foreach (Entity entity in current.objs)
                                                {
                                                    DeleteEntity(entity);
                                                }
                                                current.isDelOK = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // Entities gathered in moveVoidText.Entities during annotation drawing
                            // are deleted and the list is reset.
                            foreach (Entity entity in moveVoidText.Entities)
                            {
                                CadUtil.DelEn_(entity);
                            }
                            moveVoidText.Entities = new List<Entity>();

                            // Clip styles are drawn after the annotations but before the deferred
                            // deletions, so pieces marked in removed are still present for them.
                            foreach (var item in owner.conf.裁剪样式)
                            {
                                item.Draw(drawConf, cutResult, textScale, curPar, rotationCenter, rotationBox);
                            }

                            // Pieces marked during classification are now removed from their cuts.
                            foreach (LanriNex.curDat cut in cutResult.curs)
                            {
                                foreach (Entity entity in cut.dels)
                                {
                                    cut.Del_(entity);
                                }
                            }

                            //旋转回原方向
                            if (rotate)
                            {
                                // The entities in collector.Entities are turned back with
                                // angleBack about the same centre, and mapInfo's vertices and box
                                // are restored with RotationFan.
                                foreach (Entity entity in collector.Entities)
                                {
                                    LanriNex.MatrixOp.Rotation(entity, angleBack, rotationCenter, false);
                                }
                                mapInfo.Version.ps = rotationBox.RotationFan(mapInfo.Version.ps, rotationCenter);
                                mapInfo.Version.box = new SortBox(mapInfo.Version.ps);
                            }
                        }
                    }

                    //替换页面文本
                    foreach (Entity entity in texts)
                    {
                        // Page texts are filled in. For DBText only the part before the first '^'
                        // is kept, and it is passed through BuildLabelText with this page's rows.
                        ObjDat textObj = new ObjDat(entity, true, true);
                        if (textObj.type.typeCAD == CadObjType.DBText)
                        {
                            DBText text = textObj.DBText;
                            string value = text.TextString;
                            value = value.Split(new char[] { '^' })[0];
                            value = owner.BuildLabelText(rows, value);
                            text.TextString = value;
                        }

                        // In MText, keys found by GetDatLab are first replaced by ResolveText
                        // values. After BuildLabelText, a result that splits into exactly two '^'
                        // parts keeps the first part. If the second part parses as a number it
                        // becomes the text height, so 'Plot^2.5' becomes 'Plot' at height 2.5. Any
                        // other result keeps its carets.
                        if (textObj.type.typeCAD != CadObjType.MText) continue;

                        MText mtext = entity as MText;
                        string contents = mtext.Contents;
                        List<string> keys = CoreSYS2.SkyScript.GetDatLab(contents, false);
                        for (int k = 0; k < keys.Count; k++)
                        {
                            contents = contents.Replace(keys[k], (string)ResolveText(keys[k]));
                        }
                        contents = owner.BuildLabelText(rows, contents);
                        string[] parts = contents.Split(new char[] { '^' });
                        if (parts.Length == 2)
                        {
                            contents = parts[0];
                            double height = 0d;
                            if (double.TryParse(parts[1], out height))
                            {
                                mtext.TextHeight = height;
                            }
                        }
                        mtext.Contents = contents;
                    }

                    // The insertion point moves down by the Context.SortBox height plus BaseY, so
                    // the next group is placed below; with height 600 and BaseY 50 it drops 650.
                    // 最大Y值 keeps the lowest y reached so far.
                    Context.point.y = Context.point.y - (Context.SortBox.Height + Context.BaseY);
                    if (Context.最大Y值 > Context.point.y)
                    {
                        Context.最大Y值 = Context.point.y;
                    }
                }
            }
        }
    }
}
