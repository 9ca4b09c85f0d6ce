using System.Drawing;
using ZalriRix.MasterBuilder.Common;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
    partial class JobCashFlow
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
            this.JobCashFlowPanel = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
            this._lblCashCollected_6 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCashCollected_5 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCashCollected_4 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCashCollected_3 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCashCollected_2 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCashCollected_1 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this.lblCashCollectedHead = new System.Windows.Forms.Label();
            this.lblNetCashHead = new System.Windows.Forms.Label();
            this.lblCostsPaidHead = new System.Windows.Forms.Label();
            this._lblNetCash_6 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCostsPaid_6 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblJobName_6 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblJobName_5 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblJobName_4 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblJobName_3 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblJobName_2 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblJobName_1 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblNetCash_5 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCostsPaid_5 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblNetCash_4 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCostsPaid_4 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblNetCash_3 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCostsPaid_3 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblNetCash_2 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCostsPaid_2 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblNetCash_1 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this._lblCostsPaid_1 = new ZalriRix.MasterBuilder.Common.DashboardLabel(this.components);
            this.lblNoJobsFound = new System.Windows.Forms.Label();
            this.JobCashFlowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // JobCashFlowPanel
            // 
            this.JobCashFlowPanel.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.JobCashFlowPanel.Controls.Add(this._lblCashCollected_6);
            this.JobCashFlowPanel.Controls.Add(this._lblCashCollected_5);
            this.JobCashFlowPanel.Controls.Add(this._lblCashCollected_4);
            this.JobCashFlowPanel.Controls.Add(this._lblCashCollected_3);
            this.JobCashFlowPanel.Controls.Add(this._lblCashCollected_2);
            this.JobCashFlowPanel.Controls.Add(this._lblCashCollected_1);
            this.JobCashFlowPanel.Controls.Add(this.lblCashCollectedHead);
            this.JobCashFlowPanel.Controls.Add(this.lblNetCashHead);
            this.JobCashFlowPanel.Controls.Add(this.lblCostsPaidHead);
            this.JobCashFlowPanel.Controls.Add(this._lblNetCash_6);
            this.JobCashFlowPanel.Controls.Add(this._lblCostsPaid_6);
            this.JobCashFlowPanel.Controls.Add(this._lblJobName_6);
            this.JobCashFlowPanel.Controls.Add(this._lblJobName_5);
            this.JobCashFlowPanel.Controls.Add(this._lblJobName_4);
            this.JobCashFlowPanel.Controls.Add(this._lblJobName_3);
            this.JobCashFlowPanel.Controls.Add(this._lblJobName_2);
            this.JobCashFlowPanel.Controls.Add(this._lblJobName_1);
            this.JobCashFlowPanel.Controls.Add(this._lblNetCash_5);
            this.JobCashFlowPanel.Controls.Add(this._lblCostsPaid_5);
            this.JobCashFlowPanel.Controls.Add(this._lblNetCash_4);
            this.JobCashFlowPanel.Controls.Add(this._lblCostsPaid_4);
            this.JobCashFlowPanel.Controls.Add(this._lblNetCash_3);
            this.JobCashFlowPanel.Controls.Add(this._lblCostsPaid_3);
            this.JobCashFlowPanel.Controls.Add(this._lblNetCash_2);
            this.JobCashFlowPanel.Controls.Add(this._lblCostsPaid_2);
            this.JobCashFlowPanel.Controls.Add(this._lblNetCash_1);
            this.JobCashFlowPanel.Controls.Add(this._lblCostsPaid_1);
            this.JobCashFlowPanel.Controls.Add(this.lblNoJobsFound);
            this.JobCashFlowPanel.Location = new System.Drawing.Point(3, 26);
            this.JobCashFlowPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.JobCashFlowPanel.Name = "JobCashFlowPanel";
            this.JobCashFlowPanel.Size = new System.Drawing.Size(427, 162);
            this.JobCashFlowPanel.TabIndex = 5;
            this.JobCashFlowPanel.Click += new System.EventHandler(this.JobCashFlowPanel_Click);
            this.JobCashFlowPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.JobCashFlowPanel_Paint);
            this.JobCashFlowPanel.Leave += new System.EventHandler(this.JobCashFlowPanel_Leave);
            this.JobCashFlowPanel.MouseLeave += new System.EventHandler(this.JobCashFlowPanel_MouseLeave);
            this.JobCashFlowPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.JobCashFlow_MouseMove);
            // 
            // _lblCashCollected_6
            // 
            this._lblCashCollected_6.BackColor = System.Drawing.Color.White;
            this._lblCashCollected_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCashCollected_6.Enabled = false;
            this._lblCashCollected_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCashCollected_6.ForeColor = System.Drawing.Color.Black;
            this._lblCashCollected_6.Location = new System.Drawing.Point(133, 140);
            this._lblCashCollected_6.Name = "_lblCashCollected_6";
            this._lblCashCollected_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCashCollected_6.Size = new System.Drawing.Size(90, 13);
            this._lblCashCollected_6.TabIndex = 194;
            this._lblCashCollected_6.Text = "Collected 6";
            this._lblCashCollected_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCashCollected_5
            // 
            this._lblCashCollected_5.BackColor = System.Drawing.Color.White;
            this._lblCashCollected_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCashCollected_5.Enabled = false;
            this._lblCashCollected_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCashCollected_5.ForeColor = System.Drawing.Color.Black;
            this._lblCashCollected_5.Location = new System.Drawing.Point(133, 120);
            this._lblCashCollected_5.Name = "_lblCashCollected_5";
            this._lblCashCollected_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCashCollected_5.Size = new System.Drawing.Size(90, 13);
            this._lblCashCollected_5.TabIndex = 193;
            this._lblCashCollected_5.Text = "Collected 5";
            this._lblCashCollected_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCashCollected_4
            // 
            this._lblCashCollected_4.BackColor = System.Drawing.Color.White;
            this._lblCashCollected_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCashCollected_4.Enabled = false;
            this._lblCashCollected_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCashCollected_4.ForeColor = System.Drawing.Color.Black;
            this._lblCashCollected_4.Location = new System.Drawing.Point(133, 100);
            this._lblCashCollected_4.Name = "_lblCashCollected_4";
            this._lblCashCollected_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCashCollected_4.Size = new System.Drawing.Size(90, 13);
            this._lblCashCollected_4.TabIndex = 192;
            this._lblCashCollected_4.Text = "Collected 4";
            this._lblCashCollected_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCashCollected_3
            // 
            this._lblCashCollected_3.BackColor = System.Drawing.Color.White;
            this._lblCashCollected_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCashCollected_3.Enabled = false;
            this._lblCashCollected_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCashCollected_3.ForeColor = System.Drawing.Color.Black;
            this._lblCashCollected_3.Location = new System.Drawing.Point(133, 80);
            this._lblCashCollected_3.Name = "_lblCashCollected_3";
            this._lblCashCollected_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCashCollected_3.Size = new System.Drawing.Size(90, 13);
            this._lblCashCollected_3.TabIndex = 191;
            this._lblCashCollected_3.Text = "Collected 3";
            this._lblCashCollected_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCashCollected_2
            // 
            this._lblCashCollected_2.BackColor = System.Drawing.Color.White;
            this._lblCashCollected_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCashCollected_2.Enabled = false;
            this._lblCashCollected_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCashCollected_2.ForeColor = System.Drawing.Color.Black;
            this._lblCashCollected_2.Location = new System.Drawing.Point(133, 60);
            this._lblCashCollected_2.Name = "_lblCashCollected_2";
            this._lblCashCollected_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCashCollected_2.Size = new System.Drawing.Size(90, 13);
            this._lblCashCollected_2.TabIndex = 190;
            this._lblCashCollected_2.Text = "Collected 2";
            this._lblCashCollected_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCashCollected_1
            // 
            this._lblCashCollected_1.BackColor = System.Drawing.Color.White;
            this._lblCashCollected_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCashCollected_1.Enabled = false;
            this._lblCashCollected_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCashCollected_1.ForeColor = System.Drawing.Color.Black;
            this._lblCashCollected_1.Location = new System.Drawing.Point(133, 40);
            this._lblCashCollected_1.Name = "_lblCashCollected_1";
            this._lblCashCollected_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCashCollected_1.Size = new System.Drawing.Size(90, 13);
            this._lblCashCollected_1.TabIndex = 189;
            this._lblCashCollected_1.Text = "Collected 1";
            this._lblCashCollected_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCashCollectedHead
            // 
            this.lblCashCollectedHead.BackColor = System.Drawing.Color.White;
            this.lblCashCollectedHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCashCollectedHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCashCollectedHead.ForeColor = System.Drawing.Color.Black;
            this.lblCashCollectedHead.Location = new System.Drawing.Point(137, 22);
            this.lblCashCollectedHead.Name = "lblCashCollectedHead";
            this.lblCashCollectedHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCashCollectedHead.Size = new System.Drawing.Size(87, 13);
            this.lblCashCollectedHead.TabIndex = 188;
            this.lblCashCollectedHead.Text = "Cash Collected";
            this.lblCashCollectedHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCashCollectedHead.Visible = false;
            // 
            // lblNetCashHead
            // 
            this.lblNetCashHead.BackColor = System.Drawing.Color.White;
            this.lblNetCashHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblNetCashHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNetCashHead.ForeColor = System.Drawing.Color.Black;
            this.lblNetCashHead.Location = new System.Drawing.Point(337, 22);
            this.lblNetCashHead.Name = "lblNetCashHead";
            this.lblNetCashHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblNetCashHead.Size = new System.Drawing.Size(87, 13);
            this.lblNetCashHead.TabIndex = 187;
            this.lblNetCashHead.Text = "Net Cash";
            this.lblNetCashHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblNetCashHead.Visible = false;
            // 
            // lblCostsPaidHead
            // 
            this.lblCostsPaidHead.BackColor = System.Drawing.Color.White;
            this.lblCostsPaidHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCostsPaidHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCostsPaidHead.ForeColor = System.Drawing.Color.Black;
            this.lblCostsPaidHead.Location = new System.Drawing.Point(236, 22);
            this.lblCostsPaidHead.Name = "lblCostsPaidHead";
            this.lblCostsPaidHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCostsPaidHead.Size = new System.Drawing.Size(87, 13);
            this.lblCostsPaidHead.TabIndex = 186;
            this.lblCostsPaidHead.Text = "Costs Paid";
            this.lblCostsPaidHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCostsPaidHead.Visible = false;
            // 
            // _lblNetCash_6
            // 
            this._lblNetCash_6.BackColor = System.Drawing.Color.White;
            this._lblNetCash_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblNetCash_6.Enabled = false;
            this._lblNetCash_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNetCash_6.ForeColor = System.Drawing.Color.Black;
            this._lblNetCash_6.Location = new System.Drawing.Point(329, 140);
            this._lblNetCash_6.Name = "_lblNetCash_6";
            this._lblNetCash_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblNetCash_6.Size = new System.Drawing.Size(93, 13);
            this._lblNetCash_6.TabIndex = 185;
            this._lblNetCash_6.Text = "Net Cash 6";
            this._lblNetCash_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCostsPaid_6
            // 
            this._lblCostsPaid_6.BackColor = System.Drawing.Color.White;
            this._lblCostsPaid_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCostsPaid_6.Enabled = false;
            this._lblCostsPaid_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCostsPaid_6.ForeColor = System.Drawing.Color.Black;
            this._lblCostsPaid_6.Location = new System.Drawing.Point(232, 140);
            this._lblCostsPaid_6.Name = "_lblCostsPaid_6";
            this._lblCostsPaid_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCostsPaid_6.Size = new System.Drawing.Size(90, 13);
            this._lblCostsPaid_6.TabIndex = 184;
            this._lblCostsPaid_6.Text = "Costs Paid 6";
            this._lblCostsPaid_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblJobName_6
            // 
            this._lblJobName_6.BackColor = System.Drawing.Color.White;
            this._lblJobName_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblJobName_6.Enabled = false;
            this._lblJobName_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblJobName_6.ForeColor = System.Drawing.Color.Black;
            this._lblJobName_6.Location = new System.Drawing.Point(7, 140);
            this._lblJobName_6.Name = "_lblJobName_6";
            this._lblJobName_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_6.Size = new System.Drawing.Size(119, 13);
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
            this._lblJobName_5.Location = new System.Drawing.Point(7, 120);
            this._lblJobName_5.Name = "_lblJobName_5";
            this._lblJobName_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_5.Size = new System.Drawing.Size(119, 13);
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
            this._lblJobName_4.Location = new System.Drawing.Point(7, 100);
            this._lblJobName_4.Name = "_lblJobName_4";
            this._lblJobName_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_4.Size = new System.Drawing.Size(119, 13);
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
            this._lblJobName_3.Location = new System.Drawing.Point(7, 80);
            this._lblJobName_3.Name = "_lblJobName_3";
            this._lblJobName_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_3.Size = new System.Drawing.Size(119, 13);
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
            this._lblJobName_2.Location = new System.Drawing.Point(7, 60);
            this._lblJobName_2.Name = "_lblJobName_2";
            this._lblJobName_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_2.Size = new System.Drawing.Size(119, 13);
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
            this._lblJobName_1.Location = new System.Drawing.Point(7, 40);
            this._lblJobName_1.Name = "_lblJobName_1";
            this._lblJobName_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblJobName_1.Size = new System.Drawing.Size(119, 13);
            this._lblJobName_1.TabIndex = 170;
            this._lblJobName_1.Text = "Job1";
            this._lblJobName_1.UseMnemonic = false;
            // 
            // _lblNetCash_5
            // 
            this._lblNetCash_5.BackColor = System.Drawing.Color.White;
            this._lblNetCash_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblNetCash_5.Enabled = false;
            this._lblNetCash_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNetCash_5.ForeColor = System.Drawing.Color.Black;
            this._lblNetCash_5.Location = new System.Drawing.Point(329, 120);
            this._lblNetCash_5.Name = "_lblNetCash_5";
            this._lblNetCash_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblNetCash_5.Size = new System.Drawing.Size(93, 13);
            this._lblNetCash_5.TabIndex = 175;
            this._lblNetCash_5.Text = "Net Cash 5";
            this._lblNetCash_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCostsPaid_5
            // 
            this._lblCostsPaid_5.BackColor = System.Drawing.Color.White;
            this._lblCostsPaid_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCostsPaid_5.Enabled = false;
            this._lblCostsPaid_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCostsPaid_5.ForeColor = System.Drawing.Color.Black;
            this._lblCostsPaid_5.Location = new System.Drawing.Point(232, 120);
            this._lblCostsPaid_5.Name = "_lblCostsPaid_5";
            this._lblCostsPaid_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCostsPaid_5.Size = new System.Drawing.Size(90, 13);
            this._lblCostsPaid_5.TabIndex = 161;
            this._lblCostsPaid_5.Text = "Costs Paid 5";
            this._lblCostsPaid_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblNetCash_4
            // 
            this._lblNetCash_4.BackColor = System.Drawing.Color.White;
            this._lblNetCash_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblNetCash_4.Enabled = false;
            this._lblNetCash_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNetCash_4.ForeColor = System.Drawing.Color.Black;
            this._lblNetCash_4.Location = new System.Drawing.Point(329, 100);
            this._lblNetCash_4.Name = "_lblNetCash_4";
            this._lblNetCash_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblNetCash_4.Size = new System.Drawing.Size(93, 13);
            this._lblNetCash_4.TabIndex = 174;
            this._lblNetCash_4.Text = "Net Cash 4";
            this._lblNetCash_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCostsPaid_4
            // 
            this._lblCostsPaid_4.BackColor = System.Drawing.Color.White;
            this._lblCostsPaid_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCostsPaid_4.Enabled = false;
            this._lblCostsPaid_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCostsPaid_4.ForeColor = System.Drawing.Color.Black;
            this._lblCostsPaid_4.Location = new System.Drawing.Point(232, 100);
            this._lblCostsPaid_4.Name = "_lblCostsPaid_4";
            this._lblCostsPaid_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCostsPaid_4.Size = new System.Drawing.Size(90, 13);
            this._lblCostsPaid_4.TabIndex = 162;
            this._lblCostsPaid_4.Text = "Costs Paid 4";
            this._lblCostsPaid_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblNetCash_3
            // 
            this._lblNetCash_3.BackColor = System.Drawing.Color.White;
            this._lblNetCash_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblNetCash_3.Enabled = false;
            this._lblNetCash_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNetCash_3.ForeColor = System.Drawing.Color.Black;
            this._lblNetCash_3.Location = new System.Drawing.Point(329, 80);
            this._lblNetCash_3.Name = "_lblNetCash_3";
            this._lblNetCash_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblNetCash_3.Size = new System.Drawing.Size(93, 13);
            this._lblNetCash_3.TabIndex = 173;
            this._lblNetCash_3.Text = "Net Cash 3";
            this._lblNetCash_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCostsPaid_3
            // 
            this._lblCostsPaid_3.BackColor = System.Drawing.Color.White;
            this._lblCostsPaid_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCostsPaid_3.Enabled = false;
            this._lblCostsPaid_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCostsPaid_3.ForeColor = System.Drawing.Color.Black;
            this._lblCostsPaid_3.Location = new System.Drawing.Point(232, 80);
            this._lblCostsPaid_3.Name = "_lblCostsPaid_3";
            this._lblCostsPaid_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCostsPaid_3.Size = new System.Drawing.Size(90, 13);
            this._lblCostsPaid_3.TabIndex = 163;
            this._lblCostsPaid_3.Text = "Costs Paid 3";
            this._lblCostsPaid_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblNetCash_2
            // 
            this._lblNetCash_2.BackColor = System.Drawing.Color.White;
            this._lblNetCash_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblNetCash_2.Enabled = false;
            this._lblNetCash_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNetCash_2.ForeColor = System.Drawing.Color.Black;
            this._lblNetCash_2.Location = new System.Drawing.Point(329, 60);
            this._lblNetCash_2.Name = "_lblNetCash_2";
            this._lblNetCash_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblNetCash_2.Size = new System.Drawing.Size(93, 13);
            this._lblNetCash_2.TabIndex = 172;
            this._lblNetCash_2.Text = "Net Cash 2";
            this._lblNetCash_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCostsPaid_2
            // 
            this._lblCostsPaid_2.BackColor = System.Drawing.Color.White;
            this._lblCostsPaid_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCostsPaid_2.Enabled = false;
            this._lblCostsPaid_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCostsPaid_2.ForeColor = System.Drawing.Color.Black;
            this._lblCostsPaid_2.Location = new System.Drawing.Point(232, 60);
            this._lblCostsPaid_2.Name = "_lblCostsPaid_2";
            this._lblCostsPaid_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCostsPaid_2.Size = new System.Drawing.Size(90, 13);
            this._lblCostsPaid_2.TabIndex = 164;
            this._lblCostsPaid_2.Text = "Costs Paid 2";
            this._lblCostsPaid_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblNetCash_1
            // 
            this._lblNetCash_1.BackColor = System.Drawing.Color.White;
            this._lblNetCash_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblNetCash_1.Enabled = false;
            this._lblNetCash_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNetCash_1.ForeColor = System.Drawing.Color.Black;
            this._lblNetCash_1.Location = new System.Drawing.Point(329, 40);
            this._lblNetCash_1.Name = "_lblNetCash_1";
            this._lblNetCash_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblNetCash_1.Size = new System.Drawing.Size(93, 13);
            this._lblNetCash_1.TabIndex = 171;
            this._lblNetCash_1.Text = "Net Cash 1";
            this._lblNetCash_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCostsPaid_1
            // 
            this._lblCostsPaid_1.BackColor = System.Drawing.Color.White;
            this._lblCostsPaid_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblCostsPaid_1.Enabled = false;
            this._lblCostsPaid_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCostsPaid_1.ForeColor = System.Drawing.Color.Black;
            this._lblCostsPaid_1.Location = new System.Drawing.Point(232, 40);
            this._lblCostsPaid_1.Name = "_lblCostsPaid_1";
            this._lblCostsPaid_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblCostsPaid_1.Size = new System.Drawing.Size(90, 13);
            this._lblCostsPaid_1.TabIndex = 165;
            this._lblCostsPaid_1.Text = "Costs Paid 1";
            this._lblCostsPaid_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            // JobCashFlow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.JobCashFlowPanel);
            this.Name = "JobCashFlow";
            this.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.JobCashFlowToDate;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(433, 189);
            this.TitleText = "Job Cash Flow to Date";
            this.PanelEditClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelEditClickEventHandler(this.JobCashFlow_PanelEditClicked);
            this.PanelHelpClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelHelpClickEventHandler(this.JobCashFlow_PanelHelpClicked);
            this.TitleMouseDown += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelTitleMouseDownEventHandler(this.JobCashFlow_TitleMouseDown);
            this.Leave += new System.EventHandler(this.JobCashFlow_Leave);
            this.MouseLeave += new System.EventHandler(this.JobCashFlow_MouseLeave);
            this.Controls.SetChildIndex(this.JobCashFlowPanel, 0);
            this.JobCashFlowPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private DoubleBufferPanel JobCashFlowPanel;
        private void InitializelblNetCash()
        {
            this.lblNetCash[1] = this._lblNetCash_1;
            this.lblNetCash[2] = this._lblNetCash_2;
            this.lblNetCash[3] = this._lblNetCash_3;
            this.lblNetCash[4] = this._lblNetCash_4;
            this.lblNetCash[5] = this._lblNetCash_5;
            this.lblNetCash[6] = this._lblNetCash_6;
        }
        private DashboardLabel _lblCashCollected_6;
        private DashboardLabel _lblCashCollected_5;
        private DashboardLabel _lblCashCollected_4;
        private DashboardLabel _lblCashCollected_3;
        private DashboardLabel _lblCashCollected_2;
        private DashboardLabel _lblCashCollected_1;
        private void InitializelblJobName()
        {
            this.lblJobName[1] = this._lblJobName_1;
            this.lblJobName[2] = this._lblJobName_2;
            this.lblJobName[3] = this._lblJobName_3;
            this.lblJobName[4] = this._lblJobName_4;
            this.lblJobName[5] = this._lblJobName_5;
            this.lblJobName[6] = this._lblJobName_6;
        }
        public System.Windows.Forms.Label lblCashCollectedHead;
        public System.Windows.Forms.Label lblNetCashHead;
        public System.Windows.Forms.Label lblCostsPaidHead;
        private DashboardLabel _lblNetCash_6;
        private DashboardLabel _lblCostsPaid_6;
        private DashboardLabel _lblJobName_6;
        private DashboardLabel _lblJobName_5;
        private DashboardLabel _lblJobName_4;
        private DashboardLabel _lblJobName_3;
        private DashboardLabel _lblJobName_2;
        private DashboardLabel _lblJobName_1;
        private DashboardLabel _lblNetCash_5;
        private DashboardLabel _lblCostsPaid_5;
        private DashboardLabel _lblNetCash_4;
        private DashboardLabel _lblCostsPaid_4;
        private DashboardLabel _lblNetCash_3;
        private DashboardLabel _lblCostsPaid_3;
        private DashboardLabel _lblNetCash_2;
        private DashboardLabel _lblCostsPaid_2;
        private DashboardLabel _lblNetCash_1;
        private DashboardLabel _lblCostsPaid_1;
        public System.Windows.Forms.Label lblNoJobsFound;
        private void InitializelblCostsPaid()
        {
            this.lblCostsPaid[5] = this._lblCostsPaid_5;
            this.lblCostsPaid[1] = this._lblCostsPaid_1;
            this.lblCostsPaid[2] = this._lblCostsPaid_2;
            this.lblCostsPaid[3] = this._lblCostsPaid_3;
            this.lblCostsPaid[4] = this._lblCostsPaid_4;
            this.lblCostsPaid[6] = this._lblCostsPaid_6;
        }
        private void InitializelblCashCollected()
        {
            this.lblCashCollected[1] = this._lblCashCollected_1;
            this.lblCashCollected[2] = this._lblCashCollected_2;
            this.lblCashCollected[3] = this._lblCashCollected_3;
            this.lblCashCollected[4] = this._lblCashCollected_4;
            this.lblCashCollected[5] = this._lblCashCollected_5;
            this.lblCashCollected[6] = this._lblCashCollected_6;
        }
    }
}
