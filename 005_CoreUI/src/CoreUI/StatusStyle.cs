using System;

namespace CoreUI
{
    /// <summary>
    /// 状态栏样式
    /// </summary>
    [Serializable]
    public class StatusStyle
    {
        // 状态栏的透明度
        public double Opacity;
        public PELVILIAFont Font;
        public ARGB BackColor;
        public ARGB FontColor;

        /// <summary>
        /// A new style leaves Opacity at 0, Font null and both colours at their defaults.
        /// </summary>
        public StatusStyle()
        {
        }

        public StatusStyle(double Opacity, PELVILIAFont Font, ARGB BackColor, ARGB FontColor)
        {
            this.Opacity = Opacity;
            this.Font = Font;
            this.BackColor = BackColor;
            this.FontColor = FontColor;
        }
    }
}
