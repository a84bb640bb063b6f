/*
 * Splits a list of work items among up to maxNum background threads and runs a callback on each
 * item. Progress is reported on a UI control's thread. The constructor computes each thread's
 * share, giving one extra item to the first (count mod maxNum) threads, and starts the threads
 * with that share as their argument. Each thread removes its share from the front of the shared
 * list under a lock. After each item, the thread invokes msgFun through msgCon with the running
 * completion count. Work begins in the constructor itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace CoreSYS
{
    /// <summary>
    /// 线程任务执行
    /// </summary>
    public class ThreadTask
    {
        /// <summary>
        /// 任务完成
        /// </summary>
        /// <param name="oknum">当前完成了多少任务数</param>
        /// <param name="taskCount">任务总数</param>
        /// <param name="obj">当前任务</param>
        public delegate void TaskOKEvent(int oknum, int taskCount, object obj);
        /// <summary>
        /// 匿名调用自己管理的函数
        /// </summary>
        /// <param name="obj">循环列表中的一项</param>
        public delegate void RunObjectFun(object obj);

        private int MaxThreadNum;
        private List<Thread> threads;
        private List<Object> funs;
        private RunObjectFun runFun;
        public int taskCount;
        public int taskOKnum;
        public Control msgCon;
        /// <summary>
        /// 任务完成之后将发生调用
        /// </summary>
        private TaskOKEvent msgFun;

        public ThreadTask(int maxNum, List<Object> funs, RunObjectFun runFun,Control msgCon, TaskOKEvent taskMsg)
        {
            // Captured before the threads start removing items from funs.
            taskCount = funs.Count;
            taskOKnum = 0;
            msgFun = taskMsg;
            this.msgCon = msgCon;

            threads = new List<Thread>();//线程集合
            this.funs = funs;//takeOps列表
            this.runFun = runFun;
            // v is the number of items per thread, and v1 is the last thread index that gets one
            // extra item (-1 means an even split); when maxNum is at least the item count, each
            // thread takes one item.
            int v = 1;
            int v1 = -1;
            if (maxNum < funs.Count)//如果线程数量小于任务数量
            {
                v = funs.Count / maxNum;//每个线程要运行的数量
                v1 = funs.Count % maxNum;//余数
                // Example: 10 items and 3 threads give v 3 and remainder 1, so v1 is 0; thread 0
                // takes 4 items and threads 1 and 2 take 3 each.
                v1--;//减1从0开始计算

            }
            for (int i = 0; i < maxNum; i++)
            {
                // Caps the number of threads started at the item count.
                if (i < taskCount)//线程数量大于任务数量的时候不执行
                {
                    Thread thr = new Thread(thFun);
                    thr.IsBackground = true;
                    thr.Priority = ThreadPriority.Normal;
                    if (v1 != -1)//不能整除的
                    {
                        if (i <= v1)//如果小于等于余数
                            thr.Start(v + 1);
                        else
                            thr.Start(v);
                        continue;
                    }
                    thr.Start(v);//开始线程

                }
            }
        }

        public void thFun(object obj)//线程函数
        {
            int share = (int)obj;
            List<Object> task = new List<object>();
            // Items are handed out in list order, but which thread gets which block depends on the
            // order in which threads acquire the lock.
            lock (funs)
            {
                for (int i = 0; i < share; i++)
                {
                    task.Add(funs[0]);
                    funs.RemoveAt(0);
                }
            }
            foreach (object o in task)//每个任务执行
            {
                runFun(o);//调用匿名
                // Interlocked.Increment keeps the count exact across threads, and each worker
                // passes its own value to msgFun.
                int okNum = Interlocked.Increment(ref taskOKnum);
                // Invoke runs msgFun on the control's UI thread and blocks this worker until it
                // returns.
                msgCon.Invoke(msgFun, okNum, taskCount, o);//回调任务已完成
            }

        }
    }
}
