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

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public RenderTimer()
    {
        isRun = true;
        timer = new Stopwatch();
        timer.Start();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Reset()
    {
        // Reset stops the stopwatch as well as zeroing it; use Restart to keep counting.
        timer.Reset();
        allTicks = 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Restart()
    {
        timer.Reset();
        allTicks = 0;
        timer.Start();
    }

    public TimeSpan Elapsed
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return timer.Elapsed; }
    }

    public long ElapsedMilliseconds
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return timer.ElapsedMilliseconds; }
    }

    public long ElapsedTicks
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return timer.ElapsedTicks; }
    }

    public bool Running
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return timer.IsRunning; }
    }


    public bool Run
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return timer.IsRunning;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            // Setting the state it already has does nothing, so repeated Start or Stop calls have
            // no effect.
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
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get { return timeUp; }
    }

    /// <summary>
    /// 等待多长时间
    /// </summary>
    public long waitTime
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            // The first read returns long.MaxValue and clears isRun, so a first wait-time check
            // always counts as overdue; later reads give milliseconds since the last render.
            if (isRun)
            {
                isRun = false;
                return long.MaxValue;
            }
            return timer.ElapsedMilliseconds - allTicks;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public long render()
    {
        // Frame time is the milliseconds since the previous render call, or since the stopwatch
        // started on the first call: marks at 100 then 116 give 16.
        timeUp = (this.timer.ElapsedMilliseconds - allTicks);
        // ElapsedMilliseconds is read twice here, so any time passing between the two reads is
        // left out of both frames.
        allTicks = this.timer.ElapsedMilliseconds;

        return timeUp;
    }
}
}
