/*
 * Groups field, table and query helpers for one database path; OpenMdb only stores the given path
 * in file and returns true, and CloseMdb just returns true.
 */
using CoreSYS;
using CoreSYS.CoreSYSMic;
using CorexcelMic;
using Sky.Script;
using SuperExcel.SHP;
using SuperExcel.SqliteCore;
using SuperExcel.XlsPar;
using System.Data.OleDb;
namespace SuperExcel.MdbCore
{
	public class DBop
	{
		public DBzd zd;
		public DBtab tab;
		public DBsel sel;
		public bool IsOpenMdb;
		public string file;
		public string error;
		public bool OpenMdb(string txt)
		{
			this.file = txt;
			return true;
		}
		public bool CloseMdb()
		{
			return true;
		}
	}
}
