/*
 * Maps source layer names to a target layer name: Add registers a name with its group of source
 * layers, and 图层转义 scans the groups in insertion order to find the one holding a given layer.
 */
using System.Collections.Generic;
using System.Linq;

namespace BellaLor
{
    /// <summary>
    /// 图层转换类
    /// </summary>
    public class LayerConvert
    {
        /// <summary>
        /// 属图层对应数据
        /// </summary>
        List<LayerConvertDat> m_listLayCon = new List<LayerConvertDat>();

        /// <summary>
        /// 转换成D2000图层
        /// </summary>
        public string 图层转义(string layer)
        {
            // Linear scan, so if a layer is in several groups, the earliest-added group's name is
            // returned.
            foreach (LayerConvertDat item in m_listLayCon)
            {
                foreach (string dat in item.lays)
                {
                    if (dat == layer)
                    {
                        return item.name;
                    }
                }
            }
            // Unmatched layers yield an empty string, not null.
            return "";
        }

        /// <summary>
        /// 增加转换图层
        /// </summary>
        public void Add(string name, List<string> lays)
        {
            LayerConvertDat layDat = new LayerConvertDat();
            layDat.name = name;
            // ToList copies the list, so later edits to the caller's list don't alter the mapping.
            layDat.lays = lays.ToList();
            m_listLayCon.Add(layDat);
        }
    }

    public class LayerConvertDat
    {
        public string name;
        public List<string> lays;
        public LayerConvertDat() { lays = new List<string>(); }
    }
}
