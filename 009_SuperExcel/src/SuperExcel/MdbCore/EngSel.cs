/*
 * Finds one table by name among all sources of a shared DatEngine and returns it as a DataTable. A
 * prefix before '.' picks the source whose path, passed through GetDirNameNoKZM, equals it.
 * Sources are scanned as mdbs, dbs, xlss, then shps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SuperExcel.MdbCore;

namespace SuperExcel.MdbCore
{
    public class EngSel
    {
        /// <summary>
        /// Must be set before GetTable is called; its source lists are read on each call.
        /// </summary>
        public DatEngine eng;

        public DataTable GetTable(string name, out DataTable tabCoor)
        {
            // "A.B" gives prefix A and table B; "B" gives table B with an empty prefix that lets
            // every source match; three or more parts leave both empty.
            string[] ss = name.Split('.');

            string wk = "";
            string tb = "";
            if (ss.Length == 2)
            {
                wk = ss[0];
                tb = ss[1];
            }

            if (ss.Length == 1)
            {
                tb = name;
            }

            DataTable re = null;

            tabCoor = null;

            // No loop breaks, so a later matching source replaces an earlier result.
            foreach (var c in eng.mdbs)
            {
                string p = CoreSYS.OSEnvironment.GetDirNameNoKZM(c.file);

                if ((p == wk) || (wk == ""))
                {
                    if (c.tab.isTable(tb))
                        re = c.sel.GetTable(tb);
                }
            }


            foreach (var c in eng.dbs)
            {
                string p = CoreSYS.OSEnvironment.GetDirNameNoKZM(c.dbPath);

                if ((p == wk) || (wk == ""))
                {
                    if (c.IsWorkNameCon(tb))
                        re = c.GetTable(tb);
                }
            }


            foreach (var c in eng.xlss)
            {
                string p = CoreSYS.OSEnvironment.GetDirNameNoKZM(c.path);

                if ((p == wk) || (wk == ""))
                {
                    if (c.IsWorkNameCon(new string[] { tb }))
                        re = c.GetTable(tb);
                }
            }

            // Shape sources get the unsplit name and are the only ones that fill tabCoor.
            foreach (var f in eng.shps)
            {
                if (f.IsWorkNameCon(name))
                {
                    re = f.GetTable(name,out tabCoor);
                }
            }

            if (re != null)
            {
                List<string> s = new List<string>();
                s.Add("g-");
                s.Add("L-");
                s.Add("-c");
                s.Add("4-");
                s.Add("n-");
                s.Add("-m");
                s.Add("_w");

                for (int i = 0; i < re.Columns.Count; i++)
                {
                    // A column named exactly like a list entry gets "_" appended; other columns
                    // keep their names.
                    if (s.Where(t => (t == re.Columns[i].ColumnName)).Count() == 1)
                        re.Columns[i].ColumnName = re.Columns[i].ColumnName + "_";
                }


                return re;
            }

            // An empty DataTable, not null, is returned when no source matched.
            return new DataTable();
        }

    }
}
