/*
 * Declares serializable enums for sort order, boolean joining and comparison operators.
 */
namespace SkyScript
{
	[global::System.Serializable]
	public enum SotyType
	{
		不排序 = 0,
		升序 = 1,
		降序 = 2
	}

	[global::System.Serializable]
	public enum boolType
	{
		无 = 0,
		并且 = 1,
		或者 = 2
	}

	[global::System.Serializable]
	public enum opChar
	{
		/// <summary>
		/// 无效 is -1, so default(opChar) is 小于, not 无效.
		/// </summary>
		无效 = -1,
		小于 = 0,
		大于 = 1,
		等于 = 2,
		不等于 = 3,
		包含 = 4,
		不包含 = 5,
		开头包含 = 6,
		结尾包含 = 8,
		字符长度等于 = 9,
		字符长度大于 = 10,
		字符长度小于 = 11,
		是汉字 = 1012,
		是字母 = 1013,
		是一代身份证 = 1014,
		是二代身份证 = 1015,
		是整数 = 1016,
		是小数 = 1017,
		是奇数 = 1018,
		是偶数 = 1019,
		是质数 = 1020
	}
}
