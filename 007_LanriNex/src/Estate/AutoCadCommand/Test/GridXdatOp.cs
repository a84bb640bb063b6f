/*
 * Shows the extended attribute entries of a CAD object in a two-column grid, with names on the
 * left and values on the right, lets the user edit the values, and writes them back to the
 * drawing. The constructor stores the object and its ObjZD and builds the shared text editor, so
 * it runs before ReadXdat_, which gives that editor to every value cell. Grid row i+1 always
 * stands for xdat[i], because row 0 is the header. When an edit is validated, ValidatingRule
 * either calls Save_ at once or only marks the grid as unsaved through IsSave.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells;
using SourceGrid;
using SourceGrid.Selection;
namespace Estate.AutoCadCommand.Test
{
    /// <summary>
    /// 扩展属性表格编辑
    /// </summary>
    public class GridXdatOp
    {
        /// <summary>
        /// The single grid that ReadXdat_ fills and Save_ reads back. Its rows line up with the
        /// xdat entries by position only.
        /// </summary>
        private Grid grid1 = new Grid();
        private ObjZD objZD1;
        private DBObject obj;
        private bool m_IsAutoSave;
        private SourceGrid.Cells.Editors.TextBox textBox;
        /// <summary>
        /// True while edits are waiting to be saved. ValidatingRule sets it when auto-save is off,
        /// and Save_ clears it.
        /// </summary>
        public bool IsSave = false;

        /// <summary>
        /// 自动保存
        /// </summary>
        public bool IsAutoSave
        {
            get
            {
                return this.m_IsAutoSave;
            }
            set
            {
                this.m_IsAutoSave = value;
            }
        }

        private void textBox_KeyPress(object obj, KeyPressEventArgs ex)
        {
            char ch = ex.KeyChar;
            ch.ToString();
        }

        //编辑单元格时按上下键计算相邻行单元格的位置
        private void textBox_KeyDown(object obj, KeyEventArgs ex)
        {
            // Down from the last row wraps to row 1, and Up from row 1 wraps to the last row, so
            // the header row 0 is skipped. With 4 rows (header plus 3), Down on row 3 gives 4,
            // which is >= 4, so row 1. Up on row 1 gives 0, which is <= 0, so row 3.
            int row;
            Rectangle rec;
            rec = new Rectangle();
            Keys key = ex.KeyCode;
            switch (key)
            {
                case Keys.Down:
                    row = grid1.Selection.ActivePosition.Row + 1;
                    if (row >= grid1.RowsCount) row = 1;
                    rec = grid1.PositionToRectangle(new Position(grid1.Selection.ActivePosition.Column, row));
                    break;
                case Keys.Up:
                    row = grid1.Selection.ActivePosition.Row - 1;
                    if (row <= 0) row = grid1.RowsCount - 1;
                    rec = grid1.PositionToRectangle(new Position(grid1.Selection.ActivePosition.Column, row));
                    break;
                default:
                    return;
            }

            // The centre of the target cell, changed into screen coordinates.
            int x = rec.X + rec.Width / 2;
            int y = rec.Y + rec.Height / 2;
            Point pt = grid1.PointToScreen(new Point(x, y));
        }

        private void OnEditorEvent(object sender, EventArgs e)
        {
        }

        //验证完成后判断是否进行自动保存
        private void ValidatingRule(object obj, ValidatingCellEventArgs e)
        {    
            if(this.IsAutoSave)
            {
                // Save_ reads values from the grid, so e.NewValue is first written into the edited
                // cell. Otherwise the new value would not be part of the save.
                this.grid1[e.CellContext.Position.Row, e.CellContext.Position.Column].Value = e.NewValue;
                this.Save_();
            }
            else
            {
                //当这个编辑框未保存时
                this.IsSave = true;
            }
           
        }

        /// <summary>
        /// 保存编辑框的文本到属性里
        /// </summary>
        public void Save_()
        {
            // The object is opened again by ObjectId for writing, rather than using the stored obj
            // directly. If the open fails, nothing is written, but IsSave is still cleared below.
            if (CadUtil.GetDB_try(this.obj.ObjectId, out DBObject dBObject, OpenMode.ForWrite))
            {
                // Entries are read fresh from the opened object and matched to rows by index. The
                // loop stops early if the grid has fewer value rows than there are entries, and
                // those extra entries keep their old values. A null cell is stored as an empty
                // string.
                ObjZD zD = new ObjZD(dBObject);
                for (int i = 0; i < zD.xdat.Count; i++)
                {
                    if (i + 1 >= this.grid1.RowsCount)
                    {
                        break;
                    }
                    bool hasValue = this.grid1[i + 1, 1].Value != null;
                    if (hasValue)
                    {
                        zD.xdat[i].value = this.grid1[i + 1, 1].Value.ToString();
                    }
                    else
                    {
                        zD.xdat[i].value = "";
                    }
                }
                zD.SaveObjZD_();
            }
            this.IsSave = false;
        }

        /// <summary>
        /// 加载属性
        /// </summary>
        public void ReadXdat_()
        {
            // One controller is shared by all header cells. It gives them the tooltip and
            // right-click behaviour.
            CustomEvents customEvents = new CustomEvents();
            customEvents.MouseEnter += new EventHandler(this.oncustom_MouseEnter);
            customEvents.MouseDown += new MouseEventHandler(this.grid1_reClick);
            if (this.objZD1 == null)
            {
                return;
            }
            this.grid1.BorderStyle = BorderStyle.FixedSingle;
            // Sizing to 0x0 first drops any earlier cells, and the grid is then rebuilt. For
            // example, 3 entries give 4 rows by 2 columns, with row 0 and column 0 fixed.
            this.grid1.Redim(0, 0);
            this.grid1.Redim(this.objZD1.xdat.Count +1 , 2);
            this.grid1.FixedRows = 1;
            this.grid1.FixedColumns = 1;
            this.grid1.SelectionMode = GridSelectionMode.Row;
            this.grid1.Font = new Font("宋体", 9f);
            this.grid1[0,0] = new Header("属性");
            this.grid1[0,1] = new Header("值");
            bool isCass = this.objZD1.IsCass;
            for (int i = 0;i< this.objZD1.xdat.Count;i++)
            {
                string fieldName = this.objZD1.xdat[i].ToZDNameString();
                Header cellToolTipText = new Header(fieldName);
                // The Tag keeps the entry's display name on the header cell.
                cellToolTipText.Tag = fieldName;
                this.grid1[i + 1, 0] = cellToolTipText;
                this.grid1[i + 1, 0].Controller.AddController(customEvents);
                // Each value cell starts with the entry's stored value and uses the shared editor.
                SourceGrid.Cells.Cell cell = new SourceGrid.Cells.Cell(this.objZD1.xdat[i].value);
                cell.Editor = this.textBox;
                this.grid1[i + 1, 1] = cell;
            }
            this.grid1.AutoSizeCells();
            // This stretches the value column to fill the rest of the grid width. For example, a
            // 300-pixel grid with an 80-pixel name column gives 300 - 80 - 3 - 15 = 202. Column 1
            // grows only if it is narrower than that.
            int fillWidth = this.grid1.Width - this.grid1.Columns[0].Width - 3 - 15;
            bool tooNarrow = this.grid1.Columns[1].Width < fillWidth;
            if (tooNarrow)
            {
                this.grid1.Columns[1].Width = fillWidth;
            }
        }

        /// <summary>
        /// 右键菜单
        /// </summary>
        private void grid1_reClick(object sender, MouseEventArgs e)
        {
            // The sender is the context of the header cell that was clicked. A new menu is built
            // on every click.
            CellContext cellContext = (CellContext)sender;
            Position position = cellContext.Position;
            ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();
            ToolStripMenuItem item1 = new ToolStripMenuItem("添加属性");
            ToolStripMenuItem item2 = new ToolStripMenuItem("编辑属性");
            ToolStripMenuItem item3 = new ToolStripMenuItem("删除属性");
            ToolStripMenuItem item4 = new ToolStripMenuItem("应用");
            ToolStripMenuItem item5 = new ToolStripMenuItem("重新加载");
            ToolStripMenuItem item6 = new ToolStripMenuItem("");
            contextMenuStrip1.Items.Add(item1);
            contextMenuStrip1.Items.Add(item2);
            contextMenuStrip1.Items.Add(item3);
            contextMenuStrip1.Items.Add(new ToolStripSeparator());
            contextMenuStrip1.Items.Add(item4);
            contextMenuStrip1.Items.Add(new ToolStripSeparator());
            contextMenuStrip1.Items.Add(item5);
            contextMenuStrip1.Items.Add(item6);

            Rectangle rectangle = this.grid1.PositionToRectangle(position);
            int x = rectangle.X + rectangle.Width / 2;
            int y = rectangle.Y + rectangle.Height / 2;
            // The menu opens 12 pixels below the centre of the clicked cell, in screen
            // coordinates.
            Point point = this.grid1.PointToScreen(new Point(x, y + 12));
            contextMenuStrip1.Show(point);

            // 使用 event handler 方法
            item2.Click += (a, d) => { };
        }
       
        public GridXdatOp(DBObject obj, ObjZD objZD)
        {
            this.obj = obj;
            this.objZD1 = objZD;
            // The editor accepts string values. Its key and validation handlers are attached here,
            // once, for every cell that later uses it.
            this.textBox = new SourceGrid.Cells.Editors.TextBox(typeof(string));
            this.textBox.Control.KeyDown += this.textBox_KeyDown;
            this.textBox.ValidatingEditor += this.ValidatingRule; // validator
        }

        private void oncustom_MouseEnter(object sender, EventArgs e)
        {
            CellContext cell = (CellContext)sender;
            Position p = cell.Position;
            // Only header cells carry this controller. The tooltip text is checked after trimming,
            // so text made only of spaces counts as empty.
            SourceGrid.Cells.Cell cell1 = cell.Cell as Header;
            if (cell1.ToolTipText != null && !cell1.ToolTipText.Trim().Equals(""))
            {
                Rectangle rect = this.grid1.PositionToRectangle(p);
                int x = rect.X + rect.Width / 2;
                int y = rect.Y + rect.Height / 2;

                Point point = this.grid1.PointToScreen(new Point(x, y));
            }
        }
    }
}
