/*
 * Finds the column names of a table across all sources opened by the owning DatEngine and caches
 * them per requested name. AllZdName searches every source and stores its result in a small cache.
 * GetCachZDnames serves from that cache and calls AllZdName on a miss. Both pass results through
 * ZDkey, which renames columns that clash with a set of reserved single letters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SuperExcel.MdbCore
{
    public class EngZD
    {
        /// <summary>
        /// Must be set before any lookup, because AllZdName reads the engine's source lists.
        /// </summary>
        public DatEngine eng;

        zdCachOp cach = new zdCachOp();


        //-----------------------------------
        List<string> ZDkey(List<string> zds)
        {
            if (zds == null) return null;

            var key = new List<string> { "F", "B", "K", "L", "D", "S", "T" };

            for (int i = 0; i < zds.Count; i++)
            {
                if (key.Where(t => t == zds[i]).Count() == 1)
                {
                    zds[i] = zds[i] + "_";
                }
            }

            return zds;
        }


        public List<string> AllZdName(string name)
        {
            List<string> res = null;

            // Accepts "path.table" or a bare table name; with more than one dot both parts stay
            // empty. An empty path lets every source match.
            string[] txt = name.Split('.');
            string path = "";
            string tableName = "";
            if (txt.Length == 2)
            {
                path = txt[0];
                tableName = txt[1];
            }
            if (txt.Length == 1)
            {
                tableName = name;
            }

            foreach (MdbOp mdb in eng.mdbs)
            {
                string curPath = CoreSYS.OSEnvironment.GetDirNameNoKZM(mdb.file);
                if (curPath == path || path == "")
                {
                    if (mdb.tab.isTable(tableName))
                    {
                        res = mdb.zd.AllZdName(tableName);
                    }

                }

            }


            // Each later match overwrites res, so when several sources hold the table, the last
            // one checked wins, in the order Access, SQLite, Excel, shapefile.
            foreach (SuperExcel.SqliteCore.SqliteOp db in eng.dbs)
            {
                string curPath = CoreSYS.OSEnvironment.GetDirNameNoKZM(db.dbPath);

                if (curPath == path || path == "")
                {
                    if (db.IsWorkNameCon(tableName))
                    {
                        res = db.GetTableZD(tableName);
                    }
                }

            }
            foreach (Sky.Script.ExcelPar xls in eng.xlss)
            {
                string curPath = CoreSYS.OSEnvironment.GetDirNameNoKZM(xls.path);

                if (curPath == path || path == "")
                {
                    if (xls.IsWorkNameCon(new string[] { tableName }))
                    {
                        res = xls.GetTableZD(tableName);
                    }
                }
            }
            foreach (SuperExcel.SHP.ShpDB shp in eng.shps)
            {
                // Shapefiles are matched on the full name, with no path filter.
                if (shp.IsWorkNameCon(name))
                {
                    res = shp.GetTableZD(name);
                }
            }

            // The cache stores the same list object that ZDkey then edits, so cached entries
            // already carry the suffixes. A null result is cached too, but it reads back as a
            // miss.
            cach.Add(name, res);

            return ZDkey(res);
        }

        public void CloseCache() { cach = new zdCachOp(); }

        public List<string> GetCachZDnames(string tableName)
        {
            List<string> zds = cach.GetTableNames(tableName);

            if (zds == null)
            {
                List<string> list = AllZdName(tableName);
                if (list == null)
                {
                    // This message list goes back to the caller but is not cached, so the next
                    // call searches the sources again.
                    list = new List<string> { "表[" + tableName + "]不存在！" };
                }
                return list;
            }

            return ZDkey(zds);
        }



        class zdCachOp
        {
            public List<zdCach> tabs;
            /// <summary>
            /// Removes every entry with the same name before appending, so each name has at most
            /// one entry and the newest result replaces the old one.
            /// </summary>
            public void Add(string tableName, List<string> zds)
            {
                for (int i = 0; i < tabs.Count; i++)
                {
                    if (tabs[i].tableName == tableName)
                    {
                        tabs.RemoveAt(i);
                        i--;
                    }
                }
                tabs.Add(new zdCach(tableName, zds));
            }
            public List<string> GetTableNames(string tableName)
            {
                foreach (var tab in tabs)
                {
                    if (tab.tableName == tableName)
                    {
                        return tab.zds;
                    }
                }

                return null;
            }
            public zdCachOp()
            {
                tabs = new List<zdCach>();
            }
        }
        class zdCach
        {
            public string tableName = "";
            public List<string> zds = new List<string>();

            public zdCach(string tableName, List<string> zds)
            {
                this.tableName = tableName;
                this.zds = zds;
            }
        }
    }
}
