/*
 * Holds named lists of layer names in one shared instance: callers register a list under a name
 * with Add, then ask isLayer whether a layer name appears in it. Repeated names are kept as
 * separate entries and all of them are searched.
 */
using System.Collections.Generic;

namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    public class AnchorLayerOp
    {

        //錨得對應圖層配置
        public List<AnchorLayerConfig> dats = new List<AnchorLayerConfig>();


        public static AnchorLayerOp Instance=new AnchorLayerOp();

        /// <summary>
        /// Scans every config whose name equals Confname and returns true on the first exact,
        /// case-sensitive match of enName; otherwise false.
        /// </summary>
        public bool isLayer(string Confname, string enName)
        {
            foreach (AnchorLayerConfig conf in dats)
            {
                if(conf.name==Confname)
                {
                    foreach (string str in conf.layers)
                    {
                        if(str==enName)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 添加集
        /// </summary>
        public void Add(string name,List<string>lays)
        {
            AnchorLayerConfig conf = new AnchorLayerConfig();
            conf.name = name;
            // The caller's list is kept by reference, so later changes to it affect lookups.
            conf.layers = lays;
            dats.Add(conf);
        }

    }

    public class AnchorLayerConfig
    {
        public string name;

        public List<string> layers;

        public AnchorLayerConfig()
        {
            name = "";
            layers = new List<string>();
        }
    }

}
