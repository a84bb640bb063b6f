/*
 * Draws an image button onto a parent control and swaps its image between normal, hover, pressed
 * and disabled states as the mouse moves. The constructor hooks the parent's MouseMove and
 * MouseDown, but the owner must call ParCon_MouseUp itself and call Draw while painting the
 * parent. Each state change goes through SetBitMap, and the parent is refreshed only when the
 * shown image actually changed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI.TabMenu
{
    //開關按鈕控件
    public class ButConX
    {
        public delegate void MouseClickHandler(ButConX sender, MouseEventArgs e);
        public event MouseClickHandler OnMouseClick;
        //按鈕樣式
        public ButtionStylt butStylt;
        //容器
        public Control ParCon;
        //位置
        public Point Location;
        //可見性/可用性
        public bool Vislble = true; public bool isCloseVislble = true;
        //顯示圖像
        public Bitmap bitmap;
        //是否啟用
        private bool Enabled = true;

        public ButConX(ButtionStylt butStylt, Control ParCon, Point Location)
        {
            this.butStylt = butStylt;
            this.ParCon = ParCon;
            this.Location = Location;
            // With no style the button stays hidden and never hooks mouse events, so the mouse
            // handlers and SetEnabled return early.
            if (butStylt == null) { Vislble = false; return; }
            else Vislble = true;
            bitmap = butStylt.ImgNor;

            ParCon.MouseMove += new MouseEventHandler(ParCon_MouseMove);
            ParCon.MouseDown += new MouseEventHandler(ParCon_MouseDown);
        }
        //事件相應
        private void MouseClick(ButConX sender, MouseEventArgs e)
        {
            if (OnMouseClick != null)
            {
                OnMouseClick(this, e);
            }
        }
        //設置是否啟用
        public void SetEnabled(bool Enabled)
        {
            // The flag is stored even when there is no style. A disabled button shows ImgProhibit,
            // and the parent repaints only if the image changed.
            this.Enabled = Enabled;
            if (butStylt == null) return;
            if (!Enabled)
            {
                if(!SetBitMap(butStylt.ImgProhibit)) return;
            }
            else
            {
                if (!SetBitMap(butStylt.ImgNor))
                    return;
            }
            ParCon.Refresh();
        }
        //鼠標鬆開
        public bool ParCon_MouseUp(MouseEventArgs e)
        {
            // Returns true only when the release lands inside the hit area; the hover image is
            // then shown and OnMouseClick is raised. A release outside resets the button to the
            // normal image.
            if (!Vislble || !Enabled) { return false; }
            if (!isInImg(e.X, e.Y))
            {
                if (!SetBitMap(butStylt.ImgNor))
                    return false;
                ParCon.Refresh();
                return false;
            }
            if (SetBitMap(butStylt.ImgFire))
                ParCon.Refresh();
            MouseClick(this, e);
            return true;
        }
        //鼠標按下
        private void ParCon_MouseDown(object sender, MouseEventArgs e)
        {
            if (!Vislble || !Enabled) return;
            if (!isInImg(e.X, e.Y))
            {
                return;
            }
            if (!SetBitMap(butStylt.ImgDow))
                return;
            ParCon.Refresh();
        }
        //鼠標移動
        private void ParCon_MouseMove(object sender, MouseEventArgs e)
        {
            if (!Vislble || !Enabled) return;
            if (!isInImg(e.X, e.Y))
            {
                if (SetBitMap(butStylt.ImgNor))
                    ParCon.Refresh();
                return;
            }
            if (SetBitMap(butStylt.ImgFire))
            {
                ParCon.Refresh();
                return;
            }
        }
        //設置顯示圖像
        private bool SetBitMap(Bitmap img)
        {
            // Returning false for an unchanged image lets callers skip Refresh. A null state image
            // falls back to ImgNor.
            if (img == bitmap)
            {
                return false;
            }
            if (img == null)
            {
                bitmap = butStylt.ImgNor;
                return true;
            }
            bitmap = img; return true;
        }
        //繪圖
        public void Draw(Graphics g)
        {
            // Nothing is drawn when the button is hidden, has no image, or isCloseVislble is
            // false.
            if(Vislble)
            if (bitmap != null && isCloseVislble)
            {
                g.DrawImage(bitmap, new Rectangle(Location.X, Location.Y, bitmap.Width,bitmap.Height*1));
            }
        }
        //判斷指定座標是否屬於控件區域
        public bool isInImg(int X, int Y)
        {
            if (X < Location.X) return false;
            if (Y < Location.Y) return false;
            // The box comes from ClickImg, not the shown bitmap. With Location (10,5) and a
            // 20-wide ClickImg, X=29 passes and X=30 fails.
            if (X >= Location.X + butStylt.ClickImg.Width) return false;
            if (Y >= Location.Y + butStylt.ClickImg.Height) return false;
            // Coordinates are made relative to the button's corner before SX.isInImg checks them
            // against ClickImg with isClickType.
            int realX = X - Location.X;
            int realY = Y - Location.Y;
            return SX.isInImg(realX, realY, butStylt.ClickImg, butStylt.isClickType);
        }
    }
}
