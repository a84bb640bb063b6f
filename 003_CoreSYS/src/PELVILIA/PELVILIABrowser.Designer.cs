namespace PELVILIA
{
    partial class PELVILIABrowser
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.ieBrowser1 = new PELVILIA.Browser.ExtendedWebBrowser();
            this.SuspendLayout();
            // 
            // ieBrowser1
            // 
            this.ieBrowser1.Location = new System.Drawing.Point(0, 0);
            this.ieBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.ieBrowser1.Name = "ieBrowser1";
            this.ieBrowser1.Size = new System.Drawing.Size(244, 194);
            this.ieBrowser1.TabIndex = 1;
            // 
            // PELVILIABrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ieBrowser1);
            this.Name = "PELVILIABrowser";
            this.Size = new System.Drawing.Size(424, 269);
            this.ResumeLayout(false);

        }

        #endregion

        public PELVILIA.Browser.ExtendedWebBrowser ieBrowser1;
    }
}
