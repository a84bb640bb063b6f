namespace SuperExcel.ExcelCore
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;

    unsafe public partial class ExcelOpNav
    {
        /// <summary>
        /// 单元格选择事件
        /// </summary>
        public delegate void ExcelSelectEvent(List<SheetCell> sheetCells, List<SheetNameCell> sheetNameCells);

        public bool init(bool showInControl)
        {
            return Init(showInControl);
        }

        /// <summary>
        /// 打开文件, visible: 打开后是否显示excel窗口
        /// </summary>
        public bool OpenFile(string filename, bool visible)
        {
            // Visibility is changed only when the file opened.
            bool success = OpenFile(filename);
            if (success && application != null)
                application.Visible = visible;
            return success;
        }

        /// <summary>
        /// 把excel窗口放到屏幕上的位置(不在控件中显示时)
        /// </summary>
        public void SetWindows(int x, int y, int width, int height)
        {
            // Does nothing until Excel's window handle is known.
            if (excelHandle != IntPtr.Zero)
                SetWindowPos(excelHandle, new IntPtr(0), x, y, width, height, 0x0040);
        }

        /// <summary>
        /// 启动excel, 建立各操作对象
        /// </summary>
        public bool Init()
        {
            // A second call does not start another Excel.
            if (initialized)
                return true;
            try
            {
                // excel自动化在非英文区域设置下会出错, 先切到en-US, CloseExcel时还原
                threadCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                application = new Microsoft.Office.Interop.Excel.Application();
                // Keeps Excel's own prompts from halting the automation.
                application.DisplayAlerts = false;
                excelHandle = new IntPtr(application.Hwnd);
                // process stays unset when Excel gives no window handle.
                if (excelHandle != IntPtr.Zero)
                {
                    int pid;
                    GetWindowThreadProcessId(excelHandle, out pid);
                    process = Process.GetProcessById(pid);
                }
                application.SheetSelectionChange += app_SheetSelectionChange;
                application.SheetChange += app_SheetChange;
                application.SheetActivate += app_SheetActivate;

                Merger_ = new Merger(this);
                CellText_ = new CellText(this);
                TextFormat_ = new TextFormat(this);
                CellFormat_ = new CellFormat(this);
                Picture_ = new Picture(this);
                Print_ = new Print(this);
                Sheet_ = new Sheet(this);
                RowColumn_ = new RowColumn(this);
                // Set last, so a failure leaves it false and Init can be called again.
                initialized = true;
                return true;
            }
            catch
            {
                // Every exception ends here and the caller only sees false; the culture saved
                // above is put back.
                if (threadCulture != null)
                    Thread.CurrentThread.CurrentCulture = threadCulture;
                application = null;
                return false;
            }
        }
    }
}
