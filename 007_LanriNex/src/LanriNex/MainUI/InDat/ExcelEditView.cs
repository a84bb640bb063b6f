/*
 * Lets a user edit the objects of one CAD layer as a spreadsheet and write the edits back to the
 * drawing. On construction, InitControl exports every object type of the layer into a new workbook
 * file. Each type gets its own sheet, with an id column, a text column for text entities and one
 * column per extended-data field. The file opens in an embedded ExcelOp whose window is kept over
 * skyTitlePanel4. Refresh and Save both run compareWithExcel, which reads a copy of the saved
 * workbook, links each data row to the object whose ObjectId.OldId matches its id cell, and lists
 * problems in the tree. Save then runs excel2layer, which uses those links: objects with no row
 * are deleted after confirmation, and every other object gets its text and fields replaced from
 * its row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using CoreUI;
using CoreUI.TabMenu;
using Resources2;
using RalvoDor;
using LanriNex.Engine.CadDatOp;
using LanriNex.Engine.DatError;
using LanriNex.Engine.Exp;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using LanveRix.MainUI;
using Sky.Script;
using SuperExcel.ExcelCore;

namespace LanriNex.MainUI.InDat
{
	/// <summary>
	/// Hosts one layer's edit session and owns one workbook file in excelFile, which is deleted
	/// when its tab closes, provided the embedded editor was created.
	/// </summary>
	public class ExcelEditView : UserControl
	{
		/// <summary>
		/// Layer being edited; its object lists are read on export, replaced for polylines in
		/// createExcel, and matched against sheet names by GetObjDat.
		/// </summary>
		private Layer layer;

		/// <summary>
		/// Embedded spreadsheet host; stays null in built-in editor mode, because InitControl
		/// returns before creating it.
		/// </summary>
		public ExcelOp officeOp1;

		/// <summary>
		/// Path of the exported workbook, chosen by InitControl as the first numbered name not yet
		/// on disk.
		/// </summary>
		public string excelFile = "";

		private bool isBuiltInEditor;

		private TreeNode currentTreeNode;

		/// <summary>
		/// Marks that the workbook may differ from the layer. It is set on any cell selection and
		/// when compareWithExcel finds Saved true, and cleared only after a successful write-back;
		/// Save and tab close act when this or officeOp1.Saved is true.
		/// </summary>
		private bool isInside;

		/// <summary>
		/// Header text of the id column; cells under it hold the ObjectId.OldId of the row's
		/// object, which is how rows are matched back to objects.
		/// </summary>
		public static string idName = StringTable.GetString2(47234);

		/// <summary>
		/// Header text of the column holding DBText or MText contents; excel2layer writes that
		/// column to the entity rather than to extended data.
		/// </summary>
		public static string txtName = StringTable.GetString2(47250);

		/// <summary>
		/// Position of the last selected cell, stored by listNav together with zdValue.
		/// </summary>
		private string txtSheetName = "";

		private int txtListNum = -1;

		private string txtABC = "";

		private int txtColNum = -1;

		private int txtRowNum = -1;

		private string zdValue = "";

		private IContainer components;

		private ImageList imgLst1;

		private SkyTitlePanel skyTitlePanel1;

		private ToolStrip topTooBar;

		private ToolStripButton topBtn_Refresh;

		private ToolStripButton topBtn_Save;

		private ToolStripButton topBtn_CZGX;

		private ToolStripButton topBtn_UnEdit;

		private SplitContainer splitContainer1;

		private SkyTitlePanel skyTitlePanel2;

		public SkyTree skyTree1;

		private SkyTitlePanel skyTitlePanel3;

		private Button zoomBtn;

		private SkyTitlePanel skyTitlePanel4;

		private Label label1;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripButton toolStripButton1;

		public ExcelEditView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Order matters: InitControl needs layer assigned first and creates officeOp1, which the
		/// VisibleChanged handler later uses. The tab-close handler is raised for other tabs too,
		/// so it filters on T.con.
		/// </summary>
		public ExcelEditView(Layer layer, bool is内置编辑器 = false)
		{
			InitializeComponent();
			isBuiltInEditor = is内置编辑器;
			splitContainer1.Panel1Collapsed = true;
			skyTitlePanel1.SetALLCon(splitContainer1, null);
			this.layer = layer;
			Text = Text + string.Format(StringTable.GetString2(14276), this.layer.Name);
			InitControl();
			TabOpRight.TabCloseEvent += AnBtn_AddXQDRw_SaveBase2_TabCloseEvent;
			// AfterSelect, not a double click, drives the jump despite the handler name; the
			// MouseDown handler covers clicking a node that is already selected, which raises no
			// AfterSelect.
			this.skyTree1.AfterSelect += treeView1_NodeMouseDoubleClick;
			this.skyTree1.MouseDown += skyTree1_MouseUp;
			// Each time the view becomes visible, the external spreadsheet window is moved back
			// over skyTitlePanel4, using that panel's screen position and size.
			this.VisibleChanged += delegate
			{
				if (Visible)
				{
					Point pos = skyTitlePanel4.PointToScreen(skyTitlePanel4.Location);
					if (!is内置编辑器)
					{
						officeOp1.xls1.SetWindows(pos.X, pos.Y, skyTitlePanel4.Width, skyTitlePanel4.Height);
					}
				}
			};
		}

		/// <summary>
		/// Handles MouseDown despite its name. When the selection still equals the node recorded by
		/// the last AfterSelect, it repeats the jump, so re-clicking a node shows its cell or
		/// object again.
		/// </summary>
		private void skyTree1_MouseUp(object sender, MouseEventArgs e)
		{
			if (currentTreeNode == skyTree1.SelectedNode)
			{
				AnBtn_AddExistTreeItem_Click();
			}
		}

		/// <summary>
		/// Jumps to what a tree node points at. A node tagged with a cell scrolls the spreadsheet
		/// to that cell and flashes it: one scheduled callback (delay 100) sets the info color, and
		/// a nested one restores the color read beforehand. Untagged nodes with a CAD object fly
		/// the view to it; nodes with neither do nothing.
		/// </summary>
		private void AnBtn_AddExistTreeItem_Click()
		{
			if (currentTreeNode == null)
			{
				return;
			}
			NodeItem nodeItem = currentTreeNode.Tag as NodeItem;
			if (nodeItem == null)
			{
				return;
			}
			if (nodeItem.tag != null)
			{
				Sky.Script.单元格 cell = nodeItem.tag as Sky.Script.单元格;
				officeOp1.xls1.CellText.ShowCell(cell.位置.工作表_名称, cell.位置.列号, cell.位置.行号);
				ColorIndex index = officeOp1.xls1.CellFormat.GetCellColor(cell.位置.工作表_序号, new SuperExcel.ExcelCore.Cell(cell.位置.列号, cell.位置.行号));
				CadUtil.Exp.eve.sRun.AddFunOne(delegate
				{
					officeOp1.xls1.CellFormat.SetCellColor(cell.位置.工作表_序号, new SuperExcel.ExcelCore.Cell(cell.位置.列号, cell.位置.行号), ColorIndex.info);
					CadUtil.Exp.eve.sRun.AddFunOne(delegate
					{
						officeOp1.xls1.CellFormat.SetCellColor(cell.位置.工作表_序号, new SuperExcel.ExcelCore.Cell(cell.位置.列号, cell.位置.行号), index);
					}, 100);
				}, 100);
			}
			else if (nodeItem.FirstObj != null)
			{
				nodeItem.FlyTo(60d, true, false);
			}
		}

		private void treeView1_NodeMouseDoubleClick(object sender, TreeViewEventArgs e)
		{
			currentTreeNode = skyTree1.SelectedNode;
			AnBtn_AddExistTreeItem_Click();
		}

		/// <summary>
		/// Finds the object list whose first object's typeCADcn equals the sheet name, the name
		/// createExcel gave the sheet, and returns the first match or null. Each type list must
		/// hold at least one object, since Objs[0] is read.
		/// </summary>
		private List<ObjDat> GetObjDat(string objName)
		{
			foreach (LayObjs objt in this.layer.ObjDats_.ObjTypes)
			{
				if (objt.Objs[0].type.typeCADcn == objName)
				{
					return objt.Objs;
				}
			}
			return null;
		}

		/// <summary>
		/// Checks the saved workbook against the layer and returns one tree node per sheet with
		/// findings. noInExcels counts blocking errors: unmatched sheets, a missing or repeated id
		/// header, repeated headers, empty or unknown ids, and ids used by more than one row.
		/// noObjDats counts objects with no row; addZD and delZD count extra and missing headers;
		/// upZD stays 0. Each matched row cell is stored on its object in the reference list named
		/// by entry 45882, which excel2layer reads.
		/// </summary>
		private List<NodeItem> compareWithExcel(out int noObjDats, out int noInExcels, out NxOp nop, out int addZD, out int delZD, out int upZD)
		{
			List<NodeItem> nodes = new List<NodeItem>();
			noObjDats = 0;
			noInExcels = 0;
			addZD = 0;
			delZD = 0;
			upZD = 0;
			// Saved being true is treated as a sign of changes, so the session is flagged before
			// saving.
			if (officeOp1.Saved)
			{
				isInside = true;
			}
			// Reading goes through a copy whose name contains a new GUID rather than through the
			// editor's own file; the copy is deleted right after Open, and all further reads use
			// nop.
			officeOp1.SaveActiveWorkbook();
			string filePa = officeOp1.file;
			string tempPlace = StringTable.GetString2(4550);
			Guid guid = Guid.NewGuid();
			string 原始差异文件备份_路径 = filePa + tempPlace + guid.ToString() + StringTable.GetString2(45722);
			File.Copy(officeOp1.file, 原始差异文件备份_路径);
			nop = new NxOp();
			nop.Open(原始差异文件备份_路径);
			File.Delete(原始差异文件备份_路径);
			Sky.Script.表格 excel = new Sky.Script.表格(nop);
			// Sheets are numbered from 1. For each sheet, six category nodes collect findings; a
			// category is attached only if it gets children, and the sheet is returned only if it
			// got a message node or an attached category.
			for (int i = 1; i <= nop.sheet.SheetCout; i++)
			{
				string sheetName = excel.工作表.序号转名称(i);
				NodeItem sheet = new NodeItem(sheetName, true, false, false);
				sheet.ICO = 1;
				NodeItem noElecElement = new NodeItem(StringTable.GetString2(45734), true, false, false);
				NodeItem repeatID = new NodeItem(StringTable.GetString2(45756), true, false, false);
				NodeItem repeatName = new NodeItem(StringTable.GetString2(45778), true, false, false);
				NodeItem addSomeZDs = new NodeItem(StringTable.GetString2(45792), false, true, false);
				NodeItem delSomeZDs = new NodeItem(StringTable.GetString2(14242), false, true, false);
				NodeItem changeSomeZDValues = new NodeItem(StringTable.GetString2(45804), false, true, false);
				CadUtil.Exp.sel.OutMsg(string.Format(StringTable.GetString2(45816), sheetName));
				List<ObjDat> objDats = GetObjDat(sheetName);
				List<Sky.Script.单元格> listAll = new List<Sky.Script.单元格>();
				// A sheet with no matching object type gets one message node, counts as an error
				// and skips all further checks.
				if (objDats == null)
				{
					new NodeItem(string.Format(StringTable.GetString2(45840), excel.工作表.序号转名称(i)), sheet, (ContextMenuStrip)null, true)
					{
						ICO = 4
					};
					noInExcels++;
					nodes.Add(sheet);
					continue;
				}
				// Row links from an earlier comparison are cleared first, so repeated Refresh runs
				// do not pile up links on the same object.
				foreach (ObjDat objDat in objDats)
				{
					objDat.body_.GetObjRef(StringTable.GetString2(45882)).objs.Clear();
					objDat.body_.GetObjRef(StringTable.GetString2(45916)).objs.Clear();
				}
				// Header cells are the non-empty cells of row 1, from column 1 to the column count
				// of that row.
				int col = nop.sheet.GetColumnCout(i, 1);
				for (int j = 1; j <= col; j++)
				{
					Sky.Script.单元格 temp = excel[i, j, 1];
					if (temp.内容 != "")
					{
						listAll.Add(temp);
					}
				}
				List<Sky.Script.单元格> list = (from t in listAll
					where t.内容 == idName
					select t).ToList();
				// Exactly one id header is required because it picks the column read for every
				// data row; zero, or two or more, stops this sheet's checks.
				if (list.Count == 0)
				{
					new NodeItem(string.Format(StringTable.GetString2(45956) + idName + StringTable.GetString2(45966), excel.工作表.序号转名称(i)), sheet, (ContextMenuStrip)null, true)
					{
						ICO = 4
					};
					noInExcels++;
					nodes.Add(sheet);
					continue;
				}
				if (list.Count >= 2)
				{
					new NodeItem(string.Format(StringTable.GetString2(45980) + idName + StringTable.GetString2(45996), excel.工作表.序号转名称(i)), sheet, (ContextMenuStrip)null, true)
					{
						ICO = 4
					};
					noInExcels++;
					nodes.Add(sheet);
					continue;
				}
				// Expected headers are the objects' field names plus the id name, with the text
				// name put in front for text types. A delete node tags the header cell at column
				// k2 + 1, the name's position in this list.
				List<string> zds = LayObjs.GetZDnames(objDats);
				zds.Insert(0, idName);
				if (objDats[0].type.typeCAD == CadObjType.DBText || objDats[0].type.typeCAD == CadObjType.MText)
				{
					zds.Insert(0, txtName);
				}
				// An expected header absent from row 1 becomes a delete-field node; these are
				// counted in delZD and do not block saving.
				for (int k2 = 0; k2 < zds.Count; k2++)
				{
					string zd = zds[k2];
					if (listAll.Where((Sky.Script.单元格 t) => t.内容 == zd).Count() == 0)
					{
						NodeItem delZDItem = new NodeItem(zd, delSomeZDs, (ContextMenuStrip)null, true);
						delZDItem.ICO = 1;
						delZDItem.tag = excel[i, k2 + 1, 1];
						delZD++;
					}
				}
				// A header that matches no expected name becomes an add-field node, counted in
				// addZD; it does not block saving either.
				foreach (Sky.Script.单元格 item in listAll)
				{
					Sky.Script.单元格 zd = item;
					if (zds.Where((string t) => t == zd.内容).Count() == 0)
					{
						NodeItem addZDItem = new NodeItem(zd.内容, addSomeZDs, (ContextMenuStrip)null, true);
						addZDItem.ICO = 1;
						addZDItem.tag = zd;
						addZD++;
					}
				}
				// Headers are grouped by equal text; every cell of a group with two or more
				// members is listed and counted as an error.
				List<List<Sky.Script.单元格>> grps = SkyExtensions.fz分组(listAll, (Sky.Script.单元格 a, Sky.Script.单元格 b) => a.内容 == b.内容);
				foreach (List<Sky.Script.单元格> v in grps)
				{
					if (v.Count <= 1)
					{
						continue;
					}
					foreach (Sky.Script.单元格 cc in v)
					{
						NodeItem ccItem = new NodeItem(string.Format(StringTable.GetString2(46006), cc.内容, cc.位置.列名, cc.位置.行号), repeatName, (ContextMenuStrip)null, true);
						ccItem.ICO = 4;
						ccItem.tag = cc;
						noInExcels++;
					}
				}
				int rowCount = nop.sheet.GetRowCout(i);
				List<Sky.Script.单元格> ss = new List<Sky.Script.单元格>();
				// Maps ObjectId.OldId text to its object, the same value createExcel wrote in the
				// id column; when two objects share a key, the first one is kept.
				Dictionary<string, ObjDat> keyID = new Dictionary<string, ObjDat>();
				foreach (ObjDat dat in objDats)
				{
					if (!keyID.ContainsKey(((DBObject)dat.en).ObjectId.OldId.ToString()))
					{
						keyID.Add(((DBObject)dat.en).ObjectId.OldId.ToString(), dat);
					}
				}
				// Data rows start at row 2: l runs from 1 to rowCount - 1 and reads row l + 1, so
				// rowCount 5 checks rows 2 to 5. An id found in keyID links the row cell to that
				// object; an unknown id or an empty cell is an error.
				for (int l = 1; l < rowCount; l++)
				{
					Sky.Script.单元格 tempCell = excel[i, list[0].位置.列号, l + 1];
					string id = tempCell.内容;
					ss.Add(tempCell);
					if (id != "")
					{
						if (!keyID.ContainsKey(id))
						{
							NodeItem jsonNoObjDatNode = new NodeItem(string.Format(StringTable.GetString2(46032), tempCell.位置.行号, tempCell.内容), noElecElement, (ContextMenuStrip)null, true);
							jsonNoObjDatNode.tag = tempCell;
							jsonNoObjDatNode.ICO = 4;
							noInExcels++;
						}
						else
						{
							keyID[id].body_.Add(StringTable.GetString2(45882), tempCell);
						}
						continue;
					}
					NodeItem jsonNull = new NodeItem(string.Format(StringTable.GetString2(46088), tempCell.位置.行号, tempCell.内容), noElecElement, (ContextMenuStrip)null, true);
					jsonNull.tag = tempCell;
					jsonNull.ICO = 4;
					noInExcels++;
				}
				// An object linked by two or more rows is an error for each of those rows: with 3
				// rows, 3 nodes are added and noInExcels grows by 3.
				foreach (ObjDat value in objDats)
				{
					List<object> repeatCells = value.body_.GetObjRefObjDats(new string[] { StringTable.GetString2(45882) });
					if (repeatCells.Count >= 2)
					{
						foreach (object repeatCell in repeatCells)
						{
							Sky.Script.单元格 v = repeatCell as Sky.Script.单元格;
							NodeItem vItem = new NodeItem(string.Format(StringTable.GetString2(46116), v.位置.行号, v.内容, repeatCells.Count), repeatID, (ContextMenuStrip)null, true);
							vItem.tag = v;
							vItem.ICO = 4;
							noInExcels++;
						}
					}
				}
				// Objects left with no row go under the last category and into noObjDats;
				// excel2layer deletes them after confirmation.
				foreach (ObjDat dat in objDats)
				{
					if (dat.body_.GetObjRef(StringTable.GetString2(45882)).Cout == 0)
					{
						NodeItem flyItem = new NodeItem(dat, changeSomeZDValues, true);
						flyItem.tagText = "";
						flyItem.ICO = 3;
						noObjDats++;
					}
				}
				NodeAdd(sheet, noElecElement);
				NodeAdd(sheet, repeatID);
				NodeAdd(sheet, repeatName);
				NodeAdd(sheet, addSomeZDs);
				NodeAdd(sheet, delSomeZDs);
				NodeAdd(sheet, changeSomeZDValues);
				if (sheet.body.Count != 0)
				{
					nodes.Add(sheet);
				}
			}
			CadUtil.Exp.sel.OutMsg(string.Format(StringTable.GetString2(46164)));
			return nodes;
		}

		/// <summary>
		/// Resets the category icon and attaches the category to the sheet only when it has
		/// children.
		/// </summary>
		private void NodeAdd(NodeItem sheet, NodeItem node)
		{
			node.ICO = 0;
			if (node.body.Count != 0)
			{
				sheet.body.Add(node);
			}
		}

		/// <summary>
		/// Repaints the button state before the comparison; any exception ends the run silently,
		/// and the button is restored either way.
		/// </summary>
		private void topBtn_Refresh_Click(object sender, EventArgs e)
		{
			topBtn_Refresh.Text = StringTable.GetString2(46182);
			topBtn_Refresh.Enabled = false;
			this.Refresh();
			try
			{
				int noObjDats;
				int noInExcels;
				NxOp wb;
				int addZD;
				int delZD;
				int upZD;
				List<NodeItem> nodes = compareWithExcel(out noObjDats, out noInExcels, out wb, out addZD, out delZD, out upZD);
				showTree(nodes);
			}
			catch (Exception)
			{
			}
			topBtn_Refresh.Text = StringTable.GetString2(46198);
			topBtn_Refresh.Enabled = true;
		}

		/// <summary>
		/// Rebuilds the tree from the node models, adding each built TreeNode and summing the error
		/// counts GetNode reports. With results, the first node is selected and the tree panel
		/// shown; with none, the panel is collapsed and a message shown.
		/// </summary>
		private void showTree(List<NodeItem> nodes)
		{
			skyTree1.Nodes.Clear();
			skyTree1.BeginUpdate();
			int count = 0;
			for (int i = 0; i < nodes.Count; i++)
			{
				CadUtil.Exp.sel.OutMsg(string.Format(StringTable.GetString2(46206), i + 1, nodes.Count));
				int errorNum = 0;
				if (nodes[i] != null)
				{
					TreeNode tn = nodes[i].GetNode(out errorNum);
					if (tn != null)
					{
						skyTree1.Nodes.Add(tn);
					}
				}
				count += errorNum;
			}
			skyTree1.ExpandAll();
			zoomBtn.Size = new Size(40, 26);
			if (skyTree1.Nodes.Count != 0)
			{
				skyTree1.SelectedNode = skyTree1.Nodes[0];
				skyTree1.SelectedNode.EnsureVisible();
				splitContainer1.Panel1Collapsed = false;
			}
			else
			{
				splitContainer1.Panel1Collapsed = true;
				Steep.SteepShow(StringTable.GetString2(46242));
			}
			skyTree1.EndUpdate();
		}

		/// <summary>
		/// Acts only on this view's tab. When changes are flagged and the user agrees, the workbook
		/// is written to the layer; a failed write returns false and leaves the file on disk. Every
		/// other path with an editor closes the workbook, deletes its file and returns true.
		/// </summary>
		private bool AnBtn_AddXQDRw_SaveBase2_TabCloseEvent(int index, CoreUI.TabMenu.TabPar T)
		{
			if (T.con != this)
			{
				return true;
			}
			if (officeOp1 == null)
			{
				return true;
			}
			string oldfilePa = officeOp1.file;
			if ((officeOp1.Saved || isInside) && OSEnvironment.ShowBox(string.Format(StringTable.GetString2(46272)), StringTable.GetString2(3214)))
			{
				if (!SaveExcelToCad())
				{
					return false;
				}
				isInside = false;
			}
			// The workbook is closed before its file is deleted, and DoEvents lets the close
			// finish first. A failed save (no workbook open, a read-only file) does not keep the
			// tab open, as the file is deleted anyway.
			try
			{
				officeOp1.SaveActiveWorkbook();
			}
			catch (Exception)
			{
			}
			officeOp1.CloseExcel();
			OsHelper.DoEvents(0);
			File.Delete(oldfilePa);
			return true;
		}

		private void zoomBtn_Click(object sender, EventArgs e)
		{
			splitContainer1.Panel1Collapsed = true;
		}

		/// <summary>
		/// Assigning Hidden replaces every other attribute flag of the file rather than adding one.
		/// </summary>
		private void HidenFile(string fileName)
		{
			FileInfo fileInfo = new FileInfo(fileName);
			if (fileInfo.Exists)
			{
				fileInfo.Attributes = FileAttributes.Hidden;
			}
		}

		/// <summary>
		/// Returns the integer after the first dot: "W.3" gives 3, while "W", "W.x" and an empty
		/// string give 0; for "W.2.5" only "2" is parsed, giving 2.
		/// </summary>
		private int CharCompare(string item)
		{
			string[] items = item.Split(new char[1]
			{
				'.'
			});
			if (items.Length > 1)
			{
				if (int.TryParse(items[1], out int itemInt))
				{
					return itemInt;
				}
				return 0;
			}
			return 0;
		}

		/// <summary>
		/// Groups field names by the part before the first dot, orders each group with SortSky
		/// using CharCompare on both names, then joins the groups. For "W.2", "H", "W.1", the names
		/// W.2 and W.1 share a group and are compared on suffixes 2 and 1, while H, with suffix 0,
		/// forms its own group.
		/// </summary>
		public List<string> zdSort(List<string> zds)
		{
			List<string> newZDs = new List<string>();
			List<List<string>> zdGroups = SkyExtensions.fz分组(zds, (string a, string b) => a.Split(new char[1]
			{
				'.'
			})[0] == b.Split(new char[1]
			{
				'.'
			})[0]);
			for (int groupIndex = 0; groupIndex < zdGroups.Count; groupIndex++)
			{
				List<string> newlist = zdGroups[groupIndex];
				newlist.SortSky((string a, string b) => CharCompare(a) > CharCompare(b));
				newZDs.AddRange(newlist);
			}
			return newZDs;
		}

		/// <summary>
		/// Writes the layer into a new workbook at excelPath and always returns true. All sheets
		/// are made first: the default sheet is renamed to the first type's name, and each further
		/// type gets a copy of it before any data is written. Then, per type, fields are read from
		/// the drawing and polylines go through PolsOp.ToPols_.
		/// </summary>
		private bool createExcel(Layer layer, string excelPath)
		{
			NxOp newExcelWB = new NxOp();
			newExcelWB.OpenNewVoid(excelPath);
			HidenFile(excelPath);
			Sky.Script.表格 excel = new Sky.Script.表格(newExcelWB);
			CadUtil.Exp.sel.OutMsg(StringTable.GetString2(46286));
			string firstSheetName = "";
			for (int i = 0; i < layer.ObjDats.ObjTypes.Count; i++)
			{
				string newSheetName = layer.ObjDats.ObjTypes[i].Objs[0].type.typeCADcn;
				if (i == 0)
				{
					newExcelWB.sheet.RenName(StringTable.GetString2(46310), newSheetName);
					firstSheetName = newSheetName;
					continue;
				}
				newExcelWB.sheet.CopySheet2(firstSheetName, newSheetName);
			}
			for (int i = 0; i < layer.ObjDats.ObjTypes.Count; i++)
			{
				LayObjs layObjs = layer.ObjDats.ObjTypes[i];
				for (int p = 0; p < layObjs.Objs.Count; p++)
				{
					ObjDat readDat = layObjs.Objs[p];
					if ((p + 1) % 100 == 0)
					{
						CadUtil.Exp.sel.OutMsg(string.Format(StringTable.GetString2(46326), readDat.type.typeCADcn, p + 1, layObjs.Objs.Count));
					}
					// Field values, and vertices for polylines, are loaded here before any column
					// list or cell value is built from them.
					readDat.ReadZD_(false);
					if (layObjs.type == CadObjType.Polyline)
					{
						readDat.ReadVer_(false);
					}
				}
				List<ObjDat> ObjDats = layObjs.Objs;
				if (layObjs.type == CadObjType.Polyline)
				{
					List<ObjDat> pols;
					ObjDats = PolsOp.ToPols_(layObjs.Objs, out pols, false);
				}
				// From here layObjs.Objs holds the list ToPols_ returned, which is what GetObjDat
				// and excel2layer later see.
				layObjs.Objs = ObjDats;
				string sheetName = ObjDats[0].type.typeCADcn;
				// Column order is id in column 1, text in column 2 for DBText and MText, then the
				// sorted field names; listNav reads ids from column 1.
				List<string> zds = LayObjs.GetZDnames(ObjDats);
				zds = zdSort(zds);
				if (layObjs.type == CadObjType.DBText || layObjs.type == CadObjType.MText)
				{
					zds.Insert(0, txtName);
				}
				zds.Insert(0, idName);
				Sky.Script.单元格 headCell = null;
				// Only the first header cell is styled directly, and the others copy its format
				// through 复制. Names shorter than 32 characters get an automatic column width;
				// longer ones keep the current width.
				for (int t = 0; t < zds.Count; t++)
				{
					Sky.Script.单元格 cell = excel.取单元格(sheetName, t + 1, 1);
					if (t == 0)
					{
						cell.边框(样式.实线_细, 颜色.黑色, true, true, true, true);
						cell.对齐(水平.靠左, 垂直.居中);
						cell.背景(颜色.灰25);
						cell.字体(StringTable.GetString2(3718), 10.0, 颜色.深蓝绿, false);
						headCell = cell;
					}
					else
					{
						headCell.复制(t + 1, 1, true);
					}
					if (zds[t] == idName)
					{
						cell.批注 = StringTable.GetString2(46364);
					}
					if (zds[t] == txtName)
					{
						cell.批注 = StringTable.GetString2(46450);
					}
					cell.内容 = zds[t];
					if (zds[t].Length < 32)
					{
						cell.自动列宽(0.0, false);
					}
					cell.格式 = StringTable.GetString2(46508);
				}
				Sky.Script.单元格 styleCell = null;
				// Object objIndex is written to row objIndex + 2, below the header.
				for (int objIndex = 0; objIndex < ObjDats.Count; objIndex++)
				{
					if ((objIndex + 1) % 100 == 0)
					{
						CadUtil.Exp.sel.OutMsg(string.Format(StringTable.GetString2(46514), ObjDats[objIndex].type.typeCADcn, objIndex + 1, ObjDats.Count));
					}
					ObjDat dat = ObjDats[objIndex];
					// In data rows, column 1 copies the header style, column 2 of the first object
					// gets the data style, and every later non-id cell copies it. The id column
					// holds ObjectId.OldId and the text column holds the entity text instead of a
					// field value; absent fields read as empty.
					for (int x = 0; x < zds.Count; x++)
					{
						Sky.Script.单元格 cell = excel.取单元格(sheetName, x + 1, objIndex + 2);
						if (x == 1 && objIndex == 0)
						{
							cell.边框(样式.实线_细, 颜色.黑色, true, true, true, true);
							cell.对齐(水平.靠左, 垂直.居中);
							cell.字体(StringTable.GetString2(3718), 10.0, 颜色.黑色, false);
							styleCell = cell;
						}
						else if (x != 0)
						{
							styleCell.复制(x + 1, objIndex + 2, true);
						}
						else
						{
							headCell.复制(x + 1, objIndex + 2, true);
						}
						string zdV = dat.ExtendedData.GetZDvalue(zds[x], "", CADCode.字符串);
						if (zds[x] == idName)
						{
							zdV = ((DBObject)dat.en).ObjectId.OldId.ToString();
						}
						if (zds[x] == txtName)
						{
							zdV = dat.ExtendedData.Text;
						}
						cell.内容 = zdV;
						if (zdV.Length < 32)
						{
							cell.自动列宽(0.0, false);
						}
						cell.格式 = StringTable.GetString2(46508);
					}
				}
			}
			// Saved once, after all sheets are filled.
			newExcelWB.Save(excelPath);
			return true;
		}

		/// <summary>
		/// Picks the workbook path next to the current drawing, or under the run directory when the
		/// drawing file does not exist. A number starting at 1 is appended and raised until no file
		/// has that name. The workbook is created before any editor exists; in built-in mode, or
		/// when officeOp1.init fails, the method stops without opening it.
		/// </summary>
		private void InitControl()
		{
			string excelPath = CadUtil.Exp.sv.File;
			if (!File.Exists(excelPath))
			{
				excelPath = OSEnvironment.RunPath_Dir() + StringTable.GetString2(46568);
			}
			OSEnvironment.CreateDirectory(OSEnvironment.GetDir(excelPath));
			int excelNum = 1;
			excelFile = excelPath + StringTable.GetString2(46598) + excelNum.ToString() + StringTable.GetString2(46612);
			while (File.Exists(excelFile))
			{
				excelNum++;
				excelFile = excelPath + StringTable.GetString2(46598) + excelNum.ToString() + StringTable.GetString2(46612);
			}
			createExcel(layer, excelFile);
			if (isBuiltInEditor)
			{
				label1.Visible = false;
				return;
			}
			CadUtil.Exp.sel.OutMsg(StringTable.GetString2(46624));
			officeOp1 = new ExcelOp();
			officeOp1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			officeOp1.Location = new Point(4, 33);
			officeOp1.Name = StringTable.GetString2(46652);
			officeOp1.Size = new Size(189, 123);
			officeOp1.TabIndex = 5;
			officeOp1.BringToFront();
			skyTitlePanel4.Controls.Add(officeOp1);
			skyTitlePanel4.SetALLCon(officeOp1, null);
			officeOp1.Dock = DockStyle.Fill;
			officeOp1.OnSelectCellEvent += officeOp1_OnSelectCellEvent;
			if (!officeOp1.init((Control)null, false))
			{
				label1.Visible = false;
				CadUtil.Exp.sel.OutMsg(StringTable.GetString2(46674));
				return;
			}
			OpenExcel(excelFile);
			officeOp1.xls1.CellText.ShowCell(1, 1, 1);
			// The window is positioned by a scheduled callback after a delay of 100, and again on
			// every resize.
			CadUtil.Exp.eve.sRun.AddFunOne(UpdateExcelWindow, 100);
			this.SizeChanged += ExcelEditView_SizeChanged;
			CadUtil.Exp.sel.OutMsg(StringTable.GetString2(46702));
			label1.Visible = false;
		}

		/// <summary>
		/// Saves the previously open workbook first when Saved is true; any failure there resets
		/// the host, and the new file is opened anyway.
		/// </summary>
		public void OpenExcel(string ExcelPath)
		{
			try
			{
				if (officeOp1.file != "")
				{
					if (officeOp1.Saved)
					{
						officeOp1.SaveActiveWorkbook();
					}
				}
			}
			catch (Exception)
			{
				officeOp1.Reset();
			}
			officeOp1.OpenFile(ExcelPath);
			skyTitlePanel1.Refresh();
		}

		private void topBtn_Save_Click(object sender, EventArgs e)
		{
			// Writes back only when changes are flagged; otherwise it just shows a message.
			if (officeOp1.Saved || isInside)
			{
				SaveExcelToCad();
			}
			else
			{
				Steep.SteepShow(StringTable.GetString2(46720));
			}
		}

		/// <summary>
		/// Disables the button during the write-back and clears the change flag only when the write
		/// succeeds.
		/// </summary>
		private bool SaveExcelToCad()
		{
			topBtn_Save.Text = StringTable.GetString2(46730);
			topBtn_Save.Enabled = false;
			this.Refresh();
			bool isSaveSuccess = excel2layer();
			topBtn_Save.Text = StringTable.GetString2(46746);
			topBtn_Save.Enabled = true;
			if (isSaveSuccess)
			{
				isInside = false;
			}
			return isSaveSuccess;
		}

		/// <summary>
		/// Re-runs the comparison to link rows to objects and refuses to write if any blocking
		/// error was found, showing the tree and the error count. Objects without rows need
		/// confirmation, since they will be deleted. The writing itself runs in the callback given
		/// to CadUtil.LockCAD_t.
		/// </summary>
		private bool excel2layer()
		{
			int noObjDats;
			int noInExcels;
			NxOp nop;
			int addZD;
			int delZD;
			int upZD;
			List<NodeItem> nodes = compareWithExcel(out noObjDats, out noInExcels, out nop, out addZD, out delZD, out upZD);
			if (noInExcels != 0)
			{
				showTree(nodes);
				Steep.SteepShowhd(this.skyTree1, StringTable.GetString2(46762) + noInExcels.ToString() + StringTable.GetString2(46770));
				return false;
			}
			if (noObjDats != 0 && !OSEnvironment.ShowBox(string.Format(StringTable.GetString2(46792), noObjDats), StringTable.GetString2(3214)))
			{
				return false;
			}
			CadUtil.LockCAD_t(delegate(object t)
			{
				Sky.Script.表格 excel = new Sky.Script.表格(nop);
				for (int b = 1; b <= nop.sheet.SheetCout; b++)
				{
					string sheetName = excel.工作表.序号转名称(b);
					// Every sheet here matched an object type: an unmatched sheet counts as an
					// error, and that returns false before this point.
					List<ObjDat> objDats = GetObjDat(sheetName);
					List<Sky.Script.单元格> heads = new List<Sky.Script.单元格>();
					int txtCol = -1;
					int colCount = nop.sheet.GetColumnCout(b, 1);
					// All non-empty headers except the text column become field columns, the id
					// header included; the text column is kept only as a column number.
					for (int i = 1; i <= colCount; i++)
					{
						Sky.Script.单元格 head = excel[b, i, 1];
						if (head.内容 != "")
						{
							if (head.内容 == txtName)
							{
								txtCol = head.位置.列号;
							}
							else
							{
								heads.Add(head);
							}
						}
					}
					CadUtil.Exp.sel.OutMsg(string.Format(StringTable.GetString2(65816), sheetName, 0, objDats.Count));
					for (int l = 0; l < objDats.Count; l++)
					{
						ObjDat dat = objDats[l];
						CadUtil.Exp.sel.OutMsg(string.Format(StringTable.GetString2(65816), sheetName, l + 1, objDats.Count));
						List<object> rowCells = dat.body_.GetObjRef(StringTable.GetString2(45882)).objs;
						// An object with no linked row is deleted, together with its PolsObjDats
						// pieces when it has them.
						if (rowCells.Count == 0)
						{
							if (dat.PolsObjDats != null)
							{
								foreach (ObjDat pol in dat.PolsObjDats)
								{
									pol.Del();
								}
							}
							dat.Del();
							continue;
						}
						// The comparison rejected duplicate links, so the first linked cell is the
						// object's only row, and its row number locates every value.
						Sky.Script.单元格 rowCell = rowCells[0] as Sky.Script.单元格;
						// For text entities, the text column is written straight into TextString
						// or Contents, with the entity opened for write.
						if (txtCol != -1 && (dat.type.typeCAD == CadObjType.DBText || dat.type.typeCAD == CadObjType.MText))
						{
							if (dat.type.typeCAD == CadObjType.DBText)
							{
								DBText dbText = CadUtil.GetEn_(((DBObject)dat.en).ObjectId, OpenMode.ForWrite) as DBText;
								dbText.TextString = excel[b, txtCol, rowCell.位置.行号].内容;
							}
							if (dat.type.typeCAD == CadObjType.MText)
							{
								MText mText = CadUtil.GetEn_(((DBObject)dat.en).ObjectId, OpenMode.ForWrite) as MText;
								mText.Contents = excel[b, txtCol, rowCell.位置.行号].内容;
							}
						}
						List<ZDdat> zdList = new List<ZDdat>();
						// A header like "W.2" becomes field W with index 2, while "W" or "W.x"
						// keep the full name with index 0. The existing field is looked up by the
						// full header text before the split, and its cadCode and valueObject carry
						// over.
						foreach (Sky.Script.单元格 head in heads)
						{
							string zdName = head.内容;
							if (zdName.Contains(StringTable.GetString2(8002)))
							{
								continue;
							}
							ZDdat oldZd = dat.ExtendedData.GetZDdat全名称(zdName);
							string value = excel[b, head.位置.列号, rowCell.位置.行号].内容;
							int zdIndex = 0;
							string[] parts = zdName.Split(new char[1]
							{
								'.'
							});
							if (parts.Length == 2 && int.TryParse(parts[1], out zdIndex))
							{
								zdName = parts[0];
							}
							ZDdat newZd = new ZDdat(zdName.Replace(StringTable.GetString2(15978), StringTable.GetString2(4550)), value, zdIndex);
							if (oldZd != null)
							{
								newZd.cadCode = oldZd.cadCode;
								if (oldZd.valueObject != null)
								{
									newZd.valueObject = oldZd.valueObject;
								}
							}
							zdList.Add(newZd);
						}
						// The stored field list is replaced by the one built from this row after
						// DelSaveAllXdat, so fields with no column in the sheet are not carried
						// over.
						dat.ExtendedData.DelSaveAllXdat();
						dat.ExtendedData.xdat = zdList;
						dat.ExtendedData.SaveObjZD_();
					}
					CadUtil.Exp.sel.OutMsg(string.Format(StringTable.GetString2(65816), sheetName, 0, objDats.Count));
				}
				CadUtil.Exp.sel.OutMsg(StringTable.GetString2(65862));
				Steep.SteepShow(StringTable.GetString2(65862));
			}, true, true);
			return true;
		}

		/// <summary>
		/// Any cell selection flags possible changes. The first selected cell's text is read, and
		/// listNav runs through Invoke on the control's thread.
		/// </summary>
		private void officeOp1_OnSelectCellEvent(List<SheetCell> sheetCellData, List<SheetNameCell> sheetData)
		{
			isInside = true;
			string showStr = "";
			if (sheetData.Count != 0 && !(sheetData[0].cell == null))
			{
				showStr += officeOp1.CellText.GetCellText(sheetData[0].sheetName, sheetData[0].cell.x, sheetData[0].cell.y);
				Invoke(new Action<string, int, string, int, int, string>(listNav), new object[] { sheetData[0].sheetName, sheetCellData[0].sheetNum, sheetData[0].cell.ABC, sheetData[0].cell.x, sheetData[0].cell.y, showStr });
			}
		}

		/// <summary>
		/// Records the selected position and text. When the sheet maps to an object type, it reads
		/// the id from column 1 of the selected row and flies to the object only if exactly one
		/// object has that OldId.
		/// </summary>
		private void listNav(string sheetName, int sheetListNum, string VictorMapABC, int VictorMapX, int VictorMapY, string showStr)
		{
			txtSheetName = sheetName;
			txtListNum = sheetListNum;
			txtABC = VictorMapABC;
			txtRowNum = VictorMapY;
			txtColNum = VictorMapX;
			List<ObjDat> t2 = GetObjDat(officeOp1.xls1.Sheet.GetSheetName(sheetListNum));
			if (t2 != null)
			{
				string id = officeOp1.xls1.CellText.GetCellText(sheetListNum, 1, VictorMapY);
				List<ObjDat> list = t2.Where((ObjDat t) => ((DBObject)t.en).ObjectId.OldId.ToString() == id).ToList();
				if (list.Count == 1)
				{
					new NodeItem(list[0], (NodeItem)null, true).FlyTo(60d, true, false);
				}
			}
			zdValue = showStr;
		}

		/// <summary>
		/// Opens the address stored in the string table.
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			OSEnvironment.OpenUrl(StringTable.GetString2(46838));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: a toolbar above a split whose left panel holds the problem tree and
		/// whose right panel hosts the spreadsheet. Two toolbar buttons are hidden and get no Click
		/// handler here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(ExcelEditView).FullName, typeof(ExcelEditView).Assembly);
			imgLst1 = new ImageList(components);
			skyTitlePanel1 = new SkyTitlePanel();
			topTooBar = new ToolStrip();
			topBtn_Refresh = new ToolStripButton();
			topBtn_Save = new ToolStripButton();
			topBtn_CZGX = new ToolStripButton();
			topBtn_UnEdit = new ToolStripButton();
			splitContainer1 = new SplitContainer();
			skyTitlePanel2 = new SkyTitlePanel();
			skyTree1 = new SkyTree();
			skyTitlePanel3 = new SkyTitlePanel();
			zoomBtn = new Button();
			skyTitlePanel4 = new SkyTitlePanel();
			label1 = new Label();
			toolStripSeparator1 = new ToolStripSeparator();
			toolStripButton1 = new ToolStripButton();
			skyTitlePanel1.SuspendLayout();
			topTooBar.SuspendLayout();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			skyTitlePanel2.SuspendLayout();
			skyTitlePanel3.SuspendLayout();
			skyTitlePanel4.SuspendLayout();
			this.SuspendLayout();
			imgLst1.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.GetString2(4982));
			imgLst1.TransparentColor = System.Drawing.Color.Black;
			imgLst1.Images.SetKeyName(0, StringTable.GetString2(46936));
			imgLst1.Images.SetKeyName(1, StringTable.GetString2(38396));
			imgLst1.Images.SetKeyName(2, StringTable.GetString2(16434));
			imgLst1.Images.SetKeyName(3, StringTable.GetString2(16414));
			imgLst1.Images.SetKeyName(4, StringTable.GetString2(46950));
			imgLst1.Images.SetKeyName(5, StringTable.GetString2(46966));
			imgLst1.Images.SetKeyName(6, StringTable.GetString2(46984));
			skyTitlePanel1.aliType = CoreUI.AliType.中;
			skyTitlePanel1.AllCon = null;
			skyTitlePanel1.BodyNoBackColor = true;
			skyTitlePanel1.Controls.Add(topTooBar);
			skyTitlePanel1.Controls.Add(splitContainer1);
			skyTitlePanel1.direction = CoreUI.Direction.横向;
			skyTitlePanel1.Dock = DockStyle.Fill;
			skyTitlePanel1.Location = new Point(0, 0);
			skyTitlePanel1.Name = StringTable.GetString2(47006);
			skyTitlePanel1.Size = new Size(560, 438);
			skyTitlePanel1.TabIndex = 1;
			skyTitlePanel1.TitleHeight = 16;
			skyTitlePanel1.TitleText = "";
			skyTitlePanel1.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			skyTitlePanel1.字体颜色 = System.Drawing.Color.FromArgb(128, 255, 255);
			skyTitlePanel1.是否自动颜色 = true;
			skyTitlePanel1.标题填充颜色 = System.Drawing.Color.FromArgb(224, 224, 224);
			skyTitlePanel1.边框颜色 = System.Drawing.Color.FromArgb(192, 192, 192);
			topTooBar.BackgroundImageLayout = ImageLayout.None;
			topTooBar.ImageScalingSize = new Size(24, 24);
			topTooBar.Items.AddRange(new ToolStripItem[6]
			{
				topBtn_Refresh,
				topBtn_Save,
				toolStripSeparator1,
				topBtn_CZGX,
				topBtn_UnEdit,
				toolStripButton1
			});
			topTooBar.LayoutStyle = ToolStripLayoutStyle.Flow;
			topTooBar.Location = new Point(0, 0);
			topTooBar.Name = StringTable.GetString2(12192);
			topTooBar.RenderMode = ToolStripRenderMode.Professional;
			topTooBar.Size = new Size(560, 24);
			topTooBar.TabIndex = 14;
			topTooBar.Tag = StringTable.GetString2(16140);
			topTooBar.Text = StringTable.GetString2(12192);
			topBtn_Refresh.DisplayStyle = ToolStripItemDisplayStyle.Text;
			topBtn_Refresh.ForeColor = System.Drawing.Color.Black;
			topBtn_Refresh.Image = (System.Drawing.Image)resources.GetObject(StringTable.GetString2(38262));
			topBtn_Refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			topBtn_Refresh.Name = StringTable.GetString2(13606);
			topBtn_Refresh.Size = new Size(36, 21);
			topBtn_Refresh.Text = StringTable.GetString2(46198);
			topBtn_Refresh.Click += topBtn_Refresh_Click;
			topBtn_Save.DisplayStyle = ToolStripItemDisplayStyle.Text;
			topBtn_Save.ForeColor = System.Drawing.Color.Black;
			topBtn_Save.Image = (System.Drawing.Image)resources.GetObject(StringTable.GetString2(12216));
			topBtn_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
			topBtn_Save.Name = StringTable.GetString2(12264);
			topBtn_Save.Size = new Size(73, 21);
			topBtn_Save.Text = StringTable.GetString2(46746);
			topBtn_Save.Click += topBtn_Save_Click;
			topBtn_CZGX.DisplayStyle = ToolStripItemDisplayStyle.Text;
			topBtn_CZGX.ForeColor = System.Drawing.Color.Black;
			topBtn_CZGX.Image = (System.Drawing.Image)resources.GetObject(StringTable.GetString2(13066));
			topBtn_CZGX.ImageTransparentColor = System.Drawing.Color.Magenta;
			topBtn_CZGX.Name = StringTable.GetString2(13114);
			topBtn_CZGX.Size = new Size(72, 21);
			topBtn_CZGX.Text = StringTable.GetString2(14120);
			topBtn_CZGX.ToolTipText = StringTable.GetString2(47038);
			topBtn_CZGX.Visible = false;
			topBtn_UnEdit.DisplayStyle = ToolStripItemDisplayStyle.Text;
			topBtn_UnEdit.ForeColor = System.Drawing.Color.Black;
			topBtn_UnEdit.Image = (System.Drawing.Image)resources.GetObject(StringTable.GetString2(11626));
			topBtn_UnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			topBtn_UnEdit.Name = StringTable.GetString2(11674);
			topBtn_UnEdit.Size = new Size(72, 21);
			topBtn_UnEdit.Text = StringTable.GetString2(47138);
			topBtn_UnEdit.ToolTipText = StringTable.GetString2(47038);
			topBtn_UnEdit.Visible = false;
			splitContainer1.FixedPanel = FixedPanel.Panel1;
			splitContainer1.Location = new Point(15, 28);
			splitContainer1.Name = StringTable.GetString2(13572);
			splitContainer1.Panel1.Controls.Add(skyTitlePanel2);
			splitContainer1.Panel2.Controls.Add(skyTitlePanel4);
			splitContainer1.Size = new Size(482, 357);
			splitContainer1.SplitterDistance = 193;
			splitContainer1.TabIndex = 15;
			skyTitlePanel2.aliType = CoreUI.AliType.中;
			skyTitlePanel2.AllCon = skyTree1;
			skyTitlePanel2.BodyNoBackColor = false;
			skyTitlePanel2.Controls.Add(skyTitlePanel3);
			skyTitlePanel2.direction = CoreUI.Direction.横向;
			skyTitlePanel2.Dock = DockStyle.Fill;
			skyTitlePanel2.Location = new Point(0, 0);
			skyTitlePanel2.Name = StringTable.GetString2(8672);
			skyTitlePanel2.Size = new Size(193, 357);
			skyTitlePanel2.TabIndex = 1;
			skyTitlePanel2.TitleHeight = 0;
			skyTitlePanel2.TitleText = "";
			skyTitlePanel2.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			skyTitlePanel2.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			skyTitlePanel2.是否自动颜色 = false;
			skyTitlePanel2.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			skyTitlePanel2.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			skyTree1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			skyTree1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			skyTree1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			skyTree1.BseSelectedNode = null;
			skyTree1.ImageIndex = 0;
			skyTree1.ImageList = imgLst1;
			skyTree1.Location = new Point(1, 26);
			skyTree1.Name = StringTable.GetString2(5336);
			skyTree1.SelectedImageIndex = 0;
			skyTree1.Size = new Size(191, 330);
			skyTree1.TabIndex = 1;
			skyTitlePanel3.aliType = CoreUI.AliType.中;
			skyTitlePanel3.AllCon = skyTree1;
			skyTitlePanel3.BodyNoBackColor = false;
			skyTitlePanel3.Controls.Add(zoomBtn);
			skyTitlePanel3.Controls.Add(skyTree1);
			skyTitlePanel3.direction = CoreUI.Direction.横向;
			skyTitlePanel3.Dock = DockStyle.Fill;
			skyTitlePanel3.Location = new Point(0, 0);
			skyTitlePanel3.Name = StringTable.GetString2(22716);
			skyTitlePanel3.Size = new Size(193, 357);
			skyTitlePanel3.TabIndex = 15;
			skyTitlePanel3.TitleHeight = 25;
			skyTitlePanel3.TitleText = StringTable.GetString2(47152);
			skyTitlePanel3.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			skyTitlePanel3.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			skyTitlePanel3.是否自动颜色 = false;
			skyTitlePanel3.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			skyTitlePanel3.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			zoomBtn.FlatStyle = FlatStyle.Flat;
			zoomBtn.Location = new Point(0, 0);
			zoomBtn.Name = StringTable.GetString2(3574);
			zoomBtn.Size = new Size(40, 26);
			zoomBtn.TabIndex = 14;
			zoomBtn.Text = StringTable.GetString2(34604);
			zoomBtn.UseVisualStyleBackColor = true;
			zoomBtn.Click += zoomBtn_Click;
			skyTitlePanel4.aliType = CoreUI.AliType.中;
			skyTitlePanel4.AllCon = null;
			skyTitlePanel4.BodyNoBackColor = false;
			skyTitlePanel4.Controls.Add(label1);
			skyTitlePanel4.direction = CoreUI.Direction.横向;
			skyTitlePanel4.Dock = DockStyle.Fill;
			skyTitlePanel4.Location = new Point(0, 0);
			skyTitlePanel4.Name = StringTable.GetString2(5264);
			skyTitlePanel4.Size = new Size(285, 357);
			skyTitlePanel4.TabIndex = 0;
			skyTitlePanel4.TitleHeight = 0;
			skyTitlePanel4.TitleText = "";
			skyTitlePanel4.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			skyTitlePanel4.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			skyTitlePanel4.是否自动颜色 = false;
			skyTitlePanel4.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
			skyTitlePanel4.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			label1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			label1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			label1.Font = new Font(StringTable.GetString2(3514), 24f, FontStyle.Regular, GraphicsUnit.Point, 134);
			label1.ImageAlign = ContentAlignment.TopCenter;
			label1.Location = new Point(80, 32);
			label1.Name = StringTable.GetString2(3680);
			label1.Size = new Size(142, 112);
			label1.TabIndex = 13;
			label1.Text = StringTable.GetString2(47164);
			label1.TextAlign = ContentAlignment.MiddleCenter;
			toolStripSeparator1.Name = StringTable.GetString2(12886);
			toolStripSeparator1.Size = new Size(6, 23);
			toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
			toolStripButton1.ForeColor = System.Drawing.Color.Black;
			toolStripButton1.Image = (System.Drawing.Image)resources.GetObject(StringTable.GetString2(11758));
			toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			toolStripButton1.Name = StringTable.GetString2(11806);
			toolStripButton1.Size = new Size(114, 21);
			toolStripButton1.Text = StringTable.GetString2(47180);
			toolStripButton1.Click += toolStripButton1_Click;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(skyTitlePanel1);
			this.Name = StringTable.GetString2(47204);
			this.Size = new Size(560, 438);
			skyTitlePanel1.ResumeLayout(false);
			skyTitlePanel1.PerformLayout();
			topTooBar.ResumeLayout(false);
			topTooBar.PerformLayout();
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			splitContainer1.ResumeLayout(false);
			skyTitlePanel2.ResumeLayout(false);
			skyTitlePanel3.ResumeLayout(false);
			skyTitlePanel4.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Moves the external spreadsheet window to the screen position and size of skyTitlePanel4;
		/// the SizeChanged handler below does the same on every resize.
		/// </summary>
		private void UpdateExcelWindow()
		{
			Point pointScr_ = skyTitlePanel4.PointToScreen(skyTitlePanel4.Location);
			officeOp1.xls1.SetWindows(pointScr_.X, pointScr_.Y, skyTitlePanel4.Width, skyTitlePanel4.Height);
		}

		private void ExcelEditView_SizeChanged(object sender, EventArgs e)
		{
			Point pointScr_ = skyTitlePanel4.PointToScreen(skyTitlePanel4.Location);
			officeOp1.xls1.SetWindows(pointScr_.X, pointScr_.Y, skyTitlePanel4.Width, skyTitlePanel4.Height);
		}

		/// <summary>
		/// Collects cells into groups keyed by the text of an anchor cell: a cell joins the first
		/// group whose anchor text equals its anchor's text, otherwise it starts a new group.
		/// </summary>
		private class CellGroupCollector
		{
			public List<CellGroup> groups = new List<CellGroup>();

			public void AddCellToGroups(Sky.Script.单元格 anchor, Sky.Script.单元格 cell, string text)
			{
				foreach (CellGroup group in groups)
				{
					if (group.anchorCell.内容 == anchor.内容)
					{
						group.texts.Add(text);
						group.cells.Add(cell);
						return;
					}
				}
				CellGroup newGroup = new CellGroup();
				newGroup.anchorCell = anchor;
				newGroup.texts.Add(text);
				newGroup.cells.Add(cell);
				groups.Add(newGroup);
			}
		}

		/// <summary>
		/// texts and cells are appended together, so one index refers to the same entry in both
		/// lists.
		/// </summary>
		private class CellGroup
		{
			public Sky.Script.单元格 anchorCell;

			public List<Sky.Script.单元格> cells;

			public List<string> texts;
		}
	}
}
