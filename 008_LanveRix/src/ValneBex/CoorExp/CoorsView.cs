/*
 * Shows a Coors model as a tree of CoorDir folder nodes and CoorDat data nodes, and edits that
 * model through context menus. OpenCoor stores the model and the edit flag, then UpTree rebuilds
 * every node from the model and picks menus by mode. Each node keeps its model object in Tag, and
 * handlers use that Tag to find what to change. Every edit changes the model in place, calls
 * coor.Save(), then calls UpTree so the tree matches what was saved. OpenCoor must run before any
 * menu is used, because coor starts out null.
 */
using CoreSYS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValneBex.CoorExp
{
    public partial class CoorsView : UserControl
    {
        /// <summary>
        /// Raised by the favorite item with the selected CoorDat; nothing happens if no handler is
        /// subscribed.
        /// </summary>
        public event ShouCangFun EventShouCang;

        /// <summary>
        /// Read only by UpTree, so changing it takes effect at the next rebuild.
        /// </summary>
        public bool isEdit;

        /// <summary>
        /// The model that all handlers change and save; set by OpenCoor.
        /// </summary>
        public Coors coor;

        /// <summary>
        /// Set by UpTree: in view mode dirMenu is null, so folder nodes get no menu, and datMenu
        /// becomes datViewMenu.
        /// </summary>
        private ContextMenuStrip dirMenu;
        private ContextMenuStrip datMenu;

        private IContainer components = null;
        private ImageList imageList1;
        private ContextMenuStrip datEditMenu;
        private ToolStripMenuItem editDatItem;
        private ToolStripMenuItem deleteDatItem;
        private ContextMenuStrip datViewMenu;
        private ToolStripMenuItem favoriteItem;
        private ContextMenuStrip dirEditMenu;
        private ToolStripMenuItem addDatItem;
        private ToolStripMenuItem addSubDirItem;
        private ToolStripSeparator dirSeparator1;
        private ToolStripMenuItem deleteDirItem;
        private ContextMenuStrip rootMenu;
        private ToolStripMenuItem rootAddDirItem;
        private ToolStripMenuItem editDirItem;
        public CoreUI.SkyTree skyTree1;
        private ToolStripMenuItem rootAddDatItem;
        private ToolStripSeparator rootSeparator;
        private ToolStripSeparator dirSeparator2;
        private ToolStripMenuItem importItem;


        public CoorsView()
        {
            InitializeComponent();
            // Clicks on a node use that node's own ContextMenuStrip, so this handler only covers
            // empty space.
            skyTree1.MouseUp += Sk_MouseUp;
            skyTree1.ShowNodeToolTips = true;
        }

        private void Sk_MouseUp(object sender, MouseEventArgs e)
        {
            // GetNodeAt takes the event's client coordinates, while the menu opens at the screen
            // position from Control.MousePosition; rootMenu is shown in either mode.
            if (e.Button == MouseButtons.Right && skyTree1.GetNodeAt(e.X, e.Y) == null)
            {
                rootMenu.Show(Control.MousePosition);
            }
        }

        /// <summary>
        /// isEdit defaults to true, so a caller that passes only the model gets the editing menus.
        /// </summary>
        public void OpenCoor(Coors coor, bool isEdit = true)
        {
            this.isEdit = isEdit;
            this.coor = coor;
            UpTree();
        }


        /// <summary>
        /// Replaces all nodes on each call, so newly built nodes start collapsed. Top-level folders
        /// come first, then top-level data, each in model order.
        /// </summary>
        public void UpTree()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            if (isEdit)
            {
                dirMenu = dirEditMenu;
                datMenu = datEditMenu;
            }
            else
            {
                dirMenu = null;
                datMenu = datViewMenu;
            }


            // coor.coorDir is iterated without a null check, so it must be non-null; coor.coors
            // may be null or empty.
            foreach (var par1 in coor.coorDir)
            {
                // Image index 1 is keyed "folder.png" and index 0 "file.png" in
                // InitializeComponent.
                TreeNode par2 = new TreeNode(par1.name, 1, 1);
                par2.ToolTipText = par1.dirName;
                par2.Tag = par1;
                par2.ContextMenuStrip = dirMenu;

                // Fills this folder's whole subtree before the folder is added to the list.
                UpTree(par1, par2);

                nodes.Add(par2);
            }
            if (coor.coors != null && coor.coors.Count > 0)
            {
                foreach (var par1 in coor.coors)
                {
                    TreeNode par2 = new TreeNode(par1.fileName, 0, 0);
                    par2.ToolTipText = par1.fileNameToCn;
                    par2.Tag = par1;
                    par2.ContextMenuStrip = datMenu;
                    nodes.Add(par2);
                }
            }
            skyTree1.Nodes.Clear();
            // Nodes are collected first and added in one AddRange after the Clear.
            skyTree1.Nodes.AddRange(nodes.ToArray());
        }

        /// <summary>
        /// Depth-first, with subfolders before data at each level; either list may be null.
        /// Example: folder A holding subfolder B with data x, plus data y, gives A → [B → [x], y].
        /// </summary>
        private void UpTree(CoorDir dir, TreeNode par)
        {
            if (dir.bodyCoorDir != null)
            {
                foreach (var par1 in dir.bodyCoorDir)
                {
                    TreeNode par2 = new TreeNode(par1.name, 1, 1);
                    par2.ToolTipText = par1.dirName;
                    par2.Tag = par1;
                    par2.ContextMenuStrip = dirMenu;

                    UpTree(par1, par2);
                    par.Nodes.Add(par2);
                }
            }
            if (dir.coors != null && dir.coors.Count > 0)
            {
                foreach (var par1 in dir.coors)
                {
                    TreeNode par2 = new TreeNode(par1.fileName, 0, 0);
                    par2.ToolTipText = par1.fileNameToCn;
                    par2.Tag = par1;
                    par2.ContextMenuStrip = datMenu;
                    par.Nodes.Add(par2);
                }
            }
        }

        /// <summary>
        /// Adds data to the folder whose menu was used; it reads SelectedNode.Tag as that CoorDir.
        /// </summary>
        private void PopMenu2_Click(object sender, EventArgs e)
        {
            EditForm form = new EditForm();
            form.ShowDialog();
            if (form.isOk)
            {
                CoorDir res = skyTree1.SelectedNode.Tag as CoorDir;
                // textBox1 and textBox2 are the boxes that toolStripButton2_Click fills from
                // fileName and WKT.
                CoorDat dat = new CoorDat(form.textBox1.Text, form.textBox2.Text);
                dat.fileNameToCn = form.textBox3.Text;
                // Lists are created on first add because the model may hold null for an empty
                // folder.
                if (res.coors == null)
                {
                    res.coors = new List<CoorDat>();
                }
                res.coors.Add(dat);
                coor.Save();
                UpTree();
            }
        }

        /// <summary>
        /// Adds a child folder under the selected folder; textBox1 becomes dirName (tooltip) and
        /// textBox2 becomes name (node text).
        /// </summary>
        private void AddSubDir_Click(object sender, EventArgs e)
        {
            EditDirForm form;

            form = new EditDirForm();

            form.ShowDialog();
            if (form.isOk)
            {
                CoorDir dir = skyTree1.SelectedNode.Tag as CoorDir;

                if (dir.bodyCoorDir == null)
                {
                    dir.bodyCoorDir = new List<CoorDir>();
                }
                CoorDir dir2 = new CoorDir();
                dir2.dirName = form.textBox1.Text;
                dir2.name = form.textBox2.Text;

                dir.bodyCoorDir.Add(dir2);
                coor.Save();
                UpTree();
            }
        }

        /// <summary>
        /// A data node with a parent is removed from that folder's coors; a top-level one is
        /// removed from coor.coors. Nothing changes unless ShowBox returns true.
        /// </summary>
        private void DeleteDat_Click(object sender, EventArgs e)
        {
            if (CoreSYS.OSEnvironment.ShowBox("确认移除树", "提示"))
            {
                if (skyTree1.SelectedNode.Parent != null)
                {
                    (skyTree1.SelectedNode.Parent.Tag as CoorDir).coors.Remove(skyTree1.SelectedNode.Tag as CoorDat);
                }
                else
                {
                    coor.coors.Remove(skyTree1.SelectedNode.Tag as CoorDat);
                }

                coor.Save();
                UpTree();
            }
        }

        /// <summary>
        /// Deletes the selected folder after confirmation, and its subfolders and data go with it,
        /// since they live inside the removed CoorDir.
        /// </summary>
        private void Coors1_Load(object sender, EventArgs e)
        {
            if (CoreSYS.OSEnvironment.ShowBox("确认删除", "提示"))
            {
                CoorDir dir = null;
                // dir stays null for a top-level node, which sends the removal to coor.coorDir.
                if (skyTree1.SelectedNode.Parent != null)
                {
                    dir = skyTree1.SelectedNode.Parent.Tag as CoorDir;
                }

                if (dir != null)
                {
                    dir.bodyCoorDir.Remove(skyTree1.SelectedNode.Tag as CoorDir);
                }
                else
                {
                    coor.coorDir.Remove(skyTree1.SelectedNode.Tag as CoorDir);
                }

                coor.Save();
                UpTree();
            }
        }
        // 添加目录
        private void tlBtAddC_Click(object sender, EventArgs e)
        {
            // Top-level counterpart of AddSubDir_Click, reached from rootMenu.
            EditDirForm form;

            form = new EditDirForm();
            form.ShowDialog();
            if (form.isOk)
            {
                CoorDir dir = new CoorDir();
                dir.dirName = form.textBox1.Text;
                dir.name = form.textBox2.Text;
                coor.coorDir.Add(dir);
                coor.Save();
                UpTree();
            }
        }
        // 添加资料按钮
        private void tlBtOpen_Click(object sender, EventArgs e)
        {
            // Adds data at the top level rather than into a folder, reached from rootMenu.
            EditForm form = new EditForm();
            form.button1.Text = "打开";
            form.ShowDialog();
            if (form.isOk)
            {
                CoorDat dat = new CoorDat(form.textBox1.Text, form.textBox2.Text);
                dat.fileNameToCn = form.textBox3.Text;
                if (coor.coors == null)
                {
                    coor.coors = new List<CoorDat>();
                }
                coor.coors.Add(dat);
                coor.Save();
                UpTree();
            }
        }

        /// <summary>
        /// Prefills the dialog from the selected CoorDat and writes back only when isOk. SetName
        /// runs after the new values are assigned and before saving.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            EditForm form = new EditForm();
            var dat = skyTree1.SelectedNode.Tag as CoorDat;

            form.textBox1.Text = dat.fileName;
            form.textBox3.Text = dat.fileNameToCn;
            form.textBox2.Text = dat.WKT;
            form.button1.Text = "打开";

            form.ShowDialog();

            if (form.isOk)
            {
                dat.fileName = form.textBox1.Text;
                dat.fileNameToCn = form.textBox3.Text;
                dat.WKT = form.textBox2.Text;

                dat.SetName();
                coor.Save();
                UpTree();
            }
        }

        /// <summary>
        /// Same prefill-and-write-back pattern for a folder's dirName and name.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            EditDirForm form = new EditDirForm();
            var dir = skyTree1.SelectedNode.Tag as CoorDir;
            form.textBox1.Text = dir.dirName;
            form.textBox2.Text = dir.name;
            form.ShowDialog();
            if (form.isOk)
            {
                dir.dirName = form.textBox1.Text;
                dir.name = form.textBox2.Text;
                coor.Save();
                UpTree();
            }
        }

        /// <summary>
        /// Uses a direct cast rather than as, so the selected Tag must be a CoorDat.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (EventShouCang != null)
            {
                EventShouCang((CoorDat)skyTree1.SelectedNode.Tag);
            }
        }

        /// <summary>
        /// Imports one or more .wkt files into the selected folder. A cancelled or empty pick
        /// returns before the model changes.
        /// </summary>
        private void 导入资源ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] fNames = CoreSYS.OSEnvironment.OpenFileDialog("WKT", "WKT|*.wkt");
            if (fNames == null || fNames.Length == 0)
            {
                return;
            }

            List<CoorDat> dd = new List<CoorDat>();
            // Each file's name from GetDirNameNoKZM serves as both fileName and fileNameToCn, and
            // its full text is the second constructor argument.
            foreach (var mm in fNames)
            {
                TextFileOp textFile = new TextFileOp(mm, false);
                CoorDat dat = new CoorDat(CoreSYS.OSEnvironment.GetDirNameNoKZM(mm), textFile.ReadForText());
                dat.fileNameToCn = CoreSYS.OSEnvironment.GetDirNameNoKZM(mm);
                dd.Add(dat);
                textFile.Close();
            }
            // All files are read before the folder is touched, so an exception while reading
            // leaves the model unchanged.
            CoorDir target = skyTree1.SelectedNode.Tag as CoorDir;
            if (target.coors == null)
            {
                target.coors = new List<CoorDat>();
            }
            target.coors.AddRange(dd);
            coor.Save();
            UpTree();
        }

        /// <summary>
        /// components owns imageList1 and the four context menus, so disposing it releases them
        /// too.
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
        /// Builds the menus and wires each item to its handler. datEditMenu gives edit and delete
        /// for data, datViewMenu gives favorite, dirEditMenu gives edit, delete, add data, add
        /// subfolder and import, and rootMenu gives top-level add data and add folder. The five
        /// sample nodes are replaced by the first UpTree.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(CoorsView).FullName, typeof(CoorsView).Assembly);
            TreeNode treeNode1 = new TreeNode("Node0");
            TreeNode treeNode2 = new TreeNode("Node1");
            TreeNode treeNode3 = new TreeNode("Node2");
            TreeNode treeNode4 = new TreeNode("Node3");
            TreeNode treeNode5 = new TreeNode("Node4");
            imageList1 = new ImageList(components);
            datEditMenu = new ContextMenuStrip(components);
            editDatItem = new ToolStripMenuItem();
            deleteDatItem = new ToolStripMenuItem();
            datViewMenu = new ContextMenuStrip(components);
            favoriteItem = new ToolStripMenuItem();
            dirEditMenu = new ContextMenuStrip(components);
            editDirItem = new ToolStripMenuItem();
            deleteDirItem = new ToolStripMenuItem();
            dirSeparator1 = new ToolStripSeparator();
            addDatItem = new ToolStripMenuItem();
            addSubDirItem = new ToolStripMenuItem();
            rootMenu = new ContextMenuStrip(components);
            rootAddDatItem = new ToolStripMenuItem();
            rootSeparator = new ToolStripSeparator();
            rootAddDirItem = new ToolStripMenuItem();
            skyTree1 = new CoreUI.SkyTree();
            dirSeparator2 = new ToolStripSeparator();
            importItem = new ToolStripMenuItem();
            datEditMenu.SuspendLayout();
            datViewMenu.SuspendLayout();
            dirEditMenu.SuspendLayout();
            rootMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            // the designer's stream of the two icons is gone: blank placeholders stand in for them
            imageList1.Images.AddRange(new Image[] { CoreUI.SX.Placeholder(), CoreUI.SX.Placeholder() });
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "file.png");
            imageList1.Images.SetKeyName(1, "folder.png");
            // 
            // datEditMenu
            // 
            datEditMenu.Items.AddRange(new ToolStripItem[] { editDatItem, deleteDatItem });
            datEditMenu.Name = "contextMenuStrip";
            datEditMenu.Size = new Size(101, 48);
            // 
            // editDatItem
            // 
            editDatItem.Name = "editDatItem";
            editDatItem.Size = new Size(100, 22);
            editDatItem.Text = "打开";
            editDatItem.Click += toolStripButton2_Click;
            // 
            // deleteDatItem
            // 
            deleteDatItem.Name = "deleteDatItem";
            deleteDatItem.Size = new Size(100, 22);
            deleteDatItem.Text = "删除";
            deleteDatItem.Click += DeleteDat_Click;
            // 
            // datViewMenu
            // 
            datViewMenu.Items.AddRange(new ToolStripItem[] { favoriteItem });
            datViewMenu.Name = "contextMenuStrip";
            datViewMenu.Size = new Size(101, 26);
            // 
            // favoriteItem
            // 
            favoriteItem.Name = "favoriteItem";
            favoriteItem.Size = new Size(100, 22);
            favoriteItem.Text = "收藏";
            favoriteItem.Click += toolStripButton3_Click;
            // 
            // dirEditMenu
            // 
            dirEditMenu.Items.AddRange(new ToolStripItem[] { editDirItem, deleteDirItem, dirSeparator1, addDatItem, addSubDirItem, dirSeparator2, importItem });
            dirEditMenu.Name = "contextMenuStrip";
            dirEditMenu.Size = new Size(189, 148);
            // 
            // editDirItem
            // 
            editDirItem.Name = "editDirItem";
            editDirItem.Size = new Size(136, 22);
            editDirItem.Text = "打开";
            editDirItem.Click += toolStripButton4_Click;
            // 
            // deleteDirItem
            // 
            deleteDirItem.Name = "deleteDirItem";
            deleteDirItem.Size = new Size(136, 22);
            deleteDirItem.Text = "删除";
            deleteDirItem.Click += Coors1_Load;
            // 
            // dirSeparator1
            // 
            dirSeparator1.Name = "dirSeparator1";
            dirSeparator1.Size = new Size(133, 6);
            // 
            // addDatItem
            // 
            addDatItem.Name = "addDatItem";
            addDatItem.Size = new Size(136, 22);
            addDatItem.Text = "添加资料";
            addDatItem.Click += PopMenu2_Click;
            // 
            // addSubDirItem
            // 
            addSubDirItem.Name = "addSubDirItem";
            addSubDirItem.Size = new Size(136, 22);
            addSubDirItem.Text = "添加子目录";
            addSubDirItem.Click += AddSubDir_Click;
            // 
            // rootMenu
            // 
            rootMenu.Items.AddRange(new ToolStripItem[] { rootAddDatItem, rootSeparator, rootAddDirItem });
            rootMenu.Name = "contextMenuStrip";
            rootMenu.Size = new Size(137, 54);
            // 
            // rootAddDatItem
            // 
            rootAddDatItem.Name = "rootAddDatItem";
            rootAddDatItem.Size = new Size(188, 22);
            rootAddDatItem.Text = "添加资料";
            rootAddDatItem.Click += tlBtOpen_Click;
            // 
            // rootSeparator
            // 
            rootSeparator.Name = "rootSeparator";
            rootSeparator.Size = new Size(185, 6);
            // 
            // rootAddDirItem
            // 
            rootAddDirItem.Name = "rootAddDirItem";
            rootAddDirItem.Size = new Size(188, 22);
            rootAddDirItem.Text = "添加目录";
            rootAddDirItem.Click += tlBtAddC_Click;
            // 
            // skyTree1
            // 
            skyTree1.BseSelectedNode = null;
            skyTree1.Dock = DockStyle.Fill;
            skyTree1.ImageIndex = 0;
            skyTree1.ImageList = imageList1;
            skyTree1.Location = new Point(0, 0);
            skyTree1.Name = "skyTree1";
            treeNode1.Name = "Node0";
            treeNode1.Text = "Node0";
            treeNode2.Name = "Node1";
            treeNode2.Text = "Node1";
            treeNode3.Name = "Node2";
            treeNode3.Text = "Node2";
            treeNode4.Name = "Node3";
            treeNode4.Text = "Node3";
            treeNode5.Name = "Node4";
            treeNode5.Text = "Node4";
            skyTree1.Nodes.AddRange(new TreeNode[] { treeNode1, treeNode2, treeNode3, treeNode4, treeNode5 });
            skyTree1.SelectedImageIndex = 0;
            skyTree1.Size = new Size(348, 361);
            skyTree1.TabIndex = 1;
            // 
            // dirSeparator2
            // 
            dirSeparator2.Name = "dirSeparator2";
            dirSeparator2.Size = new Size(185, 6);
            // 
            // importItem
            // 
            importItem.Name = "importItem";
            importItem.Size = new Size(188, 22);
            importItem.Text = "导入资源";
            importItem.Click += 导入资源ToolStripMenuItem_Click;
            // 
            // CoorsView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(skyTree1);
            this.Name = "CoorsView";
            this.Size = new Size(348, 361);
            datEditMenu.ResumeLayout(false);
            datViewMenu.ResumeLayout(false);
            dirEditMenu.ResumeLayout(false);
            rootMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
