/*
 * Keeps an entity's color index and layer name. The entity constructor copies both from an AutoCAD
 * entity, while the default constructor leaves the color at zero and the layer empty. CADFileOp
 * holds no state.
 */
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;



namespace LanriNex.CADBase.Engine.CADToFile
{
    public class CADFileOp
    {
        public CADFileOp()
        {            
        }
    }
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
            enColorIndex = en.ColorIndex;
            enLayerName = en.Layer;
        }
    }
}
