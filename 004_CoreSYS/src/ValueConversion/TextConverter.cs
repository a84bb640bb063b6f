/*
 * Converts script values, arrays and lists into display text, numbers, dates and 列表 copies. Text
 * output is built by first turning every element into a string with ToString and then passing the
 * string list to CoreSYS.ListCounter.ListToText. Two-dimensional and jagged arrays are first
 * reshaped into a 列表 of 列表 rows. The parse helpers report success through an out flag, and their
 * short variants drop that flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Web;
using System.Web.UI;
// Sky.Script模块引用
using Sky.Script;
namespace ValueConversion
{
	internal static class TextConverter
	{
		/// <summary>
		/// 文本√
		/// 程序集对象
		/// </summary>
		public static string ToText(object value)

		{
  // A null value throws here, because ToString is called on it directly.
  return value.ToString();
		}

		/// <summary>
		/// 数组∏
		/// </summary>
		public static string ListToText<T>(列表<T> list)

		{
  // The generic list becomes strings first, so the list formatter only ever receives text.
  return CoreSYS.ListCounter.ListToText((List<string>)ToStringList(list), "一维列表内的每一项", "");
		}

		/// <summary>
		/// 数组∏∑
		/// </summary>
		public static string NestedListToText<T>(列表<列表<T>> lists)

		{
	    StringBuilder 结果 =new StringBuilder();
			for (int i = 0; i < lists.Count; i++)
			{
				 	结果.Append(ListToText(lists[i]));
					// The separator goes only between rows. Three inner lists give two "\r\n"
					// breaks and no trailing one, and an empty outer list gives "".
					if (i != lists.Count - 1) {
						结果.Append("\r\n");
					}

			}
			return 结果.ToString();
	  
		}

		/// <summary>
		/// 文本数组∏
		/// </summary>
		public static string SystemListToText<T>(List<T> list)

		{
  // The List<T> is copied into a 列表 first, so it takes the same string-conversion path as
  // ListToText.
  return CoreSYS.ListCounter.ListToText((List<string>)ToStringList(ConvertToSkyList(list)), "一维列表内的每一项", "");
		}

		/// <summary>
		/// 文本数组∏∑
		/// </summary>
		public static string NestedSystemListToText<T>(List<List<T>> lists)

		{
	    StringBuilder 结果 =new StringBuilder();
			for (int i = 0; i < lists.Count; i++)
			{
				 	结果.Append(SystemListToText(lists[i]));
					if (i != lists.Count - 1) {
						结果.Append("\r\n");
					}
			}
			return 结果.ToString();
		}

		/// <summary>
		/// 文本数组变量∏
		/// </summary>
		public static string ArrayToText<T>(T[] array)

		{
  return CoreSYS.ListCounter.ListToText((List<string>)ArrayToStringList(array), "一维列表内的每一项", "");
	
}

		/// <summary>
		/// 数组二维
		/// </summary>
		public static string MatrixToText<T>(T[,] matrix)

		{
  // The rows of the matrix become inner lists, so a 2×3 matrix prints as two lines of three items
  // each.
  return NestedListToText(MatrixToNestedSkyList(matrix));
	
}

		/// <summary>
		/// 数组数组
		/// </summary>
		public static string JaggedArrayToText<T>(T[][] array)

		{
  return NestedListToText(JaggedToNestedSkyList(array));
	
}

		/// <summary>
		/// 整数√
		/// 程序集对象,检测成功
		/// </summary>
		public static int TryParseInt(object value, out bool success)

		{
  double 整数 =0;
  // The value is parsed as a double, so decimal text is accepted. "3.7" yields 3 and "-2.9" yields
  // -2, because the cast truncates toward zero.
  success=double.TryParse(value.ToString(),out 整数);
  // When parsing fails, double.TryParse leaves 0 in the variable, so failure returns 0 with
  // success false.
  return (int)整数;
	
}

		/// <summary>
		/// 整数√变体
		/// 程序集对象
		/// </summary>
		public static int ToInt(object value)

		{
  bool success=false;
  // The success flag is thrown away, so a result of 0 cannot be told apart from bad input.
  return TryParseInt(value, out success);
	
}

		/// <summary>
		/// 小数√
		/// 程序集对象,检测成功
		/// </summary>
		public static double TryParseDouble(object value, out bool success)

		{
  double 小数 =0;
  success=double.TryParse(value.ToString(),out 小数);
  return 小数;
	
}

		/// <summary>
		/// 小数√变体
		/// 程序集对象
		/// </summary>
		public static double ToDouble(object value)

		{
  bool success=false;
  return TryParseDouble(value, out success);
	
}

		/// <summary>
		/// 时间√
		/// 程序集对象,检测成功
		/// </summary>
		public static DateTime TryParseDate(object value, out bool success)

		{
  DateTime result;
  // When parsing fails, DateTime.TryParse sets result to DateTime.MinValue, and that value is
  // returned.
  success=DateTime.TryParse(value.ToString(),out result);
  return result;
	
}

		/// <summary>
		/// 时间√变体
		/// 程序集对象
		/// </summary>
		public static DateTime ToDate(object value)

		{
  bool success=false;
  return TryParseDate(value, out success);
	
}

		/// <summary>
		/// 时分秒文本
		/// 时分秒
		/// </summary>
		public static string FormatTime(DateTime date)

		{
  // The "00" format pads each part to two digits, so 9:5:3 becomes "09:05:03".
  return String.Format("{0}:{1}:{2}",date.Hour.ToString("00"),date.Minute.ToString("00"),date.Second.ToString("00"));
	
}

		/// <summary>
		/// 日期文本
		/// 年月日
		/// </summary>
		public static string FormatDate(DateTime date)

		{
  // The "0000" format pads the year to four digits, so year 5 prints as "0005".
  return String.Format("{0}-{1}-{2}",date.Year.ToString("0000"),date.Month.ToString("00"),date.Day.ToString("00"));
	
}

		/// <summary>
		/// 日期文本读取
		/// 年月日
		/// </summary>
		public static string FormatDateLocalized(DateTime date)

		{
  return String.Format("{0}年{1}月{2}日",date.Year.ToString("0000"),date.Month.ToString("00"),date.Day.ToString("00"));
	
}

		/// <summary>
		/// 日期时间文本
		/// 年月日 时分秒
		/// </summary>
		public static string FormatDateAndTime(DateTime date)

		{
  return FormatDate(date)+" "+FormatTime(date);
	
}

		/// <summary>
		/// 日期时间文本读取
		/// 年月日 时分秒
		/// </summary>
		public static string FormatFullDateTime(DateTime date)

		{
  return FormatDateLocalized(date)+" "+FormatTime(date);
	
}

		/// <summary>
		/// 星期将,一~日 = 1~7
		/// 日期
		/// </summary>
		public static int GetWeekdayIndex(DateTime date)

		{
  int weekday;
  // DayOfWeek counts Sunday as 0. The remap below turns that 0 into 7, so Monday through Sunday
  // map to 1 through 7 and Wednesday stays 3.
  weekday = (int)date.DayOfWeek;
   if (weekday == 0) {
   weekday=7;
  }
    return weekday;
	
}

		/// <summary>
		/// 本月天数
		/// 日期
		/// </summary>
		public static int GetDaysInMonth(DateTime date)

		{
  return DateTime.DaysInMonth(date.Year,date.Month);
	
}

		/// <summary>
		/// 本月第一天
		/// 日期
		/// </summary>
		public static DateTime GetFirstDayOfMonth(DateTime date)

		{
  return new DateTime(date.Year,date.Month,1);
	
}

		/// <summary>
		/// 本月最后一天
		/// 日期
		/// </summary>
		public static DateTime GetLastDayOfMonth(DateTime date)

		{
  // The day number comes from GetDaysInMonth, so a February in a leap year ends on day 29 at
  // 23:59:59. Milliseconds are left at zero.
  return new DateTime(date.Year,date.Month,GetDaysInMonth(date),23,59,59);
	
}

		/// <summary>
		/// 后台类型列表∏
		/// 列表
		/// </summary>
		public static 列表<T> CopyToSkyList<T>(List<T> list)

		{
  // Builds a new 列表 one element at a time. Elements are added as they are, not cloned.
  列表<T> result =new 列表<T>() ;
  for (int i = 0; i < list.Count; i++)
  {
  result.Add(list[i]);
  }
  return result;
	
}

		/// <summary>
		/// 后台类型列表∏∑
		/// 列表
		/// </summary>
		public static 列表<列表<T>> CopyToNestedSkyList<T>(List<List<T>> lists)

		{
  列表<列表<T>> result =new 列表<列表<T>>() ;
	for (int i = 0; i < lists.Count; i++)
	{
	// Each inner List<T> is converted separately, so the outer and inner containers are all new.
	result.Add(ConvertToSkyList(lists[i])) ;
	}
	return result;
	
}

		/// <summary>
		/// 变量
		/// 列表
		/// </summary>
		public static 列表<T> CopySkyList<T>(列表<T> list)

		{
  列表<T> result =new 列表<T>() ;
  for (int i = 0; i < list.Count; i++)
  {
  result.Add(list[i]);
  }
  return result;
	
}

		/// <summary>
		/// 变量∑
		/// 列表
		/// </summary>
		public static 列表<列表<T>> CopyNestedSkyList<T>(列表<列表<T>> lists)

		{
  列表<列表<T>> result =new 列表<列表<T>>() ;
	for (int i = 0; i < lists.Count; i++)
	{
	// Each row is copied with CopyList, so later changes to the rows of the source do not add or
	// remove items in the copy.
	result.Add(CopyList(lists[i])) ;
	}
	return result;
	
}

		/// <summary>
		/// 变量列表
		/// 列表
		/// </summary>
		public static 列表<T> CopyList<T>(列表<T> list)

		{
  列表<T> result =new 列表<T>() ;
  for (int i = 0; i < list.Count; i++)
  {
  result.Add(list[i]);
  }
  return result;
	
}

		/// <summary>
		/// 变量列表∏
		/// 列表
		/// </summary>
		public static 列表<列表<T>> CopyNestedList<T>(列表<列表<T>> lists)

		{
  列表<列表<T>> result =new 列表<列表<T>>() ;
	for (int i = 0; i < lists.Count; i++)
	{
	result.Add(CopyList(lists[i])) ;
	}
	return result;
	
}

		/// <summary>
		/// 文本列表
		/// 列表
		/// </summary>
		public static 列表<T> ConvertToSkyList<T>(this List<T> list)

		{
  // The this modifier makes the method callable as list.ConvertToSkyList() on any List<T>.
  列表<T> result =new 列表<T>() ;
  for (int i = 0; i < list.Count; i++)
  {
  result.Add(list[i]);
  }
  return result;
	
}

		/// <summary>
		/// 文本列表∏
		/// 列表
		/// </summary>
		public static 列表<列表<T>> ConvertToNestedSkyList<T>(List<List<T>> lists)

		{
  列表<列表<T>> result =new 列表<列表<T>>() ;
	for (int i = 0; i < lists.Count; i++)
	{
	result.Add(ConvertToSkyList(lists[i])) ;
	}
	return result;
	
}

		/// <summary>
		/// 变量+数组
		/// 数组
		/// </summary>
		public static 列表<列表<T>> JaggedToNestedSkyList<T>(T[][] array)

		{
  列表<列表<T>> result=new 列表<列表<T>>();
  for (int i=0;i<array.Length;i++) {
  T[] item=array[i];
  // A null row in the jagged array throws inside ArrayToSkyList when it reads Length.
  result.Add(ArrayToSkyList(item));
  }
  return result;
	
}

		/// <summary>
		/// 变量+二维
		/// 数组
		/// </summary>
		public static 列表<列表<T>> MatrixToNestedSkyList<T>(T[,] matrix)

		{
  列表<列表<T>> result=new 列表<列表<T>>();
  // Dimension 0 gives the row count and dimension 1 the column count. A matrix with zero rows
  // yields an empty outer list.
  int hang=matrix.GetLength(0);
  int lie=matrix.GetLength(1);
  for (int h=0;h<hang;h++) {
    列表<T> ls=new 列表<T>();
   for(int l=0;l<lie;l++) {
    ls.Add(matrix[h,l]);
   }
   result.Add(ls);
  }
  return result;
	
}

		/// <summary>
		/// 文本列表+数组
		/// 数组
		/// </summary>
		public static 列表<T> ArrayToSkyList<T>(T[] array)

		{
  列表<T> result=new 列表<T>();
  for (int i=0;i<array.Length;i++) {
  result.Add(array[i]);
  }
  return result;
	
}

		/// <summary>
		/// 变量列表转变量数组
		/// 列表
		/// </summary>
		public static T[] ToArray<T>(列表<T> list)

		{
  return list.ToArray();
	
}

		/// <summary>
		/// 后台类型列表转文本列表【高速将列表内不是文本类型的变量转换成文本格式】
		/// 列表
		/// </summary>
		public static 列表<string> ToStringList<T>(列表<T> list)

		{
  列表<string> result =new 列表<string>() ;
  for (int i = 0; i < list.Count; i++)
  {
  // Every element must be non-null, since ToString is called on each one.
  result.Add(list[i].ToString());
  }
  return result;
	
}

		/// <summary>
		/// 【转文本列表】
		/// 列表,无转换,将
		/// </summary>
		public static 列表<string> ArrayToStringList<T>(T[] array)

		{
  列表<string> result=new 列表<string>();
  for (int i=0;i<array.Length;i++) {
  result.Add(array[i].ToString());
  }
  return result;
	
}

		/// <summary>
		/// 将二维数组转换为文本列表列表
		/// 数组
		/// </summary>
		public static 列表<列表<string>> JaggedToNestedStringList<T>(T[][] array)

		{
  // Reshapes the array into rows first and then converts each row to strings, so rows of different
  // lengths keep their own lengths.
  列表<列表<T>> data =JaggedToNestedSkyList(array);
  列表<列表<string>> newData=new 列表<列表<string>>();
  for (int i=0;i<data.Count;i++) {
   newData.Add(ToStringList(data[i]));
  }
  return newData;
	
}

		/// <summary>
		/// 将二维数组转换为文本列表列表
		/// 数组
		/// </summary>
		public static 列表<列表<string>> MatrixToNestedStringList<T>(T[,] matrix)

		{
  列表<列表<T>> data =MatrixToNestedSkyList(matrix);
  列表<列表<string>> newData=new 列表<列表<string>>();
  for (int i=0;i<data.Count;i++) {
   newData.Add(ToStringList(data[i]));
  }
  return newData;
	
}

	}
}
