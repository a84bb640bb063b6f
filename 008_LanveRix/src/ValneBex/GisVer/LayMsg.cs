/*
 * A WinForms user control that shows layers as a checkbox tree. OpenLay fills the tree with one
 * root per point, line or polygon layer, each with child nodes for feature type, feature count,
 * coordinate system with its WKT, and fields. The field node built last is kept in zds. GetSelZD
 * reads checked field names from it, so OpenLay must run before GetSelZD.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;

namespace ValneBex.GisVer
{
    public class LayMsg : UserControl
    {
        /// <summary>
        /// Reassigned on every get字段信息 call, so after OpenLay with several layers it points at the
        /// last layer's field node.
        /// </summary>
        public TreeNode zds;
        IContainer components;
        ImageList imgmap;
        CoreUI.SkyTree treeView1;

        public LayMsg()
        {
            InitializeComponent();
        }

        #region 新建图层
        public void OpenLay(params Lay[] lays)
        {
            // A null array returns before clearing, so the old tree stays; an empty array clears
            // it.
            if (lays == null) return;
            treeView1.Nodes.Clear();
            foreach (Lay lay in lays)
            {
                TreeNode node = GetLayTree(lay);
                // Layers whose type gets no icon are skipped.
                if (node == null) continue;
                node.Expand();
                treeView1.Nodes.Add(node); 
            }
        }
        /// <summary>
        /// Maps each 2D or 2.5D geometry type to an image index in imgmap; any other type yields
        /// -1, which GetLayTree treats as "no node".
        /// </summary>
        public int GetIco(Lay lay)
        {
            int ico = -1;
            if (lay.Type == GisType.点 || lay.Type == GisType.点25D )
                ico = 1;
            if (lay.Type == GisType.线 || lay.Type == GisType.线25D)
                ico = 6;
            if (lay.Type == GisType.面 || lay.Type == GisType.面25D )
                ico = 3;
            return ico;
        }
        public TreeNode GetLayTree(Lay lay)
        {
            int ico = GetIco(lay);
            if (ico != -1)
            {
                TreeNode node = new TreeNode(string.Format("{0}", lay.name), ico, ico) { Tag = lay };
                node.Nodes.Add(get要素类型(lay, ico));
                node.Nodes.Add(get要素数量(lay));
                node.Nodes.Add(get坐标系(lay));
                node.Nodes.Add(get字段信息(lay));
                return node;
            }
            return null;
        }
        public TreeNode get要素类型(Lay lay, int ico)
        {
            return new TreeNode(string.Format("要素类型:{0}", lay.Type), ico, ico);
        }
        public TreeNode get要素数量(Lay lay)
        {
            return new TreeNode(string.Format("要素数量:{0}", lay.Cout), 12, 12);
        }
        public TreeNode get坐标系(Lay lay)
        {
            TreeNode prj = new TreeNode(string.Format("{0}", lay.coor.CoorName), 13, 13);
            TreeNode prjwkt = new TreeNode(string.Format("WKT:{0}", lay.coor.CoorWKT), 12, 12);
            prj.Nodes.Add(prjwkt);
            return prj;
        }
        public TreeNode get字段信息(Lay lay)
        {
            TreeNode AttributeName = new TreeNode(string.Format("字段名称：{0}个字段", lay.zdOp.ZDpros.Count), 11, 11);
            zds = AttributeName;
            AttributeName.Tag = "字段名称";
            AttributeName.Checked = true;
            foreach (ZDPro zd in lay.zdOp.ZDpros)
            {
                TreeNode AttributeN = new TreeNode(string.Format("{0}", zd.name), 12, 12);
                AttributeN.Tag = "字段名称";
                AttributeName.Nodes.Add(AttributeN);
                // Geometry and OBJECTID start unchecked, so GetSelZD leaves them out unless the
                // user ticks them.
                if (zd.name == "Geometry" || zd.name == "OBJECTID")
                    AttributeN.Checked = false;
                else
                    AttributeN.Checked = true;
            }
            return AttributeName;
        }
        /// <summary>
        /// Collects the Text of checked direct children only, in tree order; the parent's own check
        /// state is not consulted.
        /// </summary>
        public List<string> GetSelZD()
        {
            List<string> zds = new List<string>();
            foreach (TreeNode item in this.zds.Nodes)
                if (item.Checked) zds.Add(item.Text);
            return zds;
        }
        #endregion
        #region 系统代码
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The tree gets checkboxes and the image list whose indices the node builders pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(LayMsg).FullName, typeof(LayMsg).Assembly);
            this.components = new System.ComponentModel.Container();
            this.imgmap = new System.Windows.Forms.ImageList(this.components);
            this.treeView1 = new CoreUI.SkyTree();
            this.SuspendLayout();
            // 
            // imgmap
            // 
            this.imgmap.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgmap.ImageStream")));
            this.imgmap.Images.SetKeyName(0, "点.png");
            this.imgmap.Images.SetKeyName(1, "线.png");
            this.imgmap.Images.SetKeyName(2, "面.png");
            this.imgmap.Images.SetKeyName(3, "aps.png");
            this.imgmap.Images.SetKeyName(4, "属性1.png");
            this.imgmap.Images.SetKeyName(5, "比例尺.png");
            this.imgmap.Images.SetKeyName(6, "sde.jpg");
            this.imgmap.Images.SetKeyName(7, "mdb.jpg");
            this.imgmap.Images.SetKeyName(8, "file.jpg");
            this.imgmap.Images.SetKeyName(9, "坐标.png");
            this.imgmap.Images.SetKeyName(10, "要素.png");
            this.imgmap.Images.SetKeyName(11, "属性.png");
            this.imgmap.Images.SetKeyName(12, "属性表 (2).png");
            this.imgmap.Images.SetKeyName(13, "太阳1.png");
            this.imgmap.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imgmap;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.ShowLines = false;
            this.treeView1.Size = new System.Drawing.Size(482, 326);
            this.treeView1.TabIndex = 5;
            this.treeView1.ItemHeight = 22;
            this.treeView1.CheckBoxes = true;
            // 
            // LayMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView1);
            this.Name = "LayMsg";
            this.Size = new System.Drawing.Size(482, 326);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
