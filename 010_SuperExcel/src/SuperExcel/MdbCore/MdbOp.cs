/*
 * Wraps one Jet OLE DB connection to an Access .mdb file and shares its connection and command
 * with the table, field, select, add, update and delete helper objects, which all receive this
 * instance at construction. OpenMdb must succeed first, because it creates Con and Com, which
 * RunSQL and the helpers then reuse. The static helpers build comma-joined SQL fragments and
 * quote-escaped values. Text import and export go through temporary comma-delimited files in the
 * run directory, read and written by Jet's Text driver inside INSERT and SELECT INTO statements.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb.Mdb;
namespace SuperExcel.MdbCore
{
    /// <summary>
    /// MDB数据库操作类
    /// </summary>
    public class MdbOp
    {
        /// <summary>
        /// 连接对象
        /// </summary>
        public OleDbConnection Con;
        /// <summary>
        /// 执行SQL语句对象
        /// </summary>
        public OleDbCommand Com;
        /// <summary>
        /// 数据库路径
        /// </summary>
        public string file;

        /// <summary>
        /// 表结构体
        /// </summary>
        private MdbDat stru;
        /// <summary>
        /// 获取表
        /// </summary>
        public TableOp tab;
        /// <summary>
        /// 字段操作类
        /// </summary>
        public ZDOp zd;
        /// <summary>
        /// 查询操作类
        /// </summary>
        public SelectOp sel;
        /// <summary>
        /// 添加操作类
        /// </summary>
        public AddOp add;
        /// <summary>
        /// 更新操作类
        /// </summary>
        public UpOp up;
        /// <summary>
        /// 删除操作类
        /// </summary>
        public DelOp del;
        private bool IsOpen;
        public string error;

        /// <summary>
        /// Builds the helpers with a back-reference to this instance; they can reach Con and Com
        /// only after OpenMdb has created them.
        /// </summary>
        public MdbOp()
        {
            tab = new TableOp(this);
            zd = new ZDOp(this);
            sel = new SelectOp(this);
            add = new AddOp(this);
            up = new UpOp(this);
            del = new DelOp(this);
        }
        /// <summary>
        /// 运行SQL语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int RunSQL(string sql)
        {
            try
            {
                // Reuses the single command object for every statement, so the returned count
                // belongs to the statement just run.
                Com.CommandText = sql;       //执行查询的sql语句
                Com.Connection = Con;       //连接查询
                return Com.ExecuteNonQuery();    //执行
            }
            catch (Exception ee)
            {
                // Any execution failure is rethrown as ArgumentException, and the provider's
                // message goes in as the second constructor argument.
                throw new ArgumentException("SQL语句执行出错:", ee.Message);
            }           
        }
        /// <summary>
        /// 验证名字是否存在
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="tabs"></param>
        /// <returns></returns>
        public static bool IsTetYes(string TableName, List<string> tabs)
        {
            // Uses exact, case-sensitive string equality, so an empty list gives false.
            if (tabs.Where(t=>t==TableName).Count() != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 过滤数据
        /// </summary>
        /// <returns></returns>
        public static string EscapeSQL(string str)
        {
            // Doubling single quotes lets the value sit inside a '...' SQL literal, e.g. O'Neil
            // becomes O''Neil.
            str = str.Replace("'", "''");//搜索替换加上单引号防止SQL注入攻击
            return str;
        }
        /// <summary>
        /// 列表转换为字符串
        /// </summary>
        /// <param name="zdList"></param>
        /// <returns></returns>
        public static string ListToString(string[] zdList)
        {
            // Joins with commas and no trailing comma: {"a","b","c"} gives "a,b,c"; an empty array
            // gives "".
            string str = "";
            for (int i = 0; i < zdList.Length; i++)
            {
                str += zdList[i];
                if (i < zdList.Length - 1)
                    str += ",";
            }
            return str;
        }
        /// <summary>
        /// 名+值
        /// </summary>
        /// <param name="zdList"></param>
        /// <returns></returns>
        public static string[] ListToStrArray(string[] zdList)
        {
            // Each entry is "name=value". Names are joined into strs[0] and escaped values into
            // strs[1], e.g. {"A=1","B=x'y"} gives "A,B" and "1,x''y". Values are not wrapped in
            // quotes, an empty array leaves both elements null, and only the text between the
            // first and second '=' is kept as the value.
            string[] strs = new string[2];
            for (int i = 0; i < zdList.Length; i++)
            {
                strs[0] += zdList[i].Split(new[] { '=' })[0];
                string t = EscapeSQL(zdList[i].Split(new[] { '=' })[1]);
                strs[1] += t;
                if (i < zdList.Length - 1)
                {
                    strs[0] += ",";
                    strs[1] += ",";
                }
            }
            return strs;

        }
        /// <summary>
        /// 获取数据库结构对象
        /// </summary>
        public MdbDat Strutc
        {
            get
            {
                // Lazily builds the structure object on first access if OpenMdb has not built it
                // yet.
                if (stru == null)
                {
                    up刷新表结构();
                }
                return stru;
            }
        }
        /// <summary>
        /// 刷新数据表
        /// </summary>
        public void up刷新表结构()
        {
            // Replaces the cached structure with a new MdbDat built from this instance, so call it
            // after the tables change to keep Strutc current.
            stru = new MdbDat(this);
        }
        /// <summary>
        /// 状态
        /// </summary>
        public bool IsOpenMdb
        {
            get
            {
                return IsOpen;
            }
        }
        /// <summary>
        /// 打开MDB
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public bool OpenMdb(string FilePath)
        {
            // Reopening the same path returns true without reconnecting; a different path closes
            // the current connection first.
            if (IsOpen)
            {
                if (file != FilePath)
                {
                    CloseMdb();
                }
                else
                {
                    return true;
                }
            }
            try
            {
                Con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FilePath);//创建连接字符串
                Com = new OleDbCommand();
                file = FilePath;
                Con.Open();
                // A null table-name result counts as a failed open, so IsOpen stays false and the
                // structure is not built.
                if (tab.GetTbName() == null)
                {
                    IsOpen = false;
                    return false;
                }
                else
                {
                    up刷新表结构();
                    IsOpen = true;
                }

            }
            catch (Exception e)
            {
                // Exceptions are not rethrown; the caller gets false and can read the message from
                // error.
                error = e.Message;
                IsOpen = false;
                return false;
            }
            return true;

        }
        /// <summary>
        /// 创建MDB文件
        /// </summary>
        /// <param name="file"></param>
        public static bool CreateMDB(string file)
        {

            try
            {
                // Any existing file at the path is deleted first, so creation always starts from
                // an empty database.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                ADOX.Catalog catalog = new ADOX.Catalog();
                // Engine Type=5 asks Jet for its 4.0 database format.
                catalog.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file + "; Jet OLEDB:Engine Type=5");
            }
            catch
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// 关闭
        /// </summary>
        public bool CloseMdb()
        {
            // Closing an instance that is not open counts as success.
            if (!IsOpen)
            {
                return true;
            }
            try
            {
                // If Close throws, the method returns false and IsOpen keeps its previous value.
                Con.Close();
                IsOpen = false;
                Com.Dispose();
            }
            catch
            {
                return false;
            }
            return true;
        }

        #region 增加
        /// <summary>
        /// 将文件地址导入表格中
        /// </summary>
        public int AddFileToTable(string file,string tableName)
        {
            // The path is split into directory and file name, which fill the PathDir and Filename
            // columns of one new row; tableName is inserted as is.
            string filename = System.IO.Path.GetFileName(file);
            string PathDir = CoreSYS.OSEnvironment.GetDirName(file);
            return this.RunSQL(string.Format("insert into {0} (PathDir,Filename) values('{1}','{2}')", tableName, EscapeSQL(PathDir), EscapeSQL(filename)));
        }
        /// <summary>
        /// 文本导入表格
        /// </summary>
        /// <param name="text"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public int AddTextToTable(List<string> text,string tableName)
        {
            // The temporary file is written in code page 936, which is the GB2312 encoding named
            // in the Text driver string below.
            string savepath = CoreSYS.OSEnvironment.RunPath_Dir() +"\\" + Guid.NewGuid().ToString() + ".txt";
            StreamWriter wf = new StreamWriter(savepath, false, Encoding.GetEncoding(936));
            for (int i = 0; i < text.Count; i++)
            {
                wf.WriteLine(text[i]);
            }
            wf.Flush();
            wf.Close();
            string name = CoreSYS.OSEnvironment.GetDirName(savepath);
            // HDR=No makes every line a data row, and insert ... select * matches the text columns
            // to the table's columns by position.
            int rev = RunSQL(string.Format("insert into {0} select * from [Text;HDR=No;FMT=Delimited(,);Encoding=GB2312;Database={1}].[{2}]", tableName, CoreSYS.OSEnvironment.GetDir(savepath), name));
            // The temporary file is removed only after RunSQL returns.
            File.Delete(savepath);
            return rev;
        }
        #endregion
        #region 查询
        /// <summary>
        /// 查出表为文本
        /// </summary>
        /// <param name="savePath"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public int OutTableForText(string savePath,string tableName)
        {
            string pppath = CoreSYS.OSEnvironment.GetDir(savePath);
            // The target directory is created first, because SELECT INTO through the Text driver
            // writes into that directory as the database.
            CoreSYS.OSEnvironment.CreateDirectory(pppath);
            string name = CoreSYS.OSEnvironment.GetDirName(savePath);
            // SELECT INTO creates the text table from every row of tableName, written as
            // comma-delimited UTF-8 with no header line.
            return RunSQL(string.Format("select * into [Text;HDR=No;FMT=Delimited(,);Encoding=UTF-8;Database={1}].[{0}] from {2}", name, pppath, tableName));
        }
        /// <summary>
        /// 得到文本格式
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public List<string> OutTableForText(string tableName)
        {
            // Exports to a GUID-named temporary file in the run directory, reads its lines back,
            // then deletes it.
            string path = CoreSYS.OSEnvironment.RunPath_Dir() + "\\" + Guid.NewGuid().ToString() + ".txt";
            OutTableForText( path,tableName);
            CoreSYS.TextFileOp top = new CoreSYS.TextFileOp(path, false);
            List<string> strs = top.Read();
            top.Close();
            File.Delete(path);
            // Also deletes a .csv with the same base name in the run directory, next to the .txt
            // export.
            File.Delete(CoreSYS.OSEnvironment.RunPath_Dir() + "\\" +CoreSYS.OSEnvironment.GetDirName(path)+".csv");
            return strs;
        }
        #endregion
    }
}
