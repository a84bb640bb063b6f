/*
 * Keeps the data for one form-entry field and turns it into a text-box ItemBase, attaching the
 * caller's key, focus and mouse handlers. GetItem reads the public fields, so set them before
 * calling it.
 */
namespace Estate.AutoCadCommand.Test
{
    using HelpEditLib;
    using RalvoDor;
    using System;
    using System.Windows.Forms;


    /// <summary>
    /// 表单录入组件类型
    /// </summary>
    /// <remarks>根据HelpEditLib.HelpTextBox组件类创建。</remarks>
    public class TextBoxDat
    {

        public TextBoxDat()
        {
            // All text fields start as empty strings, which GetItem treats as unset; value must
            // not be null because GetItem calls ToString on it.
            ream = "";
            name = "";
            value = "";
            helpText = "";
            yzText = "";
            isAdd = true;
        }
        /// <summary>
        /// 所属领
        /// </summary>
        public string ream;
        /// <summary>
        /// 代码
        /// </summary>
        public string name;
        /// <summary>
        /// 变量名
        /// </summary>
        public string value;
        /// <summary>
        /// 帮助名、用于调用HelpEditLib.HelpTextBox的帮助
        /// </summary>
        public string helpText;
        /// <summary>
        /// 验证文本、用于HelpEditLib.HelpTextBox的验证
        /// </summary>
        public string yzText;

        public double SortIndex;

        public bool isAdd;

        /// <summary>
        /// 开始表单大项
        /// </summary>
        public ItemBase GetItem(KeyEventHandler textBox_KeyDown, EventHandler textBox1_GotFocus, MouseEventHandler textBox1_MouseMove, KeyEventHandler textBox1_KeyUp)
        {
            string titles = name;
            // With an empty ream the title is just name; otherwise a resource format string is
            // filled with name as argument 0 and ream as argument 1.
            if (ream != "")
            {
                titles = string.Format(Resources2.StringTable.GetString2(8142), name, ream);
            }
            ItemBase item = new ItemBase(titles, ItemType.文本框, 0, "");
            item.textBox.is是否自动获得焦点 = false;
            ((Control)item.textBox).Name = name;
            // Help text goes to both the validator and the item only when non-empty, whereas
            // yzText below is assigned even when empty.
            if (helpText != "")
            {
                item.textBox.hdd.YZHelpText = helpText;
                item.TextHelpYZ = helpText;
            }
            item.textBox.hdd.YZText = yzText;
            ((Control)item.textBox.textBox1).Text = value.ToString();
            ((Control)item.textBox.textBox1).KeyDown += textBox_KeyDown;
            ((Control)item.textBox.textBox1).KeyUp += textBox1_KeyUp;
            ((Control)item.textBox).KeyUp += textBox1_KeyUp;
            ((Control)item.textBox.textBox1).GotFocus += textBox1_GotFocus;
            ((Control)item.textBox.textBox1).MouseMove += textBox1_MouseMove;
            ((Control)item.textBox).Height = 18;
            // The item keeps the same 18-pixel height as its text box.
            item.Height = 18;
            item.ico = "";
            return item;
        }
    }
}
