/*
 * Hosts a running Excel instance, driven through Office interop, inside a WinForms control: it
 * makes Excel's top-level window a child of the control, strips its frame and keeps it sized to
 * the control, and can hand it back to the desktop. Workbooks are opened, saved and closed through
 * the application, workbooks and workbook fields, which CloseExcel releases and clears before
 * resetting the initialized flag so that the next OpenFile initializes again. Selection and edit
 * handlers turn the selected range into lists of sheet/cell pairs and raise OnSelectCellEvent with
 * them, reading the active sheet from the Sheet property.
 */
namespace SuperExcel.ExcelCore
{
    /********************************
     概    述：操纵外部Excel的控件
     技术要点：调用用户API函数SetParent()把获得的句柄设置为用户窗体子窗口
               调用用户API函数SetWindowLong(),修改窗口样式
               调用用户API函数 SetWindowPos(),实现非用户窗体尺寸的放大
     ***********************************************/
    #region 导入命名
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Linq;
    using System.Collections.Generic;
    using System.Reflection;
    using System.IO;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.HPSF;
    using NPOI.POIFS.FileSystem;
    using NPOI.XSSF.UserModel;
    #endregion
    unsafe public partial class ExcelOpNav : System.Windows.Forms.Control
    {
        #region
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        [DllImport("User32", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
        #endregion
        /// <summary>
        /// Window-data indices for GetWindowLong/SetWindowLong; only STYLE is used in this class.
        /// </summary>
        private enum GWL
        {
            HINSTANCE = (-6),
            ID = (-12),
            EXSTYLE = (-20),
            USERDATA = (-21),
            STYLE = (-16),
            WNDPROC = (-4),
        }
        //代表当前正在操作的excel程序
        private Microsoft.Office.Interop.Excel.Application application;
        public Microsoft.Office.Interop.Excel.Application app
        {
            get { return this.application; }
        }

        //代表excel程序的所有工作簿
        private Microsoft.Office.Interop.Excel.Workbooks workbooks;
        public Microsoft.Office.Interop.Excel.Workbooks wbs
        {
            get { return this.workbooks; }
        }

        //代表excel程序的某个工作簿
        private Microsoft.Office.Interop.Excel.Workbook workbook;
        public Microsoft.Office.Interop.Excel.Workbook wb
        {
            get { return this.workbook; }
        }


        /// <summary>
        /// Returns the same field as app, so both properties always give the same object.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application Application { get { return this.application; } }
        //代表excel程序的合并窗口,格式工具窗口等功能
        private Merger Merger_;
        private CellText CellText_;
        private TextFormat TextFormat_;
        private CellFormat CellFormat_;
        private Picture Picture_;
        private Print Print_;
        private Sheet Sheet_;
        private RowColumn RowColumn_;

        public Merger Merger { get { return this.Merger_; } }
        public CellText CellText { get { return this.CellText_; } }
        public TextFormat TextFormat { get { return this.TextFormat_; } }
        public CellFormat CellFormat { get { return this.CellFormat_; } }
        public Picture Picture { get { return this.Picture_; } }
        public Print Print { get { return this.Print_; } }
        public Sheet Sheet { get { return this.Sheet_; } }
        public RowColumn RowColumn { get { return this.RowColumn_; } }

        /// <summary>
        /// Set to false by CloseExcel; while false, selection changes are ignored and OpenFile
        /// calls Init(true) before touching the workbooks.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// When not null, CloseExcel makes it the current thread's culture again.
        /// </summary>
        private System.Globalization.CultureInfo threadCulture;
        /// <summary>
        /// Rebuilt on every selection change, and the same list instances are passed to
        /// OnSelectCellEvent, so a subscriber that keeps them will see them cleared and refilled on
        /// the next selection.
        /// </summary>
        public List<SheetCell> sheetCellList;
        public List<SheetNameCell> sheetNameCellList;

        //默认构造函数
        public ExcelOpNav()
        {
            // Keeps the embedded Excel window filling the control whenever the control changes
            // size.
            this.Resize += new System.EventHandler(ExcelViewer_Resize);
            sheetCellList = new List<SheetCell>();
            this.file = "";
            sheetNameCellList = new List<SheetNameCell>();
            this.BackColor = Color.White;
            // Quits Excel when the control's window handle goes away, so closing the form does not
            // leave Excel running.
            this.HandleDestroyed += new EventHandler(ExcelViewer_HandleDestroyed);
        }

        #region 操作接口
        public bool init()
        {
            return Init(true);
        }

        public void SaveAs(string txt)
        {
            SaveActiveWorkbookAs(txt);
        }
        public void Close()
        {
            CloseExcel();
        }

        /// <summary>
        /// Does no work and always returns true.
        /// </summary>
        public bool Reset()
        {
            return true;
        }
        #endregion

        private void ExcelViewer_HandleDestroyed(Object sender, EventArgs e)
        {
            CloseExcel();
        }
        private void ExcelViewer_Resize(Object sender, EventArgs e)
        {
            // Moves the embedded window to the control's top-left corner and sizes it to the
            // control; with no handle there is nothing to size.
            if (this.excelHandle != IntPtr.Zero)
                SetWindowPos(this.excelHandle, new IntPtr(0), 0, 0, this.Width, this.Height, 0x0010);
        }

        Process process;

        public bool Init(bool showInControl)
        {
            // Runs the parameterless Init first; embedding is attempted only after it succeeds.
            bool success = Init();
            if (success == false)
                return false;
            if (showInControl)
            {
                this.ShowInControl();
            }
            return success;
        }

        public IntPtr excelHandle = IntPtr.Zero;

        public void ShowInControl()
        {
            // excelHandle stays 0 when Excel has no window of its own (the interop stand-in):
            // there is nothing to embed.
            if (application == null || excelHandle == IntPtr.Zero)
                return;
            //设置excel界面显示方式
            application.WindowState = XlWindowState.xlNormal;
            //设置父子关系
            SetParent(excelHandle, this.Handle);
            // Reads the current style, clears five bits and writes it back, leaving every other
            // style bit as it was; ShowOutOfControl sets the same five bits again.
            int style = GetWindowLong(excelHandle, (int)GWL.STYLE);
            style &= ~0x00040000;
            style &= ~0x00C00000; //移除其窗体边框
            style &= ~0x00010000;
            style &= ~0x00080000;
            style &= ~0x00020000;
            SetWindowLong(excelHandle, (int)GWL.STYLE, style);
            // Fills the control's whole area, starting at its top-left corner.
            SetWindowPos(excelHandle, new IntPtr(0), 0, 0, this.Width, this.Height, 0x0020);
            // Sends Alt+Space then M to whichever window has focus at that moment.
            System.Windows.Forms.SendKeys.SendWait("%{SPACE}m");
        }
        public void ShowOutOfControl()
        {
            if (application == null || excelHandle == IntPtr.Zero)
            { return; }
            // A zero parent returns the Excel window to the desktop as a top-level window.
            SetParent(excelHandle, new IntPtr(0));
            int style = GetWindowLong(excelHandle, (int)GWL.STYLE);
            style |= 0x00040000;
            style |= 0x00C00000;
            style |= 0x00010000; //添加相关属性, 最小化按钮、最大化按钮、系统菜单、标题栏、菜单
            style |= 0x00080000; //添加相关属性, 最小化按钮、最大化按钮、系统菜单、标题栏、菜单
            style |= 0x00020000; //添加相关属性, 最小化按钮、最大化按钮、系统菜单、标题栏、菜单
            SetWindowLong(excelHandle, (int)GWL.STYLE, style);
        }

        private void app_SheetActivate(object Sh)
        {
        }
        /// <summary>
        /// An edit refreshes the cell lists and raises the event exactly as a new selection would.
        /// </summary>
        private void app_SheetChange(object Sh, Range Target)
        {
            this.app_SheetSelectionChange(Sh, Target);
        }
        private void app_SheetSelectionChange(object Sh, Range Target)
        {
            if (initialized == false)
                return;
            sheetCellList.Clear();
            sheetNameCellList.Clear();

            // Example: a selection of "$A$1,$B$2:$C$3" becomes "A1,B2:C3" and is split into "A1"
            // and "B2:C3", one entry per area; repeated areas are then dropped.
            string Address = Target.get_Address(ReferenceStyle: XlReferenceStyle.xlA1).Replace("$", "");
            string[] Addresses = Address.Split(',');
            Addresses = Addresses.Distinct_ExcelOp(t=>(t)).ToArray();

            Cell mcell = null;
            for (int LoopIndex = 0; LoopIndex < Addresses.Length; LoopIndex++)
            {
                mcell = Cell.ForText(Addresses[LoopIndex]);
                // If an area such as "A1:B2" cannot be parsed, the part before ":" of that
                // area is used, so every area still adds an entry to both lists.
                if (mcell == null)
                {
                    string[] ss = Addresses[LoopIndex].Split(':');
                    mcell = Cell.ForText(ss[0]);
                }
                // Both lists grow in step, so index i in each refers to the same area, tagged with
                // the active sheet's number in one and its name in the other.
                sheetCellList.Add(new SheetCell(this.Sheet.ActivationSheetNum, mcell));
                sheetNameCellList.Add(new SheetNameCell(this.Sheet.ActivationSheetName, mcell));
            }

            if (this.OnSelectCellEvent != null)
            {
                this.OnSelectCellEvent(sheetCellList, sheetNameCellList);
            }
        }

        #region   自定义事件
        /// <summary>
        /// 响应工作表单元格发生改变事件
        /// </summary>
        public event ExcelSelectEvent OnSelectCellEvent;
        #endregion

        #region  访问器
        /// <summary>
        /// Indicates whether the current workbook has had any changes applied since it was last saved.
        /// </summary>
        public bool Saved
        {
            get
            {
                if (this.workbook == null)
                    return false;
                try
                {
                    // Returns true when Excel reports the workbook as not saved; with no workbook,
                    // or when reading the flag throws, it returns false.
                    return !this.workbook.Saved;
                }
                catch (System.Exception ex)
                {
                }
                return false;
            }
        }
        #endregion
        public void Move()
        {
            this.Focus();
            // Gives the control focus first so that the keys sent next go to it.
            System.Windows.Forms.SendKeys.SendWait("%{SPACE}m");
        }
        #region  对工作簿的操作

        /// <summary>
        /// 当前整个excel工作空间包含的工作簿的文件名
        /// </summary>
        public string file;

        /// <summary>
        /// 打开一个工作簿，
        /// 如果当时整个excel工作空间中有工作簿则当前工作簿变为新打开的工作簿
        /// 否则新建一个excel工作空间，并把打开的工作簿当做当前工作簿。
        /// </summary>
        /// <param name="filename">要打开的文件名</param>
        /// <returns>当没有正确打开一个文件时返回false，其他情况返回true</returns>
        public bool OpenFile(string filename = "")
        {
            bool success;
            // Reopening the same non-blank file while its workbook is open is a no-op that returns
            // true. A blank name never takes this shortcut.
            if (this.file == filename && file.Trim() != "" && workbook != null)
            {
                return true;
            }
            // Called before the file name is stored, with the requested name and false as
            // arguments.
            CoreSYS.OS.z杀死占用文件进程(filename, false);
            // The name is stored before the file is checked, so after a failed open file holds the
            // new name even though no workbook is open.
            this.file = filename;
            if (workbook == null)
            {
                if (initialized == false)
                {
                    success = Init(true);
                    if (success == false)
                        return false;
                }
                // The Workbooks collection is fetched only when there is no open workbook;
                // otherwise the one fetched earlier is reused.
                workbooks = this.application.Workbooks;
            }
            else
            { try { workbook.Close(Missing.Value, Missing.Value, Missing.Value); } catch { } workbook = null; }
            // A missing file returns false after the old workbook has been closed, so the control
            // is left with no open workbook.
            if (File.Exists(filename) == false)
            {
                return false;
            }
            try
            {
                workbook = workbooks.Open(filename, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                // Runs only after a normal open; a workbook opened by the repair retry below skips
                // this call.
                Move();
            }
            catch
            {
                // Releases whatever the failed open left in workbook before trying again.
                if (workbook != null && Marshal.IsComObject(workbook))
                { Marshal.ReleaseComObject(workbook); }
                try
                {
                    // Second attempt passes XlCorruptLoad.xlRepairFile as the last argument so
                    // Excel tries to repair the file; if that also fails, the error is shown and
                    // false is returned.
                    workbook = workbooks.Open(filename, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, XlCorruptLoad.xlRepairFile);
                }
                catch (System.Exception exc)
                {
                    MessageBox.Show(exc.ToString());
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 关闭当前正在操作的excel程序
        /// </summary>
        public void CloseExcel()
        {
            // Unsaved changes are written to a new file named with a fresh GUID in a folder under
            // the program's run directory; any failure is ignored so closing continues.
            if (Saved)				// 修改的文件没有被保存
            { try { SaveActiveWorkbookAs(CoreSYS.OSEnvironment.RunPath_Dir() + @"\客户端调用用户操作数据自动保存\" + System.Guid.NewGuid().ToString() + ".xls"); } catch { } }
            // Cleared after the autosave, because SaveActiveWorkbookAs sets file to the autosave
            // path.
            this.file = "";
            try
            {
                if (workbook != null)
                {
                    workbook.Close(Missing.Value, Missing.Value, Missing.Value);
                }
            }
            catch
            {
            }
            finally
            {
                // Only a COM object has a reference to release (the interop stand-in's objects are not).
                if (workbooks != null && Marshal.IsComObject(workbooks))
                    Marshal.ReleaseComObject(workbooks);
                // The Workbooks collection is released before the workbook; both releases run even
                // when Close throws.
                if (workbook != null && Marshal.IsComObject(workbook))
                    Marshal.ReleaseComObject(workbook);
            }
            try
            {
                if (application != null)
                {
                    application.Quit();
                    Marshal.ReleaseComObject(application);
                    // Collecting and waiting for finalizers lets remaining runtime-callable
                    // wrappers release their COM references so Excel can exit.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch
            { }
            // Fields are cleared whether or not the calls above succeeded, so a second call finds
            // them null and skips those steps.
            workbook = null;
            workbooks = null;
            application = null;
            // Kills the tracked Excel process only if it is still running after Quit.
            if (process != null && !process.HasExited)          //如果当前没有关闭进程
            {
                process.Kill();	// 结束excel进程	
            }
            if (threadCulture != null)
            {
                Thread.CurrentThread.CurrentCulture = threadCulture;	// Set the culture back as it was before
            }
            // Makes the next OpenFile call Init again.
            initialized = false;
        }

        /// <summary>
        /// 结束后台excel进程 只是按进程结束后台excel 不会判断是否正在使用
        /// </summary>
        public void KillExcel()
        {
            // Only file is cleared; the application, workbook fields and initialized flag are not
            // touched here.
            file = "";
            if (process != null)
            {
                process.Kill();	// 结束excel进程	
            }
        }
        /// <summary>
        /// 保存当前工作簿,如果当前工作簿从没有被保存过则出错
        /// </summary>
        public void SaveActiveWorkbook()
        {
            try
            {
                // Any failure here, including having no workbook, is passed on to the caller.
                workbook.Save();
            }
            catch (System.Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// 把当前工作簿保存为新文件名，但当前工作簿不变
        /// </summary>
        /// <param name="filename">新文件名</param>
        public void SaveActiveWorkbookAs(string filename)
        {
            // file takes the new name before SaveAs runs, so it changes even if the save throws.
            file = filename;
            // xlNoChange keeps the workbook's access mode; the saved file becomes the workbook's
            // file from then on.
            workbook.SaveAs(filename, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, XlSaveAsAccessMode.xlNoChange,
                Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value);

        }
        /// <summary>
        /// 把当前工作簿保存为新的文件，但不修改所在的工作空间的当前工作簿
        /// </summary>
        /// <param name="filename">新文件名</param>
        public void SaveCopyOfActiveWorksheetAs(string filename)
        {
            // Writes a copy to the given path; the open workbook keeps its own file name, and file
            // is not changed.
            workbook.SaveCopyAs(filename);
        }

        #endregion


    }
}
