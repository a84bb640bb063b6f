/*
 * Holds progress figures for one task in public fields and exposes them through read-only
 * properties; Task_time turns the elapsed millisecond count into an hours:minutes:seconds string.
 */
using System;

namespace LanveRix.Raster
{
    public class TaskSchedule
    {
        public string Task_name { get { return taskName; } }

        public int Task_cout { get { return task_cout; } }

        public int Task_cout_p { get { return task_cout_p; } }

        public float Task_jdt { get { return task_jdt; } }

        public string Task_time
        {
            get
            {
                TimeSpan ts = TimeSpan.FromMilliseconds(task_time);
                // Days are folded into hours so long runs keep counting up: 90,000,000 ms is 1 day
                // 1 hour, shown as 25:00:00.
                return string.Format("{0:00}:{1:00}:{2:00}", ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);
            }
        }

        public string Task_Type { get { return task_Type; } }

        public int task_cout;
        public int task_cout_p;
        public float task_jdt;
        public long task_time;
        public string taskName;
        public string task_Type;
        public Schedule schedule;
    }
}
