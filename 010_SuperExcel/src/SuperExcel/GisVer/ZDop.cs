/*
 * Stores one record's attributes as a list of ZD entries, each pairing a field header with a
 * string value. Every lookup scans zds by header name and uses the first match. A missing name
 * gives null, "", 0 or a default text, depending on the method. SetZD changes the stored value
 * and, when a feature is attached, that feature's field as well. The constructor pairs the given
 * values with the layer's field headers by index.
 */
using OSGeo.OGR;
using System;
using System.Collections.Generic;
using System.Linq;
using SuperExcel.SHP;
using SuperExcel.CAD;
using System.Windows.Forms;

namespace SuperExcel.GisVer
{
    /// <summary>
    /// 属性对象
    /// </summary>
    public class ZDop
    {
        /// <summary>
        /// GIS图层
        /// </summary>
        public Lay lay;
        /// <summary>
        /// 属性集合
        /// </summary>
        public List<ZD> zds  = new List<ZD>();
        /// SHP属性
        public List<ZDop> bodys = new List<ZDop>();
        /// <summary>
        /// 要素
        /// </summary>
        Feature fe;
        /// <summary>
        /// 属性数组
        /// </summary>
        public ZD[] zdsArray { 
            get { 
                // A new array is built on each call, so changing it does not change zds.
                return zds.ToArray();
            } 
        }
        /// 获取属性
        public ZD GetZD(string name)
        {
            foreach (var z in zds)
            {
                // The name comes from ZDPro.name, which is the field definition's name when one is
                // set and otherwise name_. The comparison is exact and case-sensitive, and with
                // duplicate names the first entry wins.
                if (z.pro.name == name)
                {
                    return z;
                }
            }
            return null;
        }
        /// 获取属性值
        public string GetZDValue(string name)
        {
            foreach (var z in zds)
            {
                if (z.pro.name == name)
                {
                    return z.value;
                }
            }
            // A missing field gives "" rather than null, so callers cannot tell an absent field
            // from an empty one.
            return "";
        }
        /// 获取属性
        public double this[string name]
        {
            get
            {
                return GetZDValueDouble(name);
            }
        }
        /// 获取属性
        public double GetZDValueDouble(string name)
        {
            var t = GetZDValue(name);
            var r = (double)(0);
            // The result stays 0 when parsing fails. For example, "12.5" gives 12.5, while "abc"
            // or a missing field gives 0.
            double.TryParse(t, out r);
            return r;
        }
        /// 获取属性值
        public string GetZDValue2(string name,string defText = "无")
        {
            foreach (var z in zds)
            {
                if (z.pro.name == name)
                {
                    // Whitespace-only values count as empty. For example, "  " returns the default
                    // "无", the same as a missing field.
                    if (z.value.Trim() == "")
                    {
                        return defText;
                    }
                    return z.value;
                }
            }
            return defText;
        }

        /// <summary>
        /// 获取某字段属性组
        /// </summary>
        public List<string> GetNameToValue(params string[] pars)
        {
            List<string> ss = new List<string>();
            for (int i = 0; i < pars.Length; i++)
            {
                // The output follows the order of pars, and each missing name adds "", so the list
                // length always equals pars.Length.
                ss.Add(GetZDValue(pars[i]));
            }
            return ss;
        }
        /// <summary>
        /// 获取属性组
        /// </summary>
        public List<string> GetZDValues(){
            List<string> texts = new List<string>();
            foreach (var z in zds)
            {
                // Values come out in zds order, which is the layer's field order set by the
                // constructor.
                texts.Add(z.value);
            }
            return texts;
        }
        /// 修改属性
        public bool SetZD(string name,string value)
        {
            foreach (var z in zds)
            {
                if (z.pro.name == name)
                {
                    // The cached value is changed before the feature; fe is set only by code not
                    // in this class, so without it only the cache changes.
                    z.value = value;
                    fe?.SetField(name, value);
                    return true;
                }
            }
            return false;
        }
        /// 修改属性
        public bool SetZD(VerObj obj, string name, string value)
        {
            // This works on obj's own attribute set rather than this instance, then passes obj.fe
            // to the layer's SetFeature. It returns true even when the name is not found.
            obj.zd.SetZD(name, value);
            obj.lay.lay.SetFeature(obj.fe);
            return true;
        }

        /// <summary>
        /// 创建属性类型
        /// </summary>
        /// <param name="lay"></param>
        public ZDop(Lay lay, params string[] values)
        {
            this.lay = lay;
            // Entries are created only where both a header and a value exist. For example, with 3
            // headers and values ["a","b"], two entries are made, and with 4 values the fourth is
            // ignored.
            for (int i = 0; i < lay.zdOp.ZDpros.Count; i++)
            {
                if (i < values.Length)
                {
                    zds.Add(new ZD { pro = lay.zdOp.ZDpros[i], value = values[i] });
                }
            }
        }
    }
}
