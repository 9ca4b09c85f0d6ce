namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
    partial class JobRetentionFromPayables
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
            this.JobsRetentionFromPayablesPanel = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
            this.lblRetainHead = new System.Windows.Forms.Label();
            this._lblRetain_6 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblJobName_6 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblJobName_5 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblJobName_4 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblJobName_3 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblJobName_2 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblJobName_1 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblRetain_5 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblRetain_4 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblRetain_3 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblRetain_2 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this._lblRetain_1 = new ZalriRix.MasterBuilder.UIControls.DashboardLabel(this.components);
            this.lblNoJobsFound = new System.Windows.Forms.Label();
            this.JobsRetentionFromPayablesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // JobsRetentionFromPayablesPanel
            // 
            this.JobsRetentionFromPayablesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.JobsRetentionFromPayablesPanel.Controls.Add(this.lblRetainHead);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblRetain_6);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblJobName_6);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblJobName_5);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblJobName_4);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblJobName_3);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblJobName_2);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblJobName_1);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblRetain_5);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblRetain_4);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblRetain_3);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblRetain_2);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this._lblRetain_1);
            this.JobsRetentionFromPayablesPanel.Controls.Add(this.lblNoJobsFound);
            this.JobsRetentionFromPayablesPanel.Location = new System.Drawing.Point(3, 26);
            this.JobsRetentionFromPayablesPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.JobsRetentionFromPayablesPanel.Name = "JobsRetentionFromPayablesPanel";
            this.JobsRetentionFromPayablesPanel.Size = new System.Drawing.Size(427, 162);
            this.JobsRetentionFromPayablesPanel.TabIndex = 5;
            this.JobsRetentionFromPayablesPanel.Click += new System.EventHandler(this.JobsRetentionFromPayablesPanel_Click);
            this.JobsRetentionFromPayablesPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.JobsRetentionFromPayablesPanel_Paint);
            this.JobsRetentionFromPayablesPanel.Leave += new System.EventHandler(this.JobsRetentionFromPayablesPanel_Leave);
            this.JobsRetentionFromPayablesPanel.MouseLeave += new System.EventHandler(this.JobsRetentionFromPayablesPanel_MouseLeave);
            this.JobsRetentionFromPayablesPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.JobsRetentionFromPayablesPanel_MouseMove);

            // 
            // lblRetainHead
            // 
            this.lblRetainHead.BackColor = System.Drawing.Color.White;
            this.lblRetainHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblRetainHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRetainHead.ForeColor = System.Drawing.Color.Black;
            this.lblRetainHead.Location = new System.Drawing.Point(320, 22);
            this.lblRetainHead.Name = "lblRetainHead";
            this.lblRetainHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblRetainHead.Size = new System.Drawing.Size(87, 13);
            this.lblRetainHead.TabIndex = 187;
            this.lblRetainHead.Text = "Retention";
            this.lblRetainHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblRetainHead.Visible = false;
            // 
            // _lblRetain_6
            // 
            this._lblRetain_6.BackColor = System.Drawing.Color.White;
            this._lblRetain_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_6.Enabled = false;
            this._lblRetain_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_6.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_6.Location = new System.Drawing.Point(305, 140);
            this._lblRetain_6.Name = "_lblRetain_6";
            this._lblRetain_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_6.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_6.TabIndex = 185;
            this._lblRetain_6.Text = "Retain6";
            this._lblRetain_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblJobName_6
            // 
            this._lblJobName_6.BackColor = System.Drawing.Color.White;
            this._lblJobName_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_6.Enabled = false;
            this._lblJobName_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_6.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_6.Location = new System.Drawing.Point(17, 140);
            this._lblJobName_6.Name = "_lblJobName_6";
            this._lblJobName_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_6.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_6.TabIndex = 183;
            this._lblJobName_6.Text = "Job6";
            this._lblJobName_6.UseMnemonic = false;
            // 
            // _lblJobName_5
            // 
            this._lblJobName_5.BackColor = System.Drawing.Color.White;
            this._lblJobName_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_5.Enabled = false;
            this._lblJobName_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_5.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_5.Location = new System.Drawing.Point(17, 120);
            this._lblJobName_5.Name = "_lblJobName_5";
            this._lblJobName_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_5.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_5.TabIndex = 166;
            this._lblJobName_5.Text = "Job5";
            this._lblJobName_5.UseMnemonic = false;
            // 
            // _lblJobName_4
            // 
            this._lblJobName_4.BackColor = System.Drawing.Color.White;
            this._lblJobName_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_4.Enabled = false;
            this._lblJobName_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_4.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_4.Location = new System.Drawing.Point(17, 100);
            this._lblJobName_4.Name = "_lblJobName_4";
            this._lblJobName_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_4.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_4.TabIndex = 167;
            this._lblJobName_4.Text = "Job4";
            this._lblJobName_4.UseMnemonic = false;
            // 
            // _lblJobName_3
            // 
            this._lblJobName_3.BackColor = System.Drawing.Color.White;
            this._lblJobName_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_3.Enabled = false;
            this._lblJobName_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_3.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_3.Location = new System.Drawing.Point(17, 80);
            this._lblJobName_3.Name = "_lblJobName_3";
            this._lblJobName_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_3.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_3.TabIndex = 168;
            this._lblJobName_3.Text = "Job3";
            this._lblJobName_3.UseMnemonic = false;
            // 
            // _lblJobName_2
            // 
            this._lblJobName_2.BackColor = System.Drawing.Color.White;
            this._lblJobName_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_2.Enabled = false;
            this._lblJobName_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_2.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_2.Location = new System.Drawing.Point(17, 60);
            this._lblJobName_2.Name = "_lblJobName_2";
            this._lblJobName_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_2.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_2.TabIndex = 169;
            this._lblJobName_2.Text = "Job2";
            this._lblJobName_2.UseMnemonic = false;
            // 
            // _lblJobName_1
            // 
            this._lblJobName_1.BackColor = System.Drawing.Color.White;
            this._lblJobName_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_1.Enabled = false;
            this._lblJobName_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_1.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_1.Location = new System.Drawing.Point(17, 40);
            this._lblJobName_1.Name = "_lblJobName_1";
            this._lblJobName_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_1.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_1.TabIndex = 170;
            this._lblJobName_1.Text = "Job1";
            this._lblJobName_1.UseMnemonic = false;
            // 
            // _lblRetain_5
            // 
            this._lblRetain_5.BackColor = System.Drawing.Color.White;
            this._lblRetain_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_5.Enabled = false;
            this._lblRetain_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_5.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_5.Location = new System.Drawing.Point(305, 120);
            this._lblRetain_5.Name = "_lblRetain_5";
            this._lblRetain_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_5.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_5.TabIndex = 175;
            this._lblRetain_5.Text = "Retain5";
            this._lblRetain_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblRetain_4
            // 
            this._lblRetain_4.BackColor = System.Drawing.Color.White;
            this._lblRetain_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_4.Enabled = false;
            this._lblRetain_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_4.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_4.Location = new System.Drawing.Point(305, 100);
            this._lblRetain_4.Name = "_lblRetain_4";
            this._lblRetain_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_4.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_4.TabIndex = 174;
            this._lblRetain_4.Text = "Retain4";
            this._lblRetain_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblRetain_3
            // 
            this._lblRetain_3.BackColor = System.Drawing.Color.White;
            this._lblRetain_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_3.Enabled = false;
            this._lblRetain_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_3.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_3.Location = new System.Drawing.Point(305, 80);
            this._lblRetain_3.Name = "_lblRetain_3";
            this._lblRetain_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_3.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_3.TabIndex = 173;
            this._lblRetain_3.Text = "Retain3";
            this._lblRetain_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblRetain_2
            // 
            this._lblRetain_2.BackColor = System.Drawing.Color.White;
            this._lblRetain_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_2.Enabled = false;
            this._lblRetain_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_2.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_2.Location = new System.Drawing.Point(305, 60);
            this._lblRetain_2.Name = "_lblRetain_2";
            this._lblRetain_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_2.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_2.TabIndex = 172;
            this._lblRetain_2.Text = "Retain2";
            this._lblRetain_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblRetain_1
            // 
            this._lblRetain_1.BackColor = System.Drawing.Color.White;
            this._lblRetain_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_1.Enabled = false;
            this._lblRetain_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_1.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_1.Location = new System.Drawing.Point(305, 40);
            this._lblRetain_1.Name = "_lblRetain_1";
            this._lblRetain_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_1.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_1.TabIndex = 171;
            this._lblRetain_1.Text = "Retain1";
            this._lblRetain_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            // JobRetentionFromPayables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.JobsRetentionFromPayablesPanel);
            this.Name = "JobRetentionFromPayables";
            this.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.JobsRetentionFromPayables;
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Payable Retention By Job";
            this.PanelEditClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelEditClickEventHandler(this.JobsRetentionFromPayables_PanelEditClicked);
            this.PanelHelpClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelHelpClickEventHandler(this.JobRetentionFromPayables_PanelHelpClicked);
            this.TitleMouseDown += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelTitleMouseDownEventHandler(this.JobsRetentionFromPayables_TitleMouseDown);
            this.Leave += new System.EventHandler(this.JobsRetentionFromPayables_Leave);
            this.MouseLeave += new System.EventHandler(this.JobsRetentionFromPayables_MouseLeave);
            this.Controls.SetChildIndex(this.JobsRetentionFromPayablesPanel, 0);
            this.JobsRetentionFromPayablesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Designer controls
private DoubleBufferPanel JobsRetentionFromPayablesPanel;
public System.Windows.Forms.Label lblRetainHead;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblRetain_6;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblJobName_6;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblJobName_5;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblJobName_4;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblJobName_3;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblJobName_2;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblJobName_1;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblRetain_5;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblRetain_4;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblRetain_3;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblRetain_2;
private ZalriRix.MasterBuilder.UIControls.DashboardLabel _lblRetain_1;
public System.Windows.Forms.Label lblNoJobsFound;
#endregion
    }
}
