/*
 * Computes MD5 digests as hex strings. A salted overload wraps the salt in braces and hands the
 * result to the plain string overload, which hashes the UTF-8 bytes and returns uppercase hex. The
 * file variant hashes file contents and returns lowercase hex, or an empty string on failure.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
namespace CoreSYS {
    public class MD5Op {
       
        /**
         * 这是一个计算MD5值
         * 由一个字符串转换成MD5字符串
         */
        public static string MD5Encoding(string rawPass) {

           

            MD5 md5 = MD5.Create();
            byte[] bs = Encoding.UTF8.GetBytes(rawPass);
            byte[] hash;
            hash = md5.ComputeHash(bs);
            StringBuilder md5StrBuilder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" pads each byte to two digits, for example 0x0A becomes "0a", so the 16-byte
                // digest yields 32 characters.
                md5StrBuilder.Append(hash[i].ToString("x2"));
            }
            // Uppercase here, while GetMD5ForFile returns lowercase, so the two outputs differ for
            // equal digests.
            return md5StrBuilder.ToString().ToUpper(); // 返回加密后的字符串 
             
        }

        /// <summary>
        /// 获取文件的哈希值
        /// </summary>
        /// <param name="filePath">文件地址</param>
        /// <returns>返回文件的哈希值</returns>
        public static string GetMD5ForFile(string filePath)
        {
            // An absent file yields "" rather than an exception, the same value a read failure
            // gives.
            if (!System.IO.File.Exists(filePath))
            {
                return "";
            }

            try
            {
                System.IO.FileStream file = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }



        public static string MD5Encoding(string rawPass, Object salt) {
            if(salt == null) {
                return MD5Encoding(rawPass);
            }
            // For example, "pw" with salt 42 hashes "pw{42}".
            return MD5Encoding(rawPass + "{" + salt.ToString() + "}");
        }
    }
}
