/*
 * Holds one window's remembered inputs as a list of name/value pairs. 取录入值 looks a value up by
 * name, and 置录入值 updates an entry or appends a new one.
 */
using System.Collections.Generic;
using System.Management;

namespace RalvoDor
{
    /// <summary>
    /// 界面记忆是为了记忆窗口输入信息，字典名称为窗口的名称，所有的信息为界面信息
    /// </summary>
    public class 界面记忆
    {
        //窗口名称
        public string 界面名称;
        public List<界面信息> 界面元素;
        //读取录入信息,未找到时返回空文本
        public object 取录入值(string name)
        {
            object result = null;

            var constobj1 = 界面元素;
            界面信息 tx = null;
            foreach (界面信息 constobj1_loopVariable in constobj1)
            {
                if (constobj1_loopVariable.名称 == name)
                {
                    tx = constobj1_loopVariable;
                    break;
                }
            }

            // A stored null is returned as null, while a missing name gives "", so callers can
            // tell the two apart.
            if (tx != null)
                result = tx.值;
            else
                return "";

            return result;

        }
        //保存录入信息,文本类型
        public void 置录入值(string name, string value)
        {
            // Only the first element with this name is updated, and later duplicates keep their
            // old values.
            foreach (界面信息 tx in 界面元素)
            {
                if (tx.名称 == name)
                {
                    tx.值 = value;
                    return;
                }
            }

            var x = new 界面信息(name, value);

            界面元素.Add(x);
        }
        public void 删除记忆(string 记忆号)
        {
        }
    }
}
