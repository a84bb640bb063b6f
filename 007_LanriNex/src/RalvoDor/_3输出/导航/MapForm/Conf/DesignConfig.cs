namespace RalvoDor._3输出.导航.MapForm.Conf
{
	/// <summary>
	/// Plain mutable fields with no validation; 格数 is computed on each read from 行数 and 列数, e.g. 3
	/// rows by 4 columns gives 12.
	/// </summary>
	public class DesignConfig
	{
		/// <summary>
		/// 行数
		/// </summary>
		public int 行数;

		/// <summary>
		/// 列数
		/// </summary>
		public int 列数;

		/// <summary>
		/// 格数
		/// </summary>
		public int 格数 => 行数 * 列数;

		/// <summary>
		/// 使用模板子图框排版
		/// </summary>
		public bool 使用模板子图框排版;

		/// <summary>
		/// 启用自适应排版
		/// </summary>
		public bool 启用自适应排版;

		/// <summary>
		/// 排版列数
		/// </summary>
		public int 排版列数;

		/// <summary>
		/// 横向间隔
		/// </summary>
		public double 横向间隔;

		/// <summary>
		/// 纵向间隔
		/// </summary>
		public double 纵向间隔;
	}
}
