#pragma warning disable 1591

namespace CoreUI.Cons
{
    partial class PsCheck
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
            // The container is only disposed on the managed path, and it stays null unless the
            // designer adds components to it.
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
            this.skyPanel1 = new SkyPanel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butSelX1 = new CoreUI.Cons.baseCon.ButSelX();
            this.skyPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // skyPanel1
            // 
            this.skyPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.skyPanel1.BackColor = System.Drawing.Color.White;
            this.skyPanel1.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.skyPanel1.Controls.Add(this.checkBox1);
            this.skyPanel1.Controls.Add(this.label1);
            this.skyPanel1.Location = new System.Drawing.Point(0, 0);
            this.skyPanel1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.skyPanel1.Name = "skyPanel1";
            this.skyPanel1.Size = new System.Drawing.Size(227, 42);
            this.skyPanel1.TabIndex = 2;
            this.skyPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.skyPanel1_MouseDown);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(50, 10);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(22, 21);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged_1);
            this.checkBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkBox1_MouseDown);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(84, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "全选";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label1_MouseDown);
            // 
            // butSelX1
            // 
            this.butSelX1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butSelX1.IsSel = false;
            this.butSelX1.Location = new System.Drawing.Point(182, 0);
            this.butSelX1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.butSelX1.Name = "butSelX1";
            this.butSelX1.Size = new System.Drawing.Size(40, 38);
            this.butSelX1.TabIndex = 2;
            this.butSelX1.TimeLeft = -1;
            this.butSelX1.Visible = false;
            // 
            // PsCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.skyPanel1);
            this.Controls.Add(this.butSelX1);
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.Name = "PsCheck";
            this.Size = new System.Drawing.Size(227, 42);
            this.skyPanel1.ResumeLayout(false);
            this.skyPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// These three are public so a hosting list can read the caption and checkbox directly and
        /// handle the panel's clicks. The toggle button stays private and is reached through
        /// MenChecked.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.Label label1;
        public SkyPanel skyPanel1;
        private CoreUI.Cons.baseCon.ButSelX butSelX1;
    }
}
#pragma warning restore
