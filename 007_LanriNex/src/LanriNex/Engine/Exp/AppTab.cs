/*
 * Wraps one registered application record, passing it to the TabObj base and keeping it in the
 * public app field for typed access.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using LanveRix;

namespace LanriNex.Engine.Exp
{
    public class AppTab : TabObj
    {
        /// <summary>
        /// </summary>
        public RegAppTableRecord app;

        public AppTab(RegAppTableRecord app) : base(app)
        {
            this.app = app;
        }
    }
}
