/*
 * Defines an abstract tabular data source. Subclasses supply opening, closing and the listing of
 * table names, field names and whole tables. This base keeps one last-error message and builds
 * table and field existence checks on top of those listing methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace Sky.Script
{
    [Serializable]
    public abstract class DBbase
    {
        /// <summary>
        /// Holds only the most recent error. It starts empty and each SetError replaces it, so
        /// callers should read GetError right after the call that failed.
        /// </summary>
        string error;
        public DBbase()
        {
            error = "";
        }

        public void SetError(string error)
        {
            this.error = error;
        }
        public string GetError()
        {
            return error;
        }
        public abstract bool Open();
        public abstract bool Close();
        public abstract bool IsOpen();
         
        public abstract List<string> GetTableNames();
        /// <summary>
        /// 获取表字段
        /// </summary>
        /// <param name="table">表名</param>
        /// <returns></returns>
        public abstract List<string> GetTableZD(string table);
        public abstract DataTable GetTable(string tabName);
        /// <summary>
        /// 表是否存在
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public bool isTable(string table)
        {
            // The lookup is a linear, case-sensitive match over whatever GetTableNames returns.
            // Nothing is cached, so each call lists the tables again.
            foreach (var item in GetTableNames())
            {
                if(item==table)
                {
                    return true;
                }
            }
            return false;
        }
       
        /// <summary>
        /// 指定表是否存在一个字段
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="name">字段名</param>
        /// <returns></returns>
        public bool IsTableZD(string table, string name)
        {
            // Checking the table first means GetTableZD is only asked about a table that is
            // listed.
            if(isTable(table)==false)
            {
                return false;
            }
            foreach (var item in GetTableZD(table))
            {
                if(item==name)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
