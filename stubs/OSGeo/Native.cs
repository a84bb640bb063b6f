// Stand-in for the GDAL/OGR/OSR C# bindings (gdal_csharp, ogr_csharp, osr_csharp; not GDAL code):
// the entry points of Debian's libgdal32 C API that the OSGeo.* classes of this folder call.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace OSGeo
{
    internal static class N
    {
        const string L = "libgdal.so.32";

        // text in and out as UTF-8, the form GDAL keeps its strings in
        public static string Str(IntPtr p)
        {
            if (p == IntPtr.Zero) return null;
            int n = 0;
            while (Marshal.ReadByte(p, n) != 0) n++;
            byte[] b = new byte[n];
            Marshal.Copy(p, b, 0, n);
            return Encoding.UTF8.GetString(b);
        }
        public static IntPtr Utf8(string s)
        {
            if (s == null) return IntPtr.Zero;
            byte[] b = Encoding.UTF8.GetBytes(s);
            IntPtr p = Marshal.AllocHGlobal(b.Length + 1);
            Marshal.Copy(b, 0, p, b.Length);
            Marshal.WriteByte(p, b.Length, 0);
            return p;
        }
        public static void Free(IntPtr p) { if (p != IntPtr.Zero) Marshal.FreeHGlobal(p); }
        public static string Take(IntPtr p) { string s = Str(p); if (p != IntPtr.Zero) VSIFree(p); return s; }

        // a NULL-terminated char** list; FreeList releases it
        public static IntPtr List(string[] items)
        {
            if (items == null || items.Length == 0) return IntPtr.Zero;
            IntPtr arr = Marshal.AllocHGlobal(IntPtr.Size * (items.Length + 1));
            for (int i = 0; i < items.Length; i++) Marshal.WriteIntPtr(arr, i * IntPtr.Size, Utf8(items[i]));
            Marshal.WriteIntPtr(arr, items.Length * IntPtr.Size, IntPtr.Zero);
            return arr;
        }
        public static void FreeList(IntPtr arr)
        {
            if (arr == IntPtr.Zero) return;
            for (int i = 0; ; i++) { IntPtr p = Marshal.ReadIntPtr(arr, i * IntPtr.Size); if (p == IntPtr.Zero) break; Free(p); }
            Free(arr);
        }

        // common
        [DllImport(L)] public static extern void VSIFree(IntPtr p);
        [DllImport(L)] public static extern IntPtr CPLGetLastErrorMsg();
        [DllImport(L)] public static extern void CPLErrorReset();
        [DllImport(L)] public static extern void CPLSetConfigOption(IntPtr key, IntPtr value);
        [DllImport(L)] public static extern IntPtr CPLGetConfigOption(IntPtr key, IntPtr dflt);

        // GDAL raster
        [DllImport(L)] public static extern void GDALAllRegister();
        [DllImport(L)] public static extern IntPtr GDALOpen(IntPtr name, int access);
        [DllImport(L)] public static extern void GDALClose(IntPtr ds);
        [DllImport(L)] public static extern IntPtr GDALGetDriverByName(IntPtr name);
        [DllImport(L)] public static extern IntPtr GDALCreate(IntPtr drv, IntPtr name, int x, int y, int bands, int type, IntPtr options);
        [DllImport(L)] public static extern int GDALGetRasterXSize(IntPtr ds);
        [DllImport(L)] public static extern int GDALGetRasterYSize(IntPtr ds);
        [DllImport(L)] public static extern int GDALGetRasterCount(IntPtr ds);
        [DllImport(L)] public static extern IntPtr GDALGetRasterBand(IntPtr ds, int i);
        [DllImport(L)] public static extern int GDALGetGeoTransform(IntPtr ds, [Out] double[] gt);
        [DllImport(L)] public static extern int GDALSetGeoTransform(IntPtr ds, double[] gt);
        [DllImport(L)] public static extern IntPtr GDALGetProjectionRef(IntPtr ds);
        [DllImport(L)] public static extern int GDALSetProjection(IntPtr ds, IntPtr wkt);
        [DllImport(L)] public static extern void GDALFlushCache(IntPtr ds);
        [DllImport(L)] public static extern int GDALGetRasterDataType(IntPtr band);
        [DllImport(L)] public static extern int GDALGetRasterBandXSize(IntPtr band);
        [DllImport(L)] public static extern int GDALGetRasterBandYSize(IntPtr band);
        [DllImport(L)] public static extern void GDALComputeRasterMinMax(IntPtr band, int approxOK, [Out] double[] minmax);
        [DllImport(L)] public static extern double GDALGetRasterNoDataValue(IntPtr band, out int hasValue);
        [DllImport(L)] public static extern int GDALSetRasterNoDataValue(IntPtr band, double value);
        [DllImport(L)] public static extern int GDALRasterIO(IntPtr band, int rw, int x, int y, int w, int h, IntPtr buf, int bw, int bh, int type, int pixelSpace, int lineSpace);

        // OGR data sources, layers, features, fields
        [DllImport(L)] public static extern void OGRRegisterAll();
        [DllImport(L)] public static extern IntPtr OGROpen(IntPtr name, int update, IntPtr drivers);
        [DllImport(L)] public static extern IntPtr OGRGetDriverByName(IntPtr name);
        [DllImport(L)] public static extern int OGRGetDriverCount();
        [DllImport(L)] public static extern IntPtr OGR_Dr_CreateDataSource(IntPtr drv, IntPtr name, IntPtr options);
        [DllImport(L)] public static extern IntPtr OGR_Dr_Open(IntPtr drv, IntPtr name, int update);
        [DllImport(L)] public static extern int OGR_Dr_DeleteDataSource(IntPtr drv, IntPtr name);
        [DllImport(L)] public static extern IntPtr OGR_Dr_GetName(IntPtr drv);
        [DllImport(L)] public static extern void OGR_DS_Destroy(IntPtr ds);
        [DllImport(L)] public static extern int OGR_DS_GetLayerCount(IntPtr ds);
        [DllImport(L)] public static extern IntPtr OGR_DS_GetLayer(IntPtr ds, int i);
        [DllImport(L)] public static extern IntPtr OGR_DS_GetLayerByName(IntPtr ds, IntPtr name);
        [DllImport(L)] public static extern IntPtr OGR_DS_CreateLayer(IntPtr ds, IntPtr name, IntPtr srs, int type, IntPtr options);
        [DllImport(L)] public static extern int OGR_DS_DeleteLayer(IntPtr ds, int i);
        [DllImport(L)] public static extern IntPtr OGR_DS_ExecuteSQL(IntPtr ds, IntPtr sql, IntPtr filter, IntPtr dialect);
        [DllImport(L)] public static extern void OGR_DS_ReleaseResultSet(IntPtr ds, IntPtr layer);
        [DllImport(L)] public static extern int OGR_DS_SyncToDisk(IntPtr ds);
        [DllImport(L)] public static extern IntPtr OGR_DS_GetName(IntPtr ds);
        [DllImport(L)] public static extern IntPtr OGR_L_GetFeature(IntPtr l, long fid);
        [DllImport(L)] public static extern IntPtr OGR_L_GetNextFeature(IntPtr l);
        [DllImport(L)] public static extern void OGR_L_ResetReading(IntPtr l);
        [DllImport(L)] public static extern int OGR_L_SetNextByIndex(IntPtr l, long i);
        [DllImport(L)] public static extern long OGR_L_GetFeatureCount(IntPtr l, int force);
        [DllImport(L)] public static extern IntPtr OGR_L_GetLayerDefn(IntPtr l);
        [DllImport(L)] public static extern int OGR_L_CreateField(IntPtr l, IntPtr fld, int approx);
        [DllImport(L)] public static extern int OGR_L_DeleteField(IntPtr l, int i);
        [DllImport(L)] public static extern int OGR_L_CreateFeature(IntPtr l, IntPtr f);
        [DllImport(L)] public static extern int OGR_L_SetFeature(IntPtr l, IntPtr f);
        [DllImport(L)] public static extern int OGR_L_DeleteFeature(IntPtr l, long fid);
        [DllImport(L)] public static extern IntPtr OGR_L_GetSpatialRef(IntPtr l);
        [DllImport(L)] public static extern IntPtr OGR_L_GetName(IntPtr l);
        [DllImport(L)] public static extern int OGR_L_GetGeomType(IntPtr l);
        [DllImport(L)] public static extern int OGR_L_SyncToDisk(IntPtr l);
        [DllImport(L)] public static extern int OGR_L_SetAttributeFilter(IntPtr l, IntPtr where);
        [DllImport(L)] public static extern void OGR_L_SetSpatialFilter(IntPtr l, IntPtr g);
        [DllImport(L)] public static extern int OGR_L_GetExtent(IntPtr l, [Out] double[] env, int force);
        [DllImport(L)] public static extern int OGR_FD_GetFieldCount(IntPtr fd);
        [DllImport(L)] public static extern IntPtr OGR_FD_GetFieldDefn(IntPtr fd, int i);
        [DllImport(L)] public static extern int OGR_FD_GetFieldIndex(IntPtr fd, IntPtr name);
        [DllImport(L)] public static extern IntPtr OGR_FD_GetName(IntPtr fd);
        [DllImport(L)] public static extern int OGR_FD_GetGeomType(IntPtr fd);
        [DllImport(L)] public static extern IntPtr OGR_Fld_Create(IntPtr name, int type);
        [DllImport(L)] public static extern void OGR_Fld_Destroy(IntPtr fld);
        [DllImport(L)] public static extern IntPtr OGR_Fld_GetNameRef(IntPtr fld);
        [DllImport(L)] public static extern int OGR_Fld_GetType(IntPtr fld);
        [DllImport(L)] public static extern int OGR_Fld_GetWidth(IntPtr fld);
        [DllImport(L)] public static extern void OGR_Fld_SetWidth(IntPtr fld, int w);
        [DllImport(L)] public static extern int OGR_Fld_GetPrecision(IntPtr fld);
        [DllImport(L)] public static extern void OGR_Fld_SetPrecision(IntPtr fld, int p);
        [DllImport(L)] public static extern IntPtr OGR_GetFieldTypeName(int type);
        [DllImport(L)] public static extern IntPtr OGR_F_Create(IntPtr fd);
        [DllImport(L)] public static extern void OGR_F_Destroy(IntPtr f);
        [DllImport(L)] public static extern IntPtr OGR_F_GetDefnRef(IntPtr f);
        [DllImport(L)] public static extern int OGR_F_SetGeometry(IntPtr f, IntPtr g);
        [DllImport(L)] public static extern int OGR_F_SetGeometryDirectly(IntPtr f, IntPtr g);
        [DllImport(L)] public static extern IntPtr OGR_F_GetGeometryRef(IntPtr f);
        [DllImport(L)] public static extern int OGR_F_GetFieldCount(IntPtr f);
        [DllImport(L)] public static extern int OGR_F_GetFieldIndex(IntPtr f, IntPtr name);
        [DllImport(L)] public static extern IntPtr OGR_F_GetFieldDefnRef(IntPtr f, int i);
        [DllImport(L)] public static extern int OGR_F_IsFieldSet(IntPtr f, int i);
        [DllImport(L)] public static extern IntPtr OGR_F_GetFieldAsString(IntPtr f, int i);
        [DllImport(L)] public static extern int OGR_F_GetFieldAsInteger(IntPtr f, int i);
        [DllImport(L)] public static extern double OGR_F_GetFieldAsDouble(IntPtr f, int i);
        [DllImport(L)] public static extern void OGR_F_SetFieldString(IntPtr f, int i, IntPtr v);
        [DllImport(L)] public static extern void OGR_F_SetFieldInteger(IntPtr f, int i, int v);
        [DllImport(L)] public static extern void OGR_F_SetFieldDouble(IntPtr f, int i, double v);
        [DllImport(L)] public static extern long OGR_F_GetFID(IntPtr f);
        [DllImport(L)] public static extern int OGR_F_SetFID(IntPtr f, long fid);

        // OGR geometries
        [DllImport(L)] public static extern IntPtr OGR_G_CreateGeometry(int type);
        [DllImport(L)] public static extern void OGR_G_DestroyGeometry(IntPtr g);
        [DllImport(L)] public static extern int OGR_G_CreateFromWkt(ref IntPtr wkt, IntPtr srs, out IntPtr g);
        [DllImport(L)] public static extern int OGR_G_ExportToWkt(IntPtr g, out IntPtr wkt);
        [DllImport(L)] public static extern IntPtr OGR_G_Clone(IntPtr g);
        [DllImport(L)] public static extern int OGR_G_GetGeometryType(IntPtr g);
        [DllImport(L)] public static extern IntPtr OGR_G_GetGeometryName(IntPtr g);
        [DllImport(L)] public static extern void OGR_G_AddPoint(IntPtr g, double x, double y, double z);
        [DllImport(L)] public static extern void OGR_G_AddPoint_2D(IntPtr g, double x, double y);
        [DllImport(L)] public static extern void OGR_G_SetPoint(IntPtr g, int i, double x, double y, double z);
        [DllImport(L)] public static extern void OGR_G_SetPoint_2D(IntPtr g, int i, double x, double y);
        [DllImport(L)] public static extern int OGR_G_AddGeometry(IntPtr g, IntPtr sub);
        [DllImport(L)] public static extern int OGR_G_AddGeometryDirectly(IntPtr g, IntPtr sub);
        [DllImport(L)] public static extern int OGR_G_GetGeometryCount(IntPtr g);
        [DllImport(L)] public static extern IntPtr OGR_G_GetGeometryRef(IntPtr g, int i);
        [DllImport(L)] public static extern int OGR_G_GetPointCount(IntPtr g);
        [DllImport(L)] public static extern double OGR_G_GetX(IntPtr g, int i);
        [DllImport(L)] public static extern double OGR_G_GetY(IntPtr g, int i);
        [DllImport(L)] public static extern double OGR_G_GetZ(IntPtr g, int i);
        [DllImport(L)] public static extern int OGR_G_GetCoordinateDimension(IntPtr g);
        [DllImport(L)] public static extern void OGR_G_GetEnvelope(IntPtr g, [Out] double[] env);
        [DllImport(L)] public static extern double OGR_G_Area(IntPtr g);
        [DllImport(L)] public static extern double OGR_G_Length(IntPtr g);
        [DllImport(L)] public static extern IntPtr OGR_G_Intersection(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern IntPtr OGR_G_Union(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern IntPtr OGR_G_Difference(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern IntPtr OGR_G_SymDifference(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern int OGR_G_Contains(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern int OGR_G_Within(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern int OGR_G_Intersects(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern int OGR_G_Disjoint(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern int OGR_G_Touches(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern int OGR_G_Crosses(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern int OGR_G_Overlaps(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern int OGR_G_Equals(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern double OGR_G_Distance(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern IntPtr OGR_G_Simplify(IntPtr g, double tol);
        [DllImport(L)] public static extern IntPtr OGR_G_Boundary(IntPtr g);
        [DllImport(L)] public static extern IntPtr OGR_G_ConvexHull(IntPtr g);
        [DllImport(L)] public static extern IntPtr OGR_G_Buffer(IntPtr g, double dist, int quadSegs);
        [DllImport(L)] public static extern int OGR_G_Centroid(IntPtr g, IntPtr point);
        [DllImport(L)] public static extern int OGR_G_IsEmpty(IntPtr g);
        [DllImport(L)] public static extern int OGR_G_IsRing(IntPtr g);
        [DllImport(L)] public static extern int OGR_G_IsValid(IntPtr g);
        [DllImport(L)] public static extern void OGR_G_CloseRings(IntPtr g);
        [DllImport(L)] public static extern IntPtr OGR_G_GetSpatialReference(IntPtr g);
        [DllImport(L)] public static extern void OGR_G_AssignSpatialReference(IntPtr g, IntPtr srs);
        [DllImport(L)] public static extern int OGR_G_TransformTo(IntPtr g, IntPtr srs);

        // OSR
        [DllImport(L)] public static extern IntPtr OSRNewSpatialReference(IntPtr wkt);
        [DllImport(L)] public static extern void OSRRelease(IntPtr srs);
        [DllImport(L)] public static extern IntPtr OSRClone(IntPtr srs);
        [DllImport(L)] public static extern int OSRImportFromWkt(IntPtr srs, ref IntPtr wkt);
        [DllImport(L)] public static extern int OSRImportFromEPSG(IntPtr srs, int code);
        [DllImport(L)] public static extern int OSRImportFromProj4(IntPtr srs, IntPtr proj4);
        [DllImport(L)] public static extern int OSRExportToWkt(IntPtr srs, out IntPtr wkt);
        [DllImport(L)] public static extern int OSRExportToPrettyWkt(IntPtr srs, out IntPtr wkt, int simplify);
        [DllImport(L)] public static extern int OSRExportToProj4(IntPtr srs, out IntPtr proj4);
        [DllImport(L)] public static extern int OSRMorphToESRI(IntPtr srs);
        [DllImport(L)] public static extern int OSRIsGeographic(IntPtr srs);
        [DllImport(L)] public static extern int OSRIsProjected(IntPtr srs);
        [DllImport(L)] public static extern int OSRIsSame(IntPtr a, IntPtr b);
        [DllImport(L)] public static extern IntPtr OSRGetAttrValue(IntPtr srs, IntPtr name, int child);
        [DllImport(L)] public static extern void OSRSetAxisMappingStrategy(IntPtr srs, int strategy);
        [DllImport(L)] public static extern IntPtr OCTNewCoordinateTransformation(IntPtr src, IntPtr dst);
        [DllImport(L)] public static extern void OCTDestroyCoordinateTransformation(IntPtr ct);
        [DllImport(L)] public static extern int OCTTransform(IntPtr ct, int n, [In, Out] double[] x, [In, Out] double[] y, [In, Out] double[] z);

        public static string LastError() { return Str(CPLGetLastErrorMsg()); }
        // the bindings report a CE_Failure (3) or worse as an exception
        public static int Check(int err)
        {
            if (err >= 3) throw new ApplicationException(LastError());
            return err;
        }
        // with one string argument in UTF-8
        public static T With<T>(string s, Func<IntPtr, T> f)
        {
            IntPtr p = Utf8(s);
            try { return f(p); } finally { Free(p); }
        }
    }
}
