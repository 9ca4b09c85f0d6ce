/*
 * Shows a dashboard panel that lists up to six jobs, each with its budget, actual plus committed
 * cost, and remaining budget, all read from the database through SQL queries. Populate runs
 * LoadJobs, which splits the saved panel default into a type, criteria and title and passes them
 * to GetJobCommittedCosts. That method selects the matching jobs and calls JobQuerying once per
 * job to total budget lines, change orders, job costs, subcontract lines and open purchase order
 * lines. CreateZones then registers one drill zone per filled row with the shared
 * DashboardDrillZoneManager. Mouse moves, Tab, clicks and Enter all act through _currentZone to
 * highlight a row, move the cursor to it, or drill into it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs {
    /// <summary>
    /// Also implements IDashboard, so the dashboard host drives it through Populate, TabPressed,
    /// ReturnKeyPressed, CleanUp and the printing pair; the label arrays are read only at indexes 1
    /// through 6.
    /// </summary>
    public class JobCommittedCosts: DashboardPanel, IDashboard {
        //Dashboard-related
        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;
        /// <summary>
        /// Holds the ShowEdit value while printing, so that ResetForPrinting can restore it after
        /// CleanForPrinting has hidden the button.
        /// </summary>
        public bool ShowEditState {get; set;}
        /// <summary>
        /// Holds the ShowHelp value across a print, the same way ShowEditState holds ShowEdit.
        /// </summary>
        public bool ShowHelpState {get; set;}
        /// <summary>
        /// The drill zone that is highlighted, and that Enter or a click drills into; null means no
        /// row is selected.
        /// </summary>
        private DashboardPanelZone _currentZone = null;
        /// <summary>
        /// Tab index of the last zone CreateZones added, which is the row number of the last filled
        /// job row; SetToLastDrillZone uses it for Shift+Tab entry.
        /// </summary>
        private int _lastZoneTabIndex = 0;
        /// <summary>
        /// Receives the recnum filter text built in GetJobCommittedCosts, for example
        /// "actrec.recnum = 12".
        /// </summary>
        private string _criteria = string.Empty;
        /// <summary>
        /// Padding in pixels around each drill zone, scaled by the DPI factor; at a factor of 1 it
        /// is 4.
        /// </summary>
        private int _buffer = (int)(4 * GlobalConstants.dpiFactor);
        /// <summary>
        /// Mirrors BasePanelGUID; this value keys both the drill zones and the saved panel
        /// defaults.
        /// </summary>
        private string _panelGUID = string.Empty;
        /// <summary>
        /// Seven slots so rows can be addressed as 1 to 6; slot 0 stays null and must never be
        /// read.
        /// </summary>
        public DashboardLabel[] lblJobName = new DashboardLabel[7];
        /// <summary>
        /// Budget column labels for rows 1 to 6, filled by InitializelblBudget.
        /// </summary>
        public DashboardLabel[] lblBudget  = new DashboardLabel[7];
        /// <summary>
        /// Labels showing actual cost plus committed cost for each row.
        /// </summary>
        public DashboardLabel[] lblCommitted  = new DashboardLabel[7];
        /// <summary>
        /// Bold labels showing budget minus cost minus commitments for each row.
        /// </summary>
        public DashboardLabel[] lblRemainBudget  = new DashboardLabel[7];
        private System.ComponentModel.IContainer components;
        private DoubleBufferPanel JobCommittedCostPanel;
        private DashboardLabel _lblCommitted_3;
        private DashboardLabel _lblCommitted_2;
        private DashboardLabel _lblCommitted_1;
        private DashboardLabel _lblRemainBudget_1;
        public System.Windows.Forms.Label lblCommittedHead;
        public System.Windows.Forms.Label lblCostHead;
        public System.Windows.Forms.Label lblBudgetHead;
        private DashboardLabel _lblRemainBudget_3;
        private DashboardLabel _lblJobName_3;
        private DashboardLabel _lblJobName_2;
        private DashboardLabel _lblJobName_1;
        private DashboardLabel _lblBudget_3;
        private DashboardLabel _lblRemainBudget_2;
        private DashboardLabel _lblBudget_2;
        private DashboardLabel _lblBudget_1;
        public System.Windows.Forms.Label lblNoJobsFound;
        public System.Windows.Forms.Label lblBudgettRemainHead;
        public System.Windows.Forms.Label lblBudgettRemainHead2;
        private DashboardLabel _lblBudget_6;
        private DashboardLabel _lblBudget_5;
        private DashboardLabel _lblBudget_4;
        private DashboardLabel _lblJobName_6;
        private DashboardLabel _lblJobName_5;
        private DashboardLabel _lblJobName_4;
        private DashboardLabel _lblRemainBudget_6;
        private DashboardLabel _lblRemainBudget_5;
        private DashboardLabel _lblRemainBudget_4;
        private DashboardLabel _lblCommitted_6;
        private DashboardLabel _lblCommitted_5;
        private DashboardLabel _lblCommitted_4;
        //Dashboard-related

        public JobCommittedCosts() {
            //This method is required for the Windows Form Designer.
            InitializeComponent();
            //Add any initialization after the InitializeComponent() call
            InitializelblBudget();
            // These must run after InitializeComponent, because they copy the designer-created
            // labels into the arrays; before that the fields are null.
            InitializelblCommitted();
            InitializelblRemainingBudget();
            InitializelblJobName();
        }
        #region Dashboard
        //DASHBOARD-STUFF
        public eDashboardPanelType DashboardPanelType {
            // PanelType is set to JobCommittedCosts in InitializeComponent.
            get {return PanelType;}
        }
        public string PanelGUID {
            get {return _panelGUID;}
            // Sets the base panel's GUID as well, so the base class and this class use the same
            // key.
            set {BasePanelGUID = value; _panelGUID = value;}
        }
        /// <summary>
        /// Opens the defaults dialog immediately, so a newly added panel asks for its job selection
        /// first.
        /// </summary>
        public void MakeFirstSelection() {
            JobCommittedCosts_PanelEditClicked(this);  // get defaults and populate panel list
        }
        /// <summary>
        /// Left empty: queries run to completion inside Populate, so there is nothing to stop.
        /// </summary>
        public void StopQuery() {
        }
        /// <summary>
        /// The order matters: CreateZones reads the label text that LoadJobs writes, so zones built
        /// before loading would match the old rows.
        /// </summary>
        public void Populate(Connection connection) {
            LoadJobs(connection);
            CreateZones();
            JobCommittedCostPanel.Invalidate();
        }
        /// <summary>
        /// Tab index 1 is the first job row; if no rows are filled the zone is null and
        /// PositionCursorToZone does nothing.
        /// </summary>
        public void SetToFirstDrillZone() {
            _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
            Invalidate(true);
            PositionCursorToZone();
        }
        /// <summary>
        /// Used when the user enters the panel by Shift+Tab, so the selection starts at the bottom
        /// row.
        /// </summary>
        public void SetToLastDrillZone() {
            _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _lastZoneTabIndex);
            Invalidate(true);
            PositionCursorToZone();
        }
        /// <summary>
        /// Enter acts like a click and drills into the selected row.
        /// </summary>
        public void ReturnKeyPressed() {
            DrillDown();
        }
        /// <summary>
        /// Drops the selection and repaints, so the Paint handler draws no highlight.
        /// </summary>
        public void CleanUp() {
            _currentZone = null;
            Invalidate(true);
        }
        /// <summary>
        /// Must be paired with ResetForPrinting; calling this twice in a row would overwrite the
        /// saved states with false.
        /// </summary>
        public void CleanForPrinting() {
            ShowEditState = ShowEdit;
            ShowEdit = false;
            ShowHelpState = ShowHelp;
            ShowHelp = false;
            IsPrinting = true;
            Invalidate(true);
        }
        /// <summary>
        /// Restores the values CleanForPrinting saved.
        /// </summary>
        public void ResetForPrinting() {
            ShowEdit = ShowEditState;
            ShowHelp = ShowHelpState;
            IsPrinting = false;
            Invalidate(true);
        }
        /// <summary>
        /// Moves the selection one row per key press. Returns NextPanel or PreviousPanel when it
        /// runs past either end, so the host moves focus to the neighbouring panel.
        /// </summary>
        public eDashboardPanelTabResult TabPressed (Boolean isShiftTab) {
            if ( !isShiftTab ) {
                //TAB
                if ( _currentZone == null ) {
                    // With nothing selected, Tab enters at row 1; if there are no rows it hands
                    // focus straight on to the next panel.
                    _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
                    if ( _currentZone != null ) {
                        JobCommittedCostPanel.Invalidate();
                        PositionCursorToZone();
                        return eDashboardPanelTabResult.OK;
                    } else {
                        CleanUp();
                        return eDashboardPanelTabResult.NextPanel;
                    }
                } else {
                    // Rows are numbered 1 to 6 with no gaps, so TabIndex + 1 is the next row, or
                    // null past the last one.
                    _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex + 1);
                    if ( _currentZone != null ) {
                        JobCommittedCostPanel.Invalidate();
                        PositionCursorToZone();
                        return eDashboardPanelTabResult.OK;
                    } else {
                        CleanUp();
                        return eDashboardPanelTabResult.NextPanel;
                    }
                }
            } else {
                //SHIFT+TAB
                if ( _currentZone == null ) {
                    // Shift+Tab with nothing selected leaves this panel at once instead of
                    // entering at the bottom.
                    return eDashboardPanelTabResult.PreviousPanel;
                } else {
                    // Going back from row 1 asks for index 0, which has no zone, so the panel
                    // clears and returns PreviousPanel.
                    _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex - 1);
                    if ( _currentZone != null ) {
                        JobCommittedCostPanel.Invalidate();
                        PositionCursorToZone();
                        return eDashboardPanelTabResult.OK;
                    } else {
                        CleanUp();
                        return eDashboardPanelTabResult.PreviousPanel;
                    }
                }
            }
        }
        /// <summary>
        /// Clears only the row labels; headings and lblNoJobsFound keep their state.
        /// </summary>
        public void ClearData() {
            ClearJobs();
        }
        //DASHBOARD-STUFF
        //DASHBOARD-HELPERS
        private void CreateZones() {
            // Removes this panel's old zones first, so a repopulate does not leave duplicate zones
            // for the same rows.
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);
            for (int i = 1; i <= 6; i++) {
                // Only filled rows get a zone. Rows are filled from 1 upward, so the zones form an
                // unbroken tab sequence.
                if (lblJobName[i].Text.Length > 0) {
                    AddZone(i);
                    _lastZoneTabIndex = i;
                }
            }
        }
        /// <summary>
        /// The zone spans from the job-name label to the remaining-budget label, padded by _buffer
        /// on each side. With name at (6,42), remain at Left 330, Width 93, Height 13 and _buffer
        /// 4, the zone is Left 2, Top 38, Width 425, Height 21.
        /// </summary>
        private void AddZone(int zoneIndex) {
            DashboardPanelZone zone = new DashboardPanelZone();
            zone.TabIndex = zoneIndex;
            // The row text begins with the job number ("42 - Main St"), and the numeric value
            // parsed from it becomes the zone ID used by the drill-down.
            zone.ID = MBString.Str_Num_Val(lblJobName[zoneIndex].Text).ToString();
            zone.DashboardType = this.DashboardPanelType;
            zone.PanelGUID = this.PanelGUID;
            zone.DashboardDrillType = eDashboardDrillType.JobCommittedCosts;
            zone.Left = lblJobName[zoneIndex].Left - _buffer;
            zone.Top = lblJobName[zoneIndex].Top - _buffer;
            zone.Width = lblRemainBudget[zoneIndex].Left - lblJobName[zoneIndex].Left + lblRemainBudget[zoneIndex].Width + _buffer * 2;
            zone.Height = lblRemainBudget[zoneIndex].Top - lblJobName[zoneIndex].Top + lblRemainBudget[zoneIndex].Height + _buffer * 2;
            DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
        }
        /// <summary>
        /// Called from Paint. A highlighted zone also makes this the dashboard's current panel and,
        /// if that disagrees with the tab panel, raises TabPanelCurrentPanelMisMatchEvent with the
        /// manager's TabToken.
        /// </summary>
        private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx) {
            if (mouseZone == null) {
                this.Cursor = Cursors.Default;
            } else {
                this.Cursor = DrillCursor;
                DashboardPanelManager.DefInstance.SetCurrentPanel(PanelGUID, false);
                if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch()) {
                    TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);
                }
                DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
            }
        }
        /// <summary>
        /// Shows the cancel control only for the length of the drill-down call.
        /// </summary>
        private void DrillDown() {
            if ( _currentZone != null ) {
                MyDashboard.DefInstance.ShowCancel();
                DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
                MyDashboard.DefInstance.HideCancel();
            }
        }
        /// <summary>
        /// Converts the zone's panel-relative position to screen coordinates. The form origin, its
        /// width and height minus client size, the control offset, the panel offset and the zone
        /// offset are summed. Form at (100,50), border 16, caption 39, control (10,20), panel
        /// (3,26), zone (2,38) gives (131,173).
        /// </summary>
        private void PositionCursorToZone() {
            if ( _currentZone != null ) {
                int formCaptionHeight = ParentForm.Height - ParentForm.ClientRectangle.Height;
                int formBorderWidth = ParentForm.Width - ParentForm.ClientRectangle.Width;
                Cursor.Position = new Point(ParentForm.Left+ Left + formBorderWidth + JobCommittedCostPanel.Left + _currentZone.Left,
                    ParentForm.Top + Top + formCaptionHeight + JobCommittedCostPanel.Top + _currentZone.Top);
            }
        }
        //DASHBOARD-HELPERS
        //DASHBOARD-EVENTS
        private void JobCommittedCosts_MouseLeave(System.Object sender, System.EventArgs e) {
            // Leaving the control with the mouse drops the highlight.
            CleanUp();
        }
        /// <summary>
        /// Reads the saved default before and after showing the defaults form. The panel reloads
        /// only if the user changed it; an unchanged empty default shows "No jobs selected"
        /// instead.
        /// </summary>
        private void JobCommittedCosts_PanelEditClicked(object sender) {
            using ( Connection _cxn = DatabaseConnection.singleton.Database.CreateConnection() ) {
                string defaultCriteria = DashboardPanelManager.DefInstance.GetDashboardDefault(_cxn, PanelGUID);
                DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = PanelGUID;
                DashboardGenericDefaults.DefInstance.DashboardPanelType = this.DashboardPanelType;
                FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);
                string newCriteria = DashboardPanelManager.DefInstance.GetDashboardDefault(_cxn, PanelGUID);
                if (defaultCriteria != newCriteria) {
                    ClearJobs();
                    // Reuses this method's connection, which stays open until the using block
                    // ends.
                    Populate(_cxn);
                } else {
                    if (newCriteria.Length == 0) {
                        lblNoJobsFound.Text = "No jobs selected";
                        lblNoJobsFound.BringToFront();
                        lblNoJobsFound.Visible = true;
                    }
                }
            }
        }
        /// <summary>
        /// Passes title drags to the base class with this panel's GUID so the dashboard can
        /// identify which panel moved.
        /// </summary>
        private void JobCommittedCosts_TitleMouseDown(object sender, MouseEventArgs e) {
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
        }
        /// <summary>
        /// Clears to white before highlighting, so the previous zone's highlight does not stay on
        /// screen.
        /// </summary>
        private void JobCommittedCostsPanel_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e) {
            e.Graphics.Clear(Color.White);
            HighlightZone(_currentZone, e.Graphics);
        }
        /// <summary>
        /// Clears the selection when the pointer leaves the panel.
        /// </summary>
        private void JobCommittedCostsPanel_MouseLeave(System.Object sender, System.EventArgs e) {
            CleanUp();
        }
        /// <summary>
        /// Clears the selection when focus leaves the panel.
        /// </summary>
        private void JobCommittedCostsPanel_Leave(System.Object sender, System.EventArgs e) {
            CleanUp();
        }
        /// <summary>
        /// Drills into whatever zone the last MouseMove selected; clicks outside every zone leave
        /// _currentZone null and do nothing.
        /// </summary>
        private void JobCommittedCostsPanel_Click(System.Object sender, System.EventArgs e) {
            DrillDown();
        }
        private void JobCommittedCostsPanel_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
            // Looks up the zone under the pointer, or null, and repaints so HighlightZone shows
            // it.
            _currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(PanelGUID, e.X, e.Y);
            JobCommittedCostPanel.Invalidate();
        }
        /// <summary>
        /// Clears the selection when focus leaves the whole control.
        /// </summary>
        private void JobCommittedCosts_Leave(object sender, EventArgs e) {
            CleanUp();
        }
        /// <summary>
        /// Opens the help topic for this panel; the HelpManager is disposed as soon as the call
        /// returns.
        /// </summary>
        private void JobCommittedCosts_PanelHelpClicked(object sender) {
            using ( HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition() ) ) {
                helpManager.ShowHelp(2636);
            }
        }
        //DASHBOARD-EVENTS
        //DASHBOARD-LOADERS

        private void ClearJobs() {
            // Rows 1 to 6 only; slot 0 of each array is null.
            for (int index = 1; index <= 6; index++) {
                lblJobName[index].Text = "";
                lblBudget[index].Text = "";
                lblCommitted[index].Text = "";
                lblRemainBudget[index].Text = "";
            }
        }
        /// <summary>
        /// Shows a wait cursor around the database work; an exception in the queries would leave
        /// the wait cursor set.
        /// </summary>
        private void LoadJobs(Connection connection) {
            Cursor.Current = Cursors.WaitCursor;
            eDashboardPanelDefaultType defaultType = eDashboardPanelDefaultType.Unknown;
            string criteria = string.Empty;
            string resultName = string.Empty;
            // JOBS
            string defaultCriteria = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);
            // The default is a tab-separated string "type\tcriteria\ttitle". Each Str_Nxt_Stx call
            // takes the next piece off defaultCriteria, so these three lines must stay in this
            // order.
            if (defaultCriteria.Length > 0) {
                defaultType = (eDashboardPanelDefaultType) MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, "\t"));
                criteria = MBString.Str_Nxt_Stx(ref defaultCriteria, "\t");
                resultName = MBString.Str_Nxt_Stx(ref defaultCriteria, "\t");
            }
            GetJobCommittedCosts(connection, defaultType, criteria, resultName);
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Fills local arrays sized 7 and indexed 1 to 6, then copies them into the labels. It also
        /// sets the title label and _criteria, and leaves existing label text in any row that
        /// returns no job.
        /// </summary>
        private void GetJobCommittedCosts(Connection connection, eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName) {
            string[] jobName = new string[7];
            for (int i = 0; i < jobName.Length; ++i) {
                jobName[i] = "";
            }
            decimal[] budget = new decimal[7];
            for (int i = 0; i < budget.Length; ++i) {
                budget[i] = 0.0m;
            }
            decimal[] committed = new decimal[7];
            for (int i = 0; i < committed.Length; ++i) {
                committed[i] = 0.0m;
            }
            decimal[] committedPOs = new decimal[7];
            for (int i = 0; i < committedPOs.Length; ++i) {
                committedPOs[i] = 0.0m;
            }
            decimal[] budgetRemain = new decimal[7];
            for (int i = 0; i < budgetRemain.Length; ++i) {
                budgetRemain[i] = 0.0m;
            }
            // A saved title wins; otherwise a title is built from the default type, and only the
            // project-manager and my-jobs types get one.
            if (defaultName.Length > 0) {
                lblNoJobsFound.Text = defaultName;
                lblNoJobsFound.Visible = true;
            } else {
                lblNoJobsFound.Text = string.Empty;
                switch (defaultType) {
                    case eDashboardPanelDefaultType.ListJobsForProjectManager:
                        // The criteria before '¥' is an employee recnum whose first and last names
                        // are read from employ for the title; a blank or missing part gives no
                        // title.
                        if (defaultCriteria.Contains(Convert.ToString('¥'))) {
                            string employeeRecord = defaultCriteria.Substring(0, defaultCriteria.IndexOf(Convert.ToString('¥')));
                            if (employeeRecord.Trim().Length > 0) {
                                string tempEmployee = MiddleMan.GetField(connection, "employ", "fstnme,lstnme", employeeRecord, "recnum");
                                string FirstName = MBString.Str_Nxt_Stx(ref tempEmployee, "\t");
                                string LastName = MBString.Str_Nxt_Stx(ref tempEmployee, "\t");
                                lblNoJobsFound.Text = "Jobs managed by " + FirstName + " " + LastName;
                                lblNoJobsFound.Visible = true;
                            }
                        }
                        break;
                    case eDashboardPanelDefaultType.ListMyJobs:
                        lblNoJobsFound.Text = "My Jobs";
                        lblNoJobsFound.Visible = true;
                        break;
                }
            }
            string query = "";
            string select = "actrec.recnum,actrec.jobnme";
            switch (defaultType) {
                case eDashboardPanelDefaultType.ListJobsForProjectManager:
                case eDashboardPanelDefaultType.ListJobsForForeman:
                case eDashboardPanelDefaultType.ListMyJobs:
                    // Drops everything up to '¥', leaving the job recnum list; for example
                    // "12¥3,7" becomes "3,7".
                    MBString.Str_Nxt_Stx(ref defaultCriteria, Convert.ToString('¥'));

                    // A list becomes an Or group: "3,7" gives "(actrec.recnum = 3 Or actrec.recnum
                    // = 7)". The loop runs until the list is used up, and Temp adds " Or " before
                    // every term but the first.
                    if (defaultCriteria.Contains(",")) {
                        string Temp = "";
                        string Criteria = "(";
                        while (defaultCriteria.Length > 0) {
                            Criteria += Temp + "actrec.recnum = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, ","));
                            Temp = " Or ";
                        }
                        Criteria += ")";
                        query = "Select " + select + " "
                            + "From actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum "
                            + "where jobsts.sysjob between 3 and 5 And " + Criteria;
                        _criteria =  Criteria;
                    } else {
                        query = "Select " + select + " "
                            + "From actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum "
                            + "where jobsts.sysjob between 3 and 5 And actrec.recnum = " + MBString.Str_Num_Val(defaultCriteria);
                        _criteria =  "actrec.recnum = " + MBString.Str_Num_Val(defaultCriteria);
                    }

                    // For any default type not listed here, query stays an empty string.
                    break;
            }

            // execute query
            string[] job = new string[3];
            //execute the query and get the result
            RowData rd = MiddleMan_Extensions.ReadData(connection, query);
            //extract the result into an array
            System.Collections.Generic.List<string> jobList = rd.GetFieldData();
            // Result fields are read from index 1, so job[1] is recnum and job[2] is jobnme, and
            // jobCount doubles as the row number.
            int jobCount = 0;
            foreach (string var in jobList) {
                job = MBString.ConvertToStringArray(var);
                ++jobCount;
                // Stops at the seventh job before it is stored, so only rows 1 to 6 are ever
                // written.
                if (jobCount > 6) {
                    break;
                }
                decimal jobNumber;
                jobNumber = MBString.Str_Num_Val(job[1]);
                // Formats the row as "number - name", for example "42 - Main St".
                jobName[jobCount] = jobNumber.ToString() + " - " + job[2];
                // The fourth and fifth arguments bind to JobQuerying's costToDate and committed,
                // so the committed array gets cost to date and committedPOs gets total
                // commitments.
                JobQuerying(connection, jobNumber, ref budget[jobCount], ref committed[jobCount], ref committedPOs[jobCount], ref budgetRemain[jobCount]);
            }
            // load controls with values
            for (int index = 1; index < jobName.Length; ++index) {
                if (jobName[index].Length > 0) {
                    lblJobName[index].Text = jobName[index];
                    lblBudget[index].Text = MBString.Str_Fmt_Cur(budget[index]);
                    // Shows cost to date plus total commitments, for example 300 + 450 = 750,
                    // matching the "Actual Cost + Committed Cost" heading.
                    lblCommitted[index].Text = MBString.Str_Fmt_Cur(committed[index] + committedPOs[index]);
                    lblRemainBudget[index].Text = MBString.Str_Fmt_Cur(budgetRemain[index]);
                }
            }
            // Headings show only when row 1 is filled; otherwise lblNoJobsFound is brought to the
            // front with whatever text it holds.
            if (lblJobName[1].Text != "") {
                lblCommittedHead.Visible = true;
                lblBudgetHead.Visible = true;
                lblCostHead.Visible = true;
                lblCommittedHead.Visible = true;
                lblBudgettRemainHead.Visible = true;
                lblBudgettRemainHead2.Visible = true;
            } else {
                lblNoJobsFound.BringToFront();
                lblNoJobsFound.Visible = true;
            }
        }
        /// <summary>
        /// Adds to budget and costToDate, so callers must pass zero. On return, committed holds
        /// subcontract and change-order commitments net of invoiced costs plus open purchase order
        /// value, and budgetRemain holds budget minus cost minus committed.
        /// </summary>
        private void JobQuerying(Connection connection, decimal jobNumber, ref decimal budget, ref decimal costToDate, ref decimal committed, ref decimal budgetRemain) {
            string query = string.Empty;
            decimal changeOrderBudget = 0;
            decimal committedCost = 0;
            decimal committedPOs = 0;
            // The job's budget is the sum of ttlbdg over every bdglin row with this recnum.
            query = "SELECT ttlbdg FROM bdglin WHERE recnum = " + jobNumber;
            string[] job = new string[2];
            RowData rd = MiddleMan_Extensions.ReadData(connection, query);
            System.Collections.Generic.List<string> jobList = rd.GetFieldData();
            foreach (string var in jobList) {
                job = MBString.ConvertToStringArray(var);
                budget = budget + MBString.Str_Num_Val(job[1]);
            }

            //SBCs
            string columns = "prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,sbcgln.vndnum,sbcgln.linref";
            // Change order lines for the job whose header status is below 5; fields are status,
            // budget price, cost code, vndctc, vendor and line ref at indexes 1 to 6.
            query = "Select " + columns + " "
                + "from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum "
                + "Where prmchg.jobnum = " + jobNumber.ToString() + " " + "And prmchg.status < 5";
            job = new string[7];
            rd = MiddleMan_Extensions.ReadData(connection, query);
            jobList = rd.GetFieldData();
            foreach (string var in jobList) {
                job = MBString.ConvertToStringArray(var);
                // Lines with status 2 add nothing to the budget or to commitments.
                if (MBString.Str_Num_Val(job[1]) != 2) {
                    decimal costCode;
                    costCode = MBString.Str_Num_Val(job[3]);
                    // Only lines with a positive cost code that exists in cstcde are counted, and
                    // their price raises the change order budget.
                    if (costCode > 0 && MiddleMan.RecordExists(connection, "cstcde", costCode.ToString(), "recnum")) {
                        changeOrderBudget = changeOrderBudget + MBString.Str_Num_Val(job[2]);
                        // A line with a non-empty vndctc also counts its price as committed cost.
                        if (job[4].Trim().Length > 0) {
                            committedCost = committedCost + MBString.Str_Num_Val(job[2]);

                            //PST taxes
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Construction && job[6].Length > 0) {
                                string taxType = MiddleMan.GetField(connection, "sbcnln", "gstsbj,pstsbj", job[6], "linref");
                                bool GST = MBString.Str_Nxt_Stx(ref taxType, "\t").ToUpper() == "Y";
                                bool PST = MBString.Str_Nxt_Stx(ref taxType, "\t").ToUpper() == "Y";
                                if (PST) {
                                    decimal dTax = ZalriRix.Reporting.ProjectManagementReports.GetPST(connection, MBString.Str_Num_Val(job[5]), MBString.Str_Num_Val(job[2]), GST, PST);
                                    committedCost = committedCost + dTax;
                                }
                            }
                        }
                    }
                }
            }
            // Change orders are added after all lines are summed, so the budget becomes base
            // budget plus change order budget.
            budget = budget + changeOrderBudget;

            //Job Costs
            query = "SELECT cstamt,lgrrec FROM jobcst WHERE jobnum = " + jobNumber + " AND status = 1";
            columns = "cstamt,lgrrec";

            job = new string[3];
            RowData jobcostsquery = MiddleMan_Extensions.ReadData(connection, query);
            System.Collections.Generic.List<string> jobcostsresult = jobcostsquery.GetFieldData();
            foreach (string var in jobcostsresult) {
                job = MBString.ConvertToStringArray(var);
                costToDate = costToDate + MBString.Str_Num_Val(job[1]);

                // When the cost's ledger record has an acpinv row with a non-empty ctcnum, the
                // amount is taken back out of committed cost, so it is not counted in both cost to
                // date and commitments.
                if (MBString.Str_Num_Val(job[2]) > 0) {
                    String invoiceRecNumber = MiddleMan.GetField(connection, "acpinv", "ctcnum", job[2], "lgrrec");
                    if (invoiceRecNumber.Length > 0) {
                        committedCost = committedCost - MBString.Str_Num_Val(job[1]);
                    }
                }
            }
            //Subcontracts
            columns = "sbcnln.cstcde,sbcnln.amount,sbcnln.gstsbj,sbcnln.pstsbj,subcon.vndnum";
            // Subcontract lines for the job whose header status is not 2; fields are cost code,
            // amount, GST flag, PST flag and vendor at indexes 1 to 5.
            query = "Select " + columns + " "
                + "from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum "
                + "Where subcon.jobnum = " + jobNumber.ToString() + " " + "And subcon.status <> 2";

            job = new string[6];
            RowData rd_subcon = MiddleMan_Extensions.ReadData(connection, query);
            System.Collections.Generic.List<string> jr_subcon = rd_subcon.GetFieldData();
            foreach (string var in jr_subcon) {
                job = MBString.ConvertToStringArray(var);
                decimal costCode = MBString.Str_Num_Val(job[1]);
                // Unlike the change order loop, there is no positive check on the cost code here,
                // only the existence check in cstcde.
                if (MiddleMan.RecordExists(connection, "cstcde", costCode.ToString(), "recnum")) {
                    committedCost = committedCost + MBString.Str_Num_Val(job[2]);
                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Construction) {
                        bool GST = job[3].ToUpper() == "Y";
                        bool PST = job[4].ToUpper() == "Y";
                        if (PST) {
                            decimal dTax = ZalriRix.Reporting.ProjectManagementReports.GetPST(connection, MBString.Str_Num_Val(job[5]), MBString.Str_Num_Val(job[2]), GST, PST);
                            committedCost = committedCost + dTax;
                        }
                    }
                }
            }
            // Purchase order lines for the job with header status below 5; indexes 1 to 10 follow
            // this column order.
            columns = "pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum";
            //POs
            query = "Select " + columns + " "
                + "from pcorln,pchord,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum "
                + "Where pchord.jobnum = " + jobNumber.ToString() + " " + "And pchord.status < 5";
            job = new string[11];
            RowData rd_pcorln = MiddleMan_Extensions.ReadData(connection, query);
            System.Collections.Generic.List<string> jr_pcorln = rd_pcorln.GetFieldData();
            decimal dRemain = 0;
            foreach (string var in jr_pcorln) {
                job = MBString.ConvertToStringArray(var);
                decimal costCode = MBString.Str_Num_Val(job[1]);
                if (MiddleMan.RecordExists(connection, "cstcde", costCode.ToString(), "recnum")) {
                    // Open quantity is the second field minus the third and fourth, and only a
                    // positive result counts. With 10, 4 and 1 the result is 5; at a price of 20
                    // it adds 100.
                    dRemain = MBString.Str_Num_Val(job[2]) - MBString.Str_Num_Val(job[3]) - MBString.Str_Num_Val(job[4]);
                    if (dRemain > 0) {
                        committedPOs = committedPOs + (dRemain * MBString.Str_Num_Val(job[5]));
                        if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Construction) {
                            bool GST = job[8].ToUpper() == "Y";
                            bool PST = job[9].ToUpper() == "Y";
                            if (PST) {
                                // PST is worked out on the open value only, not on the full line.
                                decimal dTax = ZalriRix.Reporting.ProjectManagementReports.GetPST(connection, MBString.Str_Num_Val(job[10]), (dRemain * MBString.Str_Num_Val(job[5])), GST, PST);
                                committedPOs = committedPOs + dTax;
                            }
                        }
                    }
                }
            }
            // For example, budget 1000, cost to date 300 and committed 450 give a remaining budget
            // of 250; it can be negative when a job overruns.
            committed = committedCost + committedPOs;
            budgetRemain = budget - costToDate - committed;


        }
        //DASHBOARD-LOADERS
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing) {
            // Disposes the designer container, which owns the panel and every DashboardLabel built
            // with it.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.JobCommittedCostPanel = new DoubleBufferPanel(this.components);
            this._lblRemainBudget_6 = new DashboardLabel(this.components);
            this._lblRemainBudget_5 = new DashboardLabel(this.components);
            this._lblRemainBudget_4 = new DashboardLabel(this.components);
            this._lblCommitted_6 = new DashboardLabel(this.components);
            this._lblCommitted_5 = new DashboardLabel(this.components);
            this._lblCommitted_4 = new DashboardLabel(this.components);
            this._lblBudget_6 = new DashboardLabel(this.components);
            this._lblBudget_5 = new DashboardLabel(this.components);
            this._lblBudget_4 = new DashboardLabel(this.components);
            this._lblJobName_6 = new DashboardLabel(this.components);
            this._lblJobName_5 = new DashboardLabel(this.components);
            this._lblJobName_4 = new DashboardLabel(this.components);
            this.lblBudgettRemainHead2 = new System.Windows.Forms.Label();
            this.lblBudgettRemainHead = new System.Windows.Forms.Label();
            this._lblCommitted_3 = new DashboardLabel(this.components);
            this._lblCommitted_2 = new DashboardLabel(this.components);
            this._lblCommitted_1 = new DashboardLabel(this.components);
            this._lblRemainBudget_1 = new DashboardLabel(this.components);
            this.lblCommittedHead = new System.Windows.Forms.Label();
            this.lblCostHead = new System.Windows.Forms.Label();
            this.lblBudgetHead = new System.Windows.Forms.Label();
            this._lblRemainBudget_3 = new DashboardLabel(this.components);
            this._lblJobName_3 = new DashboardLabel(this.components);
            this._lblJobName_2 = new DashboardLabel(this.components);
            this._lblJobName_1 = new DashboardLabel(this.components);
            this._lblBudget_3 = new DashboardLabel(this.components);
            this._lblRemainBudget_2 = new DashboardLabel(this.components);
            this._lblBudget_2 = new DashboardLabel(this.components);
            this._lblBudget_1 = new DashboardLabel(this.components);
            this.lblNoJobsFound = new System.Windows.Forms.Label();
            this.JobCommittedCostPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // JobCommittedCostPanel
            // 
            this.JobCommittedCostPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.JobCommittedCostPanel.Controls.Add(this._lblRemainBudget_6);
            this.JobCommittedCostPanel.Controls.Add(this._lblRemainBudget_5);
            this.JobCommittedCostPanel.Controls.Add(this._lblRemainBudget_4);
            this.JobCommittedCostPanel.Controls.Add(this._lblCommitted_6);
            this.JobCommittedCostPanel.Controls.Add(this._lblCommitted_5);
            this.JobCommittedCostPanel.Controls.Add(this._lblCommitted_4);
            this.JobCommittedCostPanel.Controls.Add(this._lblBudget_6);
            this.JobCommittedCostPanel.Controls.Add(this._lblBudget_5);
            this.JobCommittedCostPanel.Controls.Add(this._lblBudget_4);
            this.JobCommittedCostPanel.Controls.Add(this._lblJobName_6);
            this.JobCommittedCostPanel.Controls.Add(this._lblJobName_5);
            this.JobCommittedCostPanel.Controls.Add(this._lblJobName_4);
            this.JobCommittedCostPanel.Controls.Add(this.lblBudgettRemainHead2);
            this.JobCommittedCostPanel.Controls.Add(this.lblBudgettRemainHead);
            this.JobCommittedCostPanel.Controls.Add(this._lblCommitted_3);
            this.JobCommittedCostPanel.Controls.Add(this._lblCommitted_2);
            this.JobCommittedCostPanel.Controls.Add(this._lblCommitted_1);
            this.JobCommittedCostPanel.Controls.Add(this._lblRemainBudget_1);
            this.JobCommittedCostPanel.Controls.Add(this.lblCommittedHead);
            this.JobCommittedCostPanel.Controls.Add(this.lblCostHead);
            this.JobCommittedCostPanel.Controls.Add(this.lblBudgetHead);
            this.JobCommittedCostPanel.Controls.Add(this._lblRemainBudget_3);
            this.JobCommittedCostPanel.Controls.Add(this._lblJobName_3);
            this.JobCommittedCostPanel.Controls.Add(this._lblJobName_2);
            this.JobCommittedCostPanel.Controls.Add(this._lblJobName_1);
            this.JobCommittedCostPanel.Controls.Add(this._lblBudget_3);
            this.JobCommittedCostPanel.Controls.Add(this._lblRemainBudget_2);
            this.JobCommittedCostPanel.Controls.Add(this._lblBudget_2);
            this.JobCommittedCostPanel.Controls.Add(this._lblBudget_1);
            this.JobCommittedCostPanel.Controls.Add(this.lblNoJobsFound);
            this.JobCommittedCostPanel.Location = new System.Drawing.Point(3, 26);
            this.JobCommittedCostPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.JobCommittedCostPanel.Name = "JobCommittedCostPanel";
            this.JobCommittedCostPanel.Size = new System.Drawing.Size(427, 162);
            this.JobCommittedCostPanel.TabIndex = 5;
            this.JobCommittedCostPanel.Click += new System.EventHandler(this.JobCommittedCostsPanel_Click);
            this.JobCommittedCostPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.JobCommittedCostsPanel_Paint);
            this.JobCommittedCostPanel.Leave += new System.EventHandler(this.JobCommittedCostsPanel_Leave);
            this.JobCommittedCostPanel.MouseLeave += new System.EventHandler(this.JobCommittedCostsPanel_MouseLeave);
            this.JobCommittedCostPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.JobCommittedCostsPanel_MouseMove);
            // 
            // _lblRemainBudget_6
            // 
            this._lblRemainBudget_6.BackColor = System.Drawing.Color.White;
            this._lblRemainBudget_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRemainBudget_6.Enabled = false;
            this._lblRemainBudget_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblRemainBudget_6.ForeColor = System.Drawing.Color.Black;
            this._lblRemainBudget_6.Location = new System.Drawing.Point(330, 142);
            this._lblRemainBudget_6.Name = "_lblRemainBudget_6";
            this._lblRemainBudget_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRemainBudget_6.Size = new System.Drawing.Size(93, 13);
            this._lblRemainBudget_6.TabIndex = 209;
            this._lblRemainBudget_6.Text = "Remain6";
            this._lblRemainBudget_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblRemainBudget_5
            // 
            this._lblRemainBudget_5.BackColor = System.Drawing.Color.White;
            this._lblRemainBudget_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRemainBudget_5.Enabled = false;
            this._lblRemainBudget_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblRemainBudget_5.ForeColor = System.Drawing.Color.Black;
            this._lblRemainBudget_5.Location = new System.Drawing.Point(330, 122);
            this._lblRemainBudget_5.Name = "_lblRemainBudget_5";
            this._lblRemainBudget_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRemainBudget_5.Size = new System.Drawing.Size(93, 13);
            this._lblRemainBudget_5.TabIndex = 208;
            this._lblRemainBudget_5.Text = "Remain5";
            this._lblRemainBudget_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblRemainBudget_4
            // 
            this._lblRemainBudget_4.BackColor = System.Drawing.Color.White;
            this._lblRemainBudget_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRemainBudget_4.Enabled = false;
            this._lblRemainBudget_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblRemainBudget_4.ForeColor = System.Drawing.Color.Black;
            this._lblRemainBudget_4.Location = new System.Drawing.Point(330, 102);
            this._lblRemainBudget_4.Name = "_lblRemainBudget_4";
            this._lblRemainBudget_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRemainBudget_4.Size = new System.Drawing.Size(93, 13);
            this._lblRemainBudget_4.TabIndex = 207;
            this._lblRemainBudget_4.Text = "Remain4";
            this._lblRemainBudget_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCommitted_6
            // 
            this._lblCommitted_6.BackColor = System.Drawing.Color.White;
            this._lblCommitted_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCommitted_6.Enabled = false;
            this._lblCommitted_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCommitted_6.ForeColor = System.Drawing.Color.Black;
            this._lblCommitted_6.Location = new System.Drawing.Point(228, 142);
            this._lblCommitted_6.Name = "_lblCommitted_6";
            this._lblCommitted_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCommitted_6.Size = new System.Drawing.Size(95, 13);
            this._lblCommitted_6.TabIndex = 206;
            this._lblCommitted_6.Text = "Committed6";
            this._lblCommitted_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCommitted_5
            // 
            this._lblCommitted_5.BackColor = System.Drawing.Color.White;
            this._lblCommitted_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCommitted_5.Enabled = false;
            this._lblCommitted_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCommitted_5.ForeColor = System.Drawing.Color.Black;
            this._lblCommitted_5.Location = new System.Drawing.Point(228, 122);
            this._lblCommitted_5.Name = "_lblCommitted_5";
            this._lblCommitted_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCommitted_5.Size = new System.Drawing.Size(95, 13);
            this._lblCommitted_5.TabIndex = 205;
            this._lblCommitted_5.Text = "Committed5";
            this._lblCommitted_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCommitted_4
            // 
            this._lblCommitted_4.BackColor = System.Drawing.Color.White;
            this._lblCommitted_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCommitted_4.Enabled = false;
            this._lblCommitted_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCommitted_4.ForeColor = System.Drawing.Color.Black;
            this._lblCommitted_4.Location = new System.Drawing.Point(228, 102);
            this._lblCommitted_4.Name = "_lblCommitted_4";
            this._lblCommitted_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCommitted_4.Size = new System.Drawing.Size(95, 13);
            this._lblCommitted_4.TabIndex = 204;
            this._lblCommitted_4.Text = "Committed4";
            this._lblCommitted_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_6
            // 
            this._lblBudget_6.BackColor = System.Drawing.Color.White;
            this._lblBudget_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_6.Enabled = false;
            this._lblBudget_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_6.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_6.Location = new System.Drawing.Point(122, 142);
            this._lblBudget_6.Name = "_lblBudget_6";
            this._lblBudget_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_6.Size = new System.Drawing.Size(95, 13);
            this._lblBudget_6.TabIndex = 203;
            this._lblBudget_6.Text = "Budget6";
            this._lblBudget_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_5
            // 
            this._lblBudget_5.BackColor = System.Drawing.Color.White;
            this._lblBudget_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_5.Enabled = false;
            this._lblBudget_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_5.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_5.Location = new System.Drawing.Point(122, 122);
            this._lblBudget_5.Name = "_lblBudget_5";
            this._lblBudget_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_5.Size = new System.Drawing.Size(95, 13);
            this._lblBudget_5.TabIndex = 202;
            this._lblBudget_5.Text = "Budget5";
            this._lblBudget_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_4
            // 
            this._lblBudget_4.BackColor = System.Drawing.Color.White;
            this._lblBudget_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_4.Enabled = false;
            this._lblBudget_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_4.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_4.Location = new System.Drawing.Point(122, 102);
            this._lblBudget_4.Name = "_lblBudget_4";
            this._lblBudget_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_4.Size = new System.Drawing.Size(95, 13);
            this._lblBudget_4.TabIndex = 201;
            this._lblBudget_4.Text = "Budget4";
            this._lblBudget_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblJobName_6
            // 
            this._lblJobName_6.BackColor = System.Drawing.Color.White;
            this._lblJobName_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_6.Enabled = false;
            this._lblJobName_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblJobName_6.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_6.Location = new System.Drawing.Point(6, 142);
            this._lblJobName_6.Name = "_lblJobName_6";
            this._lblJobName_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_6.Size = new System.Drawing.Size(119, 13);
            this._lblJobName_6.TabIndex = 200;
            this._lblJobName_6.Text = "Job6";
            this._lblJobName_6.UseMnemonic = false;
            // 
            // _lblJobName_5
            // 
            this._lblJobName_5.BackColor = System.Drawing.Color.White;
            this._lblJobName_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_5.Enabled = false;
            this._lblJobName_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblJobName_5.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_5.Location = new System.Drawing.Point(6, 122);
            this._lblJobName_5.Name = "_lblJobName_5";
            this._lblJobName_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_5.Size = new System.Drawing.Size(119, 13);
            this._lblJobName_5.TabIndex = 199;
            this._lblJobName_5.Text = "Job5";
            this._lblJobName_5.UseMnemonic = false;
            // 
            // _lblJobName_4
            // 
            this._lblJobName_4.BackColor = System.Drawing.Color.White;
            this._lblJobName_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_4.Enabled = false;
            this._lblJobName_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblJobName_4.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_4.Location = new System.Drawing.Point(6, 102);
            this._lblJobName_4.Name = "_lblJobName_4";
            this._lblJobName_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_4.Size = new System.Drawing.Size(119, 13);
            this._lblJobName_4.TabIndex = 198;
            this._lblJobName_4.Text = "Job4";
            this._lblJobName_4.UseMnemonic = false;
            // 
            // lblBudgettRemainHead2
            // 
            this.lblBudgettRemainHead2.BackColor = System.Drawing.Color.White;
            this.lblBudgettRemainHead2.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblBudgettRemainHead2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblBudgettRemainHead2.ForeColor = System.Drawing.Color.Black;
            this.lblBudgettRemainHead2.Location = new System.Drawing.Point(354, 11);
            this.lblBudgettRemainHead2.Name = "lblBudgettRemainHead2";
            this.lblBudgettRemainHead2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblBudgettRemainHead2.Size = new System.Drawing.Size(69, 13);
            this.lblBudgettRemainHead2.TabIndex = 197;
            this.lblBudgettRemainHead2.Text = "Remaining";
            this.lblBudgettRemainHead2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblBudgettRemainHead2.Visible = false;
            // 
            // lblBudgettRemainHead
            // 
            this.lblBudgettRemainHead.BackColor = System.Drawing.Color.White;
            this.lblBudgettRemainHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblBudgettRemainHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblBudgettRemainHead.ForeColor = System.Drawing.Color.Black;
            this.lblBudgettRemainHead.Location = new System.Drawing.Point(326, 25);
            this.lblBudgettRemainHead.Name = "lblBudgettRemainHead";
            this.lblBudgettRemainHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblBudgettRemainHead.Size = new System.Drawing.Size(97, 13);
            this.lblBudgettRemainHead.TabIndex = 196;
            this.lblBudgettRemainHead.Text = "Budget";
            this.lblBudgettRemainHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblBudgettRemainHead.Visible = false;
            // 
            // _lblCommitted_3
            // 
            this._lblCommitted_3.BackColor = System.Drawing.Color.White;
            this._lblCommitted_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCommitted_3.Enabled = false;
            this._lblCommitted_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCommitted_3.ForeColor = System.Drawing.Color.Black;
            this._lblCommitted_3.Location = new System.Drawing.Point(228, 82);
            this._lblCommitted_3.Name = "_lblCommitted_3";
            this._lblCommitted_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCommitted_3.Size = new System.Drawing.Size(95, 13);
            this._lblCommitted_3.TabIndex = 194;
            this._lblCommitted_3.Text = "Committed3";
            this._lblCommitted_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCommitted_2
            // 
            this._lblCommitted_2.BackColor = System.Drawing.Color.White;
            this._lblCommitted_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCommitted_2.Enabled = false;
            this._lblCommitted_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCommitted_2.ForeColor = System.Drawing.Color.Black;
            this._lblCommitted_2.Location = new System.Drawing.Point(228, 62);
            this._lblCommitted_2.Name = "_lblCommitted_2";
            this._lblCommitted_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCommitted_2.Size = new System.Drawing.Size(95, 13);
            this._lblCommitted_2.TabIndex = 191;
            this._lblCommitted_2.Text = "Committed2";
            this._lblCommitted_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCommitted_1
            // 
            this._lblCommitted_1.BackColor = System.Drawing.Color.White;
            this._lblCommitted_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCommitted_1.Enabled = false;
            this._lblCommitted_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCommitted_1.ForeColor = System.Drawing.Color.Black;
            this._lblCommitted_1.Location = new System.Drawing.Point(228, 42);
            this._lblCommitted_1.Name = "_lblCommitted_1";
            this._lblCommitted_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCommitted_1.Size = new System.Drawing.Size(95, 13);
            this._lblCommitted_1.TabIndex = 190;
            this._lblCommitted_1.Text = "Committed1";
            this._lblCommitted_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblRemainBudget_1
            // 
            this._lblRemainBudget_1.BackColor = System.Drawing.Color.White;
            this._lblRemainBudget_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRemainBudget_1.Enabled = false;
            this._lblRemainBudget_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblRemainBudget_1.ForeColor = System.Drawing.Color.Black;
            this._lblRemainBudget_1.Location = new System.Drawing.Point(330, 42);
            this._lblRemainBudget_1.Name = "_lblRemainBudget_1";
            this._lblRemainBudget_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRemainBudget_1.Size = new System.Drawing.Size(93, 13);
            this._lblRemainBudget_1.TabIndex = 189;
            this._lblRemainBudget_1.Text = "Remain1";
            this._lblRemainBudget_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCommittedHead
            // 
            this.lblCommittedHead.BackColor = System.Drawing.Color.White;
            this.lblCommittedHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCommittedHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCommittedHead.ForeColor = System.Drawing.Color.Black;
            this.lblCommittedHead.Location = new System.Drawing.Point(231, 25);
            this.lblCommittedHead.Name = "lblCommittedHead";
            this.lblCommittedHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCommittedHead.Size = new System.Drawing.Size(95, 13);
            this.lblCommittedHead.TabIndex = 188;
            this.lblCommittedHead.Text = "Committed Cost";
            this.lblCommittedHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCommittedHead.Visible = false;
            // 
            // lblCostHead
            // 
            this.lblCostHead.BackColor = System.Drawing.Color.White;
            this.lblCostHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCostHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCostHead.ForeColor = System.Drawing.Color.Black;
            this.lblCostHead.Location = new System.Drawing.Point(254, 12);
            this.lblCostHead.Name = "lblCostHead";
            this.lblCostHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCostHead.Size = new System.Drawing.Size(73, 13);
            this.lblCostHead.TabIndex = 187;
            this.lblCostHead.Text = "Actual Cost +";
            this.lblCostHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCostHead.Visible = false;
            // 
            // lblBudgetHead
            // 
            this.lblBudgetHead.BackColor = System.Drawing.Color.White;
            this.lblBudgetHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblBudgetHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblBudgetHead.ForeColor = System.Drawing.Color.Black;
            this.lblBudgetHead.Location = new System.Drawing.Point(124, 25);
            this.lblBudgetHead.Name = "lblBudgetHead";
            this.lblBudgetHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblBudgetHead.Size = new System.Drawing.Size(95, 13);
            this.lblBudgetHead.TabIndex = 186;
            this.lblBudgetHead.Text = "Budget";
            this.lblBudgetHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblBudgetHead.Visible = false;
            // 
            // _lblRemainBudget_3
            // 
            this._lblRemainBudget_3.BackColor = System.Drawing.Color.White;
            this._lblRemainBudget_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRemainBudget_3.Enabled = false;
            this._lblRemainBudget_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblRemainBudget_3.ForeColor = System.Drawing.Color.Black;
            this._lblRemainBudget_3.Location = new System.Drawing.Point(330, 82);
            this._lblRemainBudget_3.Name = "_lblRemainBudget_3";
            this._lblRemainBudget_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRemainBudget_3.Size = new System.Drawing.Size(93, 13);
            this._lblRemainBudget_3.TabIndex = 185;
            this._lblRemainBudget_3.Text = "Remain3";
            this._lblRemainBudget_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblJobName_3
            // 
            this._lblJobName_3.BackColor = System.Drawing.Color.White;
            this._lblJobName_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_3.Enabled = false;
            this._lblJobName_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblJobName_3.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_3.Location = new System.Drawing.Point(6, 82);
            this._lblJobName_3.Name = "_lblJobName_3";
            this._lblJobName_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_3.Size = new System.Drawing.Size(119, 13);
            this._lblJobName_3.TabIndex = 166;
            this._lblJobName_3.Text = "Job3";
            this._lblJobName_3.UseMnemonic = false;
            // 
            // _lblJobName_2
            // 
            this._lblJobName_2.BackColor = System.Drawing.Color.White;
            this._lblJobName_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_2.Enabled = false;
            this._lblJobName_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblJobName_2.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_2.Location = new System.Drawing.Point(6, 62);
            this._lblJobName_2.Name = "_lblJobName_2";
            this._lblJobName_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_2.Size = new System.Drawing.Size(119, 13);
            this._lblJobName_2.TabIndex = 168;
            this._lblJobName_2.Text = "Job2";
            this._lblJobName_2.UseMnemonic = false;
            // 
            // _lblJobName_1
            // 
            this._lblJobName_1.BackColor = System.Drawing.Color.White;
            this._lblJobName_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_1.Enabled = false;
            this._lblJobName_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblJobName_1.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_1.Location = new System.Drawing.Point(6, 42);
            this._lblJobName_1.Name = "_lblJobName_1";
            this._lblJobName_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_1.Size = new System.Drawing.Size(119, 13);
            this._lblJobName_1.TabIndex = 170;
            this._lblJobName_1.Text = "Job1";
            this._lblJobName_1.UseMnemonic = false;
            // 
            // _lblBudget_3
            // 
            this._lblBudget_3.BackColor = System.Drawing.Color.White;
            this._lblBudget_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_3.Enabled = false;
            this._lblBudget_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_3.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_3.Location = new System.Drawing.Point(122, 82);
            this._lblBudget_3.Name = "_lblBudget_3";
            this._lblBudget_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_3.Size = new System.Drawing.Size(95, 13);
            this._lblBudget_3.TabIndex = 161;
            this._lblBudget_3.Text = "Budget3";
            this._lblBudget_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblRemainBudget_2
            // 
            this._lblRemainBudget_2.BackColor = System.Drawing.Color.White;
            this._lblRemainBudget_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRemainBudget_2.Enabled = false;
            this._lblRemainBudget_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblRemainBudget_2.ForeColor = System.Drawing.Color.Black;
            this._lblRemainBudget_2.Location = new System.Drawing.Point(330, 62);
            this._lblRemainBudget_2.Name = "_lblRemainBudget_2";
            this._lblRemainBudget_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRemainBudget_2.Size = new System.Drawing.Size(93, 13);
            this._lblRemainBudget_2.TabIndex = 174;
            this._lblRemainBudget_2.Text = "Remain2";
            this._lblRemainBudget_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_2
            // 
            this._lblBudget_2.BackColor = System.Drawing.Color.White;
            this._lblBudget_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_2.Enabled = false;
            this._lblBudget_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_2.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_2.Location = new System.Drawing.Point(122, 62);
            this._lblBudget_2.Name = "_lblBudget_2";
            this._lblBudget_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_2.Size = new System.Drawing.Size(95, 13);
            this._lblBudget_2.TabIndex = 163;
            this._lblBudget_2.Text = "Budget2";
            this._lblBudget_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_1
            // 
            this._lblBudget_1.BackColor = System.Drawing.Color.White;
            this._lblBudget_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_1.Enabled = false;
            this._lblBudget_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_1.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_1.Location = new System.Drawing.Point(122, 42);
            this._lblBudget_1.Name = "_lblBudget_1";
            this._lblBudget_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_1.Size = new System.Drawing.Size(95, 13);
            this._lblBudget_1.TabIndex = 165;
            this._lblBudget_1.Text = "Budget1";
            this._lblBudget_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNoJobsFound
            // 
            this.lblNoJobsFound.BackColor = System.Drawing.Color.White;
            this.lblNoJobsFound.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblNoJobsFound.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblNoJobsFound.ForeColor = System.Drawing.Color.Black;
            this.lblNoJobsFound.Location = new System.Drawing.Point(6, 7);
            this.lblNoJobsFound.Name = "lblNoJobsFound";
            this.lblNoJobsFound.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblNoJobsFound.Size = new System.Drawing.Size(245, 15);
            this.lblNoJobsFound.TabIndex = 195;
            this.lblNoJobsFound.Tag = "ND";
            this.lblNoJobsFound.Text = "No jobs found ";
            this.lblNoJobsFound.Visible = false;
            // 
            // JobCommittedCosts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.JobCommittedCostPanel);
            this.Name = "JobCommittedCosts";
            this.PanelType = eDashboardPanelType.JobCommittedCosts;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Job Uncommitted Budget";
            this.PanelEditClicked += new DashboardPanelEditClickEventHandler(this.JobCommittedCosts_PanelEditClicked);
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.JobCommittedCosts_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.JobCommittedCosts_TitleMouseDown);
            this.Leave += new System.EventHandler(this.JobCommittedCosts_Leave);
            this.MouseLeave += new System.EventHandler(this.JobCommittedCosts_MouseLeave);
            this.Controls.SetChildIndex(this.JobCommittedCostPanel, 0);
            this.JobCommittedCostPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Maps the designer budget labels to rows 1 to 6.
        /// </summary>
        private void InitializelblBudget() {
            lblBudget[1] = _lblBudget_1;
            lblBudget[2] = _lblBudget_2;
            lblBudget[3] = _lblBudget_3;
            lblBudget[4] = _lblBudget_4;
            lblBudget[5] = _lblBudget_5;
            lblBudget[6] = _lblBudget_6;
        }
        /// <summary>
        /// Maps the job-name labels; CreateZones and AddZone rely on these being non-null.
        /// </summary>
        private void InitializelblJobName() {
            lblJobName[1] = _lblJobName_1;
            lblJobName[2] = _lblJobName_2;
            lblJobName[3] = _lblJobName_3;
            lblJobName[4] = _lblJobName_4;
            lblJobName[5] = _lblJobName_5;
            lblJobName[6] = _lblJobName_6;
        }
        /// <summary>
        /// Maps the remaining-budget labels; AddZone uses their position for each zone's right and
        /// bottom edges.
        /// </summary>
        private void InitializelblRemainingBudget() {
            lblRemainBudget[1] = _lblRemainBudget_1;
            lblRemainBudget[2] = _lblRemainBudget_2;
            lblRemainBudget[3] = _lblRemainBudget_3;
            lblRemainBudget[4] = _lblRemainBudget_4;
            lblRemainBudget[5] = _lblRemainBudget_5;
            lblRemainBudget[6] = _lblRemainBudget_6;
        }
        /// <summary>
        /// Maps the committed labels, the last array the constructor fills.
        /// </summary>
        private void InitializelblCommitted() {
            lblCommitted[1] = _lblCommitted_1;
            lblCommitted[2] = _lblCommitted_2;
            lblCommitted[3] = _lblCommitted_3;
            lblCommitted[4] = _lblCommitted_4;
            lblCommitted[5] = _lblCommitted_5;
            lblCommitted[6] = _lblCommitted_6;
        }
        #endregion
    }
}
