namespace PointTransfer
{
    partial class TransferForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.headerPanel = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.inputPanel = new CoreUI.SkyPanel();
            this.remarkTextBox = new System.Windows.Forms.TextBox();
            this.remarkLabel = new System.Windows.Forms.Label();
            this.amountTextBox = new System.Windows.Forms.TextBox();
            this.amountLabel = new System.Windows.Forms.Label();
            this.friendNameTextBox = new System.Windows.Forms.TextBox();
            this.friendNameLabel = new System.Windows.Forms.Label();
            this.friendPhoneTextBox = new System.Windows.Forms.TextBox();
            this.friendPhoneLabel = new System.Windows.Forms.Label();
            this.transferButton = new System.Windows.Forms.Button();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.passwordPanel = new CoreUI.SkyPanel();
            this.cardCaptionLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.successMessageLabel = new System.Windows.Forms.Label();
            this.successTitleLabel = new System.Windows.Forms.Label();
            this.countdownLabel = new System.Windows.Forms.Label();
            this.cardNameLabel = new System.Windows.Forms.Label();
            this.headerPanel.SuspendLayout();
            this.inputPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.passwordPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.headerPanel.BackColor = System.Drawing.Color.DodgerBlue;
            this.headerPanel.Controls.Add(this.titleLabel);
            this.headerPanel.Location = new System.Drawing.Point(-7, 1);
            this.headerPanel.Name = Resources2.StringTable.GetString2(3408);
            this.headerPanel.Size = new System.Drawing.Size(359, 53);
            this.headerPanel.TabIndex = 7;
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.titleLabel.BackColor = System.Drawing.Color.DodgerBlue;
            this.titleLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(3514), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Location = new System.Drawing.Point(42, 16);
            this.titleLabel.Name = Resources2.StringTable.GetString2(3962);
            this.titleLabel.Size = new System.Drawing.Size(282, 21);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = Resources2.StringTable.GetString2(45340);
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // inputPanel
            // 
            this.inputPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.inputPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.inputPanel.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.inputPanel.Controls.Add(this.remarkTextBox);
            this.inputPanel.Controls.Add(this.remarkLabel);
            this.inputPanel.Controls.Add(this.amountTextBox);
            this.inputPanel.Controls.Add(this.amountLabel);
            this.inputPanel.Controls.Add(this.friendNameTextBox);
            this.inputPanel.Controls.Add(this.friendNameLabel);
            this.inputPanel.Controls.Add(this.friendPhoneTextBox);
            this.inputPanel.Controls.Add(this.friendPhoneLabel);
            this.inputPanel.Location = new System.Drawing.Point(28, 71);
            this.inputPanel.Name = Resources2.StringTable.GetString2(5356);
            this.inputPanel.Size = new System.Drawing.Size(299, 128);
            this.inputPanel.TabIndex = 4;
            // 
            // remarkTextBox
            // 
            this.remarkTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.remarkTextBox.ForeColor = System.Drawing.Color.Black;
            this.remarkTextBox.Location = new System.Drawing.Point(71, 97);
            this.remarkTextBox.Name = Resources2.StringTable.GetString2(17852);
            this.remarkTextBox.Size = new System.Drawing.Size(215, 21);
            this.remarkTextBox.TabIndex = 7;
            // 
            // remarkLabel
            // 
            this.remarkLabel.AutoSize = true;
            this.remarkLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.remarkLabel.Location = new System.Drawing.Point(13, 101);
            this.remarkLabel.Name = Resources2.StringTable.GetString2(17780);
            this.remarkLabel.Size = new System.Drawing.Size(59, 12);
            this.remarkLabel.TabIndex = 8;
            this.remarkLabel.Text = Resources2.StringTable.GetString2(45354);
            // 
            // amountTextBox
            // 
            this.amountTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.amountTextBox.ForeColor = System.Drawing.Color.Black;
            this.amountTextBox.Location = new System.Drawing.Point(71, 68);
            this.amountTextBox.Name = Resources2.StringTable.GetString2(3660);
            this.amountTextBox.Size = new System.Drawing.Size(215, 21);
            this.amountTextBox.TabIndex = 5;
            // 
            // amountLabel
            // 
            this.amountLabel.AutoSize = true;
            this.amountLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.amountLabel.Location = new System.Drawing.Point(13, 72);
            this.amountLabel.Name = Resources2.StringTable.GetString2(3526);
            this.amountLabel.Size = new System.Drawing.Size(59, 12);
            this.amountLabel.TabIndex = 6;
            this.amountLabel.Text = Resources2.StringTable.GetString2(45368);
            // 
            // friendNameTextBox
            // 
            this.friendNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.friendNameTextBox.ForeColor = System.Drawing.Color.Black;
            this.friendNameTextBox.Location = new System.Drawing.Point(71, 40);
            this.friendNameTextBox.Name = Resources2.StringTable.GetString2(11342);
            this.friendNameTextBox.Size = new System.Drawing.Size(215, 21);
            this.friendNameTextBox.TabIndex = 2;
            // 
            // friendNameLabel
            // 
            this.friendNameLabel.AutoSize = true;
            this.friendNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.friendNameLabel.Location = new System.Drawing.Point(13, 44);
            this.friendNameLabel.Name = Resources2.StringTable.GetString2(3680);
            this.friendNameLabel.Size = new System.Drawing.Size(59, 12);
            this.friendNameLabel.TabIndex = 4;
            this.friendNameLabel.Text = Resources2.StringTable.GetString2(44856);
            // 
            // friendPhoneTextBox
            // 
            this.friendPhoneTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.friendPhoneTextBox.ForeColor = System.Drawing.Color.Gray;
            this.friendPhoneTextBox.Location = new System.Drawing.Point(71, 12);
            this.friendPhoneTextBox.Name = Resources2.StringTable.GetString2(3604);
            this.friendPhoneTextBox.Size = new System.Drawing.Size(215, 21);
            this.friendPhoneTextBox.TabIndex = 1;
            // 
            // friendPhoneLabel
            // 
            this.friendPhoneLabel.AutoSize = true;
            this.friendPhoneLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.friendPhoneLabel.Location = new System.Drawing.Point(13, 16);
            this.friendPhoneLabel.Name = Resources2.StringTable.GetString2(8740);
            this.friendPhoneLabel.Size = new System.Drawing.Size(59, 12);
            this.friendPhoneLabel.TabIndex = 2;
            this.friendPhoneLabel.Text = Resources2.StringTable.GetString2(44870);
            // 
            // transferButton
            // 
            this.transferButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.transferButton.BackColor = System.Drawing.Color.DodgerBlue;
            this.transferButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.transferButton.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(17400), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.transferButton.ForeColor = System.Drawing.Color.White;
            this.transferButton.Location = new System.Drawing.Point(251, 291);
            this.transferButton.Name = Resources2.StringTable.GetString2(3574);
            this.transferButton.Size = new System.Drawing.Size(75, 35);
            this.transferButton.TabIndex = 3;
            this.transferButton.Text = Resources2.StringTable.GetString2(4946);
            this.transferButton.UseVisualStyleBackColor = false;
            this.transferButton.Click += new System.EventHandler(this.TransferButton_Click);
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(240)))), ((int)(((byte)(242)))));
            this.mainPanel.Controls.Add(this.inputPanel);
            this.mainPanel.Controls.Add(this.passwordPanel);
            this.mainPanel.Controls.Add(this.successMessageLabel);
            this.mainPanel.Controls.Add(this.successTitleLabel);
            this.mainPanel.Controls.Add(this.countdownLabel);
            this.mainPanel.Controls.Add(this.transferButton);
            this.mainPanel.Controls.Add(this.headerPanel);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = Resources2.StringTable.GetString2(17516);
            this.mainPanel.Size = new System.Drawing.Size(353, 339);
            this.mainPanel.TabIndex = 11;
            // 
            // passwordPanel
            // 
            this.passwordPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.passwordPanel.ColorBK = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.passwordPanel.Controls.Add(this.cardNameLabel);
            this.passwordPanel.Controls.Add(this.cardCaptionLabel);
            this.passwordPanel.Controls.Add(this.passwordTextBox);
            this.passwordPanel.Controls.Add(this.passwordLabel);
            this.passwordPanel.Location = new System.Drawing.Point(28, 205);
            this.passwordPanel.Name = Resources2.StringTable.GetString2(5486);
            this.passwordPanel.Size = new System.Drawing.Size(299, 77);
            this.passwordPanel.TabIndex = 8;
            // 
            // cardCaptionLabel
            // 
            this.cardCaptionLabel.AutoSize = true;
            this.cardCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.cardCaptionLabel.Location = new System.Drawing.Point(13, 16);
            this.cardCaptionLabel.Name = Resources2.StringTable.GetString2(3624);
            this.cardCaptionLabel.Size = new System.Drawing.Size(59, 12);
            this.cardCaptionLabel.TabIndex = 4;
            this.cardCaptionLabel.Text = Resources2.StringTable.GetString2(45382);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordTextBox.ForeColor = System.Drawing.Color.Black;
            this.passwordTextBox.Location = new System.Drawing.Point(71, 43);
            this.passwordTextBox.Name = Resources2.StringTable.GetString2(45396);
            this.passwordTextBox.PasswordChar = '●';
            this.passwordTextBox.Size = new System.Drawing.Size(215, 21);
            this.passwordTextBox.TabIndex = 1;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.passwordLabel.Location = new System.Drawing.Point(13, 47);
            this.passwordLabel.Name = Resources2.StringTable.GetString2(17220);
            this.passwordLabel.Size = new System.Drawing.Size(59, 12);
            this.passwordLabel.TabIndex = 2;
            this.passwordLabel.Text = Resources2.StringTable.GetString2(45416);
            // 
            // successMessageLabel
            // 
            this.successMessageLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.successMessageLabel.AutoSize = true;
            this.successMessageLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(3718), 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.successMessageLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.successMessageLabel.Location = new System.Drawing.Point(31, 180);
            this.successMessageLabel.Name = Resources2.StringTable.GetString2(3424);
            this.successMessageLabel.Size = new System.Drawing.Size(289, 20);
            this.successMessageLabel.TabIndex = 16;
            this.successMessageLabel.Text = Resources2.StringTable.GetString2(17700);
            // 
            // successTitleLabel
            // 
            this.successTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.successTitleLabel.AutoSize = true;
            this.successTitleLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(3718), 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.successTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.successTitleLabel.Location = new System.Drawing.Point(136, 132);
            this.successTitleLabel.Name = Resources2.StringTable.GetString2(17872);
            this.successTitleLabel.Size = new System.Drawing.Size(100, 29);
            this.successTitleLabel.TabIndex = 15;
            this.successTitleLabel.Text = Resources2.StringTable.GetString2(17690);
            // 
            // countdownLabel
            // 
            this.countdownLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.countdownLabel.AutoSize = true;
            this.countdownLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(3718), 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.countdownLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(158)))), ((int)(((byte)(172)))));
            this.countdownLabel.Location = new System.Drawing.Point(160, 214);
            this.countdownLabel.Name = Resources2.StringTable.GetString2(17158);
            this.countdownLabel.Size = new System.Drawing.Size(43, 29);
            this.countdownLabel.TabIndex = 17;
            this.countdownLabel.Text = Resources2.StringTable.GetString2(17732);
            // 
            // cardNameLabel
            // 
            this.cardNameLabel.AutoSize = true;
            this.cardNameLabel.ForeColor = System.Drawing.Color.Black;
            this.cardNameLabel.Location = new System.Drawing.Point(71, 16);
            this.cardNameLabel.Name = Resources2.StringTable.GetString2(26464);
            this.cardNameLabel.Size = new System.Drawing.Size(59, 12);
            this.cardNameLabel.TabIndex = 5;
            this.cardNameLabel.Text = Resources2.StringTable.GetString2(45382);
            // 
            // TransferForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 339);
            this.Controls.Add(this.mainPanel);
            this.Name = Resources2.StringTable.GetString2(45430);
            this.Text = Resources2.StringTable.GetString2(45340);
            this.headerPanel.ResumeLayout(false);
            this.inputPanel.ResumeLayout(false);
            this.inputPanel.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.passwordPanel.ResumeLayout(false);
            this.passwordPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Label titleLabel;
        private CoreUI.SkyPanel inputPanel;
        private System.Windows.Forms.TextBox friendNameTextBox;
        private System.Windows.Forms.Label friendNameLabel;
        private System.Windows.Forms.TextBox friendPhoneTextBox;
        private System.Windows.Forms.Label friendPhoneLabel;
        private System.Windows.Forms.Button transferButton;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.TextBox amountTextBox;
        private System.Windows.Forms.Label amountLabel;
        private CoreUI.SkyPanel passwordPanel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label cardCaptionLabel;
        private System.Windows.Forms.TextBox remarkTextBox;
        private System.Windows.Forms.Label remarkLabel;
        private System.Windows.Forms.Label successMessageLabel;
        private System.Windows.Forms.Label successTitleLabel;
        private System.Windows.Forms.Label countdownLabel;
        private System.Windows.Forms.Label cardNameLabel;
    }
}
