namespace CoreSYS
{
using System.Threading;
using System.Windows.Forms;

public partial class ThreadOp
{

    public string name;

    public int upmin;

    public int sleep;

    private RenderTimer timer;

    private Thread thred;

    public UpDate updateCallback;

    public bool IsExit;

    private bool bl_Play;

    public bool isRunOne = false;

    private long time0;

    /// <summary>
    /// 启动线程
    /// </summary>
    public void Start()
    {
        // Start runs the thread before marking it as playing, so the Play setter sees bl_Play true
        // only after the thread is live.
        thred.Start();
        bl_Play = true;
    }

    /// <summary>
    /// 关闭线程
    /// </summary>
    public void Close()
    {
        // This sets a flag and wakes a suspended worker; the worker notices it on its next wake,
        // up to about 100 ms later, and exits from there.
        IsExit = true;
        if ((thred.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) != 0)
            thred.Resume();
    }

    public bool Play
    {
        get { return bl_Play; }
        set
        {
            // Once closed, Play ignores changes, so a closed thread is never suspended or resumed
            // again.
            if (IsExit)
                return;
            // Resume and Suspend run only on a real change of state; each call is paired with the
            // flag so they stay matched.
            if (value && !bl_Play)
                thred.Resume();
            else if (!value && bl_Play)
                thred.Suspend();
            bl_Play = value;
        }
    }

    /// <summary>
    /// 线程暂停
    /// </summary>
    public void Pause()
    {
        // Pause suspends and clears bl_Play, so a later Play = true calls Resume.
        thred.Suspend();
        bl_Play = false;
    }

    private void Foo()
    {
        time0 = 0;
        while (true)
        {
            // 这个很重要啊,降低线程的cpu占用率,还保持线程的灵敏度
            Thread.Sleep(100);
            if (IsExit)
            {
                thred.Abort();
                return;
            }
            else if (upmin != 0)
            {
                // With upmin set, the callback runs only once more than upmin milliseconds have
                // passed since the last run, checked every 100 ms wake.
                if (timer.ElapsedMilliseconds - time0 > upmin)
                {
                    time0 = timer.ElapsedMilliseconds;
                    // A true result from the callback ends the loop for good.
                    if (updateCallback(name))
                        return;
                }
            }
            else if (updateCallback(name))
                return;

            // With isRunOne, the callback runs once and the next wake exits the thread.
            if (isRunOne)
                IsExit = true;
        }
    }
}
}
