/*
 * Two dashboard panels, BudgetActualExpense and BudgetActualIncome, each draw a twelve-period
 * column chart of budget against actual ledger balances for the current fiscal year, and register
 * one drill zone per period. Populate is the entry point: DisplayChart sums balances and budgets
 * by period from one SQL query, builds a labelled DataTable and hands it to GraphFunctions; then
 * AddZones replaces this panel's zones in the shared DashboardDrillZoneManager. Clicking a bar
 * looks up the zone by point index and runs its drill-down. The two classes differ only in
 * account-type range, chart comparer type, drill type, help topic and titles. PanelGUID should be
 * set before Populate, because zones are stored and looked up under it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;
using NorveTor.Wrapper;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using MyDashBoard = ZalriRix.MasterBuilder.Forms.Main.MyDashboard;


namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
	#region BudgetActualExpense
    /// <summary>
    /// Dashboard panel for expense accounts; the chart is hidden by ClearData and shown again only
    /// when DisplayChart succeeds.
    /// </summary>
    public class BudgetActualExpense : DashboardPanel, IDashboard
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// White, double-buffered host panel for the chart; its top-left corner is where
        /// PositionCursorToZone moves the mouse.
        /// </summary>
        private DoubleBufferPanel BudgetActualExpenseGraphPanel;
        private Chart chart1;

        /// <summary>
        /// Backing value for PanelGUID; it keys this panel's drill zones in the shared zone
        /// manager.
        /// </summary>
        private string _panelGUID = string.Empty;
        /// <summary>
        /// Native call used by chart1_MouseClick to compare the parent's handle with the active
        /// window before drilling down.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Unicode, ExactSpelling = true,
        CallingConvention = CallingConvention.StdCall)]
        public static extern int GetActiveWindow();

        /// <summary>
        /// Holds the ShowEdit value saved by CleanForPrinting so ResetForPrinting can put it back;
        /// it defaults to false.
        /// </summary>
        public bool ShowEditState
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the ShowHelp value saved by CleanForPrinting; if ResetForPrinting runs without a
        /// prior CleanForPrinting, help is turned off because this is still false.
        /// </summary>
        public bool ShowHelpState
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the chart controls only; no data is loaded until Populate is called with a
        /// connection.
        /// </summary>
        public BudgetActualExpense() 
            : base()
        {
            InitializeComponent();
        }

        #region IDashboard

        /// <summary>
        /// Return the dashboard panel type for this IDashboard panel
        /// </summary>
        public eDashboardPanelType DashboardPanelType
        {
            get { return this.PanelType; }
        }

        /// <summary>
        /// Get the GUID for this IDashboard panel.
        /// </summary>
        public string PanelGUID
        {
            get
            {
                return _panelGUID;
            }
            set
            {
                // Keeps the base panel's GUID in step with this one, so the base class and the
                // drill zones use the same key.
                this.BasePanelGUID = value;
                _panelGUID = value;
            }
        }

        /// <summary>
        /// Select the initial item in the dashboard - not really applicable here since no user input.
        /// </summary>
        public void MakeFirstSelection()
        {
        }

        /// <summary>
        /// Stop any running queries - not really applicable here since no user input.
        /// </summary>
        public void StopQuery()
        {
        }

        /// <summary>
        /// Populate the chart, then add the drill zones.
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            // The chart is drawn first and the zones are added afterwards; the zones are added
            // even if DisplayChart caught an error, so clicks can still find zones while the chart
            // is hidden.
            this.DisplayChart(connection);
            this.AddZones();
            this.Invalidate();
        }

        /// <summary>
        /// Go to first drill zone - apply only to panels that have drill zone x positions
        /// </summary>
        public void SetToFirstDrillZone()
        {
            // The first and last drill zones share one position, the top-left of the graph panel,
            // since the zones have no bounds of their own.
            PositionCursorToZone();
        }

        /// <summary>
        /// Go to last drill zone - only apply to panels that have drill zone x position
        /// </summary>
        public void SetToLastDrillZone()
        {
            PositionCursorToZone();
        }

        /// <summary>
        /// User has pressed the enter key on the IDashboard panel.
        /// </summary>
        public void ReturnKeyPressed()
        {
            //do nothing
        }

        /// <summary>
        /// Clean up upon closing the IDashboard panel.
        /// </summary>
        public void CleanUp()
        {
            this.Invalidate(true);
        }

        /// <summary>
        /// Take care of showing/hiding for printing
        /// </summary>
        public void CleanForPrinting()
        {
            // Saves the current edit and help flags before hiding them, so ResetForPrinting can
            // restore them; the two calls are meant to run as a pair.
            this.ShowEditState = this.ShowEdit;
            this.ShowEdit = false;
            this.ShowHelpState = this.ShowHelp;
            this.ShowHelp = false;
            this.IsPrinting = true;
            this.Invalidate(true);
        }

        /// <summary>
        /// This is used after printing in order to restore options to original state
        /// </summary>
        public void ResetForPrinting()
        {
            // Restores the flags saved by CleanForPrinting and turns printing mode off, then
            // repaints the panel and its children.
            this.ShowEdit = this.ShowEditState;
            this.ShowHelp = this.ShowHelpState;
            this.IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Check the tag key response
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            // Tab never stays inside this panel: after repainting, plain Tab moves to the next
            // panel and Shift+Tab to the previous one.
            if (isShiftTab == false)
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
        /// <summary>
        /// Only hides the chart; the chart's data and the drill zones stay as they were until the
        /// next Populate.
        /// </summary>
        public void ClearData()
        {
            //Called from MyDashboard when something from the main app that changes possible dashboard contents
            chart1.Visible = false;
         }
        #endregion IDashboard

        #region Graphing Data
        /// <summary>
        /// Display the budget vs. actual expense column chart for the periods of the current fiscal year.
        /// </summary>
        private void DisplayChart(NorveTor.SQL.Connection connection)
        {
            try
            {
                DataTable dt = null;

                //Change the mouse pointer to wait since there could be a delay from the time the user
                //opens dashboard and when the data is available
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Indexed by period number, so slots 0 to 13 can be addressed; the query only
                // returns periods above 0, and only periods 1 to 12 are charted, so slots 0 and 13
                // never appear.
                decimal[] actualExpenseTtlBal = new decimal[14];
                decimal[] budgetExpesneTtlBal = new decimal[14];

                // Fills both arrays in place; a period number outside 0 to 13 raises an exception
                // that the catch below reports.
                GetExpenseTotals(connection, ref actualExpenseTtlBal, ref budgetExpesneTtlBal);

                //Get the label names for each pair of bars.
                //Get the month set for the current fiscal year
                string monthTemp = string.Empty;
                // Asks for the date of period 1 for the configured fiscal year end; if monthTemp
                // comes back empty, every month label stays an empty string.
                MBDate.Dte_Cst_Prd(1, ref monthTemp, LedgerProps.FiscalYearEnd);

                //Get the label names for each pair of bars.
                //Collection of all the month names for each of the 12 periods.
                string month1 = string.Empty;
                string month2 = string.Empty;
                string month3 = string.Empty;
                string month4 = string.Empty;
                string month5 = string.Empty;
                string month6 = string.Empty;
                string month7 = string.Empty;
                string month8 = string.Empty;
                string month9 = string.Empty;
                string month10 = string.Empty;
                string month11 = string.Empty;
                string month12 = string.Empty;

                // Labels are the period-1 month and the eleven months after it; for example a
                // period-1 date in April yields Apr, May, and so on through Mar.
                if (monthTemp.Length > 0)
                {
                    DateTime currentDate = MBDate.Parse(monthTemp);
                    month1 = currentDate.ToString("MMM");
                    month2 = currentDate.AddMonths(1).ToString("MMM");
                    month3 = currentDate.AddMonths(2).ToString("MMM");
                    month4 = currentDate.AddMonths(3).ToString("MMM");
                    month5 = currentDate.AddMonths(4).ToString("MMM");
                    month6 = currentDate.AddMonths(5).ToString("MMM");
                    month7 = currentDate.AddMonths(6).ToString("MMM");
                    month8 = currentDate.AddMonths(7).ToString("MMM");
                    month9 = currentDate.AddMonths(8).ToString("MMM");
                    month10 = currentDate.AddMonths(9).ToString("MMM");  // 9 months because we start with one
                    month11 = currentDate.AddMonths(10).ToString("MMM"); // 10 months because we start with one
                    month12 = currentDate.AddMonths(11).ToString("MMM"); // 11 months because we start with one
                }

                //Create the data table that will hold the graph data.
                dt = new DataTable();
                // Column order matters: the rows below are added as label, budget, actual,
                // matching these three columns.
                dt.Columns.Add("LabelColumn", System.Type.GetType("System.String"));
                dt.Columns.Add("Budget", System.Type.GetType("System.Double"));
                dt.Columns.Add("Actual", System.Type.GetType("System.Double"));

                //Parse the results.
                for (int index = 1; index <= 12; index++)
                {
                    // The table's numeric columns are Double, so the decimal totals are converted
                    // before each row is added.
                    double budgetBalances = (double)budgetExpesneTtlBal[index];
                    double actualBalances = (double)actualExpenseTtlBal[index];

                    // Rows are added in period order, so row 0 holds period 1; labels start empty
                    // and are filled in below.
                    dt.Rows.Add(new List<object>() { string.Empty, budgetBalances, actualBalances }.ToArray());
                }

                //Add the month names to the labels.
                dt.Rows[0][0] = month1;
                // Row n gets the month label for period n+1, the same order used when the rows
                // were added.
                dt.Rows[1][0] = month2;
                dt.Rows[2][0] = month3;
                dt.Rows[3][0] = month4;
                dt.Rows[4][0] = month5;
                dt.Rows[5][0] = month6;
                dt.Rows[6][0] = month7;
                dt.Rows[7][0] = month8;
                dt.Rows[8][0] = month9;
                dt.Rows[9][0] = month10;
                dt.Rows[10][0] = month11;
                dt.Rows[11][0] = month12;

                // Draws the table as dollar-valued columns using the comparer type for budget
                // versus expense and the panel's font family.
                GraphFunctions.DisplayDashboardColumnChart(chart1, dt, GraphFunctions.DashboardComparerType.Budget_Expense, GraphFunctions.ValueType.Dollar, this.Font.FontFamily);
                // Shows the chart again in case ClearData hid it earlier.
                chart1.Visible = true;
            }

            catch (Exception err)
            {
                // Any failure while reading or charting is logged and shown to the user; the chart
                // keeps whatever visibility it had before.
                Sage.Diagnostics.Log.Exception(err);
    
                MBMessageBox.mbMsgBox("Unable to display the Budget vs. Actual Expense chart. " + err.Message);
            }
            //regardless...
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Sums actual balance and budget for each period of the current fiscal year into arrays
        /// indexed by period number.
        /// </summary>
        private static void GetExpenseTotals(NorveTor.SQL.Connection connection, ref decimal[] actualExpenseTtlBal, ref decimal[] budgetExpesneTtlBal)
        {
            // Both arrays are zeroed first so the totals start at zero no matter what arrays are
            // passed in.
            for (int i = 0; i < actualExpenseTtlBal.Length; i++)
            {
                actualExpenseTtlBal[i] = 0;
            }
            for (int i = 0; i < budgetExpesneTtlBal.Length; i++)
            {
                budgetExpesneTtlBal[i] = 0;
            }


            // Select order is period, balance, budget; the parsing loop relies on this order.
            string strSelect =
                "lgrbal.actprd," +
                "lgrbal.balnce," +
                "lgrbal.budget";

            // Restricts to account types 13 through 17 inclusive, periods greater than zero, and
            // the posting year returned as the current fiscal year.
            string spSql =
                "Select " + strSelect + " " +
                "FROM lgrbal,lgract," +
                "lgrbal inner join lgract " +
                "on lgrbal.lgract = lgract.recnum " +
                "Where lgract.acttyp Between 13 And 17 And lgrbal.actprd > 0 And lgrbal.postyr = " +
                PeriodHelper.GetCurrentFiscalYear(connection).ToString();

            string[] ltItem = new string[4];

            // Each entry of result is one returned row in text form, which ConvertToStringArray
            // splits into fields.
            RowData recordData = MiddleMan_Extensions.ReadData(connection, spSql);
            List<string> result = recordData.GetFieldData();
            foreach (string str in result)
            {
                // Fields 1, 2 and 3 are read as period, balance and budget; field 0 is not used.
                ltItem = MBString.ConvertToStringArray(str);

                // The parsed period is cast to int and used as the array slot, so several ledger
                // rows for the same period add up; for example balances 100 and 250 in period 3
                // give a total of 350 in slot 3.
                actualExpenseTtlBal[(int)MBString.Str_Num_Val(ltItem[1])] += MBString.Str_Num_Val(ltItem[2]);
                budgetExpesneTtlBal[(int)MBString.Str_Num_Val(ltItem[1])] += MBString.Str_Num_Val(ltItem[3]);
            }
        }

        private void AddZones()
        {
            //Get a reference to our zone manager and go ahead and remove old zones if they exist
            DashboardDrillZoneManager dashboardZoneManager = DashboardDrillZoneManager.DefInstance;
            // Old zones for this GUID are removed first, so calling Populate again does not leave
            // duplicate zones.
            dashboardZoneManager.RemoveDrillZones(this.PanelGUID);

            //Now add drill zones, one per period.

            for (int index = 1; index <= 12; index++)
            {
                // One zone per period, 1 through 12, in the same order as the chart rows.
                DashboardPanelZone zone = new DashboardPanelZone();

                zone.DashboardType = this.DashboardPanelType;
                zone.DashboardDrillType = eDashboardDrillType.BudgetActualExpenseGraph;
                zone.PanelGUID = this.PanelGUID;
                // TabIndex is zero-based so it matches the chart's point index: period 1 gets
                // TabIndex 0 and ID "1", period 12 gets TabIndex 11 and ID "12".
                zone.TabIndex = index - 1;
                zone.ID = index.ToString();

                //Does not apply - no bounds
                zone.Left = 0;
                // All bounds are zero because clicks are matched by chart hit test, not by
                // position.
                zone.Top = 0;
                zone.Width = 0;
                zone.Height = 0;

                //Add it to the zones list
                dashboardZoneManager.DashboardZones.Add(zone);
            }
        }

        /// <summary>
        /// Moves the mouse pointer in screen coordinates to the graph panel's top-left corner
        /// inside the parent form.
        /// </summary>
        private void PositionCursorToZone()
        {
            // The full non-client height and width of the form are used as offsets; for example a
            // form at (100, 50) with height 600 and client height 570 gives 30, and width 800 with
            // client width 784 gives 16.
            int titleBarHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
            int frameWidth = (this.ParentForm.Width - this.ParentForm.ClientRectangle.Width);

            // Continuing the example with this panel at (10, 20) and the graph panel at (3, 26): x
            // = 100 + 10 + 16 + 3 = 129 and y = 50 + 20 + 30 + 26 = 126.
            System.Windows.Forms.Cursor.Position = new Point(this.ParentForm.Left + this.Left + frameWidth + this.BudgetActualExpenseGraphPanel.Left, this.ParentForm.Top + this.Top + titleBarHeight + this.BudgetActualExpenseGraphPanel.Top);
        }

        #region Events
            /// <summary>
            /// Forwards a title-bar mouse press to the base class with this panel's GUID, so the
            /// dashboard knows which panel was grabbed.
            /// </summary>
            private void BudgetActualExpense_TitleMouseDown(object sender, MouseEventArgs e)
            {
                OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
            }

            private void BudgetActualExpense_PanelHelpClicked(object sender)
            {
                // Opens the help topic for this chart for the current product edition; the using
                // block disposes the manager when ShowHelp returns.
                using (HelpManager helpManager = new HelpManager(null, GateKeeper.GetProductEdition()))
                {
                    helpManager.ShowHelp((int)HelpTopic.HP_BUDGET_VS_ACTUAL_EXPENSE);
                }            
            }

            private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
            {
                // Only data points get a tooltip; hovering over other chart parts leaves the text
                // unchanged.
                if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
                {
                    int idx = e.HitTestResult.PointIndex;
                    try
                    {
                        // Shows the first Y value as dollars with thousands separators, for
                        // example 1234.5 becomes "$1,234.50"; a lookup error is logged and the
                        // tooltip is left as it was.
                        e.Text = e.HitTestResult.Series.Points[idx].YValues[0].ToString("$###,###,###,##0.00");
                    }
                    catch (System.Exception error)
                    {
                        Sage.Diagnostics.Log.Exception(error);
                    }
                }
            }

            private void chart1_MouseClick(object sender, MouseEventArgs e)
            {
                // Hit-tests the click position so only clicks on a bar start a drill-down.
                HitTestResult htr = chart1.HitTest(e.X, e.Y);

                if (htr.ChartElementType == ChartElementType.DataPoint)
                {
                    // The point index is used as the zone TabIndex, so point 0 finds the zone
                    // AddZones created for period 1.
                    int tabIndex = htr.PointIndex;

                    DashboardDrillZoneManager dashboardZoneManager = DashboardDrillZoneManager.DefInstance;
                    // Returns null when no zone with that TabIndex exists for this GUID, for
                    // example before Populate has run.
                    DashboardPanelZone zone = dashboardZoneManager.GetZoneByTabIndex(this.PanelGUID, tabIndex);

                    if (zone != null)
                    {
                        // The drill-down runs only when the parent's handle is the active window.
                        if (this.Parent.Handle.ToInt32() == GetActiveWindow())
                        {
                            // The cancel control is shown for the length of the drill-down and
                            // hidden again afterwards.
                            MyDashBoard.DefInstance.ShowCancel();
                            dashboardZoneManager.RunZoneDrillDown(zone);
                            MyDashBoard.DefInstance.HideCancel();
                        }
                    }
                }
            }
            #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container, which owns the graph panel created with it, and then
        /// lets the base panel dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the graph panel with a chart docked to fill it, wires the tooltip, click, help
        /// and title handlers, and sets the panel type and title used by the dashboard.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            this.BudgetActualExpenseGraphPanel = new DoubleBufferPanel(this.components);
            this.chart1 = new Chart();
            this.BudgetActualExpenseGraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // BudgetActualExpenseGraphPanel
            // 
            this.BudgetActualExpenseGraphPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.BudgetActualExpenseGraphPanel.BackColor = Color.White;
            this.BudgetActualExpenseGraphPanel.Controls.Add(this.chart1);
            this.BudgetActualExpenseGraphPanel.Location = new Point(3, 26);
            this.BudgetActualExpenseGraphPanel.Name = "BudgetActualExpenseGraphPanel";
            this.BudgetActualExpenseGraphPanel.Size = new Size(427, 162);
            this.BudgetActualExpenseGraphPanel.TabIndex = 164;
            // 
            // chart1
            // 
            chartArea1.BorderWidth = 5;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new Point(0, 0);
            this.chart1.Name = "chart1";
            this.chart1.Palette = ChartColorPalette.None;
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new Size(427, 162);
            this.chart1.TabIndex = 1;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new EventHandler<ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseClick += new MouseEventHandler(this.chart1_MouseClick);
            // 
            // BudgetActualExpense
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.BudgetActualExpenseGraphPanel);
            this.Name = "BudgetActualExpense";
            this.PanelType = eDashboardPanelType.BudgetActualExpenseGraph;
            this.ShowHelp = true;
            this.Size = new Size(433, 189);
            this.TitleText = "Budget vs. Actual Expense";
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.BudgetActualExpense_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.BudgetActualExpense_TitleMouseDown);
            this.Controls.SetChildIndex(this.BudgetActualExpenseGraphPanel, 0);
            this.BudgetActualExpenseGraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        }
        #endregion BudgetActualExpense
}
namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
	#region BudgetActualIncome
    /// <summary>
    /// Income counterpart of BudgetActualExpense; it behaves the same way but reads income account
    /// types and uses the income comparer, drill type and help topic.
    /// </summary>
    public class BudgetActualIncome : DashboardPanel, IDashboard
    {
        private System.ComponentModel.IContainer components = null;
        private DoubleBufferPanel BudgetActualIncomeGraphPanel;
        private Chart chart1;

        /// <summary>
        /// Key for this panel's drill zones in the shared zone manager, kept in step with
        /// BasePanelGUID by the PanelGUID setter.
        /// </summary>
        private string _panelGUID = string.Empty;
        [DllImport("User32.dll", CharSet = CharSet.Unicode, ExactSpelling = true,
        CallingConvention = CallingConvention.StdCall)]
        public static extern int GetActiveWindow();

        /// <summary>
        /// Holds ShowEdit while printing; CleanForPrinting fills it and ResetForPrinting reads it
        /// back.
        /// </summary>
        public bool ShowEditState
        {
            get;
            set;
        }

        /// <summary>
        /// Holds ShowHelp while printing; it defaults to false if ResetForPrinting runs first.
        /// </summary>
        public bool ShowHelpState
        {
            get;
            set;
        }

        public BudgetActualIncome() 
            : base()
        {
            InitializeComponent();
        }

        #region IDashboard

        /// <summary>
        /// Return the dashboard panel type for this IDashboard panel
        /// </summary>
        public eDashboardPanelType DashboardPanelType
        {
            get { return this.PanelType; }
        }

        /// <summary>
        /// Get the GUID for this IDashboard panel.
        /// </summary>
        public string PanelGUID
        {
            get
            {
                return _panelGUID;
            }
            set
            {
                // Sets the base GUID as well, so title-bar events and drill zones share the same
                // key.
                this.BasePanelGUID = value;
                _panelGUID = value;
            }
        }

        /// <summary>
        /// Select the initial item in the dashboard - not really applicable here since no user input.
        /// </summary>
        public void MakeFirstSelection()
        {
        }

        /// <summary>
        /// Stop any running queries - not really applicable here since no user input.
        /// </summary>
        public void StopQuery()
        {
        }

        /// <summary>
        /// Populate the chart, then add the drill zones.
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            // As in the expense panel, zones are added after the chart and are added even if the
            // chart could not be drawn.
            this.DisplayChart(connection);
            this.AddZones();
            this.Invalidate();
        }

        /// <summary>
        /// Go to first drill zone - apply only to panels that have drill zone x positions
        /// </summary>
        public void SetToFirstDrillZone()
        {
            // First and last drill zone both move the pointer to the graph panel's top-left
            // corner.
            PositionCursorToZone();
        }

        /// <summary>
        /// Go to last drill zone - only apply to panels that have drill zone x position
        /// </summary>
        public void SetToLastDrillZone()
        {
            PositionCursorToZone();
        }
        /// <summary>
        /// User has pressed the enter key on the IDashboard panel.
        /// </summary>
        public void ReturnKeyPressed()
        {
            //do nothing
        }

        /// <summary>
        /// Clean up upon closing the IDashboard panel.
        /// </summary>
        public void CleanUp()
        {
            this.Invalidate(true);
        }

        /// <summary>
        /// Take care of showing/hiding for printing
        /// </summary>
        public void CleanForPrinting()
        {
            // Saves the edit and help flags and hides them for printing; ResetForPrinting reverses
            // this.
            this.ShowEditState = this.ShowEdit;
            this.ShowEdit = false;
            this.ShowHelpState = this.ShowHelp;
            this.ShowHelp = false;
            this.IsPrinting = true;
            this.Invalidate(true);
        }

        /// <summary>
        /// This is used after printing in order to restore options to original state
        /// </summary>
        public void ResetForPrinting()
        {
            this.ShowEdit = this.ShowEditState;
            this.ShowHelp = this.ShowHelpState;
            this.IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Check the tag key response
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            // Tab always leaves the panel, forward or backward depending on Shift.
            if (isShiftTab == false)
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
        /// <summary>
        /// Hides the chart without clearing its points or the drill zones.
        /// </summary>
        public void ClearData()
        {
            //Called from MyDashboard when something from the main app that changes possible dashboard contents
            chart1.Visible = false;
         }
        #endregion IDashboard

        #region Graphing Data
        private void DisplayChart(NorveTor.SQL.Connection connection)
        {
            try
            {
                DataTable dt = null;

               System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// Period-indexed totals with slots 0 to 13; only periods 1 to 12 become chart rows.
			decimal[] actualIncomeTtlBal = new decimal[14];
            decimal[] budgetIncomeTtlBal = new decimal[14];

            GetIncomeTotals(connection, ref actualIncomeTtlBal, ref budgetIncomeTtlBal);

            //Get the label names for each pair of bars.
            //Get the month set for the current fiscal year
            string monthTemp = string.Empty;
            // Gets the period-1 date for the fiscal year end; an empty result leaves all month
            // labels empty.
            MBDate.Dte_Cst_Prd(1, ref monthTemp, LedgerProps.FiscalYearEnd);

            //Get the label names for each pair of bars.
            //Collection of all the month names for each of the 12 periods.
            string month1 = string.Empty;
            string month2 = string.Empty;
            string month3 = string.Empty;
            string month4 = string.Empty;
            string month5 = string.Empty;
            string month6 = string.Empty;
            string month7 = string.Empty;
            string month8 = string.Empty;
            string month9 = string.Empty;
            string month10 = string.Empty;
            string month11 = string.Empty;
            string month12 = string.Empty;

            if (monthTemp.Length > 0)
            {
                // Months are counted from period 1, so a period-1 date in July gives Jul through
                // Jun.
                DateTime currentDate = MBDate.Parse(monthTemp);
                month1 = currentDate.ToString("MMM");
                month2 = currentDate.AddMonths(1).ToString("MMM");
                month3 = currentDate.AddMonths(2).ToString("MMM");
                month4 = currentDate.AddMonths(3).ToString("MMM");
                month5 = currentDate.AddMonths(4).ToString("MMM");
                month6 = currentDate.AddMonths(5).ToString("MMM");
                month7 = currentDate.AddMonths(6).ToString("MMM");
                month8 = currentDate.AddMonths(7).ToString("MMM");
                month9 = currentDate.AddMonths(8).ToString("MMM");
                month10 = currentDate.AddMonths(9).ToString("MMM");  // 9 months because we start with one
                month11 = currentDate.AddMonths(10).ToString("MMM"); // 10 months because we start with one
                month12 = currentDate.AddMonths(11).ToString("MMM"); // 11 months because we start with one
            }

			//Create the data table that will hold the graph data and populate with actual income data.
			dt = new DataTable();
			// Label, budget and actual columns, in the order the rows below supply values.
			dt.Columns.Add("LabelColumn", System.Type.GetType("System.String"));
			dt.Columns.Add("Budget", System.Type.GetType("System.Double"));
			dt.Columns.Add("Actual", System.Type.GetType("System.Double"));

				//Parse the results.
                for (int index = 1; index <= 12; index++)
				{
                    // Converted to double because the Budget and Actual columns are Double.
                    double budgetBalances = (double)budgetIncomeTtlBal[index];
					double actualBalances = (double)actualIncomeTtlBal[index];

					dt.Rows.Add(new List<object>() { string.Empty, budgetBalances , actualBalances }.ToArray());
				}

				//Add the month names to the labels.
				dt.Rows[0][0] = month1;
				// Row n is labelled with the month of period n+1.
				dt.Rows[1][0] = month2;
				dt.Rows[2][0] = month3;
				dt.Rows[3][0] = month4;
				dt.Rows[4][0] = month5;
				dt.Rows[5][0] = month6;
				dt.Rows[6][0] = month7;
				dt.Rows[7][0] = month8;
				dt.Rows[8][0] = month9;
				dt.Rows[9][0] = month10;
				dt.Rows[10][0] = month11;
				dt.Rows[11][0] = month12;
				
				// Same charting call as the expense panel, but with the comparer type for budget
				// versus income.
				GraphFunctions.DisplayDashboardColumnChart(chart1, dt, GraphFunctions.DashboardComparerType.Budget_Income, GraphFunctions.ValueType.Dollar, this.Font.FontFamily);
				chart1.Visible = true;
			}
			catch(Exception err)
			{
                Sage.Diagnostics.Log.Exception(err);
			
				// Errors are logged and reported; the cursor is reset after this block whether or
				// not an error occurred.
				MBMessageBox.mbMsgBox("Unable to display the Budget vs Actual Income chart. " + err.Message);
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}
        #endregion

        /// <summary>
        /// Same summing as GetExpenseTotals, but for account types 11 and 12 inclusive.
        /// </summary>
        private static void GetIncomeTotals(NorveTor.SQL.Connection connection, ref decimal[] actualIncomeTtlBal, ref decimal[] budgetIncomeTtlBal)
        {
            for (int i = 0; i < actualIncomeTtlBal.Length; i++)
            {
                actualIncomeTtlBal[i] = 0;
            }
            for (int i = 0; i < budgetIncomeTtlBal.Length; i++)
            {
                budgetIncomeTtlBal[i] = 0;
            }


            string strSelect =
                "lgrbal.actprd," +
                "lgrbal.balnce," +
                "lgrbal.budget";

            string spSql =
                "Select " + strSelect + " " +
                "FROM lgrbal,lgract," +
                "lgrbal inner join lgract " +
                "on lgrbal.lgract = lgract.recnum " +
                "Where lgract.acttyp Between 11 And 12 And lgrbal.actprd > 0 And lgrbal.postyr = " +
                PeriodHelper.GetCurrentFiscalYear(connection).ToString();

            string[] ltItem = new string[4];

            RowData recordData = MiddleMan_Extensions.ReadData(connection, spSql);
            List<string> result = recordData.GetFieldData();
            foreach (string str in result)
            {
                ltItem = MBString.ConvertToStringArray(str);

                // Field 1 is the period used as the slot, field 2 the balance and field 3 the
                // budget; a period above 13 throws, and the exception is caught in DisplayChart.
                actualIncomeTtlBal[(int)MBString.Str_Num_Val(ltItem[1])] += MBString.Str_Num_Val(ltItem[2]);
                budgetIncomeTtlBal[(int)MBString.Str_Num_Val(ltItem[1])] += MBString.Str_Num_Val(ltItem[3]);
            }
        }

        private void AddZones()
        {
            //Get a reference to our zone manager and go ahead and remove old zones if they exist
            DashboardDrillZoneManager dashboardZoneManager = DashboardDrillZoneManager.DefInstance;
            // Clears this GUID's previous zones before adding twelve new ones.
            dashboardZoneManager.RemoveDrillZones(this.PanelGUID);

            //Now add drill zones, one per period.

            for (int index = 1; index <= 12; index++)
            {
                DashboardPanelZone zone = new DashboardPanelZone();

                zone.DashboardType = this.DashboardPanelType;
                zone.DashboardDrillType = eDashboardDrillType.BudgetActualIncomeGraph;
                zone.PanelGUID = this.PanelGUID;
                // Zero-based TabIndex matches the chart point index that chart1_MouseClick looks
                // up.
                zone.TabIndex = index - 1;
                zone.ID = index.ToString();

                //Does not apply - no bounds
                zone.Left = 0;
                zone.Top = 0;
                zone.Width = 0;
                zone.Height = 0;

                //Add it to the zones list
                dashboardZoneManager.DashboardZones.Add(zone);
            }
        }

        private void PositionCursorToZone()
        {
            int titleBarHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
            int frameWidth = (this.ParentForm.Width - this.ParentForm.ClientRectangle.Width);

            // Same screen position as the expense panel: form origin plus panel offset plus
            // non-client width and height plus graph panel offset.
            System.Windows.Forms.Cursor.Position = new Point(this.ParentForm.Left + this.Left + frameWidth + this.BudgetActualIncomeGraphPanel.Left, this.ParentForm.Top + this.Top + titleBarHeight + this.BudgetActualIncomeGraphPanel.Top);
        }

        #region Events
        private void BudgetActualIncome_TitleMouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
        }
		
		private void BudgetActualIncome_PanelHelpClicked(object sender)
		{
            using (HelpManager helpManager = new HelpManager(null, GateKeeper.GetProductEdition()))
            {
                // Opens the income help topic instead of the expense one.
                helpManager.ShowHelp((int)HelpTopic.HP_BUDGET_VS_ACTUAL_INCOME);
            }
		}
		
		private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
		{
			if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
			{
                int idx = e.HitTestResult.PointIndex;
                try
                {
                    // Formats the hovered value as dollars, for example 98765 becomes
                    // "$98,765.00"; errors are logged and the tooltip text is left as it was.
                    e.Text = e.HitTestResult.Series.Points[idx].YValues[0].ToString("$###,###,###,##0.00");
                }
                catch (System.Exception error)
                {
                    Sage.Diagnostics.Log.Exception(error);
                }
			}
		}
		
		private void chart1_MouseClick(object sender, MouseEventArgs e)
		{
			// Only a click that lands on a data point can trigger a drill-down.
			HitTestResult htr = chart1.HitTest(e.X, e.Y);

			if (htr.ChartElementType == ChartElementType.DataPoint)
			{
				int tabIndex = htr.PointIndex;

				DashboardDrillZoneManager dashboardZoneManager = DashboardDrillZoneManager.DefInstance;
				// The zone is found by this panel's GUID and the clicked point index; null means
				// no drill-down.
				DashboardPanelZone zone = dashboardZoneManager.GetZoneByTabIndex(this.PanelGUID, tabIndex);

				if (zone != null)
				{
				    // The drill-down runs only if the parent's handle is the active window, and
				    // the cancel control is shown around it.
				    if (this.Parent.Handle.ToInt32() == GetActiveWindow())
				    {
				        MyDashBoard.DefInstance.ShowCancel();
				        dashboardZoneManager.RunZoneDrillDown(zone);
				        MyDashBoard.DefInstance.HideCancel();
				    }
				}
			}
		}
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Same layout as the expense panel; only the names, tab indexes, panel type, title and
        /// help handler differ.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            this.BudgetActualIncomeGraphPanel = new DoubleBufferPanel(this.components);
            this.chart1 = new Chart();
            this.BudgetActualIncomeGraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // BudgetActualIncomeGraphPanel
            // 
            this.BudgetActualIncomeGraphPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.BudgetActualIncomeGraphPanel.BackColor = Color.White;
            this.BudgetActualIncomeGraphPanel.Controls.Add(this.chart1);
            this.BudgetActualIncomeGraphPanel.Location = new Point(3, 26);
            this.BudgetActualIncomeGraphPanel.Name = "BudgetActualIncomeGraphPanel";
            this.BudgetActualIncomeGraphPanel.Size = new Size(427, 162);
            this.BudgetActualIncomeGraphPanel.TabIndex = 163;
            // 
            // chart1
            // 
            chartArea1.BorderWidth = 5;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new Point(0, 0);
            this.chart1.Name = "chart1";
            this.chart1.Palette = ChartColorPalette.None;
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new Size(427, 162);
            this.chart1.TabIndex = 2;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new EventHandler<ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseClick += new MouseEventHandler(this.chart1_MouseClick);
            // 
            // BudgetActualIncome
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.BudgetActualIncomeGraphPanel);
            this.Name = "BudgetActualIncome";
            this.PanelType = eDashboardPanelType.BudgetActualIncomeGraph;
            this.ShowHelp = true;
            this.Size = new Size(433, 189);
            this.TitleText = "Budget vs. Actual Income";
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.BudgetActualIncome_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.BudgetActualIncome_TitleMouseDown);
            this.Controls.SetChildIndex(this.BudgetActualIncomeGraphPanel, 0);
            this.BudgetActualIncomeGraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        }
        #endregion BudgetActualIncome
}
