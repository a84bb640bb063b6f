using System;

namespace ControlShell
{
    internal partial class ExplorerControl : System.Windows.Forms.UserControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponents()
        {
            // The container is created first because the image lists and context menus below are
            // constructed with it.
            this.components = new System.ComponentModel.Container();
            // Images and image streams are read from the resources tied to the ExplorerControl
            // type. A resource name passed to GetObject must exist there, or the cast receives
            // null.
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(ExplorerControl).FullName, typeof(ExplorerControl).Assembly);
            // The tree nodes are built before the tree that holds them. treeNode3 gets treeNode1
            // and treeNode2 as children, and treeNode7 gets treeNode5 and treeNode6. Only the
            // parents and the single nodes are added to the tree at the AddRange below.
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16168));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16178));
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16208), new System.Windows.Forms.TreeNode[] {treeNode1, treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16252));
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16188));
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16198));
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16262), new System.Windows.Forms.TreeNode[] {treeNode5, treeNode6});
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16272));
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode(Resources2.StringTable.GetString2(16282));
            this.mainSplit = new System.Windows.Forms.SplitContainer();
            this.editTitlePanel = new CoreUI.SkyTitlePanel();
            this.editorHost = new System.Windows.Forms.Panel();
            this.emptyLabel = new System.Windows.Forms.Label();
            this.EditorTabs = new CoreUI.TabMenu.TabConX();
            this.errorList = new System.Windows.Forms.ListView();
            this.countHeader = new System.Windows.Forms.ColumnHeader();
            this.levelHeader = new System.Windows.Forms.ColumnHeader();
            this.descriptionHeader = new System.Windows.Forms.ColumnHeader();
            this.locationHeader = new System.Windows.Forms.ColumnHeader();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.moreMenuButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.moreMenuOpenItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moreMenuSaveItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moreMenuSeparatorOne = new System.Windows.Forms.ToolStripSeparator();
            this.moreMenuCloseItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moreMenuSeparatorTwo = new System.Windows.Forms.ToolStripSeparator();
            this.moreMenuExitItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moreMenuHelpItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolButtonSeven = new System.Windows.Forms.ToolStripButton();
            this.toolButtonOne = new System.Windows.Forms.ToolStripButton();
            this.refreshButton = new System.Windows.Forms.ToolStripButton();
            this.cacheRefreshButton = new System.Windows.Forms.ToolStripButton();
            this.toolButtonFour = new System.Windows.Forms.ToolStripButton();
            this.toolButtonFive = new System.Windows.Forms.ToolStripButton();
            this.toolButtonSix = new System.Windows.Forms.ToolStripButton();
            // Both image lists are created with the components container, so they are disposed
            // together with the control.
            this.listImages = new System.Windows.Forms.ImageList(this.components);
            this.outerSplit = new System.Windows.Forms.SplitContainer();
            this.treeSplit = new System.Windows.Forms.SplitContainer();
            this.leftPanel = new CoreUI.SkyPanel();
            this.treeTitlePanel = new CoreUI.SkyTitlePanel();
            this.directoryTree = new CoreUI.SkyTree();
            this.treeImages = new System.Windows.Forms.ImageList(this.components);
            this.PreviewTabs = new CoreUI.TabMenu.TabConX();
            this.rightPanel = new CoreUI.SkyPanel();
            this.listTitlePanel = new CoreUI.SkyTitlePanel();
            this.rootTree = new CoreUI.SkyTree();
            this.FileTabs = new CoreUI.TabMenu.TabConX();
            // The context menus are also owned by the components container. No control here
            // assigns them to a ContextMenuStrip property, so they are only shown where code opens
            // them explicitly.
            this.tabContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabCloseItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabCloseOthersItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorListCopyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabHelpItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabSaveItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabCopyPathItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tabPropertiesItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.treeOpenItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeRefreshItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorListSelectAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeRenameItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.folderNewFileItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderNewFolderItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderOpenInExplorerItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.folderDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.errorListClearItem = new System.Windows.Forms.ToolStripMenuItem();
            // Every container's layout is suspended before any property is set, so docking and
            // anchoring run once at the end rather than after each assignment. Each SuspendLayout
            // here has a matching ResumeLayout further down, and the pairs must stay balanced.
            this.mainSplit.Panel1.SuspendLayout();
            this.mainSplit.Panel2.SuspendLayout();
            this.mainSplit.SuspendLayout();
            this.editTitlePanel.SuspendLayout();
            this.editorHost.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.outerSplit.Panel1.SuspendLayout();
            this.outerSplit.Panel2.SuspendLayout();
            this.outerSplit.SuspendLayout();
            this.treeSplit.Panel1.SuspendLayout();
            this.treeSplit.Panel2.SuspendLayout();
            this.treeSplit.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.treeTitlePanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.listTitlePanel.SuspendLayout();
            this.tabContextMenu.SuspendLayout();
            this.treeContextMenu.SuspendLayout();
            this.folderContextMenu.SuspendLayout();
            this.errorListMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSplit
            // 
            this.mainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            // Panel2 keeps its height when the control is resized, so the error list stays the
            // same size and only the editing area grows or shrinks. With a 4-pixel splitter, 343 -
            // 204 - 4 = 135, which is the error list's height.
            this.mainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.mainSplit.Location = new System.Drawing.Point(0, 0);
            this.mainSplit.Name = Resources2.StringTable.GetString2(22614);
            this.mainSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // mainSplit.Panel1
            // 
            this.mainSplit.Panel1.Controls.Add(this.editTitlePanel);
            // 
            // mainSplit.Panel2
            // 
            this.mainSplit.Panel2.Controls.Add(this.errorList);
            // The size is 567 - 272 - 4 = 291 wide, the right side of outerSplit after the tree
            // column and the splitter.
            this.mainSplit.Size = new System.Drawing.Size(291, 343);
            // The editing area gets 204 pixels, which is the height given to editTitlePanel. The
            // fixed Panel2 takes the remainder.
            this.mainSplit.SplitterDistance = 204;
            this.mainSplit.TabIndex = 0;
            // 
            // editTitlePanel
            // 
            this.editTitlePanel.aliType = (CoreUI.AliType)1;
            // AllCon is given the same control that is added as the body below, so the title panel
            // and its body refer to one editorHost instance.
            this.editTitlePanel.AllCon = this.editorHost;
            this.editTitlePanel.BodyNoBackColor = false;
            // Controls added earlier sit higher in z-order, so the tab strip is drawn above
            // editorHost where the two would overlap.
            this.editTitlePanel.Controls.Add(this.EditorTabs);
            this.editTitlePanel.Controls.Add(this.editorHost);
            this.editTitlePanel.direction = (CoreUI.Direction)0;
            this.editTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.editTitlePanel.Name = Resources2.StringTable.GetString2(22716);
            this.editTitlePanel.Size = new System.Drawing.Size(291, 204);
            this.editTitlePanel.TabIndex = 17;
            this.editTitlePanel.TitleHeight = 24;
            // An empty title, so the 24-pixel title band above the editor holds only the
            // EditorTabs strip.
            this.editTitlePanel.TitleText = "";
            this.editTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.editTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.editTitlePanel.是否自动颜色 = false;
            this.editTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.editTitlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // editorHost
            // 
            this.editorHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editorHost.Controls.Add(this.emptyLabel);
            // Offset by 1 for the border and 24 for TitleHeight, so the body starts at 1 + 24 =
            // 25. Its size is 291 - 2 = 289 wide and 204 - 25 - 1 = 178 high, leaving the border
            // visible on every side.
            this.editorHost.Location = new System.Drawing.Point(1, 25);
            this.editorHost.Name = Resources2.StringTable.GetString2(3408);
            this.editorHost.Size = new System.Drawing.Size(289, 178);
            this.editorHost.TabIndex = 15;
            // 
            // emptyLabel
            // 
            this.emptyLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.emptyLabel.AutoSize = true;
            // AutoSize lets the label's size follow its text and this font. The stored 149 x 12
            // only applies until the first layout.
            this.emptyLabel.Font = new System.Drawing.Font(Resources2.StringTable.GetString2(3718), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.emptyLabel.Location = new System.Drawing.Point(66, 66);
            this.emptyLabel.Name = Resources2.StringTable.GetString2(3962);
            this.emptyLabel.Size = new System.Drawing.Size(149, 12);
            this.emptyLabel.TabIndex = 18;
            this.emptyLabel.Text = Resources2.StringTable.GetString2(37672);
            // 
            // EditorTabs
            // 
            this.EditorTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // The tab strip sits inside the 24-pixel title band, 1 pixel in from the border with a
            // height of 23. It is anchored top, left and right, so it widens with the panel but
            // never moves down into the body.
            this.EditorTabs.Location = new System.Drawing.Point(1, 1);
            this.EditorTabs.Name = Resources2.StringTable.GetString2(10934);
            this.EditorTabs.SelectTab_ = 0;
            this.EditorTabs.Size = new System.Drawing.Size(298, 23);
            this.EditorTabs.TabIndex = 14;
            this.EditorTabs.Text = Resources2.StringTable.GetString2(10934);
            this.EditorTabs.TimeLeft = -1;
            // 
            // errorList
            // 
            this.errorList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.errorList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.countHeader, this.levelHeader, this.descriptionHeader, this.locationHeader});
            this.errorList.Dock = System.Windows.Forms.DockStyle.Fill;
            // Clicking anywhere in a row selects the whole row, not just the first cell.
            this.errorList.FullRowSelect = true;
            // With non-clickable headers, clicking a column does not raise a ColumnClick event, so
            // the row order stays the order in which rows were added.
            this.errorList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.errorList.Location = new System.Drawing.Point(0, 0);
            // At most one error row can be selected at a time, so code that reads the selection
            // sees zero or one item.
            this.errorList.MultiSelect = false;
            this.errorList.Name = Resources2.StringTable.GetString2(37700);
            this.errorList.Size = new System.Drawing.Size(291, 135);
            this.errorList.TabIndex = 0;
            this.errorList.UseCompatibleStateImageBehavior = false;
            // Columns and headers are only shown in Details view, so the column setup above
            // depends on this setting.
            this.errorList.View = System.Windows.Forms.View.Details;
            // 
            // countHeader
            // 
            this.countHeader.Text = Resources2.StringTable.GetString2(37732);
            this.countHeader.Width = 97;
            // 
            // levelHeader
            // 
            this.levelHeader.Text = Resources2.StringTable.GetString2(37740);
            this.levelHeader.Width = 40;
            // 
            // descriptionHeader
            // 
            this.descriptionHeader.Text = Resources2.StringTable.GetString2(37746);
            this.descriptionHeader.Width = 40;
            // 
            // locationHeader
            // 
            this.locationHeader.Text = Resources2.StringTable.GetString2(37178);
            // The last column is made far wider than the list, so long location text is not cut
            // off. Instead it scrolls horizontally.
            this.locationHeader.Width = 2000;
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            // This order is the left-to-right order of the buttons on the toolbar. moreMenuButton
            // is first but hidden, so toolButtonSeven appears leftmost.
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.moreMenuButton, this.toolButtonSeven, this.toolButtonOne, this.refreshButton, this.cacheRefreshButton, this.toolButtonFour, this.toolButtonFive, this.toolButtonSix});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = Resources2.StringTable.GetString2(12192);
            // System rendering draws the strip with the operating system's toolbar style rather
            // than the professional renderer's gradient.
            this.mainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.mainToolStrip.Size = new System.Drawing.Size(567, 25);
            this.mainToolStrip.TabIndex = 14;
            this.mainToolStrip.Text = Resources2.StringTable.GetString2(12192);
            this.mainToolStrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnPanelMouseDown);
            // 
            // moreMenuButton
            // 
            this.moreMenuButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            // The dropdown shows items in array order. The first three, including a separator, are
            // hidden below, so the visible menu starts with moreMenuCloseItem.
            this.moreMenuButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.moreMenuOpenItem, this.moreMenuSaveItem, this.moreMenuSeparatorOne, this.moreMenuCloseItem, this.moreMenuSeparatorTwo, this.moreMenuExitItem, this.moreMenuHelpItem});
            this.moreMenuButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(37752))));
            // Magenta pixels in the toolbar images are drawn as transparent.
            this.moreMenuButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moreMenuButton.Name = Resources2.StringTable.GetString2(37816);
            this.moreMenuButton.Size = new System.Drawing.Size(45, 22);
            this.moreMenuButton.Text = Resources2.StringTable.GetString2(37732);
            // The whole dropdown button is hidden, so none of its items can be reached from the
            // toolbar, even the ones left visible.
            this.moreMenuButton.Visible = false;
            this.moreMenuButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnPanelMouseUp);
            // 
            // moreMenuOpenItem
            // 
            this.moreMenuOpenItem.Name = Resources2.StringTable.GetString2(37868);
            this.moreMenuOpenItem.Size = new System.Drawing.Size(184, 22);
            this.moreMenuOpenItem.Text = Resources2.StringTable.GetString2(37914);
            // Hidden inside a dropdown that is itself hidden.
            this.moreMenuOpenItem.Visible = false;
            this.moreMenuOpenItem.Click += new System.EventHandler(this.OnIgnoredClick);
            // 
            // moreMenuSaveItem
            // 
            this.moreMenuSaveItem.Name = Resources2.StringTable.GetString2(37928);
            this.moreMenuSaveItem.Size = new System.Drawing.Size(184, 22);
            this.moreMenuSaveItem.Text = Resources2.StringTable.GetString2(37974);
            // Hidden like the open item, so the first visible entry is moreMenuCloseItem.
            this.moreMenuSaveItem.Visible = false;
            this.moreMenuSaveItem.Click += new System.EventHandler(this.OnIgnoredSecondaryClick);
            // 
            // moreMenuSeparatorOne
            // 
            this.moreMenuSeparatorOne.Name = Resources2.StringTable.GetString2(10322);
            this.moreMenuSeparatorOne.Size = new System.Drawing.Size(181, 6);
            // This separator is hidden too, so no leading separator appears above
            // moreMenuCloseItem.
            this.moreMenuSeparatorOne.Visible = false;
            // 
            // moreMenuCloseItem
            // 
            this.moreMenuCloseItem.Name = Resources2.StringTable.GetString2(37988);
            this.moreMenuCloseItem.Size = new System.Drawing.Size(184, 22);
            this.moreMenuCloseItem.Text = Resources2.StringTable.GetString2(38038);
            // 
            // moreMenuSeparatorTwo
            // 
            this.moreMenuSeparatorTwo.Name = Resources2.StringTable.GetString2(12764);
            this.moreMenuSeparatorTwo.Size = new System.Drawing.Size(181, 6);
            // 
            // moreMenuExitItem
            // 
            this.moreMenuExitItem.Name = Resources2.StringTable.GetString2(38050);
            this.moreMenuExitItem.Size = new System.Drawing.Size(184, 22);
            this.moreMenuExitItem.Text = Resources2.StringTable.GetString2(38102);
            // 
            // moreMenuHelpItem
            // 
            this.moreMenuHelpItem.Name = Resources2.StringTable.GetString2(38120);
            this.moreMenuHelpItem.Size = new System.Drawing.Size(184, 22);
            this.moreMenuHelpItem.Text = Resources2.StringTable.GetString2(38176);
            // 
            // toolButtonSeven
            // 
            this.toolButtonSeven.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(11532))));
            this.toolButtonSeven.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonSeven.Name = Resources2.StringTable.GetString2(11580);
            this.toolButtonSeven.Size = new System.Drawing.Size(96, 22);
            this.toolButtonSeven.Text = Resources2.StringTable.GetString2(38198);
            this.toolButtonSeven.Click += new System.EventHandler(this.OnSaveRequested);
            // 
            // toolButtonOne
            // 
            this.toolButtonOne.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(12216))));
            this.toolButtonOne.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonOne.Name = Resources2.StringTable.GetString2(12264);
            this.toolButtonOne.Size = new System.Drawing.Size(154, 22);
            this.toolButtonOne.Text = Resources2.StringTable.GetString2(38222);
            this.toolButtonOne.Click += new System.EventHandler(this.HandleTabsUpdated);
            this.toolButtonOne.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnPanelMouseEnter);
            // 
            // refreshButton
            // 
            this.refreshButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(38262))));
            this.refreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshButton.Name = Resources2.StringTable.GetString2(13606);
            this.refreshButton.Size = new System.Drawing.Size(73, 22);
            this.refreshButton.Text = Resources2.StringTable.GetString2(38310);
            this.refreshButton.Click += new System.EventHandler(this.RefreshFileList);
            this.refreshButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnPanelMouseLeave);
            // 
            // cacheRefreshButton
            // 
            this.cacheRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(13066))));
            this.cacheRefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cacheRefreshButton.Name = Resources2.StringTable.GetString2(13114);
            this.cacheRefreshButton.Size = new System.Drawing.Size(73, 22);
            this.cacheRefreshButton.Text = Resources2.StringTable.GetString2(38326);
            this.cacheRefreshButton.Click += new System.EventHandler(this.RefreshFileListFromCache);
            this.cacheRefreshButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnPanelMouseMove);
            // 
            // toolButtonFour
            // 
            this.toolButtonFour.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolButtonFour.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(11626))));
            this.toolButtonFour.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonFour.Name = Resources2.StringTable.GetString2(11674);
            this.toolButtonFour.Size = new System.Drawing.Size(23, 22);
            this.toolButtonFour.Text = Resources2.StringTable.GetString2(38342);
            this.toolButtonFour.Click += new System.EventHandler(this.CommentSelectedLines);
            // 
            // toolButtonFive
            // 
            this.toolButtonFive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolButtonFive.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(11758))));
            this.toolButtonFive.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonFive.Name = Resources2.StringTable.GetString2(11806);
            this.toolButtonFive.Size = new System.Drawing.Size(23, 22);
            this.toolButtonFive.Text = Resources2.StringTable.GetString2(38350);
            this.toolButtonFive.Click += new System.EventHandler(this.OnUncommentClick);
            // 
            // toolButtonSix
            // 
            this.toolButtonSix.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolButtonSix.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(12456))));
            this.toolButtonSix.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonSix.Name = Resources2.StringTable.GetString2(12504);
            this.toolButtonSix.Size = new System.Drawing.Size(23, 22);
            this.toolButtonSix.Text = Resources2.StringTable.GetString2(35030);
            this.toolButtonSix.Click += new System.EventHandler(this.OnShowFindReplaceClick);
            // 
            // listImages
            // 
            this.listImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(Resources2.StringTable.GetString2(4982))));
            // The colour is Transparent, so image transparency comes from the stored images
            // themselves rather than from a key colour.
            this.listImages.TransparentColor = System.Drawing.Color.Transparent;
            // All 31 images, indexes 0 to 30, get an empty key, so they can only be looked up by
            // index. Any caller using these images depends on the order stored in the resource
            // stream.
            this.listImages.Images.SetKeyName(0, "");
            this.listImages.Images.SetKeyName(1, "");
            this.listImages.Images.SetKeyName(2, "");
            this.listImages.Images.SetKeyName(3, "");
            this.listImages.Images.SetKeyName(4, "");
            this.listImages.Images.SetKeyName(5, "");
            this.listImages.Images.SetKeyName(6, "");
            this.listImages.Images.SetKeyName(7, "");
            this.listImages.Images.SetKeyName(8, "");
            this.listImages.Images.SetKeyName(9, "");
            this.listImages.Images.SetKeyName(10, "");
            this.listImages.Images.SetKeyName(11, "");
            this.listImages.Images.SetKeyName(12, "");
            this.listImages.Images.SetKeyName(13, "");
            this.listImages.Images.SetKeyName(14, "");
            this.listImages.Images.SetKeyName(15, "");
            this.listImages.Images.SetKeyName(16, "");
            this.listImages.Images.SetKeyName(17, "");
            this.listImages.Images.SetKeyName(18, "");
            this.listImages.Images.SetKeyName(19, "");
            this.listImages.Images.SetKeyName(20, "");
            this.listImages.Images.SetKeyName(21, "");
            this.listImages.Images.SetKeyName(22, "");
            this.listImages.Images.SetKeyName(23, "");
            this.listImages.Images.SetKeyName(24, "");
            this.listImages.Images.SetKeyName(25, "");
            this.listImages.Images.SetKeyName(26, "");
            this.listImages.Images.SetKeyName(27, "");
            this.listImages.Images.SetKeyName(28, "");
            this.listImages.Images.SetKeyName(29, "");
            this.listImages.Images.SetKeyName(30, "");
            // 
            // outerSplit
            // 
            this.outerSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            // Panel1 keeps its width on resize, so the tree column stays at the splitter distance
            // of 272 and only the editing side changes width.
            this.outerSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.outerSplit.Location = new System.Drawing.Point(0, 25);
            this.outerSplit.Name = Resources2.StringTable.GetString2(13572);
            // 
            // outerSplit.Panel1
            // 
            this.outerSplit.Panel1.Controls.Add(this.treeSplit);
            // 
            // outerSplit.Panel2
            // 
            this.outerSplit.Panel2.Controls.Add(this.mainSplit);
            this.outerSplit.Size = new System.Drawing.Size(567, 343);
            // The tree column's width equals treeSplit's width of 272, and since Panel1 is fixed,
            // the two stay equal on resize.
            this.outerSplit.SplitterDistance = 272;
            this.outerSplit.TabIndex = 1;
            // 
            // treeSplit
            // 
            this.treeSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeSplit.Location = new System.Drawing.Point(0, 0);
            this.treeSplit.Name = Resources2.StringTable.GetString2(38362);
            this.treeSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // treeSplit.Panel1
            // 
            this.treeSplit.Panel1.Controls.Add(this.leftPanel);
            // 
            // treeSplit.Panel2
            // 
            this.treeSplit.Panel2.Controls.Add(this.rightPanel);
            this.treeSplit.Size = new System.Drawing.Size(272, 343);
            // The upper tree area is 168 pixels high, and with a 4-pixel splitter the lower one
            // gets 343 - 168 - 4 = 171, which is the size given to rightPanel and listTitlePanel.
            this.treeSplit.SplitterDistance = 168;
            this.treeSplit.TabIndex = 0;
            // 
            // leftPanel
            // 
            this.leftPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.leftPanel.Controls.Add(this.treeTitlePanel);
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = Resources2.StringTable.GetString2(5356);
            this.leftPanel.Size = new System.Drawing.Size(272, 168);
            this.leftPanel.TabIndex = 0;
            // 
            // treeTitlePanel
            // 
            this.treeTitlePanel.aliType = (CoreUI.AliType)1;
            // AllCon and the body control are both directoryTree. Replacing one without the other
            // would leave the title panel pointing at a control it does not contain.
            this.treeTitlePanel.AllCon = this.directoryTree;
            this.treeTitlePanel.BodyNoBackColor = false;
            this.treeTitlePanel.Controls.Add(this.directoryTree);
            this.treeTitlePanel.Controls.Add(this.PreviewTabs);
            this.treeTitlePanel.direction = (CoreUI.Direction)0;
            this.treeTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.treeTitlePanel.Name = Resources2.StringTable.GetString2(5264);
            this.treeTitlePanel.Size = new System.Drawing.Size(272, 168);
            this.treeTitlePanel.TabIndex = 16;
            this.treeTitlePanel.TitleHeight = 24;
            // Both the tree panel and the list panel use the same title string id.
            this.treeTitlePanel.TitleText = Resources2.StringTable.GetString2(16534);
            this.treeTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.treeTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.treeTitlePanel.是否自动颜色 = false;
            this.treeTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.treeTitlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // directoryTree
            // 
            this.directoryTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // The border comes from the surrounding title panel, so the tree draws none of its
            // own.
            this.directoryTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            treeNode1.Name = Resources2.StringTable.GetString2(16168);
            treeNode1.Text = Resources2.StringTable.GetString2(16168);
            treeNode2.Name = Resources2.StringTable.GetString2(16178);
            treeNode2.Text = Resources2.StringTable.GetString2(16178);
            // Highlight colours are set on the node itself, so this node keeps the selected look
            // even when the tree does not have focus.
            treeNode3.BackColor = System.Drawing.SystemColors.Highlight;
            treeNode3.ForeColor = System.Drawing.SystemColors.HighlightText;
            // The key matches the one registered for index 2 of treeImages. If that key name
            // changes in one place and not the other, the node falls back to the tree's default
            // image.
            treeNode3.ImageKey = Resources2.StringTable.GetString2(38396);
            treeNode3.Name = Resources2.StringTable.GetString2(16208);
            treeNode3.Text = Resources2.StringTable.GetString2(16208);
            this.directoryTree.SelectedNode = treeNode3;
            // Nodes that set neither ImageIndex nor ImageKey show image 0 of treeImages, both when
            // unselected and, through SelectedImageIndex, when selected.
            this.directoryTree.ImageIndex = 0;
            this.directoryTree.ImageList = this.treeImages;
            // Each node row is 21 pixels high, so the 142-pixel tree shows six full rows before it
            // scrolls.
            this.directoryTree.ItemHeight = 21;
            this.directoryTree.LineColor = System.Drawing.Color.LightGray;
            // Same body offset as editorHost: the title panel is 168 high, so the tree gets 168 -
            // 25 - 1 = 142 pixels and sits below the 24-pixel title strip.
            this.directoryTree.Location = new System.Drawing.Point(1, 25);
            this.directoryTree.Name = Resources2.StringTable.GetString2(5336);
            treeNode4.Name = Resources2.StringTable.GetString2(16252);
            treeNode4.Text = Resources2.StringTable.GetString2(16252);
            treeNode5.Name = Resources2.StringTable.GetString2(16188);
            treeNode5.Text = Resources2.StringTable.GetString2(16188);
            treeNode6.Name = Resources2.StringTable.GetString2(16198);
            treeNode6.Text = Resources2.StringTable.GetString2(16198);
            // Index 2 is the same image that treeNode3 selects by key. One node refers to it by
            // index and the other by name, so reordering treeImages affects only this node.
            treeNode7.ImageIndex = 2;
            treeNode7.Name = Resources2.StringTable.GetString2(16262);
            treeNode7.Text = Resources2.StringTable.GetString2(16262);
            treeNode8.Name = Resources2.StringTable.GetString2(16272);
            treeNode8.Text = Resources2.StringTable.GetString2(16272);
            treeNode9.Name = Resources2.StringTable.GetString2(16282);
            treeNode9.Text = Resources2.StringTable.GetString2(16282);
            // This array fixes the top-level order of the directory tree. Child nodes are attached
            // through their parents' constructors, not here.
            this.directoryTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {treeNode3, treeNode4, treeNode7, treeNode8, treeNode9});
            this.directoryTree.SelectedImageIndex = 0;
            // Node tooltips only appear for nodes whose ToolTipText is set. None of the nodes
            // built here set it.
            this.directoryTree.ShowNodeToolTips = true;
            this.directoryTree.Size = new System.Drawing.Size(270, 142);
            this.directoryTree.TabIndex = 18;
            // 
            // treeImages
            // 
            this.treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(Resources2.StringTable.GetString2(38416))));
            this.treeImages.TransparentColor = System.Drawing.Color.Transparent;
            // Keys 0 to 3 name the four images in the stream. Node ImageKey values must match one
            // of these names exactly to resolve.
            this.treeImages.Images.SetKeyName(0, Resources2.StringTable.GetString2(38464));
            this.treeImages.Images.SetKeyName(1, Resources2.StringTable.GetString2(38488));
            this.treeImages.Images.SetKeyName(2, Resources2.StringTable.GetString2(38396));
            this.treeImages.Images.SetKeyName(3, Resources2.StringTable.GetString2(38506));
            // 
            // PreviewTabs
            // 
            this.PreviewTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Placed at x = 0 rather than 1 and 23 high, so the strip fills the 24-pixel title
            // band of treeTitlePanel.
            this.PreviewTabs.Location = new System.Drawing.Point(0, 1);
            this.PreviewTabs.Name = Resources2.StringTable.GetString2(38532);
            this.PreviewTabs.SelectTab_ = 0;
            this.PreviewTabs.Size = new System.Drawing.Size(272, 23);
            this.PreviewTabs.TabIndex = 15;
            this.PreviewTabs.Text = Resources2.StringTable.GetString2(38532);
            this.PreviewTabs.TimeLeft = -1;
            // 
            // rightPanel
            // 
            this.rightPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.rightPanel.Controls.Add(this.listTitlePanel);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightPanel.Location = new System.Drawing.Point(0, 0);
            this.rightPanel.Name = Resources2.StringTable.GetString2(5486);
            this.rightPanel.Size = new System.Drawing.Size(272, 171);
            this.rightPanel.TabIndex = 1;
            // 
            // listTitlePanel
            // 
            this.listTitlePanel.aliType = (CoreUI.AliType)1;
            // Same pairing as the other title panels: AllCon is the rootTree that is added to this
            // panel's Controls.
            this.listTitlePanel.AllCon = this.rootTree;
            this.listTitlePanel.BodyNoBackColor = false;
            this.listTitlePanel.Controls.Add(this.rootTree);
            this.listTitlePanel.Controls.Add(this.FileTabs);
            this.listTitlePanel.direction = (CoreUI.Direction)0;
            this.listTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.listTitlePanel.Name = Resources2.StringTable.GetString2(8672);
            this.listTitlePanel.Size = new System.Drawing.Size(272, 171);
            this.listTitlePanel.TabIndex = 17;
            this.listTitlePanel.TitleHeight = 24;
            this.listTitlePanel.TitleText = Resources2.StringTable.GetString2(16534);
            this.listTitlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.listTitlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            this.listTitlePanel.是否自动颜色 = false;
            this.listTitlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.listTitlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // rootTree
            // 
            this.rootTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // As with directoryTree, the enclosing title panel draws the frame.
            this.rootTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // This tree starts with no nodes and no selection. It is filled elsewhere at run time.
            this.rootTree.SelectedNode = null;
            // The title panel here is 171 high, so this tree's height is 171 - 25 - 1 = 145.
            this.rootTree.Location = new System.Drawing.Point(1, 25);
            this.rootTree.Name = Resources2.StringTable.GetString2(38552);
            this.rootTree.Size = new System.Drawing.Size(270, 145);
            this.rootTree.TabIndex = 17;
            // 
            // FileTabs
            // 
            this.FileTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FileTabs.Location = new System.Drawing.Point(0, 1);
            this.FileTabs.Name = Resources2.StringTable.GetString2(38572);
            this.FileTabs.SelectTab_ = 0;
            this.FileTabs.Size = new System.Drawing.Size(271, 23);
            this.FileTabs.TabIndex = 16;
            this.FileTabs.Text = Resources2.StringTable.GetString2(38572);
            this.FileTabs.TimeLeft = -1;
            // 
            // tabContextMenu
            // 
            this.tabContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.tabCloseItem, this.tabSaveItem, this.tabCopyPathItem, this.tabMenuSeparator, this.tabPropertiesItem});
            this.tabContextMenu.Name = Resources2.StringTable.GetString2(38592);
            // The stored size only applies until items are laid out. The menu is sized from its
            // items when it opens.
            this.tabContextMenu.Size = new System.Drawing.Size(137, 98);
            // 
            // tabCloseItem
            // 
            this.tabCloseItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.tabCloseOthersItem, this.errorListCopyItem, this.tabHelpItem});
            this.tabCloseItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(38608))));
            this.tabCloseItem.Name = Resources2.StringTable.GetString2(38668);
            this.tabCloseItem.Size = new System.Drawing.Size(136, 22);
            this.tabCloseItem.Text = Resources2.StringTable.GetString2(8090);
            // 
            // tabCloseOthersItem
            // 
            this.tabCloseOthersItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(38716))));
            this.tabCloseOthersItem.Name = Resources2.StringTable.GetString2(38770);
            this.tabCloseOthersItem.Size = new System.Drawing.Size(112, 22);
            this.tabCloseOthersItem.Text = Resources2.StringTable.GetString2(38812);
            this.tabCloseOthersItem.Click += new System.EventHandler(this.OnFolderInfoMenuClick);
            // 
            // errorListCopyItem
            // 
            this.errorListCopyItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(38822))));
            this.errorListCopyItem.Name = Resources2.StringTable.GetString2(38880);
            this.errorListCopyItem.Size = new System.Drawing.Size(112, 22);
            this.errorListCopyItem.Text = Resources2.StringTable.GetString2(38926);
            this.errorListCopyItem.Click += new System.EventHandler(this.OnFileInfoMenuClick);
            // 
            // tabHelpItem
            // 
            this.tabHelpItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(38936))));
            this.tabHelpItem.Name = Resources2.StringTable.GetString2(38992);
            this.tabHelpItem.Size = new System.Drawing.Size(112, 22);
            this.tabHelpItem.Text = Resources2.StringTable.GetString2(39036);
            this.tabHelpItem.Click += new System.EventHandler(this.OnHelpClick);
            // 
            // tabSaveItem
            // 
            this.tabSaveItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39046))));
            this.tabSaveItem.Name = Resources2.StringTable.GetString2(39106);
            this.tabSaveItem.Size = new System.Drawing.Size(136, 22);
            this.tabSaveItem.Text = Resources2.StringTable.GetString2(8114);
            this.tabSaveItem.Click += new System.EventHandler(this.OnDeleteDirectoryClick);
            // 
            // tabCopyPathItem
            // 
            this.tabCopyPathItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39154))));
            this.tabCopyPathItem.Name = Resources2.StringTable.GetString2(39212);
            this.tabCopyPathItem.Size = new System.Drawing.Size(136, 22);
            this.tabCopyPathItem.Text = Resources2.StringTable.GetString2(39258);
            this.tabCopyPathItem.Click += new System.EventHandler(this.OnRenameDirectoryClick);
            // 
            // tabMenuSeparator
            // 
            this.tabMenuSeparator.Name = Resources2.StringTable.GetString2(10488);
            this.tabMenuSeparator.Size = new System.Drawing.Size(133, 6);
            // 
            // tabPropertiesItem
            // 
            this.tabPropertiesItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39268))));
            this.tabPropertiesItem.Name = Resources2.StringTable.GetString2(33438);
            this.tabPropertiesItem.Size = new System.Drawing.Size(136, 22);
            this.tabPropertiesItem.Text = Resources2.StringTable.GetString2(39328);
            this.tabPropertiesItem.Click += new System.EventHandler(this.OnCopyPathMenuClick);
            // 
            // treeContextMenu
            // 
            this.treeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.treeOpenItem, this.treeDeleteItem});
            this.treeContextMenu.Name = Resources2.StringTable.GetString2(13642);
            // Two top-level items, hence a height of 48.
            this.treeContextMenu.Size = new System.Drawing.Size(137, 48);
            // 
            // treeOpenItem
            // 
            this.treeOpenItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.treeRefreshItem, this.errorListSelectAllItem, this.treeRenameItem});
            this.treeOpenItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39342))));
            this.treeOpenItem.Name = Resources2.StringTable.GetString2(10536);
            this.treeOpenItem.Size = new System.Drawing.Size(136, 22);
            this.treeOpenItem.Text = Resources2.StringTable.GetString2(8090);
            // 
            // treeRefreshItem
            // 
            this.treeRefreshItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39394))));
            this.treeRefreshItem.Name = Resources2.StringTable.GetString2(10576);
            this.treeRefreshItem.Size = new System.Drawing.Size(112, 22);
            this.treeRefreshItem.Text = Resources2.StringTable.GetString2(38812);
            this.treeRefreshItem.Click += new System.EventHandler(this.OnFolderInfoClick);
            // 
            // errorListSelectAllItem
            // 
            this.errorListSelectAllItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39446))));
            this.errorListSelectAllItem.Name = Resources2.StringTable.GetString2(39502);
            this.errorListSelectAllItem.Size = new System.Drawing.Size(112, 22);
            this.errorListSelectAllItem.Text = Resources2.StringTable.GetString2(38926);
            this.errorListSelectAllItem.Click += new System.EventHandler(this.OnFileInfoClick);
            // 
            // treeRenameItem
            // 
            this.treeRenameItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39546))));
            this.treeRenameItem.Name = Resources2.StringTable.GetString2(10670);
            this.treeRenameItem.Size = new System.Drawing.Size(112, 22);
            this.treeRenameItem.Text = Resources2.StringTable.GetString2(39036);
            this.treeRenameItem.Click += new System.EventHandler(this.OnHelpMenuClick);
            // 
            // treeDeleteItem
            // 
            this.treeDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39598))));
            this.treeDeleteItem.Name = Resources2.StringTable.GetString2(39650);
            this.treeDeleteItem.Size = new System.Drawing.Size(136, 22);
            this.treeDeleteItem.Text = Resources2.StringTable.GetString2(39328);
            this.treeDeleteItem.Click += new System.EventHandler(this.OnCopyPathClick);
            // 
            // folderContextMenu
            // 
            this.folderContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.folderNewFileItem, this.folderNewFolderItem, this.folderOpenInExplorerItem, this.folderMenuSeparator, this.folderDeleteItem});
            this.folderContextMenu.Name = Resources2.StringTable.GetString2(38592);
            this.folderContextMenu.Size = new System.Drawing.Size(137, 98);
            // 
            // folderNewFileItem
            // 
            this.folderNewFileItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39690))));
            this.folderNewFileItem.Name = Resources2.StringTable.GetString2(10710);
            this.folderNewFileItem.Size = new System.Drawing.Size(136, 22);
            this.folderNewFileItem.Text = Resources2.StringTable.GetString2(39742);
            this.folderNewFileItem.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // folderNewFolderItem
            // 
            this.folderNewFolderItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39750))));
            this.folderNewFolderItem.Name = Resources2.StringTable.GetString2(39804);
            this.folderNewFolderItem.Size = new System.Drawing.Size(136, 22);
            this.folderNewFolderItem.Text = Resources2.StringTable.GetString2(8114);
            this.folderNewFolderItem.Click += new System.EventHandler(this.OnDeleteFileClick);
            // 
            // folderOpenInExplorerItem
            // 
            this.folderOpenInExplorerItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39846))));
            this.folderOpenInExplorerItem.Name = Resources2.StringTable.GetString2(39900);
            this.folderOpenInExplorerItem.Size = new System.Drawing.Size(136, 22);
            this.folderOpenInExplorerItem.Text = Resources2.StringTable.GetString2(39258);
            this.folderOpenInExplorerItem.Click += new System.EventHandler(this.OnOpenFolderClick);
            // 
            // folderMenuSeparator
            // 
            this.folderMenuSeparator.Name = Resources2.StringTable.GetString2(12414);
            this.folderMenuSeparator.Size = new System.Drawing.Size(133, 6);
            // 
            // folderDeleteItem
            // 
            this.folderDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringTable.GetString2(39942))));
            this.folderDeleteItem.Name = Resources2.StringTable.GetString2(39996);
            this.folderDeleteItem.Size = new System.Drawing.Size(136, 22);
            this.folderDeleteItem.Text = Resources2.StringTable.GetString2(39328);
            this.folderDeleteItem.Click += new System.EventHandler(this.OnOpenFileBrowserClick);
            // 
            // errorListMenu
            // 
            this.errorListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.errorListClearItem});
            this.errorListMenu.Name = Resources2.StringTable.GetString2(13642);
            // A single item, with the stored size applying only until the first layout.
            this.errorListMenu.Size = new System.Drawing.Size(153, 48);
            // 
            // errorListClearItem
            // 
            this.errorListClearItem.Name = Resources2.StringTable.GetString2(22406);
            this.errorListClearItem.Size = new System.Drawing.Size(152, 22);
            this.errorListClearItem.Text = Resources2.StringTable.GetString2(8106);
            this.errorListClearItem.Click += new System.EventHandler(this.CopySelectedRows);
            // 
            // ExplorerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.outerSplit);
            // Docking is applied in reverse order of addition, so the tool strip, added last,
            // takes the top 25 pixels first. The Fill-docked outerSplit then gets the remaining
            // 368 - 25 = 343, which matches its size of 567 x 343 at (0, 25). Swapping these two
            // Add calls would let the split cover the strip's area.
            this.Controls.Add(this.mainToolStrip);
            // The Name is read from the string table like every other control name here.
            this.Name = Resources2.StringTable.GetString2(40038);
            // This stored size is the basis for the child sizes above: 567 wide, and 368 = 25 for
            // the tool strip + 343 for the splits.
            this.Size = new System.Drawing.Size(567, 368);
            this.mainSplit.Panel1.ResumeLayout(false);
            this.mainSplit.Panel2.ResumeLayout(false);
            this.mainSplit.ResumeLayout(false);
            this.editTitlePanel.ResumeLayout(false);
            this.editorHost.ResumeLayout(false);
            // editorHost holds the auto-sized empty label, so its layout is run again after
            // resuming to apply the label's measured size.
            this.editorHost.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            // The tool strip measures and places its items in this layout pass. Without it, the
            // button sizes stored above would stay in use until the next resize.
            this.mainToolStrip.PerformLayout();
            this.outerSplit.Panel1.ResumeLayout(false);
            this.outerSplit.Panel2.ResumeLayout(false);
            this.outerSplit.ResumeLayout(false);
            this.treeSplit.Panel1.ResumeLayout(false);
            this.treeSplit.Panel2.ResumeLayout(false);
            this.treeSplit.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.treeTitlePanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.listTitlePanel.ResumeLayout(false);
            this.tabContextMenu.ResumeLayout(false);
            this.treeContextMenu.ResumeLayout(false);
            this.folderContextMenu.ResumeLayout(false);
            this.errorListMenu.ResumeLayout(false);
            // The control's own layout is resumed last, after every child. The final PerformLayout
            // then applies docking once with the real sizes of all the children.
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
