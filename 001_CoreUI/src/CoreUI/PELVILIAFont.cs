/*
 * Serializable font settings whose Font property builds a System.Drawing.Font from name, size and
 * integer style on first use and caches it, falling back to a fixed font name if creation throws.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace CoreUI
{
	/// <summary>
	/// 封装的字体类，可序列化
	/// </summary>
	[Serializable]
	public class PELVILIAFont
	{
		public string FontName;
		public int FontSize;
		public int fontStyle;

		/// <summary>
		/// Built once, so later edits to FontName, FontSize or fontStyle do not change the returned
		/// Font.
		/// </summary>
		Font font = null;

		public Font Font { get { return GetFont(); } }

		public Font GetFont()
		{
			if (font == null)
			{
				try
				{
					font = new Font(FontName, FontSize, (FontStyle)fontStyle);
				}
				catch (Exception E)
				{
					font = new Font("宋体", FontSize, (FontStyle)fontStyle);
				}
			}
			return font;
		}

		public PELVILIAFont(string FontName, int FontSize)
		{
			this.FontName = FontName;
			this.FontSize = FontSize;
			this.fontStyle = 0;
		}

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create instances.
		/// </summary>
		public PELVILIAFont()
		{
		}
	}
}
