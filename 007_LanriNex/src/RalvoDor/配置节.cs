/*
 * Holds one named section of settings items and offers lookup, bulk adding, string access by item
 * name and a TreeNode view for the editor tree.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
namespace RalvoDor
{
	[Serializable]
	public class 配置节
	{
		public string 名称;
		public List<配置项> 配置项;
		public List<string> 提示项;

		public 配置项 取配置项(string 名称)
		{
			using (List<配置项>.Enumerator enumerator = this.配置项.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					配置项 current = enumerator.Current;
					if (!(current.名称 == 名称))
					{
						continue;
					}
					return current;
				}
			}
			return null;
		}

		public void 添加配置项(配置项 配置)
		{
			this.配置项.Add(new 配置项(配置.名称, 配置.值));
		}

		public void 添加配置项(List<string> 名称列表)
		{
			using (List<string>.Enumerator enumerator = 名称列表.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					this.配置项.Add(new 配置项(current, ""));
				}
			}
		}

		/// <summary>
		/// Values pair with names by position: names a, b, c with values x give a=x, b="" and c="",
		/// and any extra values are ignored.
		/// </summary>
		public void 添加配置项(List<string> 名称列表, List<string> 值列表)
		{
			for (int i = 0; i < 名称列表.Count; i++)
			{
				string name = 名称列表[i];
				string value = "";
				if (i < 值列表.Count)
				{
					value = 值列表[i];
				}
				this.配置项.Add(new 配置项(name, value));
			}
		}

		/// <summary>
		/// Reading returns the first matching item's 值, or "" for a null or unknown name; writing
		/// updates every item with that name and adds nothing when none matches.
		/// </summary>
		public string this[string name]
		{
			get
			{
				if (name == null)
				{
					return "";
				}
				using (List<配置项>.Enumerator enumerator = this.配置项.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						配置项 current = enumerator.Current;
						if (!(current.名称 == name))
						{
							continue;
						}
						return current.值;
					}
				}
				return "";
			}
			set
			{
				if (name == null)
				{
					return;
				}
				foreach (配置项 item in this.配置项)
				{
					if (!(item.名称 == name))
					{
						continue;
					}
					item.值 = value;
				}
			}
		}

		public TreeNode GetNode()
		{
			TreeNode treeNode = new TreeNode(名称, 0, 0);
			// Tag points back at this section so a selected node leads to its data; the child
			// nodes come from each item's own GetNode.
			treeNode.Tag = this;
			for (int i = 0; i < this.配置项.Count; i++)
			{
				treeNode.Nodes.Add(this.配置项[i].GetNode());
			}
			return treeNode;
		}
	}
}
