/*
 * Renders a horizontal panel from left, centre and right images: the side images are drawn at
 * natural size and the centre image is stretched or tiled between them. The images load lazily
 * from the three path fields the first time GetHeight runs, guarded by CanCommend. Until they are
 * loaded, each Draw overload returns without drawing. The composed panel is cached in TempMapV and
 * rebuilt only when the requested size changes. One Draw overload also overlays a flash image,
 * masked to the panel's fully opaque pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    [Serializable]
    public class HighPanelStyle
    {
        //core1.0标题栏样式
        public string ImgLeftMap;
        public string ImgReghtMap;
        public string ImgCenMap;

        public ImgStylt ImgCenType; //中间着色 

        #region ====== 加速计算 ======

        /// <summary>
        /// Stored with X and Y forced to zero, so only a size change invalidates the cache; moving
        /// the tile from (10,5,200,30) to (50,5,200,30) reuses TempMapV.
        /// </summary>
        private Rectangle lastRect; //缓存上一次的矩形区域
        private Rectangle lastRectB; //缓存上一次的矩形区域
        /// <summary>
        /// drawP, mdc, shanMap and TempMapFdx are created, resized and disposed together in the
        /// flash Draw overload, keyed on TempMapV's size.
        /// </summary>
        private Bitmap drawP = null; //合成缓存图不需要序列化
        private Bitmap TempMapV = null; //总缓存图
        private Graphics mdc = null; //drawP的 G
        private Bitmap shanMap = null;

        private Graphics TempMapFdx = null; //shanMap g

        /// <summary>
        /// Set once the images are assigned, so later calls to the loading methods return at once.
        /// </summary>
        private bool CanCommend = false;
        #endregion

        //MapReleas
        private Bitmap MapReleasImgLe = null; //左边图缓存
        private Bitmap MapReleasImgRe = null; 
        private Bitmap MapReleasImgCe = null; //中间图根据类型 重复绘制位图Style
        private TextureBrush MapReleasImgCeStyle = null; //中间图画刷

        public HighPanelStyle()
        {
        }


        #region 标题栏主题需要调用的函数
        /// <summary>
        /// Narrowest width at which the centre strip is not negative; throws NullReferenceException
        /// if called before the side images are loaded.
        /// </summary>
        public int GetMinWidth()
        {
            return MapReleasImgLe.Width + MapReleasImgRe.Width;
        }
        public int GetRightWidth()
        {
            return MapReleasImgRe.Width;
        }
        public Bitmap GetBitMap()
        {
            return TempMapV;
        }
        /// <summary>
        /// Rebuilds TempMapV only when the size or the background source rectangle changes; a zero
        /// width or height yields a 1x1 bitmap, so TempMapV is still set afterwards.
        /// </summary>
        void CreatThemePanel(Rectangle Rect, Rectangle BackRect)
        {
            Rect.X = 0;
            Rect.Y = 0;
            if (Rect == lastRect && BackRect == lastRectB)
            {  
                return;
            }
            if (MapReleasImgLe == null || MapReleasImgCe == null || MapReleasImgRe == null)
                return;

            lastRect = Rect;
            lastRectB = BackRect;
            if (TempMapV != null)
                TempMapV.Dispose();

            if (Rect.Width == 0 || Rect.Height == 0)
            {
                TempMapV = new Bitmap(1, 1);
                return;
            }

            TempMapV = new Bitmap(Rect.Width, Rect.Height);
            Graphics dc = Graphics.FromImage(TempMapV);
            dc.Clear(Color.FromArgb(0, 0, 0, 0));

            dc.DrawImage(MapReleasImgLe, new Point(0, 0));
            // Example: left 8 px, right 12 px and width 100 give a centre 80 px wide at x=8, with
            // the right image drawn at x=88.
            int centerW = (Rect.Width - MapReleasImgLe.Width - MapReleasImgRe.Width);
            Rectangle c = new Rectangle(MapReleasImgLe.Width, 0, centerW, Rect.Height);
            if (ImgCenType == ImgStylt.Zoom)
            {
                dc.DrawImage(MapReleasImgCe, c); 
            } 
            else
            {    //填充画刷 
                // With Tile the brush repeats the centre image; with neither Zoom nor Tile the
                // brush is never created and the centre is left empty.
                if (MapReleasImgCeStyle != null)
                    dc.FillRectangle(MapReleasImgCeStyle, c);
            }   
            dc.DrawImage(MapReleasImgRe, new Point(c.X + c.Width, 0));
            dc.Dispose(); 
        }
         
        /// <summary>
        /// Same composition as the two-rectangle overload, but the cache is keyed on size alone and
        /// lastRectB is left unchanged.
        /// </summary>
        void CreatThemePanel(Rectangle rect)
        {
            rect.X = 0;
            rect.Y = 0;
            if (rect == lastRect )
                return;

            if (MapReleasImgLe != null)
            {
                if (MapReleasImgCe == null || MapReleasImgRe == null)
                    return;

                lastRect = rect;
                if (TempMapV != null)
                    TempMapV.Dispose(); 

                if (rect.Width == 0 || rect.Height == 0)
                    TempMapV = new Bitmap(1, 1);
                else
                {
                    TempMapV = new Bitmap(rect.Width, rect.Height);
                    Graphics dc = Graphics.FromImage(TempMapV);
                    dc.Clear(Color.FromArgb(0, 0, 0, 0));

                    dc.DrawImage(MapReleasImgLe, new Point(0, 0));
                    Rectangle c = new Rectangle(MapReleasImgLe.Width, 0, rect.Width - MapReleasImgLe.Width - GetRightWidth(), rect.Height);
                    if (ImgCenType == ImgStylt.Zoom)
                    { 
                        dc.DrawImage(MapReleasImgCe, c);                          
                    }
                    else
                    {//填充画刷
                        if (MapReleasImgCeStyle != null)
                        dc.FillRectangle(MapReleasImgCeStyle, c); 
                    }
                    dc.DrawImage(MapReleasImgRe, new Point(c.X + c.Width, 0)); 
                    dc.Dispose();  
                }
            }
        }

        

        /// <summary>
        /// The backRect part of backMap is drawn scaled into tileRect first, so the panel composite
        /// lies on top of it.
        /// </summary>
        public void Draw(Graphics GS, Rectangle tileRect, Bitmap backMap, Rectangle backRect)
        {
            if (MapReleasImgCe == null || MapReleasImgLe == null || MapReleasImgRe == null)
                return;
            CreatThemePanel(tileRect, backRect);
            if (backMap != null)
                GS.DrawImage(backMap, tileRect,
                    backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
            if (TempMapV != null)
            {
                GS.DrawImage(TempMapV, tileRect.X, tileRect.Y);
            }
        }
        public void Draw(Graphics GS, Rectangle tileRect)
        {
            if (MapReleasImgCe == null || MapReleasImgLe == null || MapReleasImgRe == null)
                return;
            CreatThemePanel(tileRect);
            if (TempMapV != null)
            {
                GS.DrawImage(TempMapV, tileRect.X, tileRect.Y);
            }
        }
        /// <summary>
        /// The flash image is centred horizontally on mp.x, read in panel-local pixels, and centred
        /// vertically on the panel.
        /// </summary>
        public void Draw(Graphics GS, Rectangle tileRect, Bitmap FlashBitMap, MousePoint mp)
        {
            if (MapReleasImgCe == null || MapReleasImgLe == null || MapReleasImgRe == null)
                return;
            CreatThemePanel(tileRect);

            // drawP and shanMap must match TempMapV's size for the pixel loop below; recreating
            // them only on a size change avoids new bitmaps on every call.
            if (drawP == null || drawP.Width != TempMapV.Width || drawP.Height != TempMapV.Height)
            {
                if (drawP != null)
                {
                    drawP.Dispose();
                    mdc.Dispose();
                    shanMap.Dispose();
                    TempMapFdx.Dispose();
                }

                drawP = new Bitmap(TempMapV.Width, TempMapV.Height);
                mdc = Graphics.FromImage(drawP);

                shanMap = new Bitmap(TempMapV.Width, TempMapV.Height);
                TempMapFdx = Graphics.FromImage(shanMap);
            }

            mdc.Clear(Color.FromArgb(0, 0, 0, 0));
            mdc.DrawImage(TempMapV, 0, 0);
            Color C1 = Color.FromArgb(0, 0, 0, 0);
            TempMapFdx.Clear(C1);
            TempMapFdx.DrawImage(FlashBitMap, (mp.x - FlashBitMap.Width / 2), TempMapV.Height / 2 - FlashBitMap.Height / 2);

            // Clears each flash pixel that lies over a panel pixel that is not fully opaque, so
            // the flash shows only on the panel's solid area; GetPixel and SetPixel run once per
            // pixel on every call.
            for (int i = 0; i < TempMapV.Width; i++)
            {
                for (int j = 0; j < TempMapV.Height; j++)
                {
                    Color compareColor = TempMapV.GetPixel(i, j);
                    if (compareColor.A != 255)
                        shanMap.SetPixel(i, j, C1);
                }
            }

            mdc.DrawImage(shanMap, 0, 0);
            GS.DrawImage(drawP, tileRect.X, tileRect.Y);
        }

        /// <summary>
        /// Calling this is what loads the images; until then every Draw overload draws nothing. It
        /// returns the centre image height, or 0 when that image is null.
        /// </summary>
        public virtual int GetHeight()
        {
            if (CanCommend == false)
            {

                CreatTitle();
            }
            if (MapReleasImgCe != null)
                return MapReleasImgCe.Height;
            return 0;
        }
        #endregion
        /// <summary>
        /// 加载默认风格
        /// </summary>
        void CreatTitle()
        {
            if (CanCommend)
                return;
            MapReleasImgLe = SX.openImg(ImgLeftMap);
            MapReleasImgRe = (Bitmap)SX.openImg(ImgReghtMap);
            MapReleasImgCe = SX.openImg(ImgCenMap);
            if (MapReleasImgCe != null)
            {
                // For Tile the brush repeats the whole centre image across the strip; for a type
                // other than Zoom or Tile the brush stays null.
                if (ImgCenType == ImgStylt.Zoom)
                    MapReleasImgCeStyle = new TextureBrush(MapReleasImgCe, WrapMode.Clamp
                             , new Rectangle(0, 0, MapReleasImgCe.Width, MapReleasImgCe.Height));
                if (ImgCenType == ImgStylt.Tile)
                    MapReleasImgCeStyle = new TextureBrush(MapReleasImgCe, WrapMode.Tile
                            , new Rectangle(0, 0, MapReleasImgCe.Width, MapReleasImgCe.Height));
            }

            CanCommend = true;
        }
        /// <summary>
        /// Takes the three bitmaps directly instead of loading them from paths, under the same
        /// one-time CanCommend guard and the same brush rules as CreatTitle.
        /// </summary>
        private void CreatHighPanelStyle(Bitmap left, Bitmap right, Bitmap center)
        {
            if (CanCommend)
                return;
            MapReleasImgLe = left;
            MapReleasImgRe = right;
            MapReleasImgCe = center;
            if (MapReleasImgCe != null)
            {
                if (ImgCenType == ImgStylt.Zoom)
                    MapReleasImgCeStyle = new TextureBrush(MapReleasImgCe, WrapMode.Clamp
                         , new Rectangle(0, 0, MapReleasImgCe.Width, MapReleasImgCe.Height));
                if (ImgCenType == ImgStylt.Tile)
                    MapReleasImgCeStyle = new TextureBrush(MapReleasImgCe, WrapMode.Tile
                            , new Rectangle(0, 0, MapReleasImgCe.Width, MapReleasImgCe.Height));
            }
            CanCommend = true;

        }
    }
}
