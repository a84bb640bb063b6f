/*
 * Describes one attribute field, either from an OGR field definition or by name alone, and
 * converts between OGR field types and ZDType. ZD pairs one string value with its ZDPro. When the
 * field has a non-text type, ZD turns an empty value into "0". Properties that read the definition
 * (Leng, fieldType, type) need fiel to be set, while name and ToString also work for name-only
 * fields.
 */
using System;
using System.Data;

#pragma warning disable 1591

namespace ValneBex.GisVer
{
    /// <summary>
    /// 属性 - Attribute
    /// </summary>
    public class ZDPro
    {
        /// <summary>
        /// 标记
        /// </summary>
        public string name_="";
        /// <summary>
        /// When null, the field is name-only: name returns name_ and ToString prints just the name.
        /// </summary>
        public OSGeo.OGR.FieldDefn fiel;

        public override string ToString()
        {
            if (fiel == null) return string.Format("名称：{0}", name);
            string result = string.Format("名称：{0};类型{1};长度{2}", name, fieldType.ToString(), fiel.GetWidth());
            return result;
        }
        public string name
        {
            get
            {
                // If a definition is present, its name is used and name_ is ignored.
                if (fiel == null) return name_;
                return fiel.GetName();
            }
        }
        /// <summary>
        /// 值的长度 如果是0为无限制
        /// </summary>
        public int Leng
        {
            get
            {
                return fiel.GetWidth();
            }
        }
        /// <summary>
        /// 属性的值的类型（对应Feild类型）
        /// OFTInteger = 0,
        /// OFTReal = 2,
        /// OFTString = 4,
        /// OFTDate = 9
        /// </summary>
        public OSGeo.OGR.FieldType fieldType
        {
            get
            {
                return fiel.GetFieldType();
            }
        }
        public ZDType type
        {
            // Worked out again on each call from the definition, for example OFTReal gives 浮点型.
            get { return FieldToZDType(fieldType); }
        }
        /// <summary>
        /// 属性的类型
        /// OFTInteger = 0,
        /// OFTReal = 2,
        /// OFTString = 4,//对应文本类型
        /// OFTDate = 9//对应时间类型
        /// </summary>
        public static ZDType FieldToZDType(OSGeo.OGR.FieldType type)
        {
            // OGR types not listed here, such as OFTInteger64 or OFTDateTime, fall through to 文本.
            switch (type)
            {
                case OSGeo.OGR.FieldType.OFTInteger:
                    return ZDType.整型;
                case OSGeo.OGR.FieldType.OFTReal:
                    return ZDType.浮点型;
                case OSGeo.OGR.FieldType.OFTDate:
                    return ZDType.时间型;
                case OSGeo.OGR.FieldType.OFTString:
                    return ZDType.文本;

            }
            return ZDType.文本;
        }

        public static OSGeo.OGR.FieldType ZDtypeToField(ZDType type)
        {
            // Only 整型, 文本 and 浮点型 have cases. Any other value, 时间型 included, returns OFTString, so
            // OFTDate converted to ZDType and back becomes OFTString.
            switch (type)
            {
                case ZDType.整型:
                    return OSGeo.OGR.FieldType.OFTInteger;
                case ZDType.文本:
                    return OSGeo.OGR.FieldType.OFTString;
                case ZDType.浮点型:
                    return OSGeo.OGR.FieldType.OFTReal;
            }
            return OSGeo.OGR.FieldType.OFTString;
        }

        public ZDPro(OSGeo.OGR.FieldDefn fiel)
        {
            this.fiel = fiel;
        }
        /// <summary>
        /// This leaves fiel null, so ZD keeps values for such a field exactly as given.
        /// </summary>
        public ZDPro(string name) {

            name_ = name;
        }

    }

    /// <summary>
    /// 放置单条属性值的一覧
    /// </summary>
    public class ZD
    {
        /// <summary>
        /// 配置文件
        /// </summary>
        public ZDPro pro;
        /// <summary>
        /// 值
        /// </summary>
        public string value;
        /// <summary>
        /// 检查该值是不是符合于该属性的规定
        /// </summary>
        /// <param name="pro">属性配置文件类型</param>
        /// <param name="value">需要检查的值</param>
        public ZD(ZDPro pro, string value)
        {
            this.pro = pro;
            this.value = value;
            // A name-only field has no type to check, so the value is kept as given.
            if (pro.fiel == null) return;
            if (pro.type == ZDType.文本) return;

            // Only an empty string is replaced, and null stays null. For example, "" becomes "0"
            // for an integer or date field, but stays "" for a text field.
            if (value == "")
            {
                //没有值就直接归0
                this.value = "0";
            }
        }

    }

}
