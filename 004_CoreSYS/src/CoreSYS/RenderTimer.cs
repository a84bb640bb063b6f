/*
 * Measures millisecond intervals on a Stopwatch that starts when the object is built. render()
 * returns the time since the previous render (or since the last Reset/Restart), stores it in
 * TimeUp and moves the mark forward. waitTime reports the time since that mark without moving it,
 * except that its first read returns long.MaxValue.
 */
namespace CoreSYS
{
    using System;
using System.Diagnostics;

public partial class RenderTimer
{
    public Stopwatch timer;

    private long allTicks;
    private long timeUp;
    public bool isRun;

    public RenderTimer()
    {
        isRun = true;
        timer = new Stopwatch();
        timer.Start();
    }

    public void Reset()
    {
        timer.Reset();
        // Zeroing the mark makes render() and waitTime measure from the reset point; timeUp keeps
        // its last value.
        allTicks = 0;
    }

    public void Restart()
    {
        timer.Reset();
        allTicks = 0;
        timer.Start();
    }

    public TimeSpan Elapsed
    {
        get { return timer.Elapsed; }
    }

    public long ElapsedMilliseconds
    {
        get { return timer.ElapsedMilliseconds; }
    }

    public long ElapsedTicks
    {
        get { return timer.ElapsedTicks; }
    }

    public bool Running
    {
        get { return timer.IsRunning; }
    }


    public bool Run
    {
        get
        {
            return timer.IsRunning;
        }
        set
        {
            // Returning early skips a redundant Start or Stop when the state already matches.
            if (timer.IsRunning == value)
                return;
            if (value)
            {
                timer.Start();
            }
            else
            {
                timer.Stop();
            }
        }
    }
    public long TimeUp
    {
        get { return timeUp; }
    }

    /// <summary>
    /// 等待多长时间
    /// </summary>
    public long waitTime
    {
        get
        {
            if (isRun)
            {
                isRun = false;
                // Only the first read after construction takes this branch, since nothing here
                // sets isRun back to true.
                return long.MaxValue;
            }
            return timer.ElapsedMilliseconds - allTicks;
        }
    }

    public long render()
    {
        // If the mark is 1200 and the stopwatch reads 1250, timeUp becomes 50 and the mark moves
        // to 1250.
        timeUp = (this.timer.ElapsedMilliseconds - allTicks);
        allTicks = this.timer.ElapsedMilliseconds;

        return timeUp;
    }
}
}
