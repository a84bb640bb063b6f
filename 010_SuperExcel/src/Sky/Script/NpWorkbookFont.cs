/*
 * Describes fonts for NPOI workbooks in two forms. FontDat keeps its own copy of each font
 * attribute; it can be filled from an existing IFont, compared field by field with another
 * FontDat, and turned into a real font in an HSSF workbook just once. FontObj stores nothing
 * itself: each property reads or writes the IFont it wraps. Both classes return null from
 * InitializeLifetimeService, which gives their remoting proxies an unlimited lifetime. FontOp only
 * passes its NxOp on to NpBase.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;

namespace Sky.Script
{
    public class FontOp : NpBase
    {
        public FontOp(NxOp np) : base(np)
        {
        }
    }


    public partial class FontDat : MarshalByRefObject
    {
        public short Boldweight;

        public short Charset;

        public short Color;

        public double FontHeight;

        public short FontHeightInPoints;

        public string FontName;

        public bool IsItalic;

        public bool IsStrikeout;

        public FontSuperScript TypeOffset;

        public FontUnderlineType Underline;

        /// <summary>
        /// Stays null until CreateFont or ForIFont sets it. Once it is set, CreateFont does nothing
        /// more.
        /// </summary>
        public IFont font;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Works only when np.excel is an HSSFWorkbook, because any other workbook type makes the
        /// cast throw. The font is built once, so field changes made after the first call never
        /// reach it.
        /// </summary>
        public void CreateFont(NxOp np)
        {
            if (font != null)
            {
                return;
            }

            IFont iFont = ((HSSFWorkbook)np.excel).CreateFont();
            iFont.Boldweight = Boldweight;
            iFont.Charset = Charset;
            iFont.Color = Color;
            iFont.FontHeight = FontHeight;
            // The size in points is written after FontHeight. If the two fields disagree, the size
            // set here is the one the font keeps.
            iFont.FontHeightInPoints = FontHeightInPoints;
            iFont.FontName = FontName;
            iFont.IsItalic = IsItalic;
            iFont.IsStrikeout = IsStrikeout;
            iFont.TypeOffset = TypeOffset;
            iFont.Underline = Underline;
            font = iFont;
        }

        /// <summary>
        /// Compares every attribute except FontHeight, so two fonts whose heights differ only below
        /// a whole point count as equal. The font reference is ignored as well.
        /// </summary>
        public bool isEar(FontDat f)
        {
            if (f.Boldweight != Boldweight)
            {
                return false;
            }

            if (f.Charset != Charset || f.Color != Color || f.FontHeightInPoints != FontHeightInPoints)
            {
                return false;
            }

            if (f.FontName != FontName)
            {
                return false;
            }

            if (f.IsItalic != IsItalic)
            {
                return false;
            }

            if (f.IsStrikeout != IsStrikeout || f.TypeOffset != TypeOffset)
            {
                return false;
            }

            if (f.Underline != Underline)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies each attribute from the given font and keeps the font itself. Because of that, a
        /// later CreateFont call returns early and reuses this font instead of making a new one.
        /// </summary>
        public static FontDat ForIFont(IFont font)
        {
            return new FontDat
            {
                font = font,
                Boldweight = font.Boldweight,
                Charset = font.Charset,
                Color = font.Color,
                FontHeight = font.FontHeight,
                FontHeightInPoints = font.FontHeightInPoints,
                FontName = font.FontName,
                IsItalic = font.IsItalic,
                IsStrikeout = font.IsStrikeout,
                TypeOffset = font.TypeOffset,
                Underline = font.Underline
            };
        }
    }


    public class FontObj : MarshalByRefObject
    {
        /// <summary>
        /// All properties below go straight through this reference, so it must be set before any
        /// property is used.
        /// </summary>
        public IFont font;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Compares the wrapped fonts' current values. FontHeight counts as equal when the two
        /// differ by less than 0.001, which absorbs floating-point noise. Index is not compared, so
        /// two separate fonts in a workbook can still match.
        /// </summary>
        public bool isEra(FontObj f)
        {
            if (f.Boldweight != Boldweight)
            {
                return false;
            }

            if (f.Charset != Charset || f.Color != Color || !(Math.Abs(f.FontHeight - FontHeight) < 0.001) || f.FontHeightInPoints != FontHeightInPoints)
            {
                return false;
            }

            if (f.FontName != FontName || f.IsItalic != IsItalic)
            {
                return false;
            }

            if (f.IsStrikeout != IsStrikeout)
            {
                return false;
            }

            if (f.TypeOffset != TypeOffset)
            {
                return false;
            }

            if (f.Underline != Underline)
            {
                return false;
            }

            return true;
        }

        public short Boldweight
        {
            get
            {
                return font.Boldweight;
            }
            set
            {
                font.Boldweight = value;
            }
        }

        public short Charset
        {
            get
            {
                return font.Charset;
            }
            set
            {
                font.Charset = value;
            }
        }

        public short Color
        {
            get
            {
                return font.Color;
            }
            set
            {
                font.Color = value;
            }
        }

        public double FontHeight
        {
            get
            {
                return font.FontHeight;
            }
            set
            {
                font.FontHeight = value;
            }
        }

        public short FontHeightInPoints
        {
            get
            {
                // The cast to short drops any fraction, so a 10.5-point font reads as 10.
                // Comparing FontHeightInPoints therefore cannot tell 10 from 10.5 points, but
                // FontHeight can.
                return (short)font.FontHeightInPoints;
            }
            set
            {
                font.FontHeightInPoints = value;
            }
        }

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
        /// This property is read-only because the workbook assigns a font's position when the font
        /// is created.
        /// </summary>
        public short Index
        {
            get
            {
                return font.Index;
            }
        }

        public bool IsItalic
        {
            get
            {
                return font.IsItalic;
            }
            set
            {
                font.IsItalic = value;
            }
        }

        public bool IsStrikeout
        {
            get
            {
                return font.IsStrikeout;
            }
            set
            {
                font.IsStrikeout = value;
            }
        }

        public FontSuperScript TypeOffset
        {
            get
            {
                return font.TypeOffset;
            }
            set
            {
                font.TypeOffset = value;
            }
        }

        public FontUnderlineType Underline
        {
            get
            {
                return font.Underline;
            }
            set
            {
                font.Underline = value;
            }
        }
    }
}
