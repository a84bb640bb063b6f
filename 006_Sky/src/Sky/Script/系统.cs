/*
 * Gives scripts two ways to show a message: a modal dialog through MessageBox and a balloon
 * through Steep.SteepShow. Each has overloads for a single object, any list, and a list of cell
 * rows. The list overloads turn their content into text with 数据整理.到文本 and then pass it to the
 * single-object overload.
 */
using System.Collections.Generic;
using CoreSYS;
using CoreSYS.IO;
using System.Windows.Forms;

namespace Sky.Script
{
    public class 系统
    {
        public 公共变量 公共变量;

        /// <summary>
        /// Builds a new list holding each element's ToString result in the same order; a null
        /// element throws.
        /// </summary>
        private static 列表<string> CellToString<T>(List<T> cells)
        {
            列表<string> list = new 列表<string>();
            for (int i = 0; i < cells.Count; i++)
                list.Add(cells[i].ToString());
            return list;
        }



        public void 提示框(object 提示内容)
        {
            // Shows an OK-only dialog with the asterisk icon; a null argument throws at ToString
            // before anything is shown.
            MessageBox.Show(提示内容.ToString(), "Sky", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>显示信息对话框</summary>
        /// <param name="提示内容">字符串类型</param>
        public void 提示框<T>(List<T> 提示内容)
        {

            // The list is converted to text first because List.ToString would only yield the type
            // name.
            提示框(数据整理.到文本(提示内容));
        }

        /// <summary>显示信息对话框</summary>
        /// <param name="提示内容">字符串类型</param>
        public void 提示框(List<List<单元格>> 提示内容)
        {

            // For List<List<单元格>> the compiler picks this non-generic overload over the generic
            // one, and the explicit <单元格> selects the table form of 到文本.
            提示框(数据整理.到文本<单元格>(提示内容));
        }

        /// <summary>显示信息气泡框</summary>
        /// <param name="提示内容">字符串类型</param>
        public void 气泡框(object 提示内容)
        {

            Steep.SteepShow(提示内容.ToString());
        }

        /// <summary>显示信息气泡框</summary>
        /// <param name="提示内容">字符串类型</param>
        public void 气泡框<T>(List<T> 提示内容)
        {

            气泡框(数据整理.到文本<T>(提示内容));
        }

        /// <summary>显示信息气泡框</summary>
        /// <param name="提示内容">字符串类型</param>
        public void 气泡框(List<List<单元格>> 提示内容)
        {

            气泡框(数据整理.到文本(提示内容));
        }
    }
}
