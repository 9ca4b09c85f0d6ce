/*
 * Orders page objects by their Left value, ascending, so sorting runs left to right.
 */
using System.Collections.Generic;

namespace ZalriRix.ReportManager
{
    public class PageObjectComparer : IComparer<PageObject>
    {
        public int Compare(PageObject po1, PageObject po2)
        {
            return po1.Left.CompareTo(po2.Left);
        }
    }
}
