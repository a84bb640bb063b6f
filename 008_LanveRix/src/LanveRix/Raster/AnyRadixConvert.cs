using System.Text;

namespace LanveRix.Raster
{
    /// <summary>
    /// 任意进制转换（瓦片名称用）
    /// </summary>
    public static class AnyRadixConvert
    {
        /// <summary>
        /// 各进制的数字字符，进制最大为其长度
        /// </summary>
        public static readonly string rDigits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// 十进制数转为 radix 进制的文本
        /// </summary>
        public static string h2x(long value, int radix)
        {
            // The loop below yields nothing for zero.
            if (value == 0) return "0";
            bool neg = value < 0;
            if (neg) value = -value;
            StringBuilder sb = new StringBuilder();
            while (value > 0)
            {
                // Digits come out lowest first, so each goes to the front: 255 in radix 16 gives
                // "FF". Radix must be 2 to 36, the length of rDigits.
                sb.Insert(0, rDigits[(int)(value % radix)]);
                value /= radix;
            }
            if (neg) sb.Insert(0, '-');
            return sb.ToString();
        }
    }
}
