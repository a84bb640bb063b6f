/*
 * Assigns a shared SourceGrid view to a cell, chosen from this instance's backType and isRed. The
 * first call builds every static view at once, and later calls only pick one of them. Because the
 * views are static, every instance and every cell given the same view share one object, so
 * changing a view's colors restyles all of those cells.
 */
using System.Drawing;
using SourceGrid.Cells.Views;

namespace SuperExcel.NOPI
{
    public class ColorConfig
    {
          /// <summary>
          /// Chooses the body background family; a value other than the three checked below leaves
          /// cell.View unchanged.
          /// </summary>
          public backType backType;

          /// <summary>
          /// Selects the red-foreground variant in both the header and the body branches.
          /// </summary>
          public bool isRed;

          public static SourceGrid.Cells.Views.Cell 浅红背景;

          public static SourceGrid.Cells.Views.Cell 浅黄背景;

          public static SourceGrid.Cells.Views.Cell 浅红错误;

          public static SourceGrid.Cells.Views.Cell 浅黄错误;

          public static  SourceGrid.Cells.Views.Cell 红字;

          public static SourceGrid.Cells.Views.Cell 普通;

          public static SourceGrid.Cells.Views.ColumnHeader 序号普通;
          public static SourceGrid.Cells.Views.ColumnHeader 序号错误;

        
          public void SetCellView(SourceGrid.Cells.ICell cell, bool isHead = false)
          {
              // Only this one field is tested because the whole block creates all eight views
              // together.
              if (浅红背景 == null)
              {
                  浅红背景 = new SourceGrid.Cells.Views.Cell();
                  浅红背景.BackColor = System.Drawing.Color.FromArgb((int)(((byte)(255))), (int)(((byte)(191))), (int)(((byte)(193))));
                  浅黄背景 = new SourceGrid.Cells.Views.Cell();
                  浅黄背景.BackColor = Color.FromArgb(255, 228, 200);
                  浅红错误 = new SourceGrid.Cells.Views.Cell();
                  // Same background value as 浅红背景, with red text added so an error cell keeps its
                  // row color.
                  浅红错误.BackColor = System.Drawing.Color.FromArgb((int)(((byte)(255))), (int)(((byte)(191))), (int)(((byte)(193))));
                  浅红错误.ForeColor = Color.Red;
                  浅黄错误 = new SourceGrid.Cells.Views.Cell();
                  浅黄错误.BackColor =Color.FromArgb(255, 228, 200);
                  浅黄错误.ForeColor =Color.Red;
                  红字 = new SourceGrid.Cells.Views.Cell();
                  红字.ForeColor = Color.Red;
                  普通 = new SourceGrid.Cells.Views.Cell();
                  // 序号普通 keeps the ColumnHeader defaults, and 序号错误 differs from it only in its red
                  // foreground.
                  序号普通 = new SourceGrid.Cells.Views.ColumnHeader();
                  序号错误 = new SourceGrid.Cells.Views.ColumnHeader();
                  序号错误.ForeColor = System.Drawing.Color.Red;
              }
              // The header branch ignores backType; only isRed matters here.
              if (isHead)
              {
                  if (isRed)
                  {
                      cell.View = 序号错误;
                      return;
                  }
                  cell.View = 序号普通;
              }
              else
              {
                  // Each matched branch returns, so exactly one view is assigned; for example,
                  // backType 浅黄背景 with isRed true gives 浅黄错误.
                  if (this.backType == backType.浅红背景)
                  {
                      if (isRed)
                      {
                          cell.View = 浅红错误;
                          return;
                      }
                      cell.View = 浅红背景;
                      return;
                  }
                  if (this.backType == backType.浅黄背景)
                  {
                      if (isRed)
                      {
                          cell.View = 浅黄错误;
                          return;
                      }
                      cell.View = 浅黄背景;
                      return;
                  }
                  // 红字 sets only a red foreground, and 普通 keeps the default Cell view.
                  if (this.backType == backType.无)
                  {
                      if (isRed)
                      {
                          cell.View = 红字;
                          return;
                      }
                      cell.View = 普通;
                  }
              }
          }
    }
}
