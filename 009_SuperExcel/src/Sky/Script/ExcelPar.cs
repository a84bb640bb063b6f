/*
 * Exposes an Excel workbook as tables through the DBbase interface, using an NxOp instance to open
 * the file and read sheets and cells. Open must run first because it creates e, and every reader
 * below uses e. GetTable is the main path: it reads the header run with GetTableZD and
 * GetTableZDIndex, makes the column names unique, then pulls rows through GetTableY. GetTableY
 * cleans each cell with Trim空格 and 数字全角转半角. Reading stops at the first row where every header
 * position is blank.
 */
using SuperExcel.NOPI.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Sky.Script
{
    [Serializable]
    public class ExcelPar : DBbase
    {
        //属性
        public string path;//excel路径 
        /// <summary>
        /// Header row number; the data rows start on the row after it.
        /// </summary>
        public int 字段所在列 = 1;
        /// <summary>
        /// Created by Open, so the other members need Open to have run first.
        /// </summary>
        public NxOp e;

        #region 方法

        #region 增删改

        #endregion

        #region 基础方法              

        public override bool Open()
        {
            // Reuses the loaded workbook when it already holds this path, without reopening it or
            // checking the file again.
            if (this.e != null && e.file == path)
            {
                return true;
            }
            if (e == null)
            {
                e = new NxOp();
            }
            // A missing file reports an error and returns false, and e stays created but unloaded.
            if (System.IO.File.Exists(path))
            {
                var ff = e.Open(path);
                if (!ff)
                {
                    SetError("excel打开失败");
                }
                return ff;
            }
            else
            {
                SetError("指定的excel不存在");
                return false;
            }
        }

        public override bool IsOpen()
        {
            if (e != null && e.isOen)
            {
                return true;
            }
            return false;
        }

        public override bool Close()
        {
            return true;
        }


        /// <summary>
        /// 是否存在指定名称的表
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public bool IsWorkNameCon(params string[] names)
        {
            // Every requested name must match a sheet name exactly. One miss returns false, and an
            // empty argument list returns true.
            List<string> badNames = this.GetTableNames();
            foreach (var name in names)
            {
                if (badNames.Where(t => t == name).Count() == 0)
                {
                    return false;
                }

            }
            return true;
        }

        #endregion
        public override List<string> GetTableNames()
        {

            return e.sheet.SheetNames;

        }


        /// <summary>
        /// 获取字段
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public override List<string> GetTableZD(string table)
        {
            List<string> ret = new List<string>();
            var xc = e.sheet.NameToNum(table);
            // A NameToNum result of 0 means no matching sheet, so the result is an empty list.
            if (xc == 0)
            {
                return ret;
            }
            // Walks along the header row from position 1 and stops at the first null cell or the
            // first cell whose value is only whitespace.
            int y = 1;
            while (true)
            {
                var cc = e.cell.GetCell(new SheetCellPar(xc, y, 字段所在列, 1, 1), true, false);
                if (cc == null || cc.Value.Trim() == "")
                {
                    break;
                }
                // The name is taken from Value_Formula, while the stop test uses Value.
                ret.Add(cc.Value_Formula);
                // Steps by the cell's Xrange, so a merged header spanning three positions yields
                // one name and skips to the position after the span.
                y = y + cc.par.Xrange;
            }


            return ret;
        }

        public List<string> GetTableZD_中括号(string table)
        {
            List<string> ret = GetTableZD(table);
            for (int i = 0; i < ret.Count; i++)
            {
                ret[i] = "[" + ret[i] + "]";
            }
            return ret;
        }
        /// <summary>
        /// Follows the same walk as GetTableZD but records each start position, which GetTableY
        /// later uses to read data cells.
        /// </summary>
        List<int> GetTableZDIndex(string table)
        {
            List<int> ret = new List<int>();
            var xc = e.sheet.NameToNum(table);
            if (xc == 0)
            {
                return ret;
            }
            int y = 1;

            while (true)
            {
                var cc = e.cell.GetCell(new SheetCellPar(xc, y, 字段所在列, 1, 1), true, true);
                if (cc == null || cc.Value.Trim() == "")
                {
                    break;
                }
                ret.Add(y);
                y = y + cc.par.Xrange;
            }


            return ret;
        }

        /// <summary>
        /// 去除首尾字符串中的空格包括全角
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Trim空格(string str)
        {
            //去除首部空格
            string strtemp = "";
            // Set at the first character that is neither an ASCII space nor U+3000. From then on
            // every character is kept, inner spaces included.
            bool index = false;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] != ' ' && str[i] != (char)12288)
                {
                    index = true;
                }
                if (index)
                {
                    strtemp = strtemp + str[i];
                }
            }
            str = strtemp;

            //去除尾部空格
            string ret = "";
            index = false;
            // Scans backward and prepends characters, so the tail spaces are dropped and the order
            // is kept. An all-space string returns "".
            for (int tailIndex = str.Length - 1; tailIndex >= 0; tailIndex--)
            {
                if (str[tailIndex] != ' ' && str[tailIndex] != (char)12288)
                {
                    index = true;
                }
                if (index)
                {
                    ret = str[tailIndex] + ret;
                }
            }
            return ret;
        }
        List<string> GetTableY(int y, List<int> index, int sheet, out bool isEnd)
        {
            List<string> ret = new List<string>();
            // The flag stays true unless at least one cell gives non-empty text after cleaning.
            isEnd = true;
            for (int i = 0; i < index.Count; i++)
            {
                // The stored header positions go in the second argument and the row goes in the
                // third, the reverse of the header walk.
                var cc = e.cell.GetCell(new SheetCellPar(sheet, index[i], y, 1, 1), true, false);

                if (cc == null)
                {
                    ret.Add("");
                    continue;
                }
                string val = cc.Value;
                val = Trim空格(val);
                val = 数字全角转半角(val);//全角转半角
                // Trimming happens first, so "  '０１２ " becomes "'012" and then "012".
                if (val.Length > 0 && val[0] == '\'')
                {
                    val = val.Substring(1, val.Length - 1);
                }


                if (val != "")
                {
                    ret.Add(val);
                    isEnd = false;
                }
                else
                {
                    ret.Add("");
                }



            }
            return ret;
        }

        /// <summary>
        /// 全角转半角
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string 数字全角转半角(string input)
        {
            // 定义常用全角数字和对应半角数字的表格
            string[] fullWidthChars = { "０", "１", "２", "３", "４", "５", "６", "７", "８", "９" };
            string[] halfWidthChars = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

            // 遍历全角数字，进行替换
            for (int i = 0; i < fullWidthChars.Length; i++)
            {
                // Only the digits ０ to ９ are mapped, so "Ａ１" becomes "Ａ1".
                input = input.Replace(fullWidthChars[i], halfWidthChars[i]);
            }

            // 返回处理后的字符串
            return input;
        }
        #endregion


        #region 数据表

        /// <summary>
        /// 获取表数据
        /// </summary>
        /// <param name="tabName">表名</param>
        /// <returns></returns>
        public override DataTable GetTable(string tabName)
        {
            var Sheet = e.sheet.NameToNum(tabName);
            var ret = new DataTable();
            if (Sheet == 0)
            {
                return ret;
            }
            var ZD = GetTableZD(tabName);//字段

            //重名字段加序号
            List<string> names = new List<string>();
            // A repeated name gets the lowest free numeric suffix. Headers A, A, A become A, A1,
            // A2, and an earlier A1 header pushes the second A to A2.
            for (int i = 0; i < ZD.Count; i++)
            {
                int num = 0;
                string curName;
                while (true)
                {
                    curName = ZD[i];
                    if (num != 0)
                    {
                        curName = curName + num.ToString();
                    }
                    if (names.Where(t => t == curName).Count() == 0)
                    {
                        break;
                    }
                    num++;
                }
                names.Add(curName);
            }
            ZD = names;

            var ZDIndex = GetTableZDIndex(tabName);//

            // No header cells means an empty DataTable with no columns.
            if (ZD.Count == 0)
            {
                return ret;
            }

            for (int i = 0; i < ZD.Count; i++)
            {
                ret.Columns.Add(new DataColumn(ZD[i]));
            }

            int y = 字段所在列 + 1;


            // Rows are read one by one until GetTableY reports every cell blank, so data after the
            // first blank row is not read.
            while (true)
            {
                var row = GetTableY(y, ZDIndex, Sheet, out var isEnd);

                if (isEnd)
                {
                    break;
                }

                ret.Rows.Add(row.ToArray());
                y++;
            }
            return ret;


        }
        #endregion
    }
}
