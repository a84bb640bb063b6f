/*
 * Manages the tables of the database behind the shared MdbOp. It builds CREATE, SELECT INTO and
 * DROP statements from table names and runs them through aop.RunSQL. It also reads the table names
 * from the OLE DB schema. Each method that changes tables catches any exception and returns false
 * instead. The table names are read once into a cached list, which isTable and TableNames reuse;
 * the methods that change tables do not refresh it.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 对表的操作类
    /// </summary>
    public class TableOp : mdbExpBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="aop"></param>
        public TableOp(MdbOp aop)
        {
            this.aop = aop;
        }
        /// <summary>
        /// 创建一个表
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool CreatTable(string tableName)
        {
            try
            {
                // The name goes into the SQL text unquoted, so a name with spaces or a reserved
                // word makes the statement fail and the method return false. The new table has
                // only the auto-increment ID key column.
                string sql = string.Format("create table {0}(ID AUTOINCREMENT NOT NULL PRIMARY KEY )", tableName);
                aop.RunSQL(sql);
            }
            catch { return false; }
            return true;
        }
        /// <summary>
        /// 复制一个表
        /// </summary>
        /// <param name="oldTableName"></param>
        /// <param name="newTableName"></param>
        /// <returns></returns>
        public bool CopyTable(string oldTableName, string newTableName)
        {
            try
            {
                // SELECT INTO creates newTableName and fills it with every row of oldTableName.
                string sql = string.Format("select * into {0} from {1}", newTableName, oldTableName);
                aop.RunSQL(sql);
            }
            catch { return false; }
            return true;
        }
        /// <summary>
        /// 修改表名
        /// </summary>
        /// <param name="oldTableName"></param>
        /// <param name="newTableName"></param>
        /// <returns></returns>
        public bool UpTable(string oldTableName, string newTableName)
        {
            try
            {
                // A rename is done as a copy followed by a drop. DelTable reports failure by
                // returning false, not by throwing, so this method returns true once the copy
                // succeeds even if the drop does not.
                string sql = string.Format("select * into {0} from {1}", newTableName, oldTableName);
                aop.RunSQL(sql);
                DelTable(oldTableName);//删除原来的表
            }
            catch { return false; }
            return true;
        }
        /// <summary>
        /// 删除一个表
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool DelTable(string tableName)
        {
            try
            {
                string sql = string.Format("drop table {0}", tableName);
                aop.RunSQL(sql);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// 验证表是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool isTable(string name)
        {
            bool res = false;
            foreach (string item in TableNames)
            {
                // Comparison uses string ==, so it is case-sensitive: "Sheet1" does not match
                // "sheet1".
                if (item == name)
                {
                    res = true;
                    break;
                }
            }
            return res;
        }
        /// <summary>
        /// 获取所有表格名字
        /// </summary>
        public List<string> TableNames_;
        /// <summary>
        /// 获取数据文件中的所有表格的名称
        /// </summary>
        public List<string> TableNames
        {
            get
            {
                // Only a null cache triggers a schema read. If GetTbName fails, the cache stays
                // null and the next access tries again.
                if (TableNames_ == null)
                    GetTbName();
                return TableNames_;
            }
        }


        /// <summary>
        /// 获取数据文件中的所有表格的名称
        /// </summary>
        /// <returns></returns>
        public List<string> GetTbName()
        {
            
            try
            {
                List<string> tbList = new List<string>();

                // Passing null restrictions returns schema rows for every table without filtering
                // by type.
                DataTable dt = aop.Con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                DataRow[] Rows = dt.Select();
                for (int i = 0; i < Rows.Length; i++)
                {
                    // Any name that contains "MSys" anywhere is skipped, so both "MSysObjects" and
                    // a user table such as "OldMSysData" are left out.
                    if (!Rows[i]["TABLE_NAME"].ToString().Contains("MSys"))
                    {
                        tbList.Add(Rows[i]["TABLE_NAME"].ToString());
                    }
                }
                // Storing the list here fills the cache that TableNames returns, so every later
                // call to GetTbName replaces it with a fresh read.
                TableNames_ = tbList;
                return tbList;
            }
            catch
            {
                return null;
            }



        }
    }
}
