/*
 * Holds the fixed code lists as static BaseList fields, builds them once in the static
 * constructor, and gathers them into StandardLists, which every lookup and validation method
 * searches. GetGBobj and GetListForName match a list by its name, while GetListForZDname asks each
 * list whether it matches an alternate name. IsValidValue builds on GetListForZDname to accept a
 * value given either as a code or as a name. Every list search walks StandardLists from the start
 * and returns the first match, so the order of the Add calls decides which list wins when two
 * lists qualify.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;



namespace CoreSYS
{
    public static class NationalStandardCodes
    {
        public static BaseList 控制点类型;
        public static BaseList 标石类型;
        public static BaseList 标志类型;
        public static BaseList 界线类型;
        public static BaseList 界址线性质;
        public static BaseList 界址点类型;
        public static BaseList 界标类型;
        public static BaseList 界址线类别;
        public static BaseList 界址线位置;
        public static BaseList 界址线位置加零;
        public static BaseList 承包方类型;
        public static BaseList 所有权性质;
        public static BaseList 地块类别;
        public static BaseList 地力等级;
        public static BaseList 土地用途;
        public static BaseList 承包地经营权取得方式;
        public static BaseList 户主关系;
        public static BaseList 证件类型;
        public static BaseList 性别;
        public static BaseList 成员备注;
        public static BaseList 是否;
        public static BaseList 土地利用类型二级;
        public static BaseList 土地利用类型全部;
        public static BaseList 要素代码;
        /// <summary>
        /// Filled only by the static constructor; its order is the search order for every lookup in
        /// this class.
        /// </summary>
        public static List<BaseList> StandardLists;
        /// <summary>
        /// Builds a new list on every read, one entry per BaseList in StandardLists order, so
        /// repeated names appear as many times as they occur.
        /// </summary>
        public static List<string> GBSname
        {
            get
            {
                List<string> result = new List<string>();
                foreach (BaseList b in StandardLists)
                {
                    result.Add(b.name);
                }
                return result;
            }
        }
        /// <summary>
        /// Trims both the stored name and the argument before comparing, so padded spaces on either
        /// side still match; returns null when nothing matches.
        /// </summary>
        public static BaseList GetGBobj(string name)
        {
            foreach (BaseList b in StandardLists)
            {
                if (b.name.Trim() == name.Trim())
                {
                    return b;
                }
            }
            return null;
        }
        /// <summary>
        /// An empty value fails before any lookup. A null value fails only after a list is found,
        /// and an unknown field name also returns false. A value passes if it is among either the
        /// list's codes or its names.
        /// </summary>
        public static bool IsValidValue(string name, string value)
        {
            BaseList b = null;
            if (value == "")
            {
                return false;
            }

            b = GetListForZDname(name);
            if (b == null)
            {
                return false;
            }
            if (value == null) return false;
            return b.Codes.Contains(value) || b.Names.Contains(value);
        }

        /// <summary>
        /// Returns the first list in StandardLists whose MatchesAlternateName accepts the argument,
        /// or null if none does.
        /// </summary>
        public static BaseList GetListForZDname(string zdname)
        {
            foreach (BaseList b in StandardLists)
            {
                if (b.MatchesAlternateName(zdname))
                {
                    return b;
                }
            }
            return null;
        }
        /// <summary>
        /// Unlike GetGBobj, this compares without trimming, so surrounding spaces make the match
        /// fail.
        /// </summary>
        public static BaseList GetListForName(string name)
        {
            foreach (BaseList b in StandardLists)
            {
                if (b.name == name)
                {
                    return b;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs once, before the first use of any static member. The lists must all exist before
        /// the StandardLists block below adds them.
        /// </summary>
        static NationalStandardCodes()
        {
            户主关系 = new BaseList("", GB4761.codes, GB4761.names);

            控制点类型 = new BaseList("表R001 控制点类型", "0 卫星定位控制点类型 \n 1 一级导线点类型\n 2 二级导线点类型\n 3 图根控制点类型", " ");

            标石类型 = new BaseList("表R002 标石类型", "0 钢管水泥桩标石\n 1 混凝土桩标石\n 2 喷漆桩\n 3 刻石桩\n 4 钢钉标石\n 5 天然物标石\n 6 其他类型", " ");

            标志类型 = new BaseList("表R003 标志类型", "0 喷漆标记\n1 钢钉标记\n2 其他类型", " ");

            界线类型 = new BaseList("表J001 界址线类型", "0 本县（市）内部地类界线\n1 不同行政区域之间界线", " ");

            界址线性质 = new BaseList("表J005 界址线性质", "0 已定界址界线\n1 未定界址界线", " ");

            所有权性质 = new BaseList("", "", " ");

            地块类别 = new BaseList("地块类别_3", "", " ");

            地力等级 = new BaseList("地力等级_5", "", " ");

            土地用途 = new BaseList("土地用途_6", "", " ");

            承包地经营权取得方式 = new BaseList("", "", " ");

            界址点类型 = new BaseList("表J007 界址点类型", "0 角点\n1 拐点\n2 截止点\n3 地物点", " ");

            界标类型 = new BaseList("表J008 界标类型", "0 混凝土桩\n1 刻槽桩\n2 钢管桩\n3 喷漆桩\n4 钢钉\n5 木桩\n6 石桩\n7 铝合金桩\n8 监督卡片\n9 界址墩", " ");

            界址线类别 = new BaseList("表J009 界址线类别", "0 主管基线界址线\n1 其他一般线界址线", " ");

            界址线位置 = new BaseList("表J010 界址线位置", "0 在左边\n1 在右边\n2 重合", " ");

            界址线位置加零 = new BaseList("表J011 界址线位置加零", "0 线左\n1 线右\n2 两者\n3 s1,s2在c1,c2外侧\n4 s1,s2在c1,c2内侧\n5 s1,s2依次在c1,c2左侧\n6 s1,s2依次在c1,c2右侧\n7 s1,s2依次在c1,c2两侧", " ");

            证件类型 = new BaseList("证件类型_1", "", " ");

            承包方类型 = new BaseList("表C006 承包方类型", "0 农户\n1 集体组织", " ");

            性别 = new BaseList("表Y014 性别", "0 女\n1 男", " ");

            成员备注 = new BaseList("表Y016 成员备注", "0 户主\n1 其他成员", " ");

            是否 = new BaseList("表S101 是否", "0 否\n1 是", " ");

            土地利用类型二级 = new BaseList("表T201 土地利用类型二级", "专用于表C007 地块类地区用于赋值 \n 0 无 \n 特殊二级地类代码和值,如 村庄", " ");

            // Takes the entries 土地利用类型二级 holds at this point, so it has to be built after that
            // list.
            土地利用类型全部 = new BaseList();
            土地利用类型全部.name = "表T202 全地类";
            土地利用类型全部.Entries.AddRange(土地利用类型二级.Entries);

            要素代码 = new BaseList("表Y019 要素代码", "0 商业街\n1 双综线\n2 子午线", " ");


            // Fields hold references, so an AddZD call made after a list is added still affects
            // the object stored in StandardLists.
            StandardLists = new List<BaseList>();

            StandardLists.Add(控制点类型);
            StandardLists.Add(标石类型);
            StandardLists.Add(标志类型);

            StandardLists.Add(界线类型);
            StandardLists.Add(界址线性质);

            StandardLists.Add(界址点类型);
            StandardLists.Add(界标类型);
            StandardLists.Add(界址线类别);

            StandardLists.Add(界址线位置);
            StandardLists.Add(界址线位置加零);

            承包方类型.AddZD(new string[] { "表C006 承包方类型" });
            StandardLists.Add(承包方类型);

            StandardLists.Add(所有权性质);
            所有权性质.AddZD(new string[] { "" });
            StandardLists.Add(地块类别);

            地块类别.AddZD(new string[] { "地块类别_3" });
            StandardLists.Add(地力等级);

            地力等级.AddZD(new string[] { "地力等级_5" });
            StandardLists.Add(土地用途);

            土地用途.AddZD(new string[] { "土地用途_6" });
            StandardLists.Add(承包地经营权取得方式);

            承包地经营权取得方式.AddZD(new string[] { "承包方取得承包经营权的方式_7" });
            StandardLists.Add(户主关系);

            户主关系.AddZD(new string[] { "表Y015_1" });
            StandardLists.Add(证件类型);

            证件类型.AddZD(new string[] { "证件类型_1" });

            StandardLists.Add(性别);
            性别.AddZD(new string[] { "表Y014 性别" });

            StandardLists.Add(成员备注);
            成员备注.AddZD(new string[] { "表Y016 成员备注" });

            StandardLists.Add(是否);
            是否.AddZD(new string[] { "表S101 是否", "是否列表_2" });

            StandardLists.Add(土地利用类型二级);

            StandardLists.Add(土地利用类型全部);
            土地利用类型全部.AddZD(new string[] { "表T202_1" });

            StandardLists.Add(要素代码);
        }
    }
}
