/*
 * FunCPU runs the post-processing functions listed in a script's funs against values taken from a
 * lab node. The run method passes one string through an optional length step, an optional custom
 * delegate, and then each listed function in turn, so each output becomes the next input. 范围,
 * runSum and run闭环 work on whole value lists, and each acts only when the script lists the
 * matching function. The static GetUnits expands an expression into one unit chain per data row.
 * It evaluates every non-numeric code in the expression, pads the resulting value lists to equal
 * length, and substitutes the values index by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreSYS2
{
    /// <summary>
    /// 自定义函数处理器
    /// </summary>
    public partial class FunCPU
    {
        /// <summary>
        /// Supplies the function list (funs) and the 统计节点 marker that run and the list methods
        /// check.
        /// </summary>
        SkyScript script;
        /// <summary>
        /// Evaluates parameter expressions through RunScript and is handed to every function object
        /// that run builds.
        /// </summary>
        LabNode labOp;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="script"></param>
        /// <param name="labOp"></param>
        public FunCPU(SkyScript script, LabNode labOp) {
            this.script = script;
            this.labOp = labOp;
        }

        /// <summary>
        /// 选取指定范围的数
        /// </summary>
        public List<string> 范围(List<string> vals) {

            // Only the first entry named 范围 is used; if none is listed, the values come back
            // unchanged.
            SkyScript.ScriptFunDat fun = null;
            foreach (SkyScript.ScriptFunDat dat in script.funs)
                if (dat.name == FunName.范围) {
                    fun = dat; break;
                }
            if (fun == null) return vals;

            // The function needs two parameters, a start and an end; with fewer, the values are
            // returned untouched.
            if (fun.par.Count < 2) return vals;
            double star = 0;
            double end = 0;
            // Both parameters are evaluated as scripts and then parsed as numbers; if either fails
            // to parse, the whole list is kept.
            if (double.TryParse(labOp.RunScript(fun.par[0], "", true), out star) && double.TryParse(labOp.RunScript(fun.par[1], "", true), out end)) {
                List<string> okValue = new List<string>();
                for (int i = 0; i < vals.Count; i++) {
                    // Positions are 1-based and both bounds are inclusive. For example, star=2 and
                    // end=3 over five values keeps vals[1] and vals[2]. A fractional start such as
                    // 1.5 begins at position 2.
                    int t1 = i + 1;
                    if (t1 >= star && t1 <= end) okValue.Add(vals[i]);
                }
                return okValue;
            }
            else return vals;
        }

        /// <summary>
        /// 求和
        /// </summary>
        private double getSum(List<string> vals) {
            double sum = 0;
            foreach (string v in vals) {
                double d = 0;
                // Text that does not parse counts as 0 because TryParse leaves d at 0. For
                // example, {"1.5","x","2"} sums to 3.5.
                double.TryParse(v, out d);
                sum += d;
            }
            return sum;
        }

        /// <summary>
        /// 求和函数
        /// </summary>
        public bool runSum(List<string> okValue, out string ok) {
            // The sum is produced only when the script lists 求和. Otherwise ok is null and false is
            // returned, so callers can tell there was no sum.
            for (int i = 0; i < script.funs.Count; i++) {
                if (script.funs[i].name == FunName.求和) {
                    ok = getSum(okValue).ToString();
                    return true;
                }
            }
            ok = null;
            return false;
        }

        /// <summary>
        /// 闭环函数
        /// </summary>
        public List<string> run闭环(List<string> okValue) {
            for (int i = 0; i < script.funs.Count; i++) {
                if (script.funs[i].name == FunName.闭环) {
                    // Appends a copy of the first element so the sequence ends where it began,
                    // e.g. {a,b,c} becomes {a,b,c,a}. The passed list itself is changed and
                    // returned. An empty list stays empty, and the early return means the append
                    // happens only once.
                    if (okValue.Count > 0)
                        okValue.Add(okValue[0]);
                    return okValue;
                }
            }
            return okValue;
        }

        /// <summary>
        /// 入口函数
        /// </summary>
        /// <param name="okValue"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public string run(string okValue, int p = 0, CustomFunction fun = null) {

            // With this marker, the value is replaced by its character count before any other
            // step, so "abc" becomes "3".
            if (script.统计节点 == "STAT_LENGTH_NODE")
                okValue = okValue.Length.ToString();
            //属于自定义函数
            if (fun != null) {
                // The custom delegate runs before all listed functions, and its result is cast
                // back to string.
                okValue = (string)fun(okValue);
            }

            // Functions apply in list order, each feeding the next, so reordering them changes the
            // result and a repeated entry applies again. The position p is passed unchanged to
            // every function.
            for (int i = 0; i < script.funs.Count; i++) {
                SkyScript.ScriptFunDat dat = this.script.funs[i];
                switch (dat.name) {
                    case FunName.计算://`计算`公式`进制(小数位数)
                        okValue = new SkyScript.fun计算(dat, labOp).run(okValue, p);
                        break;
                    case FunName.四舍五入: //`四舍五入`小数点后两位`选值
                        okValue = new SkyScript.fun四舍五入(dat, labOp).run(okValue, p);
                        break;
                    case FunName.四舍五入进位: //`四舍五入进位`正则表达式
                        okValue = new SkyScript.fun四舍五入进位(dat, labOp).run(okValue, p);
                        break;
                    case FunName.四舍六入: //`四舍六入`小数点后两位
                        okValue = new SkyScript.fun四舍六入(dat, labOp).run(okValue, p);
                        break;
                    case FunName.四舍六入进位: // `四舍六入进位`小数点后两位
                        okValue = new SkyScript.fun四舍六入进位(dat, labOp).run(okValue, p);
                        break;
                    case FunName.高级替换: //`高级替换` [正则表达式替换条件， 由此参数决定是否匹配后替换！]值替换条件`被替换值`替换值`正则表达式
                        okValue = new SkyScript.fun高级替换(dat, labOp).run(okValue, p);
                        break;
                    case FunName.直接舍入: //`直接舍入`小数点后两位
                        okValue = new SkyScript.fun直接舍入(dat, labOp).run(okValue, p);
                        break;
                    case FunName.替换: //`替换`值替换条件`被替换值`替换值
                        okValue = new SkyScript.fun替换(dat, labOp).run(okValue, p);
                        break;
                    case FunName.编码转名称: //`编码转名称`sql语句`返回数据从1开始
                        // The three dictionary cases share one function class and differ only in
                        // the mode constant passed to it.
                        okValue = new SkyScript.fun字典转换(dat, labOp, SkyScript.编码转名称).run(okValue, p);
                        break;
                    case FunName.名称转编码: //`名称转编码`sql语句`返回数据从1开始
                        okValue = new SkyScript.fun字典转换(dat, labOp, SkyScript.名称转编码).run(okValue, p);
                        break;
                    case FunName.编码转备注: //`编码转备注`sql语句`返回数据从1开始
                        okValue = new SkyScript.fun字典转换(dat, labOp, SkyScript.编码转备注).run(okValue, p);
                        break;
                    case FunName.取年://`取年`多长
                        // The date cases ignore the entry's parameters and take the year, month or
                        // day from the whole value.
                        okValue = getDateVal(okValue, FunName.取年);
                        break;
                    case FunName.取月://`取月`多长
                        okValue = getDateVal(okValue, FunName.取月);
                        break;
                    case FunName.取日://`取日`多长
                        okValue = getDateVal(okValue, FunName.取日);
                        break;
                    case FunName.截取: // [判断是否为时间，是时间取 年 【变更】] `截取`开始`长度
                        okValue = new SkyScript.fun截取(dat, labOp).run(okValue, p);
                        break;
                    case FunName.高级截取: //`高级截取`开始`长度
                        okValue = new SkyScript.fun高级截取(dat, labOp).run(okValue, p);
                        break;
                    case FunName.前补位: //`前补位`补位个数`补几位`补什么
                        okValue = new SkyScript.fun前补位(dat, labOp).run(okValue, p);
                        break;
                    case FunName.后补位://`后补位`补位个数`补几位`补什么
                        okValue = new SkyScript.fun后补位(dat, labOp).run(okValue, p);
                        break;
                    case FunName.前剔除补位: //`前剔除补位`补位个数`补几位`补什么
                        okValue = new SkyScript.fun前剔除补位(dat, labOp).run(okValue, p);
                        break;
                    case FunName.后剔除补位: //`后剔除补位`补位个数`补几位`补什么
                        okValue = new SkyScript.fun后剔除补位(dat, labOp).run(okValue, p);
                        break;
                    case FunName.条件://条件`判断条件`真`假
                        okValue = new SkyScript.fun条件(dat, labOp).run(okValue, p);
                        break;
                    case FunName.字体大小: //字体大小`字体表达式`声明
                        okValue = new SkyScript.fun字体大小(dat, labOp).run(okValue, p);
                        break;
                    case FunName.取随机数: //`取随机数`随机状态码`最小值`最大值
                        okValue = new SkyScript.fun取随机数(dat, labOp).run(okValue, p);
                        break;
                    case FunName.取随机误差: //随机误差`随机状态码`10/100
                        okValue = new SkyScript.fun取随机误差(dat, labOp).run(okValue, p);
                        break;
                    case FunName.置换://`置换`查询SQL`i
                        okValue = new SkyScript.fun置换(dat, labOp).run(okValue, p);
                        break;
                    case FunName.取身份证性别://取身份证性别`旧表达式`新表达式
                        okValue = new SkyScript.fun身份证性别(dat, labOp).run(okValue, p);
                        break;
                    case FunName.校验码://校验码
                        okValue = new SkyScript.fun校验码(dat, labOp).run(okValue, p);
                        break;
                    // Names with no case here, such as the ones handled by the list methods, leave
                    // the value as it is.
                    default:
                        break;
                }
            }
            return okValue;
        }

        /// <summary>
        /// 获取日期方式： FunName.取月,FunName.取年,FunName.取日,
        /// </summary>
        string getDateVal(string a, FunName FunName) {
            string re = a;
            DateTime dt;
            // Text that cannot be read as a date is returned unchanged.
            if (tryParseDate(a, out dt) == false)
                return re;
            if (FunName == FunName.取年)
                re = dt.Year.ToString();
            else if (FunName == FunName.取月)
                re = dt.Month.ToString();
            else if (FunName == FunName.取日)
                re = dt.Day.ToString();
            return re;
        }

        /// <summary>
        /// 尝试将文本转换为时间
        /// </summary>
        bool tryParseDate(string a, out DateTime dt) {
            // dt is DateTime.Now whenever parsing fails, so callers must check the return value.
            dt = DateTime.Now;
            //去掉末尾的非数字字符
            while (a.Length > 1 && !CoreSYS.ListCounter.isInt(a[a.Length - 1].ToString()))
                a = a.Substring(0, a.Length - 1);
            // Trailing non-digits are stripped and Chinese date markers are normalized before
            // parsing. For example, "2020年3月5日" becomes "2020-3-5", and "2020.03.05" becomes
            // "2020-03-05".
            a = a.Replace("年", "-");
            a = a.Replace("月", "-");
            a = a.Replace("日", "");
            a = a.Replace(".", "-");
            DateTime parsed = DateTime.Now;
            // Parsing uses DateTime.TryParse with the current culture.
            if (DateTime.TryParse(a, out parsed)) {
                dt = parsed;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据脚本解码数据
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static List<CoreSYS.Unit> GetUnits(string text, LabNode labOp, List<string> vals = null) {
            // This first parse of the expression is used only to collect variable names.
            CoreSYS.Unit u = CoreSYS.Exp.GetUnit(text);
            List<string> vNames = new List<string>();
            for (CoreSYS.Unit un = u; un != null; un = un.Next) {
                // Codes that are neither numeric nor blank are treated as variable names.
                if (CoreSYS.ListCounter.isDouble(un.Code) == false && un.Code.Trim() != "")
                    vNames.Add(un.Code);
            }
            List<ExcelOut.ExpDats> Dats = new List<ExcelOut.ExpDats>();
            foreach (string n in vNames) {
                // Each name is evaluated as script, and its output is split on backticks into one
                // value per row.
                List<string> ss = SkyScript.run2(n, labOp).Split('`').ToList();
                Dats.Add(new ExcelOut.ExpDats(n, ss));
            }
            // The longest value list sets the row count.
            int MaxLength = getMaxLength(Dats);
            // Padding makes every list MaxLength long, which keeps getCode's index in range.
            swopLength(Dats, MaxLength);
            List<CoreSYS.Unit> backOut = new List<CoreSYS.Unit>();
            // The text is reparsed for every row so each row gets its own unit objects. For
            // example, if a yields "1`2`3" and b yields "x", three chains result with b filled as
            // x in each.
            for (int i = 0; i < MaxLength; i++) {
                //开始生成
                CoreSYS.Unit q = CoreSYS.Exp.GetUnit(text);
                for (CoreSYS.Unit un = q; un != null; un = un.Next) {
                    un.Code = getCode(Dats, i, un.Code);
                }
                backOut.Add(q);
            }
            // With no variables, MaxLength is 0, and a single unsubstituted chain is returned
            // instead of an empty list.
            if (backOut.Count == 0) backOut.Add(CoreSYS.Exp.GetUnit(text));
            return backOut;
        }

        /// <summary>
        /// 根据脚本解码数据
        /// </summary>
        public static List<CoreSYS.Unit> GetUnits(string text, LabNode labOp, List<List<string>> vals) {
            // Nested lists are flattened in order and handed to the flat overload.
            List<string> all = new List<string>();
            for (int i = 0; i < vals.Count; i++) {
                all.AddRange(vals[i]);
            }
            return GetUnits(text, labOp, all);
        }

        //获取值
        private static string getCode(List<ExcelOut.ExpDats> Dat, int p, string n) {
            // The first entry with a matching name wins, and codes that match no variable are
            // returned as they are.
            foreach (ExcelOut.ExpDats exp in Dat) {
                if (exp.name == n)
                    return exp.vals[p];
            }
            return n;
        }

        //获取最大值
        private static int getMaxLength(List<ExcelOut.ExpDats> Dat) {
            // An empty list yields 0, which produces no rows in GetUnits.
            int maxL = 0;
            foreach (ExcelOut.ExpDats exp in Dat) {
                if (maxL < exp.vals.Count)
                    maxL = exp.vals.Count;
            }
            return maxL;
        }

        //值补全变更
        private static void swopLength(List<ExcelOut.ExpDats> Dat, int maxL) {
            foreach (ExcelOut.ExpDats exp in Dat)
                for (int i = exp.vals.Count; i < maxL; i++) {
                    // Shorter lists are extended by repeating their last value. Lists built by
                    // GetUnits come from String.Split, which always returns at least one element,
                    // so a last value exists.
                    exp.vals.Add(exp.vals[exp.vals.Count - 1]);
                }
        }
    }
}
