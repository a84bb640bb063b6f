/*
 * A dialog form that, on Load, fills itself with a WebConView and navigates it to the URL given at
 * construction; the page only loads if WebConView.init has already run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WebPopup
{
    class BrowserPopupForm : System.Windows.Forms.Form
    {
        string url;
        LanriNex.SystemPlugin.WebControl.WebConView webConView;
        private IContainer components;

        public BrowserPopupForm(string url)
        {
            this.url = url;
            InitializeComponent();
            this.Load += frmWebView_Load;
            this.Closing += frmWebView_Closing;
        }

        private void frmWebView_Load(object sender, EventArgs e)
        {
            // The null check keeps a repeated Load from adding a second browser to the form.
            if(webConView == null)
            {
                webConView = new LanriNex.SystemPlugin.WebControl.WebConView(this,true);
            }
            webConView.Url = url;
        }

        void frmWebView_Closing(object sender, CancelEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmWebView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(819, 663);
            this.KeyPreview = true;
            this.Name = "frmWebView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "阜外工业设计平台  --  浏览器组件";
            this.ResumeLayout(false);

        }
    }
}
