/*
 * Lets the user gather shapefiles into one ShpMerge instance, prune them by filename keywords, and
 * save the result to a chosen folder. Files come from a multi-select dialog or from a scan of a
 * folder for .shp files, and AddShp reports progress through a callback into the progress bar.
 * After each change to the collection, FreshShowRsl rebuilds the tree from shpMerge.Check(), so
 * the tree only shows that state and holds no data of its own. Saving runs in the handler itself,
 * then opens the output folder and closes the form.
 */
using CoreSYS;
using CoreUI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValneBex.GisVer
{
    /// <summary>
    /// shp拼接窗口
    /// </summary>
    public class ShpMergeForm : Form
    {
        public ShpMergeForm()
        {
            InitializeComponent();
            // This instance is created after the controls exist, and every handler below acts on
            // it for the life of the form.
            shpMerge = new ShpMerge();
        }

        #region 事件
        private void treeShp_MouseUp(object sender, MouseEventArgs e)
        {
            // The menu opens only on a right-click with at least one node selected, so
            // menuDelete_Click never sees an empty selection; it is drawn 15 pixels below the
            // cursor.
            if (e.Button != MouseButtons.Right || treeShp.SelectedNodes.Count == 0) { return; }
            menuTree.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
        }
        private void menuDelete_Click(object sender, EventArgs e)
        {
            //删除所选
            foreach (TreeNode node in treeShp.SelectedNodes)
            {
                // A node without a Tag is handled as a group: each child's Tag is a GisVerOp,
                // which is closed and removed from shpMerge.vops.
                if (node.Tag == null)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        GisVerOp item = child.Tag as GisVerOp;
                        item.Close();
                        shpMerge.vops.Remove(item);
                    }
                    continue;
                }
                (node.Tag as GisVerOp).Close();
                shpMerge.vops.Remove(node.Tag as GisVerOp);
            }
            // The tree is never edited in place; rebuilding it from shpMerge is what makes removed
            // items disappear.
            FreshShowRsl();
        }
        private void ShpMergeForm_Load(object sender, EventArgs e)
        {
        }
        void FreshShowRsl()
        {
            treeShp.Nodes.Clear();
            // Check() supplies the whole set of top-level nodes, replacing everything shown;
            // ExpandAll then makes grouped children visible for selection.
            treeShp.Nodes.AddRange(shpMerge.Check().ToArray());

            treeShp.ExpandAll();
            // Cleared after each rebuild so the progress left over from loading does not linger.
            progressBar.Value = 0;//置空
            progressBar.Text = "";
        }
        private void btnAddShpPath_Click(object sender, EventArgs e)
        {
            string[] paths = OSEnvironment.OpenFileDialog(Application_Win32_Busines.Language_CN053, LanguageStrings.GetFileShp2);
            // A cancelled dialog gives null or an empty array and leaves the collection unchanged.
            if (paths == null || paths.Length == 0) { return; }
            progressBar.Minimum = 0;
            // The range matches the file count so the callback can use the file index as Value
            // directly; for 3 files the range is 0 to 3.
            progressBar.Maximum = paths.Length;
            shpMerge.AddShp(new ShpMerge.AddShpFun(AddShpProgress), paths);
            FreshShowRsl();
        }
        private void btnAddShpPath2_Click(object sender, EventArgs e)
        {
            string path = OSEnvironment.OpenDirectory(Application_Win32_Busines.Language_CN053, "");

            // An empty path means the folder dialog was cancelled.
            if (path == "") { return; }
            List<string> paths = new SkyDirectory(path, true, ".shp", SortType.Name).GetFileListText();
            progressBar.Minimum = 0;
            progressBar.Maximum = paths.Count;

            shpMerge.AddShp(new ShpMerge.AddShpFun(AddDirShpProgress), paths.ToArray());
            FreshShowRsl();
        }
        private void btnOutputSavePath_Click(object sender, EventArgs e)
        {
            var path = OSEnvironment.OpenDirectory(Application_Win32_Busines.Language_CN058, "");
            if (path != "")
            {
                // Disabled before the save starts; it is not restored here because the form closes
                // once the save returns.
                btnOutput.Enabled = false;
                btnOutput.Text = "输出中...";
                // Save is given progressBar to update, and the message box appears only after it
                // returns.
                shpMerge.Save(path, progressBar);
                MessageBox.Show(Application_Win32_Busines.Language_CN059);
                OSEnvironment.OpenFileBrow(path); Close();//完成之后自动打开输出目录
            }
        }
        private void btnDelKeyWords_Click(object sender, EventArgs e)
        {
            if (box1.Text == "")
            {
                Steep.SteepShowhd(box1, Application_Win32_Busines.Language_CN060);
            }
            // This runs even when box1 is empty, right after the hint above.
            shpMerge.Del不包含删除(box1.Text);
            FreshShowRsl();
        }
        private void btnDelKeyWords2_Click(object sender, EventArgs e)
        {
            // An empty box2 only shows a hint; Del包含删除 runs only with text, and the tree is
            // refreshed in both cases.
            if (box2.Text == "")
            {
                Steep.SteepShowhd(box2, Application_Win32_Busines.Language_CN060);
            }
            else
            {
                shpMerge.Del包含删除(box2.Text);
            }
            FreshShowRsl();
        }
        #endregion

        #region
        /// <summary>
        /// Disposing components also releases menuTree, which was created inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// AddShp passes a zero-based index; the text shows index+1, so the first of 3 files is
        /// formatted with 1 and 3.
        /// </summary>
        private void AddShpProgress(int index, int count)
        {
            progressBar.Value = index;
            progressBar.Text = string.Format(Application_Win32_Busines.Language_CN061, (index + 1), count);
        }

        /// <summary>
        /// Used for folder loading and updates the bar exactly as AddShpProgress does.
        /// </summary>
        private void AddDirShpProgress(int index, int count)
        {
            progressBar.Value = index;
            progressBar.Text = string.Format(Application_Win32_Busines.Language_CN061, (index + 1), count);
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOutput = new System.Windows.Forms.Button();
            this.menuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddShpPath = new System.Windows.Forms.Button();
            this.btnAddShpPath2 = new System.Windows.Forms.Button();
            this.treeShp = new CoreUI.SkyTree();
            this.progressBar = new CoreUI.JinDuCon();
            this.panelExclude = new CoreUI.SkyPanel();
            this.btnDelKeyWords = new System.Windows.Forms.Button();
            this.box1 = new System.Windows.Forms.TextBox();
            this.lblExclude = new System.Windows.Forms.Label();
            this.panelInclude = new CoreUI.SkyPanel();
            this.btnDelKeyWords2 = new System.Windows.Forms.Button();
            this.box2 = new System.Windows.Forms.TextBox();
            this.lblInclude = new System.Windows.Forms.Label();
            this.lblTip = new System.Windows.Forms.Label();
            this.menuTree.SuspendLayout();
            this.panelInclude.SuspendLayout();
            this.panelExclude.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOutput
            // 
            this.btnOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOutput.Location = new System.Drawing.Point(574, 318);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(80, 43);
            this.btnOutput.TabIndex = 3;
            this.btnOutput.Text = "输出";
            this.btnOutput.UseVisualStyleBackColor = true;
            this.btnOutput.Click += new System.EventHandler(this.btnOutputSavePath_Click);
            // 
            // menuTree
            // 
            this.menuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDelete});
            this.menuTree.Name = "menuTree";
            this.menuTree.Size = new System.Drawing.Size(101, 26);
            // 
            // menuDelete
            // 
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new System.Drawing.Size(100, 22);
            this.menuDelete.Text = "删除";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // btnAddShpPath
            // 
            this.btnAddShpPath.Location = new System.Drawing.Point(13, 13);
            this.btnAddShpPath.Name = "btnAddShpPath";
            this.btnAddShpPath.Size = new System.Drawing.Size(90, 34);
            this.btnAddShpPath.TabIndex = 1;
            this.btnAddShpPath.Text = "shp多矢量加载";
            this.btnAddShpPath.UseVisualStyleBackColor = true;
            this.btnAddShpPath.Click += new System.EventHandler(this.btnAddShpPath_Click);
            // 
            // btnAddShpPath2
            // 
            this.btnAddShpPath2.Location = new System.Drawing.Point(109, 13);
            this.btnAddShpPath2.Name = "btnAddShpPath2";
            this.btnAddShpPath2.Size = new System.Drawing.Size(80, 34);
            this.btnAddShpPath2.TabIndex = 6;
            this.btnAddShpPath2.Text = "文件夹加载";
            this.btnAddShpPath2.UseVisualStyleBackColor = true;
            this.btnAddShpPath2.Click += new System.EventHandler(this.btnAddShpPath2_Click);
            // 
            // treeShp
            // 
            this.treeShp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeShp.BseSelectedNode = null;
            this.treeShp.Location = new System.Drawing.Point(12, 98);
            this.treeShp.Name = "treeShp";
            this.treeShp.Size = new System.Drawing.Size(642, 206);
            this.treeShp.TabIndex = 0;
            this.treeShp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeShp_MouseUp);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 318);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(556, 43);
            this.progressBar.TabIndex = 5;
            this.progressBar.TextColor = System.Drawing.Color.Black;
            this.progressBar.TextFont = new System.Drawing.Font("宋体", 9F);
            // 
            // panelExclude
            // 
            this.panelExclude.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.panelExclude.Controls.Add(this.btnDelKeyWords);
            this.panelExclude.Controls.Add(this.box1);
            this.panelExclude.Controls.Add(this.lblExclude);
            this.panelExclude.Location = new System.Drawing.Point(13, 58);
            this.panelExclude.Name = "panelExclude";
            this.panelExclude.Size = new System.Drawing.Size(317, 34);
            this.panelExclude.TabIndex = 7;
            // 
            // btnDelKeyWords
            // 
            this.btnDelKeyWords.Location = new System.Drawing.Point(269, 5);
            this.btnDelKeyWords.Name = "btnDelKeyWords";
            this.btnDelKeyWords.Size = new System.Drawing.Size(37, 23);
            this.btnDelKeyWords.TabIndex = 2;
            this.btnDelKeyWords.Text = "删除";
            this.btnDelKeyWords.UseVisualStyleBackColor = true;
            this.btnDelKeyWords.Click += new System.EventHandler(this.btnDelKeyWords_Click);
            // 
            // box1
            // 
            this.box1.Location = new System.Drawing.Point(113, 6);
            this.box1.Name = "box1";
            this.box1.Size = new System.Drawing.Size(80, 21);
            this.box1.TabIndex = 1;
            // 
            // lblExclude
            // 
            this.lblExclude.AutoSize = true;
            this.lblExclude.Location = new System.Drawing.Point(7, 10);
            this.lblExclude.Name = "lblExclude";
            this.lblExclude.Size = new System.Drawing.Size(251, 12);
            this.lblExclude.TabIndex = 0;
            this.lblExclude.Text = "文件名中包含该字符";
            // 
            // panelInclude
            // 
            this.panelInclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInclude.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.panelInclude.Controls.Add(this.lblTip);
            this.panelInclude.Controls.Add(this.btnDelKeyWords2);
            this.panelInclude.Controls.Add(this.box2);
            this.panelInclude.Controls.Add(this.lblInclude);
            this.panelInclude.Location = new System.Drawing.Point(336, 58);
            this.panelInclude.Name = "panelInclude";
            this.panelInclude.Size = new System.Drawing.Size(318, 34);
            this.panelInclude.TabIndex = 8;
            // 
            // btnDelKeyWords2
            // 
            this.btnDelKeyWords2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelKeyWords2.Location = new System.Drawing.Point(276, 5);
            this.btnDelKeyWords2.Name = "btnDelKeyWords2";
            this.btnDelKeyWords2.Size = new System.Drawing.Size(37, 23);
            this.btnDelKeyWords2.TabIndex = 2;
            this.btnDelKeyWords2.Text = "删除";
            this.btnDelKeyWords2.UseVisualStyleBackColor = true;
            this.btnDelKeyWords2.Click += new System.EventHandler(this.btnDelKeyWords2_Click);
            // 
            // box2
            // 
            this.box2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.box2.Location = new System.Drawing.Point(100, 6);
            this.box2.Name = "box2";
            this.box2.Size = new System.Drawing.Size(100, 21);
            this.box2.TabIndex = 1;
            // 
            // lblInclude
            // 
            this.lblInclude.AutoSize = true;
            this.lblInclude.Location = new System.Drawing.Point(7, 10);
            this.lblInclude.Name = "lblInclude";
            this.lblInclude.Size = new System.Drawing.Size(89, 12);
            this.lblInclude.TabIndex = 0;
            this.lblInclude.Text = "只收集包含元素";
            // 
            // lblTip
            // 
            this.lblTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(208, 11);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(59, 12);
            this.lblTip.TabIndex = 3;
            this.lblTip.Text = "";
            // 
            // ShpMergeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 370);
            this.Controls.Add(this.panelInclude);
            this.Controls.Add(this.panelExclude);
            this.Controls.Add(this.btnAddShpPath2);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnOutput);
            this.Controls.Add(this.btnAddShpPath);
            this.Controls.Add(this.treeShp);
            this.Name = "ShpMergeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "立体掩模生成";
            this.Load += new System.EventHandler(this.ShpMergeForm_Load);
            this.menuTree.ResumeLayout(false);
            this.panelInclude.ResumeLayout(false);
            this.panelInclude.PerformLayout();
            this.panelExclude.ResumeLayout(false);
            this.panelExclude.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Holds the loaded layers in vops, which the tree mirrors and which delete, filter and
        /// save act on.
        /// </summary>
        private ShpMerge shpMerge;
        private System.ComponentModel.IContainer components;
        private CoreUI.SkyTree treeShp;
        private System.Windows.Forms.Button btnAddShpPath;
        private System.Windows.Forms.Button btnOutput;
        private System.Windows.Forms.ContextMenuStrip menuTree;
        private System.Windows.Forms.ToolStripMenuItem menuDelete;
        private CoreUI.JinDuCon progressBar;
        private System.Windows.Forms.Button btnAddShpPath2;
        private CoreUI.SkyPanel panelExclude;
        private System.Windows.Forms.Button btnDelKeyWords;
        private System.Windows.Forms.TextBox box1;
        private System.Windows.Forms.Label lblExclude;
        private CoreUI.SkyPanel panelInclude;
        private System.Windows.Forms.Button btnDelKeyWords2;
        private System.Windows.Forms.TextBox box2;
        private System.Windows.Forms.Label lblInclude;
        private System.Windows.Forms.Label lblTip;
    }
}
