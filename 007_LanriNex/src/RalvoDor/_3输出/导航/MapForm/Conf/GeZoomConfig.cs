/*
 * Keeps a list of ZoomDat entries and answers layer-name queries against it: GetLays returns a new
 * list of their names in list order with duplicates kept, and isCur scans the list in order and
 * stops at the first match.
 */
using System.Windows.Forms;
using System.Collections.Generic;



namespace RalvoDor._3输出.导航.MapForm.Conf
{
    public class GeZoomConfig
    {
        //内部部图层
        public List<ZoomDat> lays = new List<ZoomDat>();

        public List<string> GetLays()
        {
            var result = new List<string>();
            foreach (var item in lays)
            {
                result.Add(item.layer);
            }

            return result;
        }

        //是否当前图层（外部）
        public bool isCur(string lay)
        {
            foreach (var item in lays)
            {
                if ((item.layer == lay))
                {
                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// Checks both names on each entry, so it is true when any entry matches either one; a null
        /// name matches an entry whose layer is null.
        /// </summary>
        public bool isCur(string lay, string lay2)
        {
            foreach (var item in lays)
            {
                if ((item.layer == lay))
                {
                    return true;
                }
                if ((item.layer == lay2))
                {
                    return true;
                }
            }

            return false;

        }

    }
}
