/*
 * Runs read queries through the command and connection inherited from mdbExpBase. RunOne and
 * RunCout return the first column of the first row, and Run returns a whole result set in a
 * DataTable filled by an OleDbDataAdapter. The overloads that take a table name build Select text
 * by string formatting and pass it on to the string Run.
 */
using System;
using System.Data;
using System.Data.OleDb.Mdb;

namespace SuperExcel.MdbCore
{
    /// <summary>
    ///  基于ExpBase 的 查询
    /// </summary>
    public class SelectOp : mdbExpBase
    {
        public SelectOp(MdbOp aop) : base(aop) { }

        public int RunCout(string sql)
        {
            // The unboxing cast succeeds only when the scalar is an Int32, as a Count query
            // usually returns; a null scalar also throws here.
            return (int)this.RunOne(sql);
        }
        /// <summary>
        /// 返回第一行，第一列 数字
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public object RunOne(string sql)
        {
            try
            {
                // The command object is shared, so its text and connection are set again on every
                // call before it runs.
                this.Com.CommandText = sql;
                this.Com.Connection = this.Con;
                return Com.ExecuteScalar();
            }
            catch (Exception ex) { throw new ArgumentException("查询返回数字不成功", ex.Message); }
        }
        /// <summary>
        /// 本程序最常用的查询
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable Run(string sql)
        {
            try
            {
                DataTable dt = new DataTable();

                OleDbDataAdapter AD;
                Com.CommandText = sql;
                this.Com.Connection = this.Con;
                AD = new OleDbDataAdapter(Com);
                // Fill opens the connection itself if it is closed, and closes it again after
                // loading every row of the result.
                AD.Fill(dt);
                return dt;
            }
            catch (Exception)
            {
                // Any failure, such as bad SQL or a missing table, comes back as null and not as
                // an exception, so callers must check for null.
                return null;
            } //返回二维表

        }

        /// <summary>
        /// 返回某表 整个表
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public DataTable Run(string tabName, string where)
        {
            // where is inserted as raw text and must not be empty, e.g. tabName T with where ID=3
            // gives Select * From T Where ID=3.
            string sql = string.Format("Select * From {0} Where {1}", tabName, where);
            return this.Run(sql);
        }


        public DataTable GetTable(string tabName)
        {
            string sql=string.Format("Select * From {0}",tabName);
            return this.Run(sql);
        }
    }
}
