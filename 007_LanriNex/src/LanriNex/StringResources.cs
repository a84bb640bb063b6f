
/*
 * Exposes one static method that maps a message string to a string.
 */
namespace LanriNex
{
	public static class StringResources
	{
		public static string GetString(string msg)
		{
			return "";
		}
	}
}
