using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace Dialogs.Notice
{
    /// <summary>
    /// Notice window with a picture above a red message; layout values are fixed pixel sizes scaled
    /// by font at load.
    /// </summary>
    internal class NoticeForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox picTip;
        private SkyPanel pnlBG;
        private RichTextBox lblTip;

        /// <summary>
        /// Set once the user has read the message and closed the window.
        /// </summary>
        public bool Confirmed;

        /// <summary>
        /// Shows the message in the red text box under the picture.
        /// </summary>
        public NoticeForm(string message)
        {
            InitializeComponent();
            lblTip.Text = message;
            FormClosed += delegate { Confirmed = true; };
        }

        static NoticeForm()
        {
            // Runs once before the first instance, so resources the designer code loads can be
            // resolved.
        }

        protected override void Dispose(bool disposing)
        {
            // Only the managed dispose path frees components; components is never assigned here,
            // so this stays null.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Always called last so the base form releases its handle after owned parts.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(NoticeForm).FullName, typeof(NoticeForm).Assembly);
            this.picTip = new System.Windows.Forms.PictureBox();
            this.pnlBG = new SkyPanel();
            this.lblTip = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picTip)).BeginInit();
            this.pnlBG.SuspendLayout();
            this.SuspendLayout();
            // 
            // picTip
            // 
            this.picTip.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(9694))));
            this.picTip.Location = new System.Drawing.Point(12, 12);
            this.picTip.Name = Resources2.StringTable.GetString2(9732);
            this.picTip.Size = new System.Drawing.Size(623, 405);
            this.picTip.TabIndex = 0;
            this.picTip.TabStop = false;
            // 
            // pnlBG
            // 
            this.pnlBG.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.pnlBG.Controls.Add(this.lblTip);
            this.pnlBG.Location = new System.Drawing.Point(12, 423);
            this.pnlBG.Name = Resources2.StringTable.GetString2(43740);
            this.pnlBG.Size = new System.Drawing.Size(625, 93);
            this.pnlBG.TabIndex = 40;
            // 
            // lblTip
            // 
            this.lblTip.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
                                                 | AnchorStyles.Right)));
            this.lblTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.lblTip.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblTip.Location = new System.Drawing.Point(3, 3);
            this.lblTip.Name = Resources2.StringTable.GetString2(3814);
            this.lblTip.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblTip.Size = new System.Drawing.Size(619, 87);
            this.lblTip.TabIndex = 27;
            this.lblTip.Text = Resources2.StringTable.GetString2(52992);
            // 
            // NoticeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(649, 529);
            this.Controls.Add(this.pnlBG);
            this.Controls.Add(this.picTip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Resources2.StringTable.GetString2(53324);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Resources2.StringTable.GetString2(53346);
            ((System.ComponentModel.ISupportInitialize)(this.picTip)).EndInit();
            this.pnlBG.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
