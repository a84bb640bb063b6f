using ADOX;
using System.Data.OleDb.Mdb;
using System.Windows.Forms;

namespace SuperExcel.MdbCore
{
    /// <summary>
    /// Base for database readers; subclasses supply table names and the fields of a table.
    /// </summary>
    public abstract class Dbase
    {
        public abstract string[] GetTableNames();
        public abstract string[] GetTableZD(string table);
    }
}
