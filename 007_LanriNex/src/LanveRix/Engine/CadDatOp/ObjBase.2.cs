using Autodesk.AutoCAD.Geometry;
using ValneBex.GisBase;
using SkyLayer.Draw;
using SkyLayer.DataEdit;
using SkyCommon;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;
using System.Management;
using DotNetARX;
using Geometry = GeoAPI.Geometries;
using CC;
using SkyFunEdit2;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using NetTopologySuite.IO;
using NetTopologySuite.Geometries;
using GeoAPI.Geometries;
using NetTopologySuite.LinearReferencing;
using GisMath;
using NetTopologySuite.Operation.Overlay;

namespace LanveRix.Engine.CadDatOp
{
}
