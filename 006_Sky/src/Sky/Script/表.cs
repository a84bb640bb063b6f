/*
 * Lets dynamic code treat one worksheet's cells as members. Reading A1 returns a cell, A1_A5
 * returns a run of cells and A1_C3 returns a grid of rows. The nested DynamicPar parses each
 * member name into column and row numbers, a flag set by a trailing underscore, and an optional
 * third segment that RunCmd evaluates as SUM() or SUM(1). Names that do not parse as cells are
 * treated as variables in nb, and a two-letter name addresses the cell whose column and row are
 * the values of those two variables. Writes dispatch on the runtime type of the value: a scalar
 * fills one cell or every cell of a range, a one-dimensional collection fills a line of cells, and
 * a nested or two-dimensional collection fills a block, with steps that follow merged cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SuperExcel;
using SuperExcel.ExcelCore;

using System.Dynamic;




using CoreSYS;

namespace Sky.Script
{
    /// <summary>
    /// Every cell lookup passes tab the stored sheet number together with a column and a row.
    /// </summary>
    public class 表 : DynamicObject
    {
        private 表格 tab;
        private int sheet;
        /// <summary>
        /// Holds script variables: single-letter names read and write it directly, and two-letter
        /// names use two of its values as cell coordinates.
        /// </summary>
        private NbOp nb;

        /// <summary>
        /// The sheet number and name are joined with '!', so sheet 1 and "B3" look up "1!B3". The
        /// setter stores value.ToString() into 内容, so assigning null throws.
        /// </summary>
        public object this[string 单元格名称]
        {
            get
            {
                return tab.取单元格(sheet + "!" + 单元格名称);
            }
            set
            {
                tab.取单元格(sheet + "!" + 单元格名称).内容 = value.ToString();
            }
        }
        /// <summary>
        /// Read-only lookup by column letters and row number.
        /// </summary>
        public object this[string 单元格列名, int 单元格行号]
        {
            get
            {
                return tab.取单元格(sheet, 单元格列名, 单元格行号);
            }
        }

        /// <summary>
        /// Read-only lookup by column number and row number.
        /// </summary>
        public object this[int 单元格列号, int 单元格行号]
        {
            get
            {
                return tab.取单元格(sheet, 单元格列号, 单元格行号);
            }
        }


        /// <param name="欲读写的工作表序号">从1开始</param>
        public 表(表格 欲读写的表格, int 欲读写的工作表序号 = 1)
        {
            // The sheet number is stored as given, with no range check.
            tab = 欲读写的表格;
            nb = new NbOp();
            sheet = 欲读写的工作表序号;
        }

        /// <summary>
        /// Creates only the variable store; tab and sheet keep their default values.
        /// </summary>
        public 表()
        {
            nb = new NbOp();
        }

        /// <summary>
        /// Opens the file at the given path through 表格.
        /// </summary>
        public 表(string 欲读写的Excel文件路径, int 欲读写的工作表序号 = 1)
        {
            tab = new 表格(欲读写的Excel文件路径);
            nb = new NbOp();
            sheet = 欲读写的工作表序号;
        }

        /// <summary>
        /// Passes straight through to the wrapped table.
        /// </summary>
        public void 保存()
        {
            tab.保存();
        }

        public void 另存(string 保存路径)
        {
            tab.另存(保存路径);
        }

        # region Static Method


        /// <summary>
        /// Only ASCII 0-9 count, which is why GetCell converts full-width digits first.
        /// </summary>
        public static bool isNum(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Replaces each full-width digit with the ASCII digit at the same index in bstr and leaves
        /// other characters alone, so "B１２" becomes "B12".
        /// </summary>
        public static string 数字全角转半角(string input)
        {
            string qstr = "０１２３４５６７８９";
            string bstr = "0123456789";
            for (int i = 0; i < qstr.Length; i++)
            {
                input = input.Replace(qstr[i], bstr[i]);
            }
            return input;
        }
        /// <summary>
        /// Only ASCII letters count.
        /// </summary>
        public static bool isABC(char c)
        {
            if (c >= 'a' && c <= 'z')
            {
                return true;
            }
            if (c >= 'A' && c <= 'Z')
            {
                return true;
            }
            return false;
        }



        #endregion



        /// <summary>
        /// Callback for ForNum: it receives the current position and returns how far to move, which
        /// is 1 or a merged-cell span.
        /// </summary>
        delegate int ForNumner(int a);

        /// <summary>
        /// Walks from p1 to p2 inclusive in either direction. For example, (5,2) with step 1 visits
        /// 5,4,3,2, and (1,5) with step 2 visits 1,3,5. Equal bounds are visited once, and a step
        /// can jump past p2, which ends the walk.
        /// </summary>
        private void ForNum(int p1, int p2, ForNumner fun)
        {
            if (p1 > p2)
            {
                while (p1 >= p2)
                {
                    p1 -= fun(p1);
                }
            }
            else
            {
                while (p1 <= p2)
                {
                    p1 += fun(p1);
                }
            }
        }

        /// <summary>
        /// 读操作
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Collects every cell read, grouped as rows, so that RunCmd can total them.
            var vals = new 列表<列表<单元格>>();
            // Stays "" for a letter-only name longer than two characters, so such a name reads as
            // empty.
            result = "";
            DynamicPar par = new DynamicPar(binder.Name);

            // A name with no letters, no digits or a row below 1 is not a cell reference and is
            // handled as a variable.
            if (par.isok == false)
            {
                //变量
                if (YZ.isABC(binder.Name) == false)
                {
                    // Returning true with result "" makes such a name read as empty instead of
                    // failing the binding.
                    return true;
                }
                if (binder.Name.Length == 1)
                {
                    result = nb.GetValue(binder.Name);
                    return true;
                }
                if (binder.Name.Length == 2)
                {
                    // Each letter names a variable whose 内容 gives the column and the row. With x=2
                    // and y=3, reading xy returns column 2, row 3.
                    int x = nb.GetValue(binder.Name[0].ToString()).内容;
                    int y = nb.GetValue(binder.Name[1].ToString()).内容;
                    result = tab[sheet, x, y];
                }
                return true;
            }

            if (par.isOne == true)
            {
                //一个单元格的情况
                var c = tab[sheet, par.x, par.y];
                // A single cell is returned as the cell object itself.
                result = c;
                vals.Add(new 列表<单元格>() { c });
            }
            else
            {
                // x_y 模式
                var val = new 列表<单元格>();
                // Both ends share a column, so the walk moves over rows.
                if (par.x1 == par.x2)
                {
                    //列
                    ForNum(par.y1, par.y2, (h) =>
                    {
                        var c = tab[sheet, par.x1, h];
                        val.Add(c);
                        // A trailing underscore forces step 1 so that every row inside a merged
                        // area is read. Otherwise the step is the cell's 合并行数, so if A1 spans 3
                        // rows, A1_A6 reads A1 and then A4.
                        if (par.isReadRowOne)
                        {
                            return 1;
                        }
                        return c.位置.合并行数;
                    });
                    result = val;
                    vals.Add(val);
                }
                else if (par.y1 == par.y2)
                {
                    //行
                    ForNum(par.x1, par.x2, (h) =>
                    {
                        var c = tab[sheet, h, par.y1];
                        val.Add(c);
                        if (par.isReadRowOne)
                        {
                            return 1;
                        }
                        // Same rule across columns, stepping by 合并列数 unless the underscore flag is
                        // set.
                        return c.位置.合并列数;
                    });
                    result = val;
                    vals.Add(val);
                }
                else
                {
                    // A true rectangle is read with rows outer and columns inner, always at step
                    // 1, so merges and the underscore flag are ignored here.
                    ForNum(par.y1, par.y2, (h) =>
                    {
                        ForNum(par.x1, par.x2, (l) =>
                        {
                            var c = tab[sheet, l, h];
                            val.Add(c);
                            return 1;
                        });
                        vals.Add(val);
                        // Each finished row is pushed and then replaced, which keeps the rows
                        // separate in vals.
                        val = new 列表<单元格>();
                        return 1;
                    });
                    result = vals;
                }
            }

            double ok = 0;
            // A recognized command replaces the cell result with the number; an unknown command
            // leaves the cells as the result.
            if (RunCmd(vals, par.cmd, out ok))
            {
                result = ok;
            }
            return true;
        }
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            DynamicPar par = new DynamicPar(binder.Name);
            if (par.isok == false)
            {
                //变量
                if (YZ.isABC(binder.Name) == false)
                {
                    // Returning false makes the dynamic assignment fail at runtime.
                    return false;
                }
                if (binder.Name.Length == 1)
                {
                    // Variables store the value's string form.
                    nb.SetValue(binder.Name, value.ToString());
                    return true;
                }
                if (binder.Name.Length == 2)
                {
                    int x = nb.GetValue(binder.Name[0].ToString()).内容;
                    int y = nb.GetValue(binder.Name[1].ToString()).内容;
                    SetCellValue(tab[sheet, x, y], value);
                    return true;
                }
                // Letter-only names longer than two characters are rejected.
                return false;
            }
            //设置一行值
            if (value is 列表<string>)
            {
                var t = value as 列表<string>;
                SetCells(t, par);
                return true;
            }
            // Must come before the object[] test: string[] also passes "is object[]" through array
            // covariance.
            if (value is string[])
            {
                var t = value as string[];
                SetCells(t.到列表(), par);
                return true;
            }
            if (value is 列表<double>)
            {
                var t = value as 列表<double>;
                SetCells(t, par);
                return true;
            }
            if (value is double[])
            {
                var t = value as double[];
                SetCells(t.到列表(), par);
                return true;
            }
            if (value is 列表<int>)
            {
                var ts = value as 列表<int>;
                SetCells(ts, par);
                return true;
            }
            if (value is int[])
            {
                var t = value as int[];
                SetCells(t.到列表(), par);
                return true;
            }
            if (value is 列表<单元格>)
            {
                var ts = value as 列表<单元格>;
                SetCells(ts, par);
                return true;
            }
            if (value is 单元格[])
            {
                var t = value as 单元格[];
                SetCells(t.到列表(), par);
                return true;
            }
            if (value is 列表<object>)
            {
                var ts = value as 列表<object>;
                SetCells(ts, par);
                return true;
            }
            // Reached by object[] and, through covariance, by jagged arrays of reference-type rows
            // such as string[][]. The first element's type selects the row-by-row overload.
            if (value is object[])
            {
                var ts = value as object[];
                if (ts[0] is string[])
                {
                    var t = value as string[][];
                    SetCells(t.到列表(), par);
                    return true;
                }
                if (ts[0] is double[])
                {
                    var t = value as double[][];
                    SetCells(t.到列表(), par);
                    return true;
                }
                if (ts[0] is int[])
                {
                    var t = value as int[][];
                    SetCells(t.到列表(), par);
                    return true;
                }
                if (ts[0] is 单元格[])
                {
                    var t = value as 单元格[][];
                    SetCells(t.到列表(), par);
                    return true;
                }
                if (ts[0] is object[])
                {
                    var t = value as object[][];
                    SetCells(t.到列表(), par);
                    return true;
                }
                // Elements that are not arrays fill a single line of cells.
                SetCells(ts.到列表(), par);
                return true;
            }
            if (value is 列表<列表<string>>)
            {
                var ts = value as 列表<列表<string>>;
                SetCells(ts, par);
                return true;
            }
            if (value is string[,])
            {
                var t = value as string[,];
                SetCells(t.到列表(), par);
                return true;
            }
            if (value is 列表<列表<double>>)
            {
                var ts = value as 列表<列表<double>>;
                SetCells(ts, par);
                return true;
            }
            if (value is double[,])
            {
                var t = value as double[,];
                SetCells(t.到列表(), par);
                return true;
            }
            if (value is 列表<列表<int>>)
            {
                var t = value as 列表<列表<int>>;
                SetCells(t, par);
                return true;

            }
            if (value is int[,])
            {
                var t = value as int[,];
                SetCells(t.到列表(), par);
                return true;
            }
            if (value is 列表<列表<单元格>>)
            {
                var t = value as 列表<列表<单元格>>;
                SetCells(t, par);
                return true;
            }
            if (value is 单元格[,])
            {
                var t = value as 单元格[,];
                SetCells(t.到列表(), par);
                return true;

            }
            if (value is 列表<列表<object>>)
            {
                var t = value as 列表<列表<object>>;
                SetCells(t, par);
                return true;
            }
            if (value is object[,])
            {
                var t = value as object[,];
                SetCells(t.到列表(), par);
                return true;
            }

            // Formats as year-month-day with no zero padding and appends hour:minute:second only
            // when the time is not exactly midnight. Milliseconds are dropped.
            if (value is System.DateTime)
            {
                var dt = (System.DateTime)value;
                string datestr = string.Format("{0}-{1}-{2}" , dt.Year , dt.Month , dt.Day);

                if (dt.Hour != 0 || dt.Minute != 0 || dt.Second != 0)
                {
                    datestr = string.Format("{0} {1}:{2}:{3}" , datestr, dt.Hour, dt.Minute , dt.Second);
                }

                value = datestr;
            }
            // Any other value is written as a scalar to the named cell or range.
            SetCellValue(par, value);
            return true;
        }

        #region Set values
        /// <summary>
        /// Writes the same string to one cell or to every cell of the range.
        /// </summary>
        private void SetCellValue(DynamicPar par, object value)
        {
            if (par.isOne == true)
            {
                SetCellValue(tab[sheet, par.x, par.y], value.ToString());
            }
            else
            {
                int x1;
                int x2;
                int y1;
                int y2;
                x1 = par.x1;
                x2 = par.x2;
                y1 = par.y1;
                y2 = par.y2;
                // An end coordinate of zero falls back to the start, so at least one row or column
                // is covered.
                if (x2 == 0)
                {
                    x2 = x1;
                }
                if (y2 == 0)
                {
                    y2 = y1;
                }
                // Rows are outer and columns inner, and both run upward only, so a range whose end
                // is before its start writes nothing.
                for (int m = y1; m <= y2; m++)
                {
                    for (int k = x1; k <= x2; k++)
                    {
                        SetCellValue(tab[sheet, k, m], value.ToString());
                    }
                }

            }
        }
        /// <summary>
        /// Uses the same date format as TrySetMember. It writes 值, whereas the string indexer
        /// writes 内容.
        /// </summary>
        private void SetCellValue(单元格 cell, object value)
        {
            if (value is DateTime)
            {
                var dt = (DateTime)value;
                string datestr = string.Format("{0}-{1}-{2}", dt.Year, dt.Month, dt.Day);

                if (dt.Hour != 0 || dt.Minute != 0 || dt.Second != 0)
                {
                    datestr = string.Format("{0} {1}:{2}:{3}", datestr, dt.Hour, dt.Minute, dt.Second);
                }

                cell.值 = datestr;
                return;
            }
            cell.值 = value.ToString();
        }
        /// <summary>
        /// Writes the items in order from the first named cell, using every item; a range's end
        /// cell is used only to choose the direction.
        /// </summary>
        private void SetCells<T>(列表<T> ts, DynamicPar par)
        {
            int sheet = this.sheet;
            var x_ABC = par.abc;
            int y = par.y;
            var isH = false;
            // A single-cell name leaves y1 and y2 at 0, so it fills downward. A range fills
            // downward when its rows differ, and across only when both ends share a row.
            if (par.y1 != par.y2 || par.y2 == 0)
            {
                isH = true;
            }
            if (isH)
            {
                // y heng
                var now_y = y;
                for (int i = 0; i < ts.Count; i++)
                {
                    SetCellValue(tab[sheet, x_ABC, now_y], ts[i]);
                    // Advances by the merged-row span of the cell just written, so if A1 spans two
                    // rows, the next item goes to A3.
                    now_y += tab[sheet, x_ABC, now_y].位置.合并行数;
                }
            }
            else
            {
                // x zong
                var now_x = SuperExcel.ExcelCore.Cell.ABCToNum(x_ABC);
                for (int i = 0; i < ts.Count; i++)
                {
                    SetCellValue(tab[sheet, now_x, y], ts[i]);
                    // Advances by the merged-column span of the cell just written.
                    now_x += tab[sheet, now_x, y].位置.合并列数;
                }
            }
        }

        /// <summary>
        /// Fills a block row by row from the first named cell. Rows may differ in length, and the
        /// range end is not used as a bound.
        /// </summary>
        private void SetCells<T>(列表<列表<T>> ts, DynamicPar par)
        {
            var y = par.y;
            for (int i = 0; i < ts.Count; i++)
            {
                var list = ts[i];
                int x = par.x;
                for (int j = 0; j < list.Count; j++)
                {
                    var val = list[j];
                    SetCellValue(this.tab[this.sheet, x, y], val);
                    // Advances by the merged-column span of the cell just written.
                    x += tab[sheet, x, y].位置.合并列数;
                }
                // The row step is measured at the starting column of that row.
                y += tab[sheet, par.x, y].位置.合并行数;
            }
        }




        #endregion


        /// <summary>
        /// Flattens all rows into one list. SUM() adds every cell. SUM(1) adds them and then
        /// divides by the count, giving the mean; with no cells, 0/0 yields NaN. Any other command
        /// returns false and leaves ok at 0.
        /// </summary>
        private bool RunCmd(列表<列表<单元格>> vals, string cmd, out double ok)
        {
            bool isok = false;
            列表<单元格> c = new 列表<单元格>();
            foreach (var item in vals)
            {
                c.AddRange(item);
            }
            ok = 0;
            if (cmd == "SUM()" || cmd == "SUM(1)")
            {
                foreach (单元格 n in c)
                {
                    // Relies on 单元格 converting implicitly to a number.
                    ok += n;
                }
                isok = true;
            }
            // SUM(1) also ran the summing block above, so this divides the total.
            if (cmd == "SUM(1)")
            {
                ok /= c.Count;
                isok = true;
            }
            return isok;
        }


        /// <summary>
        /// Parsed form of a member name. For a range, the single-cell fields mirror the first
        /// corner.
        /// </summary>
        private class DynamicPar
        {
            /// <summary>
            /// The third underscore-separated segment, such as "SUM(1)".
            /// </summary>
            public string cmd = "";
            public bool isOne = true;
            //单个格
            public string abc;
            public int x;
            public int y;
            //多个格
            public string abc1;
            public int x1;
            public int y1;
            public string abc2;
            public int x2;
            public int y2;

            public string codeName = "";
            public bool isok = true;
            /// <summary>
            /// Set by a trailing underscore, which makes line reads step one row or column at a
            /// time.
            /// </summary>
            public bool isReadRowOne;
            /// <summary>
            /// Splits a name into column letters and a row number. For example, "b12" gives "B" and
            /// 12. It fails when the letters or the digits are missing or the row is below 1.
            /// </summary>
            public static bool GetCell(string name, out string x_ABC, out int y)
            {
                var recXABC = "";
                var recY = "";
                name = 表.数字全角转半角(name);
                for (int i = 0; i < name.Length; i++)
                {
                    // Every non-digit before the first digit goes into the column part. After the
                    // digits begin, the first non-digit ends the scan, so "A12x" gives "A" and 12.
                    if (表.isNum(name[i]) == false && recY == "")
                    {
                        recXABC += name[i];
                        continue;
                    }
                    if (表.isNum(name[i]) == false)
                    {
                        break;
                    }
                    recY += name[i];
                }
                recXABC = recXABC.ToUpper();
                x_ABC = recXABC;
                y = 0;
                // TryParse leaves y at 0 on overflow, so an oversized row number is rejected
                // below.
                int.TryParse(recY, out y);
                var isok = true;
                if (y <= 0)
                {
                    isok = false;
                }
                if (x_ABC == "")
                {
                    isok = false;
                }
                if (recY == "")
                {
                    isok = false;
                }
                return isok;
            }
            public DynamicPar(string name)
            {
                codeName = name;
                // The trailing underscore is stripped before splitting, so "A1_A5_" still splits
                // into two cell parts.
                if (name[name.Length - 1] == '_')
                {
                    isReadRowOne = true;
                    name = name.Substring(0, name.Length - 1);
                }
                // Split always returns at least one part, so the two branches cover every name.
                var ss = name.Split('_');
                if (ss.Length == 1)
                {
                    isOne = true;
                    if (GetCell(ss[0], out abc, out y) == false)
                    {
                        isok = false;
                        return;
                    }
                    else
                    {
                        x = SuperExcel.ExcelCore.Cell.ABCToNum(abc);
                    }
                }
                else if (ss.Length >= 2)
                {
                    // Both ends must parse. A third segment becomes cmd, and any further segments
                    // are ignored.
                    if (GetCell(ss[0], out abc1, out y1) == false || GetCell(ss[1], out abc2, out y2) == false)
                    {
                        isok = false;
                        return;
                    }
                    else
                    {
                        isOne = false;
                        x1 = SuperExcel.ExcelCore.Cell.ABCToNum(abc1);
                        x2 = SuperExcel.ExcelCore.Cell.ABCToNum(abc2);
                        // The first corner is copied into abc, x and y because SetCells and
                        // SetCellValue start from these fields.
                        abc = abc1;
                        x = x1;
                        y = y1;

                        // x_1_2
                        if (ss.Length >= 3)
                        {
                            cmd = ss[2];
                        }
                    }

                }
            }
        }
    }
}
