using ZalriRix.MasterBuilder.WizardBase;

namespace ZalriRix.MasterBuilder.Forms.GL.FiscalYearArchiveWizard
{
    partial class Preparation_Page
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Preparation_Page));
            this.lblCreateBackup = new System.Windows.Forms.Label();
            this.lblAuditInventory = new System.Windows.Forms.Label();
            this.lblRebuildIndexes = new System.Windows.Forms.Label();
            this.lblAuditLedger = new System.Windows.Forms.Label();
            this.lblUnprintedChecks = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.picCreateBackup = new System.Windows.Forms.PictureBox();
            this.picAuditInventory = new System.Windows.Forms.PictureBox();
            this.picRebuildIndexes = new System.Windows.Forms.PictureBox();
            this.picAuditLedger = new System.Windows.Forms.PictureBox();
            this.picUnprintedChecks = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pbarCreateBackup = new System.Windows.Forms.ProgressBar();
            this.pbarAuditInventory = new System.Windows.Forms.ProgressBar();
            this.pbarRebuildIndexes = new System.Windows.Forms.ProgressBar();
            this.pbarAuditLedger = new System.Windows.Forms.ProgressBar();
            this.linkViewUnprintedChecksReport = new System.Windows.Forms.LinkLabel();
            this.linkViewAuditLedgerResults = new System.Windows.Forms.LinkLabel();
            this.linkViewAuditInventoryResults = new System.Windows.Forms.LinkLabel();
            this.linkViewCreateBackupResults = new System.Windows.Forms.LinkLabel();
            this.btnStart = new System.Windows.Forms.Button();
            this.linkUnprintedChecksTryAgain = new System.Windows.Forms.LinkLabel();
            this.linkCreateBackupTryAgain = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAuditInventory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRebuildIndexes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAuditLedger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUnprintedChecks)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCreateBackup
            // 
            this.lblCreateBackup.AutoSize = true;
            this.lblCreateBackup.Enabled = false;
            this.lblCreateBackup.Location = new System.Drawing.Point(40, 175);
            this.lblCreateBackup.Name = "lblCreateBackup";
            this.lblCreateBackup.Size = new System.Drawing.Size(126, 13);
            this.lblCreateBackup.TabIndex = 0;
            this.lblCreateBackup.Text = "Create temporary backup";
            // 
            // lblAuditInventory
            // 
            this.lblAuditInventory.AutoSize = true;
            this.lblAuditInventory.Enabled = false;
            this.lblAuditInventory.Location = new System.Drawing.Point(40, 140);
            this.lblAuditInventory.Name = "lblAuditInventory";
            this.lblAuditInventory.Size = new System.Drawing.Size(77, 13);
            this.lblAuditInventory.TabIndex = 1;
            this.lblAuditInventory.Text = "Audit inventory";
            // 
            // lblRebuildIndexes
            // 
            this.lblRebuildIndexes.AutoSize = true;
            this.lblRebuildIndexes.Enabled = false;
            this.lblRebuildIndexes.Location = new System.Drawing.Point(40, 35);
            this.lblRebuildIndexes.Name = "lblRebuildIndexes";
            this.lblRebuildIndexes.Size = new System.Drawing.Size(82, 13);
            this.lblRebuildIndexes.TabIndex = 2;
            this.lblRebuildIndexes.Text = "Rebuild indexes";
            // 
            // lblAuditLedger
            // 
            this.lblAuditLedger.AutoSize = true;
            this.lblAuditLedger.Enabled = false;
            this.lblAuditLedger.Location = new System.Drawing.Point(40, 105);
            this.lblAuditLedger.Name = "lblAuditLedger";
            this.lblAuditLedger.Size = new System.Drawing.Size(101, 13);
            this.lblAuditLedger.TabIndex = 3;
            this.lblAuditLedger.Text = "Audit general ledger";
            // 
            // lblUnprintedChecks
            // 
            this.lblUnprintedChecks.AutoSize = true;
            this.lblUnprintedChecks.Enabled = false;
            this.lblUnprintedChecks.Location = new System.Drawing.Point(40, 70);
            this.lblUnprintedChecks.Name = "lblUnprintedChecks";
            this.lblUnprintedChecks.Size = new System.Drawing.Size(141, 13);
            this.lblUnprintedChecks.TabIndex = 5;
            this.lblUnprintedChecks.Text = "Search for unprinted checks";
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(171, 245);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(142, 25);
            this.btnStop.TabIndex = 7;
            this.btnStop.Text = "Pause after this task";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // picCreateBackup
            // 
            this.picCreateBackup.BackColor = System.Drawing.SystemColors.Control;
            this.picCreateBackup.ForeColor = System.Drawing.SystemColors.Control;
            this.picCreateBackup.Location = new System.Drawing.Point(22, 174);
            this.picCreateBackup.Name = "picCreateBackup";
            this.picCreateBackup.Size = new System.Drawing.Size(16, 16);
            this.picCreateBackup.TabIndex = 8;
            this.picCreateBackup.TabStop = false;
            // 
            // picAuditInventory
            // 
            this.picAuditInventory.Location = new System.Drawing.Point(22, 139);
            this.picAuditInventory.Name = "picAuditInventory";
            this.picAuditInventory.Size = new System.Drawing.Size(16, 16);
            this.picAuditInventory.TabIndex = 9;
            this.picAuditInventory.TabStop = false;
            // 
            // picRebuildIndexes
            // 
            this.picRebuildIndexes.BackColor = System.Drawing.SystemColors.Control;
            this.picRebuildIndexes.Location = new System.Drawing.Point(22, 34);
            this.picRebuildIndexes.Name = "picRebuildIndexes";
            this.picRebuildIndexes.Size = new System.Drawing.Size(16, 16);
            this.picRebuildIndexes.TabIndex = 10;
            this.picRebuildIndexes.TabStop = false;
            // 
            // picAuditLedger
            // 
            this.picAuditLedger.Location = new System.Drawing.Point(22, 104);
            this.picAuditLedger.Name = "picAuditLedger";
            this.picAuditLedger.Size = new System.Drawing.Size(16, 16);
            this.picAuditLedger.TabIndex = 11;
            this.picAuditLedger.TabStop = false;
            // 
            // picUnprintedChecks
            // 
            this.picUnprintedChecks.BackColor = System.Drawing.SystemColors.Control;
            this.picUnprintedChecks.Location = new System.Drawing.Point(22, 69);
            this.picUnprintedChecks.Name = "picUnprintedChecks";
            this.picUnprintedChecks.Size = new System.Drawing.Size(16, 16);
            this.picUnprintedChecks.TabIndex = 13;
            this.picUnprintedChecks.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList1.ImageStream"));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ok.png");
            this.imageList1.Images.SetKeyName(1, "warning.png");
            this.imageList1.Images.SetKeyName(2, "error.png");
            // 
            // pbarCreateBackup
            // 
            this.pbarCreateBackup.Location = new System.Drawing.Point(210, 175);
            this.pbarCreateBackup.Name = "pbarCreateBackup";
            this.pbarCreateBackup.Size = new System.Drawing.Size(200, 13);
            this.pbarCreateBackup.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbarCreateBackup.TabIndex = 14;
            this.pbarCreateBackup.Visible = false;
            // 
            // pbarAuditInventory
            // 
            this.pbarAuditInventory.Location = new System.Drawing.Point(210, 140);
            this.pbarAuditInventory.MarqueeAnimationSpeed = 50;
            this.pbarAuditInventory.Name = "pbarAuditInventory";
            this.pbarAuditInventory.Size = new System.Drawing.Size(200, 13);
            this.pbarAuditInventory.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarAuditInventory.TabIndex = 15;
            this.pbarAuditInventory.Visible = false;
            // 
            // pbarRebuildIndexes
            // 
            this.pbarRebuildIndexes.Location = new System.Drawing.Point(210, 35);
            this.pbarRebuildIndexes.Name = "pbarRebuildIndexes";
            this.pbarRebuildIndexes.Size = new System.Drawing.Size(200, 13);
            this.pbarRebuildIndexes.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbarRebuildIndexes.TabIndex = 16;
            this.pbarRebuildIndexes.Visible = false;
            // 
            // pbarAuditLedger
            // 
            this.pbarAuditLedger.Location = new System.Drawing.Point(210, 105);
            this.pbarAuditLedger.MarqueeAnimationSpeed = 50;
            this.pbarAuditLedger.Name = "pbarAuditLedger";
            this.pbarAuditLedger.Size = new System.Drawing.Size(200, 13);
            this.pbarAuditLedger.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarAuditLedger.TabIndex = 17;
            this.pbarAuditLedger.Visible = false;
            // 
            // linkViewUnprintedChecksReport
            // 
            this.linkViewUnprintedChecksReport.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkViewUnprintedChecksReport.AutoSize = true;
            this.linkViewUnprintedChecksReport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkViewUnprintedChecksReport.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewUnprintedChecksReport.LinkColor = System.Drawing.Color.Blue;
            this.linkViewUnprintedChecksReport.Location = new System.Drawing.Point(210, 70);
            this.linkViewUnprintedChecksReport.Name = "linkViewUnprintedChecksReport";
            this.linkViewUnprintedChecksReport.Size = new System.Drawing.Size(63, 13);
            this.linkViewUnprintedChecksReport.TabIndex = 1;
            this.linkViewUnprintedChecksReport.TabStop = true;
            this.linkViewUnprintedChecksReport.Text = "View results";
            this.linkViewUnprintedChecksReport.Visible = false;
            this.linkViewUnprintedChecksReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewUnprintedChecksReport_LinkClicked);
            this.linkViewUnprintedChecksReport.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewUnprintedChecksReport.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // linkViewAuditLedgerResults
            // 
            this.linkViewAuditLedgerResults.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkViewAuditLedgerResults.AutoSize = true;
            this.linkViewAuditLedgerResults.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkViewAuditLedgerResults.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewAuditLedgerResults.LinkColor = System.Drawing.Color.Blue;
            this.linkViewAuditLedgerResults.Location = new System.Drawing.Point(210, 105);
            this.linkViewAuditLedgerResults.Name = "linkViewAuditLedgerResults";
            this.linkViewAuditLedgerResults.Size = new System.Drawing.Size(63, 13);
            this.linkViewAuditLedgerResults.TabIndex = 2;
            this.linkViewAuditLedgerResults.TabStop = true;
            this.linkViewAuditLedgerResults.Text = "View results";
            this.linkViewAuditLedgerResults.Visible = false;
            this.linkViewAuditLedgerResults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewAuditLedgerResults_LinkClicked);
            this.linkViewAuditLedgerResults.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewAuditLedgerResults.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // linkViewAuditInventoryResults
            // 
            this.linkViewAuditInventoryResults.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkViewAuditInventoryResults.AutoSize = true;
            this.linkViewAuditInventoryResults.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkViewAuditInventoryResults.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewAuditInventoryResults.LinkColor = System.Drawing.Color.Blue;
            this.linkViewAuditInventoryResults.Location = new System.Drawing.Point(210, 140);
            this.linkViewAuditInventoryResults.Name = "linkViewAuditInventoryResults";
            this.linkViewAuditInventoryResults.Size = new System.Drawing.Size(63, 13);
            this.linkViewAuditInventoryResults.TabIndex = 3;
            this.linkViewAuditInventoryResults.TabStop = true;
            this.linkViewAuditInventoryResults.Text = "View results";
            this.linkViewAuditInventoryResults.Visible = false;
            this.linkViewAuditInventoryResults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewAuditInventoryResults_LinkClicked);
            this.linkViewAuditInventoryResults.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewAuditInventoryResults.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // linkViewCreateBackupResults
            // 
            this.linkViewCreateBackupResults.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkViewCreateBackupResults.AutoSize = true;
            this.linkViewCreateBackupResults.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkViewCreateBackupResults.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewCreateBackupResults.LinkColor = System.Drawing.Color.Blue;
            this.linkViewCreateBackupResults.Location = new System.Drawing.Point(210, 175);
            this.linkViewCreateBackupResults.Name = "linkViewCreateBackupResults";
            this.linkViewCreateBackupResults.Size = new System.Drawing.Size(63, 13);
            this.linkViewCreateBackupResults.TabIndex = 5;
            this.linkViewCreateBackupResults.TabStop = true;
            this.linkViewCreateBackupResults.Text = "View results";
            this.linkViewCreateBackupResults.Visible = false;
            this.linkViewCreateBackupResults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewCreateBackupResults_LinkClicked);
            this.linkViewCreateBackupResults.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewCreateBackupResults.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // btnStart
            // 
            this.btnStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStart.Location = new System.Drawing.Point(40, 245);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(131, 25);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "Begin Preparation";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // linkUnprintedChecksTryAgain
            // 
            this.linkUnprintedChecksTryAgain.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkUnprintedChecksTryAgain.AutoSize = true;
            this.linkUnprintedChecksTryAgain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkUnprintedChecksTryAgain.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkUnprintedChecksTryAgain.LinkColor = System.Drawing.Color.Blue;
            this.linkUnprintedChecksTryAgain.Location = new System.Drawing.Point(362, 70);
            this.linkUnprintedChecksTryAgain.Name = "linkUnprintedChecksTryAgain";
            this.linkUnprintedChecksTryAgain.Size = new System.Drawing.Size(51, 13);
            this.linkUnprintedChecksTryAgain.TabIndex = 19;
            this.linkUnprintedChecksTryAgain.TabStop = true;
            this.linkUnprintedChecksTryAgain.Text = "Try again";
            this.linkUnprintedChecksTryAgain.Visible = false;
            this.linkUnprintedChecksTryAgain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUnprintedChecksTryAgain_LinkClicked);
            this.linkUnprintedChecksTryAgain.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkUnprintedChecksTryAgain.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // linkCreateBackupTryAgain
            // 
            this.linkCreateBackupTryAgain.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkCreateBackupTryAgain.AutoSize = true;
            this.linkCreateBackupTryAgain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.linkCreateBackupTryAgain.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkCreateBackupTryAgain.LinkColor = System.Drawing.Color.Blue;
            this.linkCreateBackupTryAgain.Location = new System.Drawing.Point(362, 175);
            this.linkCreateBackupTryAgain.Name = "linkCreateBackupTryAgain";
            this.linkCreateBackupTryAgain.Size = new System.Drawing.Size(51, 13);
            this.linkCreateBackupTryAgain.TabIndex = 20;
            this.linkCreateBackupTryAgain.TabStop = true;
            this.linkCreateBackupTryAgain.Text = "Try again";
            this.linkCreateBackupTryAgain.Visible = false;
            this.linkCreateBackupTryAgain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCreateBackupTryAgain_LinkClicked);
            this.linkCreateBackupTryAgain.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkCreateBackupTryAgain.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // Preparation_Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.linkCreateBackupTryAgain);
            this.Controls.Add(this.linkUnprintedChecksTryAgain);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.linkViewCreateBackupResults);
            this.Controls.Add(this.linkViewAuditInventoryResults);
            this.Controls.Add(this.linkViewAuditLedgerResults);
            this.Controls.Add(this.linkViewUnprintedChecksReport);
            this.Controls.Add(this.pbarAuditLedger);
            this.Controls.Add(this.pbarRebuildIndexes);
            this.Controls.Add(this.pbarAuditInventory);
            this.Controls.Add(this.pbarCreateBackup);
            this.Controls.Add(this.picUnprintedChecks);
            this.Controls.Add(this.picAuditLedger);
            this.Controls.Add(this.picRebuildIndexes);
            this.Controls.Add(this.picAuditInventory);
            this.Controls.Add(this.picCreateBackup);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblUnprintedChecks);
            this.Controls.Add(this.lblAuditLedger);
            this.Controls.Add(this.lblRebuildIndexes);
            this.Controls.Add(this.lblAuditInventory);
            this.Controls.Add(this.lblCreateBackup);
            this.HelpTopicId = 1051;
            this.Name = "Preparation_Page";
            this.WizardPageDescription = "Let's make sure that your company data is ready. To start, click Begin Preparation.";
            this.WizardPageTitle = "Preparation";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.Preparation_SetActive);
            this.WizardNext += new WizardBasePageEventArgs.WizardPageEventHandler(this.Preparation_Page_WizardNext);
            this.WizardCancel += new System.ComponentModel.CancelEventHandler(this.Preparation_WizardCancel);
            this.Load += new System.EventHandler(this.Preparation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picCreateBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAuditInventory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRebuildIndexes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAuditLedger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUnprintedChecks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCreateBackup;
        private System.Windows.Forms.Label lblAuditInventory;
        private System.Windows.Forms.Label lblRebuildIndexes;
        private System.Windows.Forms.Label lblAuditLedger;
        private System.Windows.Forms.Label lblUnprintedChecks;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.PictureBox picCreateBackup;
        private System.Windows.Forms.PictureBox picAuditInventory;
        private System.Windows.Forms.PictureBox picRebuildIndexes;
        private System.Windows.Forms.PictureBox picAuditLedger;
        private System.Windows.Forms.PictureBox picUnprintedChecks;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ProgressBar pbarCreateBackup;
        private System.Windows.Forms.ProgressBar pbarAuditInventory;
        private System.Windows.Forms.ProgressBar pbarRebuildIndexes;
        private System.Windows.Forms.ProgressBar pbarAuditLedger;
        private System.Windows.Forms.LinkLabel linkViewUnprintedChecksReport;
        private System.Windows.Forms.LinkLabel linkViewAuditLedgerResults;
        private System.Windows.Forms.LinkLabel linkViewAuditInventoryResults;
        private System.Windows.Forms.LinkLabel linkViewCreateBackupResults;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.LinkLabel linkUnprintedChecksTryAgain;
        private System.Windows.Forms.LinkLabel linkCreateBackupTryAgain;
    }
}
