/*
 * Shows a small borderless-style progress window and, once it is on screen, loads every drawing
 * entity into per-layer object collections before closing itself. The constructor stores the
 * options, and the Shown handler runs the whole scan through ScanState.ScanEntity, which
 * ApplyObjectFunction hands to CadUtil.ForEachEntity with entities opened for write. ScanState
 * keeps a running counter and a back-reference to the form, so each entity callback can read the
 * options and update the status label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.DatabaseServices;
namespace ProgressDialogs
{
	internal partial class ProgressDialog : Form
	{
		private bool readVersion;
		private bool readZd;
		private string layerFilter;
		private System.ComponentModel.IContainer components;
		private ProgressBar progressBar;
		private Label labelStatus;

		/// <summary>
		/// An empty layerName means no layer filter. The scan is deferred to Shown so the window is
		/// drawn before loading begins.
		/// </summary>
		public ProgressDialog(bool readVersion = false, bool readZd = false, string layerName = "")
		{
			this.layerFilter = "";
			this.InitializeComponent();
			this.readVersion = readVersion;
			this.readZd = readZd;
			this.layerFilter = layerName;
			base.Shown += new EventHandler(this.OnShown);
		}

		/// <summary>
		/// The scan runs to completion inside this handler, and only then does Close run.
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
			ScanState state = new ScanState();
			state.owner = this;
			state.processedCount = 1;
			ApplyObjectFunction(OpenMode.ForWrite, new LanveRix.CadUtil.ObjMangFunctionObj1(state.ScanEntity));
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.progressBar = new ProgressBar();
			this.labelStatus = new Label();
			SuspendControlLayout(this);
			this.progressBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.progressBar.Location = new Point(12, 12);
			this.progressBar.Name = "m7cGeLR60N";
			this.progressBar.Size = new Size(251, 23);
			SetProgressStyle(this.progressBar, ProgressBarStyle.Marquee);
			this.progressBar.TabIndex = 0;
			this.labelStatus.AutoSize = true;
			this.labelStatus.Font = new Font("Microsoft YaHei UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.labelStatus.Location = new Point(12, 41);
			this.labelStatus.Name = "tfOGAmSUn4";
			this.labelStatus.Size = new Size(64, 16);
			SetTabIndex(this.labelStatus, 1);
			SetText(this.labelStatus, "已加载对象：");
			SetAutoScaleDimensions(this, new SizeF(6f, 12f));
			SetAutoScaleMode(this, AutoScaleMode.Font);
			SetClientSize(this, new Size(275, 64));
			((Control.ControlCollection)GetControls(this)).Add(this.labelStatus);
			SetFormBorderStyle(this, FormBorderStyle.SizableToolWindow);
			SetName(this, "FrmProgress");
			SetShowIcon(this, false);
			ShowInTaskbar = false;
			ControlBox = false;
			SetStartPosition(this, FormStartPosition.CenterScreen);
			base.Text = "正在加载对象...";
			this.Controls.Add(this.progressBar);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		internal static void SetProgressStyle(object progressBar, ProgressBarStyle style)
		{
			((ProgressBar)progressBar).Style = style;
		}

		/// <summary>
		/// The function argument must be a CadUtil.ObjMangFunctionObj1 delegate, or the cast throws
		/// InvalidCastException.
		/// </summary>
		internal static void ApplyObjectFunction(OpenMode openMode, object function)
		{
			LanveRix.CadUtil.ForEachEntity(openMode, (LanveRix.CadUtil.ObjMangFunctionObj1)function);
		}

		internal static void SetTabIndex(object control, int tabIndex)
		{
			((Control)control).TabIndex = tabIndex;
		}

		internal static void SetText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		internal static void SetAutoScaleDimensions(object control, SizeF dimensions)
		{
			((ContainerControl)control).AutoScaleDimensions = dimensions;
		}

		internal static void SetAutoScaleMode(object control, AutoScaleMode mode)
		{
			((ContainerControl)control).AutoScaleMode = mode;
		}

		internal static void SetClientSize(object form, Size size)
		{
			((Form)form).ClientSize = size;
		}

		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}

		internal static void SetFormBorderStyle(object form, FormBorderStyle style)
		{
			((Form)form).FormBorderStyle = style;
		}

		internal static void SetName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		internal static void SetShowIcon(object form, bool showIcon)
		{
			((Form)form).ShowIcon = showIcon;
		}

		internal static void SetStartPosition(object form, FormStartPosition position)
		{
			((Form)form).StartPosition = position;
		}

		private sealed class ScanState
		{
			public int processedCount;
			public ProgressDialog owner;

			internal void ScanEntity(Entity entity)
			{
				int previous = processedCount;
				processedCount = previous + 1;
				// An empty filter accepts every entity; otherwise the layer name must match
				// exactly, compared ordinally and case-sensitively.
				if (owner.layerFilter == "" || entity.Layer == owner.layerFilter)
				{
					ObjDat objDat = new ObjDat(entity, false, true);
					if (owner.readVersion)
					{
						objDat.ReadVer_(false);
					}
					if (owner.readZd)
					{
						objDat.ReadZD_(false);
					}
					LanveRix.CadUtil.TabOps.layer.GetLayer(entity.Layer).ObjDats_.AddObj(objDat);
				}
				// The counter starts at 1 and is incremented before this test, so the first update
				// happens on the 499th entity and shows 500.
				if (processedCount % 500 == 0)
				{
					owner.labelStatus.Text = "已加载对象：" + processedCount.ToString();
					CoreSYS.OsHelper.DoEvents(0);
					owner.Refresh();
				}
			}
		}
	}
}
