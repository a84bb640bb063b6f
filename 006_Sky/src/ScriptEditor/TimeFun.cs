/*
 * Runs a parameterless callback once, after m milliseconds, on a Windows Forms timer.
 * RunTimeFunction stores the callback and starts the timer, and the Tick handler then calls it on
 * the UI message loop.
 */
using System;
using System.Windows.Forms;

namespace ScriptEditor
{
    public delegate void voidFun();
    partial class TimeFun
    {
        /// <summary>
        /// One-shot timer: the Tick handler stops it before the callback runs.
        /// </summary>
        private Timer time = null;
        private voidFun fun = null;

        public TimeFun()
        {
            time = new Timer();
            time.Tick += time_Tick;
        }

        private void time_Tick(object sender, EventArgs e)
        {
            time.Stop();
            // A null callback is allowed; the tick then only stops the timer.
            if (fun != null)
            {
                fun();                
            }
        }

        public void RunTimeFunction(int m, voidFun fun)
        {
            time.Interval = m;                
            this.fun = fun;
            time.Start();
        }
    }
}
