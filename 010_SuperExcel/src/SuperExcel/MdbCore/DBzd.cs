/*
 * Returns a new, empty list whatever table name is passed.
 */
using System.Collections.Generic;

namespace SuperExcel.MdbCore
{
    public class DBzd
    {
        public List<string> AllZdName(string tableName)
        {
            return new List<string>();
        }
    }
}
