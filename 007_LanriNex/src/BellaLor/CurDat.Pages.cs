/*
 * Arranges drawing sheets ("pages") into page batches for cutting and moves a template frame and
 * its objects to a target point. The null entries in a page list act as break markers.
 * SplitIntoPages fills rows and batches according to the column count of each PageConfig row. It
 * stores each page's PageCell and PageConfig on the page itself, and ChunkByCount gives a flat
 * alternative. AddPageLabels then stamps numbering onto those batches. MoveObjectsRelative works
 * on the instance fields tk_全部, tk_外, tk_内 and CandidateObjs, which the constructor prepares.
 */
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;
using System.Collections.Generic;
using System.Linq;



namespace BellaLor
{

    /// <summary>
    ///  工程图纸切割权限设置，批量切割里面用到，合并切割用到
    /// </summary>
    public partial class CurDat
    {

        #region 无用份函数定义

        /// <summary>
        /// Text is changed only if it contains the first marker string. If the closing marker is
        /// also present, every piece that TextReOp.GetA__B returns for the two markers is removed,
        /// and then a third string is stripped. Text without the first marker is returned
        /// unchanged.
        /// </summary>
        static string CleanText(string text)
        {
            var result = text;
            if (result.Contains(Resources2.StringTable.GetString2(8002)))
            {
                if (!result.Contains(Resources2.StringTable.GetString2(7996)))
                {
                    return result;
                }
                foreach (var i in CoreSYS.Text.TextReOp.GetA__B(result, Resources2.StringTable.GetString2(8002), Resources2.StringTable.GetString2(7996), false))
                {
                    result = result.Replace(i,"");
                }
                result = result.Replace(Resources2.StringTable.GetString2(8008),"");
            } 
            return result;
    
        }

        #endregion


        /// <summary>
        /// Creates the four empty object lists that later steps fill, and keeps the cutting
        /// configuration and the active object groups as given.
        /// </summary>
        public CurDat(RalvoDor._3输出.导航.MapForm.CuttingMainDat conf,List<List<ObjDat>> activeObjs)
        {
            curPolObjs = new List<ObjDat>();
            curTxtObjs = new List<ObjDat>();
            curCirObjs = new List<ObjDat>();
            CandidateObjs = new List<ObjDat>();

            this.conf = conf;
            this.activeObjs = activeObjs; 
        }


        #region 解析数据

        /// <summary>
        /// A ragged layout, where each row may have its own number of columns. The row index is the
        /// first coordinate and the column index the second.
        /// </summary>
        public class PageConfig
        {
            // 核心数据：二维列表，每行代表一行，每个元素代表该行的图页
            // 如果 rows[0] 有 3 个元素，rows[1] 有 5 个元素，那么第一行有 3 列，第二行有 5 列
            public List<PageRow> rows;

            public PageConfig()
            {
                rows = new List<PageRow>();
            }

            /// <summary>行数 x 列数 的规则排版</summary>
            public PageConfig(int 行数, int 列数) : this()
            {
                // Example: (2, 3) builds two rows, each holding PageCol 0, 1 and 2.
                for (int r = 0; r < 行数; r++)
                {
                    var row = new PageRow(r);
                    for (int c = 0; c < 列数; c++) row.col.Add(new PageCol(c));
                    rows.Add(row);
                }
            }
            // 根据当前行获取列数
            public int 行数 => rows.Count;


            public int 列数(int row)
            {
                // An out-of-range row reports 0 columns instead of throwing. SplitIntoPages relies
                // on this when it asks about a row beyond the layout.
                if (row < 0 || row >= rows.Count) return 0;
                return rows[row].col.Count;
            }

            /// <summary>
            /// Enumerable.Min throws on an empty sequence, so this needs at least one row.
            /// </summary>
            public int 最小列数 => rows.Min(t => t.col.Count);


            public PageCol GetPageCell(int row, int col)
            {
                // Returns null for any position outside the layout, so pages placed beyond it get
                // a null cell.
                if (row < 0 || row >= rows.Count) return null;
                var rowData = rows[row];
                if (col < 0 || col >= rowData.col.Count) return null;
                return rowData.col[col];
            }


            /// <summary>
            /// The total number of cells across all rows, for example 3 + 5 = 8.
            /// </summary>
            public int 总数 => rows.Sum(t => t.col.Count);

        }

        /// <summary>
        /// 连续图幅编号 X
        /// </summary>
        public class PageRow
        {
            /// <summary>
            /// 行数
            /// </summary>
            public int row;
            /// <summary>
            ///  如果 rows[0] 有 3 个元素，rows[1] 有 5 个元素，那么第一行有 3 列，第二行有 5 列
            /// </summary>
            public List<PageCol> col;

            public PageRow(int row)
            {
                this.row = row;
                col = new List<PageCol>();
            }
        }

        /// <summary>
        ///   图幅编号 Y
        /// </summary>
        public class PageCol
        {
            /// <summary>
            /// 一个图幅分成多块
            /// </summary>
            public int col;
            /// <summary>
            /// The objects that make up this sheet. The bounding box below is rebuilt from them on
            /// every read.
            /// </summary>
            public List<ObjDat> boxObj; 

            public PageCol(int col)
            {
                this.col = col;
                boxObj = new List<ObjDat>();
            }

            /// <summary>
            /// A new SortBox is built on each access, so changes to boxObj show up immediately.
            /// </summary>
            public SortBox box => new SortBox(boxObj);  // 返回图幅外接矩形
        }


        /// <summary>
        /// One layout entry parsed from a template frame's extended data. Group points back to the
        /// InitHelper that produced it.
        /// </summary>
        private class SearchNode
        {
            public bool IsSelected;
            public string Label;
            public int Index;
            public InitHelper Group;
        }
        private partial class InitHelper
        {
            public ObjDat Source;
            public List<SearchNode> Children;

            /// <summary>
            /// 由模板子图框的扩展数据文字 "组名,列号[,换行]"（多个以 ";" 隔开）取得排版节点；列号不是整数的一节略去
            /// </summary>
            public InitHelper(ObjDat source)
            {
                Source = source;
                Children = new List<SearchNode>();
                // Example: "A,2;B,x;C,3,1" gives the nodes A(2, not selected) and C(3, selected).
                // The part B is dropped because "x" is not an integer.
                foreach (var part in source.ExtendedData.Text.Split(';'))
                {
                    var f = part.Split(',');
                    int index;
                    if (f.Length < 2 || !int.TryParse(f[1].Trim(), out index)) continue;
                    // IsSelected is set only when a non-blank third field is present.
                    Children.Add(new SearchNode { Label = f[0].Trim(), Index = index, IsSelected = f.Length > 2 && f[2].Trim() != "", Group = this });
                }
            }
        }
        /// <summary>
        /// 按图幅配置把图幅分成批次，每批为若干行，每行为若干图幅
        /// </summary>
        private List<List<List<ObjDat>>> SplitIntoPages(List<ObjDat> pages, PageConfig config, bool mergeCut, bool splitOnBreak)
        {
            var batches = new List<List<List<ObjDat>>>();
            var rows = new List<List<ObjDat>>();
            var cells = new List<ObjDat>();
            // Trace for a 2×3 layout with seven non-null pages: pages 1–3 form row 0 and pages 4–6
            // form row 1. That closes batch 1, and page 7 starts batch 2.
            for (var index = 0; index < pages.Count; index++)
            {
                var closeRow = false;
                var closeBatch = false;
                var page = pages[index];
                // A null page is a break marker. Without mergeCut it ends both the current row and
                // the batch. With mergeCut it ends only the row, and only if splitOnBreak is set.
                // Otherwise it is ignored.
                if (page == null)
                {
                    if (!mergeCut) //不是合并切割
                    {
                        closeRow = true;
                        closeBatch = true;
                    }
                    else if (splitOnBreak) //是合并切割,根据分割合并图幅
                    {
                        closeRow = true;
                    }

                }
                else
                {
                    // The cell is looked up before the page is added, so its position is (rows so
                    // far, cells so far).
                    var cell = config.GetPageCell(rows.Count, cells.Count);
                    page.tagPageCell = cell;
                    page.tagPage = config;
                    cells.Add(page);
                    var cellCount = cells.Count;
                    var rowCount = rows.Count;
                    var columnCount = config.列数(rowCount);
                    // The row closes once it reaches the column count of its layout row. A row
                    // index beyond the layout has 0 columns, so every page there closes its row at
                    // once.
                    if (cellCount >= columnCount)
                    {
                        closeRow = true;
                    }
                }
                // Empty rows are never stored, so repeated breaks do not create blank rows.
                if (closeRow && cells.Count != 0)
                {
                    rows.Add(cells);
                    cells = new List<ObjDat>();
                }
                // This check runs on every entry, including breaks, so a batch closes as soon as
                // it holds the layout's number of rows.
                if (rows.Count >= config.行数)
                {
                    closeBatch = true;
                }
                if (closeBatch && rows.Count != 0)
                {
                    batches.Add(rows);
                    rows = new List<List<ObjDat>>();
                }
            }
            // Pages still pending at the end are kept as a final, possibly partial, row and batch.
            if (cells.Count != 0)
            {
                rows.Add(cells);
            }
            if (rows.Count != 0)
            {
                batches.Add(rows);
            }
            return batches;
        }

        /// <summary>
        /// 返回图幅数据
        /// </summary>
        /// <param name="pages"></param>
        /// <param name="chunkSize"></param>
        /// <returns></returns>
        private List<List<ObjDat>> ChunkByCount(List<ObjDat> pages, int chunkSize)
        {
            var chunks = new List<List<ObjDat>>();
            var current = new List<ObjDat>();
            for (var index = 0; index < pages.Count; index++)
            {
                var page = pages[index];
                // Non-null pages are grouped into chunks of exactly chunkSize. If chunkSize is 0
                // or below, chunks end only at breaks.
                if (page != null)
                {
                    current.Add(page);
                    if (current.Count == chunkSize)
                    {
                        chunks.Add(current);
                        current = new List<ObjDat>();
                    }
                    continue;
                }
                // A break flushes the partial chunk and adds a null entry, so the break stays in
                // the result. Example with size 3: [a,b,null,c,d,e,f] gives [a,b], null, [c,d,e],
                // [f].
                if (current.Count != 0)
                {
                    chunks.Add(current);
                    current = new List<ObjDat>();
                }
                chunks.Add(null);
            }
            if (current.Count != 0)
            {
                chunks.Add(current);
            }
            return chunks;
        }

        private void AddPageLabels(List<List<List<ObjDat>>> batches)
        {
            // The overall count is taken up front so that every page can carry it.
            int total = batches.Sum(batch => batch.Sum(row => row.Count));
            int batchCount = batches.Count;
            var batchIndex = 0;
            int runningIndex = 0;
            for (int i = 0; i < batches.Count; i++)
            {
                batchIndex++;
                var batchTotal = batches[i].Sum(row => row.Count);
                for (int k = 0; k < batches[i].Count; k++)
                {
                    // Reset for each row, so this counter numbers pages within their row, starting
                    // at 1, not within their batch.
                    int cellIndex = 0;
                    for (int l = 0; l < batches[i][k].Count; l++)
                    {
                        cellIndex++;
                        runningIndex++;
                        // Each page gets six labels: its place in the row, the size of its batch,
                        // its overall 1-based position, the overall total, the 1-based batch
                        // number and the batch count.
                        batches[i][k][l].AddLab(Resources2.StringTable.GetString2(8014), cellIndex.ToString());
                        batches[i][k][l].AddLab(Resources2.StringTable.GetString2(8024), batchTotal.ToString());
                        batches[i][k][l].AddLab(Resources2.StringTable.GetString2(8034), runningIndex.ToString());
                        batches[i][k][l].AddLab(Resources2.StringTable.GetString2(8044), total.ToString());
                        batches[i][k][l].AddLab(Resources2.StringTable.GetString2(8054), batchIndex.ToString());
                        batches[i][k][l].AddLab(Resources2.StringTable.GetString2(8062), batchCount.ToString());
                    }
                }
            }

        }

        private List<Entity> MoveObjectsRelative(out Entity outerFrame, out Entity innerFrame, Point3d2 target, out List<Entity> movedCandidates, List<ObjDat> sourceObjs, out Dictionary<int, Entity> movedById)
        {
            outerFrame = null;
            innerFrame = null;
            movedCandidates = new List<Entity>();
            movedById = new Dictionary<int, Entity>();
            var moved = new List<Entity>();
            // The offset takes the outer frame's top-left corner onto the target. For example, a
            // target of (100, 50) and a corner of (20, 80) give an offset of (80, -30, 0).
            var offset = new Point3d2(target.x - tk_外.Version.box.TopLeftV3D.x, target.y - tk_外.Version.box.TopLeftV3D.y, 0d);
            foreach (var obj in tk_全部)
            {
                // Each object in tk_全部 is passed to MatrixOp.Move with the same offset. The
                // returned entities, not the originals, are collected.
                var movedEntity = MatrixOp.Move(obj.en, offset, true);
                // The frames are matched by ObjectId.OldId. If no object matches, the
                // corresponding out value stays null.
                if (obj.en.ObjectId.OldId == tk_外.en.ObjectId.OldId)
                {
                    outerFrame = movedEntity;
                }
                if (obj.en.ObjectId.OldId == tk_内.en.ObjectId.OldId)
                {
                    innerFrame = movedEntity;
                }
                // An object counts as a candidate only when it appears exactly once in
                // CandidateObjs.
                if (CandidateObjs.Where(t => t == obj).Count() == 1)
                {
                    movedCandidates.Add(movedEntity);
                }
                // Source objects are matched by entity reference. An entity listed zero times or
                // more than once in sourceObjs is left out of movedById.
                var matches = sourceObjs.Where(t => t.en == obj.en).ToList();

                if (matches.Count == 1)
                {
                    // Dictionary.Add throws if the same OldId is reached a second time.
                    movedById.Add(matches[0].en.ObjectId.OldId, movedEntity);
                }
                moved.Add(movedEntity);
            }
            return moved;
        }

        #endregion
    }
}
