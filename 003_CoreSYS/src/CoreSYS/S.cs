using System.Linq;
using System.Text;

namespace CoreSYS
{
    /// <summary>
    /// 一个类似<see cref="StringBuilder"/>的类型
    /// </summary>
    public class S
    {
        /// <summary>
        /// Instances are mutable. The + operators append to this builder in place.
        /// </summary>
        protected StringBuilder Builder;
        public S()
        {
            Builder = new StringBuilder();
        }

        /// <summary>
        /// 隐式转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator S(string value)
        {
            while (true)
            {
                // A null string converts to a null S rather than an empty one.
                if (value == null) break;
                var s = new S();
                s.Builder.Append(value);
                return s;
            }
            return null;
        }
        /// <summary>
        /// 隐式转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator string(S value)
        {
            // A null S converts to a null string.
            return value?.ToString();
        }

        /// <summary>
        /// 连接
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Builder.ToString();
        }

        /// <summary>
        /// 追加内容
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static S operator +(S self, string value)
        {
            // Returns the same instance it changed, so every reference to the left operand sees
            // the appended text. A null left operand throws NullReferenceException.
            self.Builder.Append(value);
            return self;
        }
        /// <summary>
        /// 追加对象
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static S operator +(S self, object value)
        {
            // StringBuilder.Append(object) appends value.ToString(), and a null value appends
            // nothing.
            self.Builder.Append(value);
            return self;
        }
    }
}
