/*
 * Immutable event data carrying a form's previous and new FormWindowState; both values are fixed
 * in the constructor and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace CoreUI
{
    /// <summary>
    /// 窗体状态改变事件参数
    /// </summary>
    public class WindowStateChangedEventArgs : EventArgs
    {
        private readonly FormWindowState _oldState;
        private readonly FormWindowState _newState;

        /// <summary>
        /// 上一个窗体状态
        /// </summary>
        public FormWindowState OldState => _oldState;

        /// <summary>
        /// 新的窗体状态
        /// </summary>
        public FormWindowState NewState => _newState;

        /// <summary>
        /// Accepts any pair, including two equal states; nothing checks that the state actually
        /// changed.
        /// </summary>
        public WindowStateChangedEventArgs(FormWindowState oldState, FormWindowState newState)
        {
            _oldState = oldState;
            _newState = newState;
        }
    }
}
