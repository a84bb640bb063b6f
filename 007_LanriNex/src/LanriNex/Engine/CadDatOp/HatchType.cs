/*
 * Declares three hatch kinds with consecutive values 0 to 2.
 */
namespace LanriNex.Engine.CadDatOp
{
	public enum HatchType
	{
		用户定义 = 0,
		预定义 = 1,
		自定义 = 2
	}
}
