using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
    partial class JobsRetentionFromReceivables : DashboardPanel
    {

        //UserControl overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label lblRetainHead;
        public System.Windows.Forms.Label lblNoJobsFound;
        private DoubleBufferPanel JobsRetentionFromReceivablesPanel;

        private DashboardLabel _lblRetain_6;
        private DashboardLabel _lblJobName_6;
        private DashboardLabel _lblJobName_5;
        private DashboardLabel _lblJobName_4;
        private DashboardLabel _lblJobName_3;
        private DashboardLabel _lblJobName_2;
        private DashboardLabel _lblJobName_1;
        private DashboardLabel _lblRetain_5;
        private DashboardLabel _lblRetain_4;
        private DashboardLabel _lblRetain_3;
        private DashboardLabel _lblRetain_2;
        private DashboardLabel _lblRetain_1;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.JobsRetentionFromReceivablesPanel = new DoubleBufferPanel(this.components);
            this.lblRetainHead = new System.Windows.Forms.Label();
            this._lblRetain_6 = new DashboardLabel(this.components);
            this._lblJobName_6 = new DashboardLabel(this.components);
            this._lblJobName_5 = new DashboardLabel(this.components);
            this._lblJobName_4 = new DashboardLabel(this.components);
            this._lblJobName_3 = new DashboardLabel(this.components);
            this._lblJobName_2 = new DashboardLabel(this.components);
            this._lblJobName_1 = new DashboardLabel(this.components);
            this._lblRetain_5 = new DashboardLabel(this.components);
            this._lblRetain_4 = new DashboardLabel(this.components);
            this._lblRetain_3 = new DashboardLabel(this.components);
            this._lblRetain_2 = new DashboardLabel(this.components);
            this._lblRetain_1 = new DashboardLabel(this.components);
            this.lblNoJobsFound = new System.Windows.Forms.Label();
            this.JobsRetentionFromReceivablesPanel.SuspendLayout();
            this.SuspendLayout();
            //
            //JobsRetentionFromReceivablesPanel
            //
            this.JobsRetentionFromReceivablesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this.lblRetainHead);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblRetain_6);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblJobName_6);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblJobName_5);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblJobName_4);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblJobName_3);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblJobName_2);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblJobName_1);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblRetain_5);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblRetain_4);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblRetain_3);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblRetain_2);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this._lblRetain_1);
            this.JobsRetentionFromReceivablesPanel.Controls.Add(this.lblNoJobsFound);
            this.JobsRetentionFromReceivablesPanel.Location = new System.Drawing.Point(3, 26);
            this.JobsRetentionFromReceivablesPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.JobsRetentionFromReceivablesPanel.Name = "JobsRetentionFromReceivablesPanel";
            this.JobsRetentionFromReceivablesPanel.Size = new System.Drawing.Size(427, 162);
            this.JobsRetentionFromReceivablesPanel.TabIndex = 6;
            this.JobsRetentionFromReceivablesPanel.Click += new System.EventHandler(this.JobsRetentionFromReceivablesPanel_Click);
            this.JobsRetentionFromReceivablesPanel.Paint += new PaintEventHandler(this.JobsRetentionFromReceivablesPanel_Paint);
            this.JobsRetentionFromReceivablesPanel.Leave += new System.EventHandler(this.JobsRetentionFromReceivablesPanel_Leave);
            this.JobsRetentionFromReceivablesPanel.MouseLeave += new EventHandler(this.JobsRetentionFromReceivablesPanel_MouseLeave);
            this.JobsRetentionFromReceivablesPanel.MouseMove += new MouseEventHandler(this.JobsRetentionFromReceivablesPanel_MouseMove);
            //
            //lblRetainHead
            //
            this.lblRetainHead.BackColor = System.Drawing.Color.White;
            this.lblRetainHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblRetainHead.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            //_lblRetain_6
            //
            this._lblRetain_6.BackColor = System.Drawing.Color.White;
            this._lblRetain_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_6.Enabled = false;
            this._lblRetain_6.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_6.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_6.Location = new System.Drawing.Point(305, 140);
            this._lblRetain_6.Name = "_lblRetain_6";
            this._lblRetain_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_6.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_6.TabIndex = 185;
            this._lblRetain_6.Text = "Retain6";
            this._lblRetain_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //_lblJobName_6
            //
            this._lblJobName_6.BackColor = System.Drawing.Color.White;
            this._lblJobName_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_6.Enabled = false;
            this._lblJobName_6.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_6.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_6.Location = new System.Drawing.Point(17, 140);
            this._lblJobName_6.Name = "_lblJobName_6";
            this._lblJobName_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_6.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_6.TabIndex = 183;
            this._lblJobName_6.Text = "Job6";
            this._lblJobName_6.UseMnemonic = false;
            //
            //_lblJobName_5
            //
            this._lblJobName_5.BackColor = System.Drawing.Color.White;
            this._lblJobName_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_5.Enabled = false;
            this._lblJobName_5.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_5.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_5.Location = new System.Drawing.Point(17, 120);
            this._lblJobName_5.Name = "_lblJobName_5";
            this._lblJobName_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_5.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_5.TabIndex = 166;
            this._lblJobName_5.Text = "Job5";
            this._lblJobName_5.UseMnemonic = false;
            //
            //_lblJobName_4
            //
            this._lblJobName_4.BackColor = System.Drawing.Color.White;
            this._lblJobName_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_4.Enabled = false;
            this._lblJobName_4.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_4.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_4.Location = new System.Drawing.Point(17, 100);
            this._lblJobName_4.Name = "_lblJobName_4";
            this._lblJobName_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_4.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_4.TabIndex = 167;
            this._lblJobName_4.Text = "Job4";
            this._lblJobName_4.UseMnemonic = false;
            //
            //_lblJobName_3
            //
            this._lblJobName_3.BackColor = System.Drawing.Color.White;
            this._lblJobName_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_3.Enabled = false;
            this._lblJobName_3.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_3.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_3.Location = new System.Drawing.Point(17, 80);
            this._lblJobName_3.Name = "_lblJobName_3";
            this._lblJobName_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_3.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_3.TabIndex = 168;
            this._lblJobName_3.Text = "Job3";
            this._lblJobName_3.UseMnemonic = false;
            //
            //_lblJobName_2
            //
            this._lblJobName_2.BackColor = System.Drawing.Color.White;
            this._lblJobName_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_2.Enabled = false;
            this._lblJobName_2.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_2.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_2.Location = new System.Drawing.Point(17, 60);
            this._lblJobName_2.Name = "_lblJobName_2";
            this._lblJobName_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_2.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_2.TabIndex = 169;
            this._lblJobName_2.Text = "Job2";
            this._lblJobName_2.UseMnemonic = false;
            //
            //_lblJobName_1
            //
            this._lblJobName_1.BackColor = System.Drawing.Color.White;
            this._lblJobName_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_1.Enabled = false;
            this._lblJobName_1.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_1.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_1.Location = new System.Drawing.Point(17, 40);
            this._lblJobName_1.Name = "_lblJobName_1";
            this._lblJobName_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_1.Size = new System.Drawing.Size(250, 13);
            this._lblJobName_1.TabIndex = 170;
            this._lblJobName_1.Text = "Job1";
            this._lblJobName_1.UseMnemonic = false;
            //
            //_lblRetain_5
            //
            this._lblRetain_5.BackColor = System.Drawing.Color.White;
            this._lblRetain_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_5.Enabled = false;
            this._lblRetain_5.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_5.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_5.Location = new System.Drawing.Point(305, 120);
            this._lblRetain_5.Name = "_lblRetain_5";
            this._lblRetain_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_5.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_5.TabIndex = 175;
            this._lblRetain_5.Text = "Retain5";
            this._lblRetain_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //_lblRetain_4
            //
            this._lblRetain_4.BackColor = System.Drawing.Color.White;
            this._lblRetain_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_4.Enabled = false;
            this._lblRetain_4.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_4.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_4.Location = new System.Drawing.Point(305, 100);
            this._lblRetain_4.Name = "_lblRetain_4";
            this._lblRetain_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_4.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_4.TabIndex = 174;
            this._lblRetain_4.Text = "Retain4";
            this._lblRetain_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //_lblRetain_3
            //
            this._lblRetain_3.BackColor = System.Drawing.Color.White;
            this._lblRetain_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_3.Enabled = false;
            this._lblRetain_3.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_3.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_3.Location = new System.Drawing.Point(305, 80);
            this._lblRetain_3.Name = "_lblRetain_3";
            this._lblRetain_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_3.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_3.TabIndex = 173;
            this._lblRetain_3.Text = "Retain3";
            this._lblRetain_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //_lblRetain_2
            //
            this._lblRetain_2.BackColor = System.Drawing.Color.White;
            this._lblRetain_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_2.Enabled = false;
            this._lblRetain_2.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_2.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_2.Location = new System.Drawing.Point(305, 60);
            this._lblRetain_2.Name = "_lblRetain_2";
            this._lblRetain_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_2.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_2.TabIndex = 172;
            this._lblRetain_2.Text = "Retain2";
            this._lblRetain_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //_lblRetain_1
            //
            this._lblRetain_1.BackColor = System.Drawing.Color.White;
            this._lblRetain_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblRetain_1.Enabled = false;
            this._lblRetain_1.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRetain_1.ForeColor = System.Drawing.Color.Black;
            this._lblRetain_1.Location = new System.Drawing.Point(305, 40);
            this._lblRetain_1.Name = "_lblRetain_1";
            this._lblRetain_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblRetain_1.Size = new System.Drawing.Size(100, 13);
            this._lblRetain_1.TabIndex = 171;
            this._lblRetain_1.Text = "Retain1";
            this._lblRetain_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //lblNoJobsFound
            //
            this.lblNoJobsFound.BackColor = System.Drawing.Color.White;
            this.lblNoJobsFound.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblNoJobsFound.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            //JobsRetentionFromReceivables
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.JobsRetentionFromReceivablesPanel);
            this.TitleText = "Receivable Retention";
            this.Name = "JobsRetentionFromReceivables";
            base.PanelType = eDashboardPanelType.JobsRetentionFromReceivables;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            base.PanelEditClicked += new DashboardPanelEditClickEventHandler(JobsRetentionFromReceivables_PanelEditClicked);
            base.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(JobsRetentionFromReceivables_PanelHelpClicked);
            base.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(JobsRetentionFromReceivables_TitleMouseDown);
            this.Leave += new System.EventHandler(this.JobsRetentionFromReceivables_Leave);
            this.MouseLeave += new EventHandler(this.JobsRetentionFromReceivables_MouseLeave);
            base.Controls.SetChildIndex(this.JobsRetentionFromReceivablesPanel, 0);
            this.JobsRetentionFromReceivablesPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
