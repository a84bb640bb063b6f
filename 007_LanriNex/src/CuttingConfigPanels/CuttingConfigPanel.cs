/*
 * Wraps one text-style settings control in a scrollable panel and passes everything through to it:
 * SetMapHost fills its option lists, IsConfigValid returns its validation result, BuildConfig
 * copies its style into a new x1Config, and ApplyConfig loads a config's style back into it.
 */
using RalvoDor._3输出.导航.MapForm;
using System.Windows.Forms;
using LanriNex.CADBase.Tool.ZJDraw.CuttingConf;
namespace CuttingConfigPanels
{
    /// <summary>
    /// 面阴影线剖面张张式样配置
    /// </summary>
    partial class CuttingConfigPanel : UserControl
    {
        /// <summary>
        /// 设置显示缓存张
        /// </summary>
        /// <param name="v"></param>
        public void SetMapHost(zdCachOp v)
        {
            this.x1_文字样式配置Ctrl_基础.PopulateOptionLists(v);
        }

        public bool IsConfigValid()
        {
            return x1_文字样式配置Ctrl_基础.ValidateInput();
        }

        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        public x1Config BuildConfig()
        {
            x1Config r = new x1Config();
            r.注记 = x1_文字样式配置Ctrl_基础.GetStyleConfig();
            return r;
        }

        /// <summary>
        /// 设置配置
        /// </summary>
        /// <param name="cfg"></param>
        public void ApplyConfig(x1Config cfg)
        {
            // A null cfg throws here, before the control is reached.
            x1_文字样式配置Ctrl_基础.ApplyStyleConfig(cfg.注记);
        }
    }
}
