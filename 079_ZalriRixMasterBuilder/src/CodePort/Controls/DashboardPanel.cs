/*
 * Wraps a DashboardTitleBar in a panel that scales and sizes it, copies its own settings onto it,
 * and passes on its clicks. Each public property setter writes the value to the title bar first
 * and then keeps a copy, which the getter returns, so a getter shows only what was set through
 * this panel. Title bar events reach the private handlers below and are raised again as this
 * panel's own events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class DashboardPanel : UserControl
    {
        public DashboardPanel()
        {
            InitializeComponent();

            // Scales the designer sizes by dpiFactor, and the casts truncate: with 1.5 the
            // 27-pixel height becomes 40 and the left offset of 3 becomes 4.
            DashboardPanelTitleBar.Height = (int)(DashboardPanelTitleBar.Height * GlobalConstants.dpiFactor);
            DashboardPanelTitleBar.Left = (int)(DashboardPanelTitleBar.Location.X * GlobalConstants.dpiFactor);

            // The cursor is made from a temporary Bitmap copy of the hidden imageDrill picture,
            // and the using block disposes that copy once the Cursor has been built from its icon
            // handle.
            using (System.Drawing.Bitmap drillIcon = new Bitmap(imageDrill.Image))
                mDrillDownCursor = new Cursor(drillIcon.GetHicon());
        }

        private void DashboardPanel_Resize(object sender, EventArgs e)
        {
            // Gives the title bar the full panel width, while the Paint handler below sets it
            // narrower, so whichever of the two runs last decides the width.
            DashboardPanelTitleBar.Width = this.Width;
        }

        #region DashBoardPanel_Events

        protected void OnMouseDownPanelTitle(Object sender, PanelTitleMouseDownEventArgs e)
        {
            if (PanelTitleMouseDown != null)
                PanelTitleMouseDown(sender, e);
        }

        /// <summary>
        /// Passes the sender and mouse arguments on unchanged, and only when something is
        /// subscribed.
        /// </summary>
        private void DashboardPanelTitleBar_TitleMouseDown(object sender, MouseEventArgs e)
        {
            if (TitleMouseDown != null)
                TitleMouseDown(sender, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// These start empty while the designer sets the title bar's TitleText and OtherLinkText to
        /// null, so the two can differ until a setter runs.
        /// </summary>
        private string _TitleText = String.Empty;
        private string _OtherLinkText = String.Empty;
        private string _BasePanelGUID = String.Empty;

        public string TitleText
        {
            get { return _TitleText; }
            set
            {
                DashboardPanelTitleBar.TitleText = value;
                _TitleText = value;
            }
        }

        private bool _ShowEdit;
        public bool ShowEdit
        {
            get { return _ShowEdit; }
            set
            {
                DashboardPanelTitleBar.ShowEdit = value;
                _ShowEdit = value;
            }
        }
        private bool _ShowHelp;
        public bool ShowHelp
        {
            get { return _ShowHelp; }
            set
            {
                DashboardPanelTitleBar.ShowHelp = value;
                _ShowHelp = value;
            }
        }
        private bool _ShowOtherLink;
        public bool ShowOtherLink
        {
            get { return _ShowOtherLink; }
            set
            {
                DashboardPanelTitleBar.ShowOtherLink = value;
                _ShowOtherLink = value;
            }
        }
        public string OtherLinkText
        {
            get { return _OtherLinkText; }

            set
            {
                DashboardPanelTitleBar.OtherLinkText = value;
                _OtherLinkText = value;
            }
        }

        private bool _IsPrinting;
        public bool IsPrinting
        {
            get { return _IsPrinting; }

            set
            {
                DashboardPanelTitleBar.IsPrinting = value;
                _IsPrinting = value;
            }
        }

        private eDashboardPanelType _PanelType;
        public eDashboardPanelType PanelType
        {
            get { return _PanelType; }

            set
            {
                DashboardPanelTitleBar.PanelType = value;
                _PanelType = value;
            }
        }

        /// <summary>
        /// Write-only: the value goes to the title bar's PanelGUID and into _BasePanelGUID, which
        /// has no public getter.
        /// </summary>
        public String BasePanelGUID
        {
            set
            {
                DashboardPanelTitleBar.PanelGUID = value;
                _BasePanelGUID = value;
            }
        }

        private Cursor mDrillDownCursor;

        public Cursor DrillCursor { get { return mDrillDownCursor; } }

        #endregion

        #region DashboardPanelTitleBar_Events

        /// <summary>
        /// Each handler in this region passes one title bar click on to the panel event of the same
        /// kind, with the sender as received.
        /// </summary>
        private void DashboardPanelTitleBar_PanelCloseClicked(object sender)
        {
            PanelCloseClicked(sender);
        }

        private void DashboardPanelTitleBar_PanelEditClicked(object sender)
        {
            PanelEditClicked(sender);
        }

        private void DashboardPanelTitleBar_PanelHelpClicked(object sender)
        {
            if (PanelHelpClicked != null)
                PanelHelpClicked(sender);
        }

        private void DashboardPanelTitleBar_PanelOtherLinkClicked(object sender)
        {
            PanelOtherLinkClicked(sender);
        }

        private void DashboardPanelTitleBar_PanelCopyClicked(object sender)
        {
            if (PanelCopyClicked != null)
                PanelCopyClicked(sender);
        }
        #endregion

        #region Events

        public event DashboardPanelEditClickEventHandler PanelEditClicked;
        public event DashboardPanelOtherLinkClickEventHandler PanelOtherLinkClicked;
        public event DashboardPanelHelpClickEventHandler PanelHelpClicked;
        public event DashboardPanelTitleMouseDownEventHandler TitleMouseDown;
        public event DashboardPanelTitleBarMouseDownEventHandler PanelTitleMouseDown;
        public event DashboardPanelCloseClickEventHandler PanelCloseClicked;
        public event DashboardPanelCopyClickEventHandler PanelCopyClicked;
        #endregion

        private void DashboardPanel_Paint(object sender, PaintEventArgs e)
        {
            // Leaves equal margins on both sides: with a 434-pixel panel and Left of 4 the bar is
            // 426 wide and ends 4 pixels from the right edge.
            DashboardPanelTitleBar.Width = this.Width - DashboardPanelTitleBar.Left * 2;
        }
    }
}
