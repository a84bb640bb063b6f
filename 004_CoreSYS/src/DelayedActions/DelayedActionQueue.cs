using Ookii.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DelayedActions
{
	internal class DelayedActionQueue
	{
		private System.Windows.Forms.Timer timer;

		private List<RalvoDor.Timing.延迟执行委托> runningActions;

		private List<RalvoDor.Timing.延迟执行委托> pendingActions;

		/// <summary>
		/// The timer ticks on the thread that creates the queue, so that thread must pump messages.
		/// </summary>
		public DelayedActionQueue()
		{
			this.runningActions = new List<RalvoDor.Timing.延迟执行委托>();
			this.pendingActions = new List<RalvoDor.Timing.延迟执行委托>();
			this.timer = new System.Windows.Forms.Timer();
			this.timer.Interval = 100;
			this.timer.Tick += OnTimerTick;
			this.timer.Start();
		}

		public void ScheduleAction(RalvoDor.Timing.延迟执行委托 a, int b = 100)
		{
			// Every call resets the shared interval, so the last caller's delay applies to all
			// queued actions.
			SetTimerInterval(this.timer, b);
			this.pendingActions.Add(a);
		}

		private void OnTimerTick(object a, EventArgs b)
		{
			int i = 0;
			// Actions run one per tick cycle: those scheduled since the last tick wait until
			// the next tick before they run.
			while (i < this.runningActions.Count)
			{
				try
				{
					InvokeAction(this.runningActions[i]);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.WriteLine(ex);
				}
				i++;
			}
			// An exception from one action does not stop the rest; every action has run
			// before the list is cleared.
			this.runningActions.Clear();
			// Actions scheduled during this tick land in the pending list and run on the next
			// tick, not this one.
			this.runningActions.AddRange(this.pendingActions);
			ClearList(this.pendingActions);
		}

			internal static void SetTimerInterval(object a, int b)
			{
				((System.Windows.Forms.Timer)a).Interval = b;
			}

			internal static void InvokeAction(object a)
			{
				((RalvoDor.Timing.延迟执行委托)a).Invoke();
			}

			internal static void ClearList(object a)
			{
				((System.Collections.Generic.List<RalvoDor.Timing.延迟执行委托>)a).Clear();
			}
	}
}
