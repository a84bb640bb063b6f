using Autodesk.AutoCAD.DatabaseServices;
using System.Windows.Forms;
namespace LanveRix.Engine.CadDatOp
{
  public  class BaseZD
    {
        /// <summary>
        /// The entity argument is never used.
        /// </summary>
        public BaseZD(Entity en)
        {Initialize();
        }
        static BaseZD()
        {
            // Runs once before any static or instance member, so the embedded-resource loader is
            // registered before the startup code needs those assemblies.
            global::Bootstrap2.EmbeddedResources.RegisterResourceResolver();
        }
        internal static void Initialize()
        {
            global::Bootstrap2.Startup.Touch();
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
