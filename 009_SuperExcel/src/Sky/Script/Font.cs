/*
 * Describes fonts for an NPOI workbook in two ways. FontDat is a detached snapshot of font
 * attributes: ForIFont fills it from an existing font, isEar compares two snapshots, and
 * CreateFont turns it into a real font in the workbook held by an NxOp. FontObj wraps a live
 * IFont, and its properties read and write that font directly. Both classes return a null lifetime
 * lease, so instances passed across remoting boundaries stay connected while idle. FontOp only
 * forwards its NxOp to NpBase.
 */
using System;
using NPOI;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Sky.Script
{
    /// <summary>
    /// Font 类表示一个字体及字体的属性

    /// </summary>
    public class FontOp :NpBase
    {
        /// <summary>
        /// 初始化 Font 类的新实例。

        /// </summary>
        /// <param name="np"></param>
        public FontOp(NxOp np):base(np)
        {
        }


    }

    /// <summary>
    /// Plain field bag with no validation, so callers must fill every field before calling
    /// CreateFont.
    /// </summary>
    public class FontDat :MarshalByRefObject
	{

        public short          Boldweight          ; //粗细度
        public short          Charset             ; //字符集
        public short          Color               ; //颜色
        /// <summary>
        /// CreateFont assigns FontHeightInPoints after this value, so if the two disagree, the
        /// created font keeps whatever the points setter leaves.
        /// </summary>
        public double         FontHeight          ; //以 1/20 个点为单位指定字体高度。如果字体高度为 240（在 2^20 或 1048576 之间指定），则字体大小为 12 点。
        public short          FontHeightInPoints  ; //字体大小
        public string         FontName            ; //指定字体名称。
        public bool           IsItalic            ; //指示字体是否为斜体。
        public bool           IsStrikeout         ; //指示字体是否加删除线。
        public FontSuperScript TypeOffset          ; //字体的基线方式。
        public FontUnderlineType Underline         ; //指示字体的下画线类型。

        /// <summary>
        /// Holds the font this snapshot came from or produced. While it is non-null, CreateFont
        /// does nothing.
        /// </summary>
        public NPOI.SS.UserModel.IFont font           ; //if font

        /// <summary>
        /// A null lease keeps the remote proxy from expiring.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Creates the font at most once per instance and copies every attribute field onto it. A
        /// snapshot built by ForIFont already holds a font, so calling this on it creates nothing
        /// new.
        /// </summary>
        public void CreateFont(NxOp np)
        {
            if (this.font != null)
            {
                return;
            }
            var newFont = np.excel.CreateFont();
            newFont.Boldweight = this.Boldweight;
            newFont.Charset    = this.Charset;
            newFont.Color      = this.Color;
            newFont.FontHeight = this.FontHeight;
            newFont.FontHeightInPoints = this.FontHeightInPoints;
            newFont.FontName = this.FontName;
            newFont.IsItalic = this.IsItalic;
            newFont.IsStrikeout = this.IsStrikeout;
            newFont.TypeOffset = this.TypeOffset;
            newFont.Underline = this.Underline;
            this.font = newFont;
        }
		/// <summary>
		/// 是否相同字体

		/// </summary>
		/// <param name="f"></param>
		/// <returns></returns>
		public bool isEar(FontDat f)
		{
			// FontHeight is never compared, only the truncated point size. A 10.5pt font and a
			// 10pt font both store 10 there and count as equal.
			if (f.FontName!=this.FontName)
			{
				return false;
			}
			if   ( f.Boldweight         !=    this.Boldweight        ) return false;
			if   ( f.FontHeightInPoints !=   this.FontHeightInPoints) return false;
			if   ( f.Charset !=   this.Charset || f.Color!=this.Color) return false;
			if   ( f.Underline          !=    this.Underline         ) return false;
			if   ( f.IsStrikeout        !=     this.IsStrikeout ||f.TypeOffset        !=     this.TypeOffset ) return false;
			if   ( f.IsItalic           !=    this.IsItalic          ) return false;
			return true;
		}
        /// <summary>
        /// Keeps a reference to the source font as well as copying its attributes, so the result is
        /// already tied to a workbook font.
        /// </summary>
        public static FontDat ForIFont(IFont font)
        {
            FontDat dat = new FontDat();
            dat.font = font;
            dat.Boldweight = font.Boldweight;
            dat.Charset = font.Charset;
            dat.Color = font.Color;
            dat.FontHeight = font.FontHeight;
            // The cast drops any fractional part of the point size, for example 10.5 becomes 10.
            dat.FontHeightInPoints = (short)font.FontHeightInPoints;
            dat.FontName = font.FontName;
            dat.IsItalic = font.IsItalic;
            dat.IsStrikeout = font.IsStrikeout;
            dat.TypeOffset = font.TypeOffset;
            dat.Underline = font.Underline;
            return dat;
        }
    }
    /// <summary>
    /// Unlike FontDat, FontObj stores no copies: every property goes straight to the wrapped font,
    /// so setting one changes the workbook font itself.
    /// </summary>
    public class FontObj : MarshalByRefObject
	{
		public IFont font;

		public override object InitializeLifetimeService()
		{
			return null;
		}

		#region is
		/// <summary>
		/// 当前字体对象是否与另外一个匹配

		/// </summary>
		/// <param name="f"></param>
		/// <returns></returns>
		public bool isEra(FontObj f)
		{
			// FontHeight uses a 0.001 tolerance because it is a double. Index is not compared, so
			// two separate workbook fonts with the same attributes match.
			if   (f.Boldweight           !=   this.Boldweight          ) return false;
			if   ( f.Charset != this.Charset ||f.Color != this.Color || !(Math.Abs(f.FontHeight - this.FontHeight) < 0.001) ) return false;
			if   (f.FontHeightInPoints  !=  this.FontHeightInPoints) return false;
			if   (f.FontName!=this.FontName ) return false;
			if   (f.IsItalic != this.IsItalic || f.IsStrikeout != this.IsStrikeout) return false;
			if   (f.TypeOffset          !=    this.TypeOffset        ) return false;
			if   (f.Underline           !=    this.Underline         ) return false;
			return true;
		}
		#endregion
		#region create
		
		/// <summary>
		/// Each call adds a new font to np's workbook. Bold weight, italic and the other attributes
		/// not set here keep the library defaults.
		/// </summary>
		public FontObj(string fontName,double fontSize,bool Underline,short color,NxOp np)
		{
			this.font = np.excel.CreateFont();
			this.font.FontName = fontName;
			// Converts points to twentieths of a point, so a size of 11 becomes 220.
			this.font.FontHeight = fontSize * 20;
			this.font.Color    = color;
			// Only single or no underline can be chosen here. Other underline types need the
			// Underline property.
			if (Underline)
			{
				this.font.Underline = FontUnderlineType.Single;
			}
			else
			{
				this.font.Underline = FontUnderlineType.None;
			}
		}
		#endregion

		/// <summary>
		/// 设置或获取字体厚度。

		/// </summary>
		public short Boldweight
		{
			get
			{
				return font.Boldweight;
			}
			set
			{
				font.Boldweight=value;
			}
		}
		/// <summary>
		/// 设置或获取字符集。

		/// </summary>
		public short Charset
		{
			get
			{
				return font.Charset;
			}
			set
			{
				font.Charset=value;
			}
		}
		/// <summary>
		/// 设置或获取字体颜色。

		/// </summary>
		public short Color
		{
			get
			{
				return font.Color;
			}
			set
			{
				font.Color=value;
			}
		}
		/// <summary>
		/// 设置或获取字体高度。

		/// </summary>
		public double FontHeight
		{
			get
			{
				return font.FontHeight;
			}
			set
			{
				font.FontHeight=value;
			}
		}
		/// <summary>
		/// 设置或获取字体大小，基于点。

		/// </summary>
		public short FontHeightInPoints
		{
			get
			{
				// The cast truncates fractional point sizes, while FontHeight keeps the exact
				// value.
				return (short)font.FontHeightInPoints;
			}
			set
			{
				font.FontHeightInPoints=value;
			}
		}
		/// <summary>
		/// 设置或获取字体名称。

		/// </summary>
		public string FontName
		{
			get
			{
				return font.FontName;
			}
			set
			{
				font.FontName = value;
			}
		}
		/// <summary>
		/// 获取字体在工作簿中的索引。
		/// </summary>
		public short Index
		{
			get
			{
				// Read-only, because the position of the font in the workbook is set by the
				// workbook.
				return font.Index;
			}
		}
		/// <summary>
		/// 获取或设置一个值，指示字体是否为斜体。

		/// </summary>
		public bool IsItalic
		{
			get
			{
				return font.IsItalic;
			}
			set
			{
				font.IsItalic=value;
			}
		}
		/// <summary>
		/// 获取或设置一个值，指示字体是否带有删除线。

		/// </summary>
		public bool IsStrikeout
		{
			get
			{
				return font.IsStrikeout;
			}
			set
			{
				font.IsStrikeout=value;
			}
		}
		/// <summary>
		/// 获取或设置字体上标或下标。

		/// </summary>
		public FontSuperScript TypeOffset
		{
			get
			{
				return font.TypeOffset;
			}
			set
			{
				font.TypeOffset=value;
			}
		}
		/// <summary>
		/// 设置或获取字体的下划线类型。

		/// </summary>
		public FontUnderlineType Underline
		{
			get
			{
				return font.Underline;
			}
			set
			{
				font.Underline= value;
			}
		}

	}
}
