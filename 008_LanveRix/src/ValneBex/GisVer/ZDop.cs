/*
 * Holds one record's attribute values as an ordered list of ZD entries. Each entry pairs a field
 * definition taken from the layer with its text value, and the record can optionally be bound to
 * an OGR Feature. Getters find a field by name with a linear scan, and the first match wins. A
 * missing name yields null, an empty string, a default text or 0, depending on which getter is
 * used. Setters update the in-memory entry and, when a feature is bound, also write that field to
 * the feature. The label node is built from the values on first use and is not rebuilt when values
 * change later.
 */
using CoreSYS2;
using OSGeo.OGR;
using OSGeo.OSR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ValneBex.GisVer
{
    /// <summary>
    /// 数据操作类
    /// </summary>
    public class ZDop
    {
        /// <summary>
        /// 属性关联数据对象
        /// </summary>
        public Lay lay;
        /// <summary>
        /// 属性参数列表，序号要和数据对象关联生成的属性列表保持一致
        /// </summary>
        public List<ZD> zds;
        /// <summary>
        /// 从体数据集合
        /// </summary>
        public List<ZDop> bodys;

        /// <summary>
        /// Cached label node; it stays null until Lab or ReadLab fills it.
        /// </summary>
        LabNode lab;

        /// <summary>
        /// Only the Feature constructor sets this; while it is null, the setters change in-memory
        /// values only.
        /// </summary>
        Feature feature;
        /// <summary>
        /// 标签脚本数据
        /// </summary>
        public LabNode Lab
        {
            get
            {
                if (lab == null)
                {
                    // ReadLab assigns the field before anything reads Lab, so the getter does not
                    // recurse.
                    ReadLab();
                }
                return lab;
            }
        }

        /// <summary>
        /// 读取标签数据
        /// </summary>
        public void ReadLab()
        {
            lab = new LabNode();
            // Lab now returns the freshly created node, because the field is no longer null.
            Lab.dats = new List<DatLab>();
            foreach (var i in zds)
            {
                // Values are copied as text at this moment, so a later SetZD is not seen by the
                // label until ReadLab runs again.
                Lab.dats.Add(new DatLab(i.pro.name, i.value, false));
            }
        }

        /// <summary>
        /// 属性数组，序列化存储用
        /// </summary>
        public ZD[] zdsArray
        {
            get
            {
                return zds.ToArray();
            }
        }
        /// <summary>
        /// Returns the first entry whose field name matches, or null when none does.
        /// </summary>
        public ZD GetZD(string name)
        {
            foreach (var i in zds)
            {
                if (i.pro.name == name)
                {
                    return i;
                }
            }
            return null;
        }
        /// <summary>
        ///  获取指定名称的属性参数值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetZDValue(string name)
        {
            foreach (var i in zds)
            {
                if (i.pro.name == name)
                {
                    return i.value;
                }
            }
            // An unknown name gives an empty string, which GetZDValueDouble then turns into 0.
            return "";
        }
        /// <summary>
        /// 获取附加脚本的值
        /// </summary>
        /// <param name="script"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public string GetLabVlaue(string script, string defValue = "　")
        {
            string value = null;
            value = Lab.RunScript(script);
            // Only an empty script result is replaced by the default, which is a full-width space;
            // a null result is returned as is.
            if (value == "")
            {
                value = defValue;
            }
            return value;
        }
        /// <summary>
        /// 根据名称 获取指定的属性参数,为不会返回为空或被用“无”替换
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetZDValue2(string name, string defText = "无")
        {
            foreach (var i in zds)
            {
                if (i.pro.name == name)
                {
                    // Whitespace-only values count as empty, so a value of "  " returns the
                    // default text "无".
                    if (i.value.Trim() == "")
                    {
                        return defText;
                    }
                    else
                    {
                        return i.value;
                    }
                }
            }
            return defText;
        }
        /// <summary>
        /// 根据名称数组，获取对应名称数组的属性值
        /// </summary>
        /// <param name="pars"></param>
        /// <returns></returns>
        public List<string> GetNameToValue(params string[] pars)
        {
            List<string> ress = new List<string>();
            // Produces one result per name, in the same order, with "" for unknown names; for
            // example ("a", "x") gives [value of a, ""] when only a exists.
            for (int i = 0; i < pars.Length; i++)
            {
                ress.Add(GetZDValue(pars[i]));
            }
            return ress;
        }
        /// <summary>
        /// 获取属性参数值列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetZDValues()
        {
            List<string> zs = new List<string>();
            foreach (var i in zds)
            {
                zs.Add(i.value);
            }
            return zs;
        }
        /// <summary>
        ///  根据属性参数名称，设置属性参数值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetZD(string name, string value)
        {
            foreach (ZD pzd in zds)
            {
                // Only the first entry with this name is updated; any later duplicates keep their
                // old value.
                if (pzd.pro.name != name)
                {
                    continue;
                }
                else
                {
                    pzd.value = value;
                    // Writes the field by name to the bound feature, but does not store the
                    // feature back into its layer.
                    feature?.SetField(name, value);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 根据属性参数名称，设置属性参数值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetZD(string name, double value)
        {
            foreach (ZD pzd in zds)
            {
                if (pzd.pro.name != name)
                {
                    continue;
                }
                else
                {
                    // The entry keeps the number's ToString text, while the feature receives the
                    // numeric value itself.
                    pzd.value = value.ToString();
                    feature?.SetField(name, value);
                    return true;
                }
            }
            return false;
        }

        #region 更新GIS矢量对象关联的属性参数

        /// <summary>
        /// 设置属性参数值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetZD(VerObj obj, string name, string value)
        {
            // Updates the record held by obj, not this instance, and then SetFeature writes the
            // changed feature back to its layer; the method returns true even if the name was not
            // found.
            obj.zd.SetZD(name, value);
            //在对应的图层,更新对应的对象
            obj.lay.lay.SetFeature(obj.fe);
            return true;
        }
        /// <summary>
        /// 根据名称获取属性参数
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public double this[string name]
        {
            get
            {
                return GetZDValueDouble(name);
            }
        }
        /// <summary>
        /// 根据属性名称返回属性值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public double GetZDValueDouble(string name)
        {
            string v = GetZDValue(name);
            double d = 0;
            // If parsing fails, d stays 0, so "abc" or "" give 0, while "12.5" gives 12.5.
            double.TryParse(v, out d);
            return d;
        }
        #endregion
        #region 构造方法


        /// <summary>
        /// 默认构造方法，不会关联GIS矢量数据对象
        /// </summary>
        public ZDop()
        {
            zds = new List<ZD>();
            this.bodys = new List<ZDop>();
        }
        /// <summary>
        /// 构造方法，针对关联GIS矢量数据的属性参数
        /// </summary>
        /// <param name="lay"></param>
        /// <param name="values"></param>
        public ZDop(Lay lay, params string[] values)
        {
            zds = new List<ZD>();
            bodys = new List<ZDop>();
            this.lay = lay;

            // Creates one entry per layer field, up to the number of values given; with 5 fields
            // and 3 values only 3 entries exist, and extra values are ignored.
            for (int i = 0; i < lay.zdOp.ZDpros.Count; i++)
            {
                if (i < values.Length)
                {
                    // Removes the markers "[ZD]", "|111|" and "==" from each value before storing
                    // it.
                    zds.Add(new ZD(lay.zdOp.ZDpros[i], values[i].Replace("[ZD]", "").Replace("|111|", "").Replace("==", "")));
                }
            }
        }
        /// <summary>
        /// 构造方法，读取要素的属性参数（按图层栏目的顺序）
        /// </summary>
        public ZDop(Feature fe, Lay lay)
        {
            zds = new List<ZD>();
            bodys = new List<ZDop>();
            this.lay = lay;
            feature = fe;
            for (int i = 0; i < lay.zdOp.ZDpros.Count; i++)
            {
                // Fields are read by index, so the layer's field list must follow the same order
                // as the feature's fields.
                zds.Add(new ZD(lay.zdOp.ZDpros[i], fe.GetFieldAsString(i)));
            }
        }
        #endregion
    }
}
