/*
 * Lets the user pick a coordinate system from two tree views: one filled from CoorOp.sysCoor and
 * one from CoorOp.myCoor. On form load, both trees' MouseDown and AfterSelect events go to shared
 * handlers. These store the clicked node's CoorDat in SelectCoor and show its text in textBox1.
 * The confirm button sets isOk and closes the form only when textBox1 is not empty. When
 * sysCoorView raises EventShouCang, the given CoorDat is appended to the user list, saved, and
 * that tree is redrawn.
 */
using CoreSYS;
using CoreUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValneBex.CoorExp
{
	public class SelectCoorForm : Form
	{
		/// <summary>
		/// Holds the CoorDat from the last chosen node in either tree, and is null after a click on
		/// a node without a CoorDat tag.
		/// </summary>
		public CoorDat SelectCoor;

		/// <summary>
		/// Becomes true only in QuerenButton_Click, so it stays false if the form is closed any
		/// other way.
		/// </summary>
		public bool isOk;

		private CoorsView sysCoorView;

		private IContainer components = null;

		private SkyTitlePanel panel1;

		private SkyTitlePanel panel2;

		private CoorsView myCoorView;

		private Button QuerenButton;

		private TableLayoutPanel tableLayoutPanel1;

		private TextBox textBox1;

		private Label label1;

		private SkyPanel panel3;

		private Label sysTitle;

		private void sysCoorView_Load(object sender, EventArgs e)
		{
			panel1.SetALLCon(sysCoorView, null);
			panel2.SetALLCon(myCoorView, null);
		}

		private void SelectCoorForm_Load(object sender, EventArgs e)
		{
			sysCoorView.skyTree1.MouseDown += Skytree_MouseDown;
			myCoorView.skyTree1.MouseDown += Skytree_MouseDown;
			sysCoorView.skyTree1.AfterSelect += MyCoorView_AfterSelect;
			myCoorView.skyTree1.AfterSelect += MyCoorView_AfterSelect;
			sysCoorView.EventShouCang += SysCoorView_EventShouCang;
			sysCoorView.OpenCoor(CoorOp.sysCoor, false);
			myCoorView.OpenCoor(CoorOp.myCoor, true);
		}

		private void MyCoorView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNode treeNode = ((CoreUI.SkyTree)sender).SelectedNode;
			if (treeNode != null)
			{
				if (treeNode.Tag is CoorDat)
				{
					SelectCoor = treeNode.Tag as CoorDat;
					textBox1.Text = SelectCoor.ToMsgText();
				}
			}
		}

		private void SysCoorView_EventShouCang(CoorDat cd)
		{
			// The list can be null before its first entry, so it is created here before appending
			// and saving.
			if (CoorOp.myCoor.coors == null)
			{
				CoorOp.myCoor.coors = new List<CoorDat>();
			}
			CoorOp.myCoor.coors.Add(cd);
			CoorOp.myCoor.Save();
			myCoorView.UpTree();
		}

		private void Skytree_MouseDown(object sender, MouseEventArgs e)
		{
			CoreUI.SkyTree skyTree = (CoreUI.SkyTree)sender;
			// Clearing the other tree's selection keeps just one tree highlighted, matching the
			// tree whose node fills SelectCoor.
			if (skyTree == sysCoorView.skyTree1)
			{
				myCoorView.skyTree1.SelectedNode = null;
			}
			if (skyTree == myCoorView.skyTree1)
			{
				sysCoorView.skyTree1.SelectedNode = null;
			}
			TreeNode nodeAt = skyTree.GetNodeAt(e.X, e.Y);
			if (nodeAt != null)
			{
				// Resetting first means a click on a node without a CoorDat tag clears the choice,
				// while a click on empty space changes nothing.
				SelectCoor = null;
				textBox1.Text = "";
				if (nodeAt.Tag is CoorDat)
				{
					SelectCoor = nodeAt.Tag as CoorDat;
					textBox1.Text = SelectCoor.ToMsgText();
				}
			}
		}

		private void QuerenButton_Click(object sender, EventArgs e)
		{
			// The check uses textBox1 rather than SelectCoor, and the two are cleared and set
			// together by the handlers.
			if (textBox1.Text == "")
			{
				Steep.SteepShowhd(sysCoorView, "No coordinate system selected.");
				return;
			}
			isOk = true;
			Close();
		}

		private void label1_Click(object sender, EventArgs e)
		{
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
			panel1 = new CoreUI.SkyTitlePanel();
			panel2 = new CoreUI.SkyTitlePanel();
			QuerenButton = new System.Windows.Forms.Button();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			textBox1 = new System.Windows.Forms.TextBox();
			label1 = new System.Windows.Forms.Label();
			panel3 = new CoreUI.SkyPanel();
			sysTitle = new System.Windows.Forms.Label();
			sysCoorView = new CoorsView();
			myCoorView = new CoorsView();
			panel1.SuspendLayout();
			panel2.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			panel3.SuspendLayout();
			SuspendLayout();
			panel1.aliType = CoreUI.AliType.Left;
			panel1.AllCon = null;
			panel1.BodyNoBackColor = false;
			panel1.Controls.Add(sysCoorView);
			panel1.direction = CoreUI.Direction.纵向;
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(3, 3);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(374, 310);
			panel1.TabIndex = 1;
			panel1.TitleHeight = 25;
			panel1.TitleText = "全部坐标系";
			panel1.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			panel1.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			panel1.是否自动颜色 = false;
			panel1.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			panel1.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			panel2.aliType = CoreUI.AliType.Left;
			panel2.AllCon = null;
			panel2.BodyNoBackColor = false;
			panel2.Controls.Add(myCoorView);
			panel2.direction = CoreUI.Direction.纵向;
			panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(383, 3);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(372, 310);
			panel2.TabIndex = 2;
			panel2.TitleHeight = 25;
			panel2.TitleText = "我的坐标系：双击选择坐标系";
			panel2.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			panel2.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			panel2.是否自动颜色 = false;
			panel2.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			panel2.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			QuerenButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			QuerenButton.Location = new System.Drawing.Point(699, 488);
			QuerenButton.Name = "QuerenButton";
			QuerenButton.Size = new System.Drawing.Size(61, 31);
			QuerenButton.TabIndex = 3;
			QuerenButton.Text = "确定";
			QuerenButton.UseVisualStyleBackColor = true;
			QuerenButton.Click += new System.EventHandler(QuerenButton_Click);
			tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.13193f));
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.86807f));
			tableLayoutPanel1.Controls.Add(panel1, 0, 0);
			tableLayoutPanel1.Controls.Add(panel2, 1, 0);
			tableLayoutPanel1.Location = new System.Drawing.Point(4, 33);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 1;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			tableLayoutPanel1.Size = new System.Drawing.Size(758, 316);
			tableLayoutPanel1.TabIndex = 4;
			textBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			textBox1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			textBox1.ForeColor = System.Drawing.Color.Green;
			textBox1.Location = new System.Drawing.Point(7, 355);
			textBox1.Multiline = true;
			textBox1.Name = "textBox1";
			textBox1.ReadOnly = true;
			textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			textBox1.Size = new System.Drawing.Size(752, 128);
			textBox1.TabIndex = 6;
			label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			label1.AutoSize = true;
			label1.ForeColor = System.Drawing.Color.Gray;
			label1.Location = new System.Drawing.Point(12, 499);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(641, 12);
			label1.TabIndex = 7;
			label1.Text = "label1";
			label1.Click += new System.EventHandler(label1_Click);
			panel3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			panel3.BackColor = System.Drawing.Color.DodgerBlue;
			panel3.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
			panel3.Controls.Add(sysTitle);
			panel3.ForeColor = System.Drawing.Color.White;
			panel3.Location = new System.Drawing.Point(-8, 0);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(783, 25);
			panel3.TabIndex = 8;
			sysTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			sysTitle.AutoSize = true;
			sysTitle.ForeColor = System.Drawing.Color.White;
			sysTitle.Location = new System.Drawing.Point(5, 6);
			sysTitle.Name = "sysTitle";
			sysTitle.Size = new System.Drawing.Size(509, 12);
			sysTitle.TabIndex = 8;
			sysTitle.Text = "坐标系管理：双击选择坐标系";
			sysCoorView.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			sysCoorView.Location = new System.Drawing.Point(14, 33);
			sysCoorView.Name = "sysCoorView";
			sysCoorView.Size = new System.Drawing.Size(116, 123);
			sysCoorView.TabIndex = 0;
			sysCoorView.Load += new System.EventHandler(sysCoorView_Load);
			myCoorView.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			myCoorView.Location = new System.Drawing.Point(3, 33);
			myCoorView.Name = "myCoorView";
			myCoorView.Size = new System.Drawing.Size(127, 123);
			myCoorView.TabIndex = 1;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(764, 525);
			this.Controls.Add(panel3);
			this.Controls.Add(label1);
			this.Controls.Add(textBox1);
			this.Controls.Add(tableLayoutPanel1);
			this.Controls.Add(QuerenButton);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "View2Selection";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "View2Selection";
			Load += new System.EventHandler(SelectCoorForm_Load);
			panel1.ResumeLayout(false);
			panel2.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		public SelectCoorForm()
		{
			InitializeComponent();
		}
	}
}
