/*
 * Manages the explorer's editor tabs and its result list. OpenFile either selects a tab whose path
 * matches case-insensitively or creates a CodeEditorPanel, adds it as a tab and loads the file;
 * RemoveStaleTabs then passes project content to CodeEditorPanel.LoadProjectContent.
 * ClearModifiedMarks saves tabs whose title ends in '*', and both refresh handlers call it before
 * asking the listingRequested or refreshRequested delegates for ItemRecord entries.
 * ShowFileEntries fills errorList from those entries, and a double click on a row opens its file
 * and moves the caret to the row's Level and Order.
 */
namespace ControlShell {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using CodeEditing;
    using ActiproSoftware.SyntaxEditor;
    using CoreSYS;
    using CoreUI.TabMenu;
    using Microsoft.VisualBasic.CompilerServices;

    internal partial class ExplorerControl : UserControl {

        /// <summary>
        /// Paths are compared upper-cased, so "a.cs" and "A.CS" select the same existing tab
        /// instead of opening a second one; a path missing from disk returns without any message.
        /// Each tab's con is cast and dereferenced, so every tab must hold a CodeEditorPanel.
        /// </summary>
        public void OpenFile(string path) {

            if (!System.IO.File.Exists(path))
                return;
            for (int index = 0; index < this.EditorTabs.TabList.Count; ++index) {
                if ((this.EditorTabs.TabList[index].con as CodeEditorPanel).FilePath.ToUpper() == path.ToUpper()) {
                    this.EditorTabs.SelectTab_ = index;
                    this.ShowTab(this.EditorTabs.TabList[index]);
                    return;
                }
            }
            CodeEditorPanel panel = new CodeEditorPanel();
            panel.Text = OSEnvironment.GetDirName(path);
            panel.Dock = DockStyle.Fill;
            this.editorHost.Controls.Add((Control)panel);
            panel.InitializeSemanticServices();
            TabPar tab = new CoreUI.TabMenu.TabPar((Control)panel);
            AddTabToControl(this.EditorTabs, tab, true, -1);
            panel.LoadFile(path);
            new SkyDirectory(this.FilePath, true, Resources2.StringTable.GetString2(20342), SortType.Column1MinMax);
            this.ShowTab(tab);
            // Attached after LoadFile, so a LineChanged raised synchronously while loading is not
            // handled here.
            panel.LineChanged += new CodeEditorPanel.LineChangedHandler(this.MarkDuplicateTabTitles);
            this.emptyLabel.Visible = false;
            this.RemoveStaleTabs();
        }

        /// <summary>
        /// Despite its name this removes no tab: it lists the files under FilePath, strips the
        /// files that open tabs already show, and collects the editor text of open tabs other than
        /// the selected one. Example: files a, b, c with tabs a (selected) and b gives fileListText
        /// [c] and stringList [text of b], both handed to LoadProjectContent.
        /// </summary>
        private void RemoveStaleTabs() {
            List<string> fileListText = new SkyDirectory(this.FilePath, true, Resources2.StringTable.GetString2(20342), SortType.Column1MinMax).GetFileListText();
            List<string> stringList = new List<string>();
            for (int index = 0; index < this.EditorTabs.TabList.Count; ++index) {
                CodeMatcher matcher = new CodeMatcher();
                matcher.code = this.EditorTabs.TabList[index].con as CodeEditorPanel;
                // A tab matching zero or several listed entries is skipped, so its entries stay in
                // fileListText and its text is not collected.
                if (fileListText.Where<string>(new Func<string, bool>(matcher.MatchesCode)).Count<string>() != 1)
                    continue;
                if (index == GetSelectedTabIndex(this.EditorTabs)) {
                    fileListText.Remove(matcher.code.FilePath);
                    continue;
                }
                fileListText.Remove(matcher.code.FilePath);
                stringList.Add(((Control)matcher.code.Editor).Text);
            }
            CodeEditorPanel.LoadProjectContent(fileListText, stringList);
        }

        /// <summary>
        /// Finds the sender's tab by reference and sets its title to the directory name plus a
        /// resource suffix, redrawing only when the title actually changes, so repeated line
        /// changes do not repaint the tabs.
        /// </summary>
        private void MarkDuplicateTabTitles(int lineIndex, CodeEditorPanel sender) {
            for (int index = 0; index < this.EditorTabs.TabList.Count; ++index) {
                CodeEditorPanel panel = this.EditorTabs.TabList[index].con as CodeEditorPanel;
                if ((object)panel != (object)sender)
                    continue;
                string title = string.Concat((string)GetDirectoryName(panel.FilePath), Resources2.StringTable.GetString2(15880));
                if (title != this.EditorTabs.TabList[index].text) {
                    this.EditorTabs.TabList[index].text = title;
                    RedrawTabs(this.EditorTabs);
                }
                return;
            }
        }

        private void OnPanelMouseDown(object sender, MouseEventArgs e) {
        }

        private void OnPanelMouseUp(object sender, MouseEventArgs e) {
        }

        private void OnPanelMouseEnter(object sender, MouseEventArgs e) {
        }

        private void OnPanelMouseLeave(object sender, MouseEventArgs e) {
        }

        private void OnPanelMouseMove(object sender, MouseEventArgs e) {
        }

        private void HandleTabsUpdated(object sender, EventArgs e) {
            this.ClearModifiedMarks();
        }

        /// <summary>
        /// Each tab titled with a trailing '*' is saved and retitled to its directory name, with a
        /// redraw per saved tab. Titles must be non-empty, since text[text.Length - 1] throws
        /// IndexOutOfRangeException on "".
        /// </summary>
        public void ClearModifiedMarks() {
            for (int Index = 0; Index < this.EditorTabs.TabList.Count; ++Index) {
                CodeEditorPanel panel = this.EditorTabs.TabList[Index].con as CodeEditorPanel;
                string text = this.EditorTabs.TabList[Index].text;
                if (text[text.Length - 1] == '*') {
                    panel.SaveFile();
                    this.EditorTabs.TabList[Index].text = (string)GetDirectoryName(panel.FilePath);
                    RedrawTabs(this.EditorTabs);
                }
            }
        }

        /// <summary>
        /// Lock-free add: it combines the handler with a snapshot and publishes the result only if
        /// the field still holds that snapshot. If another thread swapped the field in between,
        /// CompareExchange returns the newer value and the loop retries with it, so no concurrent
        /// subscription is lost.
        /// </summary>
        [SpecialName]
        public void AddListingRequested(ListingRequestHandler handler) {
            ListingRequestHandler current = this.listingRequested;
            ListingRequestHandler combined;
            ListingRequestHandler snapshot;
            do {
                snapshot = current;
                combined = (ListingRequestHandler)Delegate.Combine((Delegate)snapshot, (Delegate)handler);
                current = Interlocked.CompareExchange<ListingRequestHandler>(ref this.listingRequested, combined, snapshot);
            }
            while ((object)current != (object)snapshot);
        }

        /// <summary>
        /// Same retry loop as the add accessor; Delegate.Remove returns the list unchanged when the
        /// handler is not in it, so removing an absent handler still ends the loop after one pass.
        /// </summary>
        [SpecialName]
        public void RemoveListingRequested(ListingRequestHandler handler) {
            ListingRequestHandler current = this.listingRequested;
            ListingRequestHandler snapshot;
            do {
                snapshot = current;
                ListingRequestHandler remaining = (ListingRequestHandler)Delegate.Remove((Delegate)snapshot, (Delegate)handler);
                current = Interlocked.CompareExchange<ListingRequestHandler>(ref this.listingRequested, remaining, snapshot);
            }
            while ((object)current != (object)snapshot);
        }

        /// <summary>
        /// The button is disabled for the whole synchronous call so it cannot be clicked again
        /// mid-refresh. With several subscribers, a multicast delegate returns only the last
        /// handler's list.
        /// </summary>
        public void RefreshFileList(object sender, EventArgs e) {
            this.refreshButton.Enabled = false;
            if (this.listingRequested != null) {
                this.ClearModifiedMarks();
                List<ItemModel.ItemRecord> entries = this.listingRequested("");
                this.ShowFileEntries(entries, true);
            }
            this.refreshButton.Enabled = true;
        }

        /// <summary>
        /// An empty list collapses the result panel without clearing errorList, so earlier rows
        /// stay in it while hidden. Otherwise each row shows the name from the path, with Level,
        /// Order and Label subitems, and keeps the record in Tag for the double-click handler.
        /// </summary>
        private void ShowFileEntries(List<ItemModel.ItemRecord> entries, bool showMessage = true) {
            if (entries.Count == 0) {
                this.mainSplit.Panel2Collapsed = true;
                if (showMessage)
                    Steep.SteepShow(Resources2.StringTable.GetString2(37166));
            }
            else {
                this.errorList.Items.Clear();
                int Index = 0;
                while (Index < entries.Count) {
                    ItemModel.ItemRecord entry = entries[Index];
                    ListViewItem listViewItem = new ListViewItem(OSEnvironment.GetDirName(entry.Path));
                    listViewItem.Tag = entry;
                    ListViewItem.ListViewSubItem levelItem = new ListViewItem.ListViewSubItem(listViewItem, Conversions.ToString(entry.Level));
                    ListViewItem.ListViewSubItem orderItem = new ListViewItem.ListViewSubItem(listViewItem, Conversions.ToString(entry.Order));
                    ListViewItem.ListViewSubItem labelItem = new ListViewItem.ListViewSubItem(listViewItem, Conversions.ToString(entry.Label));
                    listViewItem.SubItems.Add(levelItem);
                    listViewItem.SubItems.Add(orderItem);
                    listViewItem.SubItems.Add(labelItem);
                    this.errorList.Items.Add(listViewItem);
                    checked { ++Index; }
                }
                Steep.SteepShowhd((Control)this.errorList, string.Format(Resources2.StringTable.GetString2(37178)));
                this.mainSplit.Panel2Collapsed = false;
            }
        }

        /// <summary>
        /// Requires a selected row, as SelectedItems[0] throws otherwise. If OpenFile ignored a
        /// missing file, the second loop finds no tab and nothing is selected.
        /// </summary>
        private void OnErrorListDoubleClick(object sender, MouseEventArgs e) {
            ItemModel.ItemRecord tag = this.errorList.SelectedItems[0].Tag as ItemModel.ItemRecord;
            bool notOpen = true;
            for (int Index1 = 0; Index1 < this.EditorTabs.TabList.Count; ++Index1) {
                if ((this.EditorTabs.TabList[Index1].con as CodeEditorPanel).FilePath.ToUpper() == tag.Path.ToUpper()) {
                    notOpen = false;
                    break;
                }
            }
            if (notOpen)
                this.OpenFile(tag.Path);
            for (int Index2 = 0; Index2 < this.EditorTabs.TabList.Count; ++Index2) {
                CodeEditorPanel code = this.EditorTabs.TabList[Index2].con as CodeEditorPanel;
                if (code.FilePath.ToUpper() == tag.Path.ToUpper()) {
                    this.EditorTabs.SelectTab_ = Index2;
                    this.ShowTab(this.EditorTabs.TabList[Index2]);
                    RedrawTabs(this.EditorTabs);
                    ((Control)code.Editor).Focus();
                    // Level and Order are one-based, and Level 0 or below means there is no
                    // position: the tab is focused but the caret is not moved. Example: Level 3,
                    // Order 5 gives EditPosition(2, 4).
                    if (tag.Level <= 0)
                        return;
                    ((EditorView)GetSelectedView(code.Editor)).Selection.StartEditPosition = new EditPosition(checked(tag.Level - 1), checked(tag.Order - 1));
                }
            }
        }

        /// <summary>
        /// Same compare-and-swap subscription pattern as AddListingRequested, applied to
        /// refreshRequested.
        /// </summary>
        [SpecialName]
        public void AddRefreshRequested(ListingRequestHandler handler) {
            ListingRequestHandler current = this.refreshRequested;
            ListingRequestHandler snapshot;
            do {
                snapshot = current;
                ListingRequestHandler combined = (ListingRequestHandler)Delegate.Combine((Delegate)snapshot, (Delegate)handler);
                current = Interlocked.CompareExchange<ListingRequestHandler>(ref this.refreshRequested, combined, snapshot);
            }
            while ((object)current != (object)snapshot);
        }

        /// <summary>
        /// Mirrors RemoveListingRequested for refreshRequested, retrying until the swap sees an
        /// unchanged field.
        /// </summary>
        [SpecialName]
        public void RemoveRefreshRequested(ListingRequestHandler handler) {
            ListingRequestHandler current = this.refreshRequested;
            ListingRequestHandler snapshot;
            do {
                snapshot = current;
                ListingRequestHandler remaining = (ListingRequestHandler)Delegate.Remove((Delegate)snapshot, (Delegate)handler);
                current = Interlocked.CompareExchange<ListingRequestHandler>(ref this.refreshRequested, remaining, snapshot);
            }
            while ((object)current != (object)snapshot);
        }

        /// <summary>
        /// Returns before touching the button when nobody subscribes to refreshRequested, yet the
        /// fetch itself also needs listingRequested to be set. An empty result leaves the list and
        /// panel as they were and shows no message.
        /// </summary>
        public void RefreshFileListFromCache(object sender, EventArgs e) {
            if (this.refreshRequested == null)
                return;
            this.cacheRefreshButton.Enabled = false;
            if (this.listingRequested != null) {
                this.ClearModifiedMarks();
                List<ItemModel.ItemRecord> entries = this.refreshRequested("");
                if (entries.Count != 0)
                    this.ShowFileEntries(entries, false);
            }
            this.cacheRefreshButton.Enabled = true;
        }

        /// <summary>
        /// Returns null when SelectTab_ is outside the tab list, for example -1 with no tab
        /// selected.
        /// </summary>
        private CodeEditorPanel GetCurrentTab() {
            int Index = this.EditorTabs.SelectTab_;
            if (Index < 0 || Index >= this.EditorTabs.TabList.Count)
                return (CodeEditorPanel)null;
            return this.EditorTabs.TabList[Index].con as CodeEditorPanel;
        }

        private void CommentSelectedLines(object sender, EventArgs e) {
            // The null-conditional makes the command do nothing when no tab is selected.
            GetCurrentTab()?.Editor.SelectedView.CommentLines();
        }
    }
}
