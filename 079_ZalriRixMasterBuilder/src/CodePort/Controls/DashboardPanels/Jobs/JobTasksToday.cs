/*
 * Shows up to six scheduled job tasks in a dashboard panel and lets the user drill into any of
 * them. Populate reads the panel's saved default by PanelGUID, parses the job and phase range out
 * of it, and asks ScheduleTaskData.TaskQuerying to fill per-row bins; LoadTasks and GetJobTasks
 * then copy each filled row into the name, phase and day labels. CreateZones then registers one
 * drill zone per filled row with DashboardDrillZoneManager. The zones use tab indexes 1 to 6, plus
 * index 7 for the "other link". Mouse moves and Tab keys set _currentZone, Paint highlights it,
 * and Click or Return drills into it. Leaving the panel clears the selection. The label arrays use
 * slots 1 to 6 only, so every loop here starts at 1.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.EventManagement;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.HelpViewer;
using ZalriRix;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.DataAccess.MiddleTier;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.CustomerProfile;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
    public partial class JobTasksToday : DashboardPanel, ZalriRix.MasterBuilder.UIManagement.IDashboard
    {
        #region Properties

        public ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType DashboardPanelType
        {
            // The value comes from PanelType, which the designer sets to the JobTasksToday type.
            get { return this.PanelType; }
        }

        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }

        private string _panelGUID = string.Empty;
        public string PanelGUID
        {
            get { return this._panelGUID; }
            // The GUID is copied to BasePanelGUID as well, so the base panel and this class key
            // zones and saved defaults by the same value.
            set
            {
                this.BasePanelGUID = value;
                this._panelGUID = value;
            }
        }

        #endregion

        #region Constructors
        
        public JobTasksToday()
			: base()
        {
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // The arrays can only be filled after InitializeComponent has created the labels. Slot
            // 0 of each array stays null.
            InitializelblDay();
            InitializelblPhase();
            InitializelblTaskName();
        }

        #endregion

        #region Public

        /// <summary>
        /// The first selection opens the same defaults editor as the panel's edit button.
        /// </summary>
        public void MakeFirstSelection()
        {
            JobTasksToday_PanelEditClicked(this);
        }

        public void StopQuery()
        {
        }

        /// <summary>
        /// LoadTasks must run before CreateZones, because zones are built from the label text and
        /// Tags it writes. Populate does not blank the six rows itself. The edit path calls
        /// ClearTasks before calling it.
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            this.LoadTasks(connection);

            this.CreateZones();
            this.JobTasksTodayPanel.Invalidate();
        }

        /// <summary>
        /// Tab index 1 is the first task row. When no rows were filled, the zone is null and
        /// PositionCursorToZone does nothing.
        /// </summary>
        public void SetToFirstDrillZone()
        {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(
                this.PanelGUID, 1);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        /// <summary>
        /// _lastZoneTabIndex is the highest row number that CreateZones registered.
        /// </summary>
        public void SetToLastDrillZone()
        {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(
                this.PanelGUID, this._lastZoneTabIndex);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        public void ReturnKeyPressed()
        {
            this.DrillDown();
        }

        public void CleanUp()
        {
            this._currentZone = null;
            this.Invalidate(true);
        }

        /// <summary>
        /// The current edit and help visibility is saved in the State properties so
        /// ResetForPrinting can restore it. The two calls are meant to be paired.
        /// </summary>
        public void CleanForPrinting()
        {
            this.ShowEditState = this.ShowEdit;
            this.ShowEdit = false;
            this.ShowHelpState = this.ShowHelp;
            this.ShowHelp = false;
            this.IsPrinting = true;
            this.Invalidate(true);
        }

        public void ResetForPrinting()
        {
            this.ShowEdit = this.ShowEditState;
            this.ShowHelp = this.ShowHelpState;
            this.IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Tabbing walks tab indexes one step at a time. Example with rows 1 to 3 filled: forward
        /// from no selection goes to 1, then 2, then 3. The lookup for 4 yields no zone, so the
        /// selection is cleared and NextPanel is returned.
        /// </summary>
        public ZalriRix.MasterBuilder.UIManagement.eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            if (isShiftTab == false)
            {	// Tab forward
                if (this._currentZone == null)
                {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(
                        this.PanelGUID, 1);
                    if (this._currentZone != null)
                    {
                        this.JobTasksTodayPanel.Invalidate();

                        this.PositionCursorToZone();

                        return ZalriRix.MasterBuilder.UIManagement.eDashboardPanelTabResult.OK;
					}
					else
					{	// No drill zones
						this.CleanUp();

                        return ZalriRix.MasterBuilder.UIManagement.eDashboardPanelTabResult.NextPanel;
					}
                }

                // Find next drill zone
                this._currentZone = ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance
                    .GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex + 1);

                if (this._currentZone != null)
                {
                    this.JobTasksTodayPanel.Invalidate();

                    this.PositionCursorToZone();

                    return ZalriRix.MasterBuilder.UIManagement.eDashboardPanelTabResult.OK;
				}
				else
				{	// No more drill zones
					this.CleanUp();

                    return ZalriRix.MasterBuilder.UIManagement.eDashboardPanelTabResult.NextPanel;
				}
			}
			else
			{	// Tab backward

				// Shift+Tab with nothing selected leaves for the previous panel instead of
				// entering at the last zone.
				if (this._currentZone == null)
				{
                    return ZalriRix.MasterBuilder.UIManagement.eDashboardPanelTabResult.PreviousPanel;
				}
				else
				{
                    this._currentZone = ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.
                        GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex - 1);

                    if (this._currentZone != null)
					{
						this.JobTasksTodayPanel.Invalidate();

						this.PositionCursorToZone();

                        return ZalriRix.MasterBuilder.UIManagement.eDashboardPanelTabResult.OK;
					}
					else
					{	// No more drill zones
						this.CleanUp();

                        return ZalriRix.MasterBuilder.UIManagement.eDashboardPanelTabResult.PreviousPanel;
					}
				}
            }
        }

        public void ClearData()
        {
            this.ClearTasks();
        }

        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;
        #endregion

        #region Private

        private DashboardPanelZone _currentZone;
        private int _lastZoneTabIndex;

        private string _criteria = string.Empty;
        private string _AllTaskQuery = string.Empty;
        /// <summary>
        /// This is the padding around each zone rectangle, 4 pixels scaled by the DPI factor and
        /// truncated. A factor of 1.25 gives 5.
        /// </summary>
        private int _buffer = (int)(4.0 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);

		/// <summary>
		/// This panel's old zones are removed first, so repopulating does not leave duplicates. A
		/// row gets a zone only when its day label has text, and _lastZoneTabIndex is assigned only
		/// when a row qualifies.
		/// </summary>
		private void CreateZones()
        {
            ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);

			for (int zoneIndex = 1; zoneIndex <= 6; zoneIndex++)
			{
				if (this.lblDay[zoneIndex].Text.Length > 0)
				{
					this.AddZone(zoneIndex);
					this._lastZoneTabIndex = zoneIndex;
				}
			}

            // The zero-sized zone at tab index 7 has no area on the panel. It only carries the
            // all-task query in ID for JobTasksToday_PanelOtherLinkClicked, which looks up index
            // 7.
            if (this.ShowOtherLink == true)
			{
                DashboardPanelZone rpBtn = new DashboardPanelZone();
				rpBtn.TabIndex = 7;
				rpBtn.ID = this._AllTaskQuery;
                rpBtn.DashboardType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.JobTasksToday;
                rpBtn.DashboardDrillType = eDashboardDrillType.JobTasksToday;
                rpBtn.PanelGUID = this.PanelGUID;
				rpBtn.Left = 0;
				rpBtn.Top = 0;
				rpBtn.Width = 0;	// Don't use - only for the other link above
				rpBtn.Height = 0;
                ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.DashboardZones.Add(rpBtn);
			}
        }

		/// <summary>
		/// The zone spans from the task name's left edge to the day label's right edge, grown by
		/// _buffer on every side. With the designer values for row 1 and a buffer of 4: Left 7-4=3,
		/// Top 40-4=36, Width 327-7+95+8=423, Height 13+8=21. ID comes from the task label's Tag,
		/// which GetJobTasks sets whenever it fills the row.
		/// </summary>
		private void AddZone(int zoneIndex)
		{
            DashboardPanelZone rpBtn = new DashboardPanelZone();
			rpBtn.TabIndex = zoneIndex;
			rpBtn.ID = lblTaskName[zoneIndex].Tag.ToString();
            rpBtn.DashboardType = this.DashboardPanelType;
            rpBtn.PanelGUID = this.PanelGUID;
            rpBtn.DashboardDrillType = eDashboardDrillType.JobTasksToday;
            rpBtn.Left = lblTaskName[zoneIndex].Left - _buffer;
            rpBtn.Top = lblTaskName[zoneIndex].Top - _buffer;
            rpBtn.Width = lblDay[zoneIndex].Left - lblTaskName[zoneIndex].Left +
					lblDay[zoneIndex].Width + (_buffer * 2);	// To give it an outline border
            rpBtn.Height = lblDay[zoneIndex].Height + (_buffer * 2);	// To give it an outline border
            ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.DashboardZones.Add(rpBtn);
		}

		/// <summary>
		/// This runs from Paint. A null zone only resets the cursor. Otherwise the panel marks
		/// itself current in DashboardPanelManager and raises the mismatch event when the manager
		/// reports one, before drawing the highlight.
		/// </summary>
		private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx)
		{
			if (mouseZone == null)
			{
				this.Cursor = Cursors.Default;
			}
			else
			{
				this.Cursor = this.DrillCursor;

                ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
                if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
                    TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken); 

                DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
			}
		}

		/// <summary>
		/// ShowCancel and HideCancel bracket the drill-down run on the dashboard.
		/// </summary>
		private void DrillDown()
		{
			if (this._currentZone != null)
			{
                MyDashboard.DefInstance.ShowCancel();

                ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(this._currentZone);

                MyDashboard.DefInstance.HideCancel();
			}
		}

		/// <summary>
		/// The screen point is built by summing offsets: the form's position, the frame size
		/// outside its client area, this control's position, the inner panel's position, and the
		/// zone's top-left corner.
		/// </summary>
		private void PositionCursorToZone()
		{
			if (this._currentZone != null)
			{
				int borderHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
				int borderWidth = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;

                Cursor.Position = new System.Drawing.Point(this.ParentForm.Left + this.Left +
						borderWidth + this.JobTasksTodayPanel.Left + this._currentZone.Left,
						this.ParentForm.Top + this.Top + borderHeight + this.JobTasksTodayPanel.Top
						+ this._currentZone.Top);
			}
		}

		private void JobTasksToday_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.CleanUp();
		}

		/// <summary>
		/// The saved default is read before and after the defaults form is shown, and the two are
		/// compared. A change clears the rows and repopulates on the same connection. No change
		/// plus an empty default shows "No job selected" above the labels. The connection is
		/// disposed when the using block ends.
		/// </summary>
		private void JobTasksToday_PanelEditClicked(System.Object sender)
		{
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                string currentScoutDefault = ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.GetDashboardDefault(
                    connection, this.PanelGUID);

                DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = this.PanelGUID;
                DashboardGenericDefaults.DefInstance.DashboardPanelType = this.DashboardPanelType;

                // Show form here
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);

                string newScoutDefault = ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.GetDashboardDefault(
                    connection, this.PanelGUID);

                if (currentScoutDefault != newScoutDefault)
                {
                    this.ClearTasks();

                    this.Populate(connection);
                }
                else
                {
                    if (newScoutDefault.Length == 0)
                    {	// Nothing has been entered 
                        this.lblNoJobsFound.Text = "No job selected";
                        this.lblNoJobsFound.BringToFront();
                        this.lblNoJobsFound.Visible = true;
                    }
                }
            }
		}

		/// <summary>Kludge to allow the move parent behaviors</summary>
		private void JobTasksToday_TitleMouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
            this.OnMouseDownPanelTitle(eventSender, new PanelTitleMouseDownEventArgs(eventArgs.X, eventArgs.Y, this.PanelGUID));
		}

		/// <summary>
		/// The background is cleared to white on every paint, then the current zone's highlight is
		/// drawn. The labels are child controls and paint themselves.
		/// </summary>
		private void JobTasksTodayPanel_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs eventArgs)
		{
            Graphics gfx = eventArgs.Graphics;

            gfx.Clear(System.Drawing.Color.White);

			this.HighlightZone(this._currentZone, gfx);
		}

		private void JobTasksTodayPanel_MouseLeave(object eventSender, System.EventArgs eventArgs)
		{
			this.CleanUp();
		}

		private void JobTasksTodayPanel_Leave(object eventSender, System.EventArgs eventArgs)
		{
			this.CleanUp();
		}

		private void JobTasksTodayPanel_Click(object eventSender, System.EventArgs eventArgs)
		{
			this.DrillDown();
		}

		/// <summary>
		/// Each move hit-tests this panel's zones and repaints. The designer makes the panel a
		/// DoubleBufferPanel, which these frequent repaints rely on.
		/// </summary>
		private void JobTasksTodayPanel_MouseMove(object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(this.PanelGUID, eventArgs.X, eventArgs.Y);
			this.JobTasksTodayPanel.Invalidate();
		}

		private void JobTasksToday_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.CleanUp();
		}

		/// <summary>
		/// This finds the index-7 zone, which CreateZones adds only while ShowOtherLink is true.
		/// </summary>
		private void JobTasksToday_PanelOtherLinkClicked(System.Object sender)
		{
            DashboardPanelZone rpBtn = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(
                this.PanelGUID, 7);

            MyDashboard.DefInstance.ShowCancel();

            ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(rpBtn);

            MyDashboard.DefInstance.HideCancel();
		}

        private void JobTasksToday_PanelHelpClicked(object sender)
        {
            using (HelpManager hm = new HelpManager(HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            { 
            hm.ShowHelp((int)ZalriRix.HelpViewer.HelpTopic.FirmwideDashboardArea);
            } 
        }

        /// <summary>
        /// Only the text of rows 1 to 6 is emptied, which is enough for CreateZones to skip them.
        /// Tags and the header visibility keep their current values.
        /// </summary>
        private void ClearTasks()
        {
            for (int taskNumber = 1; taskNumber < 7; taskNumber++)
            {				
                lblTaskName[taskNumber].Text = "";
                lblPhase[taskNumber].Text = "";
                lblDay[taskNumber].Text = "";
            }
        }

        /// <summary>
        /// The saved settings hold three tab-separated fields, taken in turn: the default type as a
        /// number, the criteria, and a display name. Empty settings leave Unknown and empty
        /// strings.
        /// </summary>
        private void LoadTasks(NorveTor.SQL.Connection connection)
        {
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            ZalriRix.MasterBuilder.UIManagement.eDashboardPanelDefaultType scoutDefaultType = 
                ZalriRix.MasterBuilder.UIManagement.eDashboardPanelDefaultType.Unknown;
            string scoutDefaultCriteria = string.Empty;
            string scoutDefaultName = string.Empty;
            string scoutSettings = ZalriRix.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
            if (scoutSettings.Length > 0)
            {
                scoutDefaultType = (ZalriRix.MasterBuilder.UIManagement.eDashboardPanelDefaultType)
                    ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref scoutSettings, "\t"));
                scoutDefaultCriteria = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref scoutSettings, "\t");
                scoutDefaultName = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref scoutSettings, "\t");
            }

            this.GetJobTasks(connection, scoutDefaultType, scoutDefaultCriteria, scoutDefaultName);

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// The criteria hold CHR165-separated fields in this order: a filter choice that is
		/// skipped, a phase range "start,end", and the job record. Each bin array has seven slots
		/// so TaskQuerying can fill slots 1 to 6 by reference.
		/// </summary>
		private void GetJobTasks(NorveTor.SQL.Connection connection, ZalriRix.MasterBuilder.UIManagement.eDashboardPanelDefaultType defaultType,
                string defaultCriteria, string defaultName)
        {
			//Clear existing bins
			string[] tskNme = new string[7] { "", "", "", "", "", "", "" };
			decimal[] tskRec = new decimal[7] { 0, 0, 0, 0, 0, 0, 0 };
			decimal[] tskNum = new decimal[7] { 0, 0, 0, 0, 0, 0, 0 };
			string[] phsNme = new string[7] { "", "", "", "", "", "", "" };
			int[] phsCur = new int[7] { 0, 0, 0, 0, 0, 0, 0 };
			int[] phsDsh = new int[7] { 0, 0, 0, 0, 0, 0, 0 };

			//Skip the filter choice
			ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref defaultCriteria, ZalriRix.ReportManager.GlobalValues.CHR165.ToString());
			string phase = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref defaultCriteria, ZalriRix.ReportManager.GlobalValues.CHR165.ToString());
			string sqlPhase = string.Empty;
			string sqlPhase1 = string.Empty;
			string sqlPhase2 = string.Empty;
			// Example: the phase text "3,5" gives "schlin.phsnum Between 3 And 5". The invariant
			// culture keeps a period as the decimal point in every locale.
			if (phase.Length > 0)
			{
				sqlPhase1 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref phase, ",");	// Start
				sqlPhase2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref phase, ",");	// End
				sqlPhase = "schlin.phsnum Between " +
					ZalriRix.StringUtilities.MBString.Str_Num_Val(sqlPhase1).ToString(System.Globalization.CultureInfo.InvariantCulture) + " And " +
					ZalriRix.StringUtilities.MBString.Str_Num_Val(sqlPhase2).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			string job = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref defaultCriteria, ZalriRix.ReportManager.GlobalValues.CHR165.ToString());
			decimal jobRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(job);
			// This is the query the other link drills into. With no phase it becomes the job,
			// CHR165, ",", CHR165.
			this._AllTaskQuery = job + ZalriRix.ReportManager.GlobalValues.CHR165 + sqlPhase1 + "," + sqlPhase2 + ZalriRix.ReportManager.GlobalValues.CHR165;

            // This builds the heading, for example "Job 12 <job name> Phase 3 to 5". The " to"
            // part is dropped when start and end are equal.
            this.lblNoJobsFound.Text = "Job " + job + " " + ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", job, "recnum");
			if (sqlPhase.Length > 0)
			{
                this.lblNoJobsFound.Text = this.lblNoJobsFound.Text + " Phase " + sqlPhase1;
				if (sqlPhase2 != sqlPhase1)
				{
                    this.lblNoJobsFound.Text = this.lblNoJobsFound.Text + " to " + sqlPhase2;
				}
			}

			// A saved display name replaces the generated heading completely.
			if (defaultName.Length > 0)
			{	// They have set a name for it
                this.lblNoJobsFound.Text = defaultName;
			}

            this.lblNoJobsFound.Visible = true;

			// The returned flag decides whether the other link is shown. This method only ever
			// turns ShowOtherLink on.
			bool isShowOtherLink = ScheduleTaskData.TaskQuerying(connection, true, jobRec, sqlPhase, ref tskRec, ref tskNme, ref tskNum, ref phsNme, ref phsCur, ref phsDsh);

            for (int taskNumber = 1; taskNumber < 7; taskNumber++)
            {
                if (tskNme[taskNumber].Length > 0)
                {
                    this.lblTaskName[taskNumber].Text = tskNme[taskNumber];

                    string phaseStr = string.Empty;
                    // The phase part of the Tag is left blank when the task number is zero or
                    // negative.
                    if (tskNum[taskNumber] > 0)
                        phaseStr = tskNum[taskNumber].ToString();

                    // This always encodes the intended destination for information upon drilling
                    // the individual Task.
                    this.lblTaskName[taskNumber].Tag = jobRec.ToString() + ZalriRix.ReportManager.GlobalValues.CHR165 + phaseStr + ZalriRix.ReportManager.GlobalValues.CHR165 + tskRec[taskNumber].ToString();

                    this.lblPhase[taskNumber].Text = phsNme[taskNumber];

                    // This gives text such as "2 of 5", the row's current value over its total
                    // from the query bins.
                    this.lblDay[taskNumber].Text = phsCur[taskNumber].ToString() + " of " + phsDsh[taskNumber].ToString();

                }
            }

            // Only row 1 is checked to decide whether any task came back. With none, the heading
            // is reused as "No tasks found for …" and kept in front.
            if (this.lblTaskName[1].Text != "")
			{
                this.lblPhaseHead.Visible = true;
                this.lblDayHead.Visible = true;
			}
			else
			{
                this.lblNoJobsFound.BringToFront();
                this.lblNoJobsFound.Text = "No tasks found for " + this.lblNoJobsFound.Text;
                this.lblNoJobsFound.Visible = true;
			}

			if (isShowOtherLink)
			{
				this.ShowOtherLink = true;
				this.Invalidate(true);
			}
		}

        /// <summary>
        /// These three methods map the designer's numbered label fields into array slots 1 to 6, so
        /// loops can address rows by number.
        /// </summary>
        private void InitializelblDay()
        {
            this.lblDay[1] = this._lblDay_1;
            this.lblDay[2] = this._lblDay_2;
            this.lblDay[3] = this._lblDay_3;
            this.lblDay[4] = this._lblDay_4;
            this.lblDay[5] = this._lblDay_5;
            this.lblDay[6] = this._lblDay_6;
        }
        private void InitializelblTaskName()
        {
            this.lblTaskName[1] = this._lblTaskName_1;
            this.lblTaskName[2] = this._lblTaskName_2;
            this.lblTaskName[3] = this._lblTaskName_3;
            this.lblTaskName[4] = this._lblTaskName_4;
            this.lblTaskName[5] = this._lblTaskName_5;
            this.lblTaskName[6] = this._lblTaskName_6;
        }
        private void InitializelblPhase()
        {
            this.lblPhase[1] = this._lblPhase_1;
            this.lblPhase[2] = this._lblPhase_2;
            this.lblPhase[3] = this._lblPhase_3;
            this.lblPhase[4] = this._lblPhase_4;
            this.lblPhase[5] = this._lblPhase_5;
            this.lblPhase[6] = this._lblPhase_6;
        }

		#endregion
	}
}
