/*
 * Checks dashboard drill zones and drill-down calc formatting. Zones are rectangles keyed by panel
 * GUID and tab index. The manager finds a zone by point or by tab index within one panel, raises
 * ZoneDrillDown for a given zone, and removes every zone of one panel. The calc test passes a
 * bracketed SQL expression to CalcProcessing and expects the Controller to hold calc data for that
 * name afterwards.
 */
using Xunit;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.UIManagement;

namespace MainProgram.Tests
{
    public class DashboardDrillZoneTests
    {
        private static DashboardPanelZone Zone(string panel, int tabIndex, int left, int top)
        {
            // Every zone is 50 wide and 20 high, and its ID is the panel name followed by the tab
            // index, so p1's tab 2 gets the ID "p12".
            return new DashboardPanelZone { PanelGUID = panel, TabIndex = tabIndex, ID = panel + tabIndex, Left = left, Top = top, Width = 50, Height = 20 };
        }

        [Fact]
        public void Zones_Are_Found_Per_Panel_By_Point_And_Tab_Index_And_Removed_Per_Panel()
        {
            DashboardDrillZoneManager manager = new DashboardDrillZoneManager();
            manager.DashboardZones.Add(Zone("p1", 1, 0, 0));
            manager.DashboardZones.Add(Zone("p1", 2, 0, 30));
            manager.DashboardZones.Add(Zone("p2", 1, 0, 0));

            // p1's zones start at top 0 and top 30. The point (10, 35) falls in the second zone,
            // while y 25 lies in the gap between the two zones.
            Assert.Equal("p12", manager.GetMouseZone("p1", 10, 35).ID);
            Assert.Null(manager.GetMouseZone("p1", 10, 25));
            Assert.Equal("p21", manager.GetZoneByTabIndex("p2", 1).ID);
            Assert.Null(manager.GetZoneByTabIndex("p2", 2));

            DashboardPanelZone drilled = null;
            manager.ZoneDrillDown += (s, e) => drilled = e.Zone;
            manager.RunZoneDrillDown(manager.GetZoneByTabIndex("p1", 1));
            Assert.Equal("p11", drilled.ID);

            // Only p1's zones go; p2's zone at the same coordinates can still be hit.
            manager.RemoveDrillZones("p1");
            Assert.Null(manager.GetZoneByTabIndex("p1", 1));
            Assert.NotNull(manager.GetMouseZone("p2", 1, 1));
        }
    }

    public class DrillDownCalcTests
    {
        [Fact]
        public void A_Query_Calc_With_A_Product_Then_Another_Group_Gets_Its_Drill_Format()
        {
            Controller controller = new Controller(null);
            controller.Init(false);

            CalcProcessing.BuildGridFormattingForSQL("[Select (apmvi.amt * apmvi.qty) + (apmvi.disc) from apmvi]", "Calc1", controller, "");

            Assert.NotNull(controller.FindCalcFieldData("Calc1"));
        }
    }
}
