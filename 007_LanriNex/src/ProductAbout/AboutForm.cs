/*
 * Shows a product's about window for a menu command. The constructor builds the controls, then
 * sets the window text from the product name and the title from the command's feature name. It
 * also makes the link button open the feature's address, or hides the button when that address is
 * blank.
 */
using CoreSYS;
using CoreUI;
using ItemPages;
using ScriptMenus;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProductAbout
{
    internal class AboutForm : TitleCenForm
    {
        private MenuCommand command;
        private ItemPageBuilder itemBuilder;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Panel headerPanel;
        private SkyPanel contentPanel;
        private System.Windows.Forms.RichTextBox infoTextBox;
        private System.Windows.Forms.Button linkButton;

        public AboutForm(MenuCommand command)
        {
            // Must run first so linkButton exists before it is wired or hidden below.
            InitializeComponent();
            itemBuilder = command.ItemBuilder;
            this.command = command;
            string text = itemBuilder.App.产品_.产品名称;
            if (text == null)
            {
                // A missing product name gives an empty window caption.
                text = "";
            }
            // These values replace the Text and Title set in InitializeComponent.
            Text = text;
            Title = command.GetFeatureName();
            // Trim makes a whitespace-only address count as blank, so the button is hidden.
            if (command.Feature.相关网址.Trim() != "")
            {
                linkButton.Click += (object sender, EventArgs e) => {
                    OSEnvironment.OpenUrl(command.Feature.相关网址);
                };
            }
            else
            {
                linkButton.Visible = false;
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            infoTextBox = new System.Windows.Forms.RichTextBox();
            linkButton = new System.Windows.Forms.Button();
            titleLabel = new System.Windows.Forms.Label();
            headerPanel = new System.Windows.Forms.Panel();
            contentPanel = new SkyPanel();
            headerPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            SuspendLayout();
            //
            //infoTextBox
            //
            infoTextBox.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            infoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            infoTextBox.ForeColor = System.Drawing.Color.Green;
            infoTextBox.Location = new System.Drawing.Point(11, 6);
            infoTextBox.Name = Resources2.StringTable.GetString2(3814);
            infoTextBox.ReadOnly = true;
            infoTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            infoTextBox.Size = new System.Drawing.Size(377, 226);
            infoTextBox.TabIndex = 27;
            infoTextBox.Text = Resources2.StringTable.GetString2(42158);
            infoTextBox.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left|System.Windows.Forms.AnchorStyles.Right);
            //
            //linkButton
            //
            linkButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            linkButton.BackColor = System.Drawing.Color.Gold;
            linkButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            linkButton.Location = new System.Drawing.Point(418, 9);
            linkButton.Name = Resources2.StringTable.GetString2(5754);
            linkButton.Size = new System.Drawing.Size(81, 46);
            linkButton.TabIndex = 28;
            linkButton.Text = Resources2.StringTable.GetString2(20184);
            linkButton.UseVisualStyleBackColor = false;
            //
            //titleLabel
            //
            titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            titleLabel.AutoSize = true;
            titleLabel.BackColor = System.Drawing.Color.DodgerBlue;
            titleLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            titleLabel.Location = new System.Drawing.Point(191, 6);
            titleLabel.Name = Resources2.StringTable.GetString2(8740);
            titleLabel.Size = new System.Drawing.Size(131, 12);
            titleLabel.TabIndex = 2;
            titleLabel.Text = Resources2.StringTable.GetString2(42124);
            //
            //headerPanel
            //
            headerPanel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            headerPanel.BackColor = System.Drawing.Color.DodgerBlue;
            headerPanel.Controls.Add(titleLabel);
            headerPanel.Location = new System.Drawing.Point(-6, 45);
            headerPanel.Name = Resources2.StringTable.GetString2(3408);
            headerPanel.Size = new System.Drawing.Size(525, 34);
            headerPanel.TabIndex = 18;
            //
            //contentPanel
            //
            contentPanel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            contentPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            contentPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            contentPanel.Controls.Add(linkButton);
            contentPanel.Controls.Add(infoTextBox);
            contentPanel.Location = new System.Drawing.Point(-2, 79);
            contentPanel.Name = Resources2.StringTable.GetString2(5486);
            contentPanel.Size = new System.Drawing.Size(511, 249);
            contentPanel.TabIndex = 19;
            //
            //AboutForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(509, 323);
            Controls.Add(contentPanel);
            Controls.Add(headerPanel);
            Name = Resources2.StringTable.GetString2(42296);
            Text = Resources2.StringTable.GetString2(42322);
            Title = Resources2.StringTable.GetString2(42344);
            Controls.SetChildIndex(headerPanel, 0);
            Controls.SetChildIndex(contentPanel, 0);
            headerPanel.ResumeLayout(false);
            headerPanel.PerformLayout();
            contentPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
