/*
 * Implements a labeled text box whose title and text color reflect whether the text passes
 * validation, plus a dropdown suggestion list. init wraps the given strings into a HelpDat, then
 * creates a SkyListBox inside the parent control, so init must run before the dropdown can appear.
 * Each text change repaints, recolors the text by IsYzOk and repositions the dropdown through
 * showHelp. Arrow keys, the mouse wheel, Enter and clicks move through and pick list entries.
 * OnPaint lays out the inner text box to the right of the measured title on every paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CoreUI;
using PublicLib;
using TELROTO;
using CoreSYS;

namespace HelpEditLib
{
	public partial class HelpTextBox : UserControl
	{
		public bool is是否自动获得焦点 = false;
		public PELVILIAFont font = new PELVILIAFont("宋体", 10.5f);
		public ARGB TileColor = new ARGB(Color.IndianRed);
		public ARGB TileColorError = new ARGB(Color.Black);

		public ARGB ValueColor = new ARGB(Color.Black);
		public ARGB ValueErrorColor = new ARGB(Color.Red);

		public ARGB ColorBK = new ARGB(Color.Black);

        /// <summary>
        /// backFireColor paints the background while the inner text box has focus, backColor
        /// otherwise; IsReadOnly overwrites both with one color.
        /// </summary>
        public ARGB backFireColor = new ARGB(Color.LightBlue),backColor = new ARGB(Color.White);

		public SkyTextBox textBox1 = new SkyTextBox();

        /// <summary>
        /// Holds title, check text and list operations; replaced by init and read by painting,
        /// validation and the dropdown.
        /// </summary>
        public HelpDat hdd;

		public delegate void TextOn(HelpTextBox sender);
		public event TextOn OnHelpTextChange;
		public event TextOn OnHelpTextEnter;

		public TextYZ el;
		public SkyListBox listbox = null;
		public Control parCon;

		/// <summary>
		/// 下拉框高度
		/// </summary>
		public int listboxHeight = 200;

		private System.Drawing.Font infoFont;
		private StringFormat centerFormat;
		private IContainer components = null;
		/// <summary>
		/// Set just before Enter is resent with SendKeys, so the resent key's KeyDown skips
		/// ListBoxHitItem once.
		/// </summary>
		private bool isResendingEnter = false;

		public HelpTextBox()
		{
			el = new TextYZ();
			infoFont = new System.Drawing.Font("宋体", 12f);
			InitializeComponent();
			// Handlers are attached after InitializeComponent because it assigns a new SkyTextBox
			// to textBox1; attaching earlier would bind the discarded instance.
			textBox1.TextChanged += TextBox1_TextChanged;
			textBox1.MouseWheel += textBox_MouseWheel;
			textBox1.LostFocus += UpListBox;
			SizeChanged += InvalidateHandler;
			MouseMove += SetTextDefNoFireChanged;
			hdd = HelpDat.ForTextList(Name, true);
		}

		/// <summary>
		/// 初始化下拉框
		/// </summary>
		/// <param name="par">父亲控件</param>
		/// <param name="name">变量名</param>
		/// <param name="yz">varible校验字符串</param>
		/// <param name="help">下拉项</param>
		public void init(Control par, string name, string yz, params string[] help)
		{
			List<HelpDat> tlp;
			List<HelpTextDat> thtd;
			string[] ps = help;
			int i;

			hdd = HelpDat.ForTextList(Name, true, new string[0]);

			tlp = new List<HelpDat>();
			for (i = 0; i < ps.Length; i++) { tlp.Add(new HelpDat()); }

			thtd = new List<HelpTextDat>();
			for (i = 0; i < ps.Length; i++) { string t = ps[i]; thtd.Add(new HelpTextDat(t)); }

			HelpTextOp ho = new HelpTextOp(thtd.ToArray());

			// The flag is false when no help strings are given: init(p, "a", "x") passes false,
			// init(p, "a", "x", "A", "B") passes true.
			bool rc = true;
			if (help.Length == 0) rc = false;
			HelpDat tt = new HelpDat(ho, yz, name, rc);
			init(tt, par);
		}

		private void SetTextDefNoFireChanged(object a, MouseEventArgs b)
		{
			if (is是否自动获得焦点) textBox1.Focus();
		}

		public string DefValue
		{
			set
			{
				// Only fills an empty box, and unlike Value it goes through TextChanged, so it
				// raises OnHelpTextChange and may open the dropdown.
				if (textBox1.Text == "") textBox1.Text = value;
			}
		}

		private void UpListBox(object a, EventArgs b)
		{
			// Focus leaving the text box hides the list unless the list itself took focus.
			if (listbox != null)
				if (!listbox.Focused)
					listbox.Visible = false;
		}

		/// <summary>
		/// 更改Title
		/// </summary>
		public string zTitle
		{
			get
			{
				return hdd.TileText;
			}
			set
			{
				hdd.TileText = value;
				Refresh();
			}
		}

		/// <summary>
		/// 设置多行
		/// </summary>
		public bool zMultiline
		{
			get { return textBox1.Multiline; }
			set
			{
				textBox1.Multiline = value;
				Refresh();
			}
		}

		/// <summary>
		/// 设置只读
		/// </summary>
		public bool IsReadOnly
		{
			get { return textBox1.ReadOnly; }
			set
			{
				textBox1.ReadOnly = value;

				// Both colors get the same value, so after either assignment focus no longer
				// changes the background.
				if (value)
				{
					backColor = new ARGB(SystemColors.Control); backFireColor = backColor;
					textBox1.BackColor = SystemColors.Control;
				}
				else
				{
					backColor = new ARGB(Color.White);
					backFireColor = backColor;
					textBox1.BackColor = Color.White;
				}

			}
		}

		public ARGB GetBackColor
		{
			get
			{
				if (textBox1.Focused) return backFireColor;
				return backColor;
			}
		}


		public string Value
		{
			get { return textBox1.Text; }
			set
			{
				// TextChanged is detached around the assignment, so setting Value does not
				// recolor, raise OnHelpTextChange or open the dropdown.
				textBox1.TextChanged -= TextBox1_TextChanged;
				textBox1.Text = value;
				textBox1.TextChanged += TextBox1_TextChanged;
			}
		}

		public string BSM
		{
			get
			{
				// Maps the displayed text back to its list entry and returns that entry's value;
				// text with no match yields an empty string.
				HelpTextDat zz = hdd.hop.GetTextToObj(Value);
				if (zz != null) return zz.value;
				return "";
			}
		}

		public bool IsYzOk
		{
			get
			{
				// No HelpDat gives false; a null or empty YZText gives true without checking list
				// membership; otherwise the text must pass the check and, for a text list, also be
				// found by hop.Find.
				bool rc = true;
                if (hdd == null)
                {
                    return false;
                }
                else
				{
					if (hdd.YZText == null) return true;
				}

				if (hdd.YZText == "") return true;

				rc = el.Run(Value, hdd.YZText);
				if (!rc) return false;

				if (rc && hdd.isTextList)
				{
					if (!hdd.hop.Find(Value)) return false;
				}

				return rc;
			}
		}

		public ARGB GetValueColor()
		{
			if (IsYzOk) return ValueColor;
			return ValueErrorColor;
		}

		private void InvalidateHandler(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void textBox_MouseWheel(object sender, MouseEventArgs e)
		{
			if (listbox == null) return;
			if (listbox.Visible)
			{
				bool isdn = false;
				// A negative wheel delta moves down, a positive one up; the wheel is ignored while
				// the list is hidden.
				if (e.Delta < 0) isdn = true;
				ListBoxNext(isdn);
			}
		}
		public void init(HelpDat hdd, Control parCon)
		{
			if (hdd == null) hdd = HelpDat.FormDef();
			this.hdd = hdd;

			this.BackColor = Color.White;

			textBox1.Font = font.GetFont();
			textBox1.ForeColor = ValueColor.GetColor();

			// The list lives in parCon, not in this control, so it can extend past this control's
			// bounds; showHelp positions it in parCon client coordinates, and parCon must not be
			// null.
			this.listbox = new SkyListBox();
			// listboxHeight is read only here, so later changes do not resize an existing list.
			this.listbox.Height = this.listboxHeight;
			this.listbox.Visible = false;
			this.parCon = parCon;
			parCon.Controls.Add(this.listbox);

			listbox.BringToFront();

			// Pressing the mouse on parCon itself hides the dropdown.
			parCon.MouseDown += new MouseEventHandler(listbox_MouseDown);
			listbox.Leave += new EventHandler(listbox_Leave);
			listbox.MouseUp += new MouseEventHandler(listbox_Click);
		}

		private void listbox_Click(object sender, MouseEventArgs e)
		{
			ListBoxHitItem(false);
		}
		/// <summary>
		/// Copies the selected item's text into the box with the caret at the end. For Enter,
		/// single-line boxes resend Enter and return without refocusing; clicks refocus the text
		/// box.
		/// </summary>
		private void ListBoxHitItem(bool istextok)
		{
			if (listbox == null) return;

			if (listbox.Visible)
			{
				listbox.Visible = false;

				if (listbox.SelectedItem != null)
				{
					textBox1.Text = hdd.hop.GetText(listbox.SelectedItem.ToString()).Text;
				}
				textBox1.Select(textBox1.Text.Length, 0);
			}

			if (istextok)
			{
				if (!textBox1.Multiline)
				{
					isResendingEnter = true;
					// The resent Enter reaches textBox1_KeyDown again, where isResendingEnter
					// makes it clear the flag instead of calling this method, which would send
					// again.
					SendKeys.Send("{ENTER}");
				}

				return;
			}

			textBox1.Focus();
		}

		private void listbox_Leave(object sender, EventArgs e)
		{
			if (textBox1.Focused) return;

			listbox.Visible = false;

		}

		private void listbox_MouseDown(object sender, MouseEventArgs e)
		{
			listbox.Visible = false;
		}
        protected void Dispose()
        {
            // parCon is set only by init.
            parCon.Controls.Remove(listbox);
        }
        protected override void OnPaint(PaintEventArgs e)
		{
			string str;
			SizeF szf;
			int y;

			e.Graphics.FillRectangle(GetBackColor.GetBrush(), new Rectangle(0, 0, Width, Height));
			e.Graphics.DrawRectangle(ColorBK.GetPen(), new Rectangle(0, 0, Width - 1, Height - 1));

			str = "";
			if (hdd != null)	//有初始化汉字
				str = hdd.TileText;

			if (str != "")
				str = str + "";

			szf = e.Graphics.MeasureString(str, font.GetFont());//得到标记字符宽
			y = 0;
			// Single-line boxes are centered vertically: Height 27 and inner height 16 give y =
			// (int)(13.5 - 8) = 5, so title and box sit at 6.
			if (!textBox1.Multiline)
				y = (int)(this.Height * 0.5 - textBox1.Height * 0.5);

			if (IsYzOk)
			{
				e.Graphics.DrawString(str, font.GetFont(), TileColor.GetBrush(), 3, y + 1);//标记字符
			}
			else
			{
				e.Graphics.DrawString(str, font.GetFont(), TileColorError.GetBrush(), 3, y + 1);//标记字符
			}

			// Multiline uses full height, a 3D border and a vertical scroll bar; single-line is
			// borderless and keeps its own height.
			textBox1.Font = font.GetFont();
			if (textBox1.Multiline)
			{
				textBox1.Location = new Point((int)szf.Width + 6, 0);
				this.textBox1.Size = new Size(this.Width - textBox1.Location.X, this.Height - 1);
				this.textBox1.BorderStyle = BorderStyle.Fixed3D;
				textBox1.ScrollBars = ScrollBars.Vertical;
			}
			else
			{
				textBox1.Location = new Point((int)szf.Width + 4, y + 1);//有标记后空出的地方
				this.textBox1.Size = new Size(this.Width - textBox1.Location.X - 2, textBox1.Height);
				this.textBox1.BorderStyle = BorderStyle.None;
				this.textBox1.ScrollBars = ScrollBars.None;
			}

			base.OnPaint(e);

			textBox1.BackColor = GetBackColor.GetColor();//背景颜色

			if (centerFormat == null)
			{
				centerFormat = new StringFormat();
				centerFormat.Alignment = System.Drawing.StringAlignment.Center;
				centerFormat.LineAlignment = System.Drawing.StringAlignment.Center;
			}

			// While the inner box is hidden a centered marker is drawn, "Init" only for multiline.
			if (textBox1.Visible == false)
			{
				string s;
				s = "";
                if (textBox1.Multiline)
                {
                    s = "Init";
                }

				e.Graphics.DrawString(s, infoFont, Pens.Red.Brush, new RectangleF(0, 0, this.Width, this.Height), centerFormat);
			}
		}

		/// <summary>
		/// 改变了文本
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextBox1_TextChanged(Object sender, EventArgs e)
		{
			// Repaint first because title color follows validity; SetTextListInit runs last and
			// hides the list for empty text.
			Invalidate();

			UpTextValue();

			if (OnHelpTextChange != null)
				OnHelpTextChange(this);

			SetTextListInit();
		}

		public void UpTextValue()
		{
			textBox1.ForeColor = GetValueColor().GetColor();
		}


		public void showHelp(bool ShowNull)
		{
			Point pt = Point.Empty;

			if (listbox == null) return;

			// Empty text hides the list unless ShowNull is set, as by double-click or arrow keys
			// on a hidden list.
			if (textBox1.Text == "" && !ShowNull)
			{
				listbox.Visible = false;
				return;
			}

			listbox.Width = this.Width - textBox1.Location.X;    //宽度与文本框相同

			pt = textBox1.PointToScreen(new Point(0, textBox1.Height)); //得到Client坐标
			pt = parCon.PointToClient(pt);

			// Opens below the text box, flipping above when it would overflow parCon and there is
			// room: parCon 300, pt.Y 200, list 200, Height 27 gives 427 > 300, but 200-200-16-3 <
			// 0, so it stays below at 204.
			if (pt.Y + listbox.Height + Height > parCon.Height)
			{
				if (pt.Y - listbox.Height - textBox1.Height - 3 > 0)
				{
					pt.Y = pt.Y - listbox.Height - textBox1.Height - 3;
				}
				else
				{
					pt.Y += 4;
				}
			}
			else
			{
				pt.Y += 4;
			}

			listbox.Location = pt;
			listbox.BringToFront();

			listbox.Parent.Invalidate();
			hdd.hop.Find(textBox1.Text, listbox);
		}

		private void SetTextListInit()
		{
			showHelp(false);
		}

		private void textBox1_DoubleClick(object sender, EventArgs e)
		{
			// A non-empty box selects all; an empty one shows the dropdown despite the empty text.
			if (textBox1.Text != "")
			{
				textBox1.SelectAll();
			}
			else
			{
				showHelp(true);
			}

		}

		private void textBox1_Enter(object sender, EventArgs e)  //鼠标进入textbox，控件置于前方
		{
			if (listbox == null) return;

			this.BringToFront();

			if (OnHelpTextEnter != null)
				OnHelpTextEnter(this);
		}

		/// <summary>
		/// 鼠标离开控件时隐藏下拉框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void parCon_Leave(object sender, EventArgs e)
		{
			// Bound to this control's MouseLeave; hides the list only when neither list, text box
			// nor control has focus.
			if (listbox == null) return;
			if (listbox.Focused) return;
			if (textBox1.Focused) return;

			if (!this.Focused)
				listbox.Visible = false;
		}

		private void FocusTextBox(object sender, EventArgs e)
		{
			textBox1.Focus();
		}

		private void textBox1_MouseClick(object sender, MouseEventArgs e)
		{
			if (listbox == null) return;
			bool isvis = listbox.Visible;
		}

		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			string thelp;

			if (e.KeyCode == Keys.Escape)
			{
				listbox.Visible = false;
			}

			// Up and Down first open a hidden list without moving; once visible they move the
			// selection.
			if (e.KeyCode == Keys.Up)    //上
			{
				if (!listbox.Visible)
				{
					showHelp(true);
					return;
				}
				ListBoxNext(false);
			}

			if (e.KeyCode == Keys.Down)    //下
			{
				if (!listbox.Visible)
				{
					showHelp(true);
					return;
				}
				ListBoxNext(true);
			}

			// Only plain Enter picks an item, and one resent Enter is swallowed by the flag.
			if (e.KeyCode == Keys.Return && !e.Alt && !e.Control && !e.Shift)	//回车
			{
				if (isResendingEnter)
					isResendingEnter = false;
				else
					ListBoxHitItem(true);
			}

			if (e.KeyCode == Keys.F1 && hdd != null)     //帮助指示信息
			{
				thelp = "";
				// F1 shows YZToopText only when it is non-empty.
				if (hdd.YZToopText != "")
					thelp = hdd.YZToopText;

				if (thelp != "")
				{
					CoreSYS.Steep.SteepShowhd(textBox1, thelp);
				}
			}
		}
		private void ListBoxNext(bool isdn)
		{
			// With no selection, either direction selects item 0. Otherwise the index wraps: with
			// 5 items, Down from 4 goes to 0 and Up from 0 goes to 4.
			if (listbox.SelectedItem == null)
			{
				if (listbox.Items.Count <= 0) return;

				listbox.SelectedItem = listbox.Items[0];
				return;
			}

			if (isdn)
			{
				if (listbox.SelectedIndex == listbox.Items.Count - 1)
				{
					listbox.SelectedIndex = 0;
					return;
				}
				listbox.SelectedIndex++;
			}
			else
			{
				if (listbox.SelectedIndex == 0)
				{
					listbox.SelectedIndex = listbox.Items.Count - 1;
					return;
				}
				listbox.SelectedIndex = listbox.SelectedIndex - 1;
			}
		}

		private void HelpTextBox_MouseEnter(object sender, EventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			textBox1 = new SkyTextBox();
			this.SuspendLayout();

			textBox1.BorderStyle = BorderStyle.None;
			textBox1.Font = new System.Drawing.Font("", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			textBox1.Location = new Point(3, 8);
			textBox1.Name = "";
			textBox1.Size = new Size(100, 16);
			textBox1.TabIndex = 1;
			textBox1.DoubleClick += new EventHandler(textBox1_DoubleClick);
			textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
			textBox1.MouseDown += new MouseEventHandler(textBox1_MouseClick);
			textBox1.MouseEnter += new EventHandler(textBox1_Enter);

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(textBox1);
			this.Name = "";
			this.Size = new System.Drawing.Size(225, 27);
			this.MouseEnter += new EventHandler(HelpTextBox_MouseEnter);
			this.MouseLeave += new EventHandler(parCon_Leave);

			this.ResumeLayout(false);
			this.PerformLayout();
		}


	}
}
