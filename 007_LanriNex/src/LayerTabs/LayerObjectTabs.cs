/*
 * A user control that shows one layer's objects in a multiline tab control, with one tab per
 * object type and a grid on each tab. The constructor reads every object group before LoadTabs
 * builds the grids.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LayerTabs
{
	internal class LayerObjectTabs : UserControl
	{
		static LayerObjectTabs()
		{
		}

		/// <summary>
		/// 图层对象表：每种对象类型一个页签
		/// </summary>
		public LayerObjectTabs(LanriNex.Engine.Exp.Layer layer)
		{
			this.InitializeComponent();
			this.layer = layer;
			// 表格显示对象的字段，先读出各对象的扩展数据
			foreach (LanriNex.Engine.Exp.LayObjs layObjs in this.layer.ObjDats.ObjTypes)
			{
				layObjs.ReadZD_();
			}
			// Must follow InitializeComponent, because tabControl is created there.
			this.LoadTabs();
		}

		private void LoadTabs()
		{
			foreach (LanriNex.Engine.Exp.LayObjs layObjs in this.layer.ObjDats.ObjTypes)
			{
				// The tab caption fills a resource format string with the type's display name and
				// the group's object count.
				string text = string.Format(Resources2.StringTable.GetString2(14296), LanveRix.Engine.CadDatOp.ObjType.TypeForCn(layObjs.type), layObjs.Objs.Count);
				this.tabControl.TabPages.Add(text);
				CadLayerUi.LayerGridControl gridControl = new CadLayerUi.LayerGridControl(this.layer, layObjs.type, layObjs);
				// The grid goes onto the page just appended, which is the last one in TabPages.
				gridControl.Dock = DockStyle.Fill;
				((Control)this.tabControl.TabPages[this.tabControl.TabPages.Count - 1]).Controls.Add(gridControl);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components can stay null, since InitializeComponent never assigns it.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tabControl = new TabControl();
			this.SuspendLayout();
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Location = new Point(0, 0);
			this.tabControl.Multiline = true;
			this.tabControl.Name = Resources2.StringTable.GetString2(14318);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(331, 235);
			this.tabControl.TabIndex = 2;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tabControl);
			this.Name = Resources2.StringTable.GetString2(14344);
			this.Size = new Size(331, 235);
			this.ResumeLayout(false);
		}

		private LanriNex.Engine.Exp.Layer layer;

		private LanveRix.InDat.GridOp grid;

		private IContainer components;

		private TabControl tabControl;
	}
}
