/*
 * Wraps a GDAL raster dataset opened read-only. The constructor reads the geotransform into a
 * DataConfig extent and wraps each band in a RasterOperate built with that config. The
 * ReadRasterBitmap and ReadRasterDEM overloads narrow step by step from a TileStruct, to a
 * coordinate window, to a pixel window; then they read bands through RasterOperate and return a
 * Bitmap inside a TileDat. GetTileList lays a global grid over the extent and keeps the cells that
 * touch it, using the top-first convention lat1 < lat2 and lon1 > lon2 that a north-up transform
 * gives. Dispose releases the band handles first and the dataset last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanveRix.Raster
{
    /// <summary>
    /// 栅格数据集操作 核心类（支持多波段、高程数据地形显示、瓦片化读取）
    /// </summary>
    public class DatasetOperate
    {
        /// <summary>
        /// Stays null if Gdal.Open throws, and also with the extent-only constructor; Dispose
        /// checks for that.
        /// </summary>
        private OSGeo.GDAL.Dataset dataSet;                // 栅格数据集
        /// <summary>
        /// Passed to every RasterOperate and to CoorToPixe, so pixel and coordinate conversions all
        /// depend on the extent set here.
        /// </summary>
        public DataConfig dataConf;                        // 栅格数据配置（范围/尺寸信息）
        public string Error;                               // 操作报错信息（用于排查问题）
        /// <summary>
        /// Index 0 holds GDAL band 1, because GDAL band numbers start at 1.
        /// </summary>
        public List<RasterOperate> RasterList;             // 栅格波段集合（含颜色波段、高程波段）
        private bool isLoaded;
        private string filePath;
        /// <summary>
        /// 打开栅格文件：范围、分辨率、大小和各波段；打不开时 Error 为原因
        /// </summary>
        /// <param name="filePath">栅格文件</param>
        /// <param name="latOffset">范围横向的平移量</param>
        /// <param name="lonOffset">范围纵向的平移量</param>
        public DatasetOperate(string filePath, double latOffset, double lonOffset)
        {
            this.filePath = filePath;
            Error = "";
            RasterList = new List<RasterOperate>();
            dataConf = new DataConfig();
            // Drivers must be registered before Gdal.Open, otherwise no format driver is available
            // to read the file.
            RegDat();
            try
            {
                dataSet = OSGeo.GDAL.Gdal.Open(filePath, OSGeo.GDAL.Access.GA_ReadOnly);
            }
            catch (Exception ex)
            {
                // Returning here leaves RasterList empty and isLoaded false, so the ReadRaster
                // methods later return null instead of drawing.
                Error = ex.Message;
                return;
            }
            // 仿射参数：0 左上角横坐标，1 像素宽，3 左上角纵坐标，5 像素高（向下为负）
            double[] gt = new double[6];
            dataSet.GetGeoTransform(gt);
            dataConf.xSize = dataSet.RasterXSize;
            dataConf.ySize = dataSet.RasterYSize;
            // The fields keep the names as given: latPixel is the pixel width along the first
            // axis, and LonPixel is the signed pixel height.
            dataConf.latPixel = gt[1];
            dataConf.LonPixel = gt[5];
            // The offsets shift only the origin; the far corner below is derived from it, so the
            // whole extent moves by the same amount.
            dataConf.lat1 = gt[0] + latOffset;
            dataConf.lon1 = gt[3] + lonOffset;
            // Example: gt[0]=100, gt[1]=0.01, xSize=2000 gives lat2=120; gt[3]=40, gt[5]=-0.01,
            // ySize=1000 gives lon2=30, so lon1 (40) is above lon2.
            dataConf.lat2 = dataConf.lat1 + gt[1] * dataConf.xSize;
            dataConf.lon2 = dataConf.lon1 + gt[5] * dataConf.ySize;
            dataConf.BandNum = dataSet.RasterCount;
            dataConf.FileList = new string[] { filePath };
            dataConf.projection = dataSet.GetProjectionRef();
            for (int i = 1; i <= dataSet.RasterCount; i++)
            {
                RasterList.Add(new RasterOperate(dataSet.GetRasterBand(i), dataConf));
            }
            isLoaded = true;
        }
        /// <summary>
        /// 只有范围、没有数据的数据集（用于划分瓦片）
        /// </summary>
        public DatasetOperate(double lat1, double lon1, double lat2, double lon2)
        {
            Error = "";
            RasterList = new List<RasterOperate>();
            // No dataset and no bands are created, so every ReadRaster call returns null. Only the
            // tile methods work, and they expect lon1 to be the upper bound.
            dataConf = new DataConfig { lat1 = lat1, lon1 = lon1, lat2 = lat2, lon2 = lon2 };
        }
        public static void RegDat()
        {
            // Called on every file-opening construction; it is also public static, so callers can
            // register before other GDAL use.
            LanveRix.GdalReg.RegAll();                // 注册GDAL驱动（读取栅格数据前必执行）
        }
        public void Dispose()
        {
            if (RasterList != null)
            {
                // 释放所有波段资源（避免内存泄漏）
                foreach (RasterOperate rst in RasterList)
                {
                    // Bands are released before the dataset that owns them.
                    rst.band.Dispose();
                }
            }
            // 同样释放栅格数据集
            if (dataSet != null)
            {
                dataSet.Dispose();
            }
        }
        /// <summary>
        /// 获取基于控件分辨率的最佳绘制实际尺寸
        /// </summary>
        /// <param name="Width">控件宽度</param>
        /// <param name="Height">控件高度</param>
        /// <returns>绘制尺寸</returns>
        public System.Drawing.Size GetDrawSize(int Width, int Height)
        {
            int width = Width;
            int height = Height;
            double rt = 0.0;
            // 栅格比例尺较宽 根据长度计算宽度
            if (dataConf.xSize > dataConf.ySize)
            {
                rt = (double)dataConf.ySize / (double)dataConf.xSize;
                height = (int)(width * rt);
            }
            // 栅格比例尺较长 根据宽度计算长度
            else
            {
                rt = (double)dataConf.xSize / (double)dataConf.ySize;
                width = (int)(height * rt);
            }
            return new System.Drawing.Size(width, height);
        }
        /// <summary>
        /// 获取基于控件分辨率的最佳绘制实际尺寸
        /// </summary>
        /// <param name="Width">控件宽度</param>
        /// <param name="Height">控件高度</param>
        /// <returns>绘制尺寸</returns>
        public System.Drawing.SizeF GetDrawSizeF(int Width, int Height)
        {
            // The values are already truncated to whole pixels, so the SizeF carries no fractional
            // part.
            System.Drawing.Size size = GetDrawSize(Width, Height);
            return new System.Drawing.SizeF(size.Width, size.Height);
        }
        /// <summary>
        /// 按比例显示栅格图像 GDAL数据类型强制为byte
        /// </summary>
        /// <param name="tileStruct">瓦片</param>
        /// <returns>结果</returns>
        public TileDat ReadRasterBitmap(TileStruct tileStruct)
        {
            // The short overloads default to grayscale, drawing only the first band.
            return ReadRasterBitmap(tileStruct, true);
        }
        public TileDat ReadRasterBitmap(TileStruct tileStruct, bool isGrayscale)
        {
            return ReadRasterBitmap(tileStruct.lat1, tileStruct.lon1, tileStruct.lat2, tileStruct.lon2, tileStruct.PixeSize, tileStruct.PixeSize, isGrayscale);
        }
        public TileDat ReadRasterBitmap(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize)
        {
            return ReadRasterBitmap(lat1, lon1, lat2, lon2, xSize, ySize, true);
        }
        public TileDat ReadRasterBitmap(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize, bool isGrayscale)
        {
            int x1, y1, x2, y2;
            // Both corners are converted with dataConf. The first corner gives the pixel start and
            // the second gives the pixel end of the window that is resampled to xSize by ySize.
            RasterOperate.CoorToPixe(lat1, lon1, out x1, out y1, dataConf);
            RasterOperate.CoorToPixe(lat2, lon2, out x2, out y2, dataConf);
            return ReadRasterBitmap(x1, y1, x2, y2, xSize, ySize, isGrayscale);
        }
        public TileDat ReadRasterBitmap(int x1, int y1, int x2, int y2, int xSize, int ySize)
        {
            return ReadRasterBitmap(x1, y1, x2, y2, xSize, ySize, true);
        }
        public TileDat ReadRasterBitmap(int x1, int y1, int x2, int y2, int xSize, int ySize, bool isGrayscale)
        {
            RasterStruct<byte> Red = null;
            RasterStruct<byte> Green = null;
            RasterStruct<byte> Blue = null;
            Bitmap Image;
            // An empty band list comes from a failed open or from the extent-only constructor.
            if (RasterList.Count == 0) return null;
            // 读取波段信息
            if (RasterList.Count > 0)
            {
                // A failed band read aborts the whole tile, so a caller gets null rather than a
                // partly coloured image.
                Red = RasterList[0].ReadRasterByte(x1, y1, x2, y2, xSize, ySize);
                if (Red == null) return null;
            }
            Blue = null;
            // In grayscale mode Green and Blue stay null, and they are passed on as null in the
            // TileDat.
            if (isGrayscale == false)
            {
                if (RasterList.Count > 1)
                {
                    Green = RasterList[1].ReadRasterByte(x1, y1, x2, y2, xSize, ySize);
                    if (Green == null) return null;
                }
                if (RasterList.Count > 2)
                {
                    Blue = RasterList[2].ReadRasterByte(x1, y1, x2, y2, xSize, ySize);
                    if (Blue == null) return null;
                }
            }
            // An alpha channel is needed so that no-data pixels can be made fully transparent.
            Image = new Bitmap(xSize, ySize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // 转换颜色
            int y, x, i;
            for (y = 0; y < ySize; y++)
            {
                for (x = 0; x < xSize; x++)
                {
                    // The band buffers are row-major with xSize per row; for example xSize=256,
                    // x=3, y=2 gives i=515.
                    i = y * xSize + x;
                    // One or two bands, or grayscale mode, draw band 0 as grey. A value of 0 becomes
                    // fully transparent, so it acts as no-data.
                    if (RasterList.Count < 3 || isGrayscale)
                    {
                        if (Red.dat[i] == 0)
                        {
                            Image.SetPixel(x, y, Color.FromArgb(0, 0, 0, 0));
                        }
                        else
                        {
                            Image.SetPixel(x, y, Color.FromArgb(255, Red.dat[i], Red.dat[i], Red.dat[i]));
                        }
                        continue;
                    }
                    // For three bands or more, the first three give the colour, and a pixel is
                    // transparent only when all three channels are 0.
                    if (RasterList.Count >= 3 && !isGrayscale)
                    {
                        if (Red.dat[i] == 0 && Green.dat[i] == 0 && Blue.dat[i] == 0)
                        {
                            Image.SetPixel(x, y, Color.FromArgb(0, 0, 0, 0));
                        }
                        else
                        {
                            Image.SetPixel(x, y, Color.FromArgb(255, Red.dat[i], Green.dat[i], Blue.dat[i]));
                        }
                        continue;
                    }
                }
            }
            // The raw byte bands travel with the image so callers can use pixel values without
            // reading again.
            return new TileDat(Image, Red, Green, Blue);
        }
        /// <summary>
        /// 获取高程像素
        /// </summary>
        public TileDat ReadRasterDEM(TileStruct tileStruct)
        {
            return ReadRasterDEM(tileStruct.lat1, tileStruct.lon1, tileStruct.lat2, tileStruct.lon2, tileStruct.PixeSize, tileStruct.PixeSize);
        }
        public TileDat ReadRasterDEM(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize)
        {
            int x1, y1, x2, y2;
            RasterOperate.CoorToPixe(lat1, lon1, out x1, out y1, dataConf);
            RasterOperate.CoorToPixe(lat2, lon2, out x2, out y2, dataConf);
            return ReadRasterDEM(x1, y1, x2, y2, xSize, ySize);
        }
        public unsafe TileDat ReadRasterDEM(int x1, int y1, int x2, int y2, int xSize, int ySize)
        {
            if (RasterList.Count < 1) return null;
            // 读取数据
            RasterStruct<float> Rst = RasterList[0].ReadRasterFloat(x1, y1, x2, y2, xSize, ySize);
            // Called after the read and before any GetHillShadingColor call in the loop below.
            RasterList[0].InitMaxMin();
            // 图像
            Bitmap Image = new Bitmap(xSize, ySize);
            // 图像数据
            System.Drawing.Imaging.BitmapData Data = Image.LockBits(new System.Drawing.Rectangle(0, 0, Image.Width, Image.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            //指向第一个像素的指针
            byte* first = (byte*)(void*)Data.Scan0;
            // 循环遍历每一个像素。
            Color color;
            for (int i = 0; i < Data.Height; i++)
            {
                for (int j = 0; j < Data.Width; j++) // 图片数据中的每一个像素 默认为3
                {
                    // Data.Width equals xSize, so this index matches the row-major float buffer.
                    color = RasterList[0].GetHillShadingColor(Rst.dat[i * Data.Width + j]);
                    *first = color.B;
                    ++first;
                    *first = color.G;
                    ++first;
                    *first = color.R;
                    ++first;
                }
                // Rows are padded to a multiple of four bytes. Example: width 3 uses 9 bytes but
                // Stride is 12, so 3 padding bytes are skipped.
                first += Data.Stride - Data.Width * 3;
            }
            // The pixel writes are committed only on unlock; until then the bitmap cannot be used.
            Image.UnlockBits(Data);
            return new TileDat(Image, Rst);
        }
        /// <summary>
        /// 拆分全球瓦片列表
        /// </summary>
        /// <param name="coorSize">坐标大小</param>
        /// <param name="pixeSize">像素大小</param>
        public List<TileStruct> GetTileList(double coorSize, int pixeSize)
        {
            List<TileStruct> lst = new List<TileStruct>();
            int latsr, latend, lonsr, lonend;
            // Gives a range of grid indices that covers the extent generously; TileInside filters
            // out cells that do not touch it.
            TileGlobalEx(coorSize, out latsr, out latend, out lonsr, out lonend);
            bool isFull;
            for (int j = lonsr; j <= lonend; j++)
            {
                for (int i = latsr; i <= latend; i++)
                {
                    // Cell i starts at i*coorSize-180 on the first axis and cell j at
                    // j*coorSize-90 on the second; for example, coorSize 10 and i=28 give
                    // lat1=100.
                    double lat1 = i * coorSize - 180.0;
                    double lon1 = j * coorSize - 90.0;
                    double lat2 = lat1 + coorSize;
                    double lon2 = lon1 + coorSize;
                    if (TileInside(lat1, lon1, lat2, lon2, out isFull))
                    {
                        // The cell's upper lon2 goes in the second slot and its lower lon1 in the
                        // fourth, matching the top-first order of dataConf.
                        lst.Add(new TileStruct(j, i, coorSize, pixeSize, lat1, lon2, lat2, lon1, isFull));
                    }
                }
            }
            return lst;
        }
        /// <summary>
        /// 获取瓦片列表
        /// </summary>
        /// <param name="zerSize">根分片大小度</param>
        /// <param name="Level">分片的级别 0级是根分片大小</param>
        /// <param name="pixeSize">分片的像素大小 256 512</param>
        /// <returns>瓦片列表</returns>
        public List<TileStruct> GetTileList(double zerSize, int Level, int pixeSize)
        {
            double coorSize = zerSize;
            for (int i = 0; i < Level; i++)
            {
                // Each level halves the cell size; for example zerSize 90 at Level 2 gives 22.5.
                coorSize = coorSize * 0.5;
            }
            return this.GetTileList(coorSize, pixeSize);
        }
        /// <summary>
        /// 判断瓦片和地图范围的关系
        /// </summary>
        private bool TileInside(double lat1, double lon1, double lat2, double lon2, out bool IsFull)
        {
            bool p1, p2, p3, p4;
            // The four corners of the cell are tested against the raster extent; comparisons are
            // strict, so a corner exactly on an edge counts as outside.
            p1 = TileInsidePoint(lat1, lon1);
            p2 = TileInsidePoint(lat2, lon1);
            p3 = TileInsidePoint(lat2, lon2);
            p4 = TileInsidePoint(lat1, lon2);
            // A cell counts as full only when all four corners lie strictly inside the raster.
            IsFull = p1 && p2 && p3 && p4 ? true : false;
            if (IsFull)
            {
                return true;
            }
            if (p1 || p2 || p3 || p4)
            {
                return true;
            }
            // 如果四点都不在栅格范围内,进行多一步判断
            if (TileIntersect(lat1, lon1, lat2, lon2, dataConf.lat1, dataConf.lon1)
                || TileIntersect(lat1, lon1, lat2, lon2, dataConf.lat2, dataConf.lon2)
                || TileIntersect(lat1, lon1, lat2, lon2, dataConf.lat1, dataConf.lon2)
                || TileIntersect(lat1, lon1, lat2, lon2, dataConf.lat2, dataConf.lon1))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断是否相交
        /// </summary>
        private bool TileIntersect(double lat1, double lon1, double lat2, double lon2, double lat3, double lon3)
        {
            // The cell bounds are ordered low to high on both axes here (lat1<lat2, lon1<lon2), as
            // GetTileList builds them.
            if (lat3 <= lat1) return false;
            if (lat3 >= lat2) return false;
            if (lon3 <= lon1) return false;
            if (lon3 >= lon2) return false;
            return true;
        }
        /// <summary>
        /// 判断点是否在栅格范围内
        /// </summary>
        private bool TileInsidePoint(double lat, double lon)
        {
            // The lon tests are reversed compared with the lat tests because the raster stores the
            // upper bound in lon1 and the lower in lon2.
            if (lat <= dataConf.lat1) return false;
            if (lat >= dataConf.lat2) return false;
            if (lon <= dataConf.lon2) return false;
            if (lon >= dataConf.lon1) return false;
            return true;
        }
        /// <summary>
        /// 划分瓦片包含的个数
        /// </summary>
        /// <param name="coorSize">分片的坐标大小</param>
        /// <param name="latsr">开始的lat</param>
        /// <param name="latend">结束lat</param>
        /// <param name="lonsr">开始lon</param>
        /// <param name="lonend">结束lon</param>
        private void TileGlobalEx(double coorSize, out int latsr, out int latend, out int lonsr, out int lonend)
        {
            // 纬度坐标从西到东-180~180度
            latsr = (int)((dataConf.lat1 + 180.0) / coorSize);
            // Truncation plus 1 makes sure the cell holding the far edge is included. Example:
            // lat1=100, lat2=120, coorSize=10 gives indices 28 to 31; the loops include both ends.
            latend = (int)((dataConf.lat2 + 180.0) / coorSize + 1.0);
            // 经度坐标从南到北-90~90度
            lonsr = (int)((dataConf.lon2 + 90.0) / coorSize);
            // Here lon2 is the lower raster edge and lon1 the upper, so the range runs from south
            // to north.
            lonend = (int)((dataConf.lon1 + 90.0) / coorSize + 1.0);
        }
    }

    /// <summary>
    /// 颜色模型 存储颜色分量及对应的栅格值上限
    /// </summary>
    public struct ModelColor
    {
        /// <summary>
        /// Components are plain ints with no range check, so values are stored as given.
        /// </summary>
        public int A;
        public int R;
        public int G;
        public int B;
        public float Max; // 栅格最大点
        public ModelColor(int a, int r, int g, int b, float max)
        {
            A = a;
            R = r;
            G = g;
            B = b;
            Max = max;
        }
    }
}
