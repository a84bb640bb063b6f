/*
 * Thin wrappers that forward enum conversions to CoreSYS.enumOp: listing an enum's values, listing
 * their names, and parsing a name back into a value.
 */
using System.Collections.Generic;

using System.Security;
using System.Security.Cryptography;
using Autodesk.AutoCAD.Runtime;
using LanveRix;

namespace Sky.Script
{
    public class 枚举
    {


        #region 枚举
        /// <summary>
        /// 从枚举类型中获取枚举值的值
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public List<T> 取枚举<T>(T t)
        {
            return CoreSYS.enumOp.EnumToList<T>(t);
        }
        /// <summary>
        /// 从枚举类型中获取枚举值的值的名称
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public List<string> 枚举转名称<T>(T t)
        {
            return CoreSYS.enumOp.EnumToListForString<T>(t);
        }
        /// <summary>
        /// 从枚举类型中获取枚举值对象
        /// </summary>
        /// <param name="名称"></param>
        /// <returns></returns>
        public T 名称转枚举<T>(string 名称)
        {
            return CoreSYS.enumOp.TextToEnum<T>(名称);
        }
        #endregion
    }
}
