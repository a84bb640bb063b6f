namespace ValneBex.Com
{
    /// <summary>
    /// 矢量数据格式：显示文字与 OGR 驱动名
    /// </summary>
    public static class GisG
    {
        public static string g_obj_shpv = "空间数据(*.shp)";
        /// <summary>
        /// This is an OGR driver name, so the text must match the driver's name exactly.
        /// </summary>
        public static string g_objface = "ESRI Shapefile";
        public static string g_obj_mdbv = "个人数据库(*.mdb)";
        public static string g_mdb_obj = "PGeo";
        public static string g_obj_gdbv = "文件数据库(*.gdb)";
        public static string g_gdb_obj = "OpenFileGDB";
    }
}
