/*
 * Holds the main-menu form's startup checks on the company database and the code that builds and
 * saves the menu. Warnings come from marker files, database extended properties and table fields,
 * and reach the user as tray balloon tips or scrollable message dialogs; some checks write a field
 * back so the same warning does not repeat. WatchTheSize keeps a background task in the shared cts
 * and watcher fields; a later call cancels and waits for the running loop before it starts a new
 * one. Fill_MenuOutline reads menu rows in menu-number order and adds each one to the full tree
 * TV1 and, where security allows, to myMenu. SaveDefaults writes window, tab, server and
 * company-list settings to XML, and Recall_Defaults reads them back at startup, falling back to a
 * legacy file or to a maximized window.
 */
using ClosedXML.Excel;
using PelraRo.Core;
using PelraRo.Entitlement.Interfaces;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ZalriRix.MasterBuilder.Forms.Main
{
    partial class MBMainMenu : VbxForm
    {

        /// <summary>
        /// Reports whether the variance log has changed since its copy was last taken, and
        /// refreshes the copy as a side effect. A true result is therefore followed by false until
        /// the log is written again. With no log at all, it returns false and leaves the copy
        /// untouched. GetVarianceFileContents reads the copy, so this must run first to bring that
        /// snapshot up to date.
        /// </summary>
        private bool VarianceFileNeedsToBeSent()
        {
            bool needsToBeSent = false;
            string varianceFile = System.IO.Path.Combine(Sage.Settings.Application.GetPath(), "VariancesWithFormulaEvaluator.log");
            string varianceFileCopy = System.IO.Path.Combine(Sage.Settings.Application.GetPath(), "VariancesWithFormulaEvaluatorCopy.log");

            if (System.IO.File.Exists(varianceFile))
            {
                if (System.IO.File.Exists(varianceFileCopy))
                {
                    // only a log that changed since the last copy needs to be sent
                    DateTime logWritten = System.IO.File.GetLastWriteTime(varianceFile);
                    DateTime copyWritten = System.IO.File.GetLastWriteTime(varianceFileCopy);
                    // Only a strictly later write time counts as a change. Equal timestamps leave
                    // needsToBeSent false and the copy is not refreshed.
                    if (logWritten.CompareTo(copyWritten) > 0)
                    {
                        needsToBeSent = true;
                    }
                }
                else
                {
                    // When no copy exists yet, any existing log counts as unsent.
                    needsToBeSent = true;
                }

                if (needsToBeSent)
                {
                    // Overwriting the copy makes it the reference that the next call compares
                    // against.
                    System.IO.File.Copy(varianceFile, varianceFileCopy, true);
                }
            }

            return needsToBeSent;
        }

        /// <summary>
        /// Reads the copy rather than the live log, so the text matches the snapshot taken by
        /// VarianceFileNeedsToBeSent. StreamReader throws if the copy does not exist. AppendLine
        /// adds Environment.NewLine after every line, including the last one.
        /// </summary>
        private string GetVarianceFileContents()
        {
            string varianceFileCopy = System.IO.Path.Combine(Sage.Settings.Application.GetPath(), "VariancesWithFormulaEvaluatorCopy.log");
            StringBuilder contents = new StringBuilder();

            using (var reader = new System.IO.StreamReader(varianceFileCopy))
            {
                string line = string.Empty;
                while ((line = reader.ReadLine()) != null)
                {
                    contents.AppendLine(line);
                }
            }

            return contents.ToString();
        }

        /// <summary>
        /// Reads the scheduled and last-run times of the nightly backup from extended properties on
        /// the current database. It shows a tray balloon when the backup never ran, or has not run
        /// for a day or more. With no scheduled value it does nothing.
        /// </summary>
        private void WarnForNoDatabaseBackup()
        {
            DateTime? scheduled = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.GetExtendedProperty_DateTime("Sage.SADMB_Scheduled");
            DateTime? lastRun = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.GetExtendedProperty_DateTime("Sage.SADMB_LastRun");

            if (scheduled.HasValue)
            {
                // Elapsed time is measured from UtcNow, and the cast truncates whole days. For
                // example, 30 hours gives 1.25, which becomes 1, while 23 hours gives 0 and
                // produces no warning yet.
                TimeSpan elapsed = DateTime.UtcNow - scheduled.Value;
                int daysSinceScheduled = (int)elapsed.TotalDays;

                if (!lastRun.HasValue)
                {
                    // the backup was scheduled but never ran
                    if (daysSinceScheduled > 0)
                    {
                        BackupWarning_NotifyIcon.Visible = true;
                        BackupWarning_NotifyIcon.Text = "Sage 100 Contractor - Critical Warning";
                        using (BackupWarning_NotifyIcon.Icon = SystemIcons.Error)
                        {
                            // The timeout argument is in milliseconds. This is the error case: a
                            // schedule at least one full day old with no recorded run.
                            BackupWarning_NotifyIcon.ShowBalloonTip(30000, BackupWarning_NotifyIcon.Text, string.Format("This company's scheduled nightly backup has never run.\r\n\r\nContact your Company Administrator. Click here for help.\r\n", daysSinceScheduled), ToolTipIcon.Error);
                        }
                    }
                }
                else
                {
                    // Once a run has been recorded, the warning depends only on the time since
                    // that run; the schedule time is no longer used.
                    elapsed = DateTime.UtcNow - lastRun.Value;
                    int daysSinceLastRun = (int)elapsed.TotalDays;

                    if (daysSinceLastRun > 0)
                    {
                        // Exactly one whole day gives the milder warning about last night. Two or
                        // more gives the critical one with the count. For example, 50 hours is
                        // 2.08, which truncates to 2 and produces "has not run for 2 days".
                        if (daysSinceLastRun == 1)
                        {
                            BackupWarning_NotifyIcon.Visible = true;
                            BackupWarning_NotifyIcon.Text = "Sage 100 Contractor - Warning";
                            using (BackupWarning_NotifyIcon.Icon = SystemIcons.Warning)
                            {
                                BackupWarning_NotifyIcon.ShowBalloonTip(30000, BackupWarning_NotifyIcon.Text, "This company's scheduled nightly backup failed to run\r\nlast night.\r\n\r\nContact your Company Administrator. Click here for help.", ToolTipIcon.Warning);
                            }
                        }
                        else
                        {
                            BackupWarning_NotifyIcon.Visible = true;
                            BackupWarning_NotifyIcon.Text = "Sage 100 Contractor - Critical Warning";
                            using (BackupWarning_NotifyIcon.Icon = SystemIcons.Error)
                            {
                                BackupWarning_NotifyIcon.ShowBalloonTip(30000, BackupWarning_NotifyIcon.Text, string.Format("This company's scheduled nightly backup has not run\r\nfor {0} days.\r\n\r\nContact your Company Administrator. Click here for help.", daysSinceLastRun), ToolTipIcon.Error);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts or restarts a background loop that polls the database data size, but only on an
        /// Express edition server. threshold is a percentage of 10 GB, with 90 as the default.
        /// initialDelay is the wait in milliseconds before the first read.
        /// </summary>
        private void WatchTheSize(int initialDelay, int threshold = 90)
        {
            if (ZalriRix.DataAccess.DatabaseConnection.Server.IsExpressEdition())
            {
                // A running watcher is cancelled and waited on here, on the calling thread, before
                // a new one replaces it. This keeps two loops from warning at the same time. The
                // wait returns quickly while the loop is sleeping, because its waits wake on the
                // token's cancellation.
                if (cts != null)
                {
                    cts.Cancel();
                    watcher.Wait();
                    cts.Dispose();
                    cts = null;
                }

                cts = new CancellationTokenSource();

                // The loop gets its own database object, fetched by the current database's name.
                // The loop owns that object and disposes it when it ends.
                var db = ZalriRix.DataAccess.DatabaseConnection.Server.GetDatabase(ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name);
                {
                    // The watcher loop captures db and disposes it once the loop ends; the loop
                    // keeps calling GetDatabaseDataSizeInMB on that object for as long as it runs.
                    watcher = Task.Run(() =>
                    {
                        //initial wait to allow database to come online so we can read how big it is
                        cts.Token.WaitHandle.WaitOne(initialDelay);

                        //we track how full it was last time we checked
                        int lastCapacity = 0;

                        // Cancellation is checked once per pass. Both the first delay and
                        // SleepTheWatcher wait on the token's wait handle, so Cancel ends a wait
                        // early.
                        while (!cts.IsCancellationRequested)
                        {
                            //watching for 10GB limit on the database
                            long dbSize = 0;
                            // These are reset on each pass, so a failed size read hands 0 and 0 to
                            // SleepTheWatcher.
                            int dbCapacity = 0;
                            int diff = 0;
                            try
                            {
                                // A failure is only logged. dbSize then stays 0, the capacity step
                                // is skipped, and lastCapacity keeps its earlier value.
                                dbSize = db.GetDatabaseDataSizeInMB();
                            }
                            catch (Exception ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex);
                            }

                            //10240 = 10GB * 1024MB
                            if (dbSize > 0)
                            {
                                // Converts the size to a whole percentage of 10 GB. For example,
                                // 9300 MB gives 90.82, which Convert.ToInt32 rounds to 91.
                                dbCapacity = Convert.ToInt32((dbSize / 10240.0f) * 100.0f);
                                diff = dbCapacity - lastCapacity;
                                // Warns only at or above the threshold, and only when capacity
                                // rose by at least one point since the last read. With threshold
                                // 90, the sequence 91 then 91 warns once, and 91 then 92 warns
                                // twice. Because lastCapacity starts at 0, the first read at or
                                // above the threshold always warns.
                                if (dbCapacity >= threshold && diff >= 1)
                                {
                                    // The notify icon text and the balloon title and text fields
                                    // are all set before ShowSpaceWarning is called.
                                    SpaceWarning.Text = "Sage 100 Contractor - Critical Warning";
                                    SpaceWarningBalloonTipTitle = "Sage 100 Contractor - Critical Warning";
                                    SpaceWarningBalloonTipText = string.Format("This database is at {0:#0}% capacity.\r\n\r\nClick here for help.", dbCapacity);
                                    using (SpaceWarning.Icon = SystemIcons.Error)
                                    {
                                        ShowSpaceWarning();
                                    }
                                }

                                // The baseline follows every successful read, not only reads that
                                // warned. A fall followed by a rise can therefore warn again.
                                lastCapacity = dbCapacity;
                            }

                            // The pause depends on this pass's capacity and rise. A cancelled
                            // token cuts the pause short.
                            SleepTheWatcher(dbCapacity, diff, cts);
                        }
                        // Reached when the loop ends through cancellation, which releases the
                        // database object fetched before the task started.
                        db.Dispose();
                    }, cts.Token);
                }
            }
        }

        /// <summary>
        /// Picks the pause between size reads: 1 second above 95 percent, otherwise 60 seconds, and
        /// a quarter of that when capacity went up. For example, 97 with a rise of 1 gives 250 ms,
        /// and 50 with a rise of 2 gives 15000 ms. A failed read, passed in as 0 and 0, gives 60000
        /// ms.
        /// </summary>
        private void SleepTheWatcher(int capacity, int increase, CancellationTokenSource c)
        {
            var sleepFor = 1000;
            if (capacity > 95)
            {
                sleepFor = 1000;
            }
            else if (capacity > 90)
            {
                sleepFor = 60000;
            }
            else
            {
                sleepFor = 60000;
            }

            if (increase > 0)
            {
                sleepFor = sleepFor / 4;
            }

            // WaitOne returns as soon as the token is cancelled, so a restart or shutdown does not
            // wait out the full pause.
            c.Token.WaitHandle.WaitOne(sleepFor);
        }

        /// <summary>
        /// Returns true when the pepdte field in dbprps is not a valid date, which includes blank.
        /// It also returns true when the stored date is more than seven days before the current
        /// date. For example, a stored day 1 returns false on day 8, because day 1 plus 7 is not
        /// earlier than day 8, and true from day 9.
        /// </summary>
        private bool IsTimeToUpdatePEP(NorveTor.SQL.Connection connection)
        {
            string PEPDate = ZalriRix.DataAccess.MiddleMan.GetField(connection, "dbprps", "pepdte", "", string.Empty);

            if (ZalriRix.DateUtilities.MBDate.MbIsDate(PEPDate))
            {
                DateTime datePepdte = ZalriRix.DateUtilities.MBDate.Parse(PEPDate);
                DateTime datePReportTime = ZalriRix.DateUtilities.MBDate.Parse(ZalriRix.DateUtilities.MBDate.CurDte());

                return (datePepdte.AddDays(7) < datePReportTime);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// RefreshAll follows the colour change so the desktop repaints with the new background.
        /// </summary>
        public void SetCompanyDesktopColor(Color color)
        {
            this.Desktop1.DesktopBackgroundColor = color;
            this.Desktop1.RefreshAll();
        }

        /// <summary>
        /// Returns false only when the user answers No. Any other outcome lets the login continue.
        /// The check fires when either the database carries the corruption extended property or a
        /// marker file exists on the company share.
        /// </summary>
        private bool MessageForDatabaseCorruption(NorveTor.SQL.Connection connection)
        {
            string dataCorruptionFile = System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.CompanyShareName, "__DataCorruptionFound");
            if (connection.Database.GetExtendedProperty_DateTime("Sage.Database.DataCorruptionFound").HasValue || System.IO.File.Exists(dataCorruptionFile))
            {
                DialogResult result = DialogResult.None;
                // The global flag and the black desktop are set before the user answers, so they
                // stay in effect even when the user goes on to log in.
                ZalriRix.MasterBuilder.GlobalConstants.IsCorruptedDatabase = true;
                SetCompanyDesktopColor(Color.Black);

                // build the header
                string strMsg = "WARNING: A severe error condition threatens the integrity of this company database!" + "\r\n\r\n" +
                                "Before you log in to your company:" + "\r\n" +
                                "•   Use the integrity checker in Database Administration to verify the integrity of your database. (In Database Administration, select Toolbox > Company Tools > Check the logical and physical integrity of the database.) This tool will report and attempt to repair any corruption it finds." + "\r\n" +
                                "•   If the integrity checker finds corrupted data it cannot repair, you need to restore your data from your most recent backup." + "\r\n" +
                                "\r\n" +
                                "After restoring your data, we recommend that you perform a tune-up or run the data integrity check to confirm that there is no corrupted data in your restored database. If the restored database contains corrupted data, you need to restore from the previous backup, continuing until you find a clean database.  (In Database Administration, select Tune Up/Back Up/Restore > Tune Up Company Databases.)" +
                                "\r\n\r\n" +
                                "If you log in to this company now, ignoring this warning, understand that any changes you make will be lost when you restore the company from a backup.\r\n" +
                                "\r\n" +
                                "For more information about the conditions that might have caused this error, see KB article 'Causes of SQL Server database corruption.'" +
                                "\r\n" +
                                "\r\n" +
                                "Do you want to log in to this company?\r\n";

                // Each dialog is built with the product name, the current database and the DPI
                // factor, and is disposed after it is shown. Button2, which is No, is the default.
                using (var f = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
                {
                    result = f.Show(strMsg, ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Critical, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.YesNo, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.Button2);
                }

                // The second, stronger confirmation appears only after a first Yes, and its answer
                // replaces result. Logging in therefore takes Yes twice.
                if (result == DialogResult.Yes)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("WARNING: Any and all changes you make in this company will be temporary!");
                    sb.AppendLine("");
                    sb.AppendLine("Sage strongly advises that you do not open the company until you have restored your database from a backup. If you have an urgent need to open it (for example, to print a required Payroll report), be aware of the consequences.");
                    sb.AppendLine("");
                    sb.AppendLine("Do you still want to log in to this company before restoring from a backup?");
                    using (var f = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
                    {
                        result = f.Show(sb.ToString(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Critical, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.YesNo, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.Button2);
                    }
                }

                if (result == DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Shows a one-button warning when the nightly maintenance marker file exists on the
        /// company share. The file is not removed here, so the warning appears on every call while
        /// the file remains.
        /// </summary>
        private void MessageForUnableToCheckDataIntegrity()
        {
            // look for the trigger file from the nightly backup
            string dataCorruptionFile = System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.CompanyShareName, "__UnableToCheckDataIntegrity");
            if (System.IO.File.Exists(dataCorruptionFile))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("WARNING: The last nightly maintenance and backup process encountered an error that prevented a data integrity check of this database. Most likely, the error was caused by another backup system running at the same time as the Sage nightly maintenance.");
                sb.AppendLine("");
                sb.AppendLine("For more information about the conditions that might have caused this error, see KB article 'Causes of SQL Server database inaccessibility.'");
                using (var f = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
                {
                    f.Show(sb.ToString(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Reads the last-run date, the allowed number of days and the last-warned date for the
        /// current user from altscd, keyed by the user name padded to 128. It warns when the last
        /// run is older than the allowed days and no warning was shown today. It then stores
        /// today's date in wrnshw, so the warning shows at most once per day.
        /// </summary>
        private void HandleWarningForSaamNotRunning(NorveTor.SQL.Connection connection)
        {
            var warnDt = ZalriRix.DataAccess.MiddleMan.GetField(connection, "altscd", "lstrun,wrndys,wrnshw", ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, 128), "usrnme");
            // An empty result means there is no alert schedule row for this user, so no check is
            // made.
            if (warnDt.Length > 0)
            {
                // Str_Nxt_Stx is called three times on warnDt by reference, taking the
                // tab-separated fields in the order they were selected.
                var lastRun = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref warnDt, "\t");
                var days = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref warnDt, "\t"));
                var lastWarned = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref warnDt, "\t");

                // Dates are compared as day numbers. For example, with lastRun at day 100, days at
                // 1 and today at day 102: 101 is less than 102, so the warning is due. It is
                // skipped if lastWarned is already day 102. A days value of 0 or an empty lastRun
                // turns the check off.
                if (lastRun.Length > 0 && days > 0 && ZalriRix.DateUtilities.MBDate.Date2Num(lastRun) + days < ZalriRix.DateUtilities.MBDate.Date2Num(ZalriRix.DateUtilities.MBDate.CurDte())
                    && ZalriRix.DateUtilities.MBDate.Date2Num(lastWarned) != ZalriRix.DateUtilities.MBDate.Date2Num(ZalriRix.DateUtilities.MBDate.CurDte()))
                {
                    using (var f = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
                    {
                        f.Show("WARNING: Alerts are not being processed! You have set up alert processing, which should occur every day, but your alerts were last processed on "
                        + lastRun + ".\r\n\r\nGo to menu 7-6 Alerts Manager and review the troubleshooting help topic for solutions.", ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Exclamation);
                    }

                    var dt = ZalriRix.DateUtilities.MBDate.CurDte();
                    var fld = "wrnshw";

                    // Only SQL exceptions are caught and logged. If an update fails, wrnshw is not
                    // written, so the warning can show again later the same day.
                    try
                    {
                        using (var trans = connection.BeginTransaction())
                        {
                            ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(trans, "altscd", fld, dt, ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(ZalriRix.MasterBuilder.GlobalConstants.CurUsr.ToUpper(), 128), "usrnme");
                            trans.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException e)
                    {
                        Sage.Diagnostics.Log.Exception(e);
                    }
                }
            }

        }

        /// <summary>
        /// Moves a flag row in msctbl, keyed HASDUPLICATELINKNUMBERS in dtanme, through its stages.
        /// "True" shows a message box and sets the flag to "Notify". "Notify" rechecks the ledger,
        /// then either shows a tray reminder or deletes the row. Any other value, including a
        /// missing row, hides the reminder. Only the company supervisor reaches these steps.
        /// </summary>
        private void HandleWarningForDuplicateLinkNumbersInLedger(NorveTor.SQL.Connection connection)
        {
            const string TableName = "msctbl";

            // only the company supervisor can receive this notification.  Other users are silently ignored
            if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(ZalriRix.MasterBuilder.GlobalConstants.CurUsr) == false)
            {
                return;
            }

            var hasDuplicateLinkNumbers = ZalriRix.DataAccess.MiddleMan.GetField(connection, TableName, "dtalin", "HASDUPLICATELINKNUMBERS", "dtanme");

            // First sighting: the full message is shown once, and the flag then moves to the
            // reminder stage.
            if (hasDuplicateLinkNumbers == "True")
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(MessageForDuplicateLinkNumbersInLedger);
                using (var trans = connection.BeginTransaction())
                {
                    try
                    {
                        // If this update does not commit, the exception is logged and the value
                        // stays "True", so the next call shows the full message again.
                        ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(trans, TableName, "dtalin", "Notify", "HASDUPLICATELINKNUMBERS", "dtanme");
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                    }
                }

                return;
            }

            if (hasDuplicateLinkNumbers == "Notify")
            {
                // The ledger is checked again on each call, so the reminder only persists while
                // duplicates actually exist.
                if (NorveTor.Database.Database_Extensions.HasDuplicateLinkNumbersInLedger(connection))
                {
                    DuplicateLinkNumbersReminder.Icon = this.Icon;
                    DuplicateLinkNumbersReminder.Text = string.Format("This database has duplicated Link#s in the GL");
                    DuplicateLinkNumbersReminder.BalloonTipTitle = "Sage 100 Contractor - Important!";
                    DuplicateLinkNumbersReminder.BalloonTipText = string.Format("This database has duplicated Link#s in the GL.  If you haven't yet done so, please contact Customer Support for a resolution.");
                    // The text and icon are set before the balloon is shown. The same settings
                    // serve the later click and double-click handlers.
                    ShowNotificationForDuplicateLinkNumbersInLedger();

                    return;
                }
                else
                {
                    // the company has no duplicate links, so the notification record is deleted
                    using (var trans = connection.BeginTransaction())
                    {
                        try
                        {
                            // Once the row is deleted, later calls read no value and go to the
                            // path that hides the reminder.
                            ZalriRix.DataAccess.MiddleMan.DeleteRecord(trans, TableName, "HASDUPLICATELINKNUMBERS", "dtanme");
                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                        }
                    }

                    return;
                }
            }

            // Reached only when the flag is neither "True" nor "Notify". This also hides a
            // reminder left visible from an earlier call.
            DuplicateLinkNumbersReminder.Visible = false;
        }


        /// <summary>
        /// Makes the tray icon visible and shows its balloon for 30000 ms. It is used both for the
        /// first notice and for re-shows from a double-click.
        /// </summary>
        private void ShowNotificationForDuplicateLinkNumbersInLedger()
        {
            DuplicateLinkNumbersReminder.Visible = true;
            DuplicateLinkNumbersReminder.ShowBalloonTip(30000);
        }


        private void DuplicateLinkNumbersReminder_BalloonTipClicked(object sender, EventArgs e)
        {
            // Clicking the balloon brings up the same full message that the "True" stage showed.
            ZalriRix.Messaging.MBMessageBox.mbMsgBox(MessageForDuplicateLinkNumbersInLedger);
        }


        private void DuplicateLinkNumbersReminder_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Double-clicking the tray icon shows the balloon again with the text set earlier.
            ShowNotificationForDuplicateLinkNumbersInLedger();
        }


        /// <summary>
        /// Refreshes the main menu
        /// </summary>
        /// <param name="isInitLoad">True if being called by the main menu load, false for a regular refresh.</param>
        public void Fill_MenuOutline(NorveTor.SQL.Connection connection, bool isInitLoad)
        {
            var menu_1 = 0;
            var menu_2 = 0;
            var menu_3 = 0;
            var key = string.Empty;                //'// holder for tree control unique key
            var lastRootKey = string.Empty;           //'// hold most recent root key item
            var lastChildKey = string.Empty;          //'// hold most recent second level root key item
            var sql = string.Empty;
            var connect = string.Empty;
            var nodeText = string.Empty;
            var fld = string.Empty;

            // mnuFld is replaced by each row's array. Only indexes 1 to 6 are read, so the value
            // set here is never used.
            string[] mnuFld = new string[7];
            int[] pChanged = new int[2];
            string[] thisAccount = new string[2];

            TV1.Visible = false;
            this.myMenu.Visible = false;

            TV1.Nodes.Clear();
            this.myMenu.Nodes.Clear();
            this.originalMyMenu.Nodes.Clear();

            // Security groups for all menus are read once and passed to each node add, instead of
            // being queried per row.
            var menuLevelSecurityGroups = ZalriRix.BusinessLogic.Security.GetSecurityGroupsForAllMenus(connection);

            string wkTag = String.Empty;
            string wkUserDef = String.Empty;

            // The column list is lower-cased, so the candsc check does not depend on how the
            // column name is cased.
            var MnuDatFields = ZalriRix.DataAccess.MiddleMan.GetFieldList("mnudat").ToLower();
            var localizedExists = false;

            if (MnuDatFields.Contains("candsc"))
            {
                localizedExists = true;
                fld = "Menu_1,Menu_2,Menu_3,MnuDsc,MnuTyp,CanDsc";
            }
            else
            {
                fld = "Menu_1,Menu_2,Menu_3,MnuDsc,MnuTyp";
            }

            // The ordering is required. AddChildNode looks up its parent by the last root or child
            // key, and a child read before its parent would find no node, which makes the [0]
            // index throw.
            connect = "Select " + fld + " From MnuDat Order By mnudat.menu_1,mnudat.menu_2,mnudat.menu_3";

            var qr = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, connect);


            foreach (var item in qr.GetFieldData())
            {
                mnuFld = ZalriRix.StringUtilities.MBString.ConvertToStringArray(item);

                // Rows whose first menu number is not positive are skipped and do not change the
                // last keys.
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(mnuFld[1]) > 0)
                {
                    menu_1 = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(mnuFld[1]);
                    menu_2 = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(mnuFld[2]);
                    menu_3 = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(mnuFld[3]);
                    // The key has the form menu_1-menu_2-menu_3. For example, row 3, 2, 0 gives
                    // "3-2-0", and IsNodeValidForUser splits this key back into its levels.
                    key = menu_1.ToString() + '-' + menu_2.ToString() + '-' + menu_3.ToString();       // each tree node will have a unique key

                    // At most one of the three numbers can raise LstMnu per row, checked in order.
                    // For example, with LstMnu at 5 and row 4-7-0, menu_1 does not exceed 5, so
                    // menu_2 raises it to 7.
                    if (menu_1 > LstMnu)
                    {
                        LstMnu = menu_1;     // since the splits will load the first tab, this will figure out how many numbered tabs we have
                    }
                    else if (menu_2 > LstMnu)
                    {
                        LstMnu = menu_2;
                    }
                    else if (menu_3 > LstMnu)
                    {
                        LstMnu = menu_3;
                    }

                    string wkText = string.Empty;
                    if (localizedExists)
                    {
                        // When the localized column exists, the display text goes through
                        // DBFunctions with the candsc value. Otherwise the raw description is
                        // used.
                        wkText = ZalriRix.MasterBuilder.Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(mnuFld[4], "", mnuFld[6]);
                    }
                    else
                    {
                        wkText = mnuFld[4];
                    }

                    if (wkText != "REMOVE")  // since the script can update a menu item with REMOVE, we should not display that menu item
                    {
                        // The level comes from which numbers are zero. For example, 3-0-0 is a
                        // root, 3-2-0 is a child of the latest root, and 3-2-1 is a grandchild of
                        // the latest child.
                        if (menu_2 == 0)  // main menu item
                        {
                            AddRootNode(menuLevelSecurityGroups, key, wkText, menu_1, mnuFld[5]);
                            lastRootKey = key;
                        }
                        else if (menu_3 == 0)  // submenus
                        {
                            AddChildNode(menuLevelSecurityGroups, lastRootKey, key, wkText, menu_2, mnuFld[5], false);
                            lastChildKey = key;
                        }
                        else  // 3rd level submenu
                        {
                            AddChildNode(menuLevelSecurityGroups, lastChildKey, key, wkText, menu_3, mnuFld[5], true);
                        }
                    }
                }
            }

            // The tab menu, titles and desktop process maps are rebuilt only after both trees are
            // complete. isInitLoad is passed to LoadProcessMaps.
            tabMenu1.BuildMenuStructure(false);
            ShowSelectedTabs(true);

            bigTab1.SetTitles(menuMan.GetTitles());

            Desktop1.LoadProcessMaps(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, menuMan.GetTitles(), isInitLoad);
            Desktop1.ShowHome();

            // This assumes at least one root node was added. An empty tree makes Nodes[0] throw.
            TV1.SelectedNode = TV1.Nodes[0];
            TV1.Nodes[0].Collapse();
            TV1.Visible = true;

            // Without this, the icon on the next active node still shows the previously active node's state.
            SetSelectedNodeImage(TV1.SelectedNode);

            myMenu.Visible = true;
            // The unfiltered myMenu is stored before hidden keys are applied, so it can be
            // restored later.
            StoreOriginalMyMenuTree();

            // A hiddenKeys string of length 0 or 1 leaves myMenu as built.
            if (this.hiddenKeys.Length > 1)
            {
                RebuildMyMenu(this.hiddenKeys);
            }

            this.Invalidate(true);
            // Errors while setting focus are logged rather than thrown, so the rebuilt menu stays
            // usable.
            try
            {
                if (tabControl1.Visible == true)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(tabControl1);    // this will see that this control had the focus from the last time

                    if (tabControl1.SelectedIndex == 0)
                    {
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(TV1);
                    }
                    else
                    {
                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(myMenu);
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

        }

        /// <summary>
        /// Every root goes into TV1. A copy with the same key, text, image and tag goes into myMenu
        /// only when the user has access. Text is shown as "number - text", for example "3 -
        /// Payroll".
        /// </summary>
        private void AddRootNode(List<ZalriRix.BusinessLogic.MenuLevelSecurityGroup> menuLevelSecurityGroups, string key, string text, int menuNum, string tag)
        {
            var node = TV1.Nodes.Add(key, "");


            node.Text = menuNum.ToString() + " - " + text;
            node.ImageKey = "Closed";
            node.SelectedImageKey = "Closed";
            node.Tag = tag;

            if (IsNodeValidForUser(menuLevelSecurityGroups, key))
            {
                var node1 = this.myMenu.Nodes.Add(key, "");
                node1.Text = menuNum.ToString() + " - " + text;
                node1.ImageKey = "Closed";
                node1.SelectedImageKey = "Closed";
                node1.Tag = tag;
            }
        }

        /// <summary>
        /// The parent is found by key anywhere in TV1 and must already exist. In myMenu, the child
        /// is added only when the user has access to it and its parent was itself added there. A
        /// root hidden from myMenu therefore drops its children from myMenu too.
        /// </summary>
        private void AddChildNode(List<ZalriRix.BusinessLogic.MenuLevelSecurityGroup> menuLevelSecurityGroups, string keyParent, string key, string text, int menuNum, string tag, bool isGrandchild)
        {
            var node = TV1.Nodes.Find(keyParent, true)[0].Nodes.Add(key, menuNum.ToString() + " - " + text);
            // Each child gets its own regular-style font in TV1's face and size.
            node.NodeFont = new Font(TV1.Font.Name, TV1.Font.Size, FontStyle.Regular);
            TreeNode node2 = null;
            if (IsNodeValidForUser(menuLevelSecurityGroups, key))
            {
                var nodes = this.myMenu.Nodes.Find(keyParent, true);
                if (nodes != null && nodes.Length > 0)
                {
                    node2 = nodes[0];
                }
            }
            node.Tag = tag;
            // Adding a grandchild gives the parent child node the Closed images in TV1, and in
            // myMenu when the parent exists there.
            if (isGrandchild)
            {
                TV1.Nodes.Find(keyParent, true)[0].ImageKey = "Closed";
                TV1.Nodes.Find(keyParent, true)[0].SelectedImageKey = "Closed";

                if (node2 != null)
                {
                    this.myMenu.Nodes.Find(keyParent, true)[0].ImageKey = "Closed";
                    this.myMenu.Nodes.Find(keyParent, true)[0].SelectedImageKey = "Closed";
                }
            }

            //needed for menu My List file
            if (node2 != null)
            {
                var nodeChild = node2.Nodes.Add(key, menuNum.ToString() + " - " + text);
                nodeChild.NodeFont = new Font(this.myMenu.Font.Name, this.myMenu.Font.Size, FontStyle.Regular);
                nodeChild.Tag = tag;
            }
        }

        /// <summary>
        /// Splits a "m1-m2-m3" key into three level numbers and returns DBFunctions' access answer
        /// for that menu position.
        /// </summary>
        private bool IsNodeValidForUser(List<ZalriRix.BusinessLogic.MenuLevelSecurityGroup> menuLevelSecurityGroups, string key)
        {
            int menu1;
            int menu2;
            int menu3;
            ZalriRix.NumberUtilities.MBNumber.ConvertMenuKeyToLevelValues(key, out menu1, out menu2, out menu3);

            if (ZalriRix.MasterBuilder.Data.DBFunctions.UserHasAccessToMenu(menuLevelSecurityGroups, menu1, menu2, menu3))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// previously Function get_menu_num
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string FormatMenuNumber(int pos, string key)
        {
            // Takes the dash-separated piece that Str_Nxt_Str returns for pos and pads single
            // digits. For example, 7 becomes " 7" and 12 stays "12", so one- and two-digit numbers
            // line up.
            var str = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(pos, ref key, "-"));   // used to pad with a leading space if < 10
            if (str < 10)
            {
                return " " + str.ToString();  // leading space for menu number
            }
            else
            {
                return str.ToString();
            }
        }

        /// <summary>
        /// Builds a Root element with MainSettings, ConnectToServerSettings and CompanyListSettings
        /// sections and saves it over MainMenuDataSQLFile. Recall_Defaults reads that file back on
        /// the next start.
        /// </summary>
        private void SaveDefaults()
        {
            // Create the XML document
            XDocument doc = new XDocument();
            XElement root = new XElement("Root");


            XElement mainSetting = new XElement("MainSettings");

            // set hight and width
            if (WindowState == FormWindowState.Minimized)
            {
                // A minimized window is saved as 0, which is FormWindowState.Normal, so the next
                // start does not reopen minimized.
                mainSetting.Add(new XElement("WindowState", 0));
            }
            else
            {
                mainSetting.Add(new XElement("WindowState", (int)WindowState));
            }
            // For a normal window the current bounds are saved. Otherwise the preMinOrMax values
            // are used, so the restored size is the window's normal size, not the maximized one.
            if (WindowState == 0)
            {
                mainSetting.Add(new XElement("WindowHeight", Height.ToString()));
                mainSetting.Add(new XElement("WindowWidth", Width.ToString()));
                mainSetting.Add(new XElement("WindowTop", Top.ToString()));
                mainSetting.Add(new XElement("WindowLeft", Left.ToString()));
            }
            else
            {
                mainSetting.Add(new XElement("WindowHeight", preMinOrMaxHeight.ToString()));
                mainSetting.Add(new XElement("WindowWidth", preMinOrMaxWidth.ToString()));
                mainSetting.Add(new XElement("WindowTop", preMinOrMaxTop.ToString()));
                mainSetting.Add(new XElement("WindowLeft", preMinOrMaxLeft.ToString()));
            }

            // set last company logged in
            if (ZalriRix.MasterBuilder.GlobalConstants.IsArchiveCompany == false)
            {
                mainSetting.Add(new XElement("LastCompany", ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name));
            }
            else
            {
                mainSetting.Add(new XElement("LastCompany", defaultCompany));
            }

            // last active-tab
            mainSetting.Add(new XElement("LastActivityCenter", tabControl1.SelectedIndex.ToString()));

            // last active mymenu settings
            mainSetting.Add(new XElement("MyMenuSettings", this.hiddenKeys));

            // the splitter - the location where you drag the divider of the tab section
            mainSetting.Add(new XElement("BigTabHeight", bigTab1.Height.ToString()));
            mainSetting.Add(new XElement("SplitterDistance", splitContainer1.SplitterDistance.ToString()));
            mainSetting.Add(new XElement("HideMenu", splitContainer1.Panel1Collapsed.ToString()));

            // hide and show visibility for Menu tabs
            for (int i = 1; i < checkTabs.Length; i++)
            {
                mainSetting.Add(new XElement("Tab" + i.ToString() + "Visibility", checkTabs[i].Checked.ToString()));
            }
            mainSetting.Add(new XElement("HideAllTabs", rdoHideAll.Checked.ToString()));

            root.Add(mainSetting);

            // Connect to server settings
            XElement connectToServerSetting = new XElement("ConnectToServerSettings");
            connectToServerSetting.Add(new XElement("LastServerName", ConnectToServer_LastServerName));
            connectToServerSetting.Add(new XElement("PreviousServer1", ConnectToServer_PreviousServer1));
            connectToServerSetting.Add(new XElement("PreviousServer2", ConnectToServer_PreviousServer2));
            connectToServerSetting.Add(new XElement("PreviousServer3", ConnectToServer_PreviousServer3));
            connectToServerSetting.Add(new XElement("PreviousServer4", ConnectToServer_PreviousServer4));
            connectToServerSetting.Add(new XElement("PreviousServer5", ConnectToServer_PreviousServer5));
            connectToServerSetting.Add(new XElement("AuthenticationMode", ConnectToServer_AuthenticationMode));
            connectToServerSetting.Add(new XElement("LastLoginName", ConnectToServer_LastLoginName));

            root.Add(connectToServerSetting);

            // Company List Settings
            XElement companyListSettings = new XElement("CompanyListSettings");
            // The company list size is read from its default instance at save time.
            companyListSettings.Add(new XElement("WindowHeight", CompanyList.DefInstance.Height));
            companyListSettings.Add(new XElement("WindowWidth", CompanyList.DefInstance.Width));
            root.Add(companyListSettings);

            doc.Add(root);

            doc.Save(ZalriRix.PathUtilities.PathHelper.MainMenuDataSQLFile);
        }

        /// <summary>
        /// Used to reinitialize the main menu tabs at startup
        /// </summary>
        public void Recall_Defaults()
        {

            try
            {
                string fname = ZalriRix.PathUtilities.PathHelper.MainMenuDataSQLFile;
                // The XML file takes priority, and the legacy file is used only when the XML file
                // is missing. With neither file, the form is maximized and the method returns
                // without setting the preMinOrMax values.
                if (ZalriRix.MasterBuilder.IO.FileIO.Exist(fname))
                {
                    ParseDefaults(fname);
                }
                else
                {
                    fname = ZalriRix.PathUtilities.PathHelper.MainMenuDataLegacyFile;
                    if (ZalriRix.MasterBuilder.IO.FileIO.Exist(fname))
                    {
                        //parse legacy pre-SQL module file
                        using (var genReader = new ZalriRix.MasterBuilder.IO.GenReader(fname))
                        {
                            // The first line is read and set aside, so ParsePreSQLDefaults starts
                            // reading the legacy file from its second line.
                            string line = genReader.ReadLine();
                            ParsePreSQLDefaults(genReader);
                        }
                    }
                    else
                    {
                        DefInstance.WindowState = FormWindowState.Maximized;
                        return;
                    }
                }

                // These are taken after the settings are applied, so SaveDefaults has a
                // normal-window size even if the window is later maximized.
                preMinOrMaxHeight = this.Height;
                preMinOrMaxWidth = this.Width;
                preMinOrMaxTop = this.Top;
                preMinOrMaxLeft = this.Left;
            }
            catch (Exception ex)
            {
                // Any failure is logged, and whatever settings were applied before it stay in
                // effect.
                Sage.Diagnostics.Log.Exception(ex);
            }
        }
    }
}
