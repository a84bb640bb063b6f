/*
 * Paints a title band across the top of a form. It fills the background color, draws two edge
 * lines beneath it in caller-supplied colors, overlays the background image, and can then write
 * the form's title. The band height comes from GetTileHeight, which switches between the normal
 * and maximized heights by window state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoreUI {
    [Serializable] // 磁铁风格类
    public partial class TileStylt {
        // 砌块不可缩放（或缩小）尺寸
        public int TileHeight_;

        // 窗体最大化时砌块最大高度
        public int TileMaxHeight_;

        // 砌块背景风格
        public BackStylt TileBack;

        // 标题文字显示区域左上角在窗体显示区域内横向坐标
        public int TileTextX;
        // 标题文字显示区域左上角在窗体显示区域内纵向坐标
        public int TileTextY;
        // 标题字体风格
        public FontStylt TileFont;
        // 当前砌块可显示出的不可缩放（或缩小）高度，按窗体当前状态可动态改变
        public int GetTileHeight(Form form)
        { 
            // A maximized form uses TileMaxHeight_; any other state uses TileHeight_.
            if (form.WindowState == FormWindowState.Maximized) {
                return TileMaxHeight_;
            } else {
                return TileHeight_;
            }
        }
        // 构造函数

        public TileStylt()
        { 
            CreateInit();// 构造函数需要的初始化
        }
        public TileStylt(int TileHeight, int TileMaxHeight, BackStylt TileBack, int TileTextX, int TileTextY, FontStylt TileFont) 
        { 
            // CreateInit runs first, so the argument assignments that follow take precedence over
            // anything it sets.
            CreateInit(); // 构造函数需要的初始化
            TileHeight_ = TileHeight; 
            TileMaxHeight_ = TileMaxHeight; 
            this.TileBack = TileBack; 
            this.TileTextX = TileTextX; 
            this.TileTextY = TileTextY; 
            this.TileFont = TileFont; 
        } 
        // 绘制砌块（带背景）
        public void Draw(Graphics GS, Form form,
            ARGB FrameColor3, // 边框颜色3
            ARGB FrameColor4, // 边框颜色4 
            Boolean isDrawTileText)   

        {
            int A1;                     // 窗体顶端砌块高度
            int B1;                     // 窗体顶端砌块纵坐标
            int C1;                     // 窗体顶端砌块横坐标
            int D1;                     // 窗体顶端砌块上方偏移量
            Rectangle tileRect;         // 砌块显示区域
            int d;                      // 砌块下缘线纵坐标

            A1 = GetTileHeight(form);
            B1 = 2;
            C1 = 2;
            D1 = 0;              // 保持原状
            // When maximized, the band starts at (0,0), and D1=-2 adds 2 to its height.
            if (form.WindowState == FormWindowState.Maximized)
            {
                C1 = 0; B1 = 0; 
                D1 = -2;             // 上移2，超出边界
            }
            // Height is B1+A1-D1. With A1=30, a normal form gives 2+30=32 starting at y=2, and a
            // maximized form gives 0+30+2=32 starting at y=0. The width leaves a C1 margin on each
            // side.
            tileRect = new Rectangle(C1, B1, form.Width - C1 * 2, B1 + A1 + 0 - D1);
            TileBack.DrawBackColor(GS, tileRect); // 在窗体顶端绘制砌块背景颜色

            // The line lands on the first row below the band. For a normal form with A1=30 the
            // band covers rows 2..33 and d=34; for a maximized form it covers 0..31 and d=32.
            d = B1 + A1 + 2;      // 砌块下缘线纵坐标
            GS.DrawLine(FrameColor3.GetPen(),
                new Point(C1, d),
                new Point(form.Width - C1 * 2 + 1, d));     // 砌块下布边框线
            // The second edge line goes one row lower.
            d++;

            // For a normal form, the lower line starts one pixel further right.
            int i = 1;
            if (form.WindowState == FormWindowState.Maximized) {
                i = 0;
            }

            GS.DrawLine(FrameColor4.GetPen(),
                new Point(C1 + i, d),
                new Point(form.Width - C1 * 2, d));        // 砌块下布底缘线
            // The image is drawn after the color fill and the lines, over the same rectangle.
            TileBack.DrawBackImg(GS, tileRect);    // 在砌块上绘制背景图片
            // A non-short-circuit `&` is used, so both conditions are evaluated. Offset moves the
            // text rectangle 5 right and 3 down without changing its size.
            if ((form.Text != "") & isDrawTileText) {      // 如果窗体标题不为空，并且输出砌块标题指示值
                tileRect.Offset(5, 3);          // 右下偏移5,3
                Dr.DrawString(form.Text, TileFont.FFont, TileFont.FontColor, tileRect, GS, AliType.上或左, AliType.中, 0,
                    StringFormatFlags.NoWrap);
            }
        }
      
    }
}
