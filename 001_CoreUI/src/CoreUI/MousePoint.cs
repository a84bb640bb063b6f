/*
 * Holds a pair of integer coordinates that the constructor sets and callers can change.
 */
using System.Windows.Forms;
namespace CoreUI
{
    public class MousePoint
    {
        public int x;
        public int y;
        public MousePoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
