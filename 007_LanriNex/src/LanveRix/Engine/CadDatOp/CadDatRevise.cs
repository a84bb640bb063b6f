using ValneBex.GisBase;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;
using System.Management;
using NetTopologySuite.Geometries;
using GisMath;
using NetTopologySuite.IO;
using NetTopologySuite.Operation.Overlay;

namespace LanveRix.Engine.CadDatOp
{
}
