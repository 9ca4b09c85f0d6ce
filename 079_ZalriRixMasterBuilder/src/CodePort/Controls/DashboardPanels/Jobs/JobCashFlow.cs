/*
 * Shows up to six jobs with their cash collected, costs paid and net cash, and lets the user drill
 * into a job row. Populate reads this panel's saved default through DashboardPanelManager and
 * splits it into a type, criteria and caption. GetJobCashFlow builds the job query from those,
 * calls JobQuerying once per job row, and writes the formatted amounts into four label arrays
 * indexed 1 to 6. CreateZones then registers one drill zone per filled row with
 * DashboardDrillZoneManager under PanelGUID. Mouse movement, Tab and Shift+Tab set _currentZone,
 * painting highlights it, and a click or Return drills into it. LoadJobs must run before
 * CreateZones, because zones are built from the label text it writes.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Containers;
using ZalriRix.MasterBuilder.DataLoad;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MBDataAccess;
using ZalriRix.SmbGL;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.MasterBuilder.JobCosting;

#endregion

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs {
    public partial class JobCashFlow : DashboardPanel, IDashboard {
        /// <summary>
        /// Raised from HighlightZone with the manager's TabToken when DashboardPanelManager reports
        /// that the tab panel and the current panel differ.
        /// </summary>
        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

        /// <summary>
        /// CleanForPrinting saves ShowEdit here and ResetForPrinting restores it from here;
        /// ShowHelpState does the same for ShowHelp.
        /// </summary>
        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }

        /// <summary>
        /// The zone that is highlighted and that DrillDown acts on; null means no row is selected.
        /// </summary>
        private DashboardPanelZone _currentZone;
        /// <summary>
        /// The highest row index given a zone by CreateZones, used by SetToLastDrillZone; a later
        /// Populate that finds no jobs leaves the old value in place.
        /// </summary>
        private int _lastZoneTabIndex;
        private string _criteria = string.Empty;
        /// <summary>
        /// Padding in pixels drawn around each zone, scaled by the DPI factor; a factor of 1.5
        /// gives 6.
        /// </summary>
        private Int32 _buffer = (Int32)(4 * GlobalConstants.dpiFactor);
        private String _panelGUID = String.Empty;

        /// <summary>
        /// Seven slots so that rows can be addressed 1 to 6; slot 0 is never filled. The same index
        /// in all four arrays is the same screen row.
        /// </summary>
        public DashboardLabel[] lblJobName = new DashboardLabel[7];
        public DashboardLabel[] lblNetCash = new DashboardLabel[7];
        public DashboardLabel[] lblCostsPaid = new DashboardLabel[7];
        public DashboardLabel[] lblCashCollected = new DashboardLabel[7];

        /// <summary>
        /// InitializeComponent must run first, because the Initialize methods copy the label fields
        /// it creates into the arrays.
        /// </summary>
        public JobCashFlow() {
            InitializeComponent();
            InitializelblCashCollected();
            InitializelblCostsPaid();
            InitializelblNetCash();
            InitializelblJobName();
        }

        public eDashboardPanelType DashboardPanelType {
            get { return this.PanelType; }
        }

        #region IDashboard Members

        public string PanelGUID {
            get { return this._panelGUID; }
            // The setter writes the value to both BasePanelGUID and _panelGUID, so the base panel
            // and the zone lookups here use the same key.
            set { this.BasePanelGUID = value; this._panelGUID = value; }
        }

        public void MakeFirstSelection() {
            // Opens the defaults editor exactly as the Edit button does, so the user chooses the
            // jobs before anything is shown.
            JobCashFlow_PanelEditClicked(this);  
        }

        public void StopQuery() {
            
        }

        /// <summary>
        /// Order matters: LoadJobs fills the labels, CreateZones reads their text to place zones,
        /// and Invalidate repaints the panel.
        /// </summary>
        public void Populate(Connection connection) {
            this.LoadJobs(connection);
            this.CreateZones();
            this.JobCashFlowPanel.Invalidate();
        }

        public void SetToFirstDrillZone() {
            // Tab index 1 is the first job row; if there are no jobs the zone is null and
            // PositionCursorToZone does nothing.
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        public void SetToLastDrillZone() {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._lastZoneTabIndex);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        public void ReturnKeyPressed() {
            this.DrillDown();
        }

        public void CleanUp() {
            // Dropping the selection and repainting removes the highlight; the mouse-leave and
            // focus-leave handlers all come here.
            this._currentZone = null;
            this.Invalidate(true);
        }

        /// <summary>
        /// Hides the edit and help buttons for printing and keeps their states, so ResetForPrinting
        /// can put them back.
        /// </summary>
        public void CleanForPrinting() {
            this.ShowEditState = this.ShowEdit;
            this.ShowEdit = false;
            this.ShowHelpState = this.ShowHelp;
            this.ShowHelp = false;
            this.IsPrinting = true;
            this.Invalidate(true);
        }

        public void ResetForPrinting() {
            this.ShowEdit = this.ShowEditState;
            this.ShowHelp = this.ShowHelpState;
            this.IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Moves the selection one zone forward or back by tab index. While a zone exists it
        /// returns OK; stepping past either end clears the selection and asks the caller to move to
        /// the neighbouring panel. With zones 1 to 3 and zone 3 selected, Tab looks up index 4,
        /// gets null and returns NextPanel. Shift+Tab with nothing selected goes straight to
        /// PreviousPanel.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab) {
            eDashboardPanelTabResult returnType;
            if (isShiftTab) {
                if (this._currentZone == null) {
                    returnType = eDashboardPanelTabResult.PreviousPanel;
                } else {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex - 1);
                    if (this._currentZone != null) {
                        this.JobCashFlowPanel.Invalidate();
                        this.PositionCursorToZone();
                        returnType = eDashboardPanelTabResult.OK;
                    } else {
                        this.CleanUp();
                        returnType = eDashboardPanelTabResult.PreviousPanel;
                    }
                }
            } else {
                if (this._currentZone == null) {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);

                    if (this._currentZone != null) {
                        this.JobCashFlowPanel.Invalidate();
                        this.PositionCursorToZone();
                        returnType = eDashboardPanelTabResult.OK;
                    }
                    else {
                        this.CleanUp();
                        returnType = eDashboardPanelTabResult.NextPanel;
                    }
                }
                else {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex + 1);

                    if (this._currentZone != null)
                    {
                        this.JobCashFlowPanel.Invalidate();
                        this.PositionCursorToZone();
                        returnType = eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        this.CleanUp();
                        returnType = eDashboardPanelTabResult.NextPanel;
                    }
                }
            }
            return returnType;
        }

        public void ClearData() {
            this.ClearJobs();
        }

        #endregion

        private void CreateZones() {
            // Old zones for this panel are removed first, so repopulating does not leave duplicate
            // or stale zones.
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);

            for (int i = 1; i <= 6; i++) {
                // Only rows with a job name get a zone, so empty rows can be neither tabbed to nor
                // clicked.
                if (this.lblJobName[i].Text.Length > 0) {
                    this.AddZone(i);
                    this._lastZoneTabIndex = i;
                }
            }
        }

        private void AddZone(int zoneIndex) {
            DashboardPanelZone zone = new DashboardPanelZone();
            zone.TabIndex = zoneIndex;
            // The zone ID is the job name text run through Str_Num_Val; GetJobCashFlow writes that
            // text as the job number followed by " - " and the name.
            zone.ID = this.lblJobName[zoneIndex].Text.Str_Num_Val().ToString();
            zone.DashboardType = this.DashboardPanelType;
            zone.PanelGUID = this.PanelGUID;
            zone.DashboardDrillType = eDashboardDrillType.JobCashFlowToDate;
            // The zone spans from the job name label to the right edge of the net cash label,
            // padded by _buffer on each side. For row 1 with a buffer of 4: left 7-4=3, top
            // 40-4=36, width 329-7+93+8=423, height 13+8=21.
            zone.Left = this.lblJobName[zoneIndex].Left - this._buffer;
            zone.Top = this.lblJobName[zoneIndex].Top - this._buffer;
            zone.Width = this.lblNetCash[zoneIndex].Left - this.lblJobName[zoneIndex].Left + this.lblNetCash[zoneIndex].Width + (this._buffer * 2);
            zone.Height = this.lblNetCash[zoneIndex].Height + (this._buffer * 2);
            DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
        }

        /// <summary>
        /// With no zone the cursor goes back to default. Otherwise it shows the drill cursor, marks
        /// this panel as current and draws the highlight on the paint surface.
        /// </summary>
        private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx) {
            if (mouseZone == null)
            {
                this.Cursor = Cursors.Default;
            }
            else {
                this.Cursor = DrillCursor;
                DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
                if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch()) {
                    this.TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);
                }
                DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
            }
        }

        private void DrillDown() {
            if (this._currentZone != null) {
                // The cancel control is shown only for the length of the drill-down run.
                MyDashboard.DefInstance.ShowCancel();
                DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(this._currentZone);
                MyDashboard.DefInstance.HideCancel();
            }
        }

        private void PositionCursorToZone() {
            if (this._currentZone != null) {
                // The difference between the form's outer size and its client size adds the border
                // and title bar. Form, control, inner panel and zone offsets are then added to
                // turn the zone's panel coordinates into screen coordinates.
                int fHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
                int fWidth = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;
                Cursor.Position = new Point(this.ParentForm.Left + Left + fWidth + this.JobCashFlowPanel.Left + this._currentZone.Left, this.ParentForm.Top + this.Top + fHeight + this.JobCashFlowPanel.Top + this._currentZone.Top
                    );
            }
        }

        #region EventHandlers

        private void JobCashFlow_MouseLeave(object sender, EventArgs e) {
            this.CleanUp();
        }

        private void JobCashFlow_PanelEditClicked(object sender) {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
                // The default is read before and after the defaults form is shown; comparing the
                // two tells whether the user changed it.
                string currentDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = this.PanelGUID;
                DashboardGenericDefaults.DefInstance.DashboardPanelType = DashboardPanelType;
                FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);

                string resultDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                if (currentDefault != resultDefault) {
                    // A changed default clears the old rows before repopulating, because
                    // GetJobCashFlow writes only the rows it finds.
                    this.ClearJobs();
                    this.Populate(connection);
                } else {
                    //we clicked edit, looked at the default, pressed cancel... thus the default did not change... but we have no
                    //jobs... thus this message is what we communicate to the user...
                    if (resultDefault.Length == 0) {
                        this.lblNoJobsFound.Text = "No jobs selected";
                        this.lblNoJobsFound.BringToFront();
                        this.lblNoJobsFound.Visible = true;
                    }
                }
            }
        }

        private void JobCashFlow_TitleMouseDown(object sender, MouseEventArgs e) {
            this.OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
        }

        private void JobCashFlow_Leave(object sender, EventArgs e) {
            this.CleanUp();
        }

        private void JobCashFlowPanel_Paint(object sender, PaintEventArgs e) {
            // Each repaint starts from white, so the highlight from a previously selected zone
            // disappears.
            e.Graphics.Clear(Color.White);
            this.HighlightZone(this._currentZone, e.Graphics);
        }

        private void JobCashFlowPanel_MouseLeave(object sender, EventArgs e) {
            this.CleanUp();
        }

        private void JobCashFlowPanel_Leave(object sender, EventArgs e) {
            this.CleanUp();
        }

        private void JobCashFlowPanel_Click(object sender, EventArgs e) {
            this.DrillDown();
        }

        private void JobCashFlow_MouseMove(object sender, MouseEventArgs e) {
            // The handler is attached to JobCashFlowPanel, so e.X and e.Y are in that panel's
            // coordinates, the same ones AddZone uses.
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(this.PanelGUID, e.X, e.Y);
            this.JobCashFlowPanel.Invalidate();
        }

        private void JobCashFlow_PanelHelpClicked(object sender) {            
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition())) {
                helpManager.ShowHelp(2635);
            }
        }
        #endregion

        private void ClearJobs()
        {
            // Only the four text columns of rows 1 to 6 are reset; header visibility,
            // lblNoJobsFound and the net cash colours stay as they were.
            for (int index = 1; index < 7; index++)
            {
                this.lblJobName[index].Text = "";
                this.lblCashCollected[index].Text = "";
                this.lblCostsPaid[index].Text = "";
                this.lblNetCash[index].Text = "";
            }
        }

        private void LoadJobs(Connection connection)
        {
            Cursor.Current = Cursors.WaitCursor;

            eDashboardPanelDefaultType defaultType = eDashboardPanelDefaultType.Unknown;
            string defaultCriteria = string.Empty;
            string defaultName = string.Empty;
            // The default is a tab-separated string, read in order by successive Str_Nxt_Stx
            // calls: a numeric panel default type, the criteria, and a caption. An empty default
            // leaves the type Unknown and the criteria and caption empty.
            string currentDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
            if (currentDefault.Length > 0)
            {
                defaultType = (eDashboardPanelDefaultType)(int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref currentDefault, "\t"));
                defaultCriteria = MBString.Str_Nxt_Stx(ref currentDefault, "\t");
                defaultName = MBString.Str_Nxt_Stx(ref currentDefault, "\t");
            }

            this.GetJobCashFlow(connection, defaultType, defaultCriteria, defaultName);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Working arrays use slots 1 to 6, matching the label rows; slot 0 stays empty or zero.
        /// </summary>
        private void GetJobCashFlow(Connection connection, eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName)
        {
            string[] actualJob = new string[7];
            for (int jobCount = 0; jobCount < actualJob.Length; jobCount++)
            {
                actualJob[jobCount] = "";
            }
            decimal[] amPaid = new decimal[7];
            for (int jobCount = 0; jobCount < amPaid.Length; jobCount++)
            {
                amPaid[jobCount] = 0;
            }
            decimal[] invBal = new decimal[7];
            for (int jobCount = 0; jobCount < invBal.Length; jobCount++)
            {
                invBal[jobCount] = 0;
            }
            decimal[] netCash = new decimal[7];
            for (int jobCount = 0; jobCount < netCash.Length; jobCount++)
            {
                netCash[jobCount] = 0;
            }

        	// A saved caption takes priority. Otherwise a project manager default names the
        	// manager, and a my-jobs default shows "My Jobs".
        	if (defaultName.Length > 0)
            {
        	    this.lblNoJobsFound.Text = defaultName;
        	    this.lblNoJobsFound.Visible = true;
        	}
            else
            {
        	    this.lblNoJobsFound.Text = string.Empty;
        	    if ((defaultType == eDashboardPanelDefaultType.ListJobsForProjectManager) && defaultCriteria.Contains(Convert.ToString('¥')))
                {
        	    	// For a project manager default, the text before the '¥' separator is the
        	    	// employ recnum whose first and last names are looked up for the caption.
        	    	string temporary = defaultCriteria.Substring(0, defaultCriteria.IndexOf(Convert.ToString('¥')));
        	    	if (temporary.Trim().Length > 0)
                    {
                        string managerName = MiddleMan.GetField(connection, "employ", "fstnme,lstnme", temporary, "recnum");
                        string firstName = MBString.Str_Nxt_Stx(ref managerName, "\t");
                        string lastName = MBString.Str_Nxt_Stx(ref managerName, "\t");
		        		this.lblNoJobsFound.Text = "Jobs managed by " + firstName + " " + lastName;
		        		this.lblNoJobsFound.Visible = true;
		        	}
        	    }
                
        	    if (defaultType == eDashboardPanelDefaultType.ListMyJobs)
        	    {
        	    	this.lblNoJobsFound.Text = "My Jobs";
        	    	this.lblNoJobsFound.Visible = true;
        	    }
                
        	}

            string sqlCommand = string.Empty;
            string fields = "actrec.recnum,actrec.jobnme";
            // For the three list types, the text up to '¥' is discarded and the rest holds job
            // recnums. A comma list becomes an Or chain, so "12,15" gives "(actrec.recnum = 12 Or
            // actrec.recnum = 15)". A single value gives one equality. Either way, only jobs whose
            // jobsts.sysjob is between 3 and 5 are selected.
            if ((defaultType == eDashboardPanelDefaultType.ListJobsWithSpecificCriteria)
                || (defaultType == eDashboardPanelDefaultType.ListJobsForProjectManager)
                || (defaultType == eDashboardPanelDefaultType.ListMyJobs))
            {
                MBString.Str_Nxt_Stx(ref defaultCriteria, Convert.ToString('¥'));
                if (defaultCriteria.Contains(","))
                {
                    string orWord = "";
                    var tmpSqlCommands = "(";
                    while (defaultCriteria.Length > 0)
                    {
                        tmpSqlCommands += orWord + "actrec.recnum = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, ",")).ToString();
                        orWord = " Or ";
                    }
                    tmpSqlCommands += ")";
                    sqlCommand = "Select " + fields + " From actrec,jobsts" + ",actrec inner join jobsts on actrec.status = jobsts.recnum where jobsts.sysjob between 3 and 5"
                                 + " And "
                                 + tmpSqlCommands;
                    this._criteria = tmpSqlCommands;
                }
                else
                {
                    string jobCriteria = MBString.Str_Num_Val(defaultCriteria).ToString();
                	sqlCommand = "Select " + fields + " From actrec,jobsts" + ",actrec inner join jobsts on actrec.status = jobsts.recnum where jobsts.sysjob between 3 and 5"
                                 + " And actrec.recnum = "
                	             + jobCriteria;
                	this._criteria = "actrec.recnum = " + jobCriteria;
                }
            }

            string[] searchText = new string[3];
            RowData rs = connection.ReadData(sqlCommand);
            List<string> codeData = rs.GetFieldData();

            // jobProcessed is incremented before use, so rows fill from 1. A seventh row stops the
            // loop, which caps the panel at six jobs.
            int jobProcessed = 0;
            foreach (string s in codeData)
            {
                searchText = s.ConvertToStringArray();
                ++jobProcessed;
                if (jobProcessed > 6)
                {
                    break;
                }

                // Fields returned by ConvertToStringArray are read from index 1: recnum in 1 and
                // jobnme in 2.
                decimal jobNumber = searchText[1].Str_Num_Val();
                actualJob[jobProcessed] = jobNumber.ToString() + " - " + searchText[2];
                this.JobQuerying(connection, jobNumber, ref amPaid[jobProcessed], ref invBal[jobProcessed], ref netCash[jobProcessed]);
            }

            for (int jobCount = 1; jobCount < actualJob.Length; jobCount++)
            {
                if (actualJob[jobCount].Length > 0)
                {
                    this.lblJobName[jobCount].Text = actualJob[jobCount];
                    this.lblCashCollected[jobCount].Text = MBString.Str_Fmt_Cur(amPaid[jobCount]);
                    this.lblCostsPaid[jobCount].Text = MBString.Str_Fmt_Cur(invBal[jobCount]);
                    this.lblNetCash[jobCount].Text = MBString.Str_Fmt_Cur(netCash[jobCount]);
                    
                    // A negative net cash figure is shown in red. The colour is reset to black
                    // otherwise, because the labels are reused across populates.
                    if (netCash[jobCount] < 0)
                    {
                        this.lblNetCash[jobCount].ForeColor = Color.Red;
                    }
                    else
                    {
                        this.lblNetCash[jobCount].ForeColor = Color.Black;
                    }
                }
            }

            // Headers appear only when row 1 has a job; otherwise lblNoJobsFound is brought in
            // front of the empty rows with whatever caption was set above.
            if (this.lblJobName[1].Text != "")
            {
                this.lblCashCollectedHead.Visible = true;
                this.lblCostsPaidHead.Visible = true;
                this.lblNetCashHead.Visible = true;
            }
            else
            {
                this.lblNoJobsFound.BringToFront();
                this.lblNoJobsFound.Visible = true;
            }
        }

        /// <summary>
        /// cashCollected is added onto the value passed in, which starts at zero from
        /// GetJobCashFlow. costsAmount sums jobcst.cstamt where status is 1, and invoiceBalTotal
        /// sums acpinv.invbal. Costs paid is costs minus that payable balance, and net cash is
        /// collected minus costs paid. Example: costs 10,000, balance 2,500, collected 9,000 gives
        /// costs paid 7,500 and net cash 1,500.
        /// </summary>
        private void JobQuerying(Connection connection, decimal jobNumber, ref decimal cashCollected, ref decimal costsPaid, ref decimal netCash)
        {
            decimal costsAmount = 0;
            decimal invoiceBalTotal = 0;
            string sqlCommand = $@"Select cstamt From jobcst Where jobnum = {jobNumber.ToString()} And status = 1";
            string[] searchText = new string[2];
            RowData rs = connection.ReadData(sqlCommand);
            List<string> codeData = rs.GetFieldData();
            foreach (string s in codeData)
            {
                searchText = s.ConvertToStringArray();
                costsAmount += searchText[1].Str_Num_Val();
            }

            // In the Canadian edition, the share of gstamt plus hstamt that belongs to the paid or
            // outstanding part is removed from each invoice amount.
            if (ProductEdition.Canada == GateKeeper.GetProductEdition())
            {
                sqlCommand = $@"Select ttlpad,invamt,gstamt,hstamt,pstamt,status,invttl From acrinv Where jobnum = {jobNumber.ToString()} 
                               And status < 5";

                searchText = new string[8];
                rs = connection.ReadData(sqlCommand);
                codeData = rs.GetFieldData();
                foreach (string s in codeData)
                {
                    searchText = s.ConvertToStringArray();
                    // Field indices: 1 ttlpad, 3 gstamt, 4 hstamt, 7 invttl. With ttlpad 1,150,
                    // invttl 1,150 and gstamt plus hstamt 150, the tax share is 150, so 1,000 is
                    // collected. A zero invttl skips the tax share.
                    decimal tax = searchText[3].Str_Num_Val() + searchText[4].Str_Num_Val();
                    decimal taxPaidAmount = 0;
                    if (searchText[7].Str_Num_Val() != 0)
                    {
                        taxPaidAmount = tax * (searchText[1].Str_Num_Val() / searchText[7].Str_Num_Val());
                    }

                    decimal invoiceAmount = searchText[1].Str_Num_Val();
                    cashCollected += (invoiceAmount - taxPaidAmount);
                }

                sqlCommand = $@"Select invbal,invamt,gstamt,hstamt,pstamt,invttl From acpinv Where jobnum = {jobNumber.ToString()} 
                               And status < 5";

                searchText = new string[7];
                rs = connection.ReadData(sqlCommand);
                codeData = rs.GetFieldData();
                foreach (string s in codeData)
                {
                    searchText = s.ConvertToStringArray();
                    // Field indices: 1 invbal, 3 gstamt, 4 hstamt, 6 invttl. The tax share is
                    // prorated by invbal over invttl and is taken only when invttl is positive.
                    decimal tax = searchText[3].Str_Num_Val() + searchText[4].Str_Num_Val();
                    decimal taxPaidAmount = 0;
                    if (searchText[6].Str_Num_Val() > 0)
                    {
                        taxPaidAmount = tax * (searchText[1].Str_Num_Val() / searchText[6].Str_Num_Val());
                    }

                    decimal invoiceAmount = searchText[1].Str_Num_Val();
                    invoiceBalTotal += (invoiceAmount - taxPaidAmount);
                }
            }
            else
            {
                // Outside Canada, the ttlpad and invbal amounts are summed as they are, without
                // removing tax.
                sqlCommand = $@"Select ttlpad From acrinv Where jobnum = {jobNumber.ToString()} And status < 5";
                searchText = new string[2];
                rs = connection.ReadData(sqlCommand);
                codeData = rs.GetFieldData();
                foreach (string s in codeData)
                {
                    searchText = s.ConvertToStringArray();
                    cashCollected += searchText[1].Str_Num_Val();
                }

                sqlCommand = $@"Select invbal From acpinv Where jobnum = {jobNumber.ToString()} And status < 5";

                searchText = new string[2];
                rs = connection.ReadData(sqlCommand);
                codeData = rs.GetFieldData();
                foreach (string s in codeData)
                {
                    searchText = s.ConvertToStringArray();
                    invoiceBalTotal += searchText[1].Str_Num_Val();
                }
            }

            costsPaid = costsAmount - invoiceBalTotal;
            netCash = cashCollected - costsPaid;
        }
    }
}
