/*
 * Creates threadNum ThreadOp workers that share one callback, interval, sleep and priority, and
 * names them by index so the callback can tell them apart. Start builds the list and launches
 * every worker. Play forwards pause and resume to each worker, and End closes them all. thres
 * exists only after Start, so Play and End depend on Start having run.
 */
using System.Collections.Generic;
using System.Threading;

namespace CoreSYS
{
    /// <summary>
    /// 线程
    /// </summary>
    public class ThreadServer
    {
        public List<ThreadOp> thres;
        public int threadNum;
        /// <summary>
        /// These defaults are replaced by the constructor's arguments.
        /// </summary>
        private int upmin = 1000;//更新时间
        private ThreadPriority pri = ThreadPriority.Normal;
        private int sleep = 30;
        private UpDate upFun;
        private bool play;

        /// <summary>
        /// 实例化线程服务器
        /// </summary>
        /// <param name="threadNum">线程数量</param>
        /// <param name="upFun">更新时函数带一个名称(string)参数，True为退出线程运行</param>
        /// <param name="upmin">更新时间【不为0则自动更新】</param>
        /// <param name="sleep">睡眠时间</param>
        /// <param name="pri">线程权重</param>
        public ThreadServer(int threadNum, UpDate upFun, int upmin = 1000, int sleep = 30, ThreadPriority pri = ThreadPriority.Normal)
        {
            this.upFun = upFun;
            this.threadNum = threadNum;
            this.upmin = upmin;
            this.pri = pri;
            this.sleep = sleep;
        } 


        /// <summary>
        /// 继续/暂停线程
        /// </summary>
        public bool Play
        {
            get { return play; }
            set 
            {
                foreach (ThreadOp op in thres)
                {
                    // A worker that has been closed ignores this value.
                    op.Play = value;
                }
                play = value;
            }
        }

        public void Start()
        {
            thres = new List<ThreadOp>();
            for (int i = 0; i < threadNum;i++ )
            {
                // Each worker's index becomes its name; for example, threadNum 3 gives workers
                // "0", "1" and "2", which are passed to upFun.
                thres.Add(new ThreadOp(i.ToString(), upFun, upmin, sleep,pri));//创建线程池
            }
            // Every worker is created before any of them starts.
            foreach (ThreadOp op in thres)
            {
                op.Start();//开始线程
            }
            play = true;
        }
        /// <summary>
        /// 结束线程
        /// </summary>
        public void End()
        {
            foreach (ThreadOp op in thres)
            {
                op.Close();
            }
        }
    }
}
