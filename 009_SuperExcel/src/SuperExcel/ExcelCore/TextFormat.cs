/*
 * Reads and writes Excel font styling through COM interop, for a whole cell or for a span of
 * characters in its text. Each worker method takes the worksheet from wb by 1-based number, looks
 * at the target cell's MergeArea, and when the cell sits in a merged block it switches to that
 * block's top-left cell. Overloads taking a sheet name resolve the number through
 * exb.Sheet.GetSheetNum, and SheetCell overloads unpack sheetNum and cell before delegating. Font
 * values travel in FontX objects; the setters turn any exception into false, while the getters let
 * exceptions reach the caller.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace SuperExcel.ExcelCore
{
    /// <summary>
    /// 内核类，使用该类可以使用Excel对象
    /// </summary>
    public class TextFormat : ExcelExpBase
    { 
        /// <summary>
        /// 初始化实例
        /// </summary>
        /// <param name="exb">导航实例</param>
        public TextFormat(ExcelOpNav exb) : base(exb) { }

        #region Excel文本操作

        #region 单元格文本

        /// <summary>
        /// 设置单元格字体
        /// </summary>
        /// <param name="sheetNum">工作表编号, 从1开始</param>
        /// <param name="cell">单元格对象</param>
        /// <param name="font">字体</param>
        /// <returns></returns>
        public bool SetCellFont(int sheetNum, Cell cell, FontX font)
        {
            // Any interop failure, such as a sheet number out of range, ends in the catch below
            // and returns false; properties already written before the failure stay applied.
            try
            {
                // wb comes from the base class; the Worksheets collection is 1-based, so sheetNum
                // 1 is the first sheet.
                var nsheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
                // Cells takes row then column, so cell.y is the row and cell.x the column; an
                // unmerged cell's MergeArea is the cell itself, giving a 1 by 1 area.
                var cmer = ((Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cell.y, cell.x]).MergeArea;
                if (cmer.Rows.Count == 1 && cmer.Columns.Count == 1)
                {
                    var c = (Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cell.y, cell.x];
                    {
                        c.Font.Name = font.Name;
                        c.Font.Bold = font.Bold;
                        c.Font.Italic = font.Italic;
                        c.Font.Size = font.Size;
                        // GetCellFont casts the read value back to ColorIndex, so a FontX written
                        // here and read there carries the same index.
                        c.Font.ColorIndex = font.ColorIndex;
                        c.Font.Strikethrough = font.Strikethrough;
                        c.Font.Underline = font.Underline;
                    }
                    return true;
                }
                else
                {
                    // For a merged block, e.g. B2:D3 with cell at C3, MergeArea.Row is 2 and
                    // MergeArea.Column is 2, so the font is written to B2, the block's top-left
                    // cell.
                    var range = (Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cmer.Row, cmer.Column];
                    range.Font.Bold = font.Bold;
                    range.Font.Size = font.Size;
                    range.Font.Name = font.Name;
                    range.Font.ColorIndex = font.ColorIndex;
                    range.Font.Italic = font.Italic;
                    range.Font.Strikethrough = font.Strikethrough;
                    range.Font.Underline = font.Underline;
                    return true;
                }
            }
            catch
            {
                // The exception is dropped and only false reaches the caller.
                return false;
            }
        }

        /// <summary>
        /// 设置单元格字体
        /// </summary>
        /// <param name="sheetName">工作表名</param>
        /// <param name="cell">单元格对象</param>
        /// <param name="font">字体</param>
        /// <returns></returns>
        public bool SetCellFont(string sheetName, Cell cell, FontX font)
            => SetCellFont(exb.Sheet.GetSheetNum(sheetName), cell, font);

        /// <summary>
        /// 设置单元格字体
        /// </summary>
        /// <param name="sheetCell">带工作表的单元格对象</param>
        /// <param name="font">字体</param>
        /// <returns></returns>
        public bool SetCellFont(SheetCell sheetCell, FontX font)
        {
            // A null SheetCell yields false, the same failure signal the worker gives, instead of
            // a null dereference.
            if (sheetCell == null) return false;
            return SetCellFont(sheetCell.sheetNum, sheetCell.cell, font);
        }

        /// <summary>
        /// 获取单元格字体
        /// </summary>
        /// <param name="sheetNum">工作表编号, 从1开始</param>
        /// <param name="cell">单元格对象</param>
        /// <returns></returns>
        public FontX GetCellFont(int sheetNum, Cell cell)
        {
            // Every FontX field is overwritten in both branches below, so its defaults never reach
            // the caller.
            FontX font = new FontX();
            var nsheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
            // Same merge test as the setter: a 1 by 1 MergeArea means the cell stands alone.
            var mer = ((Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cell.y, cell.x]).MergeArea;
            if (mer.Rows.Count == 1 && mer.Columns.Count == 1)
            {
                var st = (Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cell.y, cell.x];
                // No try here, so a failing interop call or cast surfaces as an exception to the
                // caller.
                font.Bold = (bool)st.Font.Bold;
                font.ColorIndex = (ColorIndex)st.Font.ColorIndex;
                font.Italic = (bool)st.Font.Italic;
                // Convert.ToInt32 rounds a fractional size to the nearest integer, with halves
                // going to the even value; e.g. 10.5 becomes 10 and 11.5 becomes 12.
                font.Size = Convert.ToInt32(st.Font.Size);
                font.Strikethrough = (bool)st.Font.Strikethrough;
                // Underline collapses to a bool: any style other than none, such as double, reads
                // as true.
                font.Underline = Convert.ToInt32(st.Font.Underline) != (int)XlUnderlineStyle.xlUnderlineStyleNone;
                font.Name = st.Font.Name.ToString();
            }
            else
            {
                // Merged block: the font is read from its top-left cell, whatever cell inside the
                // block was asked for.
                var st2 = (Microsoft.Office.Interop.Excel.Range)nsheet.Cells[mer.Row, mer.Column];
                font.Bold = (bool)st2.Font.Bold;
                font.ColorIndex = (ColorIndex)st2.Font.ColorIndex;
                font.Italic = (bool)st2.Font.Italic;
                font.Size = Convert.ToInt32(st2.Font.Size);
                font.Strikethrough = (bool)st2.Font.Strikethrough;
                font.Underline = Convert.ToInt32(st2.Font.Underline) != (int)XlUnderlineStyle.xlUnderlineStyleNone;
                font.Name = st2.Font.Name.ToString();
            }
            // The returned FontX is a fresh object, not tied to the worksheet, so changing it
            // alters nothing until it is passed to SetCellFont.
            return font;
        }

        /// <summary>
        /// 获取单元格字体
        /// </summary>
        /// <param name="sheetName">工作表名</param>
        /// <param name="cell">单元格对象</param>
        /// <returns></returns>
        public FontX GetCellFont(string sheetName, Cell cell)
            => GetCellFont(exb.Sheet.GetSheetNum(sheetName), cell);

        /// <summary>
        /// 获取单元格字体
        /// </summary>
        /// <param name="sheetCell">带工作表的单元格对象</param>
        /// <returns>字体</returns>
        public FontX GetCellFont(SheetCell sheetCell)
            => GetCellFont(sheetCell.sheetNum, sheetCell.cell);

        /// <summary>
        /// 获取单元格部分文本样式
        /// </summary>
        /// <param name="sheetCell">带工作表的单元格对象</param>
        /// <param name="starText">文本开始下标(从1开始)</param>
        /// <param name="endText">文本结束下标</param>
        /// <returns></returns>
        public FontX GetCellFont_(SheetCell sheetCell, int starText, int endText)
            => GetCellFont_(sheetCell.sheetNum, sheetCell.cell, starText, endText);

        /// <summary>
        /// 获取单元格部分文本样式
        /// </summary>
        /// <param name="sheetNum">工作表编号从1开始</param>
        /// <param name="cell">单元格对象</param>
        /// <param name="starText">文本开始下标(从1开始)</param>
        /// <param name="endText">文本结束下标</param>
        /// <returns></returns>
        public FontX GetCellFont_(int sheetNum, Cell cell, int starText, int endText)
        {
            // Same flow as GetCellFont, but each property is read from a character span instead of
            // the whole cell.
            FontX font = new FontX();
            var nsheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
            var mre = ((Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cell.y, cell.x]).MergeArea;
            // txt starts as the requested cell and is replaced only when that cell belongs to a
            // larger merged area.
            var txt = (Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cell.y, cell.x];
            if (mre.Rows.Count != 1 || mre.Columns.Count != 1)
            {
                // Merged cells keep their text in the top-left cell, so the span is taken from
                // there.
                txt = (Microsoft.Office.Interop.Excel.Range)nsheet.Cells[mre.Row, mre.Column];
            }
            // Characters takes a start and a length, so endText - starText gives the length;
            // e.g. starText 1, endText 4 reads characters 1 to 3. Each property
            // read fetches a fresh Characters range over the same span.
            font.Underline = Convert.ToInt32(txt.get_Characters(starText, endText - starText).Font.Underline) != (int)XlUnderlineStyle.xlUnderlineStyleNone;
            font.Bold = (bool)(txt.get_Characters(starText, endText - starText).Font.Bold);
            font.Italic = (bool)txt.get_Characters(starText, endText - starText).Font.Italic;
            font.Size = Convert.ToInt32(txt.get_Characters(starText, endText - starText).Font.Size);
            font.Strikethrough = (bool)txt.get_Characters(starText, endText - starText).Font.Strikethrough;
            // The name is cast straight to string here, while the whole-cell reader calls ToString
            // on it.
            font.Name = (string)txt.get_Characters(starText, endText - starText).Font.Name;
            // The index read from the span is cast to ColorIndex, matching how SetCellFont writes
            // it.
            font.ColorIndex = (ColorIndex)(txt.get_Characters(starText, endText - starText).Font.ColorIndex);
            // No try in this method, so a span outside the text or a failed cast reaches the
            // caller as an exception.
            return font;
        }

        /// <summary>
        /// 设置单元格部分文本样式
        /// </summary>
        /// <param name="sheetNum">工作表编号从1开始</param>
        /// <param name="cell">单元格对象</param>
        /// <param name="starText">文本开始下标(包括), 1开始</param>
        /// <param name="endText">文本结束下标(不包括)</param>
        /// <param name="fontX">样式字体</param>
        /// <returns></returns>
        public bool SetCellFont(int sheetNum, Cell cell, int starText, int endText, FontX fontX)
        {
            // As in the whole-cell setter, any interop failure ends in false.
            try
            {
                var nsheet = (Microsoft.Office.Interop.Excel.Worksheet)wb.Worksheets[sheetNum];
                // txt is the requested cell unless the merge test below moves it to the block's
                // top-left cell.
                var txt = (Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cell.y, cell.x];
                var mreg = ((Microsoft.Office.Interop.Excel.Range)nsheet.Cells[cell.y, cell.x]).MergeArea;
                // More than one row or column in MergeArea means the cell is part of a merged
                // block.
                if (mreg.Rows.Count != 1 || mreg.Columns.Count != 1)
                {
                    txt = (Microsoft.Office.Interop.Excel.Range)nsheet.Cells[mreg.Row, mreg.Column];
                }
                // The span is start starText, length endText - starText, which matches the
                // documented exclusive end; e.g. 1 and 6 styles the first five
                // characters.
                txt.get_Characters(starText, endText - starText).Font.Underline = fontX.Underline;
                // Each line fetches a new Characters range over the same span and sets one
                // property on it.
                txt.get_Characters(starText, endText - starText).Font.Bold = fontX.Bold;
                txt.get_Characters(starText, endText - starText).Font.Italic = fontX.Italic;
                txt.get_Characters(starText, endText - starText).Font.Size = fontX.Size;
                txt.get_Characters(starText, endText - starText).Font.Strikethrough = fontX.Strikethrough;
                txt.get_Characters(starText, endText - starText).Font.Name = fontX.Name;
                // ColorIndex is written last; if any earlier line throws, the properties set
                // before it remain and the method returns false.
                txt.get_Characters(starText, endText - starText).Font.ColorIndex = fontX.ColorIndex;
                return true;
            }
            catch
            {
                // Failure is reported only as false, with no detail on which property failed.
                return false;
            }
        }

        /// <summary>
        /// 设置单元格部分文本样式
        /// </summary>
        /// <param name="sheetName">工作表名</param>
        /// <param name="cell">单元格对象</param>
        /// <param name="starText">文本开始下标(包括), 1开始</param>
        /// <param name="endText">文本结束下标(不包括)</param>
        /// <param name="fontX">字体</param>
        /// <returns></returns>
        public bool SetCellFont(string sheetName, Cell cell, int starText, int endText, FontX fontX)
            => SetCellFont(exb.Sheet.GetSheetNum(sheetName), cell, starText, endText, fontX);

        /// <summary>
        /// 设置单元格部分文本样式
        /// </summary>
        /// <param name="sheetCell">带工作表的单元格对象</param>
        /// <param name="starText">文本开始下标(从1开始)</param>
        /// <param name="endText">文本结束下标</param>
        /// <param name="fontX">字体</param>
        /// <returns></returns>
        public bool SetCellFont(SheetCell sheetCell, int starText, int endText, FontX fontX)
        {
            // A null SheetCell returns false before its fields are touched.
            if (sheetCell == null) return false;
            // sheetNum and cell are unpacked and handed with the span and font to the sheet-number
            // overload, which does the work.
            return SetCellFont(sheetCell.sheetNum, sheetCell.cell, starText, endText, fontX);
        }
        #endregion
        #endregion
    }
}
