/*
 * A Windows Forms control for editing one TableColum: a titled panel holding two labelled combo
 * boxes, the upper one for 表头文本 and the lower one for 内容文本. SetColumn copies a column's two
 * strings into the boxes, and GetColumn builds a new TableColum from whatever text the boxes hold.
 * The constructor must run InitializeComponent first, because every other member works on the
 * controls it creates. The static helpers each cast an object argument to a concrete control type
 * and set or read one property.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CuttingMoveConfigUI
{
	internal class TableColumnEditor : global::System.Windows.Forms.UserControl
	{
		private global::System.ComponentModel.IContainer components;

		private global::CoreUI.SkyTitlePanel titlePanel;

		private global::System.Windows.Forms.ComboBox headerComboBox;

		private global::System.Windows.Forms.Label headerLabel;

		private global::System.Windows.Forms.Label contentLabel;

		public global::System.Windows.Forms.ComboBox contentComboBox;

		static TableColumnEditor()
		{
		}

		/// <summary>
		/// The setter refreshes the panel so the new title is repainted at once rather than on the
		/// next paint.
		/// </summary>
		public string Title
		{
			get
			{
				return (string)global::CuttingMoveConfigUI.TableColumnEditor.GetPanelTitle(this.titlePanel);
			}
			set
			{
				this.titlePanel.TitleText = value;
				this.titlePanel.Refresh();
			}
		}

		/// <summary>
		/// Each call returns a new TableColum, so later edits in the boxes do not change a column
		/// the caller already holds. The value comes from Text, so typed values that are not in the
		/// list are kept.
		/// </summary>
		public global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum GetColumn()
		{
			global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum result = new global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum();
			result.表头文本 = (string)global::CuttingMoveConfigUI.TableColumnEditor.GetControlText(this.headerComboBox);
			result.内容文本 = this.contentComboBox.Text;
			return result;
		}

		/// <summary>
		/// Throws NullReferenceException when tabcol is null.
		/// </summary>
		public void SetColumn(global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum tabcol)
		{
			this.headerComboBox.Text = tabcol.表头文本;
			global::CuttingMoveConfigUI.TableColumnEditor.SetControlText(this.contentComboBox, tabcol.内容文本);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		public TableColumnEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Layout stays suspended while the controls are positioned and is resumed at the end. Both
		/// rows start at x=107 and are 376 wide, so they end at 483, inside the 498-wide panel.
		/// Their left and right anchors make them stretch with the control's width.
		/// </summary>
		private void InitializeComponent()
		{
			this.titlePanel = new global::CoreUI.SkyTitlePanel();
			this.headerComboBox = new global::System.Windows.Forms.ComboBox();
			this.contentComboBox = new global::System.Windows.Forms.ComboBox();
			this.headerLabel = new global::System.Windows.Forms.Label();
			this.contentLabel = new global::System.Windows.Forms.Label();
			global::CuttingMoveConfigUI.TableColumnEditor.SuspendControlLayout(this.titlePanel);
			this.SuspendLayout();
			global::CuttingMoveConfigUI.TableColumnEditor.SetPanelAliType(this.titlePanel, global::CoreUI.AliType.中);
			this.titlePanel.AllCon = null;
			global::CuttingMoveConfigUI.TableColumnEditor.SetControlAnchor(this.titlePanel, (global::System.Windows.Forms.AnchorStyles.Top | (global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
			global::CuttingMoveConfigUI.TableColumnEditor.SetBodyNoBackColor(this.titlePanel, false);
			((global::System.Windows.Forms.Control.ControlCollection)global::CuttingMoveConfigUI.TableColumnEditor.GetControls(this.titlePanel)).Add(this.headerComboBox);
			this.titlePanel.Controls.Add(this.contentComboBox);
			this.titlePanel.Controls.Add(this.headerLabel);
			global::CuttingMoveConfigUI.TableColumnEditor.AddControl(this.titlePanel.Controls, this.contentLabel);
			global::CuttingMoveConfigUI.TableColumnEditor.SetDirection(this.titlePanel, global::CoreUI.Direction.横向);
			this.titlePanel.Location = new global::System.Drawing.Point(0, 0);
			this.titlePanel.Name = global::Resources2.StringTable.GetString2(8672);
			this.titlePanel.Size = new global::System.Drawing.Size(498, 66);
			global::CuttingMoveConfigUI.TableColumnEditor.SetTabIndex(this.titlePanel, 94);
			global::CuttingMoveConfigUI.TableColumnEditor.SetTitleHeight(this.titlePanel, 25);
			global::CuttingMoveConfigUI.TableColumnEditor.SetPanelTitleText(this.titlePanel, global::Resources2.StringTable.GetString2(54544));
			global::CuttingMoveConfigUI.TableColumnEditor.SetContentFillColor(this.titlePanel, global::CuttingMoveConfigUI.TableColumnEditor.MakeColor(250, 250, 250));
			this.titlePanel.字体颜色 = global::System.Drawing.Color.FromArgb(0, 0, 0);
			global::CuttingMoveConfigUI.TableColumnEditor.SetAutoColor(this.titlePanel, false);
			this.titlePanel.标题填充颜色 = global::CuttingMoveConfigUI.TableColumnEditor.MakeColor(230, 230, 230);
			global::CuttingMoveConfigUI.TableColumnEditor.SetBorderColor(this.titlePanel, global::CuttingMoveConfigUI.TableColumnEditor.MakeColor(180, 180, 180));
			this.headerComboBox.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | (global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right));
			this.headerComboBox.BackColor = global::System.Drawing.Color.White;
			global::CuttingMoveConfigUI.TableColumnEditor.SetFormattingEnabled(this.headerComboBox, true);
			this.headerComboBox.Location = new global::System.Drawing.Point(107, 10);
			this.headerComboBox.Name = global::Resources2.StringTable.GetString2(54316);
			this.headerComboBox.Size = new global::System.Drawing.Size(376, 20);
			global::CuttingMoveConfigUI.TableColumnEditor.SetTabIndex(this.headerComboBox, 94);
			this.contentComboBox.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | (global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right));
			this.contentComboBox.BackColor = global::System.Drawing.Color.White;
			global::CuttingMoveConfigUI.TableColumnEditor.SetFormattingEnabled(this.contentComboBox, true);
			this.contentComboBox.Location = new global::System.Drawing.Point(107, 36);
			this.contentComboBox.Name = global::Resources2.StringTable.GetString2(8842);
			this.contentComboBox.Size = new global::System.Drawing.Size(376, 20);
			this.contentComboBox.TabIndex = 2;
			this.headerLabel.AutoSize = true;
			this.headerLabel.BackColor = global::System.Drawing.Color.FromArgb(250, 250, 250);
			this.headerLabel.Location = new global::System.Drawing.Point(36, 12);
			this.headerLabel.Name = global::Resources2.StringTable.GetString2(3624);
			global::CuttingMoveConfigUI.TableColumnEditor.SetControlSize(this.headerLabel, new global::System.Drawing.Size(65, 12));
			this.headerLabel.TabIndex = 0;
			global::CuttingMoveConfigUI.TableColumnEditor.SetControlText(this.headerLabel, global::Resources2.StringTable.GetString2(54554));
			this.contentLabel.AutoSize = true;
			global::CuttingMoveConfigUI.TableColumnEditor.SetControlBackColor(this.contentLabel, global::CuttingMoveConfigUI.TableColumnEditor.MakeColor(250, 250, 250));
			this.contentLabel.Location = new global::System.Drawing.Point(36, 39);
			this.contentLabel.Name = global::Resources2.StringTable.GetString2(17780);
			global::CuttingMoveConfigUI.TableColumnEditor.SetControlSize(this.contentLabel, new global::System.Drawing.Size(65, 12));
			global::CuttingMoveConfigUI.TableColumnEditor.SetTabIndex(this.contentLabel, 2);
			this.contentLabel.Text = global::Resources2.StringTable.GetString2(54568);
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			global::CuttingMoveConfigUI.TableColumnEditor.AddControl(this.Controls, this.titlePanel);
			this.Name = global::Resources2.StringTable.GetString2(54582);
			this.Size = new global::System.Drawing.Size(498, 66);
			this.titlePanel.ResumeLayout(false);
			this.titlePanel.PerformLayout();
			this.ResumeLayout(false);
		}

		internal static object GetPanelTitle(object panel)
		{
			return ((CoreUI.SkyTitlePanel)panel).TitleText;
		}

		internal static object GetControlText(object control)
		{
			return ((Control)control).Text;
		}

		/// <summary>
		/// Casting text to string throws InvalidCastException for any non-string object, while null
		/// passes through as null.
		/// </summary>
		internal static void SetControlText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		internal static void SetPanelAliType(object panel, CoreUI.AliType value)
		{
			((CoreUI.SkyTitlePanel)panel).aliType = value;
		}

		internal static void SetControlAnchor(object control, AnchorStyles value)
		{
			((Control)control).Anchor = value;
		}

		internal static void SetBodyNoBackColor(object panel, bool value)
		{
			((CoreUI.SkyTitlePanel)panel).BodyNoBackColor = value;
		}

		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}

		internal static void AddControl(object collection, object control)
		{
			((Control.ControlCollection)collection).Add((Control)control);
		}

		internal static void SetDirection(object panel, CoreUI.Direction value)
		{
			((CoreUI.SkyTitlePanel)panel).direction = value;
		}

		internal static void SetTabIndex(object control, int value)
		{
			((Control)control).TabIndex = value;
		}

		internal static void SetTitleHeight(object panel, int value)
		{
			((CoreUI.SkyTitlePanel)panel).TitleHeight = value;
		}

		internal static void SetPanelTitleText(object panel, object text)
		{
			((CoreUI.SkyTitlePanel)panel).TitleText = (string)text;
		}

		/// <summary>
		/// Color.FromArgb with three arguments yields a fully opaque color, with alpha 255.
		/// </summary>
		internal static Color MakeColor(int red, int green, int blue)
		{
			return Color.FromArgb(red, green, blue);
		}

		internal static void SetContentFillColor(object panel, Color value)
		{
			((CoreUI.SkyTitlePanel)panel).内容填充颜色 = value;
		}

		internal static void SetAutoColor(object panel, bool value)
		{
			((CoreUI.SkyTitlePanel)panel).是否自动颜色 = value;
		}

		internal static void SetBorderColor(object panel, Color value)
		{
			((CoreUI.SkyTitlePanel)panel).边框颜色 = value;
		}

		/// <summary>
		/// The cast is to ListControl, so only list-type controls such as ComboBox are accepted.
		/// </summary>
		internal static void SetFormattingEnabled(object control, bool value)
		{
			((ListControl)control).FormattingEnabled = value;
		}

		internal static void SetControlBackColor(object control, Color value)
		{
			((Control)control).BackColor = value;
		}

		internal static void SetControlSize(object control, Size value)
		{
			((Control)control).Size = value;
		}
	}
}
