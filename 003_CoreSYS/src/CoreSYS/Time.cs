/*
 * Wraps a DateTime and gives it arithmetic, comparisons and text output. Every operator turns its
 * operands into whole seconds since the Unix epoch through TimeToUnix, works on those integers,
 * and turns any Time result back through UnixToTime, so sub-second parts are lost. Text methods
 * take their format templates and padding strings from PartStrings.CoreSysStrings. The string
 * constructor parses clock text and can shift it by a day around midnight.
 */
using System;

namespace CoreSYS
{
	[Serializable]
	public class Time
	{
		public DateTime time;

		/// <summary>
		/// A divisor of 0 throws DivideByZeroException; with 60, a time 125 s after the epoch gives
		/// 2 here and 5 from %.
		/// </summary>
		public static int operator /(Time t1, int s2)
		{
			long x = TimeToUnix(t1.time);
			return (int)(x / s2);
		}

		public static int operator %(Time t1, int s2)
		{
			long x = TimeToUnix(t1.time);
			return (int)(x % s2);
		}

		/// <summary>
		/// Result is t1 minus t2 in seconds, negative when t1 is earlier, e.g. 10:01:30 minus
		/// 10:00:00 gives 90.
		/// </summary>
		public static int operator -(Time t1, Time t2)
		{
			long x = TimeToUnix(t1.time);
			long y = TimeToUnix(t2.time);
			return (int)(x - y);
		}

		public static Time operator -(Time t1, int t2)
		{
			long x = TimeToUnix(t1.time);
			return new Time(UnixToTime(x - t2));
		}

		public static Time operator +(Time t1, int t2)
		{
			long x = TimeToUnix(t1.time);
			return new Time(UnixToTime(x + t2));
		}

		public static Time operator +(Time t1, Time t2)
		{
			long x = TimeToUnix(t1.time);
			long y = TimeToUnix(t2.time);
			return new Time(UnixToTime(x + y));
		}

		/// <summary>
		/// Reference checks come first, so null == null is true and null against an instance is
		/// false without reading time; 12:00:00.2 and 12:00:00.9 compare equal.
		/// </summary>
		public static bool operator ==(Time t1, Time t2)
		{
			if ((object)t1 == null)
			{
				return (object)t2 == null;
			}
			if ((object)t2 == null)
			{
				return false;
			}
			long x = TimeToUnix(t1.time);
			long y = TimeToUnix(t2.time);
			return x == y;
		}

		public static bool operator !=(Time t1, Time t2)
		{
			if ((object)t1 == null)
			{
				return (object)t2 != null;
			}
			if ((object)t2 == null)
			{
				return true;
			}
			long item = TimeToUnix(t1.time);
			long num = TimeToUnix(t2.time);
			return item != num;
		}

		public static bool operator >(Time t1, Time t2)
		{
			long x = TimeToUnix(t1.time);
			long y = TimeToUnix(t2.time);
			return x > y;
		}

		public static bool operator <(Time t1, Time t2)
		{
			long x = TimeToUnix(t1.time);
			long y = TimeToUnix(t2.time);
			return x < y;
		}

		public static bool operator >=(Time t1, Time t2)
		{
			long x = TimeToUnix(t1.time);
			long y = TimeToUnix(t2.time);
			return x >= y;
		}

		public static bool operator <=(Time t1, Time t2)
		{
			long x = TimeToUnix(t1.time);
			long y = TimeToUnix(t2.time);
			return x <= y;
		}

		public static DateTime UnixToTime(long timeStamp)
		{
			return UnixToTime(timeStamp.ToString());
		}

		public static DateTime UnixToTime000(long timeStamp)
		{
			return UnixToTime000(timeStamp.ToString());
		}

		/// <summary>
		/// The decimal text of the count is joined with a looked-up suffix and parsed as
		/// 100-nanosecond ticks added to the local-time epoch; non-numeric text makes long.Parse
		/// throw.
		/// </summary>
		public static DateTime UnixToTime(string timeStamp)
		{
			DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			long ticks = long.Parse(timeStamp + PartStrings.CoreSysStrings.Get(10686));
			TimeSpan timeSpan = new TimeSpan(ticks);
			return dateTime.Add(timeSpan);
		}

		/// <summary>
		/// Same steps as UnixToTime(string) but with a different looked-up suffix, so the same
		/// digits give a different tick count.
		/// </summary>
		public static DateTime UnixToTime000(string timeStamp)
		{
			DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			long ticks = long.Parse(timeStamp + PartStrings.CoreSysStrings.Get(10704));
			TimeSpan timeSpan = new TimeSpan(ticks);
			return dateTime.Add(timeSpan);
		}

		/// <summary>
		/// TimeZone.ToLocalTime treats the unspecified-kind 1970-01-01 as UTC, so a local time
		/// minus it gives Unix seconds; the fraction is truncated and the total cast to int.
		/// </summary>
		public static int TimeToUnix(DateTime time)
		{
			var x = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			return (int)(time - x).TotalSeconds;
		}

		/// <summary>
		/// The year is passed raw while month and day go through Z.NumToText.
		/// </summary>
		public string timeTextDay()
		{
			return string.Format(PartStrings.CoreSysStrings.Get(10716), time.Year, Z.NumToText(time.Month, 2, PartStrings.CoreSysStrings.Get(4348)), Z.NumToText(time.Day, 2, PartStrings.CoreSysStrings.Get(4348)));
		}

		public string timeTextHMS()
		{
			return string.Format(PartStrings.CoreSysStrings.Get(10742), Z.NumToText(time.Hour, 2, PartStrings.CoreSysStrings.Get(4348)), Z.NumToText(time.Minute, 2, PartStrings.CoreSysStrings.Get(4348)), Z.NumToText(time.Second, 2, PartStrings.CoreSysStrings.Get(4348)));
		}

		public string timeTextMS()
		{
			return string.Format(PartStrings.CoreSysStrings.Get(10768), Z.NumToText(time.Minute, 2, PartStrings.CoreSysStrings.Get(4348)), Z.NumToText(time.Second, 2, PartStrings.CoreSysStrings.Get(4348)));
		}

		/// <summary>
		/// These string getters return components as text, month through second via IntZer; the
		/// i-prefixed getters return the raw ints.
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
		/// Values up to 9 get a looked-up prefix before their digits; 10 and above come back as
		/// plain ToString, e.g. 12 gives "12".
		/// </summary>
		public string IntZer(int i)
		{
			if (i <= 9)
			{
				return PartStrings.CoreSysStrings.Get(4348) + i.ToString();
			}
			return i.ToString();
		}

		/// <summary>
		/// Reuses the template of timeTextMS, filled with hour and minute.
		/// </summary>
		public string timeTextHM()
		{
			return string.Format(PartStrings.CoreSysStrings.Get(10768), Z.NumToText(time.Hour, 2, PartStrings.CoreSysStrings.Get(4348)), Z.NumToText(time.Minute, 2, PartStrings.CoreSysStrings.Get(4348)));
		}

		public string timeText()
		{
			return string.Format(PartStrings.CoreSysStrings.Get(10786), new object[5]
			{
				Z.NumToText(time.Month, 2, PartStrings.CoreSysStrings.Get(4348)),
				Z.NumToText(time.Day, 2, PartStrings.CoreSysStrings.Get(4348)),
				Z.NumToText(time.Hour, 2, PartStrings.CoreSysStrings.Get(4348)),
				Z.NumToText(time.Minute, 2, PartStrings.CoreSysStrings.Get(4348)),
				Z.NumToText(time.Second, 2, PartStrings.CoreSysStrings.Get(4348))
			});
		}

		public string timeText2()
		{
			return string.Format(PartStrings.CoreSysStrings.Get(10828), Z.NumToText(time.Month, 2, PartStrings.CoreSysStrings.Get(4348)), Z.NumToText(time.Day, 2, PartStrings.CoreSysStrings.Get(4348)), Z.NumToText(time.Hour, 2, PartStrings.CoreSysStrings.Get(4348)), Z.NumToText(time.Minute, 2, PartStrings.CoreSysStrings.Get(4348)));
		}

		/// <summary>
		/// Places the year before timeText's output; ToString and isEqual both depend on this text.
		/// </summary>
		public string timeTextL()
		{
			return string.Format(PartStrings.CoreSysStrings.Get(10862), time.Year, timeText());
		}

		public override string ToString()
		{
			return timeTextL();
		}

		public long ToUnixM()
		{
			long x = TimeToUnix(time);
			return x;
		}

		public Time()
		{
		}

		public Time(long t)
		{
			time = UnixToTime(t);
		}

		public Time(string str)
		{
			// Strings of up to 9 characters take the day adjustment below; Convert.ToDateTime puts
			// a time-only string on today's date.
			if (str.Length <= 9)
			{
				DateTime dateTime = Convert.ToDateTime(str);
				var hour = dateTime.Hour;
				var nowHour = DateTime.Now.Hour;
				// At 23:50, "00:05" becomes tomorrow 00:05; at 00:10, "23:55" becomes yesterday
				// 23:55, as does any later hour read during hour 0.
				if (hour < nowHour && hour == 0)
				{
					dateTime = dateTime.AddDays(1.0);
				}
				else if (hour > nowHour && nowHour == 0)
				{
					dateTime = dateTime.AddDays(-1.0);
				}
				time = dateTime;
				return;
			}
			// Longer strings are parsed as they stand, with no day shift.
			time = Convert.ToDateTime(str);
		}

		/// <summary>
		/// Compares timeTextL renderings, so equality follows what the looked-up templates show
		/// rather than the second counts used by ==.
		/// </summary>
		public bool isEqual(Time t)
		{
			if (t.timeTextL() == timeTextL())
			{
				return true;
			}
			return false;
		}

		public Time(DateTime time)
		{
			this.time = time;
		}
	}
}
