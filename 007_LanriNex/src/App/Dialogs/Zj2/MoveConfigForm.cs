/*
 * Hosts a CuttingConfigEditor2 in a dialog with a single OK button. A caller loads a MoveZJ2Config
 * or a zdCachOp into the editor, shows the form, and then reads back a config that the editor
 * builds from its current state. OK sets Confirmed and closes the form only when the editor
 * reports valid input, so a caller can tell an accepted close from any other close. The
 * constructor builds the layout once, using small static helpers that cast their object argument
 * to the control type each one needs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TDQQ.s9.ZDTConfig;
using FractionEditor;
using CoreUI;
namespace App.Dialogs.Zj2
{
    internal class MoveConfigForm : CenForm
    {
        /// <summary>
        /// Stays false unless OK is clicked while the editor input is valid. Nothing here resets
        /// it, so it stays true if the same form instance is shown again.
        /// </summary>
        public bool Confirmed;
        private System.ComponentModel.IContainer components;
        private Button okButton;
        private CuttingConfigEditor2 configEditor;
        public void ApplyOperation(global::RalvoDor._3输出.导航.MapForm.zdCachOp a)
        {
            configEditor.ApplyOperation(a);
        }

        /// <summary>
        /// Builds a new config from the editor's state on each call. The cast throws
        /// InvalidCastException if BuildConfig returns any other non-null type.
        /// </summary>
        public MoveZJ2Config GetConfig()
        {
            return (MoveZJ2Config) ReadConfig(configEditor);
        }

        public void SetConfig(MoveZJ2Config a)
        {
            configEditor.LoadConfig(a);
        }

        private void OkButton_Click(object a, System.EventArgs b)
        {
            // When the input is invalid, the form stays open and Confirmed keeps its current
            // value.
            if (configEditor.IsInputValid())
            {
                Confirmed = true;
                Close();
            }
        }

        protected override void Dispose(bool a)
        {
            if (a && components != null)
            {
                components.Dispose();
            }
            base.Dispose(a);
        }

        public MoveConfigForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            okButton = new System.Windows.Forms.Button();
            configEditor = new CuttingConfigEditor2();
            SuspendControlLayout(this);
            SetAnchor(okButton, AnchorStyles.Bottom | AnchorStyles.Right);
            SetLocation(okButton, new System.Drawing.Point(635, 426));
            okButton.Name = global::Resources2.StringTable.GetString2(3574);
            okButton.Size = new System.Drawing.Size(67, 45);
            SetTabIndex(okButton, 3);
            okButton.Text = global::Resources2.StringTable.GetString2(6306);
            SetUseVisualStyleBackColor(okButton, true);
            okButton.Click += new System.EventHandler(OkButton_Click);
            configEditor.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
            SetAutoScroll(configEditor, true);
            SetLocation(configEditor, new System.Drawing.Point(12, 12));
            configEditor.Name = global::Resources2.StringTable.GetString2(53726);
            configEditor.Size = new System.Drawing.Size(690, 410);
            configEditor.TabIndex = 4;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            SetClientSize(this, new System.Drawing.Size(714, 483));
            AddControl(Controls, okButton);
            Controls.Add((Control)configEditor);
            Name = global::Resources2.StringTable.GetString2(53888);
            Text = global::Resources2.StringTable.GetString2(53924);
            ResumeLayout(false);
        }

        static MoveConfigForm()
        {
            InitializeEnvironment();
        }

        internal static object ReadConfig(object a)
        {
            return ((CuttingConfigEditor2) (a)).BuildConfig();
        }

        internal static void SuspendControlLayout(object a)
        {
            ((Control) (a)).SuspendLayout();
        }

        internal static void SetAnchor(object a, AnchorStyles b)
        {
            ((Control) (a)).Anchor = b;
        }

        internal static void SetLocation(object a, Point b)
        {
            ((Control) (a)).Location = b;
        }

        internal static void SetTabIndex(object a, int b)
        {
            ((Control) (a)).TabIndex = b;
        }

        internal static void SetUseVisualStyleBackColor(object a, bool b)
        {
            ((ButtonBase) (a)).UseVisualStyleBackColor = b;
        }

        internal static void SetAutoScroll(object a, bool b)
        {
            ((ScrollableControl) (a)).AutoScroll = b;
        }

        internal static void SetClientSize(object a, Size b)
        {
            ((Form) (a)).ClientSize = b;
        }

        internal static void AddControl(object a, object b)
        {
            ((Control.ControlCollection) (a)).Add((Control) (b));
        }

        internal static void InitializeEnvironment()
        {
        }

    }
}
