/*
 * Converts between enum values, their names and lists of them, taking the enum type from the
 * runtime type of a sample value for the list helpers.
 */
using System;
using System.Collections.Generic;

namespace CoreSYS
{
	public static class enumOp
	{
		public static List<T> EnumToList<T>(T t)
		{
			List<T> list = new List<T>();
			foreach (T item in Enum.GetValues(t.GetType()))
			{
				list.Add(item);
			}
			return list;
		}

		public static List<string> EnumToListForString<T>(T t)
		{
			List<T> list = EnumToList(t);
			List<string> names = new List<string>();
			foreach (T item in list)
			{
				names.Add(item.ToString());
			}
			return names;
		}

		public static string EnumToText<T>(T t)
		{
			return t.ToString();
		}

		public static T TextToEnum<T>(this string t)
		{
			return (T)Enum.Parse(typeof(T), t);
		}

		/// <summary>
		/// Exact, case-sensitive match against the member names of en's enum type; en only supplies
		/// the type, so any member works.
		/// </summary>
		public static bool TextToEnumYZ<T>(string t, T en)
		{
			foreach (string item in EnumToListForString(en))
			{
				if (item == t)
				{
					return true;
				}
			}
			return false;
		}
	}
}
