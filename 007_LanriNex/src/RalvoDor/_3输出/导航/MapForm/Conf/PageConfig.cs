/*
 * Stores page settings in public fields, with defaults set in the constructor. Callers read and
 * overwrite the fields directly.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using CoreUI;
using RalvoDor._3输出.导航.MapForm;
using System.Drawing.Drawing2D;
using RalvoDor;
using RalvoDor._3输出;
using RalvoDor._3输出.导航.MapForm.Conf;
namespace RalvoDor._3输出.导航.MapForm.Conf
{
    /// <summary>
    /// 页面配置参数存储
    /// </summary>
    public class PageConfig
    {
        /// <summary>
        /// 纸张宽度
        /// </summary>
        public double 纸张宽度;
        /// <summary>
        /// 比例尺取整
        /// </summary>
        public double 比例尺取整倍数;
        /// <summary>
        /// 图框距离
        /// </summary>
        public double 图框留白距离;
        /// <summary>
        /// 注记字体单位
        /// </summary>
        public string 注记字体单位;
        /// <summary>
        /// 是否使用最大比例尺
        /// </summary>
        public bool 使用最大比例尺;
        /// <summary>
        /// The frame margin field is not set here, so it keeps the double default of 0. A new
        /// instance gets paper width 210, rounding multiple 1, a font unit from the string table,
        /// and maximum scale turned on.
        /// </summary>
        public PageConfig()
        {

            纸张宽度 = 210;
            比例尺取整倍数 = 1;
            注记字体单位 = Resources2.StringTable.GetString2(26536);

            使用最大比例尺 = true;
        }
    }
}
