/*
 * Holds a serializable raster description: two latitude/longitude pairs, per-axis pixel
 * resolution, pixel dimensions, band count, source file names and projection strings. It also
 * provides a hand-written substring search.
 */
using System;
using LanveRix.Raster;
using ValneBex.GisBase;
using LanveRix.Shape;

namespace LanveRix.Raster
{
    [Serializable]
    public class DataConfig
    {
        public double lat1;
        public double lon1;
        public double lat2;
        public double lon2;
        /// <summary>
        /// 纬度分辨率
        /// </summary>
        public double latPixel;
        /// <summary>
        /// 经度分辨率
        /// </summary>
        public double LonPixel;
        /// <summary>
        /// X大小
        /// </summary>
        public int xSize;
        /// <summary>
        /// Y大小
        /// </summary>
        public int ySize;
        /// <summary>
        /// 波段
        /// </summary>
        public int BandNum;
        /// <summary>
        /// 文件数组
        /// </summary>
        public string[] FileList;
        /// <summary>
        /// 投影
        /// </summary>
        public string projection;
        /// <summary>
        /// 投影ID
        /// </summary>
        public string projectionRef;

        /// <summary>
        /// Leaves every field at its default (zeros and nulls); callers fill the public fields
        /// directly.
        /// </summary>
        public DataConfig()
        { }


        /// <summary>
        /// 字符串查找
        /// </summary>
        /// <param name="strMain"></param>
        /// <param name="strExtre"></param>
        /// <returns></returns>
        public static int StringIndexOf(string strMain, string strExtre)
        {
            // Ordinal, case-sensitive search that compares characters one by one and returns the
            // start index of the first occurrence of strExtre in strMain, or -1.
            int i = 0, n = 0, j;
            char c;
            // Null for either argument throws a plain Exception with the message Error0, not an
            // ArgumentNullException.
            if (strMain == null)
                throw new Exception("Error0");
            if (strExtre == null)
                throw new Exception("Error0");

            if (strExtre.Length == 0)
                return 0;//零长字符串是任何字符串的子字符串
            // A pattern longer than the text can never match.
            if (strExtre.Length > strMain.Length)
                return -1;

            n = -1;
            c = strExtre[0];

            for (i = 0; i < strMain.Length; i++)
            {
                if (strMain[i].Equals(c))
                {
                    j = 1;
                    // j counts matched characters; a mismatch resets it to 0 but the loop goes on,
                    // and since only the remaining characters can add to it, j reaches the pattern
                    // length only when every character matched. Example: in "abcabd" for "abd",
                    // i=0 fails at 'c' vs 'd' and i=3 matches fully, giving 3.
                    for (int ni = 1; ni < strExtre.Length; ni++)
                    {
                        // The bounds check stops reading past the text when a candidate starts
                        // near its end.
                        if ((i + ni < strMain.Length) && strMain[i + ni].Equals(strExtre[ni]))
                        {
                            j++;
                        }
                        else j = 0;
                    }
                    if (j == strExtre.Length)
                    {
                        n = i;
                        break;
                    }
                }
            }
            return n;
        }
    }
}
