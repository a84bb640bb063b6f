/*
 * Reads and writes cell formatting in an Excel workbook through the Office interop: border line
 * style, column width, row height, horizontal and vertical alignment, text wrap and fill color.
 * Most operations come in three overloads. The one taking a sheet number does the work on
 * wb.Worksheets, the one taking a sheet name gets the number from exb.Sheet.GetSheetNum and
 * forwards, and the one taking a SheetCell unpacks its sheetNum and cell. Cells are addressed as
 * Cells[y, x], so y is the row and x the column. Most writers first check the cell's MergeArea and
 * format either the single cell or the whole merged block.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
namespace SuperExcel.ExcelCore
{
    public class CellFormat:ExcelExpBase
    {
       /// <summary>
       /// The wb and exb used by every method are not declared in this class, so they come through
       /// this base-class chain.
       /// </summary>
       public CellFormat(ExcelOpNav exb):base(exb)
        {
        }
       /// <summary>
       /// 返回cell的格式.
       /// </summary>
       /// <returns>失败返回null</returns>
       public CellFormatRead GetCellFormat( SheetCell sheetCell )
       {
           // Any exception from the sheet lookup, the cell access or a cast ends in the catch and
           // yields null, the same result a merged cell gives, so callers cannot tell the two
           // apart.
           try
           {
               Worksheet curSheet = (Worksheet)wb.Worksheets[sheetCell.sheetNum];
               CellFormatRead ret = new CellFormatRead();
               // The MergeArea of an unmerged cell is the cell itself, so a 1-row by 1-column area
               // means the cell is not part of a merge.
               Range cell = curSheet.Cells[sheetCell.cell.y, sheetCell.cell.x].MergeArea;
               // 合并过的cell不读
               if (cell.Rows.Count != 1 || cell.Columns.Count != 1)
               {
                   return null;
               }
               Range range = (Range)(object)curSheet.Cells[sheetCell.cell.y, sheetCell.cell.x];
               // Each value is unboxed straight to a project enum or double; a value that cannot
               // be unboxed to that type throws and is turned into null below.
               ret.BorderAround = (BorderAround)range.Borders.LineStyle;
               ret.width = (double)range.ColumnWidth;
               ret.height = (double)range.RowHeight;
               ret.HorizontalAlignment = (XHAlign)range.HorizontalAlignment;
               ret.VerticalAlignment = (XVAlign)range.VerticalAlignment;
               return ret;
           }
           catch
           {
               return null;
           }
       }
       /// <summary>
       /// 设置cell格式
       /// </summary>
       public bool SetCellFormat( SheetCell sheetCell, CellFormatRead cfr )
       {
           try
           {
               Worksheet curSheet = (Worksheet)wb.Worksheets[sheetCell.sheetNum];
               // Unlike GetCellFormat, merged cells are accepted here; the MergeArea decides
               // whether one cell or the whole block is formatted.
               Range cell1 = (Range)curSheet.Cells[sheetCell.cell.y, sheetCell.cell.x].MergeArea;
               if (cell1.Rows.Count == 1 && cell1.Columns.Count == 1)
               {
                   Range cell2 = (Range)curSheet.Cells[sheetCell.cell.y, sheetCell.cell.x];
                   cell2.Borders.LineStyle = (object)cfr.BorderAround;
                   // ColumnWidth and RowHeight belong to the entire column and row, so this also
                   // resizes every other cell in column x and row y.
                   cell2.ColumnWidth = (object)cfr.width;
                   cell2.RowHeight = (object)cfr.height;
                   cell2.HorizontalAlignment = (object)cfr.HorizontalAlignment;
                   cell2.VerticalAlignment = (object)cfr.VerticalAlignment;
               }
               else
               {
                   // 合并的cell整体设置
                   Range range = curSheet.get_Range(curSheet.Cells[cell1.Row, cell1.Column], curSheet.Cells[cell1.Row + cell1.Rows.Count - 1, cell1.Column + cell1.Columns.Count - 1]);
                   // The block runs from the merge's top-left Row and Column to Row+Rows.Count-1
                   // and Column+Columns.Count-1; a merge at row 3, column 2 spanning 2 rows and 3
                   // columns gives rows 3 to 4 and columns 2 to 4. Width and height are then
                   // applied to each of those columns and rows.
                   range.Borders.LineStyle = (object)cfr.BorderAround;
                   range.ColumnWidth = (object)cfr.width;
                   range.RowHeight = (object)cfr.height;
                   range.HorizontalAlignment = (object)cfr.HorizontalAlignment;
                   range.VerticalAlignment = (object)cfr.VerticalAlignment;
               }
               return true;
           }
           catch
           {
               // Failures are reported only as false; the exception itself is discarded.
               return false;
           }
       }
       /// <summary>
       /// 拷贝一个cell格式 全拷贝， 合并的也拷贝， 行， 列也拷贝  在同一个sheet中 可以跨文件
       /// </summary>
       public bool CellFormatCopy( SheetCell oldSheetCell, SheetCell newSheetCell )
       {
           //检测是否不可以拷贝
           if (oldSheetCell.cell.y == newSheetCell.cell.y && oldSheetCell.cell.x == newSheetCell.cell.x)
           {
               // Identical coordinates on the same sheet count as success without any work; the
               // same coordinates on a different sheet still go through the full copy.
               if (oldSheetCell.sheetNum == newSheetCell.sheetNum)
               {
                   return true;
               }
           }

           try
           {
               // The source cell is looked up on the worksheet of oldSheetCell and the target
               // cell on the worksheet of newSheetCell.
               Worksheet curSheet = (Worksheet)wb.Worksheets[oldSheetCell.sheetNum];
               Worksheet newSheet = (Worksheet)wb.Worksheets[newSheetCell.sheetNum];

               // 合并过的cell不拷贝
               Range oldMerge = curSheet.Cells[oldSheetCell.cell.y, oldSheetCell.cell.x].MergeArea;
               // A merged source cell stops the copy with false before anything is written, even
               // though a merged target is handled below.
               if (oldMerge.Rows.Count != 1 || oldMerge.Columns.Count != 1)
               {
                   return false;
               }

               Range cell = curSheet.Cells[oldSheetCell.cell.y, oldSheetCell.cell.x];
               // All five values are read from the source into locals before the target is
               // touched, so a failed read leaves the target unchanged.
               BorderAround BorderAround = (BorderAround)cell.Borders.LineStyle;
               double width = (double)cell.ColumnWidth;
               double height = (double)cell.RowHeight;
               XHAlign HorizontalAlignment = (XHAlign)cell.HorizontalAlignment;
               XVAlign VerticalAlignment = (XVAlign)cell.VerticalAlignment;

               // The target's own MergeArea picks the write: a plain cell takes the values
               // directly, a merged target takes them across its whole block, built the same way
               // as in SetCellFormat.
               Range newMerge = newSheet.Cells[newSheetCell.cell.y, newSheetCell.cell.x].MergeArea;
               if (newMerge.Rows.Count == 1 && newMerge.Columns.Count == 1)
               {
                   Range thisCell = (Range)(object)newSheet.Cells[newSheetCell.cell.y, newSheetCell.cell.x];
                   thisCell.Borders.LineStyle = (object)BorderAround;
                   thisCell.ColumnWidth = (object)width;
                   thisCell.RowHeight = (object)height;
                   thisCell.HorizontalAlignment = (object)HorizontalAlignment;
                   thisCell.VerticalAlignment = (object)VerticalAlignment;
                   return true;
               }

               // Copying the width and height onto a merged target gives every column and row of
               // that block the source's single column width and row height.
               Range cell1 = newSheet.get_Range(newSheet.Cells[newMerge.Row, newMerge.Column], newSheet.Cells[newMerge.Row + newMerge.Rows.Count - 1, newMerge.Column + newMerge.Columns.Count - 1]);
               cell1.Borders.LineStyle = (object)BorderAround;
               cell1.ColumnWidth = (object)width;
               cell1.RowHeight = (object)height;
               cell1.HorizontalAlignment = (object)HorizontalAlignment;
               cell1.VerticalAlignment = (object)VerticalAlignment;
               return true;
           }
           catch
           {
               return false;
           }
       }
       /// <summary>
       /// 设置边框整体属性 不含颜色
       /// </summary>
       public bool SetBorderAround( int sheetNum, Cell cell, BorderAround BorderAround )
       {
           try
           {
               Worksheet curSheet = (Worksheet)wb.Worksheets[sheetNum];
               Range curMerge = (Range)curSheet.Cells[cell.y, cell.x].MergeArea;
               Range range1;
               // Only the border line style is written here; range1 is either the addressed cell
               // or the full merge block, so a merged cell gets its borders set on the whole
               // block.
               if (curMerge.Rows.Count == 1 && curMerge.Columns.Count == 1)
               {
                   range1 = (Range)(object)curSheet.Cells[cell.y, cell.x];
               }
               else
               {
                   range1 = curSheet.get_Range(curSheet.Cells[curMerge.Row, curMerge.Column], curSheet.Cells[curMerge.Row + curMerge.Rows.Count - 1, curMerge.Column + curMerge.Columns.Count - 1]);
               }

               range1.Borders.LineStyle = (object)BorderAround;
               return true;
           }
           catch
           {
               return false;
           }
       }
       /// <summary>
       ///  容错的 
       /// </summary>
       public bool SetBorderAround( string sheetName, Cell cell, BorderAround BorderAround )
       {
           // The name is turned into a sheet number outside any try, and the result is passed on
           // unchanged.
           return SetBorderAround( exb.Sheet.GetSheetNum( sheetName ), cell, BorderAround );
       }
       /// <summary>
       ///  容错的 
       /// </summary>
       public bool SetBorderAround( SheetCell sheetCell, BorderAround BorderAround )
       {
           // A null SheetCell returns false without touching the workbook; the same guard is used
           // by the other SheetCell setter overloads.
           if (sheetCell != null)
           {
               return SetBorderAround( sheetCell.sheetNum, sheetCell.cell, BorderAround );
           }
           return false;
       }
       /// <summary>
       /// 设置长宽
       /// </summary>
       public bool WidthAndHeight( int sheetNum, Cell cell, double width, double height )
       {
           try
           {
               Worksheet curSheet = (Worksheet)wb.Worksheets[sheetNum];

               // There is no MergeArea check here: for a merged cell only column x and row y are
               // resized, not the rest of the block.
               Range thisCell = (Range)(object)curSheet.Cells[cell.y, cell.x];
               thisCell.ColumnWidth = (object)width;
               thisCell.RowHeight = (object)height;
               return true;
           }
           catch
           {
               return false;
           }
       }
       public bool WidthAndHeight( string sheetName, Cell cell, double width, double height )
       {
           return WidthAndHeight( exb.Sheet.GetSheetNum( sheetName ), cell, width, height );
       }
       /// <summary>
       /// 设置长宽 重载
       /// </summary>
       public bool WidthAndHeight( SheetCell sheetCell, double width, double height )
       {
           if (sheetCell != null)
           {
               return WidthAndHeight( sheetCell.sheetNum, sheetCell.cell, width, height );
           }
           return false;
       }
       /// <summary>
       /// 读出宽度 合并的cell是各列宽度之和
       /// </summary>
       public double GetWidth( int sheetNum, Cell cell )
       {
           // There is no try/catch, so a bad sheet number or cell throws to the caller instead of
           // returning a value.
           Worksheet curSheet = (Worksheet)(object)wb.Worksheets[sheetNum];

           double width = 0;
           Range curMerge = curSheet.Cells[cell.y, cell.x].MergeArea;
           // A plain cell returns its own column width; only a merged cell goes through the
           // summing loop.
           if (curMerge.Rows.Count == 1 && curMerge.Columns.Count == 1)
           { return (double)curSheet.Cells[cell.y, cell.x].ColumnWidth; }
           // The merged width is the sum of the column widths, counted from the merge's first
           // column for as many columns as the merge has. Widths of 8.43, 10 and 12 give 30.43.
           for (int i = 0; i < curMerge.Columns.Count; i++)
           {
               width += (double)curSheet.Cells[cell.y, curMerge.Column + i].ColumnWidth;
           }
           return width;
       }
       public double GetWidth( string sheetName, Cell cell )
       {
           int sheetNum = this.exb.Sheet.GetSheetNum( sheetName );
           return this.GetWidth( sheetNum, cell );
       }
       public double GetWidth( SheetCell sheetCell )
       {
           // sheetCell is used without a null check, so a null argument throws rather than
           // returning a default.
           return this.GetWidth( sheetCell.sheetNum, sheetCell.cell );
       }
       /// <summary>
       /// 读出高度 合并的cell是各行高度之和
       /// </summary>
       public double GetHeight( int sheetNum, Cell cell )
       {
           // Like GetWidth, this has no try/catch and lets exceptions through.
           Worksheet curSheet = (Worksheet)wb.Worksheets[sheetNum];

           double height = 0;
           Range curMerge = curSheet.Cells[cell.y, cell.x].MergeArea;
           // A plain cell returns its own row height; only a merged cell goes through the summing
           // loop.
           if (curMerge.Rows.Count == 1 && curMerge.Columns.Count == 1)
           { return (double)curSheet.Cells[cell.y, cell.x].RowHeight; }
           // The merged height is summed row by row, counted from the merge's top row. Heights of
           // 15, 15 and 20 give 50.
           for (int i = 0; i < curMerge.Rows.Count; i++)
           {
               height += (double)curSheet.Cells[curMerge.Row + i, cell.x].RowHeight;
           }
           return height;
       }
       /// <summary>
       /// 容错的
       /// </summary>
       public double GetHeight( string sheetName, Cell cell )
       {
           int sheetNum = this.exb.Sheet.GetSheetNum( sheetName );
           return this.GetHeight( sheetNum, cell );
       }
       /// <summary>
       /// 容错的
       /// </summary>
       public double GetHeight( SheetCell sheetCell )
       {
           // sheetCell is used without a null check, so a null argument throws.
           return this.GetHeight( sheetCell.sheetNum, sheetCell.cell );
       }
       /// <summary>
       /// 设置水平位置
       /// </summary>
       public bool SetHorizontalAlignment( int sheetNum, Cell cell, XHAlign HorizontalAlignment )
       {
           try
           {
               Worksheet curSheet = (Worksheet)wb.Worksheets[sheetNum];
               Range curMerge = (Range)curSheet.Cells[cell.y, cell.x].MergeArea;
               // As in SetBorderAround, a merged cell gets the alignment on its whole block from
               // top-left to bottom-right.
               if (curMerge.Rows.Count == 1 && curMerge.Columns.Count == 1)
               {
                   Range thisCell = (Range)curSheet.Cells[cell.y, cell.x];
                   thisCell.HorizontalAlignment = (object)HorizontalAlignment;
               }
               else
               {
                   ((Range)curSheet.get_Range(curSheet.Cells[curMerge.Row, curMerge.Column], curSheet.Cells[curMerge.Row + curMerge.Rows.Count - 1, curMerge.Column + curMerge.Columns.Count - 1])).HorizontalAlignment = (object)HorizontalAlignment;
               }
               return true;
           }
           catch
           {
               return false;
           }
       }
       public bool SetHorizontalAlignment( string sheetName, Cell cell, XHAlign HorizontalAlignment )
       {
           // Forwards by sheet name; failures from the lookup itself are outside the catch of the
           // number overload.
           return this.SetHorizontalAlignment( this.exb.Sheet.GetSheetNum( sheetName ), cell, HorizontalAlignment );
       }
       public bool SetHorizontalAlignment( SheetCell sheetCell, XHAlign HorizontalAlignment )
       {
           if (sheetCell != null)
           {
               return this.SetHorizontalAlignment( sheetCell.sheetNum, sheetCell.cell, HorizontalAlignment );
           }
           return false;
       }
       /// <summary>
       /// 设置垂直位置
       /// </summary>
       public bool SetVerticalAlignment( int sheetNum, Cell cell, XVAlign VerticalAlignment ) 
       {
           try
           {
               Worksheet curSheet = (Worksheet)wb.Worksheets[sheetNum];
               Range curMerge = (Range)curSheet.Cells[cell.y, cell.x].MergeArea;
               // Same single-cell or whole-block choice as the horizontal setter; only
               // VerticalAlignment is written.
               if (curMerge.Rows.Count == 1 && curMerge.Columns.Count == 1)
               {
                   Range curCell = (Range)curSheet.Cells[cell.y, cell.x];
                   curCell.VerticalAlignment = (object)VerticalAlignment;
               }
               else
               {

                   ((Range)curSheet.get_Range(curSheet.Cells[curMerge.Row, curMerge.Column], curSheet.Cells[curMerge.Row + curMerge.Rows.Count - 1, curMerge.Column + curMerge.Columns.Count - 1])).VerticalAlignment = (object)VerticalAlignment;
               }
               return true;
           }
           catch
           {
               return false;
           }
       }
       public bool SetVerticalAlignment( string sheetName, Cell cell, XVAlign VerticalAlignment )
       {
           return this.SetVerticalAlignment( this.exb.Sheet.GetSheetNum( sheetName ), cell, VerticalAlignment );
       }
       public bool SetVerticalAlignment( SheetCell sheetCell, XVAlign VerticalAlignment )
       {
           if (sheetCell != null)
           {
               return this.SetVerticalAlignment( sheetCell.sheetNum, sheetCell.cell, VerticalAlignment );
           }
           return false;
       }
       /// <summary>
       /// 设置换行
       /// </summary>
       public bool SetIsWrap( int sheetNum, Cell cell, bool isWrap )
       {
           try
           {
               Worksheet curSheet = (Worksheet)wb.Worksheets[sheetNum];
               Range curMerge = (Range)curSheet.Cells[cell.y, cell.x].MergeArea;
               // A merged cell gets WrapText on its whole block, a plain cell on itself.
               if (curMerge.Rows.Count == 1 && curMerge.Columns.Count == 1)
               {
                   Range curCell = (Range)curSheet.Cells[cell.y, cell.x];
                   curCell.WrapText = isWrap;
               }
               else
               {
                   curSheet.get_Range(curSheet.Cells[curMerge.Row, curMerge.Column], curSheet.Cells[curMerge.Row + curMerge.Rows.Count - 1, curMerge.Column + curMerge.Columns.Count - 1]).WrapText = isWrap;
               }
               return true;
           }
           catch
           {
               return false;
           }
       }
       public bool SetIsWrap( string sheetName, Cell cell, bool isWrap )
       {
           return this.SetIsWrap( this.exb.Sheet.GetSheetNum( sheetName ), cell, isWrap );
       }
       public bool SetIsWrap( SheetCell sheetCell, bool isWrap )
       {
           if (sheetCell != null)
           {
               return this.SetIsWrap( sheetCell.sheetNum, sheetCell.cell, isWrap );
           }
           return false;
       }
       /// <summary>
       /// 设置填充颜色
       /// </summary>
       public bool SetCellColor( int sheetNum, Cell cell, ColorIndex ColorIndex )
       {
           try
           {
               Worksheet curSheet = (Worksheet)wb.Worksheets[sheetNum];
               Range curMerge = (Range)curSheet.Cells[cell.y, cell.x].MergeArea;
               // The merge check follows the same pattern as the other setters: a 1×1 MergeArea
               // means a plain cell, otherwise the whole block is colored.
               if (curMerge.Rows.Count == 1 && curMerge.Columns.Count == 1)
               {
                   Range curCell = (Range)curSheet.Cells[cell.y, cell.x];
                   // The enum is cast to int, so the number written is the enum's own value, which
                   // Excel takes as a palette index.
                   curCell.Interior.ColorIndex = (int)ColorIndex;
               }
               else
               {
                   curSheet.get_Range(curSheet.Cells[curMerge.Row, curMerge.Column], curSheet.Cells[curMerge.Row + curMerge.Rows.Count - 1, curMerge.Column + curMerge.Columns.Count - 1]).Interior.ColorIndex = (int)ColorIndex;
               }
               return true;
           }
           catch
           {
               return false;
           }
       }
       /// <summary>
       /// 读取填充颜色 合并的cell读左上角
       /// </summary>
       public ColorIndex GetCellColor( int sheetNum, Cell cell )
       {
           Worksheet curSheet = (Worksheet)wb.Worksheets[sheetNum];
           Range curMerge = (Range)curSheet.Cells[cell.y, cell.x].MergeArea;
           // For a merged cell the color comes from the merge's top-left cell: asking for row 4,
           // column 3 inside a merge that starts at row 3, column 2 reads row 3, column 2.
           // Convert.ToInt32 turns the returned object into that number, and with no try/catch any
           // failure throws.
           return (ColorIndex)Convert.ToInt32(((Range)curSheet.Cells[curMerge.Row, curMerge.Column]).Interior.ColorIndex);
       }
       public bool SetCellColor( string sheetName, Cell cell, ColorIndex ColorIndex )
       {
           // The name overload forwards to the sheet-number version after GetSheetNum; there is no
           // name or SheetCell overload for GetCellColor.
           return this.SetCellColor( this.exb.Sheet.GetSheetNum( sheetName ), cell, ColorIndex );
       }
       public bool SetCellColor( SheetCell sheetCell, ColorIndex ColorIndex )
       {
           if (sheetCell != null)
           {
               // Only a non-null SheetCell reaches the sheet-number overload; null returns false.
               return this.SetCellColor( sheetCell.sheetNum, sheetCell.cell, ColorIndex );
           }
           return false;
       }
    }
}
