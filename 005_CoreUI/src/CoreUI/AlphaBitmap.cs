/*
 * Keeps one reusable bitmap with its Graphics, recreating both only when the requested size
 * differs.
 */
using System.Drawing;

namespace CoreUI
{
	public class AlphaBitmap
	{
		public Bitmap img;
		public Graphics g;
		public void UpImg(int width,int height)
		{
			if (img == null || width != img.Width || height != img.Height)
			{
				if (img != null)
				{
					// The old pair is disposed before replacement.
					img.Dispose();
					g.Dispose();
				}

				img = new Bitmap(width, height);
				g = Graphics.FromImage(img);

			}

		}
	}
}
