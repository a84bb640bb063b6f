/*
 * Keeps a read-only, row-selecting DataGridView hosted in a titled panel styled consistently, and
 * stores its column widths in a per-control XML file. init runs in a fixed order: it detaches the
 * width-saving handler, clears and styles the grid, lets a subclass add columns through initFun,
 * and applies the saved widths. Only after that does it re-attach the handler, so loading saved
 * widths is not written back as a user resize. SkyTitleCellConfig is read and saved by the
 * control's Name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CoreUI
{
    /// <summary>
    /// タイトル付きの表
    /// </summary>
    public class SkyTitleCell : SkyTitlePanel
    {
        /// <summary>
        /// Row count kept by RemoveMaxCol.
        /// </summary>
        public int maxCol = 1;
        public SkyGrid grid = null;
        public SkyTitleCellConfig config = null;
        /// <summary>
        /// While false, every selection change is cleared at once, so rows cannot be highlighted.
        /// </summary>
        public bool isOnSelect = false;

        public void RemoveMaxCol()
        {
            // Rows are trimmed only once they exceed twice maxCol. With maxCol 3, six rows stay
            // untouched, while seven rows give end 4 and leave three.
            if (grid.Rows.Count <= maxCol * 2)
                return;
            // Removes rows from the end until maxCol rows remain.
            int end = grid.Rows.Count - maxCol;
            for (int i = 0; i < end; i++)
            {
                grid.Rows.RemoveAt(grid.Rows.Count - 1);
            }
        }

        /// <summary>
        /// Builds a standalone text cell with its own colours, alignment and tag, ready to add to a
        /// row.
        /// </summary>
        public static DataGridViewTextBoxCell GetCell(string text, Color fontColor, Color backColor, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft, object tag = null)
        {
            DataGridViewTextBoxCell _cell = new DataGridViewTextBoxCell();
            _cell.Style.BackColor = backColor;
            _cell.Style.Alignment = alignment;
            _cell.Style.ForeColor = fontColor;
            _cell.Value = text;
            _cell.Tag = tag;
            return _cell;
        }
        /// <summary>
        /// Same as the overload above, but takes both colours from a CellColor value.
        /// </summary>
        public static DataGridViewTextBoxCell GetCell(string text, CellColor color, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft, object tag = null)
        {
            DataGridViewTextBoxCell _cell = new DataGridViewTextBoxCell();
            _cell.Style.BackColor = color.backColor;
            _cell.Style.Alignment = alignment;
            _cell.Style.ForeColor = color.fontColor;
            _cell.Value = text;
            _cell.Tag = tag;
            return _cell;
        }

        /// <summary>
        /// Header cells are drawn black with grey text, and sorting is turned off so clicking a
        /// header never reorders rows.
        /// </summary>
        public static DataGridViewTextBoxColumn Create列(string title, int width, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft)
        {
            DataGridViewTextBoxColumn _ret = new DataGridViewTextBoxColumn();
            _ret.HeaderCell.Style.BackColor = Color.FromArgb(0, 0, 0);
            _ret.HeaderCell.Style.ForeColor = Color.FromArgb(100, 100, 100);
            _ret.HeaderText = title;
            _ret.Width = width;
            _ret.HeaderCell.Style.Alignment = alignment;
            _ret.SortMode = DataGridViewColumnSortMode.NotSortable;
            return _ret;
        }

        /// <summary>
        /// Clears all columns, so callers must add columns after this call.
        /// </summary>
        public static void InitBase(DataGridView grid)
        {
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AllowUserToAddRows = false;
            grid.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            grid.AdvancedColumnHeadersBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            grid.AdvancedColumnHeadersBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;

            grid.BackgroundColor = Color.FromArgb(0, 0, 0);
            grid.AllowUserToResizeRows = false;
            int _clrBase = 35;
            grid.GridColor = Color.FromArgb(_clrBase, _clrBase, _clrBase);
            grid.RowHeadersVisible = false;
            grid.Columns.Clear();
            grid.BorderStyle = BorderStyle.None;
            grid.ShowCellToolTips = true;
            grid.ReadOnly = true;

        }
        /// <summary>
        /// Rows are removed before columns.
        /// </summary>
        public static void Clear(DataGridView grid)
        {
            grid.Rows.Clear();
            grid.Columns.Clear();
        }

        public void Clear()
        {
            Clear((DataGridView)grid);
        }
        public void init()
        {
            // Detaching first matters because the width changes made by initFun and UpConfigDat
            // would otherwise fire Grid_ColumnWidthChanged and overwrite the saved file.
            CanRegSave();
            Clear((DataGridView)grid);
            InitBase(grid);
            initFun();
            UpConfigDat();
            grid.SelectionChanged += Grid_SelectionChanged;
        }

        /// <summary>
        /// SelectionChanged の中身
        /// </summary>
        private void Grid_SelectionChanged(object sender, System.EventArgs e)
        {
            if (isOnSelect == false)
            {
                grid.ClearSelection();
            }
        }

        /// <summary>
        /// Hook for subclasses to add columns. It runs after base styling and before saved widths
        /// are applied.
        /// </summary>
        public virtual void initFun()
        {

        }
        /// <summary>
        /// Rewrites the whole width list from the current columns on any single resize, then saves
        /// it with the row header width.
        /// </summary>
        private void Grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (config == null) config = SkyTitleCellConfig.Read(this.Name);
            config.cellWidths = new List<int>();
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                config.cellWidths.Add(grid.Columns[i].Width);
            }
            config.RowHeadersWidth = grid.RowHeadersWidth;
            config.Save();
        }
        public void UpConfigDat()
        {
            if (config == null) config = SkyTitleCellConfig.Read(this.Name);
            if (config.cellWidths != null)
            {
                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    // Columns beyond the saved list keep whatever width initFun gave them.
                    if (i >= config.cellWidths.Count) continue;
                    grid.Columns[i].Width = config.cellWidths[i];
                }
                // A stored zero is treated as unset and leaves the current row header width.
                if (config.RowHeadersWidth != 0)
                    grid.RowHeadersWidth = config.RowHeadersWidth;
            }
            else
            {
                // With no saved widths, an empty list is written so the file exists for later
                // resizes.
                config.cellWidths = new List<int>();
                config.Save();
            }
            // Attaching only here means the widths applied above are not saved back.
            regSave();

        }
        public void regSave()
        {
            // From here on, every column resize triggers a save.
            grid.ColumnWidthChanged += new DataGridViewColumnEventHandler(Grid_ColumnWidthChanged);
            regSaved = true;
        }

        /// <summary>
        /// Tracks whether the resize handler is attached, so CanRegSave only detaches when one was
        /// added.
        /// </summary>
        private bool regSaved = false;
        /// <summary>
        /// 残りのリサイズイベントを消す
        /// </summary>
        public void CanRegSave()
        {
            if (regSaved == false)
                return;
            // A new delegate for the same instance method matches the attached one, so removal
            // works.
            grid.ColumnWidthChanged -= new DataGridViewColumnEventHandler(Grid_ColumnWidthChanged);
            regSaved = false;
        }
    }
    /// <summary>
    /// 列幅等をコンフィグ化する
    /// </summary>
    [Serializable]
    public class SkyTitleCellConfig
    {
        public List<int> cellWidths;

        /// <summary>The file path</summary>
        private string filePath;

        public int RowHeadersWidth;

        /// <summary>
        /// The file is named after the given name under the run path's CoreData\Cells folder.
        /// </summary>
        public static SkyTitleCellConfig Read(string name)
        {
            string _dir = CoreSYS.OSEnvironment.RunPath + @"\CoreData\Cells\" + name + @".xml";
            SkyTitleCellConfig _ret = CoreSYS.XmlIO<SkyTitleCellConfig>.XmlToObj(_dir);
            // Remembers the path so a later Save writes back to the same file. Save therefore
            // needs an instance obtained through Read.
            _ret.filePath = _dir;
            return _ret;
        }

        public void Save()
        {
            CoreSYS.XmlIO<SkyTitleCellConfig>.ObjToXml(this, filePath);
        }
    }
}
