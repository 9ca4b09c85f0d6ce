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
    /// This class represents a single income comparison panel on the Company dashboard
    /// form.
    /// </summary>
    public class IncomeComparison : DashboardPanel, IDashboard
    {
        #region Members

        private IContainer components;
        private DoubleBufferPanel IncomeComparisonGraphPanel;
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
        /// Creates a single prior year income comparison panel on the dashboard.
        /// </summary>
        public IncomeComparison()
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
            // Totals and chart are built first; AddZones then replaces this panel's twelve drill
            // zones, one per bar.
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
            // Edit and help visibility are saved before being hidden so ResetForPrinting can
            // restore them. This must run before ResetForPrinting, or the restore uses stale saved
            // values.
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
            // Restores the visibility saved by CleanForPrinting.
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
            // Either key repaints the panel before focus leaves; only the direction returned
            // changes.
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
            // Hides the chart without clearing it. A successful DisplayChart shows it again.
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

                // The cursor is reset after the try/catch, so it goes back to the default on both
                // success and failure.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Indexed by ledger period number. Periods 1 to 12 are charted; slots 0 and 13 are
                // never read.
                decimal[] lastYearIncomeTtlBal = new decimal[14];
                decimal[] thisYearIncomeTtlBal = new decimal[14];

                GetIncomeTotals(connection, ref thisYearIncomeTtlBal, ref lastYearIncomeTtlBal);

                string currentMonth = string.Empty;
                // Gets the date of fiscal period 1 for the fiscal year end. It is the starting
                // month for the labels.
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

                // If no date is returned, the bars are still drawn but have no month labels.
                if (currentMonth.Length > 0)
                {
                    DateTime tempDate = MBDate.Parse(currentMonth);

                    // Label n is the month of period 1 plus n months. For a year starting in
                    // October, the labels run Oct through Sep.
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

                // Twelve rows, with row 0 holding period 1. The label assignments below index
                // these rows, so they must be added first.
                for (int tempIndex = 1; tempIndex < 13; tempIndex++)
                {
                    // Converted to double because the table's value columns are typed double.
                    double series1Value = Convert.ToDouble(lastYearIncomeTtlBal[tempIndex]);
                    double series2Value = Convert.ToDouble(thisYearIncomeTtlBal[tempIndex]);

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
                GraphFunctions.DisplayDashboardColumnChart(this.chart1, dataTable, GraphFunctions.DashboardComparerType.PriorYear_Income, GraphFunctions.ValueType.Dollar, this.Font.FontFamily, string.Empty);
                // This line is skipped if the chart call throws. In that case the error is logged
                // and shown to the user.
                this.chart1.Visible = true;
            }
            catch (Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception, string.Empty, string.Empty);
                MBMessageBox.mbMsgBox("Unable to display the Prev. Year Income Comparison chart. " + exception.Message);
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// This method gets the income totals for the previous fiscal year
        /// and the current fiscal year by month.
        /// </summary>
        /// <param name="connection">
        /// gets the connection we should use for our database call.
        /// </param>
        /// <param name="thisYearIncomeTtlBal">Totals incomes for the current year.</param>
        /// <param name="lastYearIncomeTtlBal">Totals incomes for the last year.</param>
        private static void GetIncomeTotals(Connection connection, ref decimal[] thisYearIncomeTtlBal, ref decimal[] lastYearIncomeTtlBal)
        {
            // Both arrays are cleared because the totals below are added to the existing values.
            for (int tempIndex = 0; tempIndex < thisYearIncomeTtlBal.Length; tempIndex++)
            {
                thisYearIncomeTtlBal[tempIndex] = 0;
            }

            for (int tempIndex = 0; tempIndex < lastYearIncomeTtlBal.Length; tempIndex++)
            {
                lastYearIncomeTtlBal[tempIndex] = 0;
            }

            int currentFiscalYear = PeriodHelper.GetCurrentFiscalYear(connection);

            // Fields are period, balance and year. After conversion they are read at array
            // positions 1, 2 and 3.
            string columns = "lgrbal.actprd,lgrbal.balnce,lgrbal.postyr";
            // Sums account types 11 and 12, for periods above 0, in the current fiscal year or the
            // one before it.
            string selectCommand = "Select " + columns + " FROM lgrbal,lgract,lgrbal inner join lgract on lgrbal.lgract = lgract.recnum Where lgract.acttyp Between 11 And 12 And lgrbal.actprd > 0 And (lgrbal.postyr = " + currentFiscalYear + " Or lgrbal.postyr = " + (currentFiscalYear - 1) + ")";

            string[] ttlRowInfo = new string[4];

            RowData sqlResults = MiddleMan_Extensions.ReadData(connection, selectCommand);
            List<string> ttlRows = sqlResults.GetFieldData();
            foreach (string ttlRow in ttlRows)
            {
                ttlRowInfo = MBString.ConvertToStringArray(ttlRow);
                // Matching rows go to this year. Any other row returned is counted as the prior
                // year, because the query returns only those two years.
                if (MBString.Str_Num_Val(ttlRowInfo[3]) == currentFiscalYear)
                {
                    // The period number is the array index. All rows for the same period add into
                    // one slot.
                    thisYearIncomeTtlBal[(int)MBString.Str_Num_Val(ttlRowInfo[1])] = thisYearIncomeTtlBal[(int)MBString.Str_Num_Val(ttlRowInfo[1])] + MBString.Str_Num_Val(ttlRowInfo[2]);
                }
                else
                {
                    lastYearIncomeTtlBal[(int)MBString.Str_Num_Val(ttlRowInfo[1])] = lastYearIncomeTtlBal[(int)MBString.Str_Num_Val(ttlRowInfo[1])] + MBString.Str_Num_Val(ttlRowInfo[2]);
                }
            }            
        }

        

        /// <summary>
        /// This method adds the zones to the panel.
        /// </summary>
        private void AddZones()
        {
            // Clears this panel's existing zones so repeated Populate calls do not stack
            // duplicates.
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);

            for (int tabIndex = 1; tabIndex < 13; tabIndex++)
            {
                DashboardPanelZone dashboardZone = new DashboardPanelZone();
                dashboardZone.DashboardType = this.DashboardPanelType;
                dashboardZone.DashboardDrillType = eDashboardDrillType.IncomeComparisonGraph;
                dashboardZone.PanelGUID = PanelGUID;
                // TabIndex 0 to 11 lines up with the chart PointIndex used by the click handler.
                // ID 1 to 12 is the period number.
                dashboardZone.TabIndex = tabIndex - 1;
                dashboardZone.ID = tabIndex.ToString();
                // Zero-size zones are reached by tab index from a bar click, not by hit area.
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
            // These are total size differences between the form and its client area, so
            // borderWidth includes both side borders.
            int titleBarHeight = (this.ParentForm.Height - this.ParentForm.ClientRectangle.Height);
            int borderWidth = (this.ParentForm.Width - this.ParentForm.ClientRectangle.Width);

            // Moves the cursor to the graph panel's top-left corner on screen.
            System.Windows.Forms.Cursor.Position = new Point((this.ParentForm.Left + this.Left) + borderWidth + this.IncomeComparisonGraphPanel.Left, (this.ParentForm.Top + this.Top) + titleBarHeight + this.IncomeComparisonGraphPanel.Top);
        }
        #endregion

        #region Event Handler Methods

        /// <summary>
        /// Occurs when the user presses the mouse down on our title.
        /// </summary>
        /// <param name="sender">The button clicked.</param>
        /// <param name="e">The event that contains the mouse state.</param>
        private void IncomeComparison_TitleMouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
        }

        /// <summary>
        /// Occurs when the user clicks on the help question mark in the upper right
        /// hand corner of the panel.
        /// </summary>
        /// <param name="sender">The invoker.</param>
        private void IncomeComparison_PanelHelpClicked(object sender)
        {
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                // Opens the help topic for this panel.
                helpManager.ShowHelp(2615);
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
                // The bar's point index selects the zone whose TabIndex was set in AddZones.
                DashboardPanelZone singleZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, result.PointIndex);

                if (singleZone != null)
                {
                    // A click starts the drill-down only when the parent is the active window.
                    if (this.Parent.Handle.ToInt32() == GetActiveWindow())
                    {
                        // The cancel control is shown only for the duration of the drill-down
                        // call.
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
            this.IncomeComparisonGraphPanel = new DoubleBufferPanel(this.components);
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.IncomeComparisonGraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // IncomeComparisonGraphPanel
            // 
            this.IncomeComparisonGraphPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.IncomeComparisonGraphPanel.BackColor = System.Drawing.Color.White;
            this.IncomeComparisonGraphPanel.Controls.Add(this.chart1);
            this.IncomeComparisonGraphPanel.Location = new System.Drawing.Point(3, 26);
            this.IncomeComparisonGraphPanel.Name = "IncomeComparisonGraphPanel";
            this.IncomeComparisonGraphPanel.Size = new System.Drawing.Size(427, 162);
            this.IncomeComparisonGraphPanel.TabIndex = 164;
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
            this.chart1.TabIndex = 5;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseClick);
            // 
            // IncomeComparison
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.IncomeComparisonGraphPanel);
            this.Name = "IncomeComparison";
            this.PanelType = eDashboardPanelType.IncomeComparison;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Prev. Year Income Comparison";
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.IncomeComparison_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.IncomeComparison_TitleMouseDown);
            this.Controls.SetChildIndex(this.IncomeComparisonGraphPanel, 0);
            this.IncomeComparisonGraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
