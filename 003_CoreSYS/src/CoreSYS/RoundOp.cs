/*
 * Rounds doubles to a set number of decimal places under several rules, formats them as text with
 * a fixed number of digits, and levels a group of values so their rounded parts add up to their
 * rounded total. All Leveling overloads end in the array overload that takes a sum. That overload
 * rounds every part in place, then handles the gap between the rounded total and the sum of the
 * rounded parts by LeveType: leave it, put it all on the largest part, or hand it out one
 * last-digit unit at a time. The test method prints the values before and after leveling.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CoreSYS
{
    /// <summary>
    /// 數學運算
    /// </summary>
    public static class RoundOp
    {
        /// <summary>
        /// 檢測是否符合需要
        /// </summary>
        public static void test(RoundType rt, LeveType lt, int bit, double[] ds)
        {
            // A collects each input formatted to width 11 and B collects their plain sum; B is
            // then rounded to serve as the target total.
            var A = "";
            var B = 0d;
            for (int i = 0; i < ds.Length; i++)
            {
                A += string.Format("{0,11:#00.00#####}", ds[i]);
                B += ds[i];
            }
            B = Round(B, bit, rt);
            A += string.Format("|{0}", B);
            // ds is overwritten in place with the rounded, leveled parts, and newSum receives the
            // gap that existed before leveling.
            var newSum = Leveling(rt, lt, B, bit, ref ds);
            var newText = "";
            var newTotal = 0d;

            foreach (var d in ds)
            {
                newText += string.Format("{0,11:#00.00#####}", d);
                newTotal += d;
            }
            newText += string.Format("|{0}", newTotal);

            Console.WriteLine("{0}+{1}位置：小数点后{2}位", rt.ToString(), lt.ToString(), bit);
            Console.WriteLine("不同元素：" + A);
            Console.WriteLine("平差后：" + newText);
            Console.WriteLine("元素差：" + newSum.ToString());
        }
        /// <summary>
        /// 舍入的实现
        /// </summary>
        /// <param name="v">实数值</param>
        /// <param name="x">小数点后有效数</param>
        /// <returns></returns>
        private static double Round(double v, int x)
        {
            // Rounds half away from zero: it works on the magnitude, scales by 10^x, adds 0.5,
            // floors and restores the sign, so -1.25 with x=1 becomes 12.5+0.5=13, then 1.3, then
            // -1.3. The while loop always runs once.
            var isFu = false;
            int bit = 1;
            while (true)
            {
                if (v < 0)
                {
                    isFu = true;
                    v = -v;
                }
                for (int i = 1; i <= x; i++)
                {
                    bit *= 10;
                }
                var v2 = Math.Floor(v * bit + 0.5);
                v = v2 / bit;
                if (isFu) v = -v;
                break;
            }
            return v;
        }
        /// <summary>
        /// 按指定方式舍入
        /// </summary>
        /// <param name="v"></param>
        /// <param name="x"></param>
        /// <param name="roundType"></param>
        /// <returns></returns>
        public static double Round(this double v, int x = 6, RoundType roundType = RoundType.四舍五入)
        {
            // NaN becomes 0 and x is clamped to 0..15, which is the range Math.Round(double, int)
            // accepts; the clamp also applies to the decimal branches.
            if (double.IsNaN(v)) v = 0;
            if (x < 0) x = 0;
            if (x > 15)
            {
                x = 15;
            }
            switch (roundType)
            {
                case RoundType.四舍五入:
                    return Math.Round(v, x, MidpointRounding.AwayFromZero);
                case RoundType.四舍五入进位:
                    // This converts to decimal first, so the midpoint is judged on the decimal
                    // value of v rather than on its binary double form.
                    return (double)Math.Round((decimal)v, x, MidpointRounding.AwayFromZero);
                case RoundType.四舍六入:
                    // Math.Round without a MidpointRounding uses ToEven, so with x=0, 2.5 becomes
                    // 2 and 3.5 becomes 4.
                    return Math.Round(v, x);
                case RoundType.四舍六入进位:
                    return (double)Math.Round((decimal)v, x);
                default:
                    // Any other rule cuts off the extra digits without rounding. Parsing uses the
                    // same invariant culture that 舍入 formatted with.
                    var text = 舍入(v, x);
                    return double.Parse(text, CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// 四舍六舍时
        /// </summary>
        /// <param name="val"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        static string 舍入(double val, int x)
        {
            var result = "";
            var parsed = false;
            var count = 0;
            // The digits are cut from a fixed-point invariant text of val, so the decimal
            // separator is always '.' and no exponent appears.
            var text = val.ToString("0.#############################", CultureInfo.InvariantCulture);
            for (int i = 0; i < text.Length; i++)
            {
                if (parsed)
                {
                    // Keeps at most x digits after the '.', then pads with zeros. For example,
                    // 3.14159 with x=2 gives "3.14" and 5 gives "5.00".
                    if (count >= x) break;
                    result += text[i];
                    count++;
                    continue;
                }
                if (text[i] == '.')
                {
                    parsed = true;
                }
                result += text[i];
            }

            // A whole-number text gets a '.' so the zero padding lands after a separator. TrimEnd
            // then drops that '.' again when x is 0, so 5 with x=0 gives "5".
            if (!parsed)
            {
                result += ".";
            }
            for (; count < x; count++)
            {
                result += "0";
            }
            return result.TrimEnd('.');
        }
        /// <summary>
        /// Rounds first and then pads, so the text always shows exactly x decimals, for example 2.5
        /// with x=2 gives "2.50".
        /// </summary>
        public static string RoundText(double v, int x, RoundType roundType = RoundType.四舍五入)
        {
            return ForText(v.Round(x, roundType), x);
        }
        /// <summary>
        /// 強制顯示2位
        /// </summary>
        /// <param name="d"></param>
        /// <param name="bit"></param>
        /// <returns></returns>
        public static string ForText(double d, int bit = 2)
        {
            // Digits past bit are cut off, not rounded, and the text is padded with zeros, so
            // 1.239 with bit 2 gives "1.23".
            return 舍入(d, bit);
        }
        /// <summary>
        /// 汇总求平差值
        /// </summary>
        /// <param name="leveType"></param>
        /// <param name="sum"></param>
        /// <param name="bit"></param>
        /// <param name="nums"></param>
        public static unsafe double Leveling(RoundType roundType, LeveType leveType, double sum, int bit, params double*[] nums)
        {
            // The pointed-to values are copied into an array, leveled there, and written back
            // through the same pointers, so callers see their variables change.
            var dss = new double[nums.Length];
            for (int i = 0; i < nums.Length; i++)
            {
                dss[i] = *nums[i];
            }
            var sum2 = Leveling(roundType, leveType, sum, bit, ref dss);
            for (int i = 0; i < nums.Length; i++)
            {
                *nums[i] = dss[i];
            }
            return sum2;
        }


        public static unsafe double Leveling(RoundType roundType, LeveType leveType, int bit, params double*[] nums)
        {
            // Sums the pointed-to values to use as the target total, then hands the pointers on
            // unchanged.
            double sum = 0; double* num = null;
            foreach (double* nn in nums)
            {
                num = nn;
                sum += *num;
            }
            return Leveling(roundType, leveType, sum, bit, nums);
        }

        /// <summary>
        /// With above true this returns the indexes whose rounded value is above the original.
        /// With false, it returns those below. Equal parts are never chosen.
        /// </summary>
        static int[] GetPJ(double[] originals, double[] rounded, bool above)
        {
            var lst = new List<int>();
            for (int i = 0; i < rounded.Length; i++)
            {
                if (rounded[i] > originals[i] && above)
                {
                    lst.Add(i); continue;
                }

                else if (rounded[i] < originals[i] && !above)
                {
                    lst.Add(i); continue;

                }
            }
            return lst.ToArray();
        }
        /// <summary>
        /// 汇总求平差值
        /// </summary>
        /// <param name="leveType"></param>
        /// <param name="bit"></param>
        /// <param name="nums"></param>
        public static double Leveling(RoundType roundType, LeveType leveType, int bit, ref double[] nums)
        {
            double sum = 0d, num = 0;
            for (int i = 0; i < nums.Length; i++)
            {
                num = nums[i];
                sum += num;
            }
            return Leveling(roundType, leveType, sum, bit, ref nums);
        }
        /// <summary>
        /// 汇总求平差值
        /// </summary>
        /// <param name="leveType"></param>
        /// <param name="sum"></param>
        /// <param name="bit"></param>
        /// <param name="nums"></param>
        public static double Leveling(RoundType roundType, LeveType leveType, double sum, int bit, ref double[] nums)
        {
            // The total and every part are rounded by the same rule before they are compared. max
            // starts at 0 and only a strictly larger value replaces it, so j keeps the first of
            // equal maxima and stays 0 when no part is positive.
            sum = Round(sum, bit, roundType);
            var original = new double[nums.Length];
            for (int i = 0; i < nums.Length; i++)
            {
                original[i] = nums[i];
            }
            double sum2 = 0d, max = 0d;
            int j = 0;
            for (int i = 0; i < nums.Length; i++)
            {
                nums[i] = Round(nums[i], bit, roundType);
                if (max < nums[i])
                {
                    max = nums[i];
                    j = i;
                }
                sum2 += nums[i];
            }
            // red is the rounded total minus the sum of the rounded parts. For parts 1.4, 1.4, 1.4
            // with bit 0, the total 4.2 rounds to 4 and the parts round to 1, 1, 1, so red is 1.
            var red = sum - sum2;
            var d = red;
            if (red == 0 || leveType == LeveType.无条件舍入)
                return red;
            if (leveType == LeveType.最大值平差)
            {
                // Under 最大值平差 the whole gap goes onto the largest rounded part.
                nums[j] += red;
                return d;
            }
            // A positive gap means the parts fell short, so only parts that were rounded down are
            // raised. A negative gap picks the parts that were rounded up, to be lowered.
            var indexes = red > 0 ? GetPJ(original, nums, false) : GetPJ(original, nums, true);
            // Rounding red to bit places removes leftover binary error, so it can reach exactly
            // zero.
            red = Round(red, bit, RoundType.四舍六入);
            while (red != 0)
            {
                // Each chosen index in turn moves by one unit of the last kept digit until red is
                // zero, and the pass repeats if needed. In the example, index 0 gets +1, giving 2,
                // 1, 1 and red 0.
                for (int n = 0; n < indexes.Length; n++)
                {
                    var nearest = GetNearest();
                    if (d > 0)
                    {
                        red -= nearest;
                        nums[indexes[n]] += nearest;
                    }
                    else
                    {
                        red += nearest;
                        nums[indexes[n]] -= nearest;
                    }
                    red = Round(red, bit, RoundType.四舍六入);
                    if (red == 0) break;
                }
            }
            // The returned value is the gap before it was spread, not what remains afterwards.
            return d;

            double GetNearest()
            {
                // One unit in the last kept digit, so bit 2 gives 0.01 and bit 0 gives 1.
                var nearest = 1d / Math.Pow(10, bit);
                nearest = Round(nearest, bit, RoundType.四舍六入);
                return nearest;
            }
        }
    }
}
