using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalvoDor;


namespace LanriNex.Engine.Exp
{
    /// <summary>
    ///     延时调用，可以将需要延后执行的代码交给这个类在定时器中执行
    /// </summary>
    public partial class SleepRun
    {
        /// <summary>
        ///     延后执行的函数
        /// </summary>
        public delegate void RunFun();

        /// <summary>
        ///     定时器
        /// </summary>
        private Timer t;


        /// <summary>
        ///     只执行一次的函数
        /// </summary>
        private List<RunFun> funOne;

        /// <summary>
        ///     本次待执行的函数
        /// </summary>
        private List<RunFun> funTwo;

        /// <summary>
        ///     是否正在执行
        /// </summary>
        private bool isD;

        /// <summary>
        ///     初始化睡眠调用类
        /// </summary>
        public SleepRun()
        {
            // Windows Forms timer, so Tick runs on the UI thread that created this instance.
            t = new Timer();
            funTwo = new List<RunFun>();
            funOne = new List<RunFun>();
            t.Interval = 100;
            t.Tick += t_Tick;

            // The timer is left disabled in the designer, so no callbacks run there.
            if (!CoreSYS.OSEnvironment.IsInDesignMode())
            {
                t.Enabled = true;
            }
        }

        /// <summary>
        /// 添加一个
        /// </summary>
        /// <param name="fun"></param>
        /// <param name="time"></param>
        public void AddFunOne(RunFun fun, int time = 100)
        {
            // The interval is shared by the whole queue, so the last caller's value sets the delay
            // for every pending callback.
            t.Interval = time;
            funOne.Add(fun);
        }

        private void t_Tick(object a, EventArgs b)
        {
            // Guards against a callback re-entering Tick, for example by pumping messages.
            if (isD)
            {
                return;
            }

            isD = true;
            try
            {
                // Duplicate delegates are dropped, so the same callback queued twice in one cycle
                // runs only once.
                funTwo = funTwo.sc删除重复(t => t);
                for (var i = 0; i < funTwo.Count; i++)
                {
                    try
                    {
                        funTwo[i]();
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.TraceError(e.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
            }
            // Cleared even after an exception, so a failing callback is never retried; the other
            // callbacks in that batch still run.
            funTwo.Clear();
            // Callbacks added during this tick wait for the next tick, giving each one at least
            // one full interval of delay.
            funTwo.AddRange(funOne);

            funOne.Clear();
            isD = false;
        }
    }
}
