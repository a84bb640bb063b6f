/*
 * Stores shapes as levels of point lists. In each level's v, entry 0 acts as the outer ring and
 * later entries as holes, and body and par link a level to a deeper one and back. The accessors
 * hand out the stored lists rather than copies, so edits through them change the object. The Point
 * and Line setters replace every entry with one, and each constructor creates v before using them.
 */
using ValneBex.GisBase;
using System.Collections.Generic;
using System.Linq;

namespace ValneBex.GisVer
{
    /// <summary>
    /// 图形数据体 最顶层数据
    /// 对于一个面来说，v[0]是外轮廓，其他为内部空白
    /// 
    /// 对于多个多边形
    /// vs数量应该和节点数量相同
    /// 外部的节点数量为主
    /// 对于每一个节点
    /// v[0] 是外轮廓 大于1个 是内部空白
    /// par body 是描述 由于拓扑关系
    /// </summary>
    public class VersObj
    {
        /// <summary>
        /// 上一个数据体
        /// </summary>
        public VersObj par;
        /// <summary>
        /// 内部数据体 拓扑关系 下一层数据体
        /// </summary>
        public VersObj body;
        /// <summary>
        /// 当前数据层深度
        /// </summary>
        public int Depth = 0;
        /// <summary>
        /// 节点数据
        /// </summary>
        public List<Vers> v;
        /// <summary>
        /// 外轮廓
        /// </summary>
        public List<V3d> sheel
        {
            get
            {
                // Needs at least one entry in v, since an empty v makes the index throw rather
                // than return null.
                return v[0].vs;
            }
        }
        /// <summary>
        /// 内挖 内部空白
        /// </summary>
        public List<List<V3d>> neihuan
        {
            get
            {
                var r = new List<List<V3d>>();
                // Starting at 1 skips the outer ring, so a single-entry object yields an empty
                // list.
                for (int i = 1; i < v.Count; i++)
                {
                    r.Add(v[i].vs);
                }
                return r;
            }
        }
        /// <summary>
        /// 所有节点坐标点
        /// </summary>
        public List<V3d> AllV3d
        {
            get
            {
                // Concatenates the rings of this level only, so a 5-point outer ring and a 4-point
                // hole give 9 points, and body is not included.
                var r = new List<V3d>();
                foreach (var item in v)
                {
                    r.AddRange(item.vs);
                }
                return r;
            }
        }
        /// <summary>
        /// 所有节点坐标点
        /// </summary>
        public List<List<V3d>> ShpV3d()
        {
            // The outer list is new, but the inner lists are the stored ones, so changes to them
            // show through.
            var r = new List<List<V3d>>();
            foreach (var item in v)
            {
                r.Add(item.vs);
            }
            return r;
        }
        /// <summary>
        /// new 当前对象的V组转换的数组
        /// </summary>
        public Vers[] vArray
        {
            get
            {
                // Copies the list of entries, but the Vers objects themselves are shared.
                return v.ToArray();
            }
        }
        /// <summary>
        /// 节点数据
        /// 点情况下使用
        /// </summary>
        public V3d Point
        {
            get
            {
                // Returns null instead of throwing when there is no entry or the first entry is
                // empty.
                if (v.Count == 0)
                    return null;
                if (v[0].vs.Count == 0)
                    return null;
                return v[0].vs[0];
            }
            set
            {
                // Earlier entries are discarded, and a null value is stored as a one-element list
                // holding null.
                v.Clear();
                v.Add(new Vers { vs = new List<V3d> { value } });
            }
        }
        /// <summary>
        /// 节点数据
        /// 简单线情况下使用
        /// </summary>
        public List<V3d> Line
        {
            get
            {
                if (v.Count == 0)
                    return null;
                // Returns the stored list itself, not a copy.
                return v[0].vs;
            }
            set
            {
                v.Clear();
                // ToList copies the caller's list so that later edits to it do not alias v, and a
                // null value makes ToList throw.
                v.Add(new Vers { vs = value.ToList() });
            }
        }

        #region 构造方法
        public VersObj()
        {
            v = new List<Vers>();
        }
        /// <summary>
        /// 创建一个单层点组 用于外轮廓
        /// </summary>
        /// <param name="vs"></param>
        public VersObj(params V3d[] vs)
        {
            v = new List<Vers>();
            // v must exist before this because the Line setter clears it.
            Line = vs.ToList();
        }
        /// <summary>
        /// 创建 多层面数据体
        /// </summary>
        /// <param name="vs"></param>
        public VersObj(List<List<V3d>> vs)
        {
            v = new List<Vers>();
            // vs must have at least one list, since index 0 is read unconditionally.
            Line = vs[0];
            if (vs.Count > 1)
            {
                // body is created whenever there are extra lists, even if all are skipped, so
                // [[a,b],[]] gives a body with no entries.
                body = new VersObj();
                for (int i = 1; i < vs.Count; i++)
                {
                    if (vs[i]==null||vs[i].Count==0)
                    {
                        continue;
                    }
                    // Each copied list becomes one entry of the single body level, so
                    // [[a,b,c],[d,e]] gives v with one ring and body.v holding [d,e].
                    body.v.Add(new Vers { vs = vs[i].ToList() });
                }
            }
        }
        #endregion

    }
    /// <summary>
    /// 数据层
    /// </summary>
    public class Vers
    {
        /// <summary>
        /// 图形数据 来自 OGR
        /// </summary>
        public List<V3d> vs;
        public Vers()
        {
            vs = new List<V3d>();
        }
        public Vers(params V3d[] vs)
        {
            // The params array is copied into a new list, so the caller's array is not shared.
            this.vs = vs.ToList();
        }
        /// <summary>
        /// new 当前对象的V组转换的数组
        /// </summary>
        public V3d[] vsArray
        {
            get
            {
                // Returns a copy, so writes to the array do not reach vs.
                return vs.ToArray();
            }
        }
    }
}
