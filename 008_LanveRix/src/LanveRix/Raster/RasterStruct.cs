namespace LanveRix.Raster
{
    /// <summary>
    /// 栅格数据结构
    /// </summary>
    public class RasterStruct<T>
    {
        /// <summary>
        /// 显示图片数据
        /// </summary>
        public T[] dat;
        /// <summary>
        /// 顶部左边数据
        /// </summary>
        public T[] topLeftDat;
        /// <summary>
        /// 顶部右边数据
        /// </summary>
        public T[] topRightDat;
        /// <summary>
        /// 底部左边数据
        /// </summary>
        public T[] botLeftDat;
        /// <summary>
        /// 底部右边数据
        /// </summary>
        public T[] botRightDat;
        /// <summary>
        /// 数据的X方向的大小
        /// </summary>
        public int xSize;
        /// <summary>
        /// 数据的Y方向的大小
        /// </summary>
        public int ySize;
        /// <summary>
        /// 数据X方向的开始
        /// </summary>
        public int xStart;
        /// <summary>
        /// 数据Y方向的开始
        /// </summary>
        public int yStart;
        /// <summary>
        /// 数据X方向的结束
        /// </summary>
        public int xEnd;
        /// <summary>
        /// 数据Y方向的结束
        /// </summary>
        public int yEnd;
        /// <summary>
        /// 数据有没有空的像素
        /// </summary>
        public bool IsVoidPixels;
        /// <summary>
        /// 上方纬度
        /// </summary>
        public double lat1;
        /// <summary>
        /// 左方经度
        /// </summary>
        public double lon1;
        /// <summary>
        /// 下方纬度
        /// </summary>
        public double lat2;
        /// <summary>
        /// 右方经度
        /// </summary>
        public double lon2;
        /// <summary>
        /// 纬度方向的长度
        /// </summary>
        public double LatSize;
        /// <summary>
        /// 经度方向上的长度
        /// </summary>
        public double LonSize;
        /// <summary>
        /// 纬度上每个像素的长度
        /// </summary>
        public double LatPixel;
        /// <summary>
        /// 经度上每个像素的间隔
        /// </summary>
        public double LonPixel;

        public RasterStruct()
        {
        }
        /// <summary>
        /// 读取结果：dat 为 xSize×ySize 的显示数据，数据实际覆盖 xStart~xEnd、yStart~yEnd，
        /// 范围和像素间隔取自数据配置
        /// </summary>
        public RasterStruct(T[] dat, int xSize, int ySize, int xStart, int yStart, int xEnd, int yEnd, bool IsVoidPixels, DataConfig dataConf)
        {
            this.dat = dat;
            this.xSize = xSize;
            this.ySize = ySize;
            this.xStart = xStart;
            this.yStart = yStart;
            this.xEnd = xEnd;
            this.yEnd = yEnd;
            this.IsVoidPixels = IsVoidPixels;
            lat1 = dataConf.lat1;
            lon1 = dataConf.lon1;
            lat2 = dataConf.lat2;
            lon2 = dataConf.lon2;
            LatSize = lat2 - lat1;
            LonSize = lon2 - lon1;
            LatPixel = dataConf.latPixel;
            LonPixel = dataConf.LonPixel;
        }
    }
}
