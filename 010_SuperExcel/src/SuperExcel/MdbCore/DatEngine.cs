/*
 * Opens a semicolon-separated set of data files, sorting each by extension into lists of .mdb,
 * .xlsx, .gdb and .shp sources, and closes them all again. Open calls Close first, so a new file
 * set replaces the old one and the field-name cache in zd is reset.
 */
using System;
using System.Collections.Generic;

namespace SuperExcel.MdbCore
{
 public class DatEngine
	{
		public EngTable tab;
		public EngSel sel;
		public EngZD zd;
		public List<MdbOp> mdbs;
		public List<Sky.Script.ExcelPar> xlss;
		public List<SuperExcel.SqliteCore.SqliteOp> dbs;
		public List<SuperExcel.SHP.ShpDB> shps;
		public string Files;
		public string error;
		public bool IsOpen;

		public bool Open(string files)
		{
			Close();
			Files = files;
			// For example "a.mdb;b.XLSX" yields one MdbOp and one ExcelPar; the extension is
			// lowercased, and a file with any other extension is skipped without adding to error.
			var fs = files.Split(';');
			error = "";
			foreach (var file in fs)
			{
				var ext = CoreSYS.OSEnvironment.GetKZM(file).ToLower();
				if (ext == ".mdb")
				{
					var mmdb = new MdbOp();
					if (mmdb.OpenMdb(file))
					{
						mdbs.Add(mmdb);
					}
					else 
					{
						error +=  " 打开文件:"+file+" 失败！" ;
					}
				}
				else if (ext == ".xlsx")
				{
					var exc = new Sky.Script.ExcelPar();
					exc.path = file;
					if(exc.Open())
					{
						xlss.Add(exc);
					}
					else
					{
						error += " 打开文件:" + file + " 失败！";
					}
				}
				else if(ext == ".gdb")
				{
					var sqli = new SuperExcel.SqliteCore.SqliteOp(file);
					if(sqli.isOpen)
					{
						dbs.Add(sqli);
					}
					else
					{
						error += " 打开文件:" + file + " 失败！";
					}
				}
                else if (ext == ".shp")
                {
                    var shp = new SuperExcel.SHP.ShpDB();
                    if (shp.Open(file))
                    {
                        shps.Add(shp);
                    }
                    else
                    {
                        error += " 打开文件:" + file + " 失败！";
                    }
                }
			}
			// IsOpen is true only when every file opened; after a failure, the sources that did
			// open stay in their lists.
			IsOpen = false;
			if(error == "")
			{
				IsOpen = true;
			}
			return IsOpen;
		}

		public void Close()
		{
			foreach (var mdb in mdbs)
			{
				mdb.tab.TableNames_ =null;
				mdb.CloseMdb();
			}
			foreach (var xls in xlss)
			{
				xls.Close();
			}
			foreach (var db in dbs)
			{
				db.CloseDB();
			}
			foreach(var sh in shps)
            {
				sh.Close();
            }
			// Resets the field-name cache so that names read from the closed sources are not
			// returned later.
			zd.CloseCache();
			mdbs.Clear();
			xlss.Clear();
			dbs.Clear();
			shps.Clear();
		}

		public string file
		{
			get {
				return Files;
			}
		}
	}
}
