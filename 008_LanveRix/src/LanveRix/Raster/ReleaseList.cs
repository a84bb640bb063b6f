using System;

namespace LanveRix.Raster
{
    /// <summary>
    /// 要发布级别包含切片列表
    /// </summary>
    [Serializable]
    public class ReleaseList
    {
        /// <summary>
        /// One entry per level to publish; null until assigned, so check before iterating.
        /// </summary>
        public ReleaseLevel[] level;  //级别列表可序列化


}
}
