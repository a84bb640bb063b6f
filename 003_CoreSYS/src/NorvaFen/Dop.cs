/*
 * Provides folder selection and modal progress dialogs. ShowPro and ForShowPro each build a worker
 * holding the dialog, callback and text, hook the worker's OnDoWork to the dialog's DoWork event,
 * then block in ShowDialog until the work ends. The returned flag reports whether cancellation was
 * seen. ForShowPro walks a list, calling the callback for each item and reporting a percentage
 * after each one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ookii.Dialogs;
using System.Windows.Forms;
using System.Linq;

namespace NorvaFen
{
	public static partial class Dop
	{
		/// <summary>进度委托：up(当前百分比) 返回true表示已请求取消</summary>
		public delegate void ProgFun(DialogHelper.ReportFunction up);

		/// <summary>逐项处理委托：返回false退出</summary>
		public delegate bool ForFun<T>(T obj, int index, bool isExit);

		public static string OpenFile()
		{
			return "";
		}

		public static string OpenSaveFile()
		{
			return "";
		}

		public static string OpenDir(string title, string defPath = "")
		{
			VistaFolderBrowserDialog vistaFolderBrowserDialog = new VistaFolderBrowserDialog();
			// The loop runs at most once: OK breaks out to return the chosen path, and any other
			// result returns an empty string.
			while (true)
			{
				vistaFolderBrowserDialog.Description = title;
				vistaFolderBrowserDialog.SelectedPath = defPath;
				vistaFolderBrowserDialog.ShowNewFolderButton = true;
				if (vistaFolderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					break;
				}
				return "";
			}
			return vistaFolderBrowserDialog.SelectedPath;
		}

		/// <summary>
		/// Integer percentage truncated toward zero, e.g. p=2, cout=3 gives 66.
		/// </summary>
		public static int GetBFB(int p, int cout)
		{
			return (int)((double)p / (double)cout * 100.0);
		}

		public static bool ShowPro(ProgFun fun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
		{
			Container container = new Container();
			ProgressWorker worker = new ProgressWorker();
			worker.pro = new ProgressDialog(container);
			worker.pro.ShowTimeRemaining = true;
			worker.pro.WindowTitle = title;
			worker.pro.ShowCancelButton = ShowCanelButton;
			if (!ShowCanelButton)
			{
				worker.pro.CancellationText = "";
			}
			worker.isExit = false;
			worker.pro.DoWork += worker.OnDoWork;
			worker.fun = fun;
			worker.conText = conText;
			worker.pro.ShowDialog();
			return worker.isExit;
		}

		public static bool ForShowPro<T>(List<T> objs, ForFun<T> objFun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
		{
			Container container = new Container();
			ListProgressWorker<T> worker = new ListProgressWorker<T>();
			worker.objs = objs;
			worker.objFun = objFun;
			worker.conText = conText;
			worker.pro = new ProgressDialog(container);
			worker.pro.ShowTimeRemaining = true;
			worker.pro.WindowTitle = title;
			worker.pro.ShowCancelButton = ShowCanelButton;
			if (!ShowCanelButton)
			{
				worker.pro.CancellationText = "";
			}
			worker.IsExit = false;
			worker.pro.DoWork += worker.OnDoWork;
			worker.pro.ShowDialog();
			return worker.IsExit;
		}

		public static bool ForShowPro<T>(T[] objs, ForFun<T> objFun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
		{
			// Copies the array into a list and delegates to the list overload.
			return ForShowPro(objs.ToList(), objFun, ShowCanelButton, title, conText);
		}

		private sealed class ProgressWorker
		{
			public ProgressDialog pro;

			public bool isExit;

			public ProgFun fun;

			public string conText;

			public void OnDoWork(object sender, DoWorkEventArgs e)
			{
				fun(UpdateProgress);
			}

			public bool UpdateProgress(int x)
			{
				pro.ReportProgress(x, conText, string.Format("{0}", x));
				// Cancellation is sampled on each report, so ShowPro's result reflects only the
				// last report the callback made.
				isExit = pro.CancellationPending;
				return isExit;
			}
		}

		private sealed class ListProgressWorker<T>
		{
			public ProgressDialog pro;

			public bool IsExit;

			public List<T> objs;

			public ForFun<T> objFun;

			public string conText;

			public void OnDoWork(object sender, DoWorkEventArgs e)
			{
				for (int i = 0; i < objs.Count; i++)
				{
					// The callback receives the current cancellation state and can stop the loop
					// by returning false, which leaves IsExit unchanged.
					if (!objFun(objs[i], i, pro.CancellationPending))
					{
						return;
					}
					IsExit = pro.CancellationPending;
					if (IsExit)
					{
						return;
					}
					// The percentage uses the index of the item just finished, e.g. item i=4 of 5
					// reports 80, so the loop never reports 100.
					int percent = Dop.GetBFB(i, objs.Count);
					pro.ReportProgress(percent, conText, string.Format("{0}", percent));
				}
			}
		}
	}
}
