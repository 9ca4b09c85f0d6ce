using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DatabaseAdministration.Archive_Tab.Wizard;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.Messaging;

// The payroll-year archive's test (tests/Admin.Tests) runs ArchivePayroll as this panel does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Admin.Tests")]

namespace ZalriRix.DatabaseAdministration.Archive_Tab
{
    /// <summary>
    /// The working panel that Main shows for this tree node; Main sets only which operation is selected.
    /// </summary>
    public partial class Archive : UserControl
    {
        /// <summary>
        /// The two tasks of the tree's Archive Company Data node, in its order.
        /// </summary>
        private enum Operation
        {
            ArchiveOldestFiscalYear = 0,
            ArchiveOldestPayrollYear = 1,
        }

        public int SelectedOperationIndex;

        /// <summary>
        /// The year the selected operation archives in the chosen company; 0 when it has none.
        /// </summary>
        private int yearToArchive;

        private bool hasSnapShots;

        /// <summary>
        /// One choice a status, as the wizard's Payroll Options page gives it: None, All or
        /// Inactive only (the wizard's default).
        /// </summary>
        private readonly Dictionary<EmployeeRemoval.EmployeeStatus, ComboBox> employeeRemovalChoices = new Dictionary<EmployeeRemoval.EmployeeStatus, ComboBox>();

        public Archive()
        {
            InitializeComponent();
            AddEmployeeRemovalChoice(EmployeeRemoval.EmployeeStatus.Quit, "Quit:");
            AddEmployeeRemovalChoice(EmployeeRemoval.EmployeeStatus.LaidOff, "Laid Off:");
            AddEmployeeRemovalChoice(EmployeeRemoval.EmployeeStatus.Terminated, "Terminated:");
            AddEmployeeRemovalChoice(EmployeeRemoval.EmployeeStatus.Deceased, "Deceased:");
            AddEmployeeRemovalChoice(EmployeeRemoval.EmployeeStatus.Retired, "Retired:");
        }

        private void AddEmployeeRemovalChoice(EmployeeRemoval.EmployeeStatus status, string text)
        {
            int top = lblEmployeeRemoval.Bottom + 8 + employeeRemovalChoices.Count * 32;
            Label label = new Label { Text = text, AutoSize = true, ForeColor = Color.White, Location = new Point(lblEmployeeRemoval.Left + 20, top + 4) };
            ComboBox choice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, FlatStyle = FlatStyle.Flat, BackColor = Color.LightGray, Location = new Point(txtArchiveName.Left, top), Width = 160, Name = "cmbRemove" + status };
            choice.Items.AddRange(new object[] { "None", "All", "Inactive only" });
            choice.SelectedIndex = 2;
            pnlPayrollOptions.Controls.Add(label);
            pnlPayrollOptions.Controls.Add(choice);
            employeeRemovalChoices.Add(status, choice);
        }

        private Operation SelectedOperation
        {
            get { return (Operation)SelectedOperationIndex; }
        }

        private void Archive_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                return;
            }

            // As on the sibling panels: a panel of the background colour covers the controls while
            // they are laid out for the selected operation.
            using (Panel pnl = new Panel())
            {
                pnl.BackColor = BackColor;
                pnl.Location = Location;
                pnl.Parent = this;
                pnl.Size = Size;
                pnl.BringToFront();
                Application.DoEvents();
                Thread.Sleep(200);

                if (DatabaseManager.Databases.Count == 0)
                {
                    DatabaseManager.LoadAllDatabases();
                }

                bool isPayroll = SelectedOperation == Operation.ArchiveOldestPayrollYear;
                pnlPayrollOptions.Visible = isPayroll;
                chkIncludePayroll.Visible = !isPayroll;
                btnArchive.Text = isPayroll ? "Archive Oldest Payroll Year" : "Archive Oldest Fiscal Year";
                progressBar1.Visible = false;
                lblOutput.Text = string.Empty;
                lblYear.Text = string.Empty;
                yearToArchive = 0;

                // Reloaded on every show, so that companies added elsewhere (an archive just made)
                // are listed.
                cmbDatabases.Items.Clear();
                foreach (DatabaseInfo database in DatabaseManager.Databases)
                {
                    cmbDatabases.Items.Add(database.DatabaseName);
                }
                SetArchiveButtonEnablement();
                Application.DoEvents();
            }
        }

        private void cmbDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblOutput.Text = string.Empty;
            yearToArchive = 0;
            if (cmbDatabases.SelectedIndex > -1)
            {
                string companyName = cmbDatabases.SelectedItem.ToString();
                try
                {
                    using (Database database = Program.ConnectedServer.GetDatabase(companyName))
                    using (Connection connection = database.CreateConnection())
                    {
                        if (SelectedOperation == Operation.ArchiveOldestPayrollYear)
                        {
                            yearToArchive = ArchivePayroll.DetermineArchiveYear(connection, out hasSnapShots);
                            lblYear.Text = yearToArchive > 0 ? "Oldest payroll year: " + yearToArchive : "The company has no payroll records to archive.";
                        }
                        else
                        {
                            // As 1-6 has it: the oldest of the fiscal years, and only while the
                            // company holds more than one.
                            List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(connection, false);
                            yearToArchive = fiscalYears.Count > 1 ? fiscalYears[0] : 0;
                            lblYear.Text = yearToArchive > 0 ? "Oldest fiscal year: " + yearToArchive : "The company has only one fiscal year; there is none to archive.";
                        }
                    }
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                    lblYear.Text = "Unable to read '" + companyName + "'. " + ex.Message;
                }
            }
            SetArchiveButtonEnablement();
        }

        private void txtArchiveName_TextChanged(object sender, EventArgs e)
        {
            SetArchiveButtonEnablement();
        }

        private void txtArchiveName_Leave(object sender, EventArgs e)
        {
            txtArchiveName.Text = txtArchiveName.Text.Trim();
        }

        private void SetArchiveButtonEnablement()
        {
            btnArchive.Enabled = cmbDatabases.SelectedIndex > -1 && yearToArchive > 0 &&
                (SelectedOperation != Operation.ArchiveOldestPayrollYear || txtArchiveName.Text.Trim().Length > 0);
        }

        private void btnArchive_Click(object sender, EventArgs e)
        {
            string companyName = cmbDatabases.SelectedItem.ToString();
            if (SelectedOperation == Operation.ArchiveOldestPayrollYear)
            {
                ArchiveOldestPayrollYear(companyName);
            }
            else
            {
                ArchiveOldestFiscalYear(companyName);
            }
        }

        /// <summary>
        /// Runs the fiscal-year archive wizard on the company; the wizard asks for the archive's
        /// name and closes the company again when it closes.
        /// </summary>
        private void ArchiveOldestFiscalYear(string companyName)
        {
            lblOutput.Text = string.Empty;
            DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(companyName));
            int archivedYear = yearToArchive;
            using (ArchiveFiscalYear wizard = new ArchiveFiscalYear(chkIncludePayroll.Checked))
            {
                wizard.companyDatabaseName = companyName;
                wizard.fiscalYearToArchive = archivedYear;
                bool archived = wizard.ShowDialog(FindForm()) == DialogResult.OK;
                DatabaseManager.CloseCommunicationWithDatabase();
                // The company's years are read again first, since that clears the output.
                DatabaseManager.LoadAllDatabases();
                cmbDatabases_SelectedIndexChanged(cmbDatabases, EventArgs.Empty);
                if (archived)
                {
                    lblOutput.Text = "Fiscal year " + archivedYear + " of '" + companyName + "' archived as '" + wizard.archiveDatabaseName + "'";
                }
            }
        }

        private void ArchiveOldestPayrollYear(string companyName)
        {
            string archiveName = txtArchiveName.Text.Trim();
            string reason;
            if (TabPageUtilities.IsValidCompanyName(archiveName, out reason) != IsValidDatabaseNameResult.OK)
            {
                MBMessageBox.mbMsgBox("The name for the archive is not valid. " + reason, MsgBoxFlags.Critical);
                txtArchiveName.Focus();
                return;
            }
            if (Program.ConnectedServer.DoesDatabaseExist(archiveName))
            {
                MBMessageBox.mbMsgBox("The name for the archive already exists. You need to enter a new name.", MsgBoxFlags.Critical);
                txtArchiveName.Focus();
                return;
            }
            if (MBMessageBox.mbMsgBox("You are about to archive the payroll data for " + yearToArchive + ". The payroll records for the year will be removed from '" + companyName + "'." +
                "\r\n\r\nReminder: You should have at least one backup before proceeding.\r\n\r\nDo you want to continue?", MsgBoxFlags.YesNo | MsgBoxFlags.DefaultButton2) != DialogResult.Yes)
            {
                return;
            }

            List<EmployeeRemoval> employeeRemovals = new List<EmployeeRemoval>();
            foreach (KeyValuePair<EmployeeRemoval.EmployeeStatus, ComboBox> choice in employeeRemovalChoices)
            {
                if (choice.Value.SelectedIndex > 0)
                {
                    employeeRemovals.Add(new EmployeeRemoval(choice.Key, choice.Value.SelectedIndex == 1, choice.Value.SelectedIndex == 2));
                }
            }

            btnArchive.Enabled = false;
            cmbDatabases.Enabled = false;
            pnlPayrollOptions.Enabled = false;
            progressBar1.Value = 0;
            progressBar1.Visible = true;
            int numberEmployeesRemoved;
            int numberEmployeesInactivated;
            string failureMessage;
            ArchivePayroll.Result result = ArchivePayroll.Archive(companyName, archiveName, yearToArchive, hasSnapShots, employeeRemovals,
                chkApproveEachEmployeeRemoval.Checked, out numberEmployeesRemoved, out numberEmployeesInactivated, lblOutput, progressBar1,
                FindForm(), out failureMessage);
            progressBar1.Visible = false;
            cmbDatabases.Enabled = true;
            pnlPayrollOptions.Enabled = true;
            int archivedYear = yearToArchive;
            // The company's years are read again first, since that clears the output.
            DatabaseManager.LoadAllDatabases();
            cmbDatabases_SelectedIndexChanged(cmbDatabases, EventArgs.Empty);

            switch (result)
            {
                case ArchivePayroll.Result.Success:
                    lblOutput.Text = "Payroll year " + archivedYear + " archived as '" + archiveName + "': " + numberEmployeesRemoved + " employees removed, " +
                        numberEmployeesInactivated + " made inactive";
                    break;
                case ArchivePayroll.Result.NoPayrollRecordsFound:
                    lblOutput.Text = "There are no payroll records to archive";
                    break;
                case ArchivePayroll.Result.FailedToBackupCompany:
                    lblOutput.Text = "Unable to back up '" + companyName + "'";
                    break;
                case ArchivePayroll.Result.FailedToCreateArchive:
                    lblOutput.Text = "Unable to create the payroll archive";
                    break;
                default:
                    lblOutput.Text = "Unable to remove the archived payroll from '" + companyName + "'";
                    break;
            }
            lblOutput.Refresh();
            if (failureMessage.Length > 0)
            {
                MBMessageBox.mbMsgBox(failureMessage);
            }
        }
    }
}
