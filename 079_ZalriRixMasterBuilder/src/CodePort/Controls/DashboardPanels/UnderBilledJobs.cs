/*
 * Finds contract jobs whose billing lags their progress and shows the five largest shortfalls in
 * fixed label rows. Load_UnderBilled_Jobs reads the jobs and works out, for each one, how much it
 * should have billed from its cost-to-budget progress. It subtracts what has been invoiced, sorts
 * the results and fills the rows. Populate then calls CreateZones, which registers one drill zone
 * per filled row with the shared DashboardDrillZoneManager under this panel's GUID. Tab keys,
 * mouse moves, clicks and the other link then walk or run those zones, with _currentZone as the
 * shared highlight. During a load, DoEvents keeps the window responsive and StopQuery's flag can
 * abandon the load between rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.BusinessLogic;

using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.Foundation;
using ZalriRix.StringUtilities;
using static ZalriRix.StringUtilities.MBString;
using static ZalriRix.NumberUtilities.MBNumber;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    public class UnderBilledJobs : CodePort.Controls.DashboardPanel, ZalriRix.MasterBuilder.UIManagement.IDashboard
    {
        /// <summary>
        /// Tab-separated, carriage-return-terminated list of every qualifying job, in the form
        /// "recnum - name\tamount\tpercent%\r". It is built only when more than five jobs were read
        /// and a row is shown. The other-link handler passes it as the ID of the zone with tab
        /// index 6.
        /// </summary>
        private string _underBilledJobs = string.Empty;
        /// <summary>
        /// Padding around each drill zone rectangle, scaled for DPI; for example a dpiFactor of 1.5
        /// gives (int)6.0 = 6 pixels.
        /// </summary>
        private int _buffer = (int)(4.0 * GlobalConstants.dpiFactor);
        private string _panelGUID = string.Empty;

        /// <summary>
        /// Zone that is currently highlighted by the mouse or by keyboard tabbing; null means
        /// nothing is highlighted, and the Paint handler draws whatever this holds.
        /// </summary>
        private DashboardPanelZone _currentZone;
        /// <summary>
        /// Tab index of the last row zone made by CreateZones, used by SetToLastDrillZone; a load
        /// that fills no row leaves the earlier value in place.
        /// </summary>
        private int _lastZoneTabIndex;
        /// <summary>
        /// Cleared by Populate and set by StopQuery; Load_UnderBilled_Jobs checks it after each
        /// DoEvents and returns early when it is true.
        /// </summary>
        private bool blnStopJobQuery;

        private System.ComponentModel.IContainer components;
        private DoubleBufferPanel UnderBilledJobsPanel;
        private DashboardLabel _lblUnderBilledPercent_5;
        private DashboardLabel _lblUnderBilledAmount_5;
        private DashboardLabel _lblUnderBilledJobName_5;
        private DashboardLabel _lblUnderBilledPercent_4;
        private DashboardLabel _lblUnderBilledAmount_4;
        private DashboardLabel _lblUnderBilledJobName_4;
        private DashboardLabel _lblUnderBilledPercent_3;
        private DashboardLabel _lblUnderBilledAmount_3;
        private DashboardLabel _lblUnderBilledJobName_3;
        private DashboardLabel _lblUnderBilledPercent_2;
        private DashboardLabel _lblUnderBilledAmount_2;
        private DashboardLabel _lblUnderBilledJobName_2;
        private DashboardLabel _lblUnderBilledPercent_1;
        private DashboardLabel _lblUnderBilledAmount_1;
        private DashboardLabel _lblUnderBilledJobName_1;
        public Label lblNoJobsFound;
        public Label lblPercent;
        public Label lblUnderBilled;
        public ProgressBar pbarUnderBilledJobs;
        public Label lblAnalyzingData;

        /// <summary>
        /// These arrays have six slots and use indices 1 to 5 to match the designer rows; slot 0
        /// stays null, so loops over them must start at 1.
        /// </summary>
        public DashboardLabel[] lblUnderBilledAmount = new DashboardLabel[6];
        public DashboardLabel[] lblUnderBilledJobName = new DashboardLabel[6];
        public DashboardLabel[] lblUnderBilledPercent = new DashboardLabel[6];

        /// <summary>
        /// Raised from HighlightZone when the panel manager reports that the tab panel and the
        /// current panel do not match.
        /// </summary>
        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }
        public bool ShowOtherLinkState { get; set; }

        /// <summary>
        /// The label arrays can only be filled after InitializeComponent, because they point at the
        /// controls it creates.
        /// </summary>
        public UnderBilledJobs()
        {
            InitializeComponent();
            InitializelblUnderBilledAmount();
            InitializelblUnderBilledJobName();
            InitializelblUnderBilledPercent();
        }

        public eDashboardPanelType DashboardPanelType
        {
            get { return this.PanelType; }
        }

        public string PanelGUID
        {
            get { return this._panelGUID; }
            // Writes the same GUID to the base panel and to the local field, so zones tagged here
            // and lookups in the base class use one key.
            set
            {
                this.BasePanelGUID = value;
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
        /// Resets the stop flag before loading. If StopQuery fired during the load, CreateZones and
        /// the repaint are skipped, so the zones from the previous run stay registered with the
        /// manager.
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            this.blnStopJobQuery = false;
            this.Load_UnderBilled_Jobs(connection);
            if (this.blnStopJobQuery)
                return;
            this.CreateZones();
            this.UnderBilledJobsPanel.Invalidate();
        }

        public void SetToFirstDrillZone()
        {
            // Tab index 1 is the top row; the result is null when no row was filled, and
            // PositionCursorToZone then does nothing.
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        public void SetToLastDrillZone()
        {
            this._currentZone = ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._lastZoneTabIndex);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        public void ReturnKeyPressed()
        {
            this.DrillDown();
        }

        /// <summary>
        /// Dropping the current zone and repainting removes the highlight; every leave handler
        /// below calls this.
        /// </summary>
        public void CleanUp()
        {
            this._currentZone = null;
            this.Invalidate(true);
        }

        /// <summary>
        /// Saves the three link flags and then hides them for printing. ResetForPrinting restores
        /// them from the saved copies, so the two calls must come in this order and in pairs.
        /// </summary>
        public void CleanForPrinting()
        {
            this.ShowEditState = this.ShowEdit;
            this.ShowEdit = false;
            this.ShowHelpState = this.ShowHelp;
            this.ShowHelp = false;
            this.ShowOtherLinkState = this.ShowOtherLink;
            this.ShowOtherLink = false;
            this.IsPrinting = true;
            this.Invalidate(true);
        }

        public void ResetForPrinting()
        {
            this.ShowEdit = this.ShowEditState;
            this.ShowHelp = this.ShowHelpState;
            this.ShowHelp = this.ShowHelpState;
            this.ShowOtherLink = this.ShowOtherLinkState;
            this.IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Forward Tab from no zone starts at tab index 1, and otherwise moves to the next index;
        /// when that lookup returns null, CleanUp runs and NextPanel hands focus on. Shift+Tab from
        /// no zone returns PreviousPanel at once, and otherwise moves to the previous index. Going
        /// back from zone 1 looks up index 0, gets null and also yields PreviousPanel. Example:
        /// with rows 1 to 3 filled and zone 3 current, Tab looks up 4 and gets null, so the panel
        /// returns NextPanel.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            eDashboardPanelTabResult dashboardPanelTabResult;
            if (!isShiftTab)
            {
                if (this._currentZone == null)
                {
                    this._currentZone = ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);
                    if (this._currentZone != null)
                    {
                        this.UnderBilledJobsPanel.Invalidate();
                        this.PositionCursorToZone();
                        dashboardPanelTabResult = eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        this.CleanUp();
                        dashboardPanelTabResult = eDashboardPanelTabResult.NextPanel;
                    }
                }
                else
                {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex + 1);
                    if (this._currentZone != null)
                    {
                        this.UnderBilledJobsPanel.Invalidate();
                        this.PositionCursorToZone();
                        dashboardPanelTabResult = eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        this.CleanUp();
                        dashboardPanelTabResult = eDashboardPanelTabResult.NextPanel;
                    }
                }
            }
            else if (this._currentZone == null)
            {
                dashboardPanelTabResult = eDashboardPanelTabResult.PreviousPanel;
            }
            else
            {
                this._currentZone = ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex - 1);
                if (this._currentZone != null)
                {
                    this.UnderBilledJobsPanel.Invalidate();
                    this.PositionCursorToZone();
                    dashboardPanelTabResult = eDashboardPanelTabResult.OK;
                }
                else
                {
                    this.CleanUp();
                    dashboardPanelTabResult = eDashboardPanelTabResult.PreviousPanel;
                }
            }
            return dashboardPanelTabResult;
        }

        public void ClearData()
        {
            // Progress controls are hidden without a forced refresh; the DoEvents that follows
            // lets pending paint messages run before the rows are blanked.
            if (lblAnalyzingData.Visible)
                Hide_Query_Progress(false);
            System.Windows.Forms.Application.DoEvents();

            // Blanks only slots 1 to 5, matching the label arrays; the header labels and the
            // no-jobs message are hidden again until the next load decides which to show.
            for (int i = 1; i <= 5; i++)
            {
                lblUnderBilledJobName[i].Text = "";
                lblUnderBilledAmount[i].Text = "";
                lblUnderBilledPercent[i].Text = "";
            }

            lblUnderBilled.Visible = false;
            lblPercent.Visible = false;
            lblNoJobsFound.Visible = false;
            lblNoJobsFound.SendToBack();
        }

        /// <summary>
        /// Fills the five rows in three stages. First it reads each job's record number, name and
        /// contract. Then, per job, it sums budget, cost, change amounts, change budgets and
        /// invoices. Finally it ranks the parallel arrays and writes the top five. Example: budget
        /// 10,000, change budget 2,000 and cost 6,000 give 50% complete. Contract 100,000 plus
        /// changes 20,000 gives 120,000, so 60,000 should be billed. Invoiced 45,000 leaves 15,000
        /// under-billed, which is 12.5% of 120,000.
        /// </summary>
        private void Load_UnderBilled_Jobs(NorveTor.SQL.Connection connection)
        {
            string strQuery = string.Empty;
            string strQuery1 = string.Empty;
            string[] dataRow = null;
            decimal budgetSummAmount = 0.0M;
            decimal costSummAmount = 0.0M;
            decimal totalCHG = 0.0M;
            decimal changeBudgetAmount = 0.0M;
            decimal jobSummAmount = 0.0M;
            decimal amtBilled = 0.0M;
            decimal percentComplete = 0.0M;
            decimal itmBilled = 0.0M;
            string[] columnNames = null;
            int counter = 0;
            int limit = 0;
            int underBilledListCount = 0;

            this._underBilledJobs = string.Empty;

            // The ranking choice is read before any query, so both the sort and the row filter
            // below use the same key.
            bool rankByPercent = Rank_Jobs_By_Percent(connection);

            int tbl1Index = 0;
            // Refresh paints the analyzing label at once, because the rest of this method runs on
            // the UI thread and only yields through DoEvents.
            this.lblAnalyzingData.BringToFront();
            this.lblAnalyzingData.Visible = true;
            this.Refresh();
            // task: MB-33961 - Get count of only the jobs to process.
            strQuery = "actrec.recnum";
            // Counting first sizes the arrays. The data query below uses the same FROM and WHERE,
            // so its rows fill indices 1 to count, and index 0 stays unused.
            strQuery1 = "Select " + strQuery + " from actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum where jobsts.sysjob between 3 and 4 and actrec.cntrct > 0";
            int arrayUpperBound = MiddleMan.Dbs_Qry_Cnt(connection, strQuery1);

            // jobAmount holds each job's record number, which later queries use as jobnum.
            // jobAmount1 is the under-billed amount, jobPercent2 the exact percent of contract and
            // jobPercent1 that percent rounded to a whole number.
            decimal[] jobAmount = new decimal[arrayUpperBound + 1];
            string[] jobName = new string[arrayUpperBound + 1];
            decimal[] jobContract = new decimal[arrayUpperBound + 1];
            decimal[] jobPercent1 = new decimal[arrayUpperBound + 1];
            decimal[] jobPercent2 = new decimal[arrayUpperBound + 1];
            decimal[] jobAmount1 = new decimal[arrayUpperBound + 1];


            // task: MB-33961 - Get Data only of the jobs to process. 
            strQuery = "actrec.recnum,actrec.jobnme,actrec.cntrct";
            strQuery1 = "Select " + strQuery + " from actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum where jobsts.sysjob between 3 and 4 and actrec.cntrct > 0"; 

            dataRow = new string[4];
            RowData records = connection.ReadData(strQuery1);
            List<string> lstRecords = records.GetFieldData();
            foreach (string record in lstRecords)
            {
                // ConvertToStringArray puts the first selected column at index 1, so here [1] is
                // recnum, [2] is jobnme and [3] is cntrct.
                dataRow = MBString.ConvertToStringArray(record);
                
                System.Windows.Forms.Application.DoEvents();
                if (this.blnStopJobQuery)
                {
                    // A stop hides the progress controls with a refresh and returns, leaving the
                    // labels as they were and creating no zones.
                    this.Hide_Query_Progress(true);
                    return;
                }
                tbl1Index += 1;
                jobAmount[tbl1Index] = Str_Num_Val(dataRow[1]);
                jobName[tbl1Index] = dataRow[2];
                jobContract[tbl1Index] = Str_Num_Val(dataRow[3]);
            }


            pbarUnderBilledJobs.BringToFront();
            pbarUnderBilledJobs.Visible = true;

            // Runs one pass per counted job. The progress value uses integer division; for example
            // job 3 of 8 gives 300 / 8 = 37.
            for (tbl1Index = 1; tbl1Index <= jobAmount.GetUpperBound(0); ++tbl1Index)
            {
                pbarUnderBilledJobs.Value = ((tbl1Index * 100) / arrayUpperBound);
                strQuery = "ttlbdg";
                // Sums every ttlbdg row for the job into budgetSummAmount, which is reset for each
                // job.
                strQuery1 = "Select " + strQuery + " From bdglin Where recnum = " + jobAmount[tbl1Index].ToString();

                dataRow = new string[2];
                budgetSummAmount = 0.0M;
                RowData records1 = connection.ReadData(strQuery1);
                List<string> lstRecords1 = records1.GetFieldData();
                foreach(string record in lstRecords1)
                {
                    dataRow = MBString.ConvertToStringArray(record);
                    
                    System.Windows.Forms.Application.DoEvents();
                    if (this.blnStopJobQuery)
                    {
                        this.Hide_Query_Progress(true);
                        return;
                    }
                    budgetSummAmount = budgetSummAmount + Str_Num_Val(dataRow[1]);
                }

                // A job without a positive budget gets no further queries, so its amount and
                // percents stay 0 and the display filters drop it.
                if (budgetSummAmount > 0.0M)
                {
                    strQuery = "cstamt";
                    // Sums cstamt into costSummAmount, the numerator of the percent-complete
                    // figure.
                    strQuery1 = "Select " + strQuery + " from jobcst Where jobnum = " + jobAmount[tbl1Index].ToString() + " and status = 1";

                    dataRow = new string[2];
                    costSummAmount = 0.0M;
                    RowData records2 = connection.ReadData(strQuery1);
                    List<string> lstRecords2 = records2.GetFieldData();
                    foreach(string record in lstRecords2)
                    {
                        dataRow = MBString.ConvertToStringArray(record);

                        System.Windows.Forms.Application.DoEvents();
                        if (this.blnStopJobQuery)
                        {
                            this.Hide_Query_Progress(true);
                            return;
                        }
                        costSummAmount = costSummAmount + Str_Num_Val(dataRow[1]);
                    }

                    strQuery = "recnum,appamt";
                    // For each change row, appamt is added to totalCHG, which raises the contract
                    // side. The row's recnum then drives a nested lookup of bdgprc, summed into
                    // changeBudgetAmount, which raises the budget side.
                    strQuery1 = "Select " + strQuery + " From prmchg Where jobnum = " + jobAmount[tbl1Index].ToString() + " And status = 1";

                    
                    dataRow = new string[3];
                    totalCHG = 0.0M;
                    changeBudgetAmount = 0.0M;
                    RowData records3 = connection.ReadData(strQuery1);
                    List<string> lstRecords3 = records3.GetFieldData();

                    foreach (string sRecord3 in lstRecords3)
                    {
                        dataRow = MBString.ConvertToStringArray(sRecord3);
                        
                        System.Windows.Forms.Application.DoEvents();
                        if (this.blnStopJobQuery)
                        {
                            this.Hide_Query_Progress(true);
                            return;
                        }
                        totalCHG = totalCHG + Str_Num_Val(dataRow[2]);
                        strQuery = "bdgprc";
                        strQuery1 = "Select " + strQuery + " From sbcgln Where recnum = " + Str_Num_Val(dataRow[1]).ToString();
                        
                        columnNames = new string[2];
                        RowData records4 = connection.ReadData(strQuery1);
                        List<string> lstRecords4 = records4.GetFieldData();
                        foreach(string sRecord4 in lstRecords4 )
                        {
                            columnNames = MBString.ConvertToStringArray(sRecord4);

                            System.Windows.Forms.Application.DoEvents();
                            if (this.blnStopJobQuery)
                            {
                                this.Hide_Query_Progress(true);
                                return;
                            }
                            changeBudgetAmount = changeBudgetAmount + Str_Num_Val(columnNames[1]);
                        }
                    }

                    // Guards the division below, since the change budgets could cancel a positive
                    // budget.
                    if (budgetSummAmount + changeBudgetAmount > 0.0M)
                    {
                        // Rounds to two places and clamps to 0 to 100. For example, cost 15,000
                        // over a combined budget of 12,000 gives 125 and is capped at 100, so a
                        // job cannot be expected to bill more than its whole contract.
                        percentComplete = Rnd_Num(((costSummAmount / (budgetSummAmount + changeBudgetAmount)) * 100.0M), 2);
                        if (percentComplete > 100.0M)
                            percentComplete = 100;

                        if (percentComplete < 0.0M)
                            percentComplete = 0.0M;

                        // The revised contract is the original contract plus the summed change
                        // amounts; jobs at zero or below are skipped, which also keeps the percent
                        // division below from dividing by zero.
                        jobSummAmount = jobContract[tbl1Index] + totalCHG;

                        if (jobSummAmount > 0.0M)
                        {
                            amtBilled = Rnd_Num(jobSummAmount * percentComplete / 100.0M, 2);

                            // The columns depend on the product edition, and they must match the
                            // indices read in the loop below.
                            strQuery = "invttl,slstax";
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.QuotePro)
                            {
                                strQuery = "subttl,slstax";
                            }

                            strQuery1 = "Select " + strQuery + " from acrinv Where jobnum = " + jobAmount[tbl1Index].ToString() + " And status < 5 And invtyp = 1";
                            
                            dataRow = new string[3];
                            itmBilled = 0.0M;
                            RowData records5 = connection.ReadData(strQuery1);
                            List<string> lstRecords5 = records5.GetFieldData();
                            foreach (string sRecord5 in lstRecords5)
                            {
                                dataRow = MBString.ConvertToStringArray(sRecord5);

                                if (this.blnStopJobQuery)
                                {
                                    this.Hide_Query_Progress(true);
                                    return;
                                }

                                System.Windows.Forms.Application.DoEvents();

                                // One edition subtracts the second column, slstax, from the first;
                                // another adds only the first column. Any other edition adds
                                // nothing, so itmBilled stays 0 there.
                                if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.ManageProOnly)
                                {
                                    itmBilled = itmBilled + Str_Num_Val(dataRow[1]) - Str_Num_Val(dataRow[2]);
                                }
                                else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.QuotePro)
                                {
                                    itmBilled = itmBilled + Str_Num_Val(dataRow[1]);
                                }
                            }

                            // A job that has billed more than its expected amount is clamped to 0
                            // rather than left negative, so it drops out of the display filters.
                            if (amtBilled - itmBilled > 0.0M)
                                jobAmount1[tbl1Index] = amtBilled - itmBilled;
                            else
                                jobAmount1[tbl1Index] = 0.0M;

                            // Both percents divide by the revised contract; jobPercent2 keeps full
                            // precision for ranking, while jobPercent1 is rounded to a whole
                            // number for display.
                            jobPercent1[tbl1Index] = Rnd_Num((jobAmount1[tbl1Index] / jobSummAmount) * 100.0M, 0);
                            jobPercent2[tbl1Index] = (jobAmount1[tbl1Index] / jobSummAmount) * 100.0M;
                        }
                    }
                }

                System.Windows.Forms.Application.DoEvents();
                if (this.blnStopJobQuery)
                {
                    this.Hide_Query_Progress(true);
                    return;
                }
            }
            // An in-place exchange sort that orders indices 1 to count in descending order of the
            // ranking key. When it swaps, it steps back one place (never below 2); otherwise it
            // moves forward. Every parallel array read later is swapped together so a row stays
            // consistent. Example keys [5, 9, 7]: 9 > 5 swaps to [9, 5, 7]; 5 > 9 is false, so it
            // advances; 7 > 5 swaps to [9, 7, 5]; the remaining checks fail and the loop ends.
            if (rankByPercent)
            {
                counter = 2;
                while (counter <= arrayUpperBound)
                {
                    if (jobPercent2[counter] > jobPercent2[counter - 1])
                    {
                        Swp_Num_Cur(ref jobPercent1[counter], ref jobPercent1[counter - 1]);
                        Swp_Num_Cur(ref jobPercent2[counter], ref jobPercent2[counter - 1]);
                        Swp_Num_Cur(ref jobAmount1[counter], ref jobAmount1[counter - 1]);
                        Swp_Num_Cur(ref jobAmount[counter], ref jobAmount[counter - 1]);
                        Str_Swp_Str(ref jobName[counter], ref jobName[counter - 1]);
                        if (counter > 2)
                            counter = counter - 1;
                    }
                    else
                    {
                        counter = counter + 1;
                    }
                }
            }
            else
            {
                counter = 2;
                while (counter <= arrayUpperBound)
                {
                    if ((jobAmount1[counter] > jobAmount1[counter - 1]))
                    {
                        Swp_Num_Cur(ref jobPercent1[counter], ref jobPercent1[counter - 1]);
                        Swp_Num_Cur(ref jobPercent2[counter], ref jobPercent2[counter - 1]);
                        Swp_Num_Cur(ref jobAmount1[counter], ref jobAmount1[counter - 1]);
                        Swp_Num_Cur(ref jobAmount[counter], ref jobAmount[counter - 1]);
                        Str_Swp_Str(ref jobName[counter], ref jobName[counter - 1]);
                        if (counter > 2)
                            counter = counter - 1;
                    }
                    else
                    {
                        counter = counter + 1;
                    }
                }
            }
            // Shows at most five rows; for example, three jobs give limit 3 and leave rows 4 and 5
            // as ClearData left them.
            if (arrayUpperBound > 5)
            {
                limit = 5;
            }
            else
            {
                limit = arrayUpperBound;
            }
            // A row is written only when its ranking key is positive; after the descending sort,
            // every blank row comes after every filled one.
            for (counter = 1; counter <= limit; ++counter)
            {
                if (!rankByPercent)
                { 
                    if (jobAmount1[counter] > 0.0M)
                    {
                        // The record number leads the text, because AddZone later parses it back
                        // out with Str_Num_Val to use as the zone ID.
                        this.lblUnderBilledJobName[counter].Text = jobAmount[counter].ToString() + " - " + jobName[counter];
                        this.lblUnderBilledAmount[counter].Text = Str_Fmt_Cur(jobAmount1[counter]);
                        this.lblUnderBilledPercent[counter].Text = jobPercent1[counter].ToString() + "%";
                    }
                }
                else
                {
                    if (jobPercent2[counter] > 0.0M)
                    {
                        this.lblUnderBilledJobName[counter].Text = jobAmount[counter].ToString() + " - " + jobName[counter];
                        this.lblUnderBilledAmount[counter].Text = Str_Fmt_Cur(jobAmount1[counter]);
                        this.lblUnderBilledPercent[counter].Text = jobPercent1[counter].ToString() + "%";
                    }
                }
            }
            // Row 1 decides the state: if it has text, the column headers are shown; if it is
            // empty, no job qualified and the message is brought in front of the rows.
            if (this.lblUnderBilledJobName[1].Text != "")
            {
                this.lblUnderBilled.Visible = true;
                this.lblPercent.Visible = true;
            }
            else
            {
                this.lblNoJobsFound.BringToFront();
                this.lblNoJobsFound.Visible = true;
            }
            this.Hide_Query_Progress(false);
            // The full list is built only when more than five jobs were read and something is
            // shown; the other link is turned on only when more than five of them actually
            // qualified.
            if (arrayUpperBound > 5 && !this.lblNoJobsFound.Visible)
            {
                for (counter = 1; counter <= arrayUpperBound; ++counter)
                {
                    if (!rankByPercent)
                    {
                        if (jobAmount1[counter] > 0.0M)
                        {
                            this._underBilledJobs = this._underBilledJobs + jobAmount[counter].ToString() + " - " + jobName[counter] + "\t";
                            this._underBilledJobs = this._underBilledJobs + Str_Fmt_Cur(jobAmount1[counter]) + "\t";
                            this._underBilledJobs = this._underBilledJobs + jobPercent1[counter].ToString() + "%\r";
                            ++underBilledListCount;
                        }
                    }
                    else
                    {
                        if (jobPercent2[counter] > 0.0M)
                        {
                            this._underBilledJobs = this._underBilledJobs + jobAmount[counter].ToString() + " - " + jobName[counter] + "\t";
                            this._underBilledJobs = this._underBilledJobs + Str_Fmt_Cur(jobAmount1[counter]) + "\t";
                            this._underBilledJobs = this._underBilledJobs + jobPercent1[counter].ToString() + "%\r";
                            ++underBilledListCount;
                        }
                    }
                }
                if (underBilledListCount > 5)
                {
                    this.ShowOtherLink = true;
                    this.Invalidate(true);
                }
            }
        }

        /// <summary>
        /// The user's ranking choice is read from a table row keyed by a padded string. An empty
        /// value counts as true, and "true" or "false" in any case is taken literally. Any other
        /// text is parsed as a number and is true when nonzero; for example "0" gives false and
        /// "-1" gives true, while text that is not a number makes double.Parse throw.
        /// </summary>
        private bool Rank_Jobs_By_Percent(NorveTor.SQL.Connection connection)
        {
            string key = MBString.Str_Pad_Wrd("DSHBRDRANK" + GlobalConstants.CurUsr, 150, false);
            string str = MiddleMan.GetField(connection, "MscTbl", "DtaLin", key, "dtanme");
            if (str == "")
                str = "True";

            return (str.ToLower().Equals("true") || !str.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(str)));
        }

        /// <summary>
        /// The refresh is optional: early returns pass true so the cleared area repaints at once,
        /// while ClearData and a normal finish pass false.
        /// </summary>
        private void Hide_Query_Progress(bool blnRefreshWindow)
        {
            this.pbarUnderBilledJobs.Visible = false;
            this.pbarUnderBilledJobs.Value = 0;
            this.pbarUnderBilledJobs.SendToBack();
            this.lblAnalyzingData.Visible = false;
            this.lblAnalyzingData.SendToBack();
            if (blnRefreshWindow)
                this.Refresh();
        }

        /// <summary>
        /// Builds screen coordinates by adding the parent form's position, the frame size (outer
        /// size minus client size), this control's offset, the inner panel's offset and the zone's
        /// offset. For example, a form at (100, 50) with a 16-pixel width difference and a 39-pixel
        /// height difference, this control at (10, 20), the panel at (3, 26) and the zone at (10,
        /// 36) put the cursor at (139, 171).
        /// </summary>
        private void PositionCursorToZone()
        {
            if (this._currentZone != null)
            {
                int parentWindowDif = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
                int parentFormWidthDif = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;
                Cursor.Position = new Point(this.ParentForm.Left + this.Left + parentFormWidthDif + this.UnderBilledJobsPanel.Left + this._currentZone.Left, this.ParentForm.Top + this.Top + parentWindowDif + this.UnderBilledJobsPanel.Top + this._currentZone.Top);
            }
        }

        /// <summary>
        /// The dashboard's cancel control is shown only while the zone's drill-down runs, and
        /// nothing happens when no zone is current.
        /// </summary>
        private void DrillDown()
        {
            if (this._currentZone != null)
            {
                Forms.Main.MyDashboard.DefInstance.ShowCancel();
                DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(this._currentZone);
                Forms.Main.MyDashboard.DefInstance.HideCancel();
            }
        }

        /// <summary>
        /// Drops this panel's old zones, then adds one zone per filled row with a tab index equal
        /// to the row number. When the other link is on, it adds a zero-size zone with tab index 6
        /// that the other-link handler looks up by that index.
        /// </summary>
        private void CreateZones()
        {
            //remove the drill zones 
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);
            for (int index = 1; index <= 5; ++index)
            {
                if (this.lblUnderBilledJobName[index].Text.Length > 0)
                {
                    this.AddZone(index);
                    this._lastZoneTabIndex = index;
                }
            }
            if (this.ShowOtherLink)
            {
                DashboardPanelZone zoneObject = new DashboardPanelZone();
                zoneObject.TabIndex = 6;
                zoneObject.ID = "ALLUNDERBILLEDJOBS";
                zoneObject.DashboardType = eDashboardPanelType.UnderBilledJobs;
                zoneObject.DashboardDrillType = eDashboardDrillType.AllUnderBilledJobs;
                zoneObject.PanelGUID = this.PanelGUID;
                zoneObject.Left = 0;
                zoneObject.Top = 0;
                zoneObject.Width = 0;
                zoneObject.Height = 0;
                DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zoneObject);
            }
        }

        /// <summary>
        /// Spans the row from the name label to the right edge of the percent label, padded on
        /// every side. With the designer positions and a buffer of 4, row 1 gets left 10, top 36,
        /// width 360 - 14 + 59 + 8 = 413 and height 13 + 8 = 21.
        /// </summary>
        private void AddZone(int zoneIndex)
        {
            DashboardPanelZone zoneObject = new DashboardPanelZone();
            zoneObject.TabIndex = zoneIndex;
            // Parses the leading record number out of text such as "1234 - Name", so the
            // drill-down receives the job number rather than the label text.
            zoneObject.ID = Str_Num_Val(this.lblUnderBilledJobName[zoneIndex].Text).ToString();
            zoneObject.DashboardType = eDashboardPanelType.UnderBilledJobs;
            zoneObject.DashboardDrillType = eDashboardDrillType.UnderBilledJobs;
            zoneObject.PanelGUID = this.PanelGUID;
            zoneObject.Left = this.lblUnderBilledJobName[zoneIndex].Left - this._buffer;
            zoneObject.Top = this.lblUnderBilledJobName[zoneIndex].Top - this._buffer;
            zoneObject.Width = this.lblUnderBilledPercent[zoneIndex].Left - this.lblUnderBilledJobName[zoneIndex].Left + this.lblUnderBilledPercent[zoneIndex].Width + this._buffer * 2;
            zoneObject.Height = this.lblUnderBilledAmount[zoneIndex].Height + this._buffer * 2;
            DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zoneObject);
        }

        /// <summary>
        /// A null zone only resets the cursor. Otherwise the panel marks itself current, raises the
        /// mismatch event if the manager reports one and then lets the manager draw the highlight
        /// on this paint's Graphics.
        /// </summary>
        private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx)
        {
            if (mouseZone == null)
            { 
                this.Cursor = Cursors.Default;
                return;
            }
            this.Cursor = DrillCursor;

            DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
            if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
                this.TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);
            DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
        }

        private void UnderBilledJobsPanel_Paint(object sender, PaintEventArgs e)
        {
            // The panel is cleared to white on each paint so an old highlight never remains after
            // _currentZone changes.
            e.Graphics.Clear(Color.White);

            this.HighlightZone(this._currentZone, e.Graphics);
        }

        private void UnderBilledJobsPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Every mouse move looks up the zone under the pointer and repaints, so the highlight
            // follows the mouse and becomes null over empty space.
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(this.PanelGUID, e.X, e.Y);
            this.UnderBilledJobsPanel.Invalidate();
        }

        private void UnderBilledJobsPanel_Click(object sender, EventArgs e)
        {
            this.DrillDown();
        }

        private void UnderBilledJobsPanel_MouseLeave(object sender, EventArgs e)
        {
            // This and the three leave handlers below all clear the highlight, so no zone stays
            // lit after the pointer or focus leaves the panel.
            this.CleanUp();
        }

        private void UnderBilledJobsPanel_Leave(object sender, EventArgs e)
        {
            this.CleanUp();
        }

        private void UnderBilledJobs_MouseLeave(object sender, EventArgs e)
        {
            this.CleanUp();
        }

        private void UnderBilledJobs_Leave(object sender, EventArgs e)
        {
            this.CleanUp();
        }

        private void UnderBilledJobs_TitleMouseDown(object sender, MouseEventArgs e)
        {
            // Title mouse-downs are passed to the base handler tagged with this panel's GUID.
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
        }

        /// <summary>
        /// The ranking setting is read before and after the selection form is shown. The panel is
        /// cleared and reloaded only when the setting changed, using the same connection, which is
        /// disposed once the handler ends.
        /// </summary>
        private void UnderBilledJobs_PanelEditClicked(object sender)
        {

            using (var connection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                bool rankByPercent = this.Rank_Jobs_By_Percent(connection);
                FormManager.Frm_Shw_Frm(Forms.Main.SelectUnderBilledJobs.DefInstance, 1);

                if (rankByPercent != this.Rank_Jobs_By_Percent(connection))
                {
                    this.ClearData();
                    this.Populate(connection);
                }
            }
        }

        private void UnderBilledJobs_PanelOtherLinkClicked(object sender)
        {
            // Replaces the ID of the tab-index-6 zone with the full job list built during the
            // load, so the drill-down receives every qualifying job rather than a single record
            // number.
            DashboardPanelZone zone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 6);
            zone.ID = this._underBilledJobs;
            Forms.Main.MyDashboard.DefInstance.ShowCancel();
            DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(zone);
            Forms.Main.MyDashboard.DefInstance.HideCancel();
        }

        private void UnderBilledJobs_PanelHelpClicked(object sender)
        {
            using (HelpViewer.HelpManager helpManager = new SMB.HelpViewer.HelpManager(HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(2610);
            }
        }

        /// <summary>
        /// Disposes the container that the designer controls were created with, then the base
        /// panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the rows 20 pixels apart from y 40 to 120, in three columns: name at x 14,
        /// amount at 257 and percent at 360. It also wires the paint, mouse, leave and title-link
        /// events used above. The row labels are disabled, which leaves mouse movement and clicks
        /// to the inner panel's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.UnderBilledJobsPanel = new DoubleBufferPanel(this.components);
            this.lblAnalyzingData = new Label();
            this.pbarUnderBilledJobs = new ProgressBar();
            this._lblUnderBilledPercent_5 = new DashboardLabel(this.components);
            this._lblUnderBilledAmount_5 = new DashboardLabel(this.components);
            this._lblUnderBilledJobName_5 = new DashboardLabel(this.components);
            this._lblUnderBilledPercent_4 = new DashboardLabel(this.components);
            this._lblUnderBilledAmount_4 = new DashboardLabel(this.components);
            this._lblUnderBilledJobName_4 = new DashboardLabel(this.components);
            this._lblUnderBilledPercent_3 = new DashboardLabel(this.components);
            this._lblUnderBilledAmount_3 = new DashboardLabel(this.components);
            this._lblUnderBilledJobName_3 = new DashboardLabel(this.components);
            this._lblUnderBilledPercent_2 = new DashboardLabel(this.components);
            this._lblUnderBilledAmount_2 = new DashboardLabel(this.components);
            this._lblUnderBilledJobName_2 = new DashboardLabel(this.components);
            this._lblUnderBilledPercent_1 = new DashboardLabel(this.components);
            this._lblUnderBilledAmount_1 = new DashboardLabel(this.components);
            this._lblUnderBilledJobName_1 = new DashboardLabel(this.components);
            this.lblNoJobsFound = new Label();
            this.lblPercent = new Label();
            this.lblUnderBilled = new Label();
            this.UnderBilledJobsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // UnderBilledJobsPanel
            // 
            this.UnderBilledJobsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.UnderBilledJobsPanel.Controls.Add(this.lblAnalyzingData);
            this.UnderBilledJobsPanel.Controls.Add(this.pbarUnderBilledJobs);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledPercent_5);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledAmount_5);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledJobName_5);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledPercent_4);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledAmount_4);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledJobName_4);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledPercent_3);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledAmount_3);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledJobName_3);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledPercent_2);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledAmount_2);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledJobName_2);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledPercent_1);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledAmount_1);
            this.UnderBilledJobsPanel.Controls.Add(this._lblUnderBilledJobName_1);
            this.UnderBilledJobsPanel.Controls.Add(this.lblNoJobsFound);
            this.UnderBilledJobsPanel.Controls.Add(this.lblPercent);
            this.UnderBilledJobsPanel.Controls.Add(this.lblUnderBilled);
            this.UnderBilledJobsPanel.Location = new Point(3, 26);
            this.UnderBilledJobsPanel.Name = "UnderBilledJobsPanel";
            this.UnderBilledJobsPanel.Size = new Size(427, 162);
            this.UnderBilledJobsPanel.TabIndex = 3;
            this.UnderBilledJobsPanel.Click += new EventHandler(this.UnderBilledJobsPanel_Click);
            this.UnderBilledJobsPanel.Paint += new PaintEventHandler(this.UnderBilledJobsPanel_Paint);
            this.UnderBilledJobsPanel.Leave += new EventHandler(this.UnderBilledJobsPanel_Leave);
            this.UnderBilledJobsPanel.MouseLeave += new EventHandler(this.UnderBilledJobsPanel_MouseLeave);
            this.UnderBilledJobsPanel.MouseMove += new MouseEventHandler(this.UnderBilledJobsPanel_MouseMove);
            // 
            // lblAnalyzingData
            // 
            this.lblAnalyzingData.BackColor = Color.White;
            this.lblAnalyzingData.Cursor = Cursors.Default;
            this.lblAnalyzingData.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAnalyzingData.ForeColor = Color.Black;
            this.lblAnalyzingData.Location = new Point(95, 59);
            this.lblAnalyzingData.Name = "lblAnalyzingData";
            this.lblAnalyzingData.RightToLeft = RightToLeft.No;
            this.lblAnalyzingData.Size = new Size(171, 17);
            this.lblAnalyzingData.TabIndex = 180;
            this.lblAnalyzingData.Tag = "ND";
            this.lblAnalyzingData.Text = "Analyzing job data... ";
            this.lblAnalyzingData.Visible = false;
            // 
            // pbarUnderBilledJobs
            // 
            this.pbarUnderBilledJobs.Location = new Point(95, 79);
            this.pbarUnderBilledJobs.Name = "pbarUnderBilledJobs";
            this.pbarUnderBilledJobs.Size = new Size(247, 15);
            this.pbarUnderBilledJobs.TabIndex = 179;
            this.pbarUnderBilledJobs.Visible = false;
            // 
            // _lblUnderBilledPercent_5
            // 
            this._lblUnderBilledPercent_5.BackColor = Color.White;
            this._lblUnderBilledPercent_5.Cursor = Cursors.Default;
            this._lblUnderBilledPercent_5.Enabled = false;
            this._lblUnderBilledPercent_5.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledPercent_5.ForeColor = Color.Black;
            this._lblUnderBilledPercent_5.Location = new Point(360, 120);
            this._lblUnderBilledPercent_5.Name = "_lblUnderBilledPercent_5";
            this._lblUnderBilledPercent_5.RightToLeft = RightToLeft.No;
            this._lblUnderBilledPercent_5.Size = new Size(59, 13);
            this._lblUnderBilledPercent_5.TabIndex = 175;
            this._lblUnderBilledPercent_5.Text = "Under%";
            this._lblUnderBilledPercent_5.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledAmount_5
            // 
            this._lblUnderBilledAmount_5.BackColor = Color.White;
            this._lblUnderBilledAmount_5.Cursor = Cursors.Default;
            this._lblUnderBilledAmount_5.Enabled = false;
            this._lblUnderBilledAmount_5.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledAmount_5.ForeColor = Color.Black;
            this._lblUnderBilledAmount_5.Location = new Point(257, 120);
            this._lblUnderBilledAmount_5.Name = "_lblUnderBilledAmount_5";
            this._lblUnderBilledAmount_5.RightToLeft = RightToLeft.No;
            this._lblUnderBilledAmount_5.Size = new Size(100, 13);
            this._lblUnderBilledAmount_5.TabIndex = 161;
            this._lblUnderBilledAmount_5.Text = "UnderBilled5";
            this._lblUnderBilledAmount_5.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledJobName_5
            // 
            this._lblUnderBilledJobName_5.BackColor = Color.White;
            this._lblUnderBilledJobName_5.Cursor = Cursors.Default;
            this._lblUnderBilledJobName_5.Enabled = false;
            this._lblUnderBilledJobName_5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblUnderBilledJobName_5.ForeColor = Color.Black;
            this._lblUnderBilledJobName_5.Location = new Point(14, 120);
            this._lblUnderBilledJobName_5.Name = "_lblUnderBilledJobName_5";
            this._lblUnderBilledJobName_5.RightToLeft = RightToLeft.No;
            this._lblUnderBilledJobName_5.Size = new Size(234, 13);
            this._lblUnderBilledJobName_5.TabIndex = 166;
            this._lblUnderBilledJobName_5.Text = "Under-Billed Job5";
            this._lblUnderBilledJobName_5.UseMnemonic = false;
            // 
            // _lblUnderBilledPercent_4
            // 
            this._lblUnderBilledPercent_4.BackColor = Color.White;
            this._lblUnderBilledPercent_4.Cursor = Cursors.Default;
            this._lblUnderBilledPercent_4.Enabled = false;
            this._lblUnderBilledPercent_4.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledPercent_4.ForeColor = Color.Black;
            this._lblUnderBilledPercent_4.Location = new Point(360, 100);
            this._lblUnderBilledPercent_4.Name = "_lblUnderBilledPercent_4";
            this._lblUnderBilledPercent_4.RightToLeft = RightToLeft.No;
            this._lblUnderBilledPercent_4.Size = new Size(59, 13);
            this._lblUnderBilledPercent_4.TabIndex = 174;
            this._lblUnderBilledPercent_4.Text = "Under%";
            this._lblUnderBilledPercent_4.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledAmount_4
            // 
            this._lblUnderBilledAmount_4.BackColor = Color.White;
            this._lblUnderBilledAmount_4.Cursor = Cursors.Default;
            this._lblUnderBilledAmount_4.Enabled = false;
            this._lblUnderBilledAmount_4.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledAmount_4.ForeColor = Color.Black;
            this._lblUnderBilledAmount_4.Location = new Point(257, 100);
            this._lblUnderBilledAmount_4.Name = "_lblUnderBilledAmount_4";
            this._lblUnderBilledAmount_4.RightToLeft = RightToLeft.No;
            this._lblUnderBilledAmount_4.Size = new Size(100, 13);
            this._lblUnderBilledAmount_4.TabIndex = 162;
            this._lblUnderBilledAmount_4.Text = "UnderBilled4";
            this._lblUnderBilledAmount_4.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledJobName_4
            // 
            this._lblUnderBilledJobName_4.BackColor = Color.White;
            this._lblUnderBilledJobName_4.Cursor = Cursors.Default;
            this._lblUnderBilledJobName_4.Enabled = false;
            this._lblUnderBilledJobName_4.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblUnderBilledJobName_4.ForeColor = Color.Black;
            this._lblUnderBilledJobName_4.Location = new Point(14, 100);
            this._lblUnderBilledJobName_4.Name = "_lblUnderBilledJobName_4";
            this._lblUnderBilledJobName_4.RightToLeft = RightToLeft.No;
            this._lblUnderBilledJobName_4.Size = new Size(234, 13);
            this._lblUnderBilledJobName_4.TabIndex = 167;
            this._lblUnderBilledJobName_4.Text = "Under-Billed Job4";
            this._lblUnderBilledJobName_4.UseMnemonic = false;
            // 
            // _lblUnderBilledPercent_3
            // 
            this._lblUnderBilledPercent_3.BackColor = Color.White;
            this._lblUnderBilledPercent_3.Cursor = Cursors.Default;
            this._lblUnderBilledPercent_3.Enabled = false;
            this._lblUnderBilledPercent_3.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledPercent_3.ForeColor = Color.Black;
            this._lblUnderBilledPercent_3.Location = new Point(360, 80);
            this._lblUnderBilledPercent_3.Name = "_lblUnderBilledPercent_3";
            this._lblUnderBilledPercent_3.RightToLeft = RightToLeft.No;
            this._lblUnderBilledPercent_3.Size = new Size(59, 13);
            this._lblUnderBilledPercent_3.TabIndex = 173;
            this._lblUnderBilledPercent_3.Text = "Under%";
            this._lblUnderBilledPercent_3.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledAmount_3
            // 
            this._lblUnderBilledAmount_3.BackColor = Color.White;
            this._lblUnderBilledAmount_3.Cursor = Cursors.Default;
            this._lblUnderBilledAmount_3.Enabled = false;
            this._lblUnderBilledAmount_3.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledAmount_3.ForeColor = Color.Black;
            this._lblUnderBilledAmount_3.Location = new Point(257, 80);
            this._lblUnderBilledAmount_3.Name = "_lblUnderBilledAmount_3";
            this._lblUnderBilledAmount_3.RightToLeft = RightToLeft.No;
            this._lblUnderBilledAmount_3.Size = new Size(100, 13);
            this._lblUnderBilledAmount_3.TabIndex = 163;
            this._lblUnderBilledAmount_3.Text = "UnderBilled3";
            this._lblUnderBilledAmount_3.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledJobName_3
            // 
            this._lblUnderBilledJobName_3.BackColor = Color.White;
            this._lblUnderBilledJobName_3.Cursor = Cursors.Default;
            this._lblUnderBilledJobName_3.Enabled = false;
            this._lblUnderBilledJobName_3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblUnderBilledJobName_3.ForeColor = Color.Black;
            this._lblUnderBilledJobName_3.Location = new Point(14, 80);
            this._lblUnderBilledJobName_3.Name = "_lblUnderBilledJobName_3";
            this._lblUnderBilledJobName_3.RightToLeft = RightToLeft.No;
            this._lblUnderBilledJobName_3.Size = new Size(234, 13);
            this._lblUnderBilledJobName_3.TabIndex = 168;
            this._lblUnderBilledJobName_3.Text = "Under-Billed Job3";
            this._lblUnderBilledJobName_3.UseMnemonic = false;
            // 
            // _lblUnderBilledPercent_2
            // 
            this._lblUnderBilledPercent_2.BackColor = Color.White;
            this._lblUnderBilledPercent_2.Cursor = Cursors.Default;
            this._lblUnderBilledPercent_2.Enabled = false;
            this._lblUnderBilledPercent_2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledPercent_2.ForeColor = Color.Black;
            this._lblUnderBilledPercent_2.Location = new Point(360, 60);
            this._lblUnderBilledPercent_2.Name = "_lblUnderBilledPercent_2";
            this._lblUnderBilledPercent_2.RightToLeft = RightToLeft.No;
            this._lblUnderBilledPercent_2.Size = new Size(59, 13);
            this._lblUnderBilledPercent_2.TabIndex = 172;
            this._lblUnderBilledPercent_2.Text = "Under%";
            this._lblUnderBilledPercent_2.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledAmount_2
            // 
            this._lblUnderBilledAmount_2.BackColor = Color.White;
            this._lblUnderBilledAmount_2.Cursor = Cursors.Default;
            this._lblUnderBilledAmount_2.Enabled = false;
            this._lblUnderBilledAmount_2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledAmount_2.ForeColor = Color.Black;
            this._lblUnderBilledAmount_2.Location = new Point(257, 60);
            this._lblUnderBilledAmount_2.Name = "_lblUnderBilledAmount_2";
            this._lblUnderBilledAmount_2.RightToLeft = RightToLeft.No;
            this._lblUnderBilledAmount_2.Size = new Size(100, 13);
            this._lblUnderBilledAmount_2.TabIndex = 164;
            this._lblUnderBilledAmount_2.Text = "UnderBilled2";
            this._lblUnderBilledAmount_2.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledJobName_2
            // 
            this._lblUnderBilledJobName_2.BackColor = Color.White;
            this._lblUnderBilledJobName_2.Cursor = Cursors.Default;
            this._lblUnderBilledJobName_2.Enabled = false;
            this._lblUnderBilledJobName_2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblUnderBilledJobName_2.ForeColor = Color.Black;
            this._lblUnderBilledJobName_2.Location = new Point(14, 60);
            this._lblUnderBilledJobName_2.Name = "_lblUnderBilledJobName_2";
            this._lblUnderBilledJobName_2.RightToLeft = RightToLeft.No;
            this._lblUnderBilledJobName_2.Size = new Size(234, 13);
            this._lblUnderBilledJobName_2.TabIndex = 169;
            this._lblUnderBilledJobName_2.Text = "Under-Billed Job2";
            this._lblUnderBilledJobName_2.UseMnemonic = false;
            // 
            // _lblUnderBilledPercent_1
            // 
            this._lblUnderBilledPercent_1.BackColor = Color.White;
            this._lblUnderBilledPercent_1.Cursor = Cursors.Default;
            this._lblUnderBilledPercent_1.Enabled = false;
            this._lblUnderBilledPercent_1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledPercent_1.ForeColor = Color.Black;
            this._lblUnderBilledPercent_1.Location = new Point(360, 40);
            this._lblUnderBilledPercent_1.Name = "_lblUnderBilledPercent_1";
            this._lblUnderBilledPercent_1.RightToLeft = RightToLeft.No;
            this._lblUnderBilledPercent_1.Size = new Size(59, 13);
            this._lblUnderBilledPercent_1.TabIndex = 171;
            this._lblUnderBilledPercent_1.Text = "Under%";
            this._lblUnderBilledPercent_1.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledAmount_1
            // 
            this._lblUnderBilledAmount_1.BackColor = Color.White;
            this._lblUnderBilledAmount_1.Cursor = Cursors.Default;
            this._lblUnderBilledAmount_1.Enabled = false;
            this._lblUnderBilledAmount_1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblUnderBilledAmount_1.ForeColor = Color.Black;
            this._lblUnderBilledAmount_1.Location = new Point(257, 40);
            this._lblUnderBilledAmount_1.Name = "_lblUnderBilledAmount_1";
            this._lblUnderBilledAmount_1.RightToLeft = RightToLeft.No;
            this._lblUnderBilledAmount_1.Size = new Size(100, 13);
            this._lblUnderBilledAmount_1.TabIndex = 165;
            this._lblUnderBilledAmount_1.Text = "UnderBilled1";
            this._lblUnderBilledAmount_1.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblUnderBilledJobName_1
            // 
            this._lblUnderBilledJobName_1.BackColor = Color.White;
            this._lblUnderBilledJobName_1.Cursor = Cursors.Default;
            this._lblUnderBilledJobName_1.Enabled = false;
            this._lblUnderBilledJobName_1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblUnderBilledJobName_1.ForeColor = Color.Black;
            this._lblUnderBilledJobName_1.Location = new Point(14, 40);
            this._lblUnderBilledJobName_1.Name = "_lblUnderBilledJobName_1";
            this._lblUnderBilledJobName_1.RightToLeft = RightToLeft.No;
            this._lblUnderBilledJobName_1.Size = new Size(234, 13);
            this._lblUnderBilledJobName_1.TabIndex = 170;
            this._lblUnderBilledJobName_1.Text = "Under-Billed Job1";
            this._lblUnderBilledJobName_1.UseMnemonic = false;
            // 
            // lblNoJobsFound
            // 
            this.lblNoJobsFound.BackColor = Color.White;
            this.lblNoJobsFound.Cursor = Cursors.Default;
            this.lblNoJobsFound.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblNoJobsFound.ForeColor = Color.Black;
            this.lblNoJobsFound.Location = new Point(60, 28);
            this.lblNoJobsFound.Name = "lblNoJobsFound";
            this.lblNoJobsFound.RightToLeft = RightToLeft.No;
            this.lblNoJobsFound.Size = new Size(158, 17);
            this.lblNoJobsFound.TabIndex = 178;
            this.lblNoJobsFound.Tag = "ND";
            this.lblNoJobsFound.Text = "No under-billed jobs found ";
            this.lblNoJobsFound.Visible = false;
            // 
            // lblPercent
            // 
            this.lblPercent.BackColor = Color.White;
            this.lblPercent.Cursor = Cursors.Default;
            this.lblPercent.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblPercent.ForeColor = Color.Black;
            this.lblPercent.Location = new Point(367, 7);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.RightToLeft = RightToLeft.No;
            this.lblPercent.Size = new Size(50, 26);
            this.lblPercent.TabIndex = 177;
            this.lblPercent.Text = "% of Contract";
            this.lblPercent.TextAlign = ContentAlignment.TopRight;
            this.lblPercent.Visible = false;
            // 
            // lblUnderBilled
            // 
            this.lblUnderBilled.BackColor = Color.White;
            this.lblUnderBilled.Cursor = Cursors.Default;
            this.lblUnderBilled.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblUnderBilled.ForeColor = Color.Black;
            this.lblUnderBilled.Location = new Point(270, 20);
            this.lblUnderBilled.Name = "lblUnderBilled";
            this.lblUnderBilled.RightToLeft = RightToLeft.No;
            this.lblUnderBilled.Size = new Size(87, 13);
            this.lblUnderBilled.TabIndex = 176;
            this.lblUnderBilled.Text = "Under-Billed";
            this.lblUnderBilled.TextAlign = ContentAlignment.TopRight;
            this.lblUnderBilled.Visible = false;
            // 
            // UnderBilledJobs
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.UnderBilledJobsPanel);
            this.Name = "UnderBilledJobs";
            this.OtherLinkText = "Show All in Report";
            this.PanelType = eDashboardPanelType.UnderBilledJobs;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new Size(433, 189);
            this.TitleText = "Under-Billed Jobs";
            this.PanelEditClicked += new DashboardPanelEditClickEventHandler(this.UnderBilledJobs_PanelEditClicked);
            this.PanelOtherLinkClicked += new DashboardPanelOtherLinkClickEventHandler(this.UnderBilledJobs_PanelOtherLinkClicked);
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.UnderBilledJobs_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.UnderBilledJobs_TitleMouseDown);
            this.Leave += new EventHandler(this.UnderBilledJobs_Leave);
            this.MouseLeave += new EventHandler(this.UnderBilledJobs_MouseLeave);
            this.Controls.SetChildIndex(this.UnderBilledJobsPanel, 0);
            this.UnderBilledJobsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Maps the designer labels into the 1-based amount array; index 0 stays empty.
        /// </summary>
        private void InitializelblUnderBilledAmount()
        {
            this.lblUnderBilledAmount[1] = this._lblUnderBilledAmount_1;
            this.lblUnderBilledAmount[2] = this._lblUnderBilledAmount_2;
            this.lblUnderBilledAmount[3] = this._lblUnderBilledAmount_3;
            this.lblUnderBilledAmount[4] = this._lblUnderBilledAmount_4;
            this.lblUnderBilledAmount[5] = this._lblUnderBilledAmount_5;
        }

        private void InitializelblUnderBilledJobName()
        {
            this.lblUnderBilledJobName[1] = this._lblUnderBilledJobName_1;
            this.lblUnderBilledJobName[2] = this._lblUnderBilledJobName_2;
            this.lblUnderBilledJobName[3] = this._lblUnderBilledJobName_3;
            this.lblUnderBilledJobName[4] = this._lblUnderBilledJobName_4;
            this.lblUnderBilledJobName[5] = this._lblUnderBilledJobName_5;
        }

        /// <summary>
        /// Assignment order does not matter here; each slot from 1 to 5 gets its matching percent
        /// label.
        /// </summary>
        private void InitializelblUnderBilledPercent()
        {
            this.lblUnderBilledPercent[5] = this._lblUnderBilledPercent_5;
            this.lblUnderBilledPercent[1] = this._lblUnderBilledPercent_1;
            this.lblUnderBilledPercent[2] = this._lblUnderBilledPercent_2;
            this.lblUnderBilledPercent[3] = this._lblUnderBilledPercent_3;
            this.lblUnderBilledPercent[4] = this._lblUnderBilledPercent_4;
        }

    }
}
