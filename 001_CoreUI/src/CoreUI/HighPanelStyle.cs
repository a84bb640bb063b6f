/*
 * Draws a horizontally stretchable skin from three images: a left cap, a right cap, and a middle
 * piece that is either stretched or tiled to fill the space between them. The images come either
 * from paths loaded through SX.openImg or from bitmaps passed in, and are loaded once into private
 * fields guarded by isLoadImg. The Draw overloads compose the three parts into a cached bitmap the
 * size of the target rectangle. They rebuild it only when that size changes, then paint it at the
 * rectangle's position. One overload also lays a moving highlight image over the opaque pixels of
 * the skin.
 */
using System;
using System.Drawing;
namespace CoreUI
{
    /// <summary>
    /// 控件的皮肤，三部分，左右分别为边界的形状，中间可以为trizen
    /// </summary>
    [Serializable]
    public class HighPanelStyle
    {
        #region 成员
        /// <summary>
        /// Image paths for the left cap, right cap and middle piece; only LoadImg reads them, so
        /// changing them after the first load has no effect.
        /// </summary>
        public string ImgLeftMap;
        public string ImgReghtMap;
        public string ImgCenMap;
        public ImgStylt ImgCenType;
        /// <summary>
        /// Leaves every image unloaded, so the Draw methods paint nothing until LoadImg runs; in
        /// this class only GetHeight triggers that for an instance made this way.
        /// </summary>
        public HighPanelStyle()
        {
        }
        #endregion

        #region 构造
        public HighPanelStyle(string BackImgLeft, string BackImgReght, string BackImgCen,ImgStylt ImgCenType)
        {
            ImgLeftMap = BackImgLeft;
            ImgReghtMap = BackImgReght;
            ImgCenMap = BackImgCen;
            // ImgCenType is assigned before LoadImg because LoadImg picks the brush wrap mode from
            // it.
            this.ImgCenType = ImgCenType;
            LoadImg();
        }
        /// <summary>
        /// 直接使用已有的三张图片
        /// </summary>
        public HighPanelStyle(System.Drawing.Bitmap BackImgLeft, System.Drawing.Bitmap BackImgReght, System.Drawing.Bitmap BackImgCen, ImgStylt ImgCenType)
        {
            // The same order rule applies here, since the brush built in LoadImg depends on
            // ImgCenType; the bitmaps are stored as given rather than loaded from a path.
            this.ImgCenType = ImgCenType;
            LoadImg(BackImgLeft, BackImgReght, BackImgCen);
        }
        #endregion
        #region 不常用

        /// <summary>
        /// This is the sum of both cap widths; below this width the middle rectangle in DrawBitMap
        /// gets a negative width.
        /// </summary>
        public int GetMinWidth()
        {
            return ImgLeft.Width + ImgRight.Width;
        }
        public int GetRightWidth()
        {
            return ImgRight.Width;
        }
        #endregion
        #region  缓冲

        /// <summary>
        /// Cache keys for drawBitMap: the size last composed (with position zeroed) and, for the
        /// two-rectangle path, the background rectangle.
        /// </summary>
        private Rectangle drawTileRect;
        private Rectangle drawbackRect;
        /// <summary>
        /// Composed skin at the origin, disposed and replaced whenever the size changes; GetBitMap
        /// returns it directly and gives null before the first Draw.
        /// </summary>
        private Bitmap drawBitMap;
        public Bitmap GetBitMap()
        {
            return drawBitMap;
        }
        /// <summary>
        ///6   绘制 缓冲区
        /// </summary>
        private void DrawBitMap(Rectangle tileRect, Rectangle backRect)
        {
            // Position is zeroed so only width and height decide whether the cached bitmap is
            // reused; moving a same-sized rectangle does not recompose.
            tileRect.X = 0;
            tileRect.Y = 0;
            if ((drawbackRect == backRect) && (drawTileRect == tileRect))
            { }
            else
            {
                if (ImgLeft != null && ImgCen != null && ImgRight != null)
                {
                    if (drawBitMap != null)
                        drawBitMap.Dispose();
                    drawbackRect = backRect;
                    drawTileRect = tileRect;
                    // An empty size still yields a 1x1 bitmap, so drawBitMap stays non-null for
                    // callers.
                    if (tileRect.Width == 0 || tileRect.Height == 0)
                    {
                        drawBitMap = new Bitmap(1, 1);
                        return;
                    }
                    drawBitMap = new Bitmap(tileRect.Width, tileRect.Height);
                    Graphics G = Graphics.FromImage(drawBitMap);
                    // Clearing to fully transparent keeps pixels that the caps and middle do not
                    // cover see-through.
                    G.Clear(Color.FromArgb(0, 0, 0, 0));
                    G.DrawImage(ImgLeft, new Point(0, 0));
                    // The middle spans the gap between the caps; e.g. width 100 with caps of 10
                    // and 12 gives x 10 and width 78, and the right cap is then drawn at x 88.
                    Rectangle r = new Rectangle(ImgLeft.Width, 0, tileRect.Width - ImgLeft.Width - ImgRight.Width, tileRect.Height);
                    if (ImgCenType == ImgStylt.Zoom)
                    {
                        G.DrawImage(ImgCen, r);
                    }
                    else
                    {
                        // With neither Zoom nor Tile no brush is made and the middle stays empty.
                        if (ImgCenTB != null)
                            G.FillRectangle(ImgCenTB, r);
                    }
                    G.DrawImage(ImgRight, new Point(r.X + r.Width, 0));
                    G.Dispose();
                }
            }
        }
        /// <summary>
        /// Same composition as the two-rectangle version but keyed on size alone; it does not
        /// update drawbackRect, so both paths share drawTileRect as their cache state.
        /// </summary>
        private void DrawBitMap(Rectangle tileRect)
        {
            if (ImgLeft != null && ImgCen != null && ImgRight != null)
            {
                tileRect.X = 0;
                tileRect.Y = 0;
                if (tileRect == drawTileRect)
                    return;
                drawTileRect = tileRect;
                if (drawBitMap != null)
                    drawBitMap.Dispose();
                if (tileRect.Width == 0 || tileRect.Height == 0)
                {
                    drawBitMap = new Bitmap(1, 1);
                    return;
                }
                drawBitMap = new Bitmap(tileRect.Width, tileRect.Height);
                Graphics G = Graphics.FromImage(drawBitMap);
                G.Clear(Color.FromArgb(0, 0, 0, 0));
                G.DrawImage(ImgLeft, new Point(0, 0));
                Rectangle r = new Rectangle(ImgLeft.Width, 0, tileRect.Width - ImgLeft.Width - ImgRight.Width, tileRect.Height);
                if (ImgCenType == ImgStylt.Zoom)
                {
                    G.DrawImage(ImgCen, r);
                }
                else
                {
                    if (ImgCenTB != null)
                        G.FillRectangle(ImgCenTB, r);
                }
                G.DrawImage(ImgRight, new Point(r.X + r.Width, 0));
                G.Dispose();
            }
        }
        #endregion
        #region 绘制 部分

        public void Draw(Graphics GS, Rectangle tileRect, Bitmap backMap ,Rectangle backRect)
        {
            if (ImgLeft != null)
            {
                if (ImgCen != null)
                {
                    if (ImgRight != null)
                    {
                        DrawBitMap(tileRect, backRect);
                        // The chosen region of backMap is stretched into tileRect first, so the
                        // skin is painted on top of it.
                        if (backMap != null)
                            GS.DrawImage(backMap, tileRect, backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
                        if (drawBitMap != null)
                        {
                            GS.DrawImage(drawBitMap, new Point(tileRect.X, tileRect.Y));
                        }
                    }
                }
            }
        }
        public void Draw(Graphics GS, Rectangle tileRect)
        {
            if (ImgLeft != null)
            {
                if (ImgCen != null)
                {
                    if (ImgRight != null)
                    {
                        DrawBitMap(tileRect);
                        if (drawBitMap != null)
                        {
                            GS.DrawImage(drawBitMap, new Point(tileRect.X, tileRect.Y));
                        }
                    }
                }
            }
        }
        #endregion
        #region flash 成员
        /// <summary>
        /// Reusable buffers for the highlight overload: flashBit holds the skin plus highlight and
        /// flashOk the masked highlight, each kept with its own Graphics and recreated when the
        /// skin size changes.
        /// </summary>
        Bitmap flashBit;
        Graphics flashG;
        Bitmap flashOk;
        Graphics flashOKG;
        public void Draw(Graphics GS, Rectangle tileRect, Bitmap FlashBitMap, MousePoint mp)
        {
            if (ImgCen != null)
            {
                if (ImgLeft != null)
                {
                    if (ImgRight != null)
                    {
                        DrawBitMap(tileRect);
                        // The buffers are disposed and rebuilt only when their size no longer
                        // matches drawBitMap.
                        if (flashBit != null)
                            if (flashBit.Width != drawBitMap.Width || flashBit.Height != drawBitMap.Height)
                            {
                                flashBit.Dispose();
                                flashG.Dispose();
                                flashOk.Dispose();
                                flashOKG.Dispose();
                                flashBit = null;
                            }
                        if (flashBit == null)
                        {
                            flashBit = new Bitmap(drawBitMap.Width, drawBitMap.Height);
                            flashG = Graphics.FromImage(flashBit);
                            flashOk = new Bitmap(drawBitMap.Width, drawBitMap.Height);
                            flashOKG = Graphics.FromImage(flashOk);

                        }
                        flashG.Clear(Color.FromArgb(0, 0, 0, 0));
                        flashG.DrawImage(drawBitMap, 0, 0);

                        Color transparent = Color.FromArgb(0, 0, 0, 0);
                        flashOKG.Clear(transparent);
                        // The highlight is centred horizontally on mp.x and vertically on the
                        // skin; e.g. a 40-pixel-wide highlight at mp.x 100 starts at x 80.
                        flashOKG.DrawImage(FlashBitMap, mp.x - FlashBitMap.Width / 2, drawBitMap.Height / 2 - FlashBitMap.Height / 2);

                        // Clears highlight pixels wherever the skin is not fully opaque, so the
                        // highlight shows only inside the skin's solid shape; this checks every
                        // pixel, e.g. 2,000 GetPixel calls for a 100x20 skin on each draw.
                        for (int x = 0; x < drawBitMap.Width; x++)
                        {
                            for (int y = 0; y < drawBitMap.Height; y++)
                            {
                                if (drawBitMap.GetPixel(x, y).A != 255)
                                    flashOk.SetPixel(x, y, transparent);
                            }
                        }

                        // The masked highlight is laid over the copy of the skin, and the result
                        // is painted at the rectangle's position.
                        flashG.DrawImage(flashOk, 0, 0);
                        if (drawBitMap != null)
                            GS.DrawImage(flashBit, new Point(tileRect.X, tileRect.Y));

                    }
                }
            }
        }
        #endregion
        #region 绘图 杂项
        /// <summary>
        /// 返回加载图片之后的 实际的 Heidht 为零时证明加载是失败的
        /// </summary>
        public virtual int GetHeight()
        {
            // Loads on the first call; afterwards isLoadImg makes this a plain read of the middle
            // image's height.
            LoadImg();
            if (ImgCen != null)
            {
                return ImgCen.Height;
            }
            else
                return 0;
        }
        #endregion
        #region 创建
        private void LoadImg()
        {
            // Loading runs only once per instance; isLoadImg is set even if a path fails to load,
            // so a failure is not retried.
            if (isLoadImg)
            {
                return;
            }
            ImgLeft = SX.openImg(ImgLeftMap);
            ImgRight = SX.openImg(ImgReghtMap);
            ImgCen = SX.openImg(ImgCenMap);

            if (ImgCen != null)
            {
                // Zoom gets a clamped brush and Tile a repeating one, each covering the whole
                // middle image.
                if (ImgCenType == ImgStylt.Zoom)
                {
                    ImgCenTB = new TextureBrush(ImgCen, System.Drawing.Drawing2D.WrapMode.Clamp, new Rectangle(0, 0, ImgCen.Width, ImgCen.Height));
                }
                if (ImgCenType == ImgStylt.Tile)
                {
                    ImgCenTB = new TextureBrush(ImgCen, System.Drawing.Drawing2D.WrapMode.Tile, new Rectangle(0, 0, ImgCen.Width, ImgCen.Height));
                }
            }
            isLoadImg = true;
        }

        /// <summary>
        /// Takes the supplied bitmaps instead of paths; it shares the isLoadImg flag, so whichever
        /// load runs first wins.
        /// </summary>
        private void LoadImg(Bitmap ImgLeftMap, Bitmap ImgReghtMap, Bitmap ImgCenMap)
        {
            if (isLoadImg)
            {
                return;
            }
            ImgLeft = ImgLeftMap;
            ImgRight = ImgReghtMap;
            ImgCen = ImgCenMap;
            if (ImgCen != null)
            {
                if (ImgCenType == ImgStylt.Zoom)
                {
                    ImgCenTB = new TextureBrush(ImgCen, System.Drawing.Drawing2D.WrapMode.Clamp, new Rectangle(0, 0, ImgCen.Width, ImgCen.Height));
                }
                if (ImgCenType == ImgStylt.Tile)
                {
                    ImgCenTB = new TextureBrush(ImgCen, System.Drawing.Drawing2D.WrapMode.Tile, new Rectangle(0, 0, ImgCen.Width, ImgCen.Height));
                }
            }
            isLoadImg = true;
        }
        #endregion
        #region 图片加载需要

        private bool isLoadImg = false;
        private Bitmap ImgLeft;
        private Bitmap ImgRight;
        private Bitmap ImgCen;
        private TextureBrush ImgCenTB;
        #endregion
    }
}
