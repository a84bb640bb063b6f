/*
 * Describes a background as a colour, an image path and an image style, and paints it into
 * rectangles on a Graphics. Only the three-argument constructor calls LoadImg, so after the other
 * constructors backImg stays null and the draw methods paint colour alone. Draw layers, in order,
 * an optional slice of a backing picture, the colour fill, then the image scaled or filled through
 * the texture brush. DrawBackColor and DrawBackImg paint those layers separately, so a caller can
 * put its own drawing between them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace CoreUI
{
    [Serializable]
    public class BackStylt
    {
        /// <summary>
        /// Set only by LoadImg; while backImg is null, every draw method skips the image layer.
        /// </summary>
        private Bitmap backImg = null;
        private TextureBrush tb = null;
        public ARGB BackColor;
        public string BackImage = null;
        public ImgStylt ImgStylt;
        public BackStylt() { }
        public BackStylt(ARGB BackColor)
        {
            this.BackColor = BackColor;
            BackImage = "";
            ImgStylt = ImgStylt.Tile;
        }
        public BackStylt(ARGB BackColor, string BackImage, ImgStylt BackImageType)
        {
            this.BackColor = BackColor;
            this.BackImage = BackImage;
            this.ImgStylt = BackImageType;
            // Runs after the fields are assigned because LoadImg reads BackImage and ImgStylt.
            LoadImg();
        }
        private void LoadImg()
        {
            backImg = SX.openImg(BackImage);
            if (backImg != null)
            {
                // The source rectangle spans the whole bitmap; Zoom clamps at the edges while Tile
                // repeats the image across the filled area.
                if (ImgStylt == ImgStylt.Zoom)
                    tb = new TextureBrush(backImg, WrapMode.Clamp, new System.Drawing.Rectangle(0, 0, backImg.Width, backImg.Height));
                if (ImgStylt == ImgStylt.Tile)
                    tb = new TextureBrush(backImg, WrapMode.Tile, new System.Drawing.Rectangle(0, 0, backImg.Width, backImg.Height));
            }
        }
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect)
        {
            // A null backing map makes the other overload skip the slice step, so the empty
            // rectangle is never read.
            Draw(GS, tileRect, null, new System.Drawing.Rectangle());
        }
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect, Bitmap backMap, System.Drawing.Rectangle backRect)
        {
            if (backMap != null)
            {
                // The slice is only needed when the colour is not opaque; the fill at the next
                // step then blends over it, so with a = 128 the slice shows through about half.
                if (BackColor.a != 255)
                    GS.DrawImage(backMap, tileRect, backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
            }
            GS.FillRectangle(BackColor.GetBrush(), tileRect);
            if (backImg != null)
            {
                // Zoom draws the bitmap scaled to the rectangle, while the other styles fill with
                // the texture brush.
                if (ImgStylt == ImgStylt.Zoom)
                    GS.DrawImage(backImg, tileRect);
                else
                    GS.FillRectangle(tb, tileRect);
            }
        }
        public void Draw(Graphics GS, System.Drawing.Rectangle tileRect, System.Drawing.Rectangle tileRectImg, Bitmap backMap, System.Drawing.Rectangle backRect)
        {
            // Unlike the overload above, the slice is drawn unconditionally and into tileRectImg,
            // which may differ from tileRect, so backMap must be non-null.
            GS.DrawImage(backMap, tileRectImg, backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
            GS.FillRectangle(BackColor.GetBrush(), tileRect);
            if (backImg != null)
            {
                if (ImgStylt == ImgStylt.Zoom)
                    GS.DrawImage(backImg, tileRect);
                else
                    GS.FillRectangle(tb, tileRect);
            }
        }



        public void DrawBackColor(Graphics GS, System.Drawing.Rectangle tileRect, Bitmap backMap, System.Drawing.Rectangle backRect)
        {
            if (backMap != null)
            {
                // With a translucent colour the backRect slice of the backing picture is drawn
                // into tileRect instead of the colour fill.
                if (BackColor.a != 255)
                    GS.DrawImage(backMap, tileRect, backRect.X, backRect.Y, backRect.Width, backRect.Height, GraphicsUnit.Pixel);
                else
                    GS.FillRectangle(BackColor.GetBrush(), tileRect);
            }
            else
                GS.FillRectangle(BackColor.GetBrush(), tileRect);
        }
        /// <summary>
        /// backMap and backRect are not read here; only the image layer is painted.
        /// </summary>
        public void DrawBackImg(Graphics GS, System.Drawing.Rectangle tileRect, Bitmap backMap, System.Drawing.Rectangle backRect)
        {
            if (backImg != null)
            {
                if (ImgStylt == ImgStylt.Zoom)
                    GS.DrawImage(backImg, tileRect);
                else
                    GS.FillRectangle(tb, tileRect);
            }
        }
    }
}
