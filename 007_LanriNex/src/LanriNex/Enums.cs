/*
 * Declares five enums for anchors, CAD colours, placement targets, target kinds and shape roles,
 * all with explicit integer values.
 */
namespace LanriNex
{
	public enum AnchorDat
	{
		左上 = 0,
		左下 = 1,
		右上 = 2,
		右下 = 3,
		居中 = 4,
		上中 = 5,
		下中 = 6,
		左中 = 7,
		右中 = 8
	}

	public enum CADColor
	{
		/// <summary>
		/// 随图层 is listed first but holds 256, outside the 0 to 9 range of the other members.
		/// </summary>
		随图层 = 256,
		byBlock = 0,
		红 = 1,
		黄 = 2,
		绿 = 3,
		青 = 4,
		蓝 = 5,
		紫 = 6,
		白 = 7,
		深灰 = 8,
		灰 = 9
	}

	public enum Targeting
	{
		实际位置 = 0,
		质心点 = 1,
		居中 = 2,
		左上角 = 3,
		右上角 = 4,
		左下角 = 5,
		右下角 = 6,
		上中 = 7,
		下中 = 8,
		左中 = 9,
		右中 = 10
	}

	public enum TargetingType
	{
		图框 = 0,
		裁剪区域 = 1,
		图形 = 2
	}

	public enum curType
	{
		主图形 = 1,
		邻宗 = 2,
		内部 = 3,
		外部 = 4,
		外部隶属 = 5
	}
}
