/*
 * Runs table-level DDL on the connection owned by an MdbOp and keeps a cached list of table names.
 * Create, copy, rename and drop each format a single statement, send it through aop.RunSQL and
 * turn any exception into false. Table names are read from the OLE DB schema by GetTbName, which
 * also fills TableNames_. TableNames and isTable read that cache lazily. The DDL methods do not
 * update the cache, so call GetTbName again after changing tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb.Mdb;

namespace SuperExcel.MdbCore
{
    public class TableOp : mdbExpBase
    {

        /// <summary>
        /// Null until GetTbName succeeds. MdbOp.OpenMdb fills it as a side effect.
        /// </summary>
        public List<string> TableNames_;

        /// <summary>
        /// 初始化类
        /// </summary>
        public TableOp(MdbOp aop)
        {
            this.aop = aop;
        }
        #region 基于表的操作
        /// <summary>
        /// 创建新表
        /// </summary>
        /// <param name="rtName">表名</param>
        /// <returns></returns>
        public bool CreatTable(string tableName)
        {
            try
            {
               
                // The name is inserted verbatim with no column list, so the new table has no
                // fields.
                string sql =  string.Format("Create Table {0}", tableName);
                aop.RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 拷贝一张新表(内带数据)
        /// </summary>
        /// <param name="oldTableName">原表名</param>
        /// <param name="newTableName">新表名</param>
        /// <returns></returns>
        public bool CopyTable(string oldTableName, string newTableName)
        {
            try
            {

                // SELECT INTO creates newTableName with the rows and columns of the old table. It
                // fails if the new name already exists.
                string sql = string.Format("Select * Into {0} From {1}", newTableName, oldTableName);
                aop.RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 重命名表
        /// </summary>
        /// <param name="oldTableName">原表名</param>
        /// <param name="newTableName">新表名</param>
        /// <returns></returns>
        public bool UpTable(string oldTableName, string newTableName)
        {
            try
            {
                // Renaming is a copy followed by a drop. The drop's result is not checked, so true
                // only means the copy succeeded.
                string sql = string.Format("Select * Into {1} From {0}", oldTableName, newTableName);

                aop.RunSQL(sql);
                DelTable(oldTableName);


                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除表
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public Boolean DelTable(string tableName)
        {
            try
            {
                string sql = string.Format("Drop Table {0}", tableName);
                aop.RunSQL(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// 是否存在表
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool isTable(string name)
        {
            // Uses the cached list, so tables created after the last GetTbName are not found.
            foreach (var t in TableNames)
            {
                if (t == name)
                {
                    return true;
                }
            }
            return false;
        }



        public List<string> TableNames
        {
            get
            {
                if (TableNames_ == null)
                {
                    GetTbName();
                }
                return TableNames_;
            }
        }



        /// <summary>
        /// 获得Mdb数据库中的表名
        /// </summary>
        /// <returns></returns>
        public List<string> GetTbName()
        {
            try
            {
                List<string> TableNames = new List<string>();
                //得到连接数据库的所有表名 
                DataTable dtSchema = aop.Con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                DataRow[] str = dtSchema.Select();
                for (int i = 0; i < str.Length; i++)
                {
                    // Schema rows whose name contains "~" are skipped.
                    if (!str[i]["TABLE_NAME"].ToString().Contains("~"))
                    {
                        TableNames.Add(str[i]["TABLE_NAME"].ToString());
                    }
                }
                TableNames_ = TableNames;
                return TableNames;
            }
            catch
            {
                // On failure the previous cache is left as it was, and callers such as OpenMdb
                // read null as "could not open".
                return null;
            }
        }
    }
}
