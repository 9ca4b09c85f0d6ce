using System;
using System.Collections.Generic;
using System.Drawing;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.UIManagement
{
    /// <summary>
    /// A clickable area of a dashboard panel: where it is on the panel (panel coordinates), its place
    /// in the panel's tab order, and what a drill-down on it shows.
    /// </summary>
    public class DashboardPanelZone
    {
        public string ID { get; set; } = string.Empty;
        public int TabIndex { get; set; }
        public string PanelGUID { get; set; } = string.Empty;
        public eDashboardPanelType DashboardType { get; set; }
        public eDashboardDrillType DashboardDrillType { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Rectangle Bounds
        {
            get { return new Rectangle(Left, Top, Width, Height); }
        }
    }

    /// <summary>
    /// Keeps the drill zones of all dashboard panels, finds them by mouse position or tab order,
    /// draws the highlight of the zone under the mouse and starts a zone's drill-down.
    /// </summary>
    public class DashboardDrillZoneManager
    {
        private static DashboardDrillZoneManager defInstance = null;

        /// <summary>Raised to run a zone's drill-down; the dashboard opens what the zone's drill type shows.</summary>
        public event EventHandler<DashboardZoneEventArgs> ZoneDrillDown;

        public List<DashboardPanelZone> DashboardZones { get; set; } = new List<DashboardPanelZone>();

        public static DashboardDrillZoneManager DefInstance
        {
            get
            {
                if (defInstance == null)
                {
                    defInstance = new DashboardDrillZoneManager();
                }
                return defInstance;
            }
        }

        /// <summary>Removes every zone of the panel.</summary>
        public void RemoveDrillZones(string panelGUID)
        {
            DashboardZones.RemoveAll(z => z.PanelGUID == panelGUID);
        }

        /// <summary>The panel's zone that holds the point (panel coordinates), or null.</summary>
        public DashboardPanelZone GetMouseZone(string panelGUID, int x, int y)
        {
            foreach (DashboardPanelZone zone in DashboardZones)
            {
                if (zone.PanelGUID == panelGUID && zone.Bounds.Contains(x, y))
                {
                    return zone;
                }
            }
            return null;
        }

        /// <summary>The panel's zone with the tab index, or null.</summary>
        public DashboardPanelZone GetZoneByTabIndex(string panelGUID, int tabIndex)
        {
            foreach (DashboardPanelZone zone in DashboardZones)
            {
                if (zone.PanelGUID == panelGUID && zone.TabIndex == tabIndex)
                {
                    return zone;
                }
            }
            return null;
        }

        /// <summary>Draws the highlight frame of the zone.</summary>
        public void HighlightDashboardDrillZone(DashboardPanelZone zone, Graphics gfx)
        {
            if (zone == null || gfx == null || zone.Width <= 1 || zone.Height <= 1)
            {
                return;
            }
            Rectangle bounds = new Rectangle(zone.Left, zone.Top, zone.Width - 1, zone.Height - 1);
            using (Brush fill = new SolidBrush(Color.FromArgb(48, SystemColors.Highlight)))
            using (Pen frame = new Pen(SystemColors.Highlight))
            {
                gfx.FillRectangle(fill, bounds);
                gfx.DrawRectangle(frame, bounds);
            }
        }

        /// <summary>Runs the zone's drill-down through the ZoneDrillDown handlers.</summary>
        public void RunZoneDrillDown(DashboardPanelZone zone)
        {
            if (zone == null)
            {
                return;
            }
            EventHandler<DashboardZoneEventArgs> handler = ZoneDrillDown;
            if (handler != null)
            {
                handler(this, new DashboardZoneEventArgs(zone));
            }
        }
    }

    public class DashboardZoneEventArgs : EventArgs
    {
        public DashboardZoneEventArgs(DashboardPanelZone zone)
        {
            Zone = zone;
        }

        public DashboardPanelZone Zone { get; private set; }
    }
}
