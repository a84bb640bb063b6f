/*
 * Hashes a file's bytes with MD5 and returns the hex text, minus one looked-up substring; returns
 * an empty string if the file can't be opened or read.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace BaseLib
{
	public class md5
	{
		public static string md5_hash(string path)
		{
			try
			{
				using (FileStream inputStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					var obj = new MD5CryptoServiceProvider();
					byte[] array = obj.ComputeHash(inputStream);
					// BitConverter writes uppercase hex pairs joined by hyphens, e.g. 0A-1B.
					string result = BitConverter.ToString(array);
					result = result.Replace(PartStrings.CoreSysStrings.Get(4354), "");
					return result;
				}
			}
			catch (Exception)
			{
				return "";
			}
		}
	}
}
