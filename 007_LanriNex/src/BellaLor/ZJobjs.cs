/*
 * Pairs a list of cut drawing data with a 防压盖优先级 value; it holds data and has no behavior.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;
using TDQQ.s9.ZDTConfig;
using LanriNex;
namespace BellaLor
{
    public class ZJobjs
    { 
    
        public List<CurDrawDat> CutDraws;

        public double 防压盖优先级;

    }
}
