/*
 * Reads a vector file opened through GisVerOp and turns its first layer into DataTables. Open must
 * succeed first, because it sets obj and file, which the other members use, and Close releases the
 * handle. GetTable visits each object of layer 0. For each one it adds a single attribute row
 * holding joined coordinate strings, counts, length, area and a new GUID. It also adds one
 * coordinate row per vertex, keyed by that GUID. GetTableNames and GetTableZD supply the two table
 * names built from the file path and their column lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Data.OleDb;
using ValneBex;
using CoreSYS;
using ValneBex.GisVer;
using ValneBex.GisBase;
using System.Windows.Forms;

namespace SuperExcel.SHP
{
    /// <summary>
    /// Shapefile to DataBase file
    /// </summary>
    public class ShpDB
    {
        /// <summary>
        /// Cached result of GetTableNames, filled on the first read of TableNames.
        /// </summary>
        List<string> TableNames_;

        /// <summary>
        /// Handle to the opened file; null until Open succeeds, and stays null when opening fails.
        /// </summary>
        GisVerOp obj;

        /// <summary>
        /// Message of the last failure in Open or GetTable.
        /// </summary>
        string error;

        /// <summary>
        /// Path given to Open, kept even when opening fails; GetTableNames builds both names from
        /// it.
        /// </summary>
        public string file;

        /// <summary>
        /// object to DataTable

        /// </summary> 
        public DataTable GetTable(string tabName, out DataTable tabCoorOK)
        {
            try
            {
                DataTable tab = new DataTable();
                Lay l = obj.ls.lays[0];

                DataTable tabCoor = new DataTable();
                tabCoor.Columns.Add("ID");
                tabCoor.Columns.Add("X");
                tabCoor.Columns.Add("Y");
                tabCoor.Columns.Add("Z");
                tabCoor.Columns.Add("Type");

                // Columns come from GetTableZD, so each row's values must line up with this list
                // by position.
                List<string> zdname_ = GetTableZD("");
                for (int i = 0; i < zdname_.Count; i++)
                {
                    tab.Columns.Add(new DataColumn(zdname_[i]));
                }

                // Called for the objects of layer 0; it fills both tables as a side effect.
                VerOp.DelForLayer dg = delegate(VerObj ge, int bfb, int index)
                    {
                        ge.ReadAll();
                        string guid = Guid.NewGuid().ToString();
                        List<string> content = ge.zd.GetZDValues();

                        var dblLists = ge.Ge.vs.ShpV3d();
                        StringBuilder sbVectorX = new StringBuilder();
                        StringBuilder sbVectorY = new StringBuilder();
                        StringBuilder sbVectorZ = new StringBuilder();
                        // id counts every vertex of the object, point counts its parts and len
                        // sums the part lengths.
                        int id = 0;
                        int point = 0;
                        double len = 0.0;
                        for (int j = 0; j < dblLists.Count; j++)
                        {
                            var l1 = dblLists[j];
                            for (int k = 0; k < l1.Count; k++)
                            {
                                var c = l1[k];
                                // The Type column gets the 1-based part number, so every vertex of
                                // the same part shares it.
                                tabCoor.Rows.Add(guid, c.x.ToString(), c.y.ToString(), c.z.ToString(), (point + 1).ToString());
                                id++;
                                sbVectorX.Append(c.x.ToString());
                                sbVectorY.Append(c.y.ToString());
                                sbVectorZ.Append(c.z.ToString());
                                // Commas separate vertices within a part and semicolons separate
                                // parts; for parts [(1,2),(3,4)] and [(5,6)] the X string is
                                // "1,3;5" and tabCoor gets Type 1, 1, 2.
                                if (k != l1.Count - 1)
                                {
                                    sbVectorX.Append(",");
                                    sbVectorY.Append(",");
                                    sbVectorZ.Append(",");
                                }
                            }
                            if (j != dblLists.Count - 1)
                            {
                                sbVectorX.Append(";");
                                sbVectorY.Append(";");
                                sbVectorZ.Append(";");
                            }
                            // A part with fewer than two vertices adds nothing to the length.
                            if (l1.Count >= 2)
                                len += Cal.Distances(l1);
                            point++;
                        }
                        // These nine values fill, in order, the nine columns GetTableZD appends
                        // after the field names: X, Y, Z strings, layer type, vertex count, part
                        // count, length, area and GUID.
                        content.Add(sbVectorX.ToString());
                        content.Add(sbVectorY.ToString());
                        content.Add(sbVectorZ.ToString());
                        content.Add(l.Type.ToString());
                        content.Add(id.ToString());
                        content.Add(point.ToString());
                        content.Add(len.ToString());
                        content.Add((ge.Ge.ge.GetArea()).ToString());
                        content.Add(guid);

                        tab.Rows.Add(content.ToArray());

                        return false;
                    };

                l.verOp.ForObj(dg);

                tabCoorOK = tabCoor;
                return tab;
            }
            catch (Exception e)
            {
                // Any exception leaves the message in error and returns null for both tables.
                error = e.Message;
                tabCoorOK = null;
                return null;
            }
        }
        /// <summary>
        /// Tablename is ok
        /// </summary>
        public bool IsWorkNameCon(string name)
        {
            List<string> tableNames = GetTableNames();
            // True only when name equals exactly one of the entries from GetTableNames.
            if (tableNames.Where(t => t == name).Count() != 1)
                return false;
            return true;
        }

        /// <summary>
        /// Table Names

        /// </summary>
         public List<string> TableNames
         {
             get
             {
                 // Computed once, so a later Open of another file keeps the earlier names.
                 if (TableNames_ == null)
                     TableNames_ = GetTableNames();
                 return TableNames_;
             }             
         }
        /// <summary>
        /// Table Names

        /// </summary>
        public List<string> GetTableNames()
        {
            // Both names share the prefix that OSEnvironment.GetDirNameNoKZM returns for file.
            return new List<string>() { OSEnvironment.GetDirNameNoKZM(file) + "layers.tcsv", OSEnvironment.GetDirNameNoKZM(file) + "zd.ldic" };
        }

        /// <summary>
        /// Field names of the table
        /// </summary>
        public List<string> GetTableZD(string table)
        {
            // Any name containing "layers.tcsv" gets four fixed columns; any other name, ""
            // included, gets layer 0's field names plus nine derived columns.
            if (table.Contains("layers.tcsv"))
                return new List<string>() { "ID", "X", "Y", "Type" };
            var a= obj.ls.lays[0].zdOp.GetZDnames();
            a.Add("X");
            a.Add("Y");
            a.Add("Z");
            a.Add("ZDType");
            a.Add("Point");
            a.Add("Vector");
            a.Add("Length");
            a.Add("Area");
            a.Add("ID");

            return a;
        }
        /// <summary>
        /// open
        /// </summary>
        public bool Open(string shp)
        {
            file = shp;
            obj = GisVerOp.OpenVerFile(shp);
            if (obj != null)
                return true;
            // On failure the library's static error text is copied, so it reflects the last open
            // attempt.
            error = GisVerOp.error;
            return false;
        }

        /// <summary>
        /// close
        /// </summary>
        public void Close()
        {
            // Throws NullReferenceException when no Open has succeeded, since obj is then null.
            obj.Close();
        }
    }


}
