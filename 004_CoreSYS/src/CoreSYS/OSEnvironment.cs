/*
 * Static helpers for a Windows Forms program. They copy control pixels to and from bitmaps through
 * GDI BitBlt, and start URLs, folders and command lines as processes. Other helpers show file and
 * folder dialogs, delete to the recycle bin, copy folders recursively, split path strings, list
 * folder contents, format sizes and run a licence check that throws. The string-only path helpers
 * GetDir, GetDirName and GetExtension are reused by RunPath, OpenFileBrow, GetDirNameNoKZM and the
 * folder listings. The open and save dialogs share the static OFBox, whose InitialDirectory is
 * copied into each new dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Drawing;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Management;
using System.Reflection;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Media;
using Ookii.Dialogs;
using Microsoft.VisualBasic.FileIO;
using System.Web;
using CoreSYS.IO;

namespace CoreSYS {
    public class OSEnvironment {//系统
        /// <summary>
        /// Replaced on every three-argument OpenFileDialog call; only its InitialDirectory is read
        /// back, by the next open dialog and by SaveFileDialog.
        /// </summary>
        private static OpenFileDialog OFBox = new OpenFileDialog();
        /// <summary>
        /// Replaced on every SaveFileDialog call; nothing is read back from the previous instance.
        /// </summary>
        private static SaveFileDialog SFBox = new SaveFileDialog();

        #region 获取控件图像处理
        /// <summary>
        /// Raster-operation code SRCCOPY: BitBlt copies source pixels to the destination unchanged,
        /// with no blending.
        /// </summary>
        public const int ROP_SrcCopy = 0x00CC0020;
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int dwRop);
        //获取控件图像
        public static System.Drawing.Bitmap CopyControlToImg(Control con) {
            Bitmap _bitmap;
            Graphics _graphics;
            // The bitmap takes the control's outer Width and Height, while CreateGraphics gives a
            // device context on its client area, so the blit reads from the client origin.
            _bitmap = new Bitmap(con.Width, con.Height);
            _graphics = Graphics.FromImage(_bitmap);
            using (_graphics) {
                // While the HDC is held, GDI+ calls on _graphics throw, so ReleaseHdc must come
                // before the using block disposes it.
                IntPtr _destDC = _graphics.GetHdc();
                using (Graphics _srcDC = con.CreateGraphics()) {
                    IntPtr _srchdc = _srcDC.GetHdc();
                    // Reads from the control's live device context, so the image holds the pixels
                    // currently painted there, not a fresh repaint.
                    BitBlt(_destDC, 0, 0, _bitmap.Width, _bitmap.Height, _srchdc, 0, 0, ROP_SrcCopy);
                    _srcDC.ReleaseHdc();
                }
                _graphics.ReleaseHdc();
            }
            // The caller owns the returned bitmap and should dispose it.
            return _bitmap;
        }
        //把图像写到控件位置上
        public static bool DrawImgToControl(Graphics g, Bitmap bit, int x = 0, int y = 0) {
            // The caller's Graphics cannot be used for GDI+ drawing from here until ReleaseHdc at
            // the end, so this must not run while g is in use elsewhere.
            IntPtr _destDC = g.GetHdc();
            using (Graphics _srcDC = Graphics.FromImage(bit)) {
                IntPtr _srchdc = _srcDC.GetHdc();
                // The whole bitmap is copied unscaled with its top-left at (x, y); pixels outside
                // g's clip are dropped by GDI.
                BitBlt(_destDC, x, y, bit.Width, bit.Height, _srchdc, 0, 0, ROP_SrcCopy);
                _srcDC.ReleaseHdc();
            }
            g.ReleaseHdc();
            return true;
        }
        #endregion
        #region 调试输出
        //打开浏览器
        public static void OpenUrl(string url) {
            // Process.Start with a URL relies on the shell's default handler for its scheme.
            try {
                Process.Start(url);
            } catch (Exception ex) {
                // The first exception is dropped; only this second attempt can throw out of the
                // method. Mono's shell-execute of a URL gives up before it tries xdg-open, the
                // desktop's opener there, so that is started by name.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start("xdg-open", "\"" + url + "\"");
                else
                    Process.Start("IExplore.exe", url);
            }
        }
        //调试输出
        public static void DebugOut(string str) {
            // DateTime.Now.ToString() uses the current culture, so the timestamp's layout varies
            // with machine settings.
            DebugForm.OutDebug(DateTime.Now.ToString() + ":" + str);
        }
        //打印机名字
        public static List<string> GetPrintName() {
            List<string> list = new List<string>();
            // Names come from the system's printer list in the order it reports them; an empty
            // list means no printers are installed.
            foreach (string a in PrinterSettings.InstalledPrinters) {
                list.Add(a);
            }
            return list;
        }
        //默认打印机
        public static string GetPrintNameDef() {
            // A new PrintDocument's settings start on the system default printer, so this is that
            // printer's name.
            return new PrintDocument().PrinterSettings.PrinterName;
        }
        #endregion

        #region 操作文件
        //删除文件、文件夹到回收站
        public static void DeleteFileToTrash(string path) {
            // A path that is neither a file nor a folder is ignored without error; a file is
            // checked first.
            if (File.Exists(path)) {
                // Only error dialogs are shown; progress and confirmation dialogs are suppressed.
                FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            } else if (Directory.Exists(path)) {
                FileSystem.DeleteDirectory(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
        }
        //计算form位置到屏幕中央
        public static void SetFormToCen(Form form) {
            if (form == null) {
                return;
            }
            // Working area of the screen holding the form, without the taskbar: area
            // (0,0,1920,1040) and form 800×600 give (960−400, 520−300) = (560, 220).
            Rectangle area = Screen.GetWorkingArea(form);
            form.Location = new Point(area.X + (int)(area.Width * 0.5 - form.Width * 0.5), area.Y + (int)(area.Height * 0.5 - form.Height * 0.5));
        }
        //打开文件夹
        public static void OpenFileBrow(string file) {
            // A path that exists as neither file nor folder is cut back one level with GetDir,
            // e.g. C:\a\missing.txt becomes C:\a; only one level is tried.
            if (!File.Exists(file) && !Directory.Exists(file)) {
                file = GetDir(file);
            }
            if (Directory.Exists(file)) {
                // Under Mono a folder does not open by itself (there is no shell): Explorer is started
                // with it, as it is to show a file.
                if (Type.GetType("Mono.Runtime") != null) {
                    Process.Start("explorer.exe", "\"" + file + "\"");
                } else {
                    Process.Start(file);
                }
            } else if (File.Exists(file)) {
                // For a file, explorer.exe opens its folder with the file highlighted through the
                // /select switch.
                Process ex = new Process();
                ex.StartInfo.FileName = "explorer.exe";
                ex.StartInfo.Arguments = "/select,\"" + file + "\"";
                ex.Start();
            }
        }
        //打开cmd
        public static void OpenCmd(string cmd, string par = "") {
            try {
                Process.Start(cmd, par);
            } catch (Exception ex) {
                // Any failure, not only a missing file, gives this same message and is not
                // rethrown.
                MessageBox.Show("找不到文件：" + cmd + "  " + par);
            }
        }

        //拷贝文件夹
        public static void CopyFolder(string direcSource, string direcTarget) {
            // Files are copied before subfolders, overwriting same-named files in the target;
            // target files absent from the source remain. A missing source throws from GetFiles
            // after the target folder has been created.
            if (!Directory.Exists(direcTarget))
                Directory.CreateDirectory(direcTarget);
            DirectoryInfo Folder = new DirectoryInfo(direcSource);
            FileInfo[] Files = Folder.GetFiles();
            for (int counter = 0; counter < Files.Length; counter++) {
                FileInfo NowFile = Files[counter];
                NowFile.CopyTo(System.IO.Path.Combine(direcTarget, NowFile.Name), true);
            }
            DirectoryInfo[] Folder2 = Folder.GetDirectories();
            for (int counter2 = 0; counter2 < Folder2.Length; counter2++) {
                DirectoryInfo NowFolder = Folder2[counter2];
                // Recursion depth follows the depth of the source tree.
                CopyFolder(System.IO.Path.Combine(direcSource, NowFolder.Name), System.IO.Path.Combine(direcTarget, NowFolder.Name));
            }
        }
        #endregion
        #region 对话框

        //显示是否选择的对话框
        public static bool ShowBox(string text, string title = "提示：") {
            // Returns true only for Yes.
            if (MessageBox.Show(text, title, MessageBoxButtons.YesNo) == DialogResult.Yes) {
                return true;
            } else {
                return false;
            }
        }
        //显示是否选择的对话框
        public static bool ShowBox_确定取消(string text, string title = "提示：") {
            // Cancel, Esc and closing the box all give false.
            if (MessageBox.Show(text, title, MessageBoxButtons.OKCancel) == DialogResult.OK) {
                return true;
            } else {
                return false;
            }
        }

        //选文件，多文件多结果
        public static string[] OpenFileDialog(string tile, string kzm) {
            // Multiselect is on, so the array can hold several paths; Cancel gives null.
            return OpenFileDialog(tile, kzm, true);


        }
        //打开文件夹
        public static string OpenDirectory(string title = "", string defPath = "") {
            FolderBrowserDialog fbox = null;
            fbox = new FolderBrowserDialog();
            fbox.Description = title;
            // Cancel gives an empty string rather than null.
            if (fbox.ShowDialog() == DialogResult.OK) {
                return fbox.SelectedPath;
            }
            return "";
        }
        //打开文件夹
        public static bool OpenDirectory(TextBox tbox) {
            FolderBrowserDialog fbox = null;
            if (fbox == null) {
                fbox = new FolderBrowserDialog();
            }
            // tbox is written only on OK; the result tells the caller whether it changed.
            if (fbox.ShowDialog() == DialogResult.OK) {
                tbox.Text = fbox.SelectedPath;
                return true;
            }
            return false;
        }
        //选文件，1文件结果
        public static string OpenFileDialogOne(string tile, string kzm) {
            // The dialog is single-select, so on OK FileNames holds one path; null from Cancel
            // becomes an empty string.
            string[] str = OpenFileDialog(tile, kzm, false);
            if (str != null) {
                return str[0];
            } else {
                return "";
            }

        }
        //选文件
        public static string[] OpenFileDialog(string tile, string kzm, bool isSel) {
            // A new dialog is built each time, keeping only the previous InitialDirectory, so
            // settings from an earlier call do not carry over.
            string path = OFBox.InitialDirectory;
            OFBox = new OpenFileDialog();
            OFBox.InitialDirectory = path;
            OFBox.ValidateNames = true;
            OFBox.Multiselect = isSel;
            OFBox.Title = tile;
            // kzm is a Filter string of description|pattern pairs such as "Text|*.txt"; the setter
            // throws ArgumentException on a malformed one.
            OFBox.Filter = kzm;
            OFBox.CheckFileExists = true;
            OFBox.CheckPathExists = true;
            // Only Cancel returns null; any other result returns FileNames.
            if (OFBox.ShowDialog() == DialogResult.Cancel) {
                return null;
            }
            return OFBox.FileNames;
        }
        //选文件存储目录
        public static string SaveFileDialog(string tile, string kzm, string defName = "", string initDir = "") {
            // The default folder is OFBox's InitialDirectory unless initDir is non-empty.
            string path = OFBox.InitialDirectory;
            if (initDir != "") {
                path = initDir;
            }
            SFBox = new SaveFileDialog();
            SFBox.InitialDirectory = path;
            SFBox.AddExtension = true;
            // A kzm without a dot is wrapped into a two-entry filter: "txt" becomes
            // "文件txt|*txt|所有文件|*.*". A string containing a dot is used as given.
            if (!kzm.Contains(".")) {
                kzm = string.Format("文件{0}|*{0}|所有文件|*.*", kzm);
            }
            SFBox.Filter = kzm;
            SFBox.Title = tile;
            SFBox.FileName = defName;
            // Cancel gives an empty string.
            if (SFBox.ShowDialog() == DialogResult.OK) {
                return SFBox.FileName;
            }
            return "";
        }
        //获取文件大小
        public static long GetFileSize(string FilePath) {
            // FileInfo.Length throws FileNotFoundException when the path is missing or is a
            // folder.
            FileInfo fi = new FileInfo(FilePath);
            return fi.Length;
        }
        //获取文件大小文本
        public static string GetFileSizeM(string FilePath) {
            double size;
            double resul;
            size = GetFileSize(FilePath);
            // Megabytes above 1 print with two decimals in the current culture: 3,145,728 bytes
            // gives 3.00MB. Otherwise the size prints in kilobytes: 524,288 gives 512.00KB, and
            // exactly 1,048,576 gives 1024.00KB.
            resul = size / 1024 / 1024;
            if (resul > 1) {
                return string.Format("{0:F}MB", resul);
            }
            resul = size / 1024;
            return string.Format("{0:F}KB", resul);
        }
        #endregion
        #region 其他

        //判断是否在vs设计模式
        public static bool IsInDesignMode() {
            try {
                // True means the host process is devenv.exe, as when a form is loaded into the
                // designer; the comparison ignores case.
                return Application.ExecutablePath.ToUpper(System.Globalization.CultureInfo.InvariantCulture).EndsWith("devenv.exe", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception ex) {
                // Any failure to read the executable path counts as not in design mode.
                return false;
            }
        }

        /// <summary>
        /// Filled on the first read of RunPath. GetDir strips trailing separators, so the folder
        /// has none.
        /// </summary>
        private static string RunPathinsatence = null;
        public static string RunPath {//获取正在运行的exe目录
            get {
                if (RunPathinsatence == null) {
                    RunPathinsatence = GetDir(Application.ExecutablePath);
                }
                return RunPathinsatence;
            }
        }

        //获取正在运行dll的路径
        public static string RunPath_File() {
            // testClass lives in this assembly, so this is the path of the assembly holding
            // OSEnvironment, not necessarily of the exe.
            return RunPath_File(new testClass());
        }
        /// <summary>
        /// 版本合法性检查：本机没有有效的注册授权（加密锁或授权文件 machine.lic）时，此版本非法，抛出异常
        /// </summary>
        public static void VersionIllegalityTest() {
            // ok stays false on any exception during the lookup, so every failure, including a
            // missing licence, ends in the same thrown exception.
            bool ok = false;
            try {
                // A licence counts only when it names this machine (or the key's serial number), as Authorize.IsReg checks.
                PublicLib.Reg.Authorize au = CalbeVio.UserReg.GetRegAuthorize();
                // The key's serial number is used only when isGO is set and SN is non-empty;
                // otherwise a code computed for this machine is used.
                string code = CalbeVio.UserReg.isGO && CalbeVio.UserReg.SN != "" ? CalbeVio.UserReg.SN : new PublicLib.Reg.MachineCode().GetCode();
                // Requires non-empty bsm and machineCode, and exact, case-sensitive equality
                // between machineCode and that code.
                ok = au != null && !string.IsNullOrEmpty(au.bsm) && !string.IsNullOrEmpty(au.machineCode) && au.machineCode == code;
            } catch (Exception) { }
            if (!ok) throw new Exception("版本非法：未找到有效的注册授权");
        }
        //获取正在运行dll的目录
        public static string RunPath_Dir() {
            return GetDir(RunPath_File(new testClass()));
        }
        //获取正在运行dll或exe的路径
        public static string RunPath_File(object obj) {
            // Location is the file the object's type was loaded from; it is empty for an assembly
            // loaded from a byte array.
            return obj.GetType().Assembly.Location;
        }
        /// <summary>
        /// Used only as an instance whose type marks this assembly for RunPath_File.
        /// </summary>
        public class testClass {
            public testClass() {
            }

        }
        //返回是否为磁盘根目录
        public static bool 是否为磁盘根目录(string dir) {
            // Slashes become backslashes, and the path counts as a root when it has at most one
            // segment after one trailing separator is ignored. "C:/" gives ["C:", ""] and then 1,
            // so true; "C:\a" gives 2, so false. Any single segment such as "abc" also gives true.
            dir = dir.Replace("/", @"\");
            while (true) {
                var t = dir.Split('\\');
                int a = t.Length;
                if (t[t.Length - 1] == "") {
                    a--;
                }
                if (a > 1) {
                    return false;
                }
                break;
            }
            return true;
        }
        //返回安全的文件名
        public static string z防文件路径特殊字符(string file) {
            // Slashes become backslashes rather than being removed, so folder levels survive; only
            // : ? * " > < | are stripped. "a/b:c?.txt" gives "a\bc.txt".
            file = file.Replace('/', '\\');
            file = file.Replace("/", @"\");
            file = file.Replace(":", "");
            file = file.Replace("?", "");
            file = file.Replace("*", "");
            file = file.Replace("\"", "");
            file = file.Replace(">", "");
            file = file.Replace("<", "");
            file = file.Replace("|", "");

            return file;
        }
        //尝试建一个文件夹，不成功返回否
        public static bool CreateDirectory(string directory) {
            // An existing folder counts as success; any creation failure yields false, and the
            // exception is discarded.
            if (Directory.Exists(directory)) {
                return true;
            } else {
                try {
                    Directory.CreateDirectory(directory);
                    return true;
                } catch (System.Exception e) {
                    return false;
                }
            }
        }
        /// <summary>
        /// Sequential layout mirrors the Win32 MSG record so PeekMessage can fill it; field order
        /// and types must not change.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct Message {
            public IntPtr hWnd;
            public uint msg;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            /// <summary>
            /// System.Drawing.Point is two ints, matching the native POINT at the end of MSG.
            /// </summary>
            public System.Drawing.Point CursorPosition;
        }

        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern bool PeekMessage(out Message msg, IntPtr hWnd, uint messageFilterMin, uint messageFilterMax, uint flags);

        public static bool IsAppStillIdle {
            get {
                OSEnvironment.Message msg;
                // Flags 0 leaves any message in the queue. A zero hWnd and a 0..0 filter match
                // every message for this thread, so true means the queue is empty.
                return !PeekMessage(out msg, System.IntPtr.Zero, 0, 0, 0);
            }
        }
        #region 以下使用*-文件目录操作
        //获取上一个目录
        public static string GetDir(string Path) {
            // Cuts at the last slash or backslash, then strips further separators before it.
            // "C:\a\\b.txt" gives "C:\a", and "C:\x" gives "C:". A path with no separator leaves a
            // at 0 and gives an empty string.
            int a = 0;
            for (int i = Path.Length - 1; i >= 0; i--) {
                if (Path[i] == '\\' || Path[i] == '/') {
                    a = i;
                    break;
                }
            }
            string DirPath = Path.Substring(0, a);
            int c = DirPath.Length - 1;
            while (c >= 0) {
                if (DirPath[c] != '\\' && DirPath[c] != '/')
                    return DirPath.Substring(0, c + 1);
                else
                    c--;
            }
            return "";
        }
        //获取目录的名字
        public static string GetDirName(string Path) {
            // Returns the text after the last separator: "C:\a\b.txt" gives "b.txt". A path ending
            // in a separator gives an empty string, and a path without one is returned whole.
            if (Path == null || Path == "") {
                return "";
            }
            if (!Path.Contains('\\') && !Path.Contains('/')) {
                return Path;
            }
            int a = Path.Length;
            for (int b = Path.Length - 1; b >= 0; b--) {
                if (Path[b] == '\\' || Path[b] == '/') {
                    a = b;
                    break;
                }
            }
            return Path.Substring(a + 1, Path.Length - a - 1);
        }
        //获取名字不包括扩展名
        public static string GetDirNameNoKZM(string Path) {
            // No null check here: a null Path throws on its Length.
            int a = Path.Length;
            for (int b = Path.Length - 1; b >= 0; b--) {
                if (Path[b] == '\\' || Path[b] == '/') {
                    a = b;
                    break;
                }
            }
            // With no separator found, a becomes −1 so the whole string is the name.
            if (a == Path.Length) {
                a = -1;
            }
            string name = Path.Substring(a + 1, Path.Length - a - 1);
            string kzm = GetExtension(Path);
            if (!name.Contains('.')) {
                return name;
            }
            // Drops the extension GetExtension found, plus its dot: "a\b.tar.gz" gives name
            // "b.tar.gz" and kzm "gz", so 8−2−1 = 5 yields "b.tar".
            return name.Substring(0, name.Length - kzm.Length - 1);
        }
        //获取扩展名
        public static string GetExtension(string Path) {
            // Only the last dot of the final segment counts, and the result has no dot.
            // "C:\v1.0\readme" gives an empty string, "x.tar.gz" gives "gz", and "file." gives an
            // empty string.
            if (Path == null) { return ""; }
            if (Path.Trim() == "") { return ""; }
            Path = GetDirName(Path);
            int a = Path.Length;
            bool b = false;
            for (int i = Path.Length - 1; i >= 0; i--) {
                if (Path[i] == '.') {
                    a = i;
                    b = true;
                    break;
                }
            }
            if (!b) {
                return "";
            }
            return Path.Substring(a + 1, Path.Length - a - 1);
        }
        /// <summary>
        /// 获取扩展名(没有句号)，同 GetExtension
        /// </summary>
        public static string GetKZM(string Path) {
            return GetExtension(Path);
        }
        //获取文件夹文件目录
        public static FileDat[] GetDirectorys(string path, SortType sort = SortType.NameSort) {
            System.IO.DirectoryInfo[] _DirectoryInfo = { };
            // A missing folder gives an empty array rather than an exception.
            if (!Directory.Exists(path)) {
                return new FileDat[0];
            }
            DirectoryInfo _aDicet = new DirectoryInfo(path);
            _DirectoryInfo = _aDicet.GetDirectories();
            // NameSort and TimeSrot each pick a comparer; any other SortType keeps the order
            // GetDirectories returned.
            if (sort == SortType.NameSort) {
                Array.Sort(_DirectoryInfo, new MyDateSorterNamemm());
            }
            if (sort == SortType.TimeSrot) {
                Array.Sort(_DirectoryInfo, new MyDateSorterTimemm());
            }
            FileDat[] fileDats = new FileDat[_DirectoryInfo.Length];
            for (int pc = 0; pc < _DirectoryInfo.Length; pc++) {
                // Each entry keeps the parent path exactly as passed in, next to the full path
                // from DirectoryInfo.
                fileDats[pc] = new FileDat(_DirectoryInfo[pc].Name, path, _DirectoryInfo[pc].FullName);
            }
            return fileDats;
        }
        //判断文件夹是否为空
        public static bool GetDirectIsVoid(string dir) {
            // A missing folder also counts as empty, because both listings return empty arrays for
            // it.
            int dd = GetDirectorys(dir, SortType.NameSort).Length;
            int ff = GetFiles(dir, "", SortType.NameSort).Length;
            if (dd + ff == 0) {
                return true;
            } else {
                return false;
            }

        }


        //此目录下的文件
        public static FileDat[] GetFiles(string path, string kzm, SortType sort) {
            System.IO.FileInfo[] _FileInfos = { };
            List<FileDat> _FileInfosOne;
            string[] lkzm;
            if (!Directory.Exists(path)) {
                return new FileDat[0];
            }
            DirectoryInfo _aDicet = new DirectoryInfo(path);
            _FileInfos = _aDicet.GetFiles();
            if (sort == SortType.NameSort) {
                Array.Sort(_FileInfos, new MyDateSorterName());
            } else if (sort == SortType.TimeSrot) {
                Array.Sort(_FileInfos, new MyDateSorterTime());
            }
            _FileInfosOne = new List<FileDat>();
            // kzm is a comma-separated list matched case-insensitively against
            // FileDat.GetExtension. Spaces around commas stay part of an entry.
            lkzm = kzm.Split(',');
            for (int i = 0; i < _FileInfos.Length; i++) {
                FileDat fileDat = new FileDat(_FileInfos[i].Name, path, _FileInfos[i].FullName);
                // An empty kzm keeps every file.
                if (kzm == "") {
                    _FileInfosOne.Add(new FileDat(_FileInfos[i].Name, path, _FileInfos[i].FullName));
                    continue;
                }
                if (IsArray(lkzm, fileDat.GetExtension())) {
                    _FileInfosOne.Add(new FileDat(_FileInfos[i].Name, path, _FileInfos[i].FullName));
                }
            }
            return _FileInfosOne.ToArray();
        }
        private static bool IsArray(string[] a, string b) {
            string[] te = a;
            for (int i = 0; i < te.Length; i++) {
                // Both sides are upper-cased with the current culture before comparing.
                if (te[i].ToUpper() == b.ToUpper()) {
                    return true;
                }
            }
            return false;
        }
        //返回文件大小
        public static string ReturnFileSize(int size) {
            string z;
            double resul;
            // Thresholds at 1024, 1048576 and 1073741824 pick the unit and round to two places:
            // 1536 gives 1.5KB, and 5,000,000 gives 4.77MB. Values below 1024, including
            // negatives, print as the raw number followed by KB.
            if (size == 0) {
                z = size.ToString() + "KB";
            } else {
                if (size < 1024) {
                    z = size.ToString() + "KB";
                } else {
                    if (size < 1048576) {
                        resul = Math.Round(Convert.ToDouble(size / 1024d), 2);
                        z = resul.ToString() + "KB";
                    } else {
                        if (size < 1073741824) {
                            resul = Math.Round(Convert.ToDouble(size / 1048576d), 2);
                            z = resul.ToString() + "MB";
                        } else {
                            resul = Math.Round(Convert.ToDouble(size / 1073741824d), 2);
                            z = resul.ToString() + "GB";
                        }
                    }
                }
            }
            return z;
        }
        #endregion
        #endregion
    }
}
