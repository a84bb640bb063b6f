/*
 * Exposes an Excel workbook as a DBbase and reads each sheet as a table laid out sideways: field
 * names run down one column (字段所在列) from row 1, and each column after it holds one record. Every
 * reading call goes through the NxOp held in e, so Open has to run before them. GetTable combines
 * the helpers: GetTableZD gives the column names, GetRow数据行号 gives the sheet rows those names sit
 * on, and GetRow reads one record column across those rows, cleaning each value. It keeps reading
 * columns until one is entirely blank.
 */
using System;
using System.Collections.Generic;
using TalraTo;
using System.Linq;
using System.IO;
using System.Data;
namespace Sky.Script
{
    [Serializable]
    public class ExcelPar:DBbase
    {
        /// <summary>
        /// excel文件路径
        /// </summary>
        public string path;
        /// <summary>
        /// 字段所属列
        /// </summary>
        public int 字段所在列;
        /// <summary>
        /// 操作excel对象
        /// </summary>
        public NxOp e;

        public ExcelPar()
        {
           
        }
        /// <summary>
        /// 打开excel
        /// </summary>
        /// <returns></returns>
        public override bool Open()
        {
            // If the same file is already loaded, the existing NxOp is reused and nothing is
            // reread. After path changes, the next Open calls e.Open on the same NxOp with the new
            // path.
            if (e != null && e.file == path)
            {
                return true;
            }
            if (e == null)
            {
                e = new NxOp();
            }
            // A missing file is caught before NxOp is asked to open it, so the two kinds of
            // failure leave different error messages.
            if (File.Exists(path) == false)
            {
                SetError("路径不存在");
                return false;
            }
            bool ok = e.Open(path);
            if (ok == false)
            {
                SetError("excel路径错误");
            }
            return ok;
        }

        /// <summary>
        /// 是否打开
        /// </summary>
        /// <returns></returns>
        public override bool IsOpen()
        {
            if (e != null && e.isOen)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <returns></returns>
        public override bool Close()
        {
            return true;
        }
        /// <summary>
        /// 指定的sheet名字是否存在
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public bool IsWorkNameCon(params string[] names)
        {
            // Every requested name must be present, matched exactly. An empty argument list
            // returns true.
            List<string> sheets = GetTableNames();
            foreach (var item in names)
            {
                if (sheets.Where(t => t == item).Count() == 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 获取所有表名
        /// </summary>
        /// <returns></returns>
        public override List<string> GetTableNames()
        {
            // This dereferences e directly, so calling it before any Open call has created the
            // NxOp throws NullReferenceException.
            return e.sheet.SheetNames;
        }
        /// <summary>
        /// 获取sheet表头
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public override List<string> GetTableZD(string table)
        {
            List<string> list = new List<string>();
            // A NameToNum result of 0 is treated as an unknown sheet and gives an empty list.
            int SheetNum = e.sheet.NameToNum(table);
            if (SheetNum == 0)
            {
                return list;
            }
            int row = 1;
            // Walks down the field column from row 1, stepping by the Xrange the cell reports
            // rather than by 1. For example, a cell at row 3 reporting Xrange 2 makes the next
            // read row 5. Reading stops at the first missing or whitespace-only cell, so a gap
            // ends the field list.
            while (true)
            {
                CellObj cell = e.cell.GetCell(new SheetCellPar(SheetNum, row, 字段所在列, 1, 1), true, false);
                if (cell == null || cell.Value.Trim() == "")
                {
                    break;
                }
                // The stored name comes from Value_Formula, while the stop test uses Value.
                list.Add(cell.Value_Formula);
                row = row + cell.par.Xrange;
            }
            return list;
        }

        public List<string> GetTableZD_中括号(string table)
        {
            List<string> list = GetTableZD(table);
            // Wraps each name in square brackets, e.g. Price becomes [Price].
            for (int i = 0; i < list.Count; i++)//给字段名前后加上中括号
            {
                list[i] = "[" + list[i] + "]";
            }
            return list;
        }

        /// <summary>
        /// Returns the sheet row number of each field, in the same order as GetTableZD, so GetRow
        /// can read one record value per field.
        /// </summary>
        List<int> GetRow数据行号(string Sheet)
        {
            List<int> list = new List<int>();
            int SheetNum = e.sheet.NameToNum(Sheet);
            if (SheetNum == 0)
            {
                return list;
            }
            int row = 1;

            while (true)
            {
                // Must walk the same rows as GetTableZD so each record value lines up with its
                // field, so it stops at the same blank or missing cell.
                CellObj cell = e.cell.GetCell(new SheetCellPar(SheetNum, row, 字段所在列, 1, 1), true, true);
                if (cell == null || cell.Value.Trim() == "")
                {
                    break;
                }
                list.Add(row);
                row = row + cell.par.Xrange;
            }
            return list;
        }

        /// <summary>
        /// 删除两头空格包括全角的
        /// </summary>
        public static string Trim空格(string str)
        {
            //首先把前面的空格去掉。
            string newstr = "";
            bool notnull = false;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] != ' ' && str[i] != (char)12288)
                {
                    notnull = true;
                }
                if (notnull)
                {
                    newstr = newstr + str[i];
                }
            }
            str = newstr;
            //后面空格
            string result = "";
            notnull = false;
            for (int i = str.Length - 1; i >= 0; i--)
            {
                if (str[i] != ' ' && str[i] != (char)12288)
                {
                    notnull = true;
                }
                if (notnull)
                {
                    result = str[i] + result;
                }
            }
            return result;
        }

        private List<string> GetRow(int Sheet, List<int> rows, int isColum, out bool is空行)
        {
            List<string> list = new List<string>();
            is空行 = true;
            for (int i = 0; i < rows.Count; i++)
            {
                // Reads record column isColum at each field row. A missing cell still adds an
                // empty string, so the list stays aligned with the fields.
                CellObj cell = e.cell.GetCell(new SheetCellPar(Sheet, rows[i], isColum, 1, 1), true, false);
                if (cell == null)
                {
                    list.Add("");
                    continue;
                }
                string h = cell.Value;
                h = Trim空格(h);
                h = 数字全角转半角(h);

                // After trimming and digit conversion, one leading apostrophe is dropped, e.g.
                // '0123 becomes 0123. A lone apostrophe becomes empty and does not count as data.
                if (h.Length >= 1 && h[0] == '\'')
                {//第一个字符为单引号
                    h = h.Substring(1, h.Length - 1);
                }

                // is空行 stays true only if every value in the column ends up empty, which is the
                // signal GetTable uses to stop.
                if (h != "")
                {
                    list.Add(h);
                    is空行 = false;
                }
                else
                {
                    list.Add("");
                }
            }
            return list;
        }



        /// <summary>
        /// 全角转半角
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string 数字全角转半角(string input)
        {
            // Only the ten full-width digits are mapped, with one Replace per digit; other
            // full-width characters are left as they are. Example: １２3 becomes 123.
            String[] quan = { "１", "２", "３", "４", "５", "６", "７", "８", "９", "０" };
            String[] king = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0" };
            for (int i = 0; i < quan.Length; i++)
            {
                input = input.Replace(quan[i], king[i]);
            }
            return input;
        }
        public override DataTable GetTable(string tabName)
        {
            int Sheet = e.sheet.NameToNum(tabName);
            DataTable dt = new System.Data.DataTable();
            if (Sheet == 0)
            {
                return dt;
            }
            List<string> fields = new List<string>();
            foreach (string item in GetTableZD(tabName))
            {//重名字段后面加上序号
                string curStr = item;
                int h = 0;
                // Duplicate names get the smallest free numeric suffix, e.g. Name, Name, Name
                // becomes Name, Name1, Name2, because DataTable column names must be distinct.
                while (fields.Where(t => t == curStr).Count() > 0)
                {
                    h++;
                    curStr = item + h.ToString();
                }
                fields.Add(curStr);
            }
            List<int> rows = GetRow数据行号(tabName);

            // With no fields the result is an empty table with no columns.
            if (fields.Count == 0)
            {
                return dt;
            }
            for (int i = 0; i < fields.Count; i++)
            {
                dt.Columns.Add(new System.Data.DataColumn(fields[i]));
            }


            // Records start in the column just right of the field column and are read one column
            // at a time until GetRow reports a column with no non-empty value. A blank column
            // between records therefore ends the table.
            int ColumHead行 = 字段所在列 + 1;
            bool is空行;
            List<string> list = GetRow(Sheet, rows, ColumHead行, out is空行);
            while (is空行 == false)
            {
                // Each value list has one entry per row number found, and the values are placed
                // into columns by position.
                dt.Rows.Add(list.ToArray());
                ColumHead行++;
                list = GetRow(Sheet, rows, ColumHead行, out is空行);
            }
            return dt;
        }
    }
}
