/*
 * Writes debug text to the CAD editor through OtherBase.GetHelpMsg. The object overload adds a
 * time prefix and replaces null. The string overload formats its text when given arguments and
 * adds no prefix.
 */
namespace RalvoDor
{
    using System;

    /// <summary>
    /// bug类
    /// </summary>
    public static class bug
    {
        public static void 输出(object 任意变量)
        {
            string str = new CoreSYS.Time(DateTime.Now).timeTextL();
            if (任意变量 is null)
            {
                任意变量 = Resources2.StringTable.GetString2(21058);
            }
            CadContext.Editor.WriteMessage(OtherBase.GetHelpMsg(str + Resources2.StringTable.GetString2(4508) + 任意变量.ToString()));
        }

        public static void 输出(string 格式化文本, params object[] 格式化变量)
        {
            if (格式化文本 is null)
            {
                格式化文本 = "";
            }
            if (格式化变量.Length > 0)
            {
                // A string argument binds to this overload again, now with no arguments.
                输出(string.Format(格式化文本, 格式化变量));
                return;
            }
            CadContext.Editor.WriteMessage(OtherBase.GetHelpMsg(格式化文本.ToString()));
        }
    }
}
