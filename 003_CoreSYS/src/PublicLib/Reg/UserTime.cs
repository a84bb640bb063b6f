using System;
using CoreSYS;

namespace PublicLib.Reg
{
    /// <summary>
    /// 授权使用时间记录：记下最后一次检查的时间，发现到期或系统时间被调回时给出标记
    /// </summary>
    [Serializable]
    public class UserTime : XmlBase
    {
        public static string licePath = OSEnvironment.RunPath_Dir() + "machine.tim";

        /// <summary>
        /// 最后一次检查的时间
        /// </summary>
        public DateTime lastTime;
        /// <summary>
        /// 已过使用期限
        /// </summary>
        public bool OutTime;

        public static object read()
        {
            // A missing record starts with lastTime at DateTime.MinValue, so the first check
            // cannot count as a rollback against it.
            return Read(licePath, typeof(UserTime), () => new UserTime { lastTime = DateTime.MinValue });
        }

        /// <summary>
        /// 现在已过 endTime 时记下 OutTime；现在早于上次检查或注册时间（时间被调回）也返回true
        /// </summary>
        public bool isOutTime(DateTime endTime, DateTime regTime)
        {
            DateTime now = DateTime.Now;
            // Compared before lastTime is moved, so a clock set back since the last check is
            // caught.
            bool back = now < lastTime || now < regTime;
            if (now > endTime)
                OutTime = true;
            // lastTime only moves forward, so setting the clock back never lowers it.
            if (now > lastTime)
                lastTime = now;
            // Saved on every check; once OutTime is set, nothing here clears it.
            Save();
            return back || OutTime;
        }
    }
}
