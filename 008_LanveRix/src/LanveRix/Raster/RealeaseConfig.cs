/*
 * Data holders describing a raster release. ReleaseConfig pairs a ReleaseTree, which holds the
 * source name, type codes, output path, pyramid list and lat/lon bounds, with a ReleaseMode
 * holding layers. ReleaseOutConfig records the published bounds, level counts and tiles.
 */
using System.Collections.Generic;

namespace LanveRix.Raster
{
    [System.Serializable]
    public class ReleaseConfig
    {
        public ReleaseConfig()
        { }
        public ReleaseConfig(ReleaseTree rt, ReleaseMode rm)
        {
            this.rt = rt;
            this.rm = rm;
        }
        public ReleaseTree rt;
        public ReleaseMode rm;
        public bool isRelease;
    }
    [System.Serializable]
    public class ReleaseTree
    {
        public ReleaseTree()
        {
            // Created here so callers can add pyramid entries right away without a null check.
            treePyramidList = new List<string>();
        }
        public string guid;
        public string name;
        /// <summary>
        /// 0DEM,1DSM,2BMP,3JPG
        /// </summary>
        public int imgType;
        /// <summary>
        /// 0,RGB 一级瓦片,1RGB 四级瓦片,2灰度 一级瓦片,3灰度 四级瓦片
        /// </summary>
        public int dataType;
        public string OutPath;
        public List<string> treePyramidList;
        public bool isRelease;
        public double maxLat1;
        public double maxLat2;
        public double maxLon1;
        public double maxLon2;
    }
    /// <summary>
    /// 发布模式中的一个图层
    /// </summary>
    [System.Serializable]
    public class ModeLayerStruct
    {
    }
    public class ReleaseMode
    {
        /// <summary>
        /// Not initialised, so it stays null until a caller assigns a list.
        /// </summary>
        public List<ModeLayerStruct> LayerList;
        public bool isRelease;
    }
    [System.Serializable]
    public class ReleaseOutConfig
    {
        public string guid;
        public string name;
        /// <summary>
        /// 0DEM,1DSM,2BMP,3JPG
        /// </summary>
        public int imgZipType;
        /// <summary>
        /// 0,RGB 一级瓦片,1RGB 四级瓦片,2灰度 一级瓦片,3灰度 四级瓦片
        /// </summary>
        public int imgDataType;
        public double maxLat1;
        public double maxLat2;
        public double maxLon1;
        public double maxLon2;
        public int levelCount;
        public int zerLevel;
        public double zerSize;
        /// <summary>
        /// Both lists start null; the code that builds the output configuration must assign them
        /// before adding entries.
        /// </summary>
        public List<zerXY> zerTileList;
        public List<DataLevel> DataList;
    }
    [System.Serializable]
    public class zerXY
    {
        public int x;
        public int y;
    }
}
