/*
 * Charts one fiscal year of department income against expense as a dashboard column chart, with
 * one drill zone per month. Populate drives the work: DisplayChart reads the panel's saved
 * default, QueryDepartments turns it into a ledger query and a chart subtitle, and GetIncomeTotals
 * and GetExpenseTotals sum balances by period into arrays. DisplayChart then builds a twelve-row
 * table labelled with month names and hands it to GraphFunctions, after which AddZones rebuilds
 * the drill zones. A click on a data point maps the point's index to the zone with the same
 * TabIndex and runs its drill-down. CleanForPrinting must be followed by ResetForPrinting to bring
 * back the edit and help buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.Forms.Main;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using Sage.Diagnostics;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.Messaging;
using System.Windows.Forms.DataVisualization.Charting;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    public partial class DeptIncomeExpenseGraph : DashboardPanel, IDashboard
    {
        /// <summary>
        /// chart1_MouseClick compares the result against the parent's handle converted with
        /// ToInt32, so a drill-down only runs when the parent is the active window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetActiveWindow();

        /// <summary>
        /// Set by QueryDepartments on each query: empty for all departments, the OR-ed subaccount
        /// condition for a list, or a single-record condition for one department.
        /// </summary>
        private string _criteria = string.Empty;
        /// <summary>
        /// Set by QueryDepartments and passed to the chart as its subtitle, so the query must run
        /// before the chart is drawn.
        /// </summary>
        private string _chartSubTitle = string.Empty;
        /// <summary>
        /// Kept in step with BasePanelGUID by the PanelGUID setter; drill zones and saved defaults
        /// are looked up by this value.
        /// </summary>
        private string _panelGUID = string.Empty;
      
        /// <summary>
        /// Hold the ShowEdit and ShowHelp values saved by CleanForPrinting, so ResetForPrinting can
        /// restore them.
        /// </summary>
        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }
             
        public DeptIncomeExpenseGraph()
        {
            this.InitializeComponent();  
        }

        /// <summary>
        /// Returns PanelType, which InitializeComponent sets to
        /// eDashboardPanelType.DeptIncomeExpenseGraph.
        /// </summary>
        public eDashboardPanelType DashboardPanelType
        {
            get
            {
                return this.PanelType;
            }
        }

        #region IDashboardPanel implementation methods and properties

        public string PanelGUID
        {
            get { return _panelGUID; }
            // Writes both the base class GUID and the local field so the two cannot differ.
            set { BasePanelGUID = value; _panelGUID = value; }
        }

        public void MakeFirstSelection()
        {
            //no selections
        }

        public void StopQuery()
        {
            //no query 
        }

        /// <summary>
        /// Draws the chart first, then replaces this panel's drill zones, then repaints; also
        /// called from the edit handler once the saved default has changed.
        /// </summary>
        public void Populate(Connection connection)
        {
                this.DisplayChart(); 
                this.AddZones();
                this.Invalidate();
        }

        /// <summary>
        /// The zones have no location of their own, so the first and last drill zone both put the
        /// cursor at the panel's top-left corner.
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
            //No group to return to, so don't use.
        }

        /// <summary>
        /// Invalidate(true) repaints the child controls as well as this control.
        /// </summary>
        public void CleanUp()
        {
            this.Invalidate(true);
        }

        /// <summary>
        /// Call once, then ResetForPrinting; a second call before the reset would save the
        /// already-cleared false values over the real ones.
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
        /// The panel has no inner tab stops, so Tab and Shift+Tab both clean up and leave, going
        /// forward or back.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            if (!isShiftTab)
            {
                this.CleanUp();
                return eDashboardPanelTabResult.NextPanel;
            }
            else
            {
                this.CleanUp();
                return eDashboardPanelTabResult.PreviousPanel;
            }
        }

        public void ClearData()
        {
            // Only hides the chart; DisplayChart shows it again after a successful draw.
            this.chart1.Visible = false;
        }

        #endregion

        #region Chart and query methods

        /// <summary>
        /// Create a data connection and display the chart
        /// </summary>
        private void DisplayChart()
        {
            // Any failure while querying or drawing is logged and reported in a message box, and
            // the chart is left in its current state.
            try
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    DataTable dt = null;

                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    eDashboardPanelDefaultType defaultType = eDashboardPanelDefaultType.Unknown;
                    String defaultCriteria = String.Empty;
                    String defaultName = String.Empty;

                    // The saved default is tab-separated; three successive Str_Nxt_Stx calls give
                    // type, criteria and name in that order. For a value holding "3,5" and "East"
                    // after the type, criteria is "3,5" and name is "East". An empty default
                    // leaves the type as Unknown, which QueryDepartments treats as all
                    // departments.
                    String defaultPropValue = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
                    if (defaultPropValue.Length > 0)
                    {
                        defaultType = (eDashboardPanelDefaultType)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultPropValue, "\t"));
                        defaultCriteria = MBString.Str_Nxt_Stx(ref defaultPropValue, "\t");
                        defaultName = MBString.Str_Nxt_Stx(ref defaultPropValue, "\t");
                    }

                    // These start empty and are replaced by QueryDepartments with 14-slot arrays,
                    // so indexes 1 to 12 exist when the loop below reads them.
                    decimal[] incomeTtlBal = new decimal[0];
                    decimal[] expenseTtlBal = new decimal[0];

                    this.QueryDepartments(connection, ref incomeTtlBal, ref expenseTtlBal, defaultType, defaultCriteria, defaultName);

                    string tmpSDte = string.Empty;
                    // tmpSDte receives the date of period 1 for LedgerProps.FiscalYearEnd; the
                    // month labels count forward from it. If it parses to a day in April, the
                    // labels run Apr through Mar. If it stays empty, every label stays blank.
                    MBDate.Dte_Cst_Prd(1, ref tmpSDte, LedgerProps.FiscalYearEnd);

                    string sMonthOne = string.Empty;
                    string sMonthTwo = string.Empty;
                    string sMonthThree = string.Empty;
                    string sMonthFour = string.Empty;
                    string sMonthFive = string.Empty;
                    string sMonthSix = string.Empty;
                    string sMonthSeven = string.Empty;
                    string sMonthEight = string.Empty;
                    string sMonthNine = string.Empty;
                    string sMonthTen = string.Empty;
                    string sMonthEleven = string.Empty;
                    string sMonthTwelve = string.Empty;
                
                  
                    if (tmpSDte.Length > 0)
                    {
                        var dte = MBDate.Parse(tmpSDte);
                        sMonthOne = dte.ToString("MMM");
                        sMonthTwo = dte.AddMonths(1).ToString("MMM");
                        sMonthThree = dte.AddMonths(2).ToString("MMM");
                        sMonthFour = dte.AddMonths(3).ToString("MMM");
                        sMonthFive = dte.AddMonths(4).ToString("MMM");
                        sMonthSix = dte.AddMonths(5).ToString("MMM");
                        sMonthSeven = dte.AddMonths(6).ToString("MMM");
                        sMonthEight = dte.AddMonths(7).ToString("MMM");
                        sMonthNine = dte.AddMonths(8).ToString("MMM");
                        sMonthTen = dte.AddMonths(9).ToString("MMM");
                        sMonthEleven = dte.AddMonths(10).ToString("MMM");
                        sMonthTwelve = dte.AddMonths(11).ToString("MMM");
                    }

                    dt = new System.Data.DataTable();
                    dt.Columns.Add("LabelColumn", typeof(string));
                    dt.Columns.Add("Income", typeof(double));
                    dt.Columns.Add("Expense", typeof(double));

                    // Period i goes to row i-1, so row 0 holds period 1. Array slots 0 and 13 are
                    // never charted.
                    for (int i = 1; i < 13; i++)
                    {
                        var Income = (double)incomeTtlBal[i];
                        var Expense = (double) expenseTtlBal[i];

                        var newRow = new List<object>();
                        // The label is written below, once all twelve rows exist.
                        newRow.Add(string.Empty);
                        newRow.Add(Income);
                        newRow.Add(Expense);
                        dt.Rows.Add(newRow.ToArray());
                    }

                    dt.Rows[0][0] = sMonthOne;
                    dt.Rows[1][0] = sMonthTwo;
                    dt.Rows[2][0] = sMonthThree;
                    dt.Rows[3][0] = sMonthFour;
                    dt.Rows[4][0] = sMonthFive;
                    dt.Rows[5][0] = sMonthSix;
                    dt.Rows[6][0] = sMonthSeven;
                    dt.Rows[7][0] = sMonthEight;
                    dt.Rows[8][0] = sMonthNine;
                    dt.Rows[9][0] = sMonthTen;
                    dt.Rows[10][0] = sMonthEleven;
                    dt.Rows[11][0] = sMonthTwelve;

                    // Draws the table as an income-versus-expense comparison in dollars, using the
                    // panel font and the subtitle set by QueryDepartments.
                    GraphFunctions.DisplayDashboardColumnChart(chart1, dt, GraphFunctions.DashboardComparerType.Income_Expense, GraphFunctions.ValueType.Dollar, this.Font.FontFamily, _chartSubTitle);

                    this.chart1.Visible = true;
                }
            }
            catch (Exception err)
            {
                Log.Exception(err, "", "");
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to display the Department Income and Expense chart. " + err.Message);
            }
            // Runs after the try/catch, so the wait cursor is cleared even when drawing failed.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }    

        /// <summary>
        /// Query the department totals for Income and Expenses.
        /// </summary>
        /// <param name="connection">Current connection.</param>
        /// <param name="incomeTtlBal">Array holding the income totals. They are filled by the
        /// array indices that represent the month of the year.</param>
        /// <param name="expenseTtlBal">Array holding the expense totals. They are filled by the
        /// array indices that represent the month of the year.</param>
        /// <param name="defaultType">Default type of departments to analyze.</param>
        /// <param name="defaultCriteria">Saved default department criteria.</param>
        /// <param name="defaultName">Supplied custom name.</param>
        private void QueryDepartments(Connection connection, ref decimal[] incomeTtlBal, ref decimal[] expenseTtlBal, eDashboardPanelDefaultType defaultType, String defaultCriteria, String defaultName)
        {
            // The totals methods read these fields by position: [1] actprd, [2] balnce, [3] budget
            // and [4] subact. Reordering this list changes what they sum.
            String sqlFieldList = "subbal.actprd,subbal.balnce,subbal.budget,subbal.subact";
            String strSqlQry = String.Empty;
            this._criteria = String.Empty;

            // True only for Unknown and AllDepartments; in that mode each row is also checked
            // against the dptmnt record list.
            Boolean allDepartments = false;
            switch (defaultType)
            {
                case eDashboardPanelDefaultType.Unknown:
                case eDashboardPanelDefaultType.AllDepartments:
                    _chartSubTitle = "All departments";

                    strSqlQry = "Select " + sqlFieldList + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2";
                    allDepartments = true;

                    break;

                case eDashboardPanelDefaultType.SelectedDepartments:
                    // A comma marks a list. Criteria "3,5" becomes "(subbal.subact = 3 Or
                    // subbal.subact = 5)". A single number such as "7" goes to the else branch.
                    if (defaultCriteria.Contains(","))
                    {
                        if (defaultName.Length > 0)
                            _chartSubTitle = defaultName;
                        else
                            _chartSubTitle = "Departments " + defaultCriteria;

                        string preface = "";
                        string newCriteria = "(";
                        while (defaultCriteria.Length > 0)
                        {
                            newCriteria += preface + "subbal.subact = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defaultCriteria, ",")).ToString();
                            preface = " Or ";
                        }
                        newCriteria += ")";
                        strSqlQry = "Select " + sqlFieldList + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2 And " + newCriteria;
                        this._criteria = newCriteria;
                    }
                    else
                    {
                        //Get the department name for this number
                        string deptNumb = MBString.Str_Num_Val(defaultCriteria).ToString();
                        // Looks up dptnme in dptmnt by recnum; it appears in the subtitle only
                        // when no custom name was saved.
                        string deptName = MiddleMan.GetField(connection, "dptmnt", "dptnme", MBString.Str_Num_Val(defaultCriteria).ToString(), "recnum");

                        if (defaultName.Length > 0)
                            _chartSubTitle = defaultName;
                        else
                            _chartSubTitle = "Dept. " + deptNumb + " - " + deptName;

                        strSqlQry = "Select " + sqlFieldList + " from subbal,lgract,subbal inner join lgract on subbal.ctract = lgract.recnum Where lgract.subact = 2 And subbal.subact = " + deptNumb;
                        this._criteria = "lgrsub.recnum = " + deptNumb;
                    }
                    break;
            }

            // Limits every case to periods above zero in the current fiscal year, so the totals
            // cover one year only.
            strSqlQry = strSqlQry + " And subbal.actprd > 0 And subbal.postyr = " + PeriodHelper.GetCurrentFiscalYear(connection).ToString();
            // Returns an empty list unless allDepartments is true, because only that mode filters
            // rows against it.
            List<decimal> depts = GetDepartments(connection, allDepartments);
            incomeTtlBal = GetIncomeTotals(connection, strSqlQry, allDepartments, depts);
            expenseTtlBal = GetExpenseTotals(connection, strSqlQry, allDepartments, depts);
        }

        /// <summary>
        /// Get the department list when in department "All" mode.
        /// </summary>
        /// <param name="connection">Current connection.</param>
        /// <param name="isAllDepartments">Is "All" dept mode?</param>
        /// <returns>List of primary keys for the departments.</returns>
        private List<decimal> GetDepartments(Connection connection, bool isAllDepartments)
        {
            List<decimal> departments = new List<decimal>();

            if (isAllDepartments)
            {
                string strSqlQry = "select recnum from dptmnt";
                String[] Temp = new String[2];

                RowData rowData = connection.ReadData(strSqlQry);
                List<String> fieldData = rowData.GetFieldData();

                foreach (var field in fieldData)
                {
                    Temp = MBString.ConvertToStringArray(field);
                    departments.Add(MBString.Str_Num_Val(Temp[1]));
                }
            }

            return departments;
        }

        /// <summary>
        /// Compete the income totals by month.
        /// Mth1=index 1, Mth2=Index2, Mth3=Index3, etc..
        /// </summary>
        /// <param name="connection">Current connection.</param>
        /// <param name="strSqlQry">Current query to execute.</param>
        /// <returns>Income totals.</returns>
        private static decimal[] GetIncomeTotals(Connection connection, string strSqlQry, bool isAllDepartments, List<decimal> departments)
        {
            // Indexed directly by actprd, so periods 1 to 13 fit; a period above 13 throws, and
            // DisplayChart's catch reports it.
            decimal[] monthTotals = new decimal[14];

            for (int i = 0; i < monthTotals.Length; i++)
                monthTotals[i] = 0;

            // Account types 11 and 12 count as income; this appends to the method's own copy of
            // the query string.
            strSqlQry = strSqlQry + " And lgract.acttyp Between 11 And 12";

            String[] Temp = new String[5];

            RowData rowData = connection.ReadData(strSqlQry);
            List<String> fieldData = rowData.GetFieldData();

            foreach (var field in fieldData)
            {
                Temp = MBString.ConvertToStringArray(field);
                // Sums balnce and ignores budget. Two rows for period 3 with balances 100 and 250
                // give monthTotals[3] = 350, which is charted in row 2.
                if (IsValidDepartment(MBString.Str_Num_Val(Temp[4]), isAllDepartments, departments))
                    monthTotals[(int) MBString.Str_Num_Val(Temp[1])] += MBString.Str_Num_Val(Temp[2]);
            }

            return monthTotals;
        }

        /// <summary>
        /// Compete the expense totals by month.
        /// Mth1=index 1, Mth2=Index2, Mth3=Index3, etc..
        /// </summary>
        /// <param name="connection">Current connection.</param>
        /// <param name="strSqlQry">Current query to execute.</param>
        /// <returns>Expense totals.</returns>
        private static decimal[] GetExpenseTotals(Connection connection, string strSqlQry, bool isAllDepartments, List<decimal> departments)
        {
            decimal[] monthTotals = new decimal[14];

            for (int i = 0; i < monthTotals.Length; i++)
                monthTotals[i] = 0;

            // Account types 13 through 17 count as expense; apart from this filter the method is
            // the same as GetIncomeTotals.
            strSqlQry = strSqlQry + " And lgract.acttyp Between 13 And 17";

            String[] Temp = new String[5];

            RowData rowData = connection.ReadData(strSqlQry);
            List<String> fieldData = rowData.GetFieldData();

            foreach (var field in fieldData)
            {
                Temp = MBString.ConvertToStringArray(field);
                if (IsValidDepartment(MBString.Str_Num_Val(Temp[4]), isAllDepartments, departments))
                    monthTotals[(int)MBString.Str_Num_Val(Temp[1])] += MBString.Str_Num_Val(Temp[2]);
            }

            return monthTotals;
        }

        /// <summary>
        /// Determines if the subsidiary account is in the department list provided. Subsidiary is
        /// the department.
        /// </summary>
        /// <param name="ledgerSubaccount">Current processing ledger subaccount.</param>
        /// <param name="isAllDepartments">Is "All" dept analysis mode?</param>
        /// <param name="departments">List of departments to analyze.</param>
        /// <returns>True if is a valid subaccount, false otherwise.</returns>
        private static Boolean IsValidDepartment(decimal ledgerSubaccount, bool isAllDepartments, List<decimal> departments)
        {
            // In all-departments mode a row counts only if its subaccount is a dptmnt record
            // number. In selected mode the SQL has already filtered the rows, so every row passes.
            Boolean status = false;

            if (isAllDepartments)
            {
                if (departments.Contains(ledgerSubaccount))
                    status = true;
            }
            else
                status = true;

            return status;
        }
        #endregion

        #region drill zone methods

        /// <summary>
        /// Adds the drill zones - 12 of them.
        /// </summary>
        private void AddZones()
        {
            // Clears this panel's earlier zones first so repeated Populate calls do not pile up
            // duplicates.
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);

            for (int i = 1; i < 13; i++)
            {
                DashboardPanelZone dpZone = new DashboardPanelZone();
                dpZone.DashboardType = this.PanelType;
                dpZone.DashboardDrillType = eDashboardDrillType.DepartmentIncomeExpenseGraph;
                dpZone.PanelGUID = this.PanelGUID;
                // TabIndex 0 to 11 matches the chart point index used by chart1_MouseClick; ID
                // holds the period number 1 to 12. The bounds stay zero because the chart, not the
                // zone, is hit-tested.
                dpZone.TabIndex = i - 1;
                dpZone.ID = i.ToString();
                dpZone.Left = 0;
                dpZone.Top = 0;
                dpZone.Width = 0;
                dpZone.Height = 0;
                DashboardDrillZoneManager.DefInstance.DashboardZones.Add(dpZone);
            }
        }

        /// <summary>
        /// Position the cursor at the zone's location.  The drill hilite box must be in place
        /// before performing this command.
        /// </summary>
        private void PositionCursorToZone()
        {
            //Add the titlebar and border edge to the cursor location.
            int titlebarHeight = (this.ParentForm.Height - this.ParentForm.ClientRectangle.Height);
            // Each difference is the form's outer size minus its client size, so it covers both
            // frame edges; a form 800 wide with a 784-wide client gives 16.
            int borderWidth = (this.ParentForm.Width - this.ParentForm.ClientRectangle.Width);
            // Adds the form position, this control's offset, the frame sizes and the inner panel's
            // offset to get the panel's top-left corner in screen coordinates. ParentForm must be
            // set.
            System.Windows.Forms.Cursor.Position = new Point(this.ParentForm.Left + this.Left + borderWidth + this.DeptIncomeExpenseGraphPanel.Left,
                                        this.ParentForm.Top + this.Top + titlebarHeight + this.DeptIncomeExpenseGraphPanel.Top);
        }
        #endregion
        #region Events
        
        private void DepartmentIncomeExpenseGraph_TitleMouseDown(object sender, MouseEventArgs e)
        {
            // Passes the mouse position along with this panel's GUID so the handler can tell which
            // panel was clicked.
            this.OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
        }

        private void DeptIncomeExpenseGraph_PanelEditClicked(object sender)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Reads the default before and after the defaults dialog; the chart is rebuilt
                // only if the saved string changed.
                String defaultPropValue = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                // The defaults dialog is a shared instance, so it is pointed at this panel's GUID
                // and type before it is shown.
                DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = this.PanelGUID;
                DashboardGenericDefaults.DefInstance.DashboardPanelType = this.DashboardPanelType;
                FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);

                String defaultPropValueAfter = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);

                if (defaultPropValue != defaultPropValueAfter)
                {
                    this.Populate(connection);
                }
            }
        }

        private void DeptIncomeExpenseGraph_PanelHelpClicked(object sender)
        {
            using (HelpManager hm = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                hm.ShowHelp(2619);  //Dashboard
            }
        }

        /// <summary>
        /// Only data points get a tooltip: their first Y value in dollars, for example 1234.5 shows
        /// as "$1,234.50". A failure is logged and leaves the default text.
        /// </summary>
        private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            // Check selected chart element and set tooltip text for it
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                try
                {
                    e.Text = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex].YValues[0].ToString("$###,###,###,##0.00");
                }
                catch (Exception err)
                {
                    Sage.Diagnostics.Log.Exception(err, "", "");
                }
            }
        }

        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            // Hit-tests the click position; clicks outside a data point do nothing.
            HitTestResult result = this.chart1.HitTest(e.X, e.Y); //the x,y point below are from click event's mouse position
            if (result.ChartElementType == ChartElementType.DataPoint)
            {
                // A data point with index k matches the zone whose TabIndex is k, that is period
                // k+1; if no zone is found, nothing happens.
                DashboardPanelZone zone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, result.PointIndex);

                if (zone != null)
                {
                    // To avoid issues that happens on some machines when canceling printing by ESC immediately after screen
                    // drill down is exited, allow to exit only if we are in the window where the click occured.

                    if (this.Parent.Handle.ToInt32() == GetActiveWindow())
                    {
                        // The cancel control is shown only while the zone's drill-down runs.
                        MyDashboard.DefInstance.ShowCancel();
                        DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(zone);
                        MyDashboard.DefInstance.HideCancel();
                    }
                }
            }
        }

        #endregion
  }
}
