/*
 * Wraps one open spreadsheet object (NxOp) behind members for script use: file path and save,
 * whole-sheet, row and column cell lists, single-cell lookup and rectangular region copy. Every
 * returned 单元格 is built on the same xls instance, and the 工作表 helper is also built on it. That
 * helper turns a sheet name into an index for the name-based row and column overloads. Cell
 * lookups end in xls.cell.GetCell with a SheetCellPar whose last two arguments are 1, 1; a null
 * result becomes an ArgumentOutOfRangeException. The position-string parser and the indexers all
 * pass through the typed 取单元格 overloads.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using SuperExcel.ExcelCore;
using System.Collections.Generic;
 
namespace Sky.Script
{
  
    public class 表格
    {
        /// <summary>
        /// Built from the same xls in both constructors; the name-based row and column overloads
        /// call its 名称转序号 to turn a sheet name into the index they pass on.
        /// </summary>
        public 工作表 工作表;
      
        /// <summary>
        /// Shared by every 单元格 this class creates, so they all work on the same open document as
        /// this wrapper.
        /// </summary>
        NxOp xls;

        /// <summary>
        /// 文件路径
        /// </summary>
        public string 文件路径
        {
            // savePath wins whenever it is not the empty string; otherwise the opened file path is
            // returned. Example: file "a.xlsx" with savePath "" gives "a.xlsx", and setting
            // savePath to "b.xlsx" gives "b.xlsx".
            get
            {
                if (xls.savePath != "")
                {
                    return xls.savePath;
                }
                return xls.file;
            }
        }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string 文件名
        {
            get
            {
                if (xls.savePath != "")
                {
                    // Uses the same precedence as 文件路径, with the chosen path passed to GetDirName.
                    return CoreSYS.OSEnvironment.GetDirName(xls.savePath);
                }
                return CoreSYS.OSEnvironment.GetDirName(xls.file);
            }
        }
        /// <summary>
        /// 文件目录
        /// </summary>
        public string 文件目录
        {
            get
            {
                if (xls.savePath != "")
                {
                    // Uses the same precedence as 文件路径, with the chosen path passed to GetDir.
                    return CoreSYS.OSEnvironment.GetDir(xls.savePath);
                }
                return CoreSYS.OSEnvironment.GetDir(xls.file);
            }
        }

        /// <summary>
        /// 用已有的Excel操作对象创建。
        /// </summary>
        public 表格(NxOp xls)
        {
            // The object is stored as given and Open is not called here, so the caller decides
            // which document it holds.
            this.xls = xls;
            this.工作表 = new 工作表(xls);
        }

        /// <summary>
        /// 创建一个Excel操作对象。
        /// <param name="欲编辑的Excel文件">欲编辑的Excel文件相对地址</param>
        /// </summary>
        public 表格(string 欲编辑的Excel文件)
        {
            xls = new NxOp();
            // Open runs before 工作表 is built, so the helper receives the object after the file has
            // been opened.
            xls.Open(欲编辑的Excel文件);
            this.工作表 = new 工作表(xls);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void 保存()
        {
            // Saves to 文件路径, which is savePath when it is set and otherwise the file that was
            // opened.
            xls.Save(文件路径);
        }
        /// <summary>
        /// 另存
        /// </summary>
        public void 另存(string 保存路径)
        {
            // The given path goes straight to Save without passing through 文件路径.
            xls.Save(保存路径);
        }
        /// <summary>
        /// 取全部单元格
        /// </summary>
        public List<单元格> 全部单元格
        {
            get
            {
                // A fresh list of new wrappers is built on every read, so two reads return
                // different list and 单元格 instances for the same cells.
                List<CellObj> cs = xls.cell.GetAllCell();
                List<单元格> Lcs = new List<单元格>();
                foreach (CellObj c in cs)
                {
                    Lcs.Add(new 单元格(xls, c));
                }
                return Lcs;
            }
        }

        /// <summary>
        /// 取某行全部单元格
        /// </summary>
        public List<单元格> 取某行全部单元格(int 工作表序号, int 行号)
        {
            List<单元格> Lcs = new List<单元格>();
            // The sheet index and row number are passed through to GetRowXCells unchanged, and
            // each CellObj it returns is wrapped with the shared xls.
            List<CellObj> cs = xls.sheet.GetRowXCells(工作表序号, 行号);
            foreach (CellObj c in cs)
            {
                Lcs.Add(new 单元格(xls, c));
            }
            return Lcs;
        }

        /// <summary>
        /// 取某行全部单元格
        /// </summary>
        public List<单元格> 取某行全部单元格(string 工作表名称, int 行号)
        {
            // Resolves the name to an index first, then reuses the index overload so both share
            // one code path.
            int 工作表序号 = 工作表.名称转序号(工作表名称);
            return 取某行全部单元格(工作表序号, 行号);
        }

        /// <summary>
        /// 取某列全部单元格
        /// 
        /// </summary>
        public List<单元格> 取某列全部单元格(int 工作表序号, int 列号)
        {
            List<单元格> Lcs = new List<单元格>();
            // Same as the row version but through GetColumnXCells; the column number is passed
            // through unchanged.
            List<CellObj> cs = xls.sheet.GetColumnXCells(工作表序号, 列号);
            foreach (CellObj c in cs)
            {
                Lcs.Add(new 单元格(xls, c));
            }
            return Lcs;
        }

        /// <summary>
        /// 取某列全部单元格
        /// 
        /// </summary>
        public List<单元格> 取某列全部单元格(string 工作表名称, int 列号)
        {
            int 工作表序号 = 工作表.名称转序号(工作表名称);
            return 取某列全部单元格(工作表序号, 列号);
        }

        /// <summary>
        /// 取某列全部单元格
        /// 
        /// </summary>
        public List<单元格> 取某列全部单元格(string 工作表名称, string 列号)
        {
            // The column letters are converted by 字母转列号, and the call then falls to the
            // name-and-number overload.
            int x = 字母转列号(列号);
            return 取某列全部单元格(工作表名称, x);
        }

        /// <summary>
        /// 取某列全部单元格
        /// 
        /// </summary>
        public List<单元格> 取某列全部单元格(int 工作表序号, string 列号)
        {
            // Same conversion as the name-based letter overload, then delegates to the
            // index-and-number overload.
            int x = 字母转列号(列号);
            return 取某列全部单元格(工作表序号, x);
        }

        /// <summary>
        /// 取单元格--当传入的位置不正确时生成异常
        /// <param name="txt">无效的单元格位置</param>
        /// </summary>
        private 单元格 voidcpu(string txt)
        {
            // Always throws, and its 单元格 return type lets 取单元格 write "return voidcpu(...)" on
            // every rejected path.
            string txt1 = string.Format("无效的参数：{0}，无法获得单元格", txt);
            throw new ArgumentOutOfRangeException(txt1);
        }

        /// <summary>
        /// 取单元格--当传入的位置不正确时生成异常
        /// <param name="单元格位置">单元格位置如:2-B22表示</param>
        /// </summary>
        public 单元格 取单元格(string 单元格位置)
        {
            // Null or blank input is rejected before Trim is called, so Trim never runs on null;
            // otherwise surrounding spaces are removed before parsing.
            if (单元格位置 == null || 单元格位置.Trim() == "")
            {
                return voidcpu(单元格位置);
            }
            else
            {
                单元格位置 = 单元格位置.Trim();
            }
            // The text must split on '-' into exactly two parts, sheet index and cell name.
            // "2-B22" gives ["2","B22"], while "B22" or "1-2-B3" fall through to the final
            // voidcpu.
            string[] a= 单元格位置.Split(new char[] { '-' });
            int number1=0;
            if (a.Length == 2)
            {                
                if (int.TryParse(a[0], out number1)==true)//第一位是数字
                {
                    // The sheet part must parse as an int and be above zero, so "0-A1" and "x-A1"
                    // are rejected.
                    if (number1 > 0)//数字序号必须大于0
                    {
                        #region 开始
                        // b1 turns true at the first character that isn't a letter; only letters
                        // before that point go into letter. After that, digits go into number
                        // until the first non-digit stops the loop. "B22" gives letter "B", number
                        // "22"; for "B22x" the trailing x is ignored; "B2C" stops at C with number
                        // "2".
                        bool b1 = false;
                        string letter = ""; string number = "";
                        for (int i = 0; i < a[1].Length; i++)
                        {
                            #region 解析
                            if (CoreSYS.YZ.isABC(a[1][i]) && !b1)
                            {
                                letter = letter + a[1][i].ToString();
                            }
                            else
                            {
                                b1 = true;
                                if (CoreSYS.YZ.CharIsNum(a[1][i]))
                                {
                                    number = number + a[1][i].ToString();
                                }
                                else
                                {
                                    break;
                                }
                            }
                            #endregion
                        }
                        // Rejects input where no non-letter character was met, such as "1-AB", or
                        // where digits never followed, such as "1-A$". A part with no letters,
                        // such as "1-22", passes here with an empty letter string.
                        if (!b1 || number == "")
                        {
                            return voidcpu(单元格位置);
                        }

                        int number2 = int.Parse(number);
                        // Row zero, such as "1-B0", is rejected here even though it parsed as a
                        // number.
                        if (number2 <= 0)
                        {
                            return voidcpu(单元格位置);
                        }

                        // Upper-casing makes "2-b22" and "2-B22" address the same column; the call
                        // goes to the index-and-letters overload.
                        return 取单元格(number1, letter.ToUpper(), number2);
                        #endregion
                    }
                }
            }
            // Reached when the split did not give two parts, the sheet part was not an int, or it
            // was not above zero.
            return voidcpu(单元格位置);
        }

        /// <summary>
        /// 取单元格--当传入的位置不正确时生成异常
        /// <param name="单元格列名">AA或Aa</param>
        /// <param name="单元格行号">11</param>
        /// <param name="工作表名称">Sheet1</param>
        /// </summary>
        public 单元格 取单元格(string 工作表名称, string 单元格列名, int 单元格行号)
        {
            // Every lookup in this class passes true, true to GetCell and 1, 1 as the last
            // SheetCellPar arguments. A null result is turned into an exception naming the sheet,
            // column and row.
            SheetCellPar cellpar = new SheetCellPar(工作表名称, 单元格列名, 单元格行号, 1, 1);
            CellObj c = xls.cell.GetCell(cellpar, true, true);
            if (c == null)
            {
                throw new ArgumentOutOfRangeException(string.Format(("{0}中的(列:{1},行:{2})的单元格不存在"), 工作表名称, 单元格列名, 单元格行号));
            }
            return new 单元格(xls, c);
        }

        /// <summary>
        /// 取单元格--当传入的位置不正确时生成异常
        /// <param name="单元格列号">1表示第一列，以此类推</param>
        /// <param name="单元格行号">11</param>
        /// <param name="工作表名称">Sheet1</param>
        /// </summary>
        public 单元格 取单元格(string 工作表名称, int 单元格列号, int 单元格行号)
        {
            // Same as the letters overload, but the column is a number, where 1 is the first
            // column according to the parameter docs.
            SheetCellPar cellpar = new SheetCellPar(工作表名称, 单元格列号, 单元格行号, 1, 1);
            CellObj c = xls.cell.GetCell(cellpar, true, true);
            if (c == null)
            {
                throw new ArgumentOutOfRangeException(string.Format(("{0}中的(列:{1},行:{2})的单元格不存在"), 工作表名称, 单元格列号, 单元格行号));
            }
            return new 单元格(xls, c);
        }

        /// <summary>
        /// 取单元格--当传入的位置不正确时生成异常
        /// <param name="单元格列名">AA或Aa</param>
        /// <param name="单元格行号">11</param>
        /// <param name="工作表序号">1</param>
        /// </summary>
        public 单元格 取单元格(int 工作表序号, string 单元格列名, int 单元格行号)
        {
            // The sheet is given by index, and the message shows that index after the word 工作表.
            SheetCellPar cellpar = new SheetCellPar(工作表序号, 单元格列名, 单元格行号, 1, 1);
            CellObj c = xls.cell.GetCell(cellpar, true, true);
            if (c == null)
            {
                throw new ArgumentOutOfRangeException(string.Format(("工作表{0}中的(列:{1},行:{2})的单元格不存在"), 工作表序号, 单元格列名, 单元格行号));
            }
            return new 单元格(xls, c);
        }

        /// <summary>
        /// 取单元格--当传入的位置不正确时生成异常
        /// <param name="单元格列号">1表示第一列，以此类推</param>
        /// <param name="单元格行号">11</param>
        /// <param name="工作表序号">1</param>
        /// </summary>
        public 单元格 取单元格(int 工作表序号, int 单元格列号, int 单元格行号)
        {
            // The fully numeric form; the other 取单元格 overloads and the indexers all end in GetCell
            // the same way.
            SheetCellPar cellpar = new SheetCellPar(工作表序号, 单元格列号, 单元格行号, 1, 1);
            CellObj c = xls.cell.GetCell(cellpar, true, true);
            if (c == null)
            {
                throw new ArgumentOutOfRangeException(string.Format(("工作表{0}中的(列:{1},行:{2})的单元格不存在"), 工作表序号, 单元格列号, 单元格行号));
            }
            return new 单元格(xls, c);
        }

        /// <summary>
        /// 单元格直接取：
        /// 取单元格("D名"]).文本
        /// </summary>
        public 单元格 this[string 单元格名称]
        {
            // Only a getter is defined, so writing through it means setting members on the
            // returned 单元格. Invalid text throws as in 取单元格.
            get { return this.取单元格(单元格名称); }
        }

        /// <summary>
        /// 单元格直接设置
        /// 取单元格["Sheet1","D名"]).文本="";
        /// </summary>
        public 单元格 this[string 工作表名称, string 单元格列名, int 单元格行号]
        {
            // Each multi-argument indexer forwards to the 取单元格 overload with the same parameter
            // types.
            get { return this.取单元格(工作表名称, 单元格列名, 单元格行号); }
        }
        /// <summary>
        /// 单元格直接设置
        /// 取单元格["Sheet1",2,1]).文本="";
        /// </summary>
        public 单元格 this[string 工作表名称, int 单元格列号, int 单元格行号]
        {
            get { return this.取单元格(工作表名称, 单元格列号, 单元格行号); }
        }

        /// <summary>
        /// 单元格直接设置
        /// 取单元格[0,"D名"]).文本
        /// </summary>
        public 单元格 this[int 工作表序号, string 单元格列名, int 单元格行号]
        {
            get { return this.取单元格(工作表序号, 单元格列名, 单元格行号); }
        }

        /// <summary>
        /// 单元格直接设置
        /// 取单元格[0,2,1]).文本
        /// </summary>
        public 单元格 this[int 工作表序号, int 单元格列号, int 单元格行号]
        {
            get { return this.取单元格(工作表序号, 单元格列号, 单元格行号); }
        }

        /// <summary>
        /// 列号转字母
        /// </summary>
        public string 列号转字母(int 列号)
        {
            // Thin wrapper over Cell.NumToABC, with 字母转列号 below as its inverse helper.
            return SuperExcel.ExcelCore.Cell.NumToABC(列号);
        }

        /// <summary>
        /// 字母转列号
        /// </summary>
        public int 字母转列号(string 字母)
        {
            // Used by the letter-based 取某列全部单元格 overloads; the 区域复制 letter overloads call
            // CellPar.ABCToNum directly instead.
            return SuperExcel.ExcelCore.Cell.ABCToNum(字母);
        }

        /// <summary>
        /// 区域复制
        /// 按照给定的区域原始的坐标相对复制，考虑到尺寸相同的情况，这里过滤掉已经有值的
        /// </summary>
        /// <param name="codeSheet">被复制的Excel的工作表序号号</param>
        /// <param name="codeColumn">被复制的Excel的列号</param>
        /// <param name="codeRow">被复制的Excel的行号</param>
        /// <param name="newSheet">欲赋值的Excel的工作表序号号</param>
        /// <param name="newColumn">欲赋值的Excel的工作表列号</param>
        /// <param name="newRow">欲赋值的Excel的工作表行号</param>
        /// <param name="ColumnNumber">需要复制的列数量</param>
        /// <param name="RowNumber">需要复制的行数量</param>
        /// <param name="是否复制行高列宽">是否复制行高列宽</param>
        public bool 区域复制(int codeSheet, int codeColumn, int codeRow, int newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽=true)
        {
            // Keys of source cells already copied, in the form "sheetIndex-x-y". They are taken
            // from the par of the returned CellObj, not from the loop coordinates, so if two
            // requested positions give cells with the same par, only the first is copied.
            List<string> coppyCell = new List<string>();
            bool 是否成功 = true;
            // Columns form the outer loop and rows the inner one; a zero or negative count means
            // no passes and a result of true. Example: codeColumn 2, codeRow 3, two columns and
            // two rows reads (2,3),(2,4),(3,3),(3,4) and writes them at (newColumn+j, newRow+i).
            for (int j = 0; j < ColumnNumber; j++)
            {
                for (int i = 0; i < RowNumber; i++)
                {
                    SheetCellPar srcPar = new SheetCellPar(codeSheet, codeColumn + j, codeRow + i, 1, 1);
                    CellObj srcCell = xls.cell.GetCell(srcPar, true, true);//被复制单元格                            
                    // A missing source cell sets the result to false but the loop keeps going, so
                    // the rest of the region is still copied and the return value only says some
                    // part failed.
                    if (srcCell != null)
                    {
                        SheetCellPar destPar = new SheetCellPar(newSheet, newColumn + j, newRow + i, 1, 1);
                        var key = new 
                        {
                            cellName = string.Format("{0}-{1}-{2}", srcCell.par.SheetNum_, srcCell.par.x, srcCell.par.y), 
                        };
                        if (coppyCell.Where(t => t == key.cellName).Count() == 0)
                        {
                            // 是否复制行高列宽 is passed for both of Copy's last two arguments; a null
                            // result counts as failure, but the key is still recorded.
                            CellObj copied = srcCell.Copy(destPar, false, 是否复制行高列宽, 是否复制行高列宽);
                            if (copied == null)
                            {
                                是否成功 = false;
                            }
                            coppyCell.Add(key.cellName);
                        }
                    }
                    else
                    {
                        是否成功 = false;
                    }
                }
            }
            return 是否成功;
        }

        /// <summary>
        /// 区域复制
        /// 按照给定的区域原始的坐标相对复制，考虑到尺寸相同的情况，这里过滤掉已经有值的
        /// </summary>
        /// <param name="codeSheet">被复制的Excel的工作表序号号</param>
        /// <param name="codeColumn">被复制的Excel的列号</param>
        /// <param name="codeRow">被复制的Excel的行号</param>
        /// <param name="newSheet">欲赋值的Excel的工作表序号号</param>
        /// <param name="newColumn">欲赋值的Excel的工作表列号</param>
        /// <param name="newRow">欲赋值的Excel的工作表行号</param>
        /// <param name="ColumnNumber">需要复制的列数量</param>
        /// <param name="RowNumber">需要复制的行数量</param>
        public bool 区域复制(int codeSheet, string codeColumn, int codeRow, int newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> coppyCell = new List<string>();
            bool 是否成功 = true;
            for (int j = 0; j < ColumnNumber; j++)
            {
                for (int i = 0; i < RowNumber; i++)
                {
                    // Column letters are converted inside the loop with CellPar.ABCToNum and then
                    // offset by j, so "B" with j = 1 reads the column after B.
                    SheetCellPar srcPar = new SheetCellPar(codeSheet,CellPar.ABCToNum(codeColumn) + j, codeRow + i, 1, 1);
                    CellObj srcCell = xls.cell.GetCell(srcPar, true, true);//被复制单元格                            
                    if (srcCell != null)
                    {
                        // The destination letters are converted the same way, so source and
                        // destination columns keep the same offset for every cell.
                        SheetCellPar destPar = new SheetCellPar(newSheet, CellPar.ABCToNum(newColumn) + j, newRow + i, 1, 1);
                        var key = new
                        {
                            cellName = string.Format("{0}-{1}-{2}", srcCell.par.SheetNum_, srcCell.par.x, srcCell.par.y),
                        };
                        if (coppyCell.Where(t => t == key.cellName).Count() == 0)
                        {
                            CellObj copied = srcCell.Copy(destPar, false, 是否复制行高列宽, 是否复制行高列宽);
                            if (copied == null)
                            {
                                是否成功 = false;
                            }
                            coppyCell.Add(key.cellName);
                        }
                    }
                    else
                    {
                        是否成功 = false;
                    }
                }
            }
            return 是否成功;
        }

        /// <summary>
        /// 区域复制
        /// 按照给定的区域原始的坐标相对复制，考虑到尺寸相同的情况，这里过滤掉已经有值的
        /// </summary>
        /// <param name="codeSheet">被复制的Excel的工作表名称</param>
        /// <param name="codeColumn">被复制的Excel的列号</param>
        /// <param name="codeRow">被复制的Excel的行号</param>
        /// <param name="newSheet">欲赋值的Excel的工作表名称</param>
        /// <param name="newColumn">欲赋值的Excel的工作表列号</param>
        /// <param name="newRow">欲赋值的Excel的工作表行号</param>
        /// <param name="ColumnNumber">需要复制的列数量</param>
        /// <param name="RowNumber">需要复制的行数量</param>
        public bool 区域复制(string codeSheet, int codeColumn, int codeRow, string newSheet, int newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> coppyCell = new List<string>();
            bool 是否成功 = true;
            for (int j = 0; j < ColumnNumber; j++)
            {
                for (int i = 0; i < RowNumber; i++)
                {
                    // Sheets are addressed by name here, and the lookup and copy otherwise match
                    // the index-based overload.
                    SheetCellPar srcPar = new SheetCellPar(codeSheet, codeColumn + j, codeRow + i, 1, 1);
                    CellObj srcCell = xls.cell.GetCell(srcPar, true, true);//被复制单元格                            
                    if (srcCell != null)
                    {
                        SheetCellPar destPar = new SheetCellPar(newSheet, newColumn + j, newRow + i, 1, 1);
                        var key = new
                        {
                            cellName = string.Format("{0}-{1}-{2}", srcCell.par.sheetName, srcCell.par.x, srcCell.par.y),
                        };
                        if (coppyCell.Where(t => t == key.cellName).Count() == 0)
                        {
                            CellObj copied = srcCell.Copy(destPar, false, 是否复制行高列宽, 是否复制行高列宽);

                            if (copied == null)
                            {
                                是否成功 = false;
                            }
                            coppyCell.Add(key.cellName);
                        }
                    }
                    else
                    {
                        是否成功 = false;
                    }
                }
            }
            return 是否成功;
        }

        /// <summary>
        /// 区域复制
        /// 按照给定的区域原始的坐标相对复制，考虑到尺寸相同的情况，这里过滤掉已经有值的
        /// </summary>
        /// <param name="codeSheet">被复制的Excel的工作表名称</param>
        /// <param name="codeColumn">被复制的Excel的列号</param>
        /// <param name="codeRow">被复制的Excel的行号</param>
        /// <param name="newSheet">欲赋值的Excel的工作表名称</param>
        /// <param name="newColumn">欲赋值的Excel的工作表列号</param>
        /// <param name="newRow">欲赋值的Excel的工作表行号</param>
        /// <param name="ColumnNumber">需要复制的列数量</param>
        /// <param name="RowNumber">需要复制的行数量</param>
        public bool 区域复制(string codeSheet, string codeColumn, int codeRow, string newSheet, string newColumn, int newRow, int ColumnNumber, int RowNumber, bool 是否复制行高列宽 = true)
        {
            List<string> coppyCell = new List<string>();
            bool 是否成功 = true;
            for (int j = 0; j < ColumnNumber; j++)
            {
                for (int i = 0; i < RowNumber; i++)
                {
                    // Combines sheet names with column letters; both letter columns are converted
                    // with CellPar.ABCToNum on every pass.
                    SheetCellPar srcPar = new SheetCellPar(codeSheet, CellPar.ABCToNum(codeColumn) + j, codeRow + i, 1, 1);
                    CellObj srcCell = xls.cell.GetCell(srcPar, true, true);//被复制单元格                            
                    if (srcCell != null)
                    {
                        SheetCellPar destPar = new SheetCellPar(newSheet, CellPar.ABCToNum(newColumn) + j, newRow + i, 1, 1);
                        var key = new
                        {
                            cellName = string.Format("{0}-{1}-{2}", srcCell.par.sheetName, srcCell.par.x, srcCell.par.y),
                        };
                        if (coppyCell.Where(t => t == key.cellName).Count() == 0)
                        {
                            // Failure handling matches the other overloads: a null copy makes the
                            // result false, and the source key is recorded either way.
                            CellObj copied = srcCell.Copy(destPar, false, 是否复制行高列宽, 是否复制行高列宽);
                            
                                if (copied == null)
                                {
                                    是否成功 = false;
                                }
                                coppyCell.Add(key.cellName);                        
                        }
                    }
                    else
                    {
                        是否成功 = false;
                    }
                }
            }
            // True only if every source cell was found and every Copy call returned a cell.
            return 是否成功;
        }
    }
}
