/*
 * Reads and writes font settings for one worksheet cell, either for its whole text or for a span
 * of characters inside it, using the workbook exposed by the base class. Each core overload takes
 * a worksheet number and a Cell, uses cell.y as the row and cell.x as the column, and sends a
 * merged cell to the top-left cell of its merged block, so reads and writes act on the same cell.
 * Overloads taking a sheet name resolve it through exb.Sheet.GetSheetNum, and overloads taking a
 * SheetCell unpack its sheetNum and cell before calling the core overload. Setters catch every
 * exception and report false, while getters let exceptions reach the caller.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 表格当中的文字格式
    /// </summary>
    public class TextFormat : ExcelExpBase
    {
        /// <summary>
        /// Hands the navigator to the base constructor; wb, which every method below reads the
        /// workbook from, is read through exb.
        /// </summary>
        public TextFormat(ExcelOpNav exb) : base(exb) { }


        /// <summary>
        /// 设置单元格内容字体
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">单元格</param>
        /// <param name="font">字体格式</param>
        /// <returns></returns>
        public bool SetCellFont(int sheetNum, Cell cell, FontX font)
        {
            // Any failure in the Excel calls below, such as a sheet number outside the workbook,
            // is caught and turned into a false result.
            try
            {
                // A numeric index into Worksheets counts from 1, so sheetNum 1 is the first sheet.
                Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
                Excel.Range range;
                // For an unmerged cell MergeArea is the cell itself, a 1 by 1 range; for a merged
                // block it spans the whole block, and its Row and Column give the top-left cell.
                Excel.Range ma = sheet.Cells[cell.y, cell.x].MergeArea;
                if (ma.Rows.Count == 1 && ma.Columns.Count == 1)
                {
                    range = sheet.Cells[cell.y, cell.x];
                    // All seven font properties are overwritten, so the cell takes the whole style
                    // in font rather than keeping any old setting.
                    range.Font.Bold = font.Bold;
                    range.Font.ColorIndex = font.ColorIndex;
                    range.Font.Italic = font.Italic;
                    range.Font.Size = font.Size;
                    range.Font.Strikethrough = font.Strikethrough;
                    range.Font.Underline = font.Underline;
                    range.Font.Name = font.Name;
                }
                else
                {
                    // For a merged block, for example B2:D3 with C3 passed in, the font is written
                    // to B2, the top-left cell of the block.
                    range = sheet.Cells[ma.Row, ma.Column];
                    range.Font.Bold = font.Bold;
                    range.Font.ColorIndex = font.ColorIndex;
                    range.Font.Italic = font.Italic;
                    range.Font.Size = font.Size;
                    range.Font.Strikethrough = font.Strikethrough;
                    range.Font.Underline = font.Underline;
                    range.Font.Name = font.Name;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置单元格内容字体
        /// </summary>
        /// <param name="sheetName">工作表名</param>
        /// <param name="cell">单元格</param>
        /// <param name="font">字体格式</param>
        /// <returns></returns>
        public bool SetCellFont(string sheetName, Cell cell, FontX font)
        {
            // The name is turned into a sheet number before the core overload runs, so that lookup
            // happens outside the core overload's try block.
            return SetCellFont(exb.Sheet.GetSheetNum(sheetName), cell, font);
        }

        /// <summary>
        /// 设置单元格内容字体
        /// </summary>
        /// <param name="sheetCell">单元格坐标</param>
        /// <param name="font">字体格式</param>
        /// <returns></returns>
        public bool SetCellFont(SheetCell sheetCell, FontX font)
        {
            // A null sheetCell returns false before any Excel call, the same result the core
            // overload gives on failure.
            if (sheetCell == null) return false;
            return SetCellFont(sheetCell.sheetNum, sheetCell.cell, font);
        }

        /// <summary>
        /// 获取单元格中的字体样式
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">单元格</param>
        /// <returns>字体样式</returns>
        public FontX GetCellFont(int sheetNum, Cell cell)
        {
            // Unlike the setters this method has no try block, so an invalid sheet number or a
            // failing property read throws to the caller.
            FontX fontX = new FontX();
            Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
            Excel.Range range = sheet.Cells[cell.y, cell.x].MergeArea;
            Excel.Range theRange = sheet.Cells[cell.y, cell.x];
            // Same redirection as the setter: any cell of a merged block is read through the
            // block's top-left cell, so every cell in the block gives the same result.
            if (!(range.Rows.Count == 1 && range.Columns.Count == 1))
            {
                theRange = sheet.Cells[range.Row, range.Column];
            }

            // Each Font property is cast to the matching FontX field type; ColorIndex is cast to
            // the ColorIndex enum.
            fontX.Bold = (bool)theRange.Font.Bold;
            fontX.ColorIndex = (ColorIndex)theRange.Font.ColorIndex;
            fontX.Italic = (bool)theRange.Font.Italic;
            fontX.Size = (int)theRange.Font.Size;
            fontX.Strikethrough = (bool)theRange.Font.Strikethrough;
            // Underline holds an underline style number, so any style other than none, such as
            // single or double, maps to true.
            fontX.Underline = Convert.ToInt32(theRange.Font.Underline) != (int)Excel.XlUnderlineStyle.xlUnderlineStyleNone;
            fontX.Name = theRange.Font.Name.ToString();
            return fontX;
        }

        /// <summary>
        /// 获取单元格中的字体样式
        /// </summary>
        /// <param name="sheetName">工作表名</param>
        /// <param name="cell">单元格</param>
        /// <returns>字体样式</returns>
        public FontX GetCellFont(string sheetName, Cell cell)
        {
            // Resolves the sheet name through exb.Sheet.GetSheetNum and reads through the core
            // overload.
            return GetCellFont(exb.Sheet.GetSheetNum(sheetName), cell);
        }

        /// <summary>
        /// 获取单元格中的字体样式
        /// </summary>
        /// <param name="sheetCell">单元格坐标包括表名</param>
        /// <returns>字体样式</returns>
        public FontX GetCellFont(SheetCell sheetCell)
        {
            // This overload has no null check, unlike the SheetCell setters, so sheetCell must not
            // be null.
            return GetCellFont(sheetCell.sheetNum, sheetCell.cell);
        }

        /// <summary>
        /// 获取单元格中某一段文字的字体样式
        /// </summary>
        /// <param name="sheetCell">单元格坐标包括表名</param>
        /// <param name="starText">需要提取内容的开始位置</param>
        /// <param name="endText">需要提取内容的结束位置</param>
        /// <returns>字体样式</returns>
        public FontX GetCellFont_(SheetCell sheetCell, int starText, int endText)
        {
            // Passes the sheet number, cell and both span positions straight to the core overload.
            return GetCellFont_(sheetCell.sheetNum, sheetCell.cell, starText, endText);
        }

        /// <summary>
        /// 获取单元格中某一段文字的字体样式
        /// </summary>
        /// <param name="sheetNum">工作表序号</param>
        /// <param name="cell">单元格</param>
        /// <param name="starText">需要提取内容的开始位置</param>
        /// <param name="endText">需要提取内容的结束位置</param>
        /// <returns>字体样式</returns>
        public FontX GetCellFont_(int sheetNum, Cell cell, int starText, int endText)
        {
            // Reads the style of a span of characters instead of the whole cell; for a merged
            // block the span is taken from the top-left cell's text, as in the whole-cell methods.
            FontX fontX = new FontX();
            Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
            Excel.Range range = sheet.Cells[cell.y, cell.x].MergeArea;
            Excel.Range theRange = sheet.Cells[cell.y, cell.x];

            if (!(range.Rows.Count == 1 && range.Columns.Count == 1))
            {
                theRange = sheet.Cells[range.Row, range.Column];
            }

            // Characters takes a start position and a length, both 1-based. Passing endText - starText as
            // the length means starText 3 with endText 6 covers 3 characters, positions 3 to 5.
            fontX.Underline = Convert.ToInt32(theRange.Characters[starText, endText - starText].Font.Underline) != (int)Excel.XlUnderlineStyle.xlUnderlineStyleNone;
            // Each property is read through its own Characters call over the same start and
            // length.
            fontX.Bold = (bool)theRange.Characters[starText, endText - starText].Font.Bold;
            fontX.Italic = (bool)theRange.Characters[starText, endText - starText].Font.Italic;
            fontX.Size = (int)theRange.Characters[starText, endText - starText].Font.Size;
            fontX.Strikethrough = (bool)theRange.Characters[starText, endText - starText].Font.Strikethrough;
            fontX.Name = theRange.Characters[starText, endText - starText].Font.Name;
            fontX.ColorIndex = (ColorIndex)theRange.Characters[starText, endText - starText].Font.ColorIndex;
            return fontX;
        }

        /// <summary>
        /// 设置单元格中某一段文字的字体样式
        /// </summary>
        /// <param name="sheetNum">表格的标号</param>
        /// <param name="cell">单元格</param>
        /// <param name="starText">需要修改的开始位置</param>
        /// <param name="endText">需要修改的结束位置</param>
        /// <param name="fontX">字体样式</param>
        /// <returns>是否成功</returns>
        public bool SetCellFont(int sheetNum, Cell cell, int starText, int endText, FontX fontX)
        {
            // Same catch-all as the whole-cell setter: any Excel error during the span writes
            // yields false.
            try
            {
                Excel.Worksheet sheet = (Excel.Worksheet)wb.Worksheets[sheetNum];
                Excel.Range range;
                Excel.Range ma = sheet.Cells[cell.y, cell.x].MergeArea;
                // Unmerged cells are written directly and merged blocks through their top-left
                // cell, as in the whole-cell overload.
                if (ma.Rows.Count == 1 && ma.Columns.Count == 1)
                {
                    range = sheet.Cells[cell.y, cell.x];
                    // The same start and length pair as GetCellFont_: characters starText up to,
                    // not including, endText.
                    range.Characters[starText, endText - starText].Font.Underline = fontX.Underline;
                    // Only characters inside the span change; text before and after it keeps its
                    // own formatting.
                    range.Characters[starText, endText - starText].Font.Bold = fontX.Bold;
                    range.Characters[starText, endText - starText].Font.Italic = fontX.Italic;
                    range.Characters[starText, endText - starText].Font.Size = fontX.Size;
                    range.Characters[starText, endText - starText].Font.Strikethrough = fontX.Strikethrough;
                    range.Characters[starText, endText - starText].Font.Name = fontX.Name;
                    range.Characters[starText, endText - starText].Font.ColorIndex = fontX.ColorIndex;
                }
                else
                {
                    // Example: merged A1:C1 with B1 passed in sets the span inside A1's text.
                    range = sheet.Cells[ma.Row, ma.Column];
                    range.Characters[starText, endText - starText].Font.Underline = fontX.Underline;
                    range.Characters[starText, endText - starText].Font.Bold = fontX.Bold;
                    range.Characters[starText, endText - starText].Font.Italic = fontX.Italic;
                    range.Characters[starText, endText - starText].Font.Size = fontX.Size;
                    range.Characters[starText, endText - starText].Font.Strikethrough = fontX.Strikethrough;
                    range.Characters[starText, endText - starText].Font.Name = fontX.Name;
                    range.Characters[starText, endText - starText].Font.ColorIndex = fontX.ColorIndex;
                }
                // True means all seven span writes finished without an exception.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置单元格中某一段文字的字体样式
        /// </summary>
        /// <param name="sheetName">工作表名</param>
        /// <param name="cell">单元格</param>
        /// <param name="starText">需要修改的开始位置</param>
        /// <param name="endText">需要修改的结束位置</param>
        /// <param name="fontX">字体样式</param>
        /// <returns>是否成功</returns>
        public bool SetCellFont(string sheetName, Cell cell, int starText, int endText, FontX fontX)
        {
            // Resolves the sheet name first, then passes the same span positions and style to the
            // core overload.
            return SetCellFont(exb.Sheet.GetSheetNum(sheetName), cell, starText, endText, fontX);
        }

        /// <summary>
        /// 设置单元格中某一段文字的字体样式
        /// </summary>
        /// <param name="sheetCell">单元格坐标</param>
        /// <param name="starText">需要修改的开始位置</param>
        /// <param name="endText">需要修改的结束位置</param>
        /// <param name="fontX">字体样式</param>
        /// <returns>是否成功</returns>
        public bool SetCellFont(SheetCell sheetCell, int starText, int endText, FontX fontX)
        {
            // A null sheetCell returns false without touching Excel.
            if (sheetCell == null) return false;
            return SetCellFont(sheetCell.sheetNum, sheetCell.cell, starText, endText, fontX);
        }
    }
}
