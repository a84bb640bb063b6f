/*
 * Keeps a list of items that is loaded lazily from an update delegate the first time it is read
 * after construction or after a refresh, and offers add, remove, count and lookup by index or by
 * name over it. Each item is a 管理基类 whose name comes from a protected delegate that is called on
 * every read. Saving is JSON-based: 序列化支持 writes itself to a file path it remembers and reads
 * typed objects back, and 记忆支持 adds interface and configuration lists to that saved form.
 */
using System.Collections.Generic;

namespace RalvoDor
{
    /// <summary>
    /// 管理器 是一个维护管理基类成员的管理器，是对一类应用中用到的成员的划分后的具体实现
    /// </summary>
    public class 管理器<T> where T : 管理基类, new()
    {
        /// <summary>
        /// A null value means the list is not loaded yet; the 成员集 getter fills it on first use.
        /// </summary>
        private List<T> 成员集_;
        private DelegateT<T>.UpdateFunction updateFunction_;

        /// 获取或设置成员集。
        public List<T> 成员集
        {
            get
            {
                if (成员集_ == null)
                {
                    // Every member here reads through this getter, so any call can trigger the
                    // load. If the delegate returns null, the next read calls it again.
                    成员集_ = updateFunction_();
                }
                return 成员集_;
            }
            set
            {
                成员集_ = value;
            }
        }

        /// 获取或设置成员集（别名）。
        public List<T> CurrentItems
        {
            get { return 成员集; }
            set { 成员集 = value; }
        }

        /// 获取名称集。
        public List<string> 名称集
        {
            get
            {
                List<string> 名称s = new List<string>();
                // Each 名称 read calls that item's own delegate, so building this list calls every
                // item's delegate once.
                foreach (T 元件 in 成员集)
                    名称s.Add(元件.名称);
                return 名称s;
            }
        }

        /// 获取名称集（别名）。
        public List<string> NameList
        {
            get { return 名称集; }
        }

        /// 添加成员。
        /// <param name="t">成员。</param>
        public void 添加(T t)
        {
            成员集.Add(t);
        }

        /// 添加成员（别名）。
        /// <param name="t">成员。</param>
        public void Append(T t)
        {
            添加(t);
        }

        /// 删除成员。
        /// <param name="索引">索引。</param>
        /// <returns>删除成功返回 true，否则返回 false。</returns>
        public bool 删除(int 索引)
        {
            // Bounds check before removal. With 3 members, an index of 3 or -1 returns false and
            // leaves the list unchanged.
            if (索引 >= 成员集.Count || 索引 < 0)
                return false;
            成员集.RemoveAt(索引);
            return true;
        }

        /// 删除成员（别名）。
        /// <param name="索引">索引。</param>
        /// <returns>删除成功返回 true，否则返回 false。</returns>
        public bool RemoveItem(int 索引)
        {
            return 删除(索引);
        }

        /// 获取成员数。
        public int 成员数
        {
            get { return 成员集.Count; }
        }

        /// 获取成员数（别名）。
        public int Size
        {
            get { return 成员数; }
        }

        /// 刷新成员集。
        public void 刷新()
        {
            // Drops the cached list so the next read reloads it from the delegate. Items added
            // with 添加 since the last load are kept only if the delegate returns them again.
            成员集_ = null;
        }

        /// 刷新成员集（别名）。
        public void Refresh()
        {
            刷新();
        }

        /// 初始化管理器 的新实例。
        /// <param name="updateFunction">更新函数。</param>
        public 管理器(DelegateT<T>.UpdateFunction updateFunction)
        {
            updateFunction_ = updateFunction;
        }

        /// 根据索引获取成员。
        /// <param name="索引">索引。</param>
        /// <returns>成员。</returns>
        public T this[int 索引]
        {
            get
            {
                // An out-of-range index returns null instead of throwing. This is allowed because
                // T is constrained to the class 管理基类.
                if (索引 < 0)
                    return null;
                if (索引 >= 成员集.Count)
                    return null;
                return 成员集[索引];
            }
        }

        /// 根据名称获取成员。
        /// <param name="name">名称。</param>
        /// <returns>成员。</returns>
        public T this[string name]
        {
            get
            {
                if (name == null)
                    return null;
                // A linear search using ordinal string equality. If names repeat, the first
                // matching item in list order is returned.
                foreach (T t in 成员集)
                {
                    if (t.名称 == name)
                        return t;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// 管理基类 用于描述维护管理基类成员的管理器 是对一类应用中用到的成员的划分后的具体实现
    /// </summary>
    public class 管理基类
    {
        /// <summary>
        /// Reading 名称, DisplayName or ToString calls this delegate. If it is never assigned, those
        /// reads throw a NullReferenceException.
        /// </summary>
        protected Delegate.GetIDFunction getIDFunction_;

        /// 获取名称。
        /// <returns>名称。</returns>
        public string DisplayName { get { return 名称; } }

        /// 获取名称。
        /// <returns>名称。</returns>
        public string 名称 { get { return getIDFunction_(); } }

        /// 初始化管理基类 的新实例。
        public 管理基类() { }

        /// 返回表示当前管理基类的字符串。
        /// <returns>表示当前管理基类的字符串。</returns>
        public override string ToString()
        {
            return 名称;
        }
    }

    /// <summary>
    /// 用户界面缓存 用于记录界面配置信息，如用户选中文件、面板打开与关闭等
    /// 更多使用情况是配合相应的序列化处理类使用
    /// </summary>
    [System.Serializable]
    public class 记忆支持 : 序列化支持
    {
        /// 界面记忆列表。
        public List<界面记忆> 界面;

        /// 工作空间中的配置。
        public List<配置信息> 配置;
    }

    /// <summary>
    /// 序列化支持 用于处理序列化和反序列化操作
    /// </summary>
    [System.Serializable]
    public class 序列化支持
    {

        /// 保存路径。
        public string 保存路径;

        /// <summary>
        /// 读取文件并将其反序列化为对象。
        /// 读取文件将返回指定类型 <typeparamref name="T"/> 的对象。
        /// 注意文件类型与反序列化类型需匹配，否则无法返回对象实体。
        /// </summary>
        /// <typeparam name="T">对象的类型。</typeparam>
        /// <param name="欲读取的文件">准备读取的文件路径。</param>
        /// <returns>反序列化得到的对象。</returns>
        public static T 读<T>(string 欲读取的文件)
        {
            // A static call, so no instance is needed. The file contents must match T for a usable
            // object to come back.
            return CoreNet.JsonOp.FileToObj<T>(欲读取的文件);
        }

        /// 保存序列化支持对象。
        /// <returns>布尔值表示保存是否成功。</returns>
        public virtual bool 保存()
        {
            // Writes to whatever 保存路径 currently holds and does not create its directory first.
            return CoreNet.JsonOp.ObjToFile(this, this.保存路径);
        }

        /// <summary>
        /// 保存序列化支持对象到指定文件。
        /// </summary>
        /// <param name="path">文件路径。</param>
        /// <returns>保存操作是否成功。</returns>
        public virtual bool 保存(string path)
        {
            // The path is remembered so that a later parameterless 保存 writes to the same file. The
            // directory is created before the write so a new path can be saved to.
            保存路径 = path;
            CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(path));
            return CoreNet.JsonOp.ObjToFile(this, path);
        }
    }
}
/*
 管理器：一个泛型类，用于管理成员（类型为泛型参数 T）。它提供了收集、添加、删除和刷新成员集的功能。管理器还支持通过索引和名称获取成员。
管理基类：一个基类，用于描述管理器中的成员。它包含了获取成员名称的方法，并重写了 ToString 方法返回成员名称。
记忆支持：一个序列化支持类，用于保存和加载用户界面缓存信息。它继承自 序列化支持 类，并包含了界面记忆列表和配置信息列表等成员。
序列化支持：一个用于处理序列化和反序列化的基类。它提供了保存和读取文件的功能，并包含了保存路径成员。
 */
