namespace CoreUI.TabMenu
{
    partial class TabConView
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabConX1 = new CoreUI.TabMenu.TabConX();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(1, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(718, 426);
            this.panel1.TabIndex = 3;
            // 
            // tabConX1
            // 
            this.tabConX1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabConX1.Location = new System.Drawing.Point(0, 0);
            this.tabConX1.Name = "tabConX1";
            this.tabConX1.SelectTab_ = 0;
            this.tabConX1.Size = new System.Drawing.Size(720, 25);
            this.tabConX1.TabIndex = 2;
            this.tabConX1.Text = "tabConX1";
            // 
            // TabConView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabConX1);
            this.Name = "TabConView";
            this.Size = new System.Drawing.Size(720, 451);
            this.ResumeLayout(false);

        }

        #endregion
        public TabConX tabConX1;
        private System.Windows.Forms.Panel panel1;
    }
}
