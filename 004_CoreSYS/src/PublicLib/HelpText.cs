/*
 * Keeps a list of text entries that can be searched by their own text, their pinyin initials,
 * their full pinyin or an attached value, and shows the matches in a WinForms ListBox. HelpTextDat
 * holds one entry and works out its pinyin forms from the text through NPinyin. HelpTextOp owns
 * the shared list, skips duplicate texts on Add, and fills a ListBox from Find. It maps a picked
 * ListBox string back to its entry through GetText, which compares against the same display form
 * that HelpTextDat.ToString produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace PublicLib
{
    [Serializable()]
    public partial class HelpTextDat
    {
        private string text = null;
        public string value = null;
        public string syText = null;
        public string qpText = null;

        /// <summary>
        /// Setting Text also recomputes syText and qpText from the new text, so the pinyin fields
        /// stay in step with it; value is left as it was.
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                syText = NPinyin.Pinyin.GetInitials(value);
                qpText = NPinyin.Pinyin.GetPinyin(value);
            }
        }

        public HelpTextDat(string text, string value = "")
        {
            MakeHelpText(text, NPinyin.Pinyin.GetInitials(text), NPinyin.Pinyin.GetPinyin(text), value);
        }

        private void MakeHelpText(string helpText, string initials, string pinyin, string itemValue)
        {
            syText = initials;
            qpText = pinyin;
            value = itemValue;
            text = helpText;
        }

        public HelpTextDat()
        {
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="findText"></param>
        /// <returns></returns>
        public bool Find(string findText)
        {
            findText = findText.Replace(Resources2.StringTable.GetString(4376), "");
            findText = findText.ToUpper();

            if (text.Replace(Resources2.StringTable.GetString(4376), "").ToUpper().Contains(findText))
            {
                return true;
            }

            if (syText.Replace(Resources2.StringTable.GetString(4376), "").ToUpper().Contains(findText))
            {
                return true;
            }

            if (qpText.Replace(Resources2.StringTable.GetString(4376), "").ToUpper().Contains(findText))
            {
                return true;
            }

            if (value.Replace(Resources2.StringTable.GetString(4376), "").ToUpper().Contains(findText))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the string shown in the ListBox, wrapping a non-empty value between two resource
        /// strings after the text. GetText relies on this exact form to find the entry again.
        /// </summary>
        public string ToString()
        {
            if (value != "")
            {
                return text + Resources2.StringTable.GetString(4382) + value + Resources2.StringTable.GetString(4394);
            }
            else
            {
                return text;
            }
        }
    }

    /// <summary>
    /// 帮助文本操作类
    /// </summary>
    [Serializable()]
    public class HelpTextOp
    {
        /// <summary>
        /// Holds the entries that every method of this class reads and changes.
        /// </summary>
        public List<HelpTextDat> list;

        /// <summary>
        /// Copies the array's element references into a new list, so later Add or Del calls do not
        /// touch the array.
        /// </summary>
        public HelpTextOp(HelpTextDat[] hd)
        {
            list = new List<HelpTextDat>();
            HelpTextDat[] data = hd;
            for (int i = 0; i < data.Length; i++)
            {
                HelpTextDat item = data[i];
                list.Add(item);
            }
        }

        public HelpTextOp()
        {
            list = new List<HelpTextDat>();
        }

        /// <summary>
        /// Compares Text exactly and case-sensitively, and is true when one or more entries match.
        /// </summary>
        public bool Exists(string text)
        {
            int exists = 0;
            foreach (HelpTextDat item in list)
            {
                if (item.Text == text)
                {
                    exists++;
                    continue;
                }
            }

            if (exists >= 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 添加多个文本
        /// </summary>
        /// <param name="texts"></param>
        public void Add(params string[] texts)
        {
            string[] array = texts;
            for (int i = 0; i < array.Length; i++)
            {
                string text = array[i];
                Add(text);
            }
        }

        public void Add(string text)
        {
            if (!Exists(text))
            {
                list.Add(new HelpTextDat(text, ""));
            }
        }

        /// <summary>
        /// 删除文本，返回删除的数量
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public int Del(string text)
        {
            int delnumber = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Text == text)
                {
                    list.RemoveAt(i);
                    // Steps back after a removal so the element shifted into slot i is checked
                    // too. For example, [a, a, b] with Del("a") removes both a's and returns 2.
                    i--;
                    delnumber++;
                }
            }
            
            return delnumber;
        }

        /// <summary>
        /// 查找与text匹配的项并填入列表框
        /// </summary>
        /// <param name="text"></param>
        /// <param name="lb"></param>
        /// <returns></returns>
        public bool Find(string text, ListBox lb)
        {
            bool returnvalue = false;

            lb.Items.Clear();

            foreach (HelpTextDat item in list)
            {
                if (item.Find(text))
                {
                    string itemText = item.ToString();
                    lb.Items.Add(itemText);
                    returnvalue = true;
                }
            }

            if (returnvalue == false)
            {
                lb.Visible = false;
                return returnvalue;
            }

            // A single match whose text equals the typed text offers nothing new, so the box is
            // hidden. Otherwise the first item is selected and the box is shown.
            if (lb.Items.Count == 1 && GetText(lb.Items[0].ToString()).Text == text)
            {
                lb.Visible = false;
            }
            else
            {
                lb.SelectedItem = lb.Items[0];
                lb.Visible = true;
            }

            return returnvalue;
        }

        /// <summary>
        /// 判断是否存在Text与text完全相同的项
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool Find(string text)
        {
            bool returnvalue = false;
            foreach (HelpTextDat item in list)
            {
                if (text == item.Text)
                {
                    returnvalue = true;
                    return returnvalue;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches against the ToString display form rather than Text, which lets a ListBox item be
        /// turned back into its entry. Returns null when no entry matches.
        /// </summary>
        public HelpTextDat GetText(string text)
        {
            foreach (HelpTextDat item in list)
            {
                if (item.ToString() == text)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first entry whose Text equals the given text exactly, or null if none does.
        /// </summary>
        public HelpTextDat GetTextToObj(string text)
        {
            foreach (HelpTextDat item in list)
            {
                if (item.Text == text)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
