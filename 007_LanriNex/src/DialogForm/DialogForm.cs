using System.Drawing;
using System.Windows.Forms;

namespace DialogForm
{
    /// <summary>
    /// 提示对话框：一行提示文字和一个确定按钮
    /// </summary>
    public class DialogForm : Form
    {
        private Label messageLabel;
        private Button okButton;

        public DialogForm(string message)
        {
            messageLabel = new Label { AutoSize = false, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = message, Name = "messageLabel" };
            // DialogResult OK closes a modal dialog, and AcceptButton lets Enter do the same.
            okButton = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK, Name = "okButton" };
            Controls.Add(messageLabel);
            // Docking lays out later-added controls first, so the button takes the bottom strip
            // and the label fills the rest.
            Controls.Add(okButton);
            AcceptButton = okButton;
            ClientSize = new Size(320, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "提示";
        }
    }
}
