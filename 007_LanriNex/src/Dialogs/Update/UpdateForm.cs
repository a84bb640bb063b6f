using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace Dialogs.Update
{
    /// <summary>
    /// Update window with a green message panel above a red one, both filled from stored texts.
    /// </summary>
    internal class UpdateForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SkyPanel pnlBG;
        private RichTextBox lblTip;
        private SkyPanel pnlTop;
        private RichTextBox lblTip1;

        static UpdateForm()
        {
            // Must run before InitializeComponent reads any stored text or image.
        }

        public UpdateForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Skipped on the finalizer path, where other managed objects may already be gone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Must run even when components is null so the form's own handle is freed.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(UpdateForm).FullName, typeof(UpdateForm).Assembly);
            this.pnlBG = new SkyPanel();
            this.lblTip = new System.Windows.Forms.RichTextBox();
            this.pnlTop = new SkyPanel();
            this.lblTip1 = new System.Windows.Forms.RichTextBox();
            this.pnlBG.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBG
            // 
            this.pnlBG.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.pnlBG.Controls.Add(this.lblTip);
            this.pnlBG.Location = new System.Drawing.Point(12, 162);
            this.pnlBG.Name = Resources2.StringTable.GetString2(43740);
            this.pnlBG.Size = new System.Drawing.Size(645, 106);
            this.pnlBG.TabIndex = 41;
            // 
            // lblTip
            // 
            this.lblTip.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
                                                 | AnchorStyles.Right)));
            this.lblTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))),
                                                                  ((int)(((byte)(250)))));
            this.lblTip.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))),
                                                                  ((int)(((byte)(0)))));
            this.lblTip.Location = new System.Drawing.Point(3, 3);
            this.lblTip.Name = Resources2.StringTable.GetString2(3814);
            this.lblTip.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblTip.Size = new System.Drawing.Size(639, 100);
            this.lblTip.TabIndex = 27;
            this.lblTip.Text = resources.GetString(Resources2.StringTable.GetString2(44462));
            // 
            // pnlTop
            // 
            this.pnlTop.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.pnlTop.Controls.Add(this.lblTip1);
            this.pnlTop.Location = new System.Drawing.Point(12, 12);
            this.pnlTop.Name = Resources2.StringTable.GetString2(5486);
            this.pnlTop.Size = new System.Drawing.Size(645, 151);
            this.pnlTop.TabIndex = 40;
            // 
            // lblTip1
            // 
            this.lblTip1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
                                                  | AnchorStyles.Right)));
            this.lblTip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))),
                                                                   ((int)(((byte)(250)))));
            this.lblTip1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblTip1.ForeColor = System.Drawing.Color.Green;
            this.lblTip1.Location = new System.Drawing.Point(3, 3);
            this.lblTip1.Name = Resources2.StringTable.GetString2(3726);
            this.lblTip1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblTip1.Size = new System.Drawing.Size(639, 145);
            this.lblTip1.TabIndex = 27;
            this.lblTip1.Text = resources.GetString(Resources2.StringTable.GetString2(51650));
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 276);
            this.Controls.Add(this.pnlBG);
            this.Controls.Add(this.pnlTop);
            this.Name = Resources2.StringTable.GetString2(53364);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Resources2.StringTable.GetString2(20208);
            this.pnlBG.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
