/*
 * Holds a named list of 配置节 sections; 取配置集 scans them in order and returns the first whose 名称
 * equals the given name, or null when none does.
 */
using System.Collections.Generic;
using System;
namespace RalvoDor
{
	[Serializable]
	public class 配置信息
	{
		public string 名称;
		public List<配置节> 配置集;

		public 配置节 取配置集(string name)
		{
			using (List<配置节>.Enumerator enumerator = 配置集.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					配置节 current = enumerator.Current;
					if (!(current.名称 == name))
					{
						continue;
					}
					return current;
				}
			}
			return null;
		}

		public 配置信息()
		{
			名称 = "";
			配置集 = new List<配置节>();
		}
	}
}
