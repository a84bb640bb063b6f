using System;
using System.Security.Cryptography;
using System.IO;

namespace BaseLib
{
    public class Md5Utility
    {
        /// <summary>
        /// Returns the MD5 of the file's contents as 32 uppercase hex characters; any failure, such
        /// as a missing or locked file, returns an empty string instead of throwing.
        /// </summary>
        public static string md5_hash(string path)
        {
            try
            {
                using (FileStream get_file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    byte[] hash_byte = new MD5CryptoServiceProvider().ComputeHash(get_file);
                    string md5 = System.BitConverter.ToString(hash_byte);
                    // BitConverter separates byte pairs with hyphens, e.g. "0A-FF" becomes "0AFF".
                    md5 = md5.Replace("-", "");
                    return md5;
                }
            }
            catch (Exception) { return ""; }
        }
        public  Md5Utility() { 
        }
    }
}
