/*
 * Extends the WinForms TreeView with cascading checkboxes and its own multi-selection model.
 * Checkboxes stay visible only on nodes whose Tag reads "末端"; on every other node the native state
 * image is cleared while the node is owner-drawn. Checking a node copies the state down to all its
 * descendants and then recomputes each ancestor. Mouse clicks maintain SelectedNodes, whose first
 * element is mirrored into the base SelectedNode. NodeColorOp records a node's colours before it
 * is highlighted so they can be put back when the selection is cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CoreUI
{
    public partial class SkyTree:TreeView
    {
        private const int TV_FIRST = 4352;
        public bool isSels;
        /// <summary>
        /// Newest entry first: AddSelNode inserts at index 0, and SyncBaseSelection copies index 0
        /// into the base selection.
        /// </summary>
        public List<TreeNode> SelectedNodes;
        /// <summary>
        /// Keeps each highlighted node's colours from before highlighting, so ClearSel and
        /// Control-toggle can restore them.
        /// </summary>
        private NodeColorOp nodeColorOp;

        public SkyTree()
        {
            SelectedNodes = new List<TreeNode>();
            nodeColorOp = new NodeColorOp();
        }

        #region ::: 3 确定人名树
        /// <summary>
        /// Pre-order walk over every node of any TreeView, calling fun on each. The bool that fun
        /// returns is ignored here, unlike in the instance ForNode.
        /// </summary>
        public static void ForNode(TreeView tree, ForNodeFunction fun)
        {
            foreach (TreeNode node in tree.Nodes)
            {
                fun(node);

                if (node.Nodes.Count != 0)
                {
                    ForNodeBody(node, fun);

                }

            }
        }
        public static void ForNodeBody(TreeNode node, ForNodeFunction fun)
        {
            foreach (TreeNode tn in node.Nodes)
            {
                fun(tn);

                if (tn.Nodes.Count == 0) continue;
                ForNodeBody(tn, fun);
            }
        }
        /// <summary>
        /// Sends TVM_SETITEM with only the state-image bits in stateMask and a state of 0. This
        /// removes the node's state image, which is the checkbox when CheckBoxes is on, and leaves
        /// the other item fields untouched.
        /// </summary>
        public static void HideCheckBox(TreeView tvw, TreeNode node)
        {

            TVITEM tvi = new TVITEM();

            tvi.hItem = node.Handle;

            tvi.stateMask = TVIS_STATEIMAGEMASK;

            tvi.state = 0;

            // TVIF_STATE tells the control to read only state and stateMask, so the empty text and
            // image fields are not applied.
            tvi.mask = TVIF_STATE;

            SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);

        }
        #endregion

        #region ::: 1 全盘检查
        private const int TVIF_STATE = 0x8;
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        private const int TVM_SETITEM = 0x113F;


        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, ref TVITEM lp);

        /// <summary>
        /// Field order and packing must match the native TVITEM struct, because SendMessage passes
        /// it by reference to the control.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }
        /// <summary>
        /// 控制复选框
        /// </summary>
        public void 控制复选框()
        {

            // Call this after construction to turn the checkbox behaviour on. OwnerDrawAll makes
            // DrawNode fire for every node, so checkboxes can be stripped before default drawing.
            // Calling it twice attaches each handler twice.
            CheckBoxes = true;
            ShowLines = false;
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            DrawNode += new DrawTreeNodeEventHandler(SkyTree_DrawNode);
            // 勾选一项时其子项随之勾选, 父项按子项是否全选更新
            AfterCheck += new TreeViewEventHandler(SkyTree_AfterCheck);

        }

        #endregion

        #region ::: 2 全选复选框
        ///全选复选框
        public void AllCheck(bool isCheck)
        {
            // ForNode(z=>true) still applies the isCheck filter, so this sets only "末端" nodes
            // directly. Their parents then change through the AfterCheck cascade.
            foreach (TreeNode i  in this.ForNode(z=>true))
            {
                i.Checked = isCheck;

            }
        }
        public List<TreeNode> GetAllNodes()
        {
            return this.ForNode(z => true);
        }
        #endregion

        #region ::: 4 复选框逻辑
        public delegate bool ForNodeFunction(TreeNode tn);
        public delegate bool ForNodeFun(TreeNode tn);
        /// <summary>
        /// Collects, in pre-order, the nodes that pass isCheck and for which fun returns true. A
        /// null fun accepts every such node.
        /// </summary>
        public List<TreeNode> ForNode(ForNodeFun fun)
        {

            List<TreeNode> list = new List<TreeNode>();
            ForNode(this.Nodes, list, fun);
            return list;
        }
        private void ForNode(TreeNodeCollection nodes, List<TreeNode> list, ForNodeFun fun)
        {
            foreach (TreeNode tn in nodes)
            {

                if (isCheck(tn))
                {
                    if (fun == null)
                    {

                        list.Add(tn);
                    }
                    else if (fun(tn))
                    {
                        list.Add(tn);
                    }

                }
                // Descends whether or not the current node passed, so "末端" nodes under unmarked
                // parents are still found.
                if (tn.Nodes.Count != 0)
                {
                    ForNode(tn.Nodes, list, fun);

                }
            }
        }



        private void SkyTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting Checked inside the handler raises AfterCheck again. Detaching first stops
            // the cascade from re-entering itself for every node it touches.
            AfterCheck -= new TreeViewEventHandler(SkyTree_AfterCheck);
            SetChildCheck(e.Node, e.Node.Checked);
            UpdateParentCheck(e.Node.Parent);

            AfterCheck += new TreeViewEventHandler(SkyTree_AfterCheck);
        }


        /// <summary>
        /// A parent ends up checked only when all its direct children are. Example: two of three
        /// children checked leaves the parent unchecked; checking the third checks the parent, and
        /// the test repeats up to the root.
        /// </summary>
        private void UpdateParentCheck(TreeNode node)
        {
            if (node == null) return;
            bool set = true;
            foreach (TreeNode n in node.Nodes)
            {
                if (!n.Checked)
                {
                    set = false;
                    break;
                }
            }
            node.Checked = set;
            UpdateParentCheck(node.Parent);
        }

        private void SetChildCheck(TreeNode node, bool checkState)
        {
            node.Checked = checkState;
            foreach (TreeNode n in node.Nodes)
            {
                SetChildCheck(n, checkState);
            }
        }

        /// <summary>
        /// A node counts as a leaf to collect if either its Name or its Tag's string form equals
        /// "末端". A null Tag with any other Name counts as no.
        /// </summary>
        public bool isCheck(TreeNode tn)
        {

            if (tn.Name == "末端") return true;
            if (tn.Tag == null)
            {
                return false;
            }
            if (tn.Tag.ToString() == "末端")
            {
                return true;
            }
            return false;
        }

        private void SkyTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Only the Tag is tested here, so a node marked by Name alone still loses its
            // checkbox.
            if (e.Node.Tag == null)
                HideCheckBox(this, e.Node);
            else if (e.Node.Tag.ToString() != "末端")
                HideCheckBox(this, e.Node);
            e.DrawDefault = true;

        }
        #endregion

        /// <summary>
        /// Both accessors read or write the native selection directly, bypassing SelectedNodes and
        /// highlighting.
        /// </summary>
        public TreeNode baseSelect => base.SelectedNode;
        public TreeNode BseSelectedNode { get => base.SelectedNode; set => base.SelectedNode = value; }
        /// <summary>
        /// The setter replaces the whole multi-selection with the single value; null leaves it
        /// empty.
        /// </summary>
        public new TreeNode SelectedNode
        {
            set
            {
                ClearSel();
                if (value != null)
                {
                    AddSelNode(value);
                }
                base.SelectedNode = value;
            }
            get
            {
                if (SelectedNodes.Count == 1)
                {
                    // Keyboard navigation changes only the base selection. When the one tracked
                    // node no longer matches it, the list is rebuilt around the base node.
                    if (base.SelectedNode != null && SelectedNodes[0] != base.SelectedNode)
                    {
                        ClearSel();
                        AddSelNode(base.SelectedNode);
                        return base.SelectedNode;
                    }
                    return SelectedNodes[0];
                }
                else
                {
                    return base.SelectedNode;
                }
            }
        }
        /// <summary>
        /// Restores colours before clearing the list, because RestoreNodeColor needs the tracked
        /// nodes.
        /// </summary>
        public void ClearSel()
        {
            foreach (TreeNode node in SelectedNodes)
            {
                RestoreNodeColor(node);
            }
            this.SelectedNodes.Clear();
        }
        /// <summary>
        /// Clicks on empty space and all clicks while isSels is false fall back to single
        /// selection. The base handler runs in every path.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeNode node = GetNodeAt(e.X, e.Y);
            if (node == null)
            {
                base.OnMouseDown(e);
                return;
            }

            if (!isSels)
            {
                SelectedNode = node;
                base.OnMouseDown(e);
                return;
            }

            // A plain left click, or one with Shift and Control pressed together, matches neither
            // modifier test and selects only the clicked node.
            if (e.Button == MouseButtons.Left && Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != Keys.Control)
            {
                SelectedNode = node;
            }
            else if (e.Button != MouseButtons.Left)
            {
                // A right or middle click keeps the multi-selection only if it lands on the first
                // selected node, for example to open a menu on it.
                if (SelectedNodes.Count == 0 || SelectedNodes[0] != node)
                {
                    SelectedNode = node;
                }
            }
            else if (Control.ModifierKeys == Keys.Control)
            {
                // Control-click toggles the node through isDel=true, but only among siblings of
                // the first selected node. A node elsewhere starts a new single selection.
                if (IsSameParent(node))
                {
                    AddSelNode(node, true);
                }
                else
                {
                    SelectedNode = node;
                }
            }
            else if (Control.ModifierKeys == Keys.Shift && SelectedNodes.Count >= 1)
            {
                if (IsSameParent(node))
                {
                    // Shift-click selects the sibling range between the first selected node and
                    // the clicked one. Example: anchor index 5 and clicked index 2 are swapped to
                    // 2..5, adding indices 2, 3, 4 and 5.
                    var topNode = SelectedNodes[0];
                    int startIndex = topNode.Index;
                    int endIndex = node.Index;
                    if(startIndex > endIndex)
                    {
                        int c = endIndex;
                        endIndex = startIndex;
                        startIndex = c;
                    }
                    // setDefSel is false inside the loop so the base selection is synced once,
                    // after the clicked node is moved to the front.
                    while (startIndex<=endIndex)
                    {
                        if(node.Parent!=null)
                            AddSelNode(node.Parent.Nodes[startIndex], false, false);
                        else 
                            AddSelNode(Nodes[startIndex], false, false);
                        startIndex++;
                    }
                    // Moving the clicked node to index 0 makes it the base selection and the
                    // anchor for the next Shift-click.
                    SelectedNodes.Remove(node);
                    SelectedNodes.Insert(0, node);
                    SyncBaseSelection();
                }
                else
                {
                    SelectedNode = node;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// A node not yet present is added at the front and highlighted. A present node is removed
        /// only when isDel is true; otherwise the call just re-syncs.
        /// </summary>
        public void AddSelNode(TreeNode node, bool isDel = false, bool setDefSel = true)
        {

            if (IsNotSelected(node))
            {
                SelectedNodes.Insert(0, node);
                HighlightNode(node);

            }
            else if (isDel)
            {
                RestoreNodeColor(node);
                SelectedNodes.Remove(node);
            }

            if (setDefSel)
            {
                SyncBaseSelection();
            }
        }

        private void SyncBaseSelection()
        {
            if (SelectedNodes.Count > 0)
            {
                base.SelectedNode = SelectedNodes[0];
            }
            else
            {
                base.SelectedNode = null;
            }
        }

        /// <summary>
        /// An empty selection counts as a match, so the first Control-click on any node is
        /// accepted.
        /// </summary>
        private bool IsSameParent(TreeNode node)
        {
            if (SelectedNodes.Count > 0 && (SelectedNodes[0].Parent != node.Parent))
            {
                return false;
            }
            return true;
        }
        private bool IsNotSelected(TreeNode node)
        {
            foreach (var item in SelectedNodes)
            {
                if (item == node)
                {
                    return false;
                }
            }
            return true;
        }

        private void RestoreNodeColor(TreeNode node)
        {
            nodeColorOp.SetColor(node);
        }

        private void HighlightNode(TreeNode node)
        {
            nodeColorOp.AddNode(node, this);
            node.BackColor = SystemColors.Highlight;
            node.ForeColor = SystemColors.HighlightText;
        }

        /// <summary>
        /// One record per node: AddNode drops any earlier record for the same node before capturing
        /// its current colours.
        /// </summary>
        public class NodeColorOp
        {
            public List<NodeColor> cols = new List<NodeColor>();
            public void AddNode(TreeNode tn, SkyTree skytree)
            {
                NodeColor node;
                // Removing during the foreach is followed at once by break, so the enumerator is
                // not advanced after the list changes.
                foreach (var item in cols)
                {
                    if (item.tn == tn)
                    {
                        cols.Remove(item);
                        break;
                    }
                }
                node = new NodeColor(tn, tn.ForeColor, tn.BackColor);
                cols.Add(node);
            }
            /// <summary>
            /// Returns false and changes nothing if the node was never recorded. Records are kept
            /// after restoring.
            /// </summary>
            public bool SetColor(TreeNode tn)
            {

                foreach (var item in cols)
                {
                    if (item.tn == tn)
                    {
                        tn.BackColor = item.backColor;
                        tn.ForeColor = item.fontColor;
                        return true;
                    }
                }
                return false;
            }
        }

        public partial class NodeColor
        {
            public TreeNode tn;
            public Color fontColor;
            public Color backColor;

            public NodeColor(TreeNode tn, Color fontColor, Color backColor)
            {
                this.tn = tn;
                this.fontColor = fontColor;
                this.backColor = backColor;
            }

        }
    }
}
