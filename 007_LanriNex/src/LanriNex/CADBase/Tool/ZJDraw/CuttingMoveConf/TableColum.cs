
/*
 * Holds the header and content strings for one table column, and can produce an independent
 * duplicate of itself.
 */
namespace LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf
{
	public class TableColum
	{
		public string 表头文本;

		public string 内容文本;

		static TableColum()
		{
			global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum.RunStaticInit();
		}

		/// <summary>
		/// The fields are strings and strings are immutable, so a field-by-field copy fully
		/// separates the duplicate from this instance.
		/// </summary>
		public TableColum Copy()
		{
			global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum result = new global::LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf.TableColum();
			result.表头文本 = this.表头文本;
			result.内容文本 = this.内容文本;
			return result;
		}

		internal static void RunStaticInit()
		{
		}
	}
}
