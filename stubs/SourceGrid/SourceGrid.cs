// Stand-in for the SourceGrid grid control (not SourceGrid's code): the grid keeps its cells
// (models with value, tag, view, editor and controllers) in a table of its own and shows them in a
// WinForms DataGridView in virtual mode; header cells are shown bold, check boxes as check boxes with their caption,
// cells with an editor can be edited (text box or drop-down list) and report Validated; the
// controllers' Click, MouseDown and MouseEnter are raised with the CellContext as sender.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SourceGrid
{
    public enum GridSelectionMode { Cell, Row, Column }
    public enum CellOptimizeMode { Both, ForRows, ForColumns }
    [Flags] public enum EditableMode { None = 0, Focus = 1, F2Key = 2, DoubleClick = 4, AnyKey = 8, SingleClick = 16, Default = F2Key | DoubleClick | AnyKey }

    public struct Position
    {
        public Position(int row, int column) { Row = row; Column = column; }
        public int Row { get; set; }
        public int Column { get; set; }
        public override string ToString() { return Row + ";" + Column; }
    }

    public struct Range
    {
        public Range(int startRow, int startCol, int endRow, int endCol) { Start = new Position(startRow, startCol); End = new Position(endRow, endCol); }
        public Position Start { get; set; }
        public Position End { get; set; }
    }

    public class CellContext
    {
        public CellContext(Grid grid, Position position, ICell cell) { Grid = grid; Position = position; Cell = cell; }
        public Grid Grid { get; }
        public Position Position { get; }
        public ICell Cell { get; }
        public object Value { get { return Cell == null ? null : Cell.Value; } set { if (Cell != null) Cell.Value = value; } }
    }

    public class CellContextEventArgs : EventArgs
    {
        public CellContextEventArgs(CellContext cellContext) { CellContext = cellContext; }
        public CellContext CellContext { get; }
    }

    public delegate void CellContextEventHandler(object sender, CellContextEventArgs e);

    public class ValidatingCellEventArgs : CancelEventArgs
    {
        public ValidatingCellEventArgs(CellContext cellContext, object newValue) { CellContext = cellContext; NewValue = newValue; }
        public CellContext CellContext { get; }
        public object NewValue { get; set; }
    }

    public class ColumnInfo
    {
        readonly Grid grid; readonly int index;
        internal ColumnInfo(Grid grid, int index) { this.grid = grid; this.index = index; }
        public int Index { get { return index; } }
        public int Width { get { return grid.view.Columns[index].Width; } set { grid.view.Columns[index].Width = Math.Max(2, value); } }
    }

    public class RowInfo
    {
        readonly Grid grid; readonly int index;
        internal RowInfo(Grid grid, int index) { this.grid = grid; this.index = index; }
        public int Index { get { return index; } }
        public int Height { get { return grid.view.Rows[index].Height; } set { grid.view.Rows[index].Height = Math.Max(2, value); } }
    }

    public class ColumnInfoCollection : IEnumerable<ColumnInfo>
    {
        readonly Grid grid;
        internal ColumnInfoCollection(Grid grid) { this.grid = grid; }
        public int Count { get { return grid.ColumnsCount; } }
        public ColumnInfo this[int index] { get { return new ColumnInfo(grid, index); } }
        public IEnumerator<ColumnInfo> GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RowInfoCollection : IEnumerable<RowInfo>
    {
        readonly Grid grid;
        internal RowInfoCollection(Grid grid) { this.grid = grid; }
        public int Count { get { return grid.RowsCount; } }
        public RowInfo this[int index] { get { return new RowInfo(grid, index); } }
        public IEnumerator<RowInfo> GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Grid : UserControl
    {
        internal readonly DataGridView view;
        ICell[,] cells = new ICell[0, 0];

        public Grid()
        {
            view = new DataGridView
            {
                Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, ColumnHeadersVisible = false, RowHeadersVisible = false, BackgroundColor = Color.White,
                EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2, SelectionMode = DataGridViewSelectionMode.CellSelect,
            };
            view.CellValueNeeded += (s, e) => { ICell c = Cell(e.RowIndex, e.ColumnIndex); e.Value = c is Cells.CheckBox cb ? (object)cb.Checked : c?.Value; };
            view.CellValuePushed += OnValuePushed;
            view.CellBeginEdit += (s, e) => { ICell c = Cell(e.RowIndex, e.ColumnIndex); e.Cancel = !(c is Cells.CheckBox) && c?.Editor == null; };
            view.CellFormatting += OnFormatting;
            view.CellPainting += OnPainting;
            view.CellClick += (s, e) => Raise(e.RowIndex, e.ColumnIndex, (ctl, cx) => ctl.OnClick(cx));
            view.CellMouseDown += (s, e) => Raise(e.RowIndex, e.ColumnIndex, (ctl, cx) => ctl.OnMouseDown(cx, e));
            view.CellMouseEnter += (s, e) => Raise(e.RowIndex, e.ColumnIndex, (ctl, cx) => ctl.OnMouseEnter(cx));
            view.CurrentCellDirtyStateChanged += (s, e) => { if (view.CurrentCell is DataGridViewCheckBoxCell) view.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            view.SelectionChanged += (s, e) => { if (view.CurrentCell != null) Selection.ActivePosition = new Position(view.CurrentCell.RowIndex, view.CurrentCell.ColumnIndex); };
            Controls.Add(view);
            Selection = new Selection.SelectionBase();
        }

        ICell Cell(int r, int c) { return r >= 0 && c >= 0 && r < RowsCount && c < ColumnsCount ? cells[r, c] : null; }

        void Raise(int r, int c, Action<Cells.Controllers.CustomEvents, CellContext> act)
        {
            ICell cell = Cell(r, c);
            if (cell == null) return;
            var cx = new CellContext(this, new Position(r, c), cell);
            foreach (var ctl in cell.Controller.Controllers) if (ctl is Cells.Controllers.CustomEvents ce) act(ce, cx);
        }

        void OnValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            ICell cell = Cell(e.RowIndex, e.ColumnIndex);
            if (cell == null) return;
            if (cell is Cells.CheckBox cb) { cb.Checked = e.Value is bool b && b; return; }
            var cx = new CellContext(this, new Position(e.RowIndex, e.ColumnIndex), cell);
            if (cell.Editor != null && !cell.Editor.Validate(cx, e.Value)) return;
            cell.Value = e.Value;
            cell.Editor?.OnValidated(cx);
        }

        void OnFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            ICell cell = Cell(e.RowIndex, e.ColumnIndex);
            if (cell == null) return;
            Cells.Views.IView v = cell.View;
            if (v != null)
            {
                if (v.BackColor != Color.Empty) e.CellStyle.BackColor = v.BackColor;
                if (v.ForeColor != Color.Empty) e.CellStyle.ForeColor = v.ForeColor;
                if (v.Font != null) e.CellStyle.Font = v.Font;
            }
            if (cell is Header)
            {
                if (v == null || v.BackColor == Color.Empty) e.CellStyle.BackColor = SystemColors.Control;
                e.CellStyle.Font = new Font(Font, FontStyle.Bold);
            }
            if (cell is ICellToolTip t && !string.IsNullOrEmpty(t.ToolTipText)) view.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = t.ToolTipText;
        }

        // A check box with a caption: the box at the left of the cell, the caption beside it.
        void OnPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (!(Cell(e.RowIndex, e.ColumnIndex) is Cells.CheckBox cb) || string.IsNullOrEmpty(cb.Caption)) return;
            e.PaintBackground(e.ClipBounds, false);
            var box = new Rectangle(e.CellBounds.X + 3, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(e.Graphics, box, cb.Checked ? ButtonState.Checked : ButtonState.Normal);
            TextRenderer.DrawText(e.Graphics, cb.Caption, e.CellStyle.Font, new Rectangle(box.Right + 3, e.CellBounds.Y, e.CellBounds.Right - box.Right - 3, e.CellBounds.Height),
                e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.Handled = true;
        }

        public void Redim(int rows, int cols)
        {
            var old = cells;
            cells = new ICell[rows, cols];
            for (int r = 0; r < Math.Min(rows, old.GetLength(0)); r++)
                for (int c = 0; c < Math.Min(cols, old.GetLength(1)); c++) cells[r, c] = old[r, c];
            view.RowCount = 0;
            view.Columns.Clear();
            for (int c = 0; c < cols; c++) view.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable });
            view.RowCount = rows;
            for (int r = 0; r < rows; r++) for (int c = 0; c < cols; c++) Place(r, c);
        }

        void Place(int r, int c)
        {
            ICell cell = cells[r, c];
            DataGridViewCell cur = view.Rows[r].Cells[c];
            if (cell is Cells.CheckBox) { if (!(cur is DataGridViewCheckBoxCell)) view.Rows[r].Cells[c] = new DataGridViewCheckBoxCell(); }
            else if (cell?.Editor is Cells.Editors.ComboBox cb)
                view.Rows[r].Cells[c] = new DataGridViewComboBoxCell { DataSource = new List<object>(cb.Values(cell.Value)), FlatStyle = FlatStyle.Flat };
            else if (!(cur is DataGridViewTextBoxCell)) view.Rows[r].Cells[c] = new DataGridViewTextBoxCell();
            view.Rows[r].Cells[c].ReadOnly = !(cell is Cells.CheckBox) && cell?.Editor == null;
        }

        public ICell this[int row, int col]
        {
            get { return cells[row, col]; }
            set { cells[row, col] = value; Place(row, col); view.InvalidateCell(col, row); }
        }

        public int RowsCount { get { return cells.GetLength(0); } }
        public int ColumnsCount { get { return cells.GetLength(1); } }
        public RowInfoCollection Rows { get { return new RowInfoCollection(this); } }
        public ColumnInfoCollection Columns { get { return new ColumnInfoCollection(this); } }
        /// <summary>
        /// Unlike SourceGrid, whose FixedRows gives back the count that was set, this getter gives
        /// only 0 or 1, from whether the first row is frozen. The setter freezes rows but never
        /// unfreezes them.
        /// </summary>
        public int FixedRows { get { return view.Rows.Count > 0 && view.Rows[0].Frozen ? 1 : 0; } set { for (int r = 0; r < Math.Min(value, RowsCount); r++) view.Rows[r].Frozen = true; } }
        public int FixedColumns { get { return view.Columns.Count > 0 && view.Columns[0].Frozen ? 1 : 0; } set { for (int c = 0; c < Math.Min(value, ColumnsCount); c++) view.Columns[c].Frozen = true; } }
        public GridSelectionMode SelectionMode
        {
            get { return view.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? GridSelectionMode.Row : view.SelectionMode == DataGridViewSelectionMode.FullColumnSelect ? GridSelectionMode.Column : GridSelectionMode.Cell; }
            // GridSelectionMode.Column falls back to cell selection in this stub, where SourceGrid
            // selects whole columns.
            set { view.SelectionMode = value == GridSelectionMode.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect; }
        }
        /// <summary>
        /// EnableSort, OptimizeMode and ToolTipText are only stored in this stub: nothing reads
        /// them, so sorting is never offered.
        /// </summary>
        public bool EnableSort { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        public string ToolTipText { get; set; }
        public new BorderStyle BorderStyle { get { return view.BorderStyle; } set { view.BorderStyle = value; } }
        public Selection.SelectionBase Selection { get; }

        public void AutoSizeCells()
        {
            view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            view.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
            for (int r = 0; r < RowsCount; r++)
                for (int c = 0; c < ColumnsCount; c++)
                    if (cells[r, c] is Cells.CheckBox cb && !string.IsNullOrEmpty(cb.Caption))
                        view.Columns[c].Width = Math.Max(view.Columns[c].Width, TextRenderer.MeasureText(cb.Caption, view.Font).Width + 22);
        }
        /// <summary>
        /// The range is ignored here and every cell is sized, where SourceGrid sizes only the cells
        /// in the range.
        /// </summary>
        public void AutoSizeCells(Range range) { AutoSizeCells(); }
        public void RecalcCustomScrollBars() { view.PerformLayout(); }
        public Rectangle PositionToRectangle(Position p)
        {
            Rectangle r = view.GetCellDisplayRectangle(p.Column, p.Row, false);
            return new Rectangle(r.X + view.Left, r.Y + view.Top, r.Width, r.Height);
        }
    }
}

namespace SourceGrid.Selection
{
    public class SelectionBase
    {
        public Position ActivePosition { get; set; }
    }
}

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; set; }
        object Tag { get; set; }
        Views.IView View { get; set; }
        Editors.EditorBase Editor { get; set; }
        ControllerContainer Controller { get; }
    }

    interface ICellToolTip { string ToolTipText { get; } }

    public class ControllerContainer
    {
        internal readonly List<Controllers.IController> Controllers = new List<Controllers.IController>();
        public void AddController(Controllers.IController controller) { if (!Controllers.Contains(controller)) Controllers.Add(controller); }
        public void RemoveController(Controllers.IController controller) { Controllers.Remove(controller); }
    }

    public class Cell : ICell, ICellToolTip
    {
        public Cell() { View = Views.Cell.Default; }
        public Cell(object value) : this() { Value = value; }
        public Cell(object value, Type type) : this(value) { }
        public Cell(object value, Editors.EditorBase editor) : this(value) { Editor = editor; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public Views.IView View { get; set; }
        public Editors.EditorBase Editor { get; set; }
        public ControllerContainer Controller { get; } = new ControllerContainer();
        public string ToolTipText { get; set; }
        public override string ToString() { return Value == null ? "" : Value.ToString(); }
    }

    public class Header : Cell
    {
        public Header() { }
        public Header(object value) : base(value) { }
    }

    public class ColumnHeader : Header
    {
        public ColumnHeader() { }
        public ColumnHeader(object value) : base(value) { }
    }

    public class RowHeader : Header
    {
        public RowHeader() { }
        public RowHeader(object value) : base(value) { }
    }

    public class CheckBox : Cell
    {
        public CheckBox() { View = new Views.CheckBox(); }
        public CheckBox(string caption, bool check) : this() { Caption = caption; Checked = check; }
        public bool Checked { get { return Value is bool b && b; } set { Value = value; } }
        public string Caption { get; set; }
    }
}

namespace SourceGrid.Cells.Views
{
    public interface IView : ICloneable
    {
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        Font Font { get; set; }
    }

    public class Cell : IView
    {
        public static readonly Cell Default = new Cell();
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public virtual object Clone() { return MemberwiseClone(); }
    }

    public class Header : Cell { }
    public class ColumnHeader : Header { }
    public class CheckBox : Cell { }
}

namespace SourceGrid.Cells.Controllers
{
    public interface IController { }

    public class CustomEvents : IController
    {
        public event EventHandler Click;
        public event EventHandler MouseEnter;
        public event MouseEventHandler MouseDown;
        internal void OnClick(CellContext cx) { Click?.Invoke(cx, EventArgs.Empty); }
        internal void OnMouseEnter(CellContext cx) { MouseEnter?.Invoke(cx, EventArgs.Empty); }
        internal void OnMouseDown(CellContext cx, DataGridViewCellMouseEventArgs e) { MouseDown?.Invoke(cx, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta)); }
    }
}

namespace SourceGrid.Cells.Editors
{
    public class EditorBase
    {
        public EditorBase(Type valueType) { ValueType = valueType; }
        public Type ValueType { get; }
        /// <summary>
        /// EditableMode is stored but never read in this stub. Every editable cell opens on a
        /// keystroke or F2, whatever mode is set, unlike SourceGrid, which honours the mode.
        /// </summary>
        public EditableMode EditableMode { get; set; } = EditableMode.Default;
        public virtual Control Control { get; } = new System.Windows.Forms.TextBox();
        public event CellContextEventHandler Validated;
        public event EventHandler<ValidatingCellEventArgs> ValidatingEditor;

        internal bool Validate(CellContext cx, object value)
        {
            var e = new ValidatingCellEventArgs(cx, value);
            ValidatingEditor?.Invoke(this, e);
            return !e.Cancel;
        }
        internal void OnValidated(CellContext cx) { Validated?.Invoke(this, new CellContextEventArgs(cx)); }
    }

    public class TextBox : EditorBase
    {
        public TextBox(Type valueType) : base(valueType) { }
    }

    public class ComboBox : EditorBase
    {
        public ComboBox(Type valueType) : base(valueType) { }
        public ICollection StandardValues { get; set; }
        internal IEnumerable<object> Values(object current)
        {
            var list = new List<object>();
            if (StandardValues != null) foreach (object o in StandardValues) list.Add(o);
            if (current != null && !list.Contains(current)) list.Insert(0, current);
            return list;
        }
    }
}
