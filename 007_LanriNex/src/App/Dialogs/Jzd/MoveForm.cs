/*
 * Dialog that hosts a move configuration panel above an OK button. Callers pass in a cache
 * operation and an existing config, and read the edited config back through the panel. The form
 * closes only after the panel's input validates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using Resources2;

namespace App.Dialogs.Jzd
{
#pragma warning disable CS0108
    internal class MoveForm : CenForm
    {
        /// <summary>
        /// Only OnOkClick sets this to true. Closing the form any other way leaves it false, which
        /// tells a confirmed edit apart from a dismissal.
        /// </summary>
        public bool Confirmed = false;
        private System.ComponentModel.IContainer components;
        private MoveJzdConfigPanels.MoveJzdConfigPanel panel;
        private System.Windows.Forms.Button okButton;

        public void ApplyOperation(RalvoDor._3输出.导航.MapForm.zdCachOp a)
        {
            panel.BindCache(a);
        }
        public TDQQ.s9.ZDTConfig.MoveJZDConfig GetConfig()
        {
            // The panel's result is cast to MoveJZDConfig, so a panel returning another type
            // throws here.
            return (TDQQ.s9.ZDTConfig.MoveJZDConfig)panel.GetConfig();
        }
        public void SetConfig(TDQQ.s9.ZDTConfig.MoveJZDConfig a)
        {
            panel.SetConfig(a);
        }
        private void OnOkClick(object a, EventArgs b)
        {
            if (panel.IsValid())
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
        public MoveForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.panel = new MoveJzdConfigPanels.MoveJzdConfigPanel();
            base.SuspendLayout();
            this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.okButton.Location = new System.Drawing.Point(320, 600);
            this.okButton.Name = Resources2.StringTable.GetString2(3574);
            this.okButton.Size = new System.Drawing.Size(67, 45);
            this.okButton.TabIndex = 2;
            this.okButton.Text = Resources2.StringTable.GetString2(6306);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOkClick);
            this.panel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.panel.Location = new System.Drawing.Point(7, 12);
            this.panel.Name = Resources2.StringTable.GetString2(53726);
            this.panel.Size = new System.Drawing.Size(379, 590);
            this.panel.TabIndex = 0;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(398, 655);
            base.Controls.Add((Control)this.okButton);
            base.Controls.Add((Control)this.panel);
            base.Name = Resources2.StringTable.GetString2(53852);
            this.Text = Resources2.StringTable.GetString2(22208);
            base.ResumeLayout(false);
        }
    }
#pragma warning restore CS0108
}
