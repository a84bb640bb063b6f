/*
 * Reads and writes cell text in the workbook's worksheets, sending any cell inside a merged area
 * to that area's top-left cell, where Excel keeps the merged value. Overloads taking a sheet name,
 * coordinates or a SheetCell all pass through to the numeric-sheet versions, and sheet names are
 * resolved through exb.Sheet. WhileCell feeds a fixed block of every sheet to a callback, and
 * CellRe finds and replaces a code inside one cell's text.
 */
using System;
using Microsoft.Office.Interop.Excel; using System.Drawing; using Core.SYS;
using Core.Tool;
namespace SuperExcel.ExcelCore
{
    public class CellText : ExcelExpBase
    {
        public CellText(ExcelOpNav exb)
            : base(exb)
        {

        }

        public Range GetRange(SheetCell sheetCell)
        {
            return this.GetRange(sheetCell.sheetNum, sheetCell.cell);
        }
        public Range GetRange(int sheetNum, Cell cell)
        {
            Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];//sheet 不封装，w,c都封装。
            Range cr;

            // Cells is indexed row first, so cell.y is the row and cell.x the column; the
            // MergeArea of an unmerged cell is just that cell.
            cr = sheet.Cells[cell.y, cell.x].MergeArea;
            if (cr.Rows.Count == 1 && cr.Columns.Count == 1)
            {
                return sheet.Cells[cell.y, cell.x];
            }

            // For a merge covering C2:E4, a request for D3 resolves to C2.
            Range rc = sheet.Cells[cr.Row, cr.Column];
            return rc;
        }
        public string GetCellText(int sheetNum, Cell cell)
        {
            Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
            Range rangecurrent = sheet.Cells[cell.y, cell.x].MergeArea;
            if (rangecurrent.Rows.Count == 1 && rangecurrent.Columns.Count == 1)
            {

                Range range1 = sheet.Cells[cell.y, cell.x];
                // Text gives the displayed, formatted string rather than the raw value.
                return (range1.Text.ToString());
            }


            string s3 = ((Range)sheet.Cells[rangecurrent.Row, rangecurrent.Column]).Text.ToString();
            return (s3);
        }
        public delegate void FuncellCpu(SheetCell sheetCell,string cellText);

        public void WhileCell(FuncellCpu funcellCpu)
        {
            for (int i = 1; i <= wb.Worksheets.Count; i++)
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[i];
                // Only columns 1–14 and rows 1–25 are visited on each sheet, giving 350 callbacks
                // per worksheet.
                for (int x = 1; x < 15; x++)
                {
                    for (int y = 1; y < 26; y++)
                    {
                        SheetCell sheetCell = new SheetCell(i, new Cell(x, y));
                        funcellCpu(sheetCell, exb.CellText.GetCellText(sheetCell));
                    }
                }
            }
        }
        public bool CellRe(SheetCell r, string code,string text)
        {
            string cellText=exb.CellText.GetCellText(r);
            return this.CellRe(r,cellText,code, text);
        }
        public bool CellRe(SheetCell r,string cellText, string code, string text)
        {
            // An exact match replaces the whole cell content directly.
            if (cellText == code)//2017/6/14 整中替换
            {
                exb.CellText.SetCellText(r, text);
                return true;
            }
            // Otherwise every occurrence is replaced: for "A{x}B" with code "{x}" and text "1",
            // the cell becomes "A1B". A false result means nothing was written.
            int y = cellText.IndexOf(code);
            if (y == -1)
            {
                return false;
            }
            ((CellText)exb.CellText).SetCellText(r, cellText.Replace(code, text));
            return true;
        }

        public string GetCellText(string sheetName, Cell cell)
        {
            return GetCellText(exb.Sheet.GetSheetNum(sheetName),cell);
        }
        public string GetCellText(string sheetName,int x,int y)
        {
            Cell cell = new Cell(x,y);
            return GetCellText(exb.Sheet.GetSheetNum(sheetName),cell);
        }
        public string GetCellText(SheetCell sheetCell)
        {
            // A null SheetCell yields an empty string instead of throwing.
            if (sheetCell == null) return "";
            return this.GetCellText(sheetCell.sheetNum, sheetCell.cell);
        }
        public bool SetCellText(int sheetNum,Cell cell,string text)
        {
            try
            {
                Worksheet sheet = (Worksheet)wb.Worksheets[sheetNum];
                // Writes go to the merge area's top-left cell, since that is the cell the getters
                // read back.
                Range range = sheet.Cells[cell.y, cell.x].MergeArea;

                if (range.Rows.Count == 1 && range.Columns.Count == 1)
                {
                    sheet.Cells[cell.y, cell.x] = text;
                }
                else
                {
                    sheet.Cells[range.Row, range.Column] = text;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool SetCellText(string sheetName, Cell cell, string text)
        {
            return this.SetCellText(exb.Sheet.GetSheetNum(sheetName), cell, text);
        }
        public bool SetCellText(string sheetName,int x,int y,string text)
        {
            Cell cell = new Cell(x,y);
            return this.SetCellText((exb.Sheet.GetSheetNum(sheetName)),cell,text);
        }
        public bool SetCellText(SheetCell sheetCell, string text)
        {
            if (sheetCell == null) return false;
            return this.SetCellText(sheetCell.sheetNum, sheetCell.cell, text);
        }
    }
}
