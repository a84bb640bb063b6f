/*
 * Paints a form's background and, unless the form is maximized, a four-ring border with small
 * touches at each corner, and reports the border thickness for the current window state. Both Draw
 * overloads paint the background and the same nested rectangles. One draws the corner touches as
 * short diagonal lines through the Graphics; the other writes them as single pixels into a
 * supplied bitmap. The background style and the four border colors are public fields that every
 * draw call reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI {
    [Serializable] // 窗体风格类
    public partial class FormStylt {
        // 窗体背景风格
        public BackStylt BackStylt;
        // 窗体外框颜色1，一般是高亮的
        public ARGB FrameColor1;
        // 窗体外框颜色2，一般是较暗的
        public ARGB FrameColor2;
        // 窗体外框颜色3，一般是标题栏颜色的最浅色
        public ARGB FrameColor3;
        // 窗体外框颜色4
        public ARGB FrameColor4;

        public FormStylt() // 构造函数
        {
            CreateInit();// 构造函数需要的初始化
        }
        // 获得标题栏边框宽度
        public int GetFarameHeight(Form form) {
            // A maximized form gets a 2-pixel top border; any other state gets 4.
            if (form.WindowState == FormWindowState.Maximized)
                return 2;
            else
                return 4;
        }
        // 获得窗体水平边框宽度
        public int GetFarameWidth(Form form) {
            // A maximized form has no side border, so the width is 0.
            if (form.WindowState == FormWindowState.Maximized)
                return 0;
            else
                return 4;
        }

        // 绘制外框
        public void Draw(Graphics GS, Form form) {
            int w, h;            // 窗体宽度和高度

            // 绘制背景
            BackStylt.Draw(GS, new Rectangle(0, 0, form.Width, form.Height));

            // Returning right after the background means a maximized form gets no border rings and
            // no corner touches.
            if (form.WindowState == FormWindowState.Maximized)
                return;

            w = form.Width;
            h = form.Height;

            // DrawRectangle covers width+1 pixels, so each ring steps in by 1 and shrinks by 2.
            // For w=100 the four rings span x 0..99, 1..98, 2..97 and 3..96.
            GS.DrawRectangle(FrameColor1.GetPen(),
                new Rectangle(0, 0, w - 1, h - 1));           // 1框线
            GS.DrawRectangle(FrameColor2.GetPen(),
                new Rectangle(1, 1, w - 3, h - 3));           //2框线
            GS.DrawRectangle(FrameColor3.GetPen(),
                new Rectangle(2, 2, w - 5, h - 5));           // 3框线
            GS.DrawRectangle(FrameColor4.GetPen(),
                new Rectangle(3, 3, w - 7, h - 7));           // 4框线

            // A vertical stroke from (2,1) to (2,2) in the outer color.
            GS.DrawLine(FrameColor1.GetPen(), 2, 1, 2, 2);                       // 左上角弧中间竖线

            // 画左上角圆弧线
            DrawShortLine(2, 1, FrameColor1, GS);
            // DrawShortLine runs one pixel down and right, so this covers (1,2) to (2,3).
            DrawShortLine(1, 2, FrameColor1, GS);
            DrawShortLine(2, 2, FrameColor2, GS);

            // 画右上角圆弧线
            DrawShortLine(w - 3, 1, FrameColor1, GS);
            DrawShortLine(w - 2, 2, FrameColor1, GS);
            DrawShortLine(w - 3, 2, FrameColor2, GS);

            // 画右下角圆弧线
            DrawShortLine(w - 2, h - 3, FrameColor1, GS);
            DrawShortLine(w - 3, h - 2, FrameColor1, GS);

            // 画左下角圆弧线
            DrawShortLine(1, h - 3, FrameColor1, GS);
            DrawShortLine(2, h - 2, FrameColor1, GS);
        }
        // 绘制窗体外框（带背景）
        public void Draw(Graphics GS, Bitmap bitmap, Form form) 
        {
            int w, h;            // 窗体宽度和高度

            // 绘制背景
            BackStylt.Draw(GS, new Rectangle(0, 0, form.Width, form.Height));

            if (form.WindowState == FormWindowState.Maximized)
                return;

            w = form.Width;   h = form.Height;

            GS.DrawRectangle(FrameColor1.GetPen(),
                new Rectangle(0, 0, w - 1, h - 1));           // 1框线
            GS.DrawRectangle(FrameColor2.GetPen(),
                new Rectangle(1, 1, w - 3, h - 3));           //2框线
            GS.DrawRectangle(FrameColor3.GetPen(),
                new Rectangle(2, 2, w - 5, h - 5));           // 3框线
            GS.DrawRectangle(FrameColor4.GetPen(),
                new Rectangle(3, 3, w - 7, h - 7));           // 4框线

            // Pixels are set at form coordinates. The bitmap must therefore be at least as large
            // as the form, or SetPixel throws ArgumentOutOfRangeException.
            bitmap.SetPixel(2, 1, FrameColor1.GetColor());         // 左上角顶点
            bitmap.SetPixel(1, 2, FrameColor1.GetColor());         // 左上角竖线
            bitmap.SetPixel(2, 2, FrameColor2.GetColor());         // 左上角底点

            bitmap.SetPixel(w - 3, 1, FrameColor1.GetColor());         // 右上角顶点
            bitmap.SetPixel(w - 2, 2, FrameColor1.GetColor());         // 右上角竖线
            bitmap.SetPixel(w - 3, 2, FrameColor2.GetColor());         // 右上角底点

            bitmap.SetPixel(w - 2, h - 3, FrameColor1.GetColor());     // 右下角竖线
            bitmap.SetPixel(w - 3, h - 2, FrameColor1.GetColor());     // 右下角底点

            bitmap.SetPixel(1, h - 3, FrameColor1.GetColor());     // 左下角竖线
            bitmap.SetPixel(2, h - 2, FrameColor1.GetColor());     // 左下角底点
        }
        // 绘制两相邻点之间的一小段连续曲线
        private void DrawShortLine(int x, int y, ARGB color, Graphics g) {
            // The segment goes from (x,y) to (x+1,y+1), a one-step diagonal.
            g.DrawLine(color.GetPen(), x, y, x + 1, y + 1);
        }
    }
}
