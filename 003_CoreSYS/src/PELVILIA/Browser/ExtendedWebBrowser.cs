using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELVILIA.Browser
{
    /// <summary>
    /// 新窗口打开方式标志（NWMF_* 值）
    /// </summary>
    [Flags]
    public enum UrlContext
    {
        /// <summary>
        /// These are bit flags and can be combined; OnNewWindow always passes UserInited |
        /// UserFirstInited.
        /// </summary>
        None = 0x0,
        Unloading = 0x1,
        UserInited = 0x2,
        UserFirstInited = 0x4,
        OverrideKey = 0x8,
        ShowHelp = 0x10,
        HtmlDialog = 0x20,
        FromDialogChild = 0x40,
        UserRequested = 0x80,
        UserAllowed = 0x100,
        ForceWindow = 0x10000,
        ForceTab = 0x20000,
        SuggestWindow = 0x40000,
        SuggestTab = 0x80000,
        InactiveTab = 0x100000,
    }

    /// <summary>
    /// 导航或打开新窗口前的事件参数，Cancel 为 true 时取消
    /// </summary>
    public class BrowserExtendedNavigatingEventArgs : CancelEventArgs
    {
        public BrowserExtendedNavigatingEventArgs(Uri url, string frame, UrlContext navigationContext)
        {
            Url = url;
            Frame = frame;
            NavigationContext = navigationContext;
        }

        public Uri Url { get; }
        public string Frame { get; }
        public UrlContext NavigationContext { get; }
    }

    /// <summary>
    /// WebBrowser 加上导航前、新窗口前与关闭事件
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNavigate;
        public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNewWindow;
        public event EventHandler Quit;

        protected override void OnNavigating(WebBrowserNavigatingEventArgs e)
        {
            // Plain navigations carry no context flags.
            var args = new BrowserExtendedNavigatingEventArgs(e.Url, e.TargetFrameName, UrlContext.None);
            StartNavigate?.Invoke(this, args);
            // Cancel is copied onto e before the base call, so the Navigating event raised there
            // already sees the handler's decision.
            e.Cancel = args.Cancel;
            base.OnNavigating(e);
        }

        /// <summary>
        /// 新窗口的地址取自状态栏（鼠标所指的链接）
        /// </summary>
        protected override void OnNewWindow(CancelEventArgs e)
        {
            Uri url;
            // When the status text is not an absolute URI, the current page address is used, or
            // about:blank when there is none.
            if (!Uri.TryCreate(StatusText ?? "", UriKind.Absolute, out url))
                url = Url ?? new Uri("about:blank");
            var args = new BrowserExtendedNavigatingEventArgs(url, null, UrlContext.UserInited | UrlContext.UserFirstInited);
            StartNewWindow?.Invoke(this, args);
            // As with navigation, the handler's Cancel is set before the base raises NewWindow.
            e.Cancel = args.Cancel;
            base.OnNewWindow(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Raised before the base teardown, while the control still exists.
            Quit?.Invoke(this, EventArgs.Empty);
            base.OnHandleDestroyed(e);
        }
    }
}
