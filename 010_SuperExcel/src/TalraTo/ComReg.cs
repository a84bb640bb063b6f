/*
 * Checks and performs COM registration. IsRegistered looks for a class id under
 * HKEY_CLASSES_ROOT\CLSID; Register and UnRegister run regsvr32 silently, wait for it, and count
 * exit code 0 as success. InitOCX registers a file only when its class id is missing, and RegOCX
 * applies that to one fixed id.
 */
namespace TalraTo
{
    using Microsoft.Win32;
    using System.Diagnostics;

    public static class ComReg
    {
        public static bool IsRegistered(string clsid)
        {
            Debug.Assert(!string.IsNullOrEmpty(clsid), "参数不能空.");
            // The id is appended as is, so it must include its braces, as in RegOCX.
            if (Registry.ClassesRoot.OpenSubKey(string.Format("CLSID\\{0}", clsid)) == null)
            {
                return false;
            }
            return true;
        }

        public static bool Register(string file)
        {
            Debug.Assert(!string.IsNullOrEmpty(file), "参数不能空.");
            // Quoting keeps a path with spaces as one argument; /s suppresses regsvr32's message
            // boxes.
            string str = "\"" + file + "\"";
            Process process = Process.Start("regsvr32.exe", str + " /s");
            if (process == null)
            {
                return false;
            }
            process.WaitForExit();
            if (!process.HasExited || (process.ExitCode != 0))
            {
                return false;
            }
            return true;
        }

        public static bool UnRegister(string file)
        {
            Debug.Assert(!string.IsNullOrEmpty(file), "参数不能空.");
            string str = "\"" + file + "\"";
            Process process = Process.Start("regsvr32.exe", str + " /s /u");
            if (process == null)
            {
                return false;
            }
            process.WaitForExit();
            if (!process.HasExited || (process.ExitCode != 0))
            {
                return false;
            }
            return true;
        }

        public static bool InitOCX(string file, string id)
        {
            if (!IsRegistered(id))
            {
                // The result of Register is not checked; true only means registration was
                // attempted.
                Register(file);
                return true;
            }
            return false;
        }

        public static bool RegOCX(string file)
        {
            return InitOCX(file, "{2317507E-EB25-44DB-B7A6-5E6CB6E70EA3}");
        }
    }
}
