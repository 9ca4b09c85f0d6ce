namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    partial class JobCostsByCostType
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.jobCostsByCostTypePanel = new DoubleBufferPanel(this.components);
            this.lblAnalyzingData = new System.Windows.Forms.Label();
            this.pbarJobCosts = new System.Windows.Forms.ProgressBar();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.jobCostsByCostTypePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // jobCostsByCostTypePanel
            // 
            this.jobCostsByCostTypePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.jobCostsByCostTypePanel.BackColor = System.Drawing.Color.White;
            this.jobCostsByCostTypePanel.Controls.Add(this.lblAnalyzingData);
            this.jobCostsByCostTypePanel.Controls.Add(this.pbarJobCosts);
            this.jobCostsByCostTypePanel.Controls.Add(this.chart1);
            this.jobCostsByCostTypePanel.Location = new System.Drawing.Point(3, 30);
            this.jobCostsByCostTypePanel.Name = "jobCostsByCostTypePanel";
            this.jobCostsByCostTypePanel.Size = new System.Drawing.Size(278, 155);
            this.jobCostsByCostTypePanel.TabIndex = 162;
            // 
            // lblAnalyzingData
            // 
            this.lblAnalyzingData.BackColor = System.Drawing.Color.White;
            this.lblAnalyzingData.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblAnalyzingData.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnalyzingData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAnalyzingData.Location = new System.Drawing.Point(16, 55);
            this.lblAnalyzingData.Name = "lblAnalyzingData";
            this.lblAnalyzingData.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblAnalyzingData.Size = new System.Drawing.Size(171, 17);
            this.lblAnalyzingData.TabIndex = 182;
            this.lblAnalyzingData.Tag = "ND";
            this.lblAnalyzingData.Text = "Analyzing job data... ";
            this.lblAnalyzingData.Visible = false;
            // 
            // pbarJobCosts
            // 
            this.pbarJobCosts.Location = new System.Drawing.Point(16, 75);
            this.pbarJobCosts.Name = "pbarJobCosts";
            this.pbarJobCosts.Size = new System.Drawing.Size(247, 15);
            this.pbarJobCosts.TabIndex = 181;
            this.pbarJobCosts.Visible = false;
            // 
            // chart1
            // 
            chartArea4.BorderWidth = 5;
            chartArea4.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea4);
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            legend3.Name = "Legend1";
            this.chart1.Legends.Add(legend3);
            this.chart1.Location = new System.Drawing.Point(0, 0);
            this.chart1.Margin = new System.Windows.Forms.Padding(0);
            this.chart1.Name = "chart1";
            this.chart1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            series3.ChartArea = "ChartArea1";
            series3.Legend = "Legend1";
            series3.Name = "Series1";
            this.chart1.Series.Add(series3);
            this.chart1.Size = new System.Drawing.Size(278, 155);
            this.chart1.TabIndex = 183;
            this.chart1.Text = "chart1";
            this.chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.chart1_GetToolTipText);
            this.chart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseClick);
            // 
            // JobCostsByCostType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.jobCostsByCostTypePanel);
            this.Name = "JobCostsByCostType";
            this.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.JobCostsByCostType;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(284, 186);
            this.TitleText = "Job Costs by Cost Type";
            this.PanelEditClicked += new DashboardPanelEditClickEventHandler(this.JobCostsByCostType_PanelEditClicked);
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.JobCostsByCostType_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.JobCostsByCostType_TitleMouseDown);
            this.Controls.SetChildIndex(this.jobCostsByCostTypePanel, 0);
            this.jobCostsByCostTypePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
