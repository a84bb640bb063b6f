/*
 * Holds font settings (color index, weight, name, decorations and size) as a serializable plain
 * data object.
 */
using System; 
using System.Text; namespace SuperExcel.ExcelCore
{
    [Serializable]
    public class FontX//字体
    {
        public ColorIndex ColorIndex;
        public bool Bold;
        public String Name;
        public bool Underline;
        public bool Italic;
        public bool Strikethrough;
        public Int32 Size;
    }
}
