/*
 * Holds a tree of named string fields (dats) with two kinds of child nodes (bodys and parbodys),
 * saved to and loaded from XML through XmlIO. The same tree feeds several consumers: merging
 * fields across nodes, building WinForms TreeNode hierarchies, and answering SkyScript field
 * lookups. GetBodyVals drives lookups by passing to GetBodyLab, which walks bodys one 目录节点 level
 * at a time and reads leaf values with GetTabValue. BuildTreeNode recurses through bodys, growing
 * a dotted path that becomes each field node's Name in the form "[path.field]". RunScript stores
 * isAngle on the node, hands the node to SkyScript.run, then passes the text through
 * ScriptFunction when one is set.
 */
using CoreSYS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CoreSYS2
{
	[Serializable]
	public partial class LabNode
	{
		/// <summary>
		/// The node's own name/value fields. Order matters: GetTabValue and SetDatsValue act on the
		/// first match, and GetDatLabAllValue concatenates in this order.
		/// </summary>
		public List<DatLab> dats;

		public static LabNode ReadFile(string file)
		{
			return XmlIO<LabNode>.XmlToObj(file);
		}

		public bool SaveFile(string file)
		{
			return XmlIO<LabNode>.ObjToXml(this, file);
		}

		/// <summary>
		/// Rebuilt on every access in dats order, with duplicate names kept.
		/// </summary>
		public List<string> names
		{
			get
			{
				List<string> list = new List<string>();
				foreach (DatLab datLab in this.dats)
				{
					list.Add(datLab.name);
				}
				return list;
			}
		}

		public List<string> names_中括号
		{
			get
			{
				List<string> list = new List<string>();
				foreach (DatLab datLab in this.dats)
				{
					list.Add(string.Format("[{0}]", datLab.name));
				}
				return list;
			}
		}

		/// <summary>
		/// Same as names_中括号 but leaves out entries whose isVer is true.
		/// </summary>
		public List<string> names_中括号_无图形
		{
			get
			{
				List<string> list = new List<string>();
				foreach (DatLab datLab in this.dats)
				{
					if (!datLab.isVer)
					{
						list.Add(string.Format("[{0}]", datLab.name));
					}
				}
				return list;
			}
		}

		/// <summary>
		/// Shallow copy: the lists are new, but they hold the same DatLab and LabNode instances,
		/// and Parent is shared. isAngle and ScriptFunction are not carried over.
		/// </summary>
		public LabNode Copy()
		{
			return new LabNode
			{
				dats = dats.ToList<DatLab>(),
				bodys = bodys.ToList<LabNode>(),
				parbodys = parbodys.ToList<LabNode>(),
				name = name,
				DataId = DataId,
				dataName = dataName,
				Parent = Parent
			};
		}

		/// <summary>
		/// Values are joined with no separator, so "1" and "2" give "12".
		/// </summary>
		public string GetDatLabAllValue()
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (DatLab datLab in this.dats)
			{
				stringBuilder.Append(datLab.value);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The i-- after RemoveAt makes the element that shifted into slot i get checked too, so
		/// names a,a,b with name "a" remove two and return 2.
		/// </summary>
		public int DelDatLab(string name)
		{
			int removed = 0;
			for (int i = 0; i < this.dats.Count; i++)
			{
				if (this.dats[i].name == name)
				{
					this.dats.RemoveAt(i);
					removed++;
					i--;
				}
			}
			return removed;
		}

		/// <summary>
		/// Matches on each group's first element only and returns the first matching group, or
		/// null. An empty inner list would throw on list[0].
		/// </summary>
		public static List<DatLab> GetLab(List<List<DatLab>> labs, string name)
		{
			foreach (List<DatLab> list in labs)
			{
				if (list[0].name == name)
				{
					return list;
				}
			}
			return null;
		}

		/// <summary>
		/// Groups same-named fields from all nodes in first-seen order. The first entry of a group
		/// is a fresh DatLab, and later entries are the original instances.
		/// </summary>
		public static LabNode MergeDatLab(List<LabNode> labs)
		{
			List<List<DatLab>> groups = new List<List<DatLab>>();
			using (List<LabNode>.Enumerator enumerator = labs.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LabNode datLabOp = enumerator.Current;
					foreach (DatLab datLab in datLabOp.dats)
					{
						List<DatLab> existing = LabNode.GetLab(groups, datLab.name);
						if (existing == null)
						{
							existing = new List<DatLab>
							{
								new DatLab(datLab.name, datLab.value, false)
							};
							groups.Add(existing);
						}
						else
						{
							existing.Add(datLab);
						}
					}
				}
			}
			List<DatLab> merged = new List<DatLab>();
			foreach (List<DatLab> nameGroup in groups)
			{
				// If every value in a group parses as a double they are summed, so "2" and "3.5"
				// give "5.5". One failed parse switches the group to text output.
				bool allNumeric = true;
				double sum = 0.0;
				foreach (DatLab lab in nameGroup)
				{
					double parsed;
					if (!double.TryParse(lab.value, out parsed))
					{
						allNumeric = false;
						break;
					}
					sum += parsed;
				}
				// Created with the sum up front. When any value failed to parse, the value is
				// replaced by all values passed to ListCounter.ListToText with "、".
				DatLab mergedLab = new DatLab(nameGroup[0].name, sum.ToString(), false);
				if (!allNumeric)
				{
					List<string> values = new List<string>();
					foreach (DatLab valueLab in nameGroup)
					{
						values.Add(valueLab.value);
					}
					mergedLab.value = ListCounter.ListToText<string>(values, "、", "", new int[0]);
				}
				merged.Add(mergedLab);
			}
			return new LabNode(merged);
		}

		public TreeNode GetLabel(int dirIco, int labIco, ContextMenuStrip menu)
		{
			// Top-level call with visited null, so the first level of bodys is not checked against
			// any ancestor list.
			return this.BuildTreeNode("", this, dirIco, labIco, "基础信息", menu, null);
		}

		public TreeNode GetLabelLoad(int dirIco, int labIco, ContextMenuStrip menu)
		{
			// Builds only a fixed two-level placeholder and does not read dats or bodys.
			TreeNode treeNode = new TreeNode("基础信息", dirIco, dirIco);
			if (menu == null)
			{
				treeNode.Text = "基础信息";
			}
			treeNode.Tag = this;
			TreeNode itemsNode = new TreeNode("数据项", labIco, labIco);
			treeNode.Nodes.Add(itemsNode);
			return treeNode;
		}

		public TreeNode GetLabel(int dirIco, int labIco, string name, ContextMenuStrip menu, List<string> addLab)
		{
			TreeNode treeNode = this.BuildTreeNode("", this, dirIco, labIco, name, menu, null);
			// Each extra label is inserted at index 0, so labels end up above the built children
			// in reverse addLab order. Brackets are stripped from the display text, while Name
			// keeps the label as given.
			if (addLab.Count != 0)
			{
				foreach (string label in addLab)
				{
					TreeNode extraNode = new TreeNode(string.Format("{0} ({1})", label.Replace("[", "").Replace("]", ""), "赠送语言"), labIco, labIco);
					if (menu == null)
					{
						extraNode.Text = string.Format("[{0}] ({1})", label, "赠送语言");
					}
					extraNode.Name = label;
					extraNode.ContextMenuStrip = menu;
					treeNode.Nodes.Insert(0, extraNode);
				}
			}
			return treeNode;
		}

		/// <summary>
		/// Children are added in a fixed order: the "内部数据项" group for parbodys, then the "数据体"
		/// group for bodys, then the node's own fields. prefix is the dotted path of ancestors, and
		/// it is empty at the root.
		/// </summary>
		private TreeNode BuildTreeNode(string prefix, LabNode datLabOp, int dirIco, int labIco, string str, ContextMenuStrip menu, List<LabNode> visited = null)
		{
			TreeNode treeNode = new TreeNode(str, dirIco, dirIco);
			string path = prefix;
			if (path != "")
			{
				path += ".";
			}
			TreeNode innerNode = new TreeNode("内部数据项");
			foreach (LabNode inner in datLabOp.parbodys)
			{
				TreeNode innerGroupNode = new TreeNode(inner.name, dirIco, dirIco);
				foreach (DatLab datLab in inner.dats)
				{
					// parbodys fields are keyed as path + inner name + "【" + field, so path "A.",
					// inner "B" and field "c" give the Name "[A.B【c]".
					TreeNode fieldNode = new TreeNode(string.Format("{0} ({1})", path + inner.name + "【" + datLab.name, datLab.value), labIco, labIco);
					fieldNode.Name = "[" + path + inner.name + "【" + datLab.name + "]";
					if (menu == null)
					{
						fieldNode.Text = string.Format("[{0}] ({1})", datLab.name, datLab.value);
					}
					fieldNode.ContextMenuStrip = menu;
					innerGroupNode.Nodes.Add(fieldNode);
				}
				innerNode.Nodes.Add(innerGroupNode);
			}
			if (innerNode.Nodes.Count != 0)
			{
				treeNode.Nodes.Add(innerNode);
			}
			if (datLabOp.bodys.Count != 0)
			{
				// Groups bodys by equal name. The static delegate is created on first use and
				// reused afterwards.
				List<List<LabNode>> groups = LinqExp.GroupByPredicate<LabNode>(datLabOp.bodys, LabNode.LabComparers.NamesEqualFunc ?? (LabNode.LabComparers.NamesEqualFunc = new LinqExp.GroupPredicate<LabNode>(LabNode.LabComparers.Instance.NamesMatch)));
				TreeNode bodiesNode = new TreeNode("数据体");
				foreach (List<LabNode> group in groups)
				{
					TreeNode groupNode = new TreeNode(group[0].name);
					List<TreeNode> childNodes = new List<TreeNode>();
					for (int i = 0; i < group.Count; i++)
					{
						LabNode body = group[i];
						// visited holds the nodes on the current branch, and each recursion adds
						// the current node. A body that is already an ancestor is skipped, which
						// stops cycles through back-references.
						if (visited != null)
						{
							if (!visited.Contains(body))
							{
								List<LabNode> childVisited = visited.ToList<LabNode>();
								childVisited.Add(datLabOp);
								TreeNode childNode = this.BuildTreeNode(path + body.name, body, dirIco, labIco, body.name, menu, childVisited);
								childNodes.Add(childNode);
							}
						}
						else
						{
							TreeNode freshChildNode = this.BuildTreeNode(path + body.name, body, dirIco, labIco, body.name, menu, new List<LabNode>
							{
								datLabOp
							});
							childNodes.Add(freshChildNode);
						}
					}
					// Numbers are 1-based within each name group and appended to Text, so two
					// "Item" bodies become "Item1" and "Item2". Skipped bodies take no number.
					for (int j = 0; j < childNodes.Count; j++)
					{
						TreeNode numberedNode = childNodes[j];
						numberedNode.Text += (j + 1).ToString();
						groupNode.Nodes.Add(numberedNode);
					}
					bodiesNode.Nodes.Add(groupNode);
				}
				if (bodiesNode.Nodes.Count != 0)
				{
					treeNode.Nodes.Add(bodiesNode);
				}
			}
			// Own fields get no alternate text when menu is null, unlike the inner fields above.
			foreach (DatLab ownLab in datLabOp.dats)
			{
				TreeNode ownFieldNode = new TreeNode(string.Format("{0} ({1})", path + ownLab.name, ownLab.value), labIco, labIco);
				ownFieldNode.Name = "[" + path + ownLab.name + "]";
				ownFieldNode.ContextMenuStrip = menu;
				treeNode.Nodes.Add(ownFieldNode);
			}
			return treeNode;
		}

		public bool SetDatsValue(string name, string value)
		{
			foreach (DatLab datLab in this.dats)
			{
				// Accepts either the bare name or the bracketed form, and updates only the first
				// match.
				if (datLab.name == name || "[" + datLab.name + "]" == name)
				{
					datLab.value = value;
					return true;
				}
			}
			return false;
		}

		public List<ZDdatBase> GetZDdat()
		{
			List<ZDdatBase> list = new List<ZDdatBase>();
			for (int i = 0; i < this.dats.Count; i++)
			{
				list.Add(new ZDdatBase(this.dats[i].name, this.dats[i].value));
			}
			return list;
		}

		/// <summary>
		/// Tries three passes in turn: the exact field name, then "nodeName.field", then for dotted
		/// keys the parbodys entry named by the text before the first dot whose "inner.field"
		/// equals the whole key. For example, "B.c" finds field c of parbody B. On failure it
		/// returns "" with isOK false.
		/// </summary>
		public string GetTabValue(SkyScript script, out bool isOK)
		{
			isOK = true;
			for (int i = 0; i < this.dats.Count; i++)
			{
				DatLab datLab = this.dats[i];
				if (datLab.name == script.字段名)
				{
					return datLab.value;
				}
			}
			for (int j = 0; j < this.dats.Count; j++)
			{
				DatLab ownLab = this.dats[j];
				if (this.name + "." + ownLab.name == script.字段名)
				{
					return ownLab.value;
				}
			}
			if (script.字段名.Split(new char[]
			{
				'.'
			}).Length > 1)
			{
				foreach (LabNode datLabOp in this.parbodys)
				{
					if (datLabOp.name == script.字段名.Split(new char[]
					{
						'.'
					})[0])
					{
						foreach (DatLab innerLab in datLabOp.dats)
						{
							if (datLabOp.name + "." + innerLab.name == script.字段名)
							{
								return innerLab.value;
							}
						}
					}
				}
			}
			isOK = false;
			return "";
		}

		public BodyLabs GetBodyVals(SkyScript script, out bool 是否找到)
		{
			// With no 目录节点 entries the field is read from this node directly, giving a
			// single-value result.
			if (script.目录节点.Count == 0)
			{
				string value = this.GetTabValue(script, out 是否找到);
				BodyLabs result = new BodyLabs();
				result.dats = new List<string>();
				result.dats.Add(value);
				return result;
			}
			BodyLabs bodyLabs = new BodyLabs();
			是否找到 = this.GetBodyLab(script, bodyLabs, 0);
			return bodyLabs;
		}

		/// <summary>
		/// p indexes 目录节点. At the last level it collects one value per same-named body into
		/// lab.dats. Above that level it recurses into a new BodyLabs per body and stores them in
		/// lab.next. p past the end returns false.
		/// </summary>
		public bool GetBodyLab(SkyScript script, BodyLabs lab, int p = 0)
		{
			bool result = false;
			List<List<LabNode>> groups = LinqExp.GroupByPredicate<LabNode>(this.bodys, LabNode.LabComparers.HasSameNameFunc ?? (LabNode.LabComparers.HasSameNameFunc = new LinqExp.GroupPredicate<LabNode>(LabNode.LabComparers.Instance.HasSameName)));
			if (p >= script.目录节点.Count)
			{
				return result;
			}
			string value = script.目录节点[p];
			foreach (List<LabNode> group in groups)
			{
				if (group[0].name != value)
				{
					continue;
				}
				// At the last level each GetTabValue call overwrites result, so the returned flag
				// reflects the last body read. The return values of the recursive calls are not
				// used.
				result = true;
				lab.name = value;
				if (p == script.目录节点.Count - 1)
				{
					lab.dats = new List<string>();
					foreach (LabNode datLabOp in group)
					{
						string value2 = datLabOp.GetTabValue(script, out result);
						lab.dats.Add(value2);
					}
					continue;
				}
				List<BodyLabs> list = new List<BodyLabs>();
				foreach (LabNode datLabOp2 in group)
				{
					BodyLabs bodyLabs = new BodyLabs();
					datLabOp2.GetBodyLab(script, bodyLabs, p + 1);
					list.Add(bodyLabs);
				}
				lab.next = list;
			}
			return result;
		}

		public LabNode()
		{
			this.dats = new List<DatLab>();
			this.bodys = new List<LabNode>();
			this.parbodys = new List<LabNode>();
		}

		/// <summary>
		/// The passed list is stored as is, replacing the empty list, so later changes to it show
		/// up in this node.
		/// </summary>
		public LabNode(List<DatLab> dats)
		{
			this.dats = new List<DatLab>();
			this.bodys = new List<LabNode>();
			this.parbodys = new List<LabNode>();
			this.dats = dats;
		}

		public string RunScript(string script, string 屏蔽标签字符 = "", bool isAngle = true, string 分隔符 = "、")
		{
			// Unfound data tags are not kept on this path.
			return this.RunScript(script, 屏蔽标签字符, isAngle, false, 分隔符);
		}

		public string GetLabelValue(string script, string BodySplitChar)
		{
			return this.RunScript(script, "", true, BodySplitChar);
		}

		public string RunScript(string script, string 屏蔽标签字符, bool isAngle, bool 是否保留未找到的数据标签, string 分隔符 = "、")
		{
			// Stays set on the node after the call returns.
			this.isAngle = isAngle;
			string text = SkyScript.run(script, this, 屏蔽标签字符, 是否保留未找到的数据标签, 0, 分隔符);
			if (this.ScriptFunction != null)
			{
				text = this.ScriptFunction(text);
			}
			return text;
		}

		public string name;

		public string dataName;

		public int DataId;

		public LabNode Parent;

		/// <summary>
		/// Child bodies. Names may repeat, and same-named bodies are grouped, numbered and read
		/// together.
		/// </summary>
		public List<LabNode> bodys;

		/// <summary>
		/// Inner groups whose fields are addressed as "inner.field" in GetTabValue and
		/// BuildTreeNode.
		/// </summary>
		public List<LabNode> parbodys;

		public bool isAngle;

		public LabNode.RunScriptBackFunction ScriptFunction;

		/// <summary>
		/// Both predicates compare names for equality. They back the grouping delegates cached in
		/// the static fields below.
		/// </summary>
		[Serializable]
		private sealed class LabComparers
		{
			internal bool NamesMatch(LabNode left, LabNode right)
			{
				return left.name == right.name;
			}

			internal bool HasSameName(LabNode left, LabNode right)
			{
				return left.name == right.name;
			}

			public static readonly LabNode.LabComparers Instance = new LabNode.LabComparers();

			public static LinqExp.GroupPredicate<LabNode> NamesEqualFunc;

			public static LinqExp.GroupPredicate<LabNode> HasSameNameFunc;
		}
	}
}
