/*
 * Holds a range's size, border, alignment, wrapping and colour settings as public fields, with
 * starting values set by the constructor.
 */
using System;
using System.Windows.Forms;

namespace SuperExcel.ExcelCore
{
    [Serializable]
    public class RangeX
    {
        public double width ;
        public double height ;
        public BorderAround BorderAround;
        public HorizontalAlignment HorizontalAlignment;
        public System.Windows.Forms.VisualStyles.VerticalAlignment VerticalAlignment;
        public bool WrapText;
        public ColorIndex ColorIndex;
        /// <summary>
        /// HorizontalAlignment is not assigned here, so it keeps its enum's default value.
        /// </summary>
        public RangeX()
        {
            

            width = 8.38;
            height = 14.25;
            BorderAround = BorderAround.无样式;
            VerticalAlignment = System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom;
            WrapText = false;
            ColorIndex = ColorIndex.白色;

        }
    }
}
