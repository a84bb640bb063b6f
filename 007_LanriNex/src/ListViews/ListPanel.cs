/*
 * User control filled by one SkyListView, exposed as the public ItemList field.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CoreUI;

namespace ListViews
{
	class ListPanel : UserControl
	{
		public ListPanel()
		{
			// Must run first, because ItemList stays null until InitializeComponent creates it.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.ItemList = new CoreUI.SkyListView();
			this.SuspendLayout();

			this.ItemList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ItemList.Location = new System.Drawing.Point(0, 0);
			this.ItemList.Name = "用户登录";
			this.ItemList.scrollBar = 0D;
			this.ItemList.Size = new System.Drawing.Size(280, 463);
			this.ItemList.TabIndex = 1;
			this.ItemList.Text = "用户登录";
			this.ItemList.TimeLeft = -1L;

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ItemList);
			this.Name = "WebPanel";
			this.Size = new System.Drawing.Size(280, 463);
			this.ResumeLayout(false);
		}

		public CoreUI.SkyListView ItemList;
		IContainer components = null;
	}
}
