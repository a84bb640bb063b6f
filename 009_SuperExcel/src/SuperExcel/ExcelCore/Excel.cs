/*
 * Hosts one of two spreadsheet backends as a Windows Forms child control and forwards document
 * operations to whichever one is active. init first tries an ExcelOpNav child; if its init fails,
 * that child is removed and a TalraTo.OfficeOp child takes its place. Every other member tests
 * xls1 for null to choose the backend, so a non-null xls1 means the first backend is active and
 * xls2 is used otherwise. Cell-selection events from the first backend are raised again through
 * OnSelectCellEvent. ZPrint and ZCellText route print settings and cell text through an ExcelOp in
 * the same way, but cell text only reaches the first backend.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SuperExcel.MsExcel;
using SuperExcel.Function;
using SuperExcel.SysHelp;
using Excel = Microsoft.Office.Interop.Excel;
using EEUIWeb.Core.UI.AccessControl;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// Excel操作类，主要是对Office的操作做进一步的封装，隔离数据层与控件层，以减少修改时的依赖关系
    /// </summary>
    public class ExcelOp:Control
    {
        /// <summary>
        /// 操作NPOI组件
        /// </summary>
        public ExcelOpNav xls1;
        /// <summary>
        /// 操作Office组件
        /// </summary>
        public TalraTo.OfficeOp xls2;
        /// <summary>
        /// 文档编辑器中单元格本文编辑类
        /// </summary>
        public ZCellText CellText;
        /// <summary>
        /// 文档编辑器中文档打印类
        /// </summary>
        public ZPrint Print;

        /// <summary>
        /// 单元格选择所触发的事件
        /// </summary>
        public event ExcelOpNav.ExcelSelectEvent OnSelectCellEvent;
        /// <summary>
        /// 选择的单元格
        /// </summary>
        public List<SheetCell> sheetCellList
        {
            get
            {
                // When the second backend is active, a new empty list is returned on every read,
                // so callers never get null but also see no selection.
                if (xls1!=null) return xls1.sheetCellList;
                return new List<SheetCell>();
            }
        }
        /// <summary>
        /// sheet名称
        /// </summary>
        public List<SheetNameCell> sheetNameCellList
        {
            get
            {
                // Same fallback as sheetCellList: an empty list under the second backend.
                if (xls1!=null) return xls1.sheetNameCellList;
                return new List<SheetNameCell> { };
            }
        }
        /// <summary>
        /// 当前打开的文档
        /// </summary>
        public string file
        {
            get
            {
                // Call init first, because before it both backends are null and this falls through
                // to xls2.
                if (xls1 != null) return xls1.file;
                else return xls2.file;
            }
        }
        /// <summary>
        /// 是否已保存
        /// </summary>
        public bool Saved
        {
            get
            {
                if (xls1 != null) return xls1.Saved;
                else return xls2.Saved;
            }
        }
        /// <summary>
        /// 打开文档
        /// </summary>
        /// <param name="filename">要打开的文档路径</param>
        /// <returns>成功或失败</returns>
        public bool OpenFile(string filename = "")
        {
            // The default empty filename is passed through unchanged, and the chosen backend
            // decides what it means.
            if (xls1 != null) return xls1.OpenFile(filename);
            else return xls2.OpenFile(filename);
        }
        /// <summary>
        /// 关闭文档
        /// </summary>
        public void CloseExcel()
        {
            if (xls1 != null) xls1.CloseExcel();
            else xls2.CloseExcel();
        }

        /// <summary>
        /// 重置操作
        /// </summary>
        /// <returns>操作结果</returns>
        public bool Reset()
        {
            if (xls1 != null) return xls1.Reset();
            else return xls2.Reset();
        }
        /// <summary>
        /// 文档另存为
        /// </summary>
        /// <param name="txt">保存路径</param>
        public void SaveAs(string txt)
        {
            if (xls1 != null) xls1.SaveAs(txt);
            else xls2.SaveAs(txt);
        }
        /// <summary>
        /// 保存文档
        /// </summary>
        public void SaveActiveWorkbook()
        {
            if (xls1 != null) xls1.SaveActiveWorkbook();
            else xls2.SaveActiveWorkbook();
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        /// <param name="con">父控件</param>
        /// <returns>操作结果</returns>
        public bool init(Control con=null)
        {
            bool log;

            xls1 = new ExcelOpNav();
            // Filling the host lets the backend control take up the whole ExcelOp area.
            xls1.Dock = DockStyle.Fill;
            this.Controls.Add(xls1);
            log = false;

            // The selection handler is attached only when the first backend initialises, so
            // OnSelectCellEvent never fires under the second backend.
            if (xls1.init())
            {
                log = true;
                xls1.OnSelectCellEvent += OnNavSelectCell;
            }
            else
            {
                // The failed child is removed and xls1 is cleared so that every later null check
                // routes to xls2.
                this.Controls.Remove(xls1);
                xls1 = null;
                xls2 = new TalraTo.OfficeOp();
                xls2.Dock = DockStyle.Fill;
                this.Controls.Add(xls2);

                // Only the second backend receives the parent control, and its init result becomes
                // the return value.
                log = xls2.init(con);
            }

            return log;
        }

        private void OnNavSelectCell(List<SheetCell> cellList, List<SheetNameCell> nameCellList)
        {
            // This raises the event with the backend's lists unchanged, and does nothing when no
            // handler is attached.
            if (OnSelectCellEvent != null) OnSelectCellEvent.Invoke(cellList, nameCellList);
        }
    
    
    }

    public class ZPrint
    {
        /// <summary>
        /// The ExcelOp whose active backend receives the print call.
        /// </summary>
        private ExcelOp eop;

        /// <summary>
        /// 打印设置
        /// </summary>
        /// <param name="pc">打印设置参数</param>
        public void ShowPrintConfig(PrintConf pc)
        {
            // The call is delegated to the Print object of whichever backend is active.
            if (eop.xls1 != null) eop.xls1.Print.ShowPrintConfig(pc);
            else eop.xls2.Print.ShowPrintConfig(pc);
        }
    }

    
    public class ZCellText
    {
        private ExcelOp eop;

        /// <summary>
        /// 读取某个单元格的文本值
        /// </summary>
        /// <param name="sheetName">目标sheet的名称</param>
        /// <param name="x">目标单元格的行号</param>
        /// <param name="y">目标单元格的列号</param>
        /// <returns>文本值</returns>
        public string GetCellText(string sheetName, int x, int y)
        {
            // Under the second backend no cell is read and an empty string is returned.
            if (eop.xls1 != null) return eop.xls1.CellText.GetCellText(sheetName, x, y);
            else return "";
        }
        /// <summary>
        /// 设置某个单元格的文本内容
        /// </summary>
        /// <param name="sheetName">目标sheet的名称</param>
        /// <param name="x">目标单元格的行号</param>
        /// <param name="y">目标单元格的列号</param>
        /// <param name="text">文本内容</param>
        public void SetCellText(string sheetName, int x, int y, string text)
        {
            // Under the second backend this call has no effect.
            if (eop.xls1 != null) eop.xls1.CellText.SetCellText(sheetName, x, y, text);
        }
        /// <summary>
        /// 给某个单元格设置文本内容
        /// </summary>
        /// <param name="sheetCell">目标单元格</param>
        /// <param name="text">文本内容</param>
        public void SetCellText(SheetCell sheetCell, string text)
        {
            // Like the overload above, this does nothing unless the first backend is active.
            if (eop.xls1 != null) eop.xls1.CellText.SetCellText(sheetCell, text);
        }
    
    
    }
}
