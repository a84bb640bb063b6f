/*
 * Holds adjustable settings as public mutable fields with defaults: several on/off flags, an angle
 * of 2.5, length limits of 15 and 3, and a point count of 15.
 */
namespace LanveRix.Engine.CadDatOp
{
    /// <summary>
    /// 界址点简化配置
    /// </summary>
    public class BoundaryPointConfig
    {
        /// <summary>
        /// Adds nothing, so a new instance carries the initializer defaults.
        /// </summary>
        public BoundaryPointConfig()
        {

        }
        public bool 启用精简界址点 = true;

        public bool 保留重叠点 = true;
        public bool 保留大角度拐点 = true;
        public double 保留角度 = 2.5;

        public bool 是否限制长度 = false;
        public double 限制长度 = 15;//界址线在该长度内都有界址点

        public bool 是否限制最小长度 = false;
        public double 限制最小长度 = 3;//界址线在该短的长度内 界址点抽稀

        public bool 允许共用界址点 = true;
        public bool dbcjzd开启最大界址点限制 = false;
        public int dbcjzd最大界址点数量 = 15;
    }
}
