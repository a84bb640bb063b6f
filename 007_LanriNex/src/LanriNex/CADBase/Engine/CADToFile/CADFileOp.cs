using LanveRix.Engine.CadDatOp;
using LanveRix.UI;
using LanveRix.Uma;
using LanveRix.Uma.BaseLibraryExpand;
using LanveRix.Uma.SkyEnNet.SkGeo.Net;
using LanveRix.Uma.UmaPoint;
using LanveRix.UCommon;
using Autodesk.AutoCAD.Geometry;
using LanveRix.Uma.UmaUtilityToolkit.umaDraw;
using LanveRix.SkBaseBusiness;
using LanveRix.Uma.UmaTable;
using System.Windows.Forms;

using LanveRix.Uma.UmaUtilityToolkit;
using LanveRix.Uma.UmaAlgorithm.umaGeometry;

using LanveRix.Uma.UmaInterface.SkNet.Source;
using LanveRix.Uma.SkyEnNet.CADNet;

namespace LanriNex.CADBase.Engine.CADToFile
{
    public class CADFileOp
    {
        public CADFileOp()
        {            
        }
    }
    /// <summary>
    /// Holds an entity's colour index and layer name for later use.
    /// </summary>
    public class CadFBase
    {
        public int enColorIndex;//颜色

        public string enLayerName;//图层名称
        public CadFBase()
        {   //构造函数  
            enLayerName = "";
        }
        public CadFBase(Autodesk.AutoCAD.DatabaseServices.Entity en)
        {
            // Read directly from the entity, so a colour set by layer keeps the entity's index.
            enColorIndex = en.ColorIndex;
            enLayerName = en.Layer;
        }
    }
}
