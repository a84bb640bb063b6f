using System;

namespace LanveRix
{
    public static class CoordinateTransformation
    {
        /// <summary>
        /// A single shared projection instance is used by all callers.
        /// </summary>
        private static GaussProjection _GaussProjection=new GaussProjection();
        /// <summary>
        /// 静态构造函数,设置投影为3度带
        /// </summary>
        
        static CoordinateTransformation()
        {
            // Runs before any conversion, so the projection always works in 3-degree zones.
            _GaussProjection.set_zone_wide(3);//投影为3度带;                
        }
        /// <summary>
        /// WGS84坐标转换为xian80坐标
        /// </summary>
        /// <param name="lon">经度</param>
        /// <param name="lat"></param>
        /// <param name="outLatX"></param>
        /// <param name="outLonY"></param>
         public static void WGS84ToXiAn80(double lon, double lat, out double outLatX, out double outLonY)
         {
               _GaussProjection.projection_caculate(lon, lat, out outLatX, out outLonY);
               string strX = outLatX.ToString();

               if ( strX != "")//转换成六位字符串;
               {
                   strX = strX.Substring(2, strX.Length - 2); outLatX = Convert.ToDouble(strX);     
               }
         }

        /// <summary>
        /// xian80坐标转换为WGS84坐标
        /// </summary>
        /// <param name="LatX">平面坐标X</param>
        /// <param name="LonY">平面坐标Y</param>
        /// <param name="lon">经度</param>
        /// <param name="lat">维度</param>
        public static void XiAn80ToWGS84(double LatX, double LonY, out double lon, out double lat)
        {
            _GaussProjection.projection_inverse_caculate( LatX, LonY, out lon, out lat);
        }





        /// <summary>
        /// WGS84坐标转换为墨卡托坐标
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void LonlatToMercator(double lat, double lon,  out double x, out double y)
        {
            // 20037508.34 maps 180 degrees to metres. x is linear in the first argument, and y
            // applies log(tan) to the second.
            x = lat * 20037508.34 / 180d;
            y = Math.Log(Math.Tan((90d + lon) * Math.PI / 360d)) / 0.017453292519943295;
            y = y * 20037508.34 / 180d;
            // The fixed offsets shift the plane's origin. MercatorToLonLat adds the same values
            // back, so both pairs must stay identical.
            x = x - 11390000;
            y -= 2880000;
        }

        /// <summary>
        /// 墨卡托坐标转换为WGS84坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        public static void MercatorToLonLat(double x, double y, out double lat, out double lon)
        {
            // Undoes the offsets before scaling. For example, x = -11390000 gives lat = 0.
            x += 11390000;
            y += 2880000;
            lat = x / 20037508.34 * 180d;
            lon = y / 20037508.34 * 180d;
            // Inverts the log(tan) step from LonlatToMercator, and 57.29577951308232 converts
            // radians to degrees.
            lon = 57.29577951308232 * (2d * Math.Atan(Math.Exp(lon * Math.PI / 180d)) - Math.PI / 2);
        }
    }
}
