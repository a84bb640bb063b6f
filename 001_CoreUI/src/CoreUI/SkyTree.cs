/*
 * Extends the WinForms TreeView with a multi-selection that it paints itself and that Ctrl and
 * Shift can only extend among siblings, plus optional removal of check boxes from chosen nodes.
 * OnMouseDown reads the click and modifier keys and works through the SelectedNode setter and
 * AddSelNode. These keep the SelectedNodes list, mirror its first entry into the base selection,
 * and recolour nodes through HighlightNode and LowlightNode. While isSels is false, those colour
 * methods also save and restore each node's own colours through NodeColorOp. After 控制复选框 turns on
 * owner drawing, check boxes are stripped node by node with a native TVM_SETITEM message.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
namespace CoreUI
{
    /// <summary>
    /// TreeView控件的一个扩展类。实现了多选、去掉复选框等功能。
    /// </summary>
    public partial class SkyTree : TreeView
    {
        /// <summary>
        /// Holds saved node colours, used only while isSels is false, so a node's own colours
        /// return when its highlight is removed.
        /// </summary>
        private NodeColorOp nop;
        /// <summary>
        /// Mirrors the native tree-view item record that TVM_SETITEM reads, so field order and
        /// layout must match it; the control reads only the fields named in mask.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Auto)]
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
        };
        /// <summary>
        /// 对指定节点下的所有节点进行遍历
        /// </summary>
        public static void ForSkyTree(TreeView tree, WhileFun fun)
        {
            // Passes true so each top-level node is itself visited, followed by its subtree
            // depth-first with parents before children.
            for (int i = 0; i < tree.Nodes.Count; i++) ForNode(tree.Nodes[i], fun, true);
        }
        public static void ForNode(TreeNode node, WhileFun fun)
        {
            // Passes false, so the given node is skipped and only its descendants reach fun.
            ForNode(node, fun, false);
        }
        /// <summary>
        /// Pre-order recursion: the node goes to fun only when isEvent is set, and every child is
        /// recursed into with true.
        /// </summary>
        static void ForNode(TreeNode node, WhileFun fun, bool isEvent)
        {
            if (isEvent) fun(node);
            for (int i = 0; i < node.Nodes.Count; i++) ForNode(node.Nodes[i], fun, true);
        }
        /// <summary>
        /// With TVIF_STATE, only the state bits chosen by stateMask change; the state-image bits
        /// hold the check box image, so writing 0 there leaves the item without one. TVM_SETITEM
        /// works out to 0x1100 + 63 = 0x113F.
        /// </summary>
        private static int TVIF_STATE = 0x8;
        private static int TVIS_STATEIMAGEMASK = 0xF000;
        private static int TV_FIRST = 0x1100;
        private static int TVM_SETITEM = TV_FIRST + 63;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref TVITEM lParam);
        /// <summary>
        /// 去掉复选框中空白虚框。 (问题: 调用此方法后，再调用父类的DrawMode属性时会报错。)参数1:tvw指定一个要控制的控件。  参数2:node是tw的一个节点
        /// </summary>
        /// <param name="tvw">TreeView控件名</param>
        /// <param name="node">节点号</param>
        public static void HideCheckBox(TreeView tvw, TreeNode node)
        {
            // The remaining fields stay zero, and the mask makes the control ignore them.
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            // Both handles are read here, which creates or requires the native windows of the tree
            // and the node; the result is not checked.
            SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
        }
        /// <summary>
        /// 去掉TreeView父类的一个复选框和树形目录。就剩一个反光效果。
        /// </summary>
        public void 控制复选框()
        {
            // Check boxes must be on for DrawNode to have anything to remove, and OwnerDrawAll
            // routes every node's painting through that handler.
            CheckBoxes = true;
            ShowLines = false;
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            DrawNode += SkyTree_DrawNode;
        }
        void SkyTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Only nodes whose Tag renders as the string File keep their check box; untagged and
            // all other nodes lose it each time they are drawn.
            if (e.Node.Tag == null || e.Node.Tag.ToString() != "File")
            {
                HideCheckBox(this, e.Node);
            }
            // The system still paints the node; the handler only clears its state image
            // beforehand.
            e.DrawDefault = true;
        }
        public SkyTree()
        {
            SelectedNodes = new List<TreeNode>();
            // By default a plain left click in multi-select mode replaces the whole selection.
            z是否清空多选状态 = true;
            nop = new NodeColorOp();
            _InitializeComponent();
        }
        /// <summary>
        /// Turns on multi-selection in OnMouseDown; while false, a click selects a single node and
        /// colours are saved and restored through nop.
        /// </summary>
        public bool isSels = false;
        /// <summary>
        /// New entries go to index 0, and index 0 is the anchor: it is mirrored to the base
        /// selection and used for the parent check and Shift ranges.
        /// </summary>
        public List<TreeNode> SelectedNodes;
        /// <summary>
        /// 通过此属性得到或设置当前的选定节点。   5-17号实现了鼠标多选事件，将此属性的默认作用覆盖。此属性的默认作用是得到或设置当前的选定节点。
        /// </summary>

        public TreeNode BseSelectedNode
        {
            get { return base.SelectedNode; }
            set { base.SelectedNode = value; }
        }
        /// <summary>
        /// 取消所有选中节点。   5-17号实现了鼠标多选事件，将此属性的默认作用覆盖。此属性的默认作用是得到或设置当前的选定节点。
        /// </summary>
        public TreeNode SelectedNode
        {
            get { return base.SelectedNode; }
            set
            {
                // Every set starts from an empty list, so afterwards at most one node is selected.
                ClearSel();//清除全部选中节点，解决多选有选中和单选无选中的现象。
                // A null value only clears the list and highlights; the base selection keeps its
                // previous node.
                if (value != null)
                {
                    AddSelNode(value,isDel:false,setDefSel:true);//单选属性被设置时，此节点被设为多选节点的第一个。
                    base.SelectedNode = value;
                }
            }
        }
        /// <summary>
        /// Read only on a plain left click in multi-select mode: false keeps the current selection
        /// when the clicked node is already part of it.
        /// </summary>
        public bool z是否清空多选状态;
        /// <summary>
        /// 取消高亮度显示被选中的多选节点。
        /// </summary>
        void ClearSel()
        {
            foreach (TreeNode node in SelectedNodes)
            {
                LowlightNode(node);
            }
            SelectedNodes.Clear();
        }
        /// <summary>
        /// 当鼠标或触屏事件发生后的暴露方法。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeNode node = GetNodeAt(e.X, e.Y);
            // Clicks on empty space leave the selection unchanged.
            if (node == null) { base.OnMouseDown(e); return; }
            // Single-select mode still uses the custom setter, so the clicked node gets the custom
            // highlight.
            if (!isSels) { SelectedNode = node; base.OnMouseDown(e); return; }
            // Clears the native selection so only the custom colours mark selected nodes; later
            // steps point it back at the anchor.
            base.SelectedNode = null;
            if (e.Button == MouseButtons.Left)
            {
                // ModifierKeys is compared for equality, so Ctrl+Shift or any Alt combination
                // counts as a plain click.
                if (Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != Keys.Control)
                {
                    if (z是否清空多选状态)
                    {
                        SelectedNode = node;    //清除所有的选中高亮，并添加此节点到选中。
                    }
                    else
                    {
                        if (!SelectedNodes.Contains(node)) SelectedNode = node;
                    }
                }
                else
                {
                    // Ctrl toggles a sibling of the anchor in or out of the list; a node under
                    // another parent replaces the whole selection.
                    if (Control.ModifierKeys == Keys.Control)
                        if (isPar(node)) AddSelNode(node, isDel: true, setDefSel: true);
                        else SelectedNode = node;

                    // Shift with nothing selected changes nothing beyond the cleared base
                    // selection.
                    if (Control.ModifierKeys == Keys.Shift && SelectedNodes.Count >= 1)//按住shift键实现连续的选中状态
                    {
                        if (isPar(node))
                        {
                            // Takes the sibling-index range from anchor to clicked node, swapped
                            // so a ≤ b: anchor at index 5 and a click on index 2 give a = 2, b =
                            // 5, adding siblings 2 to 5.
                            int a = SelectedNodes[0].Index, b = node.Index, c;
                            if (a > b) { c = a; a = b; b = c; }
                            // Each add inserts at index 0 and pushes the old anchor back; the next
                            // lines make the clicked node the anchor for the following Shift
                            // click. Nodes selected outside the range stay selected.
                            for (; a <= b; a++)
                            {
                                // Top-level nodes have no Parent, so their siblings come from the
                                // tree's own Nodes.
                                if (node.Parent == null) AddSelNode(Nodes[a], isDel: false, setDefSel: false);
                                else AddSelNode(node.Parent.Nodes[a], isDel: false, setDefSel: false);
                            }
                            SelectedNodes.Remove(node); SelectedNodes.Insert(0, node);//将shift多选的首个节点设置为鼠标按下时的节点
                            SetDefSel();//帮助单选属性自动指向一个默认节点
                        }
                        else SelectedNode = node;
                    }
                }
            }
            else
            {
                // For other buttons, a click on any node except the anchor resets the selection to
                // that node; clicking the anchor keeps the group.
                if (SelectedNodes.Count > 0 && (node.Parent != SelectedNodes[0].Parent || SelectedNodes[0] != node))
                {
                    ClearSel();
                    SelectedNode = node;
                }
                // With an empty list this adds the node; otherwise the node is already present and
                // this only re-points the base selection.
                AddSelNode(node, isDel: false, setDefSel: true);
                HighlightNode(node);
            }
            base.OnMouseDown(e);
        }
        /// <summary>
        /// 添加一个选定节点集，或恢复到默认值。同一级别的节点才可一起选中。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="isDel"></param>
        /// <param name="setDefSel"></param>
        void AddSelNode(TreeNode node, bool isDel = false, bool setDefSel = true)
        {
            // A node already in the list is removed only when isDel is set, which is what makes
            // Ctrl clicks toggle.
            if (isAdd(node))  //判断是否添加
                { SelectedNodes.Insert(0, node); HighlightNode(node); }
            else if (isDel) { LowlightNode(node); SelectedNodes.Remove(node); }
            if (setDefSel) SetDefSel(); //是否给默认值
        }
        /// <summary>
        /// 帮助单选属性自动指向一个默认节点
        /// </summary>
        void SetDefSel() { if (SelectedNodes.Count > 0) base.SelectedNode = SelectedNodes[0]; else base.SelectedNode = null; }

        /// <summary>
        /// True when the list is empty or the node shares the anchor's parent; only the anchor is
        /// compared, and any two top-level nodes match because both parents are null.
        /// </summary>
        private bool isPar(TreeNode node)
        {
            if (SelectedNodes.Count > 0)
                if (SelectedNodes[0].Parent != node.Parent)
                    return false;
            return true;
        }

        private bool isAdd(TreeNode node)
        {
            foreach (TreeNode n in SelectedNodes)
            {
                if (n == node) return false;
            }
            return true;
        }
        /// <summary>
        /// 取消节点的高亮度显示。
        /// </summary>
        /// <param name="node"></param>
        private void LowlightNode(TreeNode node)
        {
            // Resets to the tree's background and default text colour, then saved colours, if any,
            // override them.
            node.BackColor = this.BackColor;
            node.ForeColor = SystemColors.ControlText;
            if (!isSels)
            {
                nop.SetColor(node);
            }
        }
        /// <summary>
        /// 使节点高亮度。
        /// </summary>
        /// <param name="node"></param>
        private void HighlightNode(TreeNode node)
        {
            // Colours are recorded before they are overwritten; otherwise the highlight colours
            // would be the ones saved.
            if (!isSels)
            {
                nop.AddNode(node, this);
            }
            node.BackColor = SystemColors.Highlight;
            node.ForeColor = SystemColors.HighlightText;
        }
        /// <summary>
        /// 就节点颜色进行重写的类
        /// </summary>
        public class NodeColorOp
        {
            /// <summary>
            /// AddNode appends an entry on every qualifying highlight and nothing here removes
            /// entries, so one node can appear several times.
            /// </summary>
            public List<NodeColor> cols = new List<NodeColor>();
            public void AddNode(TreeNode tn, SkyTree skytree)
            {
                // Saves only when the node has its own background or still has the default text
                // colour; a node with the tree's background and custom text is not recorded.
                if (tn.BackColor != skytree.BackColor || tn.ForeColor == SystemColors.ControlText)
                {
                    NodeColor nc = new NodeColor(tn, tn.ForeColor, tn.BackColor);
                    cols.Add(nc);
                }
            }
            public void SetColor(TreeNode tn)
            {
                // Applies every matching entry in order, so the latest record for a node wins.
                foreach (NodeColor nc in cols)
                {
                    if (nc.tn == tn)
                    {
                        tn.BackColor = nc.backColor;
                        tn.ForeColor = nc.fontColor;
                    }
                }
            }
        }
        public partial class NodeColor
        {
            /// <summary>
            /// The node whose colours were saved, matched by reference in SetColor.
            /// </summary>
            public TreeNode tn;
            public Color fontColor;
            public Color backColor;
        }
    }

}
