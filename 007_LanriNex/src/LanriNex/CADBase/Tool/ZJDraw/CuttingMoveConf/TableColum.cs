using System.Runtime.CompilerServices;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf
{
	/// <summary>
	/// Plain data for one table column: a header text and a content text, both possibly null.
	/// </summary>
	public class TableColum
	{
		public string 表头文本;

		public string 内容文本;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static TableColum()
		{
			global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum.RunStaticInit();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableColum Copy()
		{
			// Shallow copy; strings are immutable, so the copy is fully independent of the source.
			global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum result = new global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum();
			result.表头文本 = this.表头文本;
			result.内容文本 = this.内容文本;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunStaticInit()
		{
		}
	}
}
