/*
 * Runs a callback repeatedly on one background thread until the callback returns true or Close is
 * called. When upmin is nonzero, ThreadRun calls upFun(name) only after more than upmin
 * milliseconds have passed since the last call, and sleeps sleep ms between checks. When upmin is
 * zero, it calls upFun back to back. Play, Pause and Close control the thread through
 * Suspend/Resume and the IsExit flag, which the loop checks on each pass. Start launches the
 * thread, and the pause controls assume it has been started.
 */
using System.Management;
using System.Threading;
using System.Runtime;

namespace CoreSYS
{
    /// <summary>
    /// Returning true ends the calling worker's loop; the string is the worker's name.
    /// </summary>
    public delegate bool UpDate(string name);
    public class ThreadOp
    {
        public string name;//线程名
        public int upmin;//更新时间
        public int sleep;//睡眠时间
        private RenderTimer timer;//更新计时器
        private Thread DatUpThread;//数据更新线程
        public UpDate upFun;
        private bool IsExit;//跳出
        /// <summary>
        /// Starts false and is set true by Start; Play and Pause keep it matched to whether the
        /// thread is suspended.
        /// </summary>
        private bool play;
        /// <summary>
        /// Timer milliseconds at the last interval-mode call; since the timer starts in the
        /// constructor, the first call comes once upmin ms have passed since construction.
        /// </summary>
        private long upTime;

        /// <param name="name">线程名（传给upFun）</param>
        /// <param name="upFun">更新函数，返回true结束线程</param>
        /// <param name="upmin">更新间隔毫秒【不为0则按间隔调用】</param>
        /// <param name="sleep">两次检查之间的睡眠毫秒</param>
        /// <param name="pri">线程优先级</param>
        public ThreadOp(string name, UpDate upFun, int upmin, int sleep, ThreadPriority pri)
        {
            this.name = name;
            this.upFun = upFun;
            this.upmin = upmin;
            this.sleep = sleep;
            timer = new RenderTimer();
            DatUpThread = new Thread(ThreadRun);
            DatUpThread.IsBackground = true;
            DatUpThread.Priority = pri;
        }
        public void Start()
        {
            DatUpThread.Start();//启动线程
            play = true;
        }
        public void Close()
        {
            IsExit = true;
            // A suspended thread is resumed so it can reach the IsExit check; a running thread
            // sees the flag on its next loop pass.
            if ((DatUpThread.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) != 0)
                DatUpThread.Resume();//激活以便退出
        }
        public bool Play
        {
            get
            {
                return play;
            }
            set
            {
                // After Close, Play changes are ignored so the closing thread is not suspended
                // again.
                if (IsExit)
                    return;
                if (value)
                {
                    if (!play)//原来的暂停状态
                        DatUpThread.Resume();//激活
                }
                else if (play)
                {
                    DatUpThread.Suspend();//暂停
                }
                play = value;
            }
        }
        /// <summary>
        /// Clears play, so a later Play = true resumes the thread.
        /// </summary>
        public void Pause()
        {
            DatUpThread.Suspend();//暂停
            play = false;
        }

        private void ThreadRun()
        {
            upTime = 0;
            while (true)
            {
                if (IsExit)
                {
                    DatUpThread.Abort();
                    return;
                }
                    
                if (upmin != 0)//自动更新
                {
                    // The test is strictly greater: with upmin 1000, a last call at 2000 and an
                    // elapsed time of 3010 trigger a call, while 3000 does not.
                    if (timer.ElapsedMilliseconds - upTime > upmin)
                    {
                        upTime = timer.ElapsedMilliseconds;
                        if (upFun(name))
                            return;
                        // Re-checks without sleeping; the next check falls inside the interval, so
                        // that pass sleeps.
                        continue;
                    }
                    Thread.Sleep(sleep);
                }
                else
                {
                    // This mode has no sleep, so upFun runs in a tight loop.
                    if(upFun(name))
                        return;
                }
            }
        }
    }
}
