/*
 * Merges, unmerges and finds merged areas on the worksheets of the workbook wb inherited from
 * ExcelExpBase, addressing cells through Excel interop as Cells[row, column] with Cell.y as the
 * row and Cell.x as the column. Overloads that take a sheet name look up the number with
 * exb.Sheet.GetSheetNum and hand it to the numbered overload. Interop failures are caught and
 * turned into false or null.
 */
using System;
using Microsoft.Office.Interop.Excel;
using AspComm;
namespace SuperExcel.ExcelCore
{
    public class Merger : ExcelExpBase
    {
        public Merger(ExcelOpNav exb):base(exb)
        {
        }


        /// <summary>
        /// Reads the top-left cell's formula, clears every cell in the rectangle, writes the
        /// formula back, then merges, so the merged area holds only the top-left content.
        /// </summary>
        public bool MergerCell(int sheetNum, Cell starCell, Cell endCell)
        {
            try
            {
                Worksheet wk_insert_to = (Worksheet)((_Workbook)wb).Worksheets[sheetNum];
                string value = null;
                // Keeps the formula or raw value of the top-left cell, not its displayed text.
                value = ((Range)((_Worksheet)wk_insert_to).Cells[starCell.y, starCell.x]).Formula.ToString();
                // Start (x=2, y=3) to end (x=4, y=5) clears rows 3–5 in columns 2–4, nine cells;
                // if the start lies past the end, nothing is cleared but the merge is still
                // attempted.
                for (int y = starCell.y; y <= endCell.y; y++)
                    for (int x = starCell.x; x <= endCell.x; x++)
                        ((Range)wk_insert_to.Cells)[y, x] = "";
                ((Range)((_Worksheet)wk_insert_to).Cells[starCell.y, starCell.x]).Formula = value;
                ((Range)((_Worksheet)wk_insert_to).get_Range(((_Worksheet)wk_insert_to).Cells[starCell.y, starCell.x], ((_Worksheet)wk_insert_to).Cells[endCell.y, endCell.x])).Merge(System.Type.Missing);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool MergerCell(string sheetName, Cell starCell, Cell endCell)
        {
            return MergerCell(exb.Sheet.GetSheetNum(sheetName), starCell, endCell);
        }
        /// <summary>
        /// The range passed to UnMerge is just the given cell; any interop error gives false.
        /// </summary>
        public bool MergerCellCancel(int sheetNum,Cell cell)
        {
            try
            {
                Worksheet wk_insert_to = (Worksheet)((_Workbook)wb).Worksheets[sheetNum];
                ((Range)((_Worksheet)wk_insert_to).get_Range(wk_insert_to.Cells[cell.y, cell.x], wk_insert_to.Cells[cell.y, cell.x])).UnMerge();
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool MergerCellCancel(string sheetName, Cell cell)
        {
            return MergerCellCancel(exb.Sheet.GetSheetNum(sheetName), cell);
        }

        /// <summary>
        /// Returns false when sheetCell is null or the unmerge fails.
        /// </summary>
        public bool MergerCellCancel(SheetCell sheetCell)
        {
            if (sheetCell != null)
                return MergerCellCancel(sheetCell.sheetNum, sheetCell.cell);
            return false;
        }
        /// <summary>
        /// 单元格是否合并，是者返回该合并区域。不是者返回空
        /// </summary>
        public CellRange GetMergerRange(int sheetNum, Cell cell)
        {
            try
            {
                Worksheet wk = (Worksheet)((_Workbook)wb).Worksheets[sheetNum];
                // MergeArea is the merged block containing the cell, or the cell alone when it is
                // not merged.
                Range mergerRange = ((Range)((_Worksheet)wk).Cells[cell.y, cell.x]).MergeArea;
                Cell startCell = null;
                Cell endCell = null;
                // A 1×1 area means the cell is not merged, so null is returned. Otherwise, an area
                // starting at column 2, row 3 that spans 3 columns and 2 rows ends at column
                // 2+3-1=4, row 3+2-1=4.
                switch (mergerRange.Columns.Count == 1 && mergerRange.Rows.Count == 1)
                {
                    case true:
                        return null;
                    default:
                        startCell = new Cell(mergerRange.Column, mergerRange.Row);
                        endCell = new Cell(mergerRange.Column + mergerRange.Columns.Count - 1, mergerRange.Row + mergerRange.Rows.Count - 1);
                        break;
                }
                return new CellRange(sheetNum, startCell, endCell);
            }
            catch
            {
                return null;
            }
        }
        public CellRange GetMergerRange(string sheetName, Cell cell)
        {
            return GetMergerRange(exb.Sheet.GetSheetNum(sheetName), cell);
        }
        public CellRange GetMergerRange(SheetCell sheetCell)
        {
            // The sheetCell argument is read before any call into Excel is made.
            return GetMergerRange(sheetCell.sheetNum, sheetCell.cell);
        }
    }
}
