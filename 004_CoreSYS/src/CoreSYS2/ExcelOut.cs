/*
 * Export data: the nested ExpDats pairs a name with a list of string values, keeping the list
 * passed in, while ExcelOut holds no state.
 */
using System.Collections.Generic;

namespace CoreSYS2
{
    public class ExcelOut
    {
        public ExcelOut()
        {
        }
        public class ExpDats
        {
            public string name;
            public List<string> vals;
            public ExpDats(string name, List<string> vals)
            {
                this.name = name;
                this.vals = vals;
            }
        }
    }
}
