namespace ZalriRix.DatabaseAdministration.Archive_Tab.Wizard
{
    partial class Archive_Page : ZalriRix.DatabaseAdministration.WizardBase.WizardBasePage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

          #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Archive_Page));
            this.lblVerifyArchive = new System.Windows.Forms.Label();
            this.lblVerifyCurrentData = new System.Windows.Forms.Label();
            this.lblRemoveYear = new System.Windows.Forms.Label();
            this.lblPerformMaintenance = new System.Windows.Forms.Label();
            this.lblCreateArchive = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.picVerifyArchive = new System.Windows.Forms.PictureBox();
            this.picVerifyCurrentData = new System.Windows.Forms.PictureBox();
            this.picRemoveYear = new System.Windows.Forms.PictureBox();
            this.picPerformMaintenance = new System.Windows.Forms.PictureBox();
            this.picCreateArchive = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pbarVerifyArchive = new System.Windows.Forms.ProgressBar();
            this.pbarVerifyCurrentData = new System.Windows.Forms.ProgressBar();
            this.pbarRemoveYear = new System.Windows.Forms.ProgressBar();
            this.pbarPerformMaintenance = new System.Windows.Forms.ProgressBar();
            this.pbarCreateArchive = new System.Windows.Forms.ProgressBar();
            this.linkViewCreateArchiveReport = new System.Windows.Forms.LinkLabel();
            this.txtArchiveName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.linkViewRemoveYearReport = new System.Windows.Forms.LinkLabel();
            this.linkViewVerifyArchiveReport = new System.Windows.Forms.LinkLabel();
            this.linkViewMaintenanceReport = new System.Windows.Forms.LinkLabel();
            this.linkViewVerifyCurrentDataReport = new System.Windows.Forms.LinkLabel();
            this.linkTryAgain = new System.Windows.Forms.LinkLabel();
            this.tmrRestoreBackupAsArchive = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picVerifyArchive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVerifyCurrentData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRemoveYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPerformMaintenance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateArchive)).BeginInit();
            this.SuspendLayout();
            #region Controls
            // 
            // lblVerifyArchive
            // 
            this.lblVerifyArchive.AutoSize = true;
            this.lblVerifyArchive.Enabled = false;
            this.lblVerifyArchive.Location = new System.Drawing.Point(40, 112);
            this.lblVerifyArchive.Name = "lblVerifyArchive";
            this.lblVerifyArchive.Size = new System.Drawing.Size(117, 13);
            this.lblVerifyArchive.TabIndex = 1;
            this.lblVerifyArchive.Text = "Verify company archive";
            // 
            // lblVerifyCurrentData
            // 
            this.lblVerifyCurrentData.AutoSize = true;
            this.lblVerifyCurrentData.Enabled = false;
            this.lblVerifyCurrentData.Location = new System.Drawing.Point(40, 203);
            this.lblVerifyCurrentData.Name = "lblVerifyCurrentData";
            this.lblVerifyCurrentData.Size = new System.Drawing.Size(115, 13);
            this.lblVerifyCurrentData.TabIndex = 2;
            this.lblVerifyCurrentData.Text = "Verify current company";
            // 
            // lblRemoveYear
            // 
            this.lblRemoveYear.AutoSize = true;
            this.lblRemoveYear.Enabled = false;
            this.lblRemoveYear.Location = new System.Drawing.Point(40, 142);
            this.lblRemoveYear.Name = "lblRemoveYear";
            this.lblRemoveYear.Size = new System.Drawing.Size(97, 13);
            this.lblRemoveYear.TabIndex = 3;
            this.lblRemoveYear.Text = "Remove fiscal year";
            // 
            // lblPerformMaintenance
            // 
            this.lblPerformMaintenance.AutoSize = true;
            this.lblPerformMaintenance.Enabled = false;
            this.lblPerformMaintenance.Location = new System.Drawing.Point(40, 173);
            this.lblPerformMaintenance.Name = "lblPerformMaintenance";
            this.lblPerformMaintenance.Size = new System.Drawing.Size(135, 13);
            this.lblPerformMaintenance.TabIndex = 4;
            this.lblPerformMaintenance.Text = "Perform maintenance tasks";
            // 
            // lblCreateArchive
            // 
            this.lblCreateArchive.AutoSize = true;
            this.lblCreateArchive.Enabled = false;
            this.lblCreateArchive.Location = new System.Drawing.Point(40, 81);
            this.lblCreateArchive.Name = "lblCreateArchive";
            this.lblCreateArchive.Size = new System.Drawing.Size(122, 13);
            this.lblCreateArchive.TabIndex = 5;
            this.lblCreateArchive.Text = "Create company archive";
            // 
            // btnStart
            // 
            this.btnStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.btnStart.Location = new System.Drawing.Point(40, 245);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(135, 25);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Begin Archiving";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // picVerifyArchive
            // 
            this.picVerifyArchive.Location = new System.Drawing.Point(22, 111);
            this.picVerifyArchive.Name = "picVerifyArchive";
            this.picVerifyArchive.Size = new System.Drawing.Size(16, 16);
            this.picVerifyArchive.TabIndex = 9;
            this.picVerifyArchive.TabStop = false;
            // 
            // picVerifyCurrentData
            // 
            this.picVerifyCurrentData.Location = new System.Drawing.Point(22, 202);
            this.picVerifyCurrentData.Name = "picVerifyCurrentData";
            this.picVerifyCurrentData.Size = new System.Drawing.Size(16, 16);
            this.picVerifyCurrentData.TabIndex = 10;
            this.picVerifyCurrentData.TabStop = false;
            // 
            // picRemoveYear
            // 
            this.picRemoveYear.Location = new System.Drawing.Point(22, 141);
            this.picRemoveYear.Name = "picRemoveYear";
            this.picRemoveYear.Size = new System.Drawing.Size(16, 16);
            this.picRemoveYear.TabIndex = 11;
            this.picRemoveYear.TabStop = false;
            // 
            // picPerformMaintenance
            // 
            this.picPerformMaintenance.Location = new System.Drawing.Point(22, 172);
            this.picPerformMaintenance.Name = "picPerformMaintenance";
            this.picPerformMaintenance.Size = new System.Drawing.Size(16, 16);
            this.picPerformMaintenance.TabIndex = 12;
            this.picPerformMaintenance.TabStop = false;
            // 
            // picCreateArchive
            // 
            this.picCreateArchive.Location = new System.Drawing.Point(22, 80);
            this.picCreateArchive.Name = "picCreateArchive";
            this.picCreateArchive.Size = new System.Drawing.Size(16, 16);
            this.picCreateArchive.TabIndex = 13;
            this.picCreateArchive.TabStop = false;
            // 
            // imageList1
            //
            this.imageList1.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList1.ImageStream"));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ok.png");
            this.imageList1.Images.SetKeyName(1, "warning.png");
            this.imageList1.Images.SetKeyName(2, "failed.png");
            // 
            // pbarVerifyArchive
            // 
            this.pbarVerifyArchive.Location = new System.Drawing.Point(220, 112);
            this.pbarVerifyArchive.Name = "pbarVerifyArchive";
            this.pbarVerifyArchive.Size = new System.Drawing.Size(190, 13);
            this.pbarVerifyArchive.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarVerifyArchive.TabIndex = 15;
            this.pbarVerifyArchive.Visible = false;
            // 
            // pbarVerifyCurrentData
            // 
            this.pbarVerifyCurrentData.Location = new System.Drawing.Point(220, 203);
            this.pbarVerifyCurrentData.Name = "pbarVerifyCurrentData";
            this.pbarVerifyCurrentData.Size = new System.Drawing.Size(190, 13);
            this.pbarVerifyCurrentData.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbarVerifyCurrentData.TabIndex = 16;
            this.pbarVerifyCurrentData.Visible = false;
            // 
            // pbarRemoveYear
            // 
            this.pbarRemoveYear.Location = new System.Drawing.Point(220, 142);
            this.pbarRemoveYear.Name = "pbarRemoveYear";
            this.pbarRemoveYear.Size = new System.Drawing.Size(190, 13);
            this.pbarRemoveYear.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbarRemoveYear.TabIndex = 17;
            this.pbarRemoveYear.Visible = false;
            // 
            // pbarPerformMaintenance
            // 
            this.pbarPerformMaintenance.Location = new System.Drawing.Point(220, 173);
            this.pbarPerformMaintenance.Name = "pbarPerformMaintenance";
            this.pbarPerformMaintenance.Size = new System.Drawing.Size(190, 13);
            this.pbarPerformMaintenance.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbarPerformMaintenance.TabIndex = 18;
            this.pbarPerformMaintenance.Visible = false;
            // 
            // pbarCreateArchive
            // 
            this.pbarCreateArchive.Location = new System.Drawing.Point(220, 81);
            this.pbarCreateArchive.Name = "pbarCreateArchive";
            this.pbarCreateArchive.Size = new System.Drawing.Size(190, 13);
            this.pbarCreateArchive.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbarCreateArchive.TabIndex = 19;
            this.pbarCreateArchive.Visible = false;
            // 
            // linkViewCreateArchiveReport
            // 
            this.linkViewCreateArchiveReport.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateArchiveReport.AutoSize = true;
            this.linkViewCreateArchiveReport.BackColor = System.Drawing.Color.Transparent;
            this.linkViewCreateArchiveReport.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateArchiveReport.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateArchiveReport.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewCreateArchiveReport.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateArchiveReport.Location = new System.Drawing.Point(220, 81);
            this.linkViewCreateArchiveReport.Name = "linkViewCreateArchiveReport";
            this.linkViewCreateArchiveReport.Size = new System.Drawing.Size(63, 13);
            this.linkViewCreateArchiveReport.TabIndex = 2;
            this.linkViewCreateArchiveReport.TabStop = true;
            this.linkViewCreateArchiveReport.Text = "View results";
            this.linkViewCreateArchiveReport.Visible = false;
            this.linkViewCreateArchiveReport.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewCreateArchiveReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewCreateArchiveReport_LinkClicked);
            this.linkViewCreateArchiveReport.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewCreateArchiveReport.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // txtArchiveName
            // 
            this.txtArchiveName.Location = new System.Drawing.Point(206, 32);
            this.txtArchiveName.Name = "txtArchiveName";
            this.txtArchiveName.Size = new System.Drawing.Size(204, 20);
            this.txtArchiveName.TabIndex = 0;
            this.txtArchiveName.TextChanged += new System.EventHandler(this.txtArchiveFolder_TextChanged);
            this.txtArchiveName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtArchiveFolder_KeyDown);
            this.txtArchiveName.Leave += new System.EventHandler(this.txtArchiveFolder_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 13);
            this.label1.TabIndex = 24;
            this.label1.Text = "* Enter name for company archive";
            // 
            // linkViewRemoveYearReport
            // 
            this.linkViewRemoveYearReport.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewRemoveYearReport.AutoSize = true;
            this.linkViewRemoveYearReport.BackColor = System.Drawing.Color.Transparent;
            this.linkViewRemoveYearReport.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewRemoveYearReport.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewRemoveYearReport.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewRemoveYearReport.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewRemoveYearReport.Location = new System.Drawing.Point(220, 142);
            this.linkViewRemoveYearReport.Name = "linkViewRemoveYearReport";
            this.linkViewRemoveYearReport.Size = new System.Drawing.Size(63, 13);
            this.linkViewRemoveYearReport.TabIndex = 4;
            this.linkViewRemoveYearReport.TabStop = true;
            this.linkViewRemoveYearReport.Text = "View results";
            this.linkViewRemoveYearReport.Visible = false;
            this.linkViewRemoveYearReport.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewRemoveYearReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewRemoveYearReport_LinkClicked);
            this.linkViewRemoveYearReport.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewRemoveYearReport.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // linkViewVerifyArchiveReport
            // 
            this.linkViewVerifyArchiveReport.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyArchiveReport.AutoSize = true;
            this.linkViewVerifyArchiveReport.BackColor = System.Drawing.Color.Transparent;
            this.linkViewVerifyArchiveReport.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyArchiveReport.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyArchiveReport.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewVerifyArchiveReport.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyArchiveReport.Location = new System.Drawing.Point(220, 112);
            this.linkViewVerifyArchiveReport.Name = "linkViewVerifyArchiveReport";
            this.linkViewVerifyArchiveReport.Size = new System.Drawing.Size(63, 13);
            this.linkViewVerifyArchiveReport.TabIndex = 5;
            this.linkViewVerifyArchiveReport.TabStop = true;
            this.linkViewVerifyArchiveReport.Text = "View results";
            this.linkViewVerifyArchiveReport.Visible = false;
            this.linkViewVerifyArchiveReport.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyArchiveReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewVerifyArchiveReport_LinkClicked);
            this.linkViewVerifyArchiveReport.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewVerifyArchiveReport.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // linkViewMaintenanceReport
            // 
            this.linkViewMaintenanceReport.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewMaintenanceReport.AutoSize = true;
            this.linkViewMaintenanceReport.BackColor = System.Drawing.Color.Transparent;
            this.linkViewMaintenanceReport.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewMaintenanceReport.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewMaintenanceReport.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewMaintenanceReport.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewMaintenanceReport.Location = new System.Drawing.Point(220, 173);
            this.linkViewMaintenanceReport.Name = "linkViewMaintenanceReport";
            this.linkViewMaintenanceReport.Size = new System.Drawing.Size(63, 13);
            this.linkViewMaintenanceReport.TabIndex = 6;
            this.linkViewMaintenanceReport.TabStop = true;
            this.linkViewMaintenanceReport.Text = "View results";
            this.linkViewMaintenanceReport.Visible = false;
            this.linkViewMaintenanceReport.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewMaintenanceReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewMaintenanceReport_LinkClicked);
            this.linkViewMaintenanceReport.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewMaintenanceReport.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // linkViewVerifyCurrentDataReport
            // 
            this.linkViewVerifyCurrentDataReport.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyCurrentDataReport.AutoSize = true;
            this.linkViewVerifyCurrentDataReport.BackColor = System.Drawing.Color.Transparent;
            this.linkViewVerifyCurrentDataReport.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyCurrentDataReport.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyCurrentDataReport.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkViewVerifyCurrentDataReport.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyCurrentDataReport.Location = new System.Drawing.Point(220, 203);
            this.linkViewVerifyCurrentDataReport.Name = "linkViewVerifyCurrentDataReport";
            this.linkViewVerifyCurrentDataReport.Size = new System.Drawing.Size(63, 13);
            this.linkViewVerifyCurrentDataReport.TabIndex = 7;
            this.linkViewVerifyCurrentDataReport.TabStop = true;
            this.linkViewVerifyCurrentDataReport.Text = "View results";
            this.linkViewVerifyCurrentDataReport.Visible = false;
            this.linkViewVerifyCurrentDataReport.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkViewVerifyCurrentDataReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewVerifyCurrentDataReport_LinkClicked);
            this.linkViewVerifyCurrentDataReport.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkViewVerifyCurrentDataReport.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // linkTryAgain
            // 
            this.linkTryAgain.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkTryAgain.AutoSize = true;
            this.linkTryAgain.BackColor = System.Drawing.Color.Transparent;
            this.linkTryAgain.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkTryAgain.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.linkTryAgain.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkTryAgain.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkTryAgain.Location = new System.Drawing.Point(361, 81);
            this.linkTryAgain.Name = "linkTryAgain";
            this.linkTryAgain.Size = new System.Drawing.Size(51, 13);
            this.linkTryAgain.TabIndex = 3;
            this.linkTryAgain.TabStop = true;
            this.linkTryAgain.Text = "Try again";
            this.linkTryAgain.Visible = false;
            this.linkTryAgain.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkTryAgain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTryAgain_LinkClicked);
            this.linkTryAgain.MouseEnter += new System.EventHandler(this.linkLabel_MouseEnter);
            this.linkTryAgain.MouseLeave += new System.EventHandler(this.linkLabel_MouseLeave);
            // 
            // tmrRestoreBackupAsArchive
            // 
            this.tmrRestoreBackupAsArchive.Interval = 6000;
            this.tmrRestoreBackupAsArchive.Tick += new System.EventHandler(this.tmrRestoreBackupAsArchive_Tick);
            // 
            // Archive_Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.linkTryAgain);
            this.Controls.Add(this.linkViewVerifyCurrentDataReport);
            this.Controls.Add(this.linkViewMaintenanceReport);
            this.Controls.Add(this.linkViewVerifyArchiveReport);
            this.Controls.Add(this.linkViewRemoveYearReport);
            this.Controls.Add(this.txtArchiveName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkViewCreateArchiveReport);
            this.Controls.Add(this.pbarCreateArchive);
            this.Controls.Add(this.pbarPerformMaintenance);
            this.Controls.Add(this.pbarRemoveYear);
            this.Controls.Add(this.pbarVerifyCurrentData);
            this.Controls.Add(this.pbarVerifyArchive);
            this.Controls.Add(this.picCreateArchive);
            this.Controls.Add(this.picPerformMaintenance);
            this.Controls.Add(this.picRemoveYear);
            this.Controls.Add(this.picVerifyCurrentData);
            this.Controls.Add(this.picVerifyArchive);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lblCreateArchive);
            this.Controls.Add(this.lblPerformMaintenance);
            this.Controls.Add(this.lblRemoveYear);
            this.Controls.Add(this.lblVerifyCurrentData);
            this.Controls.Add(this.lblVerifyArchive);
            this.HelpTopicId = 1055;
            this.Name = "Archive_Page";
            this.WizardPageDescription = "Now let\'s actually archive the year. Enter an archive name and click Begin Archiving.";
            this.WizardPageTitle = "Archive Data";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.ArchiveYear_SetActive);
            this.WizardBack += new ZalriRix.DatabaseAdministration.WizardBase.WizardBasePageEventArgs.WizardPageEventHandler(this.ArchiveYear_Page_WizardBack);
            this.WizardNext += new ZalriRix.DatabaseAdministration.WizardBase.WizardBasePageEventArgs.WizardPageEventHandler(this.ArchiveYear_Page_WizardNext);
            this.WizardCancel += new System.ComponentModel.CancelEventHandler(this.ArchiveYear_WizardCancel);
            this.Load+=new System.EventHandler(this.ArchiveYear_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picVerifyArchive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVerifyCurrentData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRemoveYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPerformMaintenance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateArchive)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            #endregion
        }
        #endregion

        #region Vars

        private System.Windows.Forms.Label lblVerifyArchive;
        private System.Windows.Forms.Label lblVerifyCurrentData;
        private System.Windows.Forms.Label lblRemoveYear;
        private System.Windows.Forms.Label lblPerformMaintenance;
        private System.Windows.Forms.Label lblCreateArchive;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.PictureBox picVerifyArchive;
        private System.Windows.Forms.PictureBox picVerifyCurrentData;
        private System.Windows.Forms.PictureBox picRemoveYear;
        private System.Windows.Forms.PictureBox picPerformMaintenance;
        private System.Windows.Forms.PictureBox picCreateArchive;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ProgressBar pbarVerifyArchive;
        private System.Windows.Forms.ProgressBar pbarVerifyCurrentData;
        private System.Windows.Forms.ProgressBar pbarRemoveYear;
        private System.Windows.Forms.ProgressBar pbarPerformMaintenance;
        private System.Windows.Forms.ProgressBar pbarCreateArchive;
        private System.Windows.Forms.LinkLabel linkViewCreateArchiveReport;
        private System.Windows.Forms.TextBox txtArchiveName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkViewRemoveYearReport;
        private System.Windows.Forms.LinkLabel linkViewVerifyArchiveReport;
        private System.Windows.Forms.LinkLabel linkViewMaintenanceReport;
        private System.Windows.Forms.LinkLabel linkViewVerifyCurrentDataReport;
        private System.Windows.Forms.LinkLabel linkTryAgain;
        private System.Windows.Forms.Timer tmrRestoreBackupAsArchive;
        #endregion
    }
}
