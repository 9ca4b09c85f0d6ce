/*
 * Carries one dashboard page's number, bitmap path, panel width and height, and X and Y location
 * as plain settable properties.
 */
namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    public class DashboardPageObject
    {
        public int pageNumber { get; set; }

        public string bmpPath { get; set; }

        public int panelWidth { get; set; }

        public int panelHeight { get; set; }

        public int locationX { get; set; }

        public int locationY { get; set; }
    }
}
