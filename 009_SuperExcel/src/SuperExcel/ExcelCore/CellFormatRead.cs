using Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 单元格边框外围修饰
    /// </summary>
    public class CellFormatRead
    {
        /// <summary>
        /// Outer border settings applied around the cell range.
        /// </summary>
        public BorderAround BorderAround;//外边框格式
        public double width;//宽
        public double height;//高
        public XHAlign HorizontalAlignment; //水平对齐
        public XVAlign VerticalAlignment; //垂直对齐
    }
}
