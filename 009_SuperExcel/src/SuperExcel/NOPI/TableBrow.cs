/*
 * Shows a DataTable in a SourceGrid grid and checks each cell against a script stored on its
 * column header. init builds the grid: row 0 holds the column headers, column 0 holds the numbered
 * row headers, and every other cell carries a ColorConfig in its Tag. The UpCheck methods and the
 * Find methods only set flags on those ColorConfig objects. UpView then applies the flags to the
 * cells and refreshes the grid, so it must run after any batch of checks. Header clicks are passed
 * on through the EventHeadTop and EventHeadClick events, and a right-click opens the menu for
 * editing a column's check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using CoreSYS.IO;
using CoreSYS;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace SuperExcel.NOPI
{
	public partial class TableBrow : UserControl
	{
		public SourceGrid.Grid grid;
		private DataTable tab;
		private IContainer components;
		private ContextMenuStrip menu1;
		private ToolStripMenuItem 检查器ToolStripMenuItem;
		/// <summary>
		/// Called after an edited cell is validated, once every column has been re-checked and
		/// redrawn.
		/// </summary>
		public EditOkFun editFun = null;
		/// <summary>
		/// The column header that was last right-clicked; the check dialog opens on it.
		/// </summary>
		public ColumnHeader selHeader;
		/// <summary>
		/// Grid position of the header last hovered or clicked; the menu handler re-checks this
		/// column.
		/// </summary>
		public Position poi;
		/// <summary>
		/// When true, header hovers show no tooltip and right-clicks open no menu.
		/// </summary>
		public bool 禁用检查=false;
		/// <summary>
		/// Does nothing more than store the null when tab is null. Otherwise it rebuilds the whole
		/// grid, so any check scripts already set on headers are lost.
		/// </summary>
		public void init(DataTable tab)
		{
			this.tab = tab;
			if (tab == null)
			{
				return;
			}
			this.grid.BorderStyle = BorderStyle.FixedSingle;
			// Shrinking to zero first drops every existing cell, so no cells from an earlier table
			// survive the resize.
			this.grid.Redim(0, 0);
			// One extra row and one extra column hold the headers; a 3×2 table gives a 4×3 grid.
			this.grid.Redim(tab.Rows.Count + 1, tab.Columns.Count + 1);
			this.grid.FixedRows = 1;
			this.grid.FixedColumns = 1;
			this.grid.SelectionMode = SourceGrid.GridSelectionMode.Column;
			this.grid.Font = new Font("微软雅黑", 9f);
			CustomEvents customEvents = new CustomEvents();
			customEvents.MouseDown += new MouseEventHandler(this.headEventTop_MouseDown);
			customEvents.MouseEnter += new EventHandler(this.headEventTop_MouseEnter);
			this.grid[0, 0] = new ColumnHeader("列表项：");
			Type typeFromHandle = typeof(string);
			for (int i = 0; i < tab.Columns.Count; i++)
			{
				this.grid[0, i + 1] = new ColumnHeader(tab.Columns[i].ColumnName);
				this.grid[0, i + 1].Controller.AddController(customEvents);
			}
			// One editor instance is shared by all data cells, so a single Validated handler
			// covers every edit.
			EditorBase editorBase = new SourceGrid.Cells.Editors.TextBox(typeFromHandle);
			editorBase.Validated += new CellContextEventHandler(this.editBox_Validated);
			CustomEvents customEvents2 = new CustomEvents();
			customEvents2.MouseDown += new MouseEventHandler(this.headEvent_MouseDown);
			for (int j = 0; j < tab.Rows.Count; j++)
			{
				this.grid[j + 1, 0] = new SourceGrid.Cells.Header(j + 1);
				this.grid[j + 1, 0].Tag = new SuperExcel.NOPI.ColorConfig();
				this.grid[j + 1, 0].Controller.AddController(customEvents2);
				for (int m = 0; m < tab.Columns.Count; m++)
				{
					string text = tab.Rows[j][m].ToString();
					SourceGrid.Cells.Cell cell = new SourceGrid.Cells.Cell(text);
					cell.Tag = new SuperExcel.NOPI.ColorConfig();
					cell.Editor = editorBase;
					this.grid[j + 1, m + 1] = cell;
				}
			}
			this.grid.AutoSizeCells();
			// Widths are clamped to the range 24 to 128 pixels: an autosized width of 200 becomes
			// 128 and one of 10 becomes 24.
			for (int k = 0; k < this.grid.Columns.Count; k++)
			{
				int width = this.grid.Columns[k].Width;
				if (width > 128)
				{
					width = 128;
				}
				if (width < 24)
				{
					width = 24;
				}
				this.grid.Columns[k].Width = width;
			}
			this.grid.RecalcCustomScrollBars();
		}
		/// <summary>
		/// Shows a tooltip at the centre of the hovered column header that describes its check
		/// script.
		/// </summary>
		private void headEventTop_MouseEnter(object sender, EventArgs e)
		{
			if (this.禁用检查)
			{
				return;
			}
			CellContext cellContext = (CellContext)sender;
			this.poi = cellContext.Position;
			ColumnHeader columnHeader = cellContext.Cell as ColumnHeader;
			string arg = "";
			if (columnHeader.Tag != null && columnHeader.Tag.ToString() != "")
			{
				string text2 = "";
				string text = columnHeader.Tag.ToString();
				// A script whose second character is '?' carries a one-character flag before it,
				// so "唯?abc" gives the flag 唯 and the rule "abc".
				if (text.Length >= 2 && text[1] == '?')
				{
					text2 = text[0].ToString();
					text = text.Substring(2, text.Length - 2);
				}
				string a = "";
				if (text2 == "唯")
				{
					a = "（不可重复）";
				}
				arg = string.Format("设置检查：{0}{1}", text, a);
			}
			Rectangle rectangle = this.grid.PositionToRectangle(this.poi);
			int x = rectangle.X + rectangle.Width / 2;
			int y = rectangle.Y + rectangle.Height / 2;
			Point point = this.grid.PointToScreen(new Point(x, y));
			Steep.SteepShowXY(arg, point.X, point.Y);
		}
		/// <summary>
		/// Re-checks every column and not just the edited cell, because an edit can change which
		/// values in a unique column are duplicates.
		/// </summary>
		private void editBox_Validated(object sender, CellContextEventArgs e)
		{
			this.UpCheckALL();
			this.UpView();
			if (this.editFun != null)
			{
				this.editFun();
			}
		}
		/// <summary>
		/// Sets the script on every column whose header text equals name, not just the first such
		/// column.
		/// </summary>
		public void SetZDCheckScript(string name, string script)
		{
			for (int i = 1; i < this.grid.ColumnsCount; i++)
			{
				if (this.grid[0, i].Value.ToString() == name)
				{
					this.grid[0, i].Tag = script;
				}
			}
		}
		/// <summary>
		/// Assigns scripts by position: scrs[0] goes to the first data column. Columns beyond the
		/// array's length keep their current script.
		/// </summary>
		public void SetZDCheckScriptPar(params string[] scrs)
		{
			for (int i = 1; i < this.grid.ColumnsCount; i++)
			{
				int num = i - 1;
				if (num < scrs.Length)
				{
					this.grid[0, i].Tag = scrs[num];
				}
			}
		}
		/// <summary>
		/// Returns one entry per data column, in column order, as "name,script", or an empty string
		/// when the column has no script, so positions stay aligned.
		/// </summary>
		public List<string> GetZDCheckScriptForText()
		{
			List<string> list = new List<string>();
			for (int i = 1; i < this.grid.ColumnsCount; i++)
			{
				if (this.grid[0, i].Tag != null)
				{
					list.Add(string.Format("{0},{1}", this.grid[0, i].Value.ToString(), this.grid[0, i].Tag.ToString()));
				}
				else
				{
					list.Add("");
				}
			}
			return list;
		}
		/// <summary>
		/// Only entries that split into exactly two parts are applied, so an empty entry or a
		/// script that contains a comma is skipped.
		/// </summary>
		public void SetZDCheckScriptForText(params string[] nameOrScr)
		{
			foreach (string text in nameOrScr)
			{
				string[] array = text.Split(new char[]
				{
					','
				});
				if (array.Length == 2)
				{
					this.SetZDCheckScript(array[0], array[1]);
				}
			}
		}
		public void UpCheckALL()
		{
			for (int i = 1; i < this.grid.Columns.Count; i++)
			{
				this.UpCheckZD(i);
			}
			this.UpView();
		}
		/// <summary>
		/// x is a grid column index, where 1 is the first data column. The script is read once and
		/// passed to each cell, so UpCheckCell does not read it again.
		/// </summary>
		public void UpCheckZD(int x)
		{
			string currCheck;
			if (this.grid[0, x].Tag != null)
			{
				currCheck = this.grid[0, x].Tag.ToString();
			}
			else
			{
				currCheck = "";
			}
			for (int i = 1; i < this.grid.RowsCount; i++)
			{
				this.UpCheckCell(i, x, currCheck);
			}
		}
		/// <summary>
		/// A null script means the cell reads its column header's Tag itself; an empty string is
		/// used when the header has no Tag.
		/// </summary>
		public void UpCheckCell(int y, int x, string script = null)
		{
			string text = "";
			string b = "";
			string text2 = "";
			if (this.grid[y, x].Value != null)
			{
				text = this.grid[y, x].Value.ToString();
			}
			if (script == null)
			{
				if (this.grid[0, x].Tag != null)
				{
					script = this.grid[0, x].Tag.ToString();
				}
				else
				{
					script = "";
				}
			}
			b = "";
			text2 = script;
			if (script.Length >= 2 && script[1] == '?')
			{
				text2 = script.Substring(2, script.Length - 2);
				b = script[0].ToString();
			}
			// The background is reset first so a duplicate mark from an earlier check does not
			// remain once the value becomes unique.
			this.SetCellBack(y, x, backType.无);
			if (!TextYZ.YZ(text, text2))
			{
				// A failed TextYZ.YZ check turns the font red and skips the uniqueness test.
				this.SetCellFont(y, x, true);
				return;
			}
			if (b == "唯")
			{
				// With two arguments this call binds to the overload without the optional
				// parameter, so it counts matches without changing any row header fonts.
				List<int> list = this.FindRow(text, this.grid[0, x].Value.ToString());
				if (list.Count > 1)
				{
					this.SetCellBack(y, x, backType.浅红背景);
					return;
				}
			}
			this.SetCellFont(y, x, false);
		}
		private void 检查器ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Re-checks and redraws the column only when the dialog reports isOK.
			CheckGZForm checkGZForm = new CheckGZForm(this.selHeader);
			checkGZForm.ShowDialog();
			if (checkGZForm.isOK)
			{
				this.UpCheckZD(this.poi.Column);
				this.UpView();
			}
		}
		public event TableBrow.HeadClick2 EventHeadTop;
		/// <summary>
		/// A left-click raises EventHeadTop. A right-click remembers the header and opens the menu
		/// 15 pixels below the mouse.
		/// </summary>
		private void headEventTop_MouseDown(object sender, MouseEventArgs e)
		{
			CellContext cellContext = (CellContext)sender;
			this.poi = cellContext.Position;
			ColumnHeader columnHeader = cellContext.Cell as ColumnHeader;
			if (e.Button == MouseButtons.Left && this.EventHeadTop != null)
			{
				this.EventHeadTop(columnHeader);
			}
			if (e.Button == MouseButtons.Right)
			{
				if (!this.禁用检查)
				{
					this.selHeader = columnHeader;
					this.menu1.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
				}
			}
		}
		public event TableBrow.HeadClick EventHeadClick;
		/// <summary>
		/// Row headers only pass left-clicks on through EventHeadClick.
		/// </summary>
		private void headEvent_MouseDown(object sender, MouseEventArgs e)
		{
			CellContext cellContext = (CellContext)sender;
			SourceGrid.Cells.Header header = cellContext.Cell as SourceGrid.Cells.Header;
			if (e.Button == MouseButtons.Left && this.EventHeadClick != null)
			{
				this.EventHeadClick(header);
			}
		}
		public List<string> GetZDList()
		{
			List<string> list = new List<string>();
			for (int i = 1; i < this.grid.ColumnsCount; i++)
			{
				list.Add(this.grid[0, i].Value.ToString());
			}
			return list;
		}
		/// <summary>
		/// Returns the first grid column whose header text equals name, or -1 when none does.
		/// </summary>
		public int ZDNameToP(string name)
		{
			for (int num = 1; num < this.grid.ColumnsCount; num++)
			{
				if (this.grid[0, num].Value.ToString() == name)
				{
					return num;
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns an empty string both for an unknown column and for a cell with no value.
		/// </summary>
		public string GetValue(string name, int y)
		{
			int num = this.ZDNameToP(name);
			if (num == -1)
			{
				return "";
			}
			if (this.grid[y, num].Value == null)
			{
				return "";
			}
			return this.grid[y, num].Value.ToString();
		}
		public List<string> GetColTexts(string name)
		{
			List<string> list = new List<string>();
			for (int i = 1; i < this.grid.RowsCount; i++)
			{
				list.Add(this.GetValue(name, i));
			}
			return list;
		}
		/// <summary>
		/// Clears the red font on every row header. When key occurs in more than one row, each of
		/// those row headers turns red, and with isBack their rows also get a light red background.
		/// </summary>
		public List<int> FindRow(string key, string ZDName, bool isBack = false)
		{
			List<int> list = new List<int>();
			int num = this.ZDNameToP(ZDName);
			for (int i = 1; i < this.grid.RowsCount; i++)
			{
				if (this.grid[i, num].Value.ToString() == key)
				{
					list.Add(i);
				}
				this.SetCellFont(i, 0, false);
			}
			if (list.Count > 1)
			{
				foreach (int num2 in list)
				{
					this.SetCellFont(num2, 0, true);
					if (isBack)
					{
						this.SetRowBack(num2, backType.浅红背景);
					}
				}
			}
			return list;
		}
		public List<int> FindRow(string key, string ZDName)
		{
			List<int> list = new List<int>();
			int num = this.ZDNameToP(ZDName);
			for (int i = 1; i < this.grid.RowsCount; i++)
			{
				string b = "";
				if (this.grid[i, num].Value != null)
				{
					b = this.grid[i, num].Value.ToString();
				}
				if (b == key)
				{
					list.Add(i);
				}
			}
			return list;
		}
		/// <summary>
		/// Marks rows whose value in the column matches none of the strings in bh: their row header
		/// turns red, with isBack the row turns light yellow, and the row index is returned. With
		/// isUpAll, matching rows get their red row header cleared.
		/// </summary>
		public List<int> FindVoid(string ZDname, List<string> bh, bool isUpAll = false, bool isBack = false)
		{
			List<int> list = new List<int>();
			int num = this.ZDNameToP(ZDname);
			for (int i = 1; i < this.grid.RowsCount; i++)
			{
				bool flag = false;
				foreach (string b in bh)
				{
					string text = "";
					if (this.grid[i, num].Value != null)
					{
						text = this.grid[i, num].Value.ToString();
					}
					if (b == text)
					{
						flag = true;
					}
				}
				if (!flag)
				{
					this.SetCellFont(i, 0, true);
					if (isBack)
					{
						this.SetRowBack(i, backType.浅黄背景);
					}
					list.Add(i);
				}
				else if (isUpAll)
				{
					this.SetCellFont(i, 0, false);
				}
			}
			return list;
		}
		/// <summary>
		/// For each row, index ends up as the last position in bh that equals the row's value in
		/// ZDname. If bh is ["a","b"], b2 is ["x","y"] and a row has "b", then a value other than
		/// "y" in name2 adds the row to the result. If the value is "y" but gx[1] is not "√", the
		/// row goes into gxerror instead.
		/// </summary>
		public List<int> FindVoid2(string ZDname, List<string> bh, List<string> b2, List<string> gx, string name2, ref List<int> gxerror)
		{
			List<int> list = new List<int>();
			int num = this.ZDNameToP(ZDname);
			int num2 = this.ZDNameToP(name2);
			for (int i = 1; i < this.grid.RowsCount; i++)
			{
				bool flag = false;
				int index = -1;
				for (int j = 0; j < bh.Count; j++)
				{
					string a = bh[j];
					string b = "";
					if (this.grid[i, num].Value != null)
					{
						b = this.grid[i, num].Value.ToString();
					}
					if (a == b)
					{
						index = j;
						flag = true;
					}
				}
				if (flag)
				{
					string text = "";
					if (this.grid[i, num2].Value != null)
					{
						text = this.grid[i, num2].Value.ToString();
					}
					if (b2[index] != text)
					{
						list.Add(i);
					}
					else if (gx[index] != "√")
					{
						gxerror.Add(i);
					}
				}
			}
			return list;
		}
		/// <summary>
		/// Visits every cell except the header row, including the row headers in column 0, and
		/// applies each cell's ColorConfig.
		/// </summary>
		public void UpView()
		{
			for (int i = 1; i < this.grid.RowsCount; i++)
			{
				for (int j = 0; j < this.grid.ColumnsCount; j++)
				{
					bool isHeader = j == 0;
					ICell cell = this.grid[i, j];
					ColorConfig colorConfig = cell.Tag as ColorConfig;
					if (colorConfig != null)
					{
						colorConfig.SetCellView(cell, isHeader);
					}
				}
			}
			this.grid.Refresh();
		}
		/// <summary>
		/// Row 0 and out-of-range rows are ignored. Column 0 is skipped, so the row header keeps
		/// its own colour.
		/// </summary>
		public void SetRowBack(int y, backType b)
		{
			if (y <= 0)
			{
				return;
			}
			if (y < this.grid.RowsCount)
			{
				for (int i = 1; i < this.grid.ColumnsCount; i++)
				{
					SourceGrid.Cells.Cell cell = this.grid[y, i] as SourceGrid.Cells.Cell;
					ColorConfig colorConfig = cell.Tag as ColorConfig;
					colorConfig.backType = b;
				}
			}
		}
		public void SetRowFont(int y, bool isRed)
		{
			if (y <= 0)
			{
				return;
			}
			if (y < this.grid.RowsCount)
			{
				for (int i = 1; i < this.grid.ColumnsCount; i++)
				{
					SourceGrid.Cells.Cell cell = this.grid[y, i] as SourceGrid.Cells.Cell;
					ColorConfig colorConfig = cell.Tag as ColorConfig;
					colorConfig.isRed = isRed;
				}
			}
		}
		/// <summary>
		/// Only changes the stored config; the change shows after UpView.
		/// </summary>
		public void SetCellBack(int y, int x, backType b)
		{
			SourceGrid.Cells.Cell cell = this.grid[y, x] as SourceGrid.Cells.Cell;
			ColorConfig colorConfig = cell.Tag as ColorConfig;
			colorConfig.backType = b;
		}
		public void SetCellFont(int y, int x, bool isRed)
		{
			SourceGrid.Cells.Cell cell = this.grid[y, x] as SourceGrid.Cells.Cell;
			ColorConfig colorConfig = cell.Tag as ColorConfig;
			colorConfig.isRed = isRed;
		}
		/// <summary>
		/// Disposes the container that owns the context menu.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the grid and its one-item menu. init later overrides the row selection mode set
		/// here with column selection.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.grid = new SourceGrid.Grid();
			this.menu1 = new ContextMenuStrip(this.components);
			this.检查器ToolStripMenuItem = new ToolStripMenuItem();
			this.menu1.SuspendLayout();
			this.SuspendLayout();
			this.grid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.grid.BackColor = System.Drawing.Color.White;
			this.grid.EnableSort = true;
			this.grid.Location = new System.Drawing.Point(1, 1);
			this.grid.Name = "";
			this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.grid.Size = new Size(623, 480);
			this.grid.TabIndex = 1;
			this.grid.TabStop = true;
			this.grid.ToolTipText = "";
			this.menu1.Items.AddRange(new ToolStripItem[]
			{
				this.检查器ToolStripMenuItem
			});
			this.menu1.Name = "menu1";
			this.menu1.Size = new Size(149, 26);
			this.检查器ToolStripMenuItem.Name = "检查器ToolStripMenuItem";
			this.检查器ToolStripMenuItem.Size = new Size(148, 22);
			this.检查器ToolStripMenuItem.Text = "设置检查(&X)";
			this.检查器ToolStripMenuItem.Click += new EventHandler(this.检查器ToolStripMenuItem_Click);
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightGray;
			this.Controls.Add(this.grid);
			this.Name = "TableBrow";
			this.Size = new Size(625, 482);
			this.menu1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
