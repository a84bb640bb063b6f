/*
 * Shows an update log in a read-only rich text box. The optional-argument constructor downloads
 * the log named by the URL from UpTimeLog into the UP_SYS folder beside the program, loads it, and
 * may warn once the form is shown. The three-argument constructor instead loads a named file from
 * UP_SYS under a given title. Clicked links open only for web or mail addresses.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using CoreNet;
using CoreSYS;
using CoreSYS.UpSoft;

namespace CoreSYS.UpSoft
{
	public class UpdateFormMsg : System.Windows.Forms.Form
	{
		private bool isError;
		private System.ComponentModel.IContainer components;
		private RichTextBox logTextBox;

		public UpdateFormMsg()
		{
			this.InitializeComponent();
		}

		public UpdateFormMsg(string name = "uplog", bool isError = false)
		{
			this.InitializeComponent();
			this.logTextBox.ReadOnly = true;
			this.TopMost = true;
			this.DownloadAndShowLog(UpTimeLog.Read().logUrl);
			this.isError = isError;
			// The warning is raised from Shown, after the form is visible.
			this.Shown += delegate(object a, EventArgs b)
			{
				if (this.isError)
				{
					MessageBox.Show("Se requiere una actualizacion para esta aplicacion", "Notificacion", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				};
			};
		}

		public UpdateFormMsg(string title, string file, int cc)
		{
			this.InitializeComponent();
			this.Text = title;
			this.logTextBox.LoadFile(OSEnvironment.GetDir(OSEnvironment.RunPath_File()) + @"\UP_SYS\" + file);
		}

		private string GetFileNameFromUrl(string a)
		{
			string result = "";
			for (int i = a.Length - 1; i >= 0; i--)
			{
				if (a[i] == '/')
				{
					return result;
				};
				result = a[i] + result;
			};
			return result;
		}

		/// <summary>
		/// The download goes to a ".getUp" path first, so the earlier copy is replaced only after
		/// success.
		/// </summary>
		private void DownloadAndShowLog(string a)
		{
			var b = this.GetFileNameFromUrl(a);
			string left = OSEnvironment.RunPath_Dir();
			var c = left + @"\UP_SYS\" + b + ".getUp";
			var d = left + @"\UP_SYS\" + b;
			if (!new CoreNet.HttpClient().Get_File(a, c))
			{
				File.Delete(c);
			}
			else
			{
				File.Delete(d);
				File.Move(c, d);
			};
			// A failed download keeps the log shown last time; with none yet the box stays empty.
			if (File.Exists(d)) this.logTextBox.LoadFile(d);
		}

		/// <summary>
		/// Null, blank, relative or non-http/https/mailto text is refused.
		/// </summary>
		private bool IsWebLink(string link)
		{
			Uri uri;
			if (string.IsNullOrEmpty(link) || !Uri.TryCreate(link.Trim(), UriKind.Absolute, out uri))
			{
				return false;
			};
			return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			};
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.logTextBox = new RichTextBox();

			this.SuspendLayout();
			this.logTextBox.BackColor = Color.FromArgb(250, 250, 250);
			this.logTextBox.BorderStyle = BorderStyle.None;
			this.logTextBox.Dock = DockStyle.Fill;
			this.logTextBox.ForeColor = Color.Green;
			this.logTextBox.Location = new Point(0, 0);
			this.logTextBox.Name = "rTpLKyLH9g";
			this.logTextBox.LinkClicked += new LinkClickedEventHandler(delegate(object a, LinkClickedEventArgs b)
			{
			if (this.IsWebLink(b.LinkText))
			{
				OSEnvironment.OpenUrl(b.LinkText);
			};
			});
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.logTextBox.Size = new Size(793, 575);
			this.logTextBox.TabIndex = 28;
			this.logTextBox.Text = "";
			this.Name = "MyForm";
			this.ShowIcon = false;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterScreen;

				this.Text = "Sollerex De Update";
			this.logTextBox.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
			this.TopMost = true;
			this.ClientSize = new Size(793, 575);
			this.Controls.Add(this.logTextBox);
			this.ResumeLayout(false);
		}
	}
}
