namespace LanriNex.Engine.Exp
{
    public partial class FlyOp
    {
        private System.Windows.Forms.Timer timer;
        private int interval;
        private int endCount;
        public delegate bool DelTimer(int a);
        public delegate void DelTimer2(int a);
        public delegate void FlyEndEventFun();
        public static FlyEndEventFun FlyEndEvent;
        private int tickCount;
        public FlyOp()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// 每 interval 毫秒跳一次, 跳满 endCount 次结束
        /// </summary>
        public FlyOp(int interval, int endCount)
        {
            this.interval = interval;
            this.endCount = endCount;
            this.InitializeComponent();
        }
        private void InitializeComponent()
        {
            timer = new System.Windows.Forms.Timer();
            timer.Interval = interval > 0 ? interval : 100;
            timer.Tick += Timer_Tick;
            timer.Enabled = true;
        }
        public event DelTimer EventTimer;
        public event DelTimer2 EventTimeEnd;
        private void Timer_Tick(object a, System.EventArgs b)
        {
            tickCount += 1;
            // A true result ends the run early by forcing the count to endCount.
            if (EventTimer != null && EventTimer.Invoke(tickCount))
            {
                tickCount = endCount;
            }
            if (tickCount < endCount)
                return;
            // Disabling the timer first stops further ticks, so the end handlers run once per run.
            timer.Enabled = false;
            if (EventTimeEnd != null)
            {
                EventTimeEnd.Invoke(tickCount);
            }
            if (FlyEndEvent != null)
            {
                FlyEndEvent();
                // FlyEndEvent is static and shared; it is cleared after firing so one subscription
                // is used only once.
                FlyEndEvent = null;
            }
        }
    }
}
