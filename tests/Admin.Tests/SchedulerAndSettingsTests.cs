/*
 * Drives the Scheduler and Advanced Settings panels inside a real form and checks the results
 * through the TaskManager and BackupSettings calls the application itself uses. ShowOperation puts
 * a panel into a chosen operation by hiding it, setting its operation index and showing it again.
 * The scheduler test makes a company, then creates, modifies and removes its maintenance task in
 * that order, reloading tasks from the store that TASKSCHEDULER_STORE points at after each step.
 * The settings test points the product share at a temp folder, so the saved settings land there.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DatabaseAdministration;
using ZalriRix.DatabaseAdministration.AdvancedSettings_Tab;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DatabaseAdministration.Scheduler_Tab;
using ZalriRix.PathUtilities;

namespace Admin.Tests
{
    /// <summary>
    /// Database Administration's Scheduler and Advanced Settings panels, shown as Main shows them
    /// (the operation set, then the panel made visible) and run with their own buttons.
    /// </summary>
    public class SchedulerAndSettingsTests
    {
        /// <summary>
        /// Works on any panel with a public instance field SelectedOperationIndex, which is found
        /// by reflection because UserControl has no such field; a panel without it throws a
        /// NullReferenceException at SetValue.
        /// </summary>
        private static void ShowOperation(UserControl panel, int operation)
        {
            panel.Hide();
            panel.GetType().GetField("SelectedOperationIndex").SetValue(panel, operation);
            panel.Show();
        }

        /// <summary>
        /// Create, Modify and Remove Maintenance Schedules: the task goes through the task writer
        /// (077, shipped as Sage.100.Contractor.TaskWriter.exe) into the Task Scheduler stand-in,
        /// and the writer's AllTasks list is what the panel reads back.
        /// </summary>
        [SqlStubFact]
        public void ScheduleMadeOnTheSchedulerPanelIsListedShownOnModifyAndGoneAfterRemove()
        {
            // The scheduler store and the company name are both unique, so runs never see each
            // other's tasks or databases.
            string store = Path.Combine(Path.GetTempPath(), "AdminTests31_" + Guid.NewGuid().ToString("N"));
            string name = "AdminTests31_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string oldDirectory = Environment.CurrentDirectory;
            Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", store);
            // PathHelper.ProgramsFolder is "Sage\Sage 100 Contractor\" of the working folder under Mono,
            // where File.Exists takes a relative path's backslashes as part of a name (README).
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Adds a link named with the backslashed path that points at the task writer in the
            // forward-slash folder; -sfn replaces a link left by an earlier run.
            if (Path.DirectorySeparatorChar == '/')
            {
                using (var link = System.Diagnostics.Process.Start("ln", "-sfn \"Sage/Sage 100 Contractor/Sage.100.Contractor.TaskWriter.exe\" \"Sage\\Sage 100 Contractor\\Sage.100.Contractor.TaskWriter.exe\""))
                    link.WaitForExit();
            }

            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            using (var form = new Form())
            {
                try
                {
                    // Only the company's existence matters here, so the returned handle is
                    // disposed at once.
                    Server_Extensions.CreateNewRalviZoDatabase(server, name, false, LocalizedVersion.UnitedStates).Dispose();
                    Program.ConnectedServer = server;
                    DatabaseManager.DataSource = SqlStub.Address;
                    // Clearing the cached database list lets the panel list the new company.
                    DatabaseManager.Databases.Clear();
                    TaskManager.userAccountForTasks = "SYSTEM";

                    var panel = new Scheduler { Visible = false };
                    form.Controls.Add(panel);
                    form.Show();

                    // Operation 0 is Create, as the button text check confirms.
                    ShowOperation(panel, 0);
                    Assert.Equal("Create Schedule", panel.btnDoIt.Text);
                    panel.cmbDatabases.SelectedItem = name;
                    // The checks below fix index 5 as 2:30 AM and index 27 as 1:30 PM, which fits
                    // half-hour steps from midnight: 5 × 30 min = 150 min and 27 × 30 min = 810
                    // min.
                    panel.scheduleSettings1.cmbScheduledTime.SelectedIndex = 5;
                    // The retention item is chosen by OneWeek's position in Enum.GetValues order,
                    // so the combo items must follow the enum's value order.
                    panel.scheduleSettings1.cmbNumberBackupsToKeep.SelectedIndex = Array.IndexOf(Enum.GetValues(typeof(TaskManager.BackupRetention)), TaskManager.BackupRetention.OneWeek);
                    panel.btnDoIt.PerformClick();

                    // The task list must reload from the store successfully before the new task
                    // can be looked up.
                    Assert.True(TaskManager.LoadTasksFromScheduler());
                    TaskObject task = TaskManager.GetTaskObjectForDatabase(name);
                    Assert.NotNull(task);
                    Assert.Equal(new TimeSpan(2, 30, 0), task.ScheduledTime);
                    // MaxBackups holds the enum's integer value.
                    Assert.Equal((int)TaskManager.BackupRetention.OneWeek, task.MaxBackups);
                    Assert.Equal("The nightly maintenance of '" + name + "' is scheduled for 2:30 AM, Keep One Week", panel.lblOutput.Text);
                    // Once a company is scheduled, it drops out of the list for new schedules.
                    Assert.DoesNotContain(name, panel.cmbDatabases.Items.Cast<string>());

                    // Operation 1 is Modify; selecting the company loads its current schedule into
                    // the label and the settings control.
                    ShowOperation(panel, 1);
                    panel.cmbDatabases.SelectedItem = name;
                    Assert.Equal("Scheduled for 2:30 AM, Keep One Week", panel.lblCurrentSchedule.Text);
                    Assert.Equal(new TimeSpan(2, 30, 0), panel.scheduleSettings1.GetSelectedTime());
                    Assert.Equal(TaskManager.BackupRetention.OneWeek, panel.scheduleSettings1.GetSelectedBackupRetention());
                    panel.scheduleSettings1.cmbScheduledTime.SelectedIndex = 27;
                    panel.btnDoIt.PerformClick();

                    Assert.True(TaskManager.LoadTasksFromScheduler());
                    // Modify replaces the task instead of adding a second one, so exactly one task
                    // remains for the company.
                    Assert.Single(TaskManager.Tasks, x => x.DatabaseName == name);
                    Assert.Equal(new TimeSpan(13, 30, 0), TaskManager.GetTaskObjectForDatabase(name).ScheduledTime);

                    // Operation 2 is Remove.
                    ShowOperation(panel, 2);
                    panel.cmbDatabases.SelectedItem = name;
                    panel.btnDoIt.PerformClick();

                    Assert.True(TaskManager.LoadTasksFromScheduler());
                    Assert.Null(TaskManager.GetTaskObjectForDatabase(name));
                    // Removing the only task leaves no files in the store.
                    Assert.Empty(Directory.GetFiles(store));
                }
                finally
                {
                    // Undoes the setup; the database is dropped only if it was made.
                    Environment.CurrentDirectory = oldDirectory;
                    Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", null);
                    Program.ConnectedServer = null;
                    if (Directory.Exists(store))
                        Directory.Delete(store, true);
                    if (server.DoesDatabaseExist(name))
                        server.DropCompanyDatabase(name);
                }
            }
        }

        /// <summary>
        /// Advanced Backup Settings: a retention period saved on the page is what the backup
        /// settings then give; the settings the page did not change keep their values.
        /// </summary>
        [Fact]
        public void RetentionSavedOnAdvancedBackupSettingsIsWhatBackupSettingsGive()
        {
            // A unique temp folder serves as the product share, so the saved settings go there.
            string share = Path.Combine(Path.GetTempPath(), "AdminTests31_" + Guid.NewGuid().ToString("N"));
            string oldShare = PathHelper.ProductShareName;
            PathHelper.ProductShareName = share;
            try
            {
                using (var form = new Form())
                {
                    var panel = new AdvancedSettings { Visible = false };
                    form.Controls.Add(panel);
                    form.Show();

                    // Operation 2 of this panel is the backup settings page, as the title
                    // confirms.
                    ShowOperation(panel, 2);
                    Assert.Equal("Advanced Backup Settings", panel.lblTitle.Text);
                    // Setting controls are looked up by setting name; this one is a NumericUpDown
                    // that starts at 30.
                    var retention = (NumericUpDown)panel.SettingControls["DeletedCompanyBackupRetentionInDays"];
                    Assert.Equal(30, retention.Value);
                    retention.Value = 45;
                    panel.SettingControls["SendFailureNotificationsTo"].Text = "office@example.com";
                    // The save happens inside the using block, before the form is disposed.
                    panel.btnDoIt.PerformClick();
                }

                // Read back after the form is gone, from the redirected share.
                BackupSettings settings = BackupSettings.GetBackupSettings();
                Assert.Equal(45, settings.DeletedCompanyBackupRetentionInDays);
                Assert.Equal("office@example.com", settings.SendFailureNotificationsTo);
                // A setting the page did not touch keeps its value of 30.
                Assert.Equal(30, settings.GeneralOnDemandBackupRetentionInDays);
            }
            finally
            {
                PathHelper.ProductShareName = oldShare;
                if (Directory.Exists(share))
                    Directory.Delete(share, true);
            }
        }
    }
}
