using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PublicLib
{
	/// <summary>
	/// 帮助文本操作类
	/// </summary>
	[Serializable]
	public class HelpTextOp
	{
		public List<HelpTextDat> list = new List<HelpTextDat>(); // 成员变量需要存盘 需要公开

		/// <summary>
		/// 构造对象
		/// <para>并用文本初始化</para>
		/// </summary>
		/// <param name="hd"></param>
		public HelpTextOp(HelpTextDat[] hd)
		{
			// A null array throws on the loop below. The items are added as they are, so null
			// entries are kept.
			list = new List<HelpTextDat>();
			foreach (var dat in hd)
			{
				list.Add(dat);
			}
		}

		/// <summary>
		/// 构造对象
		/// </summary>
		public HelpTextOp()
		{
		}

		/// <summary>
		/// 列表中是否存在这个文本
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public bool Exists(string text)
		{
			var n = 0;
			foreach (var ut in list)
			{
				if (ut.Text != text)
					continue;

				n++;
			}

			if (n >= 1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 加入新键(或忽略重复)
		/// </summary>
		/// <param name="texts"></param>
		public void Add(params string[] texts)
		{
			foreach (var text in texts)
			{
				Add(text);
			}
		}

		/// <summary>
		/// 加入新键(或忽略重复)
		/// </summary>
		/// <param name="text"></param>
		public void Add(string text)
		{
			// Duplicates are judged by exact Text, so case and spacing count.
			if (false == Exists(text))
				list.Add(new HelpTextDat(text, ""));
		}

		/// <summary>
		/// 删除键(和开关)
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public int Del(string text)
		{
			var n = 0;

			for (var i = 0; i < list.Count; i++)
			{
				if (list[i].Text != text)
					continue;

				list.RemoveAt(i);
				// Stepping back after RemoveAt keeps the next element from being skipped, so every
				// duplicate is removed.
				i--;
				n++;
			}

			return n;
		}

		/// <summary>
		/// 查找键
		/// <para>返回是否找到</para>
		/// <para>使用ListBox的好处是 可以随时更多的属性</para>
		/// <para>支持拼音 明细 2015/8/18</para>
		/// </summary>
		/// <param name="text"></param>
		/// <param name="lb"></param>
		/// <returns></returns>
		public bool Find(string text, ListBox lb)
		{
			var find = false;
			lb.Items.Clear();

			foreach (var ut in list)
			{
				// 使用拼音查找
				if (ut.Find(text))
				{
					var c = ut.ToString();

					// Entries with the same display string are listed only once.
					var exists = false;
					var ie = lb.Items.GetEnumerator();
					while (ie.MoveNext())
					{
						var itemText = ie.Current.ToString();
						if (itemText == c)// 已经有了
						{
							exists = true;
							break;
						}
					}

					if (exists)
						continue;

					lb.Items.Add(c);// 可以同时选中多项

					find = true;
				}
			}

			// No matches hides the list box and leaves it empty.
			if (false == find)
			{// 没找到显示输入设定键
				lb.Visible = false;
				return false;
			}

			// If the only match is exactly the typed text, the list stays hidden, because the
			// choice is already made. Otherwise the first item is selected and shown.
			if (lb.Items.Count != 1 ||
				GetText(lb.Items[0].ToString()).Text != text)
			{// 只有一个选项 且 相等 才不选择(焦点转到下一个控件)
				lb.SelectedItem = lb.Items[0];
				lb.Visible = true;
			}
			else
			{
				lb.Visible = false;
			}

			return find;
		}

		/// <summary>
		/// 查找文本
		/// <para>返回是否找到</para>
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public bool Find(string text)
		{
			var find = false;

			foreach (var ut in list)
			{
				if (text != ut.Text)
					continue;

				find = true;
				break;
			}

			return find;
		}

		/// <summary>
		/// 获取文本
		/// <para>按显示的字符串查找 返回文本类型</para>
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public HelpTextDat GetText(string text)
		{
			foreach (var htd in list)
			{
				// This compares the display string, text plus value, unlike GetTextToObj, which
				// compares Text only.
				if (htd.ToString() != text)
					continue;

				return htd;
			}

			// Null is returned when nothing matches, so callers must check for it.
			return null;
		}


		/// <summary>
		/// 获取文本
		/// <para>返回文本类型</para>
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public HelpTextDat GetTextToObj(string text)
		{
			foreach (var htd in list)
			{
				if (htd.Text != text)
					continue;

				return htd;
			}

			return null;
		}
	}
}
