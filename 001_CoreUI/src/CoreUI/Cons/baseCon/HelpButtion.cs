/*
 * Draws a help icon onto whatever control it is placed in and shows a help text when the icon is
 * clicked. At runtime the control itself stays hidden: on each parent change it unhooks the old
 * parent's mouse and paint events and hooks the new parent's. Mouse moves store the pointer
 * position and update the hover state. Paint, press and release then use that stored position,
 * together with the control's Location, to pick the image, the pressed offset and whether to show
 * help. With no parent, or in design mode, the control stays visible.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CoreUI.Properties;
using CoreSYS.IO;
using CoreSYS;
namespace CoreUI.Cons.baseCon
{
    /// <summary>
    /// 在需要的窗体上面放置一个按钮，用户点击按钮后会提示按钮的所属控件是干什么用的
    /// 让用户知道这个控件是干什么用的
    /// </summary>
    public class HelpButtion : Control
    {
        /// <summary>
        /// 父容器
        /// </summary>
        public Control parCon;
        /// <summary>
        /// Pressed state; set by a mouse-down inside the bounds and cleared only by a mouse-up
        /// inside them.
        /// </summary>
        private bool isDow;
        /// <summary>
        /// Last pointer position in parent client coordinates, written only by parCon_MouseMove and
        /// read by every other handler.
        /// </summary>
        private int x;
        private int y;
        /// <summary>
        /// Hover state from the previous mouse move, so the cursor and repaint change only when the
        /// pointer crosses the edge.
        /// </summary>
        private bool upIn;

        /// <summary>
        /// 构造函数，并绑定相关事件
        /// </summary>
        public HelpButtion()
        {
            //设置一些样式
            Visible = false;
            this.Size = new Size(24, 24);
            // Event hooking waits for a parent to exist, because all drawing and input happen on
            // the parent.
            this.ParentChanged += new EventHandler(HelpButtion_ParentChanged);
            this.BackgroundImage = Resources.help;
        }

        /// <summary>
        /// 帮助文本
        /// </summary>
        [Description("单击帮助按钮后显示的提示文本")]
        public string HelpText
        {
            get { return helpText; }
            set { helpText = value; }
        }

        /// <summary>
        /// 显示在这个房控件中央
        /// </summary>
        [Description("提示文本显示在那个控件中间")]
        public Control HelpCon
        {
            get { return helpCon; }
            set { helpCon = value; }
        }
        private string helpText;
        private Control helpCon;

        /// <summary>
        /// 显示帮助文本
        /// </summary>
        public void ShowHelp(string text="")
        {
            // An empty argument falls back to the HelpText property.
            if (text == "") text = HelpText;
            //没有指定控件时显示在帮助按钮自己的中央
            if (HelpCon == null)
            {
                Steep.SteepShowhd(this, text);
                return;
            }
            //在一个控件的中央显示一个文本
            Steep.SteepShowhd(HelpCon , text);
        }

        /// <summary>
        /// 依附的父容器改变时重新绑定父容器的事件
        /// </summary>
        private void HelpButtion_ParentChanged(object sender, EventArgs e)
        {
            // Unhooking first stops the old parent from calling these handlers and drawing this
            // button after the move.
            if (parCon != null)
            {
                //取消绑定原父控件的事件,方便依附到别的控件
                CanEvent();
            }
          
            if (Parent != null)
            {
                parCon = Parent;
                RegEvent();//重新绑定父窗体的渲染动事件
            }
            else { parCon = null; }

            //没有父控件或者在设计模式下显示这个按钮
            if (parCon == null || OSEnvironment.IsInDesignMode())
            { Visible = true; return; }
            //依附了父控件时由父控件负责绘制帮助按钮
            Visible = false;
        }

        /// <summary>
        /// 绑定父窗体的渲染动事件
        /// </summary>
        private  void RegEvent()
        {
                // Location and the mouse event coordinates are both in the parent's client space,
                // so hit tests need no conversion.
                parCon.MouseDown += new MouseEventHandler(parCon_MouseDown);
                parCon.MouseUp += new MouseEventHandler(parCon_MouseUp);
                parCon.Paint += new PaintEventHandler(parCon_Paint);
                parCon.MouseMove += new MouseEventHandler(parCon_MouseMove);
        }

        private void parCon_MouseDown(object sender, MouseEventArgs e)
        {
            //指示 点击
            if (isMouseIn())
            {
                isDow = true;
            }
            // Only the button's area on the parent is repainted, not the whole parent.
            parCon.Invalidate(dRect());//绘制
        }

        private void CanEvent()
        {
                // Removal works with new delegates because delegates with the same target and
                // method compare equal.
                parCon.MouseDown -= new MouseEventHandler(parCon_MouseDown);
                parCon.MouseUp -= new MouseEventHandler(parCon_MouseUp);
                parCon.Paint -= new PaintEventHandler(parCon_Paint);
                parCon.MouseMove -= new MouseEventHandler(parCon_MouseMove);
        }

        private void parCon_MouseMove(object sender, MouseEventArgs e)
        {
            //由于父控件的鼠标移动事件，在有多少个相同父控件的帮助按钮上，鼠标移动事件就会触发多少次。
            //看是否要重新渲染帮助按钮
            bool isMouseInRect = default(bool);
            // The stored position is what MouseDown, MouseUp and Paint test, since they do not
            // read their own event coordinates.
            x = e.X;
            y = e.Y;
            isMouseInRect = isMouseIn();

            //如果不相等要判断
            if (isMouseInRect != upIn)
            {
                if (isMouseInRect)
                {
                    parCon.Cursor = Cursors.Hand;
                }
                else parCon.Cursor = Cursors.Default;
                // Repaints so parCon_Paint can switch between the normal and the hover image.
                parCon.Invalidate(dRect());
            }
            //更改状态
            upIn = isMouseInRect;
        }

        /// <summary>
        /// 计算帮助按钮要绘制的区块
        /// </summary>
        public Rectangle dRect()
        {
            Rectangle rect = default(Rectangle);
            rect = new Rectangle(this.Location.X, Location.Y, 24, 24);
            // Example: Location (10,20) while pressed gives (11,21,24,24), shifting the image one
            // pixel for a press effect.
            if (isDow)//如果帮助按钮被按下
            {
                //绘制位置向右下偏移，显示按下效果
                rect = new Rectangle(this.Location.X + 1, Location.Y + 1, 24, 24);
            }
            return rect;
        }

        private bool isMouseIn()
        {
            // The hit area uses Width and Height, while the drawn area in dRect is always 24 by
            // 24.
            return Dr.RectInP(new Rectangle(Location.X, Location.Y, Width, Height), this.x, this.y);
        }

        private void parCon_MouseUp(object sender, MouseEventArgs e)
        {
            // A release outside the bounds returns early and leaves isDow unchanged.
            if (!isMouseIn()) return;
            //状态改变
            isDow = false;
            this.ShowHelp(HelpText);
            parCon.Invalidate(dRect());
        }


        private void parCon_Paint(object sender, PaintEventArgs e)
        {
            bool isMouseInRect = isMouseIn();
            // The image is drawn at its own size at the top-left corner of dRect.
            Bitmap bitmap = Resources.help;
            if (isMouseInRect)
            {
                bitmap = Resources.help_fire;
            }
            //计算绘图区块
            Rectangle rect = dRect();
            //绘制帮助按钮
            e.Graphics.DrawImage(bitmap, rect.X, rect.Y);
        }
    }
}
