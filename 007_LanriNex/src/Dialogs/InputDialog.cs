/*
 * Shows a modal text-input dialog at the mouse cursor and checks the entered text with a
 * caller-supplied resolver when OK is clicked. ShowInputDialog fills in the prompt, default text
 * and title, stores the resolver, then blocks in ShowDialog. OkButton_Click keeps the dialog open
 * while the resolver returns a message, and closes it once the resolver returns an empty string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using CoreSYS;

namespace Dialogs {
  internal partial class InputDialog : Form {
    private InputDialog.IInputResolver resolver;
    /// <summary>
    /// 检查输入的文本：返回空串为接受，否则为提示
    /// </summary>
    public delegate string IInputResolver(string text);
    private bool confirmed;
    private System.ComponentModel.IContainer components;
    private Button okButton;
    private Label promptLabel;
    private TextBox resultTextBox;
    private SkyTitlePanel titlePanel;
    public static void ShowInputDialog(string title, string prompt, string defaultText, InputDialog.IInputResolver resolver) {
      InputDialog dialog = new InputDialog();
      dialog.Text = "输入框";
      dialog.promptLabel.Text = prompt;
      dialog.resultTextBox.Text = defaultText;
      dialog.titlePanel.TitleText = title;
      dialog.resolver = resolver;
      // Setting Location works only because InitializeComponent sets StartPosition to Manual;
      // otherwise Windows Forms would place the dialog itself.
      dialog.Location = Control.MousePosition;
      dialog.ShowDialog();
    }
    public InputDialog() {
      InitializeComponent();
    }
    /// <summary>
    /// Focus is set in Shown because the form is visible by then, so the text box can accept focus.
    /// </summary>
    private void InputDialog_Shown(object sender, EventArgs e) {
      resultTextBox.Focus();
    }
    private void OkButton_Click(object sender, EventArgs e) {
      string text = resolver(resultTextBox.Text); //代表您返回的文本
      // Any non-empty string, even whitespace, counts as a rejection: the message goes to
      // Steep.SteepShowhd with the text box, and the dialog stays open.
      if (text != "") {
        CoreSYS.Steep.SteepShowhd(resultTextBox, text);
        return;
      }
      confirmed = true;
      Close();
    }
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent() {
      okButton = new Button();
      promptLabel = new Label();
      resultTextBox = new TextBox();
      titlePanel = new SkyTitlePanel();
      ((Control)titlePanel).SuspendLayout();
      SuspendLayout();

      okButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
      okButton.Location = new Point(180, 126);
      okButton.Name = "hhh2";
      okButton.Size = new Size(75, 41);
      okButton.TabIndex = 0;
      okButton.Text = "确定(&Y)";
      okButton.UseVisualStyleBackColor = (true);
      okButton.Click += new EventHandler(OkButton_Click);

      promptLabel.AutoSize = true;
      promptLabel.BackColor = Color.FromArgb(250, 250, 250);
      promptLabel.Location = new Point(15, 42);
      promptLabel.Name = "hhh1";
      promptLabel.Size = new Size(41, 12);
      promptLabel.TabIndex = 1;
      promptLabel.Text = "hhh1";

      resultTextBox.Anchor = (((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      resultTextBox.Location = new Point(15, 62);
      resultTextBox.Name = "txtRet";
      resultTextBox.Size = new Size(216, 21);
      resultTextBox.TabIndex = 2;

      titlePanel.aliType = AliType.中;
      titlePanel.AllCon = null;
      ((Control)titlePanel).Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
      titlePanel.BodyNoBackColor = false;
      ((Control)titlePanel).Controls.Add(promptLabel);
      ((Control)titlePanel).Controls.Add(resultTextBox);
      titlePanel.direction = Direction.横向;
      ((Control)titlePanel).Location = new Point(12, 12);
      ((Control)titlePanel).Name = "ucFusionTitlePanel1";
      ((Control)titlePanel).Size = new Size(243, 100);
      ((Control)titlePanel).TabIndex = 4;
      titlePanel.TitleHeight = 30;
      titlePanel.TitleText = "用户输入";
      titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
      titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
      titlePanel.是否自动颜色 = false;
      titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
      titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);

      AutoScaleDimensions = new SizeF(6f, 12f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(274, 176);
      ((System.Windows.Forms.Control.ControlCollection)(((Form)this).Controls)).Add(titlePanel);
      ((System.Windows.Forms.Control.ControlCollection)(((Form)this).Controls)).Add(okButton);
      Name = "ff";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.Manual;
      Text = "ff";
      Shown += new EventHandler(InputDialog_Shown);
      ((Control)titlePanel).ResumeLayout(false);
      ((Control)titlePanel).PerformLayout();
      ResumeLayout(false);
    }
  }
}
