/*
 * Each time the panel is shown it refreshes the company and task caches, then fits the prompt,
 * settings and button to SelectedOperationIndex. It lists only the companies that mode applies to.
 * Choosing a company shows its current schedule and copies it into the settings, so Modify starts
 * from it. The button then asks TaskManager to create the task (for Modify as well) or to delete
 * it. After every run the list is rebuilt from the task cache and the button is disabled until a
 * new choice, while the result message stays.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DatabaseAdministration.Common;

namespace ZalriRix.DatabaseAdministration.Scheduler_Tab
{
    /// <summary>
    /// The working panel that Main shows for the Schedule Nightly Maintenance node: a company, the
    /// time and retention of its nightly backup and maintenance task (ScheduleSettings), and the
    /// button that creates, modifies or removes that task through TaskManager.
    /// </summary>
    public class Scheduler : UserControl
    {
        /// <summary>
        /// The member order is the SelectedOperationIndex contract, the order of the node's children.
        /// </summary>
        private enum Operation
        {
            CreateSchedule,
            ModifySchedule,
            RemoveSchedule
        }

        /// <summary>
        /// Set by the caller before showing, then cast to Operation: 0 Create, 1 Modify, 2 Remove.
        /// Any other value keeps the previous prompt, lists scheduled companies and runs as a
        /// create.
        /// </summary>
        public int SelectedOperationIndex;

        /// <summary>
        /// Internal so that Admin.Tests, named in InternalsVisibleTo, can reach the controls.
        /// </summary>
        internal Label lblSelectDatabase;
        internal ComboBox cmbDatabases;
        internal Label lblCurrentSchedule;
        internal ScheduleSettings scheduleSettings1;
        internal Button btnDoIt;
        internal Label lblOutput;

        public Scheduler()
        {
            BackColor = UIManagement.WorkingAreaBackColor;
            Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Size = new Size(696, 455);

            lblSelectDatabase = new Label { AutoSize = true, ForeColor = UIManagement.EnabledTextColor, Location = new Point(38, 44) };
            // Item text is the database name, and TaskManager and the server are queried with that
            // name.
            cmbDatabases = new ComboBox { Name = "cmbDatabases", BackColor = UIManagement.ControlBackColor, DropDownStyle = ComboBoxStyle.DropDownList, FlatStyle = FlatStyle.Flat, Sorted = true, Location = new Point(264, 40), Size = new Size(388, 25), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, TabIndex = 0 };
            lblCurrentSchedule = new Label { AutoSize = true, ForeColor = UIManagement.EnabledTextColor, Location = new Point(264, 76) };
            scheduleSettings1 = new ScheduleSettings { Name = "scheduleSettings1", BackColor = UIManagement.WorkingAreaBackColor, Location = new Point(0, 110), Size = new Size(696, 148), Anchor = AnchorStyles.Left | AnchorStyles.Right, TabIndex = 1 };
            btnDoIt = new Button { Name = "btnDoIt", BackColor = UIManagement.ControlBackColor, FlatStyle = FlatStyle.Flat, ForeColor = Color.Black, Location = new Point(514, 387), Size = new Size(138, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, TabIndex = 2, UseVisualStyleBackColor = false };
            btnDoIt.FlatAppearance.BorderColor = Color.White;
            lblOutput = new Label { Name = "lblOutput", AutoSize = true, ForeColor = UIManagement.FeedbackTextColor, Location = new Point(38, 426), Anchor = AnchorStyles.Bottom | AnchorStyles.Left, UseMnemonic = false };

            cmbDatabases.SelectedIndexChanged += cmbDatabases_SelectedIndexChanged;
            btnDoIt.Click += btnDoIt_Click;
            VisibleChanged += Scheduler_VisibleChanged;
            Load += Scheduler_Load;

            Controls.AddRange(new Control[] { lblSelectDatabase, cmbDatabases, lblCurrentSchedule, scheduleSettings1, btnDoIt, lblOutput });
        }

        /// <summary>
        /// Laid out as the sibling panels are: the company list starts right of the longest prompt,
        /// and the schedule's lists line up with the button.
        /// </summary>
        private void Scheduler_Load(object sender, EventArgs e)
        {
            // The list's left edge is computed with the longest of the three prompts in the label,
            // so switching later to the shorter Create or Modify prompt does not move the list.
            // For example, a label ending at 260 pixels at DpiFactor 1.25 puts the list at 260 +
            // 12 = 272, because 10 × 1.25 = 12.5 is cast to 12.
            lblSelectDatabase.Text = "Select the company to unschedule:";
            cmbDatabases.Left = lblSelectDatabase.Right + (int)(10 * UIManagement.DpiFactor);
            // The list ends at the button's right edge, 514 + 138 = 652 as laid out, so at left
            // 272 it is 380 wide.
            cmbDatabases.Width = btnDoIt.Right - cmbDatabases.Left;
            lblCurrentSchedule.Left = cmbDatabases.Left;
            scheduleSettings1.AlignWith(btnDoIt, lblSelectDatabase.Left);
        }

        private void Scheduler_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Databases are loaded only when the cache is empty; the tasks are read anew, as
                // another program may have changed them.
                if (DatabaseManager.Databases.Count == 0)
                {
                    DatabaseManager.LoadAllDatabases();
                }
                TaskManager.LoadTasksFromScheduler();

                ConfigureFormForSelectedTask((Operation)SelectedOperationIndex);
            }
        }

        private void ConfigureFormForSelectedTask(Operation task)
        {
            switch (task)
            {
                case Operation.CreateSchedule:
                    lblSelectDatabase.Text = "Select the company to schedule:";
                    scheduleSettings1.Visible = true;
                    btnDoIt.Text = "Create Schedule";
                    break;

                case Operation.ModifySchedule:
                    lblSelectDatabase.Text = "Select the company to modify:";
                    scheduleSettings1.Visible = true;
                    btnDoIt.Text = "Modify Schedule";
                    break;

                case Operation.RemoveSchedule:
                    lblSelectDatabase.Text = "Select the company to unschedule:";
                    scheduleSettings1.Visible = false;
                    btnDoIt.Text = "Remove Schedule";
                    break;
            }

            // Reset on every show; selecting a company that has a task later overwrites them with
            // that company's values.
            scheduleSettings1.SetCombosToLastUsedValues();
            // Rebuilding the list also clears the current-schedule line and disables the button
            // until a company is chosen.
            LoadDatabaseList();
            lblOutput.Text = string.Empty;
        }

        /// <summary>
        /// Create lists the companies that have no nightly task; Modify and Remove those that have one.
        /// </summary>
        private void LoadDatabaseList()
        {
            // For Create, scheduled is false, so a company is added only when it has no task (null
            // != null is false, which equals false). For Modify and Remove, scheduled is true and
            // only companies with a task are added.
            bool scheduled = (Operation)SelectedOperationIndex != Operation.CreateSchedule;

            cmbDatabases.Items.Clear();
            foreach (NorveTor.Database.DatabaseInfo dbInfo in DatabaseManager.Databases)
            {
                if ((TaskManager.GetTaskObjectForDatabase(dbInfo.DatabaseName) != null) == scheduled)
                {
                    cmbDatabases.Items.Add(dbInfo.DatabaseName);
                }
            }

            // lblOutput is left alone here, so the last run's message survives the rebuild.
            lblCurrentSchedule.Text = string.Empty;
            btnDoIt.Enabled = false;
        }

        private void cmbDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A company listed for Create has no task, so the line stays blank and the settings
            // keep their last used values.
            TaskObject task = TaskManager.GetTaskObjectForDatabase(cmbDatabases.Text);

            lblCurrentSchedule.Text = task == null ? string.Empty : "Scheduled for " + TaskManager.GetFormattedScheduledTimeForTask(task) + ", " + TaskManager.GetFormattedBackupRetentionForTask(task);
            btnDoIt.Enabled = cmbDatabases.SelectedIndex > -1;

            // Modify starts from the company's current schedule.
            if (task != null)
            {
                // The index is the scheduled time in whole half hours, rounded down: 02:30 gives
                // 150 / 30 = 5, and 02:45 gives 165 / 30 = 5.5, cast to 5. An index past the end
                // of the time list leaves its selection alone.
                int timeIndex = (int)(task.ScheduledTime.TotalMinutes / 30);
                if (timeIndex < scheduleSettings1.cmbScheduledTime.Items.Count)
                {
                    scheduleSettings1.cmbScheduledTime.SelectedIndex = timeIndex;
                }
                // The position of MaxBackups among BackupRetention's values, in the sorted order
                // Enum.GetValues returns, selects the same position in the retention list. A count
                // that matches no member yields -1 and leaves the list unchanged.
                int retentionIndex = Array.IndexOf(Enum.GetValues(typeof(TaskManager.BackupRetention)), (TaskManager.BackupRetention)task.MaxBackups);
                if (retentionIndex > -1)
                {
                    scheduleSettings1.cmbNumberBackupsToKeep.SelectedIndex = retentionIndex;
                }
            }
        }

        private void btnDoIt_Click(object sender, EventArgs e)
        {
            RunTask((Operation)SelectedOperationIndex);
        }

        private void RunTask(Operation task)
        {
            string databaseName = cmbDatabases.Text;

            if (cmbDatabases.SelectedIndex == -1)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select a company.");
                cmbDatabases.Focus();
                return;
            }

            // The task runs as the account chosen when connecting; its password is asked for once.
            if (task != Operation.RemoveSchedule && TaskManager.userAccountForTasks != "SYSTEM" && string.IsNullOrEmpty(TaskManager.userAccountPassword))
            {
                // Reached only for Create or Modify, under an account other than SYSTEM, while no
                // password is held; cancelling the dialog ends the run before anything changes.
                using (AccountPassword accountPassword = new AccountPassword())
                {
                    if (accountPassword.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            // The cursor is set back after the try block, which the catch-all always lets the code
            // reach.
            this.Cursor = Cursors.WaitCursor;
            lblOutput.Text = string.Empty;

            try
            {
                if (task == Operation.RemoveSchedule)
                {
                    TaskObject taskObject = TaskManager.GetTaskObjectForDatabase(databaseName);
                    // One failure message covers both a company with no task in the cache and a
                    // deletion that returned false.
                    if (taskObject != null && TaskManager.DeleteTaskFromScheduler(taskObject.TaskID))
                    {
                        lblOutput.Text = "The nightly maintenance of '" + databaseName + "' has been removed";
                    }
                    else
                    {
                        lblOutput.Text = "Failed to remove the nightly maintenance of '" + databaseName + "'";
                    }
                }
                else
                {
                    // Create and Modify both go through CreateSchedule with the current settings.
                    // Success is judged by finding the company's task again afterwards, not by
                    // this call.
                    TaskManager.CreateSchedule(DatabaseManager.DataSource, databaseName, scheduleSettings1);

                    TaskObject taskObject = TaskManager.GetTaskObjectForDatabase(databaseName);
                    if (taskObject != null)
                    {
                        // The database object is disposed as soon as the property is written.
                        using (var database = Program.ConnectedServer.GetDatabase(databaseName))
                        {
                            // Records the UTC time the backup schedule was set, as New Company does.
                            database.SetExtendedProperty("Sage.SADMB_Scheduled", DateTime.UtcNow);
                        }
                        lblOutput.Text = "The nightly maintenance of '" + databaseName + "' is scheduled for " + TaskManager.GetFormattedScheduledTimeForTask(taskObject) + ", " + TaskManager.GetFormattedBackupRetentionForTask(taskObject);
                    }
                    else
                    {
                        lblOutput.Text = "Failed to schedule the nightly maintenance of '" + databaseName + "'";
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // The exception is logged, and only its message is shown.
                lblOutput.Text = "Failed: " + ex.Message;
            }

            this.Cursor = Cursors.Default;
            // In Create mode, a company that now has a task is no longer listed, since
            // LoadDatabaseList keeps only unscheduled ones.
            LoadDatabaseList();
        }
    }
}
