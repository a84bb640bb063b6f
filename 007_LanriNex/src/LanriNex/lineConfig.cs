/*
 * Stores the settings for an annotation dividing line and turns them into a FenShuLine through
 * CreateLine.
 */
using LanveRix;
using System;

namespace LanriNex
{
    [Serializable]
   public  class lineConfig
   {
        public double BeiZen;
        public string layer;
        public CADColor ColorIndex;
        public double lineWidth;
        public bool isDraw;
        public bool isOK()
        {
            // A line that is not drawn needs no layer, so it passes whatever layer is set. A drawn
            // line passes only if its layer exists.
            if (isDraw==false)
            {
                return true;
            }
            if (CadUtil.TabOps.layer.GetLayer(layer)==null)
            {
                return false;
            }
            return true;
        }
        public void EnsureLayerExists()
        {
            if (CadUtil.TabOps.layer.GetLayer(layer)==null)
            {
                layer = "图形数据";
            }
        }
        /// <summary>
        /// 创建分数线
        /// </summary>
        public static FenShuLine CreateLine(lineConfig c)
        {
            FenShuLine fsx;
                // The color enum is passed as its integer value. isDraw is copied so that Draw2_
                // and Draw3_ can leave the line out.
                fsx = new FenShuLine(c.layer,((int)c.ColorIndex), c.BeiZen, c.lineWidth);
            fsx.isDraw = c.isDraw;
            return fsx;
        }
   }
}
