/*
 * Holds a set of named string entries for one drawing object and converts between two parallel
 * labels for each field: an internal code and a display name. A static constructor fills two
 * arrays, codes and names, that match by index, so codes[1] "ZCode" pairs with names[1]. The
 * static lookups search these arrays by position, while the instance methods search the Entries
 * list for reads and writes. Entries must be assigned before any instance method is called,
 * because each one iterates it directly.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace LanriNex.Engine.CadDatOp
{
    public class CadDatOperator
    {
        public ObjectId id;

        /// <summary>
        /// Searched in list order by name or by ream, and the first matching entry wins, so a later
        /// duplicate is never read or written.
        /// </summary>
        public List<DatEntry> Entries;

        /// <summary>
        /// codes and names are read as one table by index, so both must keep the same length and
        /// order; the static constructor fills 38 values in each.
        /// </summary>
        public static string[] codes;
        public static string[] names;

        /// <summary>
        /// Runs once, before the first use of any static member, so the lookups below always see
        /// filled arrays.
        /// </summary>
        static CadDatOperator()
        {
            // The trailing numbers give each code's index; SPWD sits at 23 without a comment, and
            // inserting or removing a code shifts every later index and breaks its pairing with
            // names.
            codes = GetStringArray("D013-YLM101-S-0-02-1",  //. 掌子面编号 0
                                       "ZCode",             //. 掌子号 1
                                       "ZRCode",            //. 掌子面行号 2
                                       "TCycleTime",        //. 理论循环时间 3
                                       "RCycleTime",        //. 实际循环时间 4
                                       "TExTime",           //.理论搬运时间  5
                                       "RExTime",           //.实际搬运时间 6
                                       "JTPType",           //. 进尺类型 7
                                       "ExDisTH",           //. 实际出渣趟数 8
                                       "SDM",               //. 超挖 9
                                       "ThisDep",           //. 单次循环进尺 10
                                       "H",                 //. 炮孔深度 11
                                       "Actualface",        //. 循环设计量 12
                                       "LabelPos",          //. 护盾位置 13
                                       "ExCarMarkList",     //.  对应车辆编码 顺序、搬运车编码 14
                                       "ThisExTon",         //. 实际运量 15
                                       "StartTime",         //.  开始时间 16
                                       "HoleTotalDep",      //.  炮孔总量 17
                                       "InSlagTru",         //.  入渣趟数 18
                                       "IsFullFace",        //.  全断面/台阶法 19
                                        "RepairDep",        //.  补损 20
                                        "NormalDep",        //.  正常掘进 21
                                        "HoleCount",        //.  孔数量 22
                                        "SPWD",
                                        "AveBurstDep",      //.  平均爆破深度 24
                                        "PTime",            //.  爆破时进尺  25
                                        "MType",            //.  机械配置 26
                                        "ThisLifTime",      //.  提升时间 27
                                        "ActualID",         //.  实际循环包络法方量 28
                                        "ThisExStopTime",   //. 单次停机时间 等待出渣 29
                                        "DyStopTime",       //.  停机时间 30
                                        "ExcCType",         //.  出渣方式 31
                                        "TripID",           //. 对应趟数ID 32
                                        "EndTime",          //. 结束时间 33
                                        "SData",            //. 存储文件位置 34
                                        "FIsRun",           //. 是否已经实施 35
                                        "Nodeip",           //. 节点名 36
                                        "AveBH"             //. 平均埋深 37
            );
            // Each name must stay at the same index as its code in codes, since GetReam and
            // ReamToName map one to the other through that shared index.
            names = GetStringArray("掌子面编号",     //0
                                          "掌子编号",     //1
                                          "行编号",       //2
                                          "理论循环时间",   //3     
                                          "实际循环时间",   //4
                                          "理论出渣时间",   //5
                                          "实际出渣时间",   //6
                                          "进尺类型",      //7
                                          "实际出渣趟数",   //8
                                          "超挖",             //9
                                          "单次进尺",       //10
                                          "孔深",          //11
                                          "设计掘进量",      //12
                                          "起吊端",        //13
                                          "矿车编码组",    //14
                                          "实际运量",      //15
                                          "开始时间",      //16
                                          "炮孔总量",      //17
                                          "入渣趟数",      //18
                                          "开挖方式",      //19
                                          "补损",          //20
                                          "正常掘进",      //21
                                          "孔数量",        //22
                                          "SPWD",         //23
                                          "平均爆破深度",    //24
                                          "爆破进尺",      //25
                                          "机械配置",      //26
                                          "提升联络时间",   //27
                                          "包络法方量",      //28
                                          "单次等待时间",  //29
                                          "总停机时间",     //30
                                          "出渣方式",         //31
                                          "趟数ID",          //32
                                          "结束时间",       //33
                                          "SData",        //34
                                          "是否已经实施",     //35
                                          "IP",           //36
                                          "平均埋深");    //37
        }


        /// <summary>
        /// Exact, case-sensitive linear search of names, returning the first index or -1; for
        /// example, "行编号" gives 2.
        /// </summary>
        public static int GetNameP(string name)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == name)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Same search over codes, still case-sensitive, unlike GetReam below.
        /// </summary>
        public static int GetNameP_Code(string code)
        {
            for (int i = 0; i < codes.Length; i++)
            {
                if (codes[i] == code)
                    return i;
            }
            return -1;
        }


        /// <summary>
        /// Only updates an existing entry, matched by name, and never adds one; false means no
        /// entry had that name and nothing changed.
        /// </summary>
        public bool AddValue(string name, string value, bool isRef = false)
        {
            foreach (DatEntry item in Entries)
            {
                if (item.name == name)
                {
                    item.value = value;
                    item.isRef = isRef;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same as AddValue but matches on the display alias, so a caller holding a name from names
        /// can write without converting it to a code first.
        /// </summary>
        public bool AddValueForReam(string Ream, string value, bool isRef = false)
        {
            foreach (DatEntry item in Entries)
            {
                if (item.ream == Ream)
                {
                    item.value = value;
                    item.isRef = isRef;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Code-to-name lookup that ignores case by upper-casing both sides: "zcode" and "ZCode"
        /// both become "ZCODE" and return names[1]. An unknown input comes back unchanged, so the
        /// result cannot tell a miss from a hit.
        /// </summary>
        public static string GetReam(string name)
        {
            for (int i = 0; i < codes.Length; i++)
            {
                if (codes[i].ToUpper() == name.ToUpper())
                {
                    return names[i];
                }
            }
            return name;
        }


        /// <summary>
        /// Reverse of GetReam, but the name must match exactly; an unknown name is returned as it
        /// came in.
        /// </summary>
        public static string ReamToName(string ream)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == ream)
                {
                    return codes[i];
                }
            }
            return ream;
        }

        /// <summary>
        /// Returns "" when no entry matches, but returns a matched entry's value as stored, which
        /// can be null if it was never set.
        /// </summary>
        public string GetValue(string name)
        {
            foreach (DatEntry item in Entries)
            {
                if (item.name == name)
                {
                    return item.value;
                }
            }
            return "";
        }

        /// <summary>
        /// Result is 0 both when the field is missing and when it holds 0 or text that does not
        /// parse, so callers cannot tell these cases apart.
        /// </summary>
        public double GetValueDouble(string name)
        {
            double d = 0;
            foreach (DatEntry item in Entries)
            {
                if (item.name == name)
                {
                    d = 0;

                    // TryParse uses the current culture and sets d to 0 on failure: "3.5" gives
                    // 3.5 and "abc" gives 0.
                    double.TryParse(item.value, out d);

                    return d;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the params array itself, which lets the static constructor list the values as
        /// plain arguments.
        /// </summary>
        public static string[] GetStringArray(params string[] strs)
        {
            return strs;
        }

    }

    /// <summary>
    /// One field of a CadDatOperator: the key it is looked up by, its display alias, and its text
    /// value.
    /// </summary>
    public class DatEntry
    {
        /// <summary>
        /// 字段
        /// </summary>
        public string name;
        /// <summary>
        /// 别名
        /// </summary>
        public string ream;
        /// <summary>
        /// Not read or written by any method in CadDatOperator.
        /// </summary>
        public bool isNum;
        /// <summary>
        /// 值
        /// </summary>
        public string value;

        /// <summary>
        /// 是否为引用
        /// </summary>
        public bool isRef;
    }
}
