/*
 * Converts data between LZO-compressed, Base64 and 16-bit char forms. CompressAndEncode and
 * DecodeAndDecompress are inverse pipelines over GB2312 text, and BytesToBitString and
 * BitStringToBytes are another inverse pair built on the big-endian char helpers. All calls share
 * the compressor made in the static constructor.
 */
using Simplicit.Net.Lzo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Codec
{
    //数据压缩处理
    class PayloadCodec
    {
        //压缩/解压缩工具
        public static LZOCompressor Compressor;
        static PayloadCodec()
        {
            Compressor = new LZOCompressor();
        }
        public static byte[] Compress(byte[] a)
        {
            return Compressor.Compress(a);
        }
        public static byte[] Decompress(byte[] a)
        {
            return Compressor.Decompress(a);
        }
        //zcodestring编码
        public static string CompressAndEncode(string a)
        {
            try
            {
                // Text is converted to GB2312 bytes, compressed, then Base64 encoded; decoding
                // undoes these steps in reverse order.
                return Convert.ToBase64String(Compress(Encoding.GetEncoding("GB2312").GetBytes(a)));
            }
            catch (Exception ex)
            {
                // On any error the exception is shown in a message box and an empty string is
                // returned instead of throwing.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            return "";
        }

        //zcodestring解码
        public static string DecodeAndDecompress(string a)
        {
            byte[] data = Decompress(Convert.FromBase64String(a));
            return Encoding.GetEncoding("GB2312").GetString(data);
        }

        //char转2字节
        private static byte[] CharToBytes(char a)
        {
            // High byte first: 0x4142 gives {0x41, 0x42}.
            return new byte[] { (byte)((a >> 8) & 0xFF), (byte)(a & 0xFF) }; //Big 高端存储
        }

        //2字节转char
        private static char BytesToChar(byte[] a)
        {
            return (char)((a[0] & 0xFF) << 8 | a[1] & 0xFF); //Big 高端存储
        }

        //数据编码（16个bit编码，含补位标识）
        public static string BytesToBitString(byte[] a)
        {
            List<char> chars = new List<char>();
            for (int i = 0; i < a.Length; i += 2)
            {
                byte[] j = null;
                // An odd last byte is paired with 0, so {0x41, 0x42, 0x43} gives chars 0x4142 and
                // 0x4300.
                if (i + 1 < a.Length) j = new byte[] { a[i], a[i + 1] };
                else j = new byte[] { a[i], 0 };
                char c = BytesToChar(j);
                chars.Add(c);
            }
            // The flag char marks an odd length so decoding can drop the padding byte; the example
            // above ends with '1'.
            if (a.Length % 2 == 1) chars.Add('1');
            else chars.Add('0');
            return new string(chars.ToArray());
        }

        //数据解码（16个bit编码，含补位标识）
        public static List<byte> BitStringToBytes(string a)
        {
            // The last char is the flag, so the input must be non-empty, and "0" alone decodes to
            // no bytes.
            char v = a[a.Length - 1];
            List<byte> wz = new List<byte>();
            for (var i = 0; i < a.Length - 1; i++)
            {
                byte[] d = CharToBytes(a[i]);
                // Only the last data char can hold padding; with flag '1' only its high byte is
                // kept, so 0x4300 yields 0x43.
                if (i != a.Length - 2) wz.AddRange(d);
                else
                {
                    if (v == '0') wz.AddRange(d);
                    else
                    {
                        wz.Add(d[0]);
                    }
                }
            }
            return wz;
        }

        //字节编码为文字
        public static string ToBase64Text(byte[] a)
        {
            return Convert.ToBase64String(a);
        }

        //文字解码为字节
        public static byte[] FromBase64Text(string a)
        {
            return Convert.FromBase64String(a);
        }

    }
}
