/*
 * Parses, prints and compares sheet-qualified cell positions: a sheet number or sheet name paired
 * with a Cell, and a rectangular CellRange from a start Cell to an end Cell on one sheet. The text
 * form puts the sheet part before a '-' and the cell text after it, with a ':' between the two
 * cells of a range. Each ForText method returns null rather than throwing when the text cannot be
 * split or parsed.
 */
using System;
using Microsoft.Office.Interop.Excel;
using AspComm;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 定义一个SheetCell，仅供工作表确定坐标使用
    /// </summary>
    [Serializable]
    public partial class SheetCell
    {
        public int sheetNum;
        public Cell cell;
        public SheetCell()
        { }

        /// <summary>
        /// Two nulls count as the same and a single null does not; otherwise the sheet numbers must
        /// match and the cells are compared with Cell's != operator.
        /// </summary>
        public static bool IsSame(SheetCell a,SheetCell b)
        {
            if (a == null && b == null)
                return true;
            if (a == null)
                return false;
            if (b == null)
                return false;
            if (a.sheetNum != b.sheetNum)
                return false;
            if (a.cell != b.cell)
                return false;
            return true;
        }

        /// <summary>
        /// Expects "&lt;sheet number&gt;-&lt;cell text&gt;"; any text after a second '-' is
        /// ignored, and a missing part, a non-numeric sheet number or a failing Cell.ForText all
        /// return null.
        /// </summary>
        public static SheetCell ForText(string text)
        {
            string[] t = text.Split('-');
            try
            {
                return new SheetCell(int.Parse(t[0]),Cell.ForText(t[1]));
            }
            catch
            {
                return null;
            }
        }

        public override string ToString()
        {

            // Uses the same '-' separator that ForText splits on.
            return string.Format("{0}-{1}", sheetNum, cell.ToString());
        }
    }
    [Serializable]
    public class SheetNameCell
    {
        public string sheetName;
        public Cell cell;
        public SheetNameCell()
        { }
        public SheetNameCell(string sheetName,Cell cell)
        {
            this.sheetName = sheetName;
            this.cell = cell;
        }

        /// <summary>
        /// Unlike SheetCell.ForText, the first part is kept as a sheet name, so a name that
        /// contains '-' is cut at its first dash.
        /// </summary>
        public static SheetNameCell ForText(string text)
        {
            string[] t = text.Split('-');
            try
            {
                return new SheetNameCell(t[0], Cell.ForText(t[1]));
            }
            catch
            {
                return null;
            }
        }

        public override string ToString()
        {

            return string.Format("{0}-{1}", sheetName , cell.ToString());
        }
    }
    /// <summary>
    /// 定义一个连续的矩形CellRange，仅供工作表确定坐标使用
    /// </summary>
    [Serializable]
    public partial class CellRange
    {
        public int sheetNum;
        public Cell startCell;
        public Cell endCell;
        public CellRange()
        { }
        /// <summary>
        /// Each read builds a new SheetCell from sheetNum and one corner of the range.
        /// </summary>
        public SheetCell GetStartSheetCell { get { return new SheetCell(sheetNum, startCell); } }
        public SheetCell GetEndSheetCell { get { return new SheetCell(sheetNum, endCell); } }
        public static bool IsSame(CellRange a,CellRange b)
        {
            if (a == null && b == null)
                return true;
            if (a == null)
                return false;
            if (b == null)
                return false;
            if (a.sheetNum != b.sheetNum)
                return false;
            if (a.startCell != b.startCell)
                return false;
            if (a.endCell != b.endCell)
                return false;
            return true;
        }

        /// <summary>
        /// Expects "&lt;sheet number&gt;-&lt;start&gt;:&lt;end&gt;"; the split is inside the try,
        /// so null text, a missing ':' or an unparsable part all return null.
        /// </summary>
        public static CellRange ForText(string text)
        {
            try
            {
                string[] t = text.Split('-');
                string[] cs = t[1].Split(':');
                Cell start = Cell.ForText(cs[0]);
                Cell end = Cell.ForText(cs[1]);
                return new CellRange(int.Parse(t[0]), start, end);
            }
            catch
            {
                return null;
            }
        }
    }
}
