/*
 * Loads a .NET assembly from a file by reflection and turns its public types, with their methods,
 * events and fields, into a nested model held in dat. Each entry takes its summary text from an
 * optional XML documentation file when a matching entry exists. GetNode then walks that model into
 * a WinForms tree of assembly, class and method nodes. Each node's Tag holds the model object it
 * shows, and the constructor must have filled dat first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace LanriNex
{
    public class asmHelpOp
    {
        public string dll  = "dll";
        public string xml = "xml";

        public 程序集 dat;

        /// <summary>
        /// 读取程序集中的公开类及其函数、事件、变量；有 xml 文档时取其中的说明
        /// </summary>
        public asmHelpOp(string dllFile, string xmlFile, string 名称, string 说明)
        {
            dat = new 程序集 { 名称 = 名称, 说明 = 说明 };
            // A missing dll leaves dat with only the given name and description and an empty class
            // list.
            if (!File.Exists(dllFile)) return;
            var doc = new Dictionary<string, string>();
            if (xmlFile != "" && File.Exists(xmlFile))
                foreach (XElement m in XDocument.Load(xmlFile).Descendants("member"))
                    doc[(string)m.Attribute("name")] = ((string)m.Element("summary") ?? "").Trim();
            // Matches the exact key or the key followed by "(", so "M:A.B.Run" finds
            // "M:A.B.Run(System.String)" but not "M:A.B.Runner". With overloads, the text comes
            // from whichever match the dictionary enumerates first.
            Func<string, string> 取说明 = key => doc.Where(d => d.Key == key || d.Key.StartsWith(key + "(")).Select(d => d.Value).FirstOrDefault() ?? "";
            foreach (Type t in Assembly.LoadFrom(dllFile).GetExportedTypes())
            {
                类 k = new 类 { type = t, 说明 = 取说明("T:" + t.FullName) };
                // DeclaredOnly drops inherited methods, and the IsSpecialName filter drops
                // property accessors, event add/remove methods and operators.
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(x => !x.IsSpecialName))
                    k.函数s.Add(new 函数 { member = mi, 说明 = 取说明("M:" + t.FullName + "." + mi.Name) });
                // Unlike the method query, GetEvents and GetFields with no flags list public
                // members including inherited ones.
                foreach (EventInfo ev in t.GetEvents())
                    k.事件s.Add(new 事件 { 名称 = ev.Name, eve = ev, 说明 = 取说明("E:" + t.FullName + "." + ev.Name) });
                foreach (FieldInfo f in t.GetFields())
                    k.变量s.Add(new 对象 { 名称 = f.Name, field = f, 类型 = f.FieldType.Name, 说明 = 取说明("F:" + t.FullName + "." + f.Name) });
                dat.类s.Add(k);
            }
        }

        /// <summary>
        /// 含子集
        /// </summary>
        /// <returns></returns>
        public TreeNode GetNode()
        {
            TreeNode node = new TreeNode(dat.名称);
            node.Tag = dat;

            foreach (类 kls1 in dat.类s)
            {
                // The tree stops at methods, because a class node gets children only from its 函数s,
                // so events and fields appear only in the Tag objects.
                node.Nodes.Add(kls1.GetNode());
            }//fe

            return node;
        }//--

        /// <summary>
        /// 程序集
        /// </summary>
        public class 程序集
        {
            /// <summary>
            /// Name
            /// </summary>
            public string 名称;
            public string 说明;
            /// <summary>
            /// 类s
            /// </summary>
            public List<类> 类s;

            public 程序集() {
                名称 = "";
                说明 = "";
                类s = new List<类>();
            }//fun
    
        }//程序集

        public class 类
        {
            /// <summary>
            /// Derived from type, so type must be set before 名称 or GetNode is used.
            /// </summary>
            public string 名称 { get { return this.type.FullName; } }
            public string 说明;
            public Type type;

            public List<函数> 函数s;
            public List<事件> 事件s;
            public List<对象> 变量s;
            public 类()
            {
                说明="";
                函数s = new List<函数>();
                事件s = new List<事件>();
                变量s = new List<对象>();
            }//fun

            public TreeNode GetNode()
            {
                TreeNode node = new TreeNode(名称);
                node.Tag = this;

                foreach (函数 fun in 函数s)
                {
                    node.Nodes.Add(fun.GetNode());
                }
                return node;
            }//--
        
        
        }//class

        public class 枚举 {
            public List<对象> 对象s = new List<对象>();
        
        }

        public class 事件 {
            public string 名称;
            public string 说明 ;
            public List<对象> types = new List<对象>();
            public System.Reflection.EventInfo eve;
            public 对象 返回值 ;
        }//class

        public class 函数
        {
            public string 名称 { get { return member.Name; } }
            public string 说明;
            public System.Reflection.MemberInfo member;
            public 返回值 返回值;

            public List<参数> types {
                // Each read builds a new empty list, so items added to it are not kept.
                get { return new List<参数>(); }
            }

            public TreeNode GetNode()
            {
                // The node text is just the method name, so overloads show as identical siblings
                // that differ only in their Tag.
                TreeNode node = new TreeNode(string.Format(member.Name));
                node.Tag = this;
                return node;
            }//--

        }//class

        public class 参数:对象 
        {

        }//class

        public class 返回值:对象 {
        
        }//class

        public class 对象
        {
            public string 名称;
            public string 说明 ;
            public string 类型 ;
            public System.Reflection.FieldInfo field;

        }//class
    }//class


}
