using System;
using LanriNex.Engine;
using System.Collections.Generic;
using LanriNex.Engine.CadDatOp;
using Simplicit.Net.Lzo;

namespace LanriNex
{
    /// <summary>
    /// Marked serializable so the whole settings object, including its lists and nested label and
    /// hatch settings, can be written out and read back as one graph.
    /// </summary>
    [Serializable]
    public class CurConfig
    {
        /// <summary>
        /// Shared default instance, created once by the static constructor before any member of the
        /// class is first used.
        /// </summary>
        public static CurConfig defCur;

        /// <summary>
        /// 控制点标绘定义目录
        /// </summary>
        public string printfName = "";

        #region 字体裁剪控制度

        /// <summary>
        /// 字体裁剪比例，默认为1.0。
        /// </summary>
        public double textZoom = 1;
        /// <summary>
        /// 是否启用字体裁剪比例功能，默认为启用。
        /// </summary>
        public bool isTextZoom = true;
        /// <summary>
        /// 输出字体裁剪比例时后续数字的累增基数。
        /// </summary>
        public double TextZoomAddNum;

        /// <summary>
        /// 圆裁剪比例，默认为1.0。
        /// </summary>
        public double circelZoom = 1;
        /// <summary>
        /// 是否启用圆裁剪比例功能，默认为启用。
        /// </summary>
        public bool isCircelZoom = true;
        /// <summary>
        /// 输出圆裁剪比例时后续数字的累增基数。
        /// </summary>
        public double CircelZoomAddNum;

        #endregion

        /// <summary>
        /// 权属线外延距离，单位毫米。
        /// 权属线外延控制参数
        /// </summary>
        public double z权属线外延距离 = 20;

        public double z权属线外延距离米
        {
            get
            {
                // Stored in millimetres; dividing by 1000 gives metres, e.g. the default 20 mm
                // becomes 0.02.
                return z权属线外延距离 / 1000;
            }
        }

        /// <summary>
        /// 权属线外延单位，为true时用延伸一段距离，否则经主界线闭合。
        /// </summary>
        public bool z权属线外延单位;

        /// <summary>
        /// 按输出矩形外延。
        /// </summary>
        public bool z按输出矩形外延 = false;

        /// <summary>
        /// 启用不规则裁剪
        /// </summary>
        public bool cj启用不规则裁剪 = true;

        /// <summary>
        /// 不需要注记的最大距离。
        /// </summary>
        public double 不注记的最大距离 = 5; //单位米

        /// <summary>
        /// 出图范围距离图廓的距离。
        /// </summary>
        public double z内图框留白距离 = 10;//单位毫米，距离图廓10毫米
        public double z内图框留白距离米
        {
            get
            {
                // Same millimetre-to-metre conversion: the default 10 mm margin reads as 0.01.
                return z内图框留白距离 / 1000;
            }
        }

        /// <summary>
        /// 需要裁剪的图形图层。
        /// </summary>
        public List<string> z需要裁剪的图层 = new List<string>();

        #region 1: 张纸出图参数设置

        /// <summary>
        /// 手工定义出图纸张宽。
        /// </summary>
        public double z纸张宽度 = 297;

        public double z纸张宽度米
        {
            get
            {
                // The default 297 mm width reads as 0.297.
                return z纸张宽度 / 1000;
            }
        }

        /// <summary>
        /// 比例尺分母倍数。
        /// </summary>
        public double z比例尺分母倍数;

        #endregion

        #region 色块排版规则

        /// <summary>
        /// 色块组定义数组。
        /// </summary>
        public List<ZJdat> ZJS = new List<ZJdat>();

        /// <summary>
        ///  1张纸4块地主图启用标志。
        /// </summary>
        public bool m1张纸4块地;

        /// <summary>
        /// 剩1个满幅标志。
        /// </summary>
        public bool m剩1个满幅;

        /// <summary>
        /// 比例尺满幅标志。
        /// </summary>
        public bool m比例尺满幅;

        /// <summary>
        /// 比例尺满幅分母(即这个比例尺以上，全图拉长)。
        /// </summary>
        public double m比例尺满幅_值 = 500;

        /// <summary>
        /// 注记区域已满幅。
        /// </summary>
        public bool m_注记区域满幅;

        /// <summary>
        /// 规定注记占用宽度。
        /// </summary>
        public double m_注记区域满幅_值 = 10;

        /// <summary>
        /// 固定行数。
        /// 以地块数计算。例如：
        /// 1.一行两列:那么最大行就设为1，最大列设为2
        /// 2.两行两列，那么最大行就设为2，最大列设为2
        /// 并且当指定的行是小于最大行，那么自动空白地块行，行只能指定小于最大行，否则报错，调正比例尺.如:你设为指定第一行空白，或列空白等。
        /// </summary>
        public int pb地块排版行数 = 4;

        /// <summary>
        /// 固定列数。
        /// </summary>
        public int pb地块排版列数 = 2;

        /// <summary>
        /// 自适应排版。
        /// </summary>
        public bool pb启用自适应排版 = true;

        /// <summary>
        /// 地块自适应排列的最小比例尺。
        /// </summary>
        public double pb自适应排版比例尺 = 1800;

        /// <summary>
        /// 多个地块排列时，设定合地块裁剪的距离。
        /// </summary>
        public double pb邻地块裁剪距离 = 0.3;

        #endregion

        #region 色块色彩规则

        /// <summary>
        /// 地块的色块规则。
        /// </summary>
        public ZJdat zj地物 = new ZJdat();

        /// <summary>
        /// Label settings for the parcel itself; the field initializer means it is never null on a
        /// fresh instance.
        /// </summary>
        public AreaFractionLabel zj本宗 = new AreaFractionLabel();
        /// <summary>
        /// Label settings for neighbouring parcels.
        /// </summary>
        public FractionLabel zj邻宗 = new FractionLabel();
        public AreaFractionLabel zjcl = new AreaFractionLabel();
        public ZJdat zjcljl = new ZJdat();

        /// <summary>
        /// Whether the reference content is printed; defaults to true.
        /// </summary>
        public bool zj是否打印参考 = true;

        public tcConf tc = new tcConf();
        #endregion

        #region 动态静态构造函数
        /// <summary>
        /// Runs once per application domain, so defCur is never null when read.
        /// </summary>
        static CurConfig()
        {
            defCur = new CurConfig();
        }
        #endregion
    }
    /// <summary>
    /// Must stay serializable, because CurConfig holds an instance in its tc field.
    /// </summary>
    [Serializable]
    public class tcConf
    {
        public Engine.CadDatOp.HatchType htype = Engine.CadDatOp.HatchType.预定义;

        /// <summary>
        /// 定义错误调查图斑的名字，为空代表全部
        /// </summary>
        public string name = "";

        /// <summary>
        /// 是否表示
        /// </summary>
        public bool isDraw;

        /// <summary>
        /// Default layer that receives the hatched patches.
        /// </summary>
        public string layer = "cjtp"; //错误图斑图层;

        public CADColor col = CADColor.白;

        /// <summary>
        /// 旋转角度
        /// </summary>
        public double angle = 0;
        /// <summary>
        /// Hatch scale factor, defaulting to 1.
        /// </summary>
        public double zoom = 1;

        public bool IsDrawYZ
        {
            get
            {
                if (!isDraw)
                    return false;
                // Requires drawing to be on and a non-blank name, even though a blank name is
                // documented as meaning all patches; a null name throws here.
                if (name.Trim() != "")
                    return true;
                return false;
            }
        }
    }
}
