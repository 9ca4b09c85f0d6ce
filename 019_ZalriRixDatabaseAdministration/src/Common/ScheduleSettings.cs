/*
 * Fills one drop-down list with the 48 half-hour times of a day and another with the
 * BackupRetention values, then maps their selected indexes to a TimeSpan and a retention value. A
 * time's index times 30 gives its minutes after midnight. The retention list follows the order
 * Enum.GetValues returns, and every method here reuses that order so the indexes line up. The
 * constructor preselects the values Main last stored, while AlignWith and SetEnablement serve the
 * host panel's layout and locking.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// The nightly backup and maintenance choices: the time of day the task runs and how many backups it keeps.
    /// </summary>
    public class ScheduleSettings : UserControl
    {
        internal Label label1;
        internal Label label2;
        internal Label label3;
        internal ComboBox cmbScheduledTime;
        internal ComboBox cmbNumberBackupsToKeep;

        public ScheduleSettings()
        {
            label1 = new Label { AutoSize = true, Location = new Point(3, 4), ForeColor = Color.White, Text = "Schedule nightly backup and maintenance" };
            label2 = new Label { AutoSize = true, Location = new Point(3, 46), ForeColor = Color.White, Text = "Time of day:" };
            label3 = new Label { AutoSize = true, Location = new Point(3, 90), ForeColor = Color.White, Text = "Backups to keep:" };
            cmbScheduledTime = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(160, 42), Width = 200 };
            cmbNumberBackupsToKeep = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(160, 86), Width = 200 };

            // Every half hour of the day.
            for (int minutes = 0; minutes < 24 * 60; minutes += 30)
                cmbScheduledTime.Items.Add(DateTime.Today.AddMinutes(minutes).ToString("h:mm tt"));

            foreach (TaskManager.BackupRetention retention in Enum.GetValues(typeof(TaskManager.BackupRetention)))
                cmbNumberBackupsToKeep.Items.Add(GetDescription(retention));

            Controls.AddRange(new Control[] { label1, label2, label3, cmbScheduledTime, cmbNumberBackupsToKeep });
            SetCombosToLastUsedValues();
        }

        /// <summary>
        /// Selects the time and retention last used for a schedule (Main keeps them between runs).
        /// </summary>
        internal void SetCombosToLastUsedValues()
        {
            // Converts the stored time to an index in whole half hours and drops any remainder:
            // 2:45 is 165 minutes, 165 / 30 = 5.5, cast to 5, which selects 2:30 AM. A negative
            // time, or one of 24 hours or more, falls back to index 2, which is 1:00 AM.
            int timeIndex = (int)(Main.Scheduler_LastScheduledTime.TotalMinutes / 30);
            cmbScheduledTime.SelectedIndex = timeIndex >= 0 && timeIndex < cmbScheduledTime.Items.Count ? timeIndex : 2;

            // IndexOf compares enum values, so a stored count that matches no member gives -1, and
            // the TwoWeeks member is selected instead.
            int retentionIndex = Array.IndexOf(Enum.GetValues(typeof(TaskManager.BackupRetention)), (TaskManager.BackupRetention)Main.Scheduler_LastMaxBackups);
            cmbNumberBackupsToKeep.SelectedIndex = retentionIndex >= 0 ? retentionIndex : Array.IndexOf(Enum.GetValues(typeof(TaskManager.BackupRetention)), TaskManager.BackupRetention.TwoWeeks);
        }

        /// <summary>
        /// Lines the lists up with a panel's button, their labels to their left, and the caption with
        /// the panel's prompts.
        /// </summary>
        internal void AlignWith(Control button, int captionLeft)
        {
            // The lists sit one pixel left of the button and are one pixel wider, so they end at
            // the same right edge as the button.
            cmbScheduledTime.Left = cmbNumberBackupsToKeep.Left = button.Left - 1;
            cmbScheduledTime.Width = cmbNumberBackupsToKeep.Width = button.Width + 1;
            // Both labels share one left edge, placed so the wider label ends a DPI-scaled 8
            // pixels before the lists, for example 12 pixels at a factor of 1.5. The narrower
            // label ends sooner.
            label2.Left = label3.Left = cmbScheduledTime.Left - Math.Max(label2.Width, label3.Width) - (int)(8 * UIManagement.DpiFactor);
            label1.Left = captionLeft;
        }

        internal void SetEnablement(bool enabled)
        {
            foreach (Control control in Controls)
                control.Enabled = enabled;
        }

        internal TimeSpan GetSelectedTime()
        {
            // An empty selection counts as index 0, which is midnight. The value comes from the
            // index, not the displayed text, so the culture's time format doesn't affect it.
            return TimeSpan.FromMinutes(Math.Max(0, cmbScheduledTime.SelectedIndex) * 30);
        }

        internal TaskManager.BackupRetention GetSelectedBackupRetention()
        {
            var values = Enum.GetValues(typeof(TaskManager.BackupRetention));
            return (TaskManager.BackupRetention)values.GetValue(Math.Max(0, cmbNumberBackupsToKeep.SelectedIndex));
        }

        private static string GetDescription(TaskManager.BackupRetention retention)
        {
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(TaskManager.BackupRetention).GetField(retention.ToString()), typeof(DescriptionAttribute));
            return attribute?.Description ?? retention.ToString();
        }
    }
}
