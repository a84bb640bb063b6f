/*
 * Answers whether a name is in a cached list of table names; the TableNames getter calls GetTbName
 * when the list is null, and GetTbName returns the field as it is.
 */
using CoreSYS;
using CorexcelMic;
using SuperExcel.XlsPar;
using SuperExcel.SHP;
using SuperExcel.SqliteCore;
using Sky.Script;
using System.Collections.Generic;
using System.Data.OleDb;
using CoreSYS.CoreSYSMic;
namespace SuperExcel.MdbCore
{
	public class DBtab
	{
		private List<string> tableNames;
		public List<string> TableNames
		{
			get
			{
				if (tableNames == null)
				{
					GetTbName();
				}
				return tableNames;
			}
		}
		public bool isTable(string name)
		{
			bool result;
			// Reads the field directly rather than through TableNames, so a null list throws here;
			// matching is exact, case-sensitive string equality.
			foreach (string current in tableNames)
			{
				if (!(current == name))
				{
					continue;
				}
				result = true;
				return result;
			}
			result = false;
			return result;
		}
		public List<string> GetTbName()
		{
			// Returns the stored list reference itself, so callers share that list.
			return tableNames;
		}
	}
}
