// Stand-in for the GDAL C# bindings, namespace OSGeo.GDAL (not GDAL code): registration, settings,
// raster data sets and their bands, each call handed to Debian's libgdal32.
using System;
using System.Runtime.InteropServices;

namespace OSGeo.GDAL
{
    public enum Access { GA_ReadOnly = 0, GA_Update = 1 }
    public enum RWFlag { GF_Read = 0, GF_Write = 1 }
    public enum DataType { GDT_Unknown = 0, GDT_Byte = 1, GDT_UInt16 = 2, GDT_Int16 = 3, GDT_UInt32 = 4, GDT_Int32 = 5, GDT_Float32 = 6, GDT_Float64 = 7 }
    public enum CPLErr { CE_None = 0, CE_Debug = 1, CE_Warning = 2, CE_Failure = 3, CE_Fatal = 4 }

    public static class Gdal
    {
        public static void AllRegister() { N.GDALAllRegister(); }
        public static void SetConfigOption(string key, string value)
        {
            IntPtr k = N.Utf8(key), v = N.Utf8(value);
            try { N.CPLSetConfigOption(k, v); } finally { N.Free(k); N.Free(v); }
        }
        public static string GetConfigOption(string key, string dflt)
        {
            IntPtr k = N.Utf8(key), d = N.Utf8(dflt);
            try { return N.Str(N.CPLGetConfigOption(k, d)); } finally { N.Free(k); N.Free(d); }
        }
        public static Dataset Open(string path, Access access)
        {
            IntPtr h = N.With(path, p => N.GDALOpen(p, (int)access));
            if (h == IntPtr.Zero) throw new ApplicationException(N.LastError());
            return new Dataset(h);
        }
        public static Driver GetDriverByName(string name)
        {
            IntPtr h = N.With(name, p => N.GDALGetDriverByName(p));
            return h == IntPtr.Zero ? null : new Driver(h);
        }
        public static string GetLastErrorMsg() { return N.LastError(); }
    }

    public class Driver
    {
        internal readonly IntPtr h;
        internal Driver(IntPtr h) { this.h = h; }
        public Dataset Create(string name, int xsize, int ysize, int bands, DataType type, string[] options)
        {
            IntPtr n = N.Utf8(name), o = N.List(options);
            try
            {
                IntPtr ds = N.GDALCreate(h, n, xsize, ysize, bands, (int)type, o);
                if (ds == IntPtr.Zero) throw new ApplicationException(N.LastError());
                return new Dataset(ds);
            }
            finally { N.Free(n); N.FreeList(o); }
        }
    }

    public class Dataset : IDisposable
    {
        IntPtr h;
        internal Dataset(IntPtr h) { this.h = h; }
        ~Dataset() { if (!Environment.HasShutdownStarted) Dispose(); }
        public int RasterXSize { get { return N.GDALGetRasterXSize(h); } }
        public int RasterYSize { get { return N.GDALGetRasterYSize(h); } }
        public int RasterCount { get { return N.GDALGetRasterCount(h); } }
        public Band GetRasterBand(int i)
        {
            IntPtr b = N.GDALGetRasterBand(h, i);
            return b == IntPtr.Zero ? null : new Band(b, this);
        }
        public void GetGeoTransform(double[] argout) { N.GDALGetGeoTransform(h, argout); }
        public CPLErr SetGeoTransform(double[] argin) { return (CPLErr)N.Check(N.GDALSetGeoTransform(h, argin)); }
        public string GetProjectionRef() { return N.Str(N.GDALGetProjectionRef(h)); }
        public string GetProjection() { return GetProjectionRef(); }
        public CPLErr SetProjection(string wkt) { return (CPLErr)N.Check(N.With(wkt, p => N.GDALSetProjection(h, p))); }
        public void FlushCache() { N.GDALFlushCache(h); }
        public void Dispose()
        {
            if (h != IntPtr.Zero) { N.GDALClose(h); h = IntPtr.Zero; }
            GC.SuppressFinalize(this);
        }
    }

    public class Band : IDisposable
    {
        readonly IntPtr h;
        readonly Dataset owner;     // a band lives as long as its data set
        internal Band(IntPtr h, Dataset owner) { this.h = h; this.owner = owner; }
        public int XSize { get { return N.GDALGetRasterBandXSize(h); } }
        public int YSize { get { return N.GDALGetRasterBandYSize(h); } }
        public DataType DataType { get { return (DataType)N.GDALGetRasterDataType(h); } }
        public void ComputeRasterMinMax(double[] argout, int approx_ok) { N.GDALComputeRasterMinMax(h, approx_ok, argout); }
        public void GetNoDataValue(out double val, out int hasval) { val = N.GDALGetRasterNoDataValue(h, out hasval); }
        public CPLErr SetNoDataValue(double d) { return (CPLErr)N.Check(N.GDALSetRasterNoDataValue(h, d)); }

        CPLErr IO(RWFlag rw, int x, int y, int w, int hgt, Array buf, DataType type, int bw, int bh, int pixelSpace, int lineSpace)
        {
            GCHandle pin = GCHandle.Alloc(buf, GCHandleType.Pinned);
            try { return (CPLErr)N.Check(N.GDALRasterIO(h, (int)rw, x, y, w, hgt, pin.AddrOfPinnedObject(), bw, bh, (int)type, pixelSpace, lineSpace)); }
            finally { pin.Free(); }
        }
        public CPLErr ReadRaster(int xOff, int yOff, int xSize, int ySize, byte[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        { return IO(RWFlag.GF_Read, xOff, yOff, xSize, ySize, buffer, DataType.GDT_Byte, buf_xSize, buf_ySize, pixelSpace, lineSpace); }
        public CPLErr ReadRaster(int xOff, int yOff, int xSize, int ySize, short[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        { return IO(RWFlag.GF_Read, xOff, yOff, xSize, ySize, buffer, DataType.GDT_Int16, buf_xSize, buf_ySize, pixelSpace, lineSpace); }
        public CPLErr ReadRaster(int xOff, int yOff, int xSize, int ySize, int[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        { return IO(RWFlag.GF_Read, xOff, yOff, xSize, ySize, buffer, DataType.GDT_Int32, buf_xSize, buf_ySize, pixelSpace, lineSpace); }
        public CPLErr ReadRaster(int xOff, int yOff, int xSize, int ySize, float[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        { return IO(RWFlag.GF_Read, xOff, yOff, xSize, ySize, buffer, DataType.GDT_Float32, buf_xSize, buf_ySize, pixelSpace, lineSpace); }
        public CPLErr ReadRaster(int xOff, int yOff, int xSize, int ySize, double[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        { return IO(RWFlag.GF_Read, xOff, yOff, xSize, ySize, buffer, DataType.GDT_Float64, buf_xSize, buf_ySize, pixelSpace, lineSpace); }
        /// <summary>
        /// This stub can only write from byte and float buffers. The GDAL bindings also take short,
        /// int and double buffers.
        /// </summary>
        public CPLErr WriteRaster(int xOff, int yOff, int xSize, int ySize, byte[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        { return IO(RWFlag.GF_Write, xOff, yOff, xSize, ySize, buffer, DataType.GDT_Byte, buf_xSize, buf_ySize, pixelSpace, lineSpace); }
        public CPLErr WriteRaster(int xOff, int yOff, int xSize, int ySize, float[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        { return IO(RWFlag.GF_Write, xOff, yOff, xSize, ySize, buffer, DataType.GDT_Float32, buf_xSize, buf_ySize, pixelSpace, lineSpace); }
        // bands belong to their data set: nothing to free
        public void Dispose() { }
    }
}
