/*
 * Wraps a text style table record, forwarding its size, scale, file name and flag properties and
 * exposing the five parts of its font descriptor as separate properties. The base TabObj copies
 * the style name once at construction. A font descriptor is replaced as a whole, so each
 * descriptor setter reads the other four current values back from the record and calls SetFont to
 * build a new descriptor with just one part changed. ToString falls back to the big font file name
 * when the style name is empty.
 */
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.DatabaseServices;
using System.Drawing;
namespace LanriNex.Engine.Exp
{
    public class FontCAD : TabObj
    {
        /// <summary>
        /// This is the same reference the base constructor read Name from, so it must not be null.
        /// </summary>
        public TextStyleTableRecord font;

        public FontCAD(TextStyleTableRecord font) : base(font)
        {
            this.font = font;
        }
        #region 属性
        /// <summary>
        /// 获取或设置与文本样式一起使用的大字体文件的名称。
        /// </summary>
        public string BigFontFileName
        {
            get { return font.BigFontFileName; }
            set { font.BigFontFileName = value; }
        }
        /// <summary>
        /// 获取或设置与文本样式一起使用的字体文件名称。
        /// </summary>
        public string FileName
        {
            get { return font.FileName; }
            set { font.FileName = value; }
        }
        /// <summary>
        /// 获取或设置文本样式表记录的各个标志位。从图形中获取的字体标志不修改给定的位。此属性应要求来自 Autodesk 开发中心小组的授权。
        /// </summary>
        public byte FlagBits
        {
            get { return font.FlagBits; }
            // The byte is passed straight to the record with no masking here.
            set { font.FlagBits = value; }
        }
        /// <summary>
        /// 返回文本样式是否使用形体（.shp）文件。 
        /// </summary>
        public bool IsShapeFile
        {
            get { return font.IsShapeFile; }
            set { font.IsShapeFile = value; }
        }
        /// <summary>
        /// 获取或设置文字是横向放置还是纵向放置。 
        /// </summary>
        public bool IsVertical
        {
            get { return font.IsVertical; }
            set { font.IsVertical = value; }
        }
        /// <summary>
        /// 获取或设置用于倾斜文本样式中所有字形的文本倾斜角度（以弧度为单位）。
        /// </summary>
        public double ObliquingAngle
        {
            // The value is in radians, so a 15 degree slant is about 0.2618, not 15.
            get { return font.ObliquingAngle; }
            set {  font.ObliquingAngle = value; }
        }
        /// <summary>
        /// 获取或设置最后应用的文本大小，如果未设定高度，则获取或设置在命令行中显示用于默认文本大小的值。
        /// </summary>
        public double PriorSize
        {
            get { return font.PriorSize; }
            set { font.PriorSize = value; }
        }
        /// <summary>
        /// 获取或设置固定文本字符的高度。
        /// </summary>
        public double TextSize
        {
            get { return font.TextSize; }
            set {  font.TextSize = value; }
        }
        /// <summary>
        /// 获取或设置用于缩放所有未压扁及压扁字形的值。
        /// </summary>
        public double XScale
        {
            get { return font.XScale; }
            set { font.XScale = value; }
        }
        #endregion

        #region GraphicsInterface.FontDescriptor
        /// <summary>
        /// 大胆的文本样式。
        /// </summary>
        public bool Bold
        {
            get
            {
                // Each getter reads the whole descriptor from the record and returns one field, so
                // the values reflect the record's current font, including changes made elsewhere.
                FontDescriptor fd = font.Font;
                return fd.Bold;
            }
            set
            {
                // Setting Bold to true on an Arial style rebuilds the descriptor as (Arial, true,
                // current Italic, current CharacterSet, current PitchAndFamily), and each of those
                // reads fetches font.Font again.
                SetFont(TypeFace, value, Italic, CharacterSet, PitchAndFamily);
            }
        }
        /// <summary>
        /// 获取字符集ID。
        /// </summary>
        public int CharacterSet
        {
            get
            {
                FontDescriptor fd = font.Font;
                return fd.CharacterSet;
            }
            set
            {
                SetFont(TypeFace, Bold, Italic, value, PitchAndFamily);
            }
        }
        /// <summary>
        /// 倾斜字体。
        /// </summary>
        public bool Italic
        {
            get
            {
                FontDescriptor fd = font.Font;
                return fd.Italic;
            }
            set
            {
                SetFont(TypeFace, Bold, value, CharacterSet, PitchAndFamily);
            }
        }
        /// <summary>
        /// This follows the same read-and-replace pattern as Bold, and the value is handed
        /// unchanged to the descriptor constructor.
        /// </summary>
        public int PitchAndFamily
        {
            get
            {
                FontDescriptor fd = font.Font;
                return fd.PitchAndFamily;
            }
            set
            {
                SetFont(TypeFace, Bold, Italic, CharacterSet, value);
            }
        }
        /// <summary>
        /// 字体名称。
        /// </summary>
        public string TypeFace
        {
            get
            {
                FontDescriptor fd = font.Font;
                return fd.TypeFace;
            }
            set
            {
                SetFont(value, Bold, Italic, CharacterSet, PitchAndFamily);
            }
        }
        /// <summary>
        /// Replaces the style's whole descriptor, so callers changing several parts can call this
        /// once instead of chaining the single-part setters, each of which rebuilds the descriptor.
        /// The record must be open for write.
        /// </summary>
        public void SetFont(string typeFace, bool bold, bool italic, int characters, int pitchAndFamily)
        {
            font.Font = new Autodesk.AutoCAD.GraphicsInterface.FontDescriptor(typeFace, bold, italic, characters, pitchAndFamily);
        }
        #endregion


        public override string ToString()
        {
            // Styles with an empty name return BigFontFileName instead.
            if (Name == "")
                return BigFontFileName;
            return Name;
        }
    }
}
