/*
 * Builds threadNum ThreadOp workers sharing one callback, sleep, upmin and priority, names each by
 * its index, then starts every one. Play pauses or resumes all workers together, and End asks each
 * one to close.
 */
namespace CoreSYS
{
using System.Threading;
using System.Collections.Generic;

public class ThreadServer
{
    public List<ThreadOp> thres;
    public int threadNum;
    private int sleep;
    private ThreadPriority priority;
    private int upmin;
    private UpDate upFun;
    private bool upState = false;

    public bool Play
    {
        get { return upState; }
        set
        {
            foreach (var item in thres)
            {
                item.Play = value;
            }
            upState = value;
        }
    }

    public void Start()
    {

        // Play and End walk this list, so they rely on Start having created it.
        thres = new List<ThreadOp>();
        for (int i = 0; i < threadNum; i++)
        {
            thres.Add(new ThreadOp(i.ToString(), upFun, sleep, upmin, priority));
        }
        foreach (var item in thres)
        {
            item.Start();
        }
        upState = true;
    }

    public void End()
    {
        foreach (var item in thres)
        {
            item.Close();
        }
    }
}
}
