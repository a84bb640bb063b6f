using RalvoDor;

namespace LanriNex.Ribbon
{
    public partial class 图层功能
    {
        /// <summary>
        /// 导入 SHP：字段成为对象的属性。图层面板的“导入”菜单先把图层名交给 SelectLayForm，导入到那个图层；
        /// 没有图层名时新建一个以数据命名的图层
        /// </summary>
        [功能(功能名称 = "导入 SHP", 默认命令 = "LXSHPIN", 排序 = 5)]
        public void 导入SHP()
        {
            string layer = LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm;
            LanriNex.SystemPlugin.LayerMangager.SelectLayForm.SelLayerForm = "";
            LayerPanel.LayerPaletteView.ShowGisVerDialog(ValneBex.GisExp.shp, false, layer);
        }
    }
}
