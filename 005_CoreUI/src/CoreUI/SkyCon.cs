/*
 * Tracks mouse state for a WinForms control: cursor position, a pressed flag per button, press and
 * release points, timings and movement deltas. Button handlers stamp press and release times from
 * Timer.ElapsedMilliseconds, subtract them on release and store how far the cursor moved between
 * press and release. The move handler keeps both the previous and the current cursor position.
 * Leaving the control or losing focus clears the pressed flags. Most handlers call Invalidate so
 * derived controls can repaint from the read-only properties, and a single ToolTip is created
 * lazily for hover text.
 */
using System.Drawing;
using System.Windows.Forms;
using CoreSYS;

namespace CoreUI
{
    public class SkyCon : KeyStatus
    {
        /// <summary>
        /// Set true on enter and false on leave; read through MouseInCon.
        /// </summary>
        bool mouseInCon = false;
        /// <summary>
        /// Null until the first SetHelpText call, then reused by every later call.
        /// </summary>
        ToolTip toolTip;

        public PELVILIAFont defFont = null;
        /// <summary>
        /// 控件的默认背景，当半透明时，此色泽会被自动渲染为透明色
        /// </summary>
        public ARGB defColor = null;

        /// <summary>
        /// Current cursor position relative to the control, updated in OnMouseMove and set to -1 on
        /// leave; as public fields they can also be overwritten from outside, which changes the
        /// next movement offset.
        /// </summary>
        public int _MouseX = 0;
        public int _MouseY = 0;

        //鼠标按下
        private bool mouseIsDounLeft = false;           //是否处在按下状态
        private long timeLeftDown;                      //鼠标左键按下时的CPU时间
        private Point pointLeftDown;                    //鼠标左键按下时的坐标
        private Point pointLeftUp;                      //鼠标左键回弹时的坐标
        private long timeLeftUp;                        //鼠标左键弹起时的CPU时间
        private long timeLeft;                          //鼠标左键一次完整的点击时间
        private Point pointLeftOffset;                  //鼠标左键弹起时相对按下时的偏移量

        private bool mouseIsDounMiddle = false;         //是否处在按下状态
        private long timeMiddleDown;                    //鼠标中键按下时的CPU时间
        private Point pointMiddleDown;                  //鼠标中键按下时的坐标
        private Point pointMiddleUp;                    //鼠标中键回弹时的坐标
        private long timeMiddleUp;                      //鼠标中键弹起时的CPU时间
        private Point pointMiddleOffset;                //鼠标中键弹起时相对按下时的偏移量
        private long timeMiddle;                        //鼠标中键一次完整的点击时间

        private bool mouseIsDounRight = false;          //是否处在按下状态
        private long timeRightDown;                     //鼠标右键按下时的CPU时间
        private Point pointRightDown;                   //鼠标右键按下时的坐标
        private Point pointRightUp;                     //鼠标右键回弹时的坐标
        private long timeRightUp;                       //鼠标右键弹起时的CPU时间
        private long timeRight;                         //鼠标右键一次完整的点击时间
        private Point pointRightOffset;                 //鼠标右键弹起时相对按下时的偏移量
        /// <summary>
        /// timeLastMove starts at 0, so the first TimeMoveUp equals the whole elapsed Timer value.
        /// </summary>
        private long timeLastMove;                      //上一次鼠标移动时的CPU时间
        private int MouseMoveOffX;               //鼠标移动时与上次相比的X偏移量
        private int MouseMoveOffY;               //鼠标移动时与上次相比的Y偏移量
        private int mouseMoveUpOn_x;             //上一次鼠标移动时的坐标X
        private int mouseMoveUpOn_y;             //上一次鼠标移动时的坐标Y
        private long timeMove;                          //鼠标移动时的CPU时间
        private long timeMoveUp;                        //两次鼠标移动之间的时间间隔

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Repaints after a resize so drawing based on the new size is shown.
            this.Invalidate();
        }

        public bool MouseInCon { get { return mouseInCon; } }


        protected override void OnMouseEnter(System.EventArgs e)
        {
            this.mouseInCon = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            MouseMoveOffY = 0;
            MouseMoveOffX = 0;

            // Only the flags are cleared; press and release points, times and offsets keep their
            // last values.
            this.mouseIsDounLeft = false;
            this.mouseIsDounMiddle = false;
            this.mouseIsDounRight = false;
            this.mouseInCon = false;
            // The base call runs before the coordinates are set to -1, so MouseLeave handlers
            // still read the last cursor position, with every pressed flag already false.
            base.OnMouseLeave(e);

            // -1 marks the cursor as outside; the first move after re-entry uses it as the
            // previous point, so entering at (10,5) yields offsets (11,6).
            _MouseX = -1;
            _MouseY = -1;

            this.Invalidate();
        }

        /// <summary>
        /// 设置悬停提示文本
        /// </summary>
        /// <param name="toolText"></param>
        public void SetHelpText(string toolText)
        {
            // The ToolTip is created once and InitialDelay is set only then, while ReshowDelay,
            // ShowAlways and AutoPopDelay are reapplied on each call.
            if (toolTip == null)
            {
                toolTip = new ToolTip();
                toolTip.InitialDelay = 500;
            }
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
            toolTip.AutoPopDelay = 3000;
            // Replaces any earlier text for this control; delays are in milliseconds, 500 before
            // showing and 3000 before hiding.
            toolTip.SetToolTip(this, toolText);
        }

        /// <summary>
        /// A button other than these three, such as XButton1, changes no state here but still
        /// raises the events below.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseIsDounLeft = true;
                // Press time in Timer milliseconds, later subtracted in OnMouseUp to get the click
                // duration.
                timeLeftDown = Timer.ElapsedMilliseconds;
                pointLeftDown = new Point(e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Right)
            {
                mouseIsDounRight = true;
                timeRightDown = Timer.ElapsedMilliseconds;
                pointRightDown = new Point(e.X, e.Y);
            }
            else if (e.Button == MouseButtons.Middle)
            {
                mouseIsDounMiddle = true;
                timeMiddleDown = Timer.ElapsedMilliseconds;
                pointMiddleDown = new Point(e.X, e.Y);
            }
            base.OnMouseDown(e);
            // Raises MouseMove through the base, not this override, so subscribers get a move
            // event at the press point while _MouseX, the offsets and the move times stay
            // unchanged.
            base.OnMouseMove(e);
            this.Invalidate();
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseIsDounLeft = false;
                this.timeLeftUp = Timer.ElapsedMilliseconds;
                this.pointLeftUp = new Point(e.X, e.Y);
                // Pressed at 1000 ms at (20,30) and released at 1150 ms at (25,28) gives timeLeft
                // 150 and pointLeftOffset (5,-2); with no recorded press the down values are the
                // previous or default ones, 0 and (0,0).
                this.timeLeft = timeLeftUp - timeLeftDown;
                this.pointLeftOffset = new Point(e.X - pointLeftDown.X, e.Y - pointLeftDown.Y);
            }
            else if (e.Button == MouseButtons.Right)
            {
                mouseIsDounRight = false;
                this.timeRightUp = Timer.ElapsedMilliseconds;
                this.pointRightUp = new Point(e.X, e.Y);
                this.timeRight = timeRightUp - timeRightDown;
                this.pointRightOffset = new Point(e.X - pointRightDown.X, e.Y - pointRightDown.Y);
            }
            else if (e.Button == MouseButtons.Middle)
            {
                mouseIsDounMiddle = false;
                this.timeMiddleUp = Timer.ElapsedMilliseconds;
                this.pointMiddleUp = new Point(e.X, e.Y);
                this.timeMiddle = timeMiddleUp - timeMiddleDown;
                this.pointMiddleOffset = new Point(e.X - pointMiddleDown.X, e.Y - pointMiddleDown.Y);
            }

            // Exceptions thrown by MouseUp or MouseMove subscribers are discarded here, so
            // Invalidate below still runs.
            try
            {
                base.OnMouseUp(e);
                // As in OnMouseDown, this is the base MouseMove, so stored positions and move
                // times are not updated.
                base.OnMouseMove(e);
            }
            catch (System.Exception)
            {
            }
            this.Invalidate();
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            this.timeMove = Timer.ElapsedMilliseconds;
            // timeMoveUp is computed before timeLastMove is refreshed, so it is the gap since the
            // previous move; the Timer is read three times, so the values can differ slightly.
            this.timeMoveUp = Timer.ElapsedMilliseconds - timeLastMove;
            this.timeLastMove = Timer.ElapsedMilliseconds;

            // The previous position must be copied before _MouseX is overwritten; moving from
            // (10,10) to (14,7) gives offsets (4,-3).
            mouseMoveUpOn_x = _MouseX;
            mouseMoveUpOn_y = _MouseY;

            _MouseX = e.X;
            _MouseY = e.Y;

            MouseMoveOffX = _MouseX - mouseMoveUpOn_x;
            MouseMoveOffY = _MouseY - mouseMoveUpOn_y;

            // The base runs after the fields are updated, so MouseMove handlers read the current
            // position and offsets.
            base.OnMouseMove(e);
            this.Invalidate();
        }

        /// <summary>
        /// 控件失去焦点事件
        /// 设置为false用以解决控件失去焦点后还一直检测鼠标悬停事件
        /// </summary>
        protected override void OnLostFocus(System.EventArgs e)
        {
            // Release points are set to the last moved position, but no release time, duration or
            // offset is recorded, so TimeLeft and the offset properties keep the previous click's
            // values.
            if (mouseIsDounLeft)
            {
                mouseIsDounLeft = false;
                pointLeftUp = new Point(_MouseX, _MouseY);
            }
            if (mouseIsDounRight)
            {
                mouseIsDounRight = false;
                pointRightUp = new Point(_MouseX, _MouseY);
            }
            if (mouseIsDounMiddle)
            {
                mouseIsDounMiddle = false;
                pointMiddleUp = new Point(_MouseX, _MouseY);
            }
            // Unlike the mouse handlers, no Invalidate follows here.
            base.OnLostFocus(e);
        }

        /// <summary>
        /// 鼠标移动时与上次鼠标坐标做比较，相差的X值
        /// </summary>
        public int MouseMoveOffsetX
        {
            get { return MouseMoveOffX; }
        }

        /// <summary>
        /// 鼠标移动时与上次鼠标坐标做比较，相差的Y值
        /// </summary>
        public int MouseMoveOffsetY
        {
            get { return MouseMoveOffY; }
        }

        /// <summary>
        /// Position before the latest move, the start point that MouseMoveOffsetX and
        /// MouseMoveOffsetY are measured from.
        /// </summary>
        public int MouseMoveUpX
        {
            get { return mouseMoveUpOn_x; }
        }

        public int MouseMoveUpY
        {
            get { return mouseMoveUpOn_y; }
        }

        /// <summary>
        /// 获取鼠标坐标X；
        /// </summary>
        public int MouseX { get { return _MouseX; } }

        /// <summary>
        /// 获取鼠标坐标Y；
        /// </summary>
        public int MouseY { get { return _MouseY; } }

        /// <summary>
        /// 获取左键按下的状态；
        /// </summary>
        public bool isMouseLeftDown { get { return this.mouseIsDounLeft; } }

        /// <summary>
        /// 获取左键按下时的坐标；
        /// </summary>
        public Point MouseLeftDown_V { get { return this.pointLeftDown; } }

        /// <summary>
        /// 获取左键弹起时的坐标；
        /// </summary>
        public Point MouseLeftUp_V { get { return this.pointLeftUp; } }

        /// <summary>
        /// 判断鼠标左键单击动作；
        /// </summary>
        public bool MouseLeftUPisDOW
        {
            get
            {
                // Exact equality of the press and release points: a one-pixel shift such as
                // (20,30) to (21,30) gives false. Before any press both are (0,0), so it reads
                // true, and after OnLostFocus the release point is the last moved position.
                return (MouseLeftDown_V.X == MouseLeftUp_V.X && MouseLeftDown_V.Y == MouseLeftUp_V.Y);
            }
        }

        /// <summary>
        /// 记录鼠标移动时的CPU计时器 时间;
        /// </summary>
        public long TimeMove
        {
            // Stamp of the latest OnMouseMove; presses and releases do not update it.
            get { return this.timeMove; }
        }

        /// <summary>
        /// 记录两次鼠标移动之间的CPU计时器 时间间隔;
        /// </summary>
        public long TimeMoveUp
        {
            // Milliseconds between the two latest OnMouseMove calls.
            get { return this.timeMoveUp; }
        }

        /// <summary>
        /// 鼠标左键按下时的时间
        /// </summary>
        public long TimeLeftDown { get { return this.timeLeftDown; } }

        /// <summary>
        /// 鼠标左键弹起时的时间
        /// </summary>
        public long TimeLeftUp { get { return this.timeLeftUp; } }

        /// <summary>
        /// 鼠标左键完整点击时间，赋值时置为-1
        /// </summary>
        public long TimeLeft { get { return this.timeLeft; } set { timeLeft = -1; } }

        /// <summary>
        /// 鼠标左键弹起时相对按下时的偏移量
        /// </summary>
        public Point PointLeft { get { return this.pointLeftOffset; } }


        /// <summary>
        /// 获取中键按下的状态；
        /// </summary>
        public bool isMouseMiddleDown { get { return this.mouseIsDounMiddle; } }

        /// <summary>
        /// 获取中键按下时的坐标；
        /// </summary>
        public Point MouseMiddleDown_V { get { return this.pointMiddleDown; } }

        /// <summary>
        /// 获取中键弹起时的坐标；
        /// </summary>
        public Point MouseMiddleUp_V { get { return this.pointMiddleUp; } }

        /// <summary>
        /// 判断鼠标中键单击动作；
        /// </summary>
        public bool MouseMiddleUPisDOW
        {
            get
            {
                // Same exact-point comparison as the left button, using the middle button's press
                // and release points.
                return (MouseMiddleDown_V.X == MouseMiddleUp_V.X && MouseMiddleDown_V.Y == MouseMiddleUp_V.Y);
            }
        }

        /// <summary>
        /// 鼠标中键按下时的时间
        /// </summary>
        public long TimeMiddleDown { get { return this.timeMiddleDown; } }

        /// <summary>
        /// 鼠标中键弹起时的时间
        /// </summary>
        public long TimeMiddleUp { get { return this.timeMiddleUp; } }

        /// <summary>
        /// 鼠标中键完整点击时间
        /// </summary>
        public long TimeMiddle { get { return this.timeMiddle; } }

        /// <summary>
        /// 鼠标中键弹起时相对按下时的偏移量
        /// </summary>
        public Point PointMidd { get { return this.pointMiddleOffset; } }


        /// <summary>
        /// 获取右键按下的状态；
        /// </summary>
        public bool isMouseRightDown { get { return this.mouseIsDounRight; } }

        /// <summary>
        /// 获取右键按下时的坐标；
        /// </summary>
        public Point MouseRightDowm_V { get { return this.pointRightDown; } }

        /// <summary>
        /// 获取右键弹起时的坐标
        /// </summary>
        public Point MouseRightUp_V { get { return this.pointRightUp; } }

        /// <summary>
        /// public  属性 判断鼠标右键单击动作；
        /// </summary>
        public bool MouseRightUPisDOW
        {
            get
            {
                // Same exact-point comparison for the right button; both points are (0,0) before
                // any right press.
                return (MouseRightDowm_V.X == MouseRightUp_V.X && MouseRightDowm_V.Y == MouseRightUp_V.Y);
            }

        }

        /// <summary>
        /// 鼠标右键按下时的时间
        /// </summary>
        public long TimeRightDown { get { return this.timeRightDown; } }

        /// <summary>
        /// 鼠标右键弹起时的时间
        /// </summary>
        public long TimeRightUp { get { return this.timeRightUp; } }

        /// <summary>
        /// 鼠标右键完整点击时间
        /// </summary>
        public long TimeRight { get { return this.timeRight; } }

        /// <summary>
        /// 鼠标右键弹起时相对按下时的偏移量
        /// </summary>
        public Point PointRight { get { return this.pointRightOffset; } }
    }
}
