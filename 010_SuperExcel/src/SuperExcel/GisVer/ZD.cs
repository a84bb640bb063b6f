using OSGeo.OGR;
using SuperExcel.CAD;
using SuperExcel.SHP;

namespace SuperExcel.GisVer
{
    /// <summary>
    /// 属性
    /// </summary>
    public class ZD
    {
        /// <summary>
        /// 属性头
        /// </summary>
        public ZDPro pro;
        /// <summary>
        /// 属性值
        /// </summary>
        public string value;
    }
}
