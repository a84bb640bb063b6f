/*
 * Holds an OGR data source, its driver and a private integer flag.
 */
using OSGeo.OGR;

namespace LanveRix.Shape
{
    public class OgrSQL
    {
        public DataSource ds;
        public Driver driver;
        private int m_flag;
    }
}
