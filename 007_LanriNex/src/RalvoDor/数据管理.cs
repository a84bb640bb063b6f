/*
 * Holds a list of GIS数据 records, each a point, line or polygon with string field values, and
 * builds them from lists of coordinates. The layer constructor reads the features of a Lay, turns
 * each geometry into 坐标 parts and its attributes into strings, and passes both to 新建. 新建 picks the
 * point, line or polygon builder from the shape of the coordinate list. The optional 字段管理 decides
 * whether field values are attached at all.
 */
using CoreSYS;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;
using ValneBex.GisVer;

namespace RalvoDor
{
    public class 数据管理
    {
        /// <summary>
        /// 数据s is assigned in the constructor. 总数 treats null as empty, and the indexer returns
        /// null for an out-of-range index instead of throwing.
        /// </summary>
        private List<GIS数据> 数据s;
        private 字段管理 字段;
        private int _初始要素数量;

        public int 总数
        {
            get
            {
                if (数据s == null)
                {
                    return 0;
                }
                return 数据s.Count;
            }
        }

        public GIS数据 this[int 索引]
        {
            get
            {
                if (索引 < 0)
                {
                    return null;
                }
                if (索引 >= this.数据s.Count)
                {
                    return null;
                }
                return this.数据s[索引];
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public 数据管理()
        {
            数据s = new List<GIS数据>();
        }

        public 数据管理(字段管理 字段)
        {
            this.字段 = 字段;
            数据s = new List<GIS数据>();
        }

        /// <summary>
        /// 读取图层的要素。追加模式不读入已有要素（保存时只把新建的数据追加到文件），只记下其数量
        /// </summary>
        public 数据管理(Lay 图层, 字段管理 字段, 打开方式 打开方式) : this(字段)
        {
            // This count is set before the append-mode return, so it is the only thing taken from
            // the layer in that mode; the other constructors leave it at 0.
            _初始要素数量 = 图层.Cout;
            if (打开方式 == 打开方式.追加模式) return;
            int error;
            var objs = 图层.verOp.GetObjs(out error, null);
            // This is decided once from the layer's geometry type, so either every feature of the
            // layer is handled as a polygon or none is.
            bool 是面 = 类型(图层.Type) == 矢量类型.面;
            foreach (var obj in objs)
            {
                var 坐标集 = obj.Ge.vs.ShpV3d().Select(坐标.ForV3ds).ToList();
                // 新建 把多个坐标列的最后一列去掉后作为面，面的坐标集因此后补一个空列
                if (是面) 坐标集.Add(new List<坐标>());
                新建(坐标集, obj.zd.zds.Select(z => z.value).ToArray());
            }
        }

        /// <summary>OGR 几何类型的点、线、面（含多点、多线、多面与 2.5D）</summary>
        public static 矢量类型 类型(GisType 类型)
        {
            // Only the low byte is kept, which drops the 2.5D flag in the high bits, and codes 1
            // to 6 fold onto 1 to 3. For example, 5 gives (5-1)%3+1 = 2 and 0x80000003 gives 3,
            // while 0 or 7 gives 未知或空数据.
            int t = (int)类型 & 0xFF;
            if (t < 1 || t > 6) return 矢量类型.未知或空数据;
            return (矢量类型)((t - 1) % 3 + 1);
        }

        /// <summary>
        /// 初始要素数量，属性读
        /// </summary>
        public int 初始要素数量
        {
            get
            {
                return _初始要素数量;
            }
        }

        public GIS数据 新建(List<List<坐标>> 坐标集, params string[] 字段值)
        {
            // Null, empty or a first part with no coordinates returns null and adds nothing.
            if (坐标集 == null || 坐标集.Count == 0 || 坐标集[0].Count == 0)
                return null;              
            // One part: [[p]] becomes a point and [[p,q]] becomes a line.
            if (坐标集.Count == 1)
            {
                if (坐标集[0].Count == 1)
                    return 新建_点(坐标集[0][0], 字段值);
                return 新建_线(坐标集[0], 字段值);
            }
            else
            {
                // With several parts, a single coordinate in the first part is refused. Otherwise
                // the last part is dropped and the rest become rings, so [[a,b,c,a],[]] gives one
                // ring. ToList copies the outer list, so the caller's list keeps its last part.
                if (坐标集[0].Count == 1)
                    return null;
                var coords = 坐标集.ToList();
                coords.RemoveAt(coords.Count - 1);
                return 新建_面(coords, 字段值);
            }
        }

        /// <summary>
        /// 新建_点，注意坐标要输入64位坐标
        /// </summary>
        /// <param name="坐标"></param>
        /// <param name="字段值"></param>
        /// <returns></returns>
        public GIS数据 新建_点(坐标 坐标, params string[] 字段值)
        {
            GIS数据 gis = new GIS数据();
            gis.点 = new 点(坐标);
            // 字段值 is copied in only when a 字段管理 with at least one field is present, and without
            // one it stays null. The loop repeats the same assignment, so the field count matters
            // only for being above zero.
            for (int i = 0; i < (字段?.总数 ?? 0); i++)
            {
                gis.字段值 = 字段值.ToList();
            }
            数据s.Add(gis);
            return gis;
        }

        /// <summary>
        /// 新建_线,注意坐标要输入64位坐标
        /// </summary>
        /// <param name="线坐标"></param>
        /// <param name="字段值"></param>
        /// <returns></returns>
        public GIS数据 新建_线(List<坐标> 线坐标, params string[] 字段值)
        {
            GIS数据 gis = new GIS数据();
            gis.线 = new 线(线坐标);
            for (int i = 0; i < (字段?.总数 ?? 0); i++)
            {
                gis.字段值 = 字段值.ToList();
            }
            数据s.Add(gis);
            return gis;
        }

        /// <summary>
        /// 新建_面，注意坐标要输入64位坐标
        /// </summary>
        /// <param name="线坐标"></param>
        /// <param name="字段值"></param>
        /// <returns></returns>
        public GIS数据 新建_面(List<坐标> 线坐标, params string[] 字段值)
        {
            GIS数据 gis = new GIS数据();
            // The coordinate list becomes the polygon's only ring.
            gis.面 = new 面(new List<线> { new 线(线坐标) });
            for (int i = 0; i < (字段?.总数 ?? 0); i++)
            {
                gis.字段值 = 字段值.ToList();
            }
            数据s.Add(gis);
            return gis;
        }

        /// <summary>
        /// 新建_面,注意坐标要输入64位坐标
        /// </summary>
        /// <param name="线坐标"></param>
        /// <param name="字段值"></param>
        /// <returns></returns>
        public GIS数据 新建_面(List<List<坐标>> 线坐标, params string[] 字段值)
        {
            GIS数据 gis = new GIS数据();
            List<线> lines = new List<线>();
            // Each coordinate list becomes one ring, in the order given.
            for (int i = 0; i < 线坐标.Count; i++)
            {
                lines.Add(new 线(线坐标[i]));
            }
            gis.面 = new 面(lines);
            for (int i = 0; i < (字段?.总数 ?? 0); i++)
            {
                gis.字段值 = 字段值.ToList();
            }
            数据s.Add(gis);
            return gis;
        }
    }

    /// <summary>
    /// 几何数据
    /// </summary>
    public class GIS数据 : 矢量
    {
        /// <summary>
        /// 字段值
        /// </summary>
        public List<string> 字段值;
        private 字段管理 _字段管理;


        public override string ToString()
        {
            // Only the field values are written out, joined with commas; the geometry is left out.
            return CoreSYS.ListCounter.ListToText(字段值, ",", "");
        }
    }
}
