/*
 * Hosts a TableConfigPanel in a form: callers pass in a map cache with LoadMapCache and a starting
 * TableConfig with SetTableConfig, then read the edited result back with GetTableConfig. Each of
 * these calls is passed straight to the panel. The confirm button closes the form only after the
 * panel's own validation succeeds, and it records that success in ConfirmedClose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf;
using Resources2;
using TableConfigEditor;

namespace App.Dialogs.Cutting
{
	internal class TableConfigDialog : CoreUI.CenForm
	{
		public void LoadMapCache(RalvoDor._3输出.导航.MapForm.zdCachOp zdCachOp)
		{
			this.imgSortListPanel1.ApplyCacheOperation(zdCachOp);
		}

		public TableConfig GetTableConfig()
		{
			return this.imgSortListPanel1.BuildTableConfig();
		}

		public void SetTableConfig(TableConfig tableConfig)
		{
			this.imgSortListPanel1.ApplyTableConfig(tableConfig);
		}

		private void ConfirmButton_Click(object sender, EventArgs e)
		{
			bool valid = this.imgSortListPanel1.ValidateInput();
			// When validation fails, the form stays open and ConfirmedClose stays false, so the
			// user can correct the input and confirm again.
			if (valid)
			{
				this.ConfirmedClose = true;
				base.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		static TableConfigDialog()
		{
		}

		public TableConfigDialog()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.imgSortListPanel1 = new TableConfigPanel();
			this.confirmButton = new Button();
			base.SuspendLayout();
			this.imgSortListPanel1.Location = new Point(12, 12);
			this.imgSortListPanel1.Name = StringTable.GetString2(53726);
			this.imgSortListPanel1.Size = new Size(775, 605);
			this.imgSortListPanel1.TabIndex = 0;
			this.confirmButton.Location = new Point(712, 606);
			this.confirmButton.Name = StringTable.GetString2(3574);
			this.confirmButton.Size = new Size(75, 34);
			this.confirmButton.TabIndex = 1;
			this.confirmButton.Text = StringTable.GetString2(6306);
			this.confirmButton.UseVisualStyleBackColor = true;
			this.confirmButton.Click += new EventHandler(this.ConfirmButton_Click);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(793, 652);
			base.Controls.Add(this.confirmButton);
			base.Controls.Add(this.imgSortListPanel1);
			base.Name = StringTable.GetString2(53996);
			this.Text = StringTable.GetString2(22150);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Only a confirm that passes validation sets this to true, so closing the form any other
		/// way leaves it false.
		/// </summary>
		public bool ConfirmedClose = false;

		private IContainer components = null;

		private TableConfigPanel imgSortListPanel1;

		private Button confirmButton;
	}
}
