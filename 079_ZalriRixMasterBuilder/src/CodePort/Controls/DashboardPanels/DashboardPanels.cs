/*
 * Declares only a void delegate type whose single argument is the UIManagement.DashboardPanelItem
 * passed as the sender.
 */
using System.Windows.Forms;
using System.Data.Common;
using System.Data.OleDb;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.DrilldownManagement;
using Sage.ApplicationTelemetry;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
	public delegate void TabPanelCurrentPanelMisMatchEventHandler(ZalriRix.MasterBuilder.UIManagement.DashboardPanelItem sender);
}
