/*
 * Pairs a text with a cellFormat; drawing hands the text and the target rectangle to that format,
 * so format must be set before draw.
 */
using System.Drawing;

namespace CoreUI.TableDraw
{
    public class Cell
    {
        public string text;
        public cellFormat format;

        public Cell(string text, cellFormat format)
        {
            this.text = text;
            this.format = format;
        }
        public Cell()
        {
        }

        public void draw(Graphics g, Rectangle rect)
        {
            format.draw(g, text, rect);
        }
    }
}
