/*
 * Holds one menu entry's label, row height, hover flag and a rectangle the owning list assigns
 * before each paint; Draw passes that rectangle, the label and a colour and font shared by all
 * instances to Dr, without wrapping.
 */
using System.Drawing;


namespace CoreUI
{
    public class SkyMenuControl
    {
        public string name;
        public bool is首节点;
        public bool is尾节点;


        public Rectangle rect;

        public bool isFire = false;

        public int Height = 36;

        static ARGB foreColor;
        static PELVILIAFont textFont;
        public SkyMenuControl(string name)
        {
            this.name = name;
        }

        static SkyMenuControl()
        {
            foreColor = new ARGB(200, 200, 200);
            textFont = new PELVILIAFont("FONT_NAME", 10);
        }

        public void Draw(Graphics g)
        {
            Dr.DrawRectangle(rect, g, foreColor);
            Dr.DrawString(name, textFont, foreColor, rect, g, AliType.中, AliType.中, 0, StringFormatFlags.NoWrap);
        }
    }
}
