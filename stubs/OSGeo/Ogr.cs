// Stand-in for the OGR C# bindings, namespace OSGeo.OGR (not GDAL code): vector data sources, layers,
// features, fields and geometries, each call handed to Debian's libgdal32. Objects that the caller
// owns free their GDAL object on Dispose (or when collected); references into a data source or a
// feature keep their owner alive and free nothing.
using System;
using OSGeo.OSR;

namespace OSGeo.OGR
{
    public enum wkbGeometryType
    {
        /// <summary>
        /// The real enum also names the curve, surface, measured (M) and ZM types. Such codes still
        /// cast to this enum here but have no member name.
        /// </summary>
        wkbUnknown = 0, wkbPoint = 1, wkbLineString = 2, wkbPolygon = 3, wkbMultiPoint = 4, wkbMultiLineString = 5,
        wkbMultiPolygon = 6, wkbGeometryCollection = 7, wkbNone = 100, wkbLinearRing = 101,
        wkbPoint25D = -2147483647, wkbLineString25D = -2147483646, wkbPolygon25D = -2147483645, wkbMultiPoint25D = -2147483644,
        wkbMultiLineString25D = -2147483643, wkbMultiPolygon25D = -2147483642, wkbGeometryCollection25D = -2147483641
    }
    public enum FieldType
    {
        OFTInteger = 0, OFTIntegerList = 1, OFTReal = 2, OFTRealList = 3, OFTString = 4, OFTStringList = 5, OFTWideString = 6,
        OFTWideStringList = 7, OFTBinary = 8, OFTDate = 9, OFTTime = 10, OFTDateTime = 11, OFTInteger64 = 12, OFTInteger64List = 13
    }

    public static class Ogr
    {
        public static void RegisterAll() { N.OGRRegisterAll(); }
        public static int GetDriverCount() { return N.OGRGetDriverCount(); }
        public static DataSource Open(string path, int update)
        {
            IntPtr h = N.With(path, p => N.OGROpen(p, update, IntPtr.Zero));
            return h == IntPtr.Zero ? null : new DataSource(h);
        }
        public static Driver GetDriverByName(string name)
        {
            IntPtr h = N.With(name, p => N.OGRGetDriverByName(p));
            return h == IntPtr.Zero ? null : new Driver(h);
        }
        public static Geometry CreateGeometryFromWkt(ref string wkt, SpatialReference reference)
        {
            // The reference argument is ignored in this stub and the geometry gets no spatial
            // reference, unlike the real bindings, which attach the given reference to the new
            // geometry. The wkt string is never advanced either.
            return Geometry.CreateFromWkt(wkt);
        }
    }

    public class Driver
    {
        readonly IntPtr h;
        internal Driver(IntPtr h) { this.h = h; }
        public string GetName() { return N.Str(N.OGR_Dr_GetName(h)); }
        public DataSource CreateDataSource(string name, string[] options)
        {
            IntPtr n = N.Utf8(name), o = N.List(options);
            try { IntPtr ds = N.OGR_Dr_CreateDataSource(h, n, o); return ds == IntPtr.Zero ? null : new DataSource(ds); }
            finally { N.Free(n); N.FreeList(o); }
        }
        public DataSource Open(string name, int update)
        {
            IntPtr ds = N.With(name, p => N.OGR_Dr_Open(h, p, update));
            return ds == IntPtr.Zero ? null : new DataSource(ds);
        }
        public int DeleteDataSource(string name) { return N.With(name, p => N.OGR_Dr_DeleteDataSource(h, p)); }
    }

    public class DataSource : IDisposable
    {
        internal IntPtr h;
        internal DataSource(IntPtr h) { this.h = h; }
        ~DataSource() { if (!Environment.HasShutdownStarted) Dispose(); }
        public string name { get { return GetName(); } }
        public string GetName() { return N.Str(N.OGR_DS_GetName(h)); }
        public int GetLayerCount() { return N.OGR_DS_GetLayerCount(h); }
        public Layer GetLayerByIndex(int i) { return Layer.Of(N.OGR_DS_GetLayer(h, i), this); }
        public Layer GetLayerByName(string name) { return Layer.Of(N.With(name, p => N.OGR_DS_GetLayerByName(h, p)), this); }
        public Layer CreateLayer(string name, SpatialReference srs, wkbGeometryType geom_type, string[] options)
        {
            IntPtr n = N.Utf8(name), o = N.List(options);
            try { return Layer.Of(N.OGR_DS_CreateLayer(h, n, srs == null ? IntPtr.Zero : srs.h, (int)geom_type, o), this); }
            finally { N.Free(n); N.FreeList(o); }
        }
        public int DeleteLayer(int index) { return N.OGR_DS_DeleteLayer(h, index); }
        public Layer ExecuteSQL(string statement, Geometry spatialFilter, string dialect)
        {
            IntPtr s = N.Utf8(statement), d = N.Utf8(dialect);
            try { return Layer.Of(N.OGR_DS_ExecuteSQL(h, s, spatialFilter == null ? IntPtr.Zero : spatialFilter.h, d), this); }
            finally { N.Free(s); N.Free(d); }
        }
        public void ReleaseResultSet(Layer layer) { if (layer != null) N.OGR_DS_ReleaseResultSet(h, layer.h); }
        public int SyncToDisk() { return N.OGR_DS_SyncToDisk(h); }
        public void FlushCache() { SyncToDisk(); }
        public void Dispose()
        {
            if (h != IntPtr.Zero) { N.OGR_DS_Destroy(h); h = IntPtr.Zero; }
            GC.SuppressFinalize(this);
        }
    }

    public class Envelope
    {
        public double MinX, MaxX, MinY, MaxY;
    }

    public class Layer : IDisposable
    {
        internal readonly IntPtr h;
        readonly object owner;
        Layer(IntPtr h, object owner) { this.h = h; this.owner = owner; }
        internal static Layer Of(IntPtr h, object owner) { return h == IntPtr.Zero ? null : new Layer(h, owner); }
        public string GetName() { return N.Str(N.OGR_L_GetName(h)); }
        public wkbGeometryType GetGeomType() { return (wkbGeometryType)N.OGR_L_GetGeomType(h); }
        public FeatureDefn GetLayerDefn() { return new FeatureDefn(N.OGR_L_GetLayerDefn(h), this); }
        public SpatialReference GetSpatialRef() { IntPtr s = N.OGR_L_GetSpatialRef(h); return s == IntPtr.Zero ? null : new SpatialReference(s, this); }
        public int GetFeatureCount(int force) { return (int)N.OGR_L_GetFeatureCount(h, force); }
        public Feature GetFeature(long fid) { return Feature.Of(N.OGR_L_GetFeature(h, fid)); }
        public Feature GetNextFeature() { return Feature.Of(N.OGR_L_GetNextFeature(h)); }
        public void ResetReading() { N.OGR_L_ResetReading(h); }
        public int SetNextByIndex(long index) { return N.OGR_L_SetNextByIndex(h, index); }
        public int CreateField(FieldDefn field_def, int approx_ok) { return N.OGR_L_CreateField(h, field_def.h, approx_ok); }
        public int DeleteField(int iField) { return N.OGR_L_DeleteField(h, iField); }
        public int CreateFeature(Feature feature) { return N.OGR_L_CreateFeature(h, feature.h); }
        public int SetFeature(Feature feature) { return N.OGR_L_SetFeature(h, feature.h); }
        public int DeleteFeature(long fid) { return N.OGR_L_DeleteFeature(h, fid); }
        public int SyncToDisk() { return N.OGR_L_SyncToDisk(h); }
        public int SetAttributeFilter(string filter) { return N.With(filter, p => N.OGR_L_SetAttributeFilter(h, p)); }
        public void SetSpatialFilter(Geometry filter) { N.OGR_L_SetSpatialFilter(h, filter == null ? IntPtr.Zero : filter.h); }
        public int GetExtent(Envelope extent, int force)
        {
            double[] e = new double[4];
            int r = N.OGR_L_GetExtent(h, e, force);
            extent.MinX = e[0]; extent.MaxX = e[1]; extent.MinY = e[2]; extent.MaxY = e[3];
            return r;
        }
        // layers belong to their data source: nothing to free
        public void Dispose() { }
    }

    public class FeatureDefn
    {
        internal readonly IntPtr h;
        readonly object owner;
        internal FeatureDefn(IntPtr h, object owner) { this.h = h; this.owner = owner; }
        public string GetName() { return N.Str(N.OGR_FD_GetName(h)); }
        public int GetFieldCount() { return N.OGR_FD_GetFieldCount(h); }
        public FieldDefn GetFieldDefn(int i) { IntPtr f = N.OGR_FD_GetFieldDefn(h, i); return f == IntPtr.Zero ? null : new FieldDefn(f, this); }
        public int GetFieldIndex(string name) { return N.With(name, p => N.OGR_FD_GetFieldIndex(h, p)); }
        public wkbGeometryType GetGeomType() { return (wkbGeometryType)N.OGR_FD_GetGeomType(h); }
        public void Dispose() { }
    }

    public class FieldDefn : IDisposable
    {
        internal IntPtr h;
        readonly object owner;      // null when this object owns the field definition
        internal FieldDefn(IntPtr h, object owner) { this.h = h; this.owner = owner; }
        public FieldDefn(string name, FieldType field_type) { h = N.With(name, p => N.OGR_Fld_Create(p, (int)field_type)); }
        ~FieldDefn() { if (!Environment.HasShutdownStarted) Dispose(); }
        public string GetName() { return N.Str(N.OGR_Fld_GetNameRef(h)); }
        public string GetNameRef() { return GetName(); }
        public FieldType GetFieldType() { return (FieldType)N.OGR_Fld_GetType(h); }
        public string GetFieldTypeName(FieldType type) { return N.Str(N.OGR_GetFieldTypeName((int)type)); }
        public string GetTypeName() { return GetFieldTypeName(GetFieldType()); }
        public int GetWidth() { return N.OGR_Fld_GetWidth(h); }
        public void SetWidth(int width) { N.OGR_Fld_SetWidth(h, width); }
        public int GetPrecision() { return N.OGR_Fld_GetPrecision(h); }
        public void SetPrecision(int precision) { N.OGR_Fld_SetPrecision(h, precision); }
        public void Dispose()
        {
            if (owner == null && h != IntPtr.Zero) { N.OGR_Fld_Destroy(h); h = IntPtr.Zero; }
            GC.SuppressFinalize(this);
        }
    }

    public class Feature : IDisposable
    {
        internal IntPtr h;
        Feature(IntPtr h) { this.h = h; }
        internal static Feature Of(IntPtr h) { return h == IntPtr.Zero ? null : new Feature(h); }
        public Feature(FeatureDefn feature_def) { h = N.OGR_F_Create(feature_def.h); }
        ~Feature() { if (!Environment.HasShutdownStarted) Dispose(); }
        public FeatureDefn GetDefnRef() { return new FeatureDefn(N.OGR_F_GetDefnRef(h), this); }
        public int SetGeometry(Geometry geom) { return N.OGR_F_SetGeometry(h, geom == null ? IntPtr.Zero : geom.h); }
        public int SetGeometryDirectly(Geometry geom)
        {
            if (geom == null) return N.OGR_F_SetGeometryDirectly(h, IntPtr.Zero);
            geom.own = false; geom.owner = this;
            return N.OGR_F_SetGeometryDirectly(h, geom.h);
        }
        public Geometry GetGeometryRef() { return Geometry.Ref(N.OGR_F_GetGeometryRef(h), this); }
        public int GetFieldCount() { return N.OGR_F_GetFieldCount(h); }
        public int GetFieldIndex(string name) { return N.With(name, p => N.OGR_F_GetFieldIndex(h, p)); }
        public FieldDefn GetFieldDefnRef(int i) { IntPtr f = N.OGR_F_GetFieldDefnRef(h, i); return f == IntPtr.Zero ? null : new FieldDefn(f, this); }
        public FieldDefn GetFieldDefnRef(string name) { return GetFieldDefnRef(Index(name)); }
        public FieldType GetFieldType(int i) { return GetFieldDefnRef(i).GetFieldType(); }
        public bool IsFieldSet(int i) { return N.OGR_F_IsFieldSet(h, i) != 0; }
        public long GetFID() { return N.OGR_F_GetFID(h); }
        public int SetFID(long fid) { return N.OGR_F_SetFID(h, fid); }
        int Index(string name)
        {
            int i = GetFieldIndex(name);
            if (i < 0) throw new ArgumentException("No such field: " + name);
            return i;
        }
        public string GetFieldAsString(int i) { return N.Str(N.OGR_F_GetFieldAsString(h, i)); }
        public string GetFieldAsString(string name) { return GetFieldAsString(Index(name)); }
        public int GetFieldAsInteger(int i) { return N.OGR_F_GetFieldAsInteger(h, i); }
        public int GetFieldAsInteger(string name) { return GetFieldAsInteger(Index(name)); }
        public double GetFieldAsDouble(int i) { return N.OGR_F_GetFieldAsDouble(h, i); }
        public double GetFieldAsDouble(string name) { return GetFieldAsDouble(Index(name)); }
        public void SetField(int i, string value) { N.With(value, p => { N.OGR_F_SetFieldString(h, i, p); return 0; }); }
        public void SetField(int i, int value) { N.OGR_F_SetFieldInteger(h, i, value); }
        public void SetField(int i, double value) { N.OGR_F_SetFieldDouble(h, i, value); }
        public void SetField(string name, string value) { SetField(Index(name), value); }
        public void SetField(string name, int value) { SetField(Index(name), value); }
        public void SetField(string name, double value) { SetField(Index(name), value); }
        public void Dispose()
        {
            if (h != IntPtr.Zero) { N.OGR_F_Destroy(h); h = IntPtr.Zero; }
            GC.SuppressFinalize(this);
        }
    }

    public class Geometry : IDisposable
    {
        internal IntPtr h;
        internal bool own;
        internal object owner;      // what the geometry belongs to when it does not own itself
        Geometry(IntPtr h, bool own, object owner) { this.h = h; this.own = own; this.owner = owner; }
        internal static Geometry Ref(IntPtr h, object owner) { return h == IntPtr.Zero ? null : new Geometry(h, false, owner); }
        static Geometry Own(IntPtr h) { return h == IntPtr.Zero ? null : new Geometry(h, true, null); }
        public Geometry(wkbGeometryType type) : this(N.OGR_G_CreateGeometry((int)type), true, null) { }
        ~Geometry() { if (!Environment.HasShutdownStarted) Dispose(); }
        public static Geometry CreateFromWkt(string wkt)
        {
            IntPtr p = N.Utf8(wkt), q = p, g;
            try
            {
                if (N.OGR_G_CreateFromWkt(ref q, IntPtr.Zero, out g) != 0) throw new ApplicationException(N.LastError());
                return Own(g);
            }
            finally { N.Free(p); }
        }
        public int ExportToWkt(out string argout)
        {
            IntPtr p;
            int r = N.OGR_G_ExportToWkt(h, out p);
            argout = N.Take(p);
            return r;
        }
        public Geometry Clone() { return Own(N.OGR_G_Clone(h)); }
        public wkbGeometryType GetGeometryType() { return (wkbGeometryType)N.OGR_G_GetGeometryType(h); }
        public string GetGeometryName() { return N.Str(N.OGR_G_GetGeometryName(h)); }
        public int GetCoordinateDimension() { return N.OGR_G_GetCoordinateDimension(h); }
        public void AddPoint(double x, double y, double z) { N.OGR_G_AddPoint(h, x, y, z); }
        public void AddPoint_2D(double x, double y) { N.OGR_G_AddPoint_2D(h, x, y); }
        public void SetPoint(int point, double x, double y, double z) { N.OGR_G_SetPoint(h, point, x, y, z); }
        public void SetPoint_2D(int point, double x, double y) { N.OGR_G_SetPoint_2D(h, point, x, y); }
        public int AddGeometry(Geometry other) { return N.OGR_G_AddGeometry(h, other.h); }
        public int AddGeometryDirectly(Geometry other)
        {
            other.own = false; other.owner = this;
            return N.OGR_G_AddGeometryDirectly(h, other.h);
        }
        public int GetGeometryCount() { return N.OGR_G_GetGeometryCount(h); }
        public Geometry GetGeometryRef(int geom) { return Ref(N.OGR_G_GetGeometryRef(h, geom), this); }
        public int GetPointCount() { return N.OGR_G_GetPointCount(h); }
        public double GetX(int point) { return N.OGR_G_GetX(h, point); }
        public double GetY(int point) { return N.OGR_G_GetY(h, point); }
        public double GetZ(int point) { return N.OGR_G_GetZ(h, point); }
        public void GetPoint(int point, double[] argout) { argout[0] = GetX(point); argout[1] = GetY(point); if (argout.Length > 2) argout[2] = GetZ(point); }
        public void GetPoint_2D(int point, double[] argout) { argout[0] = GetX(point); argout[1] = GetY(point); }
        public void GetEnvelope(Envelope env)
        {
            double[] e = new double[4];
            N.OGR_G_GetEnvelope(h, e);
            env.MinX = e[0]; env.MaxX = e[1]; env.MinY = e[2]; env.MaxY = e[3];
        }
        public double Area() { return N.OGR_G_Area(h); }
        public double GetArea() { return N.OGR_G_Area(h); }
        public double Length() { return N.OGR_G_Length(h); }
        public Geometry Intersection(Geometry other) { return Own(N.OGR_G_Intersection(h, other.h)); }
        public Geometry Union(Geometry other) { return Own(N.OGR_G_Union(h, other.h)); }
        public Geometry Difference(Geometry other) { return Own(N.OGR_G_Difference(h, other.h)); }
        public Geometry SymDifference(Geometry other) { return Own(N.OGR_G_SymDifference(h, other.h)); }
        public bool Contains(Geometry other) { return N.OGR_G_Contains(h, other.h) != 0; }
        public bool Within(Geometry other) { return N.OGR_G_Within(h, other.h) != 0; }
        public bool Intersects(Geometry other) { return N.OGR_G_Intersects(h, other.h) != 0; }
        public bool Intersect(Geometry other) { return Intersects(other); }
        public bool Disjoint(Geometry other) { return N.OGR_G_Disjoint(h, other.h) != 0; }
        public bool Touches(Geometry other) { return N.OGR_G_Touches(h, other.h) != 0; }
        public bool Crosses(Geometry other) { return N.OGR_G_Crosses(h, other.h) != 0; }
        public bool Overlaps(Geometry other) { return N.OGR_G_Overlaps(h, other.h) != 0; }
        public bool Equal(Geometry other) { return N.OGR_G_Equals(h, other.h) != 0; }
        public double Distance(Geometry other) { return N.OGR_G_Distance(h, other == null ? IntPtr.Zero : other.h); }
        public Geometry Simplify(double tolerance) { return Own(N.OGR_G_Simplify(h, tolerance)); }
        public Geometry Boundary() { return Own(N.OGR_G_Boundary(h)); }
        public Geometry GetBoundary() { return Boundary(); }
        public Geometry ConvexHull() { return Own(N.OGR_G_ConvexHull(h)); }
        public Geometry Buffer(double distance, int quadsecs) { return Own(N.OGR_G_Buffer(h, distance, quadsecs)); }
        public Geometry Centroid()
        {
            Geometry p = new Geometry(wkbGeometryType.wkbPoint);
            N.OGR_G_Centroid(h, p.h);
            return p;
        }
        public bool IsEmpty() { return N.OGR_G_IsEmpty(h) != 0; }
        public bool IsRing() { return N.OGR_G_IsRing(h) != 0; }
        public bool IsValid() { return N.OGR_G_IsValid(h) != 0; }
        public void CloseRings() { N.OGR_G_CloseRings(h); }
        public SpatialReference GetSpatialReference() { IntPtr s = N.OGR_G_GetSpatialReference(h); return s == IntPtr.Zero ? null : new SpatialReference(s, this); }
        public void AssignSpatialReference(SpatialReference reference) { N.OGR_G_AssignSpatialReference(h, reference == null ? IntPtr.Zero : reference.h); }
        public int TransformTo(SpatialReference reference) { return N.OGR_G_TransformTo(h, reference.h); }
        public void Dispose()
        {
            if (own && h != IntPtr.Zero) N.OGR_G_DestroyGeometry(h);
            h = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }
    }
}
