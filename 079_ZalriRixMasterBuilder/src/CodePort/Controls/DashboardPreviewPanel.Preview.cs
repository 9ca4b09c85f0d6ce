using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// The selection window keeps its tiles as IDashboardPreview: a tile answers with its panel
    /// type and is told whether the dashboard already holds such a panel.
    /// </summary>
    public partial class DashboardPreviewPanel : IDashboardPreview
    {
        eDashboardPanelType IDashboardPreview.DashboardPreviewPanelType
        {
            get { return PanelType; }
        }

        void IDashboardPreview.SetPanelExists(bool panelExists)
        {
            PanelExists = panelExists;
            Invalidate();
        }
    }
}
