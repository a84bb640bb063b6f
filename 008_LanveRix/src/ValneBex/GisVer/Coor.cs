/*
 * Reads and writes a GDAL/OGR layer's coordinate system as WKT and takes a name from the parsed
 * WKT. Set lay before using any member, as Lay.SetVar does. CoorWKT, SetCoor and SetCoorForFile
 * all go through the layer's spatial reference. CoorName parses CoorWKT and keeps the result in
 * coorObj.
 */
using System;
using System.Linq;
using OSGeo.OGR;
using OSGeo.OSR;
using System.IO;
using CoreSYS;
using Wkt.NET;
using Wkt.NET.Linq;
namespace ValneBex.GisVer
{
    /// <summary>
    /// 图层的坐标系统对象
    /// 实例化对象时需要传入图层（层layer）参数
    /// </summary>
    public class Coor
    {
        public Layer lay;
        public Lay par;
        public string CoorWKT
        {
            get
            {
                SpatialReference spr = lay.GetSpatialRef();
                // A layer with no spatial reference yields an empty string, not null, so callers
                // can format it directly.
                if (spr == null) { return ""; }
                string wkt;
                spr.ExportToWkt(out wkt);
                return wkt;
            }
            set
            {
                SpatialReference spr = lay.GetSpatialRef();
                string s = value;
                if (spr == null) { return; }
                spr.ImportFromWkt(ref s);
            }
        }
        public object coorObj;
        public bool SetCoor(string WKT)
        {
            SpatialReference spr = lay.GetSpatialRef();
            if (spr == null)
            {
                return false;
            }
            // ImportFromWkt returns an OGR error code, and only 0 (no error) counts as success.
            if(spr.ImportFromWkt(ref WKT)==0)
            {
                return true;
            }
            return false;
        }
        public bool SetCoorForFile(string file)
        {
            if(File.Exists(file)==false)
            {
                return false;
            }
            // The whole file is read as one WKT string. A missing file has already returned false.
            CoreSYS.TextFileOp tf = new TextFileOp(file, false);
            string WKT = tf.ReadForText();
            tf.Close();
            if (SetCoor(WKT) == true)
            {
                return true;
            }
            return false;
        }
        public string CoorName
        {
            get
            {
                // The parse is cached on first use, so later reads take the name from that first
                // parse.
                if (coorObj == null) { coorObj = WktConvert.Deserialize(CoorWKT); }
                if (!(coorObj is WktNode)) { return ""; }
                WktNode nd = (WktNode)coorObj;
                if (nd.Count <= 0) { return ""; }
                if (!(nd[0].Value is string)) { return ""; }
                return nd[0].Value.ToString();
            }
        }
        /// <summary>
        /// 静态方法
        /// 不需要建立Layer或DataSource对象
        /// 只需要传入WKT字符串参数即可获取值
        /// </summary>
        public static string GetCoorName(string WKT)
        {
            // The name is the value of the parsed node's first child when that value is a string.
            // Any other shape gives an empty string.
            object o = WktConvert.Deserialize(WKT);
            if (o is WktNode)
            {
                WktNode nd = (WktNode)o;
                if (nd.Count <= 0) { return ""; }
                if (!(nd[0].Value is string)) { return ""; }
                return nd[0].Value.ToString();
            }
            return "";
        }
    }
}
