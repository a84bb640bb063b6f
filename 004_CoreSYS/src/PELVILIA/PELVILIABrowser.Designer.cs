namespace PELVILIA
{
	partial class PELVILIABrowser
	{
		System.ComponentModel.IContainer components;
		public PELVILIA.Browser.ExtendedWebBrowser ieBrowser1;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		
		
		#region Designer generated code
		
		/// <summary>Method required for Designer support - do not modify
		/// the contents of this method with the code editor.</summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			this.ieBrowser1 = new PELVILIA.Browser.ExtendedWebBrowser();
			
			// 
			// ieBrowser1
			// 
			this.ieBrowser1.Location = new System.Drawing.Point(0, 0);
			this.ieBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.ieBrowser1.Size = new System.Drawing.Size(244, 194);
			this.ieBrowser1.TabIndex = 1;
			this.ieBrowser1.Name = "ieBrowser";
			
			// 
			// PELVILIABrowser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ieBrowser1);
			this.Name = "PELVILIABrowser";
			this.Size = new System.Drawing.Size(424, 269);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
