/*
 * Holds a single public GisVerOp reference, initially null.
 */
using OSGeo.OGR;
using SuperExcel.SHP;

using System.Windows.Forms;

namespace SuperExcel.SHP
{
    public class GV
    {
        public GisVerOp gv = null;
    }
}
