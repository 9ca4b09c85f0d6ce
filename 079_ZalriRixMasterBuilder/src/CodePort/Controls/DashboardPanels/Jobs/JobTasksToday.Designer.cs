namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
    public partial class JobTasksToday
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.JobTasksTodayPanel = new DoubleBufferPanel(this.components);
            this.lblDayHead = new System.Windows.Forms.Label();
            this.lblPhaseHead = new System.Windows.Forms.Label();
            this._lblDay_6 = new DashboardLabel(this.components);
            this._lblPhase_6 = new DashboardLabel(this.components);
            this._lblTaskName_6 = new DashboardLabel(this.components);
            this._lblTaskName_5 = new DashboardLabel(this.components);
            this._lblTaskName_4 = new DashboardLabel(this.components);
            this._lblTaskName_3 = new DashboardLabel(this.components);
            this._lblTaskName_2 = new DashboardLabel(this.components);
            this._lblTaskName_1 = new DashboardLabel(this.components);
            this._lblDay_5 = new DashboardLabel(this.components);
            this._lblPhase_5 = new DashboardLabel(this.components);
            this._lblDay_4 = new DashboardLabel(this.components);
            this._lblPhase_4 = new DashboardLabel(this.components);
            this._lblDay_3 = new DashboardLabel(this.components);
            this._lblPhase_3 = new DashboardLabel(this.components);
            this._lblDay_2 = new DashboardLabel(this.components);
            this._lblPhase_2 = new DashboardLabel(this.components);
            this._lblDay_1 = new DashboardLabel(this.components);
            this._lblPhase_1 = new DashboardLabel(this.components);
            this.lblNoJobsFound = new System.Windows.Forms.Label();
            this.JobTasksTodayPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // JobTasksTodayPanel
            // 
            this.JobTasksTodayPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.JobTasksTodayPanel.Controls.Add(this.lblDayHead);
            this.JobTasksTodayPanel.Controls.Add(this.lblPhaseHead);
            this.JobTasksTodayPanel.Controls.Add(this._lblDay_6);
            this.JobTasksTodayPanel.Controls.Add(this._lblPhase_6);
            this.JobTasksTodayPanel.Controls.Add(this._lblTaskName_6);
            this.JobTasksTodayPanel.Controls.Add(this._lblTaskName_5);
            this.JobTasksTodayPanel.Controls.Add(this._lblTaskName_4);
            this.JobTasksTodayPanel.Controls.Add(this._lblTaskName_3);
            this.JobTasksTodayPanel.Controls.Add(this._lblTaskName_2);
            this.JobTasksTodayPanel.Controls.Add(this._lblTaskName_1);
            this.JobTasksTodayPanel.Controls.Add(this._lblDay_5);
            this.JobTasksTodayPanel.Controls.Add(this._lblPhase_5);
            this.JobTasksTodayPanel.Controls.Add(this._lblDay_4);
            this.JobTasksTodayPanel.Controls.Add(this._lblPhase_4);
            this.JobTasksTodayPanel.Controls.Add(this._lblDay_3);
            this.JobTasksTodayPanel.Controls.Add(this._lblPhase_3);
            this.JobTasksTodayPanel.Controls.Add(this._lblDay_2);
            this.JobTasksTodayPanel.Controls.Add(this._lblPhase_2);
            this.JobTasksTodayPanel.Controls.Add(this._lblDay_1);
            this.JobTasksTodayPanel.Controls.Add(this._lblPhase_1);
            this.JobTasksTodayPanel.Controls.Add(this.lblNoJobsFound);
            this.JobTasksTodayPanel.Location = new System.Drawing.Point(3, 26);
            this.JobTasksTodayPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.JobTasksTodayPanel.Name = "JobTasksTodayPanel";
            this.JobTasksTodayPanel.Size = new System.Drawing.Size(427, 162);
            this.JobTasksTodayPanel.TabIndex = 5;
            this.JobTasksTodayPanel.Click += new System.EventHandler(this.JobTasksTodayPanel_Click);
            this.JobTasksTodayPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.JobTasksTodayPanel_Paint);
            this.JobTasksTodayPanel.Leave += new System.EventHandler(this.JobTasksTodayPanel_Leave);
            this.JobTasksTodayPanel.MouseLeave += new System.EventHandler(this.JobTasksTodayPanel_MouseLeave);
            this.JobTasksTodayPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.JobTasksTodayPanel_MouseMove);
            // 
            // lblDayHead
            // 
            this.lblDayHead.BackColor = System.Drawing.Color.White;
            this.lblDayHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDayHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDayHead.ForeColor = System.Drawing.Color.Black;
            this.lblDayHead.Location = new System.Drawing.Point(337, 22);
            this.lblDayHead.Name = "lblDayHead";
            this.lblDayHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDayHead.Size = new System.Drawing.Size(87, 13);
            this.lblDayHead.TabIndex = 187;
            this.lblDayHead.Text = "Day";
            this.lblDayHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblDayHead.Visible = false;
            // 
            // lblPhaseHead
            // 
            this.lblPhaseHead.BackColor = System.Drawing.Color.White;
            this.lblPhaseHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPhaseHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhaseHead.ForeColor = System.Drawing.Color.Black;
            this.lblPhaseHead.Location = new System.Drawing.Point(232, 22);
            this.lblPhaseHead.Name = "lblPhaseHead";
            this.lblPhaseHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPhaseHead.Size = new System.Drawing.Size(87, 13);
            this.lblPhaseHead.TabIndex = 186;
            this.lblPhaseHead.Text = "Phase";
            this.lblPhaseHead.Visible = false;
            // 
            // _lblDay_6
            // 
            this._lblDay_6.BackColor = System.Drawing.Color.White;
            this._lblDay_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDay_6.Enabled = false;
            this._lblDay_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDay_6.ForeColor = System.Drawing.Color.Black;
            this._lblDay_6.Location = new System.Drawing.Point(327, 140);
            this._lblDay_6.Name = "_lblDay_6";
            this._lblDay_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDay_6.Size = new System.Drawing.Size(95, 13);
            this._lblDay_6.TabIndex = 185;
            this._lblDay_6.Text = "Day6";
            this._lblDay_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblPhase_6
            // 
            this._lblPhase_6.BackColor = System.Drawing.Color.White;
            this._lblPhase_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblPhase_6.Enabled = false;
            this._lblPhase_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPhase_6.ForeColor = System.Drawing.Color.Black;
            this._lblPhase_6.Location = new System.Drawing.Point(232, 140);
            this._lblPhase_6.Name = "_lblPhase_6";
            this._lblPhase_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPhase_6.Size = new System.Drawing.Size(90, 13);
            this._lblPhase_6.TabIndex = 184;
            this._lblPhase_6.Text = "Phase6";
            // 
            // _lblTaskName_6
            // 
            this._lblTaskName_6.BackColor = System.Drawing.Color.White;
            this._lblTaskName_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblTaskName_6.Enabled = false;
            this._lblTaskName_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTaskName_6.ForeColor = System.Drawing.Color.Black;
            this._lblTaskName_6.Location = new System.Drawing.Point(7, 140);
            this._lblTaskName_6.Name = "_lblTaskName_6";
            this._lblTaskName_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblTaskName_6.Size = new System.Drawing.Size(200, 13);
            this._lblTaskName_6.TabIndex = 183;
            this._lblTaskName_6.Text = "Task6";
            this._lblTaskName_6.UseMnemonic = false;
            // 
            // _lblTaskName_5
            // 
            this._lblTaskName_5.BackColor = System.Drawing.Color.White;
            this._lblTaskName_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblTaskName_5.Enabled = false;
            this._lblTaskName_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTaskName_5.ForeColor = System.Drawing.Color.Black;
            this._lblTaskName_5.Location = new System.Drawing.Point(7, 120);
            this._lblTaskName_5.Name = "_lblTaskName_5";
            this._lblTaskName_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblTaskName_5.Size = new System.Drawing.Size(200, 13);
            this._lblTaskName_5.TabIndex = 166;
            this._lblTaskName_5.Text = "Task5";
            this._lblTaskName_5.UseMnemonic = false;
            // 
            // _lblTaskName_4
            // 
            this._lblTaskName_4.BackColor = System.Drawing.Color.White;
            this._lblTaskName_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblTaskName_4.Enabled = false;
            this._lblTaskName_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTaskName_4.ForeColor = System.Drawing.Color.Black;
            this._lblTaskName_4.Location = new System.Drawing.Point(7, 100);
            this._lblTaskName_4.Name = "_lblTaskName_4";
            this._lblTaskName_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblTaskName_4.Size = new System.Drawing.Size(200, 13);
            this._lblTaskName_4.TabIndex = 167;
            this._lblTaskName_4.Text = "Task4";
            this._lblTaskName_4.UseMnemonic = false;
            // 
            // _lblTaskName_3
            // 
            this._lblTaskName_3.BackColor = System.Drawing.Color.White;
            this._lblTaskName_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblTaskName_3.Enabled = false;
            this._lblTaskName_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTaskName_3.ForeColor = System.Drawing.Color.Black;
            this._lblTaskName_3.Location = new System.Drawing.Point(7, 80);
            this._lblTaskName_3.Name = "_lblTaskName_3";
            this._lblTaskName_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblTaskName_3.Size = new System.Drawing.Size(200, 13);
            this._lblTaskName_3.TabIndex = 168;
            this._lblTaskName_3.Text = "Task3";
            this._lblTaskName_3.UseMnemonic = false;
            // 
            // _lblTaskName_2
            // 
            this._lblTaskName_2.BackColor = System.Drawing.Color.White;
            this._lblTaskName_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblTaskName_2.Enabled = false;
            this._lblTaskName_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTaskName_2.ForeColor = System.Drawing.Color.Black;
            this._lblTaskName_2.Location = new System.Drawing.Point(7, 60);
            this._lblTaskName_2.Name = "_lblTaskName_2";
            this._lblTaskName_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblTaskName_2.Size = new System.Drawing.Size(200, 13);
            this._lblTaskName_2.TabIndex = 169;
            this._lblTaskName_2.Text = "Task2";
            this._lblTaskName_2.UseMnemonic = false;
            // 
            // _lblTaskName_1
            // 
            this._lblTaskName_1.BackColor = System.Drawing.Color.White;
            this._lblTaskName_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblTaskName_1.Enabled = false;
            this._lblTaskName_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTaskName_1.ForeColor = System.Drawing.Color.Black;
            this._lblTaskName_1.Location = new System.Drawing.Point(7, 40);
            this._lblTaskName_1.Name = "_lblTaskName_1";
            this._lblTaskName_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblTaskName_1.Size = new System.Drawing.Size(200, 13);
            this._lblTaskName_1.TabIndex = 170;
            this._lblTaskName_1.Text = "Task1";
            this._lblTaskName_1.UseMnemonic = false;
            // 
            // _lblDay_5
            // 
            this._lblDay_5.BackColor = System.Drawing.Color.White;
            this._lblDay_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDay_5.Enabled = false;
            this._lblDay_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDay_5.ForeColor = System.Drawing.Color.Black;
            this._lblDay_5.Location = new System.Drawing.Point(327, 120);
            this._lblDay_5.Name = "_lblDay_5";
            this._lblDay_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDay_5.Size = new System.Drawing.Size(95, 13);
            this._lblDay_5.TabIndex = 175;
            this._lblDay_5.Text = "Day5";
            this._lblDay_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblPhase_5
            // 
            this._lblPhase_5.BackColor = System.Drawing.Color.White;
            this._lblPhase_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblPhase_5.Enabled = false;
            this._lblPhase_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPhase_5.ForeColor = System.Drawing.Color.Black;
            this._lblPhase_5.Location = new System.Drawing.Point(232, 120);
            this._lblPhase_5.Name = "_lblPhase_5";
            this._lblPhase_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPhase_5.Size = new System.Drawing.Size(90, 13);
            this._lblPhase_5.TabIndex = 161;
            this._lblPhase_5.Text = "Phase5";
            // 
            // _lblDay_4
            // 
            this._lblDay_4.BackColor = System.Drawing.Color.White;
            this._lblDay_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDay_4.Enabled = false;
            this._lblDay_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDay_4.ForeColor = System.Drawing.Color.Black;
            this._lblDay_4.Location = new System.Drawing.Point(327, 100);
            this._lblDay_4.Name = "_lblDay_4";
            this._lblDay_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDay_4.Size = new System.Drawing.Size(95, 13);
            this._lblDay_4.TabIndex = 174;
            this._lblDay_4.Text = "Day4";
            this._lblDay_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblPhase_4
            // 
            this._lblPhase_4.BackColor = System.Drawing.Color.White;
            this._lblPhase_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblPhase_4.Enabled = false;
            this._lblPhase_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPhase_4.ForeColor = System.Drawing.Color.Black;
            this._lblPhase_4.Location = new System.Drawing.Point(232, 100);
            this._lblPhase_4.Name = "_lblPhase_4";
            this._lblPhase_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPhase_4.Size = new System.Drawing.Size(90, 13);
            this._lblPhase_4.TabIndex = 162;
            this._lblPhase_4.Text = "Phase4";
            // 
            // _lblDay_3
            // 
            this._lblDay_3.BackColor = System.Drawing.Color.White;
            this._lblDay_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDay_3.Enabled = false;
            this._lblDay_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDay_3.ForeColor = System.Drawing.Color.Black;
            this._lblDay_3.Location = new System.Drawing.Point(327, 80);
            this._lblDay_3.Name = "_lblDay_3";
            this._lblDay_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDay_3.Size = new System.Drawing.Size(95, 13);
            this._lblDay_3.TabIndex = 173;
            this._lblDay_3.Text = "Day3";
            this._lblDay_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblPhase_3
            // 
            this._lblPhase_3.BackColor = System.Drawing.Color.White;
            this._lblPhase_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblPhase_3.Enabled = false;
            this._lblPhase_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPhase_3.ForeColor = System.Drawing.Color.Black;
            this._lblPhase_3.Location = new System.Drawing.Point(232, 80);
            this._lblPhase_3.Name = "_lblPhase_3";
            this._lblPhase_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPhase_3.Size = new System.Drawing.Size(90, 13);
            this._lblPhase_3.TabIndex = 163;
            this._lblPhase_3.Text = "Phase3";
            // 
            // _lblDay_2
            // 
            this._lblDay_2.BackColor = System.Drawing.Color.White;
            this._lblDay_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDay_2.Enabled = false;
            this._lblDay_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDay_2.ForeColor = System.Drawing.Color.Black;
            this._lblDay_2.Location = new System.Drawing.Point(327, 60);
            this._lblDay_2.Name = "_lblDay_2";
            this._lblDay_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDay_2.Size = new System.Drawing.Size(95, 13);
            this._lblDay_2.TabIndex = 172;
            this._lblDay_2.Text = "Day2";
            this._lblDay_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblPhase_2
            // 
            this._lblPhase_2.BackColor = System.Drawing.Color.White;
            this._lblPhase_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblPhase_2.Enabled = false;
            this._lblPhase_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPhase_2.ForeColor = System.Drawing.Color.Black;
            this._lblPhase_2.Location = new System.Drawing.Point(232, 60);
            this._lblPhase_2.Name = "_lblPhase_2";
            this._lblPhase_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPhase_2.Size = new System.Drawing.Size(90, 13);
            this._lblPhase_2.TabIndex = 164;
            this._lblPhase_2.Text = "Phase2";
            // 
            // _lblDay_1
            // 
            this._lblDay_1.BackColor = System.Drawing.Color.White;
            this._lblDay_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblDay_1.Enabled = false;
            this._lblDay_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDay_1.ForeColor = System.Drawing.Color.Black;
            this._lblDay_1.Location = new System.Drawing.Point(327, 40);
            this._lblDay_1.Name = "_lblDay_1";
            this._lblDay_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblDay_1.Size = new System.Drawing.Size(95, 13);
            this._lblDay_1.TabIndex = 171;
            this._lblDay_1.Text = "Day1";
            this._lblDay_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblPhase_1
            // 
            this._lblPhase_1.BackColor = System.Drawing.Color.White;
            this._lblPhase_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblPhase_1.Enabled = false;
            this._lblPhase_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPhase_1.ForeColor = System.Drawing.Color.Black;
            this._lblPhase_1.Location = new System.Drawing.Point(232, 40);
            this._lblPhase_1.Name = "_lblPhase_1";
            this._lblPhase_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblPhase_1.Size = new System.Drawing.Size(90, 13);
            this._lblPhase_1.TabIndex = 165;
            this._lblPhase_1.Text = "Phase1";
            // 
            // lblNoJobsFound
            // 
            this.lblNoJobsFound.BackColor = System.Drawing.Color.White;
            this.lblNoJobsFound.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblNoJobsFound.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoJobsFound.ForeColor = System.Drawing.Color.Black;
            this.lblNoJobsFound.Location = new System.Drawing.Point(7, 7);
            this.lblNoJobsFound.Name = "lblNoJobsFound";
            this.lblNoJobsFound.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblNoJobsFound.Size = new System.Drawing.Size(417, 15);
            this.lblNoJobsFound.TabIndex = 195;
            this.lblNoJobsFound.Tag = "ND";
            this.lblNoJobsFound.Text = "No jobs found ";
            this.lblNoJobsFound.Visible = false;
            // 
            // JobTasksToday
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.JobTasksTodayPanel);
            this.Name = "JobTasksToday";
            this.OtherLinkText = "Show All in Report";
            this.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.JobTasksToday;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Today\'s Job Tasks";
            this.PanelEditClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelEditClickEventHandler(this.JobTasksToday_PanelEditClicked);
            this.PanelOtherLinkClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelOtherLinkClickEventHandler(this.JobTasksToday_PanelOtherLinkClicked);
            this.PanelHelpClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelHelpClickEventHandler(this.JobTasksToday_PanelHelpClicked);
            this.TitleMouseDown += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelTitleMouseDownEventHandler(this.JobTasksToday_TitleMouseDown);
            this.Leave += new System.EventHandler(this.JobTasksToday_Leave);
            this.MouseLeave += new System.EventHandler(this.JobTasksToday_MouseLeave);
            this.Controls.SetChildIndex(this.JobTasksTodayPanel, 0);
            this.JobTasksTodayPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DoubleBufferPanel JobTasksTodayPanel;
        public System.Windows.Forms.Label lblDayHead;
        public System.Windows.Forms.Label lblPhaseHead;
        private DashboardLabel _lblDay_6;
        private DashboardLabel _lblPhase_6;
        private DashboardLabel _lblTaskName_6;
        private DashboardLabel _lblTaskName_5;
        private DashboardLabel _lblTaskName_4;
        private DashboardLabel _lblTaskName_3;
        private DashboardLabel _lblTaskName_2;
        private DashboardLabel _lblTaskName_1;
        private DashboardLabel _lblDay_5;
        private DashboardLabel _lblPhase_5;
        private DashboardLabel _lblDay_4;
        private DashboardLabel _lblPhase_4;
        private DashboardLabel _lblDay_3;
        private DashboardLabel _lblPhase_3;
        private DashboardLabel _lblDay_2;
        private DashboardLabel _lblPhase_2;
        private DashboardLabel _lblDay_1;
        private DashboardLabel _lblPhase_1;
        public System.Windows.Forms.Label lblNoJobsFound;

        public DashboardLabel[] lblTaskName = new DashboardLabel[7];
        public DashboardLabel[] lblPhase = new DashboardLabel[7];
        public DashboardLabel[] lblDay = new DashboardLabel[7];
    }
}
