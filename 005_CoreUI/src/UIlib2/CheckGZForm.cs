using System.Drawing;
using System.Windows.Forms;
using LANRIVEX.Frame;

namespace UIlib2
{
    /// <summary>
    /// 录入规则对话框：编辑一个 HelpTextBox 的验证规则、帮助列表名和“只能选列表”标志（AutoHTView 布局编辑时按 E 打开）
    /// </summary>
    public class CheckGZForm : Form
    {
        /// <summary>
        /// The three result fields are filled only on OK. After cancel they stay null and false,
        /// not the values passed in.
        /// </summary>
        public bool isOK;
        public string helpYZ;
        public string helpText;
        public bool IsListItem;

        TextBox yzBox = new TextBox { Name = "yzBox", Location = new Point(90, 12), Size = new Size(260, 21) };
        ComboBox helpBox = new ComboBox { Name = "helpBox", Location = new Point(90, 42), Size = new Size(260, 20) };
        CheckBox listBox = new CheckBox { Name = "listBox", Text = "只能录入列表中的值", Location = new Point(90, 72), AutoSize = true };

        public CheckGZForm(string yz, string help, bool isList)
        {
            Text = "录入规则";
            ClientSize = new Size(370, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            // A null rule or help name shows as an empty box.
            yzBox.Text = yz ?? "";
            // 帮助列表从已载入的扩展属性集合里选，也可直接输入名称
            if (kzOp.k.sxs != null)
                foreach (KZSX s in kzOp.k.sxs) helpBox.Items.Add(s.name);
            // Text is set after the items are added, so a name that is not in the list is still
            // shown.
            helpBox.Text = help ?? "";
            listBox.Checked = isList;

            Button ok = new Button { Name = "ok", Text = "确定", Size = new Size(80, 28), Location = new Point(180, 102) };
            Button cancel = new Button { Name = "cancel", Text = "取消", Size = new Size(80, 28), Location = new Point(270, 102) };
            ok.Click += (s, e) =>
            {
                helpYZ = yzBox.Text;
                helpText = helpBox.Text;
                IsListItem = listBox.Checked;
                isOK = true;
                Close();
            };
            cancel.Click += (s, e) => Close();
            // Enter acts as OK and Escape as cancel.
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(new Label { Text = "验证规则", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "帮助列表", Location = new Point(12, 45), AutoSize = true });
            Controls.AddRange(new Control[] { yzBox, helpBox, listBox, ok, cancel });
        }
    }
}
