using LanveRix;
using RalvoDor;

namespace LanriNex.Ribbon
{
    public partial class 图层功能
    {
        /// <summary>
        /// 属性编辑器：编辑选中对象的属性
        /// </summary>
        [功能(功能名称 = "属性编辑器", 默认命令 = "LXPOL", 排序 = 3)]
        public void 属性编辑器()
        {
            LanriNex.Tool.Pols.PolEditView.ShowGeParForm_(CadUtil.Exp.sel.SelectObjs("选择对象").ToArray());
        }
    }
}
