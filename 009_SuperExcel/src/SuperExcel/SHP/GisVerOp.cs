/*
 * Wraps an OGR data source for shapefile-style vector files: the static CreateVerFile and
 * OpenVerFile first call RegGDAL once per process, then return a wrapper or null, putting a
 * message in the static error property on failure. An instance pairs the data source with a Lays
 * object built from itself, and Close, Save and Reset keep the two in step. Static helpers treat a
 * shapefile as its four sibling files (.shp, .shx, .prj, .dbf) sharing one base path, so they can
 * be checked, deleted or copied together.
 */
using System;
using System.Collections.Generic;
using OSGeo.GDAL;
using OSGeo.OGR;
using System.Runtime.InteropServices;
using System.IO;
using CoreSYS;

namespace SuperExcel.SHP
{
    public class GisVerOp
    {
        public string tag;//用于保存业务数据的文本项

        public string filePath = null;

        public OSGeo.OGR.DataSource ds = null;
        public Lays ls = null;
        private static string error_;
        /// <summary>
        /// Static and shared by every caller, so a later failure overwrites an earlier message; in
        /// design mode each message is also shown when set.
        /// </summary>
        public static string error
        {
            set
            {
                if (OSEnvironment.IsInDesignMode())
                {
                    CoreSYS.IO.Steep.SteepShow(value);
                }
                error_ = value;
            }
            get
            {
                return error_;
            }
        }

        [DllImport("Kernel32.DLL ", SetLastError = true)]
        public static extern bool SetEnvironmentVariable(string lpName, string lpValue);

        public GisVerOp(DataSource ds)
        {
            this.ds = ds;
            ls = new Lays(this);
        }

        /// <summary>
        /// Returns true as soon as any one of the four sibling files exists, not only the .shp
        /// itself.
        /// </summary>
        public static bool IsDel(string path)
        {
            // Base path without extension, built from the GetDir and GetDirNameNoKZM results
            // joined by a backslash; each extension is appended to it.
            string n = OSEnvironment.GetDir(path) + "\\" + OSEnvironment.GetDirNameNoKZM(path);
            List<string> exts = new List<string>
            {
                ".shp",
                ".shx"
            };
            exts.Add(".prj");
            exts.Add(".dbf");

            foreach (string ext in exts)
            {
                string bits = n + ext;
                if (System.IO.File.Exists(bits))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Siblings that don't exist are skipped; if one delete throws, it returns false at once,
        /// and files already deleted stay deleted.
        /// </summary>
        public static bool DelShp(string path)
        {
            string n = OSEnvironment.GetDir(path) + "\\" + OSEnvironment.GetDirNameNoKZM(path);
            List<string> exts = new List<string>();
            exts.Add(".shp");
            exts.Add(".shx");
            exts.Add(".prj");
            exts.Add(".dbf");

            foreach (string ext in exts)
            {
                string bits = n + ext;
                if (System.IO.File.Exists(bits))
                {
                    try
                    {
                        System.IO.File.Delete(bits);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies each existing sibling of codeShp to the matching name beside outShp, deleting any
        /// old target first because File.Copy without overwrite throws on an existing file.
        /// </summary>
        public static bool CopyShp(string codeShp, string outShp)
        {
            string b = OSEnvironment.GetDir(codeShp) + "\\" + OSEnvironment.GetDirNameNoKZM(codeShp);
            string n = OSEnvironment.GetDir(outShp) + "\\" + OSEnvironment.GetDirNameNoKZM(outShp);
            List<string> exts = new List<string>();
            exts.Add(".shp");
            exts.Add(".shx");
            exts.Add(".prj");
            exts.Add(".dbf");

            foreach (string ext in exts)
            {
                string bits = b + ext;
                string outbits = n + ext;
                if (System.IO.File.Exists(bits))
                {
                    try
                    {
                        if (System.IO.File.Exists(outbits))
                        {
                            File.Delete(outbits);
                        }
                        System.IO.File.Copy(bits, outbits);
                    }
                    catch (Exception)
                    {
                        return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Refuses to overwrite: an existing file gives null and an error, so callers usually call
        /// DelShp first.
        /// </summary>
        public static GisVerOp CreateVerFile(string file, string pszDriverName= "ESRI Shapefile")
        {
            #region 打开已有

            GisVerOp f = null;
            if (System.IO.File.Exists(file))
            {
                error = string.Format("文件存在，但是没有删除 \r\n{0}", file);
                return null;
            }
            else
            {
                // Makes sure the target folder exists before the driver creates the file in it.
                OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            }

            #endregion

            GisVerOp.RegGDAL();
            OSGeo.OGR.Driver drv;
            OSGeo.OGR.DataSource ds ;
            drv = OSGeo.OGR.Ogr.GetDriverByName(pszDriverName);
            if (drv == null)
            {
                error = string.Format("打开 \r\n：{0}", file);
                return null;
            }


            ds = drv.CreateDataSource(file, null);
            if (ds == null)
            {
                error = string.Format("无法创建矢量文件\r\n：{0}", file);
                return null;
            }


            f = new GisVerOp(ds);
            f.filePath = file;
            // Flushes at once so the new data source is written to disk before any layers are
            // added.
            f.ds.SyncToDisk();
            return f;
        }

        public static GisVerOp OpenVerFile(string file)
        {
            OSGeo.OGR.DataSource ds;
            GisVerOp f;

            GisVerOp.RegGDAL();

            // Cleared first, so a null result with an empty error means Open returned null without
            // throwing.
            error = "";
            try
            {
                // The second argument 1 opens the source for update, so layers can be edited and
                // saved.
                ds = OSGeo.OGR.Ogr.Open(file, 1);
            }
            catch (Exception er)
            {
                GisVerOp.error = er.Message;
                ds = null;
            }
            if (ds == null)
            {
                return null;

            }

            f = new GisVerOp(ds);
            f.filePath = file;

            return f;
        }

        public bool Save(bool isClose = false)
        {
            bool b;

            // OGR returns 0 for success, so any non-zero code maps to false.
            if (ds.SyncToDisk() != 0)
            {
                b = false;
            }
            else
            {
                b = true;
            }

            if (isClose)
            {
                Close();
            }
            return b;
        }
        public void Close()
        {
            // Lays is closed before the data source is disposed.
            if (ls != null)
            {
                ls.Close();
            }
            if (ds != null)
            {
                ds.Dispose();
            }
        }

        /// <summary>
        /// Closes everything and reopens filePath for update, replacing ds and building a new Lays;
        /// returns false if reopening fails.
        /// </summary>
        public bool Reset()
        {
            Close();
            OSGeo.OGR.DataSource newDs = OSGeo.OGR.Ogr.Open(filePath, 1);
            if (newDs == null)
            {
                return false;
            }
            ds = newDs;
            ls = new Lays(this);
            return true;
        }



        /// <summary>
        /// 在作用域创建作用
        /// </summary>
        public static void RegGDAL()
        {

            // The IsReg flag makes repeated calls cheap; setup runs only on the first call.
            if (IsReg == true)
            {
                return;
            }

            // The environment variable is set before the GDAL configuration and driver
            // registration that follow.
            SetSysVar();
            IsReg = true;

            Gdal.SetConfigOption("GDAL_DATA", "");
            Gdal.SetConfigOption("CONFIG_OPTION_NAME", "CONFIG_OPTION_VALUE");
            // Registers every OGR driver so GetDriverByName and Open can find them.
            Ogr.RegisterAll();

        }

        static GisVerOp()
        {
            IsReg = false;
        }
        public static bool IsReg;

        public static void SetSysVar()
        {

            string folder = OSEnvironment.GetDir(OSEnvironment.RunPath_File());
            // Points GDAL_DATA at the "data" folder beside the running file.
            _SetValueNewVariable("GDAL_DATA", folder + ("\\data"));

        }



        private static void _SetValueNewVariable(string sVar, string sValue)
        {
            // Only sets the variable when the lookup returns an empty string, so a value already
            // present is kept; the Win32 call changes only this process's environment.
            if (CoreSYS.IO.SysEnv.GetSysEnvironmentByName(sVar) == "")
            {
                SetEnvironmentVariable(sVar, sValue);
            }
        }
    }






}
