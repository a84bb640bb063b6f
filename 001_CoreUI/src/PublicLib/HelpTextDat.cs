using System;
using System.Linq;
using System.Windows.Forms;
using NPinyin;

namespace PublicLib
{
	/// <summary>
	/// 帮助文本类
	/// <para>后台支持文本的拼音下标</para>
	/// <para>可以用来做列表框、组合框的数据源显示</para>
	/// </summary>
	[Serializable]
	public class HelpTextDat
	{
		private string text_;// 字段

		public string value;
		public string syText;// 首字母

		public string qpText;// 全拼

		/// <summary>
		/// 对外显示的文本 带 #删 关键字
		/// <para>且会让 syText qpText自动生成</para>
		/// </summary>
		public string Text
		{
			get { return text_; }
			set
			{
				text_ = value;
				// Setting Text always regenerates the initials and full pinyin, so the three stay
				// in step.
				syText = Pinyin.GetInitials(value);// 首字母
				qpText = Pinyin.GetPinyin(value);
			}
		}

		public HelpTextDat(string text, string value)
		{
			// Initials and full pinyin are derived from the text once, here.
			init(text, Pinyin.GetInitials(text), Pinyin.GetPinyin(text), value);
		}

		private void init(string text, string syText, string qpText, string value)
		{
			this.value = value;
			this.qpText = qpText;
			text_ = text;
			this.syText = syText;
		}

		/// <summary>
		/// 构造空对象
		/// </summary>
		public HelpTextDat() { }

		/// <summary>
		/// 查找这条 Text 信息是否可以显示
		/// <para>通过 汉字 首字母 拼音 值 查找 包括关键字都算</para>
		/// <para>需要剔除 已经输入的关键字 #删 以便正常搜索</para>
		/// </summary>
		/// <param name="findText"></param>
		/// <returns></returns>
		public bool Find(string findText)
		{
			// 先剔除关键字 再转成大写
			findText = findText.Replace(MW.GetChinaCode(1618), "");
			// Matching ignores case, so typed lowercase initials or pinyin still match.
			findText = findText.ToUpper();

			if (text_.Replace(MW.GetChinaCode(1618), "").ToUpper().Contains(findText))
				return true;

			// 首字母匹配
			if (syText.Replace(MW.GetChinaCode(1618), "").ToUpper().Contains(findText))
				return true;

			// 全拼匹配
			if (qpText.Replace(MW.GetChinaCode(1618), "").ToUpper().Contains(findText))
				return true;
			else if (value.Replace(MW.GetChinaCode(1618), "").ToUpper().Contains(findText))
				return true;

			// A value of null would throw in the last check before this point.
			return false;
		}

		/// <summary>
		/// 字符串化
		/// <para>输出显示的值</para>
		/// </summary>
		/// <returns></returns>
		public new string ToString()
		{
			// An empty value shows the bare text, with no value appended.
			if (value != "")
				return text_ + MW.GetChinaCode(1624) + value + MW.GetChinaCode(1636);
			return text_;
		}
	}
}
