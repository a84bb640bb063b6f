/*
 * Pairs a Cell with either a sheet number or a sheet name, using text forms joined by '-'. Both
 * ForText methods split on '-', take the first part as the sheet and pass the second part to
 * Cell.ForText.
 */
using System;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格（带表格）
    /// </summary>
    [Serializable]
    public partial class SheetCell
    {
        public int sheetNum;
        public Cell cell;
        public SheetCell()
        {

        }
        public SheetCell(int sheetNum, Cell cell)
        {
            this.sheetNum = sheetNum;
            this.cell = cell;
        }
        /// <summary>
        /// Matches on sheet number and Cell.IsSame, so two null wrappers count as equal.
        /// </summary>
        public static bool IsSame(SheetCell a, SheetCell b)
        {
            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;
            if (a.sheetNum == b.sheetNum && Cell.IsSame(a.cell, b.cell))
                return true;

            return false;
        }

        public static SheetCell ForText(string text)
        {
            string[] texts = text.Split('-');
            // A missing second part or a non-numeric sheet throws, which gives null. A bad cell
            // part instead gives a SheetCell whose cell is null. For "2-B3" the result is sheet 2,
            // column 2, row 3.
            try
            {
                return new SheetCell(int.Parse(texts[0]), Cell.ForText(texts[1]));
            }
            catch
            {
                return null;

            }
        }
        public override string ToString()
        {
            // Produces text such as "2-(B,3)" and needs cell to be set.
            return string.Format("{0}-{1}", sheetNum, cell.ToString());
        }
    }
    /// <summary>
    /// 单元格（带表格名字）
    /// </summary>
    [Serializable]
    public  class SheetNameCell
    {
        public string sheetName;
        public Cell cell;
        public SheetNameCell()
        {

        }
        public SheetNameCell(string sheetName, Cell cell)
        {
            this.sheetName = sheetName;
            this.cell = cell;
        }
        public static SheetNameCell ForText(string text)
        {
            // Parts after a second '-' are ignored, so "Data-A1" gives sheet "Data", column 1, row
            // 1.
            string[] texts = text.Split('-');
            try
            {
                return new SheetNameCell(texts[0], Cell.ForText(texts[1]));
            }
            catch
            {
                return null;

            }
        }
        public override string ToString()
        {
            return string.Format("{0}-{1}",sheetName, cell.ToString());
        }
        }
}
