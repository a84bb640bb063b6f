/*
 * A WinForms editor for a fraction's settings: text styles for the numerator and denominator, a
 * fraction line panel, and the numerator and denominator gaps. LoadContent fills the sub-controls'
 * option lists. ApplyConfig copies an x2Config into the controls, and ReadConfig builds a new
 * x2Config from them. ValidateInput should pass before ReadConfig is called, because ReadConfig
 * parses the gap boxes directly.
 */
using RalvoDor;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resources2;
using CoreSYS;
using CuttingConfigUI2;
using AnnotationControls;
using LanriNex;
using RalvoDor._3输出.导航.MapForm;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;

namespace CuttingConfigEditor
{
    internal class FractionConfigControl : UserControl
    {
        private IContainer components;

        private TextStyleSettingsControl numeratorStyleControl;

        private TextStyleSettingsControl denominatorStyleControl;

        private CuttingLinePanel fractionLinePanel;

        public Label NumeratorLabel;

        public TextBox DenominatorGapBox;

        public Label DenominatorGapLabel;

        private Panel bottomPanel;

        public TextBox NumeratorGapBox;

        public void LoadContent(zdCachOp a)
        {
            this.numeratorStyleControl.PopulateOptionLists(a);
            this.denominatorStyleControl.PopulateOptionLists(a);
            this.fractionLinePanel.PopulateLists();
        }

        /// <summary>
        /// Checks run in order (numerator, denominator, line panel, then both gap boxes) and stop
        /// at the first failure.
        /// </summary>
        public bool ValidateInput()
        {
            if (!this.numeratorStyleControl.ValidateInput())
            {
                return false;
            }
            if (!this.denominatorStyleControl.ValidateInput())
            {
                return false;
            }
            if (!this.fractionLinePanel.IsInputValid())
            {
                return false;
            }
            if (!BoxSelector.con是否为大于等于0的小数(this.NumeratorGapBox))
            {
                return false;
            }
            if (!BoxSelector.con是否为大于等于0的小数(this.DenominatorGapBox))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// double.Parse throws a FormatException on text like "" or "abc", so a failed
        /// ValidateInput must block this call.
        /// </summary>
        public x2Config ReadConfig()
        {
            return new x2Config
            {
                分子 = this.numeratorStyleControl.GetStyleConfig(),
                分母 = this.denominatorStyleControl.GetStyleConfig(),
                分数线 = this.fractionLinePanel.GetConfig(),
                分子间隔 = double.Parse(this.NumeratorGapBox.Text),
                分母间隔 = double.Parse(this.DenominatorGapBox.Text)
            };
        }

        public void ApplyConfig(x2Config a)
        {
            this.numeratorStyleControl.ApplyStyleConfig(a.分子);
            this.denominatorStyleControl.ApplyStyleConfig(a.分母);
            this.fractionLinePanel.ApplyConfig(a.分数线);
            // ToString and double.Parse both use the current culture, so 1.5 is written to the box
            // and reads back as 1.5.
            this.NumeratorGapBox.Text = a.分子间隔.ToString();
            this.DenominatorGapBox.Text = a.分母间隔.ToString();
        }

        protected override void Dispose(bool a)
        {
            if (a)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(a);
        }

        /// <summary>
        /// The controls are stacked vertically: numerator at y=0, fraction line at 192 and
        /// denominator at 331. Each gap box sits inside the lower part of its style control (y=158
        /// and y=490).
        /// </summary>
        private void InitializeComponent()
        {
            numeratorStyleControl = new TextStyleSettingsControl();
            denominatorStyleControl = new TextStyleSettingsControl();
            fractionLinePanel = new CuttingLinePanel();
            NumeratorGapBox = new TextBox();
            NumeratorLabel = new Label();
            DenominatorGapBox = new TextBox();
            DenominatorGapLabel = new Label();
            bottomPanel = new Panel();
            SuspendLayout();
            numeratorStyleControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            numeratorStyleControl.Location = new Point(0, 0);
            numeratorStyleControl.Name = StringTable.GetString2(57360);
            numeratorStyleControl.Size = new Size(422, 186);
            numeratorStyleControl.TabIndex = 1;
            numeratorStyleControl.SetTitleText(StringTable.GetString2(49816));
            denominatorStyleControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            denominatorStyleControl.Location = new Point(0, 331);
            denominatorStyleControl.Name = StringTable.GetString2(58572);
            denominatorStyleControl.Size = new Size(422, 187);
            denominatorStyleControl.TabIndex = 73;
            denominatorStyleControl.SetTitleText(StringTable.GetString2(49834));
            fractionLinePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            fractionLinePanel.Location = new Point(0, 192);
            fractionLinePanel.Name = StringTable.GetString2(58532);
            fractionLinePanel.Size = new Size(422, 134);
            fractionLinePanel.TabIndex = 74;
            NumeratorGapBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            NumeratorGapBox.BackColor = Color.White;
            NumeratorGapBox.Location = new Point(80, 158);
            NumeratorGapBox.Name = StringTable.GetString2(3604);
            NumeratorGapBox.Size = new Size(333, 21);
            NumeratorGapBox.TabIndex = 76;
            NumeratorLabel.AutoSize = true;
            NumeratorLabel.BackColor = Color.FromArgb(250, 250, 250);
            NumeratorLabel.Location = new Point(5, 162);
            NumeratorLabel.Name = StringTable.GetString2(17220);
            NumeratorLabel.Size = new Size(77, 12);
            NumeratorLabel.TabIndex = 75;
            NumeratorLabel.Text = StringTable.GetString2(58516);
            DenominatorGapBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            DenominatorGapBox.BackColor = Color.White;
            DenominatorGapBox.Location = new Point(80, 490);
            DenominatorGapBox.Name = StringTable.GetString2(11342);
            DenominatorGapBox.Size = new Size(333, 21);
            DenominatorGapBox.TabIndex = 78;
            DenominatorGapLabel.AutoSize = true;
            DenominatorGapLabel.BackColor = Color.FromArgb(250, 250, 250);
            DenominatorGapLabel.Location = new Point(5, 494);
            DenominatorGapLabel.Name = StringTable.GetString2(3962);
            DenominatorGapLabel.Size = new Size(77, 12);
            DenominatorGapLabel.TabIndex = 77;
            DenominatorGapLabel.Text = StringTable.GetString2(58516);
            bottomPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            bottomPanel.Location = new Point(14, 520);
            bottomPanel.Name = StringTable.GetString2(3408);
            bottomPanel.Size = new Size(393, 10);
            bottomPanel.TabIndex = 79;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(bottomPanel);
            Controls.Add(DenominatorGapBox);
            Controls.Add(DenominatorGapLabel);
            Controls.Add(NumeratorGapBox);
            Controls.Add(NumeratorLabel);
            Controls.Add(fractionLinePanel);
            Controls.Add(denominatorStyleControl);
            Controls.Add(numeratorStyleControl);
            Name = StringTable.GetString2(59736);
            Size = new Size(422, 531);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
