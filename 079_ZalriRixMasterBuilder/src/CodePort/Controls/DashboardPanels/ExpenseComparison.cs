using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{

    /// <summary>
    /// This class represents a single expense comparison dashboard panel on the company dashboard
    /// form.
    /// </summary>
    public class ExpenseComparison : DashboardPanel, IDashboard
    {
        #region Members

        private IContainer components;
        private DoubleBufferPanel ExpenseComparisonGraphPanel;
        private Chart chart1;

        [DllImport("user32.dll")]
        public static extern int GetActiveWindow();

        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }

        private string _panelGUID = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the dashboard panel type.
        /// </summary>
        public eDashboardPanelType DashboardPanelType
        {
            get
            {
                return this.PanelType;
            }
        }

        /// <summary>
        /// Gets and sets the unique identifier used for sizing and positioning this.
        /// </summary>
        /// <value>A GUID that represents this.</value>
        public String PanelGUID
        {
            get
            {
                return _panelGUID;
            }

            set
            {
                this.BasePanelGUID = value;
                _panelGUID = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a single prior year expense comparison panel on the dashboard.
        /// </summary>
        public ExpenseComparison()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Place holder for overriden method.  This method is here solely to isolate all
        /// panels behind the common IDashboard.cs interface.  This allows MyDashboard.cs to treat
        /// all panels equally.
        /// </summary>
        public void MakeFirstSelection()
        {

        }

        /// <summary>
        /// Place holder for overriden method.  This method is here solely to isolate all
        /// panels behind the common IDashboard.cs interface.  This allows MyDashboard.cs to treat
        /// all panels equally.
        /// </summary>
        public void StopQuery()
        {

        }

        /// <summary>
        /// This method populates the graphs on the panel.
        /// </summary>
        /// <param name="connection">
        /// The connection class we have for our database operations.
        /// </param>
        public new void Populate(Connection connection)
        {
            // Totals and chart are built first; AddZones then replaces this panel's drill zones,
            // one for each of the twelve bars.
            DisplayChart(connection);

            AddZones();

            this.Invalidate();
        }

        /// <summary>
        /// Sets the cursor to the upper left most zone on the panel.
        /// </summary>
        public void SetToFirstDrillZone()
        {
            PositionCursorToZone();
        }

        /// <summary>
        /// Sets the cursor to the lower right most zone on the panel.
        /// </summary>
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
        /// Cleans out the panel in preparation for printing.
        /// </summary>
        public new void CleanForPrinting()
        {
            // The current edit and help settings are saved before being hidden so ResetForPrinting
            // can restore them. Call this before ResetForPrinting, or the restore puts back
            // whatever the state properties last held.
            this.ShowEditState = this.ShowEdit;
            this.ShowEdit = false;

            this.ShowHelpState = this.ShowHelp;
            this.ShowHelp = false;

            this.IsPrinting = true;
            this.Invalidate(true);
        }

        /// <summary>
        /// Returns the panel to normal state.
        /// </summary>
        public new void ResetForPrinting()
        {
            // Puts back the settings saved by CleanForPrinting.
            this.ShowEdit = this.ShowEditState;
            this.ShowHelp = this.ShowHelpState;
            this.IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Sets focus to the next or previous panel depending on if the user pressed Tab
        /// or Shift+Tab.
        /// </summary>
        /// <param name="isShiftTab">
        /// true if the user pressed Shift+Tab
        /// false if the user pressed Tab
        /// </param>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            // Both Tab and Shift+Tab repaint this panel before focus moves; only the direction
            // returned differs.
            if (!isShiftTab)
            {
                //its a tab press
                this.CleanUp();

                return eDashboardPanelTabResult.NextPanel;
            }

            //its a shift-tab press
            this.CleanUp();

            return eDashboardPanelTabResult.PreviousPanel;
        }

        public new void ClearData()
        {
            // Hides the chart only. The next successful DisplayChart makes it visible again.
            this.chart1.Visible = false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Displays the chart.
        /// </summary>
        /// <param name="connection">
        /// The connection class we have for our database operations.
        /// </param>
        private void DisplayChart(Connection connection)
        {
            try
            {
                DataTable dataTable = null;

                // The wait cursor is reset after the try/catch, so it returns to the default
                // whether or not the chart was drawn.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Slots are indexed by ledger period number. Only periods 1 to 12 are charted;
                // slot 0 and slot 13 are never read.
                decimal[] lastYearExpenseTtlBal = new decimal[14];
                decimal[] thisYearExpenseTtlBal = new decimal[14];

                GetExpenseTotals(connection, ref thisYearExpenseTtlBal, ref lastYearExpenseTtlBal);

                string currentMonth = string.Empty;
                // Gets the date of fiscal period 1 for the fiscal year end. The bar labels are
                // counted forward from this date.
                MBDate.Dte_Cst_Prd(1, ref currentMonth, LedgerProps.FiscalYearEnd);

                string monthText0 = string.Empty;
                string monthText1 = string.Empty;
                string monthText2 = string.Empty;
                string monthText3 = string.Empty;
                string monthText4 = string.Empty;
                string monthText5 = string.Empty;
                string monthText6 = string.Empty;
                string monthText7 = string.Empty;
                string monthText8 = string.Empty;
                string monthText9 = string.Empty;
                string monthText10 = string.Empty;
                string monthText11 = string.Empty;

                // If no period 1 date comes back, every bar label stays empty but the totals are
                // still charted.
                if (currentMonth.Length > 0)
                {
                    DateTime tempDate = MBDate.Parse(currentMonth);

                    // Label n is period 1's month plus n months. For example, if period 1 falls in
                    // July, the labels run Jul, Aug, ... Jun.
                    monthText0 = tempDate.ToString("MMM");
                    monthText1 = tempDate.AddMonths(1).ToString("MMM");
                    monthText2 = tempDate.AddMonths(2).ToString("MMM");
                    monthText3 = tempDate.AddMonths(3).ToString("MMM");
                    monthText4 = tempDate.AddMonths(4).ToString("MMM");
                    monthText5 = tempDate.AddMonths(5).ToString("MMM");
                    monthText6 = tempDate.AddMonths(6).ToString("MMM");
                    monthText7 = tempDate.AddMonths(7).ToString("MMM");
                    monthText8 = tempDate.AddMonths(8).ToString("MMM");
                    monthText9 = tempDate.AddMonths(9).ToString("MMM");
                    monthText10 = tempDate.AddMonths(10).ToString("MMM");
                    monthText11 = tempDate.AddMonths(11).ToString("MMM");
                }

                dataTable = new DataTable();
                dataTable.Columns.Add("LabelColumn", typeof(string));
                dataTable.Columns.Add("Last Year", typeof(double));
                dataTable.Columns.Add("This Year", typeof(double));

                // Adds one row per period 1 to 12, so row 0 holds period 1 and row 11 holds period
                // 12. The label loop below depends on all twelve rows existing.
                for (int tempIndex = 1; tempIndex < 13; tempIndex++)
                {
                    // The decimal totals are converted to double to match the column types the
                    // chart table declares.
                    double series1Value = Convert.ToDouble(lastYearExpenseTtlBal[tempIndex]);
                    double series2Value = Convert.ToDouble(thisYearExpenseTtlBal[tempIndex]);

                    List<Object> newRow = new List<object> { string.Empty, series1Value, series2Value };

                    dataTable.Rows.Add(newRow.ToArray());
                }

                // Set the grouping labels.
                dataTable.Rows[0][0] = monthText0;
                dataTable.Rows[1][0] = monthText1;
                dataTable.Rows[2][0] = monthText2;
                dataTable.Rows[3][0] = monthText3;
                dataTable.Rows[4][0] = monthText4;
                dataTable.Rows[5][0] = monthText5;
                dataTable.Rows[6][0] = monthText6;
                dataTable.Rows[7][0] = monthText7;
                dataTable.Rows[8][0] = monthText8;
                dataTable.Rows[9][0] = monthText9;
                dataTable.Rows[10][0] = monthText10;
                dataTable.Rows[11][0] = monthText11;

                // Display the chart.
                GraphFunctions.DisplayDashboardColumnChart(this.chart1, dataTable, GraphFunctions.DashboardComparerType.PriorYear_Expense, GraphFunctions.ValueType.Dollar, this.Font.FontFamily, string.Empty);
                // This is reached only if the chart call did not throw. On failure the error is
                // logged and shown, and the chart keeps its previous visibility.
                this.chart1.Visible = true;
            }
            catch (Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception, string.Empty, string.Empty);
                MBMessageBox.mbMsgBox("Unable to display the Prev. Year Expense Comparison chart. " + exception.Message);
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// This method gets the expense totals for the previous fiscal year
        /// and the current fiscal year by month.
        /// </summary>
        /// <param name="connection">
        /// gets the connection we should use for our database call.
        /// </param>
        /// <param name="thisYearExpenseTtlBal">Totals expenses the current year.</param>
        /// <param name="lastYearExpenseTtlBal">Totals expenses the last year.</param>
        private static void GetExpenseTotals(Connection connection, ref decimal[] thisYearExpenseTtlBal, ref decimal[] lastYearExpenseTtlBal)
        {
            // Every slot is zeroed first, because the loop below only adds to the existing values.
            for (int tempIndex = 0; tempIndex < thisYearExpenseTtlBal.Length; tempIndex++)
            {
                thisYearExpenseTtlBal[tempIndex] = 0;
            }

            for (int tempIndex = 0; tempIndex < lastYearExpenseTtlBal.Length; tempIndex++)
            {
                lastYearExpenseTtlBal[tempIndex] = 0;
            }

            int currentFiscalYear = PeriodHelper.GetCurrentFiscalYear(connection);

            // Fields come back in the order period, balance, year. After conversion they are read
            // at positions 1, 2 and 3 of the row array.
            string columns = "lgrbal.actprd,lgrbal.balnce,lgrbal.postyr";
            // Reads balances for account types 13 to 17, for periods above 0, posted in the
            // current fiscal year or the one before it.
            string selectCommand = "Select " + columns + " FROM lgrbal,lgract,lgrbal inner join lgract on lgrbal.lgract = lgract.recnum Where lgract.acttyp Between 13 And 17 And lgrbal.actprd > 0 And (lgrbal.postyr = " + currentFiscalYear + " Or lgrbal.postyr = " + (currentFiscalYear - 1) + ")";

            string[] ttlRowInfo = new string[4];

            RowData sqlResults = MiddleMan_Extensions.ReadData(connection, selectCommand);
            List<string> ttlRows = sqlResults.GetFieldData();
            foreach (string ttlRow in ttlRows)
            {
                ttlRowInfo = MBString.ConvertToStringArray(ttlRow);
                // Rows from the current fiscal year go to the this-year totals. Every other
                // returned row is counted as last year, since the query asks for only those two
                // years.
                if (MBString.Str_Num_Val(ttlRowInfo[3]) == currentFiscalYear)
                {
                    // The period number is used directly as the array index. Several rows for the
                    // same period add up in one slot.
                    thisYearExpenseTtlBal[(int)MBString.Str_Num_Val(ttlRowInfo[1])] = thisYearExpenseTtlBal[(int)MBString.Str_Num_Val(ttlRowInfo[1])] + MBString.Str_Num_Val(ttlRowInfo[2]);
                }

                else
                {
                    lastYearExpenseTtlBal[(int)MBString.Str_Num_Val(ttlRowInfo[1])] = lastYearExpenseTtlBal[(int)MBString.Str_Num_Val(ttlRowInfo[1])] + MBString.Str_Num_Val(ttlRowInfo[2]);
                }
            }
        }

        /// <summary>
        /// This method adds the zones to the panel.
        /// </summary>
        private void AddZones()
        {
            // Zones already registered for this panel are removed first, so repopulating does not
            // leave duplicates.
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);

            for (int tabIndex = 1; tabIndex < 13; tabIndex++)
            {
                DashboardPanelZone dashboardZone = new DashboardPanelZone();
                dashboardZone.DashboardType = this.DashboardPanelType;
                dashboardZone.DashboardDrillType = eDashboardDrillType.ExpenseComparisonGraph;
                dashboardZone.PanelGUID = this.PanelGUID;
                // TabIndex runs 0 to 11 to match the chart's PointIndex, which the click handler
                // looks up. ID runs 1 to 12, matching the period number.
                dashboardZone.TabIndex = tabIndex - 1;
                dashboardZone.ID = tabIndex.ToString();
                // These zones have no area. They are found by tab index from a bar click, not by
                // position.
                dashboardZone.Left = 0;
                dashboardZone.Top = 0;
                dashboardZone.Width = 0;
                dashboardZone.Height = 0;

                DashboardDrillZoneManager.DefInstance.DashboardZones.Add(dashboardZone);
            }
        }

        /// <summary>
        /// Positions the cursor to cover the graph panel.
        /// </summary>
        private void PositionCursorToZone()
        {
            // These values are the full size differences between the form and its client area.
            // borderWidth therefore includes both side borders.
            int titleBarHeight = (this.ParentForm.Height - this.ParentForm.ClientRectangle.Height);
            int borderWidth = (this.ParentForm.Width - this.ParentForm.ClientRectangle.Width);

            // Places the cursor at the top-left corner of the graph panel in screen coordinates.
            System.Windows.Forms.Cursor.Position = new Point((this.ParentForm.Left + this.Left) + borderWidth + this.ExpenseComparisonGraphPanel.Left, (this.ParentForm.Top + this.Top) + titleBarHeight + this.ExpenseComparisonGraphPanel.Top);
        }
        #endregion

        #region Event Handler Methods

        /// <summary>
        /// Occurs when the user presses the mouse down on our title.
        /// </summary>
        /// <param name="sender">The button clicked.</param>
        /// <param name="e">The event that contains the mouse state.</param>
        private void ExpenseComparison_TitleMouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
        }

        /// <summary>
        /// Occurs when the user clicks on the help question mark in the upper right
        /// hand corner of the panel.
        /// </summary>
        /// <param name="sender">The invoker.</param>
        private void ExpenseComparison_PanelHelpClicked(object sender)
        {
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                // Opens the help topic for this panel.
                helpManager.ShowHelp(2616);
            }
        }


        private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            // Check selected chart element and set tooltip text for it.
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                try
                {
                    // Set the tool tip
                    e.Text = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex].YValues[0].ToString("$###,###,###,##0.00");
                }
                catch (Exception exception)
                {
                    Sage.Diagnostics.Log.Exception(exception, string.Empty, string.Empty);
                }
            }
        }

        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            HitTestResult result = chart1.HitTest(e.X, e.Y);

            if (result.ChartElementType == ChartElementType.DataPoint)
            {
                // The bar's point index is used as the zone tab index set in AddZones.
                DashboardPanelZone singleZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, result.PointIndex);

                if (singleZone != null)
                {
                    // Drill-down runs only when this panel's parent is the active window.
                    if (this.Parent.Handle.ToInt32() == GetActiveWindow())
                    {
                        // The cancel control is shown only while the drill-down runs, and is
                        // hidden once RunZoneDrillDown returns.
                        MyDashboard.DefInstance.ShowCancel();
                        DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(singleZone);
                        MyDashboard.DefInstance.HideCancel();
                    }
                }
            }
        }



        #endregion

        #region Designer Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.ExpenseComparisonGraphPanel = new DoubleBufferPanel(this.components);
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ExpenseComparisonGraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // ExpenseComparisonGraphPanel
            // 
            this.ExpenseComparisonGraphPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ExpenseComparisonGraphPanel.BackColor = System.Drawing.Color.White;
            this.ExpenseComparisonGraphPanel.Controls.Add(this.chart1);
            this.ExpenseComparisonGraphPanel.Location = new System.Drawing.Point(3, 26);
            this.ExpenseComparisonGraphPanel.Name = "ExpenseComparisonGraphPanel";
            this.ExpenseComparisonGraphPanel.Size = new System.Drawing.Size(427, 162);
            this.ExpenseComparisonGraphPanel.TabIndex = 165;
            // 
            // chart1
            // 
            chartArea1.BorderWidth = 5;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(0, 0);
            this.chart1.Name = "chart1";
            this.chart1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(427, 162);
            this.chart1.TabIndex = 4;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseClick);
            // 
            // ExpenseComparison
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ExpenseComparisonGraphPanel);
            this.Name = "ExpenseComparison";
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Prev. Year Expense Comparison";
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.ExpenseComparison_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.ExpenseComparison_TitleMouseDown);
            this.Controls.SetChildIndex(this.ExpenseComparisonGraphPanel, 0);
            this.ExpenseComparisonGraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
