using Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// excel导出基础
    /// </summary>
    public class ExcelExpBase
    {
        /// <summary>
        /// Every handle below reads through this navigator on each access, so a null navigator
        /// throws.
        /// </summary>
        public ExcelOpNav exb; //导航
        ///<summary>
        ///应用程序句柄
        ///</summary>
        public Microsoft.Office.Interop.Excel.Application app { get { return exb.app; } }//excel应用
        ///<summary>
        ///所有工作薄
        ///</summary>
        public Microsoft.Office.Interop.Excel.Workbooks wbs { get { return exb.wbs; } }//工作簿
        ///<summary>
        ///当前工作薄
        ///</summary>
        public Microsoft.Office.Interop.Excel.Workbook wb { get { return exb.wb; } }//当前工作簿
        /// <summary>
        /// 构造、
        /// </summary>
        /// <param name="exb">导航器</param>
        public ExcelExpBase(ExcelOpNav exb)
        {
            // Shares the caller's navigator instance rather than copying it.
            this.exb = exb;//拷贝句柄
        }
    }
}
