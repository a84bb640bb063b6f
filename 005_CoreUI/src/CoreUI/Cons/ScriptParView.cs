/*
 * Hosts a parameter text box with an adjoining help button inside a panel that fills this control.
 */
namespace CoreUI.Cons {
  using System;
  using System.Windows.Forms;

  public class ScriptParView : UserControl {
    private System.ComponentModel.IContainer components;
    private SkyPanel skyPanel;
    private TextBox parameterTextBox;
    private CoreUI.Cons.baseCon.HelpButtion helpButton;

    public ScriptParView() {
      InitializeComponent();
      Load += ScriptParView_Load;
    }

    private void ScriptParView_Load(object sender, EventArgs e) {
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// The text box ends at x=596 (7 + 589), where the help button starts, so the two sit edge to
    /// edge.
    /// </summary>
    private void InitializeComponent() {
      skyPanel = new SkyPanel();
      parameterTextBox = new TextBox();
      helpButton = new CoreUI.Cons.baseCon.HelpButtion();
      skyPanel.SuspendLayout();
      SuspendLayout();
      skyPanel.BackColor = System.Drawing.Color.FromArgb(
          250,
          250,
          250
      );
      skyPanel.ColorBK = System.Drawing.Color.FromArgb(
          180,
          180,
          180
      );
      skyPanel.Controls.Add(parameterTextBox);
      skyPanel.Controls.Add(helpButton);
      skyPanel.Dock = DockStyle.Fill;
      skyPanel.Location = new System.Drawing.Point(0,0);
      skyPanel.Name = PartStrings.CoreUiStrings.Get(1952);
      skyPanel.Size = new System.Drawing.Size(623,34);
      skyPanel.TabIndex = 0;
      parameterTextBox.Location = new System.Drawing.Point(7,6);
      parameterTextBox.Name = PartStrings.CoreUiStrings.Get(1304);
      parameterTextBox.Size = new System.Drawing.Size(589,21);
      parameterTextBox.TabIndex = 3;
      helpButton.Cursor = Cursors.Hand;
      helpButton.HelpCon = null;
      helpButton.HelpText = null;
      helpButton.Location = new System.Drawing.Point(596,5);
      helpButton.Name = PartStrings.CoreUiStrings.Get(878);
      helpButton.Size = new System.Drawing.Size(24,24);
      helpButton.TabIndex = 5;
      helpButton.Text = PartStrings.CoreUiStrings.Get(878);
      AutoScaleDimensions = new System.Drawing.SizeF(6f,12f);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(skyPanel);
      Name = PartStrings.CoreUiStrings.Get(29098);
      Size = new System.Drawing.Size(623,34);
      skyPanel.ResumeLayout(false);
      skyPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
