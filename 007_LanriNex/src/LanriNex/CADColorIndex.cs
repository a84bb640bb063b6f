/*
 * Names AutoCAD Color Index values: 256 and 0 are the by-layer and by-block codes, and 1 to 9 are
 * fixed palette colours.
 */
namespace LanriNex
{
    public static class CADColorIndex
    {
        /// <summary>
        /// 随图层
        /// </summary>
        public static int 随图层=256;
        /// <summary>
        /// 随块
        /// </summary>
        public static int byBlock = 0;
        
        public static int 红 = 1;
        
        public static int 黄 = 2;

        public static int 绿 = 3;

        public static int 青 = 4;

        public static int 蓝 = 5;
        
        public static int 紫 = 6;
        
        public static int 白 = 7;
        
        /// <summary>
        /// Indices 8 and 9 are the two grey entries of the standard palette.
        /// </summary>
        public static int 深灰 = 8;

        public static int 灰 = 9;
    }
}
