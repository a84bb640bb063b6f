/*
 * Describes an editable settings set with its dialog captions and keeps it in the host's shared 记忆
 * store, under a key built from the product name and this type's full name. 读取记忆 merges a stored
 * entry into the current 配置, 保存记忆 replaces the stored entry with 配置, and 清除记忆 deletes it; both of
 * these last two persist at once. 弹出配置窗口 passes this object to the edit form and reports whether
 * it was accepted.
 */
using System.Collections.Generic;
using System;
using Resources2;
namespace RalvoDor
{
	[Serializable]
	public class 配置支持
	{
		public string 界面标题;
		public string 名称标题;
		public string 值标题;
		public string 数据字典标题;
		public string 确定按钮标题;
		public List<string> 数据字典;
		public bool 是否仅使用提示项;
		public bool 是否允许为空;
		public 配置信息 配置;

		/// <summary>
		/// Only sections and items already in 配置 get filled: if 配置 has section A with items x and
		/// y, and the stored copy has A with x and z, then x takes the stored 值 and 字典, y keeps its
		/// current value, and z is dropped.
		/// </summary>
		private void 合并配置(配置信息 已存配置)
		{
			配置项 配置项2;
			using (List<配置节>.Enumerator enumerator = 配置.配置集.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					配置节 current = enumerator.Current;
					配置节 配置节 = 已存配置.取配置集(current.名称);
					if (配置节 != null)
					{
						using (List<配置项>.Enumerator enumerator2 = current.配置项.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								配置项 current2 = enumerator2.Current;
								配置项2 = 配置节.取配置项(current2.名称);
								if (配置项2 == null)
								{
									continue;
								}
								current2.值 = 配置项2.值;
								current2.字典 = 配置项2.字典;
							}
						}
					}
				}
			}
		}

		public bool 弹出配置窗口()
		{
			ConfigEditor.ConfigEditForm configEditForm = new ConfigEditor.ConfigEditForm(this);
			configEditForm.ShowDialog();
			return configEditForm.IsAccepted;
		}

		private 记忆支持 记忆
		{
			get
			{
				return SkyLoader.ScriptHost.FindByAssembly(GetType().Assembly).LoadContext.Memory;
			}
		}

		private string 取记忆名称()
		{
			return SkyLoader.ScriptHost.FindByAssembly(GetType().Assembly).LoadContext.App.产品_.产品名称 + StringTable.GetString2(4556) + GetType().FullName;
		}

		/// <summary>
		/// The loop does not stop at a match, so when several stored entries share the key, the
		/// last one is the one merged.
		/// </summary>
		public void 读取记忆()
		{
			配置信息 配置信息 = null;
			using (List<配置信息>.Enumerator enumerator = 记忆.配置.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					配置信息 current = enumerator.Current;
					if (current.名称 == 取记忆名称())
					{
						配置信息 = current;
					}
				}
			}
			if (配置信息 != null)
			{
				合并配置(配置信息);
			}
		}

		public void 保存记忆()
		{
			// Stamping the key onto the settings object keeps its name in step with the stored
			// entry.
			配置.名称 = 取记忆名称();
			for (int index = 0; index < 记忆.配置.Count; index++)
			{
				if (记忆.配置[index].名称 == 配置.名称)
				{
					记忆.配置.RemoveAt(index);
					// Stepping back after RemoveAt rechecks the element that slid into this slot,
					// so every entry with the key is removed, not only the first.
					index--;
				}
			}
			记忆.配置.Add(配置);
			记忆.保存();
		}

		public void 清除记忆()
		{
			string 记忆名称 = 取记忆名称();
			for (int index = 0; index < 记忆.配置.Count; index++)
			{
				if (记忆.配置[index].名称 == 记忆名称)
				{
					记忆.配置.RemoveAt(index);
					index--;
				}
			}
			记忆.保存();
		}

		public virtual string 验证()
		{
			return "";
		}

		public 配置支持()
		{
			界面标题 = StringTable.GetString2(21608);
			名称标题 = StringTable.GetString2(21620);
			值标题 = StringTable.GetString2(21632);
			数据字典标题 = StringTable.GetString2(21660);
			确定按钮标题 = StringTable.GetString2(6306);
			数据字典 = new List<string>();
			配置 = new 配置信息();
		}
	}
}
