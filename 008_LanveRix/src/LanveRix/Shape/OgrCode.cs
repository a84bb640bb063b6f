/*
 * Maps a file path's extension to the name of an OGR driver. The driver names live in public
 * static fields that the static constructor fills in before their first use. GetFileType compares
 * the upper-cased extension against fixed strings and returns the matching field. It returns an
 * empty string when nothing matches.
 */
using System;
using CoreSYS;
using OSGeo.OGR;

namespace LanveRix.Shape
{
    /// <summary>文件驱动</summary>
    public static class OgrCode
    {
        /// <summary>shp文件</summary>
        public static string ESRIShapefile;
        /// <summary>MDB文件</summary>
        public static string ESRIPersonalGeoDatabase;
        /// <summary>GDB 新版GDB文件</summary>
        public static string ESRIFileGDB;
        /// <summary>dwg 文件</summary>
        public static string AutoCADDWG;
        /// <summary>dxf 文件</summary>
        public static string AutoCADDXF;
        public static string GetFileType(string fileUrl)
        {
            string kzm;
            // Upper-casing makes the checks case-insensitive, so ".shp" and ".Shp" both match
            // ".SHP".
            kzm = OSEnvironment.GetKZM(fileUrl).ToUpper();
            if(kzm==".SHP")
            {
                return ESRIShapefile;
            }
            if(kzm==".MDB")
            {
                return ESRIPersonalGeoDatabase;
            }
            if(kzm==".GDB")
            {
                return ESRIFileGDB;
            }
            if(kzm == "DWG")
            {
                return AutoCADDWG;
            }
            if(kzm == "DXF")
            {
                return AutoCADDXF;
            }
            // An unmatched extension gives an empty string, not null, so callers must test for
            // empty.
            return "";
        }
        static OgrCode()
        {
            ESRIShapefile = "ESRI Shapefile";
            ESRIPersonalGeoDatabase = "PGeo";
            ESRIFileGDB = "OpenFileGDB";
            AutoCADDWG = "DWG";
            AutoCADDXF = "DXF";
        }
    }
}
