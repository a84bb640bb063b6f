/*
 * Gives operation classes a back-reference to MdbOp and forwards its command, connection and
 * RunSQL, so they all share one open connection.
 */
using System.Data.OleDb;

using System.Data.SqlClient;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 改造:使局内方法能互相调用
    /// </summary>
    public class mdbExpBase
    {
        public MdbOp aop;

        public OleDbCommand Com
        {
            get { return aop.Com; }
        }
        public OleDbConnection Con
        {
            get { return aop.Con; }
        }

        public int RunSQL(string sql)
        {
            return aop.RunSQL(sql);
        }

    }
}
