/*
 * Declares TableMenuView, a SkyCon subclass with only an empty constructor.
 */
using RalvoDor;
using System.Windows.Forms;

namespace CoreUI
{
    public class TableMenuView : SkyCon
    {
        public TableMenuView()
        {

        }
    }
}
