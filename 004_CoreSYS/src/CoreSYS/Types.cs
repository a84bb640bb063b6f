namespace CoreSYS
{
    /// <summary>
    /// 文件、目录的排序方式（OSEnvironment.GetFiles/GetDirectorys、SkyDirectory）。
    /// 名称排序与时间排序各有几个调用方所用的别名。
    /// </summary>
    public enum SortType
    {
        NameSort,
        TimeSrot,
        /// <summary>
        /// Aliases share NameSort's value, so they compare equal and a switch can hold only one
        /// case for them.
        /// </summary>
        Name = NameSort,
        NameAs = NameSort,
        Column1MinMax = NameSort,
        名称以大小写排序 = NameSort,
        /// <summary>
        /// Time and 修改时间 share TimeSrot's value in the same way.
        /// </summary>
        Time = TimeSrot,
        修改时间 = TimeSrot,
    }

    /// <summary>
    /// 舍入方式（RoundOp.Round/RoundText）。
    /// </summary>
    public enum RoundType
    {
        四舍五入,
        四舍五入进位,
        四舍六入,
        四舍六入进位,
        直接舍入,
    }

    /// <summary>
    /// 平差方式（RoundOp.Leveling）。
    /// </summary>
    public enum LeveType
    {
        无条件舍入,
        最大值平差,
        舍入差平差,
    }
}
