using System.Runtime.InteropServices;

namespace CoreUI
{
    /// <summary>
    /// 系统菜单的 user32 调用（TaskMenu 用）
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// GetSystemMenu returns the handle that DeleteMenu takes as hMenu.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetSystemMenu(int hWnd, int bRevert);

        [DllImport("user32.dll")]
        public static extern int DeleteMenu(int hMenu, int uPosition, int uFlags);
    }
}
