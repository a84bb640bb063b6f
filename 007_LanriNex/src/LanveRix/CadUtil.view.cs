/*
 * Converts between the GIS point type and AutoCAD's Point3d, copying x, y and z as they are.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;

using  Drawing = System.Drawing;
using System.Windows.Forms;
using ValneBex;
using LanveRix.Engine;

using ValneBex.GisBase;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.Geometry;


namespace LanveRix
{
	public static partial class CadUtil
	{
        #region 视图操作

        public static Drawing.Point V3dToScanPoint(Point3d2 v)
        {
			var p = Exp.sv.屏幕中心点;
			return new Drawing.Point();
        }
		public static Point3d ToPoint3d_cad(this ValneBex.GisBase.V3d v)
		{
			return new Point3d(v.x, v.y, v.z);
		}
	}


	#endregion
}
