using OSGeo.OGR;
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;

namespace ValneBex.GisVer
{
    #region 栏目操作实现
    /// <summary>
    /// 栏目的管理器
    /// 关键成员：
    /// Data必须存在
    /// 关键函数：
    /// 1.清空栏目
    /// 2.根据名称获得栏目
    /// 3.根据序列号获得栏目
    /// 4.栏目添加
    /// 5.栏目删减
    /// 6.栏目封检删改
    /// </summary>
    public class ZDOp
    {
        public Lay lay;//从属图层
        /// <summary>
        /// 内置:栏目集合
        /// 数量恒定不变
        /// 增加删除只能操作所管理的集合或相应的Lay图层
        /// </summary>
        public List<ZDPro> ZDpros;
        /// <summary>
        /// 显示所有栏目的名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string str = "";
            for (int i = 0; i < ZDpros.Count; i++)
            {
                str += "<" + ZDpros[i].name + ">";
            }
            if (str != "")
                str = str.Substring(0, str.Length - 1);
            return str;
        }
        /// <summary>
        /// 以字符串形式返回所有栏目的名称
        /// </summary>
        /// <returns></returns>
        public List<string> GetZDnames()
        {
            List<string> strs = new List<string>();
            for (int i = 0; i < ZDpros.Count; i++)
            {
                strs.Add(ZDpros[i].name);
            }
            return strs;
        }
        /// <summary>
        /// 初始化一个单独的栏目类。
        /// 初始化空的栏目列表
        /// </summary>
        public ZDOp()
        {
            ZDpros = new List<ZDPro>();
        }
        /// <summary>
        /// 必须是有效的图层。以图层初始化栏目类
        /// </summary>
        /// <param name="lay"></param>
        public ZDOp(Lay lay)
        {
            ZDpros = new List<ZDPro>();
            this.lay = lay;
            UpZD();
        }
        /// <summary>
        /// 立即从图层中刷新栏目
        /// </summary>
        public void UpZD()
        {
            // Replaces the list instead of clearing it, so a reference taken earlier still holds
            // the old fields.
            ZDpros = new List<ZDPro>();
            FeatureDefn fDefn = lay.lay.GetLayerDefn();
            for (int i = 0; i < fDefn.GetFieldCount(); i++)
            {
                ZDpros.Add(new ZDPro(fDefn.GetFieldDefn(i)));
            }
        }
        /// <summary>
        /// 封检根据名称获得一个栏目对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ZDPro GetObj(string name)
        {
            foreach (ZDPro item in ZDpros)//检验所有栏目
            {
                if (item.name == name)//如果名称匹配
                {
                    return item;//返回栏目
                }
            }
            return null;//返回空
        }
        /// <summary>
        /// 封检根据名称获得一个栏目在列表中的序列号
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetObjIndex(string name)
        {
            for (int i = 0; i < ZDpros.Count; i++)//检验所有栏目
            {
                if (ZDpros[i].name == name)//如果名称匹配
                {
                    return i;//返回栏目
                }
            }
            // -1 means no field has that name.
            return -1;
        }
        /// <summary>
        /// 立即在Lay或ZDs中动态创建用户栏目
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public bool CreateZD(string name, int type, int width)
        {
            // Duplicate names are refused before anything touches the layer. Matching is exact and
            // case-sensitive.
            if (GetObj(name) != null)
                return false;
            FieldDefn df = new FieldDefn(name, (FieldType)type);
            df.SetWidth(width);
            if (lay != null)
            {
                // The field is added to the layer first, and the cached list is then rebuilt from
                // the layer, so ZDpros mirrors its order.
                lay.lay.CreateField(df, 0);
                UpZD();
            }
            else
            {
                // With no layer, only a name-only entry is recorded; type and width are not kept.
                ZDpros.Add(new ZDPro(name));
            }
            return true;
        }
        /// <summary>
        /// 立即在Lay或ZDs中动态创建用户栏目
        /// 示例类型:[<字符串>|<实数>|<日期>|<整数>]
        /// 示例中不含括号
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        ///
        /// <returns>栏目添加成功返回true，栏目已存在返回false</returns>
        public bool CreateZD(string name, ZDType type = ZDType.字符串)
        {
            if (GetObj(name) != null)
                return false;
            FieldDefn df = new FieldDefn(name, ZDPro.ZDtypeToField(type));
            // Text fields get width 254. Other types keep the driver's default width.
            if (type == ZDType.字符串)
                df.SetWidth(254);
            if (lay != null)
            {
                lay.lay.CreateField(df, 0);
                UpZD();
                return true;
            }
            ZDpros.Add(new ZDPro(name));
            return true;
        }
        /// <summary>
        /// 计算名称的长度，字母和数字计1，其他字符计2
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int GetNameLength(string text)
        {
            int size = 0;
            string str = text;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                // Letters and digits count 1 and every other character counts 2. For example,
                // "ab中" scores 4.
                if (YZ.isABC(c) || YZ.isNum(c))
                    size++;
                else
                    size += 2;
            }
            return size;
        }
        /// <summary>
        /// 批量创建栏目
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public bool CreateZDS(params string[] names)
        {
            // Generated names start at c1 and rise by one for each long name in this call only. A
            // generated name that matches an existing field is skipped by the GetObj check below.
            int nextSuffix = 1;
            for (int j = 0; j < names.Count(); j++)
            {
                string name = names[j];
                // Names scoring above 10 are replaced in place, so the caller's array sees the
                // generated names. Numbering counts only the replaced names: for ["id", six CJK
                // characters, "x"], the middle one scores 12 and becomes "c1".
                if (GetNameLength(name) > 10)
                {
                    names[j] = "c" + nextSuffix;
                    nextSuffix++;
                }
            }
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                // Names already present, including repeats within this call, are skipped without
                // error, because each new name is added to ZDpros as soon as it is created. Any
                // name GDAL rejects is swallowed, so this method always returns true.
                if (GetObj(name) == null)
                {
                    if (lay == null)
                    {
                        ZDpros.Add(new ZDPro(name));
                        continue;
                    }
                    try
                    {
                        FieldDefn df = new FieldDefn(name, ZDPro.ZDtypeToField(ZDType.字符串));
                        df.SetWidth(254);
                        lay.lay.CreateField(df, 0);
                        ZDpros.Add(new ZDPro(name));
                    }
                    catch (Exception)
                    {
                        //创建失败的栏目跳过
                    }
                }
            }
            // A single refresh after the loop picks up every field created, instead of one refresh
            // per field.
            if (lay != null)
                UpZD();
            return true;
        }
        /// <summary>
        /// 删除栏目
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool DeleteZD(string name)
        {
            // The list index is used as the layer's field index. This only holds while ZDpros was
            // built from the layer definition in field order.
            int a = GetObjIndex(name);
            if (a != -1)
            {
                lay.lay.DeleteField(a);
                // Deleting shifts the indices of later fields, so the list is rebuilt before any
                // further index lookup.
                UpZD();
                return true;
            }
            // Refreshing on a miss too keeps the list in step with the layer, even when nothing
            // was deleted.
            UpZD();
            return false;
        }
    }
    #endregion
    #region 栏目的实现
    //关键成员
    //fiel必须存在
    //file可以没有
    /// <summary>
    /// 栏目的要素
    /// 成分：
    /// 1.PROV文件fiel中的一个栏目
    /// 如果不存在则name_不可以为空
    /// 2.hun 栏目的混合类型
    /// 3.栏目的检测过滤器BasFilter
    /// 
    /// 功能：
    /// 1.允许只有名称
    /// 2.模拟在Aqu_Dbf中获得栏目的效果
    /// 3.获得栏目Aqu_Dbf中的类型(FieldType)
    /// 4.获得栏目Dll中的类型(ZDType)
    /// 5.设置栏目的宽度
    /// </summary>
    public class ZDPro
    {
        public string name_;//模拟名称
        public FieldDefn fiel;//实际字段【fiel为空则name_不能为空】
        public override string ToString()
        {
            // An entry made from a bare name has no FieldDefn, so only its name is shown.
            if (fiel == null) return name;
            return string.Format("{0}--{1}--{2}", name, fieldType.ToString(), fiel.GetWidth());
        }
        #region 属性
        /// <summary>
        /// 只读属性
        /// 返回栏目的名称
        /// </summary>
        public string name { get { if (fiel == null) return name_; else return fiel.GetName(); } }
        /// <summary>
        /// 只读属性
        /// 返回栏目的长度
        /// </summary>
        public int Leng { get { return fiel.GetWidth(); } }
        /// <summary>
        /// 栏目类型Aqu_Dbf枚举
        /// 只读属性
        /// </summary>
        public FieldType fieldType { get { return fiel.GetFieldType(); } }
        /// <summary>
        /// 栏目类型Dll枚举
        /// 只读属性
        /// </summary>
        public ZDType type { get { return FieldToZDType(fieldType); } }
        #endregion
        #region 函数
        /// <summary>
        /// 字段类型转化成栏目类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ZDType FieldToZDType(FieldType type)
        {
            // The cast assumes the ZDType values equal the OGR FieldType numbers one for one.
            return (ZDType)type;
        }
        /// <summary>
        /// 栏目类型转化成字段类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static FieldType ZDtypeToField(ZDType type)
        {
            // Same one-for-one numeric mapping as FieldToZDType, in reverse.
            return (FieldType)type;
        }
        /// <summary>
        /// 子构函数 加载
        /// 成员大部存在
        /// </summary>
        /// <param name="fiel"></param>
        public ZDPro(FieldDefn fiel)
        {
            name_ = "";
            this.fiel = fiel;
        }
        /// <summary>
        /// 只有名称的栏目（未关联图层）
        /// </summary>
        public ZDPro(string name)
        {
            name_ = name;
        }
        #endregion
    }
    #endregion
    #region 栏目值类
    /// <summary>
    /// 栏目值类
    /// 包含栏目和栏目的值
    /// </summary>
    public class ZD
    {
        #region 成员
        public ZDPro pro;
        public string value;
        #endregion
        /// <summary>
        /// 子构函数
        /// (1)初始化栏目
        /// (2)给栏目一个String类型的值
        /// (3)检验栏目值的有效性
        /// </summary>
        /// <param name="pro"></param>
        /// <param name="value"></param>
        public ZD(ZDPro pro, string value)
        {
            this.pro = pro;
            this.value = value;
            // An entry without a FieldDefn keeps its value as given, even when empty.
            if (pro.fiel == null) return;
            if (pro.type == ZDType.字符串) return;
            // Empty values of non-text fields become "undefined". A null value is kept as null.
            if (value == "")
                this.value = "undefined";
        }
    }
    #endregion
}
