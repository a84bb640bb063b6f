/*
 * Holds a single static jagged array of short values, shared within the assembly through the
 * internal PyHash class.
 */
namespace NPinyin
{
	internal class PyHash
	{
		internal static short[][] hashes;
	}
}
