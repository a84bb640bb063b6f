namespace LanriNex.CADBase.Tool.ZJDraw.CuttingConf
{
    /// <summary>
    /// 距离注记配置
    /// </summary>
    public class ZJ_DisConfig
    {
        /// <summary>
        /// 距离注记是否使用表格
        /// </summary>
        public bool is启用表格 = false;
        /// <summary>
        /// 距离注记表格配置
        /// </summary>
        public ZJ_DisTableConfig tab = new ZJ_DisTableConfig();

        /// <summary>
        /// 距离注记文字样式
        /// </summary>
        public TextStyleConfig 注记 = new TextStyleConfig();

        /// <summary>
        /// 与线段的间隔距离
        /// </summary>
        public double 与线段间隔距离 = 500;

        /// <summary>
        /// 距离注记最短注记距离
        /// </summary>
        public double 最短注记距离 = 0.99999999;

        /// <summary>
        /// 距离注记是否注记在外部
        /// </summary>
        public bool 是否注记在外部 = true;

        /// <summary>
        /// 共线不注记
        /// </summary>
        public bool  共线不注记;

        /// <summary>
        /// 注记范围最小值
        /// </summary>
        public double minVal;
        /// <summary>
        /// 注记范围最大值
        /// </summary>
        public double maxVal;

        /// <summary>
        /// 是否合并距离注记
        /// </summary>
        public bool 是否合并注记 = false;
        /// <summary>
        /// 合并距离注记角度容差
        /// 两条线段夹角小于此值时，合并其注记
        /// 单位：度
        /// </summary>
        public double 合并注记角度容差 = 0;

        /// <summary>
        /// 是否启用旋转
        /// </summary>
        public bool 启用旋转 = true;

        /// <summary>
        /// 是否智能调整字头方向
        /// </summary>
        public bool 智能调整字头方向 = false;

        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public ZJ_DisConfig Copy()
        {
            // All settings carry over. The table settings object is shared with this instance.
            var r = new ZJ_DisConfig();
            r.is启用表格 = this.is启用表格;
            r.tab = this.tab;
            r.共线不注记 = this.共线不注记;
            r.minVal = this.minVal;
            r.maxVal = this.maxVal;
            r.启用旋转 = this.启用旋转;
            r.智能调整字头方向 = this.智能调整字头方向;

            // The text style is copied rather than shared, so editing the copy's style leaves this
            // instance untouched.
            r.注记 = this.注记.Copy();
            r.与线段间隔距离 = this.与线段间隔距离;
            r.最短注记距离 = this.最短注记距离;
            r.是否注记在外部 = this.是否注记在外部;
            r.是否合并注记 = this.是否合并注记;
            r.合并注记角度容差 = this.合并注记角度容差;

            return r;
        }
    }
}
