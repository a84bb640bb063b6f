// Stand-in for MiniblinkSharp (the miniblink web view), not its code: there is no embedded browser
// engine here. SkyBrowser is a panel that shows the page's address as a link and opens the page in
// the system browser; MiniBlink's engine calls do nothing but count the engine up and down.
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace MiniblinkSharp
{
    /// <summary>Mouse state flags of a wheel event (left/right/middle button, shift, control).</summary>
    [Flags]
    public enum wkeMouseFlags : uint
    {
        WKE_LBUTTON = 0x01, WKE_RBUTTON = 0x02, WKE_SHIFT = 0x04, WKE_CONTROL = 0x08, WKE_MBUTTON = 0x10,
    }
}

namespace MiniblinkSharp.MiniBlinkAPI
{
    public static class MiniBlink
    {
        public static bool IsInitialized { get; private set; }
        public static void wkeInitialize() { IsInitialized = true; }
        public static void wkeFinalize() { IsInitialized = false; }
        /// <summary>No page is drawn here, so a wheel event has nothing to scroll.</summary>
        public static bool wkeFireMouseWheelEvent(IntPtr webView, int x, int y, int delta, uint flags) { return webView != IntPtr.Zero; }
    }
}

namespace MiniblinkSharp.SkyBrowserAPI
{
    public class SkyBrowser : Panel
    {
        readonly LinkLabel link = new LinkLabel { Dock = DockStyle.Top, AutoSize = true };
        string url = "";

        public SkyBrowser()
        {
            Controls.Add(link);
            link.LinkClicked += (s, e) => OpenUrl(url);
        }

        /// <summary>The view's handle (the panel's window handle once it is created).</summary>
        public IntPtr handle { get { return IsHandleCreated ? Handle : IntPtr.Zero; } }

        /// <summary>Setting the address shows it and opens it in the system browser.</summary>
        public string Url
        {
            get { return url; }
            set { url = value ?? ""; link.Text = url; if (url != "") OpenUrl(url); }
        }

        public static uint GetMouseFlags(MouseEventArgs e)
        {
            wkeMouseFlags f = 0;
            if ((e.Button & MouseButtons.Left) != 0) f |= wkeMouseFlags.WKE_LBUTTON;
            if ((e.Button & MouseButtons.Right) != 0) f |= wkeMouseFlags.WKE_RBUTTON;
            if ((e.Button & MouseButtons.Middle) != 0) f |= wkeMouseFlags.WKE_MBUTTON;
            if ((Control.ModifierKeys & Keys.Shift) != 0) f |= wkeMouseFlags.WKE_SHIFT;
            if ((Control.ModifierKeys & Keys.Control) != 0) f |= wkeMouseFlags.WKE_CONTROL;
            return (uint)f;
        }

        static void OpenUrl(string u)
        {
            try { if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", u); else Process.Start(u); }
            catch (Exception) { }
        }
    }
}
