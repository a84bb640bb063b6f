using System.Collections.Generic;

using ADOX;
using Listhelper;
using System.Data.OleDb;
using Core.SYS;

namespace SuperExcel.MdbCore
{
    public class DBzd
    {
        /// <summary>
        /// Always returns a new empty list; the table name is not read.
        /// </summary>
        public List<string> AllZdName(string tableName)
        {
            List<string> arr = new List<string>();
            return arr;
        }
    }
}
