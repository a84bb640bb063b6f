using System;
using RalvoDor;
using CoreSYS;


namespace LanriNex
{
    /// <summary>
    /// 应用基本信息-ok
    /// </summary>
    public class 应用基本信息
    {
        /// <summary>
        /// 应用名称，必填
        /// </summary>
        [录入(验证规则 = "%`0`", 提示 = "必填")]
        public string 应用名称 ;

        /// <summary>
        /// 关键字
        /// </summary>
        [录入()]
        public string 关键字 ;

        /// <summary>
        /// http://
        /// </summary>
        [录入()]
        public string 官网 ;

        /// <summary>
        ///  版权信息
        /// </summary>
        [录入()] 
        public string 开发商 ;

        /// <summary>
        /// 问题反馈或合作联系
        /// </summary>
        [录入()]
        public string 联系方式;

        /// <summary>
        /// mesage
        /// </summary>
        [录入(录入框高度=128)]
        public string 应用介绍;

        /// <summary>
        /// 检查一次，如果没通过，则返回错误信息，通过则返回空字符串。
        /// </summary>
        /// <returns></returns>
        public string 验证()
        {
            // A null or whitespace-only name fails here first, so the letter check below never
            // sees an empty or null string.
            if (null == 应用名称 || 应用名称.Trim() == "") return "应用名称必须设置";
            // The name must pass BoxSelector.isHZorABC; any failure returns this message and stops
            // further checks.
            if (!BoxSelector.isHZorABC(应用名称)) return "应用名称必须全部以字母开头";
            
            // An empty string means every check passed; callers test for it rather than for null.
            return "";
        }//--

        /// <summary>
        ///  应用信息
        /// </summary>
        public 应用基本信息()
        {
            // All fields start empty, not null, so the input form and 验证 work before anything is
            // entered.
            应用名称 = "";
            关键字 = "";
            官网 = "";
            开发商 = "";
            联系方式 = "";
            应用介绍 = "";
        }//fun
    
    }//class
}//namespace
