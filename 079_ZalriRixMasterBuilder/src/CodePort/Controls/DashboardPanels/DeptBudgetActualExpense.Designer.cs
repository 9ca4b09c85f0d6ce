namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    partial class DeptBudgetActualExpense
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.DeptBudgetActualExpenseGraphPanel = new DoubleBufferPanel(this.components);
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.DeptBudgetActualExpenseGraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // DeptBudgetActualExpenseGraphPanel
            // 
            this.DeptBudgetActualExpenseGraphPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.DeptBudgetActualExpenseGraphPanel.BackColor = System.Drawing.Color.White;
            this.DeptBudgetActualExpenseGraphPanel.Controls.Add(this.chart1);
            this.DeptBudgetActualExpenseGraphPanel.Location = new System.Drawing.Point(3, 27);
            this.DeptBudgetActualExpenseGraphPanel.Name = "DeptBudgetActualExpenseGraphPanel";
            this.DeptBudgetActualExpenseGraphPanel.Size = new System.Drawing.Size(427, 161);
            this.DeptBudgetActualExpenseGraphPanel.TabIndex = 164;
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
            this.chart1.Size = new System.Drawing.Size(427, 161);
            this.chart1.TabIndex = 2;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseClick);
            // 
            // DeptBudgetActualExpense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DeptBudgetActualExpenseGraphPanel);
            this.Name = "DeptBudgetActualExpense";
            this.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.DeptBudgetActualExpenseGraph;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Dept. Budget vs. Actual Expense";
            this.PanelEditClicked += new DashboardPanelEditClickEventHandler(this.DeptBudgetActualExpense_PanelEditClicked);
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.DeptBudgetActualExpense_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.DeptBudgetActualExpense_TitleMouseDown);
            this.Controls.SetChildIndex(this.DeptBudgetActualExpenseGraphPanel, 0);
            this.DeptBudgetActualExpenseGraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private DoubleBufferPanel DeptBudgetActualExpenseGraphPanel;


    }
}
