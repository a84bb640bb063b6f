/*
 * A small help icon control that shows help text in a popup when it is clicked. The popup is shown
 * against HelpCon when one is set, otherwise against the button itself. Pointer enter and leave
 * swap the icon and repaint it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI.Properties;

namespace CoreUI.Cons.baseCon
{
    public class HelpButtion : Control
    {
        /// <summary>
        /// Set by the enter and leave handlers and read by the paint handler to choose the icon.
        /// </summary>
        bool IsMouseIn;

        [Description("单击帮助按钮后显示的提示文本")]
        [Localizable(true)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string HelpText { get; set; }

        [Description("提示文本显示在那个控件中间")]
        public Control HelpCon { get; set; }
        
        /// <summary>
        /// An empty argument falls back to HelpText, so callers can show the configured text or
        /// pass their own.
        /// </summary>
        public void ShowHelp(string text = "")
        {
            if (text == "")
            {
                text = HelpText;
            }
            // HelpCon takes priority, so the popup appears over that control instead of the
            // button.
            if (HelpCon != null)
            {
                CoreSYS.Steep.SteepShowhd(HelpCon, CoreSYS.Steep.GetHtml("信息栏", text));
                return;
            }
            CoreSYS.Steep.SteepShowhd(this, CoreSYS.Steep.GetHtml("信息栏", text));
        }

        private void HelpButtion_MouseUp(object sender, MouseEventArgs e)
        {
            ShowHelp(HelpText);
        }

        private void HelpButtion_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bmp;
            bmp = Resources.help;
            if (IsMouseIn)
            {
                bmp = Resources.help_mouseIn;
            }
            // The hover icon is drawn one pixel down and right to give a pressed-in look.
            if (!IsMouseIn)
            {
                e.Graphics.DrawImage(bmp, 0, 0);
                return;
            }
            e.Graphics.DrawImage(bmp, 1, 1);
        }

        private void HelpButtion_MouseLeave(object sender, EventArgs e)
        {
            IsMouseIn = false;
            Refresh();
        }

        private void HelpButtion_MouseEnter(object sender, EventArgs e)
        {
            IsMouseIn = true;
            Refresh();
        }
    }
}
