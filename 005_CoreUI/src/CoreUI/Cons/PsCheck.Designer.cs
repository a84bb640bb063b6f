namespace CoreUI.Cons
{
    using System.Windows.Forms;
    using System;

    partial class PsCheck
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //=================[Windows Form Designer generated code]============================//
        #region [Windows Form Designer generated code]
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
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
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label1_MouseDown);
            // 
            // butSelX1
            // 
            this.butSelX1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butSelX1.IsSel = false;
            this.butSelX1.Location = new System.Drawing.Point(182, 0);
            this.butSelX1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.butSelX1.Name = "qmnsnJCH8L";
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

        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.Label label1;
        public SkyPanel skyPanel1;
        private CoreUI.Cons.baseCon.ButSelX butSelX1;
    }
}
