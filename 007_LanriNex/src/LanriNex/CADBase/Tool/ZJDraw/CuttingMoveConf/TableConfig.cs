/*
 * Builds a bordered table of label text for each shape and positions it through the anchor
 * settings. The outer Draw walks every result group and passes each item to the per-item Draw.
 * That method turns the configured columns into ColumnCell objects and lays each out as a header
 * cell above a stack of content rows, with the columns side by side. It then merges the header
 * cells of neighbouring columns that share a separator key, aligns the columns vertically, and
 * adds an outer frame and an optional title before handing everything to 定位.Move. RowGroup and
 * CellSegment only carry layout results between these steps.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS2;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;
using TDQQ.s9.ZDTConfig;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf
{
    /// <summary>
    /// 表格
    /// </summary>
    public class TableConfig : MoveBase
    {
        /// <summary>
        /// 定位
        /// </summary>
        public AnchorConfig 定位 = new AnchorConfig();
        /// <summary>
        /// 字体
        /// </summary>
        public TextStyleOneConfig 字体 = new TextStyleOneConfig();
        /// <summary>
        /// 标题
        /// </summary>
        public String 标题;
        /// <summary>
        /// 绘制边框
        /// </summary>
        public bool 绘制边框;

        #region 列

        /// <summary>
        /// The nine columns are fixed fields. GetTableColums returns them in this order, which is
        /// also the left-to-right order of the drawn columns, and Copy must be kept in step when a
        /// column is added.
        /// </summary>
        public TableColum Column1 = new TableColum();
        public TableColum Column2 = new TableColum();
        public TableColum Column3 = new TableColum();
        public TableColum Column4 = new TableColum();
        public TableColum Column5 = new TableColum();
        public TableColum Column6 = new TableColum();
        public TableColum Column7 = new TableColum();
        public TableColum Column8 = new TableColum();
        public TableColum Column9 = new TableColum();
        /// <summary>
        /// 不绘制
        /// </summary>
        public Boolean 不绘制;
        /// <summary>
        /// 获取注记内容
        /// </summary>
        /// <returns></returns>
        public override string 注记内容
        {
            // Description text built from the anchor's target layer name, so it changes whenever
            // 定位.作用图层 changes.
            get { return "根据原地物中【"+定位.作用图层+"】图层所有框的位置对齐绘制"; }
            
        }
        /// <summary>
        /// 拷贝
        /// </summary>
        public TableConfig Copy()
        {
            // Anchor, font and each column are copied through their own Copy methods so the new
            // config does not share those objects; the title string and the two flags are plain
            // assignments.
            TableConfig 返回 = new TableConfig();
            返回.定位 = 定位.Copy();
            返回.字体 = 字体.Copy();
            返回.标题 = 标题;
            返回.不绘制 = 不绘制;
            返回.绘制边框 = 绘制边框;
            返回.Column1 = Column1.Copy();
            返回.Column2 = Column2.Copy();
            返回.Column3 = Column3.Copy();
            返回.Column4 = Column4.Copy();
            返回.Column5 = Column5.Copy();
            返回.Column6 = Column6.Copy();
            返回.Column7 = Column7.Copy();
            返回.Column8 = Column8.Copy();
            返回.Column9 = Column9.Copy();
            return 返回;
        }
        /// <summary>
        /// 获取表格列
        /// </summary>
        /// <returns></returns>
        public List<TableColum> GetTableColums()
        {
            // Returns the live column objects, not copies, so edits made through the list change
            // this config.
            List<TableColum> 返回 = new List<TableColum>();
            返回.Add(Column1);
            返回.Add(Column2);
            返回.Add(Column3);
            返回.Add(Column4);
            返回.Add(Column5);
            返回.Add(Column6);
            返回.Add(Column7);
            返回.Add(Column8);
            返回.Add(Column9);
            return 返回;
        }
        #endregion
        /// <summary>
        /// 禁用
        /// </summary>
        public override bool is禁用 {
            get {
                // The disabled flag reported to the base class is the same flag that makes both
                // Draw overloads return without drawing.
                return 不绘制;
            }
        }
        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="conf"></param>
        /// <param name="curs"></param>
        public void Draw(CurDatConf conf,curOp curs, double zoom) {
            // Checked once here so that no item is visited when drawing is switched off.
            if (不绘制) return;
            // Each inner item is drawn with the ObjDat of its outer group, so all items in one
            // group share the same label data.
            foreach (curDat cur in curs.curs) {
                foreach (curOKDat curd in cur.curs2) {
                    Draw(conf, curd, cur.codeObjDat, zoom);
                }
            }
        }
        /// <summary>
        /// 绘制
        /// </summary>
        public void Draw(CurDatConf conf, curOKDat dat,ObjDat code,double zoom)
        {
            // The anchor decides first whether this item qualifies; items whose PolDat_Level is 2
            // are then skipped as well.
            if (!定位.isDraw(dat, code)) return;
            if (code.PolDat_Level == 2) return;
            List<Entity> 需要绘制的实体 = new List<Entity>();
            // Columns whose header and content are both blank or whitespace are dropped, so unused
            // column slots leave no gap in the table.
            List<TableColum> tableColums = GetTableColums().Where(t=>t.表头文本.Trim()!=""|| t.内容文本.Trim() != "").ToList();
            List<ColumnCell> columnCells = new List<ColumnCell>();
            //绘制、本地化、分割
            foreach (TableColum tableColum in tableColums) {
                // Header and content scripts are evaluated against this object's label data when
                // each cell is built.
                columnCells.Add(new ColumnCell(tableColum, code.DataLabel));
            }
            //获取最大宽度
            double 最大宽度 = 0;
            List<RowGroup> rowGroups = new List<RowGroup>();
            foreach (ColumnCell item in columnCells)
            {
                double offY = 0;
                // The right edge of the previous column is passed in as this column's left edge,
                // so the content rows sit side by side. Example: widths 10 and 8 give lefts of 0
                // and 10 and a final edge of 18.
                rowGroups.Add(new RowGroup(item.Layout(this, zoom,最大宽度, out offY), item.TextObj, item.Frame));
                // Despite its name, this holds the right edge returned by Layout, which becomes
                // the next column's left.
                最大宽度 = offY;
            }
            List<List<ColumnCell>> 内容文本分组字符 = new List<List<ColumnCell>>();
            //联合分割符号相同的，（没有文字，就算了吧）
            List<ColumnCell> temps = new List<ColumnCell>();
            // Walks the cells in order and groups runs of neighbours whose Key matches the first
            // cell of the run. An empty Key never joins, so cells without a separator always stand
            // alone.
            foreach (ColumnCell tableColum in columnCells)
            {
                if (temps.Count == 0)
                {
                    temps.Add(tableColum);
                    continue;
                }
                //分割符相同
                if (temps[0].Key == tableColum.Key && tableColum.Key != "")
                {
                    // Only adjacent cells merge; the same key reappearing after a different one
                    // starts a new group.
                    temps.Add(tableColum);
                    continue;
                }
                //独自一组
                内容文本分组字符.Add(temps);
                //开启一个新组
                temps = new List<ColumnCell>();
                temps.Add(tableColum);
            }
            //长度不一样（没有文字，就算了吧）
            if (temps.Count != 0) { 内容文本分组字符.Add(temps); }
            // Group count equals cell count only when nothing merged. In that case the header
            // cells keep their single height and no shared key frames are drawn.
            if (内容文本分组字符.Count != columnCells.Count)
            {
                foreach (List<ColumnCell> item in 内容文本分组字符) {
                    if (item.Count != 1) continue;
                    //单独一列，表头框向上扩大一倍
                    ColumnCell cell = item[0];
                    // Each single-column header frame is grown upward by its own height, so it
                    // spans both the key row used by merged neighbours and the normal header row.
                    // Example: a frame from y -6 to 0 becomes -6 to 6.
                    SortBox 原框 = cell.Frame.Version.box;
                    SortBox 扩展框 = new SortBox(new List<Point3d2>() {
                        new Point3d2(原框.TopLeftV3D.x, 原框.TopLeftV3D.y + 原框.Height),
                        new Point3d2(原框.BotRightV3D)
                    });
                    // The new corner points replace the frame's geometry, and the box is rebuilt
                    // before saving so that later box reads see the enlarged size.
                    cell.Frame.Version.ps = 扩展框.GetPs();
                    cell.Frame.Version.initBox();
                    cell.Frame.Version.SaveVer_();
                    cell.TextObj.Version.initBox();
                    // The header text is recentred in the enlarged frame, so it ends up at half
                    // the new height.
                    MatrixOp.MoveToPoint(cell.TextObj.en, cell.TextObj.Version.box.CenV3d, 扩展框.CenV3d, false);
                    cell.TextObj.Version.initBox();
                }
            }
            //获取最高的列
            RowGroup 最高列 = null;
            // Heights are measured on the content rows only, because the header objects are not in
            // Entities. The boxes are recomputed from the current entities.
            double 最大高度 = 0;
            foreach (RowGroup item in rowGroups) {
                item.Box = new SortBox(item.Entities);
                if (item.Box.Height > 最大高度)
                {
                    最大高度 = item.Box.Height;
                    最高列 = item;
                }
            }
            foreach (RowGroup item in rowGroups) {
                if (item.Box.Height < 最大高度)
                {
                    foreach (Entity item2 in item.Entities) {
                        // Shorter columns are shifted vertically so their centre matches the
                        // tallest column's centre; their horizontal position is kept.
                        MatrixOp.MoveToPoint(item2, item.Box.CenV3d, new Point3d2(item.Box.CenV3d.x, 最高列.Box.CenV3d.y),false);
                    }
                    item.Box = new SortBox(item.Entities);
                }
                需要绘制的实体.AddRange(item.Entities);
                foreach (ObjDat item2 in item.ObjectList())
                {
                    // Header text and frame are moved together so that the bottom-left of their
                    // combined box sits at this column's left edge and at the tallest column's
                    // top. This puts every header on one line above the rows, whatever the
                    // column's height.
                    MatrixOp.MoveToPoint(item2.en, item.GetBox().BotLeftV3D, new Point3d2(item.Box.TopLeftV3D.x, 最高列.Box.TopLeftV3D.y), false);
                }
                需要绘制的实体.Add(item.EndObj.en);
                需要绘制的实体.Add(item.StartObj.en);
            }
            // The outer border is taken from everything placed so far, including the enlarged
            // single headers, but before the shared key frames are added.
            SortBox sortBox11 = new SortBox(需要绘制的实体);
            ObjDat objDat = ObjDat.CreatePolyline_(sortBox11.GetPs(), (int)CoreSYS.enumOp.TextToEnum<CADColor>(字体.字体颜色), 字体.绘制图层, true);
            需要绘制的实体.Add(objDat.en);
            if (内容文本分组字符.Count != columnCells.Count)
            {
                foreach (List<ColumnCell> item in 内容文本分组字符) {
                    if (item.Count != 1) { 
                        //用这些东西构造一个新的Ver
                        List<SortBox> sortBoxs = new List<SortBox>();
                        foreach (ColumnCell cell in item) {
                            cell.Frame.Version.initBox();
                            sortBoxs.Add(cell.Frame.Version.box);
                        }
                        //获取边框大小
                        ObjDat 边框 = ObjDat.CreatePolyline_(new SortBox(sortBoxs).GetPs(), (int)CoreSYS.enumOp.TextToEnum<CADColor>(字体.字体颜色), 字体.绘制图层, true);
                        // The shared frame spans the header frames of all merged cells and is
                        // lifted by its own height. Since every header frame is one row tall, it
                        // sits directly above them, in the band that the enlarged single headers
                        // also cover.
                        MatrixOp.MoveToPoint(边框.en, 边框.Version.box.BotLeftV3D, 边框.Version.box.TopLeftV3D, false);
                        边框.Version.initBox();
                        //创建符号
                        ObjDat 符号 = 字体.Draw(item[0].Key, zoom, false);
                        // The separator text of the group's first cell is centred in the shared
                        // frame; by construction every cell in the group has that same key.
                        MatrixOp.MoveToPoint(符号.en, 符号.Version.box.CenV3d, 边框.Version.box.CenV3d, false);
                        符号.Version.initBox();
                        //合并
                        需要绘制的实体.Add(符号.en);
                        需要绘制的实体.Add(边框.en);
                    }
                }
            }
            // cdd collects the entities for final placement; its box at this point is used only to
            // position the title.
            CurDrawDat cdd = new CurDrawDat();
            foreach (Entity item in 需要绘制的实体) {
                cdd.objs.Add(item);
            }
            cdd.box = new SortBox(需要绘制的实体);
            // The title goes through the same label script evaluation as the columns; a blank
            // result draws no title.
            string 标题文本 = code.Lab.RunScript(标题, "", true, Resources2.StringTable.GetString2(4544));
            if (标题文本.Trim() != "")
            {
                // The title centre is placed at the table's horizontal centre and one title height
                // above its top, since (h + h*0.5*2)*0.5 equals h. With h = 4 the centre sits 4
                // units up, and the title spans 2 to 6 above the table.
                ObjDat 标题Obj = 字体.Draw(标题文本, zoom, false);
                //获取宽度
                MatrixOp.MoveToPoint(标题Obj.en, 标题Obj.Version.box.CenV3d, new Point3d2(cdd.box.CenX, cdd.box.TopLeft.Y + (标题Obj.Version.box.Height + 标题Obj.Version.box.Height * 0.5 * 2) * 0.5), false);
                需要绘制的实体.Add(标题Obj.en);
                cdd.objs.Add(标题Obj.en);
                if (绘制边框)
                {
                    Point3d2 左上 = cdd.box.TopLeftV3D;
                    // The title frame runs from the table top to two title heights above it,
                    // matching the title's extent, and takes its width from the table box.
                    左上.y += 标题Obj.Version.box.Height * 2;
                    Point3d2 右上 = cdd.box.TopRightV3D;
                    ObjDat ods = ObjDat.CreatePolyline_(new SortBox(new List<Point3d2>() { 左上, 右上 }).GetPs(), (int)CoreSYS.enumOp.TextToEnum<CADColor>(字体.字体颜色), 字体.绘制图层, true);
                    cdd.objs.Add(ods.en);
                    需要绘制的实体.Add(ods.en);
                }
            }

            //最后确定位置
            cdd.box = new SortBox(需要绘制的实体);
            // A fresh MoveBase is passed to the anchor's Move together with the final box, which
            // is recomputed from all entities including the title.
            MoveBase move = new MoveBase();
            定位.Move(cdd, conf, dat, move, zoom, false);
        }
        /// <summary>
        /// Holds one column's laid-out content rows plus its header text (StartObj) and header
        /// frame (EndObj). Box covers the content rows only and is refreshed by Draw after each
        /// move.
        /// </summary>
        private class RowGroup {
            /// <summary>
            /// 内容单元
            /// </summary>
            public List<CellSegment> Segments = new List<CellSegment>();
            /// <summary>
            /// 内容实体
            /// </summary>
            public List<Entity> Entities = new List<Entity>();
            /// <summary>
            /// 内容范围
            /// </summary>
            public SortBox Box;
            /// <summary>
            /// 标题
            /// </summary>
            public ObjDat StartObj;
            /// <summary>
            /// 表头框
            /// </summary>
            public ObjDat EndObj;
            /// <summary>
            /// 获取表头对象
            /// </summary>
            /// <returns></returns>
            public List<ObjDat> ObjectList() {
                List<ObjDat> objs = new List<ObjDat>();
                objs.Add(StartObj);
                objs.Add(EndObj);
                return objs;
            }
            /// <summary>
            /// 获取表头范围
            /// </summary>
            /// <returns></returns>
            public SortBox GetBox() {
                // Box of the header text and frame, used to lift the header above the content.
                return new SortBox(ObjectList());
            }
            /// <summary>
            /// 构造
            /// </summary>
            public RowGroup(List<CellSegment> segments, ObjDat startObj, ObjDat endObj)
            {
                Segments = segments;
                StartObj = startObj;
                EndObj = endObj;
                // Initial content box, built from each row's rectangle and text; Draw replaces it
                // with a box built from Entities.
                List<SortBox> boxes = new List<SortBox>();
                foreach (CellSegment segment in segments) {
                    Entities.AddRange(segment.GetEntities());
                    boxes.Add(segment.Line.Version.box);
                    boxes.Add(segment.Cell.Version.box);
                }
                Box = new SortBox(boxes);
            }
        }
        /// <summary>
        /// One column during layout: the evaluated header, its optional separator key and the
        /// content lines. After Layout it also holds the drawn header text and frame.
        /// </summary>
        private class ColumnCell {
            public TableColum Source;
            /// <summary>
            /// 原始表头文本
            /// </summary>
            public string HeaderText;
            /// <summary>
            /// 分割符
            /// </summary>
            public string Key;
            /// <summary>
            /// 内容列表
            /// </summary>
            public List<string> Lines;
            /// <summary>
            /// 标题
            /// </summary>
            public ObjDat TextObj;
            /// <summary>
            /// 绘制内容
            /// </summary>
            public ObjDat Frame;
            /// <summary>
            /// 构造
            /// </summary>
            /// <param name="column"></param>
            /// <param name="labels"></param>
            public ColumnCell(TableColum column, DatLabelOperations labels)
            {
                Key = "";
                HeaderText = "";
                Source = column;
                // The header script result is kept whole here; the separator key is split off
                // later in Layout.
                HeaderText = labels.RunScript(column.表头文本, "", true, Resources2.StringTable.GetString2(4544));
                // Content lines are separated by a backtick. Splitting always yields at least one
                // entry, so even an empty result gives one blank row.
                Lines = labels.RunScript(column.内容文本, "", true, Resources2.StringTable.GetString2(16140)).Split('`').ToList();
            }
            /// <summary>
            /// 绘制
            /// </summary>
            public List<CellSegment> Layout(TableConfig config, double zoom, double left, out double right)
            {
                //计算分割符号
                string[] ds = HeaderText.Split('|');
                // With a header such as "A|B|C" the key is "A" and the shown header is "C"; the
                // middle parts are dropped. A header without '|' keeps an empty key and is never
                // merged.
                if (ds.Length >= 2) {
                    Key = ds[0];//最后一个就是标题
                    HeaderText = ds[ds.Length - 1];
                
                }
                //绘制
                this.TextObj = config.字体.Draw(HeaderText,zoom, false);
                // Each content line is drawn as its own text object at the current font and zoom.
                List<ObjDat> tempDS = new List<ObjDat>();
                foreach (string item in Lines) {
                    tempDS.Add(config.字体.Draw(item,zoom, false));
                }
                List<CellSegment> returnV = new List<CellSegment>();
                //计算A宽带
                double max=tempDS.Max(t=>t.Version.box.Width);
                // Column width is the widest of the content lines and the header text, before
                // padding.
                if (TextObj.Version.box.Width>max) {
                    max = TextObj.Version.box.Width;
                }
                // Row height starts at one font size scaled by zoom, and half of that is added on
                // each side of both width and height. Example: font size 3 and zoom 1 give offB
                // 1.5, a width increase of 3 and a row height of 6.
                double offY = config.字体.字体大小* zoom;
                //扩大B
                double offB = offY * 0.5;
                max += offB * 2;
                offY += offB * 2;
                // Reported right edge for the next column. Left is not applied to the header
                // frame, which is built at the origin and moved later by Draw.
                right = left + max;
                // The header frame is one row tall, from y 0 down to -offY, with the header text
                // centred inside it.
                this.Frame = ObjDat.CreatePolyline_(new List<Point3d2>() {
                    new Point3d2(0, 0),
                    new Point3d2(max, 0),
                    new Point3d2(max,-offY),
                    new Point3d2(0,-offY)
                }, (int)CoreSYS.enumOp.TextToEnum<CADColor>(config.字体.字体颜色), config.字体.绘制图层, true);
                //标题居中
                MatrixOp.MoveToPoint(this.TextObj.en, this.TextObj.Version.box.CenV3d, new Point3d2(max*0.5,-offY*0.5), false);
                // Content rows start at y 0 and step downward one row height each. The header
                // frame and the first row therefore overlap until Draw lifts the header.
                double y =0;
                //计算每个点的绘制点
                for (int i = 0; i < tempDS.Count; i++) {
                    CellSegment segment =new CellSegment();
                    returnV.Add(segment);
                    //先点击居中
                    segment.Cell = tempDS[i];
                    //计算坐标
                    segment.Left = left;
                    segment.Right = segment.Left + max;
                    segment.Top = y;
                    segment.Bottom = y - offY;
                    segment.CenterX = segment.Left + max * 0.5;
                    segment.CenterY = segment.Top - offY * 0.5;

                    // Each line's text is centred in its row before the row's rectangle is built
                    // from the same bounds.
                    MatrixOp.MoveToPoint(segment.Cell.en, segment.Cell.Version.box.CenV3d, new Point3d2(segment.CenterX, segment.CenterY), false);
                    segment.BuildLine(config);

                    y = y - offY;
                }
                return returnV;
            }
        }
        /// <summary>
        /// One content row: its text, its rectangle, and the bounds used to build and centre them.
        /// </summary>
        private class CellSegment { 
            /// <summary>
            /// 字体
            /// </summary>
            public ObjDat Cell;
            /// <summary>
            /// 折线
            /// </summary>
            public ObjDat Line;
            /// <summary>
            /// 左x
            /// </summary>
            public double Left;
            /// <summary>
            /// 右x
            /// </summary>
            public double Right;
            /// <summary>
            /// 上y
            /// </summary>
            public double Top;
            /// <summary>
            /// 底y
            /// </summary>
            public double Bottom;
            /// <summary>
            /// 置入点
            /// </summary>
            public double CenterX;
            /// <summary>
            /// 置入点
            /// </summary>
            public double CenterY;/// <summary>
            /// 获取实体数组
            /// </summary>
            /// <returns></returns>
            public List<Entity> GetEntities() {
                // Text first, then rectangle; RowGroup gathers these to measure and move the
                // column.
                List<Entity> entities = new List<Entity>();
                entities.Add(Cell.en);
                entities.Add(Line.en);
                return entities;
            }
            /// <summary>
            /// 绘制折线
            /// </summary>
            public void BuildLine(TableConfig config)
            {
                List<Point3d2> points = new List<Point3d2>();
                points.Add(new Point3d2(Left, Top));
                points.Add(new Point3d2(Right, Top));
                points.Add(new Point3d2(Right, Bottom));
                points.Add(new Point3d2(Left, Bottom));
                // The closed rectangle uses the configured font colour, converted from its text
                // name, and the font's drawing layer, the same as the other frames.
                Line = ObjDat.CreatePolyline_(points,(int)CoreSYS.enumOp.TextToEnum<CADColor>(config.字体.字体颜色), config.字体.绘制图层,true);
            }
        }
    }
}
