/*
 * Shows the archive wizard's closing page. Each time it becomes active, it rebuilds the summary
 * from the fiscal year, archive name and backup file held on the ArchiveFiscalYear form, and sets
 * the checkbox from that form's saveTempBackupOnExit. When the user clicks Finish, the checkbox
 * state is written back to saveTempBackupOnExit, so the user's choice reaches the wizard only
 * through Finish.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ZalriRix.DatabaseAdministration.WizardBase;

namespace ZalriRix.DatabaseAdministration.Archive_Tab.Wizard
{
    /// <summary>
    /// The wizard's last page: what was archived and where, and whether the temporary backup the
    /// Preparation page made is kept when the wizard closes (wizard.saveTempBackupOnExit).
    /// </summary>
    [DefaultEvent("SetActive")]
    public class Finished_Page : WizardBasePage
    {
        private ArchiveFiscalYear wizard;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.CheckBox chkKeepBackup;

        public Finished_Page()
        {
            InitializeComponent();
        }

        private void Finished_Load(object sender, EventArgs e)
        {
            // SetActive reads this field, so Load must have run before the page is first shown.
            wizard = (ArchiveFiscalYear)this.ParentForm;
        }

        private void Finished_SetActive(object sender, CancelEventArgs e)
        {
            lblSummary.Text = "Fiscal year " + wizard.fiscalYearToArchive.ToString() + " has been archived in the company '" + wizard.archiveDatabaseName +
                "' and removed from the current company." + Environment.NewLine + Environment.NewLine +
                "REMINDER: You should make a backup of the current company and of the archive before resuming work.";
            chkKeepBackup.Text = "Keep the temporary backup " + wizard.backupFile;
            // Taken from the wizard on every activation, so the box starts from the wizard's
            // current choice.
            chkKeepBackup.Checked = wizard.saveTempBackupOnExit;
            // The year is gone from the current company, so there is no way back.
            SetWizardButtons(WizardButtons.Finish);
        }

        private void Finished_WizardFinish(object sender, WizardBasePageEventArgs e)
        {
            // Unchecking the box sets the flag to false, so the wizard is told not to keep the
            // backup.
            wizard.saveTempBackupOnExit = chkKeepBackup.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSummary = new System.Windows.Forms.Label();
            this.chkKeepBackup = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblSummary
            // 
            this.lblSummary.Location = new System.Drawing.Point(22, 20);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(400, 110);
            this.lblSummary.TabIndex = 0;
            // 
            // chkKeepBackup
            // 
            this.chkKeepBackup.Location = new System.Drawing.Point(22, 150);
            this.chkKeepBackup.Name = "chkKeepBackup";
            this.chkKeepBackup.Size = new System.Drawing.Size(400, 45);
            this.chkKeepBackup.TabIndex = 1;
            this.chkKeepBackup.UseVisualStyleBackColor = true;
            // 
            // Finished_Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.chkKeepBackup);
            this.Controls.Add(this.lblSummary);
            // No help topic: the sources name the Preparation (1051), Maintenance (1053) and Archive (1055) pages only.
            this.Name = "Finished_Page";
            this.WizardPageDescription = "The fiscal year has been archived. To close the wizard, click Finish.";
            this.WizardPageTitle = "Finished";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.Finished_SetActive);
            this.WizardFinish += new WizardBasePageEventArgs.WizardPageEventHandler(this.Finished_WizardFinish);
            this.Load += new System.EventHandler(this.Finished_Load);
            this.ResumeLayout(false);
        }
    }
}
