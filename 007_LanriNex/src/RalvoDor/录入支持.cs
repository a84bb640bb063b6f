/*
 * Stores and restores the public fields of a derived input object in the host's memory
 * configuration, under a record named from the product name, a string-table text and the runtime
 * type's full name. 读取记忆, 保存记忆 and 清除记忆 each scan 配置.界面 for a record with that name without
 * breaking early, so when several match, the last one is used. Saving rebuilds that record from
 * every public field and persists it through 配置.保存. Loading copies stored values back into the
 * fields, and clearing removes the record and saves. 弹出录入窗口 shows a page built from this object
 * through AttributeOp.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Reflection;
namespace RalvoDor
{
    public class 录入支持
    {
        /// <summary>
        /// Recomputed on each access; because it uses GetType(), each derived class gets its own
        /// record.
        /// </summary>
        string 注册名称 => SkyLoader.ScriptHost.FindByAssembly(GetType().Assembly).LoadContext.App.产品_.产品名称 + Resources2.StringTable.GetString2(4556) + GetType().FullName;
        记忆支持 配置 => SkyLoader.ScriptHost.FindByAssembly(GetType().Assembly).LoadContext.Memory;
        
        /// <summary>
        /// The base implementation always returns an empty string; derived classes may override it.
        /// </summary>
        public virtual string 验证()
        {
            return "";
        }
        //录入值,返回值
        public bool 弹出录入窗口(string title = "")
        {
            ItemPage mypage = AttributeOp.GetPage(this);
            // When no page can be built for this object, nothing is shown and the result is false.
            if (mypage == null) return false;
            return AttributeOp.ShowPage(mypage, title);
        }
        //读取记忆,保存记忆,清除记忆

        //读取保存在配置里的记忆
        public void 读取记忆()
        {
            界面记忆 constobj1 = null;
            foreach (界面记忆 constobj1_loopVariable in 配置.界面)
            {
                if (constobj1_loopVariable.界面名称 == 注册名称)
                {
                    constobj1 = constobj1_loopVariable;
                }
            }

            // With no matching record, the fields keep their current values.
            if (constobj1 == null)
                return;

            System.Reflection.FieldInfo[] flds = GetType().GetFields();

            for (int i = 0, loopTo = flds.Length - 1; i <= loopTo; i++)
            {
                var fld = flds[i];
                // Fields whose names contain the same string-table text used in 注册名称 are skipped
                // here, though 保存记忆 stores every public field.
                if (!fld.Name.Contains(Resources2.StringTable.GetString2(4556)))
                {
                    // A field missing from the record gets an empty string, which is not assigned
                    // to non-string field types.
                    var val = constobj1.取录入值(fld.Name);
                    if (!object.Equals(val, "") || fld.FieldType.IsAssignableFrom(typeof(string)))
                        fld.SetValue(this, val);
                }
            }
            
        }

        //保存记忆
        public bool 保存记忆()
        {
            界面记忆 mine = null;
            var constobj2 = 配置.界面;
            foreach (界面记忆 constobj1_loopVariable in constobj2)
            {
                if (constobj1_loopVariable.界面名称 == 注册名称)
                {
                    mine = constobj1_loopVariable;
                }
            }

            if (mine is null)
            {
                mine = new 界面记忆 { 界面名称 = 注册名称, 界面元素 = new List<界面信息>() };
                配置.界面.Add(mine);
            }
            else
            {
                // An existing record is reused, and its list is emptied so entries for fields no
                // longer present do not survive.
                mine.界面元素.Clear();
            }

            System.Reflection.FieldInfo[] flds = GetType().GetFields();
            for (int i = 0; i < flds.Length; i++)
            {
                var fld = flds[i];
                var elem = new 界面信息(fld.Name, fld.GetValue(this));
                mine.界面元素.Add(elem);
                // Writes back the value just stored via 取录入值, which returns the first element with
                // that name.
                fld.SetValue(this, mine.取录入值(fld.Name));
            }
            // The result reports whether the configuration save succeeded.
            return 配置.保存();
        }
        //清除记忆
        public void 清除记忆()
        {
            界面记忆 constobj1 = null;
            foreach (界面记忆 constobj1_loopVariable in 配置.界面)
            {
                if (constobj1_loopVariable.界面名称 == 注册名称)
                {
                    constobj1 = constobj1_loopVariable;
                }
            }

            // Only the last matching record is removed, and nothing is saved when none matches.
            if (constobj1 is object)
            {
                配置.界面.Remove(constobj1);
                配置.保存();
            }
        }
    }
}
