/*
 * Holds an object's extended data as an ordered list of ZDdat entries (name, index, type code,
 * value) and converts it between AutoCAD XData, shapefile field records, text and label lists.
 * SetXdata reads XData by starting a new name group at each application-name value and numbering
 * the following values 0, 1, 2 within it. Lookup methods find or create entries, and SetZDvalue
 * edits them only in memory. Nothing reaches the drawing until SaveObjZD_ or ZDdatForXdat
 * registers the application names and GetXdat rebuilds a ResultBuffer. GetXdat splits groups at
 * every index 0, so entries that share a name must stay together with index 0 first.
 */
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using CoreSYS2;
using NPinyin;
using RalvoDor;
using LanriNex.Engine.Exp.SysTab;
using ValneBex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZDType = ValneBex.GisVer.ZDType;

namespace LanveRix.Engine.CadDatOp
{
    public partial class ObjZD : ObjBase
    {
        #region 属性

        /// <summary>
        /// XDAT文本
        /// </summary>
        public String Text;

        /// <summary>
        /// 要素数据
        /// </summary>
        public List<ZDdat> xdat;

        /// <summary>
        /// 要素编号[系统生成]
        /// </summary>
        public String objID;

        /// <summary>
        /// 对象颜色
        /// </summary>
        public Color objColor;

        /// <summary>
        /// 线宽
        /// </summary>
        public double lineWidth;

        /// <summary>
        /// 线形
        /// </summary>
        public string lineType;

        public string fontName;

        public double fontSize;

        /// <summary>
        /// 半径
        /// </summary>
        public double Radius;

        /// <summary>
        /// 图层
        /// </summary>
        public string layelName;

        /// <summary>
        /// 几何类型
        /// </summary>
        public string geType;

        public List<ZDdat> zdOut;

        /// <summary>
        /// AutoCAD object the XData was read from. SaveObjZD_ writes back to it in preference to
        /// obj.en, while DelSaveEntityXdat prefers obj.en over it.
        /// </summary>
        public Autodesk.AutoCAD.DatabaseServices.DBObject db; //实体

        #endregion 属性

        /// <summary>
        /// 转换文本类型XDAT文本类型
        /// </summary>
        /// <returns></returns>
        public string XDatForText()
        {
            // Joins each entry's ToString with a separator taken from the string table, with none
            // after the last entry. An empty list gives "".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.xdat.Count; i += 1)
            {
                sb.Append(this.xdat[i].ToString());
                if (i != this.xdat.Count - 1)
                    sb.Append(Resources2.StringTable.GetString2(1906));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 支持XDAT和List
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static ObjZD TextToObjZD(string text)
        {
            // Each '|' separated piece becomes one entry through ZDdat.TextForObj. An empty string
            // still splits into one piece, so it yields one entry.
            string[] vs = text.Split('|');
            ObjZD zd = new ObjZD();
            foreach (string item in vs)
            {
                zd.xdat.Add(ZDdat.TextForObj(item));
            }
            return zd;
        }

        /// <summary>
        /// 属性
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string this[string name]
        {
            // Compares the raw name exactly and with case, ignoring index. The first match wins,
            // so for a name with several indexed values the earliest entry in list order is
            // returned. Returns "" when no entry has that name.
            get
            {
                foreach (var item in this.xdat)
                {
                    if (item.name == name)
                        return item.value;
                }

                return "";
            }
        }

        /// <summary>
        /// Wraps each name in place between two string-table strings and returns the same list it
        /// was given. GetZDALLNamedat strips these two strings and GetZDdat matches the wrapped
        /// form, so wrapped names can be fed back into lookups.
        /// </summary>
        private static List<string> xStrLabEqu(List<string> v, bool isZKH)
        {
            if (isZKH)
                for (int i = 0; i < v.Count; i += 1)
                    v[i] = Resources2.StringTable.GetString2(15936) + v[i] + Resources2.StringTable.GetString2(15942);
            return v;
        }

        /// <summary>
        /// 获取指定对象的ZDname
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public static List<string> GetZDNames(List<ObjDat> objs, bool isZKH = true)
        {
            List<string> zdnames = new List<string>();
            foreach (var item in objs)
            {
                zdnames.AddRange(item.ExtendedData.GetZDnames_Cass());
                // Duplicates are removed after every object is added, so the result holds each
                // full name once.
                zdnames = zdnames.Distinct((p) => p).ToList();
            }
            return xStrLabEqu(zdnames, isZKH);
        }

        /// <summary>
        /// 获取指定对象的ZDname
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public static List<string> GetZDNames_组(List<ObjDat> objs, bool isZKH = true)
        {
            List<string> zdnames = new List<string>();
            foreach (var item in objs)
            {
                // Takes names from each object's Lab.names instead of its extended data.
                zdnames.AddRange(item.Lab.names);
                zdnames = zdnames.Distinct((p) => p).ToList();
            }
            return xStrLabEqu(zdnames, isZKH);
        }

        /// <summary>
        /// 获取指定对象的ZDname
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public static List<string> GetZDNames_原始(List<ObjDat> objs, bool isZKH = true)
        {
            List<string> zdnames = new List<string>();
            foreach (var item in objs)
            {
                // No duplicate removal, so a name shared by several objects appears once per
                // object.
                zdnames.AddRange(item.ExtendedData.GetZDnames());
            }
            return xStrLabEqu(zdnames, isZKH);
        }

        /// <summary>
        /// 面转标注文本
        /// </summary>
        /// <returns></returns>
        public List<DatLabel> GetDatLab()
        {
            List<DatLabel> dls = new List<DatLabel>();
            foreach (var vd in this.xdat)
            {
                // The label name is the full ZD name with one string-table substring swapped for
                // another. GetZDALLNamedat performs the reverse swap, so a label name can be
                // passed back to look up the entry.
                string name = vd.ToZDNameString();
                name = name.Replace(Resources2.StringTable.GetString2(4550), Resources2.StringTable.GetString2(4556));
                string value = vd.value;

                dls.Add(new DatLabel(name, value, false));
            }

            return dls;
        }

        /// <summary>
        /// 取ZD数组
        /// </summary>
        public ZDdat[] xdatYL
        {
            // Builds a new array on each read, so adding or removing items in the array does not
            // change xdat.
            get { return this.xdat.ToArray(); }
        }

        /// <summary>
        /// 是否是CASS要素
        /// </summary>
        public bool IsCass
        {
            get
            {
                // Requires at least four entries and one whose upper-cased full name and value
                // both equal fixed string-table entries. A list with three entries is never
                // treated as CASS, even if it holds that pair.
                if (this.xdat == null)
                    return false;
                if (this.xdat.Count < 4)
                    return false;
                foreach (ZDdat item in this.xdat)
                {
                    if (item.ToZDNameString().ToUpper() == Resources2.StringTable.GetString2(15948)
                        && item.value == Resources2.StringTable.GetString2(15962))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// CASS码
        /// </summary>
        public string CASS码_完整
        {
            // The getter reads through obj.ExtendedData, so it needs obj to be set. The setter
            // creates the entry in this instance when it is missing, and the change stays in
            // memory until saved.
            get { return this.obj.ExtendedData.GetZDvalue(Resources2.StringTable.GetString2(15948), "", CADCode.字符串); }
            set { this.SetZDvalue(Resources2.StringTable.GetString2(15948), value, true); }
        }

        /// <summary>
        /// 实体及点组同时操作
        /// </summary>
        public void DelSavePolsGroupOrEntityXdat()
        {
            // When the owner has a point group, only the group's data is cleared and the entity's
            // own data is left alone.
            if (this.obj.PolsGroup != null)
                this.obj.PolsGroup.ExtendedData.DelSaveEntityXdat();
            else
                this.DelSaveEntityXdat();
        }

        /// <summary>
        /// 置空数据据
        /// </summary>
        public void DelSaveEntityXdat()
        {
            // An empty xdat list returns before any object is opened, so nothing is cleared.
            if (this.xdat.Count == 0)
                return;
            // Removes entries with repeated names, so each application is cleared once even when
            // it holds several indexed values.
            List<ZDdat> nzol = SkyExtensions.sc删除重复<ZDdat>(this.xdat, (p) => p.name);
            DBObject x = null;
            // The entity behind obj is preferred. db is used only when there is no obj.
            if (this.obj != null)
                x = CadUtil.GetEn_(((DBObject)this.obj.en).ObjectId, OpenMode.ForWrite);
            else if (this.db != null)
                x = CadUtil.GetDB_(this.db.ObjectId, OpenMode.ForWrite);
            if (x == null)
                return;
            for (int n = 0; n < nzol.Count; n += 1)
            {
                // A buffer holding only the application-name group (1001). Assigning it to XData
                // removes that application's data from the object. The application must be
                // registered first, which AddRegApp_ does. The in-memory xdat list is not changed.
                TypedValue[] tvs = new TypedValue[] { new TypedValue(1001, nzol[n].name) };
                foreach (TypedValue tv in tvs)
                    CadUtil.TabOps.app.AddRegApp_(new string[] { tv.Value.ToString() });
                x.UpgradeOpen();
                x.XData = new ResultBuffer(tvs);
                x.DowngradeOpen();
            }
        }

        /// <summary>
        /// 置空指定名的XDAT数据
        /// </summary>
        /// <param name="name"></param>
        public void DelSaveXdatForNamToEntity(params string[] name)
        {
            if (this.xdat.Count == 0)
                return;
            // Marks entries for removal. Each requested name may be written as "NAME.n": when n
            // parses as an integer it targets index n, and otherwise it targets index 0. For
            // example, "ABC.2" gives ABC at index 2, "ABC" gives ABC at index 0, and "A.B" stays
            // "A.B" at index 0.
            for (int i1 = 0; i1 < this.xdat.Count; i1 += 1)
            {
                var item = this.xdat[i1];
                bool isDel = false;
                foreach (string aa in name)
                {
                    string name1 = aa;
                    int index = 0;

                    var ss = name1.Split('.');
                    if (ss.Length == 2)
                    {
                        int number = 0;
                        if (int.TryParse(ss[1], out number))
                        {
                            name1 = ss[0];
                            index = number;
                        }
                    }
                    // One string-table substring in the requested name is replaced before
                    // comparing, the same normalisation GetZDALLNamedat applies.
                    name1 = name1.Replace(Resources2.StringTable.GetString2(15978), Resources2.StringTable.GetString2(4550));
                    if (item.name == name1 && item.index == index)
                        isDel = true;
                }
                // The flag is assigned on every call, so entries not named this time have any
                // earlier mark reset to false.
                item.isDel = isDel;
            }
            // The stored data is wiped first and then rewritten from xdat. Reversing these two
            // calls would erase the data just saved.
            this.DelSavePolsGroupOrEntityXdat();
            this.SaveObjZD_();
        }

        /// <summary>
        /// 置空指定名的XDAT数据
        /// </summary>
        /// <param name="name"></param>
        public void DelSaveXdatForNamToPolsGroupOrEntity(params string[] name)
        {
            // Applies to this object and then also to its point group, when one exists.
            this.DelSaveXdatForNamToEntity(name);
            if (this.obj.PolsGroup != null)
                this.obj.PolsGroup.ExtendedData.DelSaveXdatForNamToEntity(name);
        }

        /// <summary>
        /// 置空指定名的XDAT数据
        /// </summary>
        /// <param name="name"></param>
        public void DelSaveXdatForNamToAll(params string[] name)
        {
            // Applies to either the point group or this object, never both.
            if (this.obj.PolsGroup != null)
                this.obj.PolsGroup.ExtendedData.DelSaveXdatForNamToEntity(name);
            else
                this.DelSaveXdatForNamToEntity(name);
        }

        /// <summary>
        /// 取消本对象全部属性
        /// </summary>
        public void DelSaveAllXdat()
        {
            // Cases handled: no obj does nothing; no pols clears the owner's data; with pols, the
            // pols data is cleared and then either the owner's data (when PolsObjDats is null) or
            // every object in PolsObjDats.
            if (this.obj == null)
                return;
            if (this.obj.pols == null)
            {
                if (this.obj.ExtendedData != null)
                    this.obj.ExtendedData.DelSaveEntityXdat();
                return;
            }

            if (this.obj.pols.ExtendedData != null)
            {
                this.obj.pols.ExtendedData.DelSaveEntityXdat();
            }
            if (this.obj.PolsObjDats == null)
            {
                this.obj.ExtendedData.DelSaveEntityXdat();
                return;
            }
            foreach (var item in this.obj.PolsObjDats)
            {
                item.ExtendedData.DelSaveEntityXdat();
            }
        }

        /// <summary>
        /// CASS码前缀
        /// </summary>
        public string CASS码_前缀
        {
            get
            {
                // The prefix is the part before '-' only when the code splits into exactly two
                // parts. "A-B" gives "A", while "A-B-C" and "AB" are returned whole.
                string code = this.obj.ExtendedData.GetZDvalue(Resources2.StringTable.GetString2(15948), "", CADCode.字符串);
                string[] v = code.Split('-');
                string rs = code;
                if (v.Length == 2)
                    rs = v[0];
                return rs;
            }
        }

        /// <summary>
        /// CASS码后缀
        /// </summary>
        public string CASS码_后缀
        {
            get
            {
                // The suffix is "" unless the code splits into exactly two parts. For example,
                // "A-B" gives "B".
                string code = this.obj.ExtendedData.GetZDvalue(Resources2.StringTable.GetString2(15948), "", CADCode.字符串);
                string[] v = code.Split('-');
                string rs = "";
                if (v.Length == 2)
                    rs = v[1];
                return rs;
            }
        }

        /// <summary>
        /// CASS码楼层
        /// </summary>
        public string CASS码楼层
        {
            get
            {
                // Starts from a default string-table value. Two kinds of entry can replace it:
                // index 1 of the code entry, or any entry with the second name, each only when
                // non-blank. Later entries in list order override earlier ones. A trimmed result
                // equal to one specific string-table value falls back to the default.
                string rs = Resources2.StringTable.GetString2(9554);
                foreach (var item in this.obj.ExtendedData.xdat)
                {
                    if (item.name.ToUpper() == Resources2.StringTable.GetString2(15948) && item.index == 1 && item.value.Trim() != "")
                        rs = item.value;
                    if (item.name.ToUpper() == Resources2.StringTable.GetString2(15984) && item.value.Trim() != "")
                        rs = item.value;
                }
                rs = rs.Trim();
                if (rs == Resources2.StringTable.GetString2(9912))
                    rs = Resources2.StringTable.GetString2(9554);
                return rs;
            }
            set
            {
                // Creates the entry when missing (isCreate true), always overwrites it (isCover
                // false), and types it as 小数.
                this.SetZDvalue(Resources2.StringTable.GetString2(15984), value, true, false, CADCode.小数);
            }
        }

        /// <summary>
        /// 获取指定ZD的值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetZDvalue(string name, string voidChar = "", CADCode code = CADCode.字符串)
        {
            // A missing entry returns "" whatever voidChar is. voidChar replaces only a found
            // entry whose value is null.
            string zd = "";
            var o = GetZDALLNamedat(name, false);
            if (o != null)
                zd = o.value;
            if (zd == null)
                zd = voidChar;
            return zd;
        }

        public List<string> GetValues()
        {
            List<string> vs = new List<string>();
            for (int i = 0; i < xdat.Count; i += 1)
            {
                // Null values become "", so the result has one item per entry, in list order.
                string v = xdat[i].value;
                if (v == null) v = "";
                vs.Add(v);
            }
            return vs;
        }

        public List<string> GetZDNamesForValues(List<string> names)
        {
            List<string> vals = new List<string>();
            foreach (var item in names)
            {
                // Names that are not found contribute "", so the result stays aligned with names.
                vals.Add(this.GetZDvalue(item));
            }
            return vals;
        }

        /// <summary>
        /// 修改指定ZD的值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool SetZDvalue(string name, string value, bool isCreate = false, bool isCover = false, CADCode code = CADCode.字符串)
        {
            // Returns false when no entry is found and isCreate is false, or when isCover is set
            // and the entry already has a non-blank value. isCover therefore fills only blank
            // values.
            var o = GetZDALLNamedat(name, isCreate, code);
            if (o == null)
                return false;
            if (isCover && o.value.Trim() != "")
                return false;
            o.value = value;
            return true;
        }

        /// <summary>
        /// 获取指定名的ZDdat
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isAdd"></param>
        /// <returns></returns>
        public ZDdat GetZDALLNamedat(string name, bool isAdd = false, CADCode code = CADCode.字符串, bool 是否翻译CASS = true)
        {
            // Searches in three stages. First it strips the wrapper strings, reverses the label
            // substitution and compares full names ignoring case. Next it compares the untouched
            // name exactly against raw names. Only if both fail and isAdd is set does it create a
            // new entry.
            string remame = name;

            name = name.Replace(Resources2.StringTable.GetString2(15936), "");
            name = name.Replace(Resources2.StringTable.GetString2(15942), "");
            name = name.Replace(Resources2.StringTable.GetString2(4556), Resources2.StringTable.GetString2(4550));

            foreach (var item in this.xdat)
            {
                if (item.ToZDNameString().ToUpper() == name.ToUpper())
                    return item;
            }

            foreach (var item in this.xdat)
            {
                if (item.name == remame)
                    return item;
            }

            if (!isAdd)
            {
                return null;
            }

            name = remame;
            // No dot appends a new entry at index 0. More than one dot returns null and creates
            // nothing. A suffix that is not numeric keeps the whole dotted text as the name, at
            // index 0.
            string[] ns = name.Split('.');
            if (ns.Length == 1)
            {
                ZDdat zd1 = new ZDdat(name, code, "", 0);
                xdat.Add(zd1);
                return zd1;
            }
            if (ns.Length != 2)
                return null;

            int numbr = 0;
            string name1 = ns[0];
            if (!int.TryParse(ns[1], out numbr))
            {
                ZDdat zd3 = new ZDdat(name, code, "", 0);
                xdat.Add(zd3);
                return zd3;
            }

            // With a numeric suffix the requested number is ignored. The new entry takes the
            // highest existing index of that name (matched ignoring case) plus one and is inserted
            // right after that entry. For example, with ABC#0, ABC#1, X#0, asking for "ABC.5"
            // inserts ABC#2 at position 2, before X.
            int maxIndex = -1;
            int index = -1;
            for (int minIndex = 0; minIndex < xdat.Count; minIndex += 1)
            {
                ZDdat zd2 = xdat[minIndex];
                if (zd2.name.ToUpper() != ns[0].ToUpper())
                    continue;
                // Keeps the stored spelling of the name, so the new entry matches the existing
                // group's case.
                name1 = zd2.name;
                if (zd2.index <= index)
                    continue;
                index = zd2.index;
                maxIndex = minIndex;
            }

            if (maxIndex == -1)
            {
                // No entry has that base name, so a new group is appended at index 0 under the
                // part before the dot.
                ZDdat zd5 = new ZDdat(name1, code, "", 0);
                xdat.Add(zd5);
                return zd5;
            }

            maxIndex += 1;
            index += 1;
            ZDdat zd4 = new ZDdat(name1, code, "", index);
            // Inserting next to the group keeps entries of one name together, which GetXdat needs
            // to rebuild each application's data.
            xdat.Insert(maxIndex, zd4);
            return zd4;
        }

        /// <summary>
        /// 判断字段名称是否存在,用于判断定义字段值是否正确
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Get字段名称是否存在(params string[] name)
        {
            // Returns true only if every name resolves without creating anything. An empty
            // argument list returns true.
            foreach (var val in name)
            {
                if (this.GetZDALLNamedat(val, false) == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        ///  获取指定名的ZDdat
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isCreate"></param>
        /// <returns></returns>
        public ZDdat GetZDdat(string name, bool isCreate = false)
        {
            // Matches either the raw name or its wrapped form, exactly and with case. Creation
            // does not parse dots: it appends the name as given at index 0.
            foreach (var item in this.xdat)
            {
                if (item.name == name)
                    return item;
                if (Resources2.StringTable.GetString2(15936) + item.name + Resources2.StringTable.GetString2(15942) == name)
                    return item;
            }

            if (!isCreate)
            {
                return null;
            }
            ZDdat outzd = new ZDdat(name, "", 0);
            xdat.Add(outzd);
            return outzd;
        }

        /// <summary>
        /// 通过全名查找ZDdat
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ZDdat GetZDdat全名称(string name)
        {
            // Compares full names ignoring case, with no stripping or substitution. Returns null
            // when nothing matches.
            foreach (var item in this.xdat)
            {
                if (item.ToZDNameString().ToUpper() == name.ToUpper())
                    return item;
            }
            return null;
        }

        /// <summary>
        ///  获取指定名的ZDdat值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetZDValueAllName(string name)
        {
            // Returns "" both for a missing name and for a null value.
            foreach (var item in this.xdat)
            {
                if (item.ToZDNameString().ToUpper() != name.ToUpper())
                    continue;
                if (item.value == null)
                    return "";
                return item.value;
            }
            return "";
        }

        /// <summary>
        /// 获取ZD名称
        /// </summary>
        /// <returns></returns>
        public List<string> GetZDnames()
        {
            List<string> names = new List<string>();
            foreach (var item in this.xdat)
            {
                names.Add(item.ToZDNameString());
            }
            return names;
        }

        /// <summary>
        /// 获取ZD名称
        /// </summary>
        /// <returns></returns>
        public List<string> GetZDnames_Cass()
        {
            List<string> names = new List<string>();
            foreach (var item in this.xdat)
            {
                names.Add(item.ToZDNameString());
            }
            return names;
        }

        /// <summary>
        /// 获取ZD名称
        /// </summary>
        /// <param name="gs"></param>
        /// <returns></returns>
        public static List<string> GetGroupDatNames(List<GroupDat> gs)
        {
            // Skips groups without extended data and removes duplicate names across all groups.
            List<string> names = new List<string>();
            foreach (var item in gs)
            {
                if (item.ExtendedData != null)
                    names.AddRange(item.ExtendedData.GetZDnames());
            }
            names = names.Distinct().ToList();
            return names;
        }

        /// <summary>
        /// 从指定字段名称转为ZD的NMAE属性
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static string ZDtoShpName(string v)
        {
            // Names of five characters or fewer are kept. Longer ones become pinyin initials
            // through NPinyin, cut to 10 characters, which is the dBase field-name limit used by
            // shapefiles.
            if (v.Length <= 5)
                return v;

            v = Pinyin.GetInitials(v);

            if (v.Length > 10)
                v = v.Substring(0, 10);

            return v;
        }

        /// <summary>
        /// 从指定字段名称转为ZD的NMAE属性
        /// </summary>
        /// <param name="vs"></param>
        /// <returns></returns>
        public static List<string> ZDtoShpName(List<string> vs)
        {
            List<string> shpNames = new List<string>();

            foreach (string name in vs)
            {
                shpNames.Add(ZDtoShpName(name));
            }

            var shpname = new List<string>();

            // Renames collisions by appending a counter until the name is unused. For example, AB,
            // AB, AB become AB, AB1, AB2.
            for (int i = 0; i < shpNames.Count; i += 1)
            {
                string ve = shpNames[i];
                int j = 0;
                while (shpname.Where((m) => (m == ve)).Count() != 0)
                {
                    j += 1;
                    ve = shpNames[i] + j.ToString();
                }

                shpname.Add(ve);
            }

            return shpname;
        }

        /// <summary>
        /// 根据对象取SHP命名
        /// </summary>
        /// <param name="gs"></param>
        /// <returns></returns>
        public static List<string> GetGroupDatNamesSHP(List<GroupDat> gs)
        {
            // Converts each name, but unlike the list overload it does not renumber names that
            // collide after conversion.
            List<string> names = GetGroupDatNames(gs);
            for (int i = 0; i < names.Count; i += 1)
                names[i] = ZDtoShpName(names[i]);
            return names;
        }

        /// <summary>
        /// 获取ZD名称
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public static List<string> GetObjDatNames(List<ObjDat> objs)
        {
            List<string> names = new List<string>();
            foreach (var item in objs)
            {
                if (item.ExtendedData != null)
                    names.AddRange(item.ExtendedData.GetZDnames());
            }

            // Removes duplicates gathered from different objects.
            names = names.Distinct().ToList();
            return names;
        }

        /// <summary>
        /// 根据CODE获取CASSCode
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static CADCode ToCode(int code)
        {
            // Returns the type code as a CADCode when the enum defines that value, and 未知
            // otherwise.
            foreach (object oo in Enum.GetValues(typeof(CADCode)))
            {
                if ((int)oo == code)
                    return (CADCode)code;
            }
            return CADCode.未知;
        }

        /// <summary>
        /// 初始化对象
        /// </summary>
        /// <param name="xdat"></param>
        public ObjZD() : base(null)
        {
            // Starts with an empty entry list, so methods that read xdat can run at once.
            this.Text = "";
            this.xdat = new List<ZDdat>();
        }

        /// <summary>
        /// 读对象的扩展数据
        /// </summary>
        public ObjZD(Autodesk.AutoCAD.DatabaseServices.DBObject a, ObjDat obj = null) : base(obj)
        {
            // Reads the XData of a and remembers a as db, so later saves go back to the same
            // object.
            this.Text = "";
            SetXdata(a);
        }

        /// <summary>
        /// shp 对象的字段: 名称在 nameFilter 中的字段 (nameFilter 为 null 时全部) 各成一项
        /// </summary>
        public ObjZD(ValneBex.GisVer.VerObj vo, string[] nameFilter, ObjDat obj = null) : base(obj)
        {
            // An object with no field collection gives an empty list. Entries use the
            // constructor's default index.
            this.Text = "";
            this.xdat = new List<ZDdat>();
            if (vo.zd == null || vo.zd.zds == null)
                return;
            foreach (ValneBex.GisVer.ZD z in vo.zd.zds)
            {
                if (IsProNameInList(nameFilter, z))
                    xdat.Add(new ZDdat(z.pro.name, ZDdat.ToCadCode(z.pro.type), z.value));
            }
        }

        /// <summary>
        /// Keeps the caller's list itself, not a copy, so later changes on either side are shared.
        /// </summary>
        public ObjZD(List<ZDdat> xdat) : base(null)
        {
            this.Text = "";
            this.xdat = new List<ZDdat>();
            this.xdat = xdat;
        }

        /// <summary>
        /// 设置XDAT数据
        /// </summary>
        /// <param name="a"></param>
        private void SetXdata(Autodesk.AutoCAD.DatabaseServices.DBObject a)
        {
            this.db = a;
            this.xdat = new List<ZDdat>();
            ResultBuffer xd = a.XData;
            if (xd == null)
                return;

            // If the buffer cannot be converted to an array, the object is left with an empty
            // entry list.
            TypedValue[] xds;
            try
            {
                xds = xd.AsArray();
            }
            catch (Exception)
            {
                return;
            }

            string AssemblyName = "";
            // p numbers values within the current application. For example, [1001 APP1, 1000 a,
            // 1040 2.5, 1001 APP2, 1000 b] gives APP1#0=a, APP1#1=2.5 and APP2#0=b. Values that
            // appear before the first application name are dropped.
            int p = 0;
            foreach (TypedValue xdd in xds)
            {
                if (ToCode(xdd.TypeCode) == CADCode.应用程序名称)
                {
                    AssemblyName = xdd.Value.ToString();
                    p = 0;
                    continue;
                }
                if (AssemblyName != "")
                {
                    CADCode vi = ToCode(xdd.TypeCode);
                    ZDdat zd = new ZDdat(AssemblyName, vi, xdd.Value.ToString(), p);
                    // Keeps the typed value next to its string form.
                    zd.valueObject = xdd.Value;
                    xdat.Add(zd);
                    p += 1;
                }
            }
        }

        /// <summary>
        /// A null filter accepts every field. Otherwise a field is kept only when its name exactly
        /// matches one of the filter strings.
        /// </summary>
        private bool IsProNameInList(string[] vs, ValneBex.GisVer.ZD v)
        {
            if (vs == null)
                return true;
            foreach (string item in vs)
            {
                if (item == v.pro.name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 把XDAT转为XDAT属性
        /// </summary>
        /// <returns></returns>
        public ResultBuffer GetXdat()
        {
            // Returns null for a null or empty list, not an empty buffer.
            if (this.xdat == null)
                return null;
            if (this.xdat.Count == 0)
                return null;

            List<List<ZDdat>> zdss = new List<List<ZDdat>>();
            List<ZDdat> zs = new List<ZDdat>();
            foreach (ZDdat z in this.xdat)
            {
                // A new group starts at every index-0 entry. For example, indexes 0,1,0 give
                // groups [0,1] and [0]. A leading entry with a non-zero index joins the first
                // group.
                if (z.index == 0 && zs.Count != 0)
                {
                    zdss.Add(zs);
                    zs = new List<ZDdat>();
                }
                zs.Add(z);
            }
            if (zs.Count != 0)
                zdss.Add(zs);

            List<TypedValue> result = new List<TypedValue>();
            foreach (var item in zdss)
            {
                TypedValue[] xd = ZDdat.GetXdat(item);
                result.AddRange(xd.ToList());
            }

            ResultBuffer rb = new ResultBuffer();
            for (int i = 0; i < result.Count; i += 1)
            {
                TypedValue c = result[i];
                // Values that are null are left out of the buffer.
                if (c.Value == null)
                    continue;
                rb.Add(c);
            }
            return rb;
        }

        /// <summary>
        /// 把ZD放入XDAT
        /// </summary>
        public void RegAppName()
        {
            // Only index-0 entries are registered, one per group. An application name must be
            // registered before XData using it can be assigned.
            var names = new List<string>();
            foreach (var item in this.xdat)
            {
                if (item.index == 0)
                    names.Add(item.name);
            }

            CadUtil.TabOps.app.AddRegApp_(names.ToArray());
        }

        /// <summary>
        /// 保存实体信息
        /// </summary>
        public bool SaveObjZD_()
        {
            // Registers the application names before any XData is assigned.
            this.RegAppName();
            if (this.db != null)
            {
                DBObject db1 = CadUtil.GetDB_(this.db.ObjectId, OpenMode.ForWrite);
                if (db1 == null)
                    return false;
                try
                {
                    db1.XData = this.GetXdat();
                }
                catch (Exception)
                {
                    db1.XData = this.GetXdat();
                }
                return true;
            }

            var id = ((DBObject)this.obj.en).ObjectId;
            // An entity not yet added to a database has a null ObjectId, whose OldId is 0. In that
            // case its XData is set on the in-memory object directly, without opening it.
            if (id.OldId != 0)
            {
                DBObject io = CadUtil.GetDB_(((DBObject)this.obj.en).ObjectId, OpenMode.ForWrite);
                if (io == null)
                    return false;
                io.XData = this.GetXdat();
                return true;
            }
            ((DBObject)this.obj.en).XData = this.GetXdat();
            return true;
        }

        /// <summary>
        /// 保存实体信息(临时用于保存切块的数据)
        /// </summary>
        public void SaveObjZD_forDB(Autodesk.AutoCAD.DatabaseServices.DBObject db)
        {
            // Writes to the given object instead of db or obj.en.
            try
            {
                RegAppName();
                db.XData = GetXdat();
            }
            catch (Exception)
            {
                string value = "";
                string xidmz = "";
                // On failure, the message shows the name and value of the entry with the longest
                // value.
                foreach (var item in xdat)
                {
                    if (item.value.Length > value.Length)
                    {
                        xidmz = item.name;
                        value = item.value;
                    }
                }

                MessageBox.Show(string.Format("非法字段名称:{0}[值:{1}],应为ASCLL码，请检查修改重试......", xidmz, value));
            }
        }

        /// <summary>
        /// 把ZDdat转为XDAT
        /// </summary>
        /// <param name="dats"></param>
        /// <returns></returns>
        public static ResultBuffer ZDdatForXdat(params ZDdat[] dats)
        {
            // Builds the buffer and registers the application names without attaching the data to
            // any object.
            ObjZD zd = new ObjZD(dats.ToList());
            zd.RegAppName();
            return zd.GetXdat();
        }
    }
}
