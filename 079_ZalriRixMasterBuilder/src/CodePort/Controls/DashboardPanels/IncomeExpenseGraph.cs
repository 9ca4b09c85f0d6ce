/*
 * Shows a dashboard panel that charts the current fiscal year's income and expense totals as
 * twelve monthly columns and lets a click on a column start a drill-down. Populate is the entry
 * point: DisplayChart queries ledger balances twice (one pass per group of account types), sums
 * them by period into 14-slot arrays, and builds a 12-row table labelled with month abbreviations
 * counted from the fiscal start. AddZones then registers one drill zone per column with the shared
 * DashboardDrillZoneManager. The chart click handler maps the clicked point index to the zone with
 * the same tab index, so the table's row order and the zones' tab indexes must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.Forms.Main;
using System.Drawing;
using NorveTor.SQL;
using System.Data.SqlClient;

using ZalriRix.HelpViewer;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using System.Runtime.InteropServices;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    /// <summary>
    /// Dashboard panel for income and expenses; the IDashboard members are called by the hosting
    /// dashboard for population, keyboard navigation, printing and clearing.
    /// </summary>
    public class IncomeExpenseGraph : DashboardPanel, ZalriRix.MasterBuilder.UIManagement.IDashboard
    {
        #region Private Members

        /// <summary>
        /// Designer components container
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Panel holding the chart
        /// </summary>
        private DoubleBufferPanel IncomeExpenseGraphPanel;

        /// <summary>
        /// Income and expense chart
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;

        /// <summary>
        /// Panel unique identifier
        /// </summary>
        private string _panelGUID = string.Empty;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Gets or sets flag to store if Dashboard Edit is On/Off before setting it off
        /// </summary>
        public bool ShowEditState { get; set; }

        /// <summary>
        /// Gets or sets flag to store if Dashboard Help is On/Off before setting it off
        /// </summary>
        public bool ShowHelpState { get; set; }

        #endregion Public Members

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public IncomeExpenseGraph()
        {
            // Builds the white panel holding the chart, docks the chart inside it, wires the
            // tooltip, click, help and title handlers, and sets PanelType to IncomeExpenseGraph.
            InitializeComponent();
        }
        #endregion Constructor

        #region IDashboard methods

        /// <summary>
        /// Returns the handle of the active window as an int; chart1_MouseClick compares it with
        /// the parent control's handle before allowing a drill-down.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetActiveWindow();
        /// <summary>
        /// PanelType property
        /// </summary>
        public eDashboardPanelType DashboardPanelType 
        { 
            // PanelType is set to IncomeExpenseGraph in InitializeComponent, so this returns that
            // value unless something later changes it.
            get { return PanelType; } 
        }

        /// <summary>
        /// Panel unique identifier
        /// </summary>
        public string PanelGUID
        {
            // Returns the local copy; the setter keeps it equal to the base class value.
            get { return _panelGUID; }
            set 
            {
                // The base class value and the local field are assigned together so both always
                // hold the same identifier; AddZones and the click handler key their zone lookups
                // on it.
                base.BasePanelGUID = value;
                _panelGUID = value;
            }
        }

        /// <summary>
        /// Make the first selection
        /// </summary>
        public void MakeFirstSelection()
        {
            
        }

        /// <summary>
        /// Stops the query
        /// </summary>
        public void StopQuery()
        {
           
        }
        /// <summary>
        /// Populate panel
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            // Display chart
            DisplayChart(connection); 
            
            // Add drill zones
            AddZones();
            
            //force paint
            this.Invalidate();
        }

        /// <summary>
        /// Set focus to first panel zone
        /// </summary>
        public void SetToFirstDrillZone()
        {
            // Moves the mouse to the same point as SetToLastDrillZone, the top-left corner of the
            // graph panel, because the zones themselves carry no position.
            PositionCursorToZone();
        }

        /// <summary>
        /// Set focus to last panel zone
        /// </summary>
        public void SetToLastDrillZone()
        {
            // Uses the same position as SetToFirstDrillZone; see PositionCursorToZone for how the
            // point is calculated.
            PositionCursorToZone();
        }

        /// <summary>
        /// Handles enter key press
        /// </summary>
        public void ReturnKeyPressed()
        {
            //do nothing
        }

        /// <summary>
        /// Cleans the controls
        /// </summary>
        public void CleanUp()
        {
            // Repaints this control and all its children.
            this.Invalidate(true);
        }

        /// <summary>
        /// Hides edit and help icon for printing
        /// </summary>
        public void CleanForPrinting()
        {
            //Store value of ShowEdit and set to false
            ShowEditState = ShowEdit;
            // The previous value was saved in ShowEditState just above, so ResetForPrinting can
            // restore it; CleanForPrinting must run before ResetForPrinting or stale saved values
            // are restored.
            ShowEdit = false;
            //Store value of ShowHelp and set to false
            ShowHelpState = ShowHelp;
            // Saved in the same way as ShowEdit, so the help icon's previous state survives
            // printing.
            ShowHelp = false;
            // Marks the panel as printing so the base class can draw accordingly; the full repaint
            // below applies the hidden icons.
            IsPrinting = true;
            this.Invalidate(true);
        }

        /// <summary>
        /// Reset the edit and help icon visbile after printing
        /// </summary>
        public void ResetForPrinting()
        {
            // Restores the values saved by CleanForPrinting; if that method was never called, both
            // saved flags hold their default of false.
            ShowEdit = ShowEditState;
            ShowHelp = ShowHelpState;
            // Leaves print mode and repaints so the restored icons appear again.
            IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Handles tab keypress
        /// </summary>
        /// <param name="isShiftTab">shift tab keypress indicator</param>
        /// <returns>Tab result</returns>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            // Both directions clean up first; only the returned result differs, telling the
            // dashboard to move to the next panel for Tab or the previous one for Shift+Tab.
            if (isShiftTab == false)
            {
                CleanUp();
                //next panel
                return eDashboardPanelTabResult.NextPanel;
            }

            CleanUp();
            //previous panel
            return eDashboardPanelTabResult.PreviousPanel;
        }

        /// <summary>
        /// Clears the graph
        /// </summary>
        public void ClearData()
        {
            // Only hides the chart; its data stays in place and the next successful DisplayChart
            // makes it visible again.
            chart1.Visible = false;
        }

        #endregion IDashboard methods

        #region Chart methods

        /// <summary>
        /// Displays the chart
        /// </summary>
        private void DisplayChart(NorveTor.SQL.Connection connection)
        {
            // Any failure while querying or building the table is logged and shown to the user
            // instead of being thrown to the dashboard; in that case the chart's visibility is
            // left unchanged.
            try
            {
                DataTable dt = null;

                // Shows the wait cursor during the two ledger queries; it is set back to the
                // default after the try block, on success or after the catch.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                //Get total income and expenses
                decimal[] incomeTotals = GetIncomeTotals(connection);
                // Both arrays are indexed by ledger period, so entries 1 to 12 are the periods
                // charted below.
                decimal[] expenseTotals = GetExpenseTotals(connection);

                #region Set month names

                string fiscalStart = string.Empty;
                // Gets a date string for period 1 from the ledger's fiscal year end; month labels
                // are counted forward from it.
                MBDate.Dte_Cst_Prd(1, ref fiscalStart, LedgerProps.FiscalYearEnd);

                string m1 = string.Empty;
                string m2 = string.Empty;
                string m3 = string.Empty;
                string m4 = string.Empty;
                string m5 = string.Empty;
                string m6 = string.Empty;
                string m7 = string.Empty;
                string m8 = string.Empty;
                string m9 = string.Empty;
                string m10 = string.Empty;
                string m11 = string.Empty;
                string m12 = string.Empty;

                // If no fiscal start date is returned, every label stays empty and the chart still
                // draws with blank month names.
                if (fiscalStart.Length > 0)
                {
                    // The twelve labels are the abbreviated month names of consecutive months; for
                    // example a start date in July gives Jul, Aug, and so on through Jun.
                    DateTime dt1 = MBDate.Parse(fiscalStart);

                    m1 = dt1.ToString("MMM");
                    m2 = dt1.AddMonths(1).ToString("MMM");
                    m3 = dt1.AddMonths(2).ToString("MMM");
                    m4 = dt1.AddMonths(3).ToString("MMM");
                    m5 = dt1.AddMonths(4).ToString("MMM");
                    m6 = dt1.AddMonths(5).ToString("MMM");
                    m7 = dt1.AddMonths(6).ToString("MMM");
                    m8 = dt1.AddMonths(7).ToString("MMM");
                    m9 = dt1.AddMonths(8).ToString("MMM");
                    m10 = dt1.AddMonths(9).ToString("MMM");
                    m11 = dt1.AddMonths(10).ToString("MMM");
                    m12 = dt1.AddMonths(11).ToString("MMM");
                }

                #endregion Set month names

                // The table layout of a label column followed by Income and Expense is what
                // DisplayDashboardColumnChart receives as the chart's data.
                dt = new DataTable();
                dt.Columns.Add("LabelColumn", typeof(string));
                dt.Columns.Add("Income", typeof(double));
                dt.Columns.Add("Expense", typeof(double));

                // Indexes 1 to 12 of the totals become table rows 0 to 11, so row n holds period
                // n+1; slot 0 and slot 13 of the arrays are not charted.
                for (int i = 1; i < 13; i++)
                {
                    // The decimal totals are converted to double to match the table's column
                    // types.
                    double income = (double)incomeTotals[i];
                    double expense = (double)expenseTotals[i];

                    var dR = new List<object>();
                    // The label is left empty here and filled in after all rows exist.
                    dR.Add(string.Empty);
                    dR.Add(income);
                    dR.Add(expense);
                    dt.Rows.Add(dR.ToArray());
                }
                
                //populate the month names
                dt.Rows[0]["LabelColumn"] = m1;
                // Row 1 is period 2, the month after the fiscal start.
                dt.Rows[1]["LabelColumn"] = m2;
                dt.Rows[2]["LabelColumn"] = m3;
                dt.Rows[3]["LabelColumn"] = m4;
                dt.Rows[4]["LabelColumn"] = m5;
                dt.Rows[5]["LabelColumn"] = m6;
                dt.Rows[6]["LabelColumn"] = m7;
                dt.Rows[7]["LabelColumn"] = m8;
                dt.Rows[8]["LabelColumn"] = m9;
                dt.Rows[9]["LabelColumn"] = m10;
                dt.Rows[10]["LabelColumn"] = m11;
                // Row 11 is period 12, eleven months after the fiscal start.
                dt.Rows[11]["LabelColumn"] = m12;

                // Draws the table as a column chart comparing income with expense, with values
                // formatted as dollars and using this panel's font family.
                GraphFunctions.DisplayDashboardColumnChart(chart1, dt, GraphFunctions.DashboardComparerType.Income_Expense, GraphFunctions.ValueType.Dollar, this.Font.FontFamily, "");
                // Shown only after a successful draw, which undoes an earlier ClearData.
                chart1.Visible = true;
            }
            catch (Exception exc)
            {
                // Logged first so the details are kept even though the user only sees the message
                // text.
                Sage.Diagnostics.Log.Exception(exc, "", "");
                MBMessageBox.mbMsgBox("Unable to display the Incaome and Expenses chart. " + exc.Message);
            }
            // Runs on both the success and the failure path because the catch does not rethrow.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Gets total Income for current ledger year
        /// </summary>
        /// <returns>Array of total Income by ledger month</returns>
        private static decimal[] GetIncomeTotals(NorveTor.SQL.Connection connection)
        {
            // Fourteen slots allow indexing directly by period number 0 to 13 without an offset.
            decimal[] totals = new decimal[14];
            for (int i = 0; i < totals.Length; i++)
            {
                totals[i] = 0;
            }

            // Period and balance are the only two columns read; the loop below takes element 1 of
            // each row as the period and element 2 as the balance.
            string fieldNames = "lgrbal.actprd,lgrbal.balnce";
            string sqlCommand = "Select " + fieldNames +
                " FROM lgrbal,lgract,lgrbal inner join lgract on lgrbal.lgract = lgract.recnum " +
                "Where lgract.acttyp Between 11 And 12 And lgrbal.actprd > 0 And lgrbal.postyr = " + ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection).ToString();

            //split out the line record
            ZalriRix.DataAccess.RowData RecordLine = null;

            //file position data from table
            List<string> FieldData = null;

            // Replaced by each converted row inside the loop.
            string[] arrayFields = new string[3];

            // The query restricts rows to account types 11 and 12, periods above zero and the
            // posting year equal to the current fiscal year.
            RecordLine = MiddleMan_Extensions.ReadData(connection, sqlCommand);

            // Each string in the list is one result row, converted to an array in the loop.
            FieldData = RecordLine.GetFieldData();

            //split data out to array
            foreach (string line in FieldData)
            {
                // Element 1 is read as the period and element 2 as the balance.
                arrayFields = MBString.ConvertToStringArray(line);

                // The period value is truncated to an int and used as the slot; several balances
                // for one period add up. For example, rows (3, 100.00) and (3, 25.50) give
                // totals[3] = 125.50. A period outside 0 to 13 throws IndexOutOfRangeException,
                // which DisplayChart catches.
                totals[(int)MBString.Str_Num_Val(arrayFields[1])] += MBString.Str_Num_Val(arrayFields[2]);
            }

            // Slot 0 stays zero because the query excludes period 0; slot 13 may hold a sum, but
            // DisplayChart charts only slots 1 to 12.
            return totals;
        }

        /// <summary>
        /// Gets total Expenses for current ledger year
        /// </summary>
        /// <returns>Array of total Expenses by ledger month</returns>
        private static decimal[] GetExpenseTotals(NorveTor.SQL.Connection connection)
        {
            // Same fourteen-slot layout as GetIncomeTotals, so both arrays line up by period.
            decimal[] totals = new decimal[14];
            for (int i = 0; i < totals.Length; i++)
            {
                totals[i] = 0;
            }

            // Same query shape as GetIncomeTotals; only the account type range differs.
            string fieldNames = "lgrbal.actprd,lgrbal.balnce";
            string sqlCommand = "Select " + fieldNames +
                " FROM lgrbal,lgract,lgrbal inner join lgract on lgrbal.lgract = lgract.recnum " +
                "Where lgract.acttyp Between 13 And 17 And lgrbal.actprd > 0 And lgrbal.postyr = " + ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection).ToString();

            //split out the line record
            ZalriRix.DataAccess.RowData RecordLine = null;

            //file position data from table
            List<string> FieldData = null;

            // Replaced by each converted row inside the loop.
            string[] arrayFields = new string[3];

            // This query covers account types 13 to 17 in the current fiscal year, for periods
            // above zero.
            RecordLine = MiddleMan_Extensions.ReadData(connection, sqlCommand);

            // Each string in the list is one result row, converted to an array in the loop.
            FieldData = RecordLine.GetFieldData();

            //split data out to array
            foreach (string line in FieldData)
            {
                // Element 1 is read as the period and element 2 as the balance.
                arrayFields = MBString.ConvertToStringArray(line);

                // Balances are summed per period in the same way as income; a period outside 0 to
                // 13 throws and is caught by DisplayChart.
                totals[(int)MBString.Str_Num_Val(arrayFields[1])] += MBString.Str_Num_Val(arrayFields[2]);
            }

            // Slot 0 stays zero because the query excludes period 0; only slots 1 to 12 are shown.
            return totals;
        }

        #endregion Chart methods

        #region Private methods

        /// <summary>
        /// Add zones in this panel
        /// </summary>
        private void AddZones()
        {
            //Clean up zones before adding them again
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);

            //12 bars
            for (int i = 1; i < 13; i++)
            {
                // One zone per chart column; tab index i-1 matches the chart point index, so
                // clicking point 0 finds the zone with ID "1", which is period 1.
                DashboardPanelZone dz = new DashboardPanelZone();
                dz.DashboardType = eDashboardPanelType.IncomeExpenseGraph;
                dz.DashboardDrillType = eDashboardDrillType.IncomeExpenseGraph;
                dz.PanelGUID = this.PanelGUID;
                // chart1_MouseClick looks zones up by this value, so it must match the column's
                // position in the data table.
                dz.TabIndex = i - 1;
                dz.ID = i.ToString();
                // The bounds are zero because zones are found by tab index from chart clicks, not
                // by their position on screen.
                dz.Left = 0;
                dz.Top = 0;
                dz.Width = 0;
                dz.Height = 0;

                //Add to list
                DashboardDrillZoneManager.DefInstance.DashboardZones.Add(dz);
            }
        }

        /// <summary>
        /// Positions the mousepointer to the zone
        /// </summary>
        private void PositionCursorToZone()
        {
            // The difference between the form's outer size and its client size gives the extent of
            // the border and title bar; for example an 800x600 form with a 784x561 client area
            // gives x = 16 and y = 39.
            int y = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
            int x = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;

            //Position to cursor inside a zone
            System.Windows.Forms.Cursor.Position = new Point(this.ParentForm.Left + this.Left + x + IncomeExpenseGraphPanel.Left,
                                        this.ParentForm.Top + this.Top + y + IncomeExpenseGraphPanel.Top);
        }
        #endregion Private methods

        #region Events

        /// <summary>
        /// Passes the title mouse-down on to the base class with this panel's GUID, so the
        /// dashboard knows which panel is being pressed.
        /// </summary>
        private void IncomeExpenseGraph_TitleMouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
        }

        /// <summary>
        /// Opens the help topic for this panel; the help manager is disposed as soon as ShowHelp
        /// returns.
        /// </summary>
        private void IncomeExpenseGraph_PanelHelpClicked(object sender)
        {
            // The help manager is built for the current product edition.
            using (ZalriRix.HelpViewer.HelpManager helpMan = new HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                helpMan.ShowHelp((int)HelpTopic.IncomeExpenseGraphDashboardPanel);
            }

        }

        #endregion Events

        /// <summary>
        /// Supplies tooltip text only when the mouse is over a data point; other chart elements get
        /// no text.
        /// </summary>
        private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            if (e.HitTestResult.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint)
            {
                try
                {
                    // Formats the hovered value as dollars with two decimals, for example 1234.5
                    // becomes "$1,234.50".
                    e.Text = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex].YValues[0].ToString("$###,###,###,##0.00");
                }
                catch (Exception exc)
                {
                    // A failed lookup or format is only logged, so the tooltip stays blank and no
                    // error reaches the user.
                    Sage.Diagnostics.Log.Exception(exc, "", "");
                }
            }
        }

        /// <summary>
        /// Starts a drill-down for the clicked column when it is a data point with a registered
        /// zone.
        /// </summary>
        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            // Hit-testing at the click point finds the chart element and, for data points, the
            // point's index.
            HitTestResult hit = chart1.HitTest(e.X, e.Y);
            if (hit.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint)
            {
                // The point index equals the zone's tab index set in AddZones; a null result means
                // no zones are registered for this panel.
                DashboardPanelZone dz = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, hit.PointIndex);

                if (dz != null)
                {
                    // The drill-down runs only when this control's parent handle is the active
                    // window.
                    if (this.Parent.Handle.ToInt32() == GetActiveWindow())
                    {
                        // The cancel control is shown during the drill-down and hidden after it
                        // returns.
                        MyDashboard.DefInstance.ShowCancel();
                        DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(dz);
                        MyDashboard.DefInstance.HideCancel();
                    }
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only for an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Lets the base panel release its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.IncomeExpenseGraphPanel = new DoubleBufferPanel(this.components);
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.IncomeExpenseGraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // IncomeExpenseGraphPanel
            // 
            this.IncomeExpenseGraphPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.IncomeExpenseGraphPanel.BackColor = System.Drawing.Color.White;
            this.IncomeExpenseGraphPanel.Controls.Add(this.chart1);
            this.IncomeExpenseGraphPanel.Location = new System.Drawing.Point(3, 26);
            this.IncomeExpenseGraphPanel.Name = "IncomeExpenseGraphPanel";
            this.IncomeExpenseGraphPanel.Size = new System.Drawing.Size(427, 162);
            this.IncomeExpenseGraphPanel.TabIndex = 162;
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
            // IncomeExpenseGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.IncomeExpenseGraphPanel);
            this.Name = "IncomeExpenseGraph";
            this.PanelType = eDashboardPanelType.IncomeExpenseGraph;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Income and Expenses";
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.IncomeExpenseGraph_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.IncomeExpenseGraph_TitleMouseDown);
            this.Controls.SetChildIndex(this.IncomeExpenseGraphPanel, 0);
            this.IncomeExpenseGraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

    }
}
