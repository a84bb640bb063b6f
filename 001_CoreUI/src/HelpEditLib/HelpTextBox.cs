/*
 * A WinForms user control that draws a title beside an embedded text box, checks the typed value
 * and offers a drop-down suggestion list. The list box is placed on a separate parent control so
 * it can extend past this control's bounds. init(HelpDat, Control) creates that list, adds it to
 * the parent and hooks TextChanged; showHelp later positions the list against that parent. On each
 * text change the value is recoloured by IsYzOk, OnHelpTextChange is raised and the list is
 * refilled through hdd.hop. Arrow keys and the mouse wheel move the selection with wrap-around,
 * and Return or a mouse-up in the list copies the chosen entry back into the text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using TELROTO;
using CoreSYS;
using CoreSYS.IO;
using CoreUI;
using PartStrings;
using PublicLib;

namespace HelpEditLib
{
	public partial class HelpTextBox : UserControl
	{
		/// <summary>
		/// Used for both the title and the text box, because OnPaint reassigns textBox1.Font from
		/// it on every paint.
		/// </summary>
		public PELVILIAFont font;

		/// <summary>
		/// TileColor is used for the title when IsYzOk holds, and TileColorError when it fails.
		/// </summary>
		public ARGB TileColor;

		public ARGB TileColorError;

		public ARGB ValueColor;

		public ARGB ValueErrorColor;

		/// <summary>
		/// Pen colour of the one-pixel border drawn in OnPaint.
		/// </summary>
		public ARGB ColorBK;

		/// <summary>
		/// Background used while the text box has focus; backColor is used otherwise (see
		/// GetBackColor).
		/// </summary>
		public ARGB backFireColor;

		public ARGB backColor;

		/// <summary>
		/// Holds the title text, the validation text (YZText) and the option list (hop) that every
		/// lookup goes through.
		/// </summary>
		public HelpDat hdd;

		public TextYZ el;

		/// <summary>
		/// Replaced in init, so the instance created in the constructor is never added to a parent.
		/// </summary>
		public SkyListBox listbox;

		public Control parCon;

		/// <summary>
		/// Applied only in init, so it must be set before init is called; showHelp also uses it to
		/// decide whether the list fits below the text box.
		/// </summary>
		public int listboxHeight = 120;

		/// <summary>
		/// Only used to draw the centred placeholder text when the text box is hidden.
		/// </summary>
		private Font fontYL;

		private StringFormat sf;

		/// <summary>
		/// cd backs OnHelpTextChange and ce backs OnHelpTextEnter.
		/// </summary>
		private TextOn cd;

		private TextOn ce;

		private IContainer components;

		public TextBox textBox1;

		public HelpTextBox()
		{
			this.font = new PELVILIAFont(CoreSysStrings.Get(1502), 10);
			this.TileColor = new ARGB(130, 0, 0);
			this.TileColorError = new ARGB(130, 0, 0);
			this.ValueColor = new ARGB(0, 0, 0);
			this.ValueErrorColor = new ARGB(255, 0, 0);
			this.ColorBK = new ARGB(200, 200, 200);
			this.backFireColor = new ARGB(255, 255, 255);
			this.backColor = new ARGB(255, 255, 255);
			this.el = new TextYZ();
			this.listbox = new SkyListBox();
			this.fontYL = new Font(CoreSysStrings.Get(6), 12f);
			this.InitializeComponent();
			this.textBox1.MouseWheel += textBox1_MouseWheel;
			this.SizeChanged += HelpText_SizeChanged;
			this.textBox1.LostFocus += textBox1_LostFocus;
			// Name here is the value InitializeComponent just assigned.
			this.hdd = HelpDat.ForTextList(this.Name, true);
		}

		/// <summary>
		/// Builds the option list from the help strings; multiList is true only when at least one
		/// string is given. The hdd assigned first is overwritten by init(hdd, par).
		/// </summary>
		public void init(Control par, string name, string yz, params string[] help)
		{
			this.hdd = HelpDat.ForTextList(this.Name, true);
			List<HelpTextDat> list2 = new List<HelpTextDat>();
			string[] array2 = help;
			foreach (string text2 in array2)
			{
				list2.Add(new HelpTextDat(text2));
			}
			HelpTextOp hop = new HelpTextOp(list2.ToArray());
			bool multiList = help.Length != 0;
			HelpDat hdd = new HelpDat(hop, yz, name, multiList);
			this.init(hdd, par);
		}

		public string DefValue
		{
			set
			{
				// Only fills an empty box. It writes textBox1.Text directly, so a hooked
				// TextChanged handler still runs.
				if (this.textBox1.Text == "")
				{
					this.textBox1.Text = value;
				}
			}
		}

		private void textBox1_LostFocus(object sender, EventArgs e)
		{
			// Keeps the list open when focus has moved into the list itself.
			if (this.listbox != null && !this.listbox.Focused)
			{
				this.listbox.Visible = false;
			}
		}

		public string zTitle
		{
			get
			{
				return this.hdd.TileText;
			}
			set
			{
				this.hdd.TileText = value;
				// The title width also decides where OnPaint places the text box, so a repaint is
				// needed.
				this.Refresh();
			}
		}

		public bool zMultiline
		{
			get
			{
				return this.textBox1.Multiline;
			}
			set
			{
				this.textBox1.Multiline = value;
				this.Refresh();
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return this.textBox1.ReadOnly;
			}
			set
			{
				this.textBox1.ReadOnly = value;
				// Both background colours are set to the same value, so focus no longer changes
				// the background of a read-only box.
				if (value)
				{
					this.backColor = new ARGB(SystemColors.Control);
					this.backFireColor = this.backColor;
					this.textBox1.BackColor = SystemColors.Control;
				}
				else
				{
					this.backColor = new ARGB(Color.White);
					this.backFireColor = this.backColor;
					this.textBox1.BackColor = Color.White;
				}
			}
		}

		public ARGB GetBackColor
		{
			get
			{
				if (this.textBox1.Focused)
				{
					return this.backFireColor;
				}
				return this.backColor;
			}
		}

		public string Value
		{
			get
			{
				return this.textBox1.Text;
			}
			// The handler is unhooked while setting, so programmatic values skip recolouring, the
			// change event and the list. The handler is re-added afterwards even if init has not
			// run.
			set
			{
				this.textBox1.TextChanged -= textBox1_TextChanged;
				this.textBox1.Text = value;
				this.textBox1.TextChanged += textBox1_TextChanged;
			}
		}

		public string BSM
		{
			get
			{
				// Looks up the current text among the options; returns that option's value, or ""
				// when no option matches.
				HelpTextDat helpTextDat = (HelpTextDat)this.hdd.hop.GetTextToObj(this.Value);
				if (helpTextDat != null)
				{
					return helpTextDat.value;
				}
				return "";
			}
		}

		public bool IsYzOk
		{
			// False without hdd, and true when there is no validation text. Otherwise the pattern
			// check in el must pass; for a text list the value must also be found in the options.
			get
			{
				if (this.hdd == null)
				{
					return false;
				}
				if (this.hdd.YZText == null || this.hdd.YZText == "")
				{
					return true;
				}
				bool result = this.el.Run(this.Value, this.hdd.YZText);
				if (result && this.hdd.isTextList)
				{
					return this.hdd.hop.Find(this.Value);
				}
				return result;
			}
		}

		public ARGB GetValueColor()
		{
			if (this.IsYzOk)
			{
				return this.ValueColor;
			}
			return this.ValueErrorColor;
		}

		private void HelpText_SizeChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		private void textBox1_MouseWheel(object sender, MouseEventArgs e)
		{
			if (this.listbox == null || !this.listbox.Visible)
			{
				return;
			}
			// A negative delta means scrolling down, which moves the selection down.
			bool down = e.Delta < 0;
			this.ListBoxUporDow(down);
		}

		public void init(HelpDat hdd, Control parCon)
		{
			if (hdd == null)
			{
				// A null hdd falls back to the default from HelpDat.FormDef().
				hdd = HelpDat.FormDef();
			}
			this.hdd = hdd;
			this.BackColor = Color.White;
			this.textBox1.Font = this.font.GetFont();
			this.textBox1.ForeColor = this.ValueColor.GetColor();
			this.listbox = new SkyListBox();
			this.listbox.Height = this.listboxHeight;
			this.listbox.Visible = false;
			this.parCon = parCon;
			this.parCon.Controls.Add(this.listbox);
			parCon.MouseDown += parCon_MouseDown;
			this.listbox.Leave += listbox_Leave;
			this.listbox.MouseUp += listbox_MouseUp;
			// Removing before adding keeps a repeated init from subscribing the handler twice.
			this.textBox1.TextChanged -= textBox1_TextChanged;
			this.textBox1.TextChanged += textBox1_TextChanged;
		}

		private void listbox_MouseUp(object sender, MouseEventArgs e)
		{
			this.SelectListToTextBox(false);
		}

		/// <summary>
		/// moveFocus false returns focus to the text box. moveFocus true sends the key sequence
		/// from string 1514, but only for a single-line box.
		/// </summary>
		private void SelectListToTextBox(bool moveFocus)
		{
			if (this.listbox == null)
			{
				return;
			}
			if (this.listbox.Visible)
			{
				// The list is hidden before Text is set, because setting Text raises TextChanged,
				// which calls showHelp again.
				this.listbox.Visible = false;
				if (this.listbox.SelectedItem != null)
				{
					this.textBox1.Text = this.hdd.hop.GetText(this.listbox.SelectedItem.ToString()).Text;
				}
				// Puts the caret after the last character.
				this.textBox1.Select(this.textBox1.Text.Length, 0);
			}
			if (!moveFocus)
			{
				this.textBox1.Focus();
				return;
			}
			if (!this.textBox1.Multiline)
			{
				SendKeys.Send(CoreSysStrings.Get(1514));
			}
		}

		private void listbox_Leave(object sender, EventArgs e)
		{
			if (!this.textBox1.Focused)
			{
				this.listbox.Visible = false;
			}
		}

		private void parCon_MouseDown(object sender, MouseEventArgs e)
		{
			this.listbox.Visible = false;
		}

		/// <summary>
		/// Hides the inherited parameterless method and is separate from Dispose(bool); it only
		/// removes the list box from the parent that init added it to.
		/// </summary>
		protected new void Dispose()
		{
			this.parCon.Controls.Remove(this.listbox);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The title is measured after the suffix is appended, and the text box starts just
			// right of that width. For a single-line box num3 centres it vertically: Height 27 and
			// text box height 16 give 13.5 - 8 = 5, so the title and the box sit at y 6.
			e.Graphics.FillRectangle(this.GetBackColor.GetBrush(), new Rectangle(0, 0, this.Width, this.Height));
			e.Graphics.DrawRectangle(this.ColorBK.GetPen(), new Rectangle(0, 0, this.Width - 1, this.Height - 1));
			string text = "";
			if (this.hdd != null)
			{
				text = this.hdd.TileText;
			}
			if (text != "")
			{
				text += CoreSysStrings.Get(1528);
			}
			SizeF sizeF = e.Graphics.MeasureString(text, this.font.GetFont());
			int num3 = 0;
			if (!this.textBox1.Multiline)
			{
				num3 = (int)((double)this.Height * 0.5 - (double)this.textBox1.Height * 0.5);
			}
			if (this.IsYzOk)
			{
				e.Graphics.DrawString(text, this.font.GetFont(), this.TileColor.GetBrush(), 3f, num3 + 1);
			}
			else
			{
				e.Graphics.DrawString(text, this.font.GetFont(), this.TileColorError.GetBrush(), 3f, num3 + 1);
			}
			// Layout is recomputed on every paint, so title or size changes move the text box
			// without extra code.
			this.textBox1.Font = this.font.GetFont();
			if (this.textBox1.Multiline)
			{
				this.textBox1.Location = new Point((int)sizeF.Width + 6, 0);
				this.textBox1.Size = new Size(this.Width - this.textBox1.Location.X, this.Height - 1);
				this.textBox1.BorderStyle = BorderStyle.Fixed3D;
				this.textBox1.ScrollBars = ScrollBars.Vertical;
			}
			else
			{
				this.textBox1.Location = new Point((int)sizeF.Width + 4, num3 + 1);
				this.textBox1.Size = new Size(this.Width - this.textBox1.Location.X - 2, this.textBox1.Height);
				this.textBox1.BorderStyle = BorderStyle.None;
				this.textBox1.ScrollBars = ScrollBars.None;
			}
			base.OnPaint(e);
			this.textBox1.BackColor = this.GetBackColor.GetColor();
			if (this.sf == null)
			{
				this.sf = new StringFormat();
				this.sf.Alignment = StringAlignment.Center;
				this.sf.LineAlignment = StringAlignment.Center;
			}
			// A hidden text box is replaced by a red centred message, which differs for multiline
			// boxes.
			if (!this.textBox1.Visible)
			{
				string g = CoreSysStrings.Get(1534);
				if (this.textBox1.Multiline)
				{
					g = CoreSysStrings.Get(1542);
				}
				e.Graphics.DrawString(g, this.fontYL, Pens.Red.Brush, new RectangleF(0f, 0f, this.Width, this.Height), this.sf);
			}
		}

		/// <summary>
		/// The compare-exchange loop retries until no other thread has changed cd in between, so
		/// concurrent subscriptions are not lost.
		/// </summary>
		public event TextOn OnHelpTextChange
		{
			add
			{
				TextOn textOn = this.cd;
				TextOn textOn2;
				do
				{
					textOn2 = textOn;
					TextOn value2 = (TextOn)Delegate.Combine(textOn2, value);
					textOn = Interlocked.CompareExchange(ref this.cd, value2, textOn2);
				}
				while (textOn != textOn2);
			}
			remove
			{
				TextOn textOn = this.cd;
				TextOn textOn2;
				do
				{
					textOn2 = textOn;
					TextOn value2 = (TextOn)Delegate.Remove(textOn2, value);
					textOn = Interlocked.CompareExchange(ref this.cd, value2, textOn2);
				}
				while (textOn != textOn2);
			}
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			// Invalidating repaints the title in the valid or error colour to match the new text.
			base.Invalidate();
			this.UpTextValue();
			if (this.cd != null)
			{
				this.cd(this);
			}
			this.showHelp();
		}

		public void UpTextValue()
		{
			this.textBox1.ForeColor = this.GetValueColor().GetColor();
		}

		/// <summary>
		/// With empty text and ShowNull false the list is hidden. Otherwise the list gets the text
		/// box's width and sits below it in parent coordinates, or above it when it would overrun
		/// the parent. For example, parent height 300, point.Y 250, list 120 and control 27 give
		/// 397 &gt; 300, so Y becomes 250 - 120 - 16 - 3 = 111.
		/// </summary>
		public void showHelp(bool ShowNull)
		{
			if (this.listbox == null)
			{
				return;
			}
			if (this.textBox1.Text == "" && !ShowNull)
			{
				this.listbox.Visible = false;
				return;
			}
			this.listbox.Width = base.Width - this.textBox1.Location.X;
			Point point = this.textBox1.PointToScreen(new Point(0, this.textBox1.Height));
			point = this.parCon.PointToClient(point);
			if (point.Y + this.listbox.Height + this.Height > this.parCon.Height)
			{
				point.Y = point.Y - this.listbox.Height - this.textBox1.Height - 3;
			}
			else
			{
				point.Y += 4;
			}
			this.listbox.Location = point;
			this.listbox.BringToFront();
			this.listbox.Parent.Invalidate();
			// The options matching the current text are loaded into the list.
			this.hdd.hop.Find(this.textBox1.Text, this.listbox);
		}

		private void showHelp()
		{
			this.showHelp(false);
		}

		private void textBox1_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking an empty box opens the list with ShowNull set; otherwise the text is
			// selected.
			if (this.textBox1.Text == "")
			{
				this.showHelp(true);
			}
			else
			{
				this.textBox1.SelectAll();
			}
		}

		public event TextOn OnHelpTextEnter
		{
			add
			{
				TextOn textOn = this.ce;
				TextOn textOn2;
				do
				{
					textOn2 = textOn;
					TextOn value2 = (TextOn)Delegate.Combine(textOn2, value);
					textOn = Interlocked.CompareExchange(ref this.ce, value2, textOn2);
				}
				while (textOn != textOn2);
			}
			remove
			{
				TextOn textOn = this.ce;
				TextOn textOn2;
				do
				{
					textOn2 = textOn;
					TextOn value2 = (TextOn)Delegate.Remove(textOn2, value);
					textOn = Interlocked.CompareExchange(ref this.ce, value2, textOn2);
				}
				while (textOn != textOn2);
			}
		}

		/// <summary>
		/// InitializeComponent wires this handler to the text box's MouseEnter, so it runs on hover
		/// rather than on focus.
		/// </summary>
		private void textBox1_Enter(object sender, EventArgs e)
		{
			if (this.listbox == null)
			{
				return;
			}
			this.BringToFront();
			if (this.ce != null)
			{
				this.ce(this);
			}
		}

		private void textBox1_Leave(object sender, EventArgs e)
		{
			// Wired to this control's MouseLeave; the list stays open while either the list or the
			// text box has focus.
			if (this.listbox == null || this.listbox.Focused || this.textBox1.Focused)
			{
				return;
			}
			if (!this.Focused)
			{
				this.listbox.Visible = false;
			}
		}

		private void HelpText_Click(object sender, EventArgs e)
		{
			this.textBox1.Focus();
		}

		private void textBox1_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				this.listbox.Visible = false;
			}
			// Up and Down first open the list when it is hidden, and otherwise move the selection.
			if (e.KeyCode == Keys.Up)
			{
				if (!this.listbox.Visible)
				{
					this.showHelp(true);
					return;
				}
				this.ListBoxUporDow(false);
			}
			if (e.KeyCode == Keys.Down)
			{
				if (!this.listbox.Visible)
				{
					this.showHelp(true);
					return;
				}
				this.ListBoxUporDow(true);
			}
			if (e.KeyCode == Keys.Return)
			{
				this.SelectListToTextBox(true);
			}
			// F1 shows help through Steep: a fixed string without hdd, the validation text for a
			// non-list field, or another fixed string for a list field.
			if (e.KeyCode == Keys.F1)
			{
				if (this.hdd == null)
				{
					Steep.SteepShowhd(this.textBox1.Handle, CoreSysStrings.Get(1578));
				}
				else if (!this.hdd.isTextList)
				{
					Steep.SteepShowhd(this.textBox1.Handle, this.hdd.YZText);
				}
				else
				{
					Steep.SteepShowhd(this.textBox1.Handle, CoreSysStrings.Get(1550));
				}
			}
		}

		/// <summary>
		/// With no selection the first item is selected and nothing else moves. Otherwise the index
		/// wraps, so with 3 items, Down from index 2 goes to 0 and Up from 0 goes to 2.
		/// </summary>
		private void ListBoxUporDow(bool IsDow)
		{
			if (this.listbox.SelectedItem == null && this.listbox.Items.Count > 0)
			{
				this.listbox.SelectedItem = this.listbox.Items[0];
				return;
			}
			if (IsDow)
			{
				if (this.listbox.SelectedIndex == this.listbox.Items.Count - 1)
				{
					this.listbox.SelectedIndex = 0;
				}
				else
				{
					this.listbox.SelectedIndex++;
				}
			}
			else if (this.listbox.SelectedIndex == 0)
			{
				this.listbox.SelectedIndex = this.listbox.Items.Count - 1;
			}
			else
			{
				this.listbox.SelectedIndex--;
			}
		}

		private void HelpText_Enter(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The text box's MouseEnter goes to textBox1_Enter and the control's MouseLeave goes to
		/// textBox1_Leave; the other handlers are hooked in the constructor and in init.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox1 = new TextBox();
			this.SuspendLayout();
			this.textBox1.BorderStyle = BorderStyle.None;
			this.textBox1.Font = new Font(CoreSysStrings.Get(6), 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.textBox1.Location = new Point(3, 8);
			this.textBox1.Name = CoreSysStrings.Get(82);
			this.textBox1.Size = new Size(100, 16);
			this.textBox1.TabIndex = 1;
			this.textBox1.DoubleClick += textBox1_DoubleClick;
			this.textBox1.KeyDown += textBox1_KeyDown;
			this.textBox1.MouseDown += textBox1_MouseDown;
			this.textBox1.MouseEnter += textBox1_Enter;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.textBox1);
			this.Name = CoreSysStrings.Get(1592);
			this.Size = new Size(225, 27);
			this.MouseEnter += HelpText_Enter;
			this.MouseLeave += textBox1_Leave;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
