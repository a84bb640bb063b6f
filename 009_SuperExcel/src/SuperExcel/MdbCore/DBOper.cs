using System.Collections.Generic;
using System.Data;
using ADOX;
using System.Windows.Forms;
using System.Data.OleDb.Mdb;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// 数据库操作封装组件
    /// </summary>
    public class DBsel
    {
        /// <summary>
        /// 获取表数据
        /// </summary>
        public DataTable GetTable(string tabName)
        {
            // The name is wrapped in parentheses, but the resulting string is not used.
            string sql = string.Format("({0})", tabName);
            return new DataTable();
        }
    }
    public class DBtab
    {
        private List<string> TableNames_;
        /// <summary>
        /// 获得所有表名
        /// </summary>
        public List<string> TableNames
        {
            get
            {
                // Null means not yet loaded; an empty list counts as loaded and is never
                // refetched.
                if (TableNames_ == null)
                {
                    // The return value is dropped, so the field keeps whatever it held.
                    this.GetTbName();//获取全部表名
                }
                return this.TableNames_;
            }
        }
        /// <summary>
        /// 检查某表名是否存在
        /// </summary>
        public bool isTable(string name)
        {
            // Reads the backing field, not TableNames, so no load is triggered first; null here
            // throws.
            foreach (string tab in TableNames_)
            {
                // Ordinal, case-sensitive match.
                if (tab == name)
                {
                    return true;
                }
            }
            return false;
        }

        #region Table
        /// <summary>
        /// 获取全表名
        /// </summary>
        public List<string> GetTbName()
        {
            return TableNames_;
        }
        #endregion
    }
    public class DBop
    {
        public DBzd zd;//字段句柄
        public DBtab tab;//表名句柄
        public DBsel sel;//sql句柄
        public bool IsOpenMdb;//打开状态真假
        public string file;//mdb文件
        public string error;//开启、关闭错误信息
        /// <summary>
        /// 打开mdb文件
        /// </summary>
        /// <param name="txt">mdb全路径</param>
        public bool OpenMdb(string txt)
        {
            // Only records the path; IsOpenMdb and error are left unchanged.
            file = txt;
            return true;
        }
        /// <summary>
        /// 关闭mdb文件
        /// </summary>
        public bool CloseMdb()
        {
            return true;
        }
    }
}
