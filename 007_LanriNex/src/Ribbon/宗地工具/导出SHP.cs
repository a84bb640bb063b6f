using RalvoDor;

namespace LanriNex.Ribbon
{
    public partial class 输出功能
    {
        [功能(功能名称 = "导出 SHP", 默认命令 = "LXSHP", 排序 = 2)]
        public void 导出SHP()
        {
            new TDQQ.outShp.OutShpForm().ShowDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow);
        }
    }
}
