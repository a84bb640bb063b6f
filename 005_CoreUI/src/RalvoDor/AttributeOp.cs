/*
 * Turns the public fields of any object into an ItemPage of input items and shows that page in a
 * modal InputForm. GetPage reads each field by reflection and resolves its input settings through
 * GetFideldAttribute录入, which folds the 文件, 目录, 提示项 and 列表项 attributes into one 录入Attribute. From
 * those settings it builds a switch, directory, file or text item for the field. Fields whose
 * names contain a marker string get no item of their own; they carry comma-separated hint or list
 * text for the field whose name comes before the marker. Each item keeps its FieldInfo in field,
 * and page.obj holds the source object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoreUI;
using HelpEditLib;

namespace RalvoDor
{
    /// <summary>
    /// Full input settings for one field. When a field has this attribute it is used as it is, and
    /// the shorthand attributes below are not read.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class 录入Attribute : System.Attribute
    {
       
        /// <summary>
        /// Selects a file-browse item in GetPage, and 扩展名 then becomes the item's Remarks.
        /// </summary>
        public bool 文件 = false;
        public bool 目录 = false;
        /// <summary>
        /// When true, 提示文本 is shown as a list (TextisList) instead of as plain hints.
        /// </summary>
        public bool 列表项 = false;
        public List<string> 提示文本;


        //共有
        //[验证规则录入正则]这个都是验证文本录入的规则
        public 录入Attribute() {

            // These defaults give a plain text input with no validation and no hints. 录入框高度 is not
            // set, so its height is 0.
            验证函数 = null;
            
            扩展名 = "";
            
            验证规则 = "";
            提示 = "";
            提示文本 = new List<string>();
        
        }

        public int 录入框高度;
        public ItemPage.验证Fun 验证函数;
        public string 验证规则;
        public string 提示;
        public string 扩展名;
    }



    /// <summary>
    /// Shorthand for a file field. GetFideldAttribute录入 turns 说明 and 扩展名 into a filter, so 说明
    /// "Images" with 扩展名 "*.png" gives "Images(*.png)".
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class 文件Attribute : System.Attribute
    {       
        public ItemPage.验证Fun 验证函数;
        public string 验证规则;
        public string 扩展名;
        public string 说明;
    }

    /// <summary>
    /// Shorthand for a directory field, converted to a 录入Attribute with 目录 set.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class 目录Attribute : System.Attribute
    {
        //目录的验证都一样
        public 目录Attribute() {
            验证函数 = null;
            验证规则 = "";
        }


        public ItemPage.验证Fun 验证函数;
        public string 验证规则;
    }

    /// <summary>
    /// Shorthand that gives hint text only; it is converted with 列表项 false.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class 提示项Attribute : System.Attribute
    {
        public List<string> 提示;
    }

    /// <summary>
    /// Shorthand that gives list entries; it is converted with 列表项 true.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class 列表项Attribute : System.Attribute
    {
        public List<string> 列表;
    }
    
    
    public static class AttributeOp
    {
        #region 获取特性

        /// <summary>
        /// 获取对象所属类的特性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T GetFideldAttribute<T>(object obj) {
            // Passing true also searches inherited attributes. The first array element that is a T
            // wins, so even with AllowMultiple only one instance is returned. default(T), which is
            // null for these classes, means none was found.
            object[] o = obj.GetType().GetCustomAttributes(true);
            if (o.Length == 0) return default(T);
            //获取到了属性[0]为列，[1]为行，以此类推，可以定义多个属性
            foreach (object oo in o) {
                if (oo is T) {
                    return (T)oo;
                }
            }
            return default(T);

        }

        /// <summary>
        /// Same first-match lookup as above, applied to a property.
        /// </summary>
        public static T GetPropertyAttribute<T>(PropertyInfo field) {
            object[] o = field.GetCustomAttributes(true);
            if (o.Length == 0) return default(T);
            //获取到了属性[0]为列，[1]为行，以此类推，可以定义多个属性
            foreach (object oo in o) {
                if (oo is T) {
                    return (T)oo;
                }
            }
            return default(T);
        }


        /// <summary>
        /// 获取类的属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        public static T GetFideldAttribute<T>(Type type) {

            object[] o = type.GetCustomAttributes(true);
            if (o.Length == 0) return default(T);
            //获取到了属性[0]为列，[1]为行，以此类推，可以定义多个属性
            foreach (object oo in o) {
                if (oo is T) {
                    return (T)oo;
                }
            }
            return default(T);
        }

        public static T GetFideldAttribute<T>(FieldInfo field) {
            object[] o = field.GetCustomAttributes(true);
            if (o.Length==0) return default(T);
            //获取到了属性[0]为列，[1]为行，以此类推，可以定义多个属性
            foreach (object oo in o) {
                if (oo is T) {
                    return (T)oo;
                }
            }
            return default(T);
        }

        public static T GetMethodAttribute<T>(MethodInfo field) {
            object[] o = field.GetCustomAttributes(true);
            if (o.Length == 0) return default(T);
            //获取到了属性[0]为列，[1]为行，以此类推，可以定义多个属性
            foreach (object oo in o) {
                if (oo is T) {
                    return (T)oo;
                }

            }
            return default(T);
        }

        /// <summary>
        /// This MethodBase overload also accepts constructors, because no MethodInfo is required.
        /// </summary>
        public static T GetMethodAttribute<T>(MethodBase field) {
            object[] o = field.GetCustomAttributes(true);
            if (o.Length == 0) return default(T);
            //获取到了属性[0]为列，[1]为行，以此类推，可以定义多个属性
            foreach (object oo in o) {
                if (oo is T) {
                    return (T)oo;
                }

            }
            return default(T);
        }

        #endregion


       

        /// <summary>
        /// Returns the form's isOK once the modal dialog closes. A null page returns false and
        /// shows nothing.
        /// </summary>
        public static bool ShowPage(ItemPage page,string title="") {
            if (page != null) {
                page.isAllLine = true;
                InputForm n = new InputForm(page, title);
                n.ShowDialog();
                return n.isOK;
            }
            return false;
        }
        public static void ShowPage(object obj) {
            ItemPage p = null;

            p = GetPage(obj);

            p.isAllLine = true;
            if (p != null) new InputForm(p).ShowDialog();
        }

       
        /// <summary>
        /// The page title is the last dot-separated part of the full type name, so "A.B.Person"
        /// gives "Person". GetFields is called without binding flags, so only public instance
        /// fields are read.
        /// </summary>
        public static ItemPage GetPage(object obj) {
            FieldInfo[] fields = obj.GetType().GetFields();
            string[] sa123 = obj.GetType().FullName.Split('.');
            ItemPage page = new ItemPage(sa123[sa123.Length - 1]);
            page.obj = obj;

            List<FieldInfo> LmainFs = new List<FieldInfo>();
            List<FieldInfo> LidleFs = new List<FieldInfo>();

            for (int i = 0;i<fields.Length; i++) {
                FieldInfo field = fields[i];

                // Marker fields are set aside here, so they get no item of their own and
                // FindAttByName can still find them.
                if (field.Name.Contains("​​​​")) { //这个字符用来携带提示文本 先放在Lidles里面
                    LidleFs.Add(field);
                    continue;
                }
                LmainFs.Add(field);
            }


            

            //每个字段都进行检测，看下是否有验证规则
            foreach (FieldInfo field in LmainFs) {
                // The current value is read before the item is built, so it can prefill the switch
                // or the text box.
                object oo = field.GetValue(obj);//获取值放到文本里面
                录入Attribute 录入特性 = GetFideldAttribute录入(field);

                //这里我们查找是否存在携带提示文本的字段，如存在我们要匹配其名称
                 FieldInfo fi = FindAttByName(field, LidleFs, "提示");

                if (fi != default(FieldInfo)) {//如果找到就把提示文本提取即可
                    object tishi = fi.GetValue(obj);//获取值放到文本里面
                    if (tishi is string) {
                        string a = tishi as string;
                        录入特性.提示文本 = a.Split(',').ToList();
                    }
                }

                // A companion field ending in "列表" switches the hint list to list mode, even when
                // the field has no 列表项 attribute.
                if (FindAttByName(field, LidleFs, "列表") != null) {
                    object tishi = fi.GetValue(obj);//获取值放到文本里面
                    if (tishi is string) {
                        string s = tishi as string;
                        录入特性.提示文本 = s.Split(',').ToList();
                    }
                    录入特性.列表项 = true;//切记提示文本不但是提示还有列表的功能的，如果真的只想提示文本那么新建一个属性就可以了，不然默认为列表了
                }
              


                string name = field.Name;


                ItemBase func=null;
                //接着开始规划给字段分配录入框，如果 这个字段类型为bool就用开关型，否则就用文本录入型
                if (field.FieldType == typeof(bool)) {
                    func = new ItemBase(name, ItemType.菜单开关项, 0);
                    func.ico = "";
                    func.isON = (bool)oo;
                    page.Items.Add(func);
                    func.field = field;
                    continue;
                }
                // The order of precedence is directory, then file, then plain text input. For file
                // items Remarks holds the filter; for text items it holds the hint.
                if (录入特性.目录) {
                    func = new ItemBase(name, ItemType.目录浏览, 0);

                } else if (录入特性.文件) {
                    func = new ItemBase(name, ItemType.文件浏览, 0);
                    func.Remarks = 录入特性.扩展名;
                } else {
                    func = new ItemBase(name, ItemType.菜单录入项, 0);
                    func.Remarks = 录入特性.提示;
                }
                func.TextYZ = 录入特性.验证规则;
                func.TextHelpYZ = 录入特性.提示;
                // The hint list is attached only when it is non-empty, so an empty list leaves
                // TextList untouched.
                if (录入特性.提示文本 != null && 录入特性.提示文本.Count >0 ) {//录入框部分

                    func.TextList = 录入特性.提示文本;
                    func.TextisList = 录入特性.列表项;
                    
                }

                //文本就放到文本里面
                if (oo is DateTime) {
                    DateTime test = (DateTime)oo;
                    //如果这是一个1/1/1 12:00:00 AM日期 则日期录入框就不显示它，因为他是空的
                    if (test.Year > 1) {
                        func.textBox.textBox1.Text = string.Format("{0}-{1}-{2}", test.Year.ToString(), test.Month.ToString("00"), test.Day.ToString("00"));
                    }

                } else if (oo != null) {
                    // Other non-null values use ToString, and a null value leaves the box empty.
                    func.textBox.textBox1.Text = oo.ToString();
                }
                func.TextHeight = 录入特性.录入框高度;
                func.ico = "";




                page.Items.Add(func);
                // Storing the FieldInfo lets the item be mapped back to its field on page.obj.
                func.field = field;
            }


            // One extra item built from three strings is added after all field items, so it always
            // comes last.
            ItemBase founc = new ItemBase("", "", "提交参数得");
            founc.Remarks = "";
            founc.ico = "";
            page.Items.Add(founc);

            return page;
        }
        /// <summary>
        /// 通过后缀查找指定字段赋值
        /// </summary>
        /// <param name="parent">父字段</param>
        /// <param name="candidates">子字段</param>
        /// <param name="suffix">字段后缀</param>
        /// <returns>成功则给出字段，否则为null</returns>
        private static FieldInfo FindAttByName(FieldInfo parent,List<FieldInfo>candidates,string suffix) {
            // For example, parent "Path" with suffix "提示" looks for a field named "Path", then the
            // marker, then "提示". The name must match exactly, and the first match is returned.
            string name = parent.Name + "​​​​" + suffix;
            foreach (FieldInfo m in candidates) {
                
                if (m.Name == name) {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies each element of g into a new object list in the same order.
        /// </summary>
        private static List<object> Group<P>(List<P> g) {
            List<object> gg = new List<object>();
            for (int i = 0; i < g.Count; i++) {
                gg.Add(g[i]);
            }

            return gg;
        }

        /// <summary>
        /// An explicit 录入Attribute is returned unchanged. Otherwise a new default one takes its
        /// settings from the first of 文件, 目录, 提示项 and 列表项 that is found, and any later ones are
        /// ignored. When none is found, the defaults give a plain text input.
        /// </summary>
        private static 录入Attribute GetFideldAttribute录入(FieldInfo a) {
            录入Attribute have录入Attribute = AttributeOp.GetFideldAttribute<录入Attribute>(a);
            if (have录入Attribute == null) {
                have录入Attribute = new 录入Attribute();

                文件Attribute have文件Attribute = AttributeOp.GetFideldAttribute<文件Attribute>(a);
                if (have文件Attribute != null) {
                    have录入Attribute.文件 = true;

                    //没指定扩展名就不限定文件类型
                    if (have文件Attribute.扩展名 == "") {
                        have录入Attribute.扩展名 = "所有文件(*.*)|*.*";
                    } else {
                        have录入Attribute.扩展名 = string.Format("{0}({1})", have文件Attribute.说明, have文件Attribute.扩展名);
                    }
                    have录入Attribute.验证函数 = have文件Attribute.验证函数;
                    have录入Attribute.验证规则 = have文件Attribute.验证规则;
                } else {
                    目录Attribute have目录Attribute = AttributeOp.GetFideldAttribute<目录Attribute>(a);
                    if (have目录Attribute != null) {
                        have录入Attribute.目录 = true;
                        have录入Attribute.验证函数 = have目录Attribute.验证函数;
                        have录入Attribute.验证规则 = have目录Attribute.验证规则;

                    }else {
                        提示项Attribute have提示项Attribute = AttributeOp.GetFideldAttribute<提示项Attribute>(a);
                        if (have提示项Attribute != null){
                            have录入Attribute.列表项 = false;
                            have录入Attribute.提示文本 = have提示项Attribute.提示;

                        } else {
                            列表项Attribute have列表项Attribute = AttributeOp.GetFideldAttribute<列表项Attribute>(a);
                            if (have列表项Attribute != null){
                                have录入Attribute.列表项 = true;
                                have录入Attribute.提示文本 = have列表项Attribute.列表;
                            }

                        }
                    }


                }



            }

            return have录入Attribute;
        }
    }


}
