namespace LanriNex.Tool.ZBEdit {
    partial class ZBForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(ZBForm).FullName, typeof(ZBForm).Assembly);
            this.txtInn = new System.Windows.Forms.TextBox();
            this.btn1 = new System.Windows.Forms.Button();
            this.refbtn = new System.Windows.Forms.Button();
            this.lbxv = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtInn
            // 
            this.txtInn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInn.BackColor = System.Drawing.Color.Black;
            this.txtInn.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtInn.ForeColor = System.Drawing.Color.White;
            this.txtInn.Location = new System.Drawing.Point(4, 4);
            this.txtInn.Multiline = true;
            this.txtInn.Name = "txtInn";
            this.txtInn.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtInn.Size = new System.Drawing.Size(304, 420);
            this.txtInn.TabIndex = 0;
            this.txtInn.Text = resources.GetString("txtInn.Text");
            this.txtInn.WordWrap = false;
            this.txtInn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // btn1
            // 
            this.btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn1.Location = new System.Drawing.Point(5, 431);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(70, 39);
            this.btn1.TabIndex = 1;
            this.btn1.Text = "解除框选";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // refbtn
            // 
            this.refbtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.refbtn.Location = new System.Drawing.Point(81, 431);
            this.refbtn.Name = "refbtn";
            this.refbtn.Size = new System.Drawing.Size(70, 39);
            this.refbtn.TabIndex = 2;
            this.refbtn.Text = "竖旗显示";
            this.refbtn.UseVisualStyleBackColor = true;
            this.refbtn.Click += new System.EventHandler(this.refbtn_Click);
            // 
            // lbxv
            // 
            this.lbxv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbxv.AutoSize = true;
            this.lbxv.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbxv.Location = new System.Drawing.Point(157, 456);
            this.lbxv.Name = "lbxv";
            this.lbxv.Size = new System.Drawing.Size(59, 12);
            this.lbxv.TabIndex = 3;
            this.lbxv.Text = "错误提示";
            this.lbxv.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 477);
            this.Controls.Add(this.lbxv);
            this.Controls.Add(this.refbtn);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.txtInn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
              this.Name = "Form1";
            this.Opacity = 0.8D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "";

            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtInn;
        private System.Windows.Forms.Button btn1;
        private System.Windows.Forms.Button refbtn;
        private System.Windows.Forms.Label lbxv;
    }
}
