using System.Windows.Forms;
using LanriNex.Engine.Exp;

namespace LayerTree
{
    /// <summary>
    /// 图层信息树：图层的属性和对象数，filter 不为空时只在标题中显示
    /// </summary>
    internal class LayerTreeForm : Form
    {
        public LayerTreeForm(Layer layer, string filter)
        {
            // An empty filter leaves the title plain; any other value is shown after " - ".
            Text = "图层信息" + (filter == "" ? "" : " - " + filter);
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 360);
            TreeView tree = new TreeView { Name = "tree", Dock = DockStyle.Fill };
            Controls.Add(tree);
            // With no layer the form still opens, showing an empty tree.
            if (layer == null) return;
            TreeNode root = tree.Nodes.Add(layer.Name);
            root.Nodes.Add("对象数：" + layer.GetEnCout_());
            root.Nodes.Add("颜色：" + layer.Color.Name);
            root.Nodes.Add("线宽：" + layer.LineWeightName);
            root.Nodes.Add("打印样式：" + layer.PlotStyleName);
            root.Nodes.Add("关闭：" + (layer.IsOff ? "是" : "否"));
            root.Nodes.Add("冻结：" + (layer.IsFrozen ? "是" : "否"));
            root.Nodes.Add("锁定：" + (layer.IsLocked ? "是" : "否"));
            // A description that is null or only whitespace gets no node.
            if (layer.Description != null && layer.Description.Trim() != "")
                root.Nodes.Add("说明：" + layer.Description);
            root.Expand();
        }
    }
}
