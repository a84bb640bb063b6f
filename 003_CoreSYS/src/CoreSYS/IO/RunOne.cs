/*
 * Detects a second copy of the application through a named mutex whose name is the product name.
 * It also has helpers that find another process started from the same executable and bring its
 * main window to the front. IsRun keeps the mutex it creates in a static field, so this process
 * holds it as long as that field refers to it.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace CoreSYS.IO
{
    public class RunOne
    {
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        private static int SW_SHOWNOMAL = 1;
        /// <summary>
        /// Holds the mutex this process created, so the object stays referenced for the life of the
        /// process.
        /// </summary>
        private static Mutex own;

        public static bool IsRun()
        {
            bool createNew;
            // The process that made the mutex keeps it, and is not "another instance" to itself.
            if (own != null) return false;
            string mutexName = Application.ProductName;
            // Asks for initial ownership; createNew comes back false when a mutex with this name
            // already exists, and IsRun then returns true.
            Mutex m = new Mutex(true, mutexName, out createNew);
            if (createNew) own = m;

            return !createNew;
        }


        private static void HandleRunningInstance(Process instance)
        {
            // The value 1 is the Win32 show-normal command, which restores a minimized window
            // before it is brought to the foreground.
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNOMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }

        private static Process RuningInstance()
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (currentProcess != null)
            {
                Process[] instances = Process.GetProcessesByName(currentProcess.ProcessName);
                foreach (Process process in instances)
                {
                    if (process.Id != currentProcess.Id)
                    {
                        // Matches on the full executable path, so a same-named process started
                        // from another folder is not returned; backslashes replace slashes before
                        // the exact string comparison.
                        if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                        {
                            return process;
                        }
                    }
                }
                return null;
            }
            else
            {
                return null;
            }
        }
    }
}
