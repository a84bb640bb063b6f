using CuttingConfigUI2;
using AnnotationControls;
using CuttingAnchorUi;


namespace FractionEditor3
{
    partial class FractionAnnotationPanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox DenominatorSpacingBox;
        public System.Windows.Forms.Label DenominatorSpacingLabel;
        public System.Windows.Forms.TextBox NumeratorSpacingBox;
        public System.Windows.Forms.Label NumeratorSpacingLabel;
        private CuttingLinePanel fractionLine;
        private TextStyleSettingsControl denominatorStyle;
        private TextStyleSettingsControl numeratorStyle;
        public System.Windows.Forms.TextBox RightSpacingBox;
        private TextStyleSettingsControl rightStyle;
        public System.Windows.Forms.Label RightLabel;
        private System.Windows.Forms.SplitContainer splitContainer;
        private AnchorSettingsPanel anchorPanel;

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
            this.RightLabel = new System.Windows.Forms.Label();
            this.rightStyle = new TextStyleSettingsControl();
            this.anchorPanel = new AnchorSettingsPanel();
            this.numeratorStyle = new TextStyleSettingsControl();
            this.DenominatorSpacingBox = new System.Windows.Forms.TextBox();
            this.fractionLine = new CuttingLinePanel();
            this.NumeratorSpacingBox = new System.Windows.Forms.TextBox();
            this.NumeratorSpacingLabel = new System.Windows.Forms.Label();
            this.DenominatorSpacingLabel = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.RightSpacingBox = new System.Windows.Forms.TextBox();
            this.denominatorStyle = new TextStyleSettingsControl();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            //
            // RightLabel
            //
            this.RightLabel.AutoSize = true;
            this.RightLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.RightLabel.Location = new System.Drawing.Point(9, 163);
            this.RightLabel.Name = global::Resources2.StringTable.GetString2(3526);
            this.RightLabel.Size = new System.Drawing.Size(77, 12);
            this.RightLabel.TabIndex = 89;
            this.RightLabel.Text = global::Resources2.StringTable.GetString2(58516);
            //
            // rightStyle
            //
            this.rightStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rightStyle.Location = new System.Drawing.Point(3, 0);
            this.rightStyle.Name = global::Resources2.StringTable.GetString2(58610);
            this.rightStyle.Size = new System.Drawing.Size(386, 189);
            this.rightStyle.TabIndex = 86;
            this.rightStyle.SetTitleText(global::Resources2.StringTable.GetString2(49890));
            //
            // anchorPanel
            //
            this.anchorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.anchorPanel.Location = new System.Drawing.Point(3, 196);
            this.anchorPanel.Name = global::Resources2.StringTable.GetString2(54338);
            this.anchorPanel.Size = new System.Drawing.Size(386, 197);
            this.anchorPanel.TabIndex = 90;
            //
            // numeratorStyle
            //
            this.numeratorStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numeratorStyle.Location = new System.Drawing.Point(0, 0);
            this.numeratorStyle.Name = global::Resources2.StringTable.GetString2(57360);
            this.numeratorStyle.Size = new System.Drawing.Size(349, 190);
            this.numeratorStyle.TabIndex = 79;
            this.numeratorStyle.SetTitleText(global::Resources2.StringTable.GetString2(49816));
            //
            // DenominatorSpacingBox
            //
            this.DenominatorSpacingBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DenominatorSpacingBox.BackColor = System.Drawing.Color.White;
            this.DenominatorSpacingBox.Location = new System.Drawing.Point(81, 493);
            this.DenominatorSpacingBox.Name = global::Resources2.StringTable.GetString2(11342);
            this.DenominatorSpacingBox.Size = new System.Drawing.Size(259, 21);
            this.DenominatorSpacingBox.TabIndex = 85;
            //
            // fractionLine
            //
            this.fractionLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fractionLine.Location = new System.Drawing.Point(0, 196);
            this.fractionLine.Name = global::Resources2.StringTable.GetString2(58532);
            this.fractionLine.Size = new System.Drawing.Size(349, 132);
            this.fractionLine.TabIndex = 81;
            //
            // NumeratorSpacingBox
            //
            this.NumeratorSpacingBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NumeratorSpacingBox.BackColor = System.Drawing.Color.White;
            this.NumeratorSpacingBox.Location = new System.Drawing.Point(81, 162);
            this.NumeratorSpacingBox.Name = global::Resources2.StringTable.GetString2(3604);
            this.NumeratorSpacingBox.Size = new System.Drawing.Size(259, 21);
            this.NumeratorSpacingBox.TabIndex = 83;
            //
            // NumeratorSpacingLabel
            //
            this.NumeratorSpacingLabel.AutoSize = true;
            this.NumeratorSpacingLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.NumeratorSpacingLabel.Location = new System.Drawing.Point(2, 167);
            this.NumeratorSpacingLabel.Name = global::Resources2.StringTable.GetString2(17220);
            this.NumeratorSpacingLabel.Size = new System.Drawing.Size(77, 12);
            this.NumeratorSpacingLabel.TabIndex = 82;
            this.NumeratorSpacingLabel.Text = global::Resources2.StringTable.GetString2(58516);
            //
            // DenominatorSpacingLabel
            //
            this.DenominatorSpacingLabel.AutoSize = true;
            this.DenominatorSpacingLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.DenominatorSpacingLabel.Location = new System.Drawing.Point(9, 496);
            this.DenominatorSpacingLabel.Name = global::Resources2.StringTable.GetString2(3962);
            this.DenominatorSpacingLabel.Size = new System.Drawing.Size(77, 12);
            this.DenominatorSpacingLabel.TabIndex = 84;
            this.DenominatorSpacingLabel.Text = global::Resources2.StringTable.GetString2(58516);
            //
            // splitContainer
            //
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = global::Resources2.StringTable.GetString2(13572);
            //
            // splitContainer.Panel1
            //
            this.splitContainer.Panel1.Controls.Add(this.DenominatorSpacingBox);
            this.splitContainer.Panel1.Controls.Add(this.DenominatorSpacingLabel);
            this.splitContainer.Panel1.Controls.Add(this.NumeratorSpacingBox);
            this.splitContainer.Panel1.Controls.Add(this.NumeratorSpacingLabel);
            this.splitContainer.Panel1.Controls.Add(this.numeratorStyle);
            this.splitContainer.Panel1.Controls.Add(this.denominatorStyle);
            this.splitContainer.Panel1.Controls.Add(this.fractionLine);
            //
            // splitContainer.Panel2
            //
            this.splitContainer.Panel2.Controls.Add(this.anchorPanel);
            this.splitContainer.Panel2.Controls.Add(this.RightSpacingBox);
            this.splitContainer.Panel2.Controls.Add(this.RightLabel);
            this.splitContainer.Panel2.Controls.Add(this.rightStyle);
            this.splitContainer.Size = new System.Drawing.Size(749, 529);
            this.splitContainer.SplitterDistance = 356;
            this.splitContainer.TabIndex = 90;
            //
            // RightSpacingBox
            //
            this.RightSpacingBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RightSpacingBox.BackColor = System.Drawing.Color.White;
            this.RightSpacingBox.Location = new System.Drawing.Point(83, 160);
            this.RightSpacingBox.Name = global::Resources2.StringTable.GetString2(3660);
            this.RightSpacingBox.Size = new System.Drawing.Size(296, 21);
            this.RightSpacingBox.TabIndex = 87;
            //
            // denominatorStyle 
            //
            this.denominatorStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.denominatorStyle.Location = new System.Drawing.Point(0, 334);
            this.denominatorStyle.Name = global::Resources2.StringTable.GetString2(58572);
            this.denominatorStyle.Size = new System.Drawing.Size(349, 187);
            this.denominatorStyle.TabIndex = 80;
            this.denominatorStyle.SetTitleText(global::Resources2.StringTable.GetString2(49834));
            //
            // FractionAnnotationPanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.splitContainer);
            this.Name = global::Resources2.StringTable.GetString2(59770);
            this.Size = new System.Drawing.Size(749, 529);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
