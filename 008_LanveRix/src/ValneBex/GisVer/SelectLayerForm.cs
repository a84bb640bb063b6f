using System.Drawing;
using System.Windows.Forms;

namespace ValneBex.GisVer
{
    /// <summary>
    /// 选择图层窗：列出数据源的全部图层，返回所选图层名，取消返回 null
    /// </summary>
    public class SelectLayerForm : Form
    {
        ListBox listLay;

        public SelectLayerForm(GisVerOp gv)
        {
            Text = "选择图层";
            ClientSize = new Size(300, 260);
            StartPosition = FormStartPosition.CenterParent;
            listLay = new ListBox { Location = new Point(12, 12), Size = new Size(276, 200) };
            foreach (Lay l in gv.ls.lays)
                listLay.Items.Add(l.name);
            // The first layer is preselected, so OK alone returns it. With an empty list the
            // result is null.
            if (listLay.Items.Count > 0)
                listLay.SelectedIndex = 0;
            // Buttons with a DialogResult close the modal form by themselves.
            Button ok = new Button { Text = "确定", Location = new Point(132, 224), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "取消", Location = new Point(213, 224), DialogResult = DialogResult.Cancel };
            listLay.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; Close(); };
            Controls.AddRange(new Control[] { listLay, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static string ShowSelectLay(GisVerOp gv)
        {
            // A form shown with ShowDialog is not disposed on closing, so listLay is still
            // readable after it returns; using disposes the form afterwards.
            using (SelectLayerForm form = new SelectLayerForm(gv))
            {
                if (form.ShowDialog() != DialogResult.OK || form.listLay.SelectedItem == null)
                    return null;
                return form.listLay.SelectedItem.ToString();
            }
        }
    }
}
