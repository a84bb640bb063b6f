/*
 * Building a BaseZD from an AutoCAD entity only runs an empty static initializer, and its two
 * static helpers return constant true and false.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Windows.Forms;
namespace LanveRix.Engine.CadDatOp
{
  public  class BaseZD
    {
        public BaseZD(Entity en)
        {Initialize();
        }
        internal static void Initialize()
        {
        }
        internal static bool IsAlwaysTrue()
        {
            return true;
        }
        internal static bool IsAlwaysFalse()
        {
            return false;
        }
    }
}
