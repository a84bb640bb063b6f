/*
 * Walks WinForms tree views depth-first, either calling a callback on every node or collecting
 * each node's text with its ancestors' texts, and gives a text box a hint text that clears on
 * focus and comes back when the box is left empty.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CoreUI
{
    public static partial class UIop
    {
        public delegate void ForTreeNode(TreeNode tn);

        public static void FindTreeView(TreeView tn, ForTreeNode fun)
        {
            foreach (TreeNode t in tn.Nodes)
            {
                FindTreeNode(t, fun);//递归
            }
        }
        /// <summary>
        /// Visits the node before its children (pre-order); the Count check only skips an empty
        /// loop.
        /// </summary>
        public static void FindTreeNode(TreeNode tn, ForTreeNode fun)
        {
            fun(tn);
            if (tn.Nodes.Count == 0)
                return;
            foreach (TreeNode t in tn.Nodes)
            {
                FindTreeNode(t, fun);//递归
            }
        }
        /// <summary>
        /// 枚举TreeNode的文本
        /// </summary>
        public static List<string> TreeNodeToTexts(TreeView tv)
        {
            List<string> Texts = new List<string>();

            foreach (TreeNode t in tv.Nodes)
            {
                Texts.AddRange(NodeToTexts(t, ""));
            }
            return Texts;
        }
        public static List<string> NodeToTexts(TreeNode tn,string title)
        {
            List<string> Texts = new List<string>();
            // Ancestor texts are joined with no separator, e.g. root "A" with child "B" and
            // grandchild "C" gives "A/", "B/A", "C/AB".
            Texts.Add(tn.Text + "/" + title);
            if (tn.Nodes.Count == 0)
                return Texts;
            foreach (TreeNode t in tn.Nodes)
            {
                Texts.AddRange(NodeToTexts(t,title+tn.Text));
            }
            return Texts;
        }
        /// <summary>
        /// 为文本框初始化选择
        /// </summary>
        public static void SelectInit(TextBox txtbox,string defText="请输入关键字")
        {
            txtbox.Text = defText;
            txtbox.Tag = defText;
            // Saved so LostFocus can restore the hint's color; typed text is shown in black.
            System.Drawing.Color foreColor = txtbox.ForeColor;
            txtbox.GotFocus += new EventHandler((o,f) => 
            {
                // Text equal to the hint counts as unedited, so a user who types exactly defText
                // sees it cleared on the next focus.
                if (txtbox.Text == defText)
                {
                    txtbox.Text = "";
                    txtbox.ForeColor = System.Drawing.Color.FromArgb(0,0,0);
                }
            });
            txtbox.LostFocus += new EventHandler((o, f) =>
            {
                if (txtbox.Text == "")
                {
                    txtbox.ForeColor = foreColor;
                    txtbox.Text = defText;
                }
            });
        }

    }
}
