using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;

namespace LanriNex2
{
    /// <summary>
    /// 应用功能的 CAD 命令：给没有默认命令的功能注册一个命令名，运行时按命令名找到功能执行
    /// </summary>
    internal static class SkyCmdOp
    {
        /// <summary>
        /// Starts at 0, so the first page gets SKY1_. It is never reset, so prefixes stay unique
        /// for the whole session.
        /// </summary>
        static int pageCount;
        static readonly Dictionary<string, int> cmdCount = new Dictionary<string, int>();

        /// <summary>
        /// 一个功能菜单页的命令前缀，每页一个，如 SKY1_
        /// </summary>
        public static string RegCmdChar()
        {
            pageCount++;
            return "SKY" + pageCount + "_";
        }

        /// <summary>
        /// 在前缀后编号得到新命令名（如 SKY1_3），注册到 CAD 并返回
        /// </summary>
        public static string RegCmd(string prefix)
        {
            // For a new prefix TryGetValue leaves n at 0, so its first command ends in 1. For
            // example, SKY1_ gives SKY1_1, then SKY1_2.
            int n;
            cmdCount.TryGetValue(prefix, out n);
            cmdCount[prefix] = ++n;
            return AddCmd(prefix + n);
        }

        /// <summary>
        /// 把功能的命令名注册到 CAD（写了默认命令的功能也由它启动），返回命令名
        /// </summary>
        public static string AddCmd(string name)
        {
            // The delegate captures name, so the feature is looked up by that name each time the
            // command runs.
            Autodesk.AutoCAD.Internal.Utils.AddCommand("LanriNex", name, name, CommandFlags.Modal, delegate { Run(name); });
            return name;
        }

        /// <summary>
        /// 执行默认命令为 name 的功能
        /// </summary>
        static void Run(string name)
        {
            // The first feature whose default command matches wins. If none matches, the command
            // does nothing. Hosts without a LoadContext are skipped.
            foreach (SkyLoader.ScriptHost host in SkyLoader.ScriptHost.Instances)
            {
                if (host.LoadContext == null) continue;
                foreach (FavoritesMenu.FavoritesPageBuilder page in host.LoadContext.Items)
                    foreach (ScriptMenus.MenuCommand fun in page.Functions)
                        if (fun.Feature.默认命令 == name)
                        {
                            fun.RegisterReadWrite();
                            return;
                        }
            }
        }
    }
}
