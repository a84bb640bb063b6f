/*
 * Shows a move-distance settings panel with a confirm button and relays the panel's map cache
 * binding and config get/set calls to it. The button closes the form only when the panel reports
 * its input as valid, and it sets DisConfigConfirmed just before closing.
 */
using CoreUI;
using MoveDisConfigPanels;
using RalvoDor._3输出.导航.MapForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TDQQ.s9.ZDTConfig;

namespace App.Dialogs.Distance
{
	internal class MoveDisConfigForm : CenForm
	{
		/// <summary>
		/// Set to true only in button1_Click after validation passes and never reset, so it stays
		/// false if the form is closed any other way.
		/// </summary>
		public bool DisConfigConfirmed;

		private IContainer components;

		private MoveDisConfigPanel moveDisConfigPanel;

		private Button button1;

		public MoveDisConfigForm()
		{
			InitializeComponent();
		}

		public void SetMapSource(zdCachOp A_0)
		{
			moveDisConfigPanel.BindCache(A_0);
		}

		public MoveDisConfig GetMoveDisConfig()
		{
			return moveDisConfigPanel.GetConfig();
		}

		public void SetMoveDisConfig(MoveDisConfig A_0)
		{
			moveDisConfigPanel.SetConfig(A_0);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// On invalid input, nothing happens and the dialog stays open.
			if (moveDisConfigPanel.IsValid())
			{
				DisConfigConfirmed = true;
				Close();
			}
		}

		protected override void Dispose(bool A_0)
		{
			if (A_0 && components != null)
			{
				components.Dispose();
			}
			base.Dispose(A_0);
		}

		private void InitializeComponent()
		{
			button1 = new Button();
			moveDisConfigPanel = new MoveDisConfigPanel();
			base.SuspendLayout();
			button1.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			button1.Location = new Point(409, 474);
			button1.Name = "button1";
			button1.Size = new Size(67, 45);
			button1.TabIndex = 1;
			button1.Text = "确定";
			button1.UseVisualStyleBackColor = true;
			button1.Click += button1_Click;
			moveDisConfigPanel.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top);
			moveDisConfigPanel.Location = new Point(12, 12);
			moveDisConfigPanel.Name = "c0导航窗口";
			moveDisConfigPanel.Size = new Size(464, 449);
			moveDisConfigPanel.TabIndex = 0;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(491, 534);
			base.Controls.Add(button1);
			base.Controls.Add(moveDisConfigPanel);
			base.Name = "Form1";
			Text = "沿线注记";
			base.ResumeLayout(false);
		}
	}
}
