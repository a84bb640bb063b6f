/*
 * Locates, merges and unmerges cells in HSSF workbooks through NPOI, turning the 1-based
 * column/row (x, y) positions used by callers into NPOI's 0-based indexes. GetCell either resolves
 * a position to the top-left cell of its merged area (FindCell, then GetMergeTopCell, then
 * LocateCell) or takes the exact cell, and wraps the result in a CellObj that carries the merge
 * span. Merged-area lookups rebuild the sheet's region array through GetMergedRegions on every
 * call and scan it in order. While walks every row and cell of every sheet and folds the positions
 * of one merged area into a single CellObj before calling the delegate. All sheet access goes
 * through the shared np object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using SuperExcel.ExcelCore;
using NPOI.HSSF.Util;

using SuperExcel;
namespace Sky.Script
{
    public partial class CellOp : NpBase
    {
        public CellOp(NxOp np) : base(np) { }

        /// <summary>
        /// 边框信息
        /// </summary>
        public class BorDat
        {
            public BorderStyle bs;
            public short color;
        }

        /// <summary>
        ///  获取工作簿上指定位置的单元格信息
        /// </summary>
        /// <param name="par">单元格位置信息</param>
        /// <param name="MergerTop">如果为True 则自动返回合并环境下的顶</param>
        /// <param name="isCreate">如果为True,如果指定的位置，不存在单元格信息则创建一个</param>
        public CellObj GetCell(SheetCellPar par,  Boolean MergerTop=true , bool isCreate=true)
        {

            // Any exception raised during the lookup is swallowed and turned into null, so callers
            // must check the result for null.
            try
            {
                HSSFCell l_cell = null;
                if (MergerTop)
                {
                    // With MergerTop, any position inside a merged area resolves to that area's
                    // top-left cell instead of the cell at the exact position.
                    l_cell = FindCell(par.SheetNum(np), par.x, par.y, isCreate);
                }
                else
                {
                    l_cell = LocateCell(par.SheetNum(np), par.x, par.y, isCreate);
                }
                if (l_cell == null) return null;
                // The coordinates come from the resolved cell, not from par, converted back to
                // 1-based. For example, par C5 inside the merged area B4:D6 gives x=2 and y=4.
                SheetCellPar l_par = new SheetCellPar( l_cell.Sheet.SheetName, l_cell.ColumnIndex + 1, l_cell.RowIndex + 1);
                CellRangeAddress l_merge =FindMergedRegion(np.sheet.NameToNum(l_cell.Sheet.SheetName), l_par.x, l_par.y);
                if (l_merge != null)
                {
                    l_par.x = l_cell.ColumnIndex + 1;
                    l_par.y = l_cell.RowIndex + 1;
                    // The spans count cells inclusively. For B4:D6, FirstColumn 1 and LastColumn 3
                    // give Xrange 3, and rows 3..5 give Yrange 3.
                    l_par.Xrange = l_merge.LastColumn - l_merge.FirstColumn + 1;
                    l_par.Yrange = l_merge.LastRow - l_merge.FirstRow + 1;
                }
                return new CellObj(l_par, l_cell, np);
            }
            catch (Exception) { return null; }
        }


        /// <summary>
        /// 若指定的单元格处于合并区域,则取消该合并区域
        /// </summary>
        /// <param name="par">单元格位置信息</param>
        /// <returns>取消了合并则返回True</returns>
        public bool CanMergerCell(SheetCellPar par)
        {
            // Returns false when the position is not in a merged area, so nothing changes.
            return CancelMerge(par.SheetNum(np), par.x, par.y);
        }

        /// <summary>
        /// 合并指定的单元格
        /// </summary>
        /// <param name="par">单元格位置信息</param>
        /// <returns>如果合并失败则返回0</returns>
        public int MergerCell(SheetCellPar par)
        {
          // Turns the origin and span into an inclusive end corner. For example, x=2 with Xrange=3
          // gives x2=4.
          return  MergeRegion( par.SheetNum(np), par.x, par.y, par.x + par.Xrange - 1, par.y + par.Yrange - 1);
        }

        /// <summary>
        /// 用于单遍历工作簿所有单元格的方法，遍历时将调用委托
        /// </summary>
        /// <param name="cpu">对每个单元格对象的操作</param>
           public void While(WhileCPU cpu)
        {
            // Cells are first collected for all sheets; the delegate runs only after the scan and
            // deduplication.
            List<CellObj> l_list = new List<CellObj>();
            for (int i = 1; i <= np.sheet.SheetCout; i++)
            {    
                // 循环工作簿
                HSSFSheet l_sheet = np.sheet.GetSheet(i);
                 // 获取行数 从第零行开始
                for (int m = l_sheet.FirstRowNum; m <= l_sheet.LastRowNum; m++)
                {
                    // 获取单元数
                    IRow l_row = l_sheet.GetRow(m);
                    // Rows that were never created come back as null and are skipped.
                    if (l_row == null) continue;
                    // An empty row reports FirstCellNum -1, so n+1 is 0, which the 1-based guards
                    // reject. GetCell then returns null, and the position is not added.
                    for (int n = l_row.FirstCellNum; n <= l_row.LastCellNum; n++)
                    {

                        SheetCellPar pa = new SheetCellPar( np.sheet.NumToName(i), n + 1, (m + 1));
                        // MergerTop is true, so every position inside a merged area maps to the
                        // same top-left HSSFCell. The Distinct call below keeps one CellObj per
                        // underlying cell. isCreate is false, so positions with no cell object
                        // yield null and create nothing.
                        CellObj t = GetCell(pa, true, false);
                        if(t!=null)l_list.Add(t);
                    }
                }
            }
            // 去除重复的单元格
            l_list = DelSame.Distinct_ExcelOp<CellObj, HSSFCell>(l_list, t => t.Cell).ToList();
            foreach (CellObj t in l_list)
            {
                // The delegate sees the deduplicated list built before it runs, so changes it
                // makes to the workbook do not alter which cells are visited.
                cpu(t);
            }
        }

          /// <summary>
          /// 获取工作簿中所有的单元格对象
          /// </summary>
          /// <returns></returns>
          public List<CellObj> GetAllCell()
        {
            List<CellObj> l_CellObjs=new List<CellObj> ();
            // Collects each CellObj that While passes, in While's order.
            While(delegate (CellObj  t)  {  l_CellObjs .Add (t)  ; });
            return l_CellObjs;
        }
          
        /// <summary>
        /// 以你输入的来定位,如果处于合并区域则返回其顶的单元格
        /// </summary>
        /// <param name="sheetNum">sheet编号</param>
        /// <param name="x">从第1开始</param>
        /// <param name="y">从第1开始</param>
        /// <param name="isCreate">是否创建</param>
        /// <returns></returns>
        HSSFCell FindCell(int sheetNum, int x, int y, bool isCreate = true)
        {
            // Tries the merged-area lookup first. Only a position outside every merged area falls
            // back to the cell at the exact position.
            HSSFCell l_cell = GetMergeTopCell(sheetNum, x, y, isCreate);
            if (l_cell != null) return l_cell;
            l_cell = LocateCell(sheetNum, x, y, isCreate);
            return l_cell;
        }
        /// <summary>
        /// 定位
        /// </summary> 
        /// <param name="sheetNum">sheet编号</param>
        /// <param name="x">从第1开始</param>
        /// <param name="y">从第1开始</param>
        /// <param name="isCreate">是否创建</param>
        /// <returns></returns>
        HSSFCell LocateCell(int sheetNum, int x, int y, bool isCreate = true)
        {
            ISheet l_sheet;
            IRow l_row;

            // Positions are 1-based, and zero or negative values return null before any sheet
            // access.
            if (sheetNum < 1 || x < 1 || y < 1) return null;

            l_sheet = np.sheet.GetSheet(sheetNum);
            x = x - 1;
            y = y - 1;
            l_row = l_sheet.GetRow(y);
            // A missing row is created whenever it is absent, independent of isCreate. Only the
            // creation of the cell itself follows the flag.
            if (l_row == null) l_row = l_sheet.CreateRow(y);
            ICell result = l_row.GetCell(x);
            if (result == null && isCreate) result = l_row.CreateCell(x);
            // When the cell is missing and isCreate is false, null passes through the cast
            // unchanged.
            return (HSSFCell)result;
        }

        /// <summary>
        /// 合并单元格 失败返回0 
        /// 公式的问题可能导致数据是高于一行1列，而 而本方法只能处理这样的数据格式，所以请注意，处理坐标
        /// 
        /// </summary>
        /// <param name="sheetNum"> sheet编号</param>
        /// <param name="x1">   1 开始点 X</param>
        /// <param name="y1">   1 开始点 Y</param>
        /// <param name="x2">   1 结束点 X</param>
        /// <param name="y2">   1 结束点 Y</param>
        /// <returns></returns>
        int MergeRegion(int sheetNum, int x1, int y1, int x2, int y2)
        {
            // Returns 0 for any non-positive coordinate without touching the sheet.
            if (sheetNum < 1 || x1 < 1 || y1 < 1 || x2 < 1 || y2 < 1) return 0;

            //创建单元格
            for (int i = x1; i <= x2; i++)
            {
                for (int j = y1; j <= y2; j++)
                {
                    // Every cell in the rectangle is created first, so the style loop below has a
                    // cell object at each position.
                    FindCell(sheetNum, i, j, true);
                }
            }

            // The region is built with 0-based indexes. Note that the CellRangeAddress constructor
            // takes rows before columns: (firstRow, lastRow, firstCol, lastCol).
            x1--;
            y1--;
            x2--;
            y2--;

            CellRangeAddress region = new CellRangeAddress(y1, y2, x1, x2);
            //获取样式,左上的格子
            CellObj Cell = np.cell.GetCell(new SheetCellPar(sheetNum, x1 + 1, y1 + 1), true, true);
            HSSFSheet Hs = np.sheet.GetSheet(sheetNum);

            // The value NPOI returns here is also the method's result.
            int outi = Hs.AddMergedRegion(region);

            // 设置边框属性
            ICellStyle s = Cell.Cell.CellStyle;
            // The border sides and colors of the top-left cell are drawn on the outer edge of the
            // merged area.
            Hs.SetBorderTopOfRegion(region, s.BorderTop, s.TopBorderColor);
            Hs.SetBorderBottomOfRegion(region, s.BorderBottom, s.BottomBorderColor);
            Hs.SetBorderLeftOfRegion(region, s.BorderLeft, s.LeftBorderColor);
            Hs.SetBorderRightOfRegion(region, s.BorderRight, s.RightBorderColor);

            //应用样式
            for (int k = region.FirstRow; k <= region.LastRow; k++)
            {
                IRow l_row = HSSFCellUtil.GetRow(k, Hs);
                for (int t = region.FirstColumn; t <= region.LastColumn; t++)
                {
                    // Every cell in the area gets the same style object, so the whole area shares
                    // the top-left cell's formatting.
                    HSSFCellUtil.GetCell(l_row, t).CellStyle = s;
                }
            }

            return outi;
        }

        /// <summary>
        /// 取消合并指定的单元格 返回 False 为没有发生取消 True 为取消了合并
        /// </summary>
        /// <param name="sheetNum">表编号</param>
        /// <param name="x">列</param>
        /// <param name="y">行</param>
        bool CancelMerge(int sheetNum, int x, int y)
        {
            // 判断该部分是否是合并区域
            if (!((ICell)FindCell(sheetNum, x, y, true)).IsMergedCell) return false;

            // The IsMergedCell check above goes through FindCell with isCreate true, so it creates
            // the cell at that position if it is missing.
            ISheet l_sheet = np.sheet.GetSheet(sheetNum);
            if (l_sheet == null) return false;

            // The index is the region's position in the sheet's merged-region list, which is the
            // form RemoveMergedRegion expects.
            int l_index = FindMergedRegionIndex(sheetNum, x, y);
            if (l_index == -1) return false;
            //并且删除
            l_sheet.RemoveMergedRegion(l_index);
            return true;
        }
  


        /// <summary>
        /// 输入一组列行查找并返回其所在的合并区域，没有返回Null
        /// </summary>
        /// <param name="sheetNum">sheet编号</param>
        /// <param name="x">从第1开始</param>
        /// <param name="y">从第1开始</param>
        /// <returns></returns>
        CellRangeAddress FindMergedRegion(int sheetNum, int x, int y)
        {
            // Converts the 1-based input to 0-based before comparing against region bounds.
            if (x < 1 || y < 1) return null;
            x--;
            y--;

            CellRangeAddress[] l_all = GetMergedRegions(sheetNum);
            if (l_all == null) return null;
            for (int i = 0; i < l_all.Length; i++)
            {
                CellRangeAddress cellRangeAddress = l_all[i];
                // Bounds are inclusive on all four sides. When regions overlap, the first one in
                // the sheet's list wins.
                if (y >= cellRangeAddress.FirstRow && y <= cellRangeAddress.LastRow && x >= cellRangeAddress.FirstColumn && x <= cellRangeAddress.LastColumn)
                {
                    return cellRangeAddress;
                }
            }
            return null;
        }


        /// <summary>
        /// 输入一组列行查找并返回其基于的合并域的编号,没有返回-1
        /// </summary>
        /// <param name="sheetNum">sheet编号</param>
        /// <param name="x">从第1开始</param>
        /// <param name="y">从第1开始</param>
        int FindMergedRegionIndex(int sheetNum, int x, int y)
        {
            CellRangeAddress[] l_all;
            CellRangeAddress cellRangeAddress;

            if (x < 1 || y < 1) return -1;
            x--;
            y--;

            l_all = GetMergedRegions(sheetNum);
            // The regions are scanned in sheet order, so the returned index matches NPOI's
            // numbering of merged regions.
            for (int i = 0; i < l_all.Length; i++)
            {
                cellRangeAddress = l_all[i];
                if (y < cellRangeAddress.FirstRow || y > cellRangeAddress.LastRow) continue;
                if (x < cellRangeAddress.FirstColumn || x > cellRangeAddress.LastColumn) continue;
                return i;
            }
            return -1;
        }

        /// <summary>
        /// 获取指定位置的单元格,如果这个位置处于合并状态,将返回其顶行单元格
        /// </summary>
        /// <param name="sheetNum">sheet编号</param>
        /// <param name="x">从第1开始</param>
        /// <param name="y">从第1开始</param>
        /// <param name="isCreate">是否创建</param>
        /// <returns></returns>
        HSSFCell GetMergeTopCell(int sheetNum, int x, int y, bool isCreate=true)
        {
            CellRangeAddress cellRangeAddress;
            cellRangeAddress = FindMergedRegion(sheetNum, x, y);
            // The region's 0-based top-left corner is converted back to 1-based for LocateCell.
            // For region B4:D6 that is (2, 4).
            if (cellRangeAddress != null) return LocateCell(sheetNum, cellRangeAddress.FirstColumn + 1, cellRangeAddress.FirstRow + 1, isCreate);
            return null;
        }

        /// <summary>
        ///  获取指定Sheet中所有的合并单元格对象
        /// </summary>
        /// <param name="sheetNum">sheet编号</param>
        /// <returns>合并域集合</returns>
        CellRangeAddress[] GetMergedRegions(int sheetNum)
        {
            ISheet l_sheet;
            CellRangeAddress[] _all;

            l_sheet = np.sheet.GetSheet(sheetNum);
            if (l_sheet == null)
            {
                return null;
            }
            // With no merged regions the array is empty, so callers' loops simply do not run.
            _all = new CellRangeAddress[l_sheet.NumMergedRegions];
            for (int i = 0; i < l_sheet.NumMergedRegions; i++)
            {
                _all[i] = l_sheet.GetMergedRegion(i);
            }
            return _all;
        }
    }
    /// <summary>
    /// 遍历单元格时对每个单元格的操作
    /// </summary>
    public delegate void WhileCPU(CellObj t);
}
