/*
 * Tab control that swaps between a normal and a selected panel style taken from a TabXStyle. Init
 * must run before the first paint, because painting reads the style's bitmap. The first paint
 * passes that bitmap once to SX.CreateControlRegion. In design mode, painting is passed to
 * SX.DrawMode.
 */
using CoreSYS;
using System;
using System.Windows.Forms;
using System.Drawing;
using CoreUI;

namespace CoreUI
{


    public class TabX : Control
    {
        TabXStyle TabPageSty;
        HighPanelStyle TabStyle;
        
        bool isFocus = false;

        public ClickType ClickType;

        /// <summary>
        /// Switching the value replaces TabStyle and refreshes the control; setting the current
        /// value again does nothing.
        /// </summary>
        public bool IsFocus
        {
            get => isFocus;
            set
            {
                if (isFocus != value)
                {
                    isFocus = value;

                    if (isFocus)
                    {
                        TabStyle = TabPageSty.TabStyleSel;

                    }
                    else
                    {
                        TabStyle = TabPageSty.TabStyle;
                    }
                   
                    Refresh();
                    
                }
            }
        }

        /// <summary>
        /// Guards the region call so it runs only on the first paint.
        /// </summary>
        bool FirstImge = false;

        public void Init(TabXStyle TabXStyle)
        {
            TabPageSty = TabXStyle;
            TabStyle = TabXStyle.TabStyle;
            // The control's height follows the normal style, whatever the selected style is.
            Height = TabXStyle.TabStyle.GetHeight();
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            if (FirstImge == false)
            {
                SX.CreateControlRegion(this, TabStyle.GetBitMap());
                FirstImge = true;
            }


            if (TabStyle.GetBitMap() != null)
            {
                if (CoreSYS.OSEnvironment.IsInDesignMode())
                {
                    SX.DrawMode(e.Graphics, this.Name, this);
                }
                else if (TabPageSty != null)
                {
                    Graphics g = e.Graphics;
                }
            }
        }
        protected override void OnResize(EventArgs e)
        {
            Invalidate();      
        }


    }
}
