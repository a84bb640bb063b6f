/*
 * Opens a semicolon-separated set of data files and sends each one, by extension, to an Access,
 * Excel, SQLite or shapefile handler. Opened handlers are kept in one list per kind, which other
 * engine parts, such as the column lookup, read. Open calls Close first, so each call replaces the
 * previous set of sources. A failed file adds a message to error instead of stopping the loop.
 * Close shuts every source, drops the column cache held by zd and empties the lists.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using Sky;
using System.Data.OleDb.Mdb;


namespace SuperExcel.MdbCore
{
    public class DatEngine
    {
        public EngTable tab;
        public EngSel sel;
        public EngZD zd;

        /// <summary>
        /// Opened sources of each kind; a file is added only if it opened, in the order it appears
        /// in the input string.
        /// </summary>
        public List<MdbOp> mdbs;
        public List<Sky.Script.ExcelPar> xlss;

        public List<SuperExcel.SqliteCore.SqliteOp> dbs;
        public List<SuperExcel.SHP.ShpDB> shps;


        /// <summary>
        /// The raw string last passed to Open, returned unchanged by the file property.
        /// </summary>
        public string Files = "";
        /// <summary>
        /// Failure messages from the last Open, joined together; empty when every recognized file
        /// opened.
        /// </summary>
        public string error = "";

        public bool IsOpen = false;

        public bool Open(string files)
        {
            Close();
            Files = files;

            // For example "a.mdb;b.sqlite" gives two entries; an empty segment or any other
            // extension matches no branch and is skipped without adding to error.
            string[] fs = files.Split(';');

            error = "";

            for (int i = 0; i < fs.Length; i++)
            {
                string file = fs[i];
                // Lowercasing lets extensions such as .MDB or .Xls match the branches below.
                string kzm = OSEnvironment.GetKZM(file).ToLower();

                if (kzm == ".mdb")
                {
                    MdbOp mdb = new MdbOp();

                    if (mdb.OpenMdb(file))
                    {
                        mdbs.Add(mdb);
                    }
                    else
                    {
                        error += "文件[" + file + "]打开失败！";
                    }
                }
                else if (kzm == ".xls")
                {
                    Sky.Script.ExcelPar xls = new Sky.Script.ExcelPar();
                    xls.path = file;
                    if (xls.Open())
                    {
                        xlss.Add(xls);
                    }
                    else
                    {
                        error += "文件[" + file + "]打开失败！";
                    }
                }
                else if (kzm == ".sqlite")
                {

                    SuperExcel.SqliteCore.SqliteOp db = new SuperExcel.SqliteCore.SqliteOp(file);

                    if (db.isOpen)
                    {
                        dbs.Add(db);
                    }
                    else
                    {
                        error += "文件[" + file + "]打开失败！";
                    }


                }
                else if (kzm == ".shp")
                {
                    SuperExcel.SHP.ShpDB shp = new SuperExcel.SHP.ShpDB();

                    if (shp.Open(file))
                    {
                        shps.Add(shp);
                    }
                    else
                    {
                        error += "文件[" + file + "]打开失败！";
                    }


                }
            }

            // IsOpen becomes true only when every file opened. If one fails, it is false and the
            // call returns false, even though the files that did open remain listed and usable.
            IsOpen = false;
            if (error == "")
            {
                IsOpen = true;
            }

            return IsOpen;
        }
        public string file { get { return Files; } }
        public void Close()
        {
            foreach (MdbOp mdb in mdbs)
            {
                // Clears the table-name list cached on the Access handler before closing it.
                mdb.tab.TableNames_ = null;
                mdb.CloseMdb();
            }
            foreach (Sky.Script.ExcelPar xls in xlss)
            {
                xls.Close();
            }
            foreach (SuperExcel.SqliteCore.SqliteOp db in dbs)
            {
                db.CloseDB();
            }
            foreach (SuperExcel.SHP.ShpDB shp in shps)
            {
                shp.Close();
            }

            // Resetting the column cache here stops names read from the old sources being served
            // after a reopen.
            zd.CloseCache();

            mdbs.Clear();

            xlss.Clear();

            dbs.Clear();


            shps.Clear();
        }
    }
}
