/*
 * Wraps an ExtendedWebBrowser in a UserControl and re-raises the browser's events through the
 * control's own delegate-typed events, so a host can subscribe without touching the inner browser.
 * The constructor builds the child control first and then subscribes to its events. Each handler
 * turns browser data into simpler values before raising: progress becomes a percentage string,
 * new-window requests become a tab flag and an open flag, and empty titles get a fixed
 * placeholder. The navigation methods pass calls straight through to the wrapped browser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PELVILIA.Browser;

namespace PELVILIA
{
    public partial class PELVILIABrowser : UserControl
    {
        public delegate void eventQuit();
        /// <summary>
        /// readerInNewTab and netOpenFlag are the values chosen by the switch in
        /// webbrowser_StartNewWindow; e is the browser's original argument object, passed along so
        /// subscribers can still act on it.
        /// </summary>
        public delegate void OpenNewWindow(string url, bool readerInNewTab, int netOpenFlag, BrowserExtendedNavigatingEventArgs e);
        public delegate void StartNavigate(string url);
        public delegate void TileChanged(string title);
        public delegate void LoadOK();
        public delegate void Navigate();
        public delegate void StatusTextChanged(string statusText);
        /// <summary>
        /// cuPr and CoutPr receive the browser's raw current and maximum progress values, not the
        /// percentage; percentageString carries the formatted text.
        /// </summary>
        public delegate void ProgressChanged(long cuPr, long CoutPr, string percentageString);

        public PELVILIABrowser()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because ieBrowser1 is null until the designer
            // code creates it and subscribing earlier would throw.
            RegIEEvent();
        }

        private void RegIEEvent()
        {
            //注册浏览器事件

            //加载完一个窗口
            ieBrowser1.Navigated += new WebBrowserNavigatedEventHandler(ieBrowser1_Navigated);
            //获取标题
            ieBrowser1.DocumentTitleChanged += new EventHandler(webbrowser_DocumentTitleChanged);
            //进度
            ieBrowser1.ProgressChanged += new WebBrowserProgressChangedEventHandler(ieBrowser1_ProgressChanged);
            //档案下载完毕
            ieBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webbrowser_DocumentCompleted);

            ieBrowser1.StatusTextChanged += new EventHandler(ieBrowser1_StatusTextChanged);
            ieBrowser1.Quit += new EventHandler(ieBrowser1_Quit);
            // These two handlers receive BrowserExtendedNavigatingEventArgs, which carries the Url
            // and the NavigationContext that the handlers below read.
            ieBrowser1.StartNewWindow += new EventHandler<BrowserExtendedNavigatingEventArgs>(webbrowser_StartNewWindow);
            ieBrowser1.StartNavigate += new EventHandler<BrowserExtendedNavigatingEventArgs>(webbrowser_StartNavigate);
        }




        #region IE控件事件
        /// <summary>
        /// 接管IE进度条事件，页面下载状态相关事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">进度事件信息</param>
        private void ieBrowser1_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            Single percentage;
            string percentageString;
            int intP;

            // Progress values of -1 and 0 produce no event at all.
            if (e.CurrentProgress == -1) return;
            if (e.CurrentProgress == 0) return;
            // Example: CurrentProgress 30 and MaximumProgress 400 give 7.5, so intP is 7 and the
            // text becomes 正在下载该页面7%已下载. A positive current value with a maximum of 0 gives float
            // infinity, which takes the return branch below.
            percentage = (float)e.CurrentProgress / (float)e.MaximumProgress * 100;
            if (percentage <= 100)
            {
                // The cast truncates, so 99.9 percent is reported as 99.
                intP = (int)percentage;
                percentageString = intP.ToString() + "%已下载";
                if (percentage < 10)
                {
                    percentageString = "正在下载该页面" + percentageString;
                }
            }
            else
            {
                // Values above 100 percent are dropped without raising the event.
                return;
            }
            if (OnProgressChanged != null)
            {
                OnProgressChanged(e.CurrentProgress, e.MaximumProgress, percentageString);
            }
        }

        private void ieBrowser1_StatusTextChanged(object sender, EventArgs e)
        {
            if (OnStatusTextChanged != null)
            {
                // The status text is read from the browser at the moment the event fires rather
                // than taken from the event arguments.
                OnStatusTextChanged(ieBrowser1.StatusText);
            }
        }

        /// <summary>
        /// 网页下载完毕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ieBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (OnNavigate != null)
            {
                OnNavigate();
            }
        }

        private void webbrowser_StartNewWindow(object sender, BrowserExtendedNavigatingEventArgs e)
        {
            UrlContext urlContext = e.NavigationContext;
            // The context is switched on as a plain integer, so only the listed values get special
            // handling; any other value falls to the default of false and 0.
            int up = (int)urlContext;
            bool readerInNewTab;
            int netOpenFlag;

            switch (up)
            {
                #region 打开方式判断
                case 6:
                    //普通页面中新窗口打开url
                    readerInNewTab = true;
                    netOpenFlag = 1;
                    break;
                case 14:
                    //菜单项新窗口打开url
                    readerInNewTab = false;
                    netOpenFlag = 1;
                    break;
                case 134:
                    //JS新窗口打开url
                    readerInNewTab = true;
                    netOpenFlag = 3;
                    break;
                case 65670:
                    //有晓弹出菜单新窗口打开
                    netOpenFlag = 3;
                    readerInNewTab = true;
                    break;
                case 142:
                    //机具中的事件新窗口打开url,
                    netOpenFlag = 3;
                    readerInNewTab = false;
                    break;
                default:
                    readerInNewTab = false;
                    netOpenFlag = 0;
                    break;
                #endregion
            }
            if (OnOpenNewWindow != null)
            {
                // OriginalString passes the URL in the form the browser supplied.
                OnOpenNewWindow(e.Url.OriginalString, readerInNewTab, netOpenFlag, e);
            }
        }

        private void webbrowser_StartNavigate(object sender, BrowserExtendedNavigatingEventArgs e)
        {
            //导航到新页面前触发。    
            if (OnStartNavigate != null)
            {
                // Uses ToString, which returns the Uri's canonical form, unlike the OriginalString
                // used for new windows.
                OnStartNavigate(e.Url.ToString());
            }
        }

        //title修改事件响应函数，整个过程中一直有响应。
        void webbrowser_DocumentTitleChanged(object sender, EventArgs e)
        {
            string doctile;

            doctile = ieBrowser1.DocumentTitle;
            if (string.IsNullOrEmpty(doctile))
            {
                // Null or empty titles are replaced with a fixed placeholder, so subscribers never
                // receive an empty string.
                doctile = "界面元素";
            }
            if (OnTileChanged != null)
            {
                OnTileChanged(doctile);
            }
        }

        void webbrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            //加载OK事件出发
            if (OnLoadOK != null)
            {
                // WebBrowser can raise DocumentCompleted more than once for a single page that
                // contains frames, so OnLoadOK may fire several times.
                OnLoadOK();
            }
        }

        //大小变化
        protected override void OnSizeChanged(EventArgs e)
        {
            // The browser is not docked (the designer gives it a fixed location and size), so it
            // is resized here to 2 pixels wider and taller than the control, pushing its edges
            // just past the visible area.
            ieBrowser1.Size = new Size(this.Width + 2, this.Height + 2);
            base.OnSizeChanged(e);
        }

        //浏览器关闭
        public event eventQuit Quit;
        private void ieBrowser1_Quit(object sender, EventArgs e)
        {
            //引发浏览器窗口关闭事件
            if (Quit != null)
            {
                // The browser's sender and arguments are not forwarded; subscribers receive only
                // the notification.
                Quit();
            }
        }

        /// <summary>
        /// 查看一下是否可以后退
        /// </summary>
        /// <returns></returns>
        public bool isBack()
        {
            bool flag_back;

            // Reads CanGoBack at call time; callers can check it before calling Back.
            flag_back = ieBrowser1.CanGoBack;
            return flag_back;
        }

        /// <summary>
        /// 回达前一页面
        /// </summary>
        public void Back()
        {
            // WebBrowser.GoBack returns false when there is no history instead of throwing; that
            // result is discarded here.
            ieBrowser1.GoBack();
        }

        /// <summary>
        /// 亲进到下一页面
        /// </summary>
        public void Forward()
        {
            ieBrowser1.GoForward();
        }

        public bool isForward()
        {
            bool flag_forward;

            // Mirrors isBack for the forward history.
            flag_forward = ieBrowser1.CanGoForward;
            return flag_forward;
        }

        /// <summary>
        /// 打开指定URL
        /// </summary>
        /// <param name="url"></param>
        public void OpenUrl(string url)
        {
            // The string goes to WebBrowser.Navigate unchanged; the StartNavigate and Navigated
            // handlers above report the resulting navigation.
            ieBrowser1.Navigate(url);
        }

        /// <summary>
        /// 终止下载
        /// </summary>
        public void Stop()
        {
            ieBrowser1.Stop();
        }

        /// <summary>
        /// 刷新。
        /// </summary>
        public void Refresh()
        {
            // Normal is the refresh option that does not force the cache to be bypassed.
            ieBrowser1.Refresh(WebBrowserRefreshOption.Normal);
        }

        /// <summary>
        /// 获取当前URL
        /// </summary>
        /// <returns></returns>
        public string GetUrl()
        {
            Uri _url;
            string returnurl;

            // Requires a loaded document, since the URL is read through ieBrowser1.Document;
            // AbsoluteUri returns the full escaped form.
            _url = ieBrowser1.Document.Url;
            returnurl = _url.AbsoluteUri;
            return returnurl;
        }

        /// <summary>
        /// 打开新窗口事件
        /// </summary>
        public event OpenNewWindow OnOpenNewWindow;

        /// <summary>
        /// 导航到新页面之前触发
        /// </summary>
        public event StartNavigate OnStartNavigate;

        /// <summary>
        /// 激活选项卡Title名称修改时
        /// </summary>
        public event TileChanged OnTileChanged;

        /// <summary>
        /// 当下载完毕激活激发
        /// </summary>
        public event LoadOK OnLoadOK;

        /// <summary>
        /// 导航完成
        /// </summary>
        public event Navigate OnNavigate;

        /// <summary>
        /// 状态栏文字修改完成
        /// </summary>
        public event StatusTextChanged OnStatusTextChanged;

        /// <summary>
        /// 下载过程
        /// </summary>
        public event ProgressChanged OnProgressChanged;
        #endregion
    }
}
