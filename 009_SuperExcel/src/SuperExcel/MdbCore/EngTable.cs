/*
 * Lists and checks table names across the mdbs, dbs, xlss and shps sources of a shared DatEngine.
 * GetTbName and the TableNames property build the listing, prefixing each non-shape name through
 * GetTableName with what GetDirNameNoKZM derives from its source path. isTable resolves a dotted
 * name the same way EngSel.GetTable does, but returns on the first match.
 */
using System;
using System.Collections.Generic;

namespace SuperExcel.MdbCore
{
    public class EngTable
    {
        /// <summary>
        /// Must be assigned before any member is used; every member reads its source lists.
        /// </summary>
        public DatEngine eng;

        /// <summary>
        /// Names from mdbs and dbs come from GetTbName and GetTableNames here, while TableNames
        /// reads their TableNames members instead; shape names are added without a prefix.
        /// </summary>
        public List<string> GetTbName()
        {
            List<string> names = new List<string>();

            foreach (var f in eng.mdbs)
            {
                names.AddRange(GetTableName(CoreSYS.OSEnvironment.GetDirNameNoKZM(f.file),f.tab.GetTbName()));
            }

            foreach (var f in eng.dbs)
            {
                names.AddRange(GetTableName(CoreSYS.OSEnvironment.GetDirNameNoKZM(f.dbPath), f.GetTableNames()));
            }

            foreach (var f in eng.xlss)
            {
                names.AddRange(GetTableName(CoreSYS.OSEnvironment.GetDirNameNoKZM(f.path), f.GetTableNames()));
            }

            foreach (var f in eng.shps)
            {
                names.AddRange(f.GetTableNames());
            }

            return names;
        }

        /// <summary>
        /// Prefixes each name with the given one and '/', e.g. ("sales", ["t1","t2"]) gives
        /// ["sales/t1","sales/t2"]; this separator differs from the '.' that isTable splits on.
        /// </summary>
        private List<string> GetTableName(string name, List<string> tableNames)
        {
            List<string> names = new List<string>();
            foreach (string s in tableNames)
            {
                names.Add(name + "/" + s);
            }
            return names;
        }


        public bool isTable(string name)
        {
            // An empty prefix, from a one-part name, lets every source match; a name with three or
            // more parts leaves both the prefix and the table part empty.
            string[] ss = name.Split('.');

            string wk="";
            string tb="";
            if(ss.Length==2)
            {
                wk=ss[0];
                tb=ss[1];
            }

            if(ss.Length==1)
            {
                tb=name;
            }

            foreach(var c in eng.mdbs)
            {
                string p = CoreSYS.OSEnvironment.GetDirNameNoKZM(c.file);
                if ((p == wk) || (wk == ""))
                {
                    if (c.tab.isTable(tb))
                        return true;
                }
            }


            foreach(var c in eng.dbs)
            {
                string wkp = CoreSYS.OSEnvironment.GetDirNameNoKZM(c.dbPath);
                if ((wkp == wk) || (wk == ""))
                {
                    if (c.IsWorkNameCon(tb))
                        return true;
                }
            }

            foreach (var c in eng.xlss)
            {
                string wkp = CoreSYS.OSEnvironment.GetDirNameNoKZM(c.path);
                if ((wkp == wk) || (wk == ""))
                {
                    if (c.IsWorkNameCon(new string[] { tb }))
                        return true;
                }
            }


            // Shape sources are asked with the whole, unsplit name.
            foreach (var c in eng.shps)
            {
                if (c.IsWorkNameCon(name))
                    return true;
            }

            // Reached only when no source in any list matched.
            return false;
        }

        /// <summary>
        /// Builds a fresh list on each read, so changing the returned list doesn't affect the
        /// sources.
        /// </summary>
        public List<string> TableNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (var f in eng.mdbs)
                {
                    names.AddRange(GetTableName(CoreSYS.OSEnvironment.GetDirNameNoKZM(f.file),f.tab.TableNames));
                }
                foreach (var f in eng.dbs)
                {
                    names.AddRange(GetTableName(CoreSYS.OSEnvironment.GetDirNameNoKZM(f.dbPath), f.TableNames));
                }

                foreach (var f in eng.xlss)
                {
                    names.AddRange(GetTableName(CoreSYS.OSEnvironment.GetDirNameNoKZM(f.path), f.GetTableNames()));
                }

                foreach (var f in eng.shps)
                {
                    var sn = f.GetTableNames();
                    names.AddRange(sn);
                }
                return names;
            }
        }
    }
}
