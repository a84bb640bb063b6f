using System;

namespace CoreSYS.IO
{
	/// <summary>
	/// 系统环境变量（GisVerOp 设 GDAL_DATA 等变量前先看是否已有）
	/// </summary>
	public static class SysEnv
	{
		/// <summary>按名称取环境变量，未设置时为空文本</summary>
		public static string GetSysEnvironmentByName(string name)
		{
			return Environment.GetEnvironmentVariable(name) ?? "";
		}
	}
}
