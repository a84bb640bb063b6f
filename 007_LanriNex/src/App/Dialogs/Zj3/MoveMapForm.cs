/*
 * Wraps a FractionAnnotationPanel in a dialog with a single OK button. A caller feeds map data or
 * a MoveZJ3Config into the panel, and GetConfig returns what the panel builds from its current
 * state. OK sets Accepted and closes the form only when the panel's own ValidateInput passes. The
 * constructor builds the layout through static helpers that take object and cast it, so a wrong
 * argument type fails only at run time with InvalidCastException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TDQQ.s9.ZDTConfig;
using FractionEditor3;
using CoreUI;
namespace App.Dialogs.Zj3
{
    internal partial class MoveMapForm : CenForm
    {
        /// <summary>
        /// Becomes true only through an OK click with valid panel input; closing the form any other
        /// way leaves it false.
        /// </summary>
        public bool Accepted;
        private System.ComponentModel.IContainer components;
        private FractionAnnotationPanel annotationPanel;
        private Button okButton;
        public MoveMapForm()
        {
            InitializeComponent();
        }

        public void ApplyOperation(global::RalvoDor._3输出.导航.MapForm.zdCachOp a)
        {
            annotationPanel.LoadMapData(a);
        }

        public MoveZJ3Config GetConfig()
        {
            return annotationPanel.BuildConfig();
        }

        public void SetConfig(MoveZJ3Config a)
        {
            annotationPanel.ApplyConfig(a);
        }

        private void OkButton_Click(object a, System.EventArgs b)
        {
            // A failed check keeps the dialog open so the user can correct the panel before trying
            // again.
            if (IsMapValid(annotationPanel))
            {
                Accepted = true;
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

        private void InitializeComponent()
        {
            annotationPanel = new FractionAnnotationPanel();
            okButton = new System.Windows.Forms.Button();
            SuspendControlLayout(this);
            SetAnchor(annotationPanel, AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            annotationPanel.AutoScroll = true;
            SetLocation(annotationPanel, new System.Drawing.Point(12, 12));
            SetName(annotationPanel, global::Resources2.StringTable.GetString2(53726));
            annotationPanel.Size = new System.Drawing.Size(687, 535);
            annotationPanel.TabIndex = 0;
            SetAnchor(okButton, AnchorStyles.Bottom | AnchorStyles.Right);
            okButton.Location = new System.Drawing.Point(632, 506);
            okButton.Name = global::Resources2.StringTable.GetString2(3574);
            okButton.Size = new System.Drawing.Size(67, 45);
            SetTabIndex(okButton, 4);
            okButton.Text = global::Resources2.StringTable.GetString2(6306);
            SetUseVisualStyleBackColor(okButton, true);
            okButton.Click += new System.EventHandler(OkButton_Click);
            SetAutoScaleDimensions(this, new System.Drawing.SizeF(6f, 12f));
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(711, 563);
            AddControl(GetControls(this), okButton);
            AddControl(Controls, annotationPanel);
            Name = global::Resources2.StringTable.GetString2(53940);
            SetText(this, global::Resources2.StringTable.GetString2(53976));
            ResumeLayout(false);
        }

        static MoveMapForm()
        {
            InitializeEnvironment();
        }

        internal static bool IsMapValid(object a)
        {
            FractionAnnotationPanel panel = (FractionAnnotationPanel) a;
            return panel.ValidateInput();
        }

        internal static void SuspendControlLayout(object a)
        {
            ((Control) a).SuspendLayout();
        }

        internal static void SetAnchor(object a, AnchorStyles b)
        {
            ((Control) (a)).Anchor = b;
        }

        internal static void SetLocation(object a, Point b)
        {
            ((Control) (a)).Location = b;
        }

        /// <summary>
        /// Throws InvalidCastException if b is a non-string object; a null b passes the cast and
        /// sets Name to null.
        /// </summary>
        internal static void SetName(object a, object b)
        {
            ((Control) (a)).Name = (string) b;
        }

        internal static void SetTabIndex(object a, int b)
        {
            ((Control) (a)).TabIndex = b;
        }

        internal static void SetUseVisualStyleBackColor(object a, bool b)
        {
            ((ButtonBase) (a)).UseVisualStyleBackColor = b;
        }

        internal static void SetAutoScaleDimensions(object a, System.Drawing.SizeF b)
        {
            ((ContainerControl) (a)).AutoScaleDimensions = b;
        }

        internal static object GetControls(object a)
        {
            return ((Control) (a)).Controls;
        }

        internal static void AddControl(object a, object b)
        {
            ((Control.ControlCollection) (a)).Add((Control) (b));
        }

        internal static void SetText(object a, object b)
        {
            ((Control) (a)).Text = (string) b;
        }

        internal static void InitializeEnvironment()
        {
        }

    }
}
