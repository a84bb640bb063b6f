/*
 * Passes print settings to the print helper of whichever back end ExcelOp holds, xls1 if set and
 * otherwise xls2, looked up at each call.
 */
using TalraTo;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 打印相关
    /// </summary>
    public class ZPrint
    {
        private ExcelOp excelOp;

        public ZPrint(ExcelOp excelOp)
        {
            this.excelOp = excelOp;
        }

        public void ShowPrintConfig(PrintConf pc)
        {
            if (excelOp.xls1 != null)
            {
                excelOp.xls1.Print.ShowPrintConfig(pc);
            }
            else
            {
                excelOp.xls2.Print.ShowPrintConfig(pc);
            }
        }
    }
}
