#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using NorveTor.SQL;
using ZalriRix;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIControls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.AppInit;

#endregion

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
    public partial class JobRetentionFromPayables : DashboardPanel, IDashboard
    {
        #region private vars

        /// <summary>
        /// Slot 0 is never used; slots 1 to 6 hold the six designer rows, so every loop here runs
        /// from 1 to 6.
        /// </summary>
        public DashboardLabel[] lblJobName = new DashboardLabel[7];
        public DashboardLabel[] lblRetain = new DashboardLabel[7];
        /// <summary>
        /// Padding around a highlighted row, scaled by the DPI factor so the box still surrounds
        /// the labels on high-DPI screens. At a factor of 1.0 it is 4 pixels.
        /// </summary>
        private int _buffer = (int)(4.0 * GlobalConstants.dpiFactor);
        private DashboardPanelZone _currentZone;
        private int _lastZoneTabIndex;
        private string _panelGUID = string.Empty;

        #endregion

        #region Events
        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;
        #endregion

        #region Public Properties
        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }
        #endregion 

        #region constructor

        public JobRetentionFromPayables()
        {
            InitializeComponent();

            // This must run after InitializeComponent, because the designer labels it copies into
            // the arrays are only created there.
            InitializelblRetain();
            InitializelblJobName();

            // The Industry edition uses holdback wording in place of retention. GetJobRetainage
            // makes the matching switch of column.
            if (GateKeeper.GetProductEdition() == ProductEdition.Industry)
            {
                TitleText = "Payable Holdback By Job";                
                lblRetainHead.Text = "Holdback";
            }

        }

        private void InitializelblRetain()
        {
            this.lblRetain[1] = this._lblRetain_1;
            this.lblRetain[2] = this._lblRetain_2;
            this.lblRetain[3] = this._lblRetain_3;
            this.lblRetain[4] = this._lblRetain_4;
            this.lblRetain[5] = this._lblRetain_5;
            this.lblRetain[6] = this._lblRetain_6;
        }

        private void InitializelblJobName()
        {
            this.lblJobName[1] = this._lblJobName_1;
            this.lblJobName[2] = this._lblJobName_2;
            this.lblJobName[3] = this._lblJobName_3;
            this.lblJobName[4] = this._lblJobName_4;
            this.lblJobName[5] = this._lblJobName_5;
            this.lblJobName[6] = this._lblJobName_6;
        }
        #endregion

        #region IDashboard Region

        /// <summary>
        /// This returns the type of Dashboard Panel.
        /// </summary>
        /// <returns></returns>
        public ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType DashboardPanelType
        {
            // PanelType is set by the designer to JobsRetentionFromPayables.
            get { return (this.PanelType); }
        }

        /// <summary>
        /// This is the GUID for this panel.  It is set by the DashboardPanelManager when the panels are initialized.
        /// If this is used in a TabbedDashbaord then the TabGUID will be appende to the PanelGUID till we load the
        /// panel. Upon setting this, we will reset the PanelGuid to its base.
        /// </summary>
        /// <value></value>
        public string PanelGUID 
        { 
            get { return (this._panelGUID); } 
            set 
            {
                // The base GUID is kept in step with the working GUID every time the value is set.
                this.BasePanelGUID = value;
                this._panelGUID = value;
            } 
        }

        /// <summary>
        /// This function is here to help the dashboard tab move to its first selection
        /// when moving to this panel. 
        /// </summary>
        public void MakeFirstSelection()
        {
            // Tabbing into the panel opens the defaults dialog, the same as clicking the edit
            // button.
            this.JobsRetentionFromPayables_PanelEditClicked(this);
        }//end MakeFirstSelection

        /// <summary>
        /// This is simply to stop SQL queries.  This isn't used on the panels for for the entire
        /// interface as backup call.
        /// </summary>
        public void StopQuery()
        {
        }

        /// <summary>
        /// This is the part of the interface that is called to load the information into
        /// the panel initially.
        /// </summary>
        /// <param name="connection"></param>
        public void Populate(Connection connection)
        {
            // The order matters. CreateZones builds zones from the label text that LoadJobs has
            // just written.
            this.LoadJobs(connection);
            this.CreateZones();
            this.JobsRetentionFromPayablesPanel.Invalidate();
        }

        /// <summary>
        /// This is usually called by the TabbedDashboard to move to the first zone
        /// This is usually done with the current panel is already set to be this panel
        /// and we are simply switching zones.
        /// </summary>
        public void SetToFirstDrillZone()
        {
            // Zone tab indexes match row numbers, so index 1 is the first job row. The result is
            // null when no jobs are loaded.
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }//end SetToFirstDrillZone

        /// <summary>
        /// This is the same as the SetToFirstDrillZone, but instead if parks the cursor to the 
        /// last zone initializy.  It is used if the dashboard tab is moving from one panel to another
        /// and the previous panel is supposed to be its last active zone.
        /// </summary>
        public void SetToLastDrillZone()
        {
            // _lastZoneTabIndex is the highest filled row, as recorded by CreateZones.
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._lastZoneTabIndex);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }//end SetToLastDrillZone

        /// <summary>
        /// This is the same as the DashboardPanelDoubleClick event.  This is set to be called
        /// by the dasboardtab when the user is on the tabbed dashboard and hits enter
        /// when there is a currentzone. Also called by the the double click event for the
        /// base dashboard.
        /// </summary>
        public void ReturnKeyPressed()
        {
            this.DrillDown();
        }

        /// <summary>
        /// This is called by the dasboard to clean up the panel completely.  Anything that
        /// needs to be cleaned up, should be done here.  Hopefully nothing is ever need to be
        /// done like this, but just in case.
        /// </summary>
        public void CleanUp()
        {
            this._currentZone = null;
            this.Invalidate(true);
        }//end CleanUp

        /// <summary>
        /// This simply tells the panel that it is about to be printed.  This is so that 
        /// we can hide the help and edit buttons before we take it to page and not just
        /// count on the user to move the mouse off the panel so that these buttons are hidden.
        /// </summary>
        public void CleanForPrinting()
        {
            // The current values are saved first so that ResetForPrinting can restore them. The
            // two calls must be used as a pair, or the edit and help buttons stay hidden.
            this.ShowEditState = this.ShowEdit;
            this.ShowEdit = false;

            this.ShowHelpState = this.ShowHelp;
            this.ShowHelp = false;

            this.IsPrinting = true;
            this.Invalidate(true);
        }//end CleanForPrinting


        /// <summary>
        /// This is called by the dashboard to reset the dash board panel to the original
        /// ShowEdit and ShowHelp settings from before we printed.
        /// </summary>
        public void ResetForPrinting()
        {
            // This restores the values saved by CleanForPrinting.
            this.ShowEdit = this.ShowEditState;
            this.ShowHelp = this.ShowHelpState;

            this.IsPrinting = false;
            this.Invalidate(true);
        }//end ResetForPrinting

        /// <summary>
        /// This is whats called when the user presses Tab (or Shift Tab) on the 
        /// dashboard tab.  This will then give us the opportunity to decide what to do.
        /// We can either stay on this panel and move to the next or previous zone (get the
        /// zone knowledge from the DashboardZoneManager), or we can report back to the
        /// DashboardTab that we are at the end or beginning of our zones and it is time to 
        /// move to the next or previous panel.
        /// </summary>
        /// <param name="isShiftTab">This is weither or not the shift tab is also
        /// being pressed.  True the DashboardTab is wanting to do a shift tab.</param>
        /// <returns>This returns eDashboardPanelTabResult.  This enum has the 
        /// following three options we want to know if we have a zone to go to on the panel,
        /// move to the next panel, or move to the previous panel.</returns>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            DashboardDrillZoneManager zoneMgr = DashboardDrillZoneManager.DefInstance;
            if (isShiftTab == false)
            {
                if (this._currentZone == null)
                {
                    // With no current zone, Tab enters at the first row. It falls through to the
                    // next panel only when the panel has no rows.
                    this._currentZone = zoneMgr.GetZoneByTabIndex(this.PanelGUID, 1);
                    if (this._currentZone != null)
                    {
                        //We were in between zones, but now we are positioned to the first zone
                        //so just invalidate and position the cursor
                        this.JobsRetentionFromPayablesPanel.Invalidate();
                        this.PositionCursorToZone();
                        
                        return (eDashboardPanelTabResult.OK);
                    }

                    //We aren't in a zone now, and it was null to start with so
                    //tell them we are moving to the next panel
                    this.CleanUp();
                    return (eDashboardPanelTabResult.NextPanel);
                }

                //We know we have a current zone
                //so get the next zone according to the tab index
                this._currentZone = zoneMgr.GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex + 1);
                if (this._currentZone != null)
                {
                    //We found a new zone so invalidate and position the cursor
                    this.JobsRetentionFromPayablesPanel.Invalidate();
                    this.PositionCursorToZone();

                    return (eDashboardPanelTabResult.OK);
                }

                //We didn't find the new zone so tell them we are moving to 
                //the next panel.
                this.CleanUp();
                return (eDashboardPanelTabResult.NextPanel);
            }

            //We are doing a Shift + Tab so lets find our way back
            if (this._currentZone == null)
            {
                //There wasn't a current zone so tell them we are moving
                //to the previous panel.
                return (eDashboardPanelTabResult.PreviousPanel);
            }

            // Moving back from row 1 asks for index 0, which has no zone, so focus passes to the
            // previous panel.
            this._currentZone = zoneMgr.GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex - 1);
            if (this._currentZone != null)
            {
                //There was a new current zone so position the cursor and 
                //invalidate the panel.
                this.JobsRetentionFromPayablesPanel.Invalidate();
                this.PositionCursorToZone();

                return (eDashboardPanelTabResult.OK);
            }

            //We didn't find one so tell them we are moving to the previous panel.
            this.CleanUp();
            return (eDashboardPanelTabResult.PreviousPanel);
        }//end TabPressed
        #endregion

        #region Clear Panel
        /// <summary>
        /// This method clears out everything in this panel
        /// </summary>
        public void ClearData()
        {
            //We only have one thing that need to be cleaned
            this.ClearJobs();
        }
        #endregion

        #region private helper functions
        /// <summary>
        /// This function is here to create the zones.
        /// The first thing we need to do is remove all the previous zones for this
        /// panel, then add a zone for each job that is shown.
        /// </summary>
        private void CreateZones()
        {
            //First we need to remove all the zones for this panel.
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);

            // A zone is added only for rows whose amount label has text. ClearJobs must run before
            // a reload, or rows left from the previous load would get zones too.
            for (int Index = 1; Index <= 6; Index++)
            {
                if (this.lblRetain[Index].Text.Length > 0)
                {
                    this.AddZone(Index);
                    // After the loop this holds the highest filled row, which is where
                    // SetToLastDrillZone lands.
                    this._lastZoneTabIndex = Index;
                }
            }
        }//end CreateZones
        
        /// <summary>
        /// This helper function simply does the work of creating a DashbaordZone
        /// so we can use it in the current zone logic.
        /// </summary>
        private void AddZone(int zoneIndex)
        {
            DashboardPanelZone zone = new DashboardPanelZone();

            zone.TabIndex = zoneIndex;
            // The job label reads "number - name", so the parsed leading number becomes the job
            // number used for the drill-down. For example, "1042 - Main St" gives "1042".
            zone.ID = MBString.Str_Num_Val(this.lblJobName[zoneIndex].Text).ToString();
            zone.DashboardType = this.DashboardPanelType;
            zone.PanelGUID = this.PanelGUID;
            zone.DashboardDrillType = eDashboardDrillType.JobsRetentionFromPayables;

            // The box starts one buffer up and to the left of the job name label.
            zone.Left = this.lblJobName[zoneIndex].Left - this._buffer;
            zone.Top = this.lblJobName[zoneIndex].Top - this._buffer;

            // The box spans from the left edge of the job name to the right edge of the amount,
            // plus a buffer on each side. With the designer layout and a buffer of 4, the width is
            // 305 - 17 + 100 + 8 = 396 and the height is 13 + 8 = 21.
            zone.Width = this.lblRetain[zoneIndex].Left - this.lblJobName[zoneIndex].Left + this.lblRetain[zoneIndex].Width + (this._buffer * 2);
            zone.Height = this.lblRetain[zoneIndex].Height + (this._buffer * 2);

            //Add it to the zone manager so we can work with it
            DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
        }//end AddZone

        /// <summary>
        /// This is the key function which is called whenever a mouse hover hits a zone
        /// or the tab key is pressed.  We let the zone manager work with drawing the zone
        /// right now.  We just do some work here to make the panel current etc so
        /// that the user knows that they are now working in this panel.
        /// </summary>
        /// <param name="mouseZone">This is the current mouse zone.</param>
        /// <param name="gfx">This is the graphics object that the zone manager
        /// be using to draw the highlight box.</param>
        private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx)
        {
            // Outside any zone, only the cursor is reset. Nothing is highlighted and the current
            // panel is not changed.
            if (mouseZone == null)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }//end if

            this.Cursor = this.DrillCursor;

            // Hovering over or tabbing into a row makes this the current dashboard panel.
            DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);

            //We are trying to do some work, because we are a tabbed dashboard and the current tab and
            //the current panel don't match
            if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch() == true)
            {
                this.TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);
            }

            DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
        }//end HighlightZone
        
        /// <summary>
        /// This is called when the user double clicks on the dashboard or 
        /// presses enter when there is a current DashboardZone.  Here we 
        /// make the call to the DashboardDrillZoneManager to run the
        /// proper code.
        /// </summary>
        private void DrillDown()
        {
            if (this._currentZone != null)
            {
                // The cancel control is shown only while the drill-down runs.
                MyDashboard.DefInstance.ShowCancel();
                DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(this._currentZone);
                MyDashboard.DefInstance.HideCancel();
            }
        }//end DrillDown

        /// <summary>
        /// This is called whenever we are coming out of a panel cause we pressed
        /// tab to do it.  When this happens, we place the cursor where the current
        /// zone is located at so that it will always look like we were interacting
        /// with the dashboard.
        /// </summary>
        private void PositionCursorToZone()
        {
            int initialWidth = 0;
            int initialHeight = 0;
            
            if (this._currentZone != null)
            {
                //We need to calculate where the main Outlook bar is and then use that in addition
                //to our own panel and zone locations to place the cursor.
                initialHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
                initialWidth = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;

                // The cursor is placed on the zone's top-left corner, reached through the form,
                // this panel and the inner panel.
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point(this.ParentForm.Left + this.Left + initialWidth + this.JobsRetentionFromPayablesPanel.Left + this._currentZone.Left,
                                                                       this.ParentForm.Top + this.Top + initialHeight + this.JobsRetentionFromPayablesPanel.Top +  this._currentZone.Top);
            }
        }//end PositionCursorToZone
        #endregion

        #region Mouse Events
               
        private void JobsRetentionFromPayables_MouseLeave(object sender, EventArgs e)
        {
            this.CleanUp();
        }//end JobsRetentionFromPayables_MouseLeave

        private void JobsRetentionFromPayables_PanelEditClicked(object sender)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The saved default is read before and after the dialog. The panel reloads only
                // when the dialog changed it.
                string dashDef = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = this.PanelGUID;
                DashboardGenericDefaults.DefInstance.DashboardPanelType = this.DashboardPanelType;

                FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);

                string newDashDef = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                if (dashDef != newDashDef)
                {
                    // The labels are cleared first so that rows from the old job list do not
                    // remain or get zones.
                    this.ClearJobs();
                    this.Populate(connection);
                }
                else
                {
                    // An unchanged, empty default means no job list was ever chosen.
                    if (newDashDef.Length == 0)
                    {
                        lblNoJobsFound.Text = "No jobs selected";
                        lblNoJobsFound.BringToFront();
                        lblNoJobsFound.Visible = true;
                    }
                }
            }
        }//end JobsRetentionFromPayables_PanelEditClicked

        private void JobsRetentionFromPayables_TitleMouseDown(object sender, MouseEventArgs e)
        {
            // The title mouse-down is passed on with this panel's GUID, so the receiver knows
            // which panel was pressed.
            this.OnMouseDownPanelTitle(sender, (new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID)));
        }
        
        private void JobsRetentionFromPayablesPanel_Paint(object sender, PaintEventArgs e)
        {
            // The inner panel is cleared to white before the highlight box is drawn on each paint.
            e.Graphics.Clear(Color.White);
            HighlightZone(this._currentZone, e.Graphics);
        }

        private void JobsRetentionFromPayablesPanel_MouseLeave(object sender, EventArgs e)
        {
            this.CleanUp();
        }

        private void JobsRetentionFromPayablesPanel_Leave(object sender, EventArgs e)
        {
            this.CleanUp();
        }

        private void JobsRetentionFromPayablesPanel_Click(object sender, EventArgs e)
        {
            this.DrillDown();
        }

        private void JobsRetentionFromPayablesPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Each move recomputes the zone under the mouse. Off any row this is null, and the
            // next paint resets the cursor.
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(this.PanelGUID, e.X, e.Y);
            this.JobsRetentionFromPayablesPanel.Invalidate();
        }
        #endregion
      
        private void JobsRetentionFromPayables_Leave(object sender, EventArgs e)
        {
            this.CleanUp();
        }

        private void JobRetentionFromPayables_PanelHelpClicked(object sender)
        {
            // The help topic is the same in both editions; only the edition is passed to the help
            // manager.
            using (ZalriRix.HelpViewer.HelpManager hm = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                hm.ShowHelp((int)ZalriRix.HelpViewer.HelpTopic.Transaction_Retention_from_Payables_By_Jobs);
            }
        }

        #region JobsList

        private void ClearJobs()
        {

            for (int Index = 1; Index < 7; Index++)
            {
                this.lblJobName[Index].Text = "";
                this.lblRetain[Index].Text = "";
            }

            // The column heading is hidden until LoadJobs finds at least one job.
            this.lblRetainHead.Visible = false;
        }

        private void LoadJobs(Connection connection)
        {
            Cursor.Current = Cursors.WaitCursor;

            eDashboardPanelDefaultType defaultType = eDashboardPanelDefaultType.Unknown;
            string defaultCriteria = string.Empty;
            string defaultName = string.Empty;

            // The saved default is a tab-separated string of type, criteria and display name. Each
            // Str_Nxt_Stx call takes the next field off the front of dashDef.
            string dashDef = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
            if (dashDef.Length > 0)
            {
                // The type is stored as a number and cast to the enum. An empty default leaves it
                // as Unknown.
                defaultType = (eDashboardPanelDefaultType)(int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dashDef, "\t"));
                defaultCriteria = MBString.Str_Nxt_Stx(ref dashDef, "\t");
                defaultName = MBString.Str_Nxt_Stx(ref dashDef, "\t");
            }

            GetJobRetention(connection, defaultType, defaultCriteria, defaultName);

            Cursor.Current = Cursors.Default;
        }

        private void GetJobRetention(Connection connection, eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName)
        {

            // Seven entries so that rows can be filled from index 1, matching the label arrays.
            string[] jobNames = new string[7];
            for (int index = 0; index < jobNames.Length; index++)
            {
                jobNames[index] = "";
            }

            decimal[] jobRetain = new decimal[7];
            for (int index = 0; index < jobRetain.Length; index++)
            {
                jobRetain[index] = 0;
            }


            // A saved display name takes priority over the captions built below.
            if (defaultName.Length > 0)
            {
                lblNoJobsFound.Text = defaultName;
                lblNoJobsFound.Visible = true;
            }
            else
            {
                lblNoJobsFound.Text = string.Empty;

                //We need to check if its a project manager, then
                //build where the label should be
                if (defaultType == eDashboardPanelDefaultType.ListJobsForProjectManager)
                {
                    // For project managers the criteria begin with the employee record number,
                    // followed by the '¥' separator and then the job list.
                    if (defaultCriteria.Contains(Convert.ToString('¥')))
                    {
                        string employRecnum = defaultCriteria.Substring(0, defaultCriteria.IndexOf(Convert.ToString('¥')));

                        if (employRecnum.Trim().Length > 0)
                        {
                            // The employee field returns first and last name separated by a tab.
                            string employ = MiddleMan.GetField(connection, "employ", "fstnme,lstnme", employRecnum, "recnum");

                            string fstnme = MBString.Str_Nxt_Stx(ref employ, "\t");
                            string lstnme = MBString.Str_Nxt_Stx(ref employ, "\t");

                            this.lblNoJobsFound.Text = "Jobs managed by " + fstnme + " " + lstnme;
                            this.lblNoJobsFound.Visible = true;
                        }
                    }
                }

                if (defaultType == eDashboardPanelDefaultType.ListMyJobs)
                {
                    lblNoJobsFound.Text = "My Jobs";
                    lblNoJobsFound.Visible = true;
                }
            }

            string qy = string.Empty;
            string selectStr = "actrec.recnum,actrec.jobnme";
            if (defaultType == eDashboardPanelDefaultType.ListJobsForProjectManager || defaultType == eDashboardPanelDefaultType.ListJobsForSuperintendent ||
                defaultType == eDashboardPanelDefaultType.ListMyJobs)
            {
                // This drops the employee part up to '¥', leaving only the comma-separated job
                // record numbers.
                MBString.Str_Nxt_Stx(ref defaultCriteria, Convert.ToString('¥'));

                if (defaultCriteria.Contains(","))
                {
                    //Build search string for mulitple criteria
                    string seperator = "";
                    string sqlSearch = "(";
                    // Each job number is parsed to a number before it is added to the query. For
                    // example, "12,15" gives "(actrec.recnum = 12 Or actrec.recnum = 15)".
                    while (defaultCriteria.Length > 0)
                    {
                        sqlSearch += seperator + "actrec.recnum = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, ",")).ToString();
                        seperator = " Or ";
                    }
                    sqlSearch += ")";

                    // Only jobs whose status has a sysjob value from 3 to 5 are listed.
                    qy = "Select " + selectStr +
                         " From actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum" +
                         " where jobsts.sysjob between 3 and 5 And " + sqlSearch;
                }
                else
                {
                    qy = "Select " + selectStr +
                         " From actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum" +
                         " where jobsts.sysjob between 3 and 5 And actrec.recnum = " + MBString.Str_Num_Val(defaultCriteria).ToString();
                }

            }
            

            string[] data = new string[3];
            int pos = 0;
            RowData rd = connection.ReadData(qy);
            List<string> fieldData = rd.GetFieldData();
            foreach (string str in fieldData)
            {
                // Row fields are read starting at index 1: index 1 is the record number and index
                // 2 is the job name.
                data = MBString.ConvertToStringArray(str);

                pos += 1;
                // Only six rows fit in the panel, so any rows after the sixth are ignored.
                if (pos > 6)
                {
                    break;
                }
                decimal jobNumber = MBString.Str_Num_Val(data[1]);
                jobNames[pos] = jobNumber.ToString() + " - " + data[2];
                // This runs one query per listed job to total its amount owed.
                jobRetain[pos] = GetJobRetainage(connection, jobNumber);
            }


            for (int Index = 1; Index < jobNames.Length; Index++)
            {
                // Rows with no job are left as they are, which is empty after ClearJobs.
                if (jobNames[Index].Length > 0)
                {
                    this.lblJobName[Index].Text = jobNames[Index];
                    this.lblRetain[Index].Text = MBString.Str_Fmt_Cur(jobRetain[Index]);
                }
            }

            // Rows fill from 1, so an empty first row means no jobs were found.
            if (this.lblJobName[1].Text != "")
            {
                this.lblRetainHead.Visible = true;
            }
            else
            {
                // Brought to the front so the message is not hidden behind the empty row labels.
                this.lblNoJobsFound.BringToFront();
                this.lblNoJobsFound.Visible = true;
            }
        }

        private decimal GetJobRetainage(Connection connection, decimal jobNumber)
        {
            string fldName = "retain";
            // The Industry edition reads the holdback-remaining column in place of retention.
            if (GateKeeper.GetProductEdition() == ProductEdition.Industry)
            {
                fldName = "hldrem";
            }
            // Only invoices with a nonzero amount and a status below 4 are counted.
            string qy = "Select " + fldName + " From acpinv Where " + fldName + " <> 0 And status < 4" + " And jobnum = " + jobNumber.ToString();

            string[] data = new string[2];
            decimal rTot = 0;

            RowData rd = connection.ReadData(qy);
            List<string> fieldData = rd.GetFieldData();
            foreach (string str in fieldData)
            {
                data = MBString.ConvertToStringArray(str);
                // With no matching invoices the total stays 0.
                rTot += MBString.Str_Num_Val(data[1]);
            }

            return rTot;
        }

        #endregion

    }
}
