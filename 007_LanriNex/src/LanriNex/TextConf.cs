/*
 * Holds the serializable settings for an annotation text: position, font style, size, color, layer
 * and disabled flag. The defaults are checked against the drawing's font and layer tables.
 */
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix;
using System;
namespace LanriNex
{
    [Serializable]
   public  class TextConf
   {
        public string 注记位置;
        public string 字体样式;
        public double 字体大小;
        public CADColor 字体颜色;
        public string 字体图层;
        public bool is禁用;
        public TextConf()
        {
            注记位置 =("中心注记");
            字体样式 = "";
            字体大小 = 1;
            字体颜色= CADColor.红;
            字体图层 = "图形数据";
            EnsureFontAndLayer();
        }
        /// <summary>
        /// 检查不可修复 图层 样式
        /// </summary>
        public void EnsureFontAndLayer()
        {
            // An unknown style falls back to the first entry of the font table, so the table must
            // hold at least one style. An unknown layer falls back to "图形数据".
            if (CadUtil.TabOps.font.GetObj(字体样式) == null)
            {
                字体样式= CadUtil.TabOps.font.objs[0].Name;
            }
            if (CadUtil.TabOps.layer.GetLayer(字体图层) == null)
            {
                字体图层 = "图形数据";
            }
        }
        public TextConf(TextConf tc)
        {
            注记位置 =("中心注记");
            字体样式 = "";
            字体大小 = 1;
            字体颜色 = CADColor.红;
            字体图层 = "图形数据";
            EnsureFontAndLayer();
            // The defaults and the check run first, then every field is taken from tc. The copy
            // therefore keeps tc's style and layer exactly as they are.
            注记位置 = tc.注记位置;
            字体样式=tc.字体样式;
            字体大小=tc.字体大小;
            字体颜色 = tc.字体颜色;
            字体图层 = tc.字体图层;
            is禁用 = tc.is禁用;
        }
   }
}
