using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace CoreSYS
{
    /// <summary>
    /// 主要用于方便使用函数的类 随机得到 数字、字符， 字符串处理 数转文字等
    /// 
    /// </summary>
    public static class Z
    {
        /// <summary>
        /// 随即数  用于随即得到数值
        /// </summary>
        public static Random random;

        static Z()
        {
            var now = DateTime.Now;

            // The seed is the current millisecond, 0 to 999, so only 1000 distinct sequences can
            // occur across runs.
            random = new Random(now.Millisecond);//用于生产随机数值  Z.random.Next();
        }


        /// <summary>
        /// 获取集合子项以特定分隔符组装的字符串
        /// 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="fgf"></param>
        /// <returns></returns>
        public static string ListToText<T>(List<T> list, string fgf = ",")
        {
            StringBuilder sb = new StringBuilder("");
            for (int i = 0; i < list.Count; i++)//因为少一个分隔符啊
            {
                sb.Append(list[i].ToString());
                // No separator is written after the last item, and an empty list gives "".
                if (i < list.Count - 1)
                {
                    sb.Append(fgf);
                }
            }
            return sb.ToString();

        }

        /// <summary>
        /// 用于给数字补0 可通过  Z.AddZer(num,bit) 来得到
        /// </summary>
        /// <param name="p">int类型数字 如0422</param>
        /// <param name="bit">你要给他补够几位数 比如给0422 强制补成6位数</param>
        /// <returns></returns>
        public static string AddZer(int p, int bit)//传入要补0的数值和位数
        {
            string tem = p + "";
            for (int i = 0; i < bit; i++)
            {
                // This adds one leading zero per pass until the length reaches bit. For example,
                // 42 with bit 5 gives "00042". A minus sign counts toward the length, and longer
                // values come back unchanged.
                if (tem.Length < bit)
                {
                    tem = "0" + tem;//将字符的数加到str开头
                }
            }

            return tem;

        }


        /// <summary>
        /// 用于给数字补0 可通过  Z.AddZer(num,bit) 来得到
        /// </summary>
        /// <param name="p">string类型数字 如0422</param>
        /// <param name="bit">你要给他补够几位数 比如给0422 强制补成6位数</param>
        /// <returns></returns>
        public static string AddZer(string ok, int bit)
        {
            int a = ok.Length;
            for (int i = 0; i < bit; i++)
            {
                // a tracks the padded length, so padding stops once it reaches bit.
                if (a < bit)
                {
                    ok = "0" + ok;//将字符的数加到str开头
                    a++;
                }
            }
            return ok;

        }

        /// <summary>
        /// 将多参数作为数组输出
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="aray"></param>
        /// <returns></returns>
        public static T[] GetAS<T>(params T[] aray) { return aray; }

        /// <summary>
        /// 将输入的字符串 为什么不是str开头 因为怕和字符串类型的str 冲突
        /// 去掉输入字符串中的 左斜杠 
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public static string fzy(string par)
        {
            return par.Replace("\\", "");
        }



        /// <summary>
        /// 检测是否为虚空字符串  只要不是虚空  不论是""    还是null   均报告valis
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool TextisOK(string str)
        {
            // Whitespace-only text counts as void, just as null and "" do.
            if (str != null && !str.Trim().Equals(""))
            {

                return true;
            }
            return false;
        }
        /// <summary>
        /// 与OK相反
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool TextisVoid(string str)
        {
            return !TextisOK(str);
        }

        /// <summary>
        /// 方便得到 输入字符的准确值 比如输入  abcd 这种型  只能用在 固定多个的情况下。
        /// ps. Z.charToText('a','b','c')  结果是abc
        /// </summary>
        /// <param name="cs"></param>
        /// <returns></returns>
        public static string charToText(params char[] cs)
        {
            string str = "";
            for (int i = 0; i < cs.Length; i++)
            {
                str += cs[i];
            }
            return str;
        }


        /// <summary>
        /// 判断字符是否是Double
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool isDouble(string d)
        {
            double a;
            // TryParse follows the current culture's number format and returns false for null.
            if (double.TryParse(d, out a))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 判断编辑器邮箱文本是否是邮箱格式
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool isEmail(string text)
        {
        if (text == null)
        {
            return false;
        }
        if (text == "")
        {
            return false;
        }
        var email_array = text.Split('@');
        if (email_array.Length != 2)
        {
            return false;
        }
        if (email_array[0] == "") {
            return false;
        }
        if (email_array[1] == "")
        {
            return false;
        }
        if (email_array[1].Split('.').Length < 2 )
        {
            return false;
        }
        return true;
        }


        public static bool isTime(string d)
        {
            DateTime s;
            // Parsing follows the current culture, so the same text can pass on one machine and
            // fail on another.
            if (DateTime.TryParse(d, out s))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断字符是否是int
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool isInt(string d)
        {
            int a;
            if (int.TryParse(d, out a))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 判断字符是否是uint
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool isuint(string d)
        {
            uint a;
            if (uint.TryParse(d, out a))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断字符是否是long
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool islong(string d)
        {
            long a;
            if (long.TryParse(d, out a))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断字符是否是ulong
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool isulong(string d)
        {
            ulong a;
            if (ulong.TryParse(d, out a))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断字符是否是short
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool isshort(string d)
        {
            short a;
            if (short.TryParse(d, out a))
            {
                return true;
            }
            return false;
        }




        /// <summary>
        /// 随机返回汉字字符  bit为字符个数
        /// </summary>
        /// <returns></returns>
        public static string GetTextRandom(int bit = 1)
        {
            String result = "";
            for (int i = 0; i < bit; i++)
            {
                // Next excludes its upper bound, so each character is drawn from the 1000 code
                // points 34088 to 35087; a bit of 0 or less returns an empty string.
                char cc = (char)Z.random.Next(34088, 35088);
                result = result + cc;
            }

            return result;
        }

        /// <summary>
        /// 随机返回颜色
        /// </summary>
        /// <returns></returns>
        public static Color GetRandomColor(int min = 0)
        {
            int[] colors;
            int mix;

            // A min of 255 or more falls back to the full 0 to 255 range.
            if(min >= 255)
            {
                min = 0;
            }

            colors = new int[3];
            colors[0] = Z.random.Next(min, 256);
            colors[1] = Z.random.Next(min, 256);
            colors[2] = Z.random.Next(min, 256);

            mix = Z.random.Next(0, 3);

            // This guarantees at least one channel is 128 or more, so the colour is never
            // uniformly dark. If that channel already qualifies, the colour is kept as drawn.
            if (colors[mix] >= 128)
            {
                return Color.FromArgb(colors[0], colors[1], colors[2]);

            }

            // Only the chosen channel is redrawn, in 128 to 255. For example, with min 0, channels
            // (10, 20, 30) and mix 1, green becomes 128 to 255 and red and blue stay at 10 and 30.
            colors[mix] = Z.random.Next(128, 256);
            return Color.FromArgb(colors[0], colors[1], colors[2]);
        }




        /// <summary>
        /// 参数的交换  比如： Z.Swap<int>(ref i ,ref j)   i 和 j数值均被改变 没有return
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public static void Swap<T>(ref T a, ref T b)
        {
            T temp;
            // The value of a is held in temp so it survives the overwrite on the next line.
            temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        /// 数字转成文字     num, bit = 2, s = "0"
        /// </summary>
        /// <param name="num">数值</param>
        /// <param name="bit">位数</param>
        /// <param name="s">不够位数时增加多少</param>
        /// <returns></returns>
        public static string NumToText(int num, int bit = 2, string s = "0")
        {
       
            string strNumber = num.ToString();
            // lastbit is how many characters num falls short of bit. For example, 7 with bit 2
            // gives 1, so s is put in front, giving "07".
            int lastbit = bit - strNumber.Length;

            if (lastbit > 0)
            {
                strNumber = s + strNumber;

            }
            return strNumber;
        }

        /// <summary>
        /// 自定义 数字 保留 多少位   bit=0 才是去掉.  bit=-1 不予修改
        /// </summary>
        /// <param name="num">数据值</param>
        /// <param name="bit">保留几位数</param>
        /// <returns></returns>
        public static string CZer(double num,int bit=8)
        {
            string str = "";
            if (bit == -1)
            {
                str = num.ToString();
            }
            else{
                // The N format also inserts group separators, so 1234.5 with bit 2 gives
                // "1,234.50", which is then trimmed to "1,234.5".
                str = string.Format("{0:N" + bit + "}", num);
            }

            // Trailing zeros are stripped only when the text has a '.', so "100" keeps its zeros.
            // For example, "1.2300" becomes "1.23" and "5.000" becomes "5".
            if (str.IndexOf('.') != -1 && str[str.Length - 1] == '0')
            {
                int bbb = 0;
                // The loop counts trailing '0' characters from the end and stops at the first
                // other character. A '.' reached this way is counted too, so no bare trailing
                // point is left.
                for (int i = str.Length-1; i >= 0; i--)
                {
                    if (str[i] == '0')
                    {
                        bbb++;
                        continue;
                    }
                    //如果该数值 最后一位为小数点 那么去掉小数点
                    if (str[i] != '.')
                    {
                        break;
                    }
                    else
                    {
                        bbb++;
                        break;
                    }
                }

                str = str.Substring(0, str.Length - bbb);

            }



            return str;



        }

/// <summary>
/// 判断两个小数是否是一致的 准确度保留小数点后六位
/// </summary>
/// <param name="d1"></param>
/// <param name="d2"></param>
/// <returns></returns>
        public static bool isDoubleEqual(Double d1,Double d2){
            // This uses an absolute tolerance of 0.000001, so 1.0000005 and 1.0 count as equal
            // whatever their magnitude.
            if (Math.Abs(d1 - d2) < 0.000001)
			{
				return true;
			}
			return false;
        }

		/// <summary>
		/// 颠倒集合顺序
		/// </summary>
		/// <typeparam name="T">添加的泛形参数</typeparam>
		/// <param name="ts">添加的泛行单元</param>
		/// <returns>返回的集合</returns>
		public static List<T> Invertj<T>(List<T> ts)
		{
			List<T> ts0 = new List<T>();
            for (int i = 0; i < ts.Count; i++)
            {
                // Inserting each item at the front builds the reversed order, and the input list
                // is left untouched.
                ts0.Insert(0,ts[i]);
            }
			
			return ts0;
		}
		/// <summary>
		/// 复制集合单元（指集合的编辑器中的一个参数，如集合的编辑器中的一个参数）
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="ts"></param>
		/// <returns></returns>
		public static List<T> Copy<T>(List<T> ts)
		{
			List<T> tss = new List<T>();
			for (int i = 0; i < ts.Count; i++)
			{
				// Only references are copied, so reference-type items are shared with the source
				// list.
				tss.Add(ts[i]);
			}
			return tss;
		}
		/// <summary>
		/// 逐个字符处理间隔 始终返回空字符串
		/// </summary>
		/// <param name="str">要处理的字符串</param>
		/// <returns>debug</returns>
		public static string GetPace(string	str)
		{
			string pace="";
			for (int i = 0; i < str.Length; i++)
			{ 
				string tem =str[i]+"";
				if (TextYZ.ChineseChar(tem))
				{
					pace +=" ";
					continue;
				}
				else
				{
					pace +=" ";
				}
			}
			return "";
		}









		public static string 半角转全角(string input)
		{
			char[] c = input.ToCharArray();
			for (int i = 0; i < c.Length; i++)
			{
				if (c[i] == 32)
				{
					// The space is handled apart from the others because the full-width space
					// (12288) is not at the 65248 offset.
					c[i] = (char)12288;
					continue;
				}
				if (c[i]<127)
				{
					// Full-width forms sit at a fixed offset of 65248 from ASCII. For example, '!'
					// (33) + 65248 = 65281.
					c[i] = (char)(c[i] + 65248);
				} 
			} 
			return new string(c);
		}
		public static string 数字全角转半角(string input)
		{
			string a="０１２３４５６７８９";
			string b="0123456789";
			for (var j = 0; j < a.Length; j++)
			{
				// Each full-width digit is replaced by the half-width digit at the same index, so
				// a and b must keep matching order and length.
				input = input.Replace(a[j], b[j]);
			}
			return input;
		}
		public static string 规范化字段(string input)
		{
			// Backslashes and forward slashes are removed before the digits are normalised.
			input = input.Replace("\\", "");
			input = input.Replace("/", "");
			return Z.数字全角转半角(input); ;
		}

		public static string 删除标点特殊字符(string input)
		{
			return input;
		}



		//全角转半角 
		//全角空格为12288，半角空格为32
		//其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248

		//全角转半角   半角转全角
		//提示：为什么是65248： 因为 全角数字、字母等是从65281，而半角的是33
		//33+65248=65281 相差65248




		/// <summary>
		/// 全角转半角
		/// </summary>
		/// <param name="input">实参</param>
		/// <returns>debug</returns>
		public static string 全角转半角(string input)
		{
			char[] c = input.ToCharArray();
			for (int i = 0; i < c.Length; i++)
			{
				// The full-width space 12288 maps back to the ordinary space 32.
				if (c[i] == 12288)//全角空格
				{
					c[i] = (char)32;
					continue;
				}
				// Only 65281 to 65374 are shifted back, which maps onto ASCII 33 to 126. All other
				// characters pass through unchanged.
				if (c[i] > 65280 && c[i] < 65375)
					c[i] = (char)(c[i] - 65248);
			}
			return new string(c);
		}


	}//class end
}//
