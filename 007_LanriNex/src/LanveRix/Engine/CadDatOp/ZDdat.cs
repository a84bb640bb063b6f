/*
 * ZDdat holds one named custom attribute (name, type code, index and a string value) and converts
 * it to and from AutoCAD extended-data TypedValue arrays and "name=value" text. GetXdat turns a
 * list of these into one xdata array: the first item's name becomes the 1001 application-name
 * entry, and each item's Code decides how its string value is parsed. ToZDNameString, ToString and
 * TextForObj write "=" as "&#61;" inside names or values. ToCadCode and GisType map between GIS
 * field types and CAD codes.
 */
using ValneBex.GisVer;
using LanriNex.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
namespace LanveRix.Engine.CadDatOp
{
    /// <summary>
    /// 自定属性对象
    /// </summary>
    public class ZDdat
    {
        /// <summary>
        /// 是否已经删除
        /// </summary>
        public bool isDel = false;
        /// <summary>
        /// 名称
        /// </summary>
        public string name = "";

        /// <summary>
        /// CAD代码
        /// </summary>
        public CADCode cadCode = CADCode.字符串;
        /// <summary>
        /// 项目编号
        /// </summary>
        public int index = 0;
        /// <summary>
        /// 值
        /// </summary>
        public string value = "";
        /// <summary>
        /// 值对象，仅仅只有在获取时有效，其他使用时使用value进行存储
        /// </summary>
        public object valueObject = null;

        /// <summary>
        /// 自定义数据 代码 文本转换
        /// </summary>
        /// <param name="dat"></param>
        /// <returns></returns>
        public static ZDdat Convert(CoreSYS2.ZDdatBase dat)
        {
            // Only name and value are copied, so the result always has the string CAD code and
            // index 0.
            return new ZDdat(dat.name, dat.value);
        }

        public static List<ZDdat> Convert(List<CoreSYS2.ZDdatBase> dats)
        {
            List<ZDdat> datas = new List<ZDdat>();
            // The output keeps the input order, with one ZDdat for each input item.
            foreach (var item in dats)
            {
                datas.Add(Convert(item));
            }
            return datas;
        }

        /// <summary>
        /// DXF代码
        /// </summary>
        public int Code
        {
            get
            {
                // GetXdat uses this number as the group code that selects how the value is parsed.
                return (int)cadCode;
            }
        }


        public static CADCode ToCadCode(ValneBex.GisVer.ZDType cadCode)
        {
            if (cadCode == ZDType.小数)
            {
                return CADCode.小数;
            }
            else if (cadCode == ZDType.整数1)
            {
                return CADCode.整数32;
            }
            else if (cadCode == ZDType.字符串)
            {
                return CADCode.字符串;
            }
            // Any ZDType not handled above also falls back to the string code.
            return CADCode.字符串;
        }

        public ZDType GisType
        {
            get
            {
                // Both the 16-bit and the 32-bit integer codes map to the single GIS integer type,
                // so passing the result back through ToCadCode turns 整数16 into 整数32.
                if (cadCode == CADCode.小数)
                    return ZDType.小数;
                else if (cadCode == CADCode.整数32)
                    return ZDType.整数1;
                else if (cadCode == CADCode.整数16)
                    return ZDType.整数1;
                else
                    return ZDType.字符串;

            }
        }

        /// <summary>
        ///  < see cref="ZDdat"/>自定义数据对象
        /// </summary>
        public ZDdat()
        {

        }
        /// <summary>
        ///  　默认为文本 <see cref="ZDdat"/>自定义数据对象
        /// </summary>
        /// <param name="name">自定名称</param>
        /// <param name="value">值</param>
        /// <param name="index">项目编号</param>
        public ZDdat(string name, string value = "", int index = 0)
            : this(name, CADCode.字符串, value, index)
        {

        }
        /// <summary>
        ///  < see cref="ZDdat"/>自定义数据对象
        /// </summary>
        /// <param name="name">自定名称</param>
        /// <param name="cadCode">基础类型</param>
        /// <param name="value">值</param>
        /// <param name="index">项目编号</param>
        public ZDdat(string name, CADCode cadCode, string value = "", int index = 0)
        {
            this.name = name;
            this.cadCode = cadCode;
            this.value = value;
            this.index = index;
        }

        /// <summary>
        /// 获取值定义
        /// </summary>
        /// <param name="fzs"></param>
        /// <returns></returns>
        public static TypedValue[] GetXdat(List<ZDdat> fzs)
        {
            List<TypedValue> TVs = new List<TypedValue>();
            // An empty list gives an empty array, with no application-name header.
            if (fzs.Count == 0)
            {
                return TVs.ToArray();
            }
            // The header takes the first item's name even when that item is marked deleted.
            TVs.Add(new TypedValue(1001, fzs[0].name));
            for (int i = 0; i < fzs.Count; i++)
            {
                // Deleted items add nothing to the array.
                if (!fzs[i].isDel)
                {
                    int code;
                    string val;
                    object valObj;

                    code = fzs[i].Code;
                    val = fzs[i].value;
                    valObj = fzs[i].valueObject;
                    if (code == 1000 || code == 1001)
                    {
                        string va = val;
                        // Text is cut to its first 255 characters, so a 300-character value keeps
                        // only characters 0 to 254.
                        if (va.Length > 255)
                        {
                            va = va.Substring(0, 255);
                        }
                        TVs.Add(new TypedValue(code, va));
                    }
                    else if (code == 1070)
                    {
                        Int16 va = 0;
                        // If parsing fails, TryParse leaves 0. Text that is not a number gives 0,
                        // and so does "40000", which is too large for Int16.
                        Int16.TryParse(val, out va);
                        TVs.Add(new TypedValue(code, va));
                    }
                    else if (code == 1071)
                    {
                        int va = 0;
                        int.TryParse(val, out va);
                        TVs.Add(new TypedValue(code, va));
                    }
                    else if (code == 1040)//浮点小数
                    {
                        double va = 0;
                        double.TryParse(val, out va);
                        TVs.Add(new TypedValue(code, va));
                    }
                    else if (code == 1011 || code == 1021 || code == 1031)
                    {
                        // These codes take valueObject instead of the string value, so valueObject
                        // must be set before this call.
                        TVs.Add(new TypedValue(code, valObj));
                    }
                    else
                    {
                        // Any other code throws away everything collected so far, header included,
                        // and the method returns an empty array.
                        TVs.Clear();
                        break;
                    }
                }
            }
            return TVs.ToArray();
        }

        /// <summary>
        /// 背景名称
        /// </summary>
        public string CassName
        {
            get
            {
                // The encoded attribute name from ToZDNameString is passed to
                // CadDatOperator.GetReam.
                return CadDatOperator.GetReam(ToZDNameString());

            }
        }
        /// <summary>
        /// 属性名称
        /// </summary>
        public string zdName
        {
            get
            {
                return ToZDNameString();
            }

        }

        /// <summary>
        /// 转换为名称字符串
        /// </summary>
        /// <returns></returns>
        public string ToZDNameString()
        {
            // With index 0, any "=" in the name is escaped. Otherwise the result is "name=index"
            // and the name is left as it is, so name "h" with index 2 gives "h=2".
            if ((index == 0))
            {
                return name.Replace("=", "&#61;");
            }
            else
            {
                return string.Format("{0}={1}", name, index);
            }
        }
        /// <summary>
        /// 名称=值
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {

            // Only the value is escaped, not the name. For example, name "a" with value "x=y"
            // gives "a=x&#61;y".
            return name + "=" + value.Replace("=", "&#61;");
        }
        /// <summary>
        /// 根据文字 转换为自定义数据对象
        /// </summary>
        /// <param name="text">名称=值</param>
        /// <returns>< see cref="ZDdat"/>    自定义数据对象</returns>
        public static ZDdat TextForObj(string text)
        {
            string[] attr = { };
            string atname = "";
            string atval = "";
            // Only the part before the first "=" is kept, and "&#61;" is turned back into "=". The
            // value is always left empty and the index is 0, so "a=5" gives name "a" with value
            // "".
            attr = text.Split(new char[] { '=' });
            // Split on non-null text always returns at least one element, so this branch always
            // runs. Null text throws before reaching it.
            if (attr.Length >= 1)
            {

                // A name written by ToZDNameString with an index, such as "h=2", comes back as
                // name "h", and the index is lost.
                atname = attr[0].Replace("&#61;", "=");
                atval = "";
            }
            return new ZDdat(atname, atval);
        }
    }
}
