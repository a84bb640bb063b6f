/*
 * A tab control that takes its look from a TabXStyle handed to Init. It switches between the
 * normal and the selected panel style whenever IsFocus changes. Outside design mode, the first
 * paint that finds a bitmap in the current style builds the control's region from it, and does so
 * once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;
namespace CoreUI
{
    public class TabX : Control
    {
        #region 属性
        private TabXStyle TabXStyle;
        private HighPanelStyle hs;
        private bool IsFocus_ ;
        public ClickType ClickType;
        public bool IsFocus
        {
            get { return IsFocus_; }
            set
            {
                // Setting the same value again returns early, so no extra Refresh happens.
                if (IsFocus_ == value)
                    return;
                IsFocus_ = value;
                if (IsFocus_)
                    hs = this.TabXStyle.TabStyleSel;
                else
                    hs = this.TabXStyle.TabStyle;

                this.Refresh();

            }
        }

        #endregion
        public TabX()
        {
            SetStyle(ControlStyles.UserPaint,true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);   // 禁止擦除背景.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true); // 双缓冲

        }
        #region 初始化
        /// <summary>
        /// Init must run before IsFocus changes, because the setter reads TabXStyle without a null
        /// check. OnPaint also does nothing until Init has run.
        /// </summary>
        public void Init(TabXStyle TabXStyle)
        {
            this.TabXStyle = TabXStyle;
            hs = TabXStyle.TabStyle;

            this.Height =TabXStyle.TabStyle.GetHeight();
        }
        #endregion

        /// <summary>
        /// Set once the first region is built. Later focus changes swap hs but do not rebuild the
        /// region.
        /// </summary>
        bool isRegion;
        #region 画图方法
        protected override void OnPaint(PaintEventArgs e)
        {       
            if (OSEnvironment.IsInDesignMode())
            {
                SX.DrawMode(e.Graphics,this.Name,this); 
                return;
            }

            if (this.TabXStyle == null) return;
            Graphics g = e.Graphics;
            // BoxC leaves here, before any region is made.
            if (this.ClickType == ClickType.BoxC)
            {
                return;
                  
            }

            if (isRegion == false && hs.GetBitMap() != null)
            {

                SX.CreateControlRegion(this,hs.GetBitMap());
                isRegion =true;
                
            }
            
        }

        #endregion
        #region 重绘方法
        protected override void OnResize(EventArgs e)
        {
            // Queues a repaint on every size change.
            Invalidate();
        }
        #endregion
    }
}
