/*
 * One text style setting, read and written by the cutting panel.
 */
namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    public class x1Config
    {
        public TextStyleConfig 注记 = new TextStyleConfig();
    }
}
