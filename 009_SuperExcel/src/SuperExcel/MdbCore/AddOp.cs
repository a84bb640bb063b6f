using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 插入记录
    /// </summary>
    public class AddOp : mdbExpBase
    {
        /// <summary>
        /// Insert operation; it shares the connection wrapper passed in as aop with the other Mdb
        /// operations.
        /// </summary>
        public AddOp(MdbOp aop) : base(aop) { }

        /// <summary>
        /// 解析输入 
        /// </summary>
        /// <param name="mdbdat">库设置</param>
        /// <param name="tableName">表名</param>
        /// <param name="names">集合 ====拼音</param>
        /// <param name="values"> 集合 =====拼音</param>
        /// <param name="vals">集合 ========中文 与 文字值</param>
        /// <returns></returns>
        public static bool CpuPar(MdbDat mdbdat, string tableName, ref List<string> names, ref List<string> values, params object[] vals)
        {
            //1解析类型
            //  数字型不用加双引号 ，  非数字型 必须加双引号
            string DoubleComma = "";
            // vals alternates name, value, name, value. ("a", 1, "b", "x") gives names [a], [b]
            // and values 1, x. With an odd count the last name has no value, so names has one more
            // entry than values.
            for (int i = 0; i < vals.Length; i++)
            {
                // This is true for even i (0, 2, 4 ...), the name positions.
                if ((i + 1) % 2 == 1)
                {
                    // A null name throws here, because ToString is called on it.
                    names.Add("[" + vals[i].ToString() + "]");
                }
                else
                {
                    // A null value becomes empty text, which never parses as a number, so it is
                    // written as ''.
                    if (vals[i] == null) DoubleComma = ""; else DoubleComma = vals[i].ToString();
                    // Escaping runs before the quotes are added in the next loop, so those outer
                    // quotes are not escaped.
                    values.Add(MdbOp.EscapeSQL(DoubleComma));
                }
            }


            //1解析类型 数字型不用加双引号 ，非数字型 必须加双引号
            for (int i = 0; i < values.Count; i++)
            {
                // The value is left bare only if the field is numeric and the text parses with the
                // invariant culture. "1.5" and "1e3" stay bare, "1,5" becomes '1,5'. An unknown
                // table or field counts as not numeric, so its value is quoted.
                if (mdbdat.GetZDIsNum(tableName, names[i]) == true && IsNumberText(values[i])) continue;
                values[i] = "'" + values[i] + "'";
            }




            // Always true; the callers shown ignore the result.
            return true;
        }

        private static bool IsNumberText(string s)
        {
            decimal d;
            // The invariant culture keeps "." as the decimal mark whatever the machine culture is.
            return decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }
        /// <summary>
        /// 
        /// 将集合转换成 字符串  按指定的 间隔 , 间隔 的值为  正常传值时 ，列名与列名 之间
        /// 
        /// </summary>
        /// <param name="strs"></param>
        /// <param name="fgf"></param>
        /// <returns></returns>
        public static string ListToText(List<string> strs, string fgf = ",")
        {
            string s = "";
            for (int a = 0; a < strs.Count; a++)
            {
                s += strs[a] + fgf;
            }
            // Trims the trailing separator: ["a","b"] gives "a,b", and an empty list gives "".
            if (s != "")
                s = s.Substring(0, s.Length - fgf.Length);
            return s;

        }
        /// <summary>
        ///  也可以用到空间部分
        ///  2个表共同合成一个 字符串       SQl 语句
        ///  用于 Update  Set 
        ///  
        ///  用于Insert  (列，列1)  VALUE （值，值1）
        /// </summary>
        /// <param name="names"></param>
        /// <param name="vals"></param>
        /// <param name="cenFGF"></param>
        /// <param name="EndFGF"></param>
        /// <returns></returns>
        public static string List2ToText(List<string> names, List<string> vals,
            string cenFGF = "=", string EndFGF = ",")
        {
            // Pairs are cut to the shorter list: three names and two values give two pairs,
            // "n1=v1,n2=v2".
            int count=Math.Min(names.Count,vals.Count);
            string s = "";
            for (int a = 0; a < count; a++)
            {
                s += names[a] + cenFGF + vals[a] + EndFGF;
            }
            if (s != "")
                s = s.Substring(0, s.Length - EndFGF.Length);
            return s;
        
        }

        /// <summary>
        /// 内部最重要的方法
        /// 增加的部分  
        /// 1防止SQL 注入
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="vals">键1 ，值1 ，键2 ，值2。。。。。。</param>
        /// <returns></returns>
        public bool Add(string tableName, params object[] vals)
        {
            List<string> names = null;
            List<string> values = null;

            names = new List<string>();
            values = new List<string>();

            AddOp.CpuPar(this.aop.Strutc, tableName, ref names, ref values, vals);

            // Names and values are joined separately, so an odd vals count gives one more column
            // than values.
            return this.Add1(tableName, AddOp.ListToText(names, ","), AddOp.ListToText(values, ","));

        }

        /// <summary>
        ///调用 sql 语句  此 SQL 满足 access 后台要求 
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="zdName">列1，列2，列3，列4，列5</param>
        /// <param name="text">值，值，值，，值</param>
        /// <returns></returns>
        public bool Add1(string tableName, string zdName, string text)
        {
            try
            {


                string sql = string.Format("Insert Into {0}({1}) Values({2})",
                    tableName, zdName, text);
                this.RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }


        }


    }
}
