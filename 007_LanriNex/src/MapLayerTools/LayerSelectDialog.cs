/*
 * A dialog that shows layer names as a check list and returns the ticked names with one export
 * geometry kind. The constructor fills the list from CadUtil.TabOps.layer.layerNames and pre-ticks
 * the layers named in the configuration, and Load then restores the checkbox from
 * CadUtil.Config.outShpIsZ. Each of the three bottom buttons passes a 点, 线 or 面 kind to
 * ConfirmExport, using the 25D variant when the checkbox is ticked. ConfirmExport stores the
 * result, writes the checkbox state back, saves the configuration and closes, so callers read the
 * three public fields after the form closes.
 */
using CoreSYS;
using LanveRix;
using System;
using System.Collections.Generic;
using System.Linq;
using Resources2;
using System.Windows.Forms;
using CoreUI;

namespace MapLayerTools
{
	internal partial class LayerSelectDialog : Form
	{
		private List<string> layerNames;

		/// <summary>
		/// ConfirmExport overwrites this list even when the selection is empty and the dialog stays
		/// open.
		/// </summary>
		public List<string> SelectedLayerNames;

		public ValneBex.GisVer.GisType SelectedExportKind;

		/// <summary>
		/// This stays false unless ConfirmExport passes its empty-selection check, so closing the
		/// window any other way leaves it false.
		/// </summary>
		public bool IsConfirmed;

		private System.ComponentModel.IContainer components;

		private CoreUI.SkyTitlePanel titlePanel;

		private SuperExcel.LaySelsView layerSelsView;

		private System.Windows.Forms.Button btnConvert;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.Button btnSaveClose;

		private System.Windows.Forms.CheckBox chkOutputZ;

		private CoreUI.SkyPanel bottomPanel;

		private System.Windows.Forms.Button btnClear;

		private System.Windows.Forms.Button btnSelectAll;

		public LayerSelectDialog()
		{
			layerNames = new List<string>();
			SelectedLayerNames = new List<string>();
			PrepareForm(this);
			InitializeComponent();
			// This runs after InitializeComponent because layerSelsView only exists after that
			// call. The assignment replaces the names InitializeComponent loaded from resources
			// and the empty list created above.
			layerNames = CadUtil.TabOps.layer.layerNames;
			layerSelsView.namesText = layerNames;
			// Pre-ticks the layers whose names are in the configured list.
			layerSelsView.SelCheck(true, CadUtil.Config.构面原始图层.ToArray());
		}

		private void ConfirmExport(ValneBex.GisVer.GisType kind)
		{
			SelectedLayerNames = layerSelsView.GetSelNamesText();
			// An empty selection shows a message beside the list and returns without closing,
			// leaving IsConfirmed and SelectedExportKind unchanged.
			if (SelectedLayerNames.Count == 0)
			{
				Steep.SteepShowhd(layerSelsView, "请选择要画面的数据");
				return;
			}
			IsConfirmed = true;
			SelectedExportKind = kind;
			// The checkbox state is copied into the configuration before it is saved, so the next
			// Load restores the same choice.
			CadUtil.Config.outShpIsZ = IsChecked(chkOutputZ);
			// The bool that Save returns is not checked here, and the dialog closes either way.
			SaveXml(CadUtil.Config);
			Close();
		}

		private void btnSaveClose_Click(object sender, EventArgs e)
		{
			// For example, with the box ticked this button confirms 点25D, and with it cleared it
			// confirms 点.
			if (IsChecked(chkOutputZ))
			{
				ConfirmExport(ValneBex.GisVer.GisType.点25D);
				return;
			}
			ConfirmExport(ValneBex.GisVer.GisType.点);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// This button reads the checkbox directly and confirms 线25D or 线, following the same
			// pattern as the other two buttons.
			if (chkOutputZ.Checked)
			{
				ConfirmExport(ValneBex.GisVer.GisType.线25D);
				return;
			}
			ConfirmExport(ValneBex.GisVer.GisType.线);
		}

		private void btnConvert_Click(object sender, EventArgs e)
		{
			if (chkOutputZ.Checked)
			{
				ConfirmExport(ValneBex.GisVer.GisType.面25D);
				return;
			}
			ConfirmExport(ValneBex.GisVer.GisType.面);
		}

		private void LayerSelectDialog_Load(object sender, EventArgs e)
		{
			// Load runs after the constructor, so this overrides any checkbox state set during
			// InitializeComponent.
			chkOutputZ.Checked = CadUtil.Config.outShpIsZ;
		}

		/// <summary>
		/// All
		/// </summary>
		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			// Ticks every entry in the view. The selection is only read when an export button is
			// pressed.
			layerSelsView.SetAllCheck(true);
		}

		/// <summary>
		/// Clear
		/// </summary>
		private void btnClear_Click(object sender, EventArgs e)
		{
			layerSelsView.SetAllCheck(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(LayerSelectDialog).FullName, typeof(LayerSelectDialog).Assembly);
			btnConvert = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			btnSaveClose = new System.Windows.Forms.Button();
			bottomPanel = new SkyPanel();
			chkOutputZ = new System.Windows.Forms.CheckBox();
			titlePanel = new SkyTitlePanel();
			btnClear = new System.Windows.Forms.Button();
			btnSelectAll = new System.Windows.Forms.Button();
			layerSelsView = new SuperExcel.LaySelsView();
			SuspendControlLayout(bottomPanel);
			titlePanel.SuspendLayout();
			SuspendChildLayout(this);
			btnConvert.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			SetLocation(btnConvert, new System.Drawing.Point(326, 233));
			SetName(btnConvert, "转换");
			btnConvert.Size = new System.Drawing.Size(106, 35);
			SetTabIndex(btnConvert, 5);
			SetText(btnConvert, "转换");
			btnConvert.UseVisualStyleBackColor = true;
			AddClickHandler(btnConvert, new EventHandler(btnConvert_Click));
			SetAnchor(btnCancel, AnchorStyles.Bottom | AnchorStyles.Right);
			btnCancel.Location = new System.Drawing.Point(214, 233);
			btnCancel.Name = "btnCancel";
			SetSize(btnCancel, new System.Drawing.Size(106, 35));
			btnCancel.TabIndex = 4;
			btnCancel.Text = "关闭";
			btnCancel.UseVisualStyleBackColor = true;
			AddClickHandler(btnCancel, new EventHandler(btnCancel_Click));
			btnSaveClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSaveClose.Location = new System.Drawing.Point(102, 233);
			btnSaveClose.Name = "quickview";
			btnSaveClose.Size = new System.Drawing.Size(106, 35);
			SetTabIndex(btnSaveClose, 3);
			btnSaveClose.Text = "保存并关闭";
			btnSaveClose.UseVisualStyleBackColor = true;
			btnSaveClose.Click += new EventHandler(btnSaveClose_Click);
			bottomPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			bottomPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
			bottomPanel.Controls.Add(chkOutputZ);
			bottomPanel.Location = new System.Drawing.Point(12, 188);
			bottomPanel.Name = StringTable.GetString2(5356);
			bottomPanel.Size = new System.Drawing.Size(420, 28);
			bottomPanel.TabIndex = 7;
			SetAutoSize(chkOutputZ, true);
			SetLocation(chkOutputZ, new System.Drawing.Point(7, 6));
			chkOutputZ.Name = StringTable.GetString2(5400);
			chkOutputZ.Size = new System.Drawing.Size(378, 16);
			chkOutputZ.TabIndex = 6;
			SetText(chkOutputZ, "生成后自动打开文件夹");
			chkOutputZ.UseVisualStyleBackColor = true;
			titlePanel.aliType = AliType.中;
			titlePanel.AllCon = null;
			titlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			titlePanel.BodyNoBackColor = false;
			titlePanel.Controls.Add(btnClear);
			titlePanel.Controls.Add(btnSelectAll);
			AddControl(titlePanel.Controls, layerSelsView);
			titlePanel.direction = default(Direction);
			titlePanel.Location = new System.Drawing.Point(12, 12);
			titlePanel.Name = "direction";
			SetSize(titlePanel, new System.Drawing.Size(420, 177));
			SetTabIndex(titlePanel, 1);
			SetTitleHeight(titlePanel, 25);
			titlePanel.TitleText = "道路画面";
			titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			titlePanel.是否自动颜色 = false;
			titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			titlePanel.边框颜色 = MakeColor(180, 180, 180);
			btnClear.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			btnClear.FlatStyle = FlatStyle.Flat;
			btnClear.ForeColor = MakeColor(64, 64, 64);
			SetLocation(btnClear, new System.Drawing.Point(40, 0));
			SetName(btnClear, StringTable.GetString2(5910));
			btnClear.Size = new System.Drawing.Size(41, 26);
			SetTabIndex(btnClear, 12);
			btnClear.Text = "Clear";
			btnClear.UseVisualStyleBackColor = false;
			AddClickHandler(btnClear, new EventHandler(btnClear_Click));
			btnSelectAll.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			btnSelectAll.FlatStyle = FlatStyle.Flat;
			SetForeColor(btnSelectAll, MakeColor(64, 64, 64));
			btnSelectAll.Location = new System.Drawing.Point(0, 0);
			btnSelectAll.Name = StringTable.GetString2(5936);
			btnSelectAll.Size = new System.Drawing.Size(41, 26);
			btnSelectAll.TabIndex = 11;
			btnSelectAll.Text = StringTable.GetString2(5954);
			SetVisualStyleBackColor(btnSelectAll, false);
			AddClickHandler(btnSelectAll, new EventHandler(btnSelectAll_Click));
			layerSelsView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			SetBackColor(layerSelsView, System.Drawing.Color.FromArgb(250, 250, 250));
			layerSelsView.Location = new System.Drawing.Point(3, 28);
			layerSelsView.Name = StringTable.GetString2(5962);
			layerSelsView.names = new List<object>();
			layerSelsView.namesText = GetResourceObject(resources, StringTable.GetString2(6030)) as List<string> ?? new List<string>();
			SetSize(layerSelsView, new System.Drawing.Size(414, 145));
			layerSelsView.TabIndex = 0;
			layerSelsView.Xnum = 5;
			SetAutoScaleDimensions(this, new System.Drawing.SizeF(6f, 12f));
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(444, 280);
			AddControl(GetControls(this), bottomPanel);
			Controls.Add(btnConvert);
			AddControl(Controls, btnCancel);
			AddControl(GetControls(this), btnSaveClose);
			AddControl(Controls, titlePanel);
			SetMaximizeBox(this, false);
			MinimizeBox = false;
			Name = "LayerSelectDialog";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "道路画面";
			AddLoadHandler(this, new EventHandler(LayerSelectDialog_Load));
			bottomPanel.ResumeLayout(false);
			bottomPanel.PerformLayout();
			ResumeControlLayout(titlePanel, false);
			ResumeLayout(false);
		}

		static LayerSelectDialog()
		{
			RunTypeInitializer();
		}

		/// <summary>
		/// This helper and the ones below cast their object arguments, so passing a value of the
		/// wrong type throws InvalidCastException.
		/// </summary>
		internal static bool IsChecked(object checkBox)
		{
			return ((CheckBox)checkBox).Checked;
		}

		internal static bool SaveXml(object settings)
		{
			// Returns the result of XmlBase.Save for the given settings object.
			return ((XmlBase)settings).Save();
		}

		internal static void SetLayerSelection(object view, bool check)
		{
			((SuperExcel.LaySelsView)view).SetAllCheck(check);
		}


		internal static Type TypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		internal static void SuspendChildLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		internal static void SetLocation(object control, System.Drawing.Point location)
		{
			((Control)control).Location = location;
		}

		internal static void SetName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		internal static void SetTabIndex(object control, int tabIndex)
		{
			((Control)control).TabIndex = tabIndex;
		}

		internal static void SetText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		internal static void AddClickHandler(object control, object handler)
		{
			((Control)control).Click += (EventHandler)handler;
		}

		internal static void SetAnchor(object control, AnchorStyles anchor)
		{
			((Control)control).Anchor = anchor;
		}

		internal static void SetSize(object control, System.Drawing.Size size)
		{
			((Control)control).Size = size;
		}

		internal static void SetAutoSize(object control, bool autoSize)
		{
			((Control)control).AutoSize = autoSize;
		}

		/// <summary>
		/// Adds the control to the given collection, which is the collection returned by
		/// GetControls or a control's Controls property.
		/// </summary>
		internal static void AddControl(object controls, object control)
		{
			((Control.ControlCollection)controls).Add((Control)control);
		}

		internal static void SetTitleHeight(object panel, int height)
		{
			((SkyTitlePanel)panel).TitleHeight = height;
		}

		internal static System.Drawing.Color MakeColor(int red, int green, int blue)
		{
			return System.Drawing.Color.FromArgb(red, green, blue);
		}

		internal static void SetForeColor(object control, System.Drawing.Color color)
		{
			((Control)control).ForeColor = color;
		}

		internal static void SetVisualStyleBackColor(object button, bool value)
		{
			((ButtonBase)button).UseVisualStyleBackColor = value;
		}

		internal static void SetBackColor(object control, System.Drawing.Color color)
		{
			((Control)control).BackColor = color;
		}

		internal static object GetResourceObject(object resourceManager, object name)
		{
			// Returns null when the resource manager has no object under that name.
			// InitializeComponent then falls back to an empty list.
			return ((System.Resources.ResourceManager)resourceManager).GetObject((string)name);
		}

		internal static void SetAutoScaleDimensions(object control, System.Drawing.SizeF dimensions)
		{
			((ContainerControl)control).AutoScaleDimensions = dimensions;
		}

		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}

		internal static void SetMaximizeBox(object form, bool value)
		{
			((Form)form).MaximizeBox = value;
		}

		internal static void AddLoadHandler(object form, object handler)
		{
			((Form)form).Load += (EventHandler)handler;
		}

		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		internal static void RunTypeInitializer()
		{
		}

		internal static void PrepareForm(object form)
		{
		}
	}
}
