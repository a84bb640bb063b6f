/*
 * Builds an in-memory tree of a folder and its subfolders by listing files and folders through
 * OSEnvironment. It then offers name searches, flat file lists, file counts and a WinForms
 * TreeNode view over that tree. Each SkyDirectory holds a FileDat for its own folder, the FileDat
 * entries of its files, and child SkyDirectory nodes; child nodes are built only when isAll is
 * true. The recursive helpers walk depth-first, handling a node's own files before its subfolders.
 * FileDat carries a name, a parent path and a full path, and derives a name stem and an extension
 * from the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 436
#pragma warning disable 436

namespace CoreSYS
{
    public partial class SkyDirectory
    {
        /// <summary>
        /// The FileDat for this folder itself; addfile lists the files and subfolders found under
        /// its PathName.
        /// </summary>
        public FileDat directory;
        public List<FileDat> fileList;
        public List<SkyDirectory> dirList;

        public bool FindString(string str1, string str2,bool isAI)
        {
            return true;
        }

        /// <summary>
        /// Matches folder names with string.Contains, which is case-sensitive. The root folder is
        /// tested too, because ForDirectory visits the root first.
        /// </summary>
        public List<FileDat> FindDirectory(string dirName)
        {
            List<FileDat> dirOk = new List<FileDat>();
            this.ForDirectory((fileList, dir) =>
            {
                if (dir.name.Contains(dirName))
                {
                    dirOk.Add(dir);
                }
            });
            return dirOk;
        }
        /// <summary>
        /// Tests file names, not folder names, despite the parameter name.
        /// </summary>
        public List<FileDat> FindFile(string dirName)
        {
            List<FileDat> dirOk = new List<FileDat>();
            this.ForDirectory((fileList, dir) =>
            {
                foreach (var d in fileList)
                {
                    if (d.name.Contains(dirName))
                    {
                        dirOk.Add(d);
                    }
                }
            });
            return dirOk;
        }


        //节点文件树

        public delegate void DirectoryCallback(List<FileDat> fileList, FileDat dir);
        public delegate bool dirCpu(System.Windows.Forms.TreeNode a,SkyDirectory b);
        public delegate bool fileCpu(System.Windows.Forms.TreeNode a, FileDat b);
        /// <summary>
        /// Set by GetTreeNode so the recursive helper can read them without passing them along;
        /// each new call overwrites them.
        /// </summary>
        int dirImg, fileImg;
        dirCpu dirCpuFunciton;
        fileCpu fileCpuFunciton;
        public System.Windows.Forms.TreeNode GetTreeNode(int dirImg = 0, int fileImg = 0, dirCpu dirCpu = null, fileCpu fileCpu = null)
        {
            this.dirImg = dirImg;
            this.fileImg = fileImg;
            this.dirCpuFunciton = dirCpu;
            this.fileCpuFunciton = fileCpu;
            // The root is labelled with its full path and child nodes with plain names. Tag holds
            // the SkyDirectory or FileDat so callers can map a node back to its data.
            System.Windows.Forms.TreeNode root = new System.Windows.Forms.TreeNode(this.directory.PathName,dirImg,dirImg);
            root.Tag = this;
            GetTreeNode_(root, this);
            return root;
        }
        void GetTreeNode_(System.Windows.Forms.TreeNode Parent, SkyDirectory dir)
        {
            // Files are added before subfolders, so within each node the file entries come first.
            if (dir.fileList.Count > 0)
            {
                foreach (var d in dir.fileList)
                {
                    bool isAdd = true;
                    System.Windows.Forms.TreeNode subClass = new System.Windows.Forms.TreeNode(d.name, fileImg, fileImg);
                    subClass.Tag = d;
                    // The callback may alter the node and returns false to leave it out of the
                    // tree.
                    if (this.fileCpuFunciton != null)
                        isAdd = fileCpuFunciton(subClass, d);
                    if (isAdd == true)
                        Parent.Nodes.Add(subClass);
                }
            }

            if (dir.dirList.Count > 0)
            {
                foreach (var dirClass in dir.dirList)
                {
                    System.Windows.Forms.TreeNode subClass = new System.Windows.Forms.TreeNode(dirClass.directory.name,dirImg,dirImg);
                    subClass.Tag = dirClass;
                    // The subtree is filled before dirCpu runs, so the callback sees the complete
                    // node; returning false drops that folder and everything under it.
                    GetTreeNode_(subClass, dirClass);
                    bool isAdd = true;
                    if (this.dirCpuFunciton != null)
                        isAdd = dirCpuFunciton(subClass, dirClass);
                    if (isAdd == true)
                        Parent.Nodes.Add(subClass);
                }
            }
        }      
        /// <summary>
        /// The callback receives each node's file list and folder FileDat: the root first, then
        /// depth-first in dirList order.
        /// </summary>
        public void ForDirectory(DirectoryCallback ForFunction)
        {
            ForDirectory_(ForFunction, this);
        }
        private void ForDirectory_(DirectoryCallback a, SkyDirectory b)
        {
            a(b.fileList, b.directory);
            if (dirList != null)
            {
                foreach (var d in b.dirList)
                {
                    ForDirectory_(a, d);
                }
            }
        }
        //得到文件列表
        public List<FileDat> GetFileList()
        {
            List<FileDat> lis = new List<FileDat>();
            this.GetFileList_(this, ref lis);
            return lis;
        }
        public List<string> GetFileListText()
        {
            List<FileDat> lis = new List<FileDat>();
            this.GetFileList_(this, ref lis);
            List<string> lists = new List<string>();
            foreach (var d in lis)
            {
                lists.Add(d.PathName);
            }                
            return lists;
        }
        /// <summary>
        /// Appends in pre-order, with a node's files followed by each subfolder's files, all into
        /// the one list the caller supplied.
        /// </summary>
        public void GetFileList_(SkyDirectory s, ref List<FileDat> list)
        {
            list.AddRange(s.fileList);
            for (int i = 0; i < s.dirList.Count; i++)
            {
                GetFileList_(s.dirList[i], ref list);
            }
        }
        /// <summary>
        /// 得到文件数量
        /// </summary>
        /// <returns></returns>
        public int GetFileCout()
        {
            // Sums fileList counts over the whole tree. For example, a root with 3 files and one
            // subfolder holding 2 gives 5.
            int a = 0;
            this.GetFileCout_(this, ref a);
            return a;
        }
        private void GetFileCout_(SkyDirectory a, ref int biger)
        {
            biger += a.fileList.Count;
            if (dirList != null)
            {
                foreach (var d in a.dirList)
                {
                    GetFileCout_(d, ref biger);
                }
            }
        }
        //构造函数
        public SkyDirectory(string Directory, bool isAll, string kzm, SortType sortType)
        {
            directory = new FileDat(Directory);
            fileList = new List<FileDat>();
            dirList = new List<SkyDirectory>();
            fileLimit = 5000;
            dirLimit = 500;
            // Every nested constructor receives these counters and the stop flag by ref, so the
            // whole tree shares one set.
            int fNum = 0, dNum = 0, fCout = 0, dCout = 0;
            bool isExit = false;
            addfile(this, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, Directory);
        }
        /// <summary>
        /// 下级目录节点：计数与中断标志由整棵树共用
        /// </summary>
        public SkyDirectory(string Directory, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)
        {
            directory = new FileDat(Directory);
            fileList = new List<FileDat>();
            dirList = new List<SkyDirectory>();
            fileLimit = 5000;
            dirLimit = 500;
            // A child created after isExit is set keeps its empty lists.
            if (!isExit)
                addfile(this, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path);
        }
        int fileLimit, dirLimit;


        #region 添加文件函数
        //创建本目录成员
        public void addfile(SkyDirectory fdd, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)
        {
            //如果索引完毕则退出
            if (isExit)
            {
                return;
            }
            // Resetting the lists means a repeated call replaces earlier content instead of
            // appending to it.
            fileList = new List<FileDat>();
            dirList = new List<SkyDirectory>();

            //创建文件过滤器
            {
                //添加列表成员
                fileList.AddRange(OSEnvironment.GetFiles(fdd.directory.PathName, kzm == @"*.*" ? "" : kzm, sortType));
                // fNum and fCout grow by the same amount here, as do dNum and dCout below; each
                // pair counts everything found across the tree.
                fNum += fileList.Count;
                fCout += fileList.Count;
            }

            FileDat[] d = OSEnvironment.GetDirectorys(fdd.directory.PathName, sortType);
            dNum += d.Length;
            dCout += d.Length;
            //判断是否全部文件索引
            if (isAll)
            {
                FileDat[] dirListCopy = d;
                int i = 0;
                while (i < dirListCopy.Length)
                {
                    SkyDirectory fdds = new SkyDirectory(dirListCopy[i].PathName, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path);
                    dirList.Add(fdds);
                    i++;
                }
            }
        }
        #endregion
    }
    public partial class FileDat
    {
        public string name;
        public string path;
        //获取拓展名
        public string getNameOnKZM()
        {
            // Collects the characters before the first dot, so "a.b.txt" gives "a" and a name with
            // no dot is returned whole.
            string ss = string.Empty;
            int b = 0;
            //获取扩展名
            while (b < this.name.Length)
            {
                if (name[b] == '.')
                {
                    break;
                }
                ss += name[b];
                b++;
            }
            return ss;
        }
        public string GetExtension()
        {
            //获取扩展名
            string ss1 = string.Empty;
            // Scans backwards to the last dot. "a.b.txt" gives "txt"; "file." gives "". A name
            // with no dot ends the loop with i at -1, and the check below then clears the
            // collected text.
            int i = name.Length - 1;
            //获取扩展名
            while (i >= 0)
            {
                if (name[i] == '.')
                {
                    break;
                }
                char vg = name[i];
                ss1 = vg + ss1;
                i--;
            }

            if (i < 0)
                ss1 = "";
            // The result is emptied if it contains string-table entry 3074.
            if (ss1.Contains(Resources2.StringTable.GetString(3074)))
                ss1 = "";
            return ss1;
        }
        //获取扩展名
        public string Extension
        {
            get
            {
                // Recomputed from name on every read.
                return this.GetExtension();
            }
        }
        //路径
        public string PathName;
        //无参构造函数
        public FileDat()
        {
        }
        /// <summary>
        /// 带参构造 参数路径+文件名
        /// </summary>
        /// <param name="PathName">路径+文件名</param>
        public FileDat(string name, string path, string PathName)
        {
            this.name = name;
            this.path = path;
            this.PathName = PathName;
        }
        /// <summary>
        /// Name and parent path are both derived from PathName through OSEnvironment.
        /// </summary>
        public FileDat(string PathName)
        {
            //获取文件名
            name = OSEnvironment.GetDirName(PathName);
            //获取目录名（不包含文件名）
            path = OSEnvironment.GetDir(PathName);
            this.PathName = PathName;

        }
    }
}
