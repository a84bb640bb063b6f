/*
 * Converts areas between square metres and mu, taking one mu as 2000/3 square metres.
 */
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using ValneBex.GisBase;
using Autodesk.AutoCAD.Colors;

namespace LanriNex
{
    public static class AreaUnits
    {
        /// <summary>
        /// 米平方化成亩
        /// </summary>
        public static double SquareMetersToMu(double m)
        {
            // Example: 2000 square metres times 3, divided by 2000, gives 3 mu.
            return m * 3d / 2000d;
        }
        /// <summary>
        /// 亩 化米平方
        /// </summary>
        public static double MuToSquareMeters(double mu)
        {
            return mu * 2000d / 3d;
        }
    }
}
