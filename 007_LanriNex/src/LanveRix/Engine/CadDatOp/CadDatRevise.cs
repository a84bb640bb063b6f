using ValneBex.GisBase;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;
using System.Management;
using SkyLayer.Draw;
using SkyLayer.DataEdit;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using GisMath;
using NetTopologySuite.IO;
using SkyTeach;
using Geometry = GeoAPI.Geometries;
using NetTopologySuite.Operation.Overlay;
using JMMath;

namespace LanveRix.Engine.CadDatOp
{
}
