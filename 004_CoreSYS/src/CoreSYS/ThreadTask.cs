/*
 * Runs a callback on every item of a list, either inline on the calling thread or across
 * background threads. Run works inline when multithreading is disabled or there are five items or
 * fewer. Otherwise it builds a ThreadTask capped at 8 batches and polls the shared counters until
 * all items or all batches are done. The constructor splits the list and starts one thread per
 * batch. ProcessBatch raises okCout per item and yesTask per batch.
 */
namespace CoreSYS
{

    using System;
using System.Collections.Generic; 
using System.Threading;
using System.Windows.Forms;

public partial class ThreadTask<T>
{
    /// <summary>
    /// 对每个对象执行的方法
    /// </summary>
    public delegate void RunObjectFun(T obj);
    /// <summary>
    /// 进度消息
    /// </summary>
    public delegate void TaskOKEvent(string msg);

    /// <summary>
    /// 执行
    /// </summary>
    public static void Run(bool 是否禁用多线程
         ,List<T> objs, RunObjectFun fun, TaskOKEvent msgfun, string msg = "分析宗地四至")
    {
        //只有一个按照单线程执行 
        if (是否禁用多线程 || objs.Count <= 5)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                fun(objs[i]);

                if (msgfun != null)
                {
                    // i + 1 makes progress 1-based, so after the first of 3 items it reads 1/3.
                    string txt = string.Format($@"正在{msg}:{i + 1}/{objs.Count}.");

                    msgfun(txt);
                }

            }

            return;
        }


        // Under 40 items the constructor drops the cap to a single batch.
        ThreadTask<T> ttaks = new ThreadTask<T>(8, objs, (obj) =>
        {
            fun(obj);
        }
        );

        int okCount = 0;
        while (true)
        {
            // Keeps the calling thread processing window messages while it waits.
            Application.DoEvents();

            int _count = ttaks.okCout;
            // The wait ends when every item is counted or every batch thread has finished.
            if (_count == objs.Count || ttaks.isOK)
            {
                string txt = string.Format($@"正在{msg}:{_count}/{objs.Count}.");

                if (msgfun != null)
                    msgfun(txt);
                break;
            }
            else if (okCount != _count)
            {
                // Reached only when the count changed since the previous poll, so unchanged polls
                // send no message.
                string txt = string.Format($@"正在{msg}:{_count}/{objs.Count}.");

                if (msgfun != null)
                    msgfun(txt);
            }
            okCount = _count;
        }
    }

    private TaskOKEvent okEvent;
    private int maxNum;
    private RunObjectFun runFun;

    private List<List<T>> all = new List<List<T>>();

    /// <summary>
    /// 完成数
    /// </summary>
    public int okCout = 0;
    public int yesTask = 0;
    private int cout;
    public ThreadTask(int maxNum, List<T> funs, RunObjectFun runFun)
    {

        this.runFun = runFun;


        // Take 100 items: maxNum stays 8 and batchSize is 12. Seven batches of 12 are cut, and the
        // last batch takes the remaining 16.
        if ((maxNum * 5) > funs.Count)
            maxNum = 1;
        // An empty list gives no batches and cout 0, so isOK is true at once.
        int batchSize = funs.Count / maxNum;
        List<T> temp = new List<T>();
        for (int i = 0; i < funs.Count; i++)
        {
            temp.Add(funs[i]);
            // Stopping after maxNum - 1 full batches puts the integer-division remainder in the
            // final batch.
            if (temp.Count == batchSize && all.Count < maxNum - 1)
            {
                all.Add(temp);
                temp = new List<T>();
            }
        }
        if (temp.Count > 0)
            all.Add(temp);

        cout = all.Count;
        for (int i = 0; i < all.Count; i++)
        {
            new Thread(new ParameterizedThreadStart(ProcessBatch))
            {
                // Background threads do not keep the process alive once the foreground threads
                // end.
                IsBackground = true,
                Priority = ThreadPriority.Normal
            }.Start(all[i]);

        }
    }

    /// <summary>
    /// 任务是否都完成了拉
    /// </summary>
    public bool isOK
    {
        get
        {
            if (yesTask >= cout)
                return true;
            return false;
        }
    }

    public void ProcessBatch(object obj)
    {
        List<T> funs = obj as List<T>;
        for (int i = 0; i < funs.Count; i++)
        {
            runFun(funs[i]);
            // Interlocked stops increments from concurrent batch threads from being lost.
            Interlocked.Increment(ref okCout);
        }
        // Counts finished batches, which isOK compares against cout.
        Interlocked.Increment(ref yesTask);
    }
}
}
