using ZalriRix.MasterBuilder.UIManagement;
namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    partial class DeptIncomeExpenseGraph : ZalriRix.MasterBuilder.UIManagement.IDashboard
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

            this.DeptIncomeExpenseGraphPanel = new DoubleBufferPanel(this.components);
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.DeptIncomeExpenseGraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // DeptIncomeExpenseGraphPanel 
            // 
            this.DeptIncomeExpenseGraphPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.DeptIncomeExpenseGraphPanel.BackColor = System.Drawing.Color.White;
            this.DeptIncomeExpenseGraphPanel.Controls.Add(this.chart1);
            this.DeptIncomeExpenseGraphPanel.Location = new System.Drawing.Point(3, 27);
            this.DeptIncomeExpenseGraphPanel.Name = "DeptIncomeExpenseGraphPanel";
            this.DeptIncomeExpenseGraphPanel.Size = new System.Drawing.Size(427, 161);
            this.DeptIncomeExpenseGraphPanel.TabIndex = 163;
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
            this.chart1.TabIndex = 3;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseClick);
            // 
            //DeptIncomeExpenseGraph.cs
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DeptIncomeExpenseGraphPanel);
            this.Name = "DeptIncomeExpenseGraph";
            this.PanelType = eDashboardPanelType.DeptIncomeExpenseGraph;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Department Income and Expenses";
            this.PanelEditClicked += new DashboardPanelEditClickEventHandler(this.DeptIncomeExpenseGraph_PanelEditClicked);
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.DeptIncomeExpenseGraph_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.DepartmentIncomeExpenseGraph_TitleMouseDown);
            this.Controls.SetChildIndex(this.DeptIncomeExpenseGraphPanel, 0);
            this.DeptIncomeExpenseGraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private DoubleBufferPanel DeptIncomeExpenseGraphPanel;   
    }
}
