using System;

namespace LanveRix.Raster
{
    /// <summary>
    /// 地形（DEM）数据操作：晕渲图和分成四块的高程格网
    /// </summary>
    public class TerrainOperate : IDisposable
    {
        public DatasetOperate Dop;

        public TerrainOperate(DatasetOperate Dop)
        {
            this.Dop = Dop;
        }
        /// <summary>
        /// 瓦片范围的地形晕渲图
        /// </summary>
        public TileDat ReadRasterDEM(TileStruct tileStruct)
        {
            return Dop.ReadRasterDEM(tileStruct);
        }
        public TileDat ReadRasterDEM(double lat1, double lon1, double lat2, double lon2, int xSize, int ySize)
        {
            return Dop.ReadRasterDEM(lat1, lon1, lat2, lon2, xSize, ySize);
        }
        /// <summary>
        /// 瓦片范围的地形：晕渲图，以及按四分之一瓦片分开的高程格网（每点 x,y,z 三个数，
        /// 四块共用中间的行和列，PixeSize 为 41 时每块 21×21）
        /// </summary>
        public TileDat ReadRasterDEM4m(TileStruct ts)
        {
            TileDat dat = Dop.ReadRasterDEM(ts);
            // Without a DEM the four quarters are left unset.
            if (dat == null || dat.Dem == null) return dat;
            RasterStruct<float> dem = dat.Dem;
            int n = ts.PixeSize;
            // With n = 41, h = 20. The top-left block takes rows and columns 0 to 20, and the
            // others start at 20. Each block is 21 wide, and they share row and column 20.
            int h = (n - 1) / 2;
            dem.topLeftDat = Quarter(dem.dat, ts, n, 0, 0, h + 1);
            dem.topRightDat = Quarter(dem.dat, ts, n, 0, h, n - h);
            dem.botLeftDat = Quarter(dem.dat, ts, n, h, 0, n - h);
            dem.botRightDat = Quarter(dem.dat, ts, n, h, h, n - h);
            return dat;
        }

        static float[] Quarter(float[] z, TileStruct ts, int n, int row0, int col0, int size)
        {
            float[] q = new float[size * size * 3];
            int k = 0;
            for (int r = 0; r < size; r++)
            {
                for (int c = 0; c < size; c++)
                {
                    int row = Math.Min(row0 + r, n - 1), col = Math.Min(col0 + c, n - 1);
                    // This needs n of at least 2. The first value runs from lat1 to lat2 across
                    // the columns; the second runs from lon1 to lon2 down the rows.
                    q[k++] = (float)(ts.lat1 + (ts.lat2 - ts.lat1) * col / (n - 1));
                    q[k++] = (float)(ts.lon1 + (ts.lon2 - ts.lon1) * row / (n - 1));
                    q[k++] = z[row * n + col];
                }
            }
            return q;
        }

        public void Dispose()
        {
            // The DatasetOperate passed to the constructor is disposed along with this object.
            if (Dop != null) Dop.Dispose();
        }
    }
}
