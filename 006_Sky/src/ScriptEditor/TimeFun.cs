using System;
using System.Windows.Forms;

namespace ScriptEditor
{
    public delegate void voidFun();
    partial class TimeFun
    {
        /// <summary>
        /// One-shot timer: the Tick handler stops it after the first callback.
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
            if (fun != null)
            {
                fun();                
            }
            // Stop runs only after fun returns. If fun throws, the timer keeps ticking and calls
            // fun again.
            time.Stop();
        }

        /// <summary>
        /// m is in milliseconds and must be positive, or setting Interval throws. A new call
        /// replaces any pending callback and restarts the interval.
        /// </summary>
        public void RunTimeFunction(int m, voidFun fun)
        {
            time.Interval = m;                
            this.fun = fun;
            time.Start();
        }
    }
}
