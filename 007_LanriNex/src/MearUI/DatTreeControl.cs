/*
 * Shows a checkable tree of merge results for a list of MearDat items and writes chosen vertex
 * positions back to CAD entities. The list constructor counts shapes and pre-merge points, then
 * builds one root node with a child for each MearDat. Right-clicking a node runs a CAD command
 * that calls FlyFire on the node's tagged object, point or merge point. The apply button walks the
 * tree in the same order as the data lists and puts unchecked points back at their pre-merge
 * positions in memory. It then saves, inside one CAD command, each distinct shape that has a
 * checked point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using static LanriNex.Tool.FX.FxOp;
using ValneBex.GisBase;

namespace MearUI
{
    using CoreUI;

    partial class DatTreeControl : UserControl
    {
        /// <summary>
        /// Merge data passed to the constructor and read by SHU_hb to build the tree.
        /// </summary>
        private System.Collections.Generic.List<MearDat> lsobj;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt1heb;
        private SkyTree tr1;

        public Autodesk.AutoCAD.Windows.PaletteSet Palette;

        /// <summary>
        /// tr1 exists only after InitializeComponent, so the tree setup must follow it, and lsobj
        /// must be stored before SHU_hb reads it.
        /// </summary>
        public DatTreeControl(System.Collections.Generic.List<MearDat> lsobj)
        {
            InitializeComponent();
            tr1.控制复选框();

            this.lsobj = lsobj;
            SHU_hb();

        }

        private void SHU_hb()
        {
            // objs gets the merged shape of every entry, even when entries share a shape, and
            // Dcout sums their pre-merge points. For example, two entries on one shape with 3 and
            // 2 points give 1 shape after Distinct and a Dcout of 5.
            List<ObjDat> objs = new List<ObjDat>();
            int Dcout = 0;

            foreach (MearDat M in lsobj)
                foreach (MergeVertex hj in M.Vertices)
                    foreach (MearP mp in hj.Entries)
                    {
                        objs.Add(mp.汇聚图形);
                        Dcout = Dcout + mp.z汇聚前.Count;
                    }
            objs = CoreSYS.LinqExp.Distinct<ObjDat, ObjDat>(objs, z => z).ToList();

            // Both counts are taken after duplicate shapes are removed, and the node uses image
            // index 0 whether or not it is selected.
            TreeNode tro = new TreeNode(string.Format("汇聚后面数: {0} 个, 汇聚前面数: {1}, 汇聚位置可直接双击更改", objs.Count, Dcout), 0, 0);

            // With no pre-merge points the count text is replaced by the reminder, while Name
            // holds the reminder in both cases.
            if (Dcout == 0)
                tro.Text = "修改代码,修改属性时注意修改属性和代码的对应关系";
            tro.Name = "修改代码,修改属性时注意修改属性和代码的对应关系";

            //移动树节点
            foreach (MearDat m in lsobj)
            {
                tro.Nodes.Add(m.GetNode());
            }

            tro.Expand();
            tr1.Nodes.Add(tro);
            // The root is checked only after it has been added to tr1.
            tro.Checked = true;
        }
        /// <summary>
        /// Builds the controls only and leaves the tree empty; only the list constructor adds the
        /// root node that 汇聚_Click reads as tr1.Nodes[0].
        /// </summary>
        public DatTreeControl()
        {
            InitializeComponent();
        }

        private void tr1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeNode wObj;
            wObj = tr1.GetNodeAt(e.X, e.Y);

            // Clearing first makes the assignment below a real change even when the clicked node
            // is already selected; a click on empty space leaves SelectedNode null.
            if (wObj == tr1.SelectedNode) tr1.SelectedNode = null;
            tr1.SelectedNode = wObj;

            //是否右键的选择
            if (e.Button == MouseButtons.Right)
            {
                // Only the first matching tag type is acted on, and each branch returns after
                // queuing its command. Objects and shapes are flown to with (false, 80), points
                // and merge points with (0.0001, 10).
                if (wObj != null && wObj.Tag != null)
                {
                    if (wObj.Tag is MearDat)
                    {
                        MearDat val = wObj.Tag as MearDat;
                        CadUtil.RunCmd(delegate (object z)
                        {
                            CadUtil.Exp.fly.FlyFire(val.obj, false, 80);
                        }, "", true, true);

                        return;
                    }
                    else if (wObj.Tag is Point3d2)
                    {
                        Point3d2 val2 = wObj.Tag as Point3d2;
                        CadUtil.RunCmd(delegate (object z)
                        {
                            CadUtil.Exp.fly.FlyFire(val2, 0.0001, 10);
                        }, "", true, true);
                        return;
                    }
                    else if (wObj.Tag is MergeVertex)
                    {
                        MergeVertex hjobj = wObj.Tag as MergeVertex;
                        CadUtil.RunCmd(delegate (object z)
                        {
                            CadUtil.Exp.fly.FlyFire(hjobj.z汇聚点, 0.0001, 10);
                        }, "", true, true);
                        return;
                    }
                    else if (wObj.Tag is ObjDat)
                    {
                        ObjDat objdat = wObj.Tag as ObjDat;
                        CadUtil.RunCmd(delegate (object z)
                        {
                            CadUtil.Exp.fly.FlyFire(objdat, false, 80);
                        }, "", true, true);
                        return;
                    }
                }
            }
        }

        private void 汇聚_Click(object sender, System.EventArgs e)
        {
            {
                // The button is disabled at once so it cannot be pressed again during the run.
                bt1heb.Text = "应用中,请稍等,不要操作界面,不要切换文档";
                bt1heb.Enabled = false;
                int yxfCout = 0; List<ObjDat> xfobj = new List<ObjDat>();
                //根据名称
                foreach (TreeNode Tn in tr1.Nodes[0].Nodes)
                {

                    TreeNodeCollection hjdjx = Tn.Nodes;
                    //第一列表 每个对象的集合
                    for (int i = 0; i < hjdjx.Count; i++)
                    {


                        //第几个对象的 第二层集合
                        int k = 0;
                        // Each second-level node must carry a MergeVertex tag, because the cast
                        // result is used directly.
                        foreach (MearP hjmp in (Tn.Nodes[i].Tag as MergeVertex).Entries)
                        {
                            for (int j = 0; j < hjmp.z汇聚前.Count; j++)
                            {


                                Point3d2 v = hjmp.z汇聚前[j];
                                // Pj is where point j of this entry sits in the shape's vertex
                                // list, so Indices and z汇聚前 are read in parallel.
                                int Pj = hjmp.Indices[j];
                                // Child node k of vertex node i is matched to the points of all
                                // entries in turn by position alone, so the tree must be built in
                                // the same order as the Entries and z汇聚前 lists.
                                if (Tn.Nodes[i].Nodes[k++].Checked == true)
                                {
                                    // A checked point keeps its current position and marks its
                                    // shape for saving; the shape is added once per checked point,
                                    // and duplicates are removed later.
                                    yxfCout++;
                                    xfobj.Add(hjmp.汇聚图形);
                                    continue;
                                }
                                // An unchecked point gets its pre-merge position v back in the
                                // shape's vertex list. When index 0 changes on a shape whose ends
                                // lie within 1e-05, the last vertex is set to v too, so the ends
                                // stay joined.
                                hjmp.汇聚图形.Version.ps[Pj] = v;

                                //判断是否闭合
                                if (Pj == 0 && Point3d2.z是否闭合(hjmp.汇聚图形.Version.ps, 1e-05) == true)
                                    hjmp.汇聚图形.Version.ps[hjmp.汇聚图形.Version.ps.Count - 1] = v;
                            }

                        }
                    }

                }




                // The saving runs inside one CAD command, after yxfCout and xfobj have been
                // filled.
                CadUtil.RunCmdT(delegate (object zz)
                {
                    int xgCout = 0;
                    int wzCout = 0;
                    string wzMsg = "";
                    List<ObjDat> saveObjs = CoreSYS.LinqExp.Distinct<ObjDat, ObjDat>(xfobj, z => z).ToList();
                    foreach (ObjDat objDat in saveObjs)
                    {
                        // An entity that can no longer be opened for write is counted as not
                        // found.
                        if (CadUtil.GetEn_(objDat.en.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) != null)
                        {
                            // A fresh ObjDat is built from the reopened entity and its version
                            // data is read. Its vertex list is then replaced with the edited list
                            // and saved.
                            ObjDat o = new ObjDat(CadUtil.GetEn_(objDat.en.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite), false, true);

                            o.ReadVer_(false);
                            o.Version.ps = objDat.Version.ps;
                            o.Version.SaveVer_();
                            xgCout++;
                        }
                        else
                        {
                            wzCout++;
                        }
                    }
                    if (wzCout != 0)
                        wzMsg = string.Format(", 未找到图形: {0} 个", wzCout);
                    // Reports the checked points and the updated shapes, plus the not-found count
                    // when it is above zero.
                    MessageBox.Show(string.Format("勾选点数: {0}, 已更新图形: {1} 个{2}", yxfCout, xgCout, wzMsg));
                    bt1heb.Text = "已应用";
                    // The button stays disabled, so the apply runs only once per control.
                    bt1heb.Enabled = false;

                }, "", true, true);

            }
        }

    }
}
