using System;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    public partial class DeptBudgetActualIncome : ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanel, ZalriRix.MasterBuilder.UIManagement.IDashboard
    {
        #region " Windows Form Designer generated code "

        public DeptBudgetActualIncome()
            : base()
        {
            InitializeComponent();
        }

        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern int GetActiveWindow();

        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }

        //Component overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Component Designer
        private System.ComponentModel.IContainer components;
        private DoubleBufferPanel DeptBudgetActualIncomeGraphPanel;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;

        //NOTE: The following procedure is required by the Component Designer
        //It can be modified using the Component Designer.  Do not modify it
        //using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea ChartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend Legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series Series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.DeptBudgetActualIncomeGraphPanel = new DoubleBufferPanel(components);
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.DeptBudgetActualIncomeGraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // DeptBudgetActualIncomeGraphPanel
            // 
            this.DeptBudgetActualIncomeGraphPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DeptBudgetActualIncomeGraphPanel.BackColor = System.Drawing.Color.White;
            this.DeptBudgetActualIncomeGraphPanel.Controls.Add(this.chart1);
            this.DeptBudgetActualIncomeGraphPanel.Location = new System.Drawing.Point(3, 27);
            this.DeptBudgetActualIncomeGraphPanel.Name = "DeptBudgetActualIncomeGraphPanel";
            this.DeptBudgetActualIncomeGraphPanel.Size = new System.Drawing.Size(427, 161);
            this.DeptBudgetActualIncomeGraphPanel.TabIndex = 165;
            // 
            // chart1
            // 
            ChartArea1.BorderWidth = 5;
            ChartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(ChartArea1);
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            Legend1.Name = "Legend1";
            this.chart1.Legends.Add(Legend1);
            this.chart1.Location = new System.Drawing.Point(0, 0);
            this.chart1.Name = "chart1";
            this.chart1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            Series1.ChartArea = "ChartArea1";
            Series1.Legend = "Legend1";
            Series1.Name = "Series1";
            this.chart1.Series.Add(Series1);
            this.chart1.Size = new System.Drawing.Size(427, 161);
            this.chart1.TabIndex = 3;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseClick);
            // 
            // DeptBudgetActualIncome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DeptBudgetActualIncomeGraphPanel);
            this.Name = "DeptBudgetActualIncome";
            this.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.DeptBudgetActualIncomeGraph;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Dept. Budget vs. Actual Income";
            this.PanelEditClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelEditClickEventHandler(this.DeptBudgetActualIncome_PanelEditClicked);
            this.PanelHelpClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelHelpClickEventHandler(this.DeptBudgetActualIncome_PanelHelpClicked);
            this.TitleMouseDown += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelTitleMouseDownEventHandler(this.DeptBudgetActualIncome_TitleMouseDown);
            this.Controls.SetChildIndex(this.DeptBudgetActualIncomeGraphPanel, 0);
            this.DeptBudgetActualIncomeGraphPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
