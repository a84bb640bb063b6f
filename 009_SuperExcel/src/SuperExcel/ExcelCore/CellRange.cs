/*
 * Holds a rectangular block of cells on one worksheet as a sheet number plus its first and last
 * cell. It can pair the sheet number with either corner as a SheetCell, compare two ranges, and
 * parse text of the form number-start:end.
 */
using System;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格范围
    /// </summary>
    [Serializable]
    public partial class CellRange
    {
        /// <summary>
        /// 表格号
        /// </summary>
        public int sheetNum;

        /// <summary>
        /// 第一个单元格
        /// </summary>
        public Cell startCell;

        /// <summary>
        /// 最后一个单元格
        /// </summary>
        public Cell endCell;

        /// <summary>
        /// The parameterless constructor leaves sheetNum at 0 and both cells null until the public
        /// fields are set.
        /// </summary>
        public CellRange()
        {
        }
        public CellRange(int sheetNum, Cell startCell, Cell endCell)
        {
            this.sheetNum = sheetNum;
            this.startCell = startCell;
            this.endCell = endCell;
        }

        /// <summary>
        /// 开始表格单元格
        /// </summary>
        public SheetCell GetStartSheetCell
        {
            get
            {
                // A new SheetCell is built on every read from the current sheetNum and startCell.
                return new SheetCell(sheetNum, startCell);
            }
        }

        /// <summary>
        /// 结束表格单元格
        /// </summary>
        public SheetCell GetEndSheetCell
        {
            get
            {
                return new SheetCell(sheetNum, endCell);
            }
        }

        /// <summary>
        /// 范围是否相等
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsSame(CellRange a, CellRange b)
        {
            // Two nulls count as equal and a single null as unequal; otherwise the sheet number
            // and both corners must match, with cells compared through Cell's != operator.
            if (a == null && b == null) { return true; }
            if (a == null || b == null) { return false; }
            if (a.sheetNum != b.sheetNum) { return false; }
            if (a.startCell != b.startCell) { return false; }
            if (a.endCell != b.endCell) { return false; }
            return true;
        }

        /// <summary>
        /// 从文本获取
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static CellRange ForText(string text)
        {
            try
            {
                // For text "2-P:Q", sheetNum becomes 2 and P and Q are handed to Cell.ForText;
                // parts after a second '-' or ':' are ignored.
                string[] textList = text.Split('-');
                Cell startCell;
                Cell endCell;
                string[] textList2;

                textList2 = textList[1].Split(':');
                startCell = Cell.ForText(textList2[0]);
                endCell = Cell.ForText(textList2[1]);

                return new CellRange(int.Parse(textList[0]), startCell, endCell);
            }
            catch
            {
                // Any exception, such as null text, a missing '-' or ':', or a non-integer sheet
                // number, yields null instead of a range.
                return null;
            }
        }
    }
}
