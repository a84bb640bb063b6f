/*
 * Shows a hover tip for the CAD entity under the cursor and tracks the most recent selection. The
 * constructor subscribes to document-manager events, so each opened or activated document gets its
 * PointMonitor and SelectionAdded handlers once. OnPointMonitor queues a delayed check. If the
 * cursor has stayed within moveThreshold and nothing is selected, ShowEntityInfo builds a label
 * from the entity's data and extended attributes and shows it at the mouse. lastEntityId, tipShown
 * and lastMouseX/Y are shared between these steps, so the same entity is not redrawn and the tip
 * is cleared once the cursor moves away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using System.Windows.Forms;
using Estate.AutoCadCommand.Test;

namespace CadPointTracking
{
	/// <summary>
	/// SelectedIds is static, so a selection recorded through any instance suppresses hover tips
	/// for all of them.
	/// </summary>
	class SelectionTracker
	{
		#region 属性

		/// <summary>
		/// 最近一次选择添加的对象ID
		/// </summary>
		public static List<ObjectId> SelectedIds = new List<ObjectId>();

		#endregion

		#region 字段
		/// <summary>
		/// Documents whose editor already has this tracker's handlers attached, compared by
		/// reference.
		/// </summary>
		List<Document> documents;
		/// <summary>
		/// OldId of the entity whose tip was last built. It is reset to 0 when the tip is cleared,
		/// so the same entity can be shown again.
		/// </summary>
		int lastEntityId;
		/// <summary>
		/// Set once a tip has been shown; until then the hide branch in OnPointMonitor does
		/// nothing.
		/// </summary>
		bool tipShown;
		/// <summary>
		/// Screen position where the tip was last shown, used to decide when the cursor has moved
		/// far enough to hide it.
		/// </summary>
		int lastMouseX;
		int lastMouseY;
		/// <summary>
		/// Distance in pixels on each axis. It is set to 10 in the constructor and used both to
		/// cancel a pending tip and to hide a shown one.
		/// </summary>
		int moveThreshold;
		#endregion

		#region 方法

		#region 初始化
		public SelectionTracker()
		{
			documents = new List<Document>();
			moveThreshold = 10;
			Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentCreated += OnDocumentCreated;
			Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentActivated += OnDocumentActivated;
			// Attaches to the document that is current at construction, since the subscribed
			// events only report later changes.
			AttachToCurrentDocument();
		}
		void OnDocumentCreated(object sender, DocumentCollectionEventArgs e)
		{
			AttachToCurrentDocument();
		}
		void OnDocumentActivated(object sender, DocumentCollectionEventArgs e)
		{
			// Activation attaches only when a current document exists; AttachToCurrentDocument
			// repeats this check itself.
			if (CadUtil.doc != null)
			{
				AttachToCurrentDocument();
			}
		}
		void AttachToCurrentDocument()
		{
			if (CadUtil.doc == null)
			{
				return;
			}
			// A document already in the list has its handlers, so returning here stops them being
			// added twice and firing twice per event.
			foreach (Document document in documents)
			{
				if (CadUtil.doc == document)
				{
					return;
				}
			}
			CadUtil.doc.Editor.PointMonitor += new PointMonitorEventHandler(OnPointMonitor);
			CadUtil.doc.Editor.SelectionAdded += new SelectionAddedEventHandler(OnSelectionAdded);
			documents.Add(CadUtil.doc);
		}
		void OnSelectionAdded(object sender, SelectionAddedEventArgs e)
		{
			// Replaces rather than appends, so the list holds only the objects from the latest
			// SelectionAdded event; any non-empty list blocks hover tips.
			SelectedIds = e.AddedObjects.GetObjectIds().ToList();
		}
		void ShowEntityInfo(ObjectId id)
		{
			// No tip is built while a transaction is open; otherwise BuildLabel runs through
			// LockCAD_t.
			if (CadUtil.CurrentTransaction != null)
			{
				return;
			}
			CadUtil.LockCAD_t(new CadUtil.ObjMangFunction(BuildLabel), true, true);
			void BuildLabel(object t)
			{
				// A null result from GetEn_ ends the call without a tip.
				Entity entity = CadUtil.GetEn_(id, OpenMode.ForWrite);
				if (entity == null)
				{
					return;
				}
				ObjDat dat = new ObjDat(entity, true, true);
				dat.ReadDatLab(false);
				List<ObjDat> dats = new List<ObjDat>();
				dats.Add(dat);
				// The single ObjDat is passed through ToPols_, and its first result supplies every
				// value below.
				dat = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(dats, false)[0];
				// If this is the entity whose tip is already shown, nothing is rebuilt.
				if (lastEntityId == entity.ObjectId.OldId)
				{
					return;
				}
				string areaText = dat.Lab.RunScript(Resources2.StringTable.GetString2(65874), "", true, Resources2.StringTable.GetString2(4544));
				string maxHeightText = dat.Lab.RunScript(Resources2.StringTable.GetString2(65892), "", true, Resources2.StringTable.GetString2(4544));
				string minHeightText = dat.Lab.RunScript(Resources2.StringTable.GetString2(65914), "", true, Resources2.StringTable.GetString2(4544));
				// TryParse leaves 0 when a script result is not a number, and each value is
				// appended only when above 0, so unparsable or zero values are simply omitted.
				double area = 0;
				double maxHeight = 0;
				double minHeight = 0;
				double.TryParse(areaText, out area);
				double.TryParse(maxHeightText, out maxHeight);
				double.TryParse(minHeightText, out minHeight);
				string typeName = dat.type.typeCADcn;
				List<string> tags = new List<string>();
				// When ToPols_ produced more than one part, a fixed tag replaces the remark text;
				// otherwise the remark is added only when non-empty.
				if (dat.PolsObjDats != null && dat.PolsObjDats.Count > 1)
				{
					tags.Add(Resources2.StringTable.GetString2(63978));
				}
				else
				{
					//尝试读取备注
					if (dat.ExtendedData.Text != "")
					{
						tags.Add(dat.ExtendedData.Text);
					}
				}
				//闭合
				if (dat.Version.isClosed)
				{
					tags.Add(Resources2.StringTable.GetString2(65932));
				}
				tags.Add(dat.en.Layer);

				string info = string.Format(Resources2.StringTable.GetString2(65940) + typeName + Resources2.StringTable.GetString2(66044), new object[0]);
				info = info + string.Format(Resources2.StringTable.GetString2(66062), CoreSYS.ListCounter.ListToText<string>(tags, Resources2.StringTable.GetString2(6712), "", new int[0]));
				if (maxHeight > 0)
				{
					info = info + maxHeightText + Resources2.StringTable.GetString2(66078);
				}
				if (minHeight > 0)
				{
					info = info + Resources2.StringTable.GetString2(1242) + minHeightText + Resources2.StringTable.GetString2(66084);
				}
				if (area > 0)
				{
					info = info + Resources2.StringTable.GetString2(1242) + area.ToString() + Resources2.StringTable.GetString2(66090);
				}
				// A closed shape reports one fewer point than ps holds (5 points give 4); an open
				// one reports the full count.
				if (dat.Version.isClosed)
				{
					info = info + Resources2.StringTable.GetString2(66096) + (dat.Version.ps.Count - 1).ToString() + Resources2.StringTable.GetString2(66108);
				}
				else
				{
					info = info + Resources2.StringTable.GetString2(66096) + dat.Version.ps.Count.ToString() + Resources2.StringTable.GetString2(66108);
				}
				if (dat.type.typeCAD == CadObjType.Circle)
				{
					Circle circle = dat.en as Circle;
					double radius = circle.Radius;
					info = info + Resources2.StringTable.GetString2(66114) + radius.ToString(Resources2.StringTable.GetString2(66126));
				}

				string label = string.Format(Resources2.StringTable.GetString2(66134) + info + Resources2.StringTable.GetString2(66214), new object[0]);
				label = label + Resources2.StringTable.GetString2(66310);

				//属性开始
				string nameHeader = string.Format(Resources2.StringTable.GetString2(66522), Resources2.StringTable.GetString2(42776));
				string valueHeader = string.Format(Resources2.StringTable.GetString2(66522), Resources2.StringTable.GetString2(8084));
				string codeHeader = string.Format(Resources2.StringTable.GetString2(66622), Resources2.StringTable.GetString2(66722));
				label = label + BuildRow(nameHeader, valueHeader, codeHeader, Resources2.StringTable.GetString2(66732), 16, Resources2.StringTable.GetString2(66748));

				// Recorded before the rows are built, so a later hover on this entity returns
				// early.
				lastEntityId = entity.ObjectId.OldId;

				List<TextBoxDat> boxes = BuildTextBoxes(dat.ExtendedData);
				int reservedHeight = 83;
				// Rows that fit the working area under the mouse: 83 reserved, 17 per row, integer
				// result halved, minus 3. For example, a height of 1040 gives 957 / 17 = 56, then
				// 28, then 25 rows.
				int maxRows = (Screen.GetWorkingArea(Control.MousePosition).Height - reservedHeight) / 17 / 2 - 3;
				int fontSize = 16;
				for (int index = 0; index < boxes.Count; index++)
				{
					TextBoxDat box = boxes[index];
					string background = "";
					//两行换色
					if ((index + 1) % 2 == 0)
					{
						background = Resources2.StringTable.GetString2(66760);
					}
					string name;
					string value;
					string code;
					bool isCass = TryGetCassName(dat, box, out name, out value, out code);
					// Once the limit is reached, one summary row gives the count of remaining
					// attributes and the loop stops; 40 attributes with 25 rows reports 15.
					if (index >= maxRows)
					{
						string moreRow = Resources2.StringTable.GetString2(47300) + fontSize.ToString() + Resources2.StringTable.GetString2(47328);
						moreRow = moreRow + Resources2.StringTable.GetString2(67076) + background + Resources2.StringTable.GetString2(47552) + fontSize.ToString()
							+ Resources2.StringTable.GetString2(67192) + (boxes.Count - index).ToString()
							+ Resources2.StringTable.GetString2(67280) + fontSize.ToString() + Resources2.StringTable.GetString2(67344);
						label = label + moreRow;
						break;
					}
					string nameCell = string.Format(Resources2.StringTable.GetString2(66776), name ?? "");
					string valueCell = string.Format(Resources2.StringTable.GetString2(66776), value);
					string codeCell = string.Format(Resources2.StringTable.GetString2(66876), code + Resources2.StringTable.GetString2(1242));
					// Rows resolved to a CASS name use a different code-cell format, with code
					// holding the looked-up name.
					if (isCass)
					{
						codeCell = string.Format(Resources2.StringTable.GetString2(66976), code + Resources2.StringTable.GetString2(1242));
					}
					label = label + BuildRow(nameCell, valueCell, codeCell, background, fontSize, Resources2.StringTable.GetString2(66748));
				}
				label = label + Resources2.StringTable.GetString2(67418);

				//显示属性
				CoreSYS.Steep.SteepShowXY(label, Control.MousePosition.X, Control.MousePosition.Y);
				// Saved so OnPointMonitor can measure how far the cursor moves from the shown tip.
				lastMouseX = Control.MousePosition.X;
				lastMouseY = Control.MousePosition.Y;
				tipShown = true;
			}
		}
		/// <summary>
		/// 读取CASS属性名称
		/// </summary>
		/// <param name="dat">对象</param>
		/// <param name="box">属性</param>
		/// <param name="name">返回名称</param>
		/// <param name="value">返回值</param>
		/// <param name="code">返回编码</param>
		/// <returns></returns>
		bool TryGetCassName(ObjDat dat, TextBoxDat box, out string name, out string value, out string code)
		{
			// Outputs start as the box's name, value and code text, so a false return still leaves
			// usable values for the row.
			name = box.name;
			value = box.value;
			code = box.yzText;
			// Only a box whose upper-cased name equals one resource string is looked up; every
			// other box returns false at once.
			if (box.name.ToUpper() != Resources2.StringTable.GetString2(15948))
			{
				return false;
			}
			string cassName = "";
			// The lookup needs a non-empty prefix and an assigned CodeToName delegate; otherwise
			// cassName stays empty and the method returns false.
			if (dat.ExtendedData.CASS码_前缀 != "" && LanriNex.FireSteep.CassHelp.CodeToName != null)
			{
				string modules = "";
				LanriNex.FireSteep.CassHelp.CodeToName(dat.ExtendedData.CASS码_前缀, ref cassName, ref modules);
			}
			if (cassName == "")
			{
				return false;
			}
			code = cassName;
			return true;
		}
		#endregion

		void OnPointMonitor(object sender, PointMonitorEventArgs e)
		{
			bool shown = false;
			// Hovering is ignored while a CAD command runs, when there is no document, and while
			// isOffSXView (the attribute view turned off) is set.
			if (CadUtil.Exp.sv.IsCADCommandActive || CadUtil.doc == null)
			{
				return;
			}
			if (LanriNex.FireSteep.CassHelp.isOffSXView)
			{
				return;
			}
			// Only the first object id of the first picked path is considered.
			FullSubentityPath[] paths = e.Context.GetPickedEntities();
			if (paths.Length != 0)
			{
				ObjectId[] ids = paths[0].GetObjectIds();
				if (ids.Length != 0)
				{
					ObjectId id = ids[0];
					//已经显示的则不重复显示
					if (lastEntityId == id.OldId)
					{
						return;
					}
					// The position captured here is compared again when the queued function runs
					// after 350. A tip appears only if the cursor stayed within moveThreshold on
					// both axes and nothing is selected.
					int x = Control.MousePosition.X;
					int y = Control.MousePosition.Y;
					CadUtil.Exp.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(delegate
					{
						int dx = Math.Abs(Control.MousePosition.X - x);
						int dy = Math.Abs(Control.MousePosition.Y - y);
						if (dx >= moveThreshold)
						{
							return;
						}
						if (dy >= moveThreshold)
						{
							return;
						}
						if (SelectedIds.Count != 0)
						{
							return;
						}
						ShowEntityInfo(id);
						shown = true;
					}), 350);
				}
			}
			// shown is only set inside the queued function.
			if (!shown)
			{
				// Hiding needs a shown tip and a move of more than moveThreshold on both axes from
				// where it appeared; a move of 15 in X and 5 in Y keeps the tip.
				if (!tipShown)
				{
					return;
				}
				if (Math.Abs(Control.MousePosition.X - lastMouseX) <= moveThreshold)
				{
					return;
				}
				if (Math.Abs(Control.MousePosition.Y - lastMouseY) <= moveThreshold)
				{
					return;
				}
				// Clearing the tip also resets lastEntityId so the same entity can be shown again.
				CoreSYS.Steep.SteepShow("");
				lastEntityId = 0;
			}
		}
		#endregion

		/// <summary>
		/// Copies characters outside '&lt;'…'&gt;' spans and drops those spans. When the span
		/// collected so far equals one resource string, a replacement string is appended in its
		/// place.
		/// </summary>
		string HtmlToText(string html)
		{
			StringBuilder text = new StringBuilder();
			bool inTag = false;
			string tag = "";
			for (int index = 0; index < html.Length; index++)
			{
				if (inTag)
				{
					tag = tag + html[index].ToString();
					if (html[index] == '>')
					{
						inTag = false;
					}
					if (tag == Resources2.StringTable.GetString2(47288))
					{
						text.Append(Resources2.StringTable.GetString2(2714));
					}
				}
				else if (html[index] == '<')
				{
					inTag = true;
					tag = html[index].ToString();
				}
				else
				{
					text.Append(html[index]);
				}
			}
			return text.ToString();
		}

		/// <summary>
		/// Concatenates cells for name, value and code, each using the given font size and
		/// background; the first two also use the given alignment. Defaults apply when the caller
		/// omits them.
		/// </summary>
		string BuildRow(string name, string value, string code, string background = "cccccc", int fontSize = 16, string align = "left")
		{
			string row = Resources2.StringTable.GetString2(47300) + fontSize.ToString() + Resources2.StringTable.GetString2(47328);
			row = row + Resources2.StringTable.GetString2(47336) + align + Resources2.StringTable.GetString2(47362) + background + Resources2.StringTable.GetString2(47422) + fontSize.ToString() + Resources2.StringTable.GetString2(47328);
			row = row + Resources2.StringTable.GetString2(1242) + name + Resources2.StringTable.GetString2(47446) + fontSize.ToString() + Resources2.StringTable.GetString2(47488);
			row = row + Resources2.StringTable.GetString2(47336) + align + Resources2.StringTable.GetString2(47362) + background + Resources2.StringTable.GetString2(47552) + fontSize.ToString() + Resources2.StringTable.GetString2(47328)
				+ value + Resources2.StringTable.GetString2(47446) + fontSize.ToString() + Resources2.StringTable.GetString2(47488);
			row = row + Resources2.StringTable.GetString2(47578) + background + Resources2.StringTable.GetString2(47552) + fontSize.ToString() + Resources2.StringTable.GetString2(47328) + code + Resources2.StringTable.GetString2(47670);
			return row;
		}

		#region 代码
		public List<TextBoxDat> BuildTextBoxes(ObjZD data)
		{
			List<TextBoxDat> result = new List<TextBoxDat>();
			for (int i = 0; i < data.xdat.Count; i++)
			{
				string name = data.xdat[i].ToZDNameString();
				string ream = "";
				// ream is only filled for CASS data and is cleared when GetReam returns the name
				// unchanged.
				if (data.IsCass)
				{
					ream = LanriNex.Engine.CadDatOp.CadDatOperator.GetReam(name);
					if (ream == name)
					{
						ream = "";
					}
				}
				string value = data.xdat[i].value;
				TextBoxDat box = new TextBoxDat()
				{
					name = name,
					ream = ream,
					value = value,
					SortIndex = i + 100,
					helpText = string.Format(
Resources2.StringTable.GetString2(8174),
data.xdat[i].name, data.xdat[i].index, (int)data.xdat[i].cadCode, data.xdat[i].cadCode.ToString(), ream)
				};
				box.yzText = data.xdat[i].cadCode.ToString();
				//判断是否置顶
				for (int topIndex = 0; topIndex < LanriNex.AppState.AppConfig.sx置顶字段.Count; topIndex++)
				{
					if (LanriNex.AppState.AppConfig.sx置顶字段[topIndex] == box.name)
					{
						box.SortIndex = (topIndex + 1) * 0.0001;
					}
				}
				// Only boxes with isAdd set are kept; the rest are built and dropped.
				if (box.isAdd)
				{
					result.Add(box);
				}
			}
			// Sorting by SortIndex keeps pinned fields together as one group, apart from the
			// others.
			CoreSYS.LinqExp.SortSky<TextBoxDat>(result,
				new CoreSYS.LinqExp.SortPredicate<TextBoxDat>((x, y) => x.SortIndex > y.SortIndex));

			return result;
		}
		#endregion
	}
}
