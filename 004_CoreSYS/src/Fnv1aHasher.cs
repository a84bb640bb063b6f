using System.Security.Cryptography;

internal sealed class Fnv1aHasher
{
  internal static uint ComputeStringHash(string s)
  {
    uint num = 0;
    // Null hashes to 0, while an empty string hashes to the offset basis 2166136261.
    bool flag = s != null;
    if (flag)
    {
      num = 2166136261u;
      int num2 = 0;
      while (num2 < s.Length)
      {
        // Hashes whole UTF-16 code units, not bytes, and the multiply wraps modulo 2^32.
        num = ((uint)s[num2] ^ num) * 16777619u;
        num2++;
      }
    }
    return num;
  }
}
