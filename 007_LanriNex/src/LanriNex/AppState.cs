/*
 * AppState is a static hub for app-wide state: login and profile dialogs, logout, lazily loaded
 * XML settings objects, a message-pump helper, and fixed layer, workbook and field names. Each
 * settings property reads its object on first access and caches it. If reading throws, it caches a
 * freshly constructed default instead, so that failed read is not retried. Login data is never
 * stored here; tel, serverBSM and login read GalvaLia.SkyZmq.ClientHost.login on every access.
 * EngineConfig and Config are serializable XmlBase subclasses whose static Read loads a named XML
 * file from the run directory.
 */
using System;
using System.Windows.Forms;
using System.Reflection.Emit;
using CoreSYS;
using SkyNet;
using LoginSettings;
using GalvaLia;
using GalvaLia.SkyZmq;
using System.Collections.Generic;
using System.Threading;
using TDQQ.s10;

namespace LanriNex
{
    public static class AppState
    {

        /// <summary>
        /// Shows the login dialog modally, so the caller is blocked until the dialog closes.
        /// </summary>
        public static void ShowLoginForm()
        {
            LoginForms.LoginForm frmLogin = new LoginForms.LoginForm();
            frmLogin.ShowDialog();

        }



        /// <summary>
        /// Opens the profile editor on the shared login object, not a copy held here, and blocks
        /// until it closes.
        /// </summary>
        public static void ShowMyUserForm()
        {
            ProfileEditor.ProfileEditForm o = new ProfileEditor.ProfileEditForm(login);
            o.ShowDialog();
        }


        /// <summary>
        /// Clears the success flag and both codes on the shared login object, then blanks pasmd5
        /// and calls Save on LoginState.Current. Save must come after the clearing so the emptied
        /// hash is what gets stored.
        /// </summary>
        public static void ExitLogin()
        {
            login.是否登录成功 = false;
            login.服务码 = "";
            login.客户码 = "";
            LoginState.Current.pasmd5 = "";
            LoginState.Current.Save();
        }




        /// <summary>
        /// Lazy and cached: after the first get, whether Read succeeded or threw and a default was
        /// built, later gets return the same instance without touching disk.
        /// </summary>
        public static FavoritesConfig Favorites{
        get {
               if(favorites==null){
                    try
                    {
                        favorites = FavoritesConfig.Read();
                    }
                    catch (Exception ex)
                    {
                        favorites = new FavoritesConfig();
                    }
               
               }                 
               return favorites;
            }
        }
       private static FavoritesConfig favorites=null;


     /// <summary>
     /// Same pattern as Favorites, backed by the engine field. If EngineConfig.Read returns null
     /// through its as cast, nothing is cached and the next get reads again.
     /// </summary>
     public static EngineConfig Engine
        {
            get
            {
                if (engine == null)
                {
                    try
                    {
                        engine = EngineConfig.Read();
                    }
                    catch (Exception ex)
                    {
                        engine= new EngineConfig();
                    }

                }
                return engine;
            }
        }
        public static bool isSkyBrowser=false;
        private static EngineConfig engine=null;

        /// <summary>
        /// 会员登录信息
        /// </summary>
        public static zmq登录信息 login { get { return GalvaLia.SkyZmq.ClientHost.login; } }



        /// <summary>
        /// 手机号
        /// </summary>
        public static string tel
        {
            // Dereferences ClientHost.login directly, so this throws if that login object is null.
            get
            {
                return GalvaLia.SkyZmq.ClientHost.login.手机号;
            }
        }

        /// <summary>
        /// 服务码
        /// </summary>
        public static string serverBSM
        {
            get
            {
                return GalvaLia.SkyZmq.ClientHost.login.服务码;
            }
        }


        /// <summary>
        /// Call counter shared by every DoEvents call, so throttling spans all callers.
        /// </summary>
        static int nn = 0;
        /// <summary>
        /// Pumps messages only on every 33rd call: nn counts 1..32, and on the 33rd call it exceeds
        /// 32, resets to 0 and pumps. A positive ys then pumps ys more times, sleeping ct ms before
        /// each increment. For example, ys=4 sleeps 0+1+2+3 = 6 ms in total; a negative ys skips
        /// the loop.
        /// </summary>
        public static void DoEvents(int ys=0)
        {
            nn++;
            if (nn > 32) { nn = 0; Application.DoEvents(); };

            if (ys != 0)
            {

                int ct = 0;
                while (ct < ys)
                {
                    Application.DoEvents();
                    Thread.Sleep(ct);
                    ct++;
                }

            }


        }

        /// <summary>
        /// Backed by the public CurrentConfig, so assigning null there makes the next get re-read
        /// AppConfig.xml, and assigning an object replaces the cached one.
        /// </summary>
        public static Config AppConfig
        {
            get
            {
                if (CurrentConfig == null)
                {
                    try
                    {
                        CurrentConfig = Config.Read();
                    }
                    catch (Exception ex)
                    {
                        CurrentConfig = new Config();
                    }

                }

                return CurrentConfig;
            }
        }

        public static Config CurrentConfig = null;

        /// <summary>
        /// Setter replaces the cache; setting null makes the next get call OutGBConfig.Read again.
        /// </summary>
        public static OutGBConfig OutGbConfig
        {
            get
            {
                if (outGbConfig == null)
                {
                    try
                    {
                        outGbConfig = OutGBConfig.Read();
                    }
                    catch (Exception ex)
                    {
                        outGbConfig = new OutGBConfig();
                    }

                }
                return outGbConfig;
            }
            set
            {
                outGbConfig = value;
            }
        }

        /// <summary>
        /// Independent cache filled from OutGBConfig.Read2, so it never shares an instance with
        /// OutGbConfig.
        /// </summary>
        public static OutGBConfig OutGbConfigV2
        {
            get
            {
                if (outGbConfigV2 == null)
                {
                    try
                    {
                        outGbConfigV2 = OutGBConfig.Read2();
                    }
                    catch (Exception ex)
                    {
                        outGbConfigV2 = new OutGBConfig();
                    }

                }
                return outGbConfigV2;
            }
            set
            {
                outGbConfigV2 = value;
            }
        }


        /// <summary>
        /// Third separate OutGBConfig cache, filled from ReadExcel, with the same
        /// null-resets-on-next-get behaviour.
        /// </summary>
        public static OutGBConfig excel
        {
            get
            {
                if (excelConfig == null)
                {
                    try
                    {
                        excelConfig = OutGBConfig.ReadExcel();
                    }
                    catch (Exception ex)
                    {
                        excelConfig = new OutGBConfig();
                    }

                }

                return excelConfig;
            }
            set
            {
                excelConfig = value;
            }
        }

        static OutGBConfig outGbConfig = null;
        static OutGBConfig outGbConfigV2 = null;
        static OutGBConfig excelConfig = null;

        /// <summary>
        /// 重叠面积容差
        /// </summary>
        public static double z重叠面积容差 = 0.0001;

        /// <summary>
        /// 地块复合线图层
        /// </summary>
        public static string 地块复合线图层 = "TKSUFACE_PLANE";

        /// <summary>
        /// 地块地块文字图层
        /// </summary>
        public static string 地块注记图层 = "GZXX";

        public static string 发包方 = "发包方";
        public static string 地块 = "地块";

        public static string 户籍 = "承包方";

        public static string dkRefName = "DKMC";
        /// <summary>
        /// Static initializers run in textual order, so the three names above are already set when
        /// this array is built. Reassigning one of those fields later does not change the array's
        /// elements.
        /// </summary>
        public static string[] 所需工作薄 = { 发包方, 地块, 户籍 };
        public static string[] 发包方所需字段 = { "FBFBM", "FBFMC", "XZCBMJ", "CBJTRK", "ZJHM", "BCBFRKZHS", "BCBDKSZS", "BCBMJ", "XZZMJ",
               "LXR", "LXDH", "LJXZCFD", "LZRKZHS", "QYRKZHS","DJBM","CZFS","YXQQS","YXQZ" };


        public static string[] 地块所需字段 = { "DKMC", "CBFMC", "ZJHM",
            "CBDKBM","ZLDW","YCBMJ","DKXZ","GPZT","QSZT","DCMJ","QSDWDM"};

        public static string[] 户籍所需字段 = { "FTYGX", "XM", "ZJHM",
             "CBJTYHZGX", "HTMC", "HTQDFS","HTQDRQ","HTQXDW","HTDKSZS",
             "CBFBM","CBFMC","HTQXZMJ","HTBGDW","CBFSZDQ","CBFSZDQMC",
             "CBFSZDQMCQZ","HTBGRQ","DJBM","CZFS","YXQQS","YXQZ"
        };


        public static string[] 户籍保留字段 = { "JTBM", "FTYGX", "DKMC",
            "YYSJRZH", "XM", "ZJHM","CBJTYHZGX","DKXZ","LXDH","CZJE","HTMJ",
            "LXDZ","YZBM","CBFBM","HTMJMS","YXQQS","YXQZ"
        };

    }

    [Serializable]
   public class EngineConfig : CoreSYS.XmlBase
    {
        /// <summary>
        /// Passes XmlBase.Read the full path and the type, plus a factory lambda that yields a
        /// default EngineConfig. The as cast turns any result of another type into null rather than
        /// throwing.
        /// </summary>
        public static EngineConfig Read()
        {
            string path_FullName = OSEnvironment.RunPath_Dir() + "\\DevEP.xml";
            return CoreSYS.XmlBase.Read(path_FullName, XmlIO<EngineConfig>.GetType(),
                new XmlBase.VoidFun(() => { return new EngineConfig(); })) as EngineConfig;
        }
        public EngineConfig() : base() { }
        public string DevAppDir;
        public int TabIndex;
        /// <summary>
        /// Field initializers give a freshly constructed config these values, which is also what
        /// the Engine getter caches when reading fails.
        /// </summary>
        public Boolean isShowUI = true;
        public Boolean isCADMenu = false;

        public List<string> expNames = new List<string>();
        public string expMainAppName = "";
        public List<string> noApps = new List<string>();
    }

    /// <summary>
    /// 程序配置（AppState.AppConfig）：属性置顶字段、属性编辑器标签、图幅号、SHP 输出和宗地图的选项，存于运行目录的 AppConfig.xml
    /// </summary>
    [Serializable]
    public class Config : CoreSYS.XmlBase
    {
        /// <summary>
        /// Same scheme as EngineConfig.Read but for AppConfig.xml, with the cast result null if the
        /// object is not a Config.
        /// </summary>
        public static Config Read()
        {
            return CoreSYS.XmlBase.Read(OSEnvironment.RunPath_Dir() + "\\AppConfig.xml", XmlIO<Config>.GetType(),
                new XmlBase.VoidFun(() => { return new Config(); })) as Config;
        }
        public Config() : base() { }
        public List<string> sx置顶字段 = new List<string>();
        public string sx属性编辑器标签 = "";
        /// <summary>
        /// X and Y sheet settings are parallel fields with matching defaults: size 500, 2 decimal
        /// places, 0 kept decimals and 0 prefix removal.
        /// </summary>
        public bool TFH颠倒XY = true;
        public int TFH分幅大小X = 500;
        public int TFH小数点位X = 2;
        public int TFH保留小数点X = 0;
        public int TFH分幅大小Y = 500;
        public int TFH小数点位Y = 2;
        public int TFH保留小数点Y = 0;
        public int TFH删除X前缀 = 0;
        public int TFH删除Y前缀 = 0;
        public int TFH最大保留数量 = 1;
        public string outshp坐标系 = "";
        public bool outshp使用中心点 = false;
        public bool outshp保留Z = false;
        public bool zdt禁用缩略图 = false;
    }
}
