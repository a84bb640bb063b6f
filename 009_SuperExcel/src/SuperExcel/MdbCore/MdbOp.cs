/*
 * Wraps one Access database file opened through OLE DB, with static helpers that build
 * comma-joined SQL fragments and escape quotes. OpenMdb opens the connection, loads the table list
 * through tab and builds the structure snapshot, and it must run before RunSQL or any operation
 * object is used. Con and Com are shared with those operation objects, which all send their SQL
 * through RunSQL. CloseMdb ends the session, and calling OpenMdb with a different path closes the
 * current file first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Data.OleDb;
using ADOX;

namespace SuperExcel.MdbCore
{
    public class MdbOp
    {
        /// <summary>
        /// Con and Com are created in OpenMdb and stay null until then, so RunSQL fails if it is
        /// called before a file is opened.
        /// </summary>
        public OleDbConnection Con;
        public OleDbCommand Com;
        public string file;
        MdbDat strutc;

        public TableOp tab;
        public ZDOp zd;
        public SelectOp sel;
        public AddOp add;
        public UpOp up;
        public DelOp del;

        bool _isOpenMdb;

        /// <summary>
        /// Holds the exception message from the last OpenMdb that failed. Nothing clears it when a
        /// later open succeeds.
        /// </summary>
        public string error;


        /// <summary>
        /// 执行无返回语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int RunSQL(string sql)
        {
            int rt;
            try
            {
                Com.CommandText = sql;
                Com.Connection = this.Con;
                rt = Com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new ArgumentException("执行无返回语句失败", ex.Message);
            }
            return rt;

        }






        /// <summary>
        /// Compares names exactly and with case, for example "Sheet1" against {"sheet1"} gives
        /// false.
        /// </summary>
        public static bool IsTetYes(string TableName, List<string> tabs)
        {
            if (tabs.Where(t => t == TableName).Count() != 0)
                return true;
            else
                return false;
        }





        /// <summary>
        /// 特殊字符处理
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string EscapeSQL(string str)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, for
            // example it's becomes it''s.
            str = str.Replace("'", "''");
            return str;
        }

        /// <summary>
        /// 列表转成字符
        /// </summary>
        /// <param name="zdList"></param>
        /// <returns></returns>
        public static string ListToString(string[] zdList)
        {
            // For {"a","b","c"} this gives "a,b,c", and an empty array gives "".
            string fs = "";
            for (int i = 0; i < zdList.Length; i++)
            {
                fs += zdList[i];
                if (i < zdList.Length - 1)
                {
                    fs += ",";
                }
            }
            return fs;
        }

        /// <summary>
        /// 字段列表转成字符
        /// </summary>
        /// <param name="zdList"></param>
        /// <returns></returns>
        public static string[] ListToStrArray(string[] zdList)
        {
            // Splits "name=value" entries into a field list and a value list. For example,
            // {"a=1","b=x'y"} gives fs[0]="a,b" and fs[1]="1,x''y". An entry without '=' throws on
            // [1], and only the text between the first and second '=' is kept. With an empty array
            // both slots stay null.
            string[] fs = new string[2];
            for (int i = 0; i < zdList.Length; i++)
            {
                fs[0] += zdList[i].Split('=')[0];
                if (i < zdList.Length - 1)
                {
                    fs[0] += ",";
                }
            }
            for (int i = 0; i < zdList.Length; i++)
            {
                // Only values are escaped here, and they are not wrapped in quotes.
                string v = EscapeSQL(zdList[i].Split('=')[1]);
                fs[1] += v;
                if (i < zdList.Length - 1)
                {
                    fs[1] += ",";
                }
            }
            return fs;
        }



        /// <summary>
        /// 返回结构(每次引用时刷新)
        /// </summary>
        public MdbDat Strutc
        {
            get
            {
                // Builds the snapshot only while it is null. After that, only up刷新表结构 (also called
                // by OpenMdb) replaces it.
                if (strutc == null)
                {
                    up刷新表结构();
                }
                return strutc;
            }
        }

        /// <summary>
        /// 刷新表结构
        /// </summary>
        public void up刷新表结构()
        {
            this.strutc = new MdbDat(this);
        }


        public bool IsOpenMdb
        {
            get
            {
                return _isOpenMdb;
            }
        }

        /// <summary>
        /// 打开ACCESS数据库
        /// </summary>
        /// <param name="FilePath">文件路径名</param>
        /// <returns></returns>
        public bool OpenMdb(string FilePath)
        {
            // Reopening the same path while it is open is a no-op that returns true.
            if (file == FilePath)
            { 
                if (_isOpenMdb) return true;
            }

            // A different file replaces the current one, so the old connection is closed first.
            if (_isOpenMdb)
            {
                CloseMdb();
            }

            try
            {
                Con = new OleDbConnection("Provider=Microsoft.jet.OLEDB.4.0;Data Source=" + FilePath);
                Com = new OleDbCommand();
                this.file = FilePath;
                Con.Open();
          
                
                // GetTbName returns null on any schema-read failure and also fills tab's cached
                // table list. A null result makes the open report failure.
                if(tab.GetTbName() != null)
                   up刷新表结构();
                else
                {
                    _isOpenMdb = false;
                    return false;
                }

                _isOpenMdb = true;
                return true;

            }
            catch (Exception ex)
            {
                error = ex.Message;
                _isOpenMdb = false;
                return false;
            }


           
        }

        /// <summary>
        /// 创建mdb
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool CreateMDB(string file)
        {
            try
            {
                // Any existing file at that path is deleted first, so its data is lost even if the
                // creation that follows fails.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                ADOX.CatalogClass cat = new ADOX.CatalogClass();

                cat.Create(@"Provider=Microsoft.Jet.OLEDB.4.0;Data source=" + file + ";Jet OLEDB:Engine Type=5");

                return true;

            }
            catch
            {
                // Every failure, including a failed delete, becomes false with no message kept.
                return false;
            }

        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public bool CloseMdb()
        {
            // When nothing is marked open, this returns true without touching Con.
            if (_isOpenMdb == false)
                return true;

            try
            {
                Con.Close();
                _isOpenMdb = false;
                Com.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

}
