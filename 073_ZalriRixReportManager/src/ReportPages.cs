/*
 * Keeps ReportRows pages in insertion order; AddPage appends and overwrites Version, so after each
 * add Version holds that page's version.
 */
namespace ZalriRix.ReportManager
{
    using System.Collections.Generic;

    public class ReportPages
    {
        private List<ReportRows> _pages = new List<ReportRows>();

        public int Version { get; set; }

        public List<ReportRows> AllPages
        {
            get { return _pages; }
        }

        public ReportRows GetPage(int number)
        {
            // Zero-based; a number out of range throws ArgumentOutOfRangeException.
            return _pages[number];
        }

        public void AddPage(ReportRows rows, int version)
        {
            Version = version;
            _pages.Add(rows);
        }

        public void Clear()
        {
            _pages.Clear();
        }
    }
}
