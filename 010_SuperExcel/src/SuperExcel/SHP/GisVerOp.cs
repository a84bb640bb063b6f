/*
 * Wraps an OGR vector data source so callers can create, open, save, close and reopen layers.
 * Static helpers check, delete and copy the shp, shx, dbf and prj files that share one base path.
 * CreateVerFile and OpenVerFile call RegGDAL before any OGR call, so environment, options and
 * drivers are ready first. Both return null on failure. CreateVerFile always puts the reason in
 * the static error, while OpenVerFile does so only when Ogr.Open throws. Reset closes ls and ds,
 * then reopens filePath to rebuild ls.
 */
using System;
using System.Collections.Generic;
using OSGeo.GDAL;
using OSGeo.OGR;
using OSGeo.OSR;
using CoreSYS;
using System.IO;
using System.Runtime.InteropServices;
namespace SuperExcel.SHP
{
    public partial class GisVerOp
    {
        static string _Error = null;
        /// <summary>
        /// Static, so the latest failure from any instance or factory call overwrites earlier text.
        /// In design mode the message also goes to CoreSYS.Steep.SteepShow before being stored.
        /// </summary>
        public static string error
        {
            get { return _Error; }
            set
            {
                if (OSEnvironment.IsInDesignMode())
                {
                    CoreSYS.Steep.SteepShow(value);
                }
                _Error = value;
            }
        }
        public string tag = null;

        /// <summary>
        /// 设置环境变量
        /// </summary>
        /// <param name="lpName">变量名</param>
        /// <param name="lpValue">变量值</param>
        [DllImport("Kernel32.DLL ", SetLastError = true)]
        public static extern bool SetEnvironmentVariable(string lpName, string lpValue);

        public static bool IsDel(string path)
        {
            // The base is the directory, a backslash, GetDirNameNoKZM of path and a trailing dot,
            // so an extension such as "shx" is appended directly. The method returns true as soon
            // as any one of the four files exists.
            string Path = OSEnvironment.GetDir(path) + "\\" + OSEnvironment.GetDirNameNoKZM(path) + ".";
            {
                List<string> lzm = new List<string>()
                {
                    "shp","shx","dbf","prj"
                };
                foreach (string s in lzm)
                {
                    if (File.Exists(Path + s))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public static bool DelShp(string path)
        {
            string Path = OSEnvironment.GetDir(path) + "\\" + OSEnvironment.GetDirNameNoKZM(path) + ".";
            List<string> lzm = new List<string>()
            {
                "shp","shx","dbf","prj"
            };
            foreach (string s in lzm)
            {
                string path1 = Path + s;
                if (File.Exists(path1))
                {
                    try
                    {
                        File.Delete(path1);
                    }
                    catch (Exception ex)
                    {
                        // Stops at the first file that cannot be deleted, and files removed
                        // earlier in the loop stay deleted. Extensions with no file are skipped
                        // without counting as failure.
                        return false;
                    }
                }
            }
            return true;
        }

        public static bool CopyShp(string codeShp, string outShp)
        {
            string CodeShp = OSEnvironment.GetDir(codeShp) + "\\" + OSEnvironment.GetDirNameNoKZM(codeShp) + ".";
            List<string> lzm = new List<string>()
            {
                "shp","shx","dbf","prj"
            };
            string OutShp = OSEnvironment.GetDir(outShp) + "\\" + OSEnvironment.GetDirNameNoKZM(outShp) + ".";
            foreach (string s in lzm)
            {
                string path1 = CodeShp + s;
                string path2 = OutShp + s;
                if (File.Exists(path1))
                {
                    try
                    {
                        // File.Copy without an overwrite flag throws when the target exists, so
                        // the old component is removed first.
                        if (File.Exists(path2))
                        {
                            File.Delete(path2);
                        }
                        File.Copy(path1, path2);
                    }
                    catch (Exception ex)
                    {
                        // The first failure returns false, which may leave some components already
                        // copied. Source extensions that do not exist are skipped.
                        return false;
                    }
                }
            }
            return true;
        }
        #region 图层创建
        public static GisVerOp CreateVerFile(string file, string pszDriverName = "ESRI Shapefile")
        {
            // An existing file is not overwritten; the failure is reported through error rather
            // than by throwing.
            if (File.Exists(file))
            {
                error = $@"创建图层失败，图层:{file}已存在。";
                return null;
            }
            // Ensures the target directory exists before the driver writes there.
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));

            RegGDAL();
            {
                Driver drv = Ogr.GetDriverByName(pszDriverName);
                if (drv == null)
                {
                    error = $@"创建图层失败，失败原因：没有找到{file}相关的GDAL/OGR驱动！";
                    return null;
                }

                DataSource ds = drv.CreateDataSource(file, null);
                if (ds == null)
                {
                    error = $@"遇到错误，创建图层失败:{file}";
                    return null;
                }

                GisVerOp disnp = new GisVerOp(ds)
                {
                    filePath = file
                };
                // Flushes the newly created data source to disk before the caller receives it.
                disnp.ds.SyncToDisk();
                return disnp;
            }

        }
        #endregion
        #region 图层打开
        public static GisVerOp OpenVerFile(string file)
        {
            RegGDAL();
            DataSource ds = null;
            // Cleared first so a message from an earlier call is not mistaken for this one. If
            // Ogr.Open returns null without throwing, error stays empty.
            error = "";
            try
            {
                // The second argument 1 opens in update mode, so Save can write changes back.
                ds = Ogr.Open(file, 1);
            }
            catch (Exception x)
            {
                error = x.Message;
            }
            if (ds == null)
            {
                return null;
            }

            {
                GisVerOp gv = new GisVerOp(ds)
                {
                    filePath = file
                };
                return gv;
            }

        }
        #endregion
        #region 保存关闭重置
        public bool Save(bool isClose = false)
        {
            bool result = false;
            // SyncToDisk returns 0 on success and any other code gives false. Close still runs
            // when requested, whatever the result.
            if (ds.SyncToDisk() == 0)
            {
                result = true;
            }
            if (isClose)
            {
                Close();
            }
            return result;
        }

        public void Close()
        {
            if (ls != null)
            {
                ls.Close();
            }
            if (ds != null)
            {
                ds.Dispose();
            }
        }

        public bool Reset()
        {
            this.Close();
            // Reopens the stored filePath in update mode. On failure it returns false without
            // rebuilding ls.
            DataSource ds = Ogr.Open(filePath, 1);
            if (ds != null)
            {
                this.ds = ds;
            }
            else
            {
                return false;
            }
            // ls is rebuilt from this object after ds is replaced, so it works from the newly
            // opened data source.
            this.ls = new Lays(this);
            return true;
        }
        #endregion
        public DataSource ds;
        public string filePath;
        public Lays ls;
        /// <summary>
        /// 用于指示是否注册GDAL
        /// </summary>
        public static bool IsReg = false;
        /// <summary>
        /// 注册GDAL
        /// </summary>
        public static void RegGDAL()
        {
            // Registration happens once per process. IsReg is set before the options are applied,
            // so later calls return immediately.
            if (IsReg)
            {
                return;
            }
            SetSysVar();
            IsReg = true;
            // An empty SHAPE_ENCODING turns off recoding of attribute text, and
            // GDAL_FILENAME_IS_UTF8 makes GDAL treat file paths as UTF-8.
            Gdal.SetConfigOption("SHAPE_ENCODING", "");
            Gdal.SetConfigOption("GDAL_FILENAME_IS_UTF8", "YES");
            Ogr.RegisterAll();
        }
        /// <summary>
        /// 设置驱动环境变量
        /// </summary>
        public static void SetSysVar()
        {
            // GDAL_DATA points to the data folder under the directory of
            // OSEnvironment.RunPath_File().
            string dirPath = OSEnvironment.GetDir(OSEnvironment.RunPath_File());
            //有些环境变量用户自己添加
            SetSysEnv("GDAL_DATA", dirPath + "\\data");
        }
        static void SetSysEnv(string name, string path)
        {
            // A value the user already set is kept. The variable is written only when the lookup
            // returns an empty string, and SetEnvironmentVariable changes it for the current
            // process only.
            if (CoreSYS.SysEnv.GetSysEnvironmentByName(name) == "")
            {
                SetEnvironmentVariable(name, path);
            }
        }

    }
}
