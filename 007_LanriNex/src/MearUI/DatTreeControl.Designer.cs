using CoreUI;

namespace MearUI
{
    partial class DatTreeControl
    {
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(DatTreeControl).FullName, typeof(DatTreeControl).Assembly);
            this.tr1 = new SkyTree();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bt1heb = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tr1
            // 
            this.tr1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tr1.BseSelectedNode = null;
            this.tr1.CheckBoxes = true;
            this.tr1.ImageIndex = 0;
            this.tr1.ImageList = this.imageList1;
            this.tr1.ItemHeight = 20;
            this.tr1.Location = new System.Drawing.Point(3, 54);
            this.tr1.Name = "treeView1";
            this.tr1.SelectedImageIndex = 0;
            this.tr1.Size = new System.Drawing.Size(293, 649);
            this.tr1.TabIndex = 78;
            this.tr1.MouseDown += new System.Windows.Forms.MouseEventHandler(tr1_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Black;
            this.imageList1.Images.SetKeyName(0, "Form.bmp");
            this.imageList1.Images.SetKeyName(1, "householr.bmp");
            this.imageList1.Images.SetKeyName(2, "work.bmp");
            this.imageList1.Images.SetKeyName(3, "Селекция.bmp");
            this.imageList1.Images.SetKeyName(4, "part.bmp");
            this.imageList1.Images.SetKeyName(5, "સ્તરો.bmp");
            this.imageList1.Images.SetKeyName(6, "invisible.bmp");
            this.imageList1.Images.SetKeyName(7, "");
            // 
            // bt1heb
            // 
            this.bt1heb.Location = new System.Drawing.Point(3, 3);
            this.bt1heb.Name = "bt1heb";
            this.bt1heb.Size = new System.Drawing.Size(102, 29);
            this.bt1heb.TabIndex = 79;
            this.bt1heb.Text = "修改汇聚";
            this.bt1heb.UseVisualStyleBackColor = true;
            this.bt1heb.Click += new System.EventHandler(this.汇聚_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Green;
            this.label1.Location = new System.Drawing.Point(3, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 12);
            this.label1.TabIndex = 80;
            this.label1.Text = "汇聚前列表(检验是否有异常数据)";
            // 
            // DatTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt1heb);
            this.Controls.Add(this.tr1);
            this.Name = "VewDat";
            this.Size = new System.Drawing.Size(299, 706);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
