/*
 * Pairs an OGR geometry with a SortBox built from its bounding envelope. The envelope is copied
 * from OGR into a NetTopologySuite envelope, and an empty polygon's envelope fills the box until
 * the constructor runs.
 */
using Autodesk.AutoCAD.DatabaseServices;
using NetTopologySuite.Geometries;
using OSGeo.OGR;
using LanveRix;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;

namespace GeometryModels
{
    internal class SortEntry
    {
        public OSGeo.OGR.Geometry Geometry = null;
        public SortBox SortBox = new SortBox(NetTopologySuite.Geometries.Polygon.Empty.EnvelopeInternal);

        /// <summary>
        /// An OGR geometry and its bounds, for the pairwise merge in PolsOp.
        /// </summary>
        public SortEntry(OSGeo.OGR.Geometry geometry)
        {
            Geometry = geometry;
            OSGeo.OGR.Envelope e = new OSGeo.OGR.Envelope();
            geometry.GetEnvelope(e);
            // The NetTopologySuite Envelope takes (x1, x2, y1, y2), so MaxX comes before MinY:
            // bounds x 0..10 and y 5..8 become Envelope(0, 10, 5, 8).
            SortBox = new SortBox(new NetTopologySuite.Geometries.Envelope(e.MinX, e.MaxX, e.MinY, e.MaxY));
        }
    }
}
