/*
 * Wraps a single-move settings panel in a dialog and forwards map cache binding and config reads
 * and writes to it. The confirm button closes the form only when the panel's input validates, and
 * it marks ConfirmedClose first. A caller can read ConfirmedClose after the dialog ends to tell a
 * confirmed close from a cancel.
 */
using CoreUI;
using MoveConfigPanels;
using RalvoDor._3输出.导航.MapForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TDQQ.s9.ZDTConfig;

namespace App.Dialogs.Move1
{
    internal class Move1ConfigForm : CenForm
    {
        /// <summary>
        /// Set to true only by button1_Click and never cleared, so reusing one form instance keeps
        /// an earlier true.
        /// </summary>
        public bool ConfirmedClose;

        private IContainer components;

        private SingleMovePanel singleMovePanel;

        private Button button1;

        public Move1ConfigForm()
        {
            InitializeComponent();
        }

        public void SetMapSource(zdCachOp A_0)
        {
            singleMovePanel.ApplyCache(A_0);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // If validation fails, the form stays open and ConfirmedClose is left unchanged.
            if (singleMovePanel.ValidateInput())
            {
                ConfirmedClose = true;
                Close();
            }
        }

        public Move1Config GetMove1Config()
        {
            return singleMovePanel.GetConfig();
        }

        public void SetMove1Config(Move1Config A_0)
        {
            singleMovePanel.SetConfig(A_0);
        }

        protected override void Dispose(bool A_0)
        {
            if (A_0 && components != null)
            {
                components.Dispose();
            }
            base.Dispose(A_0);
        }

        private void InitializeComponent()
        {
            singleMovePanel = new SingleMovePanel();
            button1 = new Button();
            base.SuspendLayout();
            singleMovePanel.Anchor = (AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top);
            singleMovePanel.Location = new Point(12, 12);
            singleMovePanel.Name = "lrWsG2r5FE";
            singleMovePanel.Size = new Size(389, 378);
            singleMovePanel.TabIndex = 0;
            button1.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom);
            button1.Location = new Point(345, 396);
            button1.Name = "button1";
            button1.Size = new Size(56, 37);
            button1.TabIndex = 1;
            button1.Text = "确定";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(413, 440);
            base.Controls.Add(button1);
            base.Controls.Add(singleMovePanel);
            base.Name = "Form3";
            Text = "配置";
            base.ResumeLayout(false);
        }
    }
}
