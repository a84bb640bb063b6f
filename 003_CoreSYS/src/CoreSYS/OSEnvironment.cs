/*
 * Gathers static helpers for a Windows Forms desktop program: copying control pixels to and from
 * bitmaps through GDI BitBlt, shell actions (opening links, Explorer windows, commands, sending to
 * the recycle bin), dialogs, printer lookup, backslash-based path string helpers, sorted and
 * extension-filtered directory listings, and size formatting. The one piece of shared state is the
 * pair of static dialog fields. The InitialDirectory of the last open-file dialog is carried into
 * the next open dialog and also serves as the fallback folder for the save dialog. The path
 * helpers build on each other: GetDirNameNoKZM uses GetKZM, and OpenFileBrow and RunPath_Dir use
 * GetDir.
 */
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace CoreSYS
{
    /// <summary>
    /// 系统的运行环境
    /// </summary>
    public class OSEnvironment
    {
        /// <summary>
        /// 图片复制的方式
        /// </summary>
        public const int ROP_SrcCopy = 0x00CC0020;
        /// <summary>
        /// Win32 block transfer between two device contexts. The callers pass ROP_SrcCopy, the GDI
        /// SRCCOPY code, so destination pixels are replaced by the source pixels.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest,
        int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        /// <summary>
        /// Holds the most recent open-file dialog. It is replaced on every OpenFileDialog call, and
        /// only its InitialDirectory is read from it afterwards.
        /// </summary>
        static OpenFileDialog Tem = new System.Windows.Forms.OpenFileDialog();
        /// <summary>
        /// Holds the most recent save dialog. It is replaced on every SaveFileDialog call and is
        /// not read outside that method.
        /// </summary>
        static SaveFileDialog saveTem = new System.Windows.Forms.SaveFileDialog();

        /// <summary>
        /// 截取控件对象为图片
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public static Bitmap CopyControlToImg(Control con)
        {
            Bitmap bit = null;
            Graphics desG = null;
            // The bitmap has the control's outer Width and Height. The source is the surface
            // returned by CreateGraphics. The caller owns the returned bitmap and must dispose it.
            bit = new Bitmap(con.Width, con.Height);
            desG = Graphics.FromImage(bit);

            try
            {
                // While the HDC is held, this Graphics must not be used for GDI+ drawing, so
                // ReleaseHdc comes before Dispose in each nested block.
                IntPtr desDc = desG.GetHdc();
                Graphics srcG = con.CreateGraphics();
                try
                {
                    IntPtr srcDc = srcG.GetHdc();
                    // Copies the full bitmap area from the control's top-left corner.
                    BitBlt(desDc, 0, 0, bit.Width, bit.Height, srcDc, 0, 0, ROP_SrcCopy);

                    srcG.ReleaseHdc();
                }
                finally
                {
                    if (srcG != null)
                        (srcG as IDisposable).Dispose();
                }
                desG.ReleaseHdc();
            }
            finally
            {
                if (desG != null)
                    (desG as IDisposable).Dispose();
            }
            return bit;
        }
        /// <summary>
        /// 图片显示在控件对象上
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bit"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool DrawImgToControl(Graphics g, Bitmap bit, int x = 0, int y = 0)
        {
            IntPtr desDc;
            Graphics scrG;
            // The destination HDC of the caller's Graphics stays locked until g.ReleaseHdc further
            // down. The bitmap's own HDC is obtained and released inside the try block.
            desDc = g.GetHdc();
            scrG = Graphics.FromImage(bit);
            try
            {
                IntPtr scrDc = scrG.GetHdc();
                // Draws the whole bitmap at (x, y) on the destination with no scaling. Parts
                // outside the target surface are clipped by GDI.
                BitBlt(desDc, x, y, bit.Width, bit.Height, scrDc, 0, 0, ROP_SrcCopy);
                scrG.ReleaseHdc();
            }
            finally
            {
                if (scrG != null)
                    (scrG as IDisposable).Dispose();
            }
            g.ReleaseHdc();
            // The result is true whenever the method returns. Failures appear only as exceptions.
            return true;
        }
        /// <summary>
        /// 打开链接
        /// </summary>
        /// <param name="url"></param>
        public static void OpenUrl(string url)
        {
            System.Diagnostics.Process.Start(url);
        }
        /// <summary>
        /// 向调试窗口发送信息
        /// </summary>
        /// <param name="str"></param>
        public static void DebugOut(string str)
        {
            string pStr;
            // The local time is formatted with the current culture and followed by a colon and a
            // tab character, and then the message is passed to DebugForm.OutDebug.
            System.DateTime currentTime = System.DateTime.Now;
            pStr = currentTime.ToString() + ":	" + str;
            CoreSYS.IO.DebugForm.OutDebug(pStr);
        }
        /// <summary>
        /// 获取所有打印机名称
        /// </summary>
        /// <returns></returns>
        public static List<string> GetPrintName()
        {
            List<string> names = new List<string>();
            // InstalledPrinters yields one name per printer known to the system. With no printers
            // the list comes back empty.
            foreach (String fPrinterName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                names.Add(fPrinterName);
            }
            return names;
        }
        /// <summary>
        /// 获取默认打印机名
        /// </summary>
        /// <returns></returns>
        public static string GetPrintNameDef()
        {
            // A new PrintDocument starts with the system default printer selected, so its
            // PrinterName is that printer's name.
            System.Drawing.Printing.PrintDocument fPrintDocument = new System.Drawing.Printing.PrintDocument();
            return fPrintDocument.PrinterSettings.PrinterName;
        }
        /// <summary>
        /// 删除文件到回收站
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteFileToTrash(string path)
        {
            // A file path is checked first. A directory path is sent to the recycle bin as a
            // whole, and a path that matches neither is ignored. UIOption.OnlyErrorDialogs shows
            // dialogs only when the operation fails.
            if (File.Exists(path))
            {
                FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                return;
            }
            if (Directory.Exists(path))
            {
                //目录到回收站
                FileSystem.DeleteDirectory(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
        }
        /// <summary>
        /// 设置Form居中
        /// </summary>
        /// <param name="form"></param>
        public static void SetFormToCen(Form form)
        {
            if (form == null)
                return;
            // Only the width and height of the working area are used, and the result is measured
            // from the origin. Example: a 1920x1040 area and an 800x600 form give Location (560,
            // 220).
            var screenRectangle = Screen.GetWorkingArea(form);
            form.Location = new Point((int)(screenRectangle.Width * 0.5 - form.Width * 0.5),
                (int)(screenRectangle.Height * 0.5 - form.Height * 0.5));
        }
        /// <summary>
        /// 打开文件地址
        /// </summary>
        /// <param name="file"></param>
        public static void OpenFileBrow(string file)
        {
            // A path that does not exist is shortened one level with GetDir. For example,
            // "C:\A\missing.txt" becomes "C:\A", which is opened if that folder exists. Nothing
            // happens if the parent does not exist either.
            if (!File.Exists(file) && !Directory.Exists(file))
                file = GetDir(file);
            if (Directory.Exists(file))
            {
                // A folder is passed straight to Process.Start, which opens it in a shell window.
                System.Diagnostics.Process.Start(file);
                return;
            }
            if (File.Exists(file))
            {
                System.Diagnostics.Process p = new Process();
                // For a file, explorer.exe is started with "/select," plus the quoted path, which
                // opens an Explorer window at its folder with the file selected.
                p.StartInfo.Arguments = "/select,\"" + file + "\"";
                p.StartInfo.FileName = "explorer.exe";
                p.Start();
            }
        }
        /// <summary>
        /// 打开命令行
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="par"></param>
        public static void OpenCmd(string cmd, string par = "")
        {
            try
            {
                // cmd is the program or document to start, and par is its argument string. Any
                // exception thrown by Process.Start is caught and reported by message through
                // Steep.SteepShow, and nothing is rethrown to the caller.
                System.Diagnostics.Process.Start(cmd, par);
            }
            catch (Exception e)
            {
                CoreSYS.IO.Steep.SteepShow("执行cmd命令[" + cmd + "]失败");
                return;
            }
        }
        /// <summary>
        /// 复制一个文件夹
        /// </summary>
        /// <param name="direcSource"></param>
        /// <param name="direcTarget"></param>
        public static void CopyFolder(string direcSource, string direcTarget)
        {
            // The copy is recursive and depth first. The target folder is created if needed. Files
            // at each level are copied before its subfolders, and files with the same name are
            // overwritten. Files that already exist in the target but not in the source are left
            // as they are.
            DirectoryInfo source = new DirectoryInfo(direcSource);
            if (!Directory.Exists(direcTarget))
            {
                Directory.CreateDirectory(direcTarget);
            }
            DirectoryInfo[] dires = source.GetDirectories();
            FileInfo[] files = source.GetFiles();
            foreach (FileInfo file in files)
            {
                file.CopyTo(Path.Combine(direcTarget, file.Name), true);
            }
            foreach (DirectoryInfo dir in dires)
            {
                CopyFolder(Path.Combine(direcSource, dir.Name), Path.Combine(direcTarget, dir.Name));
            }
        }
        /// <summary>
        /// 弹出确认框
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool ShowBox(string text)
        {
            // Any result other than Yes, including No, returns false.
            DialogResult result = MessageBox.Show(text, "是否确定", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 打开文件对话框
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="kzm"></param>
        /// <returns></returns>
        public static string[] OpenFileDialog(string tile, string kzm)
        {
            // Multiselect is allowed here. The result is null on Cancel, or else the array of
            // chosen paths.
            return OpenFileDialog(tile, kzm, true);
        }
        /// <summary>
        /// 打开文件夹选择框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="defPath"></param>
        /// <returns></returns>
        public static string OpenDirectory(string title = "", string defPath = "")
        {
            // Only the title is set on the folder dialog. The result is the chosen path on OK, or
            // "" for any other result.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = title;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                return fbd.SelectedPath;
            }
            return "";
        }
        /// <summary>
        /// 打开文件夹选择框,并将路径填入tbox
        /// </summary>
        /// <param name="tbox"></param>
        /// <returns></returns>
        public static bool OpenDirectory(TextBox tbox)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            // The text box is written only on OK. The return value tells the caller whether that
            // happened.
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                tbox.Text = fbd.SelectedPath;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 单选
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="kzm"></param>
        /// <returns></returns>
        public static string OpenFileDialogOne(string tile, string kzm)
        {
            // Multiselect is turned off, so FileNames holds a single path, which is returned.
            // Null, meaning Cancel, becomes "".
            string[] needMergePaths = OpenFileDialog(tile, kzm, false);
            if (needMergePaths != null)
                return needMergePaths[0];
            else
                return "";
        }
        /// <summary>
        /// 打开文件对话框
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="kzm"></param>
        /// <param name="isSel"></param>
        /// <returns></returns>
        public static string[] OpenFileDialog(string tile, string kzm, bool isSel)
        {
            //文件对象 
            string origDir = Tem.InitialDirectory;
            // A fresh dialog is built on every call. The InitialDirectory read from the previous
            // instance just above is copied into it, so Tem has to be replaced only after that
            // read.
            Tem = new System.Windows.Forms.OpenFileDialog();
            Tem.Multiselect = isSel; //是否允许多选
            Tem.Title = tile;
            // kzm is a standard WinForms filter string, with "label|pattern" pairs separated by
            // '|'.
            Tem.Filter = kzm;
            Tem.InitialDirectory = origDir;
            Tem.ValidateNames = true; //验证 
            Tem.CheckPathExists = true;
            // With these checks the dialog accepts only names that already exist on disk.
            Tem.CheckFileExists = true;
            DialogResult result = Tem.ShowDialog();
            // Only Cancel returns null. Any other result returns FileNames.
            if (result == DialogResult.Cancel)
            {
                return (null);
            }
            return Tem.FileNames;
        }
        /// <summary>
        /// 保存文件对话框
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="kzm"></param>
        /// <param name="defName"></param>
        /// <param name="initDir"></param>
        /// <returns></returns>
        public static string SaveFileDialog(string tile, string kzm, string defName = "", string initDir = "")
        {
            //文件对象 
            string origDir = "";
            // A non-empty initDir takes precedence. Otherwise the folder comes from the shared
            // open dialog's InitialDirectory, which makes the save dialog depend on what the open
            // dialog was last set to.
            if (initDir != "")
                origDir = initDir;
            else
                origDir = Tem.InitialDirectory;
            saveTem = new SaveFileDialog();
            saveTem.InitialDirectory = origDir;
            // With AddExtension set, the dialog appends the extension of the selected filter when
            // the typed name has none.
            saveTem.AddExtension = true;
            saveTem.Filter = kzm;
            saveTem.Title = tile;
            saveTem.FileName = defName;
            DialogResult result = saveTem.ShowDialog();
            // Only OK returns the path. Everything else returns "", so callers test for the empty
            // string.
            if (result == DialogResult.OK)
            {
                return saveTem.FileName;
            }
            return "";
        }
        /// <summary>
        /// 获取一个文件大小
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static long GetFileSize(string FilePath)
        {
            // FileInfo.Length throws if the file does not exist. The result is the size in bytes.
            FileInfo fi = new FileInfo(FilePath);
            long sizee = fi.Length;
            return sizee;
        }
        /// <summary>
        /// 获取一个文件大小m
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static string GetFileSizeM(string FilePath)
        {
            double length = new FileInfo(FilePath).Length;

            // The test is strictly greater than 1 MB. Example: 2,621,440 bytes gives "2.500 MB",
            // while exactly 1,048,576 bytes gives "1,024.000 KB". N3 adds digit grouping in the
            // current culture.
            double d = length / 1024 / 1024;
            if (d > 1)
            {
                return String.Format("{0:N3} MB", d);
            }
            else
                return String.Format("{0:N3} KB", length / 1024);
        }
        /// <summary>
        /// 判断是否是设计图中
        /// </summary>
        /// <returns></returns>
        public static bool IsInDesignMode()
        {
            string path = System.Windows.Forms.Application.ExecutablePath;
            // The check compares only the host executable's name, case-insensitively, through the
            // invariant-culture upper case. It is true when the code is loaded by a host process
            // named devenv.exe.
            return path.ToUpper(System.Globalization.CultureInfo.InvariantCulture).EndsWith("DEVENV.EXE");
        }
        /// <summary>
        /// Computed once, when the class is first used, from the executable's path. It is the
        /// folder of the process's exe file.
        /// </summary>
        private static string _RunPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
        /// <summary>
        /// 返回当前程序所在的目录
        /// </summary>
        public static string RunPath { get { return _RunPath; } }
        /// <summary>
        /// 返回当前的运行文件路径
        /// </summary>
        /// <returns></returns>
        public static string RunPath_File()
        {
            // testClass is declared in this assembly, so the result is the location of this
            // library's own assembly file. That can differ from the exe in RunPath.
            return RunPath_File(new testClass());
        }
        /// <summary>
        /// 返回当前的运行文件目录
        /// </summary>
        /// <returns></returns>
        public static string RunPath_Dir()
        {
            // The folder is taken with GetDir, which splits on backslashes only.
            return GetDir(RunPath_File());
        }
        /// <summary>
        /// 返回obj相对应的exe路径
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string RunPath_File(object obj)
        {
            // The result is the file location of the assembly that defines the runtime type of
            // obj. obj must not be null.
            return obj.GetType().Assembly.Location;
        }

        /// <summary>
        /// 用于定位当前程序集
        /// </summary>
        public class testClass
        {
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="directory">要创建的目录全名</param>
        /// <returns>是否成功</returns>
        public static bool CreateDirectory(string directory)
        {
            // An existing directory counts as success. Creation also builds any missing parent
            // folders. Any exception it throws is turned into false.
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                    return (true);
                }
                catch (Exception e)
                {
                    return (false);
                }
            }
            return (true);
        }
        /// <summary>
        /// 检查程序空闲，是否有无响应线程。
        /// </summary>
        public static bool IsAppStillIdle
        {
            get
            {
                Message msg;
                // The flags value 0 is PM_NOREMOVE, so the message is only peeked and left in the
                // queue. The property is true when no message is waiting for the calling thread.
                return !PeekMessage(out   msg, IntPtr.Zero, 0, 0, 0);
            }
        }

        /// <summary>
        /// The field order and sizes follow the Win32 MSG layout that PeekMessage fills in by
        /// reference. Point stands in for POINT as two ints, so the fields must not be reordered.
        /// </summary>
        public struct Message
        {
            public IntPtr hWnd;
            public UInt32 msg;
            public IntPtr wParam;
            public IntPtr lParam;
            public UInt32 time;
            public Point p;
        }
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        [SuppressUnmanagedCodeSecurity]
        static extern bool PeekMessage(out Message msg, IntPtr hWnd, uint messageFilterMin, uint messageFilterMax, uint flags);

        #region 文件相关知识方法
        /// <summary>
        /// 获取文件夹
        /// C:/XX/XX/ -> C:/XX/XX
        /// C:/XX/XX -> C:/XX
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        static public string GetDir(string Path)
        {
            #region
            // Only '\\' counts as a separator; '/' is treated as an ordinary character. Example:
            // "C:\A\B\" gives "C:\A\B", and "C:\A\B" gives "C:\A". With no backslash, EndIndex
            // stays at 0 and the result is "".
            Int32 EndIndex = 0;
            for (Int32 i = Path.Length - 1; i >= 0; i--)
                if (Path[i] == '\\')
                {
                    EndIndex = i;
                    break;
                }
            string PathTem = Path.Substring(0, EndIndex);

            // Extra backslashes before the cut are stripped too. For example, "C:\A\\b" gives the
            // prefix "C:\A\", which becomes "C:\A". A prefix made only of backslashes gives "".
            int j = PathTem.Length - 1;
            while (j >= 0)
            {
                if (PathTem[j] != '\\')
                {
                    break;
                }
                j--;
            }
            if (j < 0)
            {
                return "";
            }
            PathTem = PathTem.Substring(0, j + 1);
            return PathTem;
            #endregion
        }
        /// <summary>
        /// 获取路径最后一级的名字
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        static public string GetDirName(string Path)
        {
            int pFirst = 0;

            // Null and "" both give "". A string with no backslash is returned unchanged.
            if (Path == null || Path == "")
            {
                return "";
            }
            
            if (Path.Contains('\\') == false)
            {
                return Path;
            }
            else
            {
                pFirst = Path.Length;
            }
            
            for (int i = Path.Length - 1; i >= 0; i--)
            {
                if (Path[i] == '\\')
                {
                    pFirst = i;
                    break;
                }
            }
            
            // The text after the last backslash is returned. "C:\A\B" gives "B", and a trailing
            // backslash as in "C:\A\B\" gives "".
            return Path.Substring(pFirst + 1, Path.Length - pFirst - 1);
        }
        /// <summary>
        /// 获取路径最后一级的名字，不包括拓展名
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        static public string GetDirNameNoKZM(string Path)
        {
            // pFirst marks the last backslash. The part after it is the name that goes through the
            // extension step below.
            int pFirst = Path.Length;
            string left;
            
            for (int i = Path.Length - 1; i >= 0; i--)
            {
                if (Path[i] == '\\')
                {
                    pFirst = i;
                    break;
                }
            }
            left = Path.Substring(pFirst + 1, Path.Length - pFirst - 1);
            // The extension is taken from the file name, and one more character is dropped for
            // its dot. "C:\A\b.txt" gives "b". A name without a dot is returned whole.
            string kzm = GetKZM(left);
            String getPath2 = left.Contains('.') ? left.Substring(0, left.Length - kzm.Length - 1) : left;
            return getPath2;
        }
        /// <summary>
        /// 获取拓展名
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        static public string GetKZM(string Path)
        {
            // The search is for the last '.' anywhere in the string, and separators are not
            // considered, so callers pass a file name. "a.tar.gz" gives "gz", "a." gives "", and a
            // string with no dot gives "".
            int pFirst = Path.Length;
            bool IsHave = false;

            for (int i = Path.Length - 1; i >= 0; i--)
            {
                if (Path[i] == '.')
                {
                    pFirst = i;
                    IsHave = true;
                    break;
                }
            }
            if (IsHave == false)
                return "";
            else
            {
                return Path.Substring(pFirst + 1, Path.Length - pFirst - 1);
            }

        }
        /// <summary>
        /// 获取一个文件夹下的全部文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public static FileDat[] GetDirectorys(string path, SortType sort = SortType.NameSort)
        {
            DirectoryInfo d;
            d = new DirectoryInfo(path);
            // Only the immediate subfolders are listed. A missing path makes GetDirectories throw.
            DirectoryInfo[] dirs = d.GetDirectories();
            // The comparer is chosen by sort. Any other SortType value keeps the order that
            // GetDirectories returned.
            if (sort == SortType.NameSort)
                Array.Sort(dirs, new MyDateSorterNamemm());
            else if (sort == SortType.TimeSrot)
                Array.Sort(dirs, new MyDateSorterTimemm());
            // Each entry gets the folder name, the parent path as passed in, and the full name, in
            // the order that FileDat's constructor takes them.
            FileDat[] dirss = new FileDat[dirs.Length];
            for (int i = 0; i < dirs.Length; i++)
            {
                dirss[i] = new FileDat(dirs[i].Name, path, dirs[i].FullName);
            }
            return dirss;
        }
        /// <summary>
        /// 获取文件夹下的指定文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="kzm"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public static FileDat[] GetFiles(string path, string kzm, SortType sort)
        {
            DirectoryInfo d;
            d = new DirectoryInfo(path);
            FileInfo[] d1 = d.GetFiles();
            if (sort == SortType.NameSort)
                Array.Sort(d1, new MyDateSorterName());
            else if (sort == SortType.TimeSrot)
                Array.Sort(d1, new MyDateSorterTime());
            List<FileDat> dirss2 = new List<FileDat>();
            // kzm is a comma-separated list of extensions without dots. An empty kzm returns every
            // file. The items are not trimmed, so "jpg, png" holds " png", which matches no
            // extension.
            string[] Arrrr = new string[] { };
            if (kzm != "")
                Arrrr = kzm.Split(',');
            FileDat dirsss;
            for (int i = 0; i < d1.Length; i++)
            {
                if (kzm == "")
                {
                    dirss2.Add(new FileDat(d1[i].Name, path, d1[i].FullName));
                    continue;
                }
                else
                {
                    dirsss = new FileDat(d1[i].Name, path, d1[i].FullName);
                    // The extension comes from FileDat.GetKZM on the wrapped entry. A match adds a
                    // new FileDat built from the same three values.
                    if (isKZMAdd(Arrrr, dirsss.GetKZM()))
                        dirss2.Add(new FileDat(d1[i].Name, path, d1[i].FullName));

                }
            }
            return dirss2.ToArray();
        }
        /// <summary>
        /// 如果是指定的类型，返回true
        /// </summary>
        /// <param name="kzmlist"></param>
        /// <param name="kzm"></param>
        /// <returns></returns>
        static private bool isKZMAdd(string[] kzmlist, string kzm)
        {
            string ss;
            foreach (var kzm1 in kzmlist)
            {
                ss = kzm1;
                // The comparison ignores case because both sides are upper-cased, so "JPG" matches
                // "jpg". An empty list returns false.
                if (ss.ToUpper() == kzm.ToUpper())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 把大小根据比例转化为——格式文件
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        static public string ReturnFileSize(int size)//把大小根据比例转化为——格式文件
        {
            string tem = "";
            // The thresholds are 2^30, 2^20 and 2^10 bytes, and each result is rounded to two
            // decimals. For example, 1536 gives "1.5KB" and 1,500,000 gives "1.43MB". Since size
            // is an int, the GB branch only covers values up to int.MaxValue.
            if (size >= 1073741824)
            {
                double size1 = Convert.ToDouble((size / 1073741824.0));
                double size2 = Math.Round(size1, 2);
                tem = size2.ToString() + "GB";
            }
            else if (size >= 1048576)
            {
                double size1 = Convert.ToDouble((size / 1048576.0));
                double size2 = Math.Round(size1, 2);
                tem = size2.ToString() + "MB";
            }
            else if (size >= 1024)
            {
                double size1 = Convert.ToDouble((size / 1024.0));
                double size2 = Math.Round(size1, 2);
                tem = size2.ToString() + "KB";
            }
            else if (size == 0)
            {
                // Zero, values below 1024, and negative values all end with the "Byte" suffix and
                // show the raw number.
                tem = size.ToString() + "Byte";
            }
            else
            {
                tem = size.ToString() + "Byte";
            }
            return tem;
        }
        #endregion

    }
}
