/*
 * Builds Access-style DELETE statements for a named table and passes them to the MdbOp given at
 * construction, returning what its RunSQL reports.
 */
using System;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 删除操作的公共类
    /// </summary>
    public class DelOp : mdbExpBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aop"></param>
        public DelOp(MdbOp aop) : base(aop)
        {

        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="where"></param>
        public int Run(string tableName, string where)
        {
            // The where text is appended raw, so it must carry its own WHERE keyword; null or
            // empty deletes every row.
            string sql = string.Format("DELETE * FROM [{0}] ", QuoteName(tableName)) + where;
            return aop.RunSQL(sql);
        }

        /// <summary>
        /// 删除所有
        /// </summary>
        public int DelAll(string tableName)
        {
            return aop.RunSQL(string.Format("DELETE * FROM [{0}] ", QuoteName(tableName)));
        }

        private static string QuoteName(string name)
        {
            // Removes every ']' so the name cannot close its [ ] brackets early; null stays null.
            return name == null ? null : name.Replace("]", string.Empty);
        }
    }
}
