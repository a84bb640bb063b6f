/*
 * Builds and runs INSERT and UPDATE statements from an alternating list of column names and
 * values. CpuPar is the shared step: it splits the params array into bracketed column names and
 * escaped value strings. It then wraps in single quotes every value whose column the cached schema
 * in aop.Strutc does not report as numeric. ListToText and List2ToText join those lists into a
 * column list, a value list or a name=value list, which AddOp and UpOp format into SQL and hand on
 * for execution.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    //新增表达式
    public class AddOp :mdbExpBase
    {
        public AddOp(MdbOp aop)
            : base(aop)
        {

        }
        /// <param name="mdbdat"></param>
        /// <param name="tableName"></param>
        /// <param name="names"></param>
        /// <param name="values"></param>
        /// <param name="vals">
        /// 偶数值作为 列名  如vals={"列名1",值1,"列名2",值2...}
        /// </param>
        /// <returns></returns>
        public static bool CpuPar(MdbDat mdbdat, string tableName,ref List<string> names, ref List<string> values, params object[] vals)
        {
            string tt = "";
            // Even indexes are names and odd indexes are values: vals = {"A", 5, "B", null} gives
            // names [A], [B] and values "5", "", because a null becomes an empty string before
            // escaping.
            for (int i = 0; i < vals.Length; i++)
            {
                if ((i + 1) % 2 == 1)
                {
                    //偶数 做为列名
                    names.Add("[" + vals[i].ToString() + "]");
                }
                else
                {
                    //奇数做为值
                    tt = "";
                    if (vals[i] != null)
                    {
                        tt = vals[i].ToString();
                    }
                    values.Add(MdbOp.EscapeSQL(tt));
                }
            }
            //加入单引号
            for (int i = 0; i < values.Count; i++)
            {
                // Values are matched to names by position; a value stays bare only when its column
                // is numeric, so "5" for a text column becomes '5'.
                if (!mdbdat.GetZDIsNum(tableName, names[i]))
                {
                    values[i] = "'" + values[i] + "'";
                }
            }
            return true;
        }
        public static string ListToText(List<string> strs,string fgf=",")
        {
            string rt = "";
            for (int i = 0; i < strs.Count; i++)
            {
                rt += strs[i] + fgf;
            }
            if (rt != "")
            {
                // Every item is followed by the separator, so the last one is cut off: ["a","b"]
                // gives "a,b," and then "a,b"; an empty list gives "".
                rt = rt.Substring(0, rt.Length - fgf.Length);
            }
            return rt;
        }
        /// <summary>
        /// 两个列表转字符串
        /// </summary>
        /// <param name="names">定义列</param>
        /// <param name="vals">定义列值</param>
        /// <param name="cenFGF"></param>
        /// <param name="EndFGF"></param>
        /// <returns></returns>
        public static string List2ToText(List<string> names,List<string> vals,string cenFGF="=",string EndFGF=",")
        {
            // Only as many pairs as the shorter list holds are joined, e.g. [A],[B] with 5,'x'
            // gives "[A]=5,[B]='x'".
            int i = Math.Min(names.Count, vals.Count);
            string rt = "";
            for (int j = 0; j < i; j++)
            {
                rt+=names[j]+cenFGF+vals[j]+EndFGF;
            }
            if (rt != "")
            {
                rt  = rt.Substring(0, rt.Length - EndFGF.Length);
            }
            return rt;
        }


        /// <summary>
        /// 新增数据表记录元组
        /// </summary>
        /// <param name="tableName">数据表</param>
        /// <param name="vals">偶数值定义列名 如vals={"列名1",值1,"列名2",值2...}</param>
        /// <returns></returns>
        public bool Add(string tableName, params object[] vals)
        {
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            // The joined names and values become the column and value lists of the INSERT.
            CpuPar(aop.Strutc, tableName,ref names,ref values, vals);
            return Add1(tableName, ListToText(names),  ListToText(values));
        }
        /// <summary>
        /// 直接提交SQL语句执行
        /// </summary>
        /// <param name="tableName">数据表</param>
        /// <param name="zdName">字段,功能函数 如 日期,日计数(18,日期,年月日)</param>
        /// <param name="text">值 文本类型需要,号转，号</param>
        /// <returns></returns>
        public bool Add1(string tableName, string zdName, string text)
        {
            try {
                // tableName, zdName and text go into the statement as they are, so text must
                // already hold quoted, escaped values.
                string sql = string.Format("insert into {0} ({1}) values({2})", tableName, zdName, text);
                RunSQL(sql);
                
                return true;
            }
            catch
            {
                // Any exception while building or running the statement is swallowed and reported
                // as false.
                return false;
            }
        }
    }
    /// <summary>
    /// 添加更新表达式
    /// </summary>
    public class UpOp:mdbExpBase
    {
        public UpOp(MdbOp aop)
            : base(aop)
        {

        }
        /// <summary>
        /// 添加更新表达式
        /// </summary>
        /// <param name="tableName">数据表</param>
        /// <param name="where">条件表达式</param>
        /// <param name="vals">偶数值定义列名 如vals={"列名1",值1,"列名2",值2...}</param>
        /// <returns></returns>
        public int Run(string tableName, string where, params object[] vals)
        {
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            AddOp.CpuPar(aop.Strutc, tableName, ref names,ref values, vals);
            string vs1 = "" ;
            // The condition is appended after "where 1=1 ", so where must start with a connective
            // such as "and id=3", or be empty to match every row.
            vs1 = string.Format("update {0} set {1} where 1=1 {2}", tableName,  AddOp.List2ToText(names, values, "=", ","), where);

            return aop.RunSQL(vs1);
        }
        /// <summary>
        /// 更新所有数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="vals">偶数值定义列名 如vals={"列名1",值1,"列名2",值2...}</param>
        /// <returns></returns>
        public int RunAll(string tableName, params object[] vals)
        {
            List<string> names =new List<string>();
            List<string> values = new List<string>();
            AddOp.CpuPar(aop.Strutc, tableName, ref names,ref values, vals);
            // With no condition beyond 1=1, every row of the table receives the new values.
            string strs = string.Format("update {0} set {1} where 1=1", tableName, AddOp.List2ToText(names, values, "=", ","));
            
            return aop.RunSQL(strs);
        }
    }
}
