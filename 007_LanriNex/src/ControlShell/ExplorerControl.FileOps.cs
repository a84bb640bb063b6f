/*
 * Gives the explorer panel its file actions and a set of one-line static helpers. Each file action
 * takes a name typed by the user and builds a path inside the directory of the selected tree node
 * or selected file. It refuses a name that is empty or already taken, does the disk work inside a
 * try block and rebuilds the directory tree only when that work succeeded. The actions share one
 * result convention: an empty string means success, and any other string is a message for the user
 * made from the string table plus the path involved. The static helpers take their arguments as
 * object and cast them to the WinForms, tab, tree and editor types they act on, so a value of the
 * wrong type throws InvalidCastException at the cast.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using CoreUI.TabMenu;

namespace ControlShell
{
    internal partial class ExplorerControl : UserControl
    {
        /// <summary>
        /// Creates a new file in the selected directory from the template in the run directory,
        /// putting the typed name in place of the placeholder text. Returns "" on success, or a
        /// message when the name is empty, the file already exists, or reading the template or
        /// writing the file throws.
        /// </summary>
        private string CreateFromTemplate(string name)
        {
            // Names shorter than three characters skip the suffix check, which keeps Substring
            // from being given a negative start.
            if (name.Length >= 3)
            {
                // Only the last three characters are upper-cased before comparing, so the suffix
                // matches in any letter case; a seven-character name ending in a match keeps its
                // first four characters.
                if (name.Substring(name.Length - 3, 3).ToUpper() == Resources2.StringTable.GetString2(40070))
                {
                    name = name.Substring(0, name.Length - 3);
                }
            }

            // Checked after the strip, so a name that was exactly the three-character suffix also
            // gets this message.
            if (name == "") { return Resources2.StringTable.GetString2(37190); }

            // The extension from table entry 40080 is always appended, which is why a typed suffix
            // is removed first rather than doubled.
            string fileName = name + Resources2.StringTable.GetString2(40080);
            // Requires a selected tree node whose Tag is a SkyDirectory; the path is that
            // directory, table entry 32760, then the file name. This runs outside the try, so a
            // missing selection throws instead of returning a message.
            string filePath = ((SkyDirectory)directoryTree.SelectedNode.Tag).directory.PathName + Resources2.StringTable.GetString2(32760) + fileName;

            // An existing file is reported with its full path and is never overwritten.
            if (System.IO.File.Exists(filePath))
            {
                return Resources2.StringTable.GetString2(40090) + filePath;
            }

            try
            {
                TextFileOp templateFile = new TextFileOp(CoreSYS.OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(32864), false);
                string content = (string)ConvertPathTextToString(templateFile.ReadAll());
                // string.Replace swaps every occurrence of the placeholder, not just the first.
                content = content.Replace(Resources2.StringTable.GetString2(32978), name);
                templateFile.Close();
                TextFileOp newFile = new TextFileOp(filePath, true);
                // The filled-in text is written as it is; EnsureTemplateFile converts it with
                // ConvertStringToPathText before writing.
                WriteTextFile(newFile, content, false);
                newFile.Close();
            }
            catch (Exception)
            {
                // Any exception from reading the template or writing the new file ends here, so
                // the tree is not rebuilt.
                return string.Format(Resources2.StringTable.GetString2(40122), filePath);
            }

            // Rebuilt only after a successful write so the new file shows in the tree.
            BuildDirectoryTree();
            return "";
        }

        /// <summary>
        /// Follows the same steps and returns the same results as CreateFromTemplate. It differs in
        /// two ways: it reads the template named by table entry 40162, and it passes the filled-in
        /// text through ConvertStringToPathText before writing.
        /// </summary>
        private string EnsureTemplateFile(string name)
        {
            if (name.Length >= 3)
            {
                if (name.Substring(name.Length - 3, 3).ToUpper() == Resources2.StringTable.GetString2(40070))
                {
                    name = name.Substring(0, name.Length - 3);
                }
            }

            if (name == "") { return Resources2.StringTable.GetString2(37190); }

            string fileName = name + Resources2.StringTable.GetString2(40080);
            string filePath = ((SkyDirectory)directoryTree.SelectedNode.Tag).directory.PathName + Resources2.StringTable.GetString2(32760) + fileName;

            if (System.IO.File.Exists(filePath))
            {
                return Resources2.StringTable.GetString2(40090) + filePath;
            }

            try
            {
                // The template path is the only input that differs from CreateFromTemplate before
                // the write.
                TextFileOp templateFile = new TextFileOp(CoreSYS.OSEnvironment.RunPath_Dir() + Resources2.StringTable.GetString2(40162), false);
                string content = (string)ConvertPathTextToString(templateFile.ReadAll());
                content = content.Replace(Resources2.StringTable.GetString2(32978), name);
                templateFile.Close();
                TextFileOp newFile = new TextFileOp(filePath, true);
                WriteTextFile(newFile, ConvertStringToPathText(content), false);
                newFile.Close();
            }
            catch (Exception)
            {
                return string.Format(Resources2.StringTable.GetString2(40122), filePath);
            }

            BuildDirectoryTree();
            return "";
        }

        /// <summary>
        /// Creates a sub-folder with the typed name under the selected tree directory and returns
        /// "" on success or a message. Unlike the file actions, the name is used as typed, with no
        /// suffix stripped and no extension added.
        /// </summary>
        private string CreateFolder(string name)
        {
            if (name == "") { return Resources2.StringTable.GetString2(37218); }

            string folderPath = ((SkyDirectory)directoryTree.SelectedNode.Tag).directory.PathName + Resources2.StringTable.GetString2(32760) + name;

            // Only an existing directory of the same name is checked before creating.
            if (System.IO.Directory.Exists(folderPath))
            {
                return Resources2.StringTable.GetString2(40256) + folderPath;
            }

            try
            {
                CoreSYS.OSEnvironment.CreateDirectory(folderPath);
            }
            catch (Exception)
            {
                // A throw from CreateDirectory is turned into this message and the tree is left as
                // it was.
                return string.Format(Resources2.StringTable.GetString2(40280), folderPath);
            }

            BuildDirectoryTree();
            return "";
        }

        /// <summary>
        /// Moves the selected file to a new name in the same directory, adding the extension from
        /// table entry 40080 to the typed name. Returns "" on success, or a message when the name
        /// is empty, the target exists or the move throws.
        /// </summary>
        private string DeleteFile(string name)
        {
            if (name == "") { return Resources2.StringTable.GetString2(37218); }

            // The target stays in the selected file's directory: directory D and name n give D,
            // entry 32760, n, then the extension.
            string newPath = CoreSYS.OSEnvironment.GetDir(SelectedFilePath) + Resources2.StringTable.GetString2(32760) + name + Resources2.StringTable.GetString2(40080);

            // Refusing an existing target keeps the move from landing on another file.
            if (System.IO.File.Exists(newPath))
            {
                return Resources2.StringTable.GetString2(40324) + newPath;
            }

            try
            {
                // SelectedFilePath is read again on each use, so the selection must not change
                // between the move and line 141.
                MoveFile(SelectedFilePath, newPath);
            }
            catch (Exception)
            {
                // The message is built from entry 40342 and the target path.
                return (string)FormatString(Resources2.StringTable.GetString2(40342), newPath);
            }

            // Runs only after the move succeeded, passing both the old and the new path.
            ReplacePathPrefix(SelectedFilePath, newPath);
            BuildDirectoryTree();
            return "";
        }

        /// <summary>
        /// Passes the select flag and the insert index straight to TabConX.AddTab.
        /// </summary>
        internal static void AddTabToControl(object tabControl, object tab, bool select, int index)
        {
            ((TabConX)tabControl).AddTab((TabPar)tab, select, index);
        }

        /// <summary>
        /// The handler must be a TabConX.TabEventHanel; the change event takes TabEventHanel2, so
        /// the two Add methods cannot share a delegate.
        /// </summary>
        internal static void AddTabCloseHandler(object tabControl, object handler)
        {
            ((TabConX)tabControl).OnTabClose += (TabConX.TabEventHanel)handler;
        }

        internal static void AddTabChangeHandler(object tabControl, object handler)
        {
            ((TabConX)tabControl).OnTabChane += (TabConX.TabEventHanel2)handler;
        }

        /// <summary>
        /// Only MouseEventArgs or a derived type can be passed here.
        /// </summary>
        internal static MouseButtons GetMouseButton(object args)
        {
            return ((MouseEventArgs)args).Button;
        }

        /// <summary>
        /// Control.MousePosition is in screen coordinates, the same space ShowDropDown's Show(int,
        /// int) expects.
        /// </summary>
        internal static Point GetMousePosition()
        {
            return Control.MousePosition;
        }

        internal static void ShowDropDown(object dropDown, int x, int y)
        {
            ((ToolStripDropDown)dropDown).Show(x, y);
        }

        internal static int GetSelectedItemCount(object items)
        {
            return ((ListView.SelectedListViewItemCollection)items).Count;
        }

        /// <summary>
        /// Returns false once the enumerator has passed its last item; the caller reads Current
        /// itself.
        /// </summary>
        internal static bool MoveNextItem(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// String == compares contents, and two nulls compare equal while a null and a non-null do
        /// not.
        /// </summary>
        internal static bool StringEquals(object left, object right)
        {
            return (string)left == (string)right;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when start plus length runs past the end of the text.
        /// </summary>
        internal static object GetSubstring(object text, int start, int length)
        {
            return ((string)text).Substring(start, length);
        }

        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Returns the index at which the node was added.
        /// </summary>
        internal static int AddTreeNode(object nodes, object node)
        {
            return ((TreeNodeCollection)nodes).Add((TreeNode)node);
        }

        internal static object GetRootNodes(object tree)
        {
            return ((TreeView)tree).Nodes;
        }

        internal static int GetNodeCount(object nodes)
        {
            return ((TreeNodeCollection)nodes).Count;
        }

        /// <summary>
        /// Casts to SkyTree, so a plain TreeView fails here though GetRootNodes accepts one.
        /// </summary>
        internal static void SetSelectedNode(object tree, object node)
        {
            ((SkyTree)tree).SelectedNode = (TreeNode)node;
        }

        internal static object GetChildNodes(object node)
        {
            return ((TreeNode)node).Nodes;
        }

        /// <summary>
        /// The result is exactly what SaveFile returns, so true means the editor reported a
        /// successful save.
        /// </summary>
        internal static bool IsCheckPassed(object editorPanel)
        {
            return ((CodeEditing.CodeEditorPanel)editorPanel).SaveFile();
        }

        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Index must be from 0 to Length - 1, or IndexOutOfRangeException is thrown.
        /// </summary>
        internal static char GetCharAt(object text, int index)
        {
            return ((string)text)[index];
        }

        internal static void SetTabText(object tab, object text)
        {
            ((TabPar)tab).text = (string)text;
        }

        internal static object GetSelectedNode(object tree)
        {
            return ((SkyTree)tree).SelectedNode;
        }

        internal static object GetNodeTag(object node)
        {
            return ((TreeNode)node).Tag;
        }

        internal static bool StringNotEquals(object left, object right)
        {
            return (string)left != (string)right;
        }

        /// <summary>
        /// ToUpper uses the current culture's casing rules.
        /// </summary>
        internal static object ToUpperCase(object text)
        {
            return ((string)text).ToUpper();
        }

        /// <summary>
        /// Expects a List&lt;TabPar&gt;, not the TabConX itself.
        /// </summary>
        internal static int GetTabPageCount(object tabs)
        {
            return ((List<TabPar>)tabs).Count;
        }

        internal static void SetControlDock(object control, DockStyle dock)
        {
            ((Control)control).Dock = dock;
        }

        internal static int GetSelectedTabIndex(object tabControl)
        {
            return ((TabConX)tabControl).SelectTab_;
        }

        internal static object GetDirectoryName(object path)
        {
            return CoreSYS.OSEnvironment.GetDirName((string)path);
        }

        internal static object GetTabText(object tab)
        {
            return ((TabPar)tab).text;
        }

        internal static void RedrawTabs(object tabControl)
        {
            ((TabConX)tabControl).draw();
        }

        /// <summary>
        /// Delegate.Combine returns the other argument when one is null, and null when both are.
        /// </summary>
        internal static object CombineDelegates(object first, object second)
        {
            return Delegate.Combine((Delegate)first, (Delegate)second);
        }

        /// <summary>
        /// Delegate.Remove takes out the last matching occurrence and returns null when nothing is
        /// left, so the caller must keep the returned value.
        /// </summary>
        internal static object RemoveDelegate(object source, object value)
        {
            return Delegate.Remove((Delegate)source, (Delegate)value);
        }

        internal static void SetItemEnabled(object item, bool enabled)
        {
            ((ToolStripItem)item).Enabled = enabled;
        }

        internal static object GetSelectedView(object editor)
        {
            return ((ActiproSoftware.SyntaxEditor.SyntaxEditor)editor).SelectedView;
        }

        /// <summary>
        /// Arguments go straight to ShowInputDialog; the resolver must implement
        /// Dialogs.InputDialog.IInputResolver.
        /// </summary>
        internal static void InvokeEditorAction(object title, object prompt, object defaultValue, object resolver)
        {
            Dialogs.InputDialog.ShowInputDialog((string)title, (string)prompt, (string)defaultValue, (Dialogs.InputDialog.IInputResolver)resolver);
        }

        internal static void OpenFileInBrowser(object path)
        {
            CoreSYS.OSEnvironment.OpenFileBrow((string)path);
        }

        internal static object GetParentDirectoryName(object path)
        {
            return CoreSYS.OSEnvironment.GetDirNameNoKZM((string)path);
        }

        internal static void ShowSteepMessage(object message)
        {
            Steep.SteepShow((string)message);
        }

        /// <summary>
        /// Layout stays suspended until the caller calls ResumeLayout on the same control.
        /// </summary>
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        /// <summary>
        /// Panel1 and Panel2 are the panels that later calls add child controls to.
        /// </summary>
        internal static object GetFirstPanel(object splitContainer)
        {
            return ((SplitContainer)splitContainer).Panel1;
        }

        internal static object GetSecondPanel(object splitContainer)
        {
            return ((SplitContainer)splitContainer).Panel2;
        }

        internal static void SetSplitDock(object splitContainer, DockStyle dock)
        {
            ((SplitContainer)splitContainer).Dock = dock;
        }

        internal static void SetSplitFixedPanel(object splitContainer, FixedPanel fixedPanel)
        {
            ((SplitContainer)splitContainer).FixedPanel = fixedPanel;
        }

        /// <summary>
        /// ControlCollection.Add takes a control out of its previous parent's collection.
        /// </summary>
        internal static void AddControlToCollection(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }

        internal static object GetControlCollection(object control)
        {
            return ((Control)control).Controls;
        }

        internal static void SetTitleAliType(object titlePanel, AliType aliType)
        {
            ((SkyTitlePanel)titlePanel).aliType = aliType;
        }

        internal static void SetTitleText(object titlePanel, object text)
        {
            ((SkyTitlePanel)titlePanel).TitleText = (string)text;
        }

        /// <summary>
        /// FromArgb with three values gives alpha 255; each value must be 0 to 255, or
        /// ArgumentException is thrown.
        /// </summary>
        internal static Color MakeColorFromRgb(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Sets the title panel's 是否自动颜色 flag to the given value.
        /// </summary>
        internal static void SetAutoColorEnabled(object titlePanel, bool enabled)
        {
            ((SkyTitlePanel)titlePanel).是否自动颜色 = enabled;
        }

        internal static void SetControlAnchor(object control, AnchorStyles anchor)
        {
            ((Control)control).Anchor = anchor;
        }

        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        internal static void SetControlSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        internal static void SetSelectTabIndex(object tabControl, int index)
        {
            ((TabConX)tabControl).SelectTab_ = index;
        }

        internal static void SetControlLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        internal static void SetCompatibleStateImage(object listView, bool value)
        {
            ((ListView)listView).UseCompatibleStateImageBehavior = value;
        }

        internal static void SetColumnText(object column, object text)
        {
            ((ColumnHeader)column).Text = (string)text;
        }

        internal static void SetColumnWidth(object column, int width)
        {
            ((ColumnHeader)column).Width = width;
        }

        internal static void SetToolStripGripStyle(object toolStrip, ToolStripGripStyle gripStyle)
        {
            ((ToolStrip)toolStrip).GripStyle = gripStyle;
        }

        internal static void SetToolStripRenderMode(object toolStrip, ToolStripRenderMode renderMode)
        {
            ((ToolStrip)toolStrip).RenderMode = renderMode;
        }

        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        internal static void SetItemDisplayStyle(object item, ToolStripItemDisplayStyle displayStyle)
        {
            ((ToolStripItem)item).DisplayStyle = displayStyle;
        }

        /// <summary>
        /// The range must be a ToolStripItem[]; other arrays fail the cast.
        /// </summary>
        internal static void AddItemRange(object items, object range)
        {
            ((ToolStripItemCollection)items).AddRange((ToolStripItem[])range);
        }

        internal static void SetItemTransparentColor(object item, Color color)
        {
            ((ToolStripItem)item).ImageTransparentColor = color;
        }

        internal static void SetItemVisible(object item, bool visible)
        {
            ((ToolStripItem)item).Visible = visible;
        }

        /// <summary>
        /// Each call adds another subscription; the handler must be a MouseEventHandler.
        /// </summary>
        internal static void AddMouseMoveHandler(object item, object handler)
        {
            ((ToolStripItem)item).MouseMove += (MouseEventHandler)handler;
        }
    }
}
