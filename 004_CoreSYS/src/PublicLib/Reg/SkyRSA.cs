using System;
using System.Collections.Generic;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;

namespace RSAExtensions
{
    /// <summary>
    /// 私钥加密、公钥解密的RSA（注册文件用）：分块加 PKCS#1 类型1 填充，密钥为 XML 字符串
    /// </summary>
    public class SkyRSA
    {
        RSAParameters key;

        public void FromXmlString(string xml)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(xml);
                key = rsa.PublicOnly ? rsa.ExportParameters(false) : rsa.ExportParameters(true);
            }
        }

        public byte[] EncryptByPrivateKey(string text)
        {
            if (key.D == null) throw new CryptographicException("需要私钥");
            byte[] data = Encoding.UTF8.GetBytes(text);
            // max is the largest chunk per block, k minus 11 header bytes. Example: a 1024-bit key
            // gives k = 128 and max = 117.
            int k = key.Modulus.Length, max = k - 11;
            var output = new List<byte>();
            for (int i = 0; i < data.Length; i += max)
            {
                int len = Math.Min(max, data.Length - i);
                byte[] block = new byte[k];
                block[1] = 1;
                // Pad bytes run up to index k-len-2, which leaves a zero separator before the
                // data. A full 117-byte chunk gets 8 of them.
                for (int j = 2; j < k - len - 1; j++) block[j] = 0xFF;
                Array.Copy(data, i, block, k - len, len);
                output.AddRange(ModPow(block, key.D, k));
            }
            return output.ToArray();
        }

        public string DecryptByPublicKey(byte[] bytes)
        {
            int k = key.Modulus.Length;
            if (bytes.Length % k != 0) throw new CryptographicException("数据长度不对");
            var output = new List<byte>();
            for (int i = 0; i < bytes.Length; i += k)
            {
                byte[] block = new byte[k];
                Array.Copy(bytes, i, block, 0, k);
                byte[] m = ModPow(block, key.Exponent, k);
                int p = 2;
                if (m[0] != 0 || m[1] != 1) throw new CryptographicException("数据无效");
                while (p < k && m[p] == 0xFF) p++;
                if (p >= k || m[p] != 0) throw new CryptographicException("数据无效");
                for (p++; p < k; p++) output.Add(m[p]);
            }
            // The bytes of every block are joined before decoding, so a UTF-8 character split
            // across two chunks is rebuilt.
            return Encoding.UTF8.GetString(output.ToArray());
        }

        /// <summary>block^exp mod n, 大端字节，结果补足 k 字节</summary>
        byte[] ModPow(byte[] block, byte[] exp, int k)
        {
            BigInteger r = BigInteger.ModPow(ToInt(block), ToInt(exp), ToInt(key.Modulus));
            byte[] le = r.ToByteArray();
            byte[] be = new byte[k];
            for (int i = 0; i < le.Length && i < k; i++) be[k - 1 - i] = le[i];
            return be;
        }

        static BigInteger ToInt(byte[] bigEndian)
        {
            // The extra high zero byte keeps BigInteger from reading a leading byte of 0x80 or
            // more as negative.
            byte[] le = new byte[bigEndian.Length + 1];
            for (int i = 0; i < bigEndian.Length; i++) le[i] = bigEndian[bigEndian.Length - 1 - i];
            return new BigInteger(le);
        }
    }
}
