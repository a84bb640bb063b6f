/*
 * Holds the MdbOp reference shared by extension classes and forwards their command, connection and
 * SQL execution to it.
 */
using System.Data.OleDb.Mdb;
namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 扩展基础类
    /// </summary>
    public class mdbExpBase
    {
        /// <summary>
        /// MDB引用
        /// </summary>
        public MdbOp aop;
        /// <summary>
        /// Leaves aop unset. It must be assigned before Com, Con or RunSQL is used, because each of
        /// them reads through it.
        /// </summary>
        public mdbExpBase() { }
        public mdbExpBase(MdbOp aop)
        {
            this.aop = aop;
        }
        /// <summary>
        /// 执行SQL语句对象
        /// </summary>
        public OleDbCommand Com
        {
            get
            {
                return aop.Com;
            }
        }
        /// <summary>
        /// 连接
        /// </summary>
        public OleDbConnection Con
        {
            get
            {
                return aop.Con;
            }
        }
        /// <summary>
        /// 执行
        /// </summary>
        public int RunSQL(string sql)
        {
            return aop.RunSQL(sql);
        }
    }
}
