/*
 * A dialog for renaming a layer and editing its description. The caller sets OriginalName,
 * InitialDescription, InitialLocation and Callback before the form loads, and the Load handler
 * copies them into the controls and the window position. Each edit to the name checks it against a
 * set of forbidden characters and the existing layer names, and leaves any message in errorLabel.
 * OK rejects blank names or a non-empty errorLabel; otherwise it hands ApplyChanges to
 * LanveRix.CadUtil.RunCmdT and closes. ApplyChanges looks up the layer by its original name,
 * writes both fields and then invokes Callback.
 */
namespace LayerEditorUi
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    internal class LayerEditForm : Form
    {
        // Fields
        public string OriginalName;
        public string InitialDescription;
        public Point InitialLocation;
        /// <summary>
        /// ApplyChanges invokes this after the edit, whether or not the layer was found.
        /// </summary>
        public LayerCallback Callback;
        private IContainer components;
        private Label nameLabel;
        private TextBox nameTextBox;
        private TextBox descriptionTextBox;
        private Label descriptionLabel;
        private Button okButton;
        private Button cancelButton;
        private Label errorLabel;

        // Methods
        public LayerEditForm()
        {
            this.InitializeComponent();
        }

        private void LayerEditForm_Load(object sender, EventArgs e)
        {
            this.Text = string.Format(Resources2.StringTable.GetString2(0x2ba8), this.OriginalName);
            this.nameTextBox.Text = this.OriginalName;
            this.descriptionTextBox.Text = this.InitialDescription;
            this.Location = this.InitialLocation;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only names are rejected here, because TextChanged clears the
            // error for a fully empty box rather than flagging it.
            if (!(this.nameTextBox.Text.Trim() == ""))
            {
                // errorLabel doubles as the validation state, so any text left by
                // nameTextBox_TextChanged blocks the commit and is shown again.
                if (!(this.errorLabel.Text != ""))
                {
                    LanveRix.CadUtil.RunCmdT(new LanriNex.CmdFun(this.ApplyChanges), "", false, true);
                    this.Close();
                }
                else
                {
                    CoreSYS.Steep.SteepShowhd(this.nameTextBox, this.errorLabel.Text);
                }
            }
            else
            {
                CoreSYS.Steep.SteepShowhd(this.nameTextBox, Resources2.StringTable.GetString2(0x2bc4));
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void nameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.nameTextBox.Text == "")
            {
                this.errorLabel.Text = "";
                return;
            }
            string invalidChars = Resources2.StringTable.GetString2(0x2bd8);
            for (int i = 0; i < invalidChars.Length; i++)
            {
                if (this.nameTextBox.Text.IndexOf(invalidChars[i]) != -1)
                {
                    this.errorLabel.Text = string.Format(Resources2.StringTable.GetString2(0x2bf6), invalidChars);
                    return;
                }
            }
            // Matching the layer's own current name is allowed, so leaving OriginalName unchanged
            // passes; only a clash with a different existing layer sets an error.
            foreach (LanriNex.Engine.Exp.Layer layer in LanveRix.CadUtil.TabOps.layer.layers)
            {
                if (layer.Name == this.nameTextBox.Text)
                {
                    if (this.nameTextBox.Text != this.OriginalName)
                    {
                        this.errorLabel.Text = string.Format(Resources2.StringTable.GetString2(0x2c1e), this.nameTextBox.Text);
                        return;
                    }
                }
            }
            this.errorLabel.Text = "";
        }

        private void InitializeComponent()
        {
            this.nameLabel = new Label();
            this.nameTextBox = new TextBox();
            this.descriptionTextBox = new TextBox();
            this.descriptionLabel = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.errorLabel = new Label();
            this.SuspendLayout();
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(12, 0x1d);
            this.nameLabel.Name = Resources2.StringTable.GetString2(0xf7a);
            this.nameLabel.Size = new Size(0x3b, 12);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = Resources2.StringTable.GetString2(0x2c40);
            this.nameTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.nameTextBox.Location = new Point(0x49, 0x19);
            this.nameTextBox.Name = Resources2.StringTable.GetString2(0xe14);
            this.nameTextBox.Size = new Size(0xc2, 0x15);
            this.nameTextBox.TabIndex = 1;
            this.nameTextBox.TextChanged += new EventHandler(this.nameTextBox_TextChanged);
            this.descriptionTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.descriptionTextBox.Location = new Point(0x49, 0x38);
            this.descriptionTextBox.Name = Resources2.StringTable.GetString2(0x2c4e);
            this.descriptionTextBox.Size = new Size(0xc2, 0x15);
            this.descriptionTextBox.TabIndex = 3;
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new Point(12, 60);
            this.descriptionLabel.Name = Resources2.StringTable.GetString2(0xdc6);
            this.descriptionLabel.Size = new Size(0x3b, 12);
            this.descriptionLabel.TabIndex = 2;
            this.descriptionLabel.Text = Resources2.StringTable.GetString2(0x2c62);
            this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.okButton.Location = new Point(0xd1, 0x58);
            this.okButton.Name = Resources2.StringTable.GetString2(0xdf6);
            this.okButton.Size = new Size(0x3a, 0x1a);
            this.okButton.TabIndex = 4;
            this.okButton.Text = Resources2.StringTable.GetString2(0x2c70);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cancelButton.Location = new Point(0x91, 0x58);
            this.cancelButton.Name = Resources2.StringTable.GetString2(0x167a);
            this.cancelButton.Size = new Size(0x3a, 0x1a);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = Resources2.StringTable.GetString2(0x2c7a);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.errorLabel.AutoSize = true;
            this.errorLabel.ForeColor = Color.Red;
            this.errorLabel.Location = new Point(12, 5);
            this.errorLabel.Name = Resources2.StringTable.GetString2(0x2224);
            this.errorLabel.Size = new Size(0x11, 12);
            this.errorLabel.TabIndex = 6;
            this.errorLabel.Text = Resources2.StringTable.GetString2(0x2c84);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x117, 0x7d);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = Resources2.StringTable.GetString2(0x2c8c);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = Resources2.StringTable.GetString2(0x2cae);
            this.Load += new EventHandler(this.LayerEditForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void ApplyChanges(object state)
        {
            // The layer is found by OriginalName, not by the edited text, because its name has not
            // been changed yet at this point.
            LanriNex.Engine.Exp.Layer layer2 = LanveRix.CadUtil.TabOps.layer.GetLayer(this.OriginalName);
            if (layer2 != null)
            {
                layer2.Name = this.nameTextBox.Text;
                layer2.Description = this.descriptionTextBox.Text;
            }
            this.Callback();
        }

        // Nested Types
        internal delegate void LayerCallback();
    }
}
