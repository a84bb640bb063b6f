/*
 * Hosts a MiniblinkSharp browser control inside a WinForms control and exposes its address through
 * Url. The static init must run before any Url assignment has effect, and Exit shuts the engine
 * down. Wheel events on the host are passed to the page through the browser's native handle, and
 * mouse movement gives the host focus. A URL-routing method looks at the last path segment to
 * either show a message dialog or queue the URL for a popup form or the system browser.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using CoreSYS;
using MiniblinkSharp;
using MiniblinkSharp.MiniBlinkAPI;
using MiniblinkSharp.SkyBrowserAPI;
using System;
using System.Windows.Forms;
using WebPopup;

namespace LanriNex.SystemPlugin.WebControl
{
    public class WebConView
    {
        /// <summary>
        /// Stored from the constructor but not read by any code shown here.
        /// </summary>
        public bool isShowNewWindows = false;
        SkyBrowser wk_bw = null;
        private Control wkhost;
        public static bool isInit = false;

        /// <summary>
        /// Puts a browser view filling host into it; wheel and mouse-move on the host are passed
        /// to the page.
        /// </summary>
        public WebConView(Control host, bool isShowNewWindows)
        {
            this.isShowNewWindows = isShowNewWindows;
            wkhost = host;
            wk_bw = new SkyBrowser { Dock = DockStyle.Fill };
            host.Controls.Add(wk_bw);
            host.MouseWheel += CloudView_MouseWheel;
            host.MouseMove += hostpanel_MouseMove;
        }

        private bool wk_bw_newWindowsEvent(string url)
        {
            string[] strs = url.Split(new char[] { '/' });
            if (strs.Length >= 1)
            {
                string fileName = strs[strs.Length - 1];
                if (fileName == Resources2.StringTable.GetString2(42362))
                {
                    DialogForm.DialogForm messageBoxNor = new DialogForm.DialogForm("请使用CMS软件打开文档");
                    messageBoxNor.ShowDialog();
                    return true;
                }
                if (fileName == Resources2.StringTable.GetString2(42394))
                {
                    DialogForm.DialogForm messageBoxNor = new DialogForm.DialogForm(Resources2.StringTable.GetString2(42410));
                    messageBoxNor.ShowDialog();
                    return true;
                }
                if (fileName == "library")
                {
                    DialogForm.DialogForm messageBoxNor = new DialogForm.DialogForm("打开本地文档");
                    messageBoxNor.ShowDialog();
                    return true;
                }
            }

            // An empty URL returns false; any other URL is queued with the argument 100 rather
            // than opened inline.
            if (url != "")
            {
                LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(() =>
                {
                    // Chooses between the in-app popup form, owned by the host application's main
                    // window, and the operating system's default handler.
                    if (LanriNex.AppState.isSkyBrowser)
                    {
                        new BrowserPopupForm(url).ShowDialog((IWin32Window)Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
                    }
                    else
                    {
                        OSEnvironment.OpenUrl(url);
                    }
                }, 100);
                return true;
            }
            return false;
        }



        private void CloudView_MouseWheel(object sender, MouseEventArgs e)
        {
            uint flags = 0;
            // A zero handle means the native view does not exist yet, so the wheel event is
            // dropped.
            if (wk_bw.handle == IntPtr.Zero)
            {
                return;
            }
            flags = SkyBrowser.GetMouseFlags(e);
            MiniBlink.wkeFireMouseWheelEvent(wk_bw.handle, e.X, e.Y, e.Delta, flags);
        }
        private void hostpanel_MouseMove(object sender, MouseEventArgs e)
        {
            wkhost.Focus();
        }


        // 加载URL

        public string Url
        {
            get { return wk_bw.Url; }
            set
            {
                // Assignments made before init are silently dropped; the getter still reads the
                // browser's current Url.
                if (WebConView.isInit == false)
                {
                    return;
                }
                wk_bw.Url = value;
            }
        }


        public static void init()
        {
            MiniBlink.wkeInitialize();
            isInit = true;
        }


        public static void Exit()
        {
            try
            {
                // Any exception from finalizing is swallowed, so Exit never throws.
                MiniBlink.wkeFinalize();
            }
            catch (Exception)
            { }

        }

    }
}
