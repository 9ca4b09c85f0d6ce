using System.Drawing;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// One panel of the dashboard layout: its type and reference, its column and place in that column,
    /// and its position and size (the unadjusted position is the one before the dashboard shifted it).
    /// </summary>
    public class DashboardPanelItem
    {
        public eDashboardPanelType DashboardPanelType { get; set; }
        public string DashboardDefaultReference { get; set; } = string.Empty;
        public int ColumnID { get; set; }
        public int LocationID { get; set; }
        public int LocationX { get; set; }
        public int LocationY { get; set; }
        public int LocationXUnadjusted { get; set; }
        public int LocationYUnadjusted { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Rectangle Rectangle { get; set; }
    }
}
