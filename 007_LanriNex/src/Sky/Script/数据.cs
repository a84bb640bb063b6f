/*
 * Abstract base for settings readers that look up values by the data label stored in a cell, at
 * one, two or three levels, or as a 数据集 tree for a path. It derives from MarshalByRefObject so
 * instances can be used by reference across application domains.
 */
using System;
using System.Collections.Generic;

using System.Security;
using System.Security.Cryptography;
using Autodesk.AutoCAD.Runtime;
using LanveRix;

namespace Sky.Script
{
    public abstract class 数据 : MarshalByRefObject
    {
        /// <summary>
        /// 三次取数据表是用来返回总表的设置通过一级数据路径读取多个二级数据路径下的设置的
        /// </summary>
        /// <param name="子子表数据标签">这个是设置中位于单元格中的数据标签</param>
        /// <returns></returns>
        public abstract List<List<string>> 取3(string 子子表数据标签);
        /// <summary>
        /// 二级取数据表是用来返回数据库表里的设置通过一级数据路径读取二级数据路径的设置的
        /// </summary>
        /// <param name="子表数据标签">这个是设置中位于单元格中的数据标签</param>
        /// <returns></returns>
        public abstract List<string> 取2(string 子表数据标签);
        /// <summary>
        /// 一级取数据表是用来返回数据库表里的设置通过一级数据路径读取一级数据路径的设置的
        /// </summary>
        /// <param name="主表数据标签">这个是设置中位于单元格中的数据标签</param>
        /// <returns></returns>
        public abstract string 取1(string 主表数据标签);

        public abstract 数据集 取数据集(string 表项路径);
        /// <summary>
        /// Returning null gives the remote object an unlimited lease, so it is not released while
        /// its domain stays loaded.
        /// </summary>
        public override object  InitializeLifetimeService()
        {
            return null;
        }
    }
}
