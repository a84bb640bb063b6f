/*
 * Mutable point holding integer x and y coordinates in public fields.
 */
namespace CoreUI
{
    public class MousePoint
    {
        public int x;
        public int y;
    }
}
