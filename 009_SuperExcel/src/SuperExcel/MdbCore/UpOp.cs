/*
 * Builds and runs Update statements. The alternating name/value arguments go through AddOp.CpuPar,
 * which brackets column names and escapes and quotes values. List2ToText then joins them as
 * [col]=value pairs separated by commas. Run limits the update with a caller-given condition,
 * RunAll updates every row, and both return what aop.RunSQL returns.
 */
using System.Collections.Generic;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 更改
    /// </summary>
    public class UpOp : mdbExpBase
    {
        public UpOp(MdbOp aop) : base(aop) { }
        /// <summary>
        /// 主要的方法　更新
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="where"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public int Run(string tableName, string where, params object[] vals)
        {
            List<string> names = null;
            List<string> values = null;

            names = new List<string>();
            values = new List<string>();

            //解析
            AddOp.CpuPar(aop.Strutc, tableName, ref names, ref values, vals);
            // The caller's where text is appended raw after 1=1 and, so it must hold a full
            // condition, e.g. ID=2 gives ... Where 1=1 and ID=2.
            string InsertSQL = string.Format("Update {0} Set {1} Where 1=1 and {2}",
                tableName, AddOp.List2ToText(names, values, "=", ","),   where
                );
            return aop.RunSQL(InsertSQL);

        }
        /// <summary>
        /// 更新所有的 数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="vals"></param>
        /// <returns></returns>
        public int RunAll(string tableName,params object[] vals)
        {
            List<string> names = null;
            List<string> values = null;

            names = new List<string>();
            values = new List<string>();

            //解析
            AddOp.CpuPar(aop.Strutc, tableName, ref names, ref values, vals);

           


            // There is no Where clause here, so every row of the table is changed; an empty vals
            // gives an empty Set list.
            string InsertSQL = string.Format("Update {0} Set {1} ",
                tableName, AddOp.List2ToText(names, values, "=", ","));

            return aop.RunSQL(InsertSQL);
        }

    }
}
