using System.Runtime.CompilerServices;

namespace LanriNex
{
	public static class StringResources
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetString(string msg)
		{
			// Always returns empty text; the key is ignored, including null.
			return "";
		}
	}
}
