/*
 * Models a project whose configuration tree of DatConf objects is loaded from and saved to a file
 * through XmlIO, shown in a WinForms TreeView and walked to gather table names. Open deserializes
 * a file and expands the "$" placeholder in stored paths to the file's directory. Save collapses
 * that directory back to "$" only while writing. GetNode and _GetNode build the TreeView from the
 * same tree that VisitAll and _For traverse root first, depth-first. A separate form is set up to
 * exist without being seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;

namespace HiddenFormHost
{
    /// <summary>
    /// InitializeComponent gives this form zero client size, no border, zero opacity and no icon or
    /// taskbar entry.
    /// </summary>
    internal class HiddenHostForm : Form
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0, 0);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = Resources2.StringTable.GetString2(18574);
            this.Opacity = 0;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = Resources2.StringTable.GetString2(18592);

            this.ResumeLayout(false);

        }

        /// <summary>
        /// Clears Visible once the form has been shown, so it stays hidden even after Show.
        /// </summary>
        private void HiddenHostForm_Shown(object sender, EventArgs e) {
            this.Visible = false;
        }
    }

}

namespace SkyScript
{
   [Serializable]
   public class MainTable
    {
        public bool isOpenTool = true;
        public string mdbFile;
        public string outPath;
        public string outPath_Up_Code;
        public string outPath_Up_Out;
        public int outDefPage;
        public List<string> HistoryTemplate;
        public List<string> zd_archive;
        public string zd_file;
        public string code;
        public DatConf datConf;

        /// <summary>
        /// Project file location, set by Open, SetSavePath and Save after the save dialog; FilePath
        /// and Save treat an empty value as having no location yet.
        /// </summary>
        string _FilePath;
        public List<string> GetZD_archive()
        {

            List<string> f = zd_archive == null ? new List<string>() : zd_archive.ToList();
            // The split result is computed but the returned list is an unfiltered copy of
            // zd_archive, or an empty list when it is null.
            string[] an = OSEnvironment.GetDirNameNoKZM(FilePath).Replace("$$$", "$").Split('$');
            string ry = an[an.Length - 1];
            return f;
        }

        public TreeNode GetNode(ContextMenuStrip menu,int mainImg,int bodyImg,string selText,ref TreeNode tn)
        {
            TreeNode tab;
            if (true)
            {
                // Reading mainTableName creates datConf when it is null, and _GetNode reads
                // tables.bodyconf at the next step, so this line must stay before that call.
                tab = new TreeNode(mainTableName, mainImg, mainImg) { Tag = this };

            }
            if (true)
            {
                // tn is overwritten by each node whose Name equals selText in depth-first order,
                // so with duplicate names the last match is returned; when nothing matches, tn
                // keeps the value passed in.
                _GetNode(datConf, tab, ref tn, menu,selText, bodyImg);

            }
         
            tab.ContextMenuStrip = menu;
            return tab;
        }

        /// <summary>
        /// Adds one child node per bodyconf entry, tagged with its DatConf and sharing the menu and
        /// image index, then recurses so the TreeView mirrors the whole configuration tree.
        /// </summary>
        void _GetNode(DatConf tables , TreeNode node,ref TreeNode tn,ContextMenuStrip cm,string selText,int img)
        {
            if (tables.bodyconf != null)
                foreach (var t in tables.bodyconf)
                {
                    TreeNode tab;
                    if (true)
                    {
                        tab = new TreeNode(t.Name,img,img);
                        if (t.Name == selText)
                        {
                            tn = tab;
                        }

                    }
                  
                    tab.ContextMenuStrip = cm;
                    tab.Tag = t;
                    node.Nodes.Add(tab);
                    _GetNode(t, tab,ref tn, cm,selText,img);
                }
        
        }

        public string FilePath {
            get {
                // An empty path yields a fixed default relative file name; a null path is returned
                // unchanged.
                if (_FilePath == "")
                {
                    return "pages/formManager/templateManager/pageList/newFile.skyform";
                }
                return _FilePath;
            }
        }

        /// <summary>
        /// 设置项目保存路径
        /// </summary>
        public void SetSavePath(string path) {
            _FilePath = path;
        }

        public static MainTable Open(string file)
        {
            MainTable m;string dir;bool ok = false;
            if (true)
            {
                // A missing file is not an error: a blank project that remembers the path is
                // returned, and a later Save("") writes to it.
                if (!File.Exists(file))
                {
                    MainTable g = new MainTable();
                    g._FilePath = file;
                    return g;
                }
                m = XmlIO<MainTable>.BitTOObj(file, out ok);
                dir = OSEnvironment.GetDir(file);
            }
            if (m.mdbFile == null) { m.mdbFile = ""; }
            if (m.outPath == null) { m.outPath = ""; }
            if (m.HistoryTemplate == null) { m.HistoryTemplate = new List<string>(); }
            // If GetDir returns D:\proj, a stored "$\data.mdb" becomes "D:\proj\data.mdb".
            m.mdbFile = m.mdbFile.Replace("$", dir);
            m.outPath = m.outPath.Replace("$", dir);
            // When deserialization reports failure, the values prepared above are dropped and a
            // fresh instance carrying only the path is returned.
            if (!ok) { m = new MainTable(); }
            m._FilePath = file;
            return m;
        }

        /// <summary>
        /// 保存并转换为相对路径
        /// </summary>
        /// <param name="file">传递空就是保存文件,直接文件名就是文件名，路径.就是使用当前根目录文件名</param>
        public bool Save(string file = "", bool isShow = true)
        {
            string save;
            if (true)
            {
                // A given file is written as is with absolute paths kept. With an empty file and
                // no project path, the dialog runs and a cancel shows a message and returns false.
                // With an empty file and a known project path, control falls through to the
                // relative-path save below.
                if (file == "")
                {
                    if (_FilePath == "")
                    {
                        file = OSEnvironment.SaveFileDialog("保存项目编辑文件", "skyform file (*.skyform)|*.skyform", "", "");
                        if (file == "")
                        {
                            MessageBox.Show(Resources2.StringTable.GetString2(18730));
                            return false;
                        }
                        _FilePath = file;
                    }
                }
                save = file;
            }
            if (!string.IsNullOrEmpty(save))
            {
                return XmlIO<MainTable>.ObjToBit(this, save);
            }
            string nowcd, oldMdb, oldOut;
            if (true)
            {
                nowcd = OSEnvironment.GetDir(_FilePath);
                if (mdbFile == null) {mdbFile = "";}
                if (outPath == null) {outPath = "";}
                oldMdb = mdbFile; oldOut = outPath;
                if (true)
                {
                    // The project directory is swapped for "$" only for the write, mirroring Open;
                    // the original values are restored right after writing, so the object in
                    // memory keeps absolute paths.
                    mdbFile = mdbFile.Replace(nowcd, "$");
                }
            }
            if (true)
            {
                outPath = outPath.Replace(nowcd, "$");
                // Saving here uses the stored project path.
                save = _FilePath;
            }
            bool saved = XmlIO<MainTable>.ObjToBit(this, save);
            mdbFile = oldMdb;
            outPath = oldOut;
            return saved;
        }

        public string mainTableName {
            get
            {
                // Creates an empty DatConf on demand, so the label and later traversals always
                // have a root.
                if (datConf == null) { datConf = new DatConf(); }
                return string.Format("/******数据表[{0}]*****/" , datConf.Name);
            }
        }

        /// <summary>
        /// 获取表名称
        /// </summary>
        public List<string> GetTableName() {
            // Collects the Name of every DatConf, root first. GetTableList does the same with
            // tableName. GetTabConfs returns the DatConf objects themselves, so editing them
            // changes this project.
            List<string> ok = new List<string>();
            VisitAll(t =>{
                ok.Add(t.Name);
            });
            return ok;
        }

        public List<string> GetTableList()
        {
            List<string> ok = new List<string>();

            VisitAll(t =>
            {
                ok.Add(t.tableName);
            });
            return ok;
        }

        public List<DatConf> GetTabConfs()
        {
            List<DatConf> ok = new List<DatConf>();

            VisitAll(t =>
            {
                ok.Add(t);
            });
            return ok;
        }
        /// <summary>
        /// 获取所有配置的表名称(不算系统的貌似)
        /// </summary>
        public List<string> GetAllTabName()
        {
            List<string> nihao= GetTableList();
            // Takes the tableName list from GetTableList and passes it through Distinct, keyed on
            // the name itself.
            return nihao.Distinct(a=>a).ToList();
        }

        /// <summary>
        /// 传递一个函数,用于遍历循环
        /// </summary>
        /// <param name="fun"></param>
        public void VisitAll(DatConfFun fun) {
            // The root is visited first, then children depth-first in list order; when datConf
            // is not set, nothing is visited.
            if (datConf == null) { return; }
            fun(datConf);
            _For(fun, datConf.bodyconf);
        }

        /// <summary>
        /// 属性循环
        /// </summary>
        /// <param name="fun"></param>
        void _For(DatConfFun fun,List<DatConf> bodyconf) {
            // A null child list and an empty one both end the recursion.
            if (bodyconf == null || bodyconf.Count == 0) { return; }
            foreach (DatConf table in bodyconf)
            {
                fun(table);
                _For(fun, table.bodyconf);
            }
        }
    }

    /// <summary>
    /// Callback that VisitAll invokes once for each DatConf in the tree.
    /// </summary>
    public delegate void DatConfFun(DatConf conf);

   [Serializable]
    public class DatConf
    {
        /// <summary>
        /// 技术上的数据名;如name也是必须的,仅做显示用,以"管理用户sys_user为例","sys_user管理用户",前者是显示名;前者为显示名时
        /// </summary>
        public string tableName;
        /// <summary>
        /// 暂时无用;业务上的数据名,以"管理用户sys_user为例","sys_user管理用户",前者是显示名,后者为数据名
        /// </summary>
        public string Name;
        public string zd_ParRef; //父数据应用
        /// <summary>
        /// Child configurations; each may nest further, forming the tree walked by VisitAll and
        /// GetNode.
        /// </summary>
        public List<DatConf> bodyconf;
        /// <summary>
        /// 主表参考字段
        /// </summary>
        public string zd_ref;
        /// <summary>
        /// 字段名排序类型
        /// </summary>
        public string zd_sort;
        public SotyType zd_sort_type;
        /// <summary>
        /// 重复纪录数限制语句（用于继承列表字段重复限制）
        /// </summary>
        public string zd_Repeat;



        /// <summary>
        /// 附加过滤条件
        /// </summary>
        public SkyScript.FilterOp filter;

    }


}
