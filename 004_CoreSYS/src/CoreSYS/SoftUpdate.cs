/*
 * Checks a remote list for changed files, downloads them into a staging folder, and then hands off
 * to an external updater on a later start. Persisted flags in UpTimeLog carry the process across
 * runs. A check finds files that differ from masgzero and sets isUpdate. Once every file is staged
 * in freeway, the user confirms and isUpdateOK is set. The next start launches Up.exe, and the
 * start after isUpdateOKOK is set clears the flags and deletes freeway. Checks run on a background
 * thread, and downloads reuse the HttpClient and file list stored by the last check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using UpServer;
using CoreNet;
using System.Threading;
using BaseLib;


namespace CoreSYS
{
    public class SoftUpdate
    {
        /// <summary>
        /// Called instead of exiting the process after a restart or updater launch is triggered.
        /// </summary>
        private OsHelper.voidFun fun;
        /// <summary>
        /// Receives status text from the background thread, such as progress or an error message.
        /// </summary>
        private OsHelper.fileDowFun fileDow;


        public string url;
        public UpTimeLog UpdateLog;

        /// <summary>
        /// Static, so only the first successful check in the process starts a download, even if
        /// several instances run checks.
        /// </summary>
        private static bool IsNewUpdate = false;

        private HttpClient hc;
        /// <summary>
        /// Holds the entries that still need downloading; set by UpdateCheck and read by DowFile,
        /// so UpdateCheck must run first.
        /// </summary>
        UpXML up_fileList;



        /// <summary>
        /// The constructor picks one of three paths from the saved log flags: finish a completed
        /// update, launch the updater, or start a check.
        /// </summary>
        public SoftUpdate(string url, Product pro, string dirName, OsHelper.voidFun fun = null, OsHelper.fileDowFun fileDow = null,bool isQZ=false)
        {
            this.fun = fun;
            this.fileDow = fileDow;
            this.url = url;
            UpdateLog = UpTimeLog.Read();


            // All three flags and the timestamp are reset and saved before cleanup, so a failure
            // below cannot repeat this branch.
            if (UpdateLog.isUpdateOKOK)
            {
                UpdateLog.isUpdateOKOK = false;
                UpdateLog.isUpdateOK = false;
                UpdateLog.isUpdate = false;
                UpdateLog.time = new Time(DateTime.Now);
                UpdateLog.Save();
                try
                {
                    // A missing folder or a locked file throws here; the exception is ignored so
                    // the message can still show.
                    System.IO.Directory.Delete(OSEnvironment.RunPath_Dir() + "freeway\\", true);
                }
                catch (Exception)
                {
                    
                }

                new UpSoft.UpdateFormMsg(dirName, false).Show();
               
            }
            else
            {



            if (UpdateLog.isUpdateOK)
            {
                string upPath = OSEnvironment.RunPath_Dir() + "\\new\\Up.exe";
                // Copies Up.exe into the new folder and runs it from there, so the original file
                // is not in use.
                System.IO.File.Copy(OSEnvironment.RunPath_Dir() + "\\Up.exe", upPath, true);

                // Passes the product title and this executable's path, each in quotes, so paths
                // with spaces stay single arguments.
                OSEnvironment.OpenCmd(upPath, @"-q -d """+pro.TitleText + "\" -z \"" +System.Windows.Forms.Application.ExecutablePath+"\"");

                if (fun != null)
                {
                    fun();
                    return;
                }
                else
                {
                    System.Environment.Exit(1);
                }
                return;
            }

            // Checks run only once the current time is past the stored check time, unless isQZ
            // forces one.
            if (DateTime.Now > UpdateLog.time.time || isQZ)
            {
                _upCheck();
            }
            }
        }

        /// <summary>
        /// Sets the shared OsHelper.isUpdate flag before the check thread starts; a background
        /// thread does not keep the process alive.
        /// </summary>
        private void _upCheck()
        {
            OsHelper.isUpdate = true;
            System.Threading.Thread thr = new Thread(_thr);
            thr.IsBackground = true;
            thr.Start();
        }

        private void _thr()
        {
            string msg = "";
            if (UpdateCheck(out msg))
            {
                if (fileDow != null)
                fileDow("Up更新下载中...");
                // Output goes to fileDow before this guard, so a second check still reports
                // progress but never downloads twice.
                if (!IsNewUpdate)
                {
                    IsNewUpdate = true;
                    if (DowFile())
                        new UpSoft.UpdateFormMsg("", true).ShowDialog();
                }
            }
            else
            {
                if (fileDow != null)
                    fileDow(msg);
            }
        }

        /// <summary>
        /// Returns true when the file is missing or its MD5 differs from the expected one.
        /// </summary>
        /// <param name="file">expected MD5</param>
        /// <param name="path">local file path</param>
        /// <returns></returns>
        private bool _md5Check(string file, string path)
        {
            if (!System.IO.File.Exists(path)) return true;
            if (Md5Utility.md5_hash(path) != file) return true;
            return false;
        }

        /// <summary>
        /// Returns true when baseDir + relPath resolves to a location inside baseDir.
        /// </summary>
        private static bool _isInside(string baseDir, string relPath)
        {
            if (relPath == null) return false;
            try
            {
                // An empty baseDir resolves against the current directory; adding a trailing
                // separator stops "C:\app\free" from matching a sibling such as "C:\app\freeway2".
                string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                // For example, baseDir "C:\app\freeway\" with relPath "..\x.dll" resolves to
                // "C:\app\x.dll", which fails the prefix test, so the entry is skipped.
                string full = Path.GetFullPath((baseDir ?? "") + relPath);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns true only when some changed files are not yet correctly staged; every other
        /// outcome returns false with msg set to the text to show, or to empty.
        /// </summary>
        public bool UpdateCheck(out string msg)
        {
                        hc = new HttpClient();
                        UpXML xIO = XmlIO<UpXML>.XmlToObjText(hc.Get_txt(url,true));

                        if (xIO.upList == null)
                        {
                            msg = "获取更新列表失败，请检查网络！";
                            return false;
                        }

                        // The check time is saved only after the list loads, so a network failure
                        // leaves it unchanged and the next start checks again.
                        UpdateLog.time = new Time(DateTime.Now);
                        UpdateLog.Save();

                        {

                            UpXML local = new UpXML { upList = new List<UpStruct>() };

                            string localflien = OSEnvironment.RunPath_Dir() + "masgzero\\";
                            foreach (UpStruct us in xIO.upList)
                            {
                                // First filter: entries whose installed copy under masgzero is
                                // missing or differs from its expected MD5.
                                if (_isInside(localflien, us.FilePath) && _md5Check(us.FileMd5, localflien + us.FilePath))
                                    local.upList.Add(us);
                            }

                            if (local.upList.Count == 0)
                            {
                                msg = "";
                                return false;
                            }

                            UpdateLog.isUpdate = true;
                            UpdateLog.Save();

                            up_fileList = new UpXML { upList = new List<UpStruct>() };

                            // Second filter: of those, the entries whose staged copy in freeway is
                            // not yet correct.
                            string downDir = OSEnvironment.RunPath_Dir() + @"freeway\\";
                            foreach (UpStruct us in local.upList)
                            {
                                if (_isInside(downDir, us.FilePath) && _md5Check(us.FileMd5, downDir + us.FilePath))
                                    up_fileList.upList.Add(us);
                            }
                        
                            // An empty result means every changed file is already staged and
                            // verified, so the user is asked to apply the update.
                            if (up_fileList.upList.Count == 0)
                            {
                                UpSoft.UpSoftMessageForm up = new UpSoft.UpSoftMessageForm(this.UpdateLog);



                                up.ShowDialog();
                                if (up.isOK)
                                {
                                    UpdateLog.isUpdateOK = true;
                                    UpdateLog.Save();
                                   
                                    // Starts a new instance, which finds isUpdateOK set and
                                    // launches Up.exe, then this process exits or calls fun.
                                    OSEnvironment.OpenCmd(Application.ExecutablePath, "");

                                    if (fun == null)
                                        System.Environment.Exit(1);
                                    else
                                        fun();

                                    msg = "";
                                    return false;
                                }
                                

                                msg = "已取消本次更新，下次启动时再提示。";
                                return false;
                            }

                            msg = "";
                            return true;
                        }
        }
        /// <summary>
        /// Downloads each pending file into freeway, then runs UpdateCheck again so a complete set
        /// leads on to the confirmation dialog.
        /// </summary>
        public bool DowFile()
        {
            int ixs = 0;
            foreach (UpStruct us in up_fileList.upList)
            {
                // The masgzero segment is dropped from the server path while the local path keeps
                // it.
                string filePath = us.FilePath.Replace("masgzero\\", "\\");
                OsHelper.UpdateMsg = "正在下载更新文件..." + (up_fileList.upList.Count - ixs) + "个文件";
                // Drops the last four characters of url and appends the file path; "srv/up.xml"
                // with "a\b.dll" gives "srv/up/a/b.dll" once the backslashes become slashes.
                string upurl = url.Substring(0, url.Length - 4) + "\\" + filePath;
                string local = OSEnvironment.RunPath_Dir() + @"freeway\\" + us.FilePath;
                if (!_isInside(OSEnvironment.RunPath_Dir() + @"freeway\\", us.FilePath))
                    return false;
                int attempts = 0;
                while (true)
                {
                    attempts++;
                    // The check runs before each try, so a file gets at most four download
                    // attempts before the whole method returns false.
                    if (attempts >= 5)
                        return false;

                    upurl = upurl.Replace("\\", "/");
                    if (hc.Get_File(upurl, local))
                    {
                        System.Threading.Thread.Sleep(1000);
                        ixs++;
                        // Only a file that passes the MD5 check ends the retry loop; a failed
                        // download or a wrong hash tries again.
                        if (!_md5Check(us.FileMd5, local))
                            break;
                    }
                }
            }

          string me=   "";
            // Because all files are now staged, this call takes the branch that shows the
            // confirmation dialog.
            UpdateCheck(out me);
            return true;
        }
    }

}
