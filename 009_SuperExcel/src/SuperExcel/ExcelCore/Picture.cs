/*
 * Places image files onto worksheets of the workbook held by the base class, and reports where a
 * cell sits on its sheet. A picture is anchored at a cell's top-left Left/Top point or at explicit
 * coordinates. The sheet-name and SheetCell overloads resolve a sheet number and delegate to the
 * number-based versions. Insert methods return false on failure, while GetCellXY lets exceptions
 * propagate.
 */
namespace SuperExcel.ExcelCore
{
    using System;
    using System.Drawing;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;

    public class Picture : ExcelExpBase
    {
        public Picture(ExcelOpNav exb)
            : base(exb)
        {
        }

        public bool InsertPicture(int sheetNum, Cell cell, string picFile, float width, float height)
        {
            try
            {
                Worksheet sheet = (Worksheet)((_Workbook)this.wb).Worksheets[sheetNum];
                // Cells is indexed row first, so cell.y is the row and cell.x the column; with
                // Excel's 1-based indexing, x = 2 and y = 3 address B3.
                Range range = (Range)sheet.Cells[cell.y, cell.x];
                float x = Convert.ToSingle((object)range.Left);
                float y = Convert.ToSingle((object)range.Top);
                // LinkToFile is false and SaveWithDocument is true, so the image is embedded in
                // the workbook rather than linked to picFile; width and height are in points.
                sheet.Shapes.AddPicture(picFile, MsoTriState.msoFalse, MsoTriState.msoTrue, x, y, width, height);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool InsertPicture(string sheetName, Cell cell, string picFile, float width, float height)
        {
            return this.InsertPicture(this.exb.Sheet.GetSheetNum(sheetName), cell, picFile, width, height);
        }

        public bool InsertPicture(SheetCell sheetCell, string picFile, float width, float height)
        {
            if (sheetCell == null)
            {
                // A null SheetCell returns false before any sheet lookup.
                return false;
            }
            return this.InsertPicture(sheetCell.sheetNum, sheetCell.cell, picFile, width, height);
        }

        public bool InsertPicture(int sheetNum, string picFile, float x, float y, float width, float height)
        {
            try
            {
                Worksheet sheet = (Worksheet)((_Workbook)this.wb).Worksheets[sheetNum];
                sheet.Shapes.AddPicture(picFile, MsoTriState.msoFalse, MsoTriState.msoTrue, x, y, width, height);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool InsertPicture(string sheetName, string picFile, float x, float y, float width, float height)
        {
            int sheetNum = this.exb.Sheet.GetSheetNum(sheetName);
            return this.InsertPicture(sheetNum, picFile, x, y, width, height);
        }

        public PointF GetCellXY(int sheetNum, Cell cell)
        {
            Worksheet sheet = (Worksheet)((_Workbook)this.wb).Worksheets[sheetNum];
            Range range = (Range)((_Worksheet)sheet).Cells[cell.y, cell.x];
            return new PointF(Convert.ToSingle((object)range.Left), Convert.ToSingle((object)range.Top));
        }

        public PointF GetCellXY(string sheetName, Cell cell)
        {
            return this.GetCellXY(this.exb.Sheet.GetSheetNum(sheetName), cell);
        }

        public PointF GetCellXY(SheetCell sheetCell)
        {
            return this.GetCellXY(sheetCell.sheetNum, sheetCell.cell);
        }
    }
}
