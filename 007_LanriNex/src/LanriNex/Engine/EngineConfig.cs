using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CoreSYS;
using System.Xml.Serialization;


namespace LanriNex.Engine
{
    /// <summary>
    /// 引擎 设置存储节点
    /// 重要注意 所有参数必须为public,否则xml读取不到
    /// 可以新加
    /// </summary>
    [Serializable]
    public  class EngineConfig : CoreSYS.XmlBase 
    {
        /// <summary>
        /// Every setting must stay a public field, since XmlSerializer only reads and writes public
        /// members; a private or renamed field silently falls back to its default.
        /// </summary>
        public bool sz启用二次默认四至;
        public bool sz四至微调;  // bool 默认开启
        public double sz二次外推距离;
        public string sz二次四至文本;

        public bool zsz优先采用权利人作为四至;// 默认 开启
        public List<string> zsz四至特征线图层;// 默认[]
        /// <summary>
        /// Comma-separated list of land class names, set to three entries by the constructor.
        /// </summary>
        public string DefaultText; //地类图斑 - 预留地类图斑 - 村庄用地

        public bool sz是否绘制四至预览线; // false 不绘制
        public bool sz是否输出部分四至;  //默认为开启 输出地块区域包含的图元中 选择满足条件的四至特征线构成部分四至
        public int sz最大输出多少根线;  //默认为5 如果多于5根 则只输出 文本部分个数
        public bool sz开启四至截取; // 默认开启
        public int sz四至截取个数; // 2
        public string sz四至间隔符; // _ 间隔符

        public List<string> 构面原始图层;
        public string 构面输出图层;
        public double 构面最小面积; // 面积小于该值的不输出出来
        public bool 构面删除; // 默认全部删除

        
        public string ftExcelPath; // 面积分摊表格Excel
        public string ftBSM图层; // 含有BSM信息
        public int ft分摊系数; // 面积分摊系数
        public string ft地块多边形图层;// 面积分摊的地块多边形图层
        public string ft地块输出图层; // 切割出来的地块多边形图层
        public string ft挂接码输出图层; // 输出的挂接码图层
        public bool ft删除原始; // 切割后删除原始地块图层
        public int ft切割算法;
        public int ft最大尝试次数;
        public string ft引导线图层;
        public bool ft优先切割面积大的;


        //------------------------------ZJText---------------------
        public string zjLayer1;
        public string zjLayer2;
        public string zjLayer3;
        public string zjLayer4;

        /// <summary>
        /// Nested settings objects are created inline so they are never null even when the XML
        /// omits them.
        /// </summary>
        public ZJTextConf ZJ1muil = new ZJTextConf();
        public ZJTextConf  ZjText = new ZJTextConf();

        public FractionLabel SecondZjConf = new FractionLabel();
        public AreaFractionLabel ThirdZjConf= new AreaFractionLabel();

        //------------------------------打印设置------------------
        public string dy打印机名称;
        public string dy纸张;// A4 A3 
        public bool dy是否横向; //true     
        /// <summary>
        /// Set to 1 by the constructor; the value decides how multithreaded work is split, which
        /// affects neighbour text output.
        /// </summary>
        public int dy任务分配方式;//1          =1 是按照正常的id进行分成   这个一定要注意多线程的 四至
        //------------------------
        public double cg距离容差;
        public double cg直线点容差;
        public double cg回头线容差;
        /// <summary>
        /// Default 0.7; together with cgRanMax (0.99) it bounds the ratio used in simplification,
        /// and values above the max count as not simplified.
        /// </summary>
        public double cgRanMin;//0.7bm 不参与抽稀 20%小于0.7才能纳入四至
        public double cgRanMax;//0.99 大于这个值则认为没有抽稀

        public bool outShpIsZ;

        
        public static EngineConfig Read()
        {
            // Loads engineConfig.xml from the program folder; the factory supplies a default-filled
            // object when the file is missing or unreadable.
            return Read(OSEnvironment.RunPath_Dir() + @"/engineConfig.xml", XmlIO<EngineConfig>.GetType(), () => new EngineConfig()) as EngineConfig;
        }


        /// <summary>
        /// Defaults set here stand for any setting left unset; fields not assigned keep the
        /// language defaults (false, 0, null).
        /// </summary>
        public EngineConfig()
        {
            sz二次外推距离 = 30;
            sz二次四至文本 = ""; 
            sz四至微调 = true;

            zsz优先采用权利人作为四至 = true;
            zsz四至特征线图层 = new List<string>();
            DefaultText = "地类图斑,预留地类图斑,村庄用地";

            sz是否输出部分四至 = true;
            sz最大输出多少根线 = 5;

            sz开启四至截取 = true;
            sz四至截取个数 = 2; // 2
            sz四至间隔符 = "_"; // _ 间隔符

            构面原始图层 = new List<string>();
            构面输出图层 = ""; 
            构面最小面积 = 1;
            构面删除 = true;

            //--------面积分摊
            ftExcelPath = "";
            ftBSM图层 = "";
            ft地块多边形图层 = "";

            ft地块输出图层 = "";
            ft挂接码输出图层 = "";

            // Default upper bound of 10000 attempts for area cutting.
            ft最大尝试次数 = 10000;
            ft引导线图层 = "";

            //ZJ
            zjLayer1 = "";
            zjLayer2 = "";
            zjLayer3 = "";
            zjLayer4 = "";

            //dy
            dy打印机名称 = "";
            dy纸张 = "";// A4 A3 
            dy是否横向 = true; //true     

            dy任务分配方式 = 1;//1          =1 是按照正常的id进行分成   这个一定要注意多线程的 四至

            ////------------------------
            cg距离容差 = 0.002;
            cg直线点容差 = 0.00001;
            cg回头线容差 = 1.0;
            cgRanMin = 0.7;//0.7bm 不参与抽稀 20%小于0.7才能纳入四至
            cgRanMax = 0.99;//0.99 大于这个值则认为没有抽稀

        }

    }





}
