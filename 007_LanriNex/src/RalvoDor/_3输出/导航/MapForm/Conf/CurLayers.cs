/*
 * Holds the names of the current layers and tells whether a given name is one of them. Names are
 * compared with exact, case-sensitive string equality.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing.Imaging;
using CoreUI;
using RalvoDor._3输出.导航.MapForm;
using System.Drawing.Drawing2D;
using RalvoDor;
using RalvoDor._3输出;
using RalvoDor._3输出.导航.MapForm.Conf;
namespace RalvoDor._3输出.导航.MapForm.Conf
{
    public class CurLayers
    {

        public List<string> curLayers;
        /// <summary>
        /// Returns false while the list is empty, which is its state right after construction. A
        /// null list throws.
        /// </summary>
        public bool isCur(string lay)
        {
            foreach (string name in curLayers)
            {
                if (name == lay)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True if either name appears. For a list of ["a"], isCur("x", "a") is true.
        /// </summary>
        public bool isCur(string lay, string lay2)
        {
            foreach (string name in curLayers)
            {
                if (name == lay)
                {
                    return true;
                }
                if (name == lay2)
                {
                    return true;
                }
            }
            return false;
        }
        public CurLayers()
        {
            curLayers = new List<string>();
        }
    }
}
