/*
 * Passes values and names to the CoreSYS.enumOp helpers and returns what they return, with no
 * other work.
 */
using System.Collections.Generic;

namespace Sky.Script
{
    public class 枚举
    {
        public List<T> 取枚举<T>(T t)
        {
            return CoreSYS.enumOp.EnumToList(t);
        }
        public List<string> 枚举转名称<T>(T t)
        {
            return CoreSYS.enumOp.EnumToListForString(t);
        }
        public T 名称转枚举<T>(string 名称)
        {
            return CoreSYS.enumOp.TextToEnum<T>(名称);
        }

    }
}
