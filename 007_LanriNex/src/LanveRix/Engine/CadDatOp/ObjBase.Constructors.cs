/*
 * Two ways to build an ObjBase: one that leaves its fields at their defaults, and one that wraps
 * an existing ObjDat by storing it in obj.
 */
using Autodesk.AutoCAD.Geometry;
using ValneBex.GisBase;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;
using System.Management;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using NetTopologySuite.IO;
using NetTopologySuite.Geometries;
using NetTopologySuite.LinearReferencing;
using GisMath;
using NetTopologySuite.Operation.Overlay;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjBase
    {
        /// <summary>
        /// Leaves obj at its default value.
        /// </summary>
        public ObjBase()
        {
        }

        public ObjBase(ObjDat obj)
        {
            this.obj = obj;
        }
    }
}
