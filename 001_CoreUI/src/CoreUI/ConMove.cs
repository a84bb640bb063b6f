/*
 * A single shared loop, created in the static constructor, runs each registered control's callback
 * on that control's UI thread, then applies queued additions and removals. AddCon and DelCon only
 * queue work under the addTems lock, and ThreadRun applies it after each pass, so MoveList is not
 * changed while being iterated. Each pass is padded with sleep up to framerate milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using CoreSYS;
namespace CoreUI
{
	public partial class MoveCon
	{
		public Control con;
		public DelMoveCon moveFun;

		public void SenFun()
		{
			try
			{
				// Invoke runs moveFun synchronously on the thread that owns con; any exception is
				// caught and ignored so the loop moves on to the next entry.
				con.Invoke(moveFun);
				Application.DoEvents();
			}
			catch (Exception E)
			{
			}
		}

	}

	public class ConMove
	{
		public static ConMove m;

		public int framerate;
		public RenderTimer time;
		public Thread MoveThread;

		List<MoveCon> addTems = new List<MoveCon>();
		List<MoveCon> delTems = new List<MoveCon>();
		public List<MoveCon> MoveList = new List<MoveCon>();

		static ConMove()
		{
			m = new ConMove();
		}

		RenderTimer rt = RenderTimer.StartNew();

		/// <summary>
		/// Returns true only when no entry already holds con, so a control queued twice keeps its
		/// first callback.
		/// </summary>
		public bool isAdd(Control con)
		{
			foreach (MoveCon item in MoveList)
			{
				if (item.con == con) return false;
			}
			return true;
		}

		public void AddCon(Control con, MoveCon.DelMoveCon fun)
		{
			lock (addTems)
			{
				addTems.Add(new MoveCon(con, fun));
			}
		}

		public void DelCon(Control con)
		{
			lock (addTems)
			{
				// Only the first matching entry is queued, and it leaves MoveList at the end of
				// the next pass.
				for (int i = 0; i < MoveList.Count; i++)
				{
					if (MoveList[i].con == con)
					{
						delTems.Add(MoveList[i]);
						return;
					}
				}
			}
		}

		private void ThreadRun()
		{
			while (true)
			{
				long t1 = rt.ElapsedMilliseconds;
				foreach (MoveCon item in MoveList)
				{
					item.SenFun();
				}
				lock (addTems)
				{
				if (addTems.Count > 0)
				{
					foreach (MoveCon item in addTems)
					{
						if (!isAdd(item.con)) continue;
						MoveList.Add(item);
					}
					addTems.Clear();
				}
				if (delTems.Count > 0)
				{
					foreach (MoveCon item in delTems)
					{
						   MoveList.Remove(item);
					}
					delTems.Clear();
				}
				}
				// Example: with framerate 20, a 7 ms pass sleeps 13 ms; a 25 ms pass does not
				// sleep.
				int t2 = (int)(rt.ElapsedMilliseconds - t1);
				if (t2 < this.framerate)
				{
					Thread.Sleep(framerate - t2);
				}
			}
		}
	}
}
