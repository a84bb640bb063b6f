// Stand-in for the OSR C# bindings, namespace OSGeo.OSR (not GDAL code): spatial references in WKT
// and coordinate transformation, each call handed to Debian's libgdal32.
using System;

namespace OSGeo.OSR
{
    public class SpatialReference : IDisposable
    {
        internal IntPtr h;
        readonly object owner;      // null when this object holds its own reference
        internal SpatialReference(IntPtr h, object owner) { this.h = h; this.owner = owner; }
        /// <summary>
        /// Unlike the GDAL 3 bindings, whose new references keep the authority's axis order, this
        /// stub switches to traditional GIS order, so points in a latitude-first system such as
        /// EPSG:4326 are read longitude first.
        /// </summary>
        public SpatialReference(string wkt)
        {
            h = N.With(string.IsNullOrEmpty(wkt) ? null : wkt, p => N.OSRNewSpatialReference(p));
            if (h == IntPtr.Zero) throw new ApplicationException(N.LastError());
            // x is easting / longitude, as the callers write their points
            N.OSRSetAxisMappingStrategy(h, 0);
        }
        ~SpatialReference() { if (!Environment.HasShutdownStarted) Dispose(); }
        public int ImportFromWkt(ref string ppszInput)
        {
            IntPtr p = N.Utf8(ppszInput), q = p;
            try { return N.OSRImportFromWkt(h, ref q); } finally { N.Free(p); }
        }
        public int ImportFromEPSG(int arg) { return N.OSRImportFromEPSG(h, arg); }
        public int ImportFromProj4(string ppszInput) { return N.With(ppszInput, p => N.OSRImportFromProj4(h, p)); }
        public int ExportToWkt(out string argout)
        {
            IntPtr p;
            int r = N.OSRExportToWkt(h, out p);
            argout = N.Take(p);
            return r;
        }
        public int ExportToPrettyWkt(out string argout, int simplify)
        {
            IntPtr p;
            int r = N.OSRExportToPrettyWkt(h, out p, simplify);
            argout = N.Take(p);
            return r;
        }
        public int ExportToProj4(out string argout)
        {
            IntPtr p;
            int r = N.OSRExportToProj4(h, out p);
            argout = N.Take(p);
            return r;
        }
        public int MorphToESRI() { return N.OSRMorphToESRI(h); }
        public int IsGeographic() { return N.OSRIsGeographic(h); }
        public int IsProjected() { return N.OSRIsProjected(h); }
        public int IsSame(SpatialReference rhs) { return N.OSRIsSame(h, rhs.h); }
        public string GetAttrValue(string name, int child) { return N.Str(N.With(name, p => N.OSRGetAttrValue(h, p, child))); }
        public SpatialReference Clone() { return new SpatialReference(N.OSRClone(h), null); }
        public void Dispose()
        {
            if (owner == null && h != IntPtr.Zero) N.OSRRelease(h);
            h = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }
    }

    public class CoordinateTransformation : IDisposable
    {
        IntPtr h;
        public CoordinateTransformation(SpatialReference src, SpatialReference dst)
        {
            h = N.OCTNewCoordinateTransformation(src.h, dst.h);
            if (h == IntPtr.Zero) throw new ApplicationException(N.LastError());
        }
        ~CoordinateTransformation() { if (!Environment.HasShutdownStarted) Dispose(); }
        public void TransformPoint(double[] inout)
        {
            double[] x = { inout[0] }, y = { inout[1] }, z = { inout.Length > 2 ? inout[2] : 0 };
            if (N.OCTTransform(h, 1, x, y, z) == 0) throw new ApplicationException(N.LastError());
            inout[0] = x[0]; inout[1] = y[0]; if (inout.Length > 2) inout[2] = z[0];
        }
        public void Dispose()
        {
            if (h != IntPtr.Zero) { N.OCTDestroyCoordinateTransformation(h); h = IntPtr.Zero; }
            GC.SuppressFinalize(this);
        }
    }
}
