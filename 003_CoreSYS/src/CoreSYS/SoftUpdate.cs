/*
 * Checks a server manifest for changed files, stages them under the update folder and hands off to
 * an updater, steered by flags persisted in UpTimeLog. The constructor reads those flags. After a
 * finished update it clears them and shows a message form. When an update is fully staged it
 * launches a copied updater. Otherwise, on a new day or when an update is pending or forced, it
 * starts a background thread. That thread runs UpdateCheck, which creates the shared HttpClient
 * and fills dowUpXML, and then DowFile, which fetches each listed file and calls UpdateCheck
 * again.
 */
using System;
using System.Collections.Generic;
using CoreNet;
using System.Windows.Forms;

namespace CoreSYS
{
    class SoftUpdate
    {
        public string url;

        public SoftUpdate(string url, Product pro, string dirName, OS.voidFun fun = null,bool isQZ = false )
        {
            this.url = url;
            ut = UpTimeLog.Read();

            // isUpdateOKOK is tested first so post-update cleanup takes priority over launching a
            // staged update; the flags are cleared and saved before the folder is deleted, and
            // delete errors are swallowed so the form still shows.
            if (ut.isUpdateOKOK)
            {
                ut.isUpdateOKOK = false;
                ut.isUpdateOK = false;
                ut.isUpdate = false;
                ut.time = new Time(DateTime.Now);
                ut.Save();
                try
                {
                    System.IO.Directory.Delete(OSEnvironment.RunPath_Dir() + "/update",true);
                }
                catch (Exception)
                {
                
                }
                UpSoft.UpdateFormMsg fom = new UpSoft.UpdateFormMsg(dirName);
                fom.Show();
                return;
            }
            else if (ut.isUpdateOK)
            {
                string file = OSEnvironment.RunPath_Dir() + "/update/update.exe";
                // The updater runs from a copy outside the update folder and gets the quoted
                // executable name and product path as its two arguments.
                string pp = OSEnvironment.RunPath_Dir() + "/tempUpdate.exe";
                System.IO.File.Copy(file,pp , true);
                OSEnvironment.OpenCmd(pp,string.Format("\"{0}\" \"{1}\"", pro.TitleText + ".exe", pro.path));
                // Without a callback the process exits with code 1; otherwise the callback runs
                // instead.
                if(fun==null)Environment.Exit(1);
                else fun();
                return;
            }

            // Checks run at most once per calendar day unless an update is pending or isQZ forces
            // one.
            if (ut.time.timeTextDay() != new Time(DateTime.Now).timeTextDay() || ut.isUpdate || isQZ)
            {
                StratDowFile();
            }

        }
        private UpTimeLog ut;
        private HttpClient hc;
        void StratDowFile()
        {
            OS.isUpdate = true;
            System.Threading.Thread th = new System.Threading.Thread(ThreadRun);
            th.IsBackground = true;
            th.Start();
        }
        void ThreadRun()
        {
            var up = UpdateCheck();
            if (up)
            {
                DowFile();
            }
        }
        private UpServer.UpXML dowUpXML;
        /// <summary>
        /// Rejects relative paths that resolve outside dir: C:\app\ with ..\x.dll resolves to
        /// C:\x.dll, which lacks the C:\app\ prefix, so the result is false; empty input or any
        /// path error also gives false.
        /// </summary>
        private static bool IsInsideDir(string dir, string relative)
        {
            if (string.IsNullOrEmpty(relative)) return false;
            try
            {
                var root = System.IO.Path.GetFullPath(dir).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
                var full = System.IO.Path.GetFullPath(dir + relative);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// True when the file is missing or its MD5 differs from the manifest value, meaning it
        /// still needs replacing.
        /// </summary>
        bool isUpFile(string md5text,string file )
        {
            if (!System.IO.File.Exists(file))
            {
                return true;
            }
            if (BaseLib.md5.md5_hash(file) != md5text)
            {
                return true;
            }
            return false;
        }
        public bool UpdateCheck()
        {
            hc = new HttpClient();
            var str = hc.Get_txt(url,true);
            UpServer.UpXML ntv = XmlIO<UpServer.UpXML>.XmlToObjText(str);

            if (ntv.upList == null) { return false; }
            ut.time = new Time(System.DateTime.Now);
            ut.Save();

            UpServer.UpXML up = new UpServer.UpXML();
            up.upList = new List<UpServer.UpStruct>();
            var bas = OSEnvironment.RunPath_Dir() + "\\";

            foreach (var item in ntv.upList)
            {
                // An entry is kept only if its path stays inside both the install folder and the
                // staging folder.
                if (!IsInsideDir(bas, item.FilePath) || !IsInsideDir(OSEnvironment.RunPath_Dir() + "/update/", item.FilePath))
                {
                    continue;
                }
                var path = bas + item.FilePath;
                if (isUpFile(item.FileMd5, path))
                {
                    up.upList.Add(item);
                }
            }

            if (up.upList.Count == 0)
            {
                return false;
            }

            ut.isUpdate = true;
            ut.Save();

            dowUpXML = new UpServer.UpXML();
            dowUpXML.upList = new List<UpServer.UpStruct>();
            var upurl = OSEnvironment.RunPath_Dir() + "/update/";

            // Second pass: of the outdated files, only those whose staged copy is missing or stale
            // are queued for download.
            foreach (var item in up.upList)
            {
                var path = upurl + item.FilePath;

                if (isUpFile(item.FileMd5, path))
                {
                    dowUpXML.upList.Add(item);
                }
            }

            if (dowUpXML.upList.Count != 0)
            {
                return true;
            }

            // Every outdated file is already staged with a matching hash, so the next construction
            // launches the updater.
            ut.isUpdateOK = true;
            ut.Save();
            MessageBox.Show("v");
            return false;
        }
        public void DowFile()
        {
            var update = OSEnvironment.RunPath_Dir() + "/update/";
            int p = 0;
            foreach (var item in dowUpXML.upList)
            {
                var file = item.FilePath.Replace(@"\", "/");
                OS.UpdateMsg = string.Format("正在下载更新文件  共{0}个文件", dowUpXML.upList.Count - p);
                var url = this.url.Substring(0, this.url.Length - 4) + "/" + file;
                var nameurl = update + item.FilePath;

                int tries = 0;
                while (true)
                {
                    // Each file gets up to three attempts two seconds apart; after a third failure
                    // the method returns without the final UpdateCheck.
                    if (++tries > 3) return;
                    if (tries > 1) System.Threading.Thread.Sleep(2000);
                    OSEnvironment.DebugOut("文件不存在" + nameurl);
                    if (!hc.Get_File(url, nameurl))
                    {
                        continue;
                    }
                    p++;
                    if (!isUpFile(item.FileMd5, nameurl))
                    {
                        break;
                    }
                }
            }
            // This re-check sets isUpdateOK once all staged copies match.
            UpdateCheck();
        }
    }
}
