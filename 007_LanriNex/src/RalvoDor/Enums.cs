/*
 * Declares three enums; 字段类型 skips numbers, using 0, 2, 4 and 9.
 */
namespace RalvoDor
{
	public enum 字段类型
	{
		整型 = 0,
		小数型 = 2,
		文本型 = 4,
		时间型 = 9
	}

	public enum 打开方式
	{
		普通模式 = 0,
		追加模式 = 1
	}

	public enum 矢量类型
	{
		未知或空数据 = 0,
		点 = 1,
		线 = 2,
		面 = 3
	}
}
