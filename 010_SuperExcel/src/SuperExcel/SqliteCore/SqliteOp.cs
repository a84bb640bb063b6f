/*
 * Wraps a SQLite database behind helpers that each open their own short-lived connection from the
 * shared connection string, run one statement and close it again. Table-name lookups read
 * sqlite_master through ExecuteDataTable, and GetTableNames also refills a cached name list that
 * the TableNames property serves. Failures in GetTable and isOpen are caught and stored in error;
 * the other helpers let exceptions reach the caller. CreateDB is static and works on a path
 * directly, laying out the two tables the rest of the program reads.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;
namespace SuperExcel.SqliteCore
{
    public class SqliteOp
    {
        /// <summary>
        /// Cache filled by GetTableNames; stays null until the first lookup.
        /// </summary>
        private List<string> TablesNames = null;
        private string connectionString;
        public string dbPath;
        public string error;
        public List<string> GetTableZD(string table)
        {
            // Holds the name once if a table with exactly that name exists, otherwise it stays
            // empty.
            List<string> listZD = new List<string>();
            DataTable TableCheck = ExecuteDataTable("SELECT name FROM sqlite_master WHERE TYPE='table' AND name=@table", new SQLiteParameter[] { new SQLiteParameter("@table", table) });
            for (int i = 0; i < TableCheck.Rows.Count; i++)
            {
                listZD.Add(TableCheck.Rows[i]["name"].ToString());
            }
            return listZD;
        }
        /// <summary>
        /// 获取一个表的内容
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public DataTable GetTable(string tabName)
        {
            try
            {
                // Double quotes inside the name are doubled so the whole name stays one quoted
                // identifier, e.g. a"b becomes "a""b".
                return this.ExecuteDataTable("SELECT * FROM \"" + tabName.Replace("\"", "\"\"") + "\"", null);
            }
            catch (Exception ex)
            {
                // A failed query yields null, with the reason kept in error.
                error = ex.Message.ToString();
                return null;
            }
        }
        /// <summary>
        /// 从表格中找指定名称的页面
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsWorkNameCon(string name)
        {
            // Reads the names from the database again rather than the cache, which also refreshes
            // the cache as a side effect.
            List<string> ss = GetTableNames().Where(t => { return t == name; }).ToList();
            if (ss.Count == 1)
                return true;
            return false;
        }
        public List<string> TableNames
        {
            get
            {
                // Lazily loads on first read; later tables created through ExecuteNonQuery do not
                // appear until GetTableNames runs again.
                if (TablesNames == null)
                    GetTableNames();
                return TablesNames;
            }
        }
        public List<string> GetTableNames()
        {
            List<string> listTable = new List<string>();

            // The query yields one column, so each row adds exactly one name, in name order.
            DataTable dt = ExecuteDataTable("SELECT name FROM sqlite_master WHERE TYPE='table' ORDER BY NAME", null);
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        listTable.Add(dt.Rows[i][j].ToString());
                    }
                }
            }
            // The cache keeps its own copy, so callers editing the returned list do not change
            // TableNames.
            TablesNames = listTable.ToList();
            return listTable;
        }

        public void CloseDB()
        {

        }
        public bool isOpen
        {
            get
            {
                try
                {
                    // Each read opens and disposes a fresh connection, so this reports whether the
                    // connection string can be opened now, not whether one is held open.
                    using (var connection = new SQLiteConnection(connectionString))
                    {
                        connection.Open();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    error = ex.Message.ToString();
                    return false;
                }
            }
        }
        /// <summary>
        /// 创建表格数据库
        /// </summary>
        /// <param name="dbPath"></param>
        /// <returns></returns>
        public static void CreateDB(string dbPath)
        {
            // Opening a connection to a path with no file normally creates an empty database
            // there.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + dbPath))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(connection))
                {
                    // IF NOT EXISTS lets this run against an existing file without touching tables
                    // already present.
                    cmd.CommandText = @"CREATE TABLE IF NOT EXISTS ""main"" (""ID"" integer NOT NULL PRIMARY KEY AUTOINCREMENT,""工作表"" TEXT NOT NULL,""内容"" BLOB);";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "CREATE TABLE IF NOT EXISTS [zdb] ([ID] integer NOT NULL PRIMARY KEY AUTOINCREMENT,[标准] TEXT NOT NULL,[字段1] Text,[字段2] Text,[字段3] Text,[字段4] Text,[字段5] Text);";
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// 执行一个SQL语句,返回变动个数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql, SQLiteParameter[] parameters)
        {
            int ret = 0;
            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                // If the statement throws, the transaction is disposed without Commit and its
                // changes are rolled back.
                using (var transaction = connection.BeginTransaction())
                {
                    using (var cmd = new SQLiteCommand(connection))
                    {
                        cmd.CommandText = sql;

                        if (parameters != null)
                        {
                            cmd.Parameters.AddRange(parameters);
                        }

                        // Returns the count of rows changed by the statement.
                        ret = cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
            return ret;
        }
        /// <summary>
        /// 取得SQLiteDataReader,有手工关闭/释放资源
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public SQLiteDataReader ExecuteReader(string sql, SQLiteParameter[] parameters)
        {
            // The connection is not disposed here; it lives as long as the returned reader.
            SQLiteConnection SQLiteConnection = new SQLiteConnection(connectionString);
            SQLiteCommand SQLiteCommand = new SQLiteCommand(sql, SQLiteConnection);
            
            if (parameters != null)
            {
                SQLiteCommand.Parameters.AddRange(parameters);
            }
            SQLiteConnection.Open();
            // CloseConnection ties the connection to the reader, so the caller must close or
            // dispose the reader to release it.
            return SQLiteCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }
        /// <summary>
        /// 执行一个SQL语句,返回一个DataTable对象
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(string sql, SQLiteParameter[] parameters)
        {
            DataTable dt = null;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                {
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    // No explicit Open is needed: the adapter opens the closed connection for Fill
                    // and closes it again afterwards.
                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                    dt = new DataTable();
                    da.Fill(dt);
                }
                connection.Close();
            }
            return dt;
        }
        /// <summary>
        /// 执行一个SQL语句,返回第一行第一列的值
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public object ExecuteScalar(string sql, SQLiteParameter[] parameters)
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                {
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    connection.Open();
                    // Yields null when the query returns no rows, and DBNull when the first value
                    // is SQL NULL.
                    return cmd.ExecuteScalar();
                }
            }
        }
        /// <summary>
        /// 取得数据库的架构信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetSchema()
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();

                // "Collections" lists the metadata collection names the provider offers, not any
                // table data.
                var schema = connection.GetSchema("Collections");

                connection.Close();
                return schema;
            }
        }




    }
}
