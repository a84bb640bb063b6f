/*
 * Hosts an ExtendedWebBrowser child control and re-raises its events as simpler, argument-light
 * events for the owner. The constructor wires each browser event to a private handler, and each
 * handler raises its public event only if something has subscribed. Progress and new-window
 * handlers reduce raw browser data to a percent string or a numeric context code. The remaining
 * public methods pass navigation commands straight through to the child browser.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using PELVILIA.Browser;

namespace PELVILIA
{
	/// <summary>
	/// Description of PELVILIABrowser.
	/// </summary>
	
	public partial class PELVILIABrowser : System.Windows.Forms.UserControl {
		public delegate void eventQuit();
		public event eventQuit Quit;
		public delegate void OpenNewWindow(string url, bool byMouse, int Context, BrowserExtendedNavigatingEventArgs e);
		public event OpenNewWindow OnOpenNewWindow;
		public delegate void StartNavigate(string url);
		public event StartNavigate OnStartNavigate;
		public delegate void TileChanged(string title);
		public event TileChanged OnTileChanged;
		public delegate void LoadOK();
		public event LoadOK OnLoadOK;
		public delegate void Navigate();
		public event Navigate OnNavigate;
		
		public delegate void StatusTextChanged(string text);
		public event StatusTextChanged OnStatusTextChanged;
		
		public delegate void ProgressChanged( long cuPr, long CoutPr, string text);
		public event ProgressChanged OnProgressChanged;
		public PELVILIABrowser() {
			
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			ieBrowser1.Navigated += on_Navigated;
			ieBrowser1.StatusTextChanged += on_StatusTextChanged;
			ieBrowser1.ProgressChanged += on_ProgressChanged;
			ieBrowser1.StartNewWindow += on_StartNewWindow;
			// Quit carries no data, so an inline delegate forwards it without a named handler.
			ieBrowser1.Quit += delegate { if (Quit != null) Quit(); };
			ieBrowser1.StartNavigate += on_StartNavigate;
			ieBrowser1.DocumentTitleChanged += on_DocumentTitleChanged;
			ieBrowser1.DocumentCompleted += on_DocumentCompleted;
		}
		void on_Navigated(object a, WebBrowserNavigatedEventArgs b)
		{
			if(OnNavigate != null)
				OnNavigate();
		}
		void on_ProgressChanged(object a, WebBrowserProgressChangedEventArgs b)
		{
			// Values of -1 and 0 skip reporting, so no "0%" text is ever raised.
			if (b.CurrentProgress == -1) return;
			if (b.CurrentProgress == 0) return;
			// For example, 5 of 100 gives 5.0, which becomes " 5%". A zero maximum yields
			// infinity, which the next check drops.
			float progress = ((float)b.CurrentProgress / (float)b.MaximumProgress) * 100F;
			if (progress > 100F) return;
			var text = ((int)progress).ToString() + "%";
			// Pads one-digit percentages so the text stays three characters wide.
			if (progress < 10) text = " " + text;
			if (OnProgressChanged != null)
				OnProgressChanged(b.CurrentProgress ,b.MaximumProgress, text);
		}
		void on_StatusTextChanged(object a, EventArgs b)
		{
			if (OnStatusTextChanged != null)
				OnStatusTextChanged(ieBrowser1.StatusText);
		}
		void on_StartNewWindow(object a, BrowserExtendedNavigatingEventArgs b)
		{
			bool byMouse = false;
			int Context = 0;
			UrlContext uc = b.NavigationContext;
			// These checks compare exact values, not flag bits, so any extra flag misses every
			// case and leaves Context 0 with byMouse false. Later matches override earlier ones.
			if (uc == (UrlContext.UserInited | UrlContext.UserFirstInited)) {
				Context = 1; byMouse = true;
			}
			if (uc == (UrlContext.UserInited | UrlContext.UserFirstInited | UrlContext.OverrideKey)) {
				Context = 1; byMouse = false;
			}
			// The raw values 134, 142 and 65670 map to context 3.
			if (uc == (UrlContext)134) {
				Context = 3; byMouse = true;
			}
			if (uc == (UrlContext)142) {
				Context = 3; byMouse = false;
			}
			if (uc == (UrlContext)65670) {
				Context = 3; byMouse = true;
			}
			if (OnOpenNewWindow != null)
				OnOpenNewWindow(b.Url.OriginalString, byMouse, Context, b);
		}
		void on_StartNavigate(object a, BrowserExtendedNavigatingEventArgs b)
		{
			if (OnStartNavigate != null)
				OnStartNavigate(b.Url.ToString());
		}
		void on_DocumentTitleChanged(object a, EventArgs b)
		{
			var title = ieBrowser1.DocumentTitle;
			// An empty or null title falls back to "Tab".
			if (string.IsNullOrEmpty(title)) title = "Tab";
			if (OnTileChanged != null) OnTileChanged(title);
		}
		void on_DocumentCompleted(object a, WebBrowserDocumentCompletedEventArgs b)
		{
			if(OnLoadOK != null)
				OnLoadOK();
		}
		
		protected override void OnSizeChanged(EventArgs e)
		{
			// Keeps the browser 2 pixels larger than this control in each dimension, so 424 by 269
			// gives 426 by 271.
			ieBrowser1.Size = new Size(this.Width + 2, this.Height + 2);
			base.OnSizeChanged(e);
		}
		
		public bool isBack()
		{
			return ieBrowser1.CanGoBack;
		}
		public void Back()
		{
			ieBrowser1.GoBack();
		}
		public void Forward()
		{
			ieBrowser1.GoForward();
		}
		public bool isForward()
		{
			return ieBrowser1.CanGoForward;
		}
		public void OpenUrl(string url)
		{
			ieBrowser1.Navigate(url);
		}
		public void Stop()
		{
			ieBrowser1.Stop();
		}
		public void Refresh()
		{
			ieBrowser1.Refresh(WebBrowserRefreshOption.Normal);
		}
		public string GetUrl()
		{
			// Reads the URL from the loaded document.
			return ieBrowser1.Document.Url.AbsoluteUri;
		}
	}
}
