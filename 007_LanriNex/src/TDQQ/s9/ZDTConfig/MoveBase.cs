/*
 * Base type for placeable annotation items. It holds a base point (BaseX, BaseY) and a rectangle,
 * and has virtual properties that subclasses override. By default 注记类型 and 注记内容 are empty, the
 * item is not disabled, and the anchor is AnchorDat.居中.
 */
using LanriNex;

namespace TDQQ.s9.ZDTConfig
{
    public class MoveBase
    {
        public double BaseX = 0;
        public double BaseY = 0;
        public System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0,0,0,0);

        

        public virtual string 注记类型
        {
            get
            {
                return "";
            }
        }

        public virtual bool is禁用
        {
            get
            {
                return false;
            }
        }

        public virtual string 注记内容
        {
            get
            {
                return "";
            }
        }

        public virtual AnchorDat anchor
        {
            get
            {
                return AnchorDat.居中;
            }
        }

        /// <summary>
        /// Lets a list or debugger show each item by its 注记内容 text.
        /// </summary>
        public override string ToString()
        {
            return this.注记内容;
        }
    }
}
