/*
 * Finds a named table across the engine's mdb, SQLite, Excel and shapefile sources, returns it as
 * a DataTable, and marks any reserved column names.
 */
using CoreSYS;
using CorexcelMic;
using SuperExcel.SHP;
using SuperExcel.SqliteCore;
using Sky.Script;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace SuperExcel.MdbCore
{
	public class EngSel
	{
		public DatEngine eng;
		public DataTable GetTable(string name)
		{
			DataTable tab = null;
			// A name like "a.b" gives prefix "a" and table "b"; "b" alone searches every source; a
			// name with more than one dot leaves both prefix and table empty.
			string[] array = name.Split(new char[]
			{
				'.'
			});
			string text = "";
			string tableName = "";
			if (array.Length == 2)
			{
				text = array[0];
				tableName = array[1];
			}
			if (array.Length == 1)
			{
				tableName = name;
			}
			// Sources are scanned in the order mdb, SQLite, Excel, shapefile, and each match
			// overwrites tab, so the last matching source wins. A non-empty prefix must equal the
			// GetDirNameNoKZM result for the source's path.
			foreach (MdbOp current in this.eng.mdbs)
			{
				if (!(text == ""))
				{
					if (CoreSYS.OSEnvironment.GetDirNameNoKZM(current.file) != text)
					{
						continue;
					}
				}
				if (current.tab.isTable(tableName))
				{
					tab = current.sel.GetTable(tableName);
				}
			}
			foreach (SqliteOp current2 in this.eng.dbs)
			{
				if (!(text == ""))
				{
					if (CoreSYS.OSEnvironment.GetDirNameNoKZM(current2.dbPath) != text)
					{
						continue;
					}
				}
				if (current2.IsWorkNameCon(tableName))
				{
					tab = current2.GetTable(tableName);
				}
			}
			foreach (ExcelPar current3 in this.eng.xlss)
			{
				if (!(text == ""))
				{
					if (CoreSYS.OSEnvironment.GetDirNameNoKZM(current3.path) != text)
					{
						continue;
					}
				}
				if (current3.IsWorkNameCon(new string[]
				{
					tableName
				}))
				{
					tab = current3.GetTable(tableName);
				}
			}
			foreach (ShpDB current4 in this.eng.shps)
			{
				if (!(text == ""))
				{
					if (CoreSYS.OSEnvironment.GetDirNameNoKZM(current4.file) != text)
					{
						continue;
					}
				}
				if (current4.IsWorkNameCon(tableName))
				{
					tab = current4.GetTable(tableName);
				}
			}
			// When no source matches, the caller gets an empty table rather than null.
			if (tab == null)
			{
				return new DataTable();
			}
			// Any column whose name is in this list gets "△" appended, so "OID" becomes "OID△";
			// the entries are distinct, so a matching name counts exactly once.
			List<string> list = new List<string>
			{
				"OID_",
				"第三方面^要素名称",
				"OID",
				"已处理^DH1",
				"处理过程^DH2",
				"处理结果^DH3",
				"是否加密^DH4"
			};
			for (int i = 0; i < tab.Columns.Count; i++)
			{
				string columnName = tab.Columns[i].ColumnName;
				if (list.Where(t => t == columnName).Count<string>() == 1)
				{
					tab.Columns[i].ColumnName = columnName + "△";
				}
			}
			return tab;
		}
	}
}
