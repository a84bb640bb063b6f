using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
    public partial class MoveCon
    {
        public delegate void DelMoveCon();

        public Control con;
        public DelMoveCon moveFun;

        public MoveCon(Control con, DelMoveCon moveFun)
        {
            this.con = con;
            this.moveFun = moveFun;
        }

        public void SenFun()
        {
            // A control without a handle or already disposed cannot take BeginInvoke, so it is
            // skipped for this frame.
            if (!con.IsHandleCreated || con.IsDisposed)
                return;
            // BeginInvoke queues the move on the control's UI thread; the loop thread never
            // touches the control directly (nor the message loop: DoEvents belongs to the UI thread,
            // and Mono's X11 driver breaks when another thread runs it).
            con.BeginInvoke(new DelMoveCon(moveFun.Invoke));
        }
    }

    public class ConMove
    {
        public static ConMove m = new ConMove();
        public int framerate = 10;
        public RenderTimer time = new RenderTimer();
        public Thread MoveThread;
        private List<MoveCon> addTemp = new List<MoveCon>();
        private List<MoveCon> remTemp = new List<MoveCon>();
        public List<MoveCon> MoveList = new List<MoveCon>();
        private RenderTimer taskT = new RenderTimer();

        public bool isAdd(Control con)
        {
            foreach (MoveCon moveCon in MoveList)
            {
                if (moveCon.con == con)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The entry waits in addTemp and joins MoveList at the end of the next loop pass, not at
        /// once.
        /// </summary>
        public void AddCon(Control con, MoveCon.DelMoveCon fun)
        {
            lock (addTemp)
                addTemp.Add(new MoveCon(con, fun));
            // 第一个控件加入时启动帧循环线程
            if (MoveThread == null)
            {
                MoveThread = new Thread(MoveList_Task);
                MoveThread.IsBackground = true;
                MoveThread.Start();
            }
        }

        public void DelCon(Control con)
        {
            // The mover thread removes from MoveList under the same lock, so the list cannot
            // shrink while it is searched here.
            lock (addTemp)
            {
                for (int index = 0; index < MoveList.Count; ++index)
                {
                    if (MoveList[index].con == con)
                    {
                        remTemp.Add(MoveList[index]);
                        return;
                    }
                }
            }
        }

        private void MoveList_Task()
        {
            long timeout;
            int elapsed;
            while (true)
            {
                timeout = taskT.ElapsedMilliseconds;
                foreach (MoveCon moveCon in MoveList)
                    moveCon.SenFun();
                // AddCon and DelCon wait for this lock, so the pending lists are not appended to
                // while they are merged and cleared.
                Monitor.Enter(addTemp);
                if (addTemp.Count != 0)
                {
                    foreach (MoveCon moveCon in addTemp)
                    {
                        // A control already in MoveList is dropped, so each control gets at most
                        // one move call per frame.
                        if (isAdd(moveCon.con))
                            MoveList.Add(moveCon);
                    }
                    addTemp.Clear();
                }
                if (remTemp.Count != 0)
                {
                    foreach (MoveCon moveCon in remTemp)
                        MoveList.Remove(moveCon);
                    remTemp.Clear();
                }
                Monitor.Exit(addTemp);
                // Sleeps only the rest of the frame: with framerate 10 and 3 ms of work it sleeps
                // 7 ms; work over 10 ms runs the next frame at once.
                elapsed = (int) (taskT.ElapsedMilliseconds - timeout);
                if (elapsed < framerate)
                    Thread.Sleep(framerate - elapsed);
            }
        }
    }
}
