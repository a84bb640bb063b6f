/*
 * Builds an explorer-style editor shell with a directory tree of a root folder, a second tree
 * holding a help node, a strip of editor tabs and an error list pane that starts collapsed.
 * SetRootPath stores the folder, rebuilds the directory tree through BuildDirectoryTree and opens
 * the first returned path that passes the filter. Double-clicking a file node opens it through
 * SelectedFilePath, and switching editor tabs shows only that tab's panel and selects its file in
 * the tree through the recursive FindNodeByPath. A tab title ending in '*' marks unsaved changes,
 * and both SaveCurrentFile and OnTabClosing test for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ControlShell
{
	internal partial class ExplorerControl : UserControl
	{
		/// <summary>
		/// Root folder path; the constructor sets it to an empty string, SetRootPath assigns it and
		/// BuildDirectoryTree reads it.
		/// </summary>
		public string FilePath;

		private ExplorerControl.ListingRequestHandler listingRequested;

		private ExplorerControl.ListingRequestHandler refreshRequested;

		/// <summary>
		/// Handler shape that takes a path and returns a list of item records.
		/// </summary>
		public delegate List<ItemModel.ItemRecord> ListingRequestHandler(string path);

		private ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor.FindReplaceForm2 findReplaceForm;

		private ActiproSoftware.SyntaxEditor.FindReplaceOptions findReplaceOptions;

		private IContainer components;

		private SplitContainer mainSplit;

		private ListView errorList;

		private ColumnHeader levelHeader;

		private ColumnHeader descriptionHeader;

		private ColumnHeader locationHeader;

		private ImageList listImages;

		private ToolStrip mainToolStrip;

		private ToolStripButton toolButtonOne;

		private ToolStripButton refreshButton;

		private ToolStripButton cacheRefreshButton;

		private ToolStripButton toolButtonFour;

		private ToolStripButton toolButtonFive;

		private ToolStripButton toolButtonSix;

		private ToolStripDropDownButton moreMenuButton;

		private ToolStripMenuItem moreMenuOpenItem;

		private ToolStripMenuItem moreMenuSaveItem;

		private ToolStripSeparator moreMenuSeparatorOne;

		private ToolStripMenuItem moreMenuCloseItem;

		private ToolStripSeparator moreMenuSeparatorTwo;

		private ToolStripMenuItem moreMenuExitItem;

		private ToolStripMenuItem moreMenuHelpItem;

		public CoreUI.TabMenu.TabConX EditorTabs;

		private SplitContainer outerSplit;

		private SplitContainer treeSplit;

		private CoreUI.SkyPanel leftPanel;

		private CoreUI.SkyPanel rightPanel;

		public CoreUI.TabMenu.TabConX FileTabs;

		private CoreUI.SkyTree rootTree;

		private CoreUI.SkyTitlePanel treeTitlePanel;

		private CoreUI.SkyTree directoryTree;

		public CoreUI.TabMenu.TabConX PreviewTabs;

		private CoreUI.SkyTitlePanel listTitlePanel;

		private CoreUI.SkyTitlePanel editTitlePanel;

		private Panel editorHost;

		private ImageList treeImages;

		private ContextMenuStrip tabContextMenu;

		private ToolStripMenuItem tabCloseItem;

		private ToolStripMenuItem tabCloseOthersItem;

		private ToolStripMenuItem tabHelpItem;

		private ToolStripMenuItem tabCloseAllItem;

		private ToolStripMenuItem tabSaveItem;

		private ToolStripMenuItem tabCopyPathItem;

		private ToolStripSeparator tabMenuSeparator;

		private ToolStripMenuItem tabPropertiesItem;

		private ContextMenuStrip treeContextMenu;

		private ToolStripMenuItem treeOpenItem;

		private ToolStripMenuItem treeRefreshItem;

		private ToolStripMenuItem treeRenameItem;

		private ToolStripMenuItem treeDeleteItem;

		private ContextMenuStrip folderContextMenu;

		private ToolStripMenuItem folderNewFileItem;

		private ToolStripMenuItem folderNewFolderItem;

		private ToolStripMenuItem folderOpenInExplorerItem;

		private ToolStripSeparator folderMenuSeparator;

		private ToolStripMenuItem folderDeleteItem;

		private Label emptyLabel;

		private ColumnHeader countHeader;

		private ToolStripButton toolButtonSeven;

		private ToolStripMenuItem errorListCopyItem;

		private ToolStripMenuItem errorListSelectAllItem;

		private ContextMenuStrip errorListMenu;

		private ToolStripMenuItem errorListClearItem;

		public ExplorerControl()
		{
			this.FilePath = "";
			this.findReplaceOptions = new ActiproSoftware.SyntaxEditor.FindReplaceOptions();
			// Must run before the lines below, which use controls this call creates, such as
			// countHeader, mainSplit and the trees.
			this.InitializeComponents();
			this.countHeader.TextAlign = HorizontalAlignment.Right;
			// Hides the error list pane at startup by collapsing the second panel.
			this.mainSplit.Panel2Collapsed = true;
			// Wraps the directory tree in a tab and hides its close button so the tree tab cannot
			// be closed; the root tree gets the same treatment on FileTabs.
			CoreUI.TabMenu.TabPar value = new CoreUI.TabMenu.TabPar(Resources2.StringTable.GetString2(37082), this.directoryTree);
			this.PreviewTabs.AddTab(value, true, -1);
			value.ButX_TabClose.isCloseVislble = false;
			CoreUI.TabMenu.TabPar tabPar = new CoreUI.TabMenu.TabPar(Resources2.StringTable.GetString2(37094), this.rootTree);
			this.FileTabs.AddTab(tabPar, true, -1);
			tabPar.ButX_TabClose.isCloseVislble = false;
			this.directoryTree.NodeMouseDoubleClick += this.OnTreeNodeDoubleClick;
			AddTabCloseHandler(this.EditorTabs, new CoreUI.TabMenu.TabConX.TabEventHanel(this.OnTabClosing));
			AddTabChangeHandler(this.EditorTabs, new CoreUI.TabMenu.TabConX.TabEventHanel2(this.OnTabSwitched));
			this.errorList.MouseDoubleClick += this.OnErrorListDoubleClick;
			// Does nothing in the designer; see LoadRootNode.
			this.LoadRootNode();
			this.errorList.MouseDown += this.ShowErrorListMenu;
		}

		private void ShowErrorListMenu(object sender, MouseEventArgs e)
		{
			bool rightClick = e.Button == MouseButtons.Right;
			if (rightClick)
			{
				// Opens the menu at the cursor's screen position, 5 pixels lower.
				this.errorListMenu.Show(Control.MousePosition.X, Control.MousePosition.Y + 5);
			}
		}

		private void CopySelectedRows(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection selectedItems = this.errorList.SelectedItems;
			// Only the first selected row is copied, even when several are selected.
			if (selectedItems.Count == 0)
			{
				return;
			}
			string row = "";
			foreach (object cell in selectedItems[0].SubItems)
			{
				ListViewItem.ListViewSubItem listViewSubItem = (ListViewItem.ListViewSubItem)cell;
				// Each cell's text is followed by a separator string from the table, so the result
				// ends with one trailing separator.
				row = row + listViewSubItem.Text + Resources2.StringTable.GetString2(4932);
			}
			// Guards the Substring below, which would get a length of -1 on an empty string.
			bool empty = row == "";
			if (empty)
			{
				return;
			}
			// Drops the last character; with a one-character separator, cells "A" and "B" become
			// "A", separator, "B" with nothing trailing.
			row = row.Substring(0, row.Length - 1);
			CoreSYS.OsHelper.SetCopyDat(row);
		}

		private void LoadRootNode()
		{
			// The help node is built from a path under the run directory, which is only resolved
			// at run time.
			bool atRunTime = !CoreSYS.OSEnvironment.IsInDesignMode();
			if (atRunTime)
			{
				LanriNex.asmHelpOp asmHelpOp = new LanriNex.asmHelpOp(CoreSYS.OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(37104), "", Resources2.StringTable.GetString2(37142), "");
				this.rootTree.Nodes.Add(asmHelpOp.GetNode());
			}
		}

		private void ShowTab(CoreUI.TabMenu.TabPar tab)
		{
			foreach (CoreUI.TabMenu.TabPar tabPar in this.EditorTabs.TabList)
			{
				// Every tab's panel is hidden except the given one, so exactly one editor stays
				// visible.
				tabPar.con.Visible = (tabPar == tab);
				bool visible = tabPar.con.Visible;
				if (visible)
				{
					CodeEditing.CodeEditorPanel codeEditorPanel = tabPar.con as CodeEditing.CodeEditorPanel;
					// Searches each top-level node in turn and stops at the first hit;
					// FindNodeByPath selects the match as a side effect.
					for (int i = 0; i < this.directoryTree.Nodes.Count; i++)
					{
						if (this.FindNodeByPath(this.directoryTree, this.directoryTree.Nodes[i], codeEditorPanel.FilePath))
						{
							break;
						}
					}
				}
			}
		}

		private bool FindNodeByPath(CoreUI.SkyTree tree, TreeNode node, string path)
		{
			// Depth-first, pre-order search. Only FileDat nodes with an exactly equal PathName
			// match, and the first match is selected. Folder nodes never match, but their children
			// are searched.
			bool matches = node.Tag is CoreSYS.FileDat && (node.Tag as CoreSYS.FileDat).PathName == path;
			if (matches)
			{
				tree.SelectedNode = node;
				return true;
			}
			for (int i = 0; i < node.Nodes.Count; i++)
			{
				if (this.FindNodeByPath(tree, node.Nodes[i], path))
				{
					return true;
				}
			}
			return false;
		}

		private void OnTabSwitched(int index, CoreUI.TabMenu.TabPar tab)
		{
			this.ShowTab(tab);
			// Runs after the chosen tab is shown.
			this.RemoveStaleTabs();
		}

		private bool OnTabClosing(int index, CoreUI.TabMenu.TabPar tab)
		{
			// A trailing '*' means unsaved changes; the tab text must not be empty.
			bool unsaved = tab.text[tab.text.Length - 1] == '*';
			if (unsaved)
			{
				// IsCheckPassed is called only when the user confirms the box; its result is
				// ignored.
				if (CoreSYS.OSEnvironment.ShowBox(Resources2.StringTable.GetString2(37152), Resources2.StringTable.GetString2(3214)))
				{
					IsCheckPassed(tab.con as CodeEditing.CodeEditorPanel);
				}
			}
			// The panel is removed whatever the answer was.
			tab.con.Parent.Controls.Remove(tab.con);
			// A count of one is taken to mean the last tab is closing, so the placeholder label is
			// shown.
			if (this.EditorTabs.TabList.Count == 1)
			{
				this.emptyLabel.Visible = true;
			}
			// Always returns true.
			return true;
		}

		private void OnSaveRequested(object sender, EventArgs e)
		{
			this.SaveCurrentFile();
		}

		public void SaveCurrentFile()
		{
			// With no current editor there is nothing to save.
			CodeEditing.CodeEditorPanel codeEditorPanel = this.GetCurrentTab();
			bool noEditor = codeEditorPanel == null;
			if (noEditor)
			{
				return;
			}
			// Reads the title of the tab at the selected index.
			CoreUI.TabMenu.TabPar tabPar = this.EditorTabs.TabList[this.EditorTabs.SelectTab_];
			string tabText = tabPar.text;
			char c = tabText[tabText.Length - 1];
			bool unsaved = c == '*';
			// Only a title marked with '*' triggers a save; otherwise the method does nothing.
			if (unsaved)
			{
				codeEditorPanel.SaveFile();
				string dirName = CoreSYS.OSEnvironment.GetDirName(codeEditorPanel.FilePath);
				// Replaces the title with the value GetDirName gives for the file path, then
				// redraws the strip so the change shows.
				SetTabText(tabPar, dirName);
				this.EditorTabs.draw();
			}
		}

		public string SelectedFilePath
		{
			get
			{
				TreeNode treeNode = this.directoryTree.SelectedNode;
				// Returns an empty string, not null, for no selection or a folder node; callers
				// compare against "".
				bool isFile = treeNode != null && treeNode.Tag is CoreSYS.FileDat;
				if (isFile)
				{
					return (treeNode.Tag as CoreSYS.FileDat).PathName;
				}
				return "";
			}
		}

		public string SelectedDirectoryPath
		{
			get
			{
				TreeNode treeNode = this.directoryTree.SelectedNode;
				bool noNode = treeNode == null;
				string result;
				if (noNode)
				{
					result = "";
				}
				else
				{
					// Only SkyDirectory tags yield a path, taken from the path of their directory.
					bool notFolder = !(treeNode.Tag is CoreSYS.SkyDirectory);
					if (notFolder)
					{
						result = "";
					}
					else
					{
						result = (treeNode.Tag as CoreSYS.SkyDirectory).directory.PathName;
					}
				}
				return result;
			}
		}

		private void OnTreeNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// A null argument counts as a left click, so the handler can be called directly.
			bool notLeftClick = e != null && e.Button != MouseButtons.Left;
			if (notLeftClick)
			{
				return;
			}
			// Folder nodes give "" through SelectedFilePath, so double-clicking a folder opens
			// nothing.
			bool hasFile = this.SelectedFilePath != "";
			if (hasFile)
			{
				this.OpenFile(this.SelectedFilePath);
			}
		}

		public void SetRootPath(string path)
		{
			this.FilePath = path;
			List<string> files = this.BuildDirectoryTree();
			// Of the collected paths, the first one that passes the filter is opened; if none
			// passes, no file is opened.
			IEnumerable<string> source = files.Where(new Func<string, bool>(ExplorerControl.ParentPathFilter.Instance.MatchesParentPath));
			List<string> matching = source.ToList<string>();
			bool any = matching.Count >= 1;
			if (any)
			{
				this.OpenFile(matching[0]);
			}
		}

		private List<string> BuildDirectoryTree()
		{
			ExplorerControl.NodeDecorator nodeDecorator = new ExplorerControl.NodeDecorator();
			nodeDecorator.Owner = this;
			nodeDecorator.files = new List<string>();
			// Reads FilePath with a filter string from the table and sorts entries by name.
			CoreSYS.SkyDirectory skyDirectory = new CoreSYS.SkyDirectory(this.FilePath, true, Resources2.StringTable.GetString2(20342), CoreSYS.SortType.Name);
			// The decorator's two callbacks handle folder and file nodes as the tree is built; the
			// list returned at the end is the one assigned to the decorator above.
			TreeNode node = skyDirectory.GetTreeNode(2, 0, new CoreSYS.SkyDirectory.dirCpu(nodeDecorator.AssignContextMenu), new CoreSYS.SkyDirectory.fileCpu(nodeDecorator.DecorateFileNode));
			node.ContextMenuStrip = this.treeContextMenu;
			// Clearing first replaces any earlier root, so the tree holds exactly one top-level
			// node.
			this.directoryTree.Nodes.Clear();
			this.directoryTree.Nodes.Add(node);
			// The root uses image 3 whether or not it is selected.
			this.directoryTree.Nodes[0].ImageIndex = 3;
			this.directoryTree.Nodes[0].SelectedImageIndex = 3;
			this.directoryTree.ExpandAll();
			return nodeDecorator.files;
		}
	}
}
