/*
 * Holds a serializable update record: a Time, three update flags and a log address, loaded through
 * the inherited Read helper. Both Read overloads pass the same factory, which builds a record
 * whose time is new Time(1), one second after the epoch. The parameterless overload reads
 * UpTime.txt in the directory given by OSEnvironment.RunPath_Dir().
 */
using System;

namespace CoreSYS
{
    [Serializable]
    public partial class UpTimeLog : XmlBase
    {
        public Time time;
        /// <summary>
        /// 更新标识
        /// </summary>
        public bool isUpdate;
        /// <summary>
        /// 更新成功
        /// </summary>
        public bool isUpdateOK;
        /// <summary>
        /// 更新成功成功
        /// </summary>
        public bool isUpdateOKOK;
        /// <summary>
        /// 更新日志地址（UpdateFormMsg 下载后显示）
        /// </summary>
        public string logUrl = "http://127.0.0.1/HttpData/uplog.rtf";
        public static UpTimeLog Read()
        {
            // The directory and the file name are joined with a backslash.
            return Read(OSEnvironment.RunPath_Dir()+"\\UpTime.txt", XmlIO<UpTimeLog>.GetType(), () =>
            {
                return new UpTimeLog(new Time(1));
            }) as UpTimeLog;
        }
        public static UpTimeLog Read(string path)
        {
            return Read(path, XmlIO<UpTimeLog>.GetType(), () =>
            {
                return new UpTimeLog(new Time(1));
            }) as UpTimeLog;
        }
        public UpTimeLog()
        {
        }
        /// <summary>
        /// 以指定的检查时间创建记录
        /// </summary>
        public UpTimeLog(Time time)
        {
            // Stores the reference it is given, so changes made later through the caller's Time
            // object show up in this record.
            this.time = time;
        }
    }
}
