/*
 * Draws a pie chart that splits job cost amounts into five buckets (material, labor, equipment,
 * subs, other) and lets the user drill into a slice. Populate drives the work: DisplayChart reads
 * the panel's saved default for its GUID, GetJobCostsByCostType turns that default into a query
 * and sums amounts per cost type while a progress bar advances, and the five totals go to the
 * chart. AddZones then registers one drill zone per slice, and a click on a slice finds its zone
 * by point index and runs that zone's drill-down. The blnStopJobQuery flag, set by StopQuery, is
 * checked inside the record loop and after each step, so a cancel skips both the chart and the
 * zones. CleanForPrinting and ResetForPrinting hide the edit and help buttons for printing and
 * then restore them.
 */
namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    using NorveTor.SQL;
    using NorveTor.SQL.Clauses;
    using ZalriRix.MasterBuilder;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.Forms.Main;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using ZalriRix.DataAccess;
    using ZalriRix.Messaging;
    using ZalriRix.StringUtilities;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Windows.Forms;
    using Sage.Diagnostics;

    public partial class JobCostsByCostType : DashboardPanel, IDashboard
    {
        /// <summary>
        /// Set to true by StopQuery and checked in the record loop, in DisplayChart and in
        /// Populate; once set, those steps end early.
        /// </summary>
        private bool blnStopJobQuery;
        private DoubleBufferPanel jobCostsByCostTypePanel;
        public Label lblAnalyzingData;
        public ProgressBar pbarJobCosts;
        private Chart chart1;

        /// <summary>
        /// chart1_MouseClick compares this result with the parent's handle, so a drill-down runs
        /// only while the parent is the active window.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
        public static extern int GetActiveWindow();

        /// <summary>
        /// Holds the ShowEdit value saved by CleanForPrinting, which ResetForPrinting puts back.
        /// </summary>
        public bool ShowEditState { get; set; }

        public bool ShowHelpState { get; set; }

        /// <summary>
        /// _criteria keeps the where-clause fragment for the current filter and is cleared at the
        /// start of each load; _chartSubTitle is the subtitle passed to the pie chart.
        /// </summary>
        private string _criteria = string.Empty;
        private string _chartSubTitle = string.Empty;
        private string _panelGUID = string.Empty;

        public JobCostsByCostType()
        {
            this.InitializeComponent();
        }

        public eDashboardPanelType DashboardPanelType
        {
            get
            {
                return this.PanelType;
            }
        }

        /// <summary>
        /// Setting this also sets BasePanelGUID. The GUID is the key for the saved default and the
        /// drill zones, so it has to be set before Populate runs.
        /// </summary>
        public string PanelGUID
        {
            get
            {
                return this._panelGUID;
            }

            set
            {
                BasePanelGUID = value;
                this._panelGUID = value;
            }
        }

        public void MakeFirstSelection()
        {
        }

        public void StopQuery()
        {
            this.blnStopJobQuery = true;
        }

        /// <summary>
        /// The chart is built first and the drill zones are added after it. A cancel raised during
        /// the query leaves the old zones in place and skips the repaint.
        /// </summary>
        public void Populate(Connection connection)
        {
            this.DisplayChart(connection);

            if (this.blnStopJobQuery)
            {
                return;
            }

            this.AddZones();
            this.Invalidate();
        }

        /// <summary>
        /// The zones carry no position, so this and SetToLastDrillZone both put the cursor at the
        /// inner panel's corner.
        /// </summary>
        public void SetToFirstDrillZone()
        {
            this.PositionCursorToZone();
        }

        public void SetToLastDrillZone()
        {
            this.PositionCursorToZone();
        }

        public void ReturnKeyPressed()
        {
        }

        public void CleanUp()
        {
            this.Invalidate(true);
        }

        /// <summary>
        /// Must be paired with ResetForPrinting. A second call before the reset would save the
        /// already-cleared false values as the state to restore.
        /// </summary>
        public void CleanForPrinting()
        {
            this.ShowEditState = ShowEdit;
            ShowEdit = false;
            this.ShowHelpState= ShowHelp;
            ShowHelp = false;

            IsPrinting = true;

            this.Invalidate(true);
        }

        public void ResetForPrinting()
        {
            ShowEdit = this.ShowEditState;
            ShowHelp = this.ShowHelpState;
            IsPrinting = false;

            this.Invalidate(true);
        }

        #region tabs

        /// <summary>
        /// The panel has no internal tab stops, so either direction cleans up and passes focus to
        /// the neighbouring panel.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            if (isShiftTab == false)
            {
                this.CleanUp();
                return eDashboardPanelTabResult.NextPanel;
            }

            this.CleanUp();
            return eDashboardPanelTabResult.PreviousPanel;
        }

        #endregion


        public void ClearData()
        {
            this.chart1.Visible = false;
        }

        private void DisplayChart(Connection connection)
        {
            DataTable dataTable = null;
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                this.lblAnalyzingData.BringToFront();
                this.lblAnalyzingData.Visible = true;
                this.Refresh();

                eDashboardPanelDefaultType defType = eDashboardPanelDefaultType.Unknown;
                string criteria = string.Empty;
                string name = string.Empty;
                string dashboardDefaultString = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
                if (dashboardDefaultString.Length > 0)
                {
                    // The saved default is tab-separated: type number, then criteria, then display
                    // name. Each Str_Nxt_Stx call takes the next field off the front of the
                    // string. If nothing is saved, defType stays Unknown, which matches no case in
                    // the query switch.
                    defType = (eDashboardPanelDefaultType)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dashboardDefaultString, "\t"));
                    criteria = MBString.Str_Nxt_Stx(ref dashboardDefaultString, "\t");
                    name = MBString.Str_Nxt_Stx(ref dashboardDefaultString, "\t");
                }
                double[] jobCosts = this.GetJobCostsByCostType(connection, defType, criteria, name);
                if (this.blnStopJobQuery)
                {
                    return;
                }

                // Two unnamed columns: the value first and the label second. Row n holds slot n,
                // which is cost type n+1.
                dataTable = new DataTable();
                dataTable.Columns.Add("", typeof(double));
                dataTable.Columns.Add("", typeof(string));

                // Only the first five slots of the returned array are charted.
                for (int counter = 0; counter < 5; counter++)
                {
                    List<object> rowInfo = new List<object>();
                    rowInfo.Add(jobCosts[counter]);
                    dataTable.Rows.Add(rowInfo.ToArray());
                }

                dataTable.Rows[0][1] = "Mat'l";
                dataTable.Rows[1][1] = "Labor";
                dataTable.Rows[2][1] = "Eqpmt";
                dataTable.Rows[3][1] = "Subs";
                dataTable.Rows[4][1] = "Other";

                GraphFunctions.DisplayDashboardPieChart(this.chart1, dataTable, GraphFunctions.ValueType.Percent, this.Font.FontFamily, this._chartSubTitle);

                this.chart1.Visible = true;

                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            catch (Exception exc)
            {
                Log.Exception(exc);

                System.Windows.Forms.Cursor.Current = Cursors.Default;
                MBMessageBox.mbMsgBox("Unable to display the Job Costs by Cost Type chart. " + exc.Message);
            }
        }

        /// <summary>
        /// Zeroes and hides the progress bar and the label. The refresh is requested only on the
        /// cancel path, so the cleared indicators repaint at once.
        /// </summary>
        private void Hide_Query_Progress(bool blnRefreshWindow)
        {
            this.pbarJobCosts.Visible = false;
            this.pbarJobCosts.Value = 0;
            this.pbarJobCosts.SendToBack();
            this.lblAnalyzingData.Visible = false;
            this.lblAnalyzingData.SendToBack();

            if (blnRefreshWindow)
            {
                this.Refresh();
            }
        }

        private double[] GetJobCostsByCostType(Connection connection, eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName)
        {
            // Ten slots are allocated, but the clamp below only ever writes to slots 0 through 4.
            double[] jobCostsByCostType = new double[10];

            #region Initalize Job Costs
            for (int counter = 0; counter < jobCostsByCostType.Length; counter++)
            {
                jobCostsByCostType[counter] = 0;
            }
            #endregion

            string fields = "jobcst.csttyp,jobcst.cstamt";
            string query = string.Empty;
            this._criteria = string.Empty;

            switch (defaultType)
            {
                case eDashboardPanelDefaultType.AllJobs:
                    _chartSubTitle = "All jobs";
                    query = "Select " + fields + " From jobcst Where jobcst.status = 1";
                    break;

                case eDashboardPanelDefaultType.JobsForProjectManager:
                    // The lookup returns the employee's fstnme and lstnme joined by a tab, and
                    // both parts go into the subtitle.
                    string name = MiddleMan.GetField(connection, "employ", "fstnme,lstnme", MBString.Str_Num_Val(defaultCriteria).ToString(), "recnum");
                    string first = MBString.Str_Nxt_Stx(ref name, "\t");
                    string middle = MBString.Str_Nxt_Stx(ref name, "\t");
                    _chartSubTitle = "Jobs managed by " + first + " " + middle;

                    query = "Select " + fields + " From jobcst,actrec,jobcst inner join actrec on jobcst.jobnum = actrec.recnum Where jobcst.status = 1 And actrec.sprvsr = " + MBString.Str_Num_Val(defaultCriteria).ToString();
                    this._criteria = "actrec.sprvsr = " + MBString.Str_Num_Val(defaultCriteria).ToString();
                    break;

                case eDashboardPanelDefaultType.MyJobs:
                    //Same as JobsForProjectManager, but get employee number for logged in user
                    string usrNme = MBString.Str_Pad_Wrd(GlobalConstants.CurUsr, 128, false);
                    // The current user name is padded to 128 characters before it is matched
                    // against usrnme to fetch empnum. That employee number then filters on
                    // actrec.sprvsr, as in the project-manager case.
                    var empNbr = MBString.Str_Num_Val(MiddleMan.GetField(connection, "usrlst", "empnum", usrNme, "usrnme"));

                    _chartSubTitle = "All my jobs";
                    query = "Select " + fields + " From jobcst,actrec,jobcst inner join actrec on jobcst.jobnum = actrec.recnum Where jobcst.status = 1 And actrec.sprvsr = " + empNbr.ToString();
                    this._criteria = "actrec.sprvsr = " + empNbr.ToString();
                    break;

                case eDashboardPanelDefaultType.SelectedJobs:
                    // A comma means a list of jobs joined with Or; otherwise the criteria is a
                    // single job number.
                    if (defaultCriteria.Contains(",") == true)
                    {
                        if (defaultName.Length > 0)
                        {
                            _chartSubTitle = defaultName;
                        }
                        else
                        {
                            _chartSubTitle = "Jobs " + defaultCriteria;
                        }

                        string jobOption = string.Empty;
                        string joblist = "(";
                        // The loop runs until the criteria string is used up. For example, "12,15"
                        // gives "(jobcst.jobnum = 12 Or jobcst.jobnum = 15)". Each item passes
                        // through Str_Num_Val, so the clause only ever holds numbers.
                        while (defaultCriteria.Length > 0)
                        {
                            joblist += jobOption + "jobcst.jobnum = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, ",")).ToString();
                            jobOption = " Or ";
                        }

                        joblist += ")";
                        query = "Select " + fields + " From jobcst Where jobcst.status = 1 And " + joblist;
                        this._criteria = joblist;
                    }
                    else
                    {
                        // A saved display name takes precedence. Otherwise the subtitle is built
                        // from the job number and its actrec short name.
                        string jobNumber = MBString.Str_Num_Val(defaultCriteria).ToString();
                        string jobName = MiddleMan.GetField(connection, "actrec", "shtnme", MBString.Str_Num_Val(defaultCriteria).ToString(), "recnum");
                        if (defaultName.Length > 0)
                        {
                            _chartSubTitle = defaultName;
                        }
                        else
                        {
                            _chartSubTitle = "Job " + jobNumber + " - " + jobName;
                        }
                        query = "Select " + fields + " From jobcst Where jobcst.status = 1 And jobcst.jobnum = " + jobNumber;
                        _criteria = "jobcst.jobnum = " + jobNumber;
                    }
                    break;
            }

            // The progress bar is shown just before the query and hidden again by
            // Hide_Query_Progress on both the normal and the cancel path.
            this.pbarJobCosts.BringToFront();
            this.pbarJobCosts.Visible = true;

            string[] jobcst = new string[3];

            var dr = connection.ReadData(query);

            List<string> data = dr.GetFieldData();

            //------------------------------------------------
            // Compute Zone Totals
            //------------------------------------------------
            if (data.Count > 0)
            {
                int ctr = 0;
                foreach (string record in data)
                {
                    // In the converted record, index 1 holds csttyp and index 2 holds cstamt,
                    // matching the order of the selected fields.
                    jobcst = MBString.ConvertToStringArray(record);

                    ctr += 1;
                    // Integer percent of records done: the 3rd of 8 records gives 300 / 8 = 37.
                    // DoEvents lets the bar repaint and lets a StopQuery click get handled
                    // mid-loop.
                    this.pbarJobCosts.Value = (ctr * 100) / data.Count;
                    Application.DoEvents();

                    //Check for cancel
                    if (blnStopJobQuery)
                    {
                        Hide_Query_Progress(true);
                        // The partial totals are returned, but DisplayChart sees the flag and does
                        // not chart them.
                        return jobCostsByCostType;
                    }

                    // Cost type n goes to slot n-1, and any type above 5 goes to the last slot.
                    // For example, type 7 becomes 5, which is slot 4, "Other".
                    int costTypeIndex = (int)MBString.Str_Num_Val(jobcst[1]);
                    if (costTypeIndex > 5)
                    {
                        costTypeIndex = 5;
                    }

                    jobCostsByCostType[costTypeIndex - 1] += (double)MBString.Str_Num_Val(jobcst[2]);
                }
            }

            Hide_Query_Progress(false);
            return jobCostsByCostType;
        }

        private void AddZones()
        {
            // Old zones for this GUID are removed first, so repeated Populate calls do not pile up
            // duplicates.
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);

            for (int counter = 0; counter < 5; counter++)
            {
                DashboardPanelZone zone = new DashboardPanelZone();
                zone.DashboardType = eDashboardPanelType.JobCostsByCostType;
                zone.DashboardDrillType = eDashboardDrillType.JobCostsByCostType;
                zone.PanelGUID = this.PanelGUID;
                // TabIndex equals the chart point index; chart1_MouseClick uses it to find the
                // zone for a clicked slice. ID carries the cost type, from 1 to 5.
                zone.TabIndex = counter;

                zone.ID = (counter + 1).ToString();
                // Bounds stay zero because slices are found by chart hit-testing, not by zone
                // rectangles.
                zone.Left = 0;
                zone.Top = 0;
                zone.Width = 0;
                zone.Height =0;

                DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
            }
        }

        private void PositionCursorToZone()
        {
            // The gaps between the form's outer and client sizes are used as offsets, which puts
            // the cursor point inside the form's client area.
            int iBorderSize = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
            int iMenu = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;
            System.Windows.Forms.Cursor.Position = new Point(this.ParentForm.Left + this.Left + iMenu + this.jobCostsByCostTypePanel.Left, this.ParentForm.Top + this.Top + iBorderSize + this.jobCostsByCostTypePanel.Top);
        }

        #region Events

        private void JobCostsByCostType_TitleMouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
        }

        #endregion

        /// <summary>
        /// Opens the shared defaults dialog for this panel's GUID and type. The panel reloads only
        /// if the saved default string differs afterward, so cancelling the dialog or making no
        /// change costs no query.
        /// </summary>
        private void JobCostsByCostType_PanelEditClicked(object sender)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string currentValue = DashboardPanelManager.DefInstance.GetDashboardDefault(connection,this.PanelGUID);
                DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = this.PanelGUID;
                DashboardGenericDefaults.DefInstance.DashboardPanelType = this.DashboardPanelType;
                FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);

                string newValue = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
                if (currentValue != newValue)
                {
                    this.Populate(connection);
                }
            }
        }

        private void JobCostsByCostType_PanelHelpClicked(object sender)
        {
            using (HelpViewer.HelpManager hm = new HelpViewer.HelpManager(null, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                hm.ShowHelp(2633);
            }
        }

        private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                try
                {
                    // Shows the slice's raw amount rather than its percent; for example, 1234.5
                    // shows as "$1,234.50". A failure is only logged, and the tooltip text is left
                    // unset.
                    e.Text = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex].YValues[0].ToString("$###,###,###,##0.00");
                }
                catch (Exception exc)
                {
                    Log.Exception(exc);
                }
            }
        }

        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            HitTestResult result = this.chart1.HitTest(e.X, e.Y);

            if (result.ChartElementType == ChartElementType.DataPoint)
            {
                // The clicked point index is the slice's position, which AddZones stored as the
                // zone's TabIndex.
                DashboardPanelZone zone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, result.PointIndex);
                if (zone != null)
                {
                    if (this.Parent.Handle.ToInt32() == GetActiveWindow())
                    {
                        // The cancel control is shown only while the drill-down runs and is hidden
                        // again afterward.
                        MyDashboard.DefInstance.ShowCancel();
                        DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(zone);
                        MyDashboard.DefInstance.HideCancel();
                    }
                }
            }
        }
    }
}
