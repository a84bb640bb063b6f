/*
 * Persists the updater's stage flags and last check time as XML in upvalue.xml under the run
 * directory; Read passes XmlBase.Read a fallback factory that builds an instance from new Time(1).
 */
using System;



namespace CoreSYS
{
    [Serializable]
    public partial class UpTimeLog : XmlBase
    {
        public UpTimeLog()
        {
        }
        public static UpTimeLog Read()
        {
            string path = OSEnvironment.RunPath_Dir() + "upvalue.xml";

            return Read(path, XmlIO<UpTimeLog>.GetType(), () => { return new UpTimeLog(new Time(1)); }) as UpTimeLog;
        }
        public static UpTimeLog Read(string path)
        {
            return Read(path, XmlIO<UpTimeLog>.GetType(), () => { return new UpTimeLog(new Time(1)); }) as UpTimeLog;
        }
        public Time time;
        public bool isUpdate = false;
        public bool isUpdateOK = false;
        public bool isUpdateOKOK = false;
    }
}
