/*
 * Dialog that builds a text rule and stores it in a grid column header's Tag. The buttons and the
 * combo box only append lookup strings or item text to textBox1. Nothing leaves the form until
 * btn确定_Click cleans and prefixes that text, writes cell.Tag, sets isOK and closes. Callers read
 * isOK after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
namespace SuperExcel.NOPI
{
	public class CheckGZForm : Form
	{
		public bool isOK;

		/// <summary>
		/// Must be set, through the second constructor, before confirm is clicked, because
		/// btn确定_Click writes its Tag.
		/// </summary>
		public SourceGrid.Cells.ColumnHeader cell;

		private System.ComponentModel.IContainer components;

		private CoreUI.SkyTitlePanel skyTitlePanel1;

		private System.Windows.Forms.Button btn确定;

		private System.Windows.Forms.Button btn取消;

		private System.Windows.Forms.ComboBox comboBox1;

		private System.Windows.Forms.TextBox textBox1;

		private System.Windows.Forms.Button btn预览;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Button btn清空;

		private System.Windows.Forms.Label label1;

		private CoreUI.Cons.baseCon.HelpButtion helpButtion1;

		private System.Windows.Forms.CheckBox check是否插入原内容;

		public CheckGZForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so it replaces the back colour set there.
			this.label2.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
		}

		public CheckGZForm(SourceGrid.Cells.ColumnHeader cell) : this()
		{
			this.cell = cell;
		}

		private void comboBox1_SelectionChangeCommitted(System.Object sender,System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs when btn预览 is clicked.
		/// </summary>
		private void btn条件_Click(System.Object sender,System.EventArgs e)
		{
			this.textBox1.AppendText(PartStrings.SuperExcelStrings.Get(4028));
		}

		/// <summary>
		/// Runs when btn取消 is clicked.
		/// </summary>
		private void btn函数_Click(System.Object sender,System.EventArgs e)
		{
			this.textBox1.AppendText(PartStrings.SuperExcelStrings.Get(4034));
		}

		/// <summary>
		/// Runs when btn清空 is clicked.
		/// </summary>
		private void btn换行_Click(System.Object sender,System.EventArgs e)
		{
			this.textBox1.AppendText(PartStrings.SuperExcelStrings.Get(4040));
		}

		private void btn确定_Click(System.Object sender,System.EventArgs e)
		{
			string text = this.textBox1.Text;
			// Both strings are removed wherever they occur before any prefix is added.
			text = text.Replace(PartStrings.SuperExcelStrings.Get(4046), "");
			text = text.Replace(PartStrings.SuperExcelStrings.Get(4052), "");
			// The checkbox picks which of two prefixes goes in front.
			if (this.check是否插入原内容.Checked)
			{
				text = PartStrings.SuperExcelStrings.Get(4058) + text;
			}
			else
			{
				text = PartStrings.SuperExcelStrings.Get(4066) + text;
			}
			this.cell.Tag = text;
			this.isOK = true;
			this.Close();
		}

		private void comboBox1_SelectedIndexChanged(System.Object sender,System.EventArgs e)
		{
			// Only fires when the index changes, so picking the same item twice appends once.
			this.textBox1.AppendText(this.comboBox1.Text);
		}

		private void helpButtion1_Click(System.Object sender,System.EventArgs e)
		{
		}

		private void CheckGZForm_Load(object sender,EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(CheckGZForm).FullName, typeof(CheckGZForm).Assembly);
			this.btn确定 = new System.Windows.Forms.Button();
			this.skyTitlePanel1 = new CoreUI.SkyTitlePanel();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.helpButtion1 = new CoreUI.Cons.baseCon.HelpButtion();
			this.btn清空 = new System.Windows.Forms.Button();
			this.btn取消 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.btn预览 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.check是否插入原内容 = new System.Windows.Forms.CheckBox();
			this.skyTitlePanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn确定
			// 
			this.btn确定.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn确定.Location = new System.Drawing.Point(406, 132);
			this.btn确定.Name = PartStrings.SuperExcelStrings.Get(4074);
			this.btn确定.Size = new System.Drawing.Size(75, 35);
			this.btn确定.TabIndex = 2;
			this.btn确定.Text = PartStrings.SuperExcelStrings.Get(4092);
			this.btn确定.UseVisualStyleBackColor = true;
			this.btn确定.Click += new System.EventHandler(this.btn确定_Click);
			// 
			// skyTitlePanel1
			// 
			this.skyTitlePanel1.aliType = CoreUI.AliType.Center;
			this.skyTitlePanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.skyTitlePanel1.Controls.Add(this.comboBox1);
			this.skyTitlePanel1.Controls.Add(this.label1);
			this.skyTitlePanel1.Controls.Add(this.helpButtion1);
			this.skyTitlePanel1.Controls.Add(this.btn清空);
			this.skyTitlePanel1.Controls.Add(this.btn取消);
			this.skyTitlePanel1.Controls.Add(this.textBox1);
			this.skyTitlePanel1.Controls.Add(this.btn预览);
			this.skyTitlePanel1.Controls.Add(this.label2);
			this.skyTitlePanel1.direction = CoreUI.Direction.Horizontal;
			this.skyTitlePanel1.Location = new System.Drawing.Point(12, 12);
			this.skyTitlePanel1.Name = PartStrings.SuperExcelStrings.Get(1632);
			this.skyTitlePanel1.Size = new System.Drawing.Size(469, 102);
			this.skyTitlePanel1.TabIndex = 1;
			this.skyTitlePanel1.TitleHeight = 30;
			this.skyTitlePanel1.TitleText = "";
			this.skyTitlePanel1.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.skyTitlePanel1.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			this.skyTitlePanel1.标题填充颜色 = System.Drawing.Color.FromArgb(255, 255, 255);
			this.skyTitlePanel1.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			// 
			// comboBox1
			// 
			this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(new object[] {
            PartStrings.SuperExcelStrings.Get(4100),
            PartStrings.SuperExcelStrings.Get(4108),
            PartStrings.SuperExcelStrings.Get(4116),
            PartStrings.SuperExcelStrings.Get(4124),
            PartStrings.SuperExcelStrings.Get(4132),
            PartStrings.SuperExcelStrings.Get(4140),
            PartStrings.SuperExcelStrings.Get(4150),
            PartStrings.SuperExcelStrings.Get(4160),
            PartStrings.SuperExcelStrings.Get(4170),
            PartStrings.SuperExcelStrings.Get(4180),
            PartStrings.SuperExcelStrings.Get(4188),
            PartStrings.SuperExcelStrings.Get(4210),
            PartStrings.SuperExcelStrings.Get(4218),
            PartStrings.SuperExcelStrings.Get(4226),
            PartStrings.SuperExcelStrings.Get(4238),
            PartStrings.SuperExcelStrings.Get(4250),
            PartStrings.SuperExcelStrings.Get(4262),
            PartStrings.SuperExcelStrings.Get(4284),
            PartStrings.SuperExcelStrings.Get(4304),
            PartStrings.SuperExcelStrings.Get(4324)});
			this.comboBox1.Location = new System.Drawing.Point(122, 5);
			this.comboBox1.Name = PartStrings.SuperExcelStrings.Get(4350);
			this.comboBox1.Size = new System.Drawing.Size(149, 20);
			this.comboBox1.TabIndex = 17;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.label1.Location = new System.Drawing.Point(13, 48);
			this.label1.Name = PartStrings.SuperExcelStrings.Get(224);
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 17;
			this.label1.Text = PartStrings.SuperExcelStrings.Get(4372);
			// 
			// helpButtion1
			// 
			this.helpButtion1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.helpButtion1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(PartStrings.SuperExcelStrings.Get(4386))));
			this.helpButtion1.HelpCon = null;
			this.helpButtion1.HelpText = "";
			this.helpButtion1.Location = new System.Drawing.Point(3, 3);
			this.helpButtion1.Name = PartStrings.SuperExcelStrings.Get(4446);
			this.helpButtion1.Size = new System.Drawing.Size(24, 24);
			this.helpButtion1.TabIndex = 21;
			this.helpButtion1.Text = PartStrings.SuperExcelStrings.Get(4446);
			this.helpButtion1.Click += new System.EventHandler(this.helpButtion1_Click);
			// 
			// btn清空
			// 
			this.btn清空.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn清空.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.btn清空.Location = new System.Drawing.Point(402, 3);
			this.btn清空.Name = PartStrings.SuperExcelStrings.Get(4474);
			this.btn清空.Size = new System.Drawing.Size(59, 24);
			this.btn清空.TabIndex = 20;
			this.btn清空.Text = PartStrings.SuperExcelStrings.Get(4492);
			this.btn清空.UseVisualStyleBackColor = false;
			this.btn清空.Click += new System.EventHandler(this.btn换行_Click);
			// 
			// btn取消
			// 
			this.btn取消.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn取消.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.btn取消.Location = new System.Drawing.Point(339, 3);
			this.btn取消.Name = PartStrings.SuperExcelStrings.Get(4506);
			this.btn取消.Size = new System.Drawing.Size(59, 23);
			this.btn取消.TabIndex = 19;
			this.btn取消.Text = PartStrings.SuperExcelStrings.Get(4524);
			this.btn取消.UseVisualStyleBackColor = false;
			this.btn取消.Click += new System.EventHandler(this.btn函数_Click);
			// 
			// textBox1
			// 
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.textBox1.Location = new System.Drawing.Point(12, 69);
			this.textBox1.Name = PartStrings.SuperExcelStrings.Get(4540);
			this.textBox1.Size = new System.Drawing.Size(440, 21);
			this.textBox1.TabIndex = 15;
			// 
			// btn预览
			// 
			this.btn预览.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn预览.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.btn预览.Location = new System.Drawing.Point(277, 3);
			this.btn预览.Name = PartStrings.SuperExcelStrings.Get(4560);
			this.btn预览.Size = new System.Drawing.Size(59, 24);
			this.btn预览.TabIndex = 18;
			this.btn预览.Text = PartStrings.SuperExcelStrings.Get(4578);
			this.btn预览.UseVisualStyleBackColor = false;
			this.btn预览.Click += new System.EventHandler(this.btn条件_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.label2.Location = new System.Drawing.Point(33, 8);
			this.label2.Name = PartStrings.SuperExcelStrings.Get(4592);
			this.label2.Size = new System.Drawing.Size(89, 12);
			this.label2.TabIndex = 16;
			this.label2.Text = PartStrings.SuperExcelStrings.Get(4608);
			// 
			// check是否插入原内容
			// 
			this.check是否插入原内容.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.check是否插入原内容.AutoSize = true;
			this.check是否插入原内容.Location = new System.Drawing.Point(12, 132);
			this.check是否插入原内容.Name = PartStrings.SuperExcelStrings.Get(4626);
			this.check是否插入原内容.Size = new System.Drawing.Size(84, 16);
			this.check是否插入原内容.TabIndex = 3;
			this.check是否插入原内容.Text = PartStrings.SuperExcelStrings.Get(4648);
			this.check是否插入原内容.UseVisualStyleBackColor = true;
			// 
			// CheckGZForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 181);
			this.Controls.Add(this.check是否插入原内容);
			this.Controls.Add(this.btn确定);
			this.Controls.Add(this.skyTitlePanel1);
			this.Name = PartStrings.SuperExcelStrings.Get(4662);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = PartStrings.SuperExcelStrings.Get(4688);
			this.Load += new System.EventHandler(this.CheckGZForm_Load);
			this.skyTitlePanel1.ResumeLayout(false);
			this.skyTitlePanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
