/*
 * Multi-move counterpart of the single move dialog. A MultiMovePanel receives a cache operation
 * and a MoveMuilConfig and returns the edited config. The form records confirmation only when the
 * panel accepts its input.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using Resources2;

namespace App.Dialogs.Muil
{
#pragma warning disable CS0108
    internal class MultiMoveForm : CenForm
    {
        public bool Confirmed = false;
        private System.ComponentModel.IContainer components;
        private MultiMoveConfigPanels.MultiMovePanel panel;
        private System.Windows.Forms.Button okButton;

        public void ApplyOperation(RalvoDor._3输出.导航.MapForm.zdCachOp a)
        {
            panel.ApplyCache(a);
        }
        public TDQQ.s9.ZDTConfig.MoveMuilConfig GetConfig()
        {
            return panel.GetConfig();
        }
        public void SetConfig(TDQQ.s9.ZDTConfig.MoveMuilConfig a)
        {
            panel.SetConfig(a);
        }
        /// <summary>
        /// If ValidateInput fails, the dialog stays open and Confirmed remains false, so the user
        /// can correct the fields and press OK again.
        /// </summary>
        private void OnOkClick(object a, EventArgs b)
        {
            if (panel.ValidateInput())
            {
                Confirmed = true;
                Close();
            }
        }
        protected override void Dispose(bool a)
        {
            if (a && components != null)
            {
                components.Dispose();
            }
            base.Dispose(a);
        }
        /// <summary>
        /// All layout and handler wiring happens in InitializeComponent, so panel and okButton are
        /// non-null once construction ends.
        /// </summary>
        public MultiMoveForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.panel = new MultiMoveConfigPanels.MultiMovePanel();
            base.SuspendLayout();
            this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.okButton.Location = new System.Drawing.Point(358, 532);
            this.okButton.Name = Resources2.StringTable.GetString2(3574);
            this.okButton.Size = new System.Drawing.Size(56, 37);
            this.okButton.TabIndex = 2;
            this.okButton.Text = Resources2.StringTable.GetString2(6306);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOkClick);
            this.panel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.panel.Location = new System.Drawing.Point(12, 12);
            this.panel.Name = Resources2.StringTable.GetString2(53772);
            this.panel.Size = new System.Drawing.Size(402, 518);
            this.panel.TabIndex = 0;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(426, 579);
            base.Controls.Add((Control)this.okButton);
            base.Controls.Add((Control)this.panel);
            base.Name = Resources2.StringTable.GetString2(53814);
            this.Text = Resources2.StringTable.GetString2(22232);
            base.ResumeLayout(false);
        }
    }
#pragma warning restore CS0108
}
