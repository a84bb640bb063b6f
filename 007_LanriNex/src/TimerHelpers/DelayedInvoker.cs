/*
 * Runs a parameterless callback once after a delay, using a WinForms Timer whose Tick is raised on
 * the UI thread's message loop. Schedule stores one callback and starts the timer; the first Tick
 * invokes it and then stops the timer. A second Schedule before the tick replaces the earlier
 * callback.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace TimerHelpers
{
    /// <summary>
    /// 监视定时器
    /// </summary>
    internal partial class DelayedInvoker
    {
        #region 属性
        /// <summary>
        /// 监视定时器
        /// </summary>
        System.Windows.Forms.Timer pStopTime;

        /// <summary>
        /// 定时符合时的触发器
        /// </summary>
        ActionHandler StopTimeGo;
        public delegate void ActionHandler();
        #endregion

        #region 方法
        public DelayedInvoker()
        {
            pStopTime = new System.Windows.Forms.Timer();
            // The Tick handler is attached once here; the timer stays stopped until Schedule
            // starts it.
            AddTickHandler(pStopTime, new EventHandler(pStopTime_Tick));
        }

        /// <summary>
        /// 定时符合时的触发器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pStopTime_Tick(object sender, EventArgs e)
        {
            // With no callback stored, the tick only stops the timer.
            if (StopTimeGo != null)
            {
                StopTimeGo();
            }
            // Stop runs after the callback, so a Schedule made from inside the callback is stopped
            // at once.
            pStopTime.Stop();
        }

        /// <summary>
        /// 设置定时器的时钟脉冲
        /// </summary>
        /// <param name="a">毫秒数</param>
        /// <param name="b">定时符合时的触发器</param>
        public void Schedule(int a, ActionHandler b)
        {

            // A WinForms Timer rejects an interval below 1 millisecond with
            // ArgumentOutOfRangeException.
            pStopTime.Interval = a;

            // A null b is allowed; the tick then just stops the timer.
            StopTimeGo = b;

            pStopTime.Start();


        }

        internal static void AddTickHandler(object timer, object handler)
        {
            ((System.Windows.Forms.Timer)timer).Tick += (EventHandler)handler;
        }

        internal static void StopTimer(object timer)
        {
            ((System.Windows.Forms.Timer)timer).Stop();
        }

        internal static void SetTimerInterval(object timer, int interval)
        {
            ((System.Windows.Forms.Timer)timer).Interval = interval;
        }

        #endregion


    }
}
