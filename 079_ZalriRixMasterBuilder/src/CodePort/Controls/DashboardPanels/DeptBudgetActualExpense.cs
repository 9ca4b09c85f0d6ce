/*
 * Draws a twelve-month column chart of budget against actual balances for department subaccounts
 * in the current fiscal year, and lets a click on a column drill down into that period. Populate
 * drives the work: DisplayChart reads the panel's saved options, QueryDepartments turns them into
 * a SQL select and sums budget and actual per posting period, and DisplayChart labels periods 1–12
 * with month names before handing a DataTable to GraphFunctions. AddZones then rebuilds twelve
 * drill zones whose tab indexes 0–11 match the chart's point indexes, so chart1_MouseClick can map
 * a clicked column to its zone. PanelGUID keys both the saved options and the drill zones.
 * CleanForPrinting and ResetForPrinting share the saved ShowEdit/ShowHelp state and are meant to
 * be called as a pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;



namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    public partial class DeptBudgetActualExpense : DashboardPanel, IDashboard
    {
        #region Properties

        /// <summary>
        /// Win32 call compared in chart1_MouseClick against the parent's handle, so a drill-down
        /// runs only when the panel's parent is the active window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int GetActiveWindow();

        /// <summary>
        /// Holds the ShowEdit value saved by CleanForPrinting so ResetForPrinting can restore it;
        /// it is false until CleanForPrinting has run.
        /// </summary>
        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }

        /// <summary>
        /// Rebuilt by each QueryDepartments call: empty for all departments, an Or-joined
        /// subaccount condition for a list, or a single recnum condition for one department.
        /// </summary>
        private string _criteria = string.Empty;
        /// <summary>
        /// Subtitle drawn under the chart; QueryDepartments sets it before DisplayChart passes it
        /// to GraphFunctions.
        /// </summary>
        private string _chartSubTitle = string.Empty;
        private string _panelGUID = string.Empty;

        #endregion Properties


        #region Methods

        public DeptBudgetActualExpense()
        {
            InitializeComponent();
        }

        public eDashboardPanelType DashboardPanelType
        {
            get
            {
                return PanelType;
            }
        }

        public string PanelGUID
        {
            get
            {
                return _panelGUID;
            }

            set
            {
                // The base panel keeps its own copy of the GUID, so both are set together to keep
                // them matching.
                BasePanelGUID = value;
                _panelGUID = value;
            }
        }

        public void MakeFirstSelection()
        {
        }

        public void StopQuery()
        {
        }

        public void Populate(Connection connection)
        {


            // Order matters: the chart is built first, then the drill zones are recreated for the
            // twelve points. AddZones runs even when DisplayChart fails, because DisplayChart
            // catches its own exceptions.
            DisplayChart(connection);
            AddZones();
            this.Invalidate();
        }


        public void SetToFirstDrillZone()
        {
            // The first and last drill zone share one target, the top-left corner of the graph
            // panel, since the zones have no size or position of their own.
            PositionCursorToZone();
        }


        public void SetToLastDrillZone()
        {
            PositionCursorToZone();
        }


        public void ReturnKeyPressed()
        {

        }


        public void CleanUp()
        {
            this.Invalidate(true);
        }


        /// <summary>
        /// Calling this twice without ResetForPrinting in between overwrites the saved state with
        /// the already-hidden false values, so the buttons would stay hidden after the reset.
        /// </summary>
        public void CleanForPrinting()
        {
            //These 2 settings changed the number of zones for creating the drill down zone buttons
            ShowEditState = ShowEdit;
            ShowEdit = false;
            ShowHelpState = ShowHelp;
            ShowHelp = false;
            IsPrinting = true;

            this.Invalidate(true);
        }


        public void ResetForPrinting()
        {
            //These 2 settings change the number of zones for creating the drill down zone buttons
            ShowEdit = ShowEditState;
            ShowHelp = ShowHelpState;
            IsPrinting = false;

            this.Invalidate(true);
        }

        /// <summary>
        /// Both directions leave the panel at once; there is no tabbing between drill zones inside
        /// this panel.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            if (!isShiftTab)
            {
                CleanUp();
                return eDashboardPanelTabResult.NextPanel;
            }
            else
            {
                CleanUp();
                return eDashboardPanelTabResult.PreviousPanel;
            }
        }

        public void ClearData()
        {
            // Only hides the chart; the series data stays in place, and the next successful
            // DisplayChart makes it visible again.
            chart1.Visible = false;
        }

        #endregion Methods


        #region Supporting Form Methods

        /// <summary>
        /// Any exception while loading or charting is logged and shown in a message box, and the
        /// panel is left as it was; the wait cursor is reset after the try block, so it is restored
        /// on both paths.
        /// </summary>
        private void DisplayChart(Connection connection)
        {
            try
            {
                DataTable chartData = null;

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                //Get all of the saved options for this panel.
                eDashboardPanelDefaultType dashboardDefaultSelectionType = eDashboardPanelDefaultType.Unknown;
                string defaultSelectionCriteria = string.Empty;
                string defaultSelectionName = string.Empty;
                // The saved options are one tab-separated string: type, criteria, then display
                // name. An empty string leaves the type as Unknown, which QueryDepartments treats
                // the same as all departments.
                string options = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);

                if (options.Length > 0)
                {
                    // Str_Nxt_Stx consumes from options through the ref argument, so the three
                    // calls must stay in this order to take the tokens in sequence.
                    dashboardDefaultSelectionType = (eDashboardPanelDefaultType)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref options, "\t"));
                    defaultSelectionCriteria = MBString.Str_Nxt_Stx(ref options, "\t");
                    defaultSelectionName = MBString.Str_Nxt_Stx(ref options, "\t");
                }

                decimal[] budgetTtlBal = { };
                decimal[] actualTtlBal = { };

                // Both arrays come back with 14 slots indexed directly by posting period number;
                // only slots 1–12 are charted below.
                QueryDepartments(connection, out budgetTtlBal, out actualTtlBal, dashboardDefaultSelectionType, defaultSelectionCriteria, defaultSelectionName);

                string date = string.Empty, strPeriod1 = string.Empty, strPeriod2 = string.Empty, strPeriod3 = string.Empty, strPeriod4 = string.Empty,
                    strPeriod5 = string.Empty, strPeriod6 = string.Empty, strPeriod7 = string.Empty, strPeriod8 = string.Empty, strPeriod9 = string.Empty,
                    strPeriod10 = string.Empty, strPeriod11 = string.Empty, strPeriod12 = string.Empty;

                // The date found for fiscal period 1 fixes the first month label. If no date comes
                // back, every label stays empty but the chart is still drawn.
                MBDate.Dte_Cst_Prd(1, ref date, LedgerProps.FiscalYearEnd);

                if (date.Length > 0)
                {
                    DateTime dt = MBDate.Parse(date);

                    // Each label is the first period's month plus an offset; for example a first
                    // period in July gives Jul, Aug, … Jun.
                    strPeriod1 = dt.ToString("MMM");
                    strPeriod2 = dt.AddMonths(1).ToString("MMM");
                    strPeriod3 = dt.AddMonths(2).ToString("MMM");
                    strPeriod4 = dt.AddMonths(3).ToString("MMM");
                    strPeriod5 = dt.AddMonths(4).ToString("MMM");
                    strPeriod6 = dt.AddMonths(5).ToString("MMM");
                    strPeriod7 = dt.AddMonths(6).ToString("MMM");
                    strPeriod8 = dt.AddMonths(7).ToString("MMM");
                    strPeriod9 = dt.AddMonths(8).ToString("MMM");
                    strPeriod10 = dt.AddMonths(9).ToString("MMM");
                    strPeriod11 = dt.AddMonths(10).ToString("MMM");
                    strPeriod12 = dt.AddMonths(11).ToString("MMM");
                }

                //Setup the ChartData for the graph
                chartData = new DataTable();
                chartData.Columns.Add(("LabelColumn"), typeof(string));
                chartData.Columns.Add(("Budget"), typeof(double));
                chartData.Columns.Add(("Actual"), typeof(double));

                // ctr runs 1–12, so row r holds period r+1, and array slots 0 and 13 never reach
                // the chart.
                for (int ctr = 1; ctr < 13; ++ctr)
                {
                    double budgetValue = (double)budgetTtlBal[ctr];
                    double actualValue = (double)actualTtlBal[ctr];

                    List <object> values = new List<object> { string.Empty, budgetValue, actualValue };

                    chartData.Rows.Add(values.ToArray());
                }

                // Rows are added with an empty label first, then labelled here by position: row 0
                // is period 1.
                chartData.Rows[0][0] = strPeriod1;
                chartData.Rows[1][0] = strPeriod2;
                chartData.Rows[2][0] = strPeriod3;
                chartData.Rows[3][0] = strPeriod4;
                chartData.Rows[4][0] = strPeriod5;
                chartData.Rows[5][0] = strPeriod6;
                chartData.Rows[6][0] = strPeriod7;
                chartData.Rows[7][0] = strPeriod8;
                chartData.Rows[8][0] = strPeriod9;
                chartData.Rows[9][0] = strPeriod10;
                chartData.Rows[10][0] = strPeriod11;
                chartData.Rows[11][0] = strPeriod12;

                GraphFunctions.DisplayDashboardColumnChart(chart1, chartData, GraphFunctions.DashboardComparerType.Budget_Expense,
                    GraphFunctions.ValueType.Dollar, this.Font.FontFamily, _chartSubTitle);

                chart1.Visible = true;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);

                MBMessageBox.mbMsgBox("Unable to display the Dept. Budget vs Actual Expense chart. " + ex.Message);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }


        /// <summary>
        /// Builds and runs one select for the chosen departments and sums the rows into per-period
        /// totals. It also sets _chartSubTitle and _criteria as side effects for DisplayChart.
        /// </summary>
        private void QueryDepartments(Connection connection, out decimal[] budgetTtlBal, out decimal[] actualTtlBal,
          eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName)
        {
            string fields = "subbal.actprd,subbal.balnce,subbal.budget,subbal.subact";
            string selectClause = string.Empty;

            _criteria = string.Empty;
            bool allDepartments = false;

            //The departments need to be added in both the select clause here and in the code
            //below.  The code is responsible for filtering the departments and selecting
            //only valid departments.  The code cannot distinguish between an AP subaccount and
            //a Departments subaccount because the Df file, where it is stored, has the
            //same enumerator value of 2 for both Department and AP Vendor.
            switch (defaultType)
            {
                case (eDashboardPanelDefaultType.Unknown):
                case (eDashboardPanelDefaultType.AllDepartments):
                    _chartSubTitle = "All departments";
                    selectClause = "Select " + fields + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2";
                    allDepartments = true;
                    break;

                case (eDashboardPanelDefaultType.SelectedDepartments):
                    // A comma marks a list, e.g. "3,7" gives crit "(subbal.subact = 3 Or
                    // subbal.subact = 7)". The subtitle is built before the loop because the loop
                    // consumes defaultCriteria down to an empty string.
                    if (defaultCriteria.Contains(","))
                    {
                        if (defaultName.Length > 0)
                        {
                            _chartSubTitle = defaultName;
                        }
                        else
                        {
                            _chartSubTitle = "Departments " + defaultCriteria;
                        }

                        string or = "";
                        string crit = "(";

                        while (defaultCriteria.Length > 0)
                        {
                            crit = crit + or + "subbal.subact = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, ",")).ToString();
                            or = " Or ";
                        }

                        crit += ")";
                        selectClause = "Select " + fields + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2 And " + crit;
                        _criteria = crit;
                    }
                    else
                    {
                        // A single value is parsed as a number. The department name is looked up
                        // by that recnum and used in the subtitle only when no saved name exists.
                        string subaccountNumber = MBString.Str_Num_Val(defaultCriteria).ToString();
                        string subaccountName = MiddleMan.GetField(connection, "dptmnt", "dptnme", MBString.Str_Num_Val(defaultCriteria).ToString(), "recnum");

                        if (defaultName.Length > 0)
                        {
                            _chartSubTitle = defaultName;
                        }
                        else
                        {
                            _chartSubTitle = "Dept. " + subaccountNumber + " - " + subaccountName;
                        }

                        selectClause = "Select " + fields + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2 And subbal.subact = " + subaccountNumber;
                        _criteria = "lgrsub.recnum = " + subaccountNumber;
                    }
                    break;
            }

            // Fourteen slots let a period number be used directly as the index, so a stored period
            // must fall between 0 and 13.
            budgetTtlBal = new decimal[14];
            for (int ctr = 0; ctr < budgetTtlBal.Length; ++ctr)
            {
                budgetTtlBal[ctr] = 0;
            }

            actualTtlBal = new decimal[14];
            for (int ctr = 0; ctr < actualTtlBal.Length; ++ctr)
            {
                actualTtlBal[ctr] = 0;
            }

            // Every mode adds the same filters: account types 13 through 17, posting periods above
            // zero, and the current fiscal year only.
            selectClause = selectClause + " And lgract.acttyp Between 13 And 17" +
                " And subbal.actprd > 0 And subbal.postyr = " + PeriodHelper.GetCurrentFiscalYear(connection).ToString();
            string[] data = new string[5];

            RowData rows = MiddleMan_Extensions.ReadData(connection, selectClause);
            List<string> rowData = rows.GetFieldData();

            foreach (string row in rowData)
            {
                // data[1] through data[4] follow the order of fields: actprd, balnce, budget,
                // subact.
                data = MBString.ConvertToStringArray(row);

                //Since we've added both the Account and Subaccount to the select clause we need to make sure that the subaccount is a valid
                //department and not an AP subaccount or otherwise.
                if (IsValidDepartment(connection, MBString.Str_Num_Val(data[4]), allDepartments))
                {
                    // Balance goes to actual and budget to budget, in the slot of the row's
                    // period; for example two rows for period 3 with balances 100 and 50 leave
                    // actualTtlBal[3] at 150.
                    actualTtlBal[(int)MBString.Str_Num_Val(data[1])] += MBString.Str_Num_Val(data[2]);
                    budgetTtlBal[(int)MBString.Str_Num_Val(data[1])] += MBString.Str_Num_Val(data[3]);
                }
            }
        }


        /// <summary>
        /// In all-departments mode, each row costs one dptmnt lookup so that other kinds of
        /// subaccount are dropped. In selected mode the select has already limited the subaccounts,
        /// so every row is accepted.
        /// </summary>
        private static bool IsValidDepartment(Connection connection, decimal ledgerSubaccount, bool isAllDepartments)
        {
            bool isValidDepartment = false;

            if (isAllDepartments)
            {
                //If the number is in the Department table, it is a valid department
                if (MiddleMan.RecordExists(connection, "dptmnt", ledgerSubaccount.ToString(), "recnum"))
                {
                    isValidDepartment = true;
                }
            }
            else
            {
                //We've already filtered the department it is a valid department
                isValidDepartment = true;
            }

            return isValidDepartment;
        }


        /// <summary>
        /// Old zones for this PanelGUID are removed first, so repeated Populate calls do not pile
        /// up duplicates. Each new zone has ID "1" to "12" for its period and TabIndex one less,
        /// matching the chart point index. The zones have zero size, because clicks are resolved
        /// through the chart's hit test instead.
        /// </summary>
        private void AddZones()
        {
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);

            for (int ctr = 1; ctr < 13; ++ctr)
            {
                DashboardPanelZone panelZone = new DashboardPanelZone();
                panelZone.DashboardType = DashboardPanelType;
                panelZone.DashboardDrillType = eDashboardDrillType.DeptBudgetActualExpenseGraph;
                panelZone.PanelGUID = PanelGUID;
                panelZone.TabIndex = ctr - 1;
                panelZone.ID = ctr.ToString();
                panelZone.Left = 0;
                panelZone.Top = 0;
                panelZone.Width = 0;
                panelZone.Height = 0;
                DashboardDrillZoneManager.DefInstance.DashboardZones.Add(panelZone);
            }
        }


        private void PositionCursorToZone()
        {
            //Adjust for the parent form's border and title bar because the current height
            //and width do not take into account the parent container
            int heightAdjust = ParentForm.Height - ParentForm.ClientRectangle.Height;
            int widthAdjust = ParentForm.Width - ParentForm.ClientRectangle.Width;

            // Screen position is the form origin plus its border and title size plus the panel
            // offsets; e.g. a form at Left 100, 16 pixels wider than its client area, with this
            // control at Left 10 and the graph panel at Left 3, gives x = 129.
            System.Windows.Forms.Cursor.Position = new System.Drawing.Point(
                ParentForm.Left + Left + widthAdjust + DeptBudgetActualExpenseGraphPanel.Left,
                ParentForm.Top + Top + heightAdjust + DeptBudgetActualExpenseGraphPanel.Top);
        }

        private void DeptBudgetActualExpense_TitleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
        }

        /// <summary>
        /// Options are read before the defaults form is shown and again after Frm_Shw_Frm returns;
        /// the chart is rebuilt on the same connection only when the saved string changed.
        /// </summary>
        private void DeptBudgetActualExpense_PanelEditClicked(object sender)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string originalOptions = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);
                DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = PanelGUID;
                DashboardGenericDefaults.DefInstance.DashboardPanelType = DashboardPanelType;
                FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, (int)System.Windows.Forms.FormStartPosition.CenterScreen);

                string newOptions = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);

                if (originalOptions != newOptions)
                {
                    Populate(connection);
                }
            }
        }

        private void DeptBudgetActualExpense_PanelHelpClicked(object sender)
        {
            // The HelpManager is created for this one call and disposed by the using block.
            using (HelpManager helpMan = new HelpManager((HelpSystem.RalviZo), GateKeeper.GetProductEdition()))
            {
                helpMan.ShowHelp(2621);
            }
        }

        private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                try
                {
                    // Shows the point's Y value as currency, e.g. 1234.5 becomes "$1,234.50". A
                    // failure is only logged, so the tooltip keeps its default text.
                    e.Text = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex].YValues[0].ToString("$###,###,###,##0.00");
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
            }
        }

        private void chart1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            HitTestResult test = chart1.HitTest(e.X, e.Y);

            if (test.ChartElementType == ChartElementType.DataPoint)
            {
                // The clicked point index is used as the tab index, so point 0, the first month,
                // finds the zone AddZones gave ID "1". A null result means the zones have not been
                // built for this panel.
                DashboardPanelZone panelZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, test.PointIndex);

                if (panelZone != null)
                {
                    if (this.Parent.Handle.ToInt32() == GetActiveWindow())
                    {
                        // The cancel control is shown only while the drill-down runs and is hidden
                        // again once it returns.
                        MyDashboard.DefInstance.ShowCancel();
                        DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(panelZone);
                        MyDashboard.DefInstance.HideCancel();
                    }
                }
            }
        }

        #endregion Supporting Form Methods
    }
}
