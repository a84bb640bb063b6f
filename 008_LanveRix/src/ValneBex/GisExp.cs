/*
 * Defines static lookup data for file types. Three VerType entries pair values from Com.GisG and
 * are kept both as named fields and in a list. Five gisDialog entries pair a caption with a
 * wildcard pattern. Static constructors fill everything once, before first use.
 */
using System.Collections.Generic;

namespace ValneBex
{
    public class VerType
    {
        public string exp;
        public string code;
    }

    public static class VerTypes
    {
        public static VerType shp, mdb_v, gdb_v;
        public static List<VerType> verTypes;

        // 静态构造
        static VerTypes()
        {
            shp = new VerType { exp = Com.GisG.g_obj_shpv, code = Com.GisG.g_objface };
            mdb_v = new VerType { exp = Com.GisG.g_obj_mdbv, code = Com.GisG.g_mdb_obj };
            gdb_v = new VerType { exp = Com.GisG.g_obj_gdbv, code = Com.GisG.g_gdb_obj };
            verTypes = new List<VerType>();
            // The list order is shp, mdb_v, gdb_v, and it holds the same instances as the named
            // fields.
            verTypes.Add(shp);
            verTypes.Add(mdb_v);
            verTypes.Add(gdb_v);
        }
    }

    public class gisDialog
    {
        public string title;
        public string kzm;

        public gisDialog()
        {
        }
    }
    public static class GisExp
    {
        public static gisDialog shp, gdb, mdb, xls, all;

        static GisExp()
        {
            // kzm holds the wildcard pattern that matches the extension shown in each title.
            shp = new gisDialog { title = "空间数据(*.shp)", kzm = "*.shp" };
            gdb = new gisDialog { title = "文件数据库(*.gdb)", kzm = "*.gdb" };
            mdb = new gisDialog { title = "个人数据库(*.mdb)", kzm = "*.mdb" };
            xls = new gisDialog { title = "电子表格(*.xls)", kzm = "*.xls" };
            all = new gisDialog { title = "所有文件(*.*)", kzm = "*.*" };
        }
    }
}
