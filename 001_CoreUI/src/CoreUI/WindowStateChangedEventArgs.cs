/*
 * Event data carrying a form's previous and new FormWindowState, exposed through read-only
 * properties for handlers of a window-state change.
 */
using System;
using System.Windows.Forms;

namespace CoreUI
{
    /// <summary>
    /// 窗体状态改变的参数
    /// </summary>
    public class WindowStateChangedEventArgs : EventArgs
    {
        private readonly FormWindowState oldState;
        private readonly FormWindowState newState;

        /// <summary>
        /// 获取窗体旧的状态
        /// </summary>
        public FormWindowState OldState { get { return oldState; } }

        /// <summary>
        /// 获取窗体新的状态
        /// </summary>
        public FormWindowState NewState { get { return newState; } }
    }
}
