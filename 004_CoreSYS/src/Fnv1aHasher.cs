/*
 * Computes the 32-bit FNV-1a hash over a string's UTF-16 chars, returning 0 for null.
 */
using System.Security.Cryptography;

internal sealed class Fnv1aHasher
{
  internal static uint ComputeStringHash(string s)
  {
    uint hash = 0;
    bool notNull = s != null;
    if (notNull)
    {
      hash = 2166136261u;
      int index = 0;
      while (index < s.Length)
      {
        // XOR comes before multiply, and uint arithmetic wraps modulo 2^32.
        hash = ((uint)s[index] ^ hash) * 16777619u;
        index++;
      }
    }
    return hash;
  }
}
