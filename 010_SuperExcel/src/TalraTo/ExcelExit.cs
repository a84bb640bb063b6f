/*
 * Ends a process whose id is held in the shared static pid, which must be set before CloseExcel is
 * called.
 */
namespace TalraTo
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    public static class ExcelExit
    {
        public const int PROCESS_ALL_ACCESS = 0x1f0fff;
        public const int PROCESS_VM_READ = 0x10;
        public const int PROCESS_VM_WRITE = 0x20;
        public static IntPtr hwnd;
        public static int pid;

        [DllImport("User32.dll", EntryPoint="GetWindowThreadProcessId", CharSet=CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);
        [DllImport("kernel32.dll", EntryPoint="OpenProcess")]
        public static extern int OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);
        public static void CloseExcel()
        {
            // 0x30 is PROCESS_VM_READ | PROCESS_VM_WRITE; a positive handle means the process
            // could be opened, so Kill is tried only then, and any failure from it is ignored.
            if (OpenProcess(0x30, false, pid) > 0)
            {
                try
                {
                    Process.GetProcessById(pid).Kill();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
