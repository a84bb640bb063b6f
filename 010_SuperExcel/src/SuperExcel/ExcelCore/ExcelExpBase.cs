/*
 * Gives derived formatting classes shortcuts to the Excel application, workbook collection and
 * workbook, all read through the ExcelOpNav navigator stored in exb.
 */
using Excel = Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 表格操作的基类
    /// </summary>
    public partial class ExcelExpBase
    {
        public ExcelOpNav exb;

        public Excel.Application app
        {
            get { return exb.app; }
        }

        public Excel.Workbooks wbs
        {
            get { return exb.wbs; }
        }

        public Excel.Workbook wb
        {
            get { return exb.wb; }
        }
    }
}
