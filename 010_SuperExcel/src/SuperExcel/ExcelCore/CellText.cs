/*
 * Reads and writes cell text in an Excel workbook through the Interop API, mapping any cell inside
 * a merged block to the block's top-left cell. The name-based and SheetCell overloads reduce to a
 * sheet number and a Cell, then pass to GetCellText(int, Cell) or SetCellText(int, Cell, string).
 * WhileCell walks a fixed block of cells on every sheet and hands each cell's text to a callback.
 * CellRe builds on the getters and setters to replace a code string in a cell. Cells are indexed
 * as [cell.y, cell.x], so y is the row and x the column.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace SuperExcel.ExcelCore
{
    public partial class CellText : ExcelExpBase
    {
        public CellText(ExcelOpNav exb) : base(exb)
        {
        }

        public Range GetRange(SheetCell sheetCell)
        {
            return this.GetRange(sheetCell.sheetNum, sheetCell.cell);
        }

        /// <summary>
        /// For an unmerged cell, MergeArea is just that cell (1x1), so the cell itself is returned.
        /// Otherwise the block's top-left cell is returned: x=3, y=5 inside a merge B4:D6 gives row
        /// 4, column 2.
        /// </summary>
        public Range GetRange(int sheetNum, Cell cell)
        {
            Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
            Range range = ((Range)worksheet.Cells[cell.y, cell.x]).MergeArea;
            if (range.Rows.Count == 1 && range.Columns.Count == 1)
            {
                return (Range)worksheet.Cells[cell.y, cell.x];
            }
            return (Range)worksheet.Cells[range.Row, range.Column];
        }

        /// <summary>
        /// Uses the same merge mapping as GetRange. Text is the cell's displayed, formatted text,
        /// not its raw value.
        /// </summary>
        public string GetCellText(int sheetNum, Cell cell)
        {
            Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
            Range range = ((Range)worksheet.Cells[cell.y, cell.x]).MergeArea;
            if (range.Rows.Count == 1 && range.Columns.Count == 1)
            {
                return ((Range)worksheet.Cells[cell.y, cell.x]).Text.ToString();
            }
            return ((Range)worksheet.Cells[range.Row, range.Column]).Text.ToString();
        }

        public delegate void FuncellCpu(SheetCell sheetCell, string cellText);

        public void WhileCell(FuncellCpu funcellCpu)
        {
            for (int i = 1; i <= wb.Worksheets.Count; i++)
            {
                Worksheet worksheet = (Worksheet)wb.Worksheets[i];
                // Cell(j, k) makes j the column and k the row, so each sheet visits columns 1 to
                // 14 and rows 1 to 25. That is 350 callbacks per sheet. Every cell of a merged
                // block reports the block's shared text.
                for (int j = 1; j < 15; j++)
                {
                    for (int k = 1; k < 26; k++)
                    {
                        SheetCell cell = new SheetCell(i, new Cell(j, k));
                        funcellCpu(cell, exb.CellText.GetCellText(cell));
                    }
                }
            }
        }

        /// <summary>
        /// An exact match is overwritten whole. Text that does not contain code is left unwritten
        /// and returns false. Otherwise every occurrence is replaced: "Total {n}" with code "{n}"
        /// and text "5" becomes "Total 5". True means a write was issued, because SetCellText's own
        /// result is ignored.
        /// </summary>
        public bool CellRe(SheetCell r, string cellText, string code, string text)
        {
            if (cellText == code)
            {
                exb.CellText.SetCellText(r, text);
                return true;
            }
            if (cellText.IndexOf(code) == -1)
            {
                return false;
            }
            exb.CellText.SetCellText(r, cellText.Replace(code, text));
            return true;
        }

        public bool CellRe(SheetCell r, string code, string text)
        {
            string cellText = exb.CellText.GetCellText(r);
            return this.CellRe(r, cellText, code, text);
        }

        public string GetCellText(string sheetName, Cell cell)
        {
            return this.GetCellText(base.exb.Sheet.GetSheetNum(sheetName), cell);
        }

        public string GetCellText(string sheetName, int x, int y)
        {
            Cell cell = new Cell(x, y);
            return this.GetCellText(base.exb.Sheet.GetSheetNum(sheetName), cell);
        }

        public string GetCellText(int sheetName, int x, int y)
        {
            Cell cell = new Cell(x, y);
            return this.GetCellText(sheetName, cell);
        }

        /// <summary>
        /// A null SheetCell yields an empty string rather than an exception.
        /// </summary>
        public string GetCellText(SheetCell sheetCell)
        {
            if (sheetCell == null)
            {
                return "";
            }
            return this.GetCellText(sheetCell.sheetNum, sheetCell.cell);
        }

        /// <summary>
        /// Writes to the merge block's top-left cell, the same cell the getters read. Any Interop
        /// error, such as a bad sheet index, is caught and reported as false.
        /// </summary>
        public bool SetCellText(int sheetNum, Cell cell, string text)
        {
            try
            {
                Worksheet worksheet = (Worksheet)wb.Worksheets[sheetNum];
                Range range = ((Range)worksheet.Cells[cell.y, cell.x]).MergeArea;
                if (range.Rows.Count == 1 && range.Columns.Count == 1)
                {
                    worksheet.Cells[cell.y, cell.x] = text;
                }
                else
                {
                    worksheet.Cells[range.Row, range.Column] = text;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// -1 is the not-found value that GetSheetNum is checked against in the name overload. The
        /// sheet is activated first so Show acts on the sheet being viewed. Arguments go in as (y,
        /// x), row then column.
        /// </summary>
        public bool ShowCell(int sheet, int x, int y)
        {
            try
            {
                if (sheet == -1)
                {
                    return false;
                }
                Worksheet worksheet = (Worksheet)wb.Worksheets[sheet];
                worksheet.Activate();
                ((Range)worksheet.Cells[y, x]).Show();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ShowCell(string sheetName, int x, int y)
        {
            try
            {
                int sheetIndex = base.exb.Sheet.GetSheetNum(sheetName);
                if (sheetIndex == -1)
                {
                    return false;
                }
                Worksheet worksheet = (Worksheet)base.wb.Worksheets[sheetIndex];
                worksheet.Activate();
                ((Range)worksheet.Cells[y, x]).Show();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The sheet number from the name lookup is passed on unchecked. A failed lookup therefore
        /// reaches the int overload's catch and comes back as false.
        /// </summary>
        public bool SetCellText(string sheetName, Cell cell, string text)
        {
            return this.SetCellText(base.exb.Sheet.GetSheetNum(sheetName), cell, text);
        }

        public bool SetCellText(string sheetName, int x, int y, string text)
        {
            Cell cell = new Cell(x, y);
            return this.SetCellText(base.exb.Sheet.GetSheetNum(sheetName), cell, text);
        }

        /// <summary>
        /// A null SheetCell returns false without touching the workbook.
        /// </summary>
        public bool SetCellText(SheetCell sheetCell, string text)
        {
            if (sheetCell == null)
            {
                return false;
            }
            return this.SetCellText(sheetCell.sheetNum, sheetCell.cell, text);
        }
    }
}
