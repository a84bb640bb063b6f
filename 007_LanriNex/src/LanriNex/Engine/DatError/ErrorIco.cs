/*
 * Declares six icon kinds whose values are explicit and non-consecutive.
 */
namespace LanriNex.Engine.DatError
{
	public enum ErrorIco
	{
		默认 = 0,
		目录 = 12,
		项目集 = 10,
		警告 = 3,
		错误 = 6,
		正确 = 7
	}
}
