using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Sky.Script;
using System.Windows.Forms;
using SuperExcel.ExcelCore;

namespace SuperExcel.NOPI.Excel
{
    public partial class Sheet : NpBase
    {
        public Sheet(NxOp np)
            : base(np)
        {

        }
        /// <summary>
        /// 获取所有的表格
        /// </summary>
        public List<HSSFSheet> Sheets
        {
            get
            {
                List<HSSFSheet> sheets = new List<HSSFSheet>();
                // Rebuilds the list from the workbook on every access, so callers always see the
                // current sheet order. A loop that reads it each time scans the whole workbook on
                // every pass.
                for (int i = 0; i < SheetCout; i++)
                {
                    sheets.Add((HSSFSheet)np.excel.GetSheetAt(i));
                }
                return sheets;
            }
        }
        /// <summary>
        /// 获取所有的名称
        /// </summary>
        public List<string> SheetNames
        {
            get
            {
                List<string> strres = new List<string>();

                foreach (HSSFSheet sheet in Sheets)
                {
                    strres.Add(sheet.SheetName);
                }
                return strres;
            }
        }
        /// <summary>
        /// 获取表格的总数量
        /// </summary>
        /// <returns></returns>
        public int SheetCout
        {
            get
            {
                return np.excel.NumberOfSheets;
            }
        }
        /// <summary>
        /// 通过数字表格索引得到相应的名称
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public HSSFSheet GetSheet(int table)
        {
            // Sheet numbers are 1-based: 1 returns the first sheet. Zero, negative numbers or
            // numbers past the count give null.
            if (table >= 1)
            {
                if (table <= Sheets.Count)
                {
                    table--; return Sheets[table];
                }
            }
            return null;
        }
        /// <summary>
        /// 通过名称获取得到HSSFSheets
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public HSSFSheet GetSheet(string name)
        {
            HSSFSheet sheet2 = null;

            foreach (HSSFSheet sheet in Sheets)
            {
                if (sheet.SheetName == name)
                {
                    sheet2 = sheet;
                    break;
                }
            }
            return sheet2;
        }
        /// <summary>
        /// 名字转换为几号表格,从第1张表开始
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int NameToNum(string name)
        {
            for (int i = 0; i < Sheets.Count; i++)
            {
                if (Sheets[i].SheetName == name)
                {
                    // Returns a 1-based position, and 0 when the name is not found. Callers
                    // subtract one to get the workbook index.
                    return i + 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 表格转换为名称
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public string NumToName(int num)
        {
            HSSFSheet sh = GetSheet(num);
            if (sh != null)
            {
                return sh.SheetName;
            }
            return "";
        }
        /// <summary>
        /// 创建并返回新的Sheet
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public HSSFSheet CreateSheet(string name)
        {
            // Creates a sheet only when no sheet already has that exact name, and returns null on
            // a duplicate.
            List<string> names = SheetNames.Where(t => t == name).ToList();
            if (names.Count == 0)
            {
                {
                    np.excel.CreateSheet(name);
                    return GetSheet(name);
                }
            }
            return null;
        }
        /// <summary>
        /// 创建表格,不返回Sheet对象
        /// </summary>
        /// <param name="name"></param>
        public void CreateSheet_Void(string name)
        {

            List<string> names = SheetNames.Where(t => t == name).ToList();
            if (names.Count == 0)
            {
                {
                    np.excel.CreateSheet(name);
                }
            }
        }
        /// <summary>
        /// 删除表格,支持现有表格
        /// </summary>
        /// <param name="name"></param>
        public bool DelSheet(string name)
        {
            if (GetSheet(name) != null)
            {
                // Looks the sheet up by name and converts it to a 0-based index for removal.
                np.excel.RemoveSheetAt(NameToNum(name) - 1);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置新的表格名称,支持现有表格
        /// </summary>
        /// <param name="name"></param>
        /// <param name="newName"></param>
        public void RenName(string name, string newName)
        {
            // If the name is unknown, NameToNum gives 0 and the index becomes -1.
            np.excel.SetSheetName(NameToNum(name) - 1, newName);
        }
        /// <summary>
        /// 复制新的Sheet
        /// </summary>
        /// <param name="name"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public HSSFSheet CopySheet(string name, string newName)
        {
            // Copies the sheet under the new name and then looks it up again by that name, so the
            // returned sheet is the copy.
            GetSheet(name).CopySheet(newName);
            return GetSheet(newName);
        }
        /// <summary>
        /// 更安全的复制Sheet,新的Sheet将插入到末尾,如果不成功返回false
        /// </summary>
        /// <param name="name"></param>
        /// <param name="newName"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool CopySheet2(string name, string newName)
        {
            HSSFSheet sheet = CopySheet(name, newName);
            // Clears the active and selected flags on the copy, so it is not shown as the selected
            // tab alongside the source sheet.
            sheet.IsActive = false;
            sheet.IsSelected = false;
            if (sheet == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 设置行高度,磅
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="y"></param>
        /// <param name="height"></param>
        public void SetRowHeight(string tabName,int y, double height)
        {
            HSSFSheet sheet = np.sheet.GetSheet(tabName);
            if (sheet != null)
            {
                IRow row = sheet.GetRow(y - 1);
                if (row == null)
                {
                    // Rows that were never written do not exist in the sheet, so one is created to
                    // hold the height.
                    row = sheet.CreateRow(y - 1);
                }
                if (row != null)
                {
                    row.HeightInPoints = (float)height;
                }

            }
        }
        /// <summary>
        /// 设置行高度,磅
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="y"></param>
        /// <param name="height"></param>
        public void SetRowHeight(int sheetIndex, int y, double height)
        {
            HSSFSheet sheet = np.sheet.GetSheet(sheetIndex);
            if (sheet != null)
            {
                IRow row = sheet.GetRow(y - 1);
                if (row == null)
                {
                    row = sheet.CreateRow(y - 1);
                }
                if (row != null)
                {
                    row.HeightInPoints = (float)height;
                }

            }
        }
        /// <summary>
        /// 获取行高度磅,如果是-1,表示不存在这个表格
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public double GetRowHeight(string tabName, int y)
        {
            HSSFSheet sheet = np.sheet.GetSheet(tabName);
            if (sheet != null)
            {
                // An undefined row makes GetRow return null, and the sheet's default height is
                // returned for it, so -1 only signals a missing sheet.
                IRow row = sheet.GetRow(y - 1);
                return row != null ? row.HeightInPoints : sheet.DefaultRowHeightInPoints;
            }
            return -1;
        }
        /// <summary>
        /// 获取行高度磅,如果是-1,表示不存在这个表格
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public double GetRowHeight(int sheetIndex, int y)
        {
            HSSFSheet sheet = np.sheet.GetSheet(sheetIndex);
            if (sheet != null)
            {
                // Same as the name-based overload: -1 signals only a missing sheet, not a missing
                // row.
                IRow row = sheet.GetRow(y - 1);
                return row != null ? row.HeightInPoints : sheet.DefaultRowHeightInPoints;
            }
            return -1;
        }
        /// <summary>
        /// 设置列的宽度,par正常情况是256,width字符长度10为中等
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="x"></param>
        /// <param name="width"></param>
        /// <param name="par"></param>
        public void SetColumnWidth(string tabName, int x, double width, int par = 256)
        {
            // Caps the width at 255 characters; Excel column widths are limited to 255 character
            // units. Only this overload clamps.
            if (width > 255)
            {
                width = 255;
            }
            HSSFSheet sheet = np.sheet.GetSheet(tabName);
            if (sheet != null)
            {
                // The width is in characters, and par turns it into the sheet's unit of 1/256
                // character. For example, 10 characters × 256 gives 2560.
                sheet.SetColumnWidth(x - 1, (int)(width * par));
            }
        }
        /// <summary>
        /// 设置列的宽度,par正常情况是256,width字符长度10为中等
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="x"></param>
        /// <param name="width"></param>
        /// <param name="par"></param>
        public void SetColumnWidth(string tabName, string xABC, double width, int par = 256)
        {
            // ABCToNum's result is passed as is and reduced by one inside the int overload
            // before reaching the sheet.
            SetColumnWidth(tabName, CellPar.ABCToNum(xABC), width, par);
        }
        /// <summary>
        /// 设置列的宽度,par正常情况是256,width字符长度10为中等
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="x"></param>
        /// <param name="width"></param>
        /// <param name="par"></param>
        public void SetColumnWidth(int sheetIndex, int y, double width, int par = 256)
        {
            HSSFSheet sheet = np.sheet.GetSheet(sheetIndex);
            if (sheet != null)
            {
                sheet.SetColumnWidth(y - 1, (int)(width * par));
            }
        }
        /// <summary>
        /// 设置列的宽度,par正常情况是256,width字符长度10为中等
        /// </summary>
        /// <param name="sheetIndex">表格索引</param>
        /// <param name="xABC">列ABC格式</param>
        /// <param name="width">宽度</param>
        /// <param name="par">显示比例</param>
        public void SetColumnWidth(int sheetIndex, string xABC, int width, int par = 256)
        {
            // Same single reduction as the name-based overload.
            SetColumnWidth(sheetIndex, CellPar.ABCToNum(xABC), (double)width, par);
        }
        /// <summary>
        /// 获取列宽,返回-1代表错误
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public double GetColumnWidth(string tabName, int x)
        {
            HSSFSheet sheet = np.sheet.GetSheet(tabName);
            if (sheet != null)
            {
                // Converts back from 1/256-character units to characters, e.g. 2560 gives 10.0. It
                // returns -1 only when the sheet is not found.
                return sheet.GetColumnWidth(x - 1) / 256.0;
            }
            return -1;
        }
        /// <summary>
        /// 获取列宽,返回-1代表错误
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public double GetColumnWidth(int sheetIndex, int x)
        {
            HSSFSheet sheet = np.sheet.GetSheet(sheetIndex);
            if (sheet != null)
            {
                return sheet.GetColumnWidth(x - 1) / 256.0;
            }
            return -1;
        }
        /// <summary>
        /// 获取某一行所有的单元格
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        public List<CellObj> GetRowXCells(int sheet_,int y)
        {
            List<CellObj> cells = new List<CellObj>();
            IRow row = np.sheet.GetSheet(sheet_).GetRow(y-1);
            if (row != null)
            {
                // The bound is inclusive of LastCellNum, which is one past the last cell, so one
                // extra index is probed. GetCell may then return null for it, which is skipped.
                for (int i = row.FirstCellNum; i <= row.LastCellNum; i++)
                {
                        SheetCellPar par = new SheetCellPar(np.sheet.NumToName(sheet_), i + 1, y, 1, 1);
                        CellObj cell = np.cell.GetCell(par, true, false);
                        if (cell != null)
                        {
                            cells.Add(cell);
                        }
                    
                }
            }
            // Merged cells report the same underlying cell from several columns, so duplicates are
            // removed by Cell.
            cells = cells.Distinct_ExcelOp(t => t.Cell).ToList();
            return cells;
        }
        /// <summary>
        /// 获取一行的单元格个数
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        public int GetColumnCout(int sheet_ ,int y)
        {
            IRow row = np.sheet.GetSheet(sheet_).GetRow(y - 1);
            if (row != null)
            {
                // LastCellNum is already one past the last cell index, or -1 for an empty row,
                // which counts as 0.
                return Math.Max(0, (int)row.LastCellNum);
            }
            return 0;
        }
        /// <summary>
        /// 获取工作表单元格行数
        /// </summary>
        /// <param name="sheet_"></param>
        /// <returns></returns>
        public int GetRowCout(int sheet_)
        {
            // LastRowNum is 0-based, so adding one gives the count of rows up to and including the
            // last one.
            return np.sheet.GetSheet(sheet_).LastRowNum + 1;
        }
        /// <summary>
        /// 获取某一列所有的单元格
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public List<CellObj> GetColumnXCells(int sheet_, int x)
        {
            List<CellObj> cells = new List<CellObj>();
            HSSFSheet sheet = np.sheet.GetSheet(sheet_);
            // Skips undefined rows, so the result lists only cells in rows that exist.
            for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row != null)
                {
                    SheetCellPar par = new SheetCellPar(np.sheet.NumToName(sheet_), x, i+1, 1, 1);
                    CellObj cell = np.cell.GetCell(par, true, false);
                    if (cell != null)
                    {
                        cells.Add(cell);
                    }
                }
            }
            cells = cells.Distinct_ExcelOp(t => t.Cell).ToList();
            return cells;
        }
        /// <summary>
        /// 插入行(没有测试)
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="columnX"></param>
        /// <param name="num"></param>
        public void InsertRowX(int sheet, int columnX, int num = 1)
        {
            HSSFSheet sh = GetSheet(sheet);
            int ColumnIndex = columnX - 1;
            if (ColumnIndex > sh.LastRowNum)
            {
                return;
            }
            // Moves rows from the 0-based start index through the last row down by num, copying
            // row heights and resetting the original rows. When the start index is past the last
            // row there is nothing to move, so the method returns early.
            sh.ShiftRows(ColumnIndex, sh.LastRowNum, num, true, true, true);
        }
        /// <summary>
        /// 删除行(没有测试)
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="columnX"></param>
        public void DeleteRowX(int sheet, int columnX)
        {
            HSSFSheet sh = GetSheet(sheet);
            foreach (CellObj c in GetRowXCells(sheet, columnX))
            {
                np.cell.CanMergerCell(c.par);//拆分单元格
            }
            // The start index here is columnX itself, not columnX - 1, so rows from the one after
            // the 1-based row columnX move up by one. That overwrites the target row. Merged
            // regions on that row are split first, in the loop above, so the shift does not carry
            // stale merges.
            sh.ShiftRows(columnX, sh.LastRowNum, -1);
        }
        /// <summary>
        /// 复制一行(没有测试)
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="toY"></param>
        /// <param name="isSetRowHeight"></param>
        public void CopyRow(int sheet, int codeY, int toY, bool isSetRowHeight = true)
        {

            HSSFSheet sheet1 = GetSheet(sheet);
            // CopyRow takes 0-based indexes, so both 1-based row numbers drop by one, e.g. row 5
            // maps to index 4. The height is then reapplied through SetRowHeight, which creates
            // the target row if it is absent.
            sheet1.CopyRow(codeY - 1, toY - 1);
            if (isSetRowHeight)
            {
                double hight = GetRowHeight(sheet1.SheetName, codeY);
                SetRowHeight(sheet1.SheetName, toY, hight);
            }
        }
        /// <summary>
        /// 复制多行(没有测试)
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="toY"></param>
        /// <param name="Num"></param>
        /// <param name="isSetRowHeight"></param>
        public void CopyRows(int sheet, int codeY, int toY, int Num, bool isSetRowHeight = true)
        {
            int i = 0;
            for (i = 0; i < Num; i++)
            {
                // The isSetRowHeight argument is not forwarded; true is always passed, so heights
                // are always copied.
                CopyRow(sheet, codeY, toY + i, true);
            }
        }
        /// <summary>
        /// 复制新的行,不改变原来的行结构
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        public void CopyRowNew(int sheet, int codeY, int curY, int num = 1)
        {
            CopyRowNew(sheet, codeY, curY, num, null);
        }
        /// <summary>
        /// 复制新的行,不改变原来的行结构
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        public void CopyRowNew(int sheet, int codeY, int curY, int num, ifClear isClsfun)
        {

            HSSFSheet sh = np.sheet.GetSheet(sheet);
            IRow row1 = sh.GetRow(codeY - 1);
            if (row1 == null)
            {
                row1 = sh.CreateRow(codeY - 1);
            }
            List<CellObj> mp2 = new List<CellObj>();
            // The upper bound is exclusive: LastCellNum is one past the last cell index, e.g.
            // cells at 0..3 give 4. GetRowXCells, by contrast, uses an inclusive bound.
            for (int i = row1.FirstCellNum; i < row1.LastCellNum; i++)
            {
                SheetCellPar par1 = new SheetCellPar(sheet, i + 1, codeY, 1, 1);
                CellObj c1 = np.cell.GetCell(par1, true, false);
                if (c1 != null)
                {
                    mp2.Add(c1);
                }
            }
            // Removes duplicate cells by their string form, so a merged cell reached from several
            // columns is copied only once per target row.
            mp2 = LinqExp.SysDis(mp2,t=>t.ToString()).ToList();
            foreach (CellObj c in mp2)
            {
                bool ifclear = false;
                for (int i = 0; i < num; i++)
                {
                    // Each target keeps the source cell's column x and steps down one row per
                    // copy, so num copies fill rows curY through curY+num-1.
                    SheetCellPar par = new SheetCellPar(sheet, c.par.x, curY + i, 1, 1);
                    if (isClsfun != null)
                    {
                        // The callback decides per source cell and target row whether the copy
                        // clears the value. Without a callback, ifclear stays false and values are
                        // copied.
                        ifclear = isClsfun(c, par);
                    }
                    c.Copy(par, ifclear, true, true);
                }
            }

        }
        /// <summary>
        ///  正确找到粘贴行,复制的行别删除的结构
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        /// <param name="isClsfun"></param>
        public void CopyRowNew2(int sheet, int codeY, int curY, int num, ifClear isClsfun)
        {
            for (int i = 0; i < num; i++)
            {
                // Copies row by row with a matching offset, so a block of num source rows keeps
                // its order at the destination, e.g. codeY=3, curY=10, num=2 maps 3→10 and 4→11.
                this.CopyRowNew(sheet, codeY + i, curY + i, 1, isClsfun);
            }
        }
        /// <summary>
        /// 插入新的多行
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="toY"></param>
        /// <param name="num"></param>
        public void InsertRowX(int sheet, int codeY, int toY, int num, bool isClear)
        {
            int i = 0;
            for (i = 0; i < num; i++)
            {
                // Always copies the same source row codeY into each target row. The isClear
                // argument is not read.
                CopyRow(sheet, codeY, toY + i, true);
            }
        }
        /// <summary>
        /// 此种方法允许插入的时候,生成第一行自己的样式
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="toY"></param>
        /// <param name="num"></param>
        public void InsertRowX2(int sheet, int codeY, int toY, int num)
        {
            int i = 0;
            for (i = 0; i < num; i++)
            {
                // Unlike InsertRowX, the source row advances with the target, so each new row
                // takes its own matching source layout.
                CopyRow(sheet, codeY + i, toY + i, true);
            }
        }
        /// <summary>
        /// 插入新的行然后复制
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        public void InsertAndCopyNew(int sheet, int codeY, int curY, int num = 1)
        {
            InsertAndCopyNew(sheet, codeY, curY, num, null);
        }
        /// <summary>
        /// 插入新的行然后复制
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        public void InsertAndCopyNew(int sheet, int codeY, int curY, int num, ifClear isClsfun)
        {
            // Shifts existing rows down by num from the target row first, so CopyRowNew then
            // writes into blank rows instead of overwriting content. The order matters: copying
            // first would push the fresh copies down with everything else.
            InsertRowX(sheet, curY, num);
            CopyRowNew(sheet, codeY, curY, num, isClsfun);
        }
        /// <summary>
        /// 插入新的行然后复制
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="codeY"></param>
        /// <param name="curY"></param>
        /// <param name="num"></param>
        public void InsertAndCopyNew2(int sheet, int codeY, int curY, int num, ifClear isClsfun)
        {
            // Same insert-then-copy order as InsertAndCopyNew, but each inserted row takes its
            // layout from the matching source row codeY+i rather than all from codeY. If codeY is
            // at or below curY, the shift has already moved those source rows down by num.
            InsertRowX(sheet, curY, num);
            CopyRowNew2(sheet, codeY, curY, num, isClsfun);
        }
    }
    /// <summary>
    /// 复制单元格时判断是否清除其值
    /// </summary>
    public delegate bool ifClear(CellObj c, SheetCellPar par);
}
