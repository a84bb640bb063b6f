// Stand-in for Simplicit LZO (Simplicit.Net.Lzo), not its code: a small LZ77 compressor of its own
// with the two calls the project makes (Codec.PayloadCodec). Its output is read back by Decompress
// only; it is not the LZO1X byte format.
// Format: 4 bytes original length, then tokens: a byte t < 0x80 is a run of t+1 literal bytes that
// follow; t >= 0x80 is a match of (t & 0x7F) + 3 bytes at the distance in the next two bytes.
using System;
using System.Collections.Generic;

namespace Simplicit.Net.Lzo
{
    public class LZOCompressor
    {
        const int MinMatch = 3, MaxMatch = 0x7F + MinMatch, MaxDist = 0xFFFF, MaxLit = 0x80;

        public byte[] Compress(byte[] src)
        {
            var o = new List<byte>(src.Length / 2 + 8);
            o.AddRange(BitConverter.GetBytes(src.Length));
            var last = new Dictionary<int, int>();
            int i = 0, lit = 0;
            while (i < src.Length)
            {
                int len = 0, dist = 0;
                if (i + MinMatch <= src.Length)
                {
                    int key = src[i] | src[i + 1] << 8 | src[i + 2] << 16;
                    if (last.TryGetValue(key, out int p) && i - p <= MaxDist)
                    {
                        while (i + len < src.Length && len < MaxMatch && src[p + len] == src[i + len]) len++;
                        dist = i - p;
                    }
                    last[key] = i;
                }
                if (len >= MinMatch)
                {
                    Flush(o, src, i - lit, lit); lit = 0;
                    o.Add((byte)(0x80 | (len - MinMatch))); o.Add((byte)dist); o.Add((byte)(dist >> 8));
                    i += len;
                }
                else
                {
                    i++; lit++;
                    if (lit == MaxLit) { Flush(o, src, i - lit, lit); lit = 0; }
                }
            }
            Flush(o, src, i - lit, lit);
            return o.ToArray();
        }

        static void Flush(List<byte> o, byte[] src, int start, int n)
        {
            if (n == 0) return;
            o.Add((byte)(n - 1));
            for (int k = 0; k < n; k++) o.Add(src[start + k]);
        }

        public byte[] Decompress(byte[] src)
        {
            if (src == null || src.Length < 4) throw new ArgumentException("LZO: data too short");
            var dst = new byte[BitConverter.ToInt32(src, 0)];
            int i = 4, d = 0;
            while (i < src.Length)
            {
                int t = src[i++];
                if (t < 0x80)
                {
                    Buffer.BlockCopy(src, i, dst, d, t + 1); i += t + 1; d += t + 1;
                }
                else
                {
                    int len = (t & 0x7F) + MinMatch, dist = src[i] | src[i + 1] << 8; i += 2;
                    if (dist == 0 || dist > d) throw new InvalidOperationException("LZO: corrupt data");
                    for (int k = 0; k < len; k++, d++) dst[d] = dst[d - dist];
                }
            }
            if (d != dst.Length) throw new InvalidOperationException("LZO: corrupt data");
            return dst;
        }
    }
}
