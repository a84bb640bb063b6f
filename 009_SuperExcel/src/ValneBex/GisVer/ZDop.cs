using System;
using System.Collections.Generic;
using System.Linq;
using OSGeo.OGR;
using ValneBex.GisVer;

namespace ValneBex.GisVer
{
    /// <summary>
    /// 属性数据操作类
    /// </summary>
    public class ZDop
    {

        /// <summary>
        /// Shp图层
        /// </summary>
        public SuperExcel.SHP.Lay lay;

        /// <summary>
        /// zd集合
        /// </summary>
        public List<ZD> zds;
        /// <summary>
        /// 子图斑集合
        /// </summary>
        public List<ZDop> bodys;

        private Feature fe;

        /// <summary>
        /// 返回集合类型数组
        /// </summary>
        public ZD[] zdsArray
        {
            // Returns a copy, so changing the array does not change zds.
            get { return zds.ToArray(); }
        }

        /// <summary>
        /// 根据属性名获取ZD
        /// </summary>
        /// <param name="name">属性名</param>
        /// <returns></returns>
        public ZD GetZD(String name)
        {
            // Lookups are linear and exact-case; with duplicate names the first match wins.
            foreach (ZD zd in zds)
            {
                if (zd.pro.name == name)
                {
                    return zd;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据属性名获取ZD值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public String GetZDValue(String name)
        {
            foreach (ZD zd in zds)
            {
                if (zd.pro.name == name)
                {
                    return zd.value;
                }
            }
            // A missing name gives "", the same as a present but empty field.
            return "";
        }

        /// <summary>
        /// 根据属性名称返回double值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public double this[string name]
        {
            get { return GetZDValueDouble(name); }
        }

        /// <summary>
        /// 根据属性名返回Double值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public double GetZDValueDouble(String name)
        {
            String s = GetZDValue(name);
            double value = 0;
            // A missing field, blank text or unparsable text all give 0, so 0 cannot be told apart
            // from a real zero.
            double.TryParse(s, out value);
            return value;
        }

        /// <summary>
        /// 根据属性名获取ZD值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defText"></param>
        /// <returns></returns>
        public String GetZDValue2(String name, String defText = "无")
        {
            foreach (ZD zd in zds)
            {
                if (zd.pro.name == name)
                {
                    // A value of only whitespace counts as blank and yields defText, but a
                    // non-blank value is returned untrimmed.
                    return zd.value.Trim() == "" ? defText : zd.value;
                }
            }
            return defText;
        }

        /// <summary>
        /// 根据属性名称集合获取值
        /// </summary>
        /// <param name="pars"></param>
        /// <returns></returns>
        public List<String> GetNameToValue(params String[] pars)
        {
            List<String> aValues = new List<string>();
            for (int a = 0; a < pars.Length; a++)
            {
                // One entry per requested name, in the same order, with "" for unknown names.
                aValues.Add(GetZDValue(pars[a]));
            }
            return aValues;
        }

        /// <summary>
        /// 获取话所有的ZD值
        /// </summary>
        /// <returns></returns>
        public List<String> GetZDValues()
        {
            List<String> re = new List<string>();
            foreach (ZD zd in zds)
            {
                re.Add(zd.value);
            }
            return re;
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <returns></returns>
        public bool SetZD(String name, String value)
        {
            foreach (ZD zd in zds)
            {
                if (zd.pro.name == name)
                {
                    zd.value = value;
                    // Without a feature, only the in-memory value changes; with one, the feature
                    // is updated but nothing is written to the layer until SetFeature is called.
                    if (fe != null)
                    {
                        fe.SetField(name, value);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 设置属性值并更新
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetZD(VerObj obj, String name, String value)
        {
            // This overload writes the named field of obj, not of this instance; obj.fe must be
            // the feature obj.lay.lay holds so SetFeature stores the change.
            obj.zd.SetZD(name, value);
            obj.lay.lay.SetFeature(obj.fe);
            return true;
        }

        /// <summary>
        /// 创建属性
        /// </summary>
        /// <param name="lay"></param>
        /// <param name="values"></param>
        public ZDop(SuperExcel.SHP.Lay lay, params String[] values)
        {
            zds = new List<ZD>();
            bodys = new List<ZDop>();
            this.lay = lay;
            for (int a = 0; a < lay.zdOp.ZDpros.Count; a++)
            {
                // Extra values beyond the field count are never read, and missing trailing values
                // leave zds shorter than ZDpros, so later lookups of those names return null or
                // the blank default.
                if (a >= values.Length)
                {
                    break;
                }
                zds.Add(new ZD(lay.zdOp.ZDpros[a], values[a]));
            }
        }
        /// <summary>
        /// 重载亮以属性
        /// </summary>
        /// <param name="fe"></param>
        /// <param name="lay"></param>
        public ZDop(Feature fe, SuperExcel.SHP.Lay lay)
        {
            zds = new List<ZD>();
            bodys = new List<ZDop>();
            this.fe = fe;
            this.lay = lay;
            for (int a = 0; a < lay.zdOp.ZDpros.Count; a++)
            {
                // Field values are read by position, so ZDpros must be in the same order as the
                // feature's layer fields; entry a pairs with field index a.
                zds.Add(new ZD(lay.zdOp.ZDpros[a], fe.GetFieldAsString(a)));
            }
        }

    }
}
