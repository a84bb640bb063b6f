/*
 * Generates RSA key pairs as XML strings and encrypts or decrypts text with them, using Base64 to
 * carry the ciphertext between the two calls. Text is encoded as UTF-16 and padded with PKCS#1
 * v1.5, so RSADecrypt reverses RSAEncrypt only when given the private XML that matches the public
 * XML used to encrypt.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace PublicLib.Reg
{
    public class RSA
    {
        /// <summary>
        /// 生成RSA公钥  私钥
        /// </summary>
        public static bool RSAKey(out string privateKey, out string PublicKey)
        {
            // Both outputs stay empty when key generation or export fails and false is returned.
            privateKey = "";
            PublicKey = "";
            try
            {
                RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
                // The true flag includes the private parameters; the false export holds only the
                // modulus and exponent, which is enough for RSAEncrypt.
                privateKey = rSACryptoServiceProvider.ToXmlString(true);
                PublicKey = rSACryptoServiceProvider.ToXmlString(false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Generates a fresh pair and sends a string-table text through encrypt and then decrypt;
        /// any failure surfaces as an exception from those calls.
        /// </summary>
        public static void rsttest()
        {
            string privateKey;
            string pubkey;
            RSAKey(out privateKey, out pubkey);
            string content = Resources2.StringTable.GetString(4400);
            string encrypted = RSAEncrypt(pubkey, content);
            RSADecrypt(privateKey, encrypted);
        }

        /// <summary>
        /// RSA加密
        /// </summary>
        /// <param name="key">秘钥</param>
        /// <param name="content">需要加密的内容</param>
        public static string RSAEncrypt(string key, string content)
        {
            try
            {
                RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
                rSACryptoServiceProvider.FromXmlString(key);
                // UnicodeEncoding writes two bytes per character and PKCS#1 v1.5 padding uses 11
                // bytes of the modulus, so the provider's default 1024-bit key accepts at most 58
                // characters; longer input makes Encrypt throw.
                byte[] bytes = new UnicodeEncoding().GetBytes(content);
                return global::System.Convert.ToBase64String(rSACryptoServiceProvider.Encrypt(bytes, fOAEP: false));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// RSA解密
        /// </summary>
        /// <param name="key">秘钥</param>
        /// <param name="content">需要解密的内容</param>
        public static string RSADecrypt(string key, string content)
        {
            try
            {
                RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider();
                rSACryptoServiceProvider.FromXmlString(key);
                // Expects the Base64 produced by RSAEncrypt; malformed input makes
                // FromBase64String throw a FormatException, which the catch rethrows.
                byte[] inArray = global::System.Convert.FromBase64String(content);
                byte[] bytes = rSACryptoServiceProvider.Decrypt(inArray, fOAEP: false);
                // Decodes with the same UTF-16 encoding used when encrypting.
                return new UnicodeEncoding().GetString(bytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
