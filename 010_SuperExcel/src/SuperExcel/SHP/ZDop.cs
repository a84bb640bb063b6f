/*
 * Keeps an in-memory list of field descriptions for a vector layer wrapper and uses it to look up,
 * create and delete that layer's OGR fields. When a Lay is given, UpZD rebuilds the list from the
 * layer definition. Each create or delete with a layer goes through the OGR layer and then
 * refreshes, so list positions track the layer's field indexes. Without a Lay, creation only
 * appends names to the list. Name checks are exact, case-sensitive comparisons against this list,
 * so it must be current before a lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OSGeo.OGR;
using System.Windows.Forms;
using SuperExcel.GisVer;

namespace SuperExcel.SHP
{
    /// <summary>
    /// 矢量字段操作类
    /// </summary>
    public class ZDOp
    {
        /// <summary>
        /// 该操作类处理的图层
        /// </summary>
        public Lay lay;
        /// <summary>
        /// 该操作类的字段属性集合
        /// </summary>
        public List<ZDPro> ZDpros;
        /// <summary>
        /// Builds a comma-separated list of the names, each in single quotes. For example, fields A
        /// and B give 'A','B', and no fields give an empty string.
        /// </summary>
        public override string ToString()
        {
            string str="";
            for (int i = 0; i < ZDpros.Count; i++)
            {
                str+="'"+ZDpros[i].name+"',";
            }
            if (str != "")
            {
                // Drops the trailing comma left by the loop.
                str=str.Substring(0,str.Length-1);
            }
            return str;
        }
        public List<string> GetZDnames()
        {
            List<string> li = new List<string>();
            for (int i = 0; i < ZDpros.Count; i++)
            {
                li.Add(ZDpros[i].name);
            }
            return li;
        }
        /// <summary>
        /// 构造
        /// </summary>
        public ZDOp()
        {
            ZDpros = new List<ZDPro>();
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="lay"></param>
        public ZDOp(Lay lay)
        {
            ZDpros = new List<ZDPro>();
            this.lay = lay;
            UpZD();
        }
        /// <summary>
        /// 获取字段信息
        /// </summary>
        public void UpZD()
        {
            // Clearing first keeps each list position equal to the OGR field index at that
            // position, which DeleteZD relies on.
            ZDpros.Clear();
            FeatureDefn fd = lay.lay.GetLayerDefn();
            for (int i = 0; i < fd.GetFieldCount(); i++)
            {
                ZDpros.Add(new ZDPro(fd.GetFieldDefn(i)));
            }
        }
        /// <summary>
        /// 获取对象
        /// </summary>
        /// <param name="name">对象名字</param>
        /// <returns></returns>
        public ZDPro GetObj(string name)
        {
            foreach (ZDPro item in ZDpros)
            {
                if (item.name==name)
                {
                    return item;
                }
            }
            // Returns null when no name matches exactly.
            return null;
        }
        /// <summary>
        /// 获取对象索引
        /// </summary>
        /// <param name="name">字段名</param>
        /// <returns></returns>
        public int GetObjIndex(string name)
        {
            int index = 0;
            while (index < ZDpros.Count)
            {
                if (ZDpros[index].name == name)
                {
                    return index;
                }
                index++;
            }
            // Returns -1 when the name is not found. Otherwise it returns the list position, which
            // matches the layer's field index only after a refresh.
            return -1;
        }
        /// <summary>
        /// 创建字段
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="type">字段类型</param>
        /// <param name="width">字段宽度</param>
        /// <returns></returns>
        public bool CreateZD(string name, int type, int width)
        {
            FieldDefn FieldDefn;
            if (GetObj(name) != null)
            {
                return false;
            }

            // The int is cast straight to OGR's FieldType, so callers pass OGR's numeric field
            // type codes.
            FieldDefn = new FieldDefn(name, (FieldType)type);
            FieldDefn.SetWidth(width);
            if (lay != null)
            {
                    // The 0 is OGR's approx_ok flag, so the driver is not told that an
                    // approximated definition is acceptable.
                    lay.lay.CreateField(FieldDefn, 0);
                    UpZD();
            }
            else
            {
                // Without a layer only the name reaches ZDPro; the type and width given here are
                // not passed on.
                ZDpros.Add(new ZDPro(name));
            }
            return true;
        }
        /// <summary>
        /// 创建字段
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="type">字段类型</param>
        /// <returns></returns>
        public bool CreateZD(string name,ZDType type=ZDType.文本)
        {
            FieldDefn FieldDefn;
            if (GetObj(name) != null)
            { 
                return false;
            }
            FieldDefn = new FieldDefn(name, ZDPro.ZDtypeToField(type));
            // Only text fields get width 254; other types keep the width OGR assigns by default.
            if (type==ZDType.文本)
            {
                FieldDefn.SetWidth(254);
            }
            if (lay != null)
            {
                    lay.lay.CreateField(FieldDefn, 0);
                    UpZD();
            }
            else
            {
                ZDpros.Add(new ZDPro(name));
            }
            return true;
        }


        /// <summary>
        /// Counts weighted length: characters accepted by isABC or isNum count 1, and any other
        /// character counts 2. For example, "ab测试" gives 1+1+2+2 = 6.
        /// </summary>
        private int GetNameLength(string text)
        {
            int n = 0;
            string str = text;
            int k = 0;
            while (k < str.Length)
            {
                char c = str[k];
                if (CoreSYS.YZ.isABC(c) || CoreSYS.YZ.isNum(c))
                {
                    n++;
                    k++;
                }
                else
                {
                    n = n + 2;
                    k++;
                }

            }

            return n;
        }
        /// <summary>
        /// 创建多个字段
        /// </summary>
        /// <param name="names">字段名集合</param>
        /// <returns></returns>
        public bool CreateZDS(params string[] names)
        {
            int j = 1, i = 0;
            string str;
            for (; i < names.Count(); i++)
            {
                str = names[i];
                // A name whose weighted length is over 10 is overwritten in the caller's array
                // with 列 and a counter, numbered in order of replacement. Two long names at
                // positions 0 and 3 become 列1 and 列2. A generated name that already exists is
                // later skipped like any duplicate.
                if (GetNameLength(str) > 10)
                {

                    names[i] = "列" + j.ToString();
                    j++;
                }
            }
            // The existence check uses ZDpros, and each new name is added to it at once, so a
            // name repeated within names is skipped.
            foreach (string item in names)
            {
                if (GetObj(item) == null)
                {
                    // The name is recorded before the layer field exists. The final UpZD then
                    // replaces the list with what the layer actually holds.
                    ZDpros.Add(new ZDPro(item));
                    if (lay == null)
                        continue;
                    FieldDefn FieldDefn;
                    FieldDefn = new FieldDefn(item, ZDPro.ZDtypeToField(ZDType.文本));
                    FieldDefn.SetWidth(254);
                    lay.lay.CreateField(FieldDefn, 0);
                }

            }
            // A single refresh after all fields are added, when there is a layer.
            if (lay != null)
                UpZD();
            return true;
        }
        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="name">字段名</param>
        /// <returns></returns>
        public bool DeleteZD(string name)
        {
            int i = GetObjIndex(name);
            if (i!=-1)
            {
                // The list position is used as the OGR field index here.
                lay.lay.DeleteField(i);
                UpZD();
                return true;
            }
            // The list is refreshed even when the name is not found, so it reflects the layer
            // afterwards either way.
            UpZD();
            return false;
        }
    }
}
