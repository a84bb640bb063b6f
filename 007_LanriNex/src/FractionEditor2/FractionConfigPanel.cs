/*
 * A WinForms user control that edits one x3Config: three text-style editors, a line panel and
 * three gap text boxes. LoadConfig pushes each field of a config into its child control,
 * ValidateInput checks every child and box, and BuildConfig reads them back into a new x3Config.
 * BuildConfig uses double.Parse on the box text, which throws on text it can't read, so
 * ValidateInput is the check to run before it.
 */
namespace FractionEditor2
{
	internal class FractionConfigPanel : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.TextBox denominatorGapBox;
		public System.Windows.Forms.Label denominatorGapLabel;
		public System.Windows.Forms.TextBox numeratorGapBox;
		public System.Windows.Forms.Label numeratorGapLabel;
		private CuttingConfigUI2.CuttingLinePanel fractionLinePanel;
		private AnnotationControls.TextStyleSettingsControl denominatorStyle;
		private AnnotationControls.TextStyleSettingsControl numeratorStyle;
		public System.Windows.Forms.TextBox rightGapBox;
		private AnnotationControls.TextStyleSettingsControl rightStyle;
		public System.Windows.Forms.Label rightGapLabel;

		/// <summary>
		/// Passes the same operation object to all three style editors, then refills the line
		/// panel's lists through ClearLineEditor.
		/// </summary>
		public void ApplyOperation(RalvoDor._3输出.导航.MapForm.zdCachOp a)
		{
			numeratorStyle.PopulateOptionLists(a);
			denominatorStyle.PopulateOptionLists(a);
			rightStyle.PopulateOptionLists(a);
			ClearLineEditor(fractionLinePanel);
		}
		/// <summary>
		/// Stops at the first failing check, in this order: numerator, denominator and right
		/// styles, the line panel, then the three gap boxes; returns true only when all seven pass.
		/// </summary>
		public bool ValidateInput()
		{
			if (!numeratorStyle.ValidateInput())
			{
				return false;
			}
			if (!denominatorStyle.ValidateInput())
			{
				return false;
			}
			if (!rightStyle.ValidateInput())
			{
				return false;
			}
			if (!fractionLinePanel.IsInputValid())
			{
				return false;
			}
			if (!CoreSYS.BoxSelector.con是否为大于等于0的小数(numeratorGapBox))
			{
				return false;
			}
			if (!CoreSYS.BoxSelector.con是否为大于等于0的小数(denominatorGapBox))
			{
				return false;
			}
			if (!CoreSYS.BoxSelector.con是否为大于等于0的小数(rightGapBox))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// These static helpers take object and cast it, so passing a control of another type
		/// throws InvalidCastException.
		/// </summary>
		internal static void ClearLineEditor(object a)
		{
			((CuttingConfigUI2.CuttingLinePanel)a).PopulateLists();
		}

		internal static bool HasStyleContent(object a)
		{
			return ((AnnotationControls.TextStyleSettingsControl)a).ValidateInput();
		}

		internal static bool IsLineValid(object a)
		{
			return ((CuttingConfigUI2.CuttingLinePanel)a).IsInputValid();
		}

		internal static bool IsNonNegativeDecimal(object a)
		{
			return CoreSYS.BoxSelector.con是否为大于等于0的小数((System.Windows.Forms.Control)a);
		}
		/// <summary>
		/// Each gap is parsed under the current culture, so "1.5" gives 1.5 where the decimal point
		/// is '.', and empty text throws FormatException.
		/// </summary>
		public LanriNex.CADBase.Tool.ZJDraw.CuttingConf.x3Config BuildConfig()
		{
			LanriNex.CADBase.Tool.ZJDraw.CuttingConf.x3Config x3Config = new LanriNex.CADBase.Tool.ZJDraw.CuttingConf.x3Config();
			x3Config.分子 = (LanriNex.TextStyleConfig)GetStyleConfig(numeratorStyle);
			x3Config.分母 = (LanriNex.TextStyleConfig)GetStyleConfig(denominatorStyle);
			x3Config.右侧 = (LanriNex.TextStyleConfig)GetStyleConfig(rightStyle);
			x3Config.分数线 = (LanriNex.CADBase.Tool.ZJDraw.CuttingConf.ZJ_lineConfig)GetLineConfig(fractionLinePanel);
			x3Config.分子间隔 = double.Parse((string)GetText(numeratorGapBox));
			x3Config.分母间隔 = ParseDouble(denominatorGapBox.Text);
			x3Config.右侧间隔 = double.Parse(rightGapBox.Text);
			return x3Config;
		}

		internal static object GetStyleConfig(object a)
		{
			return ((AnnotationControls.TextStyleSettingsControl)a).GetStyleConfig();
		}

		internal static object GetLineConfig(object a)
		{
			return ((CuttingConfigUI2.CuttingLinePanel)a).GetConfig();
		}

		internal static object GetText(object a)
		{
			return ((System.Windows.Forms.Control)a).Text;
		}

		internal static double ParseDouble(object a)
		{
			return double.Parse((string)a);
		}
		/// <summary>
		/// Gaps are written back with ToString under the current culture, the same culture
		/// BuildConfig's double.Parse reads them with.
		/// </summary>
		public void LoadConfig(LanriNex.CADBase.Tool.ZJDraw.CuttingConf.x3Config a)
		{
			numeratorStyle.ApplyStyleConfig(a.分子);
			denominatorStyle.ApplyStyleConfig(a.分母);
			SetStyleConfig(rightStyle, a.右侧);
			fractionLinePanel.ApplyConfig(a.分数线);
			SetText(numeratorGapBox, a.分子间隔.ToString());
			denominatorGapBox.Text = a.分母间隔.ToString();
			rightGapBox.Text = a.右侧间隔.ToString();
		}

		internal static void SetStyleConfig(object a, object b)
		{
			((AnnotationControls.TextStyleSettingsControl)a).ApplyStyleConfig((LanriNex.TextStyleConfig)b);
		}

		internal static void SetText(object a, object b)
		{
			((System.Windows.Forms.Control)a).Text = (string)b;
		}
		/// <summary>
		/// Disposes the designer container only on explicit disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Stacks the numerator style at y 0, the line panel at 196, the denominator style at 334
		/// and the right style at 527, each 301 wide. The gap boxes sit at 158, 493 and 687, and
		/// AutoScroll lets the 731-high control scroll.
		/// </summary>
		private void InitializeComponent()
		{
			denominatorGapBox = new System.Windows.Forms.TextBox();
			denominatorGapLabel = new System.Windows.Forms.Label();
			numeratorGapBox = new System.Windows.Forms.TextBox();
			numeratorGapLabel = new System.Windows.Forms.Label();
			fractionLinePanel = new CuttingConfigUI2.CuttingLinePanel();
			denominatorStyle = new AnnotationControls.TextStyleSettingsControl();
			numeratorStyle = new AnnotationControls.TextStyleSettingsControl();
			rightGapBox = new System.Windows.Forms.TextBox();
			rightStyle = new AnnotationControls.TextStyleSettingsControl();
			rightGapLabel = new System.Windows.Forms.Label();
			SuspendLayout();
			denominatorGapBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			denominatorGapBox.BackColor = System.Drawing.Color.White;
			denominatorGapBox.Location = new System.Drawing.Point(83, 493);
			denominatorGapBox.Name = "输入框19";
			denominatorGapBox.Size = new System.Drawing.Size(209, 21);
			denominatorGapBox.TabIndex = 85;
			denominatorGapLabel.AutoSize = true;
			denominatorGapLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			denominatorGapLabel.Location = new System.Drawing.Point(9, 496);
			denominatorGapLabel.Name = "显示框18";
			denominatorGapLabel.Size = new System.Drawing.Size(77, 12);
			denominatorGapLabel.TabIndex = 84;
			denominatorGapLabel.Text = "右侧间隔:";
			numeratorGapBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			numeratorGapBox.BackColor = System.Drawing.Color.White;
			numeratorGapBox.Location = new System.Drawing.Point(80, 158);
			numeratorGapBox.Name = "輸入框4";
			numeratorGapBox.Size = new System.Drawing.Size(212, 21);
			numeratorGapBox.TabIndex = 83;
			numeratorGapLabel.AutoSize = true;
			numeratorGapLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			numeratorGapLabel.Location = new System.Drawing.Point(8, 162);
			numeratorGapLabel.Name = "显示框6";
			numeratorGapLabel.Size = new System.Drawing.Size(77, 12);
			numeratorGapLabel.TabIndex = 82;
			numeratorGapLabel.Text = "右侧间隔:";
			fractionLinePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			fractionLinePanel.Location = new System.Drawing.Point(0, 196);
			fractionLinePanel.Name = "分数线繪製設定Markup3";
			fractionLinePanel.Size = new System.Drawing.Size(301, 132);
			fractionLinePanel.TabIndex = 81;
			denominatorStyle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			denominatorStyle.Location = new System.Drawing.Point(0, 334);
			denominatorStyle.Name = "显示框7";
			denominatorStyle.Size = new System.Drawing.Size(301, 187);
			denominatorStyle.TabIndex = 80;
			denominatorStyle.SetTitleText("分母");
			numeratorStyle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			numeratorStyle.Location = new System.Drawing.Point(0, 0);
			numeratorStyle.Name = "显示框4";
			numeratorStyle.Size = new System.Drawing.Size(301, 190);
			numeratorStyle.TabIndex = 79;
			numeratorStyle.SetTitleText("分子");
			rightGapBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			rightGapBox.BackColor = System.Drawing.Color.White;
			rightGapBox.Location = new System.Drawing.Point(80, 687);
			rightGapBox.Name = "输入框21";
			rightGapBox.Size = new System.Drawing.Size(212, 21);
			rightGapBox.TabIndex = 87;
			rightStyle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			rightStyle.Location = new System.Drawing.Point(0, 527);
			rightStyle.Name = "显示框20";
			rightStyle.Size = new System.Drawing.Size(301, 189);
			rightStyle.TabIndex = 86;
			rightStyle.SetTitleText("右侧");
			rightGapLabel.AutoSize = true;
			rightGapLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			rightGapLabel.Location = new System.Drawing.Point(6, 690);
			rightGapLabel.Name = "显示框23";
			rightGapLabel.Size = new System.Drawing.Size(77, 12);
			rightGapLabel.TabIndex = 89;
			rightGapLabel.Text = "右侧间隔:";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoScroll = true;
			Controls.Add(rightGapBox);
			Controls.Add(denominatorGapBox);
			Controls.Add(rightGapLabel);
			Controls.Add(rightStyle);
			Controls.Add(denominatorGapLabel);
			Controls.Add(numeratorGapBox);
			Controls.Add(fractionLinePanel);
			Controls.Add(numeratorGapLabel);
			Controls.Add(denominatorStyle);
			Controls.Add(numeratorStyle);
			Name = "FormatUC2";
			Size = new System.Drawing.Size(301, 731);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
