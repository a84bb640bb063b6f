/*
 * Wraps a SheetHandle so script code can read cells, list rows and columns, copy rectangular
 * ranges and save the workbook. Every cell lookup ends in nx.cell.GetCell, whether it comes
 * through an indexer, a text position or separate sheet, column and row values. Each result is
 * returned as a 单元格 built around the same nx, so all wrappers share one handle. Sheet names become
 * sheet numbers through the 工作表 field, and column letters become numbers through the ABCToNum
 * helpers. The path properties and 保存 prefer nx.savePath over nx.file whenever savePath is not
 * empty.
 */
using SuperExcel;
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;
using SuperExcel.ExcelCore;

namespace Sky.Script
{
    public class 表格
    {
        /// <summary>
        /// Used by the name-based row and column listings to turn a sheet name into its number with
        /// 名称转序号.
        /// </summary>
        public 工作表 工作表;
        /// <summary>
        /// Every method reads and writes through this handle, and every 单元格 returned here is built
        /// with this same instance.
        /// </summary>
        SheetHandle nx;

        /// <summary>
        /// Takes a text position such as 2-B5; the single-string 取单元格 holds the parsing rules and
        /// the exception it raises.
        /// </summary>
        public 单元格 this[string 单元格名称]
        {
            get
            {
                return 取单元格(单元格名称);
            }
        }

        /// <summary>
        /// The multi-key indexers only forward to the matching 取单元格 overload, so they throw the
        /// same ArgumentOutOfRangeException when no cell comes back.
        /// </summary>
        public 单元格 this[string 工作表名称, string 单元格列名, int 单元格行号]
        {
            get
            {
                return 取单元格(工作表名称, 单元格列名, 单元格行号);
            }
        }

        public 单元格 this[string 工作表名称, int 单元格列号, int 单元格行号]
        {
            get
            {
                return 取单元格(工作表名称, 单元格列号, 单元格行号);
            }
        }

        public 单元格 this[int 工作表序号, string 单元格列名, int 单元格行号]
        {
            get
            {
                return 取单元格(工作表序号, 单元格列名, 单元格行号);
            }
        }

        public 单元格 this[int 工作表序号, int 单元格列号, int 单元格行号]
        {
            get
            {
                return 取单元格(工作表序号, 单元格列号, 单元格行号);
            }
        }

        public string 文件路径
        {
            get
            {
                // A non-empty savePath wins over the opened file's path; 保存 relies on this to pick
                // its target.
                if (nx.savePath != "")
                    return nx.savePath;
                return nx.file;
            }
        }

        public string 文件名
        {
            get
            {
                // Same choice of savePath over file as 文件路径, with the chosen path handed to
                // OSEnvironment.GetDirName.
                if (nx.savePath != "")
                    return OSEnvironment.GetDirName(nx.savePath);
                return OSEnvironment.GetDirName(nx.file);
            }
        }

        public string 文件目录
        {
            get
            {
                // Same choice again, this time passed to OSEnvironment.GetDir.
                if (nx.savePath != "")
                    return OSEnvironment.GetDir(nx.savePath);
                return OSEnvironment.GetDir(nx.file);
            }
        }

        #region 保存
        public void 保存()
        {
            // Writes to savePath when it is set, otherwise back over nx.file.
            nx.Save(文件路径);
        }
        public void 另存(string 保存路径)
        {
            // Passes the path straight to Save with no check for null or empty here.
            nx.Save(保存路径);
        }
        #endregion

        #region 
        public List<单元格> 全部单元格
        {
            get
            {
                // Builds a new list of fresh wrappers on every read, so adding to or removing from
                // the list does not touch the workbook.
                var a = nx.cell.GetAllCell();
                List<单元格> l = new();
                foreach (var v in a)
                    l.Add(new(nx, v));
                return l;
            }
        }

        public List<单元格> 取某行全部单元格(int 工作表序号, int 行号)
        {
            List<单元格> l = new();
            // Sheet and row numbers go straight to GetRowXCells; no range check is made here.
            var a = nx.sheet.GetRowXCells(工作表序号, 行号);
            foreach (var v in a)
                l.Add(new(nx, v));
            return l;
        }

        public List<单元格> 取某行全部单元格(string 工作表名称, int 行号)
        {
            // Resolves the name first, then reuses the numbered overload.
            var sheetNum = 工作表.名称转序号(工作表名称);
            return 取某行全部单元格(sheetNum, 行号);
        }

        public List<单元格> 取某列全部单元格(int 工作表序号, int 列号)
        {
            List<单元格> l = new();
            var a = nx.sheet.GetColumnXCells(工作表序号, 列号);
            foreach (var v in a)
                l.Add(new(nx, v));
            return l;
        }

        public List<单元格> 取某列全部单元格(string 工作表名称, int 列号)
        {
            var sheetNum = 工作表.名称转序号(工作表名称);
            return 取某列全部单元格(sheetNum, 列号);
        }

        public List<单元格> 取某列全部单元格(string 工作表名称, string 列号)
        {
            // Converts letters to a column number with 字母转列号, then uses the name-based overload,
            // which in turn resolves the sheet name.
            var columnNum = 字母转列号(列号);
            return 取某列全部单元格(工作表名称, columnNum);
        }

        public List<单元格> 取某列全部单元格(int 工作表序号, string 列号)
        {
            var columnNum = 字母转列号(列号);
            return 取某列全部单元格(工作表序号, columnNum);
        }

        /// <summary>
        /// Always throws; the 单元格 return type only lets the parser below write return NO名称(...).
        /// </summary>
        单元格 NO名称(string position)
        {
            throw new ArgumentOutOfRangeException($"没有此工作表,请检查后重试 - {position}");
        }

        public 单元格 取单元格(string 单元格位置)
        {
            // Null or blank input fails before any parsing.
            if (单元格位置 is null || 单元格位置.Trim() == "") return NO名称(单元格位置);
            单元格位置 = 单元格位置.Trim();

            // Expects exactly one dash, with the sheet number before it and the cell name after
            // it. For 2-B5 the parts are 2 and B5. Input like 1-A-2 gives three parts and fails,
            // as does a sheet number of 0 or below.
            var a = 单元格位置.Split('-');
            if (a.Length != 2 || !int.TryParse(a[0], out int sheetNum) || sheetNum <= 0)
                return NO名称(单元格位置);

            string cellName = "", number = "";
            bool IsSub = false;

            // Letters accepted by BoxSelector.isABC are gathered until the first other character.
            // From then on digits form the row, and the first non-digit ends the scan. For AB12x,
            // cellName is AB, number is 12 and the x is ignored.
            for (int i = 0; i < a[1].Length; i++)
            {
                char ch = a[1][i];
                if (BoxSelector.isABC(ch) && !IsSub)
                {
                    cellName += ch;
                }
                else
                {
                    IsSub = true;
                    if (!BoxSelector.CharIsNum(ch))
                        break;
                    number += ch;
                }
            }

            // A cell name with no digits, or row 0, fails. A name made only of digits leaves
            // cellName empty, and it is passed on as is.
            if (IsSub && number != "")
            {
                int row = int.Parse(number);
                if (row > 0)
                {
                    // Upper-cases the column letters before the lookup by sheet number.
                    return 取单元格(sheetNum, cellName.ToUpper(), row);
                }
            }

            return NO名称(单元格位置);
        }

        public 单元格 取单元格(string 工作表名称, string 单元格列名, int 单元格行号)
        {
            SheetCellPar sc = new(工作表名称, 单元格列名, 单元格行号, 1, 1);
            // A null result means no cell came back for these keys and is turned into an
            // exception, so callers never receive a null 单元格.
            CellObj c = this.nx.cell.GetCell(sc, true, true);
            if (c == null)
                throw new ArgumentOutOfRangeException($"没有此工作表,请检查后重试 - {工作表名称},{单元格列名},{单元格行号}");
            return new 单元格(nx, c);
        }

        public 单元格 取单元格(string 工作表名称, int 单元格列号, int 单元格行号)
        {
            SheetCellPar sc = new(工作表名称, 单元格列号, 单元格行号, 1, 1);
            CellObj c = this.nx.cell.GetCell(sc, true, true);
            if (c == null)
                throw new ArgumentOutOfRangeException($"没有此工作表,请检查后重试 - {工作表名称},{单元格列号},{单元格行号}");
            return new 单元格(nx, c);
        }

        public 单元格 取单元格(int 工作表序号, string 单元格列名, int 单元格行号)
        {
            SheetCellPar sc = new(工作表序号, 单元格列名, 单元格行号, 1, 1);
            CellObj c = this.nx.cell.GetCell(sc, true, true);
            if (c == null)
                throw new ArgumentOutOfRangeException($"没有此工作表,请检查后重试 - {工作表序号},{单元格列名},{单元格行号}");
            return new 单元格(nx, c);
        }

        public 单元格 取单元格(int 工作表序号, int 单元格列号, int 单元格行号)
        {
            SheetCellPar sc = new(工作表序号, 单元格列号, 单元格行号, 1, 1);
            CellObj c = this.nx.cell.GetCell(sc, true, true);
            if (c == null)
                throw new ArgumentOutOfRangeException($"没有此工作表,请检查后重试 - {工作表序号},{单元格列号},{单元格行号}");
            return new 单元格(nx, c);
        }
        #endregion

        public string 列号转字母(int 列号)
        {
            return SuperExcel.ExcelCore.Cell.NumToABC(列号);
        }

        public int 字母转列号(string 字母)
        {
            return SuperExcel.ExcelCore.Cell.ABCToNum(字母);
        }

        /// <summary>
        /// Copies a block of ColumnNumber by RowNumber cells one at a time, walking each column top
        /// to bottom before moving right. With codeColumn 2, codeRow 3 and a 2 by 2 block, the
        /// sources are (2,3), (2,4), (3,3) and (3,4). Each is copied to newColumn and newRow plus
        /// the same offsets. Counts of zero or less copy nothing and return true.
        /// </summary>
        public bool 区域复制(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> Lcell_name = new();
            bool ok = true;
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int g = 0; g < RowNumber; g++)
                {
                    SheetCellPar scp = new(codeSheet, codeColumn + i, codeRow + g, 1, 1);
                    SheetCellPar sc = new(newSheet, newColumn + i, newRow + g, 1, 1);
                    CellObj c1 = this.nx.cell.GetCell(scp, true, true);
                    // A missing source cell marks the copy as failed, but the loop goes on with
                    // the rest of the block.
                    if (c1 == null)
                        ok = false;
                    else
                    {
                        // Keys the cell by the position GetCell reports, so when several requested
                        // positions come back as the same cell it is copied only once.
                        var has = Lcell_name.Where(t => t == c1.par.SheetNum_ + "->" + c1.par.x + "," + c1.par.y);
                        if (has.Count() == 0)
                        {
                            // The flag is passed for both the row-height and column-width
                            // arguments of Copy. A null result marks failure without stopping the
                            // loop.
                            if (c1.Copy(sc, false, 是否复制行高列宽, 是否复制行高列宽) == null)
                                ok = false;
                            Lcell_name.Add(c1.par.SheetNum_ + "->" + c1.par.x + "," + c1.par.y);
                        }
                    }
                }
            }
            return ok;
        }

        public bool 区域复制(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> Lcell_name = new();
            bool ok = true;
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int g = 0; g < RowNumber; g++)
                {
                    // Column letters are converted with CellPar.ABCToNum on every pass, then the
                    // offsets are added as in the numeric overload.
                    SheetCellPar scp = new(codeSheet, CellPar.ABCToNum(codeColumn) + i, codeRow + g, 1, 1);
                    SheetCellPar sc = new(newSheet, CellPar.ABCToNum(newColumn) + i, newRow + g, 1, 1);
                    CellObj c1 = this.nx.cell.GetCell(scp, true, true);
                    if (c1 == null)
                        ok = false;
                    else
                    {
                        var has = Lcell_name.Where(t => t == c1.par.SheetNum_ + "->" + c1.par.x + "," + c1.par.y);
                        if (has.Count() == 0)
                        {
                            if (c1.Copy(sc, false, 是否复制行高列宽, 是否复制行高列宽) == null)
                                ok = false;
                            Lcell_name.Add(c1.par.SheetNum_ + "->" + c1.par.x + "," + c1.par.y);
                        }
                    }
                }
            }
            return ok;
        }

        public bool 区域复制(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn,
            int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {

            List<string> Lcell_name = new();
            bool ok = true;
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int g = 0; g < RowNumber; g++)
                {
                    SheetCellPar scp = new(codeSheet, codeColumn + i, codeRow + g, 1, 1);
                    SheetCellPar sc = new(newSheet, newColumn + i, newRow + g, 1, 1);
                    CellObj c1 = this.nx.cell.GetCell(scp, true, true);
                    if (c1 == null)
                        ok = false;
                    else
                    {
                        // The sheet-name overloads key by sheetName instead of SheetNum_, so the
                        // duplicate check works the same way.
                        var cellName = c1.par.sheetName + "->" + c1.par.x + "," + c1.par.y;
                        var has = Lcell_name.Where(t => t == cellName);
                        if (has.Count() == 0)
                        {
                            if (c1.Copy(sc, false, 是否复制行高列宽, 是否复制行高列宽) == null)
                                ok = false;
                            Lcell_name.Add(cellName);
                        }
                    }
                }
            }
            return ok;
        }

        public bool 区域复制(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> Lcell_name = new();
            bool ok = true;
            for (int i = 0; i < ColumnNumber; i++)
            {
                for (int g = 0; g < RowNumber; g++)
                {
                    // Same walk and duplicate rule as the other overloads, with both sheets given
                    // by name and both columns given as letters.
                    SheetCellPar scp = new(codeSheet, CellPar.ABCToNum(codeColumn) + i, codeRow + g, 1, 1);
                    SheetCellPar sc = new(newSheet, CellPar.ABCToNum(newColumn) + i, newRow + g, 1, 1);
                    CellObj c1 = this.nx.cell.GetCell(scp, true, true);
                    if (c1 == null)
                        ok = false;
                    else
                    {
                        var cellName = c1.par.sheetName + "->" + c1.par.x + "," + c1.par.y;

                        var has = Lcell_name.Where(t => t == cellName);
                        if (has.Count() == 0)
                        {
                            if (c1.Copy(sc, false, 是否复制行高列宽, 是否复制行高列宽) == null)
                                ok = false;
                            Lcell_name.Add(cellName);
                        }
                    }
                }
            }
            return ok;
        }
    }
}
