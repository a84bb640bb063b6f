/*
 * Measures frame intervals with a Stopwatch that starts when the object is built. render() stores
 * the milliseconds since the last render() call in TimeUp and moves the mark upp forward. waitTime
 * reports the time since that mark without moving it. The first read of waitTime returns
 * Int64.MaxValue and clears isRun, so an interval check made on that read always passes. Reset and
 * Restart zero the mark along with the stopwatch, so later intervals are measured from zero.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Management;

namespace CoreSYS
{
    /// <summary>
    /// 渲染计时器
    /// </summary>
    public class RenderTimer
    {
        /// <summary>
        /// Started in the constructor; Run, Reset, Restart and every elapsed property act on this
        /// one instance.
        /// </summary>
        public Stopwatch timer;
        /// <summary>
        /// Elapsed milliseconds at the last render() call; waitTime and render() both subtract it.
        /// </summary>
        private long upp;
        private long timeUp;

        /// <summary>
        /// 获取经过的时间间隔。
        /// </summary>
        public TimeSpan Elapsed
        {
            get { return timer.Elapsed; }
        }
        /// <summary>
        /// 获取以毫秒为单位的当前计时器的运行时间间隔。
        /// </summary>
        public long ElapsedMilliseconds
        {
            get { return timer.ElapsedMilliseconds; }

        }
        /// <summary>
        /// 获取此实例的当前运行时间间隔中的总计时器滴答数。
        /// </summary>
        public long ElapsedTicks
        {
            get { return timer.ElapsedTicks; }
        }
        /// <summary>
        ///  示计时器是否正在运行。
        /// </summary>
        public bool Running
        {
            get { return timer.IsRunning; }
        }
        /// <summary>
        /// 执行计时器是否启动或停止
        /// </summary>
        public bool Run
        {
            get { return timer.IsRunning; }
            set
            {
                // Setting the current state again does nothing; false stops the stopwatch but
                // keeps its elapsed time, and true continues from there.
                if (timer.IsRunning == value)
                    return;
                if (value)
                {
                    timer.Start();
                    return;
                }
                timer.Stop();
            }
        }

        /// <summary>
        /// One-shot flag read by waitTime; setting it back to true makes the next read return
        /// Int64.MaxValue again.
        /// </summary>
        public bool isRun = true;

        public RenderTimer()
        {
            timer = new Stopwatch();//启动计数器
            timer.Start();
        }
        /// <summary>
        /// 停止并设置持续时间。
        /// </summary>
        public void Reset()
        {
            // Leaves the stopwatch stopped and clears upp.
            timer.Reset();
            upp = 0;
        }
        /// <summary>
        /// 停止、重置并开始计时。
        /// </summary>
        public void Restart()
        {
            timer.Reset();
            upp = 0;
            timer.Start();
        }
        /// <summary>
        /// 执行计数
        /// </summary>
        public long TimeUp
        {
            get { return timeUp; }
        }

        /// <summary>
        /// 等待的时间
        /// 如果是第一次执行则返回最大值As Int64
        /// </summary>
        public long waitTime
        {
            get
            {
                if (isRun)//第一次执行则返回最大值
                {
                    isRun = false;
                    return Int64.MaxValue;
                }

                // Example: mark 500, elapsed 540 gives 40 ms.
                return (timer.ElapsedMilliseconds - upp);//当前计数器-上一桢计数器
            }
        }


        public long render()//记录执行时间（毫秒）
        {
            // Example: upp 1000, elapsed 1016 gives TimeUp 16 and moves upp to 1016.
            timeUp = timer.ElapsedMilliseconds - upp;
            upp = timer.ElapsedMilliseconds;
            return timeUp;
        }



    }
}
