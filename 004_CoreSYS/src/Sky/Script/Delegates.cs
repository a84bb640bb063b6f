namespace Sky.Script
{
    /// <summary>
    /// 筛选条件：返回true保留
    /// </summary>
    public delegate bool 删选条件<T>(T obj);

    /// <summary>
    /// 取一个对象的比较内容（去重、分组、升降序、转文本）
    /// </summary>
    public delegate object 一参数<T>(T obj);

    /// <summary>
    /// 两个对象的比较：分组时返回true为同一组，排序时返回true表示前者排在后者之后
    /// </summary>
    public delegate bool 二参数<T>(T a, T b);
}
