/*
 * Plays an animated image inside a control by showing each frame as its BackgroundImage. The first
 * call to play builds an AnimateImage from gifImage and subscribes to its frame changes; later
 * calls reuse it, so changing gifImage afterwards does not change the animation. Frame callbacks
 * are moved onto the UI thread, and end stops and resets the animator.
 */
using System; 
using System.Drawing; 
using System.Runtime.InteropServices; 
using System.Windows.Forms;
using CoreSYS;


namespace CoreUI.Cons
{
    public class SkyGif : SkyCon
    {
        /// <summary>
        /// 动画的GIF图
        /// </summary>
        public AnimateImage gif;

        [DllImport("user32", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, IntPtr lParam);


        private Image temImage;
        private Image ct;
        /// <summary>
        /// 图像
        /// </summary>
        public Image gifImage { get => ct; set => ct = value; }

        public SkyGif()
        {

        }

        public static void BeginPaint(Control con)
        {
            // BeginPaint and EndPaint send the same message, with wParam 0 and 1 respectively.
            SendMessage(con.Handle, 11, 0, IntPtr.Zero);
        }

        public static void EndPaint(Control con)
        {
            SendMessage(con.Handle, 11, 1, IntPtr.Zero);
            // Refresh after the second message repaints the control once.
            con.Refresh();
        }
        /// <summary>
        /// 播放gif动画
        /// </summary>
        public void play()
        {
            if (gif == null)
            {
                gif = new AnimateImage(gifImage);
                gif.OnFrameChanged += gif_OnFrameChanged;
            }
            gif.isEnd = false;
            gif.Play();
        }

        private void gif_OnFrameChanged(Image img, int p)
        {
            // Called from the animator's thread; the control update is passed to the UI thread.
            if (this.InvokeRequired)
            {
                // BeginInvoke queues this same handler with identical arguments on the UI thread
                // without blocking the animator.
                this.BeginInvoke(new AnimateImage.OnFrameChangedFunction(gif_OnFrameChanged), img, p);
                return;
            }
            this.BackgroundImage = img;
             this.Refresh();

        }

        public void end()
        {
            // Before play has run at least once, gif is null and there is nothing to stop.
            if (this.gif == null)
                return;
            this.gif.Stop();
            this.gif.Reset();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // OnPaint draws nothing here at run time.
            if (OSEnvironment.IsInDesignMode())
            {
                SX.DrawMode(e.Graphics, this.Name, this);
            }
        }
    }
}
