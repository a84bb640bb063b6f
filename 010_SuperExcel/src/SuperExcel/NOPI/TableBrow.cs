/*
 * TableBrow is a WinForms user control that shows a DataTable in a SourceGrid grid. Row 0 holds
 * the column headers, column 0 holds the row-number headers, and grid cell (r, c) mirrors table
 * row r-1, column c-1. init builds the grid. Each column header's Tag can hold a check script, and
 * each data cell and row header carries a ColorConfig in its Tag with isRed and backType flags.
 * The check and find methods only set those flags; UpView then applies them to every cell, so it
 * has to run afterwards. Finished edits run the checks and are written back to tab.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;

namespace SuperExcel.NOPI
{
    /// <summary>
    /// 表格浏览器
    /// </summary>  
    public partial class TableBrow : UserControl
    {
        /// <summary>
        /// 单元格背景类型
        /// </summary>
        public enum backType
        {
            /// <summary>
            /// 无 clears a mark and is set by UpCheckCell before each verdict. FindVoid uses 浅黄背景
            /// for rows with no match, and blank failing cells get it too. FindRow and the
            /// duplicate check use 浅红背景.
            /// </summary>
            无,
            浅黄背景,
            浅红背景,
        }
        /// <summary>
        /// HeadClick delivers a left-clicked row header to EventHeadClick. HeadClick2 delivers a
        /// left-clicked column header to EventHeadTop.
        /// </summary>
        public delegate void HeadClick(SourceGrid.Cells.Header header);
        public delegate void HeadClick2(SourceGrid.Cells.ColumnHeader header);
        /// <summary>
        /// Set by init even when the argument is null. Most readers below index it without a null
        /// check, so init must first run with a real table.
        /// </summary>
        public DataTable tab;

        public delegate void EditOkFun();
        /// <summary>
        /// Called first in comboType_EditExit on every validated edit, before any check, even when
        /// 禁用自动检查 is set.
        /// </summary>
        public EditOkFun editFun;

        /// <summary>
        /// 列标题单击事件
        /// </summary>
        public event HeadClick2 EventHeadTop;
        /// <summary>
        /// Column header last right-clicked, recorded only while 禁用检查 is false; the context menu
        /// passes it to CheckGZForm.
        /// </summary>
        public SourceGrid.Cells.ColumnHeader selHeader;

        /// <summary>
        /// 行标题单击事件
        /// </summary>
        public event HeadClick EventHeadClick;
        /// <summary>
        /// Grid position of the column header last pressed or hovered. Both header mouse handlers
        /// overwrite it, and the menu handler rechecks poi.Column.
        /// </summary>
        public SourceGrid.Position poi;

        /// <summary>
        /// When true, the right-click menu and the header tooltip are not shown.
        /// </summary>
        public bool 禁用检查;
        /// <summary>
        /// When true, comboType_EditExit returns right after editFun, so it runs no checks and does
        /// not copy the edited value into tab.
        /// </summary>
        public bool 禁用自动检查;

        public TableBrow()
        {
            // Creates grid and the context menu; grid is null until this runs.
            InitializeComponent();
        }

        //表格初始化
        public void init(DataTable tab)
        {
            // The table is kept even when it is null, so later calls see that null.
            this.tab = tab;
            if (tab == null)
                return;

            //标准函数
            {
                this.grid.BorderStyle = BorderStyle.FixedSingle;

                //设置表格大小
                grid.Redim(0, 0);
                // The Redim(0, 0) just before drops old cells, so a second init starts empty. The
                // extra row and column hold headers: a 5-row, 3-column table gives a 6 x 4 grid.
                grid.Redim(tab.Rows.Count + 1, tab.Columns.Count + 1);
                // One fixed row and one fixed column keep the headers in place while scrolling.
                grid.FixedRows = 1;
                grid.FixedColumns = 1;
                grid.SelectionMode = SourceGrid.GridSelectionMode.Row;

                this.grid.Font = new System.Drawing.Font("宋体", 9);

                // One shared controller for all column headers: MouseDown goes to headClick and
                // MouseEnter goes to headMouseEnter.
                SourceGrid.Cells.Controllers.CustomEvents contexMenu = new CustomEvents();
                contexMenu.MouseDown += headClick;
                contexMenu.MouseEnter += headMouseEnter;

                // Index j matches table column j; a null entry means that column has no code list
                // and uses the shared text editor.
                List<SourceGrid.Cells.Editors.ComboBox> editors = new List<SourceGrid.Cells.Editors.ComboBox>();

                //标题
                {
                    {
                        //控件左上行标题
                        grid[0, 0] = new SourceGrid.Cells.ColumnHeader("↓ 标记");
                    }

                    for (int i = 0; i < tab.Columns.Count; i++)
                    {
                        grid[0, i + 1] = new SourceGrid.Cells.ColumnHeader(tab.Columns[i].ColumnName);
                        grid[0, i + 1].Controller.AddController(contexMenu);

                        //设置双击激活编辑器
                        {
                            // The code list is looked up by column name; when one exists, its
                            // Names become the combo box choices.
                            BaseList BaseList = NationalStandardCodes.GetListForZDname(tab.Columns[i].ColumnName);
                            if (BaseList != null)
                            {
                                SourceGrid.Cells.Editors.ComboBox comboType = new SourceGrid.Cells.Editors.ComboBox(typeof(string));
                                comboType.StandardValues = BaseList.Names;
                                // Editing starts on F2, double click, any key or focus.
                                comboType.EditableMode = (EditableMode.F2Key | EditableMode.DoubleClick | EditableMode.AnyKey | EditableMode.Focus);
                                // Validated routes finished edits to comboType_EditExit, which
                                // checks the cell and writes it back to tab.
                                comboType.Validated += comboType_EditExit;
                                editors.Add(comboType);
                            }
                            else
                            {
                                editors.Add(null);
                            }
                        }
                    }

                    // A single text editor instance serves every column without a code list and
                    // uses the same handler.
                    SourceGrid.Cells.Editors.TextBox textEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                    textEditor.Validated += comboType_EditExit;

                    // Row headers get their own controller, so a left press there raises
                    // EventHeadClick through rowHeadClick.
                    SourceGrid.Cells.Controllers.CustomEvents rowEvents = new CustomEvents();
                    rowEvents.MouseDown += rowHeadClick;

                    //表格数据
                    for (int i = 0; i < tab.Rows.Count; i++)
                    {
                        //行标题
                        grid[1 + i, 0] = new SourceGrid.Cells.Header(i + 1);
                        // The row header also gets a ColorConfig, so checks can mark the row by
                        // setting column 0, for example SetCellFont(i, 0, true).
                        grid[1 + i, 0].Tag = new ColorConfig();
                        grid[1 + i, 0].Controller.AddController(rowEvents);

                        for (int j = 0; j < tab.Columns.Count; j++)
                        {
                            // The column's code list, or else the text box, edits the cell.
                            Cell c = new Cell(tab.Rows[i][j].ToString(), (SourceGrid.Cells.Editors.EditorBase)editors[j] ?? textEditor);
                            // Every data cell needs its own ColorConfig: SetCellFont, SetCellBack
                            // and SetRowBack cast Tag directly and would fail on a cell without
                            // one.
                            c.Tag = new ColorConfig();
                            grid[i + 1, 1 + j] = c;
                        }
                    }

                    // Only the header row and at most the first ten data rows are measured. For
                    // 250 rows the range covers rows 0 to 10, so longer values further down do not
                    // widen their columns.
                    int pageCount = grid.RowsCount - 1;
                    if (pageCount > 10)
                        pageCount = 10;

                    // The Range bounds are inclusive: rows 0..pageCount and all columns, including
                    // the row-header column.
                    SourceGrid.Range range = new Range(0, 0, pageCount, grid.Columns.Count - 1);
                    grid.AutoSizeCells(range);

                    // Scroll bars are recalculated after the cell sizes change.
                    grid.RecalcCustomScrollBars();
                }
            }
        }

        /// <summary>
        /// 取得字段名的全部值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetColTexts(string name, bool isReadDataTable = true)
        {
            // Returns one string per data row in row order; index k belongs to grid row k+1.
            List<string> result = new List<string>();

            // True reads tab, which holds values written back after validation. False reads the
            // grid cells, which hold what is displayed now.
            if (isReadDataTable)
            {
                for (int i = 0; i < tab.Rows.Count; i++)
                {
                    result.Add(tab.Rows[i][name].ToString());
                }
            }
            else
            {
                // The grid branch finds the column by exact header text; null cells become "", so
                // the list length always equals the data row count.
                int col = ZDNameToP(name);
                for (int y = 0; y < grid.RowsCount - 1; y++)
                {
                    if (grid[1 + y, col].Value != null)
                        result.Add(grid[1 + y, col].Value.ToString());
                    else
                        result.Add("");
                }
            }

            CoreSYS.OsHelper.DoEventsGo();
            return result;
        }

        /// <summary>
        /// 读取字段名列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetZDNames(bool isZKH = false)
        {
            // Field names in tab column order. With isZKH each is wrapped, so 名称 becomes [名称].
            List<string> zds = new List<string>();

            foreach (DataColumn item in tab.Columns)
            {
                string zd = item.ColumnName;
                if (isZKH)
                    zd = "[" + zd + "]";

                zds.Add(zd);
            }

            return zds;
        }
        /// <summary>
        /// 创建对象：这行数据是 字典项
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public CoreSYS2.LabNode CreateLab(int p, System.Collections.Generic.List<string> zds = null)
        {
            // With no list given, all table columns are used, without brackets.
            if (zds == null)
                zds = GetZDNames(false);

            // p is a 0-based table row, not a grid row. One DatLab is added per field with that
            // row's text and false as the third argument.
            CoreSYS2.LabNode labs = new CoreSYS2.LabNode();
            foreach (string zd in zds)
            {
                string text = tab.Rows[p][zd].ToString();
                labs.dats.Add(new CoreSYS2.DatLab(zd, text, false));
            }
            return labs;
        }

        /// <summary>
        /// 取得字段名的全部值,使用到脚本
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isReadDataTable"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetColTextsForScript(string name, bool isReadDataTable = false)
        {
            List<string> result = new List<string>();

            // The field list is built once and reused for every row's CreateLab.
            List<string> zds = GetZDNames(false);

            if (isReadDataTable)
            {
                for (int i = 0; i < tab.Rows.Count; i++)
                {
                    CoreSYS2.LabNode labs = CreateLab(i, zds);

                    // name is passed as RunScript's first argument rather than being used to look
                    // up a column, so each row's entry is that call's result.
                    result.Add(labs.RunScript(name, "", true, "Trim"));

                }
            }
            else
            {
                // The grid branch runs no script; it returns the raw cell texts, just as
                // GetColTexts does.
                int col = ZDNameToP(name);
                for (int y = 0; y < grid.RowsCount - 1; y++)
                {
                    if (grid[1 + y, col].Value != null)
                        result.Add(grid[1 + y, col].Value.ToString());
                    else
                        result.Add("");
                }
            }

            CoreSYS.OsHelper.DoEventsGo();
            return result;
        }

        /// <summary>
        /// 寻找相同
        /// </summary>
        /// <param name="key"></param>
        /// <param name="ZDName"></param>
        /// <returns></returns>
        public List<int> FindRow(string key, string ZDName, System.Collections.Generic.List<string> Cols, bool isBack = false)
        {
            // Cols is indexed by data row; the returned numbers are grid rows (y+1). ZDName is not
            // read here.
            List<int> rows = new List<int>();

            for (int y = 0; y < Cols.Count; y++)
            {
                if (Cols[y] == key)
                {
                    rows.Add(y + 1);

                }

                // Every row header is first set to not-red, which clears marks from a previous
                // call. Backgrounds are not reset.
                SetCellFont(y + 1, 0, false);
            }

            // Marks appear only when key occurs more than once. If key is in rows 2 and 5, both
            // headers go red (and 浅红背景 with isBack). A single match is returned but left unmarked.
            if (rows.Count > 1)
            {
                foreach (var item in rows)
                {
                    SetCellFont(item, 0, true);
                    if (isBack)
                        SetRowBack(item, backType.浅红背景);
                }
            }

            return rows;
        }

        public List<int> FindRow2(string key, string ZDName, bool all = true)
        {
            // Reads tab directly and marks nothing. With all false, it stops at the second match
            // and returns those two rows, which is enough to show a duplicate.
            List<int> rows = new List<int>();

            for (int y = 0; y < tab.Rows.Count; y++)
            {
                if (tab.Rows[y][ZDName].ToString() == key)
                {
                    rows.Add(y + 1);
                    if (!all)
                    {
                        if (rows.Count > 1)
                        {
                            return rows;
                        }
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// 寻找表格文本，在参考文本中找不到的值
        /// </summary>
        /// <param name="zdnameTexts"></param>
        /// <param name="bh"></param>
        /// <param name="isUpAll">是否更新所有格式</param>
        /// <param name="isBack"></param>
        /// <returns>找不到的行</returns>
        public List<int> FindVoid(System.Collections.Generic.List<string> zdnameTexts, List<string> bh, bool isUpAll = false, bool isBack = false)
        {
            // zdnameTexts must have an entry for each data row, at index i-1. Rows whose text is
            // not in bh get a red header, optionally 浅黄背景, and are returned.
            List<int> rows = new List<int>();

            for (int i = 1; i < grid.RowsCount; i++)
            {
                bool isfind = false;
                // Each row does a linear search of bh. An empty bh leaves every row unfound, so
                // every row is marked.
                foreach (string b in bh)
                {
                    string a = zdnameTexts[i - 1];

                    if (b == a)
                    {
                        isfind = true;
                        break;
                    }
                }

                if (!isfind)
                {
                    SetCellFont(i, 0, true);

                    if (isBack)
                    {
                        SetRowBack(i, backType.浅黄背景);
                    }

                    rows.Add(i);
                }
                else
                {
                    // Without isUpAll, found rows keep any red header from an earlier call.
                    if (isUpAll)
                        SetCellFont(i, 0, false);
                }
            }

            return rows;

        }

        /// <summary>
        /// 寻找表格文本，在参考文本中找不到的值
        /// </summary>
        /// <param name="ZDname">当前表格的字段名</param>
        /// <param name="bh">参考文本</param>
        /// <param name="isUpAll">是否更新所有格式</param>
        /// <param name="isBack"></param>
        /// <returns>找不到的行</returns>
        public List<int> FindVoid(string ZDname, List<string> bh, bool isUpAll = false, bool isBack = false)
        {
            List<int> rows = new List<int>();

            // Same marking as the list overload, but the texts come from tab by column name.
            int col = ZDNameToP(ZDname);
            //读取文本，可能不是实时
            List<string> cols = GetColTexts(ZDname, true);

            for (int i = 1; i < grid.RowsCount; i++)
            {
                bool isfind = false;
                foreach (string b in bh)
                {
                    string a = cols[i - 1];

                    if (b == a)
                    {
                        isfind = true;
                        break;
                    }
                }

                if (!isfind)
                {
                    SetCellFont(i, 0, true);

                    if (isBack)
                    {
                        SetRowBack(i, backType.浅黄背景);
                    }

                    rows.Add(i);
                }
                else
                {
                    if (isUpAll)
                        SetCellFont(i, 0, false);
                }
            }

            return rows;

        }

        /// <summary>
        /// 寻找表格文本，在参考文本中找不到的值,用到脚本
        /// </summary>
        /// <param name="ZDname"></param>
        /// <param name="bh"></param>
        /// <param name="isUpAll"></param>
        /// <param name="isBack"></param>
        /// <returns></returns>
        public List<int> FindVoidForScript(string ZDname, List<string> bh, bool isUpAll = false, bool isBack = false)
        {
            // Same as FindVoid by name, but each row is compared using the value
            // GetColTextsForScript produces, one per table row.
            List<int> rows = new List<int>();

            int col = ZDNameToP(ZDname);
            //读取文本，可能不是实时
            List<string> cols = GetColTextsForScript(ZDname, true);

            for (int i = 1; i < grid.RowsCount; i++)
            {
                bool isfind = false;
                foreach (string b in bh)
                {
                    string a = cols[i - 1];

                    if (b == a)
                    {
                        isfind = true;
                        break;
                    }
                }

                if (!isfind)
                {
                    SetCellFont(i, 0, true);

                    if (isBack)
                    {
                        SetRowBack(i, backType.浅黄背景);
                    }

                    rows.Add(i);
                }
                else
                {
                    if (isUpAll)
                        SetCellFont(i, 0, false);
                }
            }

            return rows;

        }

        /// <summary>
        /// 寻找表格文本，在参考文本中找不到的值
        /// </summary>
        /// <param name="ZDname">当前表格的字段名</param>
        /// <param name="bh"></param>
        /// <param name="b2"></param>
        /// <param name="gx"></param>
        /// <param name="name2"></param>
        /// <param name="gxerror"></param>
        /// <returns>找不到的行</returns>
        public List<int> FindVoid2(string ZDname, List<string> bh, List<string> b2, List<string> gx, string name2, ref List<int> gxerror)
        {
            // bh, b2 and gx are parallel lists. For rows whose ZDname value is in bh, name2's
            // value is compared with b2 at that index. A mismatch means the row is returned; a
            // match with a gx entry other than "无" means the row is appended to gxerror, which is
            // never cleared. Rows not in bh go to neither list.
            List<int> rows = new List<int>();

            List<string> cols = GetColTexts(ZDname, true);
            List<string> cols2 = GetColTexts(name2, true);

            for (int i = 1; i < grid.RowsCount; i++)
            {
                bool isfind = false;
                int pos = -1;

                // The loop does not break, so pos ends at the last matching index. With bh = [A,
                // B, A] and a value of A, pos is 2.
                for (int j = 0; j < bh.Count; j++)
                {
                    string b = bh[j];
                    string a = cols[i - 1];

                    if (b == a)//字典的值匹配
                    {
                        pos = j;
                        isfind = true;
                    }
                }

                if (isfind)//匹配
                {
                    string c = cols2[i - 1];
                    if (b2[pos] != c)
                    {
                        rows.Add(i);
                    }
                    else if (gx[pos] != "无")
                    {
                        gxerror.Add(i);

                    }
                }
            }

            return rows;
        }

        public void UpView()
        {
            // Starts at row 1, so the column header row is never styled here. Column 0 passes
            // isRed true to SetCellView and data columns pass false. Cells without a ColorConfig
            // are skipped.
            for (int y = 1; y < grid.RowsCount; y++)
            {
                for (int x = 0; x < grid.ColumnsCount; x++)
                {
                    bool isRed = false;
                    if (x == 0)
                        isRed = true;

                    SourceGrid.Cells.ICell c = grid[y, x];

                    ColorConfig cc = c.Tag as ColorConfig;
                    if (cc == null)
                        continue;

                    cc.SetCellView(c, isRed);
                }
            }

            // Repaints the grid after the new views are applied.
            grid.Refresh();
        }
        /// <summary>
        /// 设置行背景
        /// </summary>
        /// <param name="y"></param>
        /// <param name="b"></param>
        public void SetRowBack(int y, backType b)
        {
            // Rows at or below 0, or past the last row, are ignored. Columns start at 1, so the
            // row header keeps its look. Only the flag is set; UpView shows it.
            if (y > 0)
            {
                if (y >= grid.RowsCount)
                {
                    return;
                }

                for (int i = 1; i < grid.ColumnsCount; i++)
                {
                    ((this.grid[y, i] as Cell).Tag as ColorConfig).backType = b;
                }
            }
        }

        /// <summary>
        /// A red request on an empty cell becomes a yellow background instead. For cells "abc" and
        /// "", the first gets isRed true; the second gets 浅黄背景 with isRed false.
        /// </summary>
        public void SetRowFont(int y, bool isRed)
        {
            if (y <= 0)
                return;

            if (y >= grid.RowsCount)
                return;

            for (int x = 1; x < grid.ColumnsCount; x++)
            {
                SourceGrid.Cells.Cell c = this.grid[y, x] as Cell;
                ColorConfig cc = c.Tag as ColorConfig;
                cc.isRed = isRed;

                if (isRed)
                {
                    if (c.Value == null || c.Value.ToString() == "")
                    {
                        cc.backType = backType.浅黄背景;
                        cc.isRed = false;
                    }
                }
            }
        }

        /// <summary>
        /// No bounds check here; the cell must be a Cell whose Tag is a ColorConfig.
        /// </summary>
        public void SetCellBack(int y, int x, backType b)
        {
            ((this.grid[y, x] as Cell).Tag as ColorConfig).backType = b;

        }

        public void SetCellValue(int y, int x, string text)
        {
            // Only the grid cell is assigned; tab is not changed here.
            SourceGrid.Cells.Cell c = this.grid[y, x] as Cell;
            try
            {
                c.Value = text;
            }
            catch (Exception)
            {
                c.Value = text;
            }
        }

        public void SetCellFont(int y, int x, bool isRed)
        {
            // Only the flag changes, and x = 0 marks the row header. Call UpView to show it.
            ColorConfig cc = (this.grid[y, x] as Cell).Tag as ColorConfig;
            cc.isRed = isRed;
        }

        #region Designer

        /// <summary>
        /// The grid is anchored on all four sides and sortable. Its SelectionMode of Cell is
        /// replaced by Row in init. The context menu is not attached to any control; headClick
        /// shows it by hand.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid = new SourceGrid.Grid();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.EnableSort = true;
            this.grid.Location = new System.Drawing.Point(1, 1);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grid.Size = new System.Drawing.Size(623, 480);
            this.grid.TabIndex = 1;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkFileToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(149, 26);
            // 
            // checkFileToolStripMenuItem
            // 
            this.checkFileToolStripMenuItem.Name = "checkFileToolStripMenuItem";
            this.checkFileToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.checkFileToolStripMenuItem.Text = "更散合规要求";
            this.checkFileToolStripMenuItem.Click += new System.EventHandler(this.checkFileToolStripMenuItem_Click);
            // 
            // TableBrow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.grid);
            this.Name = "TableBrow";
            this.Size = new System.Drawing.Size(625, 482);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Disposes the designer container when disposing is true, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event

        /// <summary>
        /// Handles Validated from both the combo editors and the text editor.
        /// </summary>
        private void comboType_EditExit(object sender, CellContextEventArgs e)
        {
            if (editFun != null)
                editFun();

            if (禁用自动检查)
                return;

            // This is the grid position, so the data lives at tab row row-1, column col-1.
            int row = e.CellContext.Position.Row;
            int col = e.CellContext.Position.Column;

            string script = "";
            if (grid[0, col].Tag != null)
            {
                script = grid[0, col].Tag.ToString();
            }

            // A header script starting with "重复" rechecks the whole column, since duplicates
            // depend on every row; then UpView redraws all cells.
            if (script.Length >= 2 && script.Substring(0, 2) == "重复")
            {
                //整列检查
                UpCheckZD(col);
                UpView();
            }
            else
            {
                // Otherwise only this cell is checked. ColTexts is null here, so its text is read
                // from the grid cell.
                UpCheckCell(row, col, script, null);

                SourceGrid.Cells.ICell cell = e.CellContext.Cell as SourceGrid.Cells.ICell;
                //清理背景色标记
                ColorConfig cc = cell.Tag as ColorConfig;
                if (cc != null)
                {
                    // Only this cell's view is updated from its flags; other cells wait for the
                    // next UpView.
                    cc.SetCellView(cell, false);
                }
            }

            SourceGrid.Cells.ICell c = e.CellContext.Cell as SourceGrid.Cells.ICell;
            // A null value is not written back, and tab keeps its old value.
            if (c.Value == null)
                return;

            tab.Rows[e.CellContext.Position.Row - 1][e.CellContext.Position.Column - 1].ToString();
            // Grid row r maps to tab row r-1, and column c maps to tab column c-1.
            tab.Rows[e.CellContext.Position.Row - 1][e.CellContext.Position.Column - 1] = c.Value.ToString();
        }

        /// <summary>
        /// 设置zd字段的校验脚本
        /// </summary>
        /// <param name="name"></param>
        /// <param name="script"></param>
        public void SetZDCheckScript(string name, string script)
        {
            // Every header whose text equals name gets the script, including duplicate names. An
            // unknown name changes nothing.
            int col = 1;
            while (col < grid.ColumnsCount)
            {
                if (grid[0, col].Value != null && grid[0, col].Value.ToString() == name)
                {
                    grid[0, col].Tag = script;
                }
                col++;

            }
        }

        /// <summary>
        /// 传参设置zd字段的校验脚本
        /// </summary>
        /// <param name="scrs"></param>
        public void SetZDCheckScriptPar(params string[] scrs)
        {
            // Positional: scrs[0] goes to data column 1. With 3 columns and 2 scripts, column 3
            // keeps its old Tag; extra scripts are ignored.
            int col = 1;
            while (col < grid.ColumnsCount)
            {
                int i = col - 1;
                if (i < scrs.Length)
                {
                    grid[0, col].Tag = scrs[i];
                }

                col++;

            }
        }

        /// <summary>
        /// 取得字段的校验脚本
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetZDCheckScriptForText()
        {
            // One entry per data column, in order: "name,script", or "" when there is no script.
            // Empty entries are skipped when fed back to SetZDCheckScriptForText.
            System.Collections.Generic.List<string> strs = new List<string>();
            for (int i = 1; i < grid.ColumnsCount; i++)
            {
                if (grid[0, i].Tag != null)
                {
                    strs.Add(grid[0, i].Value.ToString() + "," + grid[0, i].Tag.ToString());
                }
                else
                {
                    strs.Add("");
                }
            }
            return strs;
        }

        /// <summary>
        /// 字段的校验脚本字段逗号
        /// </summary>
        /// <returns></returns>
        public void SetZDCheckScriptForText(params string[] nameOrScr)
        {
            string[] strs = nameOrScr;

            for (int i = 0; i < strs.Length; i++)
            {
                var item = strs[i];
                // Entries with anything other than exactly two comma parts are skipped. "编号,a,b"
                // splits into 3 parts, so a script that contains a comma is never applied this
                // way.
                string[] ss = item.Split(',');
                if (ss.Length != 2)
                    continue;
                SetZDCheckScript(ss[0], ss[1]);
            }
        }

        /// <summary>
        /// 刷新检查状态
        /// </summary>
        public void UpCheckALL()
        {
            // Each data column is checked, then one UpView pass draws all the flags.
            for (int x = 1; x < grid.Columns.Count; x++)
            {
                //设置字段的检查值
                UpCheckZD(x);
            }

            UpView();
        }

        /// <summary>
        /// 刷新检查状态
        /// </summary>
        public void UpCheckZD(int x)
        {
            //得到字段的校验脚本
            string zdname = "";
            // zdname holds the column's check script, not its name; with no Tag it stays "".
            if (grid[0, x].Tag != null)
            {
                zdname = grid[0, x].Tag.ToString();
            }

            // Texts come from the grid (false), so current edits count, and the duplicate check in
            // UpCheckCell gets the whole column. The header Value must not be null.
            System.Collections.Generic.List<string> cols = GetColTexts(grid[0, x].Value.ToString(), false);

            //执行合规性校验
            for (int y = 1; y < grid.RowsCount; y++)
            {
                UpCheckCell(y, x, zdname, cols);
            }
        }

        /// <summary>
        /// 更新单元格检查
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        /// <param name="script"></param>
        public void UpCheckCell(int y, int x, string script, System.Collections.Generic.List<string> ColTexts)
        {

            // Only null falls back to the header Tag; an empty string is used as given.
            if (script == null)
            {
                script = "";
                if (grid[0, x].Tag != null)
                {
                    script = grid[0, x].Tag.ToString();
                }
            }

            string text = "";
            if (ColTexts != null)
            {
                // ColTexts is indexed by data row, so grid row y reads entry y-1.
                text = ColTexts[y - 1];
            }
            else if (grid[y, x].Value != null)
            {
                text = grid[y, x].Value.ToString();
            }

            // Columns with a code list skip the script. The text is red when NameFindCode returns
            // "", the background is reset, and the method returns.
            BaseList BaseList = NationalStandardCodes.GetListForZDname(grid[0, x].Value.ToString());
            if (BaseList != null)
            {
                if (BaseList.NameFindCode(text) == "")
                {
                    SetCellFont(y, x, true);
                }
                else
                {
                    SetCellFont(y, x, false);
                }

                SetCellBack(y, x, TableBrow.backType.无);
                return;
            }

            string error = "无";


            // A script of the form "X?rest" splits off its first character as the flag. "重?abc"
            // gives error 重 and script2 "abc"; without '?' at index 1 the whole script is used and
            // error stays 无.
            string script2 = script;
            if (script.Length >= 2)
            {
                if (script[1] == '?')
                {
                    script2 = script.Substring(2, script.Length - 2);
                    error = script[0].ToString();
                }
            }

            // The background is reset before the verdict so stale colors are cleared.
            SetCellBack(y, x, TableBrow.backType.无);

            // When TextYZ.YZ returns false, non-blank text turns red. Blank text gets 浅黄背景 and
            // keeps whatever red flag it had.
            if (!TextYZ.YZ(text, script2))
            {
                if (text.Trim() != "")
                { SetCellFont(y, x, true); }
                else
                {
                    SetCellBack(y, x, TableBrow.backType.浅黄背景);
                }
            }
            else
            {
                //检查重复
                if (error == "重")
                {
                    if (ColTexts.Where(t => t == text).Count() > 1)//如果发现是找到自己，要再找一个，if(count>1)表示找到重复
                    {
                        // This branch reads ColTexts, so it needs the column list UpCheckZD
                        // passes. For the column [A, B, A], rows 1 and 3 count 2 and get 浅红背景,
                        // while row 2 counts 1 and is cleared.
                        SetCellBack(y, x, TableBrow.backType.浅红背景);
                    }
                    else
                    {
                        SetCellFont(y, x, false);
                    }
                }
                else
                { SetCellFont(y, x, false); }
            }
        }

        /// <summary>
        /// 得到全部字段的配置
        /// </summary>
        /// <returns></returns>
        public List<string> GetZDList()
        {
            // Reads header texts from the grid and skips nulls, while GetZDNames reads tab's
            // column names.
            List<string> result = new List<string>();

            for (int x = 1; x < grid.Columns.Count; x++)
            {
                if (grid[0, x].Value != null)
                {
                    result.Add(grid[0, x].Value.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// 得到字段名——> 列号
        /// </summary>
        /// <param name="name"></param>
        /// <returns>未找到=-1</returns>
        public int ZDNameToP(string name)
        {
            // Scans from column 1 for the first header whose text matches exactly; returns -1 when
            // none does.
            int col = 1;
            while (col < grid.ColumnsCount)
            {
                if (grid[0, col].Value == null || grid[0, col].Value.ToString() != name)
                {

                }
                else
                {
                    break;
                }
                col++;

            }
            if (col < grid.ColumnsCount)
            {
                return col;
            }

            return -1;
        }

        /// <summary>
        /// 从表格中取值——用的表格直接读值，而不是从DataTable读！！！使用最新的值，但是必须要显示表格
        /// </summary>
        /// <param name="name"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public string GetValue(string name, int y)//y是记录的序号
        {
            // y is a grid row, where 1 is the first data row. Returns "" when the name is unknown
            // or the cell is null.
            int col = ZDNameToP(name);
            if ((col != -1) && (grid[y, col].Value != null))
            {
                return grid[y, col].Value.ToString();
            }
            return "";
        }



        private void rowHeadClick(object sender, MouseEventArgs e)
        {
            // Only the left button raises EventHeadClick; other buttons do nothing.
            SourceGrid.Cells.Header header = ((CellContext)sender).Cell as SourceGrid.Cells.Header;

            if (e.Button == MouseButtons.Left)
            {
                if (EventHeadClick != null)
                    EventHeadClick(header);
            }
        }

        #endregion

        /// <summary>
        /// 列标题鼠标按下
        /// </summary>
        private void headClick(object sender, MouseEventArgs e)
        {
            // poi is updated for any button before the checks below.
            SourceGrid.CellContext sce = (SourceGrid.CellContext)sender;
            poi = sce.Position;
            SourceGrid.Cells.ColumnHeader column = sce.Cell as SourceGrid.Cells.ColumnHeader;

            if (e.Button == MouseButtons.Left)
            {
                if (EventHeadTop != null)
                    EventHeadTop(column);
            }

            // The menu opens at the cursor in screen coordinates, 15 pixels lower.
            if (e.Button == MouseButtons.Right)
            {
                if (禁用检查)
                    return;

                selHeader = column;

                contextMenuStrip.Show(System.Windows.Forms.Control.MousePosition.X,
                    System.Windows.Forms.Control.MousePosition.Y + 15);
            }
        }

        /// <summary>
        /// 列标题鼠标进入，提示校验脚本
        /// </summary>
        private void headMouseEnter(object sender, EventArgs e)
        {
            if (禁用检查)
                return;

            SourceGrid.CellContext sce = (SourceGrid.CellContext)sender;
            poi = sce.Position;
            SourceGrid.Cells.ColumnHeader column = sce.Cell as SourceGrid.Cells.ColumnHeader;

            // The tooltip strips an "X?" prefix and adds a note for flag 重, so "重?abc" shows as
            // "abc (检查重复)". A header with no script shows nothing.
            string tip = "";
            if (column.Tag != null && column.Tag.ToString() != "")
            {
                string error = "无";
                string script = column.Tag.ToString();
                if (script.Length >= 2 && script[1] == '?')
                {
                    error = script[0].ToString();
                    script = script.Substring(2, script.Length - 2);
                }

                string note = "";
                if (error == "重")
                {
                    note = "(检查重复)";
                }

                tip = string.Format("{0} {1}", script, note);
            }

            System.Drawing.Rectangle rect = grid.PositionToRectangle(poi);
            // The tooltip is placed at the header cell's center, converted from grid coordinates
            // to screen coordinates.
            int x = rect.X + rect.Width / 2;
            int y = rect.Y + rect.Height / 2;
            System.Drawing.Point point = grid.PointToScreen(new System.Drawing.Point(x, y));

            // Exceptions from showing the tooltip are caught and ignored.
            try
            {
                if (tip.Trim() != "")
                {
                    CoreSYS.Steep.SteepShowXY(tip, point.X, point.Y);
                }
            }
            catch (Exception)
            {
            }
        }

        #region 逗号分割检查


        private void checkFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens CheckGZForm modally with selHeader. Only when it reports isOK is column
            // poi.Column rechecked and redrawn.
            CheckGZForm f = new CheckGZForm(selHeader);
            f.ShowDialog();
            if (f.isOK)
            {
                UpCheckZD(poi.Column);
                UpView();
            }
        }

        /// <summary>
        /// 单表视图的 合规性检查菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem checkFileToolStripMenuItem;

        /// <summary>
        /// 表格视图
        /// </summary>
        public SourceGrid.Grid grid;

        /// <summary>
        /// 右键弹出菜单
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;

        /// <summary>
        /// 窗体设计器对象
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
    }
}
