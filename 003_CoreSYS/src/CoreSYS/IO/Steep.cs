using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace CoreSYS
{
    public static class Steep
    {
      
        // Steep.dll, the maker's native helper, cannot be had under Mono: the entry points the program
        // starts through (Hd_P, the tip window, the window bounds, the hardware code) are written
        // here in C#; the others stay native.
        public static void Hd_P(CallBack x)
        {
            callBack = x;
        }
        static CallBack callBack;
        static Form tip;
        static Label tipText;
        static Timer tipTimer;

        /// <summary>
        /// 提示窗：去掉标签的文字显示3秒，点击时把文字交给 abc
        /// </summary>
        static void ShowTip(string html, Point at)
        {
            string text = System.Text.RegularExpressions.Regex.Replace(html ?? "", "<br\\s*/?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]+>", "");
            if (tip == null || tip.IsDisposed)
            {
                tip = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.Manual,
                                 AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = Color.FromArgb(255, 255, 225) };
                tipText = new Label { AutoSize = true, Padding = new Padding(6), MaximumSize = new Size(400, 0) };
                tip.Controls.Add(tipText);
                tipTimer = new Timer { Interval = 3000 };
                tipTimer.Tick += (a, b) => { tipTimer.Stop(); tip.Hide(); };
                tipText.Click += (a, b) =>
                {
                    tip.Hide();
                    IntPtr c = Marshal.StringToHGlobalAnsi(tipText.Text);
                    if (callBack != null) callBack(c);
                    Marshal.FreeHGlobal(c);
                };
            }
            tipTimer.Stop();
            if (text.Trim() == "")
            {
                tip.Hide();
                return;
            }
            tipText.Text = text;
            tip.Location = at;
            tip.Show();
            tipTimer.Start();
        }
        /// <summary>
        /// 人民币大写-注意：该接口仅返回C字符串指针
        /// </summary>
        /// <param name="num"></param>
        /// <param name="isFan">是否按“人民币：壹、贰、叁”方式输出</param>
        /// <returns></returns>
        [DllImport("Steep.dll",EntryPoint = "RMBDX")]
        public static extern IntPtr RMBDX(IntPtr num, bool isFan);
        /// <summary>
        /// 图片显示到窗体hwnd上
        /// </summary>
        /// <param name="Html"></param>
        private static void ShowMouse(IntPtr Html)
        {
            ShowTip(P_to_S(Html), Control.MousePosition);
        }
        /// <summary>
        /// 图片显示到指定位置
        /// </summary>
        /// <param name="Html"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        private static void ShowXY(IntPtr Html, IntPtr X, IntPtr Y)
        {
            ShowTip(P_to_S(Html), new Point((int)X, (int)Y));
        }
        /// <summary>
        /// 图片显示到指定窗体句柄里
        /// </summary>
        /// <param name="hd"></param>
        /// <param name="strTxt"></param>
        private static void ShowMouse_hd(IntPtr hd, IntPtr strTxt)
        {
            Control con = Control.FromHandle(hd);
            ShowTip(P_to_S(strTxt), con == null ? Control.MousePosition : con.PointToScreen(new Point(0, con.Height)));
        }
        /// <summary>
        /// 文件、网页地址打开接口
        /// </summary>
        /// <param name="Url"></param>
        [DllImport("Steep.dll",EntryPoint = "OpenFile")]
        private static extern void OpenFile(IntPtr Url);
        /// <summary>
        /// 获取32位MD5值
        /// </summary>
        /// <param name="File1">文件文件名</param>
        [DllImport("Steep.dll",EntryPoint = "GetMd")]
        private static extern IntPtr GetMd(IntPtr File1);
        /// <summary>
        /// INI 读接口
        /// </summary>
        /// <param name="File1">文件名</param>
        /// <param name="Name1">项名称</param>
        /// <param name="Name2">名称</param>
        /// <returns></returns>
        [DllImport("Steep.dll",EntryPoint = "INIRead")]
        private static extern IntPtr INIRead(IntPtr File1, IntPtr Name1, IntPtr Name2);
        /// <summary>
        /// INI 写接口
        /// </summary>
        /// <param name="File1">文件名</param>
        /// <param name="Name1">项名称</param>
        /// <param name="Name2">名称</param>
        /// <param name="TextString1">文本</param>

        [DllImport("Steep.dll",EntryPoint = "INIWrite")]
        private static extern void INIWrite(IntPtr File1, IntPtr Name1, IntPtr Name2, IntPtr TextString1);
        /// <summary>
        /// 读取硬盘ID、CPUID等值
        /// </summary>
        /// <returns></returns>
        private static IntPtr GetDisk()
        {
            // 本机的机器标识（/sys/class/dmi/id/product_uuid 或 /etc/machine-id）的散列
            foreach (string file in new[] { "/sys/class/dmi/id/product_uuid", "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                try
                {
                    string id = System.IO.File.ReadAllText(file).Trim();
                    if (id != "")
                        return (IntPtr)(int)(Fnv1aHasher.ComputeStringHash(id) & 0x7FFFFFFF);
                }
                catch (Exception)
                {
                }
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// 获取窗口句柄的矩形范围值
        /// </summary>
        /// <param name="hd"></param>
        /// <param name="x1">左上角x</param>
        /// <param name="y1">左上角y</param>
        /// <param name="x2">右下角x</param>
        /// <param name="y2">右下角y</param>
        /// <param name="x5">左下角x</param>
        /// <param name="y5">左下角y</param>
        private static void GetHnXY(IntPtr hd, ref IntPtr x1, ref IntPtr y1, ref IntPtr x2, ref IntPtr y2, ref IntPtr x5, ref IntPtr y5)
        {
            Control con = Control.FromHandle(hd);
            if (con == null)
                return;
            Rectangle r = con.RectangleToScreen(con.ClientRectangle);
            x1 = (IntPtr)r.Left;
            y1 = (IntPtr)r.Top;
            x2 = (IntPtr)r.Right;
            y2 = (IntPtr)r.Bottom;
            x5 = (IntPtr)r.Left;
            y5 = (IntPtr)r.Bottom;
        }
        /// <summary>
        /// Win32的WindowFromPoint
        /// </summary>
        /// <param name="xPoint"></param>
        /// <param name="yPoint"></param>
        /// <returns></returns>
        [DllImport("User32.dll")]
        public static extern int WindowFromPoint(int xPoint, int yPoint);




        /// <summary>
        /// C# string -> C++ char*
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static IntPtr S_to_P(string str)
        {
            // The buffer comes from the global heap and must be released with Marshal.FreeHGlobal;
            // the callers here pass it straight to native code and keep no handle to it.
            return Marshal.StringToHGlobalAnsi(str);
        }
        /// <summary>
        ///  C++ char* - C# string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string P_to_S(IntPtr str)
        {
            // Copies bytes up to the first zero byte; a zero pointer gives null.
            return Marshal.PtrToStringAnsi(str);
        }
        /// <summary>
        /// The static constructor registers abc with the native library the first time any member
        /// of Steep is touched, before events can be subscribed.
        /// </summary>
        static Steep()
        {
            // The delegate is held in a static field so it stays alive for as long as the native
            // library may call it.
            abcCallBack = abc;
            Run(abcCallBack);
        }
        static CallBack abcCallBack;
        static SteepClick steepClickHandlers;
        public static event SteepClick OnSteepClick
        {
            add
            {
                // The compare-and-swap loop retries until no other thread has changed the handler
                // list between the read and the write, so concurrent subscriptions are never lost.
                SteepClick found, expected, combined;
                do
                {
                    expected = steepClickHandlers;
                    combined = (SteepClick)Delegate.Combine(expected, value);
                    found = System.Threading.Interlocked.CompareExchange(ref steepClickHandlers, combined, expected);
                }
                while (found != expected);
            }
            remove
            {
                SteepClick found, expected, reduced;
                do
                {
                    expected = steepClickHandlers;
                    reduced = (SteepClick)Delegate.Remove(expected, value);
                    found = System.Threading.Interlocked.CompareExchange(ref steepClickHandlers, reduced, expected);
                }
                while (found != expected);
            }
        }

        /// <summary>
        /// Called from native code with an ANSI C string; it always returns true whether or not any
        /// handler is subscribed.
        /// </summary>
        public static bool abc(IntPtr c)
        {
            string d = Marshal.PtrToStringAnsi(c);
            // Reading the field once per use is not atomic against removal; a handler removed
            // between the check and the call can still be invoked.
            if (steepClickHandlers != null)
            {
                steepClickHandlers(d);
            }
            return true;
        }

        /// <summary>
        /// 人民币大写（只支持正整数数字）。
        /// </summary>
        /// <param name="num"></param>
        /// <param name="isCn"></param>
        /// <returns></returns>
        public static string ToRMB(double num, bool isCn = false)
        {
            // The number is formatted with the current culture, so a decimal separator or exponent
            // form reaches the native converter as written, for example 1E+20 for very large
            // values.
            return P_to_S(RMBDX(S_to_P(num.ToString()), isCn));
            
        }

        public static void Run(CallBack myCallBack)
        {
            Hd_P(myCallBack);
        }

       
        /// <summary>
        /// 图片显示到窗体hwnd上
        /// </summary>
        /// <param name="Html"></param>
        public static void SteepShow(string Html)
        {
            IntPtr ss = Marshal.StringToHGlobalAnsi(Html);
            ShowMouse(ss);

        }
        /// <summary>
        /// 图片显示到指定位置
        /// </summary>
        /// <param name="Html"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public static void SteepShowXY(string Html, int X, int Y)
        {
            IntPtr ss = S_to_P(Html);
            ShowXY(ss, (IntPtr)X, (IntPtr)Y);
        }
        public static void SteepShowhd(IntPtr hd, string Html)
        {
            IntPtr ss = S_to_P(Html);
            ShowMouse_hd(hd, ss);
        }
        public static void SteepShowhd(this Control con, string Html)
        {
            IntPtr ss = Marshal.StringToHGlobalAnsi(Html);
            ShowMouse_hd(con.Handle, ss);
        }

        /// <summary>
        /// 提示框内容：标题加正文（标题为空时只有正文）
        /// </summary>
        public static string GetHtml(string title, string text)
        {
            if (string.IsNullOrEmpty(title))
                return text;
            return "<b>" + title + "</b><br>" + text;
        }
        /// <summary>
        /// 打开文件或网页
        /// </summary>
        /// <param name="Url"></param>
        public static void Open_Url(string Url)
        {
            OpenFile(S_to_P(Url));
        }
        /// <summary>
        /// 获取32位MD5值
        /// </summary>
        /// <param name="File_text">文件文件名</param>
        /// <returns></returns>
        public static string GetMd5(string File_text)
        {
            return P_to_S(GetMd(S_to_P(File_text)));
        }
        /// <summary>
        /// INI 读
        /// </summary>
        /// <param name="File_text">文件路径</param>
        /// <param name="Name1">项名称</param>
        /// <param name="Name2">名称</param>
        /// <returns></returns>
        public static string INI_Read(string File_text, string Name1, string Name2)
        {
            return P_to_S(INIRead(S_to_P(File_text), S_to_P(Name1), S_to_P(Name2)));
        }
        /// <summary>
        /// INI 写
        /// </summary>
        /// <param name="File_text">文件路径</param>
        /// <param name="Name1">项名称</param>
        /// <param name="Name2">名称</param>
        /// <param name="TextString"></param>
        public static void INI_Write(string File_text, string Name1, string Name2, string TextString)
        {
            INIWrite(S_to_P(File_text), S_to_P(Name1), S_to_P(Name2), S_to_P(TextString));
        }
        /// <summary>
        /// 读取硬盘ID、CPUID等值
        /// </summary>
        /// <returns></returns>
        public static int GetDiskCode()
        {
            // The pointer-sized return is treated as an integer code, not a string; on 64-bit
            // processes the cast throws OverflowException if the value does not fit in 32 bits.
            return  (int)(GetDisk());
        }
        /// <summary>
        /// 获取窗口句柄的矩形范围值
        /// </summary>
        /// <param name="hn"></param>
        /// <param name="x1">左上角x</param>
        /// <param name="y1">左上角y</param>
        /// <param name="x2">右下角x</param>
        /// <param name="y2">右下角y</param>
        /// <param name="x5">左下角x</param>
        /// <param name="y5">左下角y</param>
        public static void GetHnXY_OK(IntPtr hn, ref int x1,ref int y1, ref int x2, ref int y2, ref int x5, ref int y5)
        {
            IntPtr realx1, realy1, realx2, realy2, realx5, realy5;
            // The window receives an empty display call before its bounds are read.
            SteepShowhd(hn, "");
            // The caller's values are passed in as initial contents because the native side takes
            // them by reference.
            realx1 = (IntPtr)x1;
            realy1 = (IntPtr)y1;
            realx2 = (IntPtr)x2;
            realy2 = (IntPtr)y2;
            realx5 = (IntPtr)x5;
            realy5 = (IntPtr)y5;
            GetHnXY(hn, ref realx1, ref realy1, ref realx2, ref realy2, ref realx5, ref realy5);
            x1 = (int)realx1;
            y1 = (int)realy1;
            x2 = (int)realx2;
            y2 = (int)realy2;
            x5 = (int)realx5;
            y5 = (int)realy5;
        }
        /// <summary>
        /// 获取窗口句柄的矩形范围值(数组)
        /// </summary>
        /// <param name="hwnd"></param>
        /// <returns></returns>
        public static Rectangle GetHandlRange(IntPtr hwnd)
        {
            int x1 = 0; int y1 = 0; int x2 = 0; int y2 = 0; int x5 =0; int y5 = 0;
            GetHnXY_OK(hwnd,ref  x1, ref y1,ref  x2,ref  y2,ref x5, ref y5);
            // Width and height come from the top-left and bottom-right corners only; the
            // bottom-left pair is read but not used.
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }
        public static Point GetHandlCen(IntPtr hwnd)
        {
            Rectangle p = GetHandlRange(hwnd);
            // Halves are truncated toward zero, so a 5-pixel-wide window at x = 10 gives a centre
            // x of 12.
            return new Point((int)(p.X + p.Width * 0.5), (int)(p.Y +p.Height * 0.5));
        }



        /// <summary>
        /// The native library receives this through Hd_P and passes a C string pointer back.
        /// </summary>
        public delegate bool CallBack(IntPtr a);

        public delegate void SteepClick(string s);

    }
}
