namespace ValneBex.GisVer
{
    /// <summary>
    /// 图层/几何的类型，数值与 OGR 的 wkbGeometryType 相同（25D 为带高程）
    /// </summary>
    public enum GisType
    {
        点 = 1,
        线 = 2,
        面 = 3,
        点集 = 4,
        面集 = 6,
        点25D = -2147483647,
        线25D = -2147483646,
        面25D = -2147483645,
        点集25D = -2147483644,
        面集25D = -2147483642
    }

    /// <summary>
    /// 栏目（字段）类型，数值与 OGR 的 FieldType 相同
    /// </summary>
    public enum ZDType
    {
        整数 = 0,
        整数1 = 0,
        小数 = 2,
        浮点数 = 2,
        Double = 2,
        字符串 = 4,
        DoubleTime = 9
    }
}
