/*
 * Holds a distance record built from two vertices and a point, with a total distance summed from
 * two stored parts.
 */
using System.Windows.Forms;
using OSGeo.GDAL;
using OSGeo.OSR;
using OSGeo.OGR;
using System.Xml.Serialization;
using ValneBex.GisBase;
namespace LanveRix.GisMath
{
    /// <summary>
    /// 点到线的距离数据
    /// </summary>
    public class LineDisDat
    {
        public V3d v1, v2;
        /// <summary>
        /// 到v1的距离
        /// </summary>
        public double dis;
        public double coutDis;
        public int p;
        public double allDis
        {
            // Computed on every read, so changes to dis or coutDis show at once; for example, dis
            // 3 and coutDis 4 give 7.
            get { return dis + coutDis; }
        }
        public LineDisDat()
        { 
        
        }
        public LineDisDat(V3d v1, V3d v2, V3d p)
        {
            // The helper's return value becomes dis, and its out value replaces this.v1.
            dis = LineMath.GetPointXJ(v1, v2, p, out this.v1);
            this.v2 = p;
        }

    }
}
