/*
 * Plays an animated image on a control by first splitting its frames into separate images on a
 * background thread, then letting ImageAnimator's timer advance a frame counter that picks which
 * split image to hand out. AnimateImage owns the split frames and the counter and raises
 * OnFrameChanged with the current one. SkyGif builds an AnimateImage from gifImage on its first
 * play, subscribes, and on each frame sets its BackgroundImage on the UI thread. Set gifImage
 * before play; end stops and rewinds so the next play starts at the first frame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace CoreUI.Cons
{
    /// <summary>
    /// アニメーションする画像を扱います
    /// </summary>
    public class AnimateImage
    {
        /// <summary>
        /// コマ送りが変更された時に呼ばれるメソッドの宣言
        /// </summary>
        /// <param name="img"></param>
        /// <param name="frame"></param>
        public delegate void OnFrameChangedFunction(Image img, int frame);

        /// <summary>
        /// コマ送りが変更された時に呼ばれるイベント
        /// </summary>
        public event OnFrameChangedFunction OnFrameChanged;

        /// <summary>
        /// 再生される画像
        /// </summary>
        private Image _animatedImage;

        /// <summary>
        /// フレームの次元
        /// </summary>
        private FrameDimension _nextFrame;

        /// <summary>
        /// 画像をスライドに変換したものを持つ
        /// </summary>
        private List<Image> _slides;

        /// <summary>
        /// メインスレッド
        /// </summary>
        private Thread _MainThread;

        /// <summary>
        /// 画像の分割が完了したか
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// 再生できるか
        /// </summary>
        private bool _canPlay;

        /// <summary>
        /// コマ数
        /// </summary>
        private int _frameCount;

        /// <summary>
        /// 現在の再生しているコマ
        /// </summary>
        private int _currentFrame;

        /// <summary>
        /// 最終コマで止めるフラグ
        /// </summary>
        public bool isEnd;

        /// <summary>
        /// コマの開始番号　Triggerによって制御する用途に必要
        /// </summary>
        private int _animateStart;

        /// <summary>
        /// コマの終了番号　Triggerによって制御する用途に必要
        /// </summary>
        private int _animateEnd;

        /// <summary>
        /// 画像を受け取り、コマの分割を別スレッドで始める
        /// </summary>
        public AnimateImage(Image img)
        {
            _animatedImage = img;
            _slides = new List<Image>();
            _canPlay = ImageAnimator.CanAnimate(img);
            if (_canPlay)
            {
                // Only the first frame dimension is used, both for counting frames and for
                // selecting them in InitializeSlides.
                _nextFrame = new FrameDimension(img.FrameDimensionsList[0]);
                _frameCount = img.GetFrameCount(_nextFrame);
                _animateStart = 0;
                // _animateEnd is exclusive: with 5 frames it is 5, so the handler wraps to
                // _animateStart once the counter reaches 5.
                _animateEnd = _frameCount;
                _MainThread = new Thread(InitializeSlides);
                // A background thread does not keep the process alive if the app closes while
                // frames are still being split.
                _MainThread.IsBackground = true;
                _MainThread.Start();
            }
            else
            {
                // Marking a non-animatable image as initialized at once keeps Play's wait loop
                // from spinning forever; with _canPlay false, Play, Stop and Reset do nothing.
                _isInitialized = true;
            }
        }

        /// <summary>
        /// 画像
        /// </summary>
        public Image Image
        {
            get { return _animatedImage; }
        }

        /// <summary>
        /// コマ送りが可能か
        /// </summary>
        public bool CanAnimate
        {
            get { return _canPlay; }
        }

        /// <summary>
        /// 総コマ数
        /// </summary>
        public int FrameCount
        {
            get { return _frameCount; }
        }

        /// <summary>
        /// 現在のコマ
        /// </summary>
        public int CurrentFrame
        {
            get { return _currentFrame; }
        }

        /// <summary>
        /// 再生
        /// </summary>
        public void Play()
        {
            // 画像の分割が終わるまで待つ
            while (!_isInitialized)
            {
                // Play blocks its caller until splitting finishes, and DoEvents keeps pumping UI
                // messages so the window stays responsive meanwhile.
                Thread.Sleep(100);
                Application.DoEvents();
            }

            if(_canPlay)
            {
                lock (_animatedImage)
                {
                    // ImageAnimator calls the handler on every frame change; the handler only
                    // advances the counter and hands out a split frame rather than reading
                    // _animatedImage.
                    ImageAnimator.Animate(_animatedImage, new EventHandler(this.OnFrameChangedHandler));
                }
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            if (_canPlay)
            {
                Monitor.Enter(_animatedImage);
                try
                {
                    // A new delegate over the same method and target compares equal to the one
                    // given to Animate, so this removes that subscription.
                    ImageAnimator.StopAnimate(_animatedImage, new EventHandler(this.OnFrameChangedHandler));
                }
                finally
                {
                    Monitor.Exit(_animatedImage);
                }
            }
        }

        /// <summary>
        /// 最初に戻す
        /// </summary>
        public void Reset()
        {
            if (_canPlay)
            {
                ImageAnimator.StopAnimate(_animatedImage, new EventHandler(this.OnFrameChangedHandler));
                // Zeroing the counter makes the next Play start from the first split frame.
                _currentFrame = 0;
            }
        }

        /// <summary>
        /// 最終フレームが来たら止める
        /// </summary>
        public void PlayEndMove()
        {
            isEnd = true;
        }

        /// <summary>
        /// フレームが変わる時に発火する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFrameChangedHandler(object sender, EventArgs e)
        {
            // アニメーションのコマ数が超えているかを探る
            if (_currentFrame >= _slides.Count)
            {
                // Example with 5 slides: the counter runs 0 to 4, reaches 5 here and wraps to 0;
                // with isEnd set it becomes 4 instead, is raised, then incremented to 5 again, so
                // every later tick shows frame 4.
                _currentFrame = 0;

                // プレイエンド
                if (isEnd)
                {
                    _currentFrame = _slides.Count -1;
                }
            }

            if (!isEnd)
            {
                // While isEnd is false the counter is also kept within _animateStart to
                // _animateEnd minus one; with the constructor's values that is the whole range.
                if (_currentFrame >= _animateEnd)
                {
                    _currentFrame = _animateStart;
                }
            }

            if (OnFrameChanged != null)
            {
                // Ticks before splitting finishes still advance the counter but raise nothing,
                // since _slides may not yet hold that index.
                if (_isInitialized)
                {
                    // 触る必要なし　削除厳禁
                    OnFrameChanged(_slides[_currentFrame], _currentFrame);
                }
            }
            // Incrementing after raising leaves the counter pointing at the frame to show on the
            // next tick.
            _currentFrame++;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void InitializeSlides()
        {
            for(int i = 0; i<FrameCount; i++)
            {
                // SelectActiveFrame switches the image to frame i and Clone captures that frame as
                // its own Image, so _slides gets one image per frame in order.
                _animatedImage.SelectActiveFrame(_nextFrame, i);
                _slides.Add(_animatedImage.Clone() as Image);
            }
            _isInitialized = true;
        }
    }

    /// <summary>
    /// 動く絵を扱うスーパークラス
    /// </summary>
    public class SkyGif : SkyCon
    {
        [DllImport("user32", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// Source image set through gifImage; the player is built from it on the first play.
        /// </summary>
        private Image _gif;
        public AnimateImage gif;
        Image _OrigImg;

        public Image gifImage
        {
            get
            {
                return _gif;
            }
            set
            {
                _gif = value;
            }
        }

        public SkyGif()
        {
        }

        /// <summary>
        /// 描画メッセージを無効にする
        /// </summary>
        /// <param name="con"></param>
        public static void BeginPaint(Control con)
        {
            // wParam 0 is the value the summary describes as disabling paint messages; EndPaint
            // sends 1 to re-enable them and then refreshes.
            SendMessage(con.Handle, 0x000B, 0, IntPtr.Zero);
        }

        /// <summary>
        /// 描画メッセージを有効に戻して再描画する
        /// </summary>
        /// <param name="con"></param>
        public static void EndPaint(Control con)
        {
            SendMessage(con.Handle, 0x000B, 1, IntPtr.Zero);
            con.Refresh();
        }

        /// <summary>
        /// 再生
        /// </summary>
        public void play()
        {
            if (gif == null)
            {
                // The player is created once and reused, so a gifImage assigned after the first
                // play is not picked up.
                gif = new AnimateImage(gifImage);
                gif.OnFrameChanged += new AnimateImage.OnFrameChangedFunction(getGif);
            }
            // Clearing isEnd makes a replay loop again even after PlayEndMove was used.
            gif.isEnd = false;
            gif.Play();
        }

        /// <summary>
        /// コマが変わった時に背景を差し替える
        /// </summary>
        private void getGif(Image image, int frame)
        {
            // Called from the animator's thread; the control update is passed to the UI thread.
            if (InvokeRequired)
            {
                // BeginInvoke queues the call without waiting, so the animator's thread is not
                // held up by the repaint.
                BeginInvoke(new AnimateImage.OnFrameChangedFunction(getGif), image, frame);
                return;
            }
            BackgroundImage = image;
            Refresh();
        }

        /// <summary>
        /// 終了
        /// </summary>
        public void end()
        {
            // Before play has run at least once, gif is null and there is nothing to stop.
            if (gif == null)
            {
                return;
            }
            // Stop removes the frame subscription and Reset zeroes the counter, so the next play
            // starts from the first frame.
            gif.Stop();
            gif.Reset();
        }
 
        /// <summary>
        /// ペイント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing happens here only in the designer, through SX.DrawMode with the control
            // name; at runtime the frames appear through BackgroundImage.
            if (CoreSYS.OSEnvironment.IsInDesignMode())
            {
                SX.DrawMode(e.Graphics, this.Name, this);
            }
        }
    }
}
