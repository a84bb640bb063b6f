/*
 * Declares four enums for vertical and horizontal alignment, border line style and palette colour,
 * each with explicit integer values. Members are listed in display order rather than numeric
 * order, so a cast depends on the written value, not the position.
 */
namespace Sky.Script
{
	public enum 垂直
	{
		居中 = 1,
		靠下 = 2,
		靠上 = 3,
		两端对齐 = 4,
		分散对齐 = 5
	}

	public enum 样式
	{
		无边框 = 0,
		实线_极细 = 7,
		实线_细 = 1,
		实线_粗 = 2,
		实线_极粗 = 5,
		虚线_极细 = 4,
		虚线_细 = 3,
		虚线_极粗 = 8,
		双线 = 6,
		点划线_极细 = 9,
		点划线_细 = 11,
		点划线_粗 = 10,
		点划线_极粗 = 12,
		倾斜点划线 = 13
	}

	public enum 水平
	{
		常规 = 0,
		靠左 = 1,
		居中 = 2,
		靠右 = 3,
		填充 = 4,
		两端对齐 = 5,
		跨列居中 = 6,
		分散对齐 = 7
	}

	public enum 颜色
	{
		/// <summary>
		/// No member holds 0, so default(颜色) names no colour.
		/// </summary>
		黑色 = 8,
		白色 = 9,
		红色 = 10,
		蓝色 = 12,
		黄色 = 13,
		绿色 = 17,
		亮绿 = 11,
		灰25 = 22,
		灰40 = 55,
		灰50 = 23,
		灰80 = 63,
		粉红 = 14,
		蓝绿色 = 15,
		暗红 = 16,
		鲜蓝 = 18,
		暗黄 = 19,
		紫罗兰 = 20,
		水鸭蓝 = 21,
		车菊蓝 = 24,
		褐红色 = 25,
		柠黄色 = 26,
		兰花色 = 28,
		珊瑚色 = 29,
		皇家蓝 = 30,
		浅蓝色 = 31,
		天空蓝 = 40,
		绿松石 = 41,
		浅绿色 = 42,
		淡黄色 = 43,
		淡蓝色 = 44,
		玫红 = 45,
		薰衣草 = 46,
		棕褐色 = 47,
		亮蓝色 = 48,
		水绿色 = 49,
		石灰 = 50,
		金 = 51,
		浅橙 = 52,
		橙色 = 53,
		蓝灰 = 54,
		深蓝绿 = 56,
		海绿 = 57,
		深绿 = 58,
		橄榄绿 = 59,
		/// <summary>
		/// 棕 takes palette index 60, between 橄榄绿 and 梅色.
		/// </summary>
		棕 = 60,
		梅色 = 61,
		靛蓝 = 62,
		自动 = 64
	}
}
