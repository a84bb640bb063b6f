/*
 * Hosts a CuttingSettingsPanel in a form. Callers fill the panel's option lists from a map cache
 * with ApplyMapCache and load a starting CurStyleConfig with SetStyleConfig. They then read the
 * edited CurStyleConfig back with GetStyleConfig. Each of these calls is passed straight to the
 * panel. The form closes through the confirm button only when the panel's validation passes, and
 * it marks that in ConfirmedClose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf;
using CuttingSettings;
using Resources2;

namespace StyleConfigForms
{
	internal class StyleConfigDialog : CoreUI.CenForm
	{
		public void ApplyMapCache(RalvoDor._3输出.导航.MapForm.zdCachOp zdCachOp)
		{
			this.sortListPanelChangeSty1.FillOptionLists(zdCachOp);
		}

		public CurStyleConfig GetStyleConfig()
		{
			return this.sortListPanelChangeSty1.BuildStyleConfig();
		}

		public void SetStyleConfig(CurStyleConfig curStyleConfig)
		{
			this.sortListPanelChangeSty1.ApplyStyleConfig(curStyleConfig);
		}

		private void ConfirmButton_Click(object sender, EventArgs e)
		{
			// A failed check leaves the dialog open with ConfirmedClose unchanged.
			if (this.sortListPanelChangeSty1.ValidateInput())
			{
				this.ConfirmedClose = true;
				base.Close();
			}
		}

		private void SortListPanel_Load(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		static StyleConfigDialog()
		{
		}

		public StyleConfigDialog()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.confirmButton = new Button();
			this.sortListPanelChangeSty1 = new CuttingSettingsPanel();
			base.SuspendLayout();
			this.confirmButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.confirmButton.Location = new Point(507, 485);
			this.confirmButton.Name = StringTable.GetString2(3574);
			this.confirmButton.Size = new Size(63, 34);
			this.confirmButton.TabIndex = 2;
			this.confirmButton.Text = StringTable.GetString2(6306);
			this.confirmButton.UseVisualStyleBackColor = true;
			this.confirmButton.Click += new EventHandler(this.ConfirmButton_Click);
			this.sortListPanelChangeSty1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.sortListPanelChangeSty1.Location = new Point(12, 12);
			this.sortListPanelChangeSty1.Name = StringTable.GetString2(53726);
			this.sortListPanelChangeSty1.Size = new Size(558, 469);
			this.sortListPanelChangeSty1.TabIndex = 1;
			this.sortListPanelChangeSty1.Load += new EventHandler(this.SortListPanel_Load);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(584, 531);
			base.Controls.Add(this.confirmButton);
			base.Controls.Add(this.sortListPanelChangeSty1);
			base.Name = StringTable.GetString2(54036);
			this.Text = StringTable.GetString2(22648);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// This is true only after a validated confirm, so callers can tell an accepted edit from
		/// any other close.
		/// </summary>
		public bool ConfirmedClose = false;

		private IContainer components = null;

		private CuttingSettingsPanel sortListPanelChangeSty1;

		private Button confirmButton;
	}
}
