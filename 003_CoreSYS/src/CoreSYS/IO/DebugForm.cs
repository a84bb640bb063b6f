/*
 * Shows debug messages in one lazily created window owned by MainForm, appending each message as a
 * new line; messages are dropped while MainForm is null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;

namespace CoreSYS.IO
{
	public class DebugForm : Form
	{
		public static Form MainForm;

		public static DebugForm df;

		private IContainer components;

		public TextBox textBox1;

		public DebugForm()
		{
			InitializeComponent();
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
		}

		public static void OutDebug(string msg)
		{
			if (MainForm != null)
			{
				if (df == null)
				{
					df = new DebugForm();
					// The window is shown once as an owned window of MainForm, and later calls
					// reuse df, so text builds up in one box.
					df.Show(MainForm);
				}
				df.textBox1.AppendText(msg + "\r\n");
			}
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(203, 609);
			this.textBox1.TabIndex = 0;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(203, 609);
			base.Controls.Add(this.textBox1);
			base.Name = "DebugForm";
			this.Text = "DebugForm";
			this.textBox1.TextChanged += new System.EventHandler(textBox1_TextChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		static DebugForm()
		{
			MainForm = null;
		}
	}
}
