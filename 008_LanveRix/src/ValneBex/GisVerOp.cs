/*
 * Wraps an OGR vector data source that is opened or created through GDAL, together with the layer
 * collection built from it. The last failure message is kept in one static field shared by every
 * instance. Static factories register the GDAL drivers once, then create or open a source in
 * update mode; on failure they return null and leave the reason in error. Callers call Save and
 * then Close, or Save(true), so the source is flushed and disposed, and Reset reopens the same
 * path. Static helpers check, delete and copy the shp, shx, dbf and prj siblings of a shapefile as
 * one unit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CoreSYS;
using OSGeo.GDAL;
using OSGeo.OGR;
using OSGeo.OSR;
using NorvaFen;
using ValneBex.GisVer;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ValneBex
{
    /// <summary>
    /// Gis操作实体类
    /// </summary>
    public partial class GisVerOp
    {
        /// <summary>
        /// 最近一次操作的异常信息
        /// </summary>
        static private string lastError;

        public string tag;

        /// <summary>
        /// Gis文件名
        /// </summary>
        public string filePath;

        /// <summary>
        /// Projection text; when it is non-empty, Save writes it into a .prj file next to filePath.
        /// </summary>
        public string wtk;

        /// <summary>
        /// 数据源
        /// </summary>
        public DataSource ds;
        /// <summary>
        /// Layer collection built from this instance's data source. Close closes it before the
        /// source is disposed, and Reset replaces it after reopening.
        /// </summary>
        public Lays ls;

        /// <summary>
        /// 驱动加载标识
        /// </summary>
        public static bool IsReg;

        /// <summary>
        /// 构造：数据源，并读取其全部图层
        /// </summary>
        public GisVerOp(DataSource ds)
        {
            this.ds = ds;
            ls = new Lays(this);
        }

        //*********函数定义***************

        [DllImport("Kernel32.DLL ", EntryPoint = "SetEnvironmentVariable", SetLastError = true)]
        public static extern bool SetEnvironmentVariable(string lpName, string lpValue);

        /// <summary>
        /// 异常信息，最近一次操作的异常信息
        /// </summary>
        public static string error
        {
            get => lastError;
            set
            {
                // The message is stored in every mode; only in design mode is it also passed to
                // Steep.SteepShow.
                if (OSEnvironment.IsInDesignMode())
                    Steep.SteepShow(value);
                lastError = value;
            }
        }


        /// <summary>
        /// 判断文件存在
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsDel(string path)
        {
            // Builds a base path ending in a dot from the directory and the extension-less name,
            // so each extension can be appended directly; the extension of path itself is never
            // checked. Returns true as soon as any one of the four parts exists, and false only
            // when none of them do.
            string mName = Path.Combine(OSEnvironment.GetDir(path), OSEnvironment.GetDirNameNoKZM(path) + ".");
            List<string> sl = new List<string>
            {
                "shp",
                "shx",
                "dbf",
                "prj"
            };
            foreach (string sKzm in sl)
            {
                if (File.Exists(mName + sKzm))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 删除有关shp文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool DelShp(string path)
        {
            string mName = Path.Combine(OSEnvironment.GetDir(path), OSEnvironment.GetDirNameNoKZM(path) + ".");
            List<string> sl = new List<string>
            {
                "shp",
                "shx",
                "dbf",
                "prj"
            };
            // Missing parts are skipped, so a path with none of them returns true. The first
            // delete that throws returns false and leaves the later parts in place, while parts
            // already deleted stay deleted.
            foreach (string sKzm in sl)
            {
                string f = mName + sKzm;
                if (!File.Exists(f))
                    continue;
                try
                {
                    File.Delete(f);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 按Shp形式单位，复制有关shp文件
        /// </summary>
        /// <param name="codeShp"></param>
        /// <param name="outShp"></param>
        /// <returns></returns>
        public static bool CopyShp(string codeShp, string outShp)
        {
            string Path1 = Path.Combine(OSEnvironment.GetDir(codeShp), OSEnvironment.GetDirNameNoKZM(codeShp) + ".");
            string Path2 = Path.Combine(OSEnvironment.GetDir(outShp), OSEnvironment.GetDirNameNoKZM(outShp) + ".");
            List<string> sl = new List<string>
            {
                "shp",
                "shx",
                "dbf",
                "prj"
            };

            // Each existing source part is copied under the destination base name. Any existing
            // destination part is deleted first, because File.Copy without overwrite throws. A
            // failure stops the loop with false and leaves a partial set: if copying the dbf
            // fails, the shp and shx are already copied.
            foreach (string sKzm in sl)
            {
                string f1 = Path1 + sKzm;
                string f2 = Path2 + sKzm;
                if (!File.Exists(f1))
                    continue;
                try
                {
                    if (File.Exists(f2))
                        File.Delete(f2);
                    File.Copy(f1, f2);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 创建失败时，返回空。
        /// 构造：Gis文件名，驱动名。
        /// </summary>
        public static GisVerOp CreateVerFile(string file, string pszDriverName = "ESRI Shapefile")
        {
            // An existing target is refused rather than overwritten; error is set and null is
            // returned.
            if (File.Exists(file))
            {
                error = string.Format("尝试改变文件失败，请手动删除相似文件。文件名:{0}", file);
                return null;
            }
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));

            // Drivers must be registered before the lookup, otherwise GetDriverByName cannot
            // resolve the driver name.
            RegGDAL();

            OSGeo.OGR.Driver drv = Ogr.GetDriverByName(pszDriverName);
            if (drv == null)
            {
                error = string.Format("驱动打开异常，文件名:{0}", file);
                return null;
            }

            //创建数据
            DataSource ds = drv.CreateDataSource(file, null);
            if (ds == null)
            {
                error = string.Format("文件访问异常，文件名:{0}", file);
                return null;
            }
            GisVerOp x = new GisVerOp(ds)
            {
                filePath = file
            };
            // Flushes the new source to disk right away; the status code is not checked here.
            x.ds.SyncToDisk();
            return x;

        }


        /// <summary>
        /// 打开失败时，返回空
        /// 构造：访问路径。
        /// </summary>
        public static GisVerOp OpenVerFile(string file)
        {
            RegGDAL();

            DataSource ds = null;
            // Clears the shared message so a null result from this call is not paired with an
            // earlier failure's text. If Open returns null without throwing, error stays empty.
            error = "";
            try
            {
                // Update mode (1) lets the source be modified and synced by Save.
                ds = Ogr.Open(file, 1);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            if (ds == null)
                return null;
            return new GisVerOp(ds)
            {
                filePath = file
            };
        }


        /// <summary>
        /// 保存结构
        /// </summary>
        /// <param name="isClose">关闭前先保存数据，结束时关闭</param>
        /// <returns></returns>
        public bool Save(bool isClose = false)
        {
            bool isSave = true;
            // A nonzero sync status marks failure, but Close and the prj write still run.
            if (ds.SyncToDisk() != 0)
                isSave = false;
            if (isClose)
                Close();
            // The prj is written after the optional Close, so this step does not need the data
            // source to be open. The return value reflects only the sync, not this write.
            if (wtk != null && wtk != "")
            {
                //保存*.prj
                TextFileOp prj = new TextFileOp(OSEnvironment.GetDir(filePath) + "\\" + OSEnvironment.GetDirNameNoKZM(filePath) + ".prj", true);

                prj.Write(wtk, true);
                prj.Close();
            }
            return isSave;
        }



        /// <summary>
        /// 调用文件打开窗，并返回打开文件。
        /// </summary>
        /// <param name="exp">文件表达式</param>
        /// <param name="isDir">是否打开目录</param>
        /// <returns>null表示操作失败</returns>
        public static GisVerOp OpenShowDialog(gisDialog exp, bool isDir = false)
        {
            string fileName = "";
            // In directory mode an empty result means the user cancelled. In file mode a missing
            // file covers both cancelling and an invalid choice.
            if (isDir == true)
            {
                //目录名
                fileName = Dop.OpenDir(exp.title, "");
                if (fileName == "") return null;  //退出打开
            }
            else
            {
                fileName = OSEnvironment.OpenFileDialogOne(exp.title, exp.title + "|" + exp.kzm);
                if (!File.Exists(fileName))
                    return null;
            }
            GisVerOp r = OpenVerFile(fileName);
            if (r == null)
            {
                // Shows the shared error text, which OpenVerFile set during this call.
                MessageBox.Show(string.Format("Gis文件打开异常\n{0}\n{1}", fileName, error));
                return null;
            }
            return r;
        }

        /// <summary>
        /// 调用文件打开窗，并返回打开文件图层。
        /// </summary>
        /// <param name="exp">文件表达式</param>
        /// <param name="selName">返回选择图层名</param>
        /// <param name="isDir">是否打开目录</param>
        /// <returns>null表示操作失败</returns>
        public static GisVerOp OpenShowDialog(gisDialog exp, out string selName, bool isDir = false)
        {
            selName = "";
            GisVerOp ag = OpenShowDialog(exp, isDir); //打开窗
            if (ag == null) return null;
            // A source with no layers is closed here, since the caller receives null and could not
            // close it.
            if (ag.ls.lays.Count == 0)
            {
                ag.Close();//关闭
                MessageBox.Show("没有发现任何图层");
                return null;
            }
            // With exactly one layer no dialog is shown, and that layer's name is returned.
            if (ag.ls.lays.Count == 1)  //为1时，直接赋值
                selName = ag.ls.lays[0].name;
            else
            {
                //调用对话窗
                selName = ag.ls.ShowSelectLayerDialog();
                // Cancelling layer selection closes the opened source and returns null.
                if (selName == null)
                {
                    ag.Close();
                    return null;
                }
            }
            return ag;
        }

        /// <summary>
        /// 关闭对象，收回所有资源。
        /// 关闭：Close ，相当于 Free
        /// </summary>
        public void Close()
        {
            // Layers are closed before the data source is disposed, because their handles come
            // from that source.
            if (ls != null)
                ls.Close();
            if (ds != null)
                ds.Dispose();
        }
        /// <summary>
        /// 重置图层，更新名字及类型
        /// </summary>
        /// <returns>false表示操作失败</returns>
        public bool Reset()
        {
            // Releases the current handles, then reopens filePath in update mode so the layer
            // collection reflects the names and types now on disk. Returns false if reopening
            // fails.
            Close();
            DataSource ds1 = Ogr.Open(filePath, 1);
            if (ds1 == null)
                return false;
            ds = ds1;
            ls = new Lays(this);
            return true;
        }




        /// <summary>
        /// 查Gdal加载情况,否则执行加载
        /// </summary>
        public static void RegGDAL()
        {
            //***************设置数据类型注册加载***********************//
            //
            if (IsReg)
                return;

            SetSysVar();
            // The flag is set before configuration, so later calls skip registration while it
            // stays true.
            IsReg = true;

            Gdal.SetConfigOption("SHAPE_ENCODING", "");
            Gdal.SetConfigOption("GDAL_DATA", "Plugins/GDAL/data/");

            // Registers the OGR drivers so that Ogr.Open and GetDriverByName can resolve formats.
            Ogr.RegisterAll();
        }
        /// <summary>
        /// 设置系统环境变量
        /// </summary>
        public static void SetSysVar()
        {
            string mPath = OSEnvironment.GetDir(OSEnvironment.RunPath_File());

            // Points PROJ_LIB at bin\proj4_crs under the directory of the running file, unless the
            // variable already has a value.
            SetEnvIfEmpty("PROJ_LIB", mPath + "\\bin\\proj4_crs");
        }

        /// <summary>
        /// Changes only this process's environment, and an existing non-empty value always takes
        /// priority.
        /// </summary>
        private static void SetEnvIfEmpty(string name, string value)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)))  //防止多次设置
                Environment.SetEnvironmentVariable(name, value);
        }
    }
}
