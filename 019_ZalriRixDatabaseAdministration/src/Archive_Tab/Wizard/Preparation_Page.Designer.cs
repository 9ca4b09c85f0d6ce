namespace ZalriRix.DatabaseAdministration.Archive_Tab.Wizard
{
    partial class Preparation_Page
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Preparation_Page));
            this.lblCreateBackup = new System.Windows.Forms.Label();
            this.lblAuditInventory = new System.Windows.Forms.Label();
            this.lblRunMaintenance = new System.Windows.Forms.Label();
            this.lblAuditLedger = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.picCreateBackup = new System.Windows.Forms.PictureBox();
            this.picAuditInventory = new System.Windows.Forms.PictureBox();
            this.picRunMaintenance = new System.Windows.Forms.PictureBox();
            this.picAuditLedger = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pbarCreateBackup = new System.Windows.Forms.ProgressBar();
            this.pbarAuditInventory = new System.Windows.Forms.ProgressBar();
            this.pbarRunMaintenance = new System.Windows.Forms.ProgressBar();
            this.pbarAuditLedger = new System.Windows.Forms.ProgressBar();
            this.linkViewAuditLedgerResults = new System.Windows.Forms.LinkLabel();
            this.linkViewAuditInventoryResults = new System.Windows.Forms.LinkLabel();
            this.linkViewCreateBackupResults = new System.Windows.Forms.LinkLabel();
            this.btnStart = new System.Windows.Forms.Button();
            this.linkCreateBackupTryAgain = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAuditInventory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRunMaintenance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAuditLedger)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCreateBackup
            //
            this.lblCreateBackup.AutoSize = true;
            this.lblCreateBackup.Enabled = false;
            this.lblCreateBackup.Location = new System.Drawing.Point(40, 161);
            this.lblCreateBackup.Name = "lblCreateBackup";
            this.lblCreateBackup.Size = new System.Drawing.Size(77, 13);
            this.lblCreateBackup.TabIndex = 0;
            this.lblCreateBackup.Text = Preparation_Page.CREATEBACKUP_NOTRUN;
            //
            // lblAuditInventory
            //
            this.lblAuditInventory.AutoSize = true;
            this.lblAuditInventory.Enabled = false;
            this.lblAuditInventory.Location = new System.Drawing.Point(40, 119);
            this.lblAuditInventory.Name = "lblAuditInventory";
            this.lblAuditInventory.Size = new System.Drawing.Size(77, 13);
            this.lblAuditInventory.TabIndex = 1;
            this.lblAuditInventory.Text = "Audit inventory";
            //
            // lblRunMaintenance
            //
            this.lblRunMaintenance.AutoSize = true;
            this.lblRunMaintenance.Enabled = false;
            this.lblRunMaintenance.Location = new System.Drawing.Point(40, 35);
            this.lblRunMaintenance.Name = "lblRunMaintenance";
            this.lblRunMaintenance.Size = new System.Drawing.Size(92, 13);
            this.lblRunMaintenance.TabIndex = 2;
            this.lblRunMaintenance.Text = "Run Maintenance";
            //
            // lblAuditLedger
            //
            this.lblAuditLedger.AutoSize = true;
            this.lblAuditLedger.Enabled = false;
            this.lblAuditLedger.Location = new System.Drawing.Point(40, 77);
            this.lblAuditLedger.Name = "lblAuditLedger";
            this.lblAuditLedger.Size = new System.Drawing.Size(101, 13);
            this.lblAuditLedger.TabIndex = 3;
            this.lblAuditLedger.Text = "Audit general ledger";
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
            this.picCreateBackup.Location = new System.Drawing.Point(22, 160);
            this.picCreateBackup.Name = "picCreateBackup";
            this.picCreateBackup.Size = new System.Drawing.Size(16, 16);
            this.picCreateBackup.TabIndex = 8;
            this.picCreateBackup.TabStop = false;
            //
            // picAuditInventory
            //
            this.picAuditInventory.Location = new System.Drawing.Point(22, 118);
            this.picAuditInventory.Name = "picAuditInventory";
            this.picAuditInventory.Size = new System.Drawing.Size(16, 16);
            this.picAuditInventory.TabIndex = 9;
            this.picAuditInventory.TabStop = false;
            //
            // picRunMaintenance
            //
            this.picRunMaintenance.BackColor = System.Drawing.SystemColors.Control;
            this.picRunMaintenance.Location = new System.Drawing.Point(22, 34);
            this.picRunMaintenance.Name = "picRunMaintenance";
            this.picRunMaintenance.Size = new System.Drawing.Size(16, 16);
            this.picRunMaintenance.TabIndex = 10;
            this.picRunMaintenance.TabStop = false;
            //
            // picAuditLedger
            //
            this.picAuditLedger.Location = new System.Drawing.Point(22, 76);
            this.picAuditLedger.Name = "picAuditLedger";
            this.picAuditLedger.Size = new System.Drawing.Size(16, 16);
            this.picAuditLedger.TabIndex = 11;
            this.picAuditLedger.TabStop = false;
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
            this.pbarCreateBackup.Location = new System.Drawing.Point(210, 161);
            this.pbarCreateBackup.Name = "pbarCreateBackup";
            this.pbarCreateBackup.Size = new System.Drawing.Size(200, 13);
            this.pbarCreateBackup.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarCreateBackup.TabIndex = 14;
            this.pbarCreateBackup.Visible = false;
            //
            // pbarAuditInventory
            //
            this.pbarAuditInventory.Location = new System.Drawing.Point(210, 119);
            this.pbarAuditInventory.MarqueeAnimationSpeed = 50;
            this.pbarAuditInventory.Name = "pbarAuditInventory";
            this.pbarAuditInventory.Size = new System.Drawing.Size(200, 13);
            this.pbarAuditInventory.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarAuditInventory.TabIndex = 15;
            this.pbarAuditInventory.Visible = false;
            //
            // pbarRunMaintenance
            //
            this.pbarRunMaintenance.Location = new System.Drawing.Point(210, 35);
            this.pbarRunMaintenance.MarqueeAnimationSpeed = 50;
            this.pbarRunMaintenance.Name = "pbarRunMaintenance";
            this.pbarRunMaintenance.Size = new System.Drawing.Size(200, 13);
            this.pbarRunMaintenance.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarRunMaintenance.TabIndex = 16;
            this.pbarRunMaintenance.Visible = false;
            //
            // pbarAuditLedger
            //
            this.pbarAuditLedger.Location = new System.Drawing.Point(210, 77);
            this.pbarAuditLedger.MarqueeAnimationSpeed = 50;
            this.pbarAuditLedger.Name = "pbarAuditLedger";
            this.pbarAuditLedger.Size = new System.Drawing.Size(200, 13);
            this.pbarAuditLedger.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarAuditLedger.TabIndex = 17;
            this.pbarAuditLedger.Visible = false;
            //
            // linkViewAuditLedgerResults
            //
            this.linkViewAuditLedgerResults.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditLedgerResults.AutoSize = true;
            this.linkViewAuditLedgerResults.BackColor = System.Drawing.Color.Transparent;
            this.linkViewAuditLedgerResults.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditLedgerResults.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditLedgerResults.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewAuditLedgerResults.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditLedgerResults.Location = new System.Drawing.Point(210, 77);
            this.linkViewAuditLedgerResults.Name = "linkViewAuditLedgerResults";
            this.linkViewAuditLedgerResults.Size = new System.Drawing.Size(63, 13);
            this.linkViewAuditLedgerResults.TabIndex = 2;
            this.linkViewAuditLedgerResults.TabStop = true;
            this.linkViewAuditLedgerResults.Text = "View results";
            this.linkViewAuditLedgerResults.Visible = false;
            this.linkViewAuditLedgerResults.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditLedgerResults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewAuditLedgerResults_LinkClicked);
            this.linkViewAuditLedgerResults.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewAuditLedgerResults.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            //
            // linkViewAuditInventoryResults
            //
            this.linkViewAuditInventoryResults.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditInventoryResults.AutoSize = true;
            this.linkViewAuditInventoryResults.BackColor = System.Drawing.Color.Transparent;
            this.linkViewAuditInventoryResults.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditInventoryResults.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditInventoryResults.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewAuditInventoryResults.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditInventoryResults.Location = new System.Drawing.Point(210, 119);
            this.linkViewAuditInventoryResults.Name = "linkViewAuditInventoryResults";
            this.linkViewAuditInventoryResults.Size = new System.Drawing.Size(63, 13);
            this.linkViewAuditInventoryResults.TabIndex = 3;
            this.linkViewAuditInventoryResults.TabStop = true;
            this.linkViewAuditInventoryResults.Text = "View results";
            this.linkViewAuditInventoryResults.Visible = false;
            this.linkViewAuditInventoryResults.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewAuditInventoryResults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewAuditInventoryResults_LinkClicked);
            this.linkViewAuditInventoryResults.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewAuditInventoryResults.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            //
            // linkViewCreateBackupResults
            //
            this.linkViewCreateBackupResults.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateBackupResults.AutoSize = true;
            this.linkViewCreateBackupResults.BackColor = System.Drawing.Color.Transparent;
            this.linkViewCreateBackupResults.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateBackupResults.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateBackupResults.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewCreateBackupResults.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateBackupResults.Location = new System.Drawing.Point(210, 161);
            this.linkViewCreateBackupResults.Name = "linkViewCreateBackupResults";
            this.linkViewCreateBackupResults.Size = new System.Drawing.Size(63, 13);
            this.linkViewCreateBackupResults.TabIndex = 5;
            this.linkViewCreateBackupResults.TabStop = true;
            this.linkViewCreateBackupResults.Text = "View results";
            this.linkViewCreateBackupResults.Visible = false;
            this.linkViewCreateBackupResults.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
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
            // linkCreateBackupTryAgain
            //
            this.linkCreateBackupTryAgain.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkCreateBackupTryAgain.AutoSize = true;
            this.linkCreateBackupTryAgain.BackColor = System.Drawing.Color.Transparent;
            this.linkCreateBackupTryAgain.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkCreateBackupTryAgain.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkCreateBackupTryAgain.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkCreateBackupTryAgain.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkCreateBackupTryAgain.Location = new System.Drawing.Point(362, 161);
            this.linkCreateBackupTryAgain.Name = "linkCreateBackupTryAgain";
            this.linkCreateBackupTryAgain.Size = new System.Drawing.Size(51, 13);
            this.linkCreateBackupTryAgain.TabIndex = 20;
            this.linkCreateBackupTryAgain.TabStop = true;
            this.linkCreateBackupTryAgain.Text = "Try again";
            this.linkCreateBackupTryAgain.Visible = false;
            this.linkCreateBackupTryAgain.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkCreateBackupTryAgain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCreateBackupTryAgain_LinkClicked);
            this.linkCreateBackupTryAgain.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkCreateBackupTryAgain.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            //
            // Preparation_Page
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.linkCreateBackupTryAgain);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.linkViewCreateBackupResults);
            this.Controls.Add(this.linkViewAuditInventoryResults);
            this.Controls.Add(this.linkViewAuditLedgerResults);
            this.Controls.Add(this.pbarAuditLedger);
            this.Controls.Add(this.pbarRunMaintenance);
            this.Controls.Add(this.pbarAuditInventory);
            this.Controls.Add(this.pbarCreateBackup);
            this.Controls.Add(this.picAuditLedger);
            this.Controls.Add(this.picRunMaintenance);
            this.Controls.Add(this.picAuditInventory);
            this.Controls.Add(this.picCreateBackup);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblAuditLedger);
            this.Controls.Add(this.lblRunMaintenance);
            this.Controls.Add(this.lblAuditInventory);
            this.Controls.Add(this.lblCreateBackup);
            this.HelpTopicId = 1051;
            this.Name = "Preparation_Page";
            this.WizardPageDescription = "Let\'s make sure that your company data is ready. To start, click Begin Preparatio" +
    "n.";
            this.WizardPageTitle = "Preparation";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.Preparation_SetActive);
            this.WizardNext += new ZalriRix.DatabaseAdministration.WizardBase.WizardBasePageEventArgs.WizardPageEventHandler(this.Preparation_Page_WizardNext);
            this.WizardCancel += new System.ComponentModel.CancelEventHandler(this.Preparation_WizardCancel);
            this.Load += new System.EventHandler(this.Preparation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picCreateBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAuditInventory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRunMaintenance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAuditLedger)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lblCreateBackup;
        private System.Windows.Forms.Label lblAuditInventory;
        private System.Windows.Forms.Label lblRunMaintenance;
        private System.Windows.Forms.Label lblAuditLedger;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.PictureBox picCreateBackup;
        private System.Windows.Forms.PictureBox picAuditInventory;
        private System.Windows.Forms.PictureBox picRunMaintenance;
        private System.Windows.Forms.PictureBox picAuditLedger;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ProgressBar pbarCreateBackup;
        private System.Windows.Forms.ProgressBar pbarAuditInventory;
        private System.Windows.Forms.ProgressBar pbarRunMaintenance;
        private System.Windows.Forms.ProgressBar pbarAuditLedger;
        private System.Windows.Forms.LinkLabel linkViewAuditLedgerResults;
        private System.Windows.Forms.LinkLabel linkViewAuditInventoryResults;
        private System.Windows.Forms.LinkLabel linkViewCreateBackupResults;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.LinkLabel linkCreateBackupTryAgain;
    }
}
