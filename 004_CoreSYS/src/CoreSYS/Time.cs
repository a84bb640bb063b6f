/*
 * Wraps a DateTime and treats it as whole Unix seconds, counted from 1970-01-01 after that date
 * goes through the current time zone's ToLocalTime. Every arithmetic and comparison operator first
 * reduces its operands to those seconds with TimeToUnix. Every operator that returns a Time
 * rebuilds it through the long constructor, which goes back through UnixToTime, so results lose
 * any fraction of a second. The other members format the wrapped value as text, through
 * CommonHelper.NumToText or IntZer. The string constructor parses clock or date text and corrects
 * the day around midnight.
 */
using System;
using System.Security.Cryptography;

namespace CoreSYS
{
    [Serializable]
    public class Time
    {
        /// <summary>
        /// The parameterless constructor leaves this as default(DateTime); all other members read
        /// it directly.
        /// </summary>
        public DateTime time;

        /// <summary>
        /// Integer division of the Unix seconds; for example, a time 90061 seconds after the epoch
        /// divided by 86400 gives 1 whole day.
        /// </summary>
        public static int operator /(Time t1, int s2)
        {
            return (int)(TimeToUnix(t1.time) / s2);
        }
        /// <summary>
        /// Remainder of the Unix seconds, so t % 60 gives the seconds within the minute, for
        /// example 90061 % 60 = 1.
        /// </summary>
        public static int operator %(Time t1, int s2)
        {
            return (int)(TimeToUnix(t1.time) % s2);
        }
        /// <summary>
        /// Difference in whole seconds, positive when t1 is the later time.
        /// </summary>
        public static int operator -(Time t1, Time t2)
        {
            long s1 = TimeToUnix(t1.time);
            long s2 = TimeToUnix(t2.time);
            return (int)(s1 - s2);
        }
        public static Time operator -(Time t1, int t2)
        {
            return new Time((long)TimeToUnix(t1.time) - t2);
        }
        public static Time operator +(Time t1, int t2)
        {
            return new Time((long)TimeToUnix(t1.time) + t2);
        }
        /// <summary>
        /// Adds the two Unix second counts and builds a Time from the sum, so each operand counts
        /// as an offset from the epoch.
        /// </summary>
        public static Time operator +(Time t1, Time t2)
        {
            long s1 = TimeToUnix(t1.time);
            long s2 = TimeToUnix(t2.time);
            return new Time(s1 + s2);
        }
        /// <summary>
        /// The null checks cast to object so they do not call this operator again; two nulls are
        /// equal and a single null is not.
        /// </summary>
        public static bool operator ==(Time t1, Time t2)
        {
            if ((object)t1 == null && (object)t2 == null)
            {
                return true;
            }

            else if ((object)t1 == null)
                return false;
            else if ((object)t2 == null)
                return false;


            // Compares whole seconds only, so two values that differ only in milliseconds are
            // equal.
            long s1 = TimeToUnix(t1.time);
            long s2 = TimeToUnix(t2.time);

            return s1 == s2;
        }
        public static bool operator !=(Time t1, Time t2)
        {
            if ((object)t1 == null && (object)t2 == null)
            {
                return false;
            }

            else if ((object)t1 == null)
                return true;
            else if ((object)t2 == null)
                return true;

            long s1 = TimeToUnix(t1.time);
            long s2 = TimeToUnix(t2.time);

            return !(s1 == s2);
        }

        public static bool operator >(Time t1, Time t2)
        {
            long s1 = TimeToUnix(t1.time);
            long s2 = TimeToUnix(t2.time);
            return s1 > s2;
        }
        public static bool operator <(Time t1, Time t2)
        {
            long s1 = TimeToUnix(t1.time);
            long s2 = TimeToUnix(t2.time);
            return s1 < s2;
        }
        public static bool operator >=(Time t1, Time t2)
        {
            long s1 = TimeToUnix(t1.time);
            long s2 = TimeToUnix(t2.time);
            return s1 >= s2;
        }
        public static bool operator <=(Time t1, Time t2)
        {
            long s1 = TimeToUnix(t1.time);
            long s2 = TimeToUnix(t2.time);
            return s1 <= s2;
        }
        /// <summary>
        /// unix时间戳转正常时间
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime UnixToTime(long timeStamp)
        {
            // Goes through the string overload, which turns seconds into ticks by appending
            // digits.
            return UnixToTime(timeStamp.ToString());
        }
        public static DateTime UnixToTime000(long timeStamp)
        {
            return UnixToTime000(timeStamp.ToString());
        }
        /// <summary>
        /// Uses the same local epoch as TimeToUnix, so a value converted there and back gives the
        /// same whole second.
        /// </summary>
        public static DateTime UnixToTime(string timeStamp)
        {
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long timeTicks = 0;
            // Appending seven zeros multiplies by 10,000,000, the number of ticks in a second, so
            // "60" becomes 600000000 ticks, one minute; a leading minus sign is kept and gives a
            // time before the epoch.
            timeTicks = long.Parse(timeStamp + "0000000");

            TimeSpan toNow = new TimeSpan(timeTicks);
            return dt.Add(toNow);
        }
        /// <summary>
        /// Takes exactly the same steps as UnixToTime(string).
        /// </summary>
        public static DateTime UnixToTime000(string timeStamp)
        {
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long timeTicks = 0;
           
                timeTicks = long.Parse(timeStamp + "0000000");
           

            TimeSpan toNow = new TimeSpan(timeTicks);
            return dt.Add(toNow);
        }
        /// <summary>
        /// 时间转时间戳
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static int TimeToUnix(DateTime time)
        {
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // The int cast drops the fractional part, so 12.9 seconds after the epoch gives 12 and
            // 12.9 seconds before it gives -12.
            return (int)((time - dt).TotalSeconds);
        }
        /// <summary>
        /// 2019.06.18 样式
        /// </summary>
        /// <returns></returns>
        public string timeTextDay()
        {
            // Month and day go through NumToText with width 2 and fill "0"; the year is printed as
            // it is.
            return string.Format("{0}.{1}.{2}", time.Year, CommonHelper.NumToText(time.Month, 2, "0"), CommonHelper.NumToText(time.Day, 2, "0"));
        }
        /// <summary>
        /// 2019年06月18日 样式
        /// </summary>
        /// <returns></returns>
        public string timeTextDay年月日()
        {
            return string.Format("{0}年{1}月{2}日", time.Year, CommonHelper.NumToText(time.Month, 2, "0"), CommonHelper.NumToText(time.Day, 2, "0"));
        }
        /// <summary>
        /// 时:分:秒   13:35:12
        /// </summary>
        /// <returns></returns>
        public string timeTextHMS()
        {
            return string.Format("{0}:{1}:{2}", CommonHelper.NumToText(time.Hour, 2, "0"), CommonHelper.NumToText(time.Minute, 2, "0"), CommonHelper.NumToText(time.Second, 2, "0"));
        }
        /// <summary>
        /// 分:秒  13:35
        /// </summary>
        /// <returns></returns>
        public string timeTextMS()
        {
            return string.Format("{0}:{1}", CommonHelper.NumToText(time.Minute, 2, "0"), CommonHelper.NumToText(time.Second, 2, "0"));
        }

        /// <summary>
        /// The string properties pad through IntZer, except the year; the i-prefixed properties
        /// below return the raw DateTime fields.
        /// </summary>
        public string 年
        {
            get
            {
                return time.Year.ToString();
            }
        }
        public string 月
        {
            get
            {
                return IntZer(time.Month);
            }
        }
        public string 日
        {
            get
            {
                return IntZer(time.Day);
            }
        }
        public string 时
        {
            get
            {
                return IntZer(time.Hour);

            }
        }
        public string 分
        {
            get
            {
                return IntZer(time.Minute);

            }
        }
        public string 秒
        {
            get
            {
                return IntZer(time.Second);

            }
        }
        public int i年
        {
            get
            {
                return time.Year;
            }
        }
        public int i月
        {
             get
            {
                return time.Month;
            }
        }
        public int i日
        {
          get
            {
                return time.Day;
            }
        }
        public int i时
        {
           get
            {
                return time.Hour;

            }
        }
        public int i分
        {
            get
            {
                return time.Minute;

            }
        }
        public int i秒
        {
            get
            {
                return time.Second;

            }
        }

        /// <summary>
        /// 格式化个位数字 0
        /// </summary>
        public string IntZer(int i)
        {
            // Any value of 9 or below gets a leading "0", so 7 gives "07" and 12 stays "12".
            if (i <= 9)
            {
                return "0" + i;
            }
            else
                return i.ToString();
        }

        /// <summary>
        /// 时:分  13:35
        /// </summary>
        /// <returns></returns>
        public string timeTextHM()
        {
            return string.Format("{0}:{1}", CommonHelper.NumToText(time.Hour, 2, "0"), CommonHelper.NumToText(time.Minute, 2, "0"));
        }
        /// <summary>
        /// 月.日 时:分:秒
        /// </summary>
        /// <returns></returns>
        public string timeText()
        {
            return string.Format("{0}.{1} {2}:{3}:{4}", CommonHelper.NumToText(time.Month, 2, "0"), CommonHelper.NumToText(time.Day, 2, "0"), CommonHelper.NumToText(time.Hour, 2, "0"), CommonHelper.NumToText(time.Minute, 2, "0"), CommonHelper.NumToText(time.Second, 2, "0"));
        }
        /// <summary>
        /// Same layout as timeText, without the seconds.
        /// </summary>
        public string timeText2()
        {
            return string.Format("{0}.{1} {2}:{3}",
                new object[] {
                    CommonHelper.NumToText(time.Month, 2, "0"),
                    CommonHelper.NumToText(time.Day, 2, "0"),
                    CommonHelper.NumToText(time.Hour, 2, "0"),
                    CommonHelper.NumToText(time.Minute, 2, "0")
                });
        }
        /// <summary>
        /// 年.月.日 时:分:秒
        /// </summary>
        /// <returns></returns>
        public string timeTextL()
        {
            // Puts the year in front of timeText, giving year.month.day hour:minute:second.
            return string.Format("{0}.{1}", time.Year, timeText());
        }
        /// <summary>
        /// Text output always uses the full year-to-second form.
        /// </summary>
        public override string ToString()
        {
            return timeTextL();
        }
        /// <summary>
        /// 时间戳（秒）
        /// </summary>
        /// <returns></returns>
        public long ToUnixM()
        {
            // The int seconds from TimeToUnix, widened to long.
            return TimeToUnix(this.time);
        }
        public Time()
        {
        }
        /// <summary>
        /// Reads t as Unix seconds, so new Time(1) is one second after the epoch.
        /// </summary>
        public Time(long t)
        {
            this.time = UnixToTime(t);
        }
        /// <summary>
        /// 时间解析  00:00 → 明天00:00   12:00 → 当前12点
        /// </summary>
        /// <param name="str"></param>
        public Time(string str)
        {
            // Text longer than 9 characters is parsed as a full date and used without any day
            // correction.
            if (str.Length >9)
            {
                this.time = Convert.ToDateTime(str);
                return;
            }

            // A short string such as "12:00" parses onto the current date.
            DateTime t = Convert.ToDateTime(str);

            int t1 = t.Hour;
            int t2 = DateTime.Now.Hour;
            // Only midnight crossings move the day. At 15:10, "00:00" has hour 0, which is below
            // 15, so it moves to tomorrow. At 00:30, "23:00" has an hour above 0, so it moves to
            // yesterday. Every other case stays on today.
            if (t1 < t2)
            {
                if (t1 == 0)
                    t = t.AddDays(1);
            }
            else if (t1 > t2)
            {
                if (t2 == 0)
                    t = t.AddDays(-1);
            }

            time = t;
        }

        public bool isEqual(Time t)
        {
            // Compares the year-to-second text, so it has the same one-second resolution as == but
            // reads calendar fields instead of Unix seconds.
            if (t.timeTextL() == this.timeTextL())
                return true;

            return false;
        }
	}
}
