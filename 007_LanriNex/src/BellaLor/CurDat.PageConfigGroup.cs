/*
 * Wraps a list of PageConfig entries inside CurDat and, on construction, passes it to
 * CoreSYS.LinqExp.SortSky with a predicate that compares 总数.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace BellaLor
{
    public partial class CurDat
    {
        private class PageConfigGroup
        {
            public List<PageConfig> Pages;

            public PageConfigGroup(List<PageConfig> pages)
            {
                // The caller's list object is stored by reference, not copied, so any change made
                // through Pages is also seen by the caller.
                Pages = pages;
                // The predicate returns true when a's 总数 is smaller than b's.
                CoreSYS.LinqExp.SortSky<PageConfig>(Pages, new CoreSYS.LinqExp.SortPredicate<PageConfig>((a, b) => a.总数 < b.总数));
            }
        }
    }
}
