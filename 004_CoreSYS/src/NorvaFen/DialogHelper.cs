/*
 * Wraps Ookii dialogs for picking a folder and for running work behind a modal progress dialog.
 * ShowPro hands the caller's ProgFun a reporting callback, which pushes a percent to the dialog
 * and answers whether cancellation is pending. ForShowPro runs the loop itself, calling an
 * ItemFunction for each element and reporting GetPercent after it. Both keep the cancel state in a
 * local captured by the DoWork handler and return it after ShowDialog returns, while the array
 * overload converts to a list and delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Ookii.Dialogs;

namespace NorvaFen
{
    public static class DialogHelper
    {

        public static string OpenFile()
        {


            return "";
        }

        public static string OpenSaveFile()
        {


            return "";
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="title">标题</param>
        public static string OpenDir(string title, string defPath="")
        {
            // Returns the chosen path on OK and an empty string on any other result, so callers
            // test for empty rather than null. defPath preselects a folder.
            var f = new VistaFolderBrowserDialog();
            f.ShowNewFolderButton = true;
            f.UseDescriptionForTitle = true;
            f.Description = title;
            f.SelectedPath = defPath;
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.SelectedPath;
            }
            return "";
        }

        /// <summary>
        /// 进度函数
        /// </summary>
        /// <param name="x">现有个数</param>
        /// <returns>返回true退出</returns>
        public delegate bool ReportFunction(int x);
        /// <summary>
        /// 进度委托
        /// </summary>
        /// <param name="up">更新函数</param>
        public delegate void ProgFun(ReportFunction up);

        /// <summary>
        /// 进度委托
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="obj">对象</param>
        /// <param name="index">当前索引</param>
        /// <param name="isExit">是否退出</param>
        /// <returns>返回false退出</returns>
        public delegate bool ItemFunction<T>(T obj, int index, bool isExit);

        /// <summary>
        /// 百分比
        /// </summary>
        /// <param name="p">q前值</param>
        /// <param name="cout">总数</param>
        public static int GetPercent(int p, int cout)
        {
            // Truncates toward zero, so GetPercent(3, 8) gives 0.375 * 100 = 37.5, which becomes
            // 37.
            return (int)(((double)p / (double)cout) * 100);
        }

        /// <summary>
        /// 带进度调用
        /// </summary>
        /// <param name="fun">FUN</param>
        public static bool ShowPro(ProgFun fun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
        {
            // The same dialog setup is repeated in ForShowPro.
            ProgressDialog pro = new ProgressDialog(new Container());
            pro.WindowTitle = title;
            pro.ShowTimeRemaining = true;
            pro.ShowCancelButton = ShowCanelButton;
            // CancellationText is only assigned when the cancel button is hidden.
            if (!ShowCanelButton)
            {
                pro.CancellationText = "正在退出...";
            }
            // Captured by the callback below and written from the DoWork handler. ShowPro returns
            // false if fun never calls the callback.
            bool isExit = false;
            //进度条

            pro.DoWork += delegate(object a, DoWorkEventArgs b)
            {
                // fun receives the callback and decides how often to report. x is passed straight
                // through as the percent, so the caller supplies a 0–100 value, for example from
                // GetPercent.
                fun(delegate(int x)
                {
                    pro.ReportProgress(x, conText, $"进度：{x}%");
                    // Returning true here is the callback's signal that the caller's work should
                    // stop.
                    isExit = pro.CancellationPending;

                    return isExit;
                });
            };
            pro.ShowDialog();
            return isExit;
        }

        /// <summary>
        /// 直接foreach绑定进度条
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="objs">对象</param>
        /// <param name="objFun">对于每个对象执行的方法</param>
        /// <param name="ShowCanelButton">是否显示取消按钮</param>
        /// <param name="title">标题</param>
        /// <param name="conText">实时内容</param>
        public static bool ForShowPro<T>(List<T> objs, ItemFunction<T> objFun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
        {
            ProgressDialog pro = new ProgressDialog(new Container());
            pro.WindowTitle = title;
            pro.ShowTimeRemaining = true;
            pro.ShowCancelButton = ShowCanelButton;
            if (!ShowCanelButton)
            {
                pro.CancellationText = "正在退出...";
            }
            // Stays false when objFun ends the loop by returning false, so the return value only
            // reflects cancellation seen after an item.
            bool IsExit = false;
            pro.DoWork += delegate(object a, DoWorkEventArgs b)
            {
                // An empty list runs no iterations, so GetPercent is never called with a zero
                // count and the method returns false.
                for (int i = 0; i < objs.Count; i++)
                {
                    // objFun gets the current cancel flag and can stop the loop itself by
                    // returning false.
                    if (!objFun(objs[i], i, pro.CancellationPending))
                    {
                        break;
                    }
                    // Cancellation is checked after each item, so the current item always finishes
                    // first.
                    IsExit = pro.CancellationPending;
                    if (IsExit)
                    {
                        break;
                    }
                    // The percent uses i before the increment: for 4 items it reports 0, 25, 50
                    // and 75.
                    pro.ReportProgress(GetPercent(i, objs.Count), conText, $"进度：{GetPercent(i, objs.Count)}%");
                }
            };

            pro.ShowDialog();

            return IsExit;
        }


        /// <summary>
        /// 直接foreach绑定进度条
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="objs">对象</param>
        /// <param name="objFun">对于每个对象执行的方法</param>
        /// <param name="ShowCanelButton">是否显示取消按钮</param>
        /// <param name="title">标题</param>
        /// <param name="conText">实时内容</param>
        public static bool ForShowPro<T>(T[] objs, ItemFunction<T> objFun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
        {
            // ToList copies the array into a new list, so the loop indexes that copy.
            return DialogHelper.ForShowPro(objs.ToList(), objFun, ShowCanelButton, title, conText);
        }
    }



}
