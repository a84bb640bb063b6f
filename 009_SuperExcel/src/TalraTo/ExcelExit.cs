/*
 * Kills the process whose id is stored in the static pid, which the caller must set first.
 * OpenProcess is called only as a check: a handle value above zero leads to looking up and killing
 * the process. Any exception from the lookup or kill is swallowed.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TalraTo
{
    /// <summary>
    /// 辅助函数，结束Excel 进程
    /// </summary>
    public static class ExcelExit
    {
        public const int PROCESS_ALL_ACCESS = 0x1F0FFF;
        public const int PROCESS_VM_READ = 0x0010;
        public const int PROCESS_VM_WRITE = 0x0020;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        [DllImport("kernel32.dll")]
        public static extern int OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        public static IntPtr hwnd;
        public static int pid;

        /// <summary>
        /// 使用时应该先设置Excel进程的pid
        /// </summary>
        public static void CloseExcel()
        {
            // A failed open returns zero, so no kill is attempted.
            int bb = OpenProcess(PROCESS_VM_READ | PROCESS_VM_WRITE, false, pid);
            if (bb > 0)
            {
                try
                {
                    Process p = Process.GetProcessById(pid);
                    p.Kill();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
