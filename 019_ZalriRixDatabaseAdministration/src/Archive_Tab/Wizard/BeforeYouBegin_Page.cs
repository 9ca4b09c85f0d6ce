/*
 * Shows the archive wizard's opening page. On load it puts the fiscal year being archived into the
 * introduction text. When shown it offers only Next, Cancel and Help, and on cancel it asks the
 * user to confirm before the wizard closes. The page reads its year from the ArchiveFiscalYear
 * form that hosts it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ZalriRix.Messaging;
using ZalriRix.DatabaseAdministration.WizardBase;

namespace ZalriRix.DatabaseAdministration.Archive_Tab.Wizard
{
    /// <summary>
    /// The wizard's first page: what archiving the fiscal year does, in the order of the pages
    /// that follow, and what to have done before starting.
    /// </summary>
    [DefaultEvent("SetActive")]
    public class BeforeYouBegin_Page : WizardBasePage
    {
        private ArchiveFiscalYear wizard;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblIntroduction;
        private System.Windows.Forms.Label lblSteps;
        private System.Windows.Forms.Label lblReminder;

        public BeforeYouBegin_Page()
        {
            InitializeComponent();
        }

        private void BeforeYouBegin_Load(object sender, EventArgs e)
        {
            // The page must be hosted by an ArchiveFiscalYear form; any other parent makes this
            // cast throw.
            wizard = (ArchiveFiscalYear)this.ParentForm;
            // The year is known only once the caller has set it on the wizard.
            lblIntroduction.Text = lblIntroduction.Text.Replace("XXXX", wizard.fiscalYearToArchive.ToString());
        }

        private void BeforeYouBegin_SetActive(object sender, CancelEventArgs e)
        {
            // Back is left out because no page comes before this one.
            SetWizardButtons(WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help);
        }

        private void BeforeYouBegin_WizardCancel(object sender, CancelEventArgs e)
        {
            // Nothing has been done yet, but the user confirms as on the other pages.
            if (MBMessageBox.mbMsgBox("Are you sure you want to cancel the wizard?", 4) == MBMessageBox.mbNo)
            {
                // Setting Cancel keeps the wizard open; any other answer lets the cancel go ahead.
                e.Cancel = true;
            }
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
            this.lblIntroduction = new System.Windows.Forms.Label();
            this.lblSteps = new System.Windows.Forms.Label();
            this.lblReminder = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblIntroduction
            // 
            this.lblIntroduction.Location = new System.Drawing.Point(22, 20);
            this.lblIntroduction.Name = "lblIntroduction";
            this.lblIntroduction.Size = new System.Drawing.Size(400, 42);
            this.lblIntroduction.TabIndex = 0;
            this.lblIntroduction.Text = "This wizard copies your company into an archive company that keeps fiscal year XXXX, " +
    "and then removes fiscal year XXXX from your current company.";
            // 
            // lblSteps
            // 
            this.lblSteps.Location = new System.Drawing.Point(22, 70);
            this.lblSteps.Name = "lblSteps";
            this.lblSteps.Size = new System.Drawing.Size(400, 110);
            this.lblSteps.TabIndex = 1;
            this.lblSteps.Text = "The wizard will:\r\n" +
    "   \u2022 Prepare the company: rebuild indexes, search for unprinted checks, audit the ledger and inventory, and create a temporary backup.\r\n" +
    "   \u2022 Let you choose maintenance tasks to perform on the current company.\r\n" +
    "   \u2022 Create and verify the archive, remove the fiscal year and verify the current company.";
            // 
            // lblReminder
            // 
            this.lblReminder.Location = new System.Drawing.Point(22, 190);
            this.lblReminder.Name = "lblReminder";
            this.lblReminder.Size = new System.Drawing.Size(400, 45);
            this.lblReminder.TabIndex = 2;
            this.lblReminder.Text = "Before you begin, make sure that all other users have left this company and that you " +
    "have at least one backup of the company data. To continue, click Next.";
            // 
            // BeforeYouBegin_Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.lblReminder);
            this.Controls.Add(this.lblSteps);
            this.Controls.Add(this.lblIntroduction);
            // No help topic: the sources name the Preparation (1051), Maintenance (1053) and Archive (1055) pages only.
            this.Name = "BeforeYouBegin_Page";
            this.WizardPageDescription = "Archiving moves a fiscal year out of your current company into an archive company.";
            this.WizardPageTitle = "Before You Begin";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.BeforeYouBegin_SetActive);
            this.WizardCancel += new System.ComponentModel.CancelEventHandler(this.BeforeYouBegin_WizardCancel);
            this.Load += new System.EventHandler(this.BeforeYouBegin_Load);
            this.ResumeLayout(false);
        }
    }
}
