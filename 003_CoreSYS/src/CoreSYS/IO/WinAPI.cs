using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CoreSYS
{
    /// <summary>
    /// mouse_event 的动作标志（Win32 MOUSEEVENTF_* 值）
    /// </summary>
    [Flags]
    public enum MouseEventFlag : uint
    {
        LeftDown = 0x0002,
        LeftUp = 0x0004,
    }

    public static class WinAPI
    {
        [DllImport("User32.dll")]
        private static extern bool SetCursorPos(int X, int Y);
        /// <summary>
        /// The attribute binds to the extern declaration below it even though the documentation
        /// comment sits between them.
        /// </summary>
        [DllImport("User32.dll")]
        /// <summary>
        /// 模拟鼠标动作DllImport
        /// </summary>
        /// <param name="flags"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="data"></param>
        /// <param name="extraInfo"></param>
        public static extern void mouse_event(MouseEventFlag flags, int dx, int dy, uint data, UIntPtr extraInfo);
        /// <summary>
        /// 设置鼠标位置
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool SetMouseXY(int x, int y)
        {
            // Coordinates are screen pixels; the result is false when the system refuses the move,
            // for instance from a desktop the process cannot access.
            return SetCursorPos(x, y);
        }
        /// <summary>
        /// 设置鼠标位置
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool SetMouseXY(Point p)
        {
            // Same as the integer overload; a Point taken from client coordinates must be
            // converted to screen coordinates first.
            return SetCursorPos(p.X, p.Y);
        }
    }
}
