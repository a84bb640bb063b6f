/*
 * Hosts an embedded AxEDOffice spreadsheet editor inside a WinForms user control and wraps its
 * open, new, save, save-as, cell-read, copy and close calls. init creates the editor in a parent
 * control (this control when none is given), docks it to fill and builds the Print helper around
 * the same editor instance. OpenFile calls init on first use, so callers may open a file straight
 * away. Each wrapper checks the editor for null and then returns false, an empty string or nothing
 * instead of calling it. When adding or opening fails, label1 is shown in place of the editor.
 */
using EDOfficeLib;
using CoreSYS;
using SuperExcel.ExcelCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalraTo
{
    public class OfficeOp : UserControl
    {
        #region 变量

        /// <summary>
        /// Null before init, after init fails to add it, and after Close; every public method tests
        /// this before using it.
        /// </summary>
        private AxEDOfficeLib.AxEDOffice mExcelCtl;

        /// <summary>
        /// Created by init around the same editor, so prints act on whatever document that editor
        /// holds.
        /// </summary>
        public Print Print;
        /// <summary>
        /// 控件是否已初始化
        /// </summary>
        private bool IsOpened = false;

        /// <summary>
        /// Reset removes the editor from this control, so it must be the container the editor was
        /// added to.
        /// </summary>
        public Control parCon = null; // 文件加载父控件

        private IContainer components;
        private Label label1;

        #endregion END

        #region 构造函数

        public OfficeOp()
        {
            InitializeComponent();
        }

        #endregion END

        #region 公有方法

        /// <summary>
        /// 初始化，在父控件中加载Excel控件
        /// </summary>
        /// <param name="con">执行本对象的父控件，执行时会在该控件中加载本对象</param>
        /// <returns>打开是否成功</returns> 
        public bool init(Control con = null)
        {
            // Set before anything can fail, so a failed init still counts as opened: OpenFile will
            // not call init again and returns false because the editor is null.
            IsOpened = true;

            #region 新增加载

            if (con == null)
            {
                con = this;
            }

            //记录本对象的父容器
            this.parCon = con;

            this.mExcelCtl = new AxEDOfficeLib.AxEDOffice();

            try
            {
                //添加控件
                con.Controls.Add(this.mExcelCtl);
            }
            catch (Exception ex)
            {
                // On failure the editor is dropped and Print is not created, leaving only the
                // label visible.
                label1.Visible = true;
                //移除控件
                con.Controls.Remove(mExcelCtl);
                this.mExcelCtl = null;
                return false;
            }
            //隐藏菜单
            mExcelCtl.ShowMenubar(false);
			this.mExcelCtl.Dock = DockStyle.Fill;

            Print = new Print(this.mExcelCtl, this);

            #endregion END

            // IsOpened is always true here, so any path that reaches this line reports success.
            return IsOpened;
        }

        public void GetCopy()
        {
            // The message box is shown only when the copy to the clipboard reports success.
            if (mExcelCtl != null && mExcelCtl.ExcelCopyToClipboard())//获取剪切板内容
            {
                MessageBox.Show(Convert.ToString(System.Windows.Forms.Clipboard.GetDataObject().GetData(DataFormats.Text)));
            }
        }

        /// <summary>
        /// 使用当前控件的父控件，重载执行
        /// </summary>
        /// <returns></returns>
        public bool Reset()
        {
            if (mExcelCtl == null)
            {
                return false;
            }

            //移除控件
            parCon.Controls.Remove(mExcelCtl);

            // Called without an argument, so the new editor goes into this control and parCon is
            // set back to this.
            init();
            return true;
        }

        /// <summary>
        /// 文档是否有改动
        /// </summary>
        public bool Saved => mExcelCtl == null ? true : mExcelCtl.IsDirty();
        /// <summary>
        /// 保存Excel
        /// </summary>
        /// <returns></returns>
        public bool SaveActiveWorkbook()
        {

            if (mExcelCtl == null)
            {
                return false;
            }

            if (Saved)
            {
                return mExcelCtl.Save();
            }
            else
            {
                // Nothing to save, so success is reported without calling the editor.
                return true;
            }

        }

        /// <summary>
        /// 将Excel另存为
        /// <para>注意：此方法修改焦点到excel</para> 
        /// </summary>
        /// <param name="path">另存为路径</param>
        /// <returns></returns>
        public bool SaveAs(string path)
        {
            if (mExcelCtl == null)
            {
                return false;
            }

            return mExcelCtl.SaveAs(path);

        }


        public string GetCellValue(int column, int row)
        {
            if (mExcelCtl == null)
            {
                return "";
            }

            // Column comes before row in both this signature and the editor call.
            return mExcelCtl.ExcelGetCellValue(column, row);
        }

        public string file => mExcelCtl == null ? "" : mExcelCtl.GetDocumentFullName();

        /// <summary>
        /// 打开Excel文件，如果参数中的文件名是空或文件不存在，则新建一个空白Excel文档
        /// </summary>
        /// <param name="filename">要打开文件的文件完整路径,默认参数==""</param>
        /// <returns>返回打开是否成功</returns>
        public bool OpenFile(string filename = "")
        {
            if (!IsOpened)
            {
                init();
            }

            if (mExcelCtl == null)
            {
                return false;
            }

            bool ret = false;
            // A missing path falls through to a new blank document; for example "C:\a.wps" that
            // does not exist gives a blank document saved under that name, while a missing
            // "C:\a.xlsx" gives a blank document that is not saved.
            if (filename != "" && File.Exists(filename))
            {
                ret = mExcelCtl.OpenExcel(filename);
            }
            else
            {
                ret = mExcelCtl.NewExcel();
                //注意：此方法修改焦点到excel
                if (filename != "" && OSEnvironment.GetKZM(filename).ToUpper() == ".WPS")
                {
                    mExcelCtl.SaveAs(filename);
                }
            }

            if (ret)
            {
                label1.Visible = false;
            }
            else
            {
                // The editor is hidden and the licence message shown, and false is returned.
                mExcelCtl.Visible = false;
                label1.Visible = true;
            }

            return ret;
        }

        /// <summary>
        /// 释放对象强制关闭Excel
        /// </summary>
        public void Close()
        {
            if (mExcelCtl == null)
            {
                return;
            }

            mExcelCtl.CloseDoc();
            //释放控件
            mExcelCtl.ExitOfficeApp();
            // IsOpened stays true, so later OpenFile calls will not re-create the editor and
            // return false.
            mExcelCtl = null;
        }

        /// <summary>
        /// 关闭Excel文档
        /// </summary>
        public void CloseExcel()
        {
            // Unlike Close, the editor is kept, so OpenFile can load another document into it.
            if (mExcelCtl == null)
            {
                return;
            }
            //是否修改
            SaveActiveWorkbook();
            //访问占用
            this.mExcelCtl.CloseDoc();
        }

        /// <summary>
        /// 显示打印配置窗口并完成打印
        /// </summary>
        public void ShowPrintConfig(PrintConf pc)
        {
            this.Print.ShowPrintConfig(pc);
        }

        #endregion END

        #region 清理模块

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the designer container is released here; the editor is handled by Close.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要操作以下方法中的代码内容
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(542, 364);
            this.label1.TabIndex = 0;
            this.label1.Text = "授权已过期或权限不足，请联系软件供应商！";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Visible = false;
            // 
            // OfficeOp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "OfficeOp";
            this.Size = new System.Drawing.Size(542, 364);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
