/*
 * Presents the engine's mdb, SQLite, Excel and shapefile sources as one set of "prefix.table"
 * names, where the prefix is GetDirNameNoKZM of each source's path. GetTbName and the TableNames
 * property both build that combined list in source order, and both use AddPrefix for each source.
 * isTable parses a name that may carry a prefix and checks the sources one kind at a time.
 */
using CoreSYS;
using CoreSYS.CoreSYSMic;
using CorexcelMic;
using SuperExcel.XlsPar;
using SuperExcel.DiskIO;
using SuperExcel.SHP;
using SuperExcel.SqliteCore;
using Sky.Script;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
namespace SuperExcel.MdbCore
{
	public class EngTable
	{
		public DatEngine eng;
		public List<string> GetTbName()
		{
			List<string> list = new List<string>();
			foreach (MdbOp current in this.eng.mdbs)
			{
				// For mdb sources this calls DBtab.GetTbName, which returns the cached list as it
				// is.
				list.AddRange(this.AddPrefix(CoreSYS.OSEnvironment.GetDirNameNoKZM(current.file), current.tab.GetTbName()));
			}
			foreach (SqliteOp current2 in this.eng.dbs)
			{
				list.AddRange(this.AddPrefix(CoreSYS.OSEnvironment.GetDirNameNoKZM(current2.dbPath), current2.GetTableNames()));
			}
			foreach (ExcelPar current3 in this.eng.xlss)
			{
				list.AddRange(this.AddPrefix(CoreSYS.OSEnvironment.GetDirNameNoKZM(current3.path), current3.GetTableNames()));
			}
			foreach (ShpDB current4 in this.eng.shps)
			{
				list.AddRange(this.AddPrefix(CoreSYS.OSEnvironment.GetDirNameNoKZM(current4.file), current4.GetTableNames()));
			}
			return list;
		}
		/// <summary>
		/// Builds a new list, so prefix "p" with names ["t1","t2"] gives ["p.t1","p.t2"]; an empty
		/// names list gives an empty result.
		/// </summary>
		private List<string> AddPrefix(string prefix, List<string> names)
		{
			List<string> list = new List<string>();
			foreach (string current in names)
			{
				list.Add(prefix + "." + current);
			}
			return list;
		}
		public bool isTable(string name)
		{
			// Same split rule as EngSel.GetTable: "a.b" filters by prefix "a", "b" alone searches
			// all sources, and more dots leave y empty.
			string[] array = name.Split(new char[]
			{
				'.'
			});
			string text = "";
			string y = "";
			if (array.Length == 2)
			{
				text = array[0];
				y = array[1];
			}
			if (array.Length == 1)
			{
				y = name;
			}
			// Returns true at the first match, checking mdb sources first, without looking at the
			// remaining sources; each source applies its own name check.
			foreach (MdbOp current in this.eng.mdbs)
			{
				if (!(text == ""))
				{
					if (CoreSYS.OSEnvironment.GetDirNameNoKZM(current.file) != text)
					{
						continue;
					}
				}
				if (current.tab.isTable(y))
				{
					return true;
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
				if (current2.IsWorkNameCon(y))
				{
					return true;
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
					y
				}))
				{
					return true;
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
				if (current4.IsWorkNameCon(y))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Differs from GetTbName only in reading the TableNames properties of mdb and SQLite
		/// sources; the mdb getter calls GetTbName first when its list is null.
		/// </summary>
		public List<string> TableNames
		{
			get
			{
				List<string> list = new List<string>();
				foreach (MdbOp current in this.eng.mdbs)
				{
					list.AddRange(this.AddPrefix(CoreSYS.OSEnvironment.GetDirNameNoKZM(current.file), current.tab.TableNames));
				}
				foreach (SqliteOp current2 in this.eng.dbs)
				{
					list.AddRange(this.AddPrefix(CoreSYS.OSEnvironment.GetDirNameNoKZM(current2.dbPath), current2.TableNames));
				}
				foreach (ExcelPar current3 in this.eng.xlss)
				{
					list.AddRange(this.AddPrefix(CoreSYS.OSEnvironment.GetDirNameNoKZM(current3.path), current3.GetTableNames()));
				}
				foreach (ShpDB current4 in this.eng.shps)
				{
					list.AddRange(this.AddPrefix(CoreSYS.OSEnvironment.GetDirNameNoKZM(current4.file), current4.GetTableNames()));
				}
				return list;
			}
		}
	}
}
