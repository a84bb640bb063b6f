/*
 * Static wrappers on ExplorerControl each cast their object arguments to a WinForms or library
 * type, then set one property, read one value, or call one method. Four nested helper classes keep
 * state for tree and file-path callbacks. ParentPathFilter and CodeMatcher test a path string.
 * NodeDecorator gives tree nodes context menus or icons and records some file paths.
 * DirectoryRenamer moves a directory on disk, then has the owner rewrite stored paths and rebuild
 * the tree. The nested helpers read their public fields, so those fields must be assigned before
 * any method is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using CoreUI;
using CoreSYS;
using CodeEditing;

namespace ControlShell
{
    internal partial class ExplorerControl : UserControl
    {
        #region 方法

        /// <summary>
        /// A cast on an argument of the wrong runtime type throws InvalidCastException before
        /// anything is assigned; this holds for every wrapper below.
        /// </summary>
        internal static void SetToolStripItemText(object item, object text)
        {
            ((ToolStripItem)item).Text = (string)text;
        }

        internal static void SetToolStripItemName(object item, object name)
        {
            ((ToolStripItem)item).Name = (string)name;
        }

        internal static void SetToolStripItemSize(object item, Size size)
        {
            ((ToolStripItem)item).Size = size;
        }

        internal static void SetToolStripItemImage(object item, object image)
        {
            ((ToolStripItem)item).Image = (Image)image;
        }

        internal static object GetResourceObject(object resources, object name)
        {
            // ResourceManager.GetObject returns null when no resource has that name, so callers
            // may receive null.
            return ((ResourceManager)resources).GetObject((string)name);
        }

        /// <summary>
        /// The handler is added with +=, so adding the same delegate twice makes one Click raise it
        /// twice.
        /// </summary>
        internal static void AddToolStripItemClickHandler(object item, object handler)
        {
            ((ToolStripItem)item).Click += (EventHandler)handler;
        }

        internal static Color GetMagentaColor()
        {
            return Color.Magenta;
        }

        /// <summary>
        /// Assigning ImageStream loads the images that SetImageListKeyName later names by index.
        /// </summary>
        internal static void SetImageListStream(object imageList, object stream)
        {
            ((ImageList)imageList).ImageStream = (ImageListStreamer)stream;
        }

        internal static object GetImageListImages(object imageList)
        {
            // Returns the live ImageCollection, the object SetImageListKeyName expects as its
            // first argument.
            return ((ImageList)imageList).Images;
        }

        /// <summary>
        /// The index must refer to an image already in the collection, or SetKeyName throws.
        /// </summary>
        internal static void SetImageListKeyName(object images, int index, object name)
        {
            ((ImageList.ImageCollection)images).SetKeyName(index, (string)name);
        }

        internal static void SetSplitterDistance(object container, int distance)
        {
            ((SplitContainer)container).SplitterDistance = distance;
        }

        internal static void SetControlTabIndex(object control, int index)
        {
            ((Control)control).TabIndex = index;
        }

        internal static void SetTitlePanelAllCon(object panel, object control)
        {
            ((SkyTitlePanel)panel).AllCon = (Control)control;
        }

        internal static void SetTitlePanelBodyNoBackColor(object panel, bool value)
        {
            ((SkyTitlePanel)panel).BodyNoBackColor = value;
        }

        /// <summary>
        /// The member names on SkyTitlePanel are used as declared, including the lower-case
        /// direction field.
        /// </summary>
        internal static void SetTitlePanelDirection(object panel, Direction direction)
        {
            ((SkyTitlePanel)panel).direction = direction;
        }

        internal static void SetTitlePanelFontColor(object panel, Color color)
        {
            ((SkyTitlePanel)panel).字体颜色 = color;
        }

        internal static void SetTitlePanelTitleFillColor(object panel, Color color)
        {
            ((SkyTitlePanel)panel).标题填充颜色 = color;
        }

        internal static void SetTreeNodeText(object node, object text)
        {
            ((TreeNode)node).Text = (string)text;
        }

        internal static void SetTreeNodeName(object node, object name)
        {
            ((TreeNode)node).Name = (string)name;
        }

        internal static Color GetHighlightColor()
        {
            return SystemColors.Highlight;
        }

        internal static void SetTreeNodeImageKey(object node, object key)
        {
            ((TreeNode)node).ImageKey = (string)key;
        }

        /// <summary>
        /// Selection goes through SkyTree's BseSelectedNode, not TreeView.SelectedNode.
        /// </summary>
        internal static void SetTreeSelectedNode(object tree, object node)
        {
            ((SkyTree)tree).BseSelectedNode = (TreeNode)node;
        }

        internal static void SetTreeViewImageList(object tree, object imageList)
        {
            ((TreeView)tree).ImageList = (ImageList)imageList;
        }

        internal static void SetTreeViewItemHeight(object tree, int height)
        {
            ((TreeView)tree).ItemHeight = height;
        }

        internal static Color GetLightGrayColor()
        {
            return Color.LightGray;
        }

        /// <summary>
        /// The index points into the ImageList assigned through SetTreeViewImageList.
        /// </summary>
        internal static void SetTreeNodeImageIndex(object node, int index)
        {
            ((TreeNode)node).ImageIndex = index;
        }

        internal static void SetTreeViewShowNodeToolTips(object tree, bool value)
        {
            ((TreeView)tree).ShowNodeToolTips = value;
        }

        internal static object GetToolStripItems(object toolStrip)
        {
            // The live collection is returned as object, so callers must cast it back before
            // adding items.
            return ((ToolStrip)toolStrip).Items;
        }

        internal static object GetControls(object control)
        {
            return ((Control)control).Controls;
        }

        /// <summary>
        /// ResumeLayout only balances an earlier SuspendLayout on the same control; passing true
        /// also lays out pending changes at once.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        internal static object ConcatStrings(object first, object second, object third)
        {
            // string.Concat treats a null argument as empty, so ("a", null, "b") yields "ab".
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static object ConvertPathTextToString(object value)
        {
            // A plain cast that returns the same string reference unchanged, as
            // ConvertStringToPathText also does.
            return (string)value;
        }

        internal static object ReplaceString(object text, object oldValue, object newValue)
        {
            // Every occurrence is replaced; a null or empty oldValue makes string.Replace throw.
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        internal static void CloseTextFile(object file)
        {
            ((TextFileOp)file).Close();
        }

        internal static bool WriteTextFile(object file, object content, bool append)
        {
            // The bool returned by TextFileOp.Write is passed back unchanged, and the append flag
            // is forwarded.
            return ((TextFileOp)file).Write((string)content, append);
        }

        internal static object ReadTextFile(object file)
        {
            return ((TextFileOp)file).ReadAll();
        }

        internal static object ConvertStringToPathText(object value)
        {
            return (string)value;
        }

        internal static void MoveFile(object source, object target)
        {
            // File.Move throws IOException when the target already exists.
            System.IO.File.Move((string)source, (string)target);
        }

        internal static object FormatString(object format, object arg)
        {
            // The format may only use placeholder {0}; a higher index throws FormatException.
            return string.Format((string)format, arg);
        }

        #endregion

        [Serializable]
        private sealed class ParentPathFilter
        {
            /// <summary>
            /// Instance is a shared singleton; CachedPredicate is a static field that starts as
            /// null.
            /// </summary>
            public static readonly ParentPathFilter Instance = new ParentPathFilter();
            public static Func<string, bool> CachedPredicate;

            internal bool MatchesParentPath(string t)
            {
                // Only the path side is upper-cased, and == compares ordinally and
                // case-sensitively with string-table entry 65636. A null directory name throws at
                // ToUpper.
                return StringEquals(((string)GetParentDirName(t)).ToUpper(), Resources2.StringTable.GetString2(65636));
            }

            internal static object GetParentDirName(object path)
            {
                return OSEnvironment.GetDirNameNoKZM((string)path);
            }

            internal static bool StringEquals(object first, object second)
            {
                return (string)first == (string)second;
            }
        }

        private sealed class NodeDecorator
        {
            /// <summary>
            /// Owner and files must be set before use; a null files list throws when a matching
            /// path is added.
            /// </summary>
            public ExplorerControl Owner;
            public List<string> files;

            internal bool AssignContextMenu(TreeNode node, SkyDirectory dirt)
            {
                // Every directory node gets the owner's tabContextMenu whatever the directory, and
                // the method always returns true.
                node.ContextMenuStrip = Owner.tabContextMenu;
                return true;
            }

            internal bool DecorateFileNode(TreeNode node, FileDat file)
            {
                // When GetKZM of the path equals string-table entry 20342, the node gets
                // folderContextMenu and its path is appended to files. Repeated calls append
                // duplicates.
                if ((string)GetResolvedPath(file.PathName) == Resources2.StringTable.GetString2(20342))
                {
                    node.ContextMenuStrip = Owner.folderContextMenu;

                    files.Add(file.PathName);
                }
                else
                {
                    // Setting both indexes to 1 keeps the same icon whether or not the node is
                    // selected.
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                }
                return true;
            }

            internal static object GetResolvedPath(object path)
            {
                return OSEnvironment.GetKZM((string)path);
            }
        }

        private sealed class CodeMatcher
        {
            public CodeEditorPanel code;

            internal bool MatchesCode(string t)
            {
                // The comparison is ordinal and case-sensitive, so two paths that differ only in
                // letter case do not match.
                return t == code.FilePath;
            }
        }

        private sealed class DirectoryRenamer
        {
            public SkyDirectory Directory;
            public ExplorerControl Owner;

            /// <summary>
            /// Returns a message on failure and an empty string on success.
            /// </summary>
            internal string RenameDirectory(string t)
            {
                // An empty name is rejected before the disk is touched. A null name passes this
                // check, and Concat then treats it as empty.
                if (t == "")
                {
                    return Resources2.StringTable.GetString2(37218);
                }

                // The target is GetDir of the current path, then string-table entry 32760, then
                // the new name.
                string newPath = string.Concat((string)GetDirectoryPath(Directory.directory.PathName), Resources2.StringTable.GetString2(32760), t);
                if (System.IO.Directory.Exists(newPath))
                {
                    // An existing target returns message 40256 followed by the path, and nothing
                    // is moved.
                    return string.Concat(Resources2.StringTable.GetString2(40256), newPath);
                }

                try
                {
                    System.IO.Directory.Move(Directory.directory.PathName, newPath);
                }
                catch (Exception)
                {
                    // Any exception from Move becomes message 40342 formatted with the target
                    // path, and the exception details are dropped.
                    return (string)FormatMessage(Resources2.StringTable.GetString2(40342), newPath);
                }

                // Runs only after a successful move, passing the old path as it still stands. The
                // tree is rebuilt afterwards.
                Owner.ReplacePathPrefix(Directory.directory.PathName, newPath);
                Owner.BuildDirectoryTree();
                return "";
            }

            internal static object GetDirectoryPath(object path)
            {
                return OSEnvironment.GetDir((string)path);
            }

            internal static object FormatMessage(object format, object arg)
            {
                return string.Format((string)format, arg);
            }
        }
    }
}
