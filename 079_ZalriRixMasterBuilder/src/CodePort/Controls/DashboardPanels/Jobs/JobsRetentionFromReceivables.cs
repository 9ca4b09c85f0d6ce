/*
 * Shows up to six jobs with their receivable retention totals on a dashboard panel and lets the
 * user drill into any row by mouse, click, Tab or Return. Populate reads the panel's saved
 * default, queries the matching jobs, sums retention per job from invoice rows, and writes the
 * results into two parallel label arrays indexed 1 to 6. CreateZones then registers one drill zone
 * per filled row with the shared DashboardDrillZoneManager under PanelGUID, so each zone's tab
 * index equals its row number. _currentZone is the single shared selection: mouse moves and Tab
 * presses set it, leave events clear it, Paint highlights it, and click or Return drills into it.
 * The constructor must wire the label arrays before any Populate call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
    public partial class JobsRetentionFromReceivables : DashboardPanel, IDashboard
    {
        /// <summary>
        /// Raised from HighlightZone with the panel manager's TabToken when the manager reports
        /// that the tab panel and the current panel disagree.
        /// </summary>
        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

        /// <summary>
        /// Holds the edit-button flag while printing: CleanForPrinting saves it here and
        /// ResetForPrinting puts it back.
        /// </summary>
        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }

        /// <summary>
        /// Zone under the mouse or keyboard focus; null means nothing is highlighted, and DrillDown
        /// and PositionCursorToZone then do nothing.
        /// </summary>
        private DashboardPanelZone _currentZone;
        /// <summary>
        /// Tab index of the last row given a zone by CreateZones, used as the target of
        /// SetToLastDrillZone.
        /// </summary>
        private int _lastZoneTabIndex;

        /// <summary>
        /// Padding in pixels added around each zone, scaled by DPI and truncated; a factor of 1.25
        /// gives 5.
        /// </summary>
        private int _buffer = (int)(4 * GlobalConstants.dpiFactor);
        private string _panelGUID = String.Empty;

        /// <summary>
        /// Slot 0 is never filled, so a row number 1 to 6 indexes the designer label for that row
        /// directly.
        /// </summary>
        public DashboardLabel[] lblJobName = new DashboardLabel[7];
        public DashboardLabel[] lblRetain = new DashboardLabel[7];

        public JobsRetentionFromReceivables()
        {
            // The designer fields must exist before the two Initialize methods copy them into the
            // arrays.
            InitializeComponent();
            this.InitializelblRetain();
            this.InitializelblJobName();

            // In this edition the panel is titled for holdback, and GetJobRetainage sums a
            // different column under the same test.
            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.NonGovernmentWithAdvanced)
            {
                base.TitleText = "Receivable Holdback";
                this.lblRetainHead.Text = "Holdback";
            }
        }

        #region IDashboard Members

        public eDashboardPanelType DashboardPanelType
        {
            get { return PanelType; }
        }

        public string PanelGUID
        {
            get { return _panelGUID; }
            // Also stores the value in BasePanelGUID so the base panel uses the same key as the
            // zones and saved defaults.
            set { base.BasePanelGUID = _panelGUID = value; }
        }

        public void MakeFirstSelection()
        {
            JobsRetentionFromReceivables_PanelEditClicked(this);
        }

        public void StopQuery()
        {
            // Do nothing for this panel since it does not have a long running query.
        }

        /// <summary>
        /// Order matters: CreateZones reads the label texts and positions that LoadJobs has just
        /// written, then the repaint drops any stale highlight.
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            this.LoadJobs(connection);
            this.CreateZones();
            this.JobsRetentionFromReceivablesPanel.Invalidate();
        }

        public void SetToFirstDrillZone()
        {
            // Row 1 always has tab index 1, so this selects the top job when one was loaded.
            _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        public void SetToLastDrillZone()
        {
            _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _lastZoneTabIndex);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        public void ReturnKeyPressed()
        {
            DrillDown();
        }

        public void CleanUp()
        {
            _currentZone = null;
            this.Invalidate(true);
        }

        public void CleanForPrinting()
        {
            ShowEditState = ShowEdit;
            ShowEdit = false;
            ShowHelpState = ShowHelp;
            ShowHelp = false;
            IsPrinting = true;
            this.Invalidate(true);
        }

        public void ResetForPrinting()
        {
            ShowEdit = ShowEditState;
            ShowHelp = ShowHelpState;
            IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Forward Tab asks the manager for the next tab index and backward for the previous one; a
        /// null answer means the end was passed, so the selection is cleared and the caller is told
        /// to change panel. With three jobs and row 3 selected, Tab asks for 4, gets null and
        /// returns NextPanel.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            if (!isShiftTab)
            {
                if (_currentZone == null)
                {
                    _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
                    if (_currentZone != null)
                    {
                        this.JobsRetentionFromReceivablesPanel.Invalidate();
                        this.PositionCursorToZone();
                        return eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        CleanUp();
                        return eDashboardPanelTabResult.NextPanel;
                    }
                }
                else
                {
                    _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex + 1);
                    if (_currentZone != null)
                    {
                        this.JobsRetentionFromReceivablesPanel.Invalidate();
                        this.PositionCursorToZone();
                        return eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        CleanUp();
                        return eDashboardPanelTabResult.NextPanel;
                    }
                }
            }//if not shift tab
            else if (_currentZone == null)
            {
                // Shift+Tab with nothing selected hands focus straight back to the previous panel.
                return eDashboardPanelTabResult.PreviousPanel;
            }
            else
            {
                _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex - 1);
                if (_currentZone != null)
                {
                    this.JobsRetentionFromReceivablesPanel.Invalidate();
                    this.PositionCursorToZone();
                    return eDashboardPanelTabResult.OK;
                }
                else
                {
                    CleanUp();
                    return eDashboardPanelTabResult.PreviousPanel;
                }
            }
        }

        public void ClearData()
        {
            ClearJobs();
        }
        #endregion

        private void CreateZones()
        {
            // Drops this panel's old zones first so repeated Populate calls rebuild rather than
            // add to them.
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);

            for (int counter = 1; counter <= 6; counter++)
            {
                // Only rows whose retention label has text get a zone; ClearJobs empties both
                // labels of every row.
                if (lblRetain[counter].Text.Length > 0)
                {
                    AddZone(counter);
                    _lastZoneTabIndex = counter;
                }
            }
        }

        private void AddZone(int zoneIndex)
        {
            DashboardPanelZone x = new DashboardPanelZone();

            x.TabIndex = zoneIndex;
            // The job label text is built as the record number, " - ", then the name; Str_Num_Val
            // reads it and the result is stored back as a string for the drill-down.
            x.ID = MBString.Str_Num_Val(lblJobName[zoneIndex].Text).ToString();
            x.DashboardType = this.DashboardPanelType;
            x.PanelGUID = this.PanelGUID;
            x.DashboardDrillType = eDashboardDrillType.JobsRetentionFromReceivables;

            // The zone spans from the job label's left edge to the retention label's right edge,
            // padded by _buffer on every side; for row 1 with a buffer of 4 that is left 13, top
            // 36, width 305 - 17 + 100 + 8 = 396, height 21, all in the inner panel's coordinates.
            x.Left = lblJobName[zoneIndex].Left - _buffer;
            x.Top = lblJobName[zoneIndex].Top - _buffer;
            x.Width = lblRetain[zoneIndex].Left - lblJobName[zoneIndex].Left + lblRetain[zoneIndex].Width + (2 * _buffer);
            x.Height = lblRetain[zoneIndex].Height + (2 * _buffer);

            DashboardDrillZoneManager.DefInstance.DashboardZones.Add(x);
        }

        /// <summary>
        /// Called from Paint: with no zone the cursor goes back to default; otherwise the drill
        /// cursor is shown, this panel is made current, and the zone is drawn highlighted.
        /// </summary>
        private void HighlightZone(DashboardPanelZone mouseZone, System.Drawing.Graphics gfx)
        {
            if (mouseZone == null)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }

            this.Cursor = DrillCursor;

            DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
            if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
            {
                this.TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);
            }
            DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
        }
        private void DrillDown()
        {
            if (_currentZone != null)
            {
                // The dashboard's cancel control is shown only for the length of the drill-down
                // run.
                MyDashboard.DefInstance.ShowCancel();
                DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
                MyDashboard.DefInstance.HideCancel();
            }
        }

        private void PositionCursorToZone()
        {
            if (_currentZone != null)
            {
                // The form's outer size minus its client size gives the frame thickness that is
                // added to reach screen coordinates.
                int titleBarHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
                int borderPlusScrollWidth = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;

                // Sums form origin, this control's offset, frame size, inner panel offset and zone
                // offset; a form at (100,50) with frame 16 by 30, control at (10,20), panel at
                // (3,26) and zone at (13,36) puts the cursor at (142,162).
                Cursor.Position = new Point(
                    this.ParentForm.Left + this.Left + borderPlusScrollWidth + this.JobsRetentionFromReceivablesPanel.Left + _currentZone.Left,
                    this.ParentForm.Top + this.Top + titleBarHeight + this.JobsRetentionFromReceivablesPanel.Top + _currentZone.Top);
            }
        }

        private void JobsRetentionFromReceivables_MouseLeave(object sender, EventArgs e)
        {
            CleanUp();
        }

        private void JobsRetentionFromReceivables_PanelEditClicked(object sender)
        {
            // Compares the saved default read before and after the defaults form is shown; only a
            // change clears and repopulates, on this same connection.
            using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string beforeDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = this.PanelGUID;
                DashboardGenericDefaults.DefInstance.DashboardPanelType = this.DashboardPanelType;

                FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);

                string afterDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                if (beforeDefault != afterDefault)
                {
                    ClearJobs();
                    Populate(connection);
                }
                else if (afterDefault.Length == 0)
                {
                    this.lblNoJobsFound.Text = "No jobs selected";
                    this.lblNoJobsFound.BringToFront();
                    this.lblNoJobsFound.Visible = true;
                }
            }
        }

        private void JobsRetentionFromReceivables_TitleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
        }

        private void JobsRetentionFromReceivablesPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The panel is cleared to white on each paint, so a highlight drawn earlier vanishes
            // once _currentZone is null.
            e.Graphics.Clear(Color.White);
            this.HighlightZone(_currentZone, e.Graphics);
        }

        private void JobsRetentionFromReceivablesPanel_MouseLeave(object sender, EventArgs e)
        {
            CleanUp();
        }

        private void JobsRetentionFromReceivablesPanel_Leave(object sender, EventArgs e)
        {
            CleanUp();
        }

        private void JobsRetentionFromReceivablesPanel_Click(object sender, EventArgs e)
        {
            DrillDown();
        }

        private void JobsRetentionFromReceivablesPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Zone lookup uses panel-relative mouse coordinates and gives null outside every zone;
            // the invalidate makes Paint redraw or clear the highlight.
            _currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(PanelGUID, e.X, e.Y);
            this.JobsRetentionFromReceivablesPanel.Invalidate();
        }

        private void JobsRetentionFromReceivables_Leave(object sender, EventArgs e)
        {
            CleanUp();
        }

        private void JobsRetentionFromReceivables_PanelHelpClicked(object sender)
        {
            using (HelpManager hm = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                hm.ShowHelp(2640);
            }
        }

        private void ClearJobs()
        {
            // Empties rows 1 to 6 and hides the header; the registered zones stay until
            // CreateZones runs again.
            for (int i = 1; i < 7; i++)
            {
                lblJobName[i].Text = "";
                lblRetain[i].Text = "";
            }
            lblRetainHead.Visible = false;
        }

        private void LoadJobs(NorveTor.SQL.Connection connection)
        {
            // Wait cursor is shown while the queries run and reset after GetJobRetention returns.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            eDashboardPanelDefaultType type = eDashboardPanelDefaultType.Unknown;
            string criteria = string.Empty;
            string name = string.Empty;

            string defaultValue = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

            // The saved default is tab-separated as type number, criteria and name; when it is
            // empty the type stays Unknown and criteria and name stay empty.
            if (defaultValue.Length > 0)
            {
                type = (eDashboardPanelDefaultType)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultValue, "\t"));
                criteria = MBString.Str_Nxt_Stx(ref defaultValue, "\t");
                name = MBString.Str_Nxt_Stx(ref defaultValue, "\t");
            }

            GetJobRetention(connection, type, criteria, name);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void GetJobRetention(NorveTor.SQL.Connection connection, eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName)
        {
            // Slot 0 of both work arrays is unused so they line up with the label arrays.
            string[] jobName = new string[7];
            for (int i = 0; i < jobName.Length; i++)
            {
                jobName[i] = "";
            }

            decimal[] balDue = new decimal[7];
            for (int i = 0; i < balDue.Length; i++)
            {
                balDue[i] = 0.0M;
            }

            // A saved name becomes the caption; otherwise the caption is derived from the list
            // type below.
            if (defaultName.Length > 0)
            {
                lblNoJobsFound.Text = defaultName;
                lblNoJobsFound.Visible = true;
            }
            else
            {
                lblNoJobsFound.Text = String.Empty;
                if (defaultType == eDashboardPanelDefaultType.ListJobsForProjectManager)
                {
                    // For a project manager list the employee record number comes before the '¥'
                    // separator; a blank number leaves the caption empty.
                    if (defaultCriteria.Contains(Convert.ToString('¥')))
                    {
                        string criteriaEmpRecnum = defaultCriteria.Substring(0, defaultCriteria.IndexOf(Convert.ToString('¥')));
                        if (criteriaEmpRecnum.Trim().Length > 0)
                        {
                            // The first and last name come back tab-separated and are split off in
                            // that order.
                            string employee = MiddleMan.GetField(connection, "employ", "fstnme,lstnme", criteriaEmpRecnum, "recnum");
                            string fstnme = MBString.Str_Nxt_Stx(ref employee, "\t");
                            string lstnme = MBString.Str_Nxt_Stx(ref employee, "\t");
                            lblNoJobsFound.Text = "Jobs managed by " + fstnme + " " + lstnme;
                            lblNoJobsFound.Visible = true;
                        }
                    }
                }
                if (defaultType == eDashboardPanelDefaultType.ListMyJobs)
                {
                    lblNoJobsFound.Text = "My Jobs";
                    lblNoJobsFound.Visible = true;
                }
            }

            string sql = string.Empty;
            string selectColumns = "actrec.recnum,actrec.jobnme";

            // Only these three list types build a query; Str_Nxt_Stx drops the text up to '¥' and
            // the rest is one job number or a comma list. Criteria "12¥5,9" leaves "5,9" and
            // builds "(actrec.recnum = 5 Or actrec.recnum = 9)".
            if (defaultType == eDashboardPanelDefaultType.ListSelectedJobs ||
                defaultType == eDashboardPanelDefaultType.ListJobsForProjectManager ||
                defaultType == eDashboardPanelDefaultType.ListMyJobs
                )
            {
                MBString.Str_Nxt_Stx(ref defaultCriteria, Convert.ToString('¥'));

                if (defaultCriteria.Contains(","))
                {
                    string orClause = "";
                    string parenthesis = "(";
                    while (defaultCriteria.Length > 0)
                    {
                        parenthesis = parenthesis + orClause + "actrec.recnum = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, ",")).ToString();
                        orClause = " Or ";
                    }
                    parenthesis += ")";

                    sql = "Select " + selectColumns + " From actrec,jobsts," +
                      "actrec inner join jobsts on actrec.status = jobsts.recnum " +
                      "where jobsts.sysjob between 3 and 5 And " + parenthesis;
                }
                else
                {
                    sql = "Select " + selectColumns + " From actrec,jobsts," +
                      "actrec inner join jobsts on actrec.status = jobsts.recnum " +
                      "where jobsts.sysjob between 3 and 5 And actrec.recnum = " + MBString.Str_Num_Val(defaultCriteria).ToString();
                }
            }

            string[] jobDetails = new string[3];
            // counter is the 1-based row number, so the seventh result row ends the loop before
            // anything is written.
            int counter = 0;

            RowData rowData = connection.ReadData(sql);
            List<string> fieldData = rowData.GetFieldData();
            foreach (string y in fieldData)
            {
                jobDetails = MBString.ConvertToStringArray(y);
                counter++;
                if (counter > 6)
                {
                    break;
                }

                // Fields are read at indexes 1 and 2, in select column order: record number, then
                // job name.
                decimal jobRecnum = MBString.Str_Num_Val(jobDetails[1]);
                // Record 42 named "Depot" becomes "42 - Depot", the form AddZone later parses the
                // number back from.
                jobName[counter] = jobRecnum + " - " + jobDetails[2];

                balDue[counter] = GetJobRetainage(connection, jobRecnum);
            }

            // Only rows that got a job are written; rows without one keep their current label
            // text.
            for (int i = 1; i < jobName.Length; i++)
            {
                if (jobName[i].Length > 0)
                {
                    lblJobName[i].Text = jobName[i];
                    lblRetain[i].Text = MBString.Str_Fmt_Cur(balDue[i]);
                }
            }

            // Row 1 being filled decides between showing the column header and bringing the
            // caption label to the front.
            if (lblJobName[1].Text != "")
            {
                lblRetainHead.Visible = true;
            }
            else
            {
                this.lblNoJobsFound.BringToFront();
                this.lblNoJobsFound.Visible = true;
            }
        }

        private decimal GetJobRetainage(NorveTor.SQL.Connection connection, decimal jobNumber)
        {
            // The column name is used both as the summed field and in the non-zero filter, so the
            // edition switch changes both together.
            string sql = "retain";

            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.NonGovernmentWithAdvanced)
            {
                sql = "hldrem";
            }

            sql = "Select " + sql + " From acrinv Where " + sql + " <> 0 And status < 4 And jobnum = " + jobNumber;

            // Returns 0 when no invoice row matches the job.
            decimal retage = 0;

            string[] dataFields = new string[2];

            RowData rowData = connection.ReadData(sql);
            List<string> fieldData = rowData.GetFieldData();
            foreach (string x in fieldData)
            {
                dataFields = MBString.ConvertToStringArray(x);
                // Field index 1 is the single selected column; each matching invoice adds its
                // value to the job's total.
                retage += MBString.Str_Num_Val(dataFields[1]);
            }
            return retage;
        }

        private void InitializelblRetain()
        {
            // Wires each array slot to its designer label; slot 0 stays null.
            lblRetain[1] = _lblRetain_1;
            lblRetain[2] = _lblRetain_2;
            lblRetain[3] = _lblRetain_3;
            lblRetain[4] = _lblRetain_4;
            lblRetain[5] = _lblRetain_5;
            lblRetain[6] = _lblRetain_6;
        }

        private void InitializelblJobName()
        {
            lblJobName[1] = _lblJobName_1;
            lblJobName[2] = _lblJobName_2;
            lblJobName[3] = _lblJobName_3;
            lblJobName[4] = _lblJobName_4;
            lblJobName[5] = _lblJobName_5;
            lblJobName[6] = _lblJobName_6;
        }
    }
}
