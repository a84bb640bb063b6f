/*
 * Keeps annotation settings in six lists, one per annotation kind, and converts them to and from
 * one flat list of the shared MoveBase type. ToMoveBaseList flattens the lists, and
 * FromMoveBaseList rebuilds them from a flat list by checking each item's runtime type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TDQQ.s9;
using ZDTConfig = TDQQ.s9.ZDTConfig;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;

namespace BellaLor
{
  public class ZJConf: RalvoDor.记忆支持
    { 
       /// <summary>
       /// ToMoveBaseList needs all six lists to be non-null, or its foreach loops throw.
       /// </summary>
       public List<TDQQ.s9.ZDTConfig.Move1Config> 单行注记 ;
       public List<TDQQ.s9.ZDTConfig.MoveMuilConfig> 多行注记;
       public List<TDQQ.s9.ZDTConfig.MoveDisConfig> 沿线注记;
       public List<TDQQ.s9.ZDTConfig.MoveJZDConfig> 拐点注记;
       public List<TDQQ.s9.ZDTConfig.MoveZJ2Config> 分子分母;
       public List<TDQQ.s9.ZDTConfig.MoveZJ3Config> 分子分母面积;
        /// <summary>
        /// 从注记配置转到界面配置
        /// </summary>
        public List<ZDTConfig.MoveBase> ToMoveBaseList()
        {
            // Items are grouped by kind in this order. So a flat list [multi-line, single-line]
            // that goes through FromMoveBaseList comes back from here as [single-line,
            // multi-line].
            List<ZDTConfig.MoveBase> dats = new List<ZDTConfig.MoveBase>();
            foreach (ZDTConfig.Move1Config a in 单行注记) dats.Add(a); 
            foreach (ZDTConfig.MoveMuilConfig a in 多行注记) dats.Add(a);
            foreach (ZDTConfig.MoveDisConfig a in 沿线注记) dats.Add(a);
            foreach (ZDTConfig.MoveJZDConfig a in 拐点注记) dats.Add(a);
            foreach (ZDTConfig.MoveZJ2Config a in 分子分母) dats.Add(a);
            foreach (ZDTConfig.MoveZJ3Config a in 分子分母面积) dats.Add(a);

            return dats;
        }
        /// <summary>
        /// 从界面配置转到注记配置
        /// </summary>
        public void FromMoveBaseList(List<ZDTConfig.MoveBase> dats)
        {
            // The existing lists are replaced, not merged. A null item, or one matching none of
            // the six types, is dropped.
            单行注记 = new List<ZDTConfig.Move1Config>(); 
            多行注记 = new List<ZDTConfig.MoveMuilConfig>();
            沿线注记 = new List<ZDTConfig.MoveDisConfig>();
            拐点注记 = new List<ZDTConfig.MoveJZDConfig>();
            分子分母 = new List<ZDTConfig.MoveZJ2Config>();
            分子分母面积 = new List<ZDTConfig.MoveZJ3Config>();
            foreach (ZDTConfig.MoveBase a in dats)
            {
                // These checks are separate, not else-if, so an item that passes several tests is
                // added to every matching list.
                if (a is ZDTConfig.Move1Config) 单行注记.Add(a as ZDTConfig.Move1Config);
                if (a is ZDTConfig.MoveMuilConfig) 多行注记.Add(a as ZDTConfig.MoveMuilConfig);
                if (a is ZDTConfig.MoveDisConfig) 沿线注记.Add(a as ZDTConfig.MoveDisConfig); 
                if (a is ZDTConfig.MoveJZDConfig) 拐点注记.Add(a as ZDTConfig.MoveJZDConfig);  
                if (a is ZDTConfig.MoveZJ2Config) 分子分母.Add(a as ZDTConfig.MoveZJ2Config); 
                if (a is ZDTConfig.MoveZJ3Config) 分子分母面积.Add(a as ZDTConfig.MoveZJ3Config); 
            }
        }
    }
}
