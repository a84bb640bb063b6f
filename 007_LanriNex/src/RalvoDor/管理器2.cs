/*
 * Wraps a list of members derived from 管理基类2, with access by index or by 名称. 添加 appends without
 * checking names, while 新建 rejects a name already present, so duplicate names can only come in
 * through 添加. The string indexer returns the first match, but 删除(string) removes every match.
 * Index and name lookups return null instead of throwing when nothing fits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace RalvoDor
{
    ///该泛型针对管理类 t (t 为管理成员的抽象类，含 名称）
    ///要求 t的属性都可修改
    public class 管理器2<T> where T : 管理基类2, new()
    {
        List<T> members = new();
        //查询总数
        public int 总数 { get { return members.Count; } }
        //添加成员
        public void 添加(T t) { members.Add(t); }
        //删除指定的索引号
        public bool 删除(int 索引) { if (索引 < 总数 && 索引 >= 0) { members.RemoveAt(索引); return true; } else return false; }
        //新建
        public bool 新建(T 成员)
        {
            foreach (T t in members)
            {
                // The string comparison is ordinal, and two null names count as equal.
                if (成员.名称 == t.名称) return false;
            }
            members.Add(成员);
            return true;
        }
        //删除指定的名称
        public bool 删除(string 名称)
        {
            bool res = false;
            for (int n = 0; n < members.Count; n++)
            {
                if (members[n].名称 == 名称)
                {
                    members.RemoveAt(n);
                    res = true;
                    // Stepping back re-checks the element that shifted into slot n. For example,
                    // with [a, a, b] and a removed at n=0, n becomes -1 and then 0, so the second
                    // a is also removed.
                    n--;
                }
            }
            return res;
        }
        //通过编号索引成员
        public T this[int 索引]
        {
            get
            {
                // Out-of-range indexes give null rather than an exception.
                if (索引 < 0) return null;
                if (索引 >= members.Count) return null;
                return members[索引];
            }
        }

        //通过名称索引成员
        public T this[string name]
        {
            get
            {
                if (name == null) return null;
                foreach (T t in members)
                {
                    if (t.名称 == name) return t;
                }
                return null;
            }
        }
        //显示输出
        public override string ToString()
        {
            string res ="";
            foreach (T t in members)
            {
                // The string-table text follows every member, the last one included.
                res += t.ToString()+ Resources2.StringTable.GetString2(2714);
            }
            return res;
        }
        
        //取出所有名称
        public List<string> 取名称列表()
        {
            var res = new List<string>();
            for (int i = 0; i < members.Count; i++)
            {
                // Names come out in list order, with duplicates and nulls kept.
                res.Add(members[i].名称);
            }
            return res;
        }
    }
}
