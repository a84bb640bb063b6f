/*
 * Defines remotable data-access types: an abstract source that returns values by label or a 数据集 by
 * path, a tree node holding string content and child sets, and a list type that converts element
 * by element to string, double, int or DateTime lists.
 */
using System;
using System.Collections.Generic;
using 表达式计算;
using Sky;
using Excel;

namespace Sky.Script
{
	public abstract class 数据 : MarshalByRefObject
	{
		public abstract List<List<string>> 取3(string 子子表数据标签);
		public abstract List<string> 取2(string 子表数据标签);
		public abstract string 取1(string 主表数据标签);
		public abstract 数据集 取数据集(string 表项路径);
		/// <summary>
		/// Returning null gives the remoting lease no expiry, so proxies to this object stay usable
		/// for as long as they are referenced.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}


	public class 数据集 : MarshalByRefObject
	{
		public List<string> 内容;
		public List<数据集> 子项;
		public override object InitializeLifetimeService()
		{
			return null;
		}
		public override string ToString()
		{
			return String.Format("主内容 {0} 个",内容.Count);
		}
		/// <summary>
		/// Only 内容 is created here; 子项 stays null until assigned.
		/// </summary>
		public 数据集()
		{
			内容 = new List<string>();
		}


	}

	public class 列表<T> : List<T>
	{
		public static implicit operator  列表<string>(列表<T> val)
		{
			列表<string> result = new 列表<string>();
			for (int i = 0; i < val.Count; i++)
			{
				result.Add(val[i].ToString());
			}
			return result;
		}

		/// <summary>
		/// Each conversion builds a new list, passing every element through 数据整理.
		/// </summary>
		public static implicit operator 列表<double>(列表<T> val)
		{
			列表<double> result = new 列表<double>();
			for (int i = 0; i < val.Count; i++)
			{
				result.Add(数据整理.到小数(val[i]));
			}
			return result;
		}

		public static implicit operator 列表<int>(列表<T> val)
		{
			列表<int> result = new 列表<int>();
			for (int i = 0; i < val.Count; i++)
			{
				result.Add(数据整理.到整数(val[i]));
			}
			return result;
		}

		public static implicit operator 列表<DateTime>(列表<T> val)
		{
			列表<DateTime> result = new 列表<DateTime>();
			for (int i = 0; i < val.Count; i++)
			{
				result.Add(数据整理.到时间(val[i]));
			}
			return result;
		}
	}


}
