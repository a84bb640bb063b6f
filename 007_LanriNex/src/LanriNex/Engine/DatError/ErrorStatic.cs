/*
 * Extension that runs a repair delegate over error nodes shown in a SkyTree. It reaches the tree
 * through the node's treeNode and takes either the selected nodes or only the focused node. For
 * each one it reads the NodeItem from the Tag, points its treeNode back to that tree node, and
 * calls fun, all between BeginUpdate and EndUpdate.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using CoreUI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanriNex.Engine.DatError
{
    public static partial class ErrorStatic
    {
        /// <summary>
        /// Runs fun on each chosen error node, either the whole selection or only the focused node
        /// when IsSels is false.
        /// </summary>
        /// <summary>
        /// 修复一个错误节点
        /// </summary>
        public delegate void xfFunction(NodeItem node);

        public static void xf修复选中项目(this NodeItem par, xfFunction fun, bool IsSels = true)
        {
            SkyTree itm = par.treeNode.TreeView as SkyTree;
            List<TreeNode> treeNodes = null;
            if (IsSels)
            {
                // A single selection is read through SelectedNode, so one highlighted row yields a
                // one-item list.
                if (itm.SelectedNodes.Count == 1)
                {
                    treeNodes = new List<TreeNode>() { itm.SelectedNode };
                }
                else
                {
                    treeNodes = itm.SelectedNodes;
                }
            }
            else
            {
                treeNodes = new List<TreeNode>() { itm.SelectedNode };
            }
            itm.BeginUpdate();
            try
            {
                foreach (TreeNode tn in treeNodes)
                {
                    NodeItem nd = tn.Tag as NodeItem;
                    nd.treeNode = tn;
                    fun(nd);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining nodes and is shown in full. Because it is
                // caught, EndUpdate below still runs.
                MessageBox.Show(ex.ToString());
            }
            itm.EndUpdate();
        }
    }
}
