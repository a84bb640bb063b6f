/*
 * Wraps an AxEDOffice ActiveX control that hosts Excel inside a WinForms UserControl. init creates
 * the control, docks it in a host container and builds the Print helper. If hosting fails, the
 * "unsupported" label is shown instead and the office field stays null. Every other member checks
 * that field and returns a neutral value (false, "" or true) when it is null. OpenFile initialises
 * lazily on first use, Close tears the control down, and Reset rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Interop.Excel;

namespace TalraTo
{
    public partial class OfficeOp : UserControl
    {
        /// <summary>
        /// Null before init, after a failed init, and after Close.
        /// </summary>
        private AxEDOfficeLib.AxEDOffice office;
        /// <summary>
        /// Assigned only by a successful init, so it is null until then.
        /// </summary>
        public Print Print;
        /// <summary>
        /// 是否已经初始化
        /// </summary>
        private bool isInit;
        /// <summary>
        /// 父控件
        /// </summary>
        public Control parCon;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// With no argument the control is hosted in this UserControl and parCon is set to this.
        /// Returns false, with the label shown, when the control cannot be added.
        /// </summary>
        public bool init(Control con = null)
        {
            isInit = true;
            if (con == null)
            {
                con = this;
            }
            this.parCon = con;
            office = new AxEDOfficeLib.AxEDOffice();
            try
            {
                // An exception while adding the ActiveX control is treated as an unsupported
                // environment.
                con.Controls.Add(office);
            }
            catch (Exception)
            {
                this.label1.Visible = true;
                con.Controls.Remove(office);
                office = null;
                return false;
            }
            office.ShowMenubar(false);
            office.Dock = DockStyle.Fill;
            this.Print = new Print(office,this);
            return true;
        }
        /// <summary>
        /// 复制选中的内容
        /// </summary>
        public void GetCopy()
        {
            // Reads the clipboard only when ExcelCopyToClipboard reports success, then shows the
            // copied cells as plain text.
            if (office != null && office.ExcelCopyToClipboard())
            {
                string s = "";
                System.Windows.Forms.IDataObject iData = Clipboard.GetDataObject();
                s = Convert.ToString(iData.GetData(DataFormats.Text));
                MessageBox.Show(s);
            }
        }
        /// <summary>
        /// 返回打开之前的Office
        /// </summary>
        public bool Reset()
        {
            if (office != null)
            {
                // init is called below without an argument, so the new control is hosted in this
                // control and parCon becomes this, whatever parent was used before.
                parCon.Controls.Remove(office);
            }
            this.init();
            return true;
        }
        /// <summary>
        /// 是否保存过，office是否脏
        /// </summary>
        public bool Saved
        {
            // With no control it reports true; otherwise it returns the result of IsDirty
            // directly.
            get{
                if (this.office == null)
                {
                    return true;
                }
                return this.office.IsDirty();
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public bool SaveActiveWorkbook()
        {
            if (this.office == null)
            {
                return false;
            }
            // When Saved is false this returns true without calling Save.
            if (!Saved)
            {
                return true;
            }
            return this.office.Save(); ;
        }
        public bool SaveAs(string path)
        {
            if (this.office == null)
            {
                return false;
            }
            return office.SaveAs(path);
        }
        public string GetCellValue(int column, int row)
        {
            if (this.office == null)
            {
                return "";
            }
            return this.office.ExcelGetCellValue(column, row);
        }
        /// <summary>
        /// 返回打开的文件路径
        /// </summary>
        public string file{
            get
            {
                if (this.office == null)
                {
                    return "";
                }
                return this.office.GetDocumentFullName();
            }
        }
        /// <summary>
        /// 打开本地文件
        /// </summary>
        /// <param name="filename">文件路径</param>
        /// <returns></returns>
        public bool OpenFile(string filename = "")
        {
            bool isopen = false;
            if (!isInit)
            {
                this.init();
            }
            if (this.office == null)
            {
                return false;
            }
            // An empty name creates a new workbook and an existing path is opened. Any other path
            // creates a new workbook that is saved under that name only when the extension check
            // below matches.
            if (filename == "")
            {
                isopen = this.office.NewExcel();
            }
            else if (File.Exists(filename))
            {
                isopen = office.OpenExcel(filename);
            }
            else
            {
                isopen = office.NewExcel();
                // The extension from GetKZM is upper-cased before it is compared with skstr(1077).
                if (filename != "" && CoreSYS.OSEnvironment.GetKZM(filename).ToUpper() == skstr(1077))
                {
                    office.SaveAs(filename);
                }
            }
            if (isopen)
            {
                this.label1.Visible = false;
            }
            else
            {
                // On failure the Office control is hidden and the label takes its place.
                this.office.Visible = false;
                this.label1.Visible = true;
            }
            return isopen;
        }
        /// <summary>
        /// 关闭当前文档
        /// </summary>
        public void Close()
        {

            if (this.office == null)
            {
                return ;
            }
            // This also exits the Office application. Because isInit stays true, a later OpenFile
            // returns false, and Reset is what recreates the control.
            this.office.CloseDoc();
            this.office.ExitOfficeApp();
            this.office = null;
        }
        /// <summary>
        /// 关闭Excel实例
        /// </summary>
        public void CloseExcel()
        {
            if (this.office == null)
            {
                return;
            }
            // Unlike Close, this keeps the application and the control alive and only saves and
            // closes the document.
            this.SaveActiveWorkbook();
            this.office.CloseDoc();
        }
        /// <summary>
        /// 显示打印配置窗口
        /// </summary>
        /// <param name="pc">打印配置类</param>
        public void ShowPrintConfig(SuperExcel.ExcelCore.PrintConf pc)
        {
            // Needs a successful init first, because Print is only assigned there.
            this.Print.ShowPrintConfig(pc);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Visible = false;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(542, 364);
            this.label1.TabIndex = 0;
            this.label1.Text = "页面控件不支持当前操作系统";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OfficeOp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "OfficeOp";
            this.Size = new Size(542, 364);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
