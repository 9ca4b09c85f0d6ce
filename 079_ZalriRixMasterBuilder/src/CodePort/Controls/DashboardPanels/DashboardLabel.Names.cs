using System.ComponentModel;

// Two panel designers name the dashboard label under these namespaces.
namespace ZalriRix.MasterBuilder.Common
{
    public class DashboardLabel : CodePort.Controls.DashboardPanels.DashboardLabel
    {
        public DashboardLabel(IContainer container) : base(container) { }
    }
}

namespace ZalriRix.MasterBuilder.UIControls
{
    public class DashboardLabel : CodePort.Controls.DashboardPanels.DashboardLabel
    {
        public DashboardLabel(IContainer container) : base(container) { }
    }
}
