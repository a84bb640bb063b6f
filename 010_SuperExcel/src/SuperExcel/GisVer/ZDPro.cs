using OSGeo.OGR;
using SuperExcel.CAD;
using SuperExcel.SHP;

namespace SuperExcel.GisVer
{
    /// <summary>
    /// 属性头
    /// </summary>
    public class ZDPro
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        public string name_;
        /// <summary>
        /// 字段定义
        /// </summary>
        public FieldDefn fiel;
        /// 字符文本
        public override string ToString()
        {
            // Reads the name, type and width; the type and width come from fiel, so when only
            // name_ is set the name alone is given.
            if (fiel == null) return string.Format("【{0}】", name);
            return string.Format("【{0}】({1})[{2}]", 
                name, fieldType.ToString(), Leng);
        }
        /// <summary>
        /// 字段名称
        /// </summary>
        public string name
        {
            get
            {
                // A header without a field definition falls back to the stored name, so name_
                // matters only when fiel is null.
                if (fiel == null)
                {
                    return name_;
                }
                return fiel.GetName();
            }
        }
        /// <summary>
        /// 字段长度
        /// </summary>
        public int Leng
        {
            get {
                // Leng and fieldType need fiel to be set, unlike name.
                return fiel.GetWidth(); }
        }
        /// <summary>
        /// 字段类型
        /// </summary>
        public FieldType fieldType
        {
            get {
                return fiel.GetFieldType(); }
        }
        /// <summary>
        /// 属性类型
        /// </summary>
        public ZDType type{
            get{
                return FieldToZDType(fieldType);
            }
        }

        /// <summary>
        /// 转为属性类型
        /// </summary>
        public static ZDType FieldToZDType(FieldType type){
            // Every OGR type other than integer, real and date, including 64-bit integers and
            // lists, is treated as text.
            if (type == FieldType.OFTInteger)
            {
                return ZDType.整型;
            }
            if (type == FieldType.OFTReal)
            {
                return ZDType.浮点型;
            }
            if (type == FieldType.OFTDate)
            {
                return ZDType.时间型;
            }
            return ZDType.文本;
        }
        /// <summary>
        /// 转为字段类型
        /// </summary>
        public static FieldType ZDtypeToField(ZDType type)
        {
            // This is not the inverse of FieldToZDType: a time type comes back as OFTString, so a
            // date field round-tripped through ZDType becomes a string field.
            switch (type)
            {
                case ZDType.整型:
                    {
                        return FieldType.OFTInteger;
                    }
                case ZDType.浮点型:
                    {
                        return FieldType.OFTReal;
                    }
                default:
                    break;
            }
            return FieldType.OFTString;
        }
    }
}
