namespace Sky.Script
{
    /// <summary>
    /// 筛选条件：返回 true 的项目留下
    /// </summary>
    public delegate bool 删选条件<T>(T t);
    /// <summary>
    /// 一个参数的函数：返回项目的比较内容
    /// </summary>
    public delegate object 一参数<T>(T t);
    /// <summary>
    /// 两个参数的函数：分组时是否同组，排序时前者是否排在后者之后
    /// </summary>
    public delegate bool 二参数<T>(T a, T b);
}
