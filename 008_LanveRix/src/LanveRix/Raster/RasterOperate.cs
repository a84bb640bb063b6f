/*
 * Reads rectangular windows of a GDAL raster band, resampled to a requested output size, and maps
 * terrain values to colours. Geographic corners go through CoorToPixe, which uses the DataConfig
 * origin and per-pixel step. The pixel-based overloads then clip the window against the band's
 * extent and ask GDAL to resample the clipped part into a smaller buffer. That buffer is placed in
 * a zero-padded output grid, so the visible data sits where it would in the unclipped view. The
 * float, short, int, byte and double variants follow the same steps, and the byte variant has its
 * own read branch and empty-region result. The band's min/max and the colour ramp are computed on
 * first use and cached in the instance.
 */
using RasterColors;
using OSGeo.GDAL;
using OSGeo.OGR;
using OSGeo.OSR;
using System;
using System.Drawing;

namespace LanveRix.Raster
{
    /// <summary>
    /// 栅格处理类
    /// </summary>
    public class RasterOperate
    {
        #region 显示范围内指定的分辨率数据
        /// <summary>
        /// 栅格处理类
        /// </summary>
        /// <param name="band"></param>
        /// <param name="dataConf"></param>
        public RasterOperate(Band band, DataConfig dataConf)
        {
            // Only stores references; no GDAL call happens here, so statistics and colours are
            // computed later, on demand.
            this.dataConf = dataConf;
            this.band = band;
        }
        /// <summary>
        /// Both stay at their default of zero until InitMaxMin has run; GetHillShadingColor runs
        /// it, but direct readers must call it first.
        /// </summary>
        public double MaxValue;
        public double MinValue;
        /// <summary>
        /// Makes InitMaxMin a one-time operation per instance, so repeated calls do not rescan the
        /// band.
        /// </summary>
        bool isMaxMinInit = false;
        public void InitMaxMin()
        {
            if (isMaxMinInit == false)
            {
                double[] minmax = new double[2];
                // An approx flag of 0 asks GDAL for exact statistics, which can mean a full pass
                // over the band; GDAL fills slot 0 with the minimum and slot 1 with the maximum.
                band.ComputeRasterMinMax(minmax, 0);
                MaxValue = minmax[1];
                MinValue = minmax[0];
                isMaxMinInit = true;
            }
        }
        public OSGeo.GDAL.Band band;
        private ModelColor[] colrs;
        /// <summary>
        /// Separate from isMaxMinInit: it marks that the colour ramp has been built, which also
        /// forces the min/max computation first.
        /// </summary>
        bool isInit;
        /// <summary>
        /// 根据地形获得颜色
        /// </summary>
        /// <param name="Terrain"></param>
        /// <returns></returns>
        public Color GetHillShadingColor(double Terrain)
        {
            if (isInit == false)
            {
                InitMaxMin();
                // The ramp spans the band's full value range, converted to float, so colours are
                // scaled to the whole raster and not to the window being drawn.
                colrs = RasterColors.ColorRamps.CreateRainbowRamp(Convert.ToSingle(MinValue), Convert.ToSingle(MaxValue));
                isInit = true;
            }
            // Every call after the first reuses the cached ramp, so later changes to MinValue or
            // MaxValue do not rebuild it.
            return RasterColors.ColorRamps.GetColor(colrs, Terrain);
        }
        public DataConfig dataConf;
        #endregion
        #region  指定范围的像素获取
        #region 经纬度计算像素坐标函数
        /// <summary>
        /// 经纬度计算像素坐标函数
        /// </summary>
        /// <param name="lat">纬度</param>
        /// <param name="lon">经度</param>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="dataConf">数据配置</param>
        public static void CoorToPixe(double lat, double lon, out double x, out double y, DataConfig dataConf)
        {
            // X is derived from latitude and Y from longitude, each as an offset from the
            // configured origin divided by the step; e.g. lat 30.5, lat1 30, latPixel 0.001 gives
            // x = 500.
            double pixx = lat - dataConf.lat1;
            double mpixy = lon - dataConf.lon1;
            x = pixx / dataConf.latPixel;
            y = mpixy / dataConf.LonPixel;
        }
        /// <summary>
        /// 经纬度计算像素坐标函数
        /// </summary>
        /// <param name="lat">纬度</param>
        /// <param name="lon">经度</param>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="dataConf">数据配置</param>
        public static void CoorToPixe(double lat, double lon, out int x, out int y, DataConfig dataConf)
        {
            double pixx = lat - dataConf.lat1;
            double mpixy = lon - dataConf.lon1;
            // The int cast truncates toward zero, so a fractional index of 12.7 becomes 12, and
            // -0.5 becomes 0 rather than -1; points just before the origin land on index 0.
            x = (int)(pixx / dataConf.latPixel);
            y = (int)(mpixy / dataConf.LonPixel);
        }
        /// <summary>
        /// 像素计算到经纬度
        /// </summary>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="lat">纬度</param>
        /// <param name="lon">经度</param>
        /// <param name="dataConf">数据配置</param>
        public static void PixeToCoor(int x, int y, out double lat, out double lon, DataConfig dataConf)
        {
            // Inverse of CoorToPixe: origin plus index times step. Because the int CoorToPixe
            // truncates, a round trip through it returns the coordinate of the pixel's start, not
            // the original point.
            lat = dataConf.lat1 + dataConf.latPixel * x;
            lon = dataConf.lon1 + dataConf.LonPixel * y;
        }
        /// <summary>
        /// 像素计算到经纬度
        /// </summary>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="lat">纬度</param>
        /// <param name="lon">经度</param>
        /// <param name="dataConf">数据配置</param>
        public static void PixeToCoor(double x, double y, out double lat, out double lon, DataConfig dataConf)
        {
            // Accepts fractional indices, so it is the exact inverse of the double CoorToPixe
            // overload.
            lat = dataConf.lat1 + dataConf.latPixel * x;
            lon = dataConf.lon1 + dataConf.LonPixel * y;
        }
        #endregion
        #region 读取Float类型像素数据，支持跨图
        /// <summary>
        /// 经纬度获取像素数据
        /// </summary>
        /// <param name="lat1">上纬度</param>
        /// <param name="lon1">上经度</param>
        /// <param name="lat2">下纬度</param>
        /// <param name="lon2">下经度</param>
        /// <param name="xSize">显示图片的宽</param>
        /// <param name="ySize">显示图片的高</param>
        /// <returns></returns>
        public RasterStruct<float> ReadRasterFloat(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize)
        {
            int x1, y1;
            // Both corners use the truncating int overload, so the requested region is snapped to
            // whole pixels before any clipping happens.
            CoorToPixe(lat1, lon1, out x1, out y1, dataConf);
            int x2, y2;
            CoorToPixe(lat2, lon2, out x2, out y2, dataConf);
            return ReadRasterFloat(x1, y1, x2, y2, xSize, ySize);
        }
        /// <summary>
        /// 根据开始X和结束X读取地形数据
        /// </summary>
        /// <param name="x1">开始X</param>
        /// <param name="y1">开始Y</param>
        /// <param name="x2">结束X</param>
        /// <param name="y2">结束Y</param>
        /// <returns>按照最小间隔读取的Float地形数据</returns>
        public RasterStruct<float> ReadRasterFloat(int x1, int y1, int x2, int y2, int Xsize, int Ysize)
        {
            // The unclipped span is kept as a double so the clip ratios below are fractional
            // rather than integer divisions.
            double diffx = x2 - x1;
            double diffy = y2 - y1;
            int xStart = 0;
            int yStart = 0;
            int xEnd = Xsize;
            int yEnd = Ysize;
            // Left clip, worked example: x1 = -10, x2 = 90, Xsize = 200 gives diffx = 100 and
            // xStart = 200 × 10/100 = 20. Output columns 0–19 fall before the raster, and reading
            // starts at band column 0.
            if (x1 < 0)
            {             
                    xStart = (int)(Xsize * ((0 - x1) / diffx));
                    x1 = 0;          
            }
            if (y1 < 0)
            {               
                    yStart = (int)(Ysize * ((0 - y1) / diffy));
                    y1 = 0;              
            }
            // Right clip, continuing the example: with a band width of 50, xEnd = 200 − 200 ×
            // (90−50)/100 = 120 and x2 becomes 49. Real data then fills output columns 20–119.
            if (x2 >= dataConf.xSize)
            {                
                    xEnd = (int)(Xsize - Xsize * ((x2 - dataConf.xSize) / diffx));
                    x2 = dataConf.xSize - 1;               
            }
            if (y2 >= dataConf.ySize)
            {               
                    yEnd = (int)(Ysize - Ysize * ((y2 - dataConf.ySize) / diffy));
                    y2 = dataConf.ySize - 1;              
            }
            // The number of output columns and rows that receive real data; GDAL resamples the
            // clipped band window into exactly this many.
            int datasizex = xEnd - xStart;
            int datasizey = yEnd - yStart;
            // A zero extent is widened to one, so GDAL still receives a non-empty buffer.
            if (datasizex == 0)
                datasizex = 1;
            if (datasizey == 0)
                datasizey = 1;
            // A negative extent means the region lies entirely off one side of the band; an
            // all-zero grid of the requested size is then returned, flagged as having void pixels.
            if (datasizex <= 0 || datasizey <= 0)
                return new RasterStruct<float>(new float[Xsize * Ysize], Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
            float[] buf = new float[datasizex * datasizey];
            // GDAL reads the band window at offset x1,y1 that is x2−x1 wide and y2−y1 high, and
            // resamples it into datasizex × datasizey. Spacing arguments of 0 select packed
            // default strides.
            band.ReadRaster(x1, y1, x2 - x1, y2 - y1, buf, datasizex, datasizey, 0, 0);
                // No clipping happened, so the buffer already has the output size and is returned
                // as-is, with IsVoidPixels false.
                if (datasizex == Xsize && datasizey == Ysize)
                {
                    return new RasterStruct<float>(buf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, false, dataConf);
                }
                else
                {
                    // The output grid is filled row by row. Cells inside the data rectangle copy
                    // from buf, and all other cells stay zero.
                    float[] newBuf = new float[Xsize * Ysize];
                    for (int i = 0; i < Ysize; i++)
                    {
                        for (int j = 0; j < Xsize; j++)
                        {
                            if (j >= xStart && j < xEnd && i >= yStart && i < yEnd)
                            {
                                // Converts output coordinates to buffer coordinates. In the
                                // example, output column 20 maps to buffer column 0, and the
                                // buffer row stride is datasizex.
                                float tmp = buf[(i - yStart) * datasizex + (j - xStart)];
                                newBuf[i * Xsize + j] = tmp;
                            }
                            else
                            {
                                // A padding zero is indistinguishable from a real zero value;
                                // IsVoidPixels being true is the only signal that padding exists.
                                newBuf[i * Xsize + j] = 0.0f;
                            }
                        }
                    }
                    return new RasterStruct<float>(newBuf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
                }            
        }
        #endregion
        #region 读取Short类型像素数据，支持跨图
        /// <summary>
        /// 经纬度获取像素数据
        /// </summary>
        /// <param name="lat1">上纬度</param>
        /// <param name="lon1">上经度</param>
        /// <param name="lat2">下纬度</param>
        /// <param name="lon2">下经度</param>
        /// <param name="xSize">显示图片的宽</param>
        /// <param name="ySize">显示图片的高</param>
        /// <returns></returns>
        public RasterStruct<Int16> ReadRasterShort(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize)
        {
            int x1, y1;
            CoorToPixe(lat1, lon1, out x1, out y1, dataConf);
            int x2, y2;
            CoorToPixe(lat2, lon2, out x2, out y2, dataConf);
            // Same corner conversion as the float variant, and the same truncation to whole pixels
            // applies.
            return ReadRasterShort(x1, y1, x2, y2, xSize, ySize);
        }
        /// <summary>
        /// 根据开始X和结束X读取地形数据
        /// </summary>
        /// <param name="x1">开始X</param>
        /// <param name="y1">开始Y</param>
        /// <param name="x2">结束X</param>
        /// <param name="y2">结束Y</param>
        /// <returns>按照最小间隔读取的Short地形数据</returns>
        public RasterStruct<Int16> ReadRasterShort(int x1, int y1, int x2, int y2, int Xsize, int Ysize)
        {
            // Same clip-and-pad steps as ReadRasterFloat, with an Int16 buffer.
            double diffx = x2 - x1;
            double diffy = y2 - y1;
            int xStart = 0;
            int yStart = 0;
            int xEnd = Xsize;
            int yEnd = Ysize;
            if (x1 < 0)
            {
                xStart = (int)(Xsize * ((0 - x1) / diffx));
                x1 = 0;             
            }
            if (y1 < 0)
            {
                yStart = (int)(Ysize * ((0 - y1) / diffy));
                y1 = 0;            
            }
            if (x2 >= dataConf.xSize)
            {                
                    xEnd = (int)(Xsize - Xsize * ((x2 - dataConf.xSize) / diffx));
                    x2 = dataConf.xSize - 1;               
            }
            if (y2 >= dataConf.ySize)
            {                
                    yEnd = (int)(Ysize - Ysize * ((y2 - dataConf.ySize) / diffy));
                    y2 = dataConf.ySize - 1;               
            }
            int datasizex = xEnd - xStart;
            int datasizey = yEnd - yStart;
            if (datasizex == 0)
                datasizex = 1;
            if (datasizey == 0)
                datasizey = 1;
            if (datasizex <= 0 || datasizey <= 0)
                return new RasterStruct<Int16>(new Int16[Xsize * Ysize], Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
            Int16[] buf = new Int16[datasizex * datasizey];
            // GDAL converts the band's native data type to Int16 as it reads, so values outside
            // the Int16 range are not kept as they are in the band.
            band.ReadRaster(x1, y1, x2 - x1, y2 - y1, buf, datasizex, datasizey, 0, 0);            
                if (datasizex == Xsize && datasizey == Ysize)
                {
                    return new RasterStruct<Int16>(buf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, false, dataConf);
                }
                else
                {
                    Int16[] newBuf = new Int16[Xsize * Ysize];
                    for (int i = 0; i < Ysize; i++)
                    {
                        for (int j = 0; j < Xsize; j++)
                        {
                            if (j >= xStart && j < xEnd && i >= yStart && i < yEnd)
                            {
                                Int16 tmp = buf[(i - yStart) * datasizex + (j - xStart)];
                                newBuf[i * Xsize + j] = tmp;
                            }
                            else
                            {
                                newBuf[i * Xsize + j] = 0;
                            }
                        }
                    }
                    // Padded cells are 0, and the IsVoidPixels flag is set as in the float
                    // variant.
                    return new RasterStruct<Int16>(newBuf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
                }        
        }
        #endregion
        #region 读取Int类型像素数据，支持跨图

        /// <summary>
        /// 经纬度获取像素数据
        /// </summary>
        /// <param name="lat1">上纬度</param>
        /// <param name="lon1">上经度</param>
        /// <param name="lat2">下纬度</param>
        /// <param name="lon2">下经度</param>
        /// <param name="xSize">显示图片的宽</param>
        /// <param name="ySize">显示图片的高</param>
        /// <returns></returns>
        public RasterStruct<Int32> ReadRasterInt(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize)
        {
            int x1, y1;
            CoorToPixe(lat1, lon1, out x1, out y1, dataConf);
            int x2, y2;
            CoorToPixe(lat2, lon2, out x2, out y2, dataConf);
            // Same corner conversion as the other variants, with an Int32 result.
            return ReadRasterInt(x1, y1, x2, y2, xSize, ySize);
        }
        /// <summary>
        /// 根据开始X和结束X读取地形数据
        /// </summary>
        /// <param name="x1">开始X</param>
        /// <param name="y1">开始Y</param>
        /// <param name="x2">结束X</param>
        /// <param name="y2">结束Y</param>
        /// <returns>按照最小间隔读取的Int地形数据</returns>
        public RasterStruct<Int32> ReadRasterInt(int x1, int y1, int x2, int y2, int Xsize, int Ysize)
        {
            // Same clip-and-pad steps as ReadRasterFloat, with an Int32 buffer.
            double diffx = x2 - x1;
            double diffy = y2 - y1;
            int xStart = 0;
            int yStart = 0;
            int xEnd = Xsize;
            int yEnd = Ysize;
            if (x1 < 0)
            {               
                    xStart = (int)(Xsize * ((0 - x1) / diffx));
                    x1 = 0;             
            }
            if (y1 < 0)
            {                
                    yStart = (int)(Ysize * ((0 - y1) / diffy));
                    y1 = 0;             
            }
            if (x2 >= dataConf.xSize)
            {                
                    xEnd = (int)(Xsize - Xsize * ((x2 - dataConf.xSize) / diffx));
                    x2 = dataConf.xSize - 1;             
            }
            if (y2 >= dataConf.ySize)
            {              
                    yEnd = (int)(Ysize - Ysize * ((y2 - dataConf.ySize) / diffy));
                    y2 = dataConf.ySize - 1;               
            }
            int datasizex = xEnd - xStart;
            int datasizey = yEnd - yStart;
            if (datasizex == 0)
                datasizex = 1;
            if (datasizey == 0)
                datasizey = 1;
            if (datasizex <= 0 || datasizey <= 0)
                return new RasterStruct<Int32>(new Int32[Xsize * Ysize], Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
            Int32[] buf = new Int32[datasizex * datasizey];
            // GDAL converts the band's native type to Int32 during the read.
            band.ReadRaster(x1, y1, x2 - x1, y2 - y1, buf, datasizex, datasizey, 0, 0);           
                if (datasizex == Xsize && datasizey == Ysize)
                {
                    return new RasterStruct<Int32>(buf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, false, dataConf);
                }
                else
                {
                    Int32[] newBuf = new Int32[Xsize * Ysize];
                    for (int i = 0; i < Ysize; i++)
                    {
                        for (int j = 0; j < Xsize; j++)
                        {
                            if (j >= xStart && j < xEnd && i >= yStart && i < yEnd)
                            {
                                Int32 tmp = buf[(i - yStart) * datasizex + (j - xStart)];
                                newBuf[i * Xsize + j] = tmp;
                            }
                            else
                            {
                                newBuf[i * Xsize + j] = 0;
                            }
                        }
                    }
                    return new RasterStruct<Int32>(newBuf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
                }        
        }
        #endregion
        #region 读取Byte类型像素数据，支持跨图

        /// <summary>
        /// 经纬度获取像素数据
        /// </summary>
        /// <param name="lat1">上纬度</param>
        /// <param name="lon1">上经度</param>
        /// <param name="lat2">下纬度</param>
        /// <param name="lon2">下经度</param>
        /// <param name="xSize">显示图片的宽</param>
        /// <param name="ySize">显示图片的高</param>
        /// <returns></returns>
        public RasterStruct<byte> ReadRasterByte(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize)
        {
            int x1, y1;
            CoorToPixe(lat1, lon1, out x1, out y1, dataConf);
            int x2, y2;
            CoorToPixe(lat2, lon2, out x2, out y2, dataConf);
            return ReadRasterByte(x1, y1, x2, y2, xSize, ySize);
        }
        /// <summary>
        /// 根据开始X和结束X读取地形数据
        /// </summary>
        /// <param name="x1">开始X</param>
        /// <param name="y1">开始Y</param>
        /// <param name="x2">结束X</param>
        /// <param name="y2">结束Y</param>
        /// <returns>按照最小间隔读取的Byte地形数据</returns>
        public RasterStruct<byte> ReadRasterByte(int x1, int y1, int x2, int y2, int Xsize, int Ysize)
        {
            double diffx = x2 - x1;
            double diffy = y2 - y1;
            // The clip arithmetic matches the other variants; the differences are the empty-region
            // result and how the read is guarded.
            int xStart = 0;
            int yStart = 0;
            int xEnd = Xsize;
            int yEnd = Ysize;
            if (x1 < 0)
            {               
                    xStart = (int)(Xsize * ((0 - x1) / diffx));
                    x1 = 0;             
            }
            if (y1 < 0)
            {                
                    yStart = (int)(Ysize * ((0 - y1) / diffy));
                    y1 = 0;                
            }
            if (x2 >= dataConf.xSize)
            {                
                    xEnd = (int)(Xsize - Xsize * ((x2 - dataConf.xSize) / diffx));
                    x2 = dataConf.xSize - 1;              
            }
            if (y2 >= dataConf.ySize)
            {                
                    yEnd = (int)(Ysize - Ysize * ((y2 - dataConf.ySize) / diffy));
                    y2 = dataConf.ySize - 1;              
            }
            int datasizex = xEnd - xStart;
            int datasizey = yEnd - yStart;
            // Unlike the other variants, an off-raster region returns null rather than a zero
            // grid. Because this runs before the widening below, a zero extent also returns null,
            // so callers must check for null.
            if (datasizex <= 0 || datasizey <= 0)
                return null;
            if (datasizex == 0)
                datasizex = 1;
            if (datasizey == 0)
                datasizey = 1;
            // GDAL converts the band's native type to byte during the read.
            byte[] buf = new byte[datasizex * datasizey];
            if (x1 + (x2 - x1) > dataConf.xSize - 1 || y1 + (y2 - y1) > dataConf.ySize - 1)
            {
                try
                {
                    band.ReadRaster(x1, y1, dataConf.xSize - x1 - 2, dataConf.ySize - y1 - 2, buf, datasizex,
                      datasizey, 0, 0);
                }
                catch (Exception)
                {
                }

            }
            else
            {
                try
                {
                    // An exception from GDAL is swallowed, leaving buf as zeros, so the caller
                    // gets a zero-filled grid instead of an error.
                    band.ReadRaster(x1, y1, x2 - x1, y2 - y1, buf, datasizex,
                       datasizey, 0, 0);
                }
                catch (Exception)
                {
                }
            }

                // The same direct-return and padding steps as the other variants follow, now
                // applied to the byte buffer.
                if (datasizex == Xsize && datasizey == Ysize)
                {
                    return new RasterStruct<byte>(buf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, false, dataConf);
                }
                else
                {
                    byte[] newBuf = new byte[Xsize * Ysize];
                    for (int i = 0; i < Ysize; i++)
                    {
                        for (int j = 0; j < Xsize; j++)
                        {
                            if (j >= xStart && j < xEnd && i >= yStart && i < yEnd)
                            {
                                byte tmp = buf[(i - yStart) * datasizex + (j - xStart)];
                                newBuf[i * Xsize + j] = tmp;
                            }
                            else
                            {
                                newBuf[i * Xsize + j] = 0;
                            }
                        }
                    }
                    return new RasterStruct<byte>(newBuf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
                }            
        }
        #endregion
        #region 读取Double类型像素数据，支持跨图
        /// <summary>
        /// 读取double数据
        /// </summary>
        /// <param name="lat1">左上纬度</param>
        /// <param name="lon1">左上经度</param>
        /// <param name="lat2">右下纬度</param>
        /// <param name="lon2">右下经度</param>
        /// <param name="xSize">宽Pixel</param>
        /// <param name="ySize">高Pixel</param>
        /// <returns>Double像素数据</returns>
        public RasterStruct<double> ReadRasterDouble(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize)
        {
            int x1, y1;
            CoorToPixe(lat1, lon1, out x1, out y1, dataConf);
            int x2, y2;
            CoorToPixe(lat2, lon2, out x2, out y2, dataConf);
            // Same corner conversion as the other variants, with a double result.
            return ReadRasterDouble(x1, y1, x2, y2, xSize, ySize);
        }
        /// <summary>
        /// 根据开始X和结束X读取地形数据
        /// </summary>
        /// <param name="x1">开始X</param>
        /// <param name="y1">开始Y</param>
        /// <param name="x2">结束X</param>
        /// <param name="y2">结束Y</param>
        /// <returns>按照最小间隔读取的Double数据</returns>
        public RasterStruct<double> ReadRasterDouble(int x1, int y1, int x2, int y2, int Xsize, int Ysize)
        {
            // Same clip-and-pad steps as ReadRasterFloat, with a double buffer.
            double diffx = x2 - x1;
            double diffy = y2 - y1;
            int xStart = 0;
            int yStart = 0;
            int xEnd = Xsize;
            int yEnd = Ysize;
            if (x1 < 0)
            {
                    xStart = (int)(Xsize * ((0 - x1) / diffx));
                    x1 = 0;
            }
            if (y1 < 0)
            {               
                    yStart = (int)(Ysize * ((0 - y1) / diffy));
                    y1 = 0;             
            }
            if (x2 >= dataConf.xSize)
            {               
                    xEnd = (int)(Xsize - Xsize * ((x2 - dataConf.xSize) / diffx));
                    x2 = dataConf.xSize - 1;               
            }
            if (y2 >= dataConf.ySize)
            {               
                    yEnd = (int)(Ysize - Ysize * ((y2 - dataConf.ySize) / diffy));
                    y2 = dataConf.ySize - 1;               
            }
            int datasizex = xEnd - xStart;
            int datasizey = yEnd - yStart;
            if (datasizex == 0)
                datasizex = 1;
            if (datasizey == 0)
                datasizey = 1;
            if (datasizex <= 0 || datasizey <= 0)
                return new RasterStruct<double>(new double[Xsize * Ysize], Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
            double[] buf = new double[datasizex * datasizey];
            // GDAL converts the band's native type to double during the read.
            band.ReadRaster(x1, y1, x2 - x1, y2 - y1, buf, datasizex, datasizey, 0, 0);
                if (datasizex == Xsize && datasizey == Ysize)
                {
                    return new RasterStruct<double>(buf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, false, dataConf);
                }
                else
                {
                    // Padding cells are 0.0, so a zero in the result may be padding rather than
                    // data.
                    double[] newBuf = new double[Xsize * Ysize];
                    for (int i = 0; i < Ysize; i++)
                    {
                        for (int j = 0; j < Xsize; j++)
                        {
                            if (j >= xStart && j < xEnd && i >= yStart && i < yEnd)
                            {
                                double tmp = buf[(i - yStart) * datasizex + (j - xStart)];
                                newBuf[i * Xsize + j] = tmp;
                            }
                            else
                            {
                                newBuf[i * Xsize + j] = 0.0;
                            }
                        }
                    }
                    return new RasterStruct<double>(newBuf, Xsize, Ysize, xStart, yStart, xEnd, yEnd, true, dataConf);
                }          
        }
        #endregion
        #endregion
    }
}
