/*
 * Forwards cell reads and writes to the xls1 back end of the owning ExcelOp, checking it at each
 * call. When xls1 is null, reads return an empty string and writes do nothing, and xls2 is not
 * used here.
 */
using Aspose.Cells;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格操作类
    /// </summary>
    public class ZCellText
    {
        private ExcelOp excelOp;

        public ZCellText(ExcelOp excelOp)
        {
            this.excelOp = excelOp;
        }

        /// <summary>
        /// 获取单元格值
        /// </summary>
        public string GetCellText(string sheetName, int x, int y)
        {
            return excelOp.xls1 != null ? excelOp.xls1.CellText.GetCellText(sheetName, x, y) : "";
        }

        /// <summary>
        /// 设置单元格值
        /// </summary>
        public void SetCellText(string sheetName, int x, int y, string text)
        {
            if (excelOp.xls1 != null)
            {
                excelOp.xls1.CellText.SetCellText(sheetName, x, y, text);
            }
        }

        /// <summary>
        /// 设置单元格
        /// </summary>
        public void SetCellText(SheetCell sheetCell, string text)
        {
            // Same rule as the coordinate overload: without xls1 the text is dropped without any
            // error.
            if (excelOp.xls1 != null)
            {
                excelOp.xls1.CellText.SetCellText(sheetCell, text);
            }
        }
    }
}
