/*
 * Configures Windows Forms chart controls from a DataTable and overlays optional statistics lines
 * on line charts. DisplayChart, DisplayDashboardColumnChart and DisplayDashboardPieChart each
 * rebuild a chart from scratch: they set shared static fonts, lazily build the static color
 * palettes, clear titles and series, style axes and legends, map table columns to series, then
 * bind the table. SetStatistics runs on a chart that already holds bound line data and inserts
 * dashed, flat or fitted series ahead of the data series. All palette and font state is static and
 * shared by every chart, so each display call overwrites the fonts used by later label-style
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZalriRix.MasterBuilder.UIManagement.Drawing;

namespace ZalriRix.MasterBuilder.Utilities
{
    /// <summary>
    /// Static helpers with no instance state; the palettes and fonts below are shared by every
    /// chart styled through these methods.
    /// </summary>
    public static class GraphFunctions
    {
        #region Public ENUMS

        /// <summary>
        /// Selects the series type, 3D setting, palette and line widths applied by SetChartType.
        /// </summary>
        public enum ChartType
        {
            Column,
            Column3D,
            Line,
            Area
        }

        /// <summary>
        /// Selects the axis label number format in SetAxisLabelStyle and
        /// SetAxisLabelStyle_ForDashboard.
        /// </summary>
        public enum ValueType
        {
            Generic,
            Dollar,
            Percent
        }

        /// <summary>
        /// Selects which primary and gradient dashboard palette pair colors the two compared
        /// series.
        /// </summary>
        public enum DashboardComparerType
        {
            Income_Expense,
            Budget_Income,
            Budget_Expense,
            PriorYear_Income,
            PriorYear_Expense
        }

        /// <summary>
        /// With None, SetStatistics clears earlier statistics, adds nothing and still resets the
        /// palette.
        /// </summary>
        public enum StatisticsType
        {
            None,
            Mean,
            StandardDeviation,
            BestFit
        }

        /// <summary>
        /// Every name shares the "Statistics_" prefix that IsSeriesForStatistics tests, which lets
        /// ClearExistingStatistics find and remove these series later.
        /// </summary>
        public enum SeriesNameForStatistics
        {
            Statistics_Mean,
            Statistics_Mean2,
            Statistics_StandardDeviationTop,
            Statistics_StandardDeviationBottom,
            Statistics_StandardDeviation2Top,
            Statistics_StandardDeviation2Bottom,
            Statistics_BestFit,
            Statistics_BestFit2
        }

        #endregion Public ENUMS

        #region PRIVATE DELCARATIONS

        /// <summary>
        /// Axis and grid line color for DisplayChart; the Dashboard colors below serve the
        /// dashboard column chart instead.
        /// </summary>
        private static Color AxisLineColor = Color.Silver;

        private static Color DashboardAxisLineColor = Color.DimGray;

        private static Color DashboardGridLineColor = Color.FromArgb(255, 235, 235, 235);

        private static Color DashboardAxisLabelColor = Color.Gray;

        private static Color LabelStyleColor = Color.LightSlateGray;

        /// <summary>
        /// Primary colors by series position; the matching gradient arrays supply
        /// BackSecondaryColor at the same index. All stay null until InitializeColorPalettes fills
        /// them.
        /// </summary>
        private static Color []StandardPalette;

        private static Color []StandardGradientPalette;

        private static Color []PaletteFor3dColumn;

        private static Color []StandardPaletteForSingleSeriesWithStatistics;

        private static Color []StandardGradientPaletteForSingleSeriesWithStatistics;

        // Dashboard Palettes
        private static Color []DashboardPalette_BlueGreen;

        private static Color []DashboardGradientPalette_BlueGreen;

        private static Color []DashboardPalette_GreenRed;

        private static Color []DashboardGradientPalette_GreenRed;
        
        private static Color []DashboardPalette_BlueRed;

        private static Color []DashboardGradientPalette_BlueRed;

        private static Color []DashboardPalette_GrayGreen;

        private static Color []DashboardGradientPalette_GrayGreen;

        private static Color []DashboardPalette_GrayRed;

        private static Color []DashboardGradientPalette_GrayRed;

        private static Color[] DashboardPalette_FiveColors;

        /// <summary>
        /// Overwritten on every display call and read by the label-style builders, so the display
        /// method must set it before building label styles.
        /// </summary>
        private static Font LabelFont;

        private static Font TitleFont;

        #endregion PRIVATE DELCARATIONS

        #region MAIN FUNCTIONS

        // --------------------------------------------------------------------------------------
        // Display Chart
        // --------------------------------------------------------------------------------------
        public static void DisplayChart(Chart chart1, DataTable mDataTable, ChartType chartType, string chartTitle, string xAxisLabelText, ValueType valueType, FontFamily fontFamily)
        {
            // define Chart's Fonts
            LabelFont = new Font(fontFamily, 8);
            // TitleFont is set only here; the dashboard methods replace LabelFont alone.
            TitleFont = new Font(fontFamily, 13);

            // Initialize color palettes
            InitializeColorPalettes();

            // Clear out the titles and series
            chart1.Titles.Clear();
            // Clearing first means a repeated call replaces the previous series instead of adding
            // to them.
            chart1.Series.Clear();

            // Set up new series
            chart1.Series.Add("Initialize");
            // Palettes must already exist here, because SetChartType assigns StandardPalette or
            // PaletteFor3dColumn to the chart.
            SetChartType(chart1, chartType);

            // The custom colors set in SetChartType apply only while the built-in palette is None.
            chart1.Palette = ChartColorPalette.None;

            // Set up the axes
            chart1.ChartAreas[0].AxisX.LabelStyle = SetAxisLabelStyle(GraphFunctions.ValueType.Generic);
            chart1.ChartAreas[0].AxisX.LineColor = AxisLineColor;
            chart1.ChartAreas[0].AxisX.MajorGrid.LineColor = AxisLineColor;
            chart1.ChartAreas[0].AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.None;

            chart1.ChartAreas[0].AxisY.LineColor = AxisLineColor;
            chart1.ChartAreas[0].AxisY.MajorGrid.LineColor =AxisLineColor;
            chart1.ChartAreas[0].AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.None;

            // The secondary Y axis gets the same label format as the primary one further down, so
            // values show on both sides.
            chart1.ChartAreas[0].AxisY2.Enabled = AxisEnabled.True;
            chart1.ChartAreas[0].AxisY2.LineColor = AxisLineColor;
            chart1.ChartAreas[0].AxisY2.MajorGrid.LineColor =AxisLineColor;
            chart1.ChartAreas[0].AxisY2.MajorTickMark.TickMarkStyle = TickMarkStyle.None;

            chart1.ChartAreas[0].AxisX.TitleFont = TitleFont;

            // Set up x-axis properties
            chart1.ChartAreas[0].AxisX.IsStartedFromZero = true;
            chart1.ChartAreas[0].AxisX.IsMarginVisible = false;
            // With a fixed count and an interval of 1, every row's X label is drawn instead of a
            // thinned-out subset.
            chart1.ChartAreas[0].AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;
            chart1.ChartAreas[0].AxisX.Interval = 1;

            // Define a Border
            chart1.Series[0].ChartArea = "ChartArea1";
            // This line needs a chart area named "ChartArea1" on the control.
            chart1.Series[0].BorderColor = System.Drawing.Color.DimGray;
            // Indexed X values space the points evenly by row order, whatever the X column holds.
            chart1.Series[0].IsXValueIndexed = true;

            // Set up the Chart's Title
            chart1.Titles.Add(chartTitle);
            foreach (Title title in chart1.Titles)
            {
                title.Font = TitleFont;
            }

            // Set up the Axes' Labels
            chart1.ChartAreas[0].AxisX.Title = xAxisLabelText;

            // Set up Axes' format
            chart1.ChartAreas[0].AxisY.LabelStyle = SetAxisLabelStyle(valueType);
            chart1.ChartAreas[0].AxisY2.LabelStyle = SetAxisLabelStyle(valueType);

            // Bind data rows
            chart1.Series[0].Name = mDataTable.Columns[1].ColumnName;
            // Column 0 holds the X categories and column 1 the first series; the table needs at
            // least two columns.
            chart1.Series[0].XValueMember = mDataTable.Columns[0].ColumnName;
            chart1.Series[0].YValueMembers = mDataTable.Columns[1].ColumnName;

            // Each further column i becomes series i-1 (column 2 gives series 1) and copies type,
            // border and indexing from series 0, because SetChartType styled only series 0.
            for (int i = 2; i < mDataTable.Columns.Count; i++)
            {
                chart1.Series.Add(mDataTable.Columns[i].ColumnName);
                chart1.Series[i-1].XValueMember = mDataTable.Columns[0].ColumnName;
                chart1.Series[i-1].YValueMembers = mDataTable.Columns[i].ColumnName;

                chart1.Series[i-1].ChartType = chart1.Series[0].ChartType;
                chart1.Series[i-1].BorderColor = chart1.Series[0].BorderColor;
                chart1.Series[i-1].BorderWidth = chart1.Series[0].BorderWidth;
                chart1.Series[i-1].IsXValueIndexed = chart1.Series[0].IsXValueIndexed;

                if (chart1.Series[0].ChartType == SeriesChartType.Line)
                {
                    // On line charts, the added series are drawn dotted so they can be told apart
                    // from the solid first series.
                    chart1.Series[i-1].BorderDashStyle = ChartDashStyle.Dot;
                }

                if (chart1.Series[0].ChartType == SeriesChartType.Line || chart1.Series[0].ChartType == SeriesChartType.Area)
                {
                    // SetChartType set marker size only for Line and Area, so only those types
                    // copy it.
                    chart1.Series[i-1].MarkerSize = chart1.Series[0].MarkerSize;
                    chart1.Series[i-1].MarkerStyle = chart1.Series[0].MarkerStyle;
                }
            }

            // Add backgroundGradientColor to series data colors
            for (int i = 0; i < chart1.Series.Count; i++)
            {
                chart1.Series[i].BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.LeftRight;
                // Gradient color is taken by series position; StandardGradientPalette holds two
                // colors, so this indexing covers at most two series.
                chart1.Series[i].BackSecondaryColor = StandardGradientPalette[i];
            }

            // A single series needs no legend entry; the legend shows only when there are several
            // series to tell apart.
            chart1.Series[0].IsVisibleInLegend = (chart1.Series.Count > 1);

            // Bind Data
            chart1.DataSource = mDataTable;
            // DataBind pulls the rows through the member names set above, so every mapping must be
            // in place before this call.
            chart1.DataBind();
        }

        // --------------------------------------------------------------------------------------
        // Display Chart for Dashboard Column
        // --------------------------------------------------------------------------------------
        public static void DisplayDashboardColumnChart(Chart chart1, DataTable mDataTable, DashboardComparerType dashboardComparerType, ValueType valueType, FontFamily fontFamily, string chartSubTitle = "")
        {
            // define Chart's Fonts
            LabelFont = new Font(fontFamily, 8);

            // Initialize color palettes
            InitializeColorPalettes();

            // Clear out the titles and series
            chart1.Titles.Clear();
            // No title is added for the dashboard column chart; an optional subtitle is drawn as a
            // separate Label further down.
            chart1.Series.Clear();

            // Set up new series
            chart1.Series.Add("Initialize");
            // The comparer type picks the primary palette here and the matching gradient palette
            // in the coloring loop below, so the two stay paired by index.
            SetChartType_ForDashboard(chart1, ChartType.Column, dashboardComparerType);

            chart1.Palette = ChartColorPalette.None;

            // Set up the axes
            chart1.ChartAreas[0].AxisX.LabelStyle = SetAxisLabelStyle_ForDashboard(GraphFunctions.ValueType.Generic);
            chart1.ChartAreas[0].AxisX.LineColor = DashboardAxisLineColor;
            chart1.ChartAreas[0].AxisX.MajorGrid.LineColor = DashboardGridLineColor;
            chart1.ChartAreas[0].AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.None;
            chart1.ChartAreas[0].AxisX.IsMarginVisible = false;

            chart1.ChartAreas[0].AxisY.LineColor = DashboardAxisLineColor;
            chart1.ChartAreas[0].AxisY.MajorGrid.LineColor = DashboardGridLineColor;
            chart1.ChartAreas[0].AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.None;
            // VariableCount lets the Y axis choose how many intervals fit, whereas the X axis
            // below is forced to one label per row.
            chart1.ChartAreas[0].AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;

            // Set up x-axis properties
            chart1.ChartAreas[0].AxisX.IsStartedFromZero = true;
            chart1.ChartAreas[0].AxisX.IsMarginVisible = false;
            chart1.ChartAreas[0].AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;
            chart1.ChartAreas[0].AxisX.Interval = 1;

            chart1.ChartAreas[0].IsSameFontSizeForAllAxes = true;
            // Only the Y labels may be auto-fitted; the X category labels keep the shared font
            // size.
            chart1.ChartAreas[0].AxisX.IsLabelAutoFit = false;
            chart1.ChartAreas[0].AxisY.IsLabelAutoFit = true;

            // Define a Border
            chart1.Series[0].ChartArea = "ChartArea1";
            chart1.Series[0].BorderColor = System.Drawing.Color.DimGray;
            chart1.Series[0].BorderWidth = 1;

            // Set up the Axes' format
            chart1.ChartAreas[0].AxisY.LabelStyle = SetAxisLabelStyle_ForDashboard(valueType);

            // Bind data rows
            chart1.Series[0].Name = mDataTable.Columns[1].ColumnName;
            // Same column mapping as DisplayChart: column 0 is X, column 1 and later are series.
            chart1.Series[0].XValueMember = mDataTable.Columns[0].ColumnName;
            chart1.Series[0].YValueMembers = mDataTable.Columns[1].ColumnName;

            // Unlike DisplayChart, no X indexing or marker settings are copied, because dashboard
            // charts are always columns.
            for (int i = 2; i < mDataTable.Columns.Count; i++)
            {
                chart1.Series.Add(mDataTable.Columns[i].ColumnName);
                chart1.Series[i - 1].XValueMember = mDataTable.Columns[0].ColumnName;
                chart1.Series[i - 1].YValueMembers = mDataTable.Columns[i].ColumnName;

                chart1.Series[i - 1].ChartType = chart1.Series[0].ChartType;
                chart1.Series[i - 1].BorderColor = chart1.Series[0].BorderColor;
                chart1.Series[i - 1].BorderWidth = chart1.Series[0].BorderWidth;
            }

            // Add backgroundGradientColor to series data colors
            for (int i = 0; i < chart1.Series.Count; i++)
            {
                chart1.Series[i].BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.LeftRight;
                // The dashboard gradient palettes hold two colors, so this indexing covers at most
                // two series.
                chart1.Series[i].BackSecondaryColor = GetSecondaryPaletteForDashboard(dashboardComparerType)[i];
            }

            chart1.Series[0].IsVisibleInLegend = (chart1.Series.Count > 1);

            if (chart1.Series[0].IsVisibleInLegend == true)
            {
                // The dashboard legend is restyled as a single row docked at the top only when it
                // is shown.
                SetLegendForDashboardGraphic(chart1);
            }

            // Add Sub Title
            if (chartSubTitle.Length > 0)
            {
                // DrawingHelpers.TrimTitleString receives the label font, chart width and
                // horizontal margins, and its result replaces the subtitle text.
                chartSubTitle = DrawingHelpers.TrimTitleString(chartSubTitle, LabelFont, chart1.Width, chart1.Margin.Left, chart1.Margin.Right);

                if (chart1.Parent != null)
                {
                    // Labels are marked with the chart in Tag, so the subtitle left by an earlier
                    // call on the same chart is disposed instead of stacking under the new one;
                    // ToList copies the matches first because disposing removes them from Controls
                    // during the loop.
                    foreach (Label oldSubTitleLabel in chart1.Parent.Controls.OfType<Label>().Where(l => ReferenceEquals(l.Tag, chart1)).ToList())
                    {
                        oldSubTitleLabel.Dispose();
                    }
                }

                Label chartSubTitleLabel = new Label();
                chartSubTitleLabel.AutoSize = true;
                // The Tag is the marker the cleanup above searches for on the next call.
                chartSubTitleLabel.Tag = chart1;
                chartSubTitleLabel.Font = new Font(LabelFont, FontStyle.Bold);
                // The offset of 8 by 10 pixels scales with GlobalConstants.dpiFactor; at a factor
                // of 1.5 the label sits at (12, 15).
                chartSubTitleLabel.Location = new Point((int)(8 * GlobalConstants.dpiFactor), (int)(10 * GlobalConstants.dpiFactor));
                // The label belongs to the chart's parent, not to the chart; BringToFront then
                // draws it over the chart.
                chartSubTitleLabel.Parent = chart1.Parent;
                chartSubTitleLabel.Text = chartSubTitle;
                // With an empty subtitle this block is skipped and earlier subtitle labels are
                // left in place.
                chartSubTitleLabel.BringToFront();
            }

            // Bind Data
            chart1.DataSource = mDataTable;
            chart1.DataBind();
        }        

        // --------------------------------------------------------------------------------------
        // Display Chart for Dashboard Pie
        // --------------------------------------------------------------------------------------
        public static void DisplayDashboardPieChart(Chart chart1, DataTable mDataTable, ValueType valueType, FontFamily fontFamily, string chartSubTitle)
        {
            // define Chart's Fonts
            LabelFont = new Font(fontFamily, 8);

            // Initialize color palettes
            InitializeColorPalettes();

            // Clear out the titles and series
            chart1.Legends.Clear();
            // Legends are cleared here as well because a new "CostTypes" legend is added below on
            // every call.
            chart1.Titles.Clear();
            chart1.Series.Clear();

            // Set up new series
            chart1.Series.Add("Initialize");
            chart1.Series[0].ChartType = SeriesChartType.Pie;
            chart1.Palette = ChartColorPalette.None;
            // Slices take colors from this five-color palette in order.
            chart1.PaletteCustomColors = DashboardPalette_FiveColors;
            
            // Define a Border
            chart1.Series[0].ChartArea = "ChartArea1";
            chart1.Series[0].BorderColor = Color.DimGray;
            chart1.Series[0].BorderWidth = 1;

            // Bind data rows
            chart1.Series[0].Name = mDataTable.Columns[1].ColumnName;
            // Columns are swapped compared with the other charts: column 1 supplies the slice
            // names and column 0 the slice values.
            chart1.Series[0].XValueMember = mDataTable.Columns[1].ColumnName;
            chart1.Series[0].YValueMembers = mDataTable.Columns[0].ColumnName;
            // Each slice is labelled with its share of the total in whole percent, e.g. 25 out of
            // 200 shows "13%"; the legend lists each slice name through #VALX.
            chart1.Series[0].Label = "#PERCENT{P0}";
            chart1.Series[0].LegendText = "#VALX";
            chart1.Series[0].Font = LabelFont;
            chart1.Series[0]["PieLabelStyle"] = "Outside";
            chart1.Series[0]["PieLineColor"] = "Black";
            // A start angle of 270 degrees begins the first slice at the top instead of at the
            // right.
            chart1.Series[0]["PieStartAngle"] = "270";
            
            // Set up the Chart's subtitle
            chart1.Titles.Add(chartSubTitle);
            chart1.Titles[0].Alignment = ContentAlignment.MiddleLeft;
            chart1.Titles[0].Docking = Docking.Top;
            chart1.Titles[0].Font = new Font(LabelFont, FontStyle.Bold);
            // Title and legend are docked to the chart area but drawn outside it, so they do not
            // overlap the pie.
            chart1.Titles[0].IsDockedInsideChartArea = false;
            chart1.Titles[0].DockedToChartArea = chart1.ChartAreas[0].Name;

            // Set up legend
            chart1.Legends.Add("CostTypes"); 
            chart1.Legends[0].BorderDashStyle = ChartDashStyle.Solid;
            chart1.Legends[0].BorderColor = Color.Black;
            chart1.Legends[0].BorderWidth = 1;
            chart1.Legends[0].BackColor = Color.WhiteSmoke;
            chart1.Legends[0].LegendStyle = LegendStyle.Column;
            chart1.Legends[0].Alignment = StringAlignment.Center;
            chart1.Legends[0].Docking = Docking.Right;
            
            chart1.Legends[0].IsDockedInsideChartArea = false;
            chart1.Legends[0].DockedToChartArea = chart1.ChartAreas[0].Name;

            // Bind Data
            chart1.DataSource = mDataTable;
            // The valueType parameter is not applied to any label in this method.
            chart1.DataBind();
        }

        #endregion MAIN FUNCTIONS

        #region Public FUNCTIONS

        // --------------------------------------------------------------------------------------
        // Set the Chart's Type
        // --------------------------------------------------------------------------------------
        public static void SetChartType(Chart chart1, ChartType chartType)
        {
            // A fresh 3D style is assigned in every branch, replacing any earlier 3D settings on
            // the area.
            ChartArea3DStyle ca3DStyle = new ChartArea3DStyle();

            switch (chartType)
            {
                // Only series 0 is styled here; DisplayChart copies type, border and markers onto
                // the other series afterwards.
                case GraphFunctions.ChartType.Column:
                    chart1.Series[0].ChartType = SeriesChartType.Column;
                    ca3DStyle.Enable3D = false;
                    chart1.ChartAreas[0].Area3DStyle = ca3DStyle;
                    chart1.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    chart1.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                    chart1.PaletteCustomColors = StandardPalette;
                    chart1.Series[0].BorderWidth = 1;
                    break;

                case GraphFunctions.ChartType.Column3D:
                    chart1.Series[0].ChartType = SeriesChartType.Column;
                    ca3DStyle.Enable3D = true;
                    chart1.ChartAreas[0].Area3DStyle = ca3DStyle;
                    chart1.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    chart1.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                    chart1.PaletteCustomColors = PaletteFor3dColumn;
                    chart1.Series[0].BorderWidth = 1;
                    break;

                case GraphFunctions.ChartType.Line:
                    chart1.Series[0].ChartType = SeriesChartType.Line;
                    ca3DStyle.Enable3D = false;
                    chart1.ChartAreas[0].Area3DStyle = ca3DStyle;
                    chart1.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                    chart1.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
                    chart1.PaletteCustomColors = StandardPalette;
                    // Line widths and marker sizes scale with the screen DPI; at a factor of 1.5
                    // the border is 6 pixels and the marker 24.
                    chart1.Series[0].BorderWidth = (int)(4 * GlobalConstants.dpiFactor);
                    chart1.Series[0].MarkerSize = (int)(16 * GlobalConstants.dpiFactor);
                    break;

                case GraphFunctions.ChartType.Area:
                    chart1.Series[0].ChartType = SeriesChartType.Area;
                    ca3DStyle.Enable3D = false;
                    chart1.ChartAreas[0].Area3DStyle = ca3DStyle;
                    chart1.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                    chart1.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
                    chart1.PaletteCustomColors = StandardPalette;
                    chart1.Series[0].BorderWidth = (int)(4 * GlobalConstants.dpiFactor);
                    chart1.Series[0].MarkerSize = (int)(16 * GlobalConstants.dpiFactor);
                    break;
            }
        }

        // --------------------------------------------------------------------------------------
        // Set the Chart's Type
        // --------------------------------------------------------------------------------------
        public static void SetChartType_ForDashboard(Chart chart1, ChartType chartType, DashboardComparerType dashboardComparerType)
        {
            // Only Column is handled; any other chart type leaves the chart unchanged.
            switch (chartType)
            {
                case GraphFunctions.ChartType.Column:
                    chart1.Series[0].ChartType = SeriesChartType.Column;
                    // Unlike SetChartType, this edits the existing 3D style in place instead of
                    // assigning a new one.
                    chart1.ChartAreas[0].Area3DStyle.Enable3D = false;
                    chart1.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                    chart1.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
                    chart1.PaletteCustomColors = GetPrimaryPaletteForDashboard(dashboardComparerType);
                    break;
            }
        }

        // --------------------------------------------------------------------------------------
        // Set the Axis Label's style
        // --------------------------------------------------------------------------------------
        private static LabelStyle SetAxisLabelStyle(ValueType valueType)
        {
            // A new LabelStyle per call, using the LabelFont most recently set by a display
            // method.
            LabelStyle mLabelStyle = new LabelStyle();
            mLabelStyle.ForeColor = LabelStyleColor;
            mLabelStyle.Font = LabelFont;
            
            switch (valueType)
            {
                case GraphFunctions.ValueType.Generic:
                    // Two decimals with thousands separators, e.g. 1234.5 shows as "1,234.50";
                    // string.Format with no arguments returns the pattern unchanged.
                    mLabelStyle.Format = string.Format("###,###,###,##0.00");
                    break;

                case GraphFunctions.ValueType.Dollar:
                    mLabelStyle.Format = string.Format("$###,###,###,##0.00");
                    break;

                case GraphFunctions.ValueType.Percent:
                    // The % specifier multiplies by 100, so 0.25 shows as "25%".
                    mLabelStyle.Format = string.Format("###,###,###,##0%");
                    break;
            }

            return mLabelStyle;
        }

        // --------------------------------------------------------------------------------------
        // Set the Axis Label's style
        // --------------------------------------------------------------------------------------
        private static LabelStyle SetAxisLabelStyle_ForDashboard(ValueType valueType)
        {
            LabelStyle mLabelStyle = new LabelStyle();
            mLabelStyle.ForeColor = DashboardAxisLabelColor;
            mLabelStyle.Font = LabelFont;

            switch (valueType)
            {
                case GraphFunctions.ValueType.Generic:
                    // The comma before the closing brace divides by 1000, so 25400 shows as "25K"
                    // and Dollar shows "$25K".
                    mLabelStyle.Format = "{0:0,}K";
                    break;

                case GraphFunctions.ValueType.Dollar:
                    mLabelStyle.Format = "${0:0,}K";
                    break;

                case GraphFunctions.ValueType.Percent:
                    // A value of 0.42 shows as "42%".
                    mLabelStyle.Format = "{0:0%}";
                    break;
            }

            return mLabelStyle;
        }

        // --------------------------------------------------------------------------------------
        // Get Primary Palette For Dashboard
        // --------------------------------------------------------------------------------------
        private static Color[] GetPrimaryPaletteForDashboard(DashboardComparerType dashboardComparerType)
        {
            // Each primary palette is paired with the gradient palette of the same name in
            // GetSecondaryPaletteForDashboard; values outside the enum fall back to BlueGreen in
            // both.
            switch (dashboardComparerType)
            {
                case DashboardComparerType.Income_Expense:
                    return DashboardPalette_GreenRed;
                case DashboardComparerType.Budget_Income:
                    return DashboardPalette_BlueGreen;
                case DashboardComparerType.Budget_Expense:
                    return DashboardPalette_BlueRed;
                case DashboardComparerType.PriorYear_Income:
                    return DashboardPalette_GrayGreen;
                case DashboardComparerType.PriorYear_Expense:
                    return DashboardPalette_GrayRed;
                default:
                    return DashboardPalette_BlueGreen;
            }
        }

        // --------------------------------------------------------------------------------------
        // Get Secondary Palette For Dashboard
        // --------------------------------------------------------------------------------------
        private static Color[] GetSecondaryPaletteForDashboard(DashboardComparerType dashboardComparerType)
        {
            switch (dashboardComparerType)
            {
                case DashboardComparerType.Income_Expense:
                    return DashboardGradientPalette_GreenRed;
                case DashboardComparerType.Budget_Income:
                    return DashboardGradientPalette_BlueGreen;
                case DashboardComparerType.Budget_Expense:
                    return DashboardGradientPalette_BlueRed;
                case DashboardComparerType.PriorYear_Income:
                    return DashboardGradientPalette_GrayGreen;
                case DashboardComparerType.PriorYear_Expense:
                    return DashboardGradientPalette_GrayRed;
                default:
                    return DashboardGradientPalette_BlueGreen;
            }
        }

        // --------------------------------------------------------------------------------------
        // Set Legend For Dashboard Graphics
        // --------------------------------------------------------------------------------------
        private static void SetLegendForDashboardGraphic(Chart chart1)
        {
            // Styles only the first legend; the chart needs at least one legend defined.
            if (chart1.Legends[0] == null)
            {
                return;
            }

            chart1.Legends[0].BorderDashStyle = ChartDashStyle.Solid;
            chart1.Legends[0].BorderColor = Color.Black;
            chart1.Legends[0].BorderWidth = 1;
            chart1.Legends[0].LegendStyle = LegendStyle.Row;
            // Far alignment with top docking places the row of legend entries at the upper right,
            // outside the plot area.
            chart1.Legends[0].Alignment = StringAlignment.Far;
            chart1.Legends[0].Docking = Docking.Top;
            chart1.Legends[0].IsDockedInsideChartArea = false;
            chart1.Legends[0].DockedToChartArea = chart1.ChartAreas[0].Name;
        }
        #endregion Public FUNCTIONS

        #region Public Statistics FUNCTIONS

        /// <summary>
        /// Precondition: the chart is already bound and series 0 is a line; charts of other types,
        /// or with no series, are left untouched.
        /// </summary>
        public static void SetStatistics(Chart chart1, StatisticsType statisticsType)
        {
            // Only draw if this is a line chart
            if (chart1.Series.Count == 0 || chart1.Series[0].ChartType != SeriesChartType.Line)
            {
                return;
            }

            // Clear out any previous statistics
            ClearExistingStatistics(chart1);

            // Series.Count is read after the earlier statistics are removed, so only data series
            // count towards the dual-line case.
            bool isDualLine = chart1.Series.Count > 1;
            double average = 0;
            double average2 = 0;
            switch (statisticsType)
            {
                case GraphFunctions.StatisticsType.Mean:
                    ///// Mean /////

                    Series mean = new Series(SeriesNameForStatistics.Statistics_Mean.ToString());
                    // Each statistic is a flat or fitted line added as its own series; the loops
                    // take their length from series 0, so series 1 must have at least as many
                    // points.
                    Series mean2 = new Series(SeriesNameForStatistics.Statistics_Mean2.ToString());

                    if (isDualLine == true)
                    {
                        average2 = chart1.DataManipulator.Statistics.Mean(chart1.Series[1].Name);

                        for (int i = 0; i < chart1.Series[0].Points.Count; i++)
                        {
                            mean2.Points.Add(new DataPoint(chart1.Series[1].Points[i].XValue, average2));
                        }

                        SetSeriesPropertiesForStatistics(mean2);
                    }

                    // DataManipulator.Statistics.Mean works from the series name; every point of
                    // the new series repeats the same average at each data X value, which draws a
                    // horizontal line.
                    average = chart1.DataManipulator.Statistics.Mean(chart1.Series[0].Name);

                    for (int i = 0; i < chart1.Series[0].Points.Count; i++)
                    {
                        mean.Points.Add(new DataPoint(chart1.Series[0].Points[i].XValue, average));
                    }

                    SetSeriesPropertiesForStatistics(mean);
                    
                    // Draw lines for dual line chart
                    if (isDualLine == true)
                    {
                        // Inserting at index 0 places statistics ahead of the data series; after
                        // both inserts the order is mean, mean2, data0, data1, which the palette
                        // reset at the end relies on.
                        chart1.Series.Insert(0, mean2);
                    }

                    // Draw line
                    chart1.Series.Insert(0, mean);
                    break;
                case GraphFunctions.StatisticsType.StandardDeviation:
                    ///// Standard Deviation /////

                    Series standardDeviationTop = new Series(SeriesNameForStatistics.Statistics_StandardDeviationTop.ToString());
                    Series standardDeviationBottom = new Series(SeriesNameForStatistics.Statistics_StandardDeviationBottom.ToString());
                    Series standardDeviation2Top = new Series(SeriesNameForStatistics.Statistics_StandardDeviation2Top.ToString());
                    Series standardDeviation2Bottom = new Series(SeriesNameForStatistics.Statistics_StandardDeviation2Bottom.ToString());
                    // Stays 0 for a single series, where the second-line bands are built but never
                    // inserted.
                    double standardDeviation2 = 0;
                    
                    if (isDualLine == true)
                    {
                        // Calculate values
                        List<double> values2 = new List<double>();
                        foreach (DataPoint point2 in chart1.Series[1].Points)
                        {
                            values2.Add(point2.YValues[0]);
                        }
                        standardDeviation2 = CalculateStandardDeviation(values2);

                        average2 = chart1.DataManipulator.Statistics.Mean(chart1.Series[1].Name);
                        double standardDeviation2Positive = average2 + standardDeviation2;
                        double standardDeviation2Negative = average2 - standardDeviation2;

                        for (int i = 0; i < chart1.Series[0].Points.Count; i++)
                        {
                            standardDeviation2Top.Points.Add(new DataPoint(chart1.Series[1].Points[i].XValue, standardDeviation2Positive));
                        }
                        SetSeriesPropertiesForStatistics(standardDeviation2Top);

                        for (int i = 0; i < chart1.Series[0].Points.Count; i++)
                        {
                            standardDeviation2Bottom.Points.Add(new DataPoint(chart1.Series[1].Points[i].XValue, standardDeviation2Negative));
                        }
                        SetSeriesPropertiesForStatistics(standardDeviation2Bottom);
                    }

                    // Calculate values
                    List<double> values = new List<double>();
                    foreach (DataPoint point in chart1.Series[0].Points)
                    {
                        values.Add(point.YValues[0]);
                    }

                    // Population standard deviation: the sum of squared deviations is divided by
                    // the count, not count minus one. For values 2, 4, 4, 4, 5, 5, 7, 9 the mean
                    // is 5, the squared deviations sum to 32, 32/8 is 4 and the result is 2, so
                    // the bands below sit at 3 and 7. An empty list makes Average throw.
                    double standardDeviation = CalculateStandardDeviation(values);
                    average = chart1.DataManipulator.Statistics.Mean(chart1.Series[0].Name);
                    double standardDeviationPositive = average + standardDeviation;
                    double standardDeviationNegative = average - standardDeviation;

                    for (int i = 0; i < chart1.Series[0].Points.Count; i++)
                    {
                        standardDeviationTop.Points.Add(new DataPoint(chart1.Series[0].Points[i].XValue, standardDeviationPositive));
                    }
                    SetSeriesPropertiesForStatistics(standardDeviationTop);
                    
                    for (int i = 0; i < chart1.Series[0].Points.Count; i++)
                    {
                        standardDeviationBottom.Points.Add(new DataPoint(chart1.Series[0].Points[i].XValue, standardDeviationNegative));
                    }
                    SetSeriesPropertiesForStatistics(standardDeviationBottom);

                    // Draw lines for dual line chart
                    if (isDualLine == true)
                    {
                        // The four inserts leave the order bottom, bottom2, top, top2, data0,
                        // data1, alternating first-line and second-line items the same way as the
                        // mean case.
                        chart1.Series.Insert(0, standardDeviation2Top);
                    }

                    // Draw lines
                    chart1.Series.Insert(0, standardDeviationTop);

                    if (isDualLine == true)
                    {
                        chart1.Series.Insert(0, standardDeviation2Bottom);
                    }

                    chart1.Series.Insert(0, standardDeviationBottom);
                    break;

                case GraphFunctions.StatisticsType.BestFit:
                    ///// Best Fit /////

                    Series bestFit = new Series(SeriesNameForStatistics.Statistics_BestFit.ToString());
                    Series bestFit2 = new Series(SeriesNameForStatistics.Statistics_BestFit2.ToString());
                    
                    if (isDualLine == true)
                    {
                        // The fit is computed over point positions 1..n, but the result is plotted
                        // at each original X value, matching the indexed X axis.
                        List<DataPoint> bestFit2DataPoints = GenerateLinearBestFit(chart1.Series[1].Points.ToList());
                        
                        for (int i = 0; i < chart1.Series[0].Points.Count; i++)
                        {
                            bestFit2.Points.Add(new DataPoint(chart1.Series[1].Points[i].XValue, bestFit2DataPoints[i].YValues[0]));
                        }
                        SetSeriesPropertiesForStatistics(bestFit2);
                    }

                    List<DataPoint> bestFitDataPoints = GenerateLinearBestFit(chart1.Series[0].Points.ToList());
                    
                    for (int i = 0; i < chart1.Series[0].Points.Count; i++)
                    {
                        bestFit.Points.Add(new DataPoint(chart1.Series[0].Points[i].XValue, bestFitDataPoints[i].YValues[0]));
                    }
                    SetSeriesPropertiesForStatistics(bestFit);
                    
                    // Draw lines for dual line chart
                    if (isDualLine == true)
                    {
                        chart1.Series.Insert(0, bestFit2);
                    }
                    
                    // Draw line
                    chart1.Series.Insert(0, bestFit);
                    break;
            }

            // Restore Palette for custom series
            if (isDualLine == true)
            {
                // Custom colors are assigned by series position, so with two colors the
                // interleaved order gives every first-line statistic the same color as data0 and
                // every second-line statistic the same color as data1.
                chart1.PaletteCustomColors = StandardPalette;
                for (int i = 0; i < chart1.Series.Count; i++)
                {
                    chart1.Series[1].BackSecondaryColor = StandardGradientPalette[1]; // Darker color
                }
            }
            else
            {
                // With a one-color palette every series, statistics included, gets the first
                // series' green.
                chart1.PaletteCustomColors = StandardPaletteForSingleSeriesWithStatistics;
                chart1.Series[0].BackSecondaryColor = StandardGradientPalette[0];
            }
        }

        /// <summary>
        /// Ordinary least squares over the Y values, with X replaced by positions 1..n so gaps or
        /// repeats in the real X values do not bend the line.
        /// </summary>
        private static List<DataPoint> GenerateLinearBestFit(List<DataPoint> points)
        {
            int numPoints = points.Count;

            List<DataPoint> points1 = new List<DataPoint>();
            for (int i = 0; i < numPoints; i++)
            {
                // Parsing the string form of i + 1 yields the number i + 1 itself.
                points1.Add(new DataPoint(double.Parse((i + 1).ToString()), points[i].YValues[0]));
            }

            double xAvg = points1.Average(point => point.XValue);
            double yAvg = points1.Average(point => point.YValues[0]);
            double v1 = points1.Sum(point => point.XValue * point.XValue);
            double v2 = points1.Sum(point => point.XValue * point.YValues[0]);
            // Slope m = (mean(xy) - mean(x)*mean(y)) / (mean(x^2) - mean(x)^2). For Y values 3, 5,
            // 7: xAvg 2, yAvg 5, v1 14, v2 34, so m = (34/3 - 10) / (14/3 - 4) = 2. A single point
            // gives 0/0, so the fitted values are NaN.
            double m = (v2 / numPoints - xAvg * yAvg) / (v1 / numPoints - xAvg * xAvg);
            // b holds the negated intercept, which is why the projection below subtracts it; in
            // the example b = 2*2 - 5 = -1, giving y = 2x + 1, i.e. 3, 5, 7.
            double b = m * xAvg - yAvg;

            double m1 = m;
            double b1 = b;

            // Returns one fitted point per input point, in the same order, so callers can index it
            // alongside the source series.
            return points1.Select(point => new DataPoint()
            {
                XValue = point.XValue, 
                YValues = new double[] { m1 * point.XValue - b1}
            }).ToList();
        }

        // https://stackoverflow.com/questions/5514081/calculating-standard-deviation-in-c-sharp
        private static double CalculateStandardDeviation(List<double> values)
        {
            //Compute the Average      
            double avg = values.Average();
            //Perform the Sum of (value-avg)_2_2      
            double sum = values.Sum(val => (val - avg) * (val - avg));
            //Put it all together      
            return Math.Sqrt(sum / values.Count);
        }

        private static void SetSeriesPropertiesForStatistics(Series series)
        {
            // Thin dash-dot-dot lines, hidden from the legend, keep statistics visually apart from
            // the data lines they describe.
            series.ChartType = SeriesChartType.Line;
            series.BorderDashStyle = ChartDashStyle.DashDotDot;
            series.BorderWidth = 1;
            series.IsVisibleInLegend = false;
        }

        public static bool IsSeriesForStatistics(Series series)
        {
            // Works by name only: a data series whose column name begins with "Statistics_" is
            // treated as a statistic and removed by ClearExistingStatistics.
            return (series.Name.StartsWith("Statistics_"));
        }

        public static void ClearExistingStatistics(Chart chart1)
        {
            // Matches are collected first and removed afterwards, because removing from
            // chart1.Series while enumerating it would break the foreach.
            List<Series> seriesToBeRemoved = new List<Series>();
            foreach (Series series in chart1.Series)
            {
                if (IsSeriesForStatistics(series) == true)
                {
                    seriesToBeRemoved.Add(series);
                }
            }
            foreach (Series series in seriesToBeRemoved)
            {
                chart1.Series.Remove(series);
            }
            seriesToBeRemoved.Clear();
        }

        #endregion Public Statistics FUNCTIONS

        #region PRIVATE FUNCTIONS
        // --------------------------------------------------------------------------------------
        // Initialize Color Palettes
        // --------------------------------------------------------------------------------------
        private static void InitializeColorPalettes()
        {
            // Only initialize if the palettes aren't setup yet
            if (StandardPalette == null || StandardGradientPalette == null || PaletteFor3dColumn == null ||
                StandardPaletteForSingleSeriesWithStatistics == null || StandardGradientPaletteForSingleSeriesWithStatistics == null ||
                DashboardPalette_BlueGreen == null || DashboardGradientPalette_BlueGreen == null || 
                DashboardPalette_GreenRed == null || DashboardGradientPalette_GreenRed == null ||
                DashboardPalette_BlueRed == null || DashboardGradientPalette_BlueRed == null ||
                DashboardPalette_GrayGreen == null || DashboardGradientPalette_GrayGreen == null ||
                DashboardPalette_GrayRed == null || DashboardGradientPalette_GrayRed == null ||
                DashboardPalette_FiveColors == null)
            {
                // Darker colors
                Color colorGreen = Color.FromArgb(200, Color.ForestGreen.R, Color.ForestGreen.G, Color.ForestGreen.B);
                // Built once: if any array is still null, every palette is rebuilt; later calls
                // reuse the same arrays.
                Color colorBlue = Color.FromArgb(200, Color.Blue.R, Color.Blue.G, Color.Blue.B);
                StandardPalette = new Color[]{colorGreen, colorBlue};

                // Lighter colors
                Color colorGreenGradient = Color.FromArgb(200, Color.LimeGreen.R, Color.LimeGreen.G, Color.LimeGreen.B);
                Color colorBlueGradient = Color.FromArgb(200, Color.RoyalBlue.R,  Color.RoyalBlue.G, Color.RoyalBlue.B);
                StandardGradientPalette = new Color[]{colorGreenGradient, colorBlueGradient};
            
                // Colors 3D - Darker colors
                Color green3d = Color.FromArgb(255, Color.ForestGreen.R, Color.ForestGreen.G + 24, Color.ForestGreen.B);
                Color blue3d = Color.FromArgb(255, Color.DodgerBlue.R, Color.DodgerBlue.G - 24, Color.DodgerBlue.B);
                PaletteFor3dColumn = new Color[]{green3d, blue3d};

                // Darker colors
                StandardPaletteForSingleSeriesWithStatistics = new Color[]{colorGreen};

                // Lighter colors
                StandardGradientPaletteForSingleSeriesWithStatistics = new Color[]{colorGreenGradient};

                //// Dashboard - Comparisons ////

                // Opacity of Colors - 78%, Alpha = 200

                // Dark Colors
                Color blueColorDark = Color.FromArgb(200, Color.DodgerBlue.R, Color.DodgerBlue.G, Color.DodgerBlue.B);
                Color blueColorLight = Color.FromArgb(200, Color.DeepSkyBlue.R, Color.DeepSkyBlue.G, Color.DeepSkyBlue.B);
                Color redColorDark = Color.FromArgb(200, Color.Crimson.R, Color.Crimson.G, Color.Crimson.B);
                Color redColorLight = Color.FromArgb(200, Color.Tomato.R, Color.Tomato.G, Color.Tomato.B);

                // Gray Colors
                Color grayColorDark = Color.FromArgb(200, Color.DarkGray.R, Color.DarkGray.G, Color.DarkGray.B);
                Color grayColorLight = Color.FromArgb(200, Color.Silver.R, Color.Silver.G, Color.Silver.B);
                
                // Blue Green
                DashboardPalette_BlueGreen = new Color[]{ blueColorDark , colorGreen };
                DashboardGradientPalette_BlueGreen = new Color[] { blueColorLight, colorGreenGradient };
                
                // Green Red
                DashboardPalette_GreenRed = new Color[]{ colorGreen , redColorDark };
                DashboardGradientPalette_GreenRed = new Color[] { colorGreenGradient, redColorLight };

                // Blue Red
                DashboardPalette_BlueRed = new Color[]{ blueColorDark , redColorDark };
                DashboardGradientPalette_BlueRed = new Color[] { blueColorLight, redColorLight };

                // Gray Green
                DashboardPalette_GrayGreen = new Color[]{ grayColorDark , colorGreen };
                DashboardGradientPalette_GrayGreen = new Color[] { grayColorLight, colorGreenGradient };
                
                // Gray Red
                DashboardPalette_GrayRed = new Color[]{ grayColorDark , redColorDark };
                DashboardGradientPalette_GrayRed = new Color[] { grayColorLight, redColorLight };

                // Palette: 5 Colors
                Color colorValidGreen = Color.FromArgb(0, 150, 0);
                // Unlike the colors above, these are fully opaque and are used only for pie
                // slices.
                DashboardPalette_FiveColors = new Color[] {colorValidGreen, Color.DodgerBlue, Color.Gold, Color.Red, Color.DarkOrange };
            }
        }

        #endregion PRIVATE FUNCTIONS
    }
}
