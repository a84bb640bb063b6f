using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.Cons.baseCon
{
	partial class SkyFileDialog
	{
		private System.ComponentModel.IContainer components = null;
		private TextBox txtText;
		private System.Windows.Forms.Button btnSelect;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.txtText = new TextBox();
                        
            this.btnSelect = new Button();
            
            this.SuspendLayout();
            // 
            // txtText
            // 
            this.txtText.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.txtText.Location = new Point(3, 5);
            this.txtText.Name = "txtText";
            this.txtText.Size = new Size(312, 21);
            this.txtText.TabIndex = 1;
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnSelect.Location = new Point(318, 4);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(31, 23);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // SkyFileDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = ((AutoScaleMode)(AutoScaleMode.Font));
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.btnSelect);
            this.Name = "SkyFileDialog";
            this.Size = new Size(351, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
