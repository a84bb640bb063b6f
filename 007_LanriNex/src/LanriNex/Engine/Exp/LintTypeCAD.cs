/*
 * Wraps one linetype table record and exposes its description, comments, scale-to-fit flag, dash
 * count and pattern length as properties that read and write the record directly.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace LanriNex.Engine.Exp
{
    /// <summary>
    /// 线
    /// </summary>
    public partial class LintTypeCAD : TabObj
    {

        public LinetypeTableRecord line;

        public LintTypeCAD(LinetypeTableRecord line) : base(line)
        {
            // Setters change the live record, which must be open for write in an active
            // transaction; records loaded by LineTypeOp.Up_ are opened for read.
            this.line = line;
        }


        /// <summary>
        /// Ascii描述    AsciiDescription
        /// </summary>
        public string Ascii描述
        {
            get { return line.AsciiDescription; }
            set {line.AsciiDescription = value; }
        }
        /// <summary>
        /// 注释
        /// </summary>
        public string 注释
        {
            get { return line.Comments; }
            set { line.Comments = value; }
        }
        /// <summary>
        /// 缩放到适合   IsScaledToFit 缩放
        /// </summary>
        public bool 缩放到适合
        {
            get { return line.IsScaledToFit; }
            set { line.IsScaledToFit = value; }
        }
        /// <summary>
        /// 虚线数量
        /// </summary>
        public int 虚线长度
        {
            // Reads and writes NumDashes, the number of dash entries in the pattern.
            get { return line.NumDashes; }
            set { line.NumDashes = value; }
        }
        /// <summary>
        /// 图案长度
        /// </summary>
        public double 图案长度
        {
            get { return line.PatternLength; }
            set { line.PatternLength = value; }
        }
        public override string ToString() { return Name; }

    }
}
