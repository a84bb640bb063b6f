/*
 * Keeps an off-screen bitmap and its drawing surface together. Both are rebuilt only when the
 * requested size changes, and the old pair is disposed first.
 */
namespace CoreUI
{
    using System.Drawing;

    public class AlphaBitmap
    {
        public Bitmap img;
        public Graphics g;//图形画板

        public void UpImg(int width, int height)
        {
            if (img != null)
            {
                if (width == img.Width && height == img.Height)
                    return;
                img.Dispose();
                g.Dispose();
            }

            img = new Bitmap(width, height);
            g = Graphics.FromImage(img);
        }
    }
}
