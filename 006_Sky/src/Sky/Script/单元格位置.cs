/*
 * Holds one cell's location (sheet name and index, column letters and number, row, merged span) as
 * a remotable object. The constructor copies these from a CellObj and fills in whichever sheet
 * identifier is missing through the workbook's sheet lookup. ToString then formats the location
 * for display.
 */
using System;
using SuperExcel.ExcelCore;

namespace Sky.Script
{
    public class 单元格位置 : MarshalByRefObject
    {
        public string  工作表_名称 ;
  	    public int   工作表_序号 ;
  	    public string   列名 ;
  	    public int   列号 ;
  	    public int   行号 ;
        public int   合并列数 ;
        public int   合并行数 ;
        /// <summary>
        /// Returning null gives the remoting proxy an infinite lease, so the object is not released
        /// while remote callers still hold it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// True whenever either span differs from 1, e.g. 2 columns by 1 row gives true, and a span
        /// of 0 also counts as merged.
        /// </summary>
        public bool 是否合并 { get { if (合并列数 != 1 || 合并行数 != 1) { return true; } return false; } }


        /// <param name="xls">xls 不能为空</param>
        public 单元格位置(NxOp xls, CellObj cellObj)
        {
            // An empty name means the sheet was given by index, so the name is resolved from the
            // number; otherwise the number is resolved from the name.
            if (cellObj.par.sheetName != "")
            {
                this.工作表_名称 = cellObj.par.sheetName ;
                this.工作表_序号 = xls.sheet.NameToNum(this.工作表_名称);
            }
            else
            {
                this.工作表_序号 = cellObj.par.SheetNum_;
                this.工作表_名称 = xls.sheet.NumToName(this.工作表_序号);
            }
            this.列名 = cellObj.par.xABC;
            this.列号 = Cell.ABCToNum(this.列名);
            this.行号 = cellObj.par.y;

            this.合并列数 = cellObj.par.Xrange;
            this.合并行数 = cellObj.par.Yrange;


        }





        public override string ToString()
        {
            return String.Format("“{0}”内的{1}{2}", this.工作表_名称, this.列名, this.行号);
        }
    }
}
