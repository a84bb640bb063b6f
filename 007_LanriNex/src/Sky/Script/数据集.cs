/*
 * A tree node of strings passed by reference across application domains: 内容 holds this node's
 * values and 子项 its child nodes. The constructor creates only 内容, so 子项 stays null until assigned.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Security;
using System.Security.Cryptography;
using Autodesk.AutoCAD.Runtime;
using LanveRix;

namespace Sky.Script
{
    public class 数据集 : MarshalByRefObject
    {
        public List<string> 内容;


        public List<数据集> 子项;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public override string ToString()
        {
            return string.Format("数据集对象;内容个数：{0}", 内容.Count);
        }

        public 数据集()
        {
            内容 = new List<string>();
        }

    }
}
