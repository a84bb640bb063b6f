/*
 * Builds a user control with a caption label, a combo box and a help button on a gray panel that
 * fills it, then keeps them laid out as it resizes. The constructor builds the children first and
 * then hooks Resize, which stretches the combo box and pins the help button to the right edge.
 * Layout is suspended while children are configured and resumed afterward. Control names and texts
 * come from a string table by index. The static helpers take object arguments, cast them to
 * Control or Label, and set one property each.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComboHelpUi;
namespace ComboHelpUi
{
	internal class ComboHelpControl : UserControl
	{
		private IContainer components;
		private CoreUI.SkyPanel panel;
		private CoreUI.Cons.baseCon.HelpButtion helpButton;
		private Label captionLabel;
		public ComboBox ItemComboBox;

		public ComboHelpControl()
		{
			InitializeComponent();
			// The handler is attached after InitializeComponent, so every field it touches already
			// exists.
			this.Resize += OnControlResize;
		}

		private void OnControlResize(object sender, EventArgs e)
		{
			// Resize places the label at y 4, though InitializeComponent starts it at y 7.
			captionLabel.Location = new System.Drawing.Point(6, 4);
			ItemComboBox.Location = new System.Drawing.Point(68, 2);
			// Width minus 93 leaves room for the 68-pixel left offset and the 23-pixel help
			// button. At width 221 this gives 128, the designer width.
			SetControlSize(ItemComboBox, new System.Drawing.Size(Width - 93, 20));
			((Control)helpButton).Location = new System.Drawing.Point(Width - ((Control)helpButton).Width - 1, 1);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			panel = new CoreUI.SkyPanel();
			helpButton = new CoreUI.Cons.baseCon.HelpButtion();
			ItemComboBox = new System.Windows.Forms.ComboBox();
			captionLabel = new Label();
			SuspendControlLayout(panel);
			SuspendLayout();
			panel.ColorBK = MakeColor(180, 180, 180);
			((Control)panel).Controls.Add((Control)helpButton);
			AddChildControl(GetControls(panel), ItemComboBox);
			((Control.ControlCollection)GetControls(panel)).Add((Control)captionLabel);
			((Control)panel).Dock = DockStyle.Fill;
			((Control)panel).Location = new System.Drawing.Point(0, 0);
			SetControlName(panel, Resources2.StringTable.GetString2(5356));
			((Control)panel).Size = new System.Drawing.Size(221, 25);
			((Control)panel).TabIndex = 0;
			((Control)helpButton).Anchor = AnchorStyles.Top | AnchorStyles.Right;
			((Control)helpButton).Cursor = (Cursor)GetHandCursor();
			helpButton.HelpCon = (Control)ItemComboBox;
			helpButton.HelpText = Resources2.StringTable.GetString2(59908);
			SetControlLocation(helpButton, new System.Drawing.Point(196, 1));
			((Control)helpButton).Name = Resources2.StringTable.GetString2(23048);
			((Control)helpButton).Size = new System.Drawing.Size(23, 23);
			SetTabIndex(helpButton, 13);
			((Control)helpButton).Text = Resources2.StringTable.GetString2(23048);
			ItemComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			ItemComboBox.FormattingEnabled = true;
			ItemComboBox.Location = new System.Drawing.Point(68, 2);
			ItemComboBox.Name = Resources2.StringTable.GetString2(8842);
			ItemComboBox.Size = new System.Drawing.Size(128, 20);
			SetTabIndex(ItemComboBox, 11);
			SetAutoEllipsis(captionLabel, true);
			captionLabel.AutoSize = true;
			captionLabel.Location = new System.Drawing.Point(6, 7);
			captionLabel.Name = Resources2.StringTable.GetString2(3962);
			captionLabel.Size = new System.Drawing.Size(59, 12);
			SetTabIndex(captionLabel, 12);
			captionLabel.Text = Resources2.StringTable.GetString2(60064);
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add((Control)panel);
			SetComponentName(this, Resources2.StringTable.GetString2(60078));
			SetFormSize(this, new System.Drawing.Size(221, 25));
			ResumeControlLayout(panel, false);
			((Control)panel).PerformLayout();
			ResumeLayout(false);
		}
		static ComboHelpControl()
		{
		}
		internal static void PrepareApplication()
		{
		}
		internal static void SetControlSize(object control, System.Drawing.Size size)
		{
			((Control)control).Size = size;
		}
		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}
		internal static System.Drawing.Color MakeColor(int red, int green, int blue)
		{
			return System.Drawing.Color.FromArgb(red, green, blue);
		}
		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}
		/// <summary>
		/// A mismatched argument fails with InvalidCastException at the casts.
		/// </summary>
		internal static void AddChildControl(object collection, object control)
		{
			((Control.ControlCollection)collection).Add((Control)control);
		}
		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}
		internal static object GetHandCursor()
		{
			return Cursors.Hand;
		}
		internal static void SetControlLocation(object control, System.Drawing.Point location)
		{
			((Control)control).Location = location;
		}
		internal static void SetTabIndex(object control, int tabIndex)
		{
			((Control)control).TabIndex = tabIndex;
		}
		internal static void SetAutoEllipsis(object label, bool value)
		{
			((Label)label).AutoEllipsis = value;
		}
		internal static void SetComponentName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}
		internal static void SetFormSize(object control, System.Drawing.Size size)
		{
			((Control)control).Size = size;
		}
		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}
	}
}
