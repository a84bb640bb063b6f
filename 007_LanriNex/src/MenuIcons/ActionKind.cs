using System.Drawing;

namespace MenuIcons
{
    /// <summary>
    /// 菜单图标：原资源图片已不在，改用 FontAwesome 字符画出（没有该字体时用占位图）
    /// </summary>
    internal static class ActionKind
    {
        /// <summary>
        /// Any failure to draw the glyph falls back to a placeholder, so every menu item still gets
        /// an image.
        /// </summary>
        static Image Icon(int c)
        {
            try { return CoreUI.FontAwesome.GetImage(c); }
            catch (System.Exception) { return CoreUI.SX.Placeholder(); }
        }

        /// <summary>显示窗体</summary>
        public static Image ShowFormIcon() { return Icon(0xf2d0); }

        /// <summary>打开配置</summary>
        public static Image OpenConfigIcon() { return Icon(0xf013); }

        /// <summary>隐藏</summary>
        public static Image HiddenIcon() { return Icon(0xf070); }

        /// <summary>删除</summary>
        public static Image 删除 { get { return Icon(0xf1f8); } }
    }
}
