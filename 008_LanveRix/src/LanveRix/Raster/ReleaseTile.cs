/*
 * Serializable record pairing one tile with three index-aligned lists: inclusion flags, paths and
 * storage flags.
 */
using System;
using System.Collections.Generic;


namespace LanveRix.Raster
{
    /// <summary>
    /// 切片信息类,包括切片，切片路径，切片在不同客户端设定级别内存储，是否存储信息
    /// </summary>
    [Serializable]
    public class ReleaseTile
    {
        public TileStruct tile;     //VTP格式
        public List<bool> isInclude; //切片是否在客户端设定级别内存储
        public List<string> tilePath;         //切片路径
        public List<bool> isExistence; //切片是否存储
        public ReleaseTile()
        {

        }
        /// <summary>
        /// Fills each list with listP defaults (false, empty path, false) so one index lines up
        /// across all three; listP of zero or less leaves them empty.
        /// </summary>
        public ReleaseTile(int listP)
        {
            isInclude = new List<bool>();
            tilePath =new List<string>();
            isExistence = new List<bool>();
            for (int i = 0; i < listP; i++)
            {
                isInclude.Add(false);
                tilePath.Add("");
                isExistence.Add(false);
            }
        }
    }
}
