/*
 * Loads a vector GIS layer chosen through a dialog into the current drawing as entities. Both
 * entry points open the dialog, fetch the layer named by the returned block name, let the user
 * pick fields and an object type in ObjectSelectForm, and stop if the form is not accepted. OpenIn
 * shows that form modally over the AutoCAD main window and imports directly. OpenIn_ leaves
 * display to the caller and routes the import through RunCmdT. ImportShapes chooses or creates the
 * target layer, creates one entity per converted object, reports counts and flies the view to the
 * imported extent.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using LanriNex.Engine.Exp;
using LanveRix.Engine.CadDatOp;
using System.Linq;
using LanveRix;
using GalvaLia;
namespace LanriNex
{
    /// <summary>
    /// 数据IO
    /// </summary>
    public static partial class DatIO
    {
        /// <summary>
        /// 显示字段选择窗体 (OpenIn_ 由调用者决定怎样显示)
        /// </summary>
        public delegate void ShowFun(System.Windows.Forms.Form form);

        #region 内部


        //将Shapefile等矢量数据载入.gd框

        public static void OpenIn_(ValneBex.gisDialog gd, ShowFun showFun, bool isDir = false,string CadlayerName="")
        {
            string blockName = null;
            // blockName is filled by the dialog; a null result ends the call before any form is
            // shown.
            ValneBex.GisVerOp gv = ValneBex.GisVerOp.OpenShowDialog(gd, out blockName, isDir);
            if (gv == null)
            {
                return;
            }
            ObjectSelectForm di = new ObjectSelectForm(gv.ls.GetLay(blockName));
            // IsAccepted is read as soon as showFun returns, so the delegate must block until the
            // user has closed the form.
            showFun(di);
            if (!di.IsAccepted)
            {
                return;
            }
            gv.Reset();
            // The layer is fetched again after Reset rather than reusing the instance handed to
            // the form.
            ImportShapesAsCommand(gv.ls.GetLay(blockName), di.SelectedFieldNames.ToArray(), di.SelectedObjType, di.SelectedFieldName, CadlayerName);
        }


        //将Shapefile等矢量数据载入.gd框

        public static void OpenIn(ValneBex.gisDialog gd, bool isDir = false,string CadlayerName="")
        {
            string blockName = null;
            ValneBex.GisVerOp gv = ValneBex.GisVerOp.OpenShowDialog(gd, out blockName, isDir);
            if (gv == null)
            {
                return;
            }
            ObjectSelectForm di = new ObjectSelectForm(gv.ls.GetLay(blockName));
            // Shown modally with the AutoCAD main window as owner, so IsAccepted is final when
            // this returns.
            di.ShowDialog((System.Windows.Forms.IWin32Window)Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
            if (!di.IsAccepted)
            {
                return;
            }
            gv.Reset();
            ImportShapes(gv.ls.GetLay(blockName), di.SelectedFieldNames.ToArray(), di.SelectedObjType, di.SelectedFieldName, CadlayerName);
        }



        //加载到CAD
        public static void ImportShapes(ValneBex.GisVer.Lay lay, string[] nameFilter, CadObjType cadObj, string zdName, string CadlayerName = "")
        {
            LanriNex.Engine.Exp.ZoomPoint zoomPoint = null;
            {
                string lname = CadlayerName;
                // A supplied layer name is used as given, with no existence check or creation. An
                // empty name falls back to the GIS layer name plus the first free numeric suffix:
                // for "Roads", with "Roads" and "Roads1" already present, index reaches 2 and
                // "Roads2" is created.
                if (lname == "")
                {
                    lname = lay.name;
                    int index = 0;
                    while (LanveRix.CadUtil.TabOps.layer.isLayer(lname))
                    {
                        index++;
                        lname = lay.name + index.ToString();
                    }
                    LanveRix.CadUtil.TabOps.layer.CreateLayer1_(lname, lay.coor.CoorName, CoreSYS.ListCounter.GetRandomColor(200));
                }
                int exout;
                // exout receives a second count alongside the converted objects, and nameFilter
                // restricts which fields are taken.
                var objs = ObjDat.LayToObjDat(lay, out exout, nameFilter);
                for (int i = 0; i < objs.Length; i++)
                {
                    objs[i].CreateObj(lname, cadObj, zdName);
                }
                // The bounding box of all created objects supplies the view target.
                SortBox borderBox = new SortBox(objs.ToList());
                zoomPoint = LanveRix.CadUtil.Exp.fly.BoxToFlyPoint(borderBox, 100);
                // A nonzero exout selects the message that formats both counts; otherwise only the
                // object count is shown.
                if (exout != 0)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(Resources2.StringTable.GetString2(27240), objs.Length, exout));
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(Resources2.StringTable.GetString2(27278), objs.Length));
                }
                // MessageBox.Show is modal, so the view moves only after the user dismisses the
                // message.
                LanveRix.CadUtil.Exp.fly.GotoPoint(zoomPoint.point.x, zoomPoint.point.y, zoomPoint.point.z, false);
            }
        }

        //加载到CAD
        public static void ImportShapesAsCommand(ValneBex.GisVer.Lay lay, string[] nameFilter, CadObjType cadObj, string zdName, string CadlayerName = "")
        {
            LanveRix.CadUtil.DoEvents(0);
            // The import runs inside RunCmdT's callback; its argument t is not used.
            LanveRix.CadUtil.RunCmdT((t) =>
            {
                ImportShapes(lay, nameFilter, cadObj, zdName, CadlayerName);
            }, "", false, true);
        }





        #endregion
    }
}
