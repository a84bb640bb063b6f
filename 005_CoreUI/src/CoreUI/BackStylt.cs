/*
 * Paints a rectangle's background in layers: part of a backdrop bitmap, then a BackColor fill,
 * then the BackImage. The image is either stretched to the rectangle or painted through a texture
 * brush chosen by ImgStylt. MakeImgBrush loads the image on first use and caches it in img and
 * brush, which every Draw method shares. DrawBackColor and DrawBackImg each paint one of these
 * layers on its own.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    [Serializable]
    public class BackStylt
    {
        /// <summary>
        /// Once img is set it is never reloaded, so changing BackImage or ImgStylt after the first
        /// draw does not change what is painted.
        /// </summary>
        Bitmap img;
        TextureBrush brush;

        public ARGB BackColor;

        public string BackImage;

        public ImgStylt ImgStylt;

        public BackStylt(){ }

        private void MakeImgBrush() 
        {
            // Loads the image named by BackImage on the first draw that needs it; when loading
            // yields null, img stays null and every Draw overload stops after the colour fill.
            if (img != null || BackImage == null)
                return;
            img = SX.openImg(BackImage);
            if (img == null)
                return;
            // Clamp paints the image once without repeating it, while Tile repeats it across the
            // filled rectangle.
            if (ImgStylt == ImgStylt.Zoom)
                brush = new TextureBrush(img, WrapMode.Clamp, new Rectangle(0, 0, img.Width, img.Height));
            else if (ImgStylt == ImgStylt.Tile)
                brush = new TextureBrush(img, WrapMode.Tile, new Rectangle(0, 0, img.Width, img.Height));
        }
        public void Draw(Graphics GS, Rectangle tileRect) 
        {
            // A null backMap skips the backdrop copy, so only the colour and the image are
            // painted.
            Draw(GS, tileRect, null, new Rectangle());    
        }
        public void Draw(Graphics GS, Rectangle tileRect, Bitmap backMap, Rectangle backRect)
        {
            // The backdrop only shows if BackColor is not fully opaque; with alpha 255 the fill
            // would cover it anyway.
            if (backMap != null && BackColor.a != 255)
                GS.DrawImage(backMap, tileRect, backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
            GS.FillRectangle(BackColor.GetBrush(), tileRect);
            MakeImgBrush();
            if (img == null)
            {
                return;
            }
            if (ImgStylt == ImgStylt.None)
            {
                GS.DrawImage(img, tileRect);
            }
            else
            {
                GS.FillRectangle(brush, tileRect);
            }
        }
        public void Draw(Graphics GS, Rectangle tileRect, Rectangle tileRectImg, Bitmap backMap, Rectangle backRect) 
        {
            // Unlike the four-argument overload, this copies the backdrop whatever the alpha is,
            // and into tileRectImg rather than tileRect.
            GS.DrawImage(backMap, tileRectImg, backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
            GS.FillRectangle(BackColor.GetBrush(), tileRect);
            MakeImgBrush();
            if (img == null) {
                return;  
            }
            if (ImgStylt == ImgStylt.None) {
                GS.DrawImage(img, tileRect);
                return;
            }
            GS.FillRectangle(brush, tileRect);
        }
        public void DrawBackColor(Graphics GS, Rectangle tileRect, Bitmap backMap, Rectangle backRect)
        {
            // Only one layer is painted here: for example, alpha 128 with a backMap copies the
            // backdrop and skips the colour fill.
            if (backMap == null || BackColor.a == 255) {
                GS.FillRectangle(BackColor.GetBrush(), tileRect);
                return;
            }
            GS.DrawImage(backMap, tileRect, backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
        }
        public void DrawBackImg(Graphics GS, Rectangle tileRect, Bitmap backMap, Rectangle backRect)
        {
            MakeImgBrush();
            if (img == null)
            {
                return;
            }
            // Zoom and Tile both fill through the cached brush, and None stretches the image to
            // tileRect.
            if (ImgStylt != ImgStylt.None)
            {
                GS.FillRectangle(brush, tileRect);
                return;
            }
            else
            {
                GS.DrawImage(img, tileRect);
            }
        }
    }
}
