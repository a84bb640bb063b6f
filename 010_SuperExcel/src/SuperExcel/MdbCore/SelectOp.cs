/*
 * Runs read queries over the command and connection shared from the base class, returning a single
 * scalar, a count or a filled DataTable.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace SuperExcel.MdbCore
{
    public class SelectOp: mdbExpBase
    {
        public SelectOp(MdbOp aop)
            : base(aop)
        {
            
        }
        public int RunCout(string sql)
        {
            // Unboxing to int needs the scalar to be a boxed int; another numeric type or a null
            // result throws here.
            return (int)RunOne(sql);
        }
        public object RunOne(string sql)
        {
            try
            {
                Com.CommandText = sql;
                Com.Connection = Con;
                return Com.ExecuteScalar();
            }
            catch (Exception e)
            {
                // Any failure is rethrown as an ArgumentException, with e.Message passed as its
                // second argument.
                throw new ArgumentException("请检查数据库SQL语句:",  e.Message);
            }
        }
        public DataTable Run(string sql)
        {
            try
            {
                DataTable dt = new DataTable();
                Com.CommandText = sql;
                Com.Connection = Con;
                OleDbDataAdapter adapter = new OleDbDataAdapter(Com);
                adapter.Fill(dt);
                return dt;
            }
            catch (Exception)
            {
                // A failed query yields null instead of throwing, so callers must check for it.
                return null;
            }
        }
        public DataTable Run(string tabName, string where)
        {
            // where is appended after 1=1, so it should begin with "and" or be empty.
            string sql = string.Format("select * from {0} where 1=1 {1}", tabName, where);
            return Run(sql);
        }
        public DataTable GetTable(string tabName)
        {
            string sql = "select * from " + tabName;
            return Run(sql);
        }
    }
}
