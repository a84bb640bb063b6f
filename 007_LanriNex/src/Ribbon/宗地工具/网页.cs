using LanveRix;
using RalvoDor;

namespace LanriNex.Ribbon
{
    [功能组(功能名称 = "网页", 排序 = 7)]
    public class 网页功能
    {
        /// <summary>
        /// 网页视图（浏览器组件）：在窗口里打开输入的网址
        /// </summary>
        [功能(功能名称 = "网页视图", 默认命令 = "LXWEB", 排序 = 1)]
        public void 网页视图()
        {
            string url = CadUtil.Exp.sel.CinString("输入网址");
            if (url == "") return;
            if (!LanriNex.SystemPlugin.WebControl.WebConView.isInit) LanriNex.SystemPlugin.WebControl.WebConView.init();
            new WebPopup.BrowserPopupForm(url).Show(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }
    }
}
