/*
 * Fills a column chart comparing budget and actual totals for twelve fiscal periods, limited to
 * the departments stored as this panel's default. Populate drives the flow: DisplayChart splits
 * the tab-separated default, QueryDepartments builds the SQL filter and subtitle,
 * GetLedgerSubaccountBalance sums the returned rows into arrays indexed by period, and the rows
 * are labelled with month names counted from the first fiscal period. AddZones then registers one
 * drill zone per column under this panel's GUID, and a click on a column finds its zone by point
 * index. PanelGUID must be set before Populate, because the default lookup and the zones are both
 * keyed by it. The edit button reopens the defaults form and repopulates only when the stored
 * default changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using System.Data;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    public partial class DeptBudgetActualIncome : IDashboard
    {
        /// <summary>
        /// Department filter text built by QueryDepartments, which clears it at the start of every
        /// query.
        /// </summary>
        private string _criteria = string.Empty;
        /// <summary>
        /// Set inside QueryDepartments and read later in DisplayChart, so the query has to run
        /// before the chart is drawn.
        /// </summary>
        private string _chartSubTitle = string.Empty;
        private string _panelGUID = string.Empty;

        #region " IDashboardPanel - Properties, Methods "

        public eDashboardPanelType DashboardPanelType
        {
            get
            {
                return PanelType;
            }
        }

        public string PanelGUID
        {
            get { return _panelGUID; }
            set
            {
                // The base panel and this class both hold the GUID; the default lookup, the drill
                // zones and the title mouse-down events here all read PanelGUID.
                this.BasePanelGUID = value;
                _panelGUID = value; //Unlike other panel types, the graphs do not use a key to retrieve the panel GUID (because they can have multiple instances)
            }
        }

        public void MakeFirstSelection()
        {
            //Canvas graphic controls do not have a RECNUM property.
        }

        public void StopQuery()
        {
        }

        /// <summary>
        /// AddZones removes this panel's zones before recreating them, so repeated Populate calls
        /// replace the zones rather than adding duplicates.
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            DisplayChart(connection);
            AddZones();
            Invalidate();
        }

        public void SetToFirstDrillZone()
        {
            // Neither drill direction selects a column; both move the mouse to the graph panel's
            // top-left corner.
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
            //Clean up the chart when the focus leaves it.
            Invalidate(true);
        }

        /// <summary>
        /// The current edit and help visibility is saved before it is hidden, and ResetForPrinting
        /// restores those saved values, so the two calls must be paired in this order.
        /// </summary>
        public void CleanForPrinting()
        {
            ShowEditState = ShowEdit;
            ShowEdit = false;
            ShowHelpState = ShowHelp;
            ShowHelp = false;
            IsPrinting = true;
            Invalidate(true);
        }

        public void ResetForPrinting()
        {
            ShowEdit = ShowEditState;
            ShowHelp = ShowHelpState;
            IsPrinting = false;
            Invalidate(true);
        }

        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            //Clean up the chart when the focus leaves it.
            if (!isShiftTab)
            {
                // Both directions run the same cleanup; only the returned navigation result
                // differs.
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
            // Only hides the chart; the next DisplayChart fills it again and makes it visible.
            chart1.Visible = false;
        }

        #endregion

        /// <summary>
        /// Builds a twelve-row table (label, budget, actual) from the queried totals and hands it
        /// to the shared column-chart routine, with a wait cursor shown while it runs.
        /// </summary>
        private void DisplayChart(NorveTor.SQL.Connection connection)
        {
            try
            {
                DataTable graphDataTable = null;

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                eDashboardPanelDefaultType defaultType = eDashboardPanelDefaultType.Unknown;
                string defaultCriteria = string.Empty;
                string defaultName = string.Empty;

                //Get the default for this panel
                string deptInfo = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                // The default is "type<tab>criteria<tab>name"; each Str_Nxt_Stx call takes the
                // next field off deptInfo through ref. An empty default leaves the type Unknown,
                // which QueryDepartments treats as all departments.
                if (deptInfo.Length > 0)
                {
                    defaultType = (eDashboardPanelDefaultType)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref deptInfo, "\t"));
                    defaultCriteria = MBString.Str_Nxt_Stx(ref deptInfo, "\t");
                    defaultName = MBString.Str_Nxt_Stx(ref deptInfo, "\t");
                }

                decimal[] budgetTtlBal;
                decimal[] actualTtlBal;
                QueryDepartments(connection, out budgetTtlBal, out actualTtlBal, defaultType, defaultCriteria, defaultName);

                //Get the names of the first month of the current period and add one to it to get the name of the next month...
                string currentPeriodString = string.Empty;
                // Gets the date string of fiscal period 1 for the ledger's fiscal year end; if it
                // comes back empty, every month label stays empty.
                MBDate.Dte_Cst_Prd(1, ref currentPeriodString, ZalriRix.BusinessLogic.LedgerProps.FiscalYearEnd);

                string firstMonth = string.Empty;
                string secondMonth = string.Empty;
                string thirdMonth = string.Empty;
                string fourthMonth = string.Empty;
                string fifthMonth = string.Empty;
                string sixthMonth = string.Empty;
                string seventhMonth = string.Empty;
                string eighthMonth = string.Empty;
                string ninthMonth = string.Empty;
                string tenthMonth = string.Empty;
                string eleventhMonth = string.Empty;
                string twelthMonth = string.Empty;

                if (currentPeriodString.Length > 0)
                {
                    // Labels count forward from the first period, e.g. a first period in July
                    // gives Jul, Aug, … Jun for rows 0 to 11.
                    DateTime currentPeriod2 = MBDate.Parse(currentPeriodString);
                    firstMonth = currentPeriod2.ToString("MMM");
                    secondMonth = currentPeriod2.AddMonths(1).ToString("MMM");
                    thirdMonth = currentPeriod2.AddMonths(2).ToString("MMM");
                    fourthMonth = currentPeriod2.AddMonths(3).ToString("MMM");
                    fifthMonth = currentPeriod2.AddMonths(4).ToString("MMM");
                    sixthMonth = currentPeriod2.AddMonths(5).ToString("MMM");
                    seventhMonth = currentPeriod2.AddMonths(6).ToString("MMM");
                    eighthMonth = currentPeriod2.AddMonths(7).ToString("MMM");
                    ninthMonth = currentPeriod2.AddMonths(8).ToString("MMM");
                    tenthMonth = currentPeriod2.AddMonths(9).ToString("MMM");
                    eleventhMonth = currentPeriod2.AddMonths(10).ToString("MMM");
                    twelthMonth = currentPeriod2.AddMonths(11).ToString("MMM");
                }

                //Create the graph datatable and add the new data
                graphDataTable = new DataTable();
                graphDataTable.Columns.Add("LabelColumn", typeof(string));
                graphDataTable.Columns.Add("Budget", typeof(double));
                graphDataTable.Columns.Add("Actual", typeof(double));

                // Only slots 1 to 12 of the fourteen-slot arrays are charted; period p becomes row
                // p-1, so period 1 is row 0 and gets firstMonth.
                for (int p = 1; p < 13; p++)
                {
                    double budgetLabel = (double)budgetTtlBal[p];
                    double actualLabel = (double)actualTtlBal[p];
                    List<object> graphRow = new List<object>();
                    graphRow.Add(string.Empty);
                    graphRow.Add(budgetLabel);
                    graphRow.Add(actualLabel);
                    graphDataTable.Rows.Add(graphRow.ToArray());
                }

                // Rows are created with empty labels, so the month names are written in afterwards
                // by row position.
                graphDataTable.Rows[0][0] = firstMonth;
                graphDataTable.Rows[1][0] = secondMonth;
                graphDataTable.Rows[2][0] = thirdMonth;
                graphDataTable.Rows[3][0] = fourthMonth;
                graphDataTable.Rows[4][0] = fifthMonth;
                graphDataTable.Rows[5][0] = sixthMonth;
                graphDataTable.Rows[6][0] = seventhMonth;
                graphDataTable.Rows[7][0] = eighthMonth;
                graphDataTable.Rows[8][0] = ninthMonth;
                graphDataTable.Rows[9][0] = tenthMonth;
                graphDataTable.Rows[10][0] = eleventhMonth;
                graphDataTable.Rows[11][0] = twelthMonth;

                // The comparer and value types pick the budget-income column style and dollar
                // formatting; the subtitle comes from QueryDepartments.
                ZalriRix.MasterBuilder.Utilities.GraphFunctions.DisplayDashboardColumnChart(this.chart1, graphDataTable, ZalriRix.MasterBuilder.Utilities.GraphFunctions.DashboardComparerType.Budget_Income, ZalriRix.MasterBuilder.Utilities.GraphFunctions.ValueType.Dollar, this.Font.FontFamily, this._chartSubTitle);
                this.chart1.Visible = true;
            }
            catch (Exception e)
            {
                // Any failure in querying, parsing or indexing lands here and leaves the chart's
                // visibility unchanged; the cursor reset below runs on both paths.
                Sage.Diagnostics.Log.Exception(e, "", "");
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to display the Dept. Budget vs Actual Income chart. " + e.Message);
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Chooses the SQL filter and subtitle from the default type, then fills zeroed budget and
        /// actual arrays through GetLedgerSubaccountBalance.
        /// </summary>
        private void QueryDepartments(NorveTor.SQL.Connection connection, out decimal[] budgetTtlBal, out decimal[] actualTtlBal, eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName)
        {
            string choose = "subbal.actprd,subbal.balnce,subbal.budget,subbal.subact";
            string query = string.Empty;
            this._criteria = string.Empty;
            bool allDepartments = false;

            switch (defaultType)
            {
                // Unknown shares this path, and the SQL is not narrowed by department; rows are
                // filtered afterwards in IsValidDepartment because allDepartments is true.
                case eDashboardPanelDefaultType.Unknown:
                case eDashboardPanelDefaultType.AllDepartments:
                    this._chartSubTitle = "All departments";

                    query = "Select " + choose + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2";

                    allDepartments = true;
                    break;
                case eDashboardPanelDefaultType.SelectedDepartments:
                    // A comma means a list of departments, e.g. "3,7" becomes "(subbal.subact = 3
                    // Or subbal.subact = 7)"; orString is empty only for the first term.
                    if (defaultCriteria.Contains(","))
                    {
                        if (defaultName.Length > 0)
                        {
                            this._chartSubTitle = defaultName;
                        }
                        else
                        {
                            this._chartSubTitle = "Departments " + defaultCriteria;
                        }
                        string orString = "";
                        string fullCriteria = "(";

                        while (defaultCriteria.Length > 0)
                        {
                            // Each piece is converted to a number before being put into the query
                            // text.
                            fullCriteria = fullCriteria + orString + "subbal.subact = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, ",")).ToString();
                            orString = " Or ";
                        }
                        fullCriteria += ")";

                        query = "Select " + choose + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2 And " + fullCriteria;
                        this._criteria = fullCriteria;
                    }
                    else
                    {
                        // With a single department, its number feeds both the query and a lookup
                        // of its name in dptmnt by recnum, which is used for the subtitle when no
                        // default name is stored.
                        string subactForDisplay = MBString.Str_Num_Val(defaultCriteria).ToString();
                        string deptName = ZalriRix.DataAccess.MiddleMan.GetField(connection, "dptmnt", "dptnme", MBString.Str_Num_Val(defaultCriteria).ToString(), "recnum");
                        if (defaultName.Length > 0)
                        {
                            this._chartSubTitle = defaultName;
                        }
                        else
                        {
                            this._chartSubTitle = "Dept. " + subactForDisplay + " - " + deptName;
                        }
                        query = "Select " + choose + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2 And subbal.subact = " + subactForDisplay;
                        this._criteria = "lgrsub.recnum = " + defaultCriteria;
                    }
                    break;
            }
            // Fourteen slots let a period number from the query be used directly as an index for
            // values 0 to 13.
            budgetTtlBal = new decimal[14];
            for (int i = 0; i < budgetTtlBal.Length; i++)
                budgetTtlBal[i] = 0;

            actualTtlBal = new decimal[14];
            for (int i = 0; i < actualTtlBal.Length; i++)
                actualTtlBal[i] = 0;

            // These conditions are appended in every case: the account type range, periods above
            // zero, and the current fiscal year.
            query = query + " And lgract.acttyp Between 11 And 12 And subbal.actprd > 0 And subbal.postyr = " + ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection).ToString();

            // Actual comes before budget here, matching the parameter order of the called method.
            GetLedgerSubaccountBalance(connection, ref actualTtlBal, ref budgetTtlBal, query, allDepartments);
        }

        /// <summary>
        /// Adds each returned row's amounts into the slot for its period. A period outside 0 to 13
        /// raises an index exception, which DisplayChart's catch reports.
        /// </summary>
        private static void GetLedgerSubaccountBalance(NorveTor.SQL.Connection connection, ref decimal[] actualTtlBal, ref decimal[] budgetTtlBal, string query, bool isAllDepartments)
        {
            // Replaced by each record's converted array inside the loop.
            string[] fullMonthChart = new string[5];

            //Read the records containing the accounts for which we need balances
            RowData data = connection.ReadData(query);

            // Get the sub account data.
            List<string> subaccountData = data.GetFieldData();

            foreach (string subaccountRecord in subaccountData)
            {
                fullMonthChart = MBString.ConvertToStringArray(subaccountRecord);

                if (IsValidDepartment(connection, MBString.Str_Num_Val(fullMonthChart[4]), isAllDepartments))
                {
                    // Index 1 gives the period slot; index 2 is added to actual, index 3 to
                    // budget, and index 4 is the department checked above.
                    actualTtlBal[(int)MBString.Str_Num_Val(fullMonthChart[1])] = actualTtlBal[(int)MBString.Str_Num_Val(fullMonthChart[1])] + MBString.Str_Num_Val(fullMonthChart[2]);
                    budgetTtlBal[(int)MBString.Str_Num_Val(fullMonthChart[1])] = budgetTtlBal[(int)MBString.Str_Num_Val(fullMonthChart[1])] + MBString.Str_Num_Val(fullMonthChart[3]);
                }
            }
        }

        /// <summary>
        /// In all-departments mode a row counts only if its subaccount exists as a dptmnt recnum;
        /// otherwise the SQL has already limited the rows, so every row is accepted.
        /// </summary>
        private static bool IsValidDepartment(NorveTor.SQL.Connection connection, decimal ledgerSubaccount, bool isAllDepartments)
        {
            bool isValid = false;

            if (isAllDepartments)
            {
                if (ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "dptmnt", ledgerSubaccount.ToString(), "recnum"))
                {
                    isValid = true;
                }
            }
            else
            {
                isValid = true;
            }
            return isValid;
        }

        private void AddZones()
        {
            // Existing zones for this GUID are removed first so the zone set always matches the
            // current twelve columns.
            UIManagement.DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);
            for (int i = 1; i < 13; i++)
            {
                DashboardPanelZone newDrillZone = new DashboardPanelZone();
                newDrillZone.DashboardType = DashboardPanelType;
                newDrillZone.DashboardDrillType = eDashboardDrillType.DeptBudgetActualIncomeGraph;
                newDrillZone.PanelGUID = PanelGUID;
                // TabIndex 0 to 11 matches the chart point index of each column, which
                // chart1_MouseClick uses to find the zone; ID holds the period number 1 to 12.
                newDrillZone.TabIndex = i - 1;

                newDrillZone.ID = i.ToString();
                // The zone rectangles are zero-size because clicks are resolved through the
                // chart's hit test and the tab index, not through zone bounds.
                newDrillZone.Left = 0;
                newDrillZone.Top = 0;
                newDrillZone.Width = 0;
                newDrillZone.Height = 0;

                DashboardDrillZoneManager.DefInstance.DashboardZones.Add(newDrillZone);
            }
        }

        private void PositionCursorToZone()
        {
            // The gap between the form's outer size and its client area is added so the screen
            // point lands inside the client area at the graph panel's offset.
            int borderHeight = ParentForm.Height - ParentForm.ClientRectangle.Height;
            int borderWidth = ParentForm.Width - ParentForm.ClientRectangle.Width;
            System.Windows.Forms.Cursor.Position = new System.Drawing.Point(ParentForm.Left + Left + borderWidth + DeptBudgetActualIncomeGraphPanel.Left, ParentForm.Top + Top + borderHeight + DeptBudgetActualIncomeGraphPanel.Top);
        }

        private void DeptBudgetActualIncome_TitleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Forwards the title press with this panel's GUID so the dashboard can tell which
            // panel was pressed.
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
        }

        private void DeptBudgetActualIncome_PanelEditClicked(object sender)
        {
            // The stored default is read before and after the defaults form call, and only a
            // change in that text triggers Populate on the same connection.
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string oldDeptInfo = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);

                // The shared defaults form is pointed at this panel's GUID and type before it is
                // shown, so the settings it saves are keyed to this panel.
                ZalriRix.MasterBuilder.Forms.Main.DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = this.PanelGUID;
                ZalriRix.MasterBuilder.Forms.Main.DashboardGenericDefaults.DefInstance.DashboardPanelType = this.DashboardPanelType;
                UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Main.DashboardGenericDefaults.DefInstance, 1);

                string newDeptInfo = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);

                if (oldDeptInfo != newDeptInfo)
                {
                    Populate(connection);
                }
            }
        }

        private void DeptBudgetActualIncome_PanelHelpClicked(object sender)
        {
            using (var helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(2620);  //2620 = Dashboard.htm
            }
        }


        /// <summary>
        /// Gives a dollar tooltip for the column under the mouse, e.g. 1234.5 shows as "$1,234.50"
        /// and 0 as "$0.00". Errors are logged only.
        /// </summary>
        private void chart1_GetToolTipText(object sender, System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs e)
        {
            // check selected chart part and set the text for it .
            if (e.HitTestResult.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint)
            {
                try
                {
                    System.Windows.Forms.DataVisualization.Charting.DataPoint dp = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex];
                    e.Text = dp.YValues[0].ToString("$###,###,###,##0.00");
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                }
            }
        }

        private void chart1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Column i is period i+1, and its drill zone was registered with TabIndex i.
            var dp = chart1.HitTest(e.X, e.Y);
            if (dp.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint)
            {
                DashboardPanelZone zone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, dp.PointIndex);
                if (zone != null)
                {
                    // The drill-down runs only when the parent's handle equals the active window,
                    // and HideCancel runs only if RunZoneDrillDown returns normally.
                    if (Parent.Handle.ToInt32() == GetActiveWindow())
                    {
                        //Prevent an unwanted Escape while drilling down
                        ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance.ShowCancel();
                        DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(zone);
                        ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance.HideCancel();
                    }
                }
            }
        }
    }
}
