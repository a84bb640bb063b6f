using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;

namespace SuperExcel.SqliteCore
{
    /// <summary>
    /// 数据库连接对象
    /// </summary>
    public class SqliteOp
    {
        /// <summary>
        /// Cache filled by GetTableNames. It is null until the first call and is replaced by a copy
        /// of the list on every call.
        /// </summary>
        private List<string> TableNames_;

        #region  初始化
        /// <summary>
        /// Set only in the constructor, and every method builds a fresh connection from it.
        /// </summary>
        private string connectionString;

        public string dbPath;

        /// <summary>
        /// Holds the message of the last exception caught by GetTable or isOpen. The constructor
        /// sets it to an empty string, and later successful calls don't clear it.
        /// </summary>
        public string error = null;
        /// <summary>
        /// 获取某一表的字段集合
        /// </summary>
        public List<string> GetTableZD(string table)
        {
            List<string> fields = new List<string>();
            DataTable dt = this.ExecuteDataTable(string.Format("PRAGMA table_info({0})", table), null);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                fields.Add(dt.Rows[i]["name"].ToString());
            }
            return fields;
        }

        public DataTable GetTable(string tabName) { 
        // On any failure the message goes into error and null is returned, so callers must check
        // for null before using the table.
        try
        {
          
            return ExecuteDataTable($"select * from {tabName}",null);
        }
        catch (Exception ex)
        {
            error = ex.Message.ToString();
            return null;

        }
    
        }
   

        public bool IsWorkNameCon(string name)
        {
            var names = GetTableNames();
            // Uses ordinal equality against a fresh list from GetTableNames, which also refreshes
            // the cache, so a name that differs only in letter case gives false.
            if (names.Where(t => t == name).Count() == 1)
            {
                return true;
            }
            return false;
        }

        public List<string> TableNames
        {
            get
            {
                // The query runs only while the cache is null, so tables created later stay out of
                // this list until GetTableNames is called again.
                if (TableNames_ == null)
                {
                    this.GetTableNames();
                }
                return TableNames_;
            }
        }

        /// <summary>
        /// 获取所有表的名称,将名称写入列表
        /// </summary>
        public List<string> GetTableNames()
        {
            List<string> tableNameSchemas = new List<string>();
            DataTable dtOri = this.ExecuteDataTable("select name from sqlite_master where type = 'table' order by name", null);
            if (dtOri != null)
            {
                // The query selects a single column, so the inner loop adds exactly one name per
                // row, in the order given by order by name.
                for(int row = 0; row < dtOri.Rows.Count; row++)
                {
                    for(int col = 0; col < dtOri.Columns.Count; col++)
                    {
                        tableNameSchemas.Add(dtOri.Rows[row][col].ToString());
                    }
                }
               
            }
            // The cache gets its own copy, so changes a caller makes to the returned list don't
            // alter TableNames.
            TableNames_ = tableNameSchemas.ToList();
            return tableNameSchemas;
        }



        public void CloseDB()
        {

        }
        /// <summary>
        /// 获取当前数据库连接类，并初始化
        /// </summary>
        public SqliteOp(string dbPath)
        {
            connectionString = string.Empty;
            this.dbPath = dbPath;
            error = "";
            // A path of data.db, for example, gives "Data Source = data.db". No connection is
            // opened here, so a bad path shows up only on first use or through isOpen.
            connectionString = string.Concat("Data Source = ", dbPath, "");
        }

        //通过创建数据库连接是否成功确定数据连接是否可用
        public bool isOpen
        {
            get
            {
                try
                {
                    // Opens and at once disposes a throwaway connection. Any exception is recorded
                    // in error and reported as false.
                    using (SQLiteConnection conn = new SQLiteConnection(this.connectionString))
                    {
                        conn.Open();
                    }
                    return true;
                }
                catch (System.Exception ex)
                {
                    error = ex.Message.ToString();
                    return false;
                }
            }
        }

        /// <summary>
        /// 创建数据库文件并建立默认表
        /// </summary>
        /// <param name="dbPath">数据库文件</param>
        public static void CreateDB(string dbPath)
        {
            //创建数据库并打开数据库
            using (SQLiteConnection conn = new SQLiteConnection("Data Source = " + dbPath))
            {
                conn.Open();
                //通过SQLiteCommand命令对象进行创建数据库文件
                SQLiteCommand cmd = new SQLiteCommand(conn);
                try
                {
                    // IF NOT EXISTS lets this run again on an existing file without error and
                    // leaves existing tables and their rows untouched.
                    cmd.CommandText = "CREATE TABLE IF NOT EXISTS tab (bh Char(10));";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "CREATE TABLE IF NOT EXISTS 历史 (cz Char(10));";
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    if (null != cmd)
                    {
                        cmd.Dispose();
                    }
                }
            }
        }
        #endregion

        #region 对数据库进行操作
        /// <summary>
        /// 执行非查询命令
        /// </summary>
        /// <param name="sql">要执行的sql语句</param>
        /// <param name="parameters">构建命令参数</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string sql, SQLiteParameter[] parameters)
        {
            SQLiteConnection conn = null;
            int result = 0;
            conn = new SQLiteConnection(this.connectionString);
            try
            {
                conn.Open();
                // The transaction is committed only after ExecuteNonQuery returns. If the command
                // throws, disposing the uncommitted transaction rolls it back, and the finally
                // still disposes the connection.
                using (SQLiteTransaction trans = conn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = sql;
                        if (null != parameters)
                        {
                            cmd.Parameters.AddRange(parameters);
                        }
                        result = cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }


            }
            finally
            {
                if (null != conn)
                {
                    conn.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// 执行查询数据库的命令
        /// </summary>
        /// <param name="sql">要执行的语句</param>
        /// <returns></returns>
        public SQLiteDataReader ExecuteReader(string sql, SQLiteParameter[] parameters)
        {
            SQLiteConnection conn;
            conn = new SQLiteConnection(this.connectionString);
            SQLiteCommand cmd;
            cmd = new SQLiteCommand(sql, conn);
            if (null != parameters)
            {
                cmd.Parameters.AddRange(parameters);
            }
            conn.Open();
            // CloseConnection ties the connection to the reader, so the caller must close or
            // dispose the returned reader for the connection to close.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// 执行查询,返回DataTable
        /// </summary>
        /// <param name="sql">要执行的sql语句</param>
        /// <param name="parameters">构建命令参数</param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(string sql, SQLiteParameter[] parameters)
        {
            DataTable dataTable;
            dataTable = new DataTable();
            using (SQLiteConnection conn = new SQLiteConnection(this.connectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    if (null != parameters)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }

                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                    // Fill opens the closed connection itself and closes it again when done, which
                    // is why no explicit Open appears here.
                    da.Fill(dataTable);
                }
                conn.Close();
            }
            return dataTable;
        }

        /// <summary>
        /// 执行查询数据库中的某项的值
        /// </summary>
        /// <param name="sql">要执行的sql语句</param>
        /// <param name="parameters">构建命令参数</param>
        /// <returns>查询结果第一行第一列的值</returns>
        public object ExecuteScalar(string sql, SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = new SQLiteConnection(this.connectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    if (null != parameters)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    conn.Open();
                    // Returns the first column of the first row, or null when the query yields no
                    // rows.
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// 获取数据库某一架构的集合
        /// </summary>
        public DataTable GetSchema()
        {
            DataTable dataTable = null;
            using (SQLiteConnection conn = new SQLiteConnection(this.connectionString))
            {
                conn.Open();
                // Asks the provider for its Tables metadata collection instead of querying
                // sqlite_master directly.
                dataTable = conn.GetSchema("Tables");

                conn.Close();
            }
            return dataTable;
        }
        #endregion
    }
}
