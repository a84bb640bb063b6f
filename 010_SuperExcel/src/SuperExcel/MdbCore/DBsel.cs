/*
 * GetTable formats a select-all query from the given table name, but the query is not run and a
 * new empty DataTable is returned.
 */
using CoreSYS;
using CoreSYS.CoreSYSMic;
using CorexcelMic;
using Sky.Script;
using SuperExcel.SHP;
using SuperExcel.SqliteCore;
using SuperExcel.XlsPar;
using System.Data;
using System.Data.OleDb;
namespace SuperExcel.MdbCore
{
	public class DBsel
	{
		public DataTable GetTable(string tabName)
		{
			string s = string.Format("select * from " + tabName, new object[0]);
			return new DataTable();
		}
	}
}
