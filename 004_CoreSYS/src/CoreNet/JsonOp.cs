using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace CoreNet
{
    /// <summary>
    /// 对象与 json 文本、json 文件之间的转换（公共字段和属性）
    /// </summary>
    public static class JsonOp
    {
        public static string ToText(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// 文本不是 T 的 json 时返回默认值
        /// </summary>
        public static T ToObj<T>(string text)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(text);
            }
            catch (Exception)
            {
                // Any parse failure, null text included, gives default(T): null for reference
                // types, zero for value types.
                return default(T);
            }
        }

        /// <summary>
        /// 写入失败返回 false
        /// </summary>
        public static bool ObjToFile(object obj, string path)
        {
            try
            {
                // Any write failure, such as a missing directory or a locked file, returns false
                // instead of throwing.
                File.WriteAllText(path, ToText(obj), Encoding.UTF8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 文件不存在或内容不是 T 的 json 时返回默认值
        /// </summary>
        public static T FileToObj<T>(string path)
        {
            try
            {
                return ToObj<T>(File.ReadAllText(path, Encoding.UTF8));
            }
            catch (IOException)
            {
                return default(T);
            }
        }
    }
}
