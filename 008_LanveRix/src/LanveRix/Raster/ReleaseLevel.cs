/*
 * Serializable holder for one level's tile array, which starts null until assigned.
 */
using System;

namespace LanveRix.Raster
{
    /// <summary>
    /// 级别包含的切片列表，可序列化
    /// </summary>
    [Serializable]
    public class ReleaseLevel
    {
        public ReleaseTile[] tileList;  //切片列表
        public ReleaseLevel()
        {

        }


}
}
