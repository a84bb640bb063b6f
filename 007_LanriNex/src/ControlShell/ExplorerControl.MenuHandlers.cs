/*
 * Menu and toolbar click handlers for the explorer control's editor tabs and directory tree. Most
 * menu/button pairs call one shared helper, so each action has a single body. Handlers read three
 * things: the active editor from GetCurrentTab, the directory tree's selected node (its tag is
 * cast to SkyDirectory), and SelectedFilePath. Actions that need typed input pass a method to
 * InputDialog.ShowInputDialog or InvokeEditorAction, wrapped as an InputDialog.IInputResolver.
 * Delete actions ask for confirmation with ShowBox, move the item to the trash, then rebuild the
 * tree.
 */
namespace ControlShell
{
    using System;
    using System.Windows.Forms;
    using CoreSYS;
    using LanriNex;
    using CodeEditing;
    using Dialogs;

    internal partial class ExplorerControl : UserControl
    {
        // Methods
        private void OnUncommentClick(object sender, EventArgs e)
        {
            // With no active editor tab, GetCurrentTab yields null and the click does nothing.
            CodeEditorPanel editorPanel = this.GetCurrentTab();
            if ((editorPanel != null))
            {
                editorPanel.Editor.SelectedView.UncommentLines();
            }
        }

        private void OnShowFindReplaceClick(object sender, EventArgs e)
        {
            CodeEditorPanel editorPanel = this.GetCurrentTab();
            if ((editorPanel != null))
            {
                // One find/replace form is created on first use and kept in a field, so the same
                // window and the shared findReplaceOptions carry over between calls.
                if ((this.findReplaceForm == null))
                {
                    this.findReplaceForm = new ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor.FindReplaceForm2(editorPanel.Editor, this.findReplaceOptions);
                }
                else
                {
                    // On later calls the existing form is pointed at the current tab's editor, so
                    // searches follow the active tab.
                    this.findReplaceForm.SyntaxEditor = editorPanel.Editor;
                }
                // A visible form is only brought to the front; a hidden one is shown without
                // blocking.
                if (this.findReplaceForm.Visible)
                {
                    this.findReplaceForm.Activate();
                }
                else
                {
                    this.findReplaceForm.Show();
                }
            }
        }

        /// <summary>
        /// The empty body lets the event fire with no effect.
        /// </summary>
        private void OnIgnoredClick(object sender, EventArgs e)
        {
        }

        private void OnIgnoredSecondaryClick(object sender, EventArgs e)
        {
        }

        private void OnFolderInfoClick(object sender, EventArgs e)
        {
            this.ShowFolderInfo();
        }

        private void OnFileInfoClick(object sender, EventArgs e)
        {
            this.ShowFileInfo();
        }

        private void OnFileInfoMenuClick(object sender, EventArgs e)
        {
            this.ShowFileInfo();
        }

        private void OnFolderInfoMenuClick(object sender, EventArgs e)
        {
            this.ShowFolderInfo();
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        private void OnHelpMenuClick(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        private void ShowFileInfo()
        {
            // This matches ShowFolderInfo except for the resolver: CreateFromTemplate here,
            // EnsureTemplateFile there.
            InvokeEditorAction(Resources2.StringTable.GetString2(0x9146), Resources2.StringTable.GetString2(0x9156), Resources2.StringTable.GetString2(0x8F8D), new InputDialog.IInputResolver(this.CreateFromTemplate));
        }

        private void ShowFolderInfo()
        {
            InvokeEditorAction(Resources2.StringTable.GetString2(0x9146), Resources2.StringTable.GetString2(0x9156), Resources2.StringTable.GetString2(0x8F8D), new InputDialog.IInputResolver(this.EnsureTemplateFile));
        }

        private void ShowHelp()
        {
            // Unlike the two info helpers, this calls InputDialog directly and passes CreateFolder
            // as the resolver.
            InputDialog.ShowInputDialog(Resources2.StringTable.GetString2(0x9162), Resources2.StringTable.GetString2(0x9176), Resources2.StringTable.GetString2(0x8F8D), new InputDialog.IInputResolver(this.CreateFolder));
        }

        private void CopyDirectoryPath()
        {
            // The path comes from the SkyDirectory stored in the selected tree node's Tag.
            OpenFileInBrowser(((this.directoryTree.SelectedNode.Tag as SkyDirectory).directory.PathName));
        }

        private void OnCopyPathClick(object sender, EventArgs e)
        {
            this.CopyDirectoryPath();
        }

        private void OnCopyPathMenuClick(object sender, EventArgs e)
        {
            this.CopyDirectoryPath();
        }

        private void OnDeleteDirectoryClick(object sender, EventArgs e)
        {
            SkyDirectory tag = (GetNodeTag(this.directoryTree.SelectedNode) as SkyDirectory);
            // The confirmation text is a string-table prefix followed by the full directory path.
            if (CoreSYS.OSEnvironment.ShowBox((Resources2.StringTable.GetString2(0x9186) + tag.directory.PathName), Resources2.StringTable.GetString2(0xC8E)))
            {
                try
                {
                    OSEnvironment.DeleteFileToTrash(tag.directory.PathName);
                }
                catch (Exception)
                {
                    // A failed delete shows an error box instead of letting the exception
                    // propagate.
                    CoreSYS.OSEnvironment.ShowBox(Resources2.StringTable.GetString2(0x91AC), Resources2.StringTable.GetString2(0xC8E));
                }
                // The tree is rebuilt after the confirmed delete whether it succeeded or failed,
                // because this call is outside the try.
                this.BuildDirectoryTree();
            }
        }

        private void OnRenameDirectoryClick(object sender, EventArgs e)
        {
            // The renamer keeps the selected directory and this control. Its RenameDirectory
            // method becomes the dialog's resolver.
            DirectoryRenamer renamer = new DirectoryRenamer();
            renamer.Directory = (GetNodeTag(this.directoryTree.SelectedNode) as SkyDirectory);
            renamer.Owner = this;
            // The directory's current name is passed where the other calls pass a string-table
            // value.
            InputDialog.ShowInputDialog(Resources2.StringTable.GetString2(0x91D6), Resources2.StringTable.GetString2(0x9176), renamer.Directory.directory.name, new InputDialog.IInputResolver(renamer.RenameDirectory));
        }

        private void ReplacePathPrefix(string oldValue, string newValue)
        {
            for (int i = 0; i < this.EditorTabs.TabList.Count; i++)
            {
                CodeEditorPanel editorPanel = (this.EditorTabs.TabList[i].con as CodeEditorPanel);
                // String.Replace changes every match, not only a leading one. For example,
                // "C:\a\x.cs" with "C:\a" → "C:\b" becomes "C:\b\x.cs".
                editorPanel.FilePath = editorPanel.FilePath.Replace(oldValue, newValue);
                string str = CoreSYS.OSEnvironment.GetDirName(editorPanel.FilePath);
                // The tab caption is rebuilt from the updated path, and the tab strip is redrawn
                // after each tab.
                this.EditorTabs.TabList[i].text = str;
                this.EditorTabs.draw();
            }
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            // This reuses the tree double-click handler and passes null for both sender and event
            // args.
            this.OnTreeNodeDoubleClick(null, null);
        }

        private void OnDeleteFileClick(object sender, EventArgs e)
        {
            // Two guards compare the upper-cased result of GetDirName with string-table values. On
            // a match, a Steep message is shown and nothing is deleted.
            if (CoreSYS.OSEnvironment.GetDirName(this.SelectedFilePath).ToUpper() == Resources2.StringTable.GetString2(0x91EC))
            {
                CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(0x91FC));
                return;
            }
            if (StringEquals(ToUpperCase(CoreSYS.OSEnvironment.GetDirName(this.SelectedFilePath)), Resources2.StringTable.GetString2(0x9222)))
            {
                CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(0x9234));
                return;
            }
            if (CoreSYS.OSEnvironment.ShowBox((Resources2.StringTable.GetString2(0x925C) + this.SelectedFilePath), Resources2.StringTable.GetString2(0xC8E)))
            {
                try
                {
                    // Only the first tab whose path matches is closed, because of the break. The
                    // tab is closed before the file goes to the trash.
                    for (int i = 0; i < this.EditorTabs.TabList.Count; i++)
                    {
                        if ((this.EditorTabs.TabList[i].con as CodeEditorPanel).FilePath == this.SelectedFilePath)
                        {
                            this.EditorTabs.CloseTab(i);
                            break;
                        }
                    }
                    CoreSYS.OSEnvironment.DeleteFileToTrash(this.SelectedFilePath);
                    this.BuildDirectoryTree();
                }
                catch (Exception)
                {
                    // Any exception from closing the tab, deleting or rebuilding lands here. In
                    // that case the tree rebuild is skipped.
                    CoreSYS.OSEnvironment.ShowBox(Resources2.StringTable.GetString2(0x9282), Resources2.StringTable.GetString2(0xC8E));
                }
            }
        }

        private void OnOpenFolderClick(object sender, EventArgs e)
        {
            // These guards work like the ones in OnDeleteFileClick but use GetParentDirectoryName
            // and GetDirNameNoKZM.
            if (((string)GetParentDirectoryName(this.SelectedFilePath)).ToUpper() == Resources2.StringTable.GetString2(0x92A8))
            {
                CoreSYS.Steep.SteepShow(Resources2.StringTable.GetString2(0x92B2));
                return;
            }
            if (CoreSYS.OSEnvironment.GetDirNameNoKZM(this.SelectedFilePath).ToUpper() == Resources2.StringTable.GetString2(0x92DE))
            {
                ShowSteepMessage(Resources2.StringTable.GetString2(0x92EA));
                return;
            }
            // The selected file's GetDirNameNoKZM value is passed with DeleteFile as the resolver.
            InvokeEditorAction(Resources2.StringTable.GetString2(0x9318), Resources2.StringTable.GetString2(0x9156), CoreSYS.OSEnvironment.GetDirNameNoKZM(this.SelectedFilePath), new InputDialog.IInputResolver(this.DeleteFile));
        }

        private void OnOpenFileBrowserClick(object sender, EventArgs e)
        {
            CoreSYS.OSEnvironment.OpenFileBrow(this.SelectedFilePath);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not from a finalizer. The base
            // class is always disposed.
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
