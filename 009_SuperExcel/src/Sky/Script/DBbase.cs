using System;
using System.Collections.Generic;
using System.Data;

namespace Sky.Script
{
    [Serializable]
    public abstract class DBbase
    {
        /// <summary>
        /// 失败原因
        /// </summary>
        string error;
        public DBbase()
        {
            // Starts empty so GetError returns an empty string rather than null until SetError is
            // called.
            error = "";
        }
        /// <summary>
        /// 打开数据库
        /// </summary>
        /// <returns></returns>
        public abstract bool Open();

        /// <summary>
        /// 关闭数据库
        /// </summary>
        /// <returns></returns>
        public abstract bool Close();

        /// <summary>
        /// 数据库是否打开
        /// </summary>
        /// <returns></returns>
        public abstract bool IsOpen();


        /// <summary>
        /// 获取所有的表名
        /// </summary>
        /// <returns></returns>
        public abstract List<string> GetTableNames();

        /// <summary>
        /// 获取所有字段名
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public abstract List<string> GetTableZD(string table);

        /// <summary>
        /// 设置失败原因
        /// </summary>
        /// <param name="error"></param>
        public void SetError(string error)
        {
            this.error = error;
        }

        /// <summary>
        /// 获取失败原因
        /// </summary>
        /// <returns></returns>
        public string GetError()
        {
            return error;
        }

        /// <summary>
        /// 是否存在某张表
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public bool isTable(string table)
        {
            List<string> tabs = new List<string>();
            // GetTableNames is called again on every check, so each existence test queries the
            // source anew.
            tabs = GetTableNames();
            foreach (string name in tabs)
            {
                // String == is ordinal and case-sensitive, so a name differing only in case is not
                // found.
                if (name == table)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 是否存在字段
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="name">字段名</param>
        /// <returns></returns>
        public bool IsTableZD(string table, string name)
        {
            List<string> tabs = new List<string>();

            // Checked first so GetTableZD is only called for a table that exists; a missing table
            // yields false.
            if (isTable(table))
            {
                tabs = GetTableZD(table);
            }
            else
            {
                return false;
            }


            foreach (string zdname in tabs)
            {
                // Field names are matched case-sensitively, same as table names.
                if (zdname == name)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 根据表名获取DataTable
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public abstract DataTable GetTable(string tabName);


    }
}
