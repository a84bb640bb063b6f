/*
 * Merges, unmerges and measures merged blocks of cells in the workbook held through the base
 * class, using the Excel interop object model. Each operation has an integer-sheet version that
 * does the interop work inside a try block. Overloads turn a sheet name (through
 * exb.Sheet.GetSheetNum) or a SheetCell into that number and delegate. Cells are addressed with y
 * as the row and x as the column, and failures come back as false or null rather than exceptions.
 */
using System;

namespace SuperExcel.ExcelCore
{
    public class Merger : ExcelExpBase
    {
        public Merger(ExcelOpNav exb):base(exb)
        {

        }

        /// <summary>
        /// 合并单元格
        /// </summary>
        public bool MergerCell(int sheetNum, Cell starCell, Cell endCell)
        {
            try
            {
                // Interop worksheet indexes start at 1, so sheetNum must be 1-based.
                Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];

                // Clearing every cell but the top-left one first stops Excel from prompting about
                // discarding data when merging. The top-left cell keeps its formula or value; text
                // in the other cells of the block is lost.
                for (int a = starCell.y; a <= endCell.y; a++)
                    for (int b = starCell.x; b <= endCell.x; b++)
                        if (a != starCell.y || b != starCell.x)
                            sheet.Cells[a, b] = "";

                // Type.Missing leaves the Across argument at its default, so the whole rectangle
                // becomes one merged cell rather than one per row.
                sheet.get_Range(sheet.Cells[starCell.y, starCell.x], sheet.Cells[endCell.y, endCell.x]).Merge(Type.Missing);
                return true;
            }
            catch
            {
                // Any interop error, including a bad sheet number, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// 合并单元格
        /// </summary>
        public bool MergerCell(string sheetName, Cell starCell, Cell endCell)
        {
            return MergerCell(exb.Sheet.GetSheetNum(sheetName), starCell, endCell);
        }

        /// <summary>
        /// 取消合并单元格
        /// </summary>
        public bool MergerCellCancel(int sheetNum, Cell cell)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
                // Unmerging any cell of a merged block splits the whole block in Excel, so cell
                // need not be the top-left corner. The method reports success whenever the call
                // does not throw.
                sheet.get_Range(sheet.Cells[cell.y, cell.x], sheet.Cells[cell.y, cell.x]).UnMerge();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取消合并单元格
        /// </summary>
        public bool MergerCellCancel(string sheetName, Cell cell)
        {
            return MergerCellCancel(exb.Sheet.GetSheetNum(sheetName), cell);
        }

        /// <summary>
        /// 取消合并单元格
        /// </summary>
        public bool MergerCellCancel(SheetCell sheetCell)
        {
            // A null SheetCell is answered with false without touching the workbook.
            if (sheetCell != null) { return MergerCellCancel(sheetCell.sheetNum, sheetCell.cell); }
            return false;
        }

        /// <summary>
        /// 获取两并单元格范围
        /// </summary>
        public CellRange GetMergerRange(int sheetNum, Cell cell)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
                Microsoft.Office.Interop.Excel.Range range = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[cell.y, cell.x];
                // MergeArea widens the single cell to the merged block that contains it, or stays
                // that one cell when it is not merged.
                range = range.MergeArea;
                Cell cellS, cellE;
                if (range.Rows.Count == 1 && range.Columns.Count == 1) //如果不是合并单元格，合并的列数或行数将会是1
                    return null;

                // Cell takes the column first and the row second, matching x and y.
                cellS = new Cell(range.Column, range.Row);
                // The far corner is start plus size minus one: a block at column 2, row 3 that
                // spans 3 columns and 2 rows ends at column 4, row 4.
                cellE = new Cell(range.Column + range.Columns.Count - 1, range.Row + range.Rows.Count - 1);
                return new CellRange(sheetNum, cellS, cellE);
            }
            catch
            {
                // Interop failures, such as an invalid sheet number or cell position, give null,
                // the same result as an unmerged cell.
                return null;
            }
        }

        /// <summary>
        /// 获取两并单元格范围
        /// </summary>
        public CellRange GetMergerRange(string sheetName, Cell cell)
        {
            return GetMergerRange(exb.Sheet.GetSheetNum(sheetName), cell);
        }

        /// <summary>
        /// 获取两并单元格范围
        /// </summary>
        public CellRange GetMergerRange(SheetCell sheetCell)
        {
            return GetMergerRange(sheetCell.sheetNum, sheetCell.cell);
        }
    }
}
