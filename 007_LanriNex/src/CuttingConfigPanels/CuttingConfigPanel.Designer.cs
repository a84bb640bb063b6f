namespace CuttingConfigPanels
{
    partial class CuttingConfigPanel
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
            this.x1_文字样式配置Ctrl_基础 = new AnnotationControls.TextStyleSettingsControl();
            this.SuspendLayout();
            // 
            // x1_文字样式配置Ctrl_基础
            // 
            this.x1_文字样式配置Ctrl_基础.Dock = System.Windows.Forms.DockStyle.Fill;
            this.x1_文字样式配置Ctrl_基础.Location = new System.Drawing.Point(0, 0);
            this.x1_文字样式配置Ctrl_基础.Name = "x1_文字样式配置Ctrl_基础";
            this.x1_文字样式配置Ctrl_基础.Size = new System.Drawing.Size(422, 162);
            this.x1_文字样式配置Ctrl_基础.TabIndex = 0;
            this.x1_文字样式配置Ctrl_基础.SetTitleText(Resources2.StringTable.GetString2(59690));
            // 
            // X1_cutPatternsConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.x1_文字样式配置Ctrl_基础);
            this.Name = "X1_cutPatternsConfig";
            this.Size = new System.Drawing.Size(422, 162);
            this.ResumeLayout(false);

        }

        #endregion

        private AnnotationControls.TextStyleSettingsControl x1_文字样式配置Ctrl_基础;
    }
}
