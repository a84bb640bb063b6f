/*
 * Holds one map tile's grid indices, two corner coordinates, coordinate size, pixel size and an
 * inclusion flag, and is marked serializable.
 */
using System;
using System.Windows.Forms;
using OSGeo.GDAL;
using OSGeo.OSR;
using OSGeo.OGR;
using System.Xml.Serialization;
using ValneBex.GisBase;
namespace LanveRix.Raster
{
    /// <summary>
    /// 图幅信息
    /// </summary>
    [Serializable]
    public class TileStruct
    {
        public int lonRow;
        public int latColumn;
        public double CoorSize;
        public int PixeSize;
        public double lat1;
        public double lon1;
        public double lat2;
        public double lon2;
        public bool IsInclude;
        public override string ToString()
        {
            // Output order is lonRow, latColumn, lat1, lon1, lat2, lon2, IsInclude, with CoorSize
            // and PixeSize left out; doubles use the current culture's format, so a decimal comma
            // adds extra separators.
            return String.Format("{0},{1},{2},{3},{4},{5},{6}", lonRow.ToString(),
                latColumn.ToString(), lat1.ToString(), lon1.ToString(), lat2.ToString(), lon2.ToString(),IsInclude.ToString());
        }
        /// <summary>
        /// Copies each argument into its same-named field with no checks, so corner order and
        /// ranges are whatever the caller passes.
        /// </summary>
        public TileStruct(
            int lonRow,
            int latColumn,
            double CoorSize,
            int PixeSize,
            double lat1,
            double lon1,
            double lat2,
            double lon2,
            bool IsInclude)
        {
            this.lonRow = lonRow;
            this.latColumn = latColumn;
            this.CoorSize = CoorSize;
            this.PixeSize = PixeSize;
            this.lat1 = lat1;
            this.lat2 = lat2;
            this.lon1 = lon1;
            this.lon2 = lon2;
            this.IsInclude = IsInclude;
        }
        /// <summary>
        /// Leaves every field at zero or false until the caller sets it.
        /// </summary>
        public TileStruct()
        {
        }
    }

}
