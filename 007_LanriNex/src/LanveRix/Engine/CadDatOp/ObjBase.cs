/*
 * Gives the partial class ObjBase a public ObjDat field named obj.
 */
using ValneBex.GisBase;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjBase
    {
        public ObjDat obj;
    }
}
