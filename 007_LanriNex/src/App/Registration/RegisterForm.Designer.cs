namespace App.Registration
{
   partial class RegisterForm
   {
      private System.ComponentModel.IContainer components;
      private CoreUI.SkyPanel inputPanel;
      private System.Windows.Forms.Button okButton;
      private System.Windows.Forms.TextBox passwordTextBox;
      private System.Windows.Forms.Label codeLabel;
      private System.Windows.Forms.TextBox codeTextBox;
      private System.Windows.Forms.Label passwordLabel;
      private System.Windows.Forms.Label confirmPasswordLabel;
      private System.Windows.Forms.TextBox confirmPasswordTextBox;
      private System.Windows.Forms.Label captionLabel;
      private System.Windows.Forms.Panel headerPanel;
      private System.Windows.Forms.Label titleLabel;

      private void OkButton_Click(object sender, System.EventArgs e)
      {
         SkyNet.TextSender.SenWait(okButton, Submit);
      }

      protected override void Dispose(bool a)
      {
         if (a && components != null)
         {
            components.Dispose();
         }
         base.Dispose(a);
      }

      private void InitializeComponent()
      {
         this.inputPanel = new CoreUI.SkyPanel();
         this.confirmPasswordLabel = new System.Windows.Forms.Label();
         this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
         this.codeTextBox = new System.Windows.Forms.TextBox();
         this.passwordLabel = new System.Windows.Forms.Label();
         this.okButton = new System.Windows.Forms.Button();
         this.passwordTextBox = new System.Windows.Forms.TextBox();
         this.codeLabel = new System.Windows.Forms.Label();
         this.captionLabel = new System.Windows.Forms.Label();
         this.headerPanel = new System.Windows.Forms.Panel();
         this.titleLabel = new System.Windows.Forms.Label();

         this.inputPanel.SuspendLayout(); this.headerPanel.SuspendLayout(); this.SuspendLayout();
         //
         //inputPanel
         //
         this.inputPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.inputPanel.BackColor = System.Drawing.Color.White;
         this.inputPanel.ColorBK = System.Drawing.Color.FromArgb(224, 224, 224);
         this.inputPanel.Controls.Add(this.confirmPasswordLabel);
         this.inputPanel.Controls.Add(this.confirmPasswordTextBox);
         this.inputPanel.Controls.Add(this.codeTextBox);
         this.inputPanel.Controls.Add(this.passwordLabel);
         this.inputPanel.Controls.Add(this.passwordTextBox);
         this.inputPanel.Controls.Add(this.codeLabel);
         this.inputPanel.Location = new System.Drawing.Point(21, 71);
         this.inputPanel.Name = Resources2.StringTable.GetString2(5486);
         this.inputPanel.Size = new System.Drawing.Size(297, 119);
         this.inputPanel.TabIndex = 11;
         //
         //confirmPasswordLabel
         //
         this.confirmPasswordLabel.AutoSize = true;
         this.confirmPasswordLabel.ForeColor = System.Drawing.Color.FromArgb(56, 158, 172);
         this.confirmPasswordLabel.Location = new System.Drawing.Point(21, 87);
         this.confirmPasswordLabel.Name = Resources2.StringTable.GetString2(8740);
         this.confirmPasswordLabel.Size = new System.Drawing.Size(83, 12);
         this.confirmPasswordLabel.TabIndex = 10;
         this.confirmPasswordLabel.Text = Resources2.StringTable.GetString2(17090);
         //
         //confirmPasswordTextBox
         //
         this.confirmPasswordTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.confirmPasswordTextBox.Location = new System.Drawing.Point(110, 83);
         this.confirmPasswordTextBox.Name = Resources2.StringTable.GetString2(11342);
         this.confirmPasswordTextBox.PasswordChar = '●';
         this.confirmPasswordTextBox.Size = new System.Drawing.Size(170, 21);
         this.confirmPasswordTextBox.TabIndex = 3;
         //
         //codeTextBox
         //
         this.codeTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.codeTextBox.Location = new System.Drawing.Point(110, 17);
         this.codeTextBox.Name = Resources2.StringTable.GetString2(3604);
         this.codeTextBox.Size = new System.Drawing.Size(170, 21);
         this.codeTextBox.TabIndex = 1;
         //
         //passwordLabel
         //
         this.passwordLabel.AutoSize = true;
         this.passwordLabel.ForeColor = System.Drawing.Color.FromArgb(56, 158, 172);
         this.passwordLabel.Location = new System.Drawing.Point(21, 54);
         this.passwordLabel.Name = Resources2.StringTable.GetString2(3526);
         this.passwordLabel.Size = new System.Drawing.Size(83, 12);
         this.passwordLabel.TabIndex = 7;
         this.passwordLabel.Text = Resources2.StringTable.GetString2(17108);
         //
         //okButton
         //
         this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
         this.okButton.BackColor = System.Drawing.Color.DodgerBlue;
         this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.okButton.ForeColor = System.Drawing.Color.White;
         this.okButton.Location = new System.Drawing.Point(241, 203);
         this.okButton.Name = Resources2.StringTable.GetString2(5754);
         this.okButton.Size = new System.Drawing.Size(77, 42);
         this.okButton.TabIndex = 4;
         this.okButton.Text = Resources2.StringTable.GetString2(17126);
         this.okButton.UseVisualStyleBackColor = false;
         this.okButton.Click += new System.EventHandler(OkButton_Click);
         //
         //passwordTextBox
         //
         this.passwordTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.passwordTextBox.Location = new System.Drawing.Point(110, 50);
         this.passwordTextBox.Name = Resources2.StringTable.GetString2(17138);
         this.passwordTextBox.PasswordChar = '●';
         this.passwordTextBox.Size = new System.Drawing.Size(170, 21);
         this.passwordTextBox.TabIndex = 2;
         //
         //codeLabel
         //
         this.codeLabel.AutoSize = true;
         this.codeLabel.ForeColor = System.Drawing.Color.FromArgb(56, 158, 172);
         this.codeLabel.Location = new System.Drawing.Point(21, 21);
         this.codeLabel.Name = Resources2.StringTable.GetString2(17158);
         this.codeLabel.Size = new System.Drawing.Size(83, 12);
         this.codeLabel.TabIndex = 2;
         this.codeLabel.Text = Resources2.StringTable.GetString2(17176);
         //
         //captionLabel
         //
         this.captionLabel.AutoSize = true;
         this.captionLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(3514), 12F);
         this.captionLabel.ForeColor = System.Drawing.Color.White;
         this.captionLabel.Location = new System.Drawing.Point(147, 16);
         this.captionLabel.Name = Resources2.StringTable.GetString2(3680);
         this.captionLabel.Size = new System.Drawing.Size(109, 21);
         this.captionLabel.TabIndex = 13;
         this.captionLabel.Text = Resources2.StringTable.GetString2(17194);
         //
         //headerPanel
         //
         this.headerPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.headerPanel.BackColor = System.Drawing.Color.DodgerBlue;
         this.headerPanel.Controls.Add(this.titleLabel);
         this.headerPanel.Controls.Add(this.captionLabel);
         this.headerPanel.Location = new System.Drawing.Point(0, 0);
         this.headerPanel.Name = Resources2.StringTable.GetString2(3408);
         this.headerPanel.Size = new System.Drawing.Size(343, 50);
         this.headerPanel.TabIndex = 16;
         //
         //titleLabel
         //
         this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.titleLabel.AutoSize = true;
         this.titleLabel.BackColor = System.Drawing.Color.DodgerBlue;
         this.titleLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(3514), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
         this.titleLabel.ForeColor = System.Drawing.Color.White;
         this.titleLabel.Location = new System.Drawing.Point(20, 16);
         this.titleLabel.Name = Resources2.StringTable.GetString2(17220);
         this.titleLabel.Size = new System.Drawing.Size(126, 21);
         this.titleLabel.TabIndex = 0;
         this.titleLabel.Text = Resources2.StringTable.GetString2(17236);
         //
         //RegisterForm
         //
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.FromArgb(248, 249, 249);
         this.ClientSize = new System.Drawing.Size(342, 263);
         this.Controls.Add(this.headerPanel);
         this.Controls.Add(this.inputPanel);
         this.Controls.Add(this.okButton);
         this.Name = Resources2.StringTable.GetString2(17256);
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = Resources2.StringTable.GetString2(17126);
         this.inputPanel.ResumeLayout(false);
         this.inputPanel.PerformLayout();
         this.headerPanel.ResumeLayout(false);
         this.headerPanel.PerformLayout();
         this.ResumeLayout(false);
      }
   }
}
