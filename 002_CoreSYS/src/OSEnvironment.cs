/*
 * Static Windows Forms helpers on OSEnvironment cover GDI screen copies, printer lookup, form
 * centering, backslash-based path splitting, sorted and extension-filtered directory listings,
 * shell launches, common dialogs and size formatting. The four comparer classes order the FileInfo
 * and DirectoryInfo arrays those listings sort. SkyDirectory builds a recursive tree of FileDat
 * entries by calling GetFiles and GetDirectorys once per folder, passing counters by ref so one
 * Yes/No prompt can stop a large scan; the finished tree can then be walked, searched or turned
 * into TreeNode objects. XmlBase and XmlIO<T> write objects to XML or binary files, creating the
 * target folder first and returning false or a fallback object instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;


namespace CoreSYS
{
    /// <summary>
    /// Empty subclass, so OS.Member and OSEnvironment.Member reach the same static members.
    /// </summary>
    public class OS : OSEnvironment { }

    public  class OSEnvironment
    {
        /// <summary>
        /// 系统样式之一 直接把图片把另一张图片上面盖
        /// </summary>
        public const int ROP_SrcCopy = 0xCC0020;  

#region win32API

        /// <summary>
        /// 系统中用来复制的操作类
        /// </summary>
        /// <param name="hdcDest"></param>
        /// <param name="nXDest"></param>
        /// <param name="nYDest"></param>
        /// <param name="nWidth"></param>
        /// <param name="nHeight"></param>
        /// <param name="hdcSrc"></param>
        /// <param name="nXSrc"></param>
        /// <param name="nYSrc"></param>
        /// <param name="dwRop"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest ,int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        /// <summary>
        /// Sequential layout keeps the fields in declared order so PeekMessage can fill the struct
        /// directly; System.Drawing.Point is two 32-bit ints, matching the native point at the end
        /// of the record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Message
        {
            public IntPtr hWnd;
            public uint msg;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public Point p;
        }

        /// <summary>
        /// 检测当前有没有操作
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="hWnd"></param>
        /// <param name="messageFilterMin"></param>
        /// <param name="messageFilterMax"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        [SuppressUnmanagedCodeSecurity, DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern bool PeekMessage(out Message msg, IntPtr hWnd, uint messageFilterMin, uint messageFilterMax, uint flags);

#endregion

        /// <summary>
        /// 把内置到图片 用于 控件截图
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        static public Bitmap CopyControlToImg(Control con)
        {
            // The bitmap is sized from the control's Width and Height, and BitBlt copies that many
            // pixels from the origin of the control's drawing surface, so the result is what is
            // currently painted on screen there.
            Bitmap bit = new Bitmap(con.Width, con.Height);
            using (Graphics g = Graphics.FromImage(bit))
            {
                // GetHdc locks g; no GDI+ drawing may go through g until ReleaseHdc, which is why
                // the inner handle is released first and the outer one last.
                IntPtr dc1 = g.GetHdc();
                using (Graphics ggg = con.CreateGraphics())
                {
                    IntPtr dc2 = ggg.GetHdc();
                    // Both handles are live only inside these nested blocks; ROP_SrcCopy makes the
                    // destination pixels a straight copy of the source with no blending.
                    OSEnvironment.BitBlt(dc1, 0, 0, bit.Width, bit.Height, dc2, 0, 0, OSEnvironment.ROP_SrcCopy);
                    // The handle must be given back before the using block disposes ggg.
                    ggg.ReleaseHdc();
                }
                g.ReleaseHdc();
            }
            return bit;
        }

        /// <summary>
        /// 把内置到图片 内存式 直接用Dis 
        /// </summary>
        /// <param name="g">画布</param>
        /// <param name="bit">图片</param>
        /// <param name="x">左间距</param>
        /// <param name="y">上间距</param>
        /// <returns></returns>
        static public bool DrawImgToControl(Graphics g, Bitmap bit, int x = 0, int y = 0)
        {
            // g belongs to the caller; its handle is taken only for this copy and released before
            // returning so the caller can keep drawing on g.
            IntPtr dc1 = g.GetHdc();
            // Graphics.FromImage exposes the bitmap as the copy source; the bitmap is only read
            // here.
            using (Graphics ggg = Graphics.FromImage(bit))
            {
                IntPtr dc2 = ggg.GetHdc();
                // The whole bitmap lands at offset (x, y): a 100x50 bitmap with x=10, y=5 covers
                // columns 10 to 109 and rows 5 to 54 of the target.
                OSEnvironment.BitBlt(dc1, x, y, bit.Width, bit.Height, dc2, 0, 0, OSEnvironment.ROP_SrcCopy);
                ggg.ReleaseHdc();
            }
            g.ReleaseHdc();
            // Returns true once the copy call has been made.
            return true;
        }

        /// <summary>
        /// 获取所有的打印机的名称
        /// </summary>
        /// <returns></returns>
        static public List<string> GetPrintName()
        {
            List<String> pkInstalledPrinters = new List<String>();
            // Names are added in the order PrinterSettings.InstalledPrinters enumerates them.
            foreach (String pkPrinter in PrinterSettings.InstalledPrinters)
                pkInstalledPrinters.Add(pkPrinter);
            return pkInstalledPrinters;
        }
        /// <summary>
        ///  获取系统设定的默认打印机
        /// </summary>
        /// <returns></returns>
        static public string GetPrintNameDef()
        {
            // A new PrintDocument starts out bound to the system default printer, so its
            // PrinterName is the default printer's name.
            PrintDocument prtdoc = new PrintDocument();
            return prtdoc.PrinterSettings.PrinterName;
        }

        /// <summary>
        /// 把窗口放到屏幕工作区中间
        /// </summary>
        /// <param name="form">窗口</param>
        static public void SetFormToCen(Form form)
        {
            // A null form is ignored instead of throwing.
            if (form == null) return;
            Rectangle area = Screen.GetWorkingArea(form);
            // Half the working-area size minus half the form size, truncated by the int cast: a
            // 1920x1040 area and an 800x600 form give (560, 220).
            form.Location = new Point((int)(area.Width * 0.5 - form.Width * 0.5), (int)(area.Height * 0.5 - form.Height * 0.5));
        }

        /// <summary>
        /// Empty nested type; here its only use is as an object whose assembly is this library,
        /// passed to RunPath_File.
        /// </summary>
        public class testClass { }


        /// <summary>
        /// 启动目录
        /// </summary>
        static private string _RunPath = Path.GetDirectoryName(Application.ExecutablePath);

        /// <summary>
        /// 程序启动目录
        /// </summary>
        static public string RunPath
        {
            get
            {
                return _RunPath;
            }
        }

        /// <summary>
        /// 程序启动目录
        /// </summary>
        static public string RunPath_File()
        {
            // Returns the file path of the assembly holding OSEnvironment, which is the library
            // file and not necessarily the executable.
            return RunPath_File( new testClass() );
        }

        /// <summary>
        /// 程序启动目录
        /// </summary>
        static public string RunPath_Dir()
        {
            // GetDir strips the file name, leaving the library's folder without a trailing
            // backslash.
            return GetDir(RunPath_File(new testClass()));
        }
        /// <summary>
        ///程序必须引用
        /// </summary>
        static public string RunPath_File(object obj)
        {
            // Any object works: its runtime type's assembly decides the path, so passing an object
            // from another assembly returns that assembly's file.
            return obj.GetType().Assembly.Location;
        }
        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        static public bool CreateDirectory(string directory)
        {
            // Returns true if the folder already exists or was just created, including missing
            // parent folders; any exception gives false.
            if (!Directory.Exists(directory))
            {
                try
                {
                    // An empty string, as GetDir returns for a path without a backslash, makes
                    // Directory.CreateDirectory throw ArgumentException, so the result is false.
                    Directory.CreateDirectory(directory);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 程序是否处于空闲
        /// </summary>
        /// <returns></returns>
        static public bool IsAppStillIdle
        {
            get
            {
                Message msg;
                // hWnd zero looks at every message of the calling thread, a 0..0 filter range
                // means no filtering, and flag 0 leaves the message in the queue; idle means
                // nothing is waiting.
                return !PeekMessage(out msg, IntPtr.Zero, 0, 0, 0);
            }
        }

        /// <summary>
        /// 把路径分离成文件夹方式
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public static string GetDir(string Path)
        {
            // e stays 0 when the path has no backslash, so the result is "".
            int e = 0;
            // Only '\' counts as a separator; '/' is treated as an ordinary character.
            for (int i = Path.Length - 1; i >= 0; i--)
            {
                if (Path[i] == '\\')
                {
                    e = i;
                    break;
                }
            }
            string asd = Path.Substring(0, e);
            // Trailing backslashes are trimmed: for C:\a\\b.txt the text before the last backslash
            // is C:\a\, which returns C:\a. If only backslashes remain, the result is "".
            for (int i = asd.Length - 1; i >= 0; i--)
            {
                if (asd[i] != '\\')
                {
                    return asd.Substring(0, i + 1);
                }
            }
            return "";
        }
        /// <summary>
        /// 把路径分离成文件名 包含后缀名
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        static public string GetDirName(string Path)
        {
            // Callers must pass a path with at least one backslash; otherwise e stays at Length
            // and Substring is asked to start past the end, which throws
            // ArgumentOutOfRangeException.
            int e = Path.Length;
            for (int i = Path.Length - 1; i >= 0; i--)
            {
                if (Path[i] == '\\')
                {
                    e = i;
                    break;
                }
            }
            // Everything after the last backslash: C:\a\b.txt gives b.txt, and a path ending in a
            // backslash gives "".
            return Path.Substring(e + 1, Path.Length - e - 1);
        }

        /// <summary>
        /// 把路径分离成文件名 无后缀名
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        static public string GetDirNameNoKZM(string Path)
        {
            int e = Path.Length;
            for (int i = Path.Length - 1; i >= 0; i--)
            {
                if (Path[i] == '\\')
                {
                    e = i;
                    break;
                }
            }
            // Same split as GetDirName, so the same backslash precondition applies.
            string t1 = Path.Substring(e + 1, Path.Length - e - 1);
            string t2 = GetKZM(Path);
            if (t2 == "") return t1;
            // Removes the extension and its dot: b.tar.gz has extension gz and gives b.tar. An
            // empty extension, as for a name ending in a dot, returns the name unchanged.
            string t3 = t1.Substring(0, t1.Length - t2.Length - 1);
            return t3;
        }
        /// <summary>
        /// 获取文件扩展名
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        static public string GetKZM(string Path)
        {
            string NameKZM = GetDirName(Path);
            int e = NameKZM.Length;
            // Searches from the right, so only the text after the last dot counts; this matches
            // FileDat.GetKZM but not FileDat.getNameOnKZM, which cuts at the first dot.
            for (int i = NameKZM.Length - 1; i >= 0; i--)
            {
                if (NameKZM[i] == '.')
                {
                    e = i;
                    break;
                }
            }
            // No dot gives "", and a name ending in a dot also gives "", through a zero-length
            // Substring.
            if (e == NameKZM.Length) return "";
            return NameKZM.Substring(e + 1, NameKZM.Length - e - 1);
        }

        /// <summary>
        /// 获取目录下的所有子目录
        /// </summary>
        /// <param name="path">目录</param>
        /// <param name="sort">排序方式</param>
        /// <returns></returns>
        static public FileDat[] GetDirectorys(string path, SortType sort = SortType.NameSort)
        {
            // Folder listing errors such as a missing path or denied access throw from
            // DirectoryInfo and are not caught here.
            DirectoryInfo dir = new DirectoryInfo(path);
            DirectoryInfo[] dirs = dir.GetDirectories();
            // Name order compares full paths with string.CompareTo (culture-sensitive); time order
            // is LastWriteTime ascending, oldest first. Any other sort value keeps the order
            // GetDirectories returned.
            if (sort == SortType.NameSort) Array.Sort(dirs, new MyDateSorterNamemm());
            if (sort == SortType.TimeSrot) Array.Sort(dirs, new MyDateSorterTimemm());
            FileDat[] list = new FileDat[dirs.Length];
            for (int i = 0; i < dirs.Length; i++)
                list[i] = new FileDat(dirs[i].Name, path, dirs[i].FullName);
            return list;
        }

        /// <summary>
        /// 获取目录下的文件
        /// </summary>
        /// <param name="path">目录</param>
        /// <param name="kzm">处理的后缀名(kzm1,kzm2) 空为全部文件</param>
        /// <param name="sort">排序方式</param>
        /// <returns></returns>
        static public FileDat[] GetFiles(string path, string kzm, SortType sort)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            FileInfo[] files = dir.GetFiles();
            // Same sorting rules as GetDirectorys, using the FileInfo comparers.
            if (sort == SortType.NameSort) Array.Sort(files, new MyDateSorterName());
            if (sort == SortType.TimeSrot) Array.Sort(files, new MyDateSorterTime());
            List<FileDat> list = new List<FileDat>();
            // kzm must not be null, because Split is called on it. Entries are not trimmed, so
            // "txt, log" holds " log", which never matches.
            string[] kzmList = kzm.Split(new char[] { ',' });
            for (int i = 0; i < files.Length; i++)
            {
                FileDat fd = new FileDat(files[i].Name, path, files[i].FullName);
                // An empty kzm keeps every file. Otherwise the extension after the last dot is
                // compared: "txt,LOG" keeps a.TXT and b.log but drops c.txt.bak and files without
                // a dot.
                if (kzm == "")
                    list.Add(fd);
                else if (isKZMAdd(kzmList, fd.GetKZM()))
                    list.Add(fd);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 后缀名是否在列表中
        /// </summary>
        /// <param name="kzmlist"></param>
        /// <param name="kzm"></param>
        /// <returns></returns>
        static private bool isKZMAdd(string[] kzmlist, string kzm)
        {
            foreach (string k in kzmlist)
            {
                // Both sides are upper-cased with the current culture, so the match ignores case;
                // an entry written with its dot, such as ".txt", never matches because GetKZM
                // returns the extension without the dot.
                if (k.ToUpper() == kzm.ToUpper()) return true;
            }
            return false;
        }

        /// <summary>
        /// 把字节数转换为带单位的文字
        /// </summary>
        /// <param name="size">字节数</param>
        /// <returns></returns>
        static public string ReturnFileSize(int size)
        {
            string str = "";
            if (size != 0)
            {
                // The thresholds are 1024^3, 1024^2 and 1024; values are rounded to two decimals
                // and formatted with the current culture, so 1536 gives 1.5KB and 1048576 gives
                // 1MB.
                if (size >= 1073741824)
                    str = Math.Round(Convert.ToDouble(size / 1073741824.0), 2).ToString() + "GB";
                else if (size >= 1048576)
                    str = Math.Round(Convert.ToDouble(size / 1048576.0), 2).ToString() + "MB";
                else if (size >= 1024)
                    str = Math.Round(Convert.ToDouble(size / 1024.0), 2).ToString() + "KB";
                else
                    str = size.ToString() + "bytes";
            }
            else
            {
                // Zero gives "0bytes"; negative values fall through to the plain bytes branch, so
                // -5 gives "-5bytes".
                str = size.ToString() + "bytes";
            }
            return str;
        }

        /// <summary>
        /// 打开浏览器窗口，打开指定目录
        /// </summary>
        /// <param name="file"></param>
        static public void OpenFileBrow(string file)
        {
            // A path that is neither an existing file nor an existing folder is replaced by its
            // parent folder from GetDir; if that does not exist either, nothing is opened.
            if (!(File.Exists(file) || Directory.Exists(file))) file = GetDir(file);
            if (Directory.Exists(file))
            {
                // An existing folder is handed straight to Process.Start.
                System.Diagnostics.Process.Start(file);
            }
            else if (File.Exists(file))
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = "explorer";
                // Explorer's /select switch opens the containing folder with the file highlighted.
                proc.StartInfo.Arguments = "/select," + file;
                proc.Start();
            }
        }

        /// <summary>
        /// 命令行 
        /// </summary>
        /// <param name="cmd"></param>
        static public void OpenCmd(string cmd)
        {
            try
            {
                // Any failure to start is swallowed, so callers get no sign that nothing ran.
                System.Diagnostics.Process.Start(cmd);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// 这个方法把指定的目录（包括子目录）复制到另一个目录中。
        /// </summary>
        /// <param name="direcSource">源目录</param>
        /// <param name="direcTarget">目标目录</param>
        static public void CopyFolder(string direcSource, string direcTarget)
        {
            // The target is created first, so a missing source throws from GetFiles after an empty
            // target folder already exists.
            if (!Directory.Exists(direcTarget))
                Directory.CreateDirectory(direcTarget);
            DirectoryInfo source = new DirectoryInfo(direcSource);
            FileInfo[] files = source.GetFiles();
            foreach (FileInfo fi in files)
                fi.CopyTo(Path.Combine(direcTarget, fi.Name), true);

            DirectoryInfo[] dirs = source.GetDirectories();
            foreach (DirectoryInfo di in dirs)
                CopyFolder(Path.Combine(direcSource, di.Name), Path.Combine(direcTarget, di.Name));

        }

        /// <summary>
        /// 这个方法显示消息框
        /// </summary>
        /// <param name="text"></param>
        /// <returns>ok OR no</returns>
        static public bool ShowBox(string text)
        {
            // Only Yes returns true; every other result counts as No.
            DialogResult UDResult = MessageBox.Show(text, "提示：", MessageBoxButtons.YesNo);
            if (UDResult == DialogResult.Yes)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 这个方法显示一个多选的窗口，选择多个文件路径
        /// ：允许了多选择
        /// </summary>
        /// <param name="tile">窗口的标题</param>
        /// <param name="kzm">指定过滤格式 如：|*.abc|文本文件|*.txt|全部文件|*.*; </param>
        /// <returns>文件路径</returns>
        static public string[] OpenFileDialog(string tile, string kzm)
        {
            // Multi-select enabled; returns null when the dialog is cancelled.
            return OpenFileDialog(tile, kzm, true);
        }

        /// <summary>
        /// 这个方法显示一个文件夹浏览的窗口
        /// </summary>
        /// <param name="title">窗口的标题</param>
        /// <returns>文件路径</returns>
        static public string OpenDirectory(string title = "")
        {
            FolderBrowserDialog openFileDialog = new FolderBrowserDialog();
            openFileDialog.Description = title;
            // Returns the chosen folder, or "" when the dialog is not confirmed with OK.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                return openFileDialog.SelectedPath;
            return "";
        }
        /// <summary>
        /// 这个方法显示一个文件夹浏览的窗口
        /// </summary>
        /// <param name="tbox">显示所选路径的文本框</param>
        /// <returns>是否选择了路径</returns>
        static public bool OpenDirectory( TextBox tbox )
        {
            FolderBrowserDialog openFileDialog = new FolderBrowserDialog();
            // The text box is written only on OK, so on cancel it keeps its old text and tbox is
            // never touched.
            if ( openFileDialog.ShowDialog() == DialogResult.OK )
            {
                tbox.Text = openFileDialog.SelectedPath;
                return true;
            }
            return false;
        }



        /// <summary>
        /// 这个方法显示一个选择一个的窗口 比如没有打开的文件 选择允许了
        /// </summary>
        /// <param name="tile">窗口的标题</param>
        /// <param name="kzm">指定过滤格式 如：|*.abc|文本文件|*.txt|全部文件|*.*; </param>
        /// <returns>文件路径</returns>
        static public string OpenFileDialogOne(string tile, string kzm)
        {
            // Single-select, so FileNames holds just the chosen file; null from a cancelled dialog
            // becomes "".
            string[] Dir = OpenFileDialog(tile, kzm, false);
            if (Dir != null)
                return Dir[0];
            else
                return "";
        }

        /// <summary>
        /// 这个方法显示一个文件选择的窗口
        /// </summary>
        /// <param name="tile">窗口的标题</param>
        /// <param name="kzm">指定过滤格式 如：|*.abc|文本文件|*.txt|全部文件|*.*; </param>
        /// <param name="isSel">是否允许单选择or多选择</param>
        /// <returns>文件路径</returns>
        static public string[] OpenFileDialog(string tile, string kzm, bool isSel)
        {
            // The initial folder is read from the previous shared dialog before it is replaced, so
            // each new dialog starts where the previous one was set to start.
            string oldTem = Tem.InitialDirectory;
            Tem = new OpenFileDialog();
            Tem.Multiselect = isSel;
            Tem.Title = tile;
            // The Filter setter throws ArgumentException unless the text is description|pattern
            // pairs, as in the example in the summary.
            Tem.Filter = kzm;
            Tem.InitialDirectory = oldTem;
            Tem.ValidateNames = true;//是否保证目录可用
            Tem.CheckPathExists = true;//检查路径是否存在
            Tem.CheckFileExists = true;//检查文件是否存在
            DialogResult pd = Tem.ShowDialog();
            // Only Cancel maps to null; any other result returns FileNames.
            if (pd == DialogResult.Cancel)
                return null;
            return Tem.FileNames;
        }

        /// <summary>
        /// 这个方法显示一个文件另存为的窗口
        /// </summary>
        /// <param name="tile">窗口的标题</param>
        /// <param name="kzm">指定过滤格式 如：|*.abc|文本文件|*.txt|全部文件|*.*; </param>
        /// <returns>返回 另存为的窗口</returns>
        static public string SaveFileDialog(string tile, string kzm, string defName = "")
        {
            // The save dialog takes its initial folder from the shared open dialog, not from the
            // previous save dialog.
            string oldTem = Tem.InitialDirectory;
            saveTem = new SaveFileDialog();
            saveTem.InitialDirectory = oldTem;
            // With AddExtension on, a typed name without an extension gets the selected filter's
            // extension.
            saveTem.AddExtension = true;
            saveTem.Filter = kzm;
            saveTem.Title = tile;
            saveTem.FileName = defName;
            DialogResult pd = saveTem.ShowDialog();
            if (pd == DialogResult.OK)
                return saveTem.FileName;
            else
                return "";
        }

        /// <summary>
        /// Both dialogs are static, shared by every caller and created at type initialization;
        /// their ShowDialog calls belong on the UI thread.
        /// </summary>
        static OpenFileDialog Tem = new OpenFileDialog();
        static SaveFileDialog saveTem = new SaveFileDialog();

        /// <summary>
        /// 获取指定文件的大小（byte为单位）
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns></returns>
        static public long GetFileSize(string FilePath)
        {
            // FileInfo.Length throws FileNotFoundException for a missing file; nothing is caught
            // here.
            return new System.IO.FileInfo(FilePath).Length;
        }
        /// <summary>
        /// 获取指定文件的大小（byte为单位,自动转换为2位小数的M）
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns></returns>
        static public string GetFileSizeM(string FilePath)
        {
            double size = (double)new System.IO.FileInfo(FilePath).Length;
            double sizeM = size / 1024 / 1024;
            // MB is used only above 1 MiB: exactly 1048576 bytes gives 1024.00KB and 512 bytes
            // gives 0.50KB. Both use two decimals and the current culture's separator.
            if (sizeM > 1)
                return string.Format("{0:f2}MB", sizeM);
            sizeM = size / 1024;
            return string.Format("{0:f2}KB", sizeM);
        }

        /// <summary>
        /// 这个方法用于判断程序是否处于调试状态
        /// </summary>
        /// <returns></returns>
        static public bool IsInDesignMode()
        {
            // Upper-casing both sides with the invariant culture makes the comparison
            // case-insensitive; the result is true only when the host executable's file name ends
            // with DEVENV.EXE.
            return Application.ExecutablePath.ToUpper(System.Globalization.CultureInfo.InvariantCulture).EndsWith("DEVENV.EXE");
        }
    }



    /// <summary>
    /// Null entries sort first; any non-null entry that is not a FileInfo throws
    /// InvalidCastException on the cast.
    /// </summary>
    public class MyDateSorterName : System.Collections.IComparer
    {
        #region IComparer 成员

        public int Compare(object x, object y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (y == null)
            {
                return 1;
            }
            else
            {
                FileInfo fx = (FileInfo)x;
                FileInfo fy = (FileInfo)y;
                // string.CompareTo is culture-sensitive, so the order follows the current culture
                // rather than raw character codes.
                return fx.FullName.CompareTo(fy.FullName);
            }
        }

        #endregion
    }

    /// <summary>
    /// Oldest LastWriteTime first; Array.Sort is not stable, so entries with equal times have no
    /// fixed relative order.
    /// </summary>
    public class MyDateSorterTime : System.Collections.IComparer
    {
        #region IComparer 成员

        public int Compare(object x, object y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (y == null)
            {
                return 1;
            }
            else
            {
                FileInfo fx = (FileInfo)x;
                FileInfo fy = (FileInfo)y;
                return fx.LastWriteTime.CompareTo(fy.LastWriteTime);
            }
        }

        #endregion
    }

    /// <summary>
    /// DirectoryInfo counterpart of MyDateSorterName, used by GetDirectorys for name order.
    /// </summary>
    public class MyDateSorterNamemm : System.Collections.IComparer
    {
        #region IComparer 成员

        public int Compare(object x, object y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (y == null)
            {
                return 1;
            }
            else
            {
                DirectoryInfo fx = (DirectoryInfo)x;
                DirectoryInfo fy = (DirectoryInfo)y;
                return fx.FullName.CompareTo(fy.FullName);
            }
        }

        #endregion
    }

    /// <summary>
    /// DirectoryInfo counterpart of MyDateSorterTime, used by GetDirectorys for time order.
    /// </summary>
    public class MyDateSorterTimemm : System.Collections.IComparer
    {
        #region IComparer 成员

        public int Compare(object x, object y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (y == null)
            {
                return 1;
            }
            else
            {
                DirectoryInfo fx = (DirectoryInfo)x;
                DirectoryInfo fy = (DirectoryInfo)y;
                return fx.LastWriteTime.CompareTo(fy.LastWriteTime);
            }
        }

        #endregion
    }
    /// <summary>
    /// 目录文件夹类型
    /// </summary>
    public class SkyDirectory
    {
        /// <summary>
        /// The folder this node stands for; its PathName is what addfile lists.
        /// </summary>
        public FileDat directory;            // 当前文件夹路径
        /// <summary>
        /// Replaced with a new list by addfile, so these initial lists remain only on nodes whose
        /// scan was stopped.
        /// </summary>
        public List<FileDat> fileList = new List<FileDat>();              // 当前目录下所有文件
        public List<SkyDirectory> dirList = new List<SkyDirectory>();     // 此目录下子目录
        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public SkyDirectory()
        {
        }

        /// <summary>
        /// 目录分级类
        /// </summary>
        /// <param name="Directory">目录路径</param>
        /// <param name="isAll">是否处理所有文件</param>
        /// <param name="kzm">不处理所有文件时 处理的后缀名(kzm1,kzm2)"</param>
        public SkyDirectory(string Directory, bool isAll, string kzm, SortType sortType)
        {
            // The FileDat is built from the full path through GetDirName and GetDir, so Directory
            // must contain a backslash.
            directory = new FileDat(Directory);

            // fNum and dNum count items since the last prompt, fCout and dCout count everything
            // found, and _isExit stops the scan; all are shared by ref through the whole recursive
            // build.
            int _fNum = 0;
            int _dNum = 0;

            int _fCout = 0;
            int _dCout = 0;
            bool _isExit = false;
            // The node passes itself as fdd, so addfile lists this node's own folder.
            addfile(this, isAll, kzm, sortType, ref _fNum, ref _dNum, ref _isExit, ref _fCout, ref _dCout, Directory);
        }

        /// <summary>
        /// 目录分级类 内部使用
        /// </summary>
        /// <param name="Directory">目录路径</param>
        /// <param name="isAll">是否处理所有文件</param>
        /// <param name="kzm">不处理所有文件时 处理的后缀名(kzm1,kzm2)"</param>
        /// <param name="fNum">文件数</param>
        /// <param name="dNum">目录数</param>
        /// <param name="isExit">停止？</param>
        /// <param name="fCout">总数据文件数</param>
        /// <param name="dCout">总数据文目录数</param>
        /// <param name="path">初始目录</param>
        public SkyDirectory(string Directory, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)
        {
            // directory is set before the stop check, so a child created after the user chose to
            // stop keeps its name but has no files or subfolders.
            directory = new FileDat(Directory);
            if (isExit) return;
            addfile(this, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path);

        }

        /// <summary>
        ///目录分级类 内部使用
        /// </summary>
        /// <param name="fdd"></param>
        /// <param name="isAll">是否处理所有文件</param>
        /// <param name="kzm">不处理所有文件时 处理的后缀名(kzm1,kzm2)"</param>
        /// <param name="fNum">文件数</param>
        /// <param name="dNum">目录数</param>
        /// <param name="isExit">停止？</param>
        /// <param name="fCout">总数据文件数</param>
        /// <param name="dCout">总数据文目录数</param>
        /// <param name="path">初始目录</param>
        public void addfile(SkyDirectory fdd, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)
        {
            if (isExit) return;
            // Fresh lists mean that calling addfile again rebuilds this node instead of appending
            // to it.
            this.fileList = new List<FileDat>();
            this.dirList = new List<SkyDirectory>();
            // The folder read is fdd's while the lists filled are this node's; both constructors
            // pass the node itself, so they match.
            this.fileList.AddRange(CoreSYS.OSEnvironment.GetFiles(fdd.directory.PathName, kzm, sortType));
            fNum += fileList.Count;
            fCout += fileList.Count;

            CoreSYS.FileDat[] dirs = CoreSYS.OSEnvironment.GetDirectorys(fdd.directory.PathName, sortType);
            dNum += dirs.Length;
            dCout += dirs.Length;
            // The check is strictly greater, so exactly 5000 files do not prompt; at 5001 files
            // the prompt shows the running totals.
            if (fNum > this.maxFileNum || dNum > this.maxDir)
            {
                // path is the root folder passed down from the top constructor, not the folder
                // being scanned now.
                string text = string.Format("注意：你正在处理的目录包含大量的文件，继续处理可能会需要很多时间。\r\n处理目录:\"{0}\"  已找到文件夹:\"{1}\"个  文件:\"{2}\"个。\r\n\r\n请问需要终止处理吗？", path, dCout, fCout);
                if (CoreSYS.OSEnvironment.ShowBox(text))
                {
                    // Choosing Yes sets the shared flag and returns before any subfolder is built;
                    // pending siblings in ancestor loops are still constructed, but each returns
                    // at once and is added empty.
                    isExit = true;
                    return;
                }
                // Choosing No resets only the windowed counters, so the next prompt comes after
                // another 5000 files or 500 folders while the totals keep growing.
                fNum = 0;
                dNum = 0;
            }
            foreach (FileDat o in dirs)
            {
                // Depth-first: each subfolder is fully scanned, with the same ref counters, before
                // the next sibling starts.
                SkyDirectory skyDirectory = new SkyDirectory(o.PathName, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path);
                this.dirList.Add(skyDirectory);
            }
        }

        public bool FindString(string str1, string str2, bool isAI)
        {
            return true;
        }

        /// <summary>
        /// 查找目录
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        public List<FileDat> FindDirectory(string dirName)
        {
            // Visits every node including the root; matching is a case-sensitive substring test on
            // the folder's name, and the node's own FileDat objects are returned, not copies.
            List<FileDat> dirOk = new List<FileDat>();
            this.ForDirectory((a, b) =>
            {
                if (b.name.Contains(dirName)) dirOk.Add(b);
            });
            return dirOk;
        }

        /// <summary>
        /// 查找文件
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        public List<FileDat> FindFile(string dirName)
        {
            List<FileDat> dirOk = new List<FileDat>();
            // Same walk, testing each file name in every folder; results follow the walk order,
            // folder by folder.
            this.ForDirectory((a, b) =>
            {
                foreach (FileDat f in a)
                    if (f.name.Contains(dirName)) dirOk.Add(f);
            }); 
            return dirOk;
        }

        /// <summary>
        /// Set by the public GetTreeNode and read by the private recursive overload, so icons stay
        /// the same across one build.
        /// </summary>
        private int dirImg;
        private int fileImg;
        /// <summary>
        /// 获取一个节点树
        /// </summary>
        /// <returns></returns>
        public TreeNode GetTreeNode(int dirImg = 0, int fileImg = 0,dirCpu dirCpu = null , fileCpu fileCpu = null)
        {
            // Each call overwrites the stored icons and callbacks, so the last call's settings
            // drive the private recursion.
            this.fileImg = fileImg;
            this.dirImg = dirImg;
            this.dirCpuNode = dirCpu;
            this.fileCpuNode = fileCpu;
            // The root shows the full path while lower nodes show only names; the root itself is
            // never passed to the dirCpu callback.
            TreeNode node = new TreeNode(this.directory.PathName, dirImg, dirImg);
            // Tag holds the SkyDirectory or FileDat behind each node so handlers can get back to
            // the data.
            node.Tag = this;
            GetTreeNode(node, this);
            return node;
        }
        /// <summary>
        /// 获取一个节点树
        /// </summary>
        /// <returns></returns>
        private void GetTreeNode(TreeNode par, SkyDirectory sd)
        {

            // Files are added before subfolders, in fileList order as sorted by GetFiles.
            if (sd.fileList.Count != 0)
            {
                foreach (FileDat fd in sd.fileList)
                {
                    TreeNode node = new TreeNode(fd.name, this.fileImg, this.fileImg);
                    node.Tag = fd;
                    bool ss = true;
                    // A fileCpu callback that returns false drops that file's node; without a
                    // callback every file is kept.
                    if (this.fileCpuNode != null) ss = this.fileCpuNode(node, fd);
                    if (ss) par.Nodes.Add(node);
                }
            }
            if (sd.dirList.Count != 0)
            {
                foreach (SkyDirectory SD in sd.dirList)
                {
                    TreeNode node = new TreeNode(SD.directory.name, dirImg, dirImg);
                    node.Tag = SD;
                    // The child subtree is filled before dirCpu runs, so the callback sees the
                    // node with its children and returning false drops the whole subtree.
                    GetTreeNode(node, SD);
                    bool ss = true;
                    if (this.dirCpuNode != null) ss = this.dirCpuNode(node, SD);
                    if (ss) par.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// 遍历目录树
        /// </summary>
        /// <param name="ForFunction">回调函数</param>
        public void ForDirectory(ForLIst ForFunction)
        {
            // Pre-order walk: the callback for a folder runs before those of its subfolders.
            ForDirectory_(ForFunction, this);
        }

        /// <summary>
        /// 遍历目录树 内部使用
        /// </summary>
        /// <param name="ForFunction">回调函数</param>
        private void ForDirectory_(ForLIst ForFunction, SkyDirectory sky)
        {
            // The callback receives the folder's file list and the folder's own FileDat.
            ForFunction(sky.fileList,sky.directory);
            if (this.dirList != null)
            {
                foreach (SkyDirectory d in sky.dirList)
                {
                    ForDirectory_(ForFunction, d);
                }
            }
        }

        /// <summary>
        /// Callback type for ForDirectory: one call per folder with its files and its FileDat.
        /// </summary>
        public delegate void ForLIst(List<FileDat> fileList, FileDat directory);

        /// <summary>
        /// 获取所有文件
        /// </summary>
        /// <returns></returns>
        public List<FileDat> GetFileList()
        {
            // Flattened pre-order list; AddRange copies the references, so the FileDat objects are
            // shared with the tree.
            List<FileDat> fd = new List<FileDat>();
            GetFileList_(this, ref fd);
            return fd;
        }

        /// <summary>
        /// 获取所有文件 内部使用
        /// </summary>
        /// <param name="s"></param>
        /// <param name="list"></param>
        public void GetFileList_(SkyDirectory s, ref List<FileDat> list)
        {
            // A folder's files come before those of its subfolders, matching the ForDirectory
            // order.
            list.AddRange(s.fileList);
            for (int i = 0; i < s.dirList.Count; i++)
            {
                GetFileList_(s.dirList[i], ref list);
            }
        }


        /// <summary>
        /// 统计文件数
        /// </summary>
        public int GetFileCout()
        {
            // Sums fileList.Count over every node, giving the same number as GetFileList().Count
            // without building the list.
            int fNum = 0;
            GetFileCout_(this, ref fNum);
            return fNum;
        }
        /// <summary>
        /// 统计文件数
        /// </summary>
        private void GetFileCout_(SkyDirectory s, ref int num)
        {

            num += s.fileList.Count;
            if (this.dirList != null)
                foreach (SkyDirectory d in s.dirList)
                {
                    GetFileCout_(d, ref num);
                }
        }

        #endregion
        
        /// <summary>
        /// 建立树状图时 TreeNode 被创建时的作用域类型
        /// </summary>
        private dirCpu dirCpuNode = null;
        /// <summary>
        /// Called once per folder node while building the tree; return true to keep the node.
        /// </summary>
        public delegate bool dirCpu(TreeNode tn, SkyDirectory dir);
        /// <summary>
        /// 建立树状图时 TreeNode 被创建时的作用域类型
        /// </summary>
        private fileCpu fileCpuNode = null;
        /// <summary>
        /// Called once per file node while building the tree; return true to keep the node.
        /// </summary>
        public delegate bool fileCpu(TreeNode tn , FileDat file);

        /// <summary>
        /// 最大文件数询问
        /// </summary>
        private int maxFileNum = 5000;
        /// <summary>
        /// 最大目录询问
        /// </summary>
        private int maxDir = 500;



    }


    /// <summary>
    /// Plain holder for a name, its folder and the combined path; the public fields are not checked
    /// against each other.
    /// </summary>
    public class FileDat
    {
        //文件名
        public string name;
        //源文件路径
        public string path;
        //原文件路径+文件名
        public string PathName;

        /// <summary>
        /// 获取无扩展名的文件名字
        /// </summary>
        /// <returns></returns>
        public string getNameOnKZM()
        {
            // Keeps characters up to the first dot: "a.b.c" gives "a", ".env" gives "", and a name
            // without a dot comes back whole.
            string kzm = "";
            for (int i = 0; i < this.name.Length; i++)
            {
                if (this.name[i] != '.')
                {
                    kzm += this.name[i].ToString();
                }
                else
                {
                    return kzm;
                }
            }
            return kzm;
        }

        /// <summary>
        /// 获取后缀名
        /// </summary>
        /// <returns></returns>
        public string GetKZM()
        {

            // Each dot clears kzm and starts collecting again, so the result is the text after the
            // last dot: "a.b.c" gives "c", while "noext" and "a." give "".
            string kzm = "";
            bool i = false;
            for (int n = 0; n < this.name.Length; n++)
            {
                if (i)
                {
                    kzm += this.name[n].ToString();
                }
                if (this.name[n] == '.')
                {
                    i = true;
                    kzm = "";
                }
            }
            return kzm;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public FileDat()
        {
        }
        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="name">文件名</param>
        /// <param name="path">目录</param>
        /// <param name="PathName">包含目录的文件名</param>
        public FileDat(string name, string path, string PathName)
        {
            this.name = name;
            this.path = path;
            this.PathName = PathName;
        }
        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="name">文件名</param>
        /// <param name="path">目录</param>
        public FileDat(string name, string path)
        {
            this.name = name;
            this.path = path;
            // Joined with no separator, so path must end with a backslash: ("b.txt", "C:\a\")
            // gives C:\a\b.txt.
            this.PathName = path + name;
        }

        /// <summary>
        /// 获取文件类
        /// </summary>
        /// <param name="PathName">包含目录的文件名</param>
        public FileDat(string PathName)
        {
            // Derives the parts with GetDirName and GetDir: C:\a\b.txt gives name b.txt and path
            // C:\a, with no trailing backslash, and the same backslash precondition as GetDirName.
            this.PathName = PathName;
            this.name = OSEnvironment.GetDirName(PathName);
            this.path = OSEnvironment.GetDir(PathName);
        }
    }

    /// <summary>
    /// Xml序列化类
    /// </summary>
    [Serializable]
    public class XmlBase
    {
        /// <summary>
        /// Private, so XmlSerializer does not write it; it is set by Read or NullCpu and used by
        /// Save, and an instance made with new has null here.
        /// </summary>
        private string path;

        /// <summary>
        /// 读取Xml文件到该对象
        /// </summary>
        /// <param name="XmlFilePath">Xml文件路径</param>
        /// <returns>创建的对象</returns>
        public static object Read(string XmlFilePath, Type type, VoidFun fun = null)
        {
            // The file's folder is created before reading so a later Save can write there; a false
            // result is ignored.
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFilePath));
            try
            {
                // A missing file goes to the fallback factory instead of an error.
                if (!File.Exists(XmlFilePath)) return NullCpu(XmlFilePath, fun);
                // type is expected to derive from XmlBase; otherwise the as-cast gives null, the
                // path assignment throws, and the catch turns it into the fallback.
                XmlSerializer x = XmlSerializer.FromTypes(new[] { type })[0];
                Stream r = new FileStream(XmlFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                XmlBase i = x.Deserialize(r) as XmlBase;
                i.path = XmlFilePath;
                r.Close();
                return i;
            }
            catch (Exception)
            {
                // Malformed XML and IO errors alike end here and return the fallback object or
                // null, without any error report.
                return NullCpu(XmlFilePath, fun);
            }
        }

        /// <summary>
        /// Builds the default object from fun and binds it to XmlFilePath, so a Save on it creates
        /// the file that was missing; with no factory the result is null.
        /// </summary>
        private static object NullCpu(string XmlFilePath, VoidFun fun)
        {
            if (fun != null)
            {
                XmlBase x = fun() as XmlBase;
                x.path = XmlFilePath;
                return x;
            }
            else return null;
        }
        /// <summary>
        /// 把该对象序列化为Xml保存到文件
        /// </summary>
        /// <returns>是否成功保存</returns>
        public bool Save()
        {
            // Objects not produced by Read or NullCpu have no path and are not written.
            if (path == null) return false;
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(path));
            Stream mywriter = null;
            try
            {
                // GetType() is the runtime subtype, so subclass members are written under the
                // subclass's element name.
                XmlSerializer x = XmlSerializer.FromTypes(new[] { GetType() })[0];
                // FileMode.Create truncates an existing file; FileShare.Read lets other readers
                // open it meanwhile.
                mywriter = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
                x.Serialize(mywriter, this);
                mywriter.Close();
            }
            catch (Exception)
            {
                if (mywriter != null) mywriter.Close();
                return false;
            }
            mywriter.Close();
            return true;
        }

        /// <summary>
        /// Factory that supplies the default object when reading fails.
        /// </summary>
        public delegate object VoidFun();

    }
    /// <summary>
    /// T needs a parameterless constructor, which the readers use to produce a default on any
    /// failure.
    /// </summary>
    public static class XmlIO<T> where T : new()
    {
        public static Type GetType()
        {
            // Builds a new T on every call just to read its type.
            return new T().GetType();
        }

        /// <summary>
        /// 把一个对象保存到二进制文件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="file">保存文件名</param>
        /// <returns></returns>
        static public bool ObjToBit(T obj, string file)
        {
            // The BinaryFormatter needs every object in the graph to be marked serializable; any
            // failure returns false, and a partly written file may remain because Create has
            // already truncated it.
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            Stream f = null;
            try
            {
                f = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.Read);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(f, obj);
                f.Close();
            }catch (Exception)
            {
                if (f != null) f.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 把一个二进制文件载入到一个T
        /// </summary>
        /// <param name="file">文件名</param>
        /// <returns></returns>
        static public T BitTOObj(string file)
        {
            // Creates the file's folder even though it only reads.
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            T b = new T();
            try
            {
                // A missing file and any read or cast error both return a fresh T, so callers
                // cannot tell them apart.
                if (!File.Exists(file)) return b;
                Stream f = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                object result = bf.Deserialize(f);
                f.Close();
                return (T)result;
            }
            catch (Exception)
            {
                return b;
            }
        }
        static public T BitTOObj(string file ,out bool isOk )
        {
            // isOk turns false only when an exception is caught; a missing file returns a fresh T
            // with isOk still true.
            isOk = true;
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            T b = new T();
            try
            {
                if (!File.Exists(file)) return b;
                Stream f = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                object result = bf.Deserialize(f);
                f.Close();
                return (T)result;
            }
            catch (Exception)
            {
                isOk = false;
                return b;
            }
        }
        /// <summary>
        /// 把一个对象保存到Xml文件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="XmlFileSavePath">保存文件名</param>
        /// <returns></returns>
        static public bool ObjToXml(T obj, string XmlFileSavePath)
        {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFileSavePath));
            Stream mywriter = null;
            try
            {
                // obj.GetType() is inside the try, so a null obj returns false; a derived object
                // is written with its own element name, which XmlToObj with T may not read back.
                XmlSerializer x = XmlSerializer.FromTypes(new[] { obj.GetType() })[0];
                mywriter = new FileStream(XmlFileSavePath, FileMode.Create, FileAccess.Write, FileShare.Read);
                x.Serialize(mywriter, obj);
                mywriter.Close();
            }
            catch (Exception)
            {
                if (mywriter != null) mywriter.Close();
                return false;
            }
            mywriter.Close();
            return true;
        }

        /// <summary>
        /// 把一个对象保存到Xml文件 并且把UTF-8 编码化为 系统ANSI   解决 consloe 在xml 显示问题
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="XmlFileSavePath">保存文件名</param>
        /// <returns></returns>
        static public bool ObjToXmlToANSI(T obj, string XmlFileSavePath)
        {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFileSavePath));

            // Writes UTF-8 XML to a side file named XmlFileSavePath plus ".UTF" first, which stays
            // on disk afterwards.
            bool isOk = ObjToXml(obj, XmlFileSavePath + ".UTF");
            if (!isOk) return false;
            // IO errors from here on are not caught and reach the caller, unlike in ObjToXml.
            Stream fs = File.OpenRead(XmlFileSavePath + ".UTF");
            BinaryReader r = new BinaryReader(fs);
            byte[] mybyte = r.ReadBytes((int)fs.Length);
            // Re-encodes the whole file from UTF-8 to code page 936 before writing it under the
            // requested name, replacing any existing file.
            byte[] myData = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(936), mybyte);//由 UTF-8 转成 ANSI
            fs.Close();
            fs = File.Open(XmlFileSavePath, FileMode.Create);
            fs.Write(myData,0,myData.Length);
            fs.Close();
            return true;
        }

        /// <summary>
        /// 把一个对象保存到Xml文本内容中
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        static public string ObjToXmlText(T t)
        {
            try
            {
                // Any serialization failure returns ""; because the writer is a StringWriter, the
                // declaration names utf-16.
                using (StringWriter sw = new StringWriter())
                {
                    XmlSerializer xz = XmlSerializer.FromTypes(new[] { t.GetType() })[0];
                    xz.Serialize(sw, t);
                    return sw.ToString();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 把一个Xml文件内容载入到一个对象
        /// </summary>
        /// <param name="XmlFilePath">文件名</param>
        /// <returns></returns>
        static public T XmlToObj(string XmlFilePath)
        {
            // Creates the folder even though it only reads; a missing file or any error returns a
            // fresh T.
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFilePath));
            T ret = new T();
            try
            {
                if (!File.Exists(XmlFilePath)) return ret;
                // For a class T, new T() has exactly type T, so the serializer expects T's root
                // element.
                Type readAs = ret.GetType();
                XmlSerializer x = XmlSerializer.FromTypes(new[] { readAs })[0];
                Stream r = new FileStream(XmlFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                object ii = x.Deserialize(r);
                r.Close();
                return (T)ii;
            }
            catch (Exception)
            {
                return ret;
            }
        }

        /// <summary>
        /// 把Xml文件内容载入到一个对象
        /// </summary>
        /// <param name="XmlText">Xml内容</param>
        /// <returns></returns>
        static public T XmlToObjText(string XmlText)
        {
            // A null or malformed XmlText throws inside the try, so the fresh T is returned
            // unchanged, because the assignment never completed.
            T ret = new T();
            try
            {
                using (StringReader r = new StringReader(XmlText))
                {
                    Type readAs = ret.GetType();
                    XmlSerializer x = XmlSerializer.FromTypes(new[] { readAs })[0];
                    ret = (T)x.Deserialize(r);
                    return ret;
                }
            }
            catch (Exception)
            {
                return ret;
            }
        }
    }
}
