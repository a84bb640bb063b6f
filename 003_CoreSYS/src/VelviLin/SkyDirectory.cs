/*
 * Builds an in-memory tree of a folder: each SkyDirectory holds the FileDat entries of its files
 * and one child SkyDirectory per subfolder, filled by the constructor calling addfile, which in
 * turn constructs the children. Counters and the stop flag are passed by ref through the whole
 * build, so one prompt limit and one stop decision cover every level. Once built, the tree is read
 * by recursive walks: a callback per directory, flattened file lists, counts, name searches, and
 * conversion to a WinForms TreeNode hierarchy whose icons and filters are held in fields during
 * that call.
 */
namespace VelviLin
{
    using Microsoft.VisualBasic;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    public class SkyDirectory
    {
        private int dirImg;
        /// <summary>
        /// Set by the public GetTreeNode so the recursive overload can read them at every depth; a
        /// null callback keeps every node.
        /// </summary>
        private SkyDirectory.dirCpu dirCpuNode;
        public List<SkyDirectory> dirList;
        public FileDat directory;
        private int fileImg;
        private SkyDirectory.fileCpu fileCpuNode;
        public List<FileDat> fileList;
        /// <summary>
        /// Both limits are 50000 (0xc350) and bound the counters since the last prompt, not the
        /// running totals.
        /// </summary>
        private int maxDir;
        private int maxFileNum;

        /// <param name="Directory">目录路径名，比如"c:/好好"</param>
        /// <param name="isAll">是否为完全目录，也就是查询Directory的深度</param>
        /// <param name="kzm">文件类型，"*.*"表示全部文件</param>
        /// <param name="sortType">文件获取方式，采用那种排序</param>
        /// <param name="fNum">引用一个参数，确认该目录下有多少个文件，当超过50000时，将询问是否继续录入其下级目录</param>
        /// <param name="dNum">引用，确认该目录下有多少子目录，当目录数量超过50000时，将询问是否继续录入其下级目录</param>
        /// <param name="isExit">引用，是否该中断了，该while已经进行了太久，没有执行完毕</param>
        /// <param name="fCout">引用，统计该目录以及子目录一共有多少文件</param>
        /// <param name="dCout">引用，统计该目录以及子目录一共有多少目录</param>
        public SkyDirectory(string Directory, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)
        {
            this.fileList = new List<FileDat>();
            this.dirList = new List<SkyDirectory>();
            this.maxFileNum = 0xc350;
            this.maxDir = 0xc350;
            // The lists are allocated before the isExit check, so a node created after a stop, or
            // below a non-recursive scan, is a valid empty leaf.
            this.directory = new FileDat(Directory);
            if (!isExit)
            {
                this.addfile(this, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path);
            }
        }


        public bool FindString(string str1, string str2, bool isAI)
        {
            return true;
        }

        /// <summary>
        /// 查找目录树中包含dirName字符的目录
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        public List<FileDat> FindDirectory(string dirName)
        {
            List<FileDat> dirOk = new List<FileDat>();
            // The callback runs once per directory, root included; string.Contains is ordinal and
            // case-sensitive, so "Doc" does not match "docs".
            this.ForDirectory(delegate(List<FileDat> a, FileDat b)
            {
                if (b.name.Contains(dirName))
                {
                    dirOk.Add(b);
                }
            });
            return dirOk;
        }

        /// <summary>
        /// 查找目标树中包含dirName字符的文件
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        public List<FileDat> FindFile(string dirName)
        {
            List<FileDat> dirOk = new List<FileDat>();
            this.ForDirectory(delegate(List<FileDat> aa, FileDat bb)
            {
                // Only file names are tested here, despite the parameter name; matches are
                // gathered directory by directory, parent before children.
                foreach (FileDat dat in aa)
                {
                    if (dat.name.Contains(dirName))
                    {
                        dirOk.Add(dat);
                    }
                }
            });
            return dirOk;
        }

        /// <summary>
        /// Adds files before subfolders under par, reading icon indices and filters from this, so
        /// every depth uses the settings stored on the root.
        /// </summary>
        private void GetTreeNode(TreeNode par, SkyDirectory sd)
        {
            TreeNode node;
            if (sd.fileList.Count != 0)
            {
                foreach (FileDat dat in sd.fileList)
                {
                    node = new TreeNode(dat.name, this.fileImg, this.fileImg);
                    node.Tag = dat;
                    bool flag = true;
                    if (this.fileCpuNode != null)
                    {
                        flag = this.fileCpuNode(node, dat);
                    }
                    if (flag)
                    {
                        par.Nodes.Add(node);
                    }
                }
            }
            if (sd.dirList.Count != 0)
            {
                foreach (SkyDirectory directory in sd.dirList)
                {
                    node = new TreeNode(directory.directory.name, this.dirImg, this.dirImg);
                    node.Tag = directory;
                    // The subtree is filled before the filter runs, so dirCpuNode sees the
                    // complete node, and returning false drops the folder with everything under
                    // it.
                    this.GetTreeNode(node, directory);
                    bool flag2 = true;
                    if (this.dirCpuNode != null)
                    {
                        flag2 = this.dirCpuNode(node, directory);
                    }
                    if (flag2)
                    {
                        par.Nodes.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// 用ForFunction方法遍历该目录下的所有文件以及子文件。
        /// </summary>
        /// <param name="ForFunction"></param>
        public void ForDirectory(ForLIst ForFunction)
        {
            this.ForDirectory_(ForFunction, this);
        }

        private void ForDirectory_(ForLIst ForFunction, SkyDirectory sky)
        {
            // The parent is visited before recursing, giving depth-first pre-order.
            ForFunction(sky.fileList, sky.directory);
            if (this.dirList != null)
            {
                foreach (SkyDirectory directory in sky.dirList)
                {
                    this.ForDirectory_(ForFunction, directory);
                }
            }
        }

        /// <summary>
        /// 获取树形结构目录下的所有文件列表【需要一定时间，也取决配置】
        /// </summary>
        public List<FileDat> GetFileList()
        {
            List<FileDat> list = new List<FileDat>();
            this.GetFileList_(this, ref list);
            return list;
        }

        public void GetFileList_(SkyDirectory s, ref List<FileDat> list)
        {
            // A folder's own files come before those of its subfolders in the result.
            if (s.fileList.Count != 0)
            {
                list.AddRange(s.fileList);
            }
            if (s.dirList.Count != 0)
            {
                for (int i = 0; i < s.dirList.Count; i++)
                {
                    this.GetFileList_(s.dirList[i], ref list);
                }
            }
        }

        /// <summary>
        /// 获取目录下所有文件的数量
        /// </summary>
        public int GetFileCout()
        {
            int num = 0;
            this.GetFileCout_(this, ref num);
            return num;
        }

        private void GetFileCout_(SkyDirectory s, ref int num)
        {
            if (s.fileList.Count != 0)
            {
                num += s.fileList.Count;
            }
            if (this.dirList != null)
            {
                foreach (SkyDirectory directory in s.dirList)
                {
                    this.GetFileCout_(directory, ref num);
                }
            }
        }

        /// <param name="dirImg">目录图标</param>
        /// <param name="fileImg">文件图标</param>
        public TreeNode GetTreeNode(int dirImg = 0, int fileImg = 0, dirCpu dirCpu = null, fileCpu fileCpu = null)
        {
            this.dirImg = dirImg;
            this.fileImg = fileImg;
            this.dirCpuNode = dirCpu;
            this.fileCpuNode = fileCpu;
            // Only the root is labelled with the full path; descendants use their short name. Tag
            // holds the SkyDirectory or FileDat so a node can be mapped back to its data.
            TreeNode par = new TreeNode(this.directory.PathName, dirImg, dirImg);
            par.Tag = this;
            this.GetTreeNode(par, this);
            return par;
        }

        /// <summary>
        /// Replaces this node's lists with a fresh scan of one level; subfolders are scanned by
        /// their own constructors, and nothing is read once isExit is true.
        /// </summary>
        public void addfile(SkyDirectory fdd, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)
        {
            if (!isExit)
            {
                this.fileList = new List<FileDat>();
                this.dirList = new List<SkyDirectory>();
                // The path comes from fdd but the lists filled are this node's; the constructor
                // passes itself, so both are the same object.
                this.fileList.AddRange(OSEnvironment.GetFiles(fdd.directory.PathName, kzm, sortType));
                //加到文件数量里面
                fNum += this.fileList.Count;
                // fNum and dNum count since the last prompt, while fCout and dCout keep the total
                // for the whole scan and fill the message.
                fCout += this.fileList.Count;
                FileDat[] directorys = OSEnvironment.GetDirectorys(fdd.directory.PathName, sortType);
                dNum += directorys.Length;
                dCout += directorys.Length;

                // Because the counters are shared by ref across recursion, the check fires when
                // the scan as a whole passes the limit: 30000 files in one folder plus 20001 in a
                // subfolder make fNum 50001 and raise the prompt.
                if (fNum > this.maxFileNum || dNum > this.maxDir)
                {
                    string msg = string.Format(Language.Get(3500), path, dCout, fCout);
                    if (OSEnvironment.ShowBox(msg)) //是否终止遍历
                    {
                        // The ref flag stops every caller: later constructors skip addfile, so
                        // remaining siblings are still added, but as empty nodes.
                        isExit = true;
                        return;
                    }
                    // Continuing resets only the batch counters, so the next prompt comes after
                    // another 50000 files or folders.
                    fNum = 0;
                    dNum = 0;
                }
                foreach (FileDat dat in directorys)
                {
                    // Recursion happens through the constructor, which calls addfile on the new
                    // node. When isAll is false, subfolders are added as empty nodes and not scanned.
                    bool skipScan = true;
                    SkyDirectory item = isAll
                        ? new SkyDirectory(dat.PathName, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path)
                        : new SkyDirectory(dat.PathName, isAll, kzm, sortType, ref fNum, ref dNum, ref skipScan, ref fCout, ref dCout, path);
                    this.dirList.Add(item);
                }
            }
        }

        /// <summary>
        /// 遍历接口，参数为目录下的文件列表以及该目录
        /// </summary>
        public delegate void ForLIst(List<FileDat> files, FileDat dir);

        /// <param name="dirCpuNode">遍历目录接口,返回true继续添加,返回false将不添加</param>
        /// <param name="fileCpuNode">遍历文件的接口,返回true继续添加,返回false将不添加</param>
        public delegate bool dirCpu(TreeNode node, SkyDirectory skyDirectory);

        /// <param name="dirCpuNode">遍历目录接口,返回true继续添加,返回false将不添加</param>
        /// <param name="fileCpuNode">遍历文件的接口,返回true继续添加,返回false将不添加</param>
        public delegate bool fileCpu(TreeNode node, FileDat file);
    }
}
