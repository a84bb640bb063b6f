/*
 * Extends KeyStatus into a control base that records mouse state for derived controls to read,
 * mostly through read-only properties. The left, right and middle buttons each have their own
 * fields: OnMouseDown stores the held flag, a Timer.ElapsedMilliseconds reading and the press
 * point, and OnMouseUp adds the release time and point and derives the hold duration and the
 * displacement from press to release. OnMouseMove keeps the current and previous pointer
 * positions, their difference and the time since the previous move. The leave and lost-focus
 * handlers reset the position and any held buttons, and most handlers call Invalidate so the next
 * paint sees the new values.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CoreSYS;

namespace CoreUI
{
    public class SkyCon : KeyStatus
    {
        #region 调整大小后
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Invalidates the whole control after a resize so that content laid out for the old
            // size is redrawn.
            Invalidate();
        }
        #endregion

        #region 鼠标进入
        /// <summary>
        /// True from mouse enter until mouse leave; the enter handler does not invalidate, so a
        /// paint that depends on this flag waits for the next move or click.
        /// </summary>
        private bool MouseInCon_;
        public bool MouseInCon
        {
            get { return MouseInCon_; }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            MouseInCon_ = true;
            base.OnMouseEnter(e);
        }
        #endregion

        #region 鼠标离开
        protected override void OnMouseLeave(EventArgs e)
        {
            MouseInCon_ = false;
            base.OnMouseLeave(e);
            // -1 marks the pointer as outside. The next OnMouseMove takes -1 as the previous
            // position, so re-entering at X=10 gives MouseMoveUpX -1 and MouseMoveOffsetX 11.
            _MouseX = -1;
            _MouseY = -1;
            Invalidate();
        }
        #endregion
        #region 鼠标落下
        private bool _isMouseLeftDown;
        private long _TimeLeftDown;
        private System.Drawing.Point _MouseLeftDown_V;
        private System.Drawing.Point _MouseLeftUp_V;
        private long _TimeLeftUp;
        private long _TimeLeft;
        private System.Drawing.Point _PointLeft;

        private bool _isMouseMiddleDown;
        private long _TimeMiddleDown;
        private System.Drawing.Point _MouseMiddleDown_V;
        private System.Drawing.Point _MouseMiddleUp_V;
        private long _TimeMiddleUp;
        private System.Drawing.Point _PointMidd;
        private long _TimeMiddle;

        private bool _isMouseRightDown;
        private long _TimeRightDown;
        private System.Drawing.Point _MouseRightDowm_V;
        private System.Drawing.Point _MouseRightUp_V;
        private long _TimeRightUp;
        private long _TimeRight;
        private System.Drawing.Point _PointRight;

        private ToolTip toolTip1;

        /// <summary>
        /// Each call builds a new ToolTip. The tip stays up for 3000 ms, appears after the pointer
        /// rests for 500 ms and waits 500 ms between tips, and ShowAlways lets it appear even when
        /// the form is not active.
        /// </summary>
        public void SetHelpText(string toolText)
        {
            toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 3000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;
            toolTip1.SetToolTip(this, toolText);
        }
        // 创建 ToolTip 并将它与主窗返体关联。

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                _isMouseLeftDown = true;
                // The press time is the base for TimeLeft, which is computed on release; the right
                // and middle branches follow the same pattern with their own fields.
                _TimeLeftDown = Timer.ElapsedMilliseconds;
                _MouseLeftDown_V = new Point(e.X, e.Y);
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                _isMouseRightDown = true;
                _TimeRightDown = Timer.ElapsedMilliseconds;
                _MouseRightDowm_V = new Point(e.X, e.Y);
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                _isMouseMiddleDown = true;
                _TimeMiddleDown = Timer.ElapsedMilliseconds;
                _MouseMiddleDown_V = new Point(e.X, e.Y);
            }
            // Calls the base move handling directly rather than this class's OnMouseMove, so
            // MouseX, MouseY, the offsets and the move times keep their values from the last real
            // move.
            base.OnMouseDown(e);
            base.OnMouseMove(e);
            Invalidate();
        }
        #endregion

        #region 鼠标松开
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                _isMouseLeftDown = false;
                _TimeLeftUp = Timer.ElapsedMilliseconds;
                _MouseLeftUp_V = new Point(e.X, e.Y);
                // Hold duration: a press read at 1000 and a release at 1180 give TimeLeft 180.
                _TimeLeft = _TimeLeftUp - _TimeLeftDown;
                // Displacement from press to release: down at (10,20) and up at (15,18) give
                // PointLeft (5,-2).
                _PointLeft = new System.Drawing.Point(e.X - _MouseLeftDown_V.X, e.Y - _MouseLeftDown_V.Y);
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                _isMouseRightDown = false;
                _TimeRightUp = Timer.ElapsedMilliseconds;
                _MouseRightUp_V = new Point(e.X, e.Y);
                // Right-button duration and displacement use the same arithmetic as the left
                // button, with the right-button press fields.
                _TimeRight = _TimeRightUp - _TimeRightDown;
                _PointRight = new System.Drawing.Point(e.X - _MouseRightDowm_V.X, e.Y - _MouseRightDowm_V.Y);
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                _isMouseMiddleDown = false;
                _TimeMiddleUp = Timer.ElapsedMilliseconds;
                _MouseMiddleUp_V = new Point(e.X, e.Y);
                _TimeMiddle = _TimeMiddleUp - _TimeMiddleDown;
                _PointMidd = new System.Drawing.Point(e.X - _MouseMiddleDown_V.X, e.Y - _MouseMiddleDown_V.Y);
            }
            base.OnMouseUp(e);
            // Unlike OnMouseDown, this calls the override, so the release point also becomes
            // MouseX/MouseY and the move offsets and timing are updated.
            OnMouseMove(e);
            Invalidate();
        }
        #endregion

        #region  鼠标移动
        private long _TimeMove;
        private long _TimeMoveUp;
        private int _MouseMoveOffsetX;
        private int _MouseMoveOffsetY;

        /// <summary>
        /// These are public fields as well as properties; OnMouseLeave sets both to -1 while the
        /// pointer is outside.
        /// </summary>
        public int _MouseX;
        public int _MouseY;
        private int _MouseMoveUpX;
        private int _MouseMoveUpY;
        /// <summary>
        /// Holds the Timer reading from the previous OnMouseMove and starts at 0, so the first
        /// TimeMoveUp equals the full elapsed reading.
        /// </summary>
        private long tem;

        public int MouseMoveOffsetX
        {
            get { return _MouseMoveOffsetX; }
        }
        public int MouseMoveOffsetY
        {
            get { return _MouseMoveOffsetY; }
        }
        public int MouseMoveUpX
        {
            get { return _MouseMoveUpX; }
        }
        public int MouseMoveUpY
        {
            get { return _MouseMoveUpY; }
        }
        public int MouseX
        {
            get { return _MouseX; }
        }
        public int MouseY
        {
            get { return _MouseY; }
        }

        public bool isMouseLeftDown
        {
            get { return _isMouseLeftDown; }
        }
        public System.Drawing.Point MouseLeftDown_V
        {
            get { return _MouseLeftDown_V; }
        }
        public System.Drawing.Point MouseLeftUp_V
        {
            get { return _MouseLeftUp_V; }
        }
        /// <summary>
        /// 左键按下与松开时的坐标是否相同
        /// </summary>
        public bool MouseLeftUPisDOW
        {
            get
            {
                // Before any left click both points are (0,0), so this reads true. After
                // OnLostFocus clears a held button, the up point is the last tracked position.
                if (MouseLeftUp_V.X == MouseLeftDown_V.X)
                {
                    if (MouseLeftDown_V.Y == MouseLeftUp_V.Y)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// 移动时间
        /// </summary>
        public long TimeMove
        {
            get { return _TimeMove; }
        }
        /// <summary>
        /// 移动消逝的时间
        /// </summary>
        public long TimeMoveUp
        {
            get { return _TimeMoveUp; }
        }
        public long TimeLeftDown
        {
            get { return _TimeLeftDown; }
        }
        public long TimeLeftUp
        {
            get { return _TimeLeftUp; }
        }
        public long TimeLeft
        {
            get { return _TimeLeft; }
            // Any assignment stores -1 regardless of the value given; the next left-button release
            // overwrites it.
            set { _TimeLeft = -1; }
        }
        /// <summary>
        /// 鼠标按下到弹开的一对坐标
        /// </summary>
        public System.Drawing.Point PointLeft
        {
            get { return _PointLeft; }
        }

        public bool isMouseMiddleDown
        {
            get { return _isMouseMiddleDown; }
        }
        public System.Drawing.Point MouseMiddleDown_V
        {
            get { return _MouseMiddleDown_V; }
        }
        public System.Drawing.Point MouseMiddleUp_V
        {
            get { return _MouseMiddleUp_V; }
        }
        /// <summary>
        /// 中键按下与松开时的坐标是否相同
        /// </summary>
        public bool MouseMiddleUPisDOW
        {
            get
            {
                // Same comparison as for the left button, so before any middle click both default
                // points match and this reads true.
                if (MouseMiddleUp_V.X == MouseMiddleDown_V.X)
                {
                    if (MouseMiddleDown_V.Y == MouseMiddleUp_V.Y)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public long TimeMiddleDown
        {
            get { return _TimeMiddleDown; }
        }
        public long TimeMiddleUp
        {
            get { return _TimeMiddleUp; }
        }
        public long TimeMiddle
        {
            get { return _TimeMiddle; }
        }
        /// <summary>
        /// 鼠标按下到弹开的一对坐标
        /// </summary>
        public System.Drawing.Point PointMidd
        {
            get { return _PointMidd; }
        }

        public bool isMouseRightDown
        {
            get { return _isMouseRightDown; }
        }
        public System.Drawing.Point MouseRightDowm_V
        {
            get { return _MouseRightDowm_V; }
        }
        public System.Drawing.Point MouseRightUp_V
        {
            get { return _MouseRightUp_V; }
        }
        /// <summary>
        /// 右键按下与松开时的坐标是否相同
        /// </summary>
        public bool MouseRightUPisDOW
        {
            get
            {
                // A right click released at the press point reads true, as does the state before
                // any right click.
                if (MouseRightDowm_V.X == MouseRightUp_V.X)
                {
                    if (MouseRightDowm_V.Y == MouseRightUp_V.Y)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public long TimeRightDown
        {
            get { return _TimeRightDown; }
        }
        public long TimeRightUp
        {
            get { return _TimeRightUp; }
        }
        public long TimeRight
        {
            get { return _TimeRight; }
        }
        /// <summary>
        /// 鼠标按下到弹开的一对坐标
        /// </summary>
        public System.Drawing.Point PointRight
        {
            get { return _PointRight; }
        }
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            _TimeMove = Timer.ElapsedMilliseconds;
            // Time since the previous move: a move read at 1250 after one at 1200 gives TimeMoveUp
            // 50.
            _TimeMoveUp = Timer.ElapsedMilliseconds - tem;
            tem = Timer.ElapsedMilliseconds;
            // The old position is saved before it is overwritten, so each offset is the step of
            // this one move: going from (40,30) to (43,28) gives offsets 3 and -2.
            _MouseMoveUpX = _MouseX;
            _MouseMoveUpY = _MouseY;
            _MouseX = e.X;
            _MouseY = e.Y;
            _MouseMoveOffsetX = _MouseX - _MouseMoveUpX;
            _MouseMoveOffsetY = _MouseY - _MouseMoveUpY;
            base.OnMouseMove(e);
            Invalidate();
        }
        public PELVILIAFont defFont;
        public ARGB defColor;
        #endregion

        protected override void OnLostFocus(EventArgs e)
        {
            // Any button still marked as held when focus is lost is cleared here. Its up point is
            // set to the last tracked position, which is (-1,-1) if the pointer has left. The
            // release time, duration and displacement fields keep their previous values.
            if (_isMouseMiddleDown == true)
            {
                _isMouseMiddleDown = false;
                _MouseMiddleUp_V = new Point(_MouseX, _MouseY);
            }
            if (_isMouseRightDown == true)
            {
                _isMouseRightDown = false;
                _MouseRightUp_V = new Point(_MouseX, _MouseY);
            }
            if (_isMouseLeftDown == true)
            {
                _isMouseLeftDown = false;
                _MouseLeftUp_V = new Point(_MouseX, _MouseY);
            }
            base.OnLostFocus(e);
        }
    }
}
