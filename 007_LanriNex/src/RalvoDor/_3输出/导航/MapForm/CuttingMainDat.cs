/*
 * Holds the settings for one cutting output: page, partial-sheet, layout and zoom configs, plus
 * annotation settings kept as one typed list per category. The UI side works with a single mixed
 * list of MoveBase items. UItoZJ sorts such a list into the typed fields, and ZJToUI merges them
 * back. The constructor runs UItoZJ on an empty list, so every typed list starts empty rather than
 * null, which ZJToUI relies on when it enumerates them.
 */
using System.Collections.Generic;
using TDQQ.s9;
using LanriNex.CADBase.Tool.ZJDraw;
using ZDTConfig = TDQQ.s9.ZDTConfig;
using CuttingMoveConf = LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf;
namespace RalvoDor._3输出.导航.MapForm
{
    public class CuttingMainDat : 记忆支持
    { 
        //版本1支持
        public Conf.GeZoomConfig 裁剪图层;
        public Conf.PageConfig 纸张;
        public Conf.CuttingConifg 不满幅;
        public Conf.DesignConfig 排版;
        public Conf.GeZoomConfig 缩放_文本;
        public Conf.GeZoomConfig 缩放_圆圈;
        //版本2支持
        public List<TDQQ.s9.ZDTConfig.Move1Config> 单行注记;
        public List<TDQQ.s9.ZDTConfig.MoveMuilConfig> 多行注记;
        public List<TDQQ.s9.ZDTConfig.MoveDisConfig> 沿线注记;
        public List<TDQQ.s9.ZDTConfig.MoveJZDConfig> 拐点注记;
        public List<TDQQ.s9.ZDTConfig.MoveZJ2Config> 分子分母;
        public List<TDQQ.s9.ZDTConfig.MoveZJ3Config> 分子分母面积;
        public List<CuttingMoveConf.TableConfig> 表格;
        public List<CuttingMoveConf.CurStyleConfig> 裁剪样式;

        public string 图框文件名;

        /// <summary>
        /// 新设置：各部分取其默认值，每幅一行一列，无注记
        /// </summary>
        public CuttingMainDat()
        {
            裁剪图层 = new Conf.GeZoomConfig();
            纸张 = new Conf.PageConfig();
            不满幅 = new Conf.CuttingConifg();
            // Sets one row, one column and one layout column per sheet; the other configs keep
            // whatever their own constructors set.
            排版 = new Conf.DesignConfig { 行数 = 1, 列数 = 1, 排版列数 = 1 };
            缩放_文本 = new Conf.GeZoomConfig();
            缩放_圆圈 = new Conf.GeZoomConfig();
            UItoZJ(new List<ZDTConfig.MoveBase>());
        }

        /// <summary>
        /// 将裁剪码转换为类型数据
        /// </summary>
        /// <returns></returns>
        public List<TDQQ.s9.ZDTConfig.MoveBase> ZJToUI()
        {
            // The result is grouped by category in the fixed order below, not in the order UItoZJ
            // received the items. For example, passing [table, single-line] in and reading back
            // gives [single-line, table].
            List<TDQQ.s9.ZDTConfig.MoveBase> 状态s = new List<ZDTConfig.MoveBase>();
            // Each list is enumerated directly, so a list field set to null after construction
            // makes this throw.
            foreach (TDQQ.s9.ZDTConfig.Move1Config config in 单行注记)
            {
                状态s.Add(config);
            }
            foreach (TDQQ.s9.ZDTConfig.MoveMuilConfig config in 多行注记)
            {
                状态s.Add(config);
            }
            foreach (TDQQ.s9.ZDTConfig.MoveDisConfig config in 沿线注记)
            {
                状态s.Add(config);
            }
            foreach (TDQQ.s9.ZDTConfig.MoveJZDConfig config in 拐点注记)
            {
                状态s.Add(config);
            }
            foreach (TDQQ.s9.ZDTConfig.MoveZJ2Config config in 分子分母)
            {
                状态s.Add(config);
            }
            foreach (TDQQ.s9.ZDTConfig.MoveZJ3Config config in 分子分母面积)
            {
                状态s.Add(config);
            }
            foreach (CuttingMoveConf.TableConfig config in 表格)
            {
                状态s.Add(config);
            }
            foreach (CuttingMoveConf.CurStyleConfig config in 裁剪样式)
            {
                状态s.Add(config);
            }

            return 状态s;
        }
        /// <summary>
        /// 将类型的数据转为
        /// </summary>
        public void UItoZJ(List<ZDTConfig.MoveBase> dats)
        {
            // Fresh lists replace the old ones instead of clearing them, so a list obtained from a
            // field earlier keeps its previous contents.
            单行注记 = new List<ZDTConfig.Move1Config>();
            多行注记 = new List<ZDTConfig.MoveMuilConfig>();
            沿线注记 = new List<ZDTConfig.MoveDisConfig>();
            拐点注记 = new List<ZDTConfig.MoveJZDConfig>();
            分子分母 = new List<ZDTConfig.MoveZJ2Config>();
            分子分母面积 = new List<ZDTConfig.MoveZJ3Config>();
            表格 = new List<CuttingMoveConf.TableConfig>();
            裁剪样式 = new List<CuttingMoveConf.CurStyleConfig>();
            //遍历字段
            foreach (ZDTConfig.MoveBase item in dats)
            {
                // The type tests are independent ifs, not else-if, so an item is added to every
                // list whose type it matches. A null item, or one matching none of the eight
                // types, is dropped.
                if (item is ZDTConfig.Move1Config)
                {
                    单行注记.Add(item as ZDTConfig.Move1Config);
                }
                if (item is ZDTConfig.MoveMuilConfig)
                {
                    多行注记.Add(item as ZDTConfig.MoveMuilConfig);
                }
                if (item is ZDTConfig.MoveDisConfig)
                {
                    沿线注记.Add(item as ZDTConfig.MoveDisConfig);
                }
                if (item is ZDTConfig.MoveJZDConfig)
                {
                    拐点注记.Add(item as ZDTConfig.MoveJZDConfig);
                }
                if (item is ZDTConfig.MoveZJ2Config)
                {
                    分子分母.Add(item as ZDTConfig.MoveZJ2Config);
                }
                if (item is ZDTConfig.MoveZJ3Config)
                {
                    分子分母面积.Add(item as ZDTConfig.MoveZJ3Config);
                }
                if (item is CuttingMoveConf.TableConfig)
                {
                    表格.Add(item as CuttingMoveConf.TableConfig);
                }
                if (item is CuttingMoveConf.CurStyleConfig)
                {
                    裁剪样式.Add(item as CuttingMoveConf.CurStyleConfig);
                }
            }

        }
    }
}
