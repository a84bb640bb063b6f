/*
 * Wraps two Excel back ends behind one control, and every member forwards to xls1 when it has been
 * set and otherwise to xls2. init is the only shown place that sets xls1, so calls made before it,
 * or without it, take the xls2 path. Cell and print work go through the ZCellText and ZPrint
 * helpers, which read the same two fields. Cell selection events raised by xls1 are relayed to
 * this class's own subscribers.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Cells;
using NPOI.HSSF.UserModel;
using TalraTo;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// Excel操作类
    /// </summary>
    public class ExcelOp : Control
    {
        /// <summary>
        /// Set by init; whether it is null decides, in every member, which back end a call goes to.
        /// </summary>
        public ExcelOpNav xls1;
        public OfficeOp xls2;

        //API调用
        public ZCellText CellText;
        public ZPrint Print;

        public ExcelOp()
        {
            // The helpers get this instance rather than a back end, so at each call they see
            // whichever of xls1 or xls2 is current, including an xls1 set later by init.
            CellText = new ZCellText(this);
            Print = new ZPrint(this);
        }

        public List<SheetCell> sheetCellList
        {
            // Without xls1 a new empty list is returned on each read, so items added to it are not
            // kept.
            get { return xls1 != null ? xls1.sheetCellList : new List<SheetCell>(); }
        }

        public List<SheetNameCell> sheetNameCellList
        {
            get { return xls1 != null ? xls1.sheetNameCellList : new List<SheetNameCell>(); }
        }

        public string file
        {
            get { return xls1 != null ? xls1.file : xls2.file; }
        }

        public bool Saved
        {
            get { return xls1 != null ? xls1.Saved : xls2.Saved; }
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        public bool OpenFile(string filename = "")
        {
            // The xls1 path always passes true as its second argument; the xls2 path takes only
            // the file name.
            return xls1 != null ? xls1.OpenFile(filename, true) : xls2.OpenFile(filename);
        }

        /// <summary>
        /// 关闭打开的Excel
        /// </summary>
        public void CloseExcel()
        {
            if (xls1 != null)
            {
                xls1.CloseExcel();
            }
            else
            {
                xls2.CloseExcel();
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public bool Reset()
        {
            return xls1 != null ? xls1.Reset() : xls2.Reset();
        }

        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="txt">另存的路径</param>
        public void SaveAs(string txt)
        {
            if (xls1 != null)
            {
               xls1.SaveAs(txt);
            }
            else
            {
                xls2.SaveAs(txt);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void SaveActiveWorkbook()
        {
            if (xls1 != null)
            {
                xls1.SaveActiveWorkbook();
            }
            else
            {
                xls2.SaveActiveWorkbook();
            }
        }

        /// <summary>
        /// 加载控件
        /// </summary>
        public bool init(Control con = null, bool showInControl = true)
        {
            // Each call makes a new xls1 that replaces any earlier one, and it fills its parent
            // once added.
            xls1 = new ExcelOpNav {Dock = DockStyle.Fill};
            if (con != null)
            {
                con.Controls.Add(xls1);
            }
            // xls1 stays assigned even if its init returns false, so later calls still route to it
            // rather than to xls2.
            var result = xls1.init(showInControl);
            if (result && xls1 != null)
            {
                // The handler is attached only on success, so after a failed init
                // OnSelectCellEvent is never raised.
                xls1.OnSelectCellEvent += xls1_OnSelectCellEvent;
            }
            return result;
        }

        private void xls1_OnSelectCellEvent(List<SheetCell> sheetCells, List<SheetNameCell> sheetNameCells)
        {
            // Relays only when someone has subscribed, passing xls1's lists on unchanged.
            if (OnSelectCellEvent != null)
            {
                OnSelectCellEvent(sheetCells, sheetNameCells);
            }
        }

        public event ExcelOpNav.ExcelSelectEvent OnSelectCellEvent;
    }
}
