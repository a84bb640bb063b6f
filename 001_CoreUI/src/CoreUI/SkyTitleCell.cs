/*
 * A grid panel that builds DataGridView columns in a subclass and remembers each column's width
 * per control name. It reloads those widths on init and saves them whenever a column is resized.
 * init runs the steps in a fixed order: unhook the save handler, clear the grid, restyle it, let
 * initFun add columns, apply stored widths, then rehook the handler. Row selection is cleared
 * unless isOnSelect is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;


namespace CoreUI
{
  public class SkyTitleCell : SkyTitlePanel
  {

    /// <summary>
    /// Row limit used by RemoveMaxCol.
    /// </summary>
    public int maxCol;
    public SkyGrid grid;

    public SkyTitleCellConfig config;
    public bool isOnSelect = false;

    /// <summary>
    /// Trims only once the row count passes twice maxCol, then cuts back to maxCol rows. For
    /// example, with maxCol 10, 25 rows become 10, while 20 rows stay as they are.
    /// </summary>
    public void RemoveMaxCol()
    {
      if (grid.Rows.Count > maxCol * 2)
      {
        for (int i = 0, len = grid.Rows.Count - maxCol; i < len; i++)
        {
          grid.Rows.RemoveAt(grid.Rows.Count - 1);
        }
      }
    }

    public static DataGridViewTextBoxCell GetCell(string text, Color fontColor, Color backColor, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft, object tag = null)
    {
      DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
      cell.Style.BackColor = backColor;
      cell.Style.ForeColor = fontColor;
      cell.Style.Alignment = alignment;
      cell.Tag = tag;
      cell.Value = text;
      return cell;
    }

    public static DataGridViewTextBoxCell GetCell(string text, CellColor color, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft, object tag = null)
    {
      DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
      cell.Style.BackColor = color.backColor;
      cell.Style.ForeColor = color.fontColor;
      cell.Value = text;
      cell.Tag = tag;
      cell.Style.Alignment = alignment;
      return cell;
    }

    /// <summary>
    /// Header cells are black with gray text, and sorting is turned off so a header click never
    /// reorders the rows.
    /// </summary>
    public static DataGridViewTextBoxColumn Create列(string title, int width, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleLeft)
    {
      DataGridViewTextBoxColumn cell = new DataGridViewTextBoxColumn();
      cell.HeaderCell.Style.BackColor = Color.FromArgb(0, 0, 0);
      cell.HeaderCell.Style.ForeColor = Color.FromArgb(100, 100, 100);
      cell.HeaderText = title;
      cell.Width = width;
      cell.HeaderCell.Style.Alignment = alignment;
      cell.SortMode = DataGridViewColumnSortMode.NotSortable;
      return cell;
    }

    /// <summary>
    /// Turns off the add and resize row options, selects whole rows, hides row headers and draws
    /// dark gray grid lines on a black background. It also removes all columns, so callers add
    /// columns after this.
    /// </summary>
    public static void InitBase(DataGridView grid)
    {

      grid.AllowUserToAddRows = false;
      grid.AllowUserToResizeRows = false;
      grid.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
      grid.AdvancedColumnHeadersBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
      grid.AdvancedColumnHeadersBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
      grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      grid.BackgroundColor = Color.FromArgb(0, 0, 0);
      grid.RowHeadersVisible = false;


      int gridGray = 35;

      grid.GridColor = Color.FromArgb(gridGray, gridGray, gridGray);
      grid.Columns.Clear();

    }

    public static void Clear(DataGridView grid)
    {
      grid.Rows.Clear();
      grid.Columns.Clear();
    }

    public void Clear()
    {
      Clear(grid);
    }

    /// <summary>
    /// Unhooking first means the width changes made by initFun and UpConfigDat are not written
    /// straight back to the file. UpConfigDat hooks the handler again when it finishes.
    /// </summary>
    public void init()
    {
      CanRegSave();
      Clear(grid);
      InitBase(grid);
      initFun();
      UpConfigDat();
      grid.SelectionChanged += grid_SelectionChanged;
    }

    /// <summary>
    /// Unless isOnSelect is set, any selection is cleared at once, so no row stays highlighted.
    /// </summary>
    private void grid_SelectionChanged(object sender, EventArgs e)
    {
      if (!isOnSelect)
      {
        grid.ClearSelection();
      }

    }

    public virtual void initFun()
    {
    }

    /// <summary>
    /// Rebuilds the whole width list from the current columns and saves it, so every resize
    /// overwrites the stored file for this control's Name.
    /// </summary>
    private void grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
    {

      if (config == null)
      {
        config = SkyTitleCellConfig.Read(this.Name);
      }


      config.cellWidths = new List<int>();


      for (int i = 0; i < grid.Columns.Count; i++)
      {
        config.cellWidths.Add(grid.Columns[i].Width);
      }

      config.RowHeadersWidth = grid.RowHeadersWidth;

      config.Save();
    }


    /// <summary>
    /// Stored widths are applied by index, so extra stored entries are ignored and columns beyond
    /// the list keep their widths. A RowHeadersWidth of 0 is treated as unset. If there is no list,
    /// an empty one is created and saved.
    /// </summary>
    public void UpConfigDat()
    {
      if (config == null)
      {
        config = (SkyTitleCellConfig)SkyTitleCellConfig.Read(this.Name);
      }

      if (config.cellWidths != null)
      {
        for (int i = 0; i < grid.Columns.Count; i++)
        {
          if (i < config.cellWidths.Count)
          {
            grid.Columns[i].Width = config.cellWidths[i];
          }
        }

        if (config.RowHeadersWidth != 0)
        {
          grid.RowHeadersWidth = config.RowHeadersWidth;
        }
      }
      else
      {
        config.cellWidths = new List<int>();
        config.Save();
      }

      regSave();
    }


    public void regSave()
    {
      grid.ColumnWidthChanged += grid_ColumnWidthChanged;
      isReg = true;
    }

    bool isReg;
    /// <summary>
    /// Removes the handler only if regSave hooked it, then clears the flag.
    /// </summary>
    public void CanRegSave()
    {
      if (isReg)
      {
        grid.ColumnWidthChanged -= grid_ColumnWidthChanged;
      }
      isReg = false;
    }

  }
}
