using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Sage.Diagnostics;
using NorveTor.Database;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.DatabaseAdministration.Archive_Tab
{
	/// <summary>
	/// Utility class for archiving payroll.
	/// </summary>
  static class ArchivePayroll
	{
    /// <summary>
    /// Return value for the Archive method.
    /// </summary>
    public enum Result
    {
      Success,
      FailedToBackupCompany,
      FailedToCreateArchive,
      FailedToRemovePayroll,
      NoPayrollRecordsFound,
    }

    /// <summary>
    /// Archives the payroll information from the current database into a new database.
    /// </summary>
    /// <param name="databaseName">Name of the current database.</param>
    /// <param name="archiveName">Name of the new archive database.</param>
    /// <param name="archiveYear">Payroll year being archived.</param>
    /// <param name="hasSnapShots">True if there are snapshots existing to be restored to the archive.</param>
    /// <param name="employeeRemovals">Which employees to remove from the current dataset following archiving.</param>
    /// <param name="approveEachEmployeeRemoval">True if an approval dialog is to be shown for removing each employee.</param>
    /// <param name="numberEmployeesRemoved">Number of employees successfully removed, on output.</param>
    /// <param name="numberEmployeesInactivated">Number of employees not removed due to associated payroll and is inactivated instead, on output.</param>
    /// <param name="lblOutput">Label to show processing progress.</param>
    /// <param name="progressBar1">Progress bar to show processing progress.</param>
    /// <param name="owningForm">Form displaying the current progress.</param>
    /// <param name="failureMessage">More details about the <see cref="Result.FailedToBackupCompany"/> or <see cref="Result.FailedToCreateArchive"/> outcome.</param>
    /// <returns>Outcome value that indicates what happened.</returns>
    public static Result Archive(string databaseName, string archiveName, int archiveYear, bool hasSnapShots,
                                 List<EmployeeRemoval> employeeRemovals, bool approveEachEmployeeRemoval,
                                 out int numberEmployeesRemoved, out int numberEmployeesInactivated,
                                 Label lblOutput, ProgressBar progressBar1, Form owningForm, out string failureMessage)
    {
      // Stays empty unless the backup call sets it, so the failure path deletes either the partial
      // backup or nothing.
      string backupFile = string.Empty;

      // Initialize the out parameter values.
      numberEmployeesRemoved = 0;
      numberEmployeesInactivated = 0;
      failureMessage = string.Empty;

      // Reconnects to the named database so every later call on the singleton connection works
      // against the current books, whatever was open before.
      Common.DatabaseManager.CloseCommunicationWithDatabase();
      Common.DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(databaseName));

      // A zero year means no payroll year could be found, so the method returns before taking
      // exclusive access or making a backup.
      if (archiveYear == 0)
      {
        return Result.NoPayrollRecordsFound;
      }

      // The whole archive runs only when there are no active users; otherwise nothing is changed
      // and the method still returns Success.
      if (!Common.DatabaseManager.HasActiveUsers(Program.ConnectedServer, databaseName, "archive company data", owningForm))
      {
        // Ensure the Sage 100 Contractor application and any of its background processes do not interfere with this process.
        DatabaseConnection.singleton.Database.SetExclusiveAccess();

        owningForm.Cursor = Cursors.WaitCursor;
        try
        {
          // Ensure that all payroll records in the current database are closed before the snapshotting and archiving happens.
          // Without this, after restoring a snapshot to the archive, there's no 1099 audit possible for the current database.
          // This is also necessary for 1099 continuity between the current database and archive as we have no way of breaking
          // out just the Closing payroll year records that we need to snapshot.
          if (!hasSnapShots)
          {
            // Closing is skipped when snapshots exist, because the archive year's state is then
            // rebuilt from the snapshots instead.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
              Payroll.ClosePayroll(connection, archiveYear);
            }
          }

          lblOutput.Text = "Backing up '" + databaseName + "'...";
          lblOutput.Refresh();
          // The backup comes before anything is changed; the archive is created from this file, so
          // without it there is nothing to restore from.
          if (!CreateBackup(out backupFile, out failureMessage))
          {
            // If the backup fails, get out.
            Common.DatabaseManager.CloseCommunicationWithDatabase();
            // Removes any partial backup file so a failed run leaves no half-written archive
            // source behind.
            MBFile.Delete( backupFile );
            owningForm.Cursor = Cursors.Default;
            return Result.FailedToBackupCompany;
          }

          lblOutput.Text = "Creating the payroll archive...";
          lblOutput.Refresh();
          // The archive is created from the backup file, not from the live database, so it matches
          // the state that was just backed up.
          if (!ArchiveProcessor.CreateArchive(backupFile, archiveName, true, out failureMessage))
          {
            // If the archive creation fails, get out.
            Common.DatabaseManager.CloseCommunicationWithDatabase();
            owningForm.Cursor = Cursors.Default;
            return Result.FailedToCreateArchive;
          }
        }
        catch (Exception e)
        {
          Log.Exception(e, string.Empty, string.Empty);
          Common.DatabaseManager.CloseCommunicationWithDatabase();
          failureMessage = e.Message;
          owningForm.Cursor = Cursors.Default;
          return Result.FailedToCreateArchive;
        }

        // From this point, we are potentially going to catch an exception that will interfere with
        // the ability to process more data.  This means we have to leave with this data set closed.
        try
        {
          // Switch over to the archive dataset.
          Common.DatabaseManager.CloseCommunicationWithDatabase();
          // Everything up to the year-end snapshot restore must happen in the archive before the
          // current books are changed, so the archive keeps the year even if later steps fail.
          Common.DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(archiveName));

          // Remove all payroll data from the archive dataset except for the archive payroll year,
          // and restore the snapshots.
          using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
          {
            using (Transaction transaction = connection.BeginTransaction())
            {
              // Future-year removal, snapshot restore, snapshot truncation and the stored year
              // commit as one unit; on an exception the using block disposes the transaction
              // uncommitted.
              RemoveFuturePayrollFromArchive(transaction, archiveYear, archiveName, lblOutput, null);
              transaction.Commit();
            }
          }

          // The recalculation reads the bar's Value, so it needs a real ProgressBar even when
          // nothing shows it.
          ProgressBar dummyProgressBar = new ProgressBar();
          // Runs after the commit so the totals are rebuilt from the trimmed archive data only.
          RecalculateYtdQtd(archiveYear, true, archiveName, lblOutput, dummyProgressBar, 0);

          // Switch back to the current dataset.
          Common.DatabaseManager.CloseCommunicationWithDatabase();
          // Exclusive access is taken again below because it was set on the connection that has
          // just been closed.
          Common.DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(databaseName));

          // Ensure the Sage 100 Contractor application and any of its background processes do not interfere with this process.
          DatabaseConnection.singleton.Database.SetExclusiveAccess();

          // Remove all payroll data from the current dataset for the archive payroll year and recalculate YTD and QTD values.
          using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
          {
            using (Transaction transaction = connection.BeginTransaction())
            {
              // Payroll removal and employee removal share one transaction, so employees are
              // counted and inactivated against books that no longer hold the archive year.
              RemoveArchivePayrollFromCurrentBooks(transaction, archiveYear, archiveName, databaseName, lblOutput, null, 0);
              // Its false return on a SQL error is ignored here, so the commit still goes ahead
              // with the payroll removal.
              RemoveEmployees(transaction, databaseName, employeeRemovals, approveEachEmployeeRemoval, out numberEmployeesRemoved, out numberEmployeesInactivated, lblOutput, progressBar1, false, 100);
              transaction.Commit();
            }

            using (Command query = connection.CreateCommand())
            {
              ProgressBar progress = new ProgressBar();
              // Read after the commit, so this is the first payroll year that
              // RemoveArchivePayrollFromCurrentBooks may have just moved forward, e.g. 2019
              // archived gives 2020.
              int firstPayrollYear = (int)query.ExecuteScalar("SELECT CAST([pryear] as int) FROM [dbo].[dbprps]");
              RecalculateYtdQtd(firstPayrollYear, true, databaseName, lblOutput, progress, 0);
            }
          }

          // Back up the current dataset following payroll archival and employee removals.
          using (Database mainDatabase = Program.ConnectedServer.GetDatabase(databaseName))
          {
            lblOutput.Text = "Backing up '" + databaseName + "'...";
            lblOutput.Refresh();

            // Back up the current dataset after performing maintenance on the database.
            try
            {
              // Maintenance is skipped when anyone is connected; the backup still runs either way.
              if ((mainDatabase.GetActiveUsers(null).Count == 0))
              {
                mainDatabase.RunDatabaseMaintenance();
              }
              // A false return, meaning errors were collected, raises no message here; only an
              // exception reaches the catch below.
              CreateDefaultBackup(mainDatabase);
            }
            catch (Exception e)
            {
              Log.Exception(e, string.Empty, string.Empty);
              owningForm.Cursor = Cursors.Default;
              MBMessageBox.mbMsgBox("Archiving is complete, but the program failed to back up '" + databaseName + "'. You should manually make a "
                + "backup as soon as possible.");
            }
          }

          // Switch over to the archive dataset.
          Common.DatabaseManager.CloseCommunicationWithDatabase();
          Common.DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(archiveName));

          // Mark the archive as an archive, and set it's secondary color to red.
          using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
          {
            using (Transaction transaction = connection.BeginTransaction())
            {
              // The archive is only flagged once all data changes are done, so a failure partway
              // through leaves it unmarked.
              MiddleMan.IsUpdatedField(transaction, "dbprps", "isarch", "1", string.Empty, string.Empty, false);
              // Stored as "A|R|G|B" text, e.g. "255|255|0|0" for red.
              string archiveColorVb6 = Color.Red.A.ToString() + "|" + Color.Red.R.ToString() + "|" + Color.Red.G.ToString() + "|" + Color.Red.B.ToString();
              MiddleMan.IsUpdatedField(transaction, "cmpany", "cmpclr", archiveColorVb6, string.Empty, "_idnum", false);
              transaction.Commit();
            }
          }

          // Back up the archive now that it's complete.
          lblOutput.Text = "Backing up the payroll archive...";
          lblOutput.Refresh();
          try
          {
            // The GetDatabase result is not disposed here, unlike mainDatabase above.
            CreateDefaultBackup(Program.ConnectedServer.GetDatabase(archiveName));
          }
          catch (Exception e)
          {
            Log.Exception(e, string.Empty, string.Empty);
            owningForm.Cursor = Cursors.Default;
            MBMessageBox.mbMsgBox("Archiving is complete, but the program failed to back up the payroll archive. You should manually make a "
              + "backup as soon as possible.");
          }
        }
        catch (Exception e)
        {
          Log.Exception(e, string.Empty, string.Empty);
          owningForm.Cursor = Cursors.Default;
          // The finally block still closes the connection, so after any failure from here on no
          // database is left open.
          return Result.FailedToRemovePayroll;
        }
        finally
        {
          // Close communication with the archive database since this next section is expected that communication to the
          // primary database be closed.
          Common.DatabaseManager.CloseCommunicationWithDatabase();
        }
      }

      // Also reached when there are active users and nothing was archived.
      owningForm.Cursor = Cursors.Default;
      return Result.Success;
    }

    /// <summary>
    /// Determines which payroll year to archive based on the SnapShot module.
    /// </summary>
    /// <param name="connection">Connection to the current Sage 100 Contractor database.</param>
    /// <param name="hasSnapShots">True if one or more snapshots were found.</param>
    /// <returns>Payroll year to archive.</returns>
    public static int DetermineArchiveYear(Connection connection, out bool hasSnapShots)
    {
      int firstSnapshotPayrollYear = 0;
      using (Command query = connection.CreateCommand())
      {
        // The earliest snapshot year is used, so snapshots always outrank the stored payroll year
        // when picking the year to archive.
        object o = query.ExecuteScalar("SELECT TOP 1 CAST([payrollyear] as int) FROM [dbo_SnapShot].[employ] ORDER BY [payrollyear]");
        if (o != null)
        {
          firstSnapshotPayrollYear = (int)o;
        }
      }
      // A zero or negative snapshot year counts as no snapshots.
      hasSnapShots = (firstSnapshotPayrollYear > 0);

      // When there are no snapshots, take the first payroll year as the archive year.
      if (firstSnapshotPayrollYear == 0)
      {
        using (Command query = connection.CreateCommand())
        {
          firstSnapshotPayrollYear = (int)query.ExecuteScalar("SELECT CAST([pryear] as int) FROM [dbo].[dbprps]");
        }
      }

      // Falls back to the closing year when dbprps holds 0 as well.
      if (firstSnapshotPayrollYear == 0)
      {
        firstSnapshotPayrollYear = Payroll.DetermineClosingYear(connection);
      }
      return firstSnapshotPayrollYear;
    }

    /// <summary>
    /// Removes payroll from the archive that should not exist there.
    /// </summary>
    /// <param name="transaction">Active transaction used to remove records from the archive.</param>
    /// <param name="archiveYear">Payroll year to archive.</param>
    /// <param name="archiveName">Database name of the archive.</param>
    /// <param name="lblOutput">Label to show processing progress.</param>
    /// <param name="progressBar">Progress bar to show processing progress.</param>
    public static void RemoveFuturePayrollFromArchive(Transaction transaction, int archiveYear, string archiveName,
                                                      Label lblOutput, ProgressBar progressBar)
    {
      if (lblOutput != null)
      {
        lblOutput.Text = "Removing " + (archiveYear + 1) + " and newer payroll records from '" + archiveName + "'...";
        lblOutput.Refresh();
      }

      // The archive keeps only the archive year, so the prior-year snapshot is dropped here too;
      // the current books keep it.
      bool removePriorYearSnapshot = true;
      // Share of the progress bar given to the record removal.
      const int percentResponsible = 28;
      MaintenanceFunctions.RemovePayrollRecords(transaction, archiveYear, removePriorYearSnapshot, progressBar, percentResponsible);

      if (lblOutput != null)
      {
        lblOutput.Text = "Restoring " + archiveYear + " year-end snapshots of payroll information to '" + archiveName + "'...";
        lblOutput.Refresh();
      }
      // Must run before DeleteSnapshotsFromArchive, which empties the snapshot tables this restore
      // reads from.
      RestoreSnapshotsToArchiveData(transaction, archiveYear);
      if (null != progressBar)
      {
        // Clamped so the increment can never push Value past 100.
        progressBar.Value = System.Math.Min(100, progressBar.Value + 1);
        Application.DoEvents();
      }

      // Removes the snapshot tables from the archive wholesale; the archive needs no snapshots
      // once they are restored.
      DeleteSnapshotsFromArchive(transaction);

      // Store the archive year off.
      MiddleMan.IsUpdatedField(transaction, "dbprps", "pryear", archiveYear.ToString(), string.Empty, string.Empty, false);
    }

    /// <summary>
    /// Removes Payroll Records from some tables, and updates appropriate values from others but doesn't delete that payroll.
    /// </summary>
    /// <param name="transaction">Active transaction used to remove records from the current data.</param>
    /// <param name="archiveYear">Payroll year to archive.</param>
    /// <param name="archiveName">Database name of the archive.</param>
    /// <param name="databaseName">Database name of the current data.</param>
    /// <param name="lblOutput">Label to show processing progress.</param>
    /// <param name="progressBar">Progress bar to show processing progress.</param>
    public static void RemoveArchivePayrollFromCurrentBooks(Transaction transaction, int archiveYear, string archiveName,
                                              string databaseName, Label lblOutput, ProgressBar progressBar, int percentResponsible)
    {
      if (lblOutput != null)
      {
        lblOutput.Text = "Removing " + archiveYear + " payroll records from '" + databaseName + "'...";
        lblOutput.Refresh();
      }

      // Remove all data for the archived payroll year.
      bool removePriorYearSnapshot = false;
      MaintenanceFunctions.RemovePayrollRecords(transaction, archiveYear, removePriorYearSnapshot, progressBar, percentResponsible);

      // Delete the archive year's snapshot data from its snapshot tables.
      DeleteArchiveYearFromSnapshots(transaction, archiveYear);

      // Remove unneeded but saved direct deposits.
      string deleteSql = "Select recnum from emptme Where paydte < #" + MBDate.FormatDate( new DateTime( archiveYear, 11, 1 ) ) + "#";
      MiddleMan.DeleteRecords(transaction, deleteSql);

      // Store the archive name off.
      MiddleMan.IsUpdatedField(transaction, "cmpany", "payarc", archiveName, string.Empty, string.Empty, false);

      // Increment the payroll year start to the first payroll year after the archived payroll year.
      // Done to enable 1099 continuity between the archive and current books.
      int firstPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(transaction, "dbprps", "pryear", string.Empty, string.Empty));
      // Only advances when pryear still equals the archive year, so running it again, or for an
      // older year, leaves pryear unchanged.
      if (firstPayrollYear == archiveYear)
      {
        MiddleMan.IsUpdatedField(transaction, "dbprps", "pryear", (archiveYear + 1).ToString(), string.Empty, string.Empty, false);
      }

      // If there are no more payroll records in the current database, clean out the audit records since they're
      // just needed to support potential calling up of a ZIP occurring years after a Do Not Save action.
      if (MiddleMan.Dbs_Qry_Cnt(transaction, "Select recnum from payrec", false) == 0)
      {
        // Each table is truncated separately and failures are only logged, so one failing table
        // does not stop the others or the transaction.
        TruncateAuditTables(transaction, new List<string>{"payrec","pstpyr","tmcddd","tmcdln","tmcdtx","tmcdbn","tmcdpg","tmcdwc"});
      }
    }

    /// <summary>
    /// Removes all employees from the specified current database or archived database.
    /// </summary>
    /// <param name="transaction">Active transaction used to remove records from the current data.</param>
    /// <param name="databaseName">Name of the database.</param>
    /// <param name="employeeRemovals">Which employees to remove from the current dataset following archiving.</param>
    /// <param name="approveEachEmployeeRemoval">True if an approval dialog is to be shown for removing each employee.</param>
    /// <param name="numberEmployeesRemoved">Number of employees successfully removed, on output.</param>
    /// <param name="numberEmployeesInactivated">Number of employees not removed due to associated payroll and is inactivated instead, on output.</param>
    /// <param name="lblOutput">Label to show processing progress.</param>
    /// <param name="progressBar1">Progress bar to show processing progress.</param>
    /// <param name="forceProgressBarVisibility">True to show the progress bar even when not needed.</param>
    /// <param name="pbarPortionForThisTask">For the progress bar, value of 100% for the context this task is part of.</param>
    /// <returns>True if the removal process completed.</returns>
    public static bool RemoveEmployees(Transaction transaction, string databaseName, List<EmployeeRemoval> employeeRemovals,
                                       bool approveEachEmployeeRemoval, out int numberEmployeesRemoved, out int numberEmployeesInactivated,
                                       Label lblOutput, ProgressBar progressBar1, bool forceProgressBarVisibility,
                                       int pbarPortionForThisTask = 100)
    {
      numberEmployeesRemoved = 0;
      numberEmployeesInactivated = 0;

      try
      {
        // An empty list leaves both counts at 0 and still returns true.
        if (employeeRemovals.Count > 0)
        {
          if (lblOutput != null)
          {
            lblOutput.Text = "Removing selected employees from '" + databaseName + "'...";
            lblOutput.Refresh();

            if (progressBar1 != null)
            {
              // Keeps the bar aligned under the label, 6 pixels narrower.
              progressBar1.Width = lblOutput.Width - 6;
            }
          }

          // The list of employees we'll need to delete is being read in and hold onto for the call.
          List<decimal> employees = GetEmployeesToDelete(transaction, employeeRemovals);

          // Remove the employees...
          MaintenanceFunctions.RemoveEmployees( transaction, employees, approveEachEmployeeRemoval, out numberEmployeesRemoved, 
                                                out numberEmployeesInactivated, progressBar1, forceProgressBarVisibility, 
                                                pbarPortionForThisTask );
        }
      }
      catch (SQLException e)
      {
        Log.Exception(e, string.Empty, string.Empty);
        return false;
      }

      return true;
    }
    
    /// <summary>
    /// Recalculate employee YTD and QTD totals.
    /// </summary>
    /// <param name="auditYear">The year being recalculated for, which must be less than or equal to the year of the open payroll records.</param>
    /// <param name="isAuditingCurrentYear">True when the audit year is the current year.</param>
    /// <param name="companyName">Name of the company to show in the label.</param>
    /// <param name="lblOutput">Label to show processing progress.</param>
    /// <param name="progressBar1">Progress bar to show processing progress.</param>
    /// <param name="pbarPortionForThisTask">For the progress bar, value of 100% for the context this task is part of.</param>
    public static void RecalculateYtdQtd(int auditYear, bool isAuditingCurrentYear, string companyName,
                                          Label lblOutput, ProgressBar progressBar1, int pbarPortionForThisTask)
    {
      if (lblOutput != null)
      {
        lblOutput.Text = "Recalculating employee YTD and QTD totals in '" + companyName + "'...";
        lblOutput.Refresh();
      }

      // Recalculate the YTDs and QTDs based on the payroll year.
      string onScreenDataFilespec = string.Empty;
      try
      {
        decimal priorYearLiability = decimal.Zero;
        bool createAuditLog = true;
        bool passwordProtected = true;
        // Labels that receive audit output nobody shows.
        Label discardWarningsLabel = new Label();
        Label discardEmployeeListLabel = new Label();
        string auditDataJson;

        // progressBar1 must not be null because its Value is read here, before any null check.
        PayrollAudit.Payroll_Audit( ApplicationInfo.Product, auditYear, true, priorYearLiability,
                                    createAuditLog, ref progressBar1, ref discardWarningsLabel, ref discardEmployeeListLabel,
                                    passwordProtected, out onScreenDataFilespec, out auditDataJson, progressBar1.Value,
                                    pbarPortionForThisTask );
      }
      catch (PayrollAuditInternalException e)
      {
        // Only audit-internal errors are swallowed; other exceptions reach the caller.
        Sage.Diagnostics.Log.Exception(e, string.Empty, string.Empty);
      }
      finally
      {
        // Delete the screen data file.
        MBFile.Delete(onScreenDataFilespec);
      }
    }

    /// <summary>
    /// Restores snapshots to their archive tables.
    /// </summary>
    /// <param name="transaction">Active transaction used to remove records from the archive.</param>
    /// <param name="archiveYear">Archive year for which to get snapshots.</param>
    private static void RestoreSnapshotsToArchiveData(Transaction transaction, int archiveYear)
    {
      Command command = transaction.CreateCommand();
      command.SetParameter("@PayrollYear", archiveYear);

      // Restore the snapshots that have unique stored procedures.
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_lgract]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_lgrsub]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_dptmnt]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_lictyp]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_trntyp]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_payuni]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_soccde]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_payded]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_wkrcmp]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_paypst]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_paygrp]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_loctax]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_paytyp]");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_employ]");
      
      // Restore the simple snapshots.
      command.SetParameter("@TargetTable", "benfit");
      // @PayrollYear stays set from above; only @TargetTable changes between calls.
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "acaemp");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "acaind");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "alkdom");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "empcnt");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "empque");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "empqtd");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "emptrn");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "emplic");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "emphre");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "emppay");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "stskhr");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "empl_u");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
      command.SetParameter("@TargetTable", "payd_u");
      command.ExecuteStoredProcedure_NoResultSet("[dbo_SnapShot].[RestoreSnapShot_Simple]");
    }

    /// <summary>
    /// Deletes snapshots from the archive.
    /// </summary>
    /// <param name="transaction">Active transaction used to remove records from the current data.</param>
    private static void DeleteSnapshotsFromArchive(Transaction transaction)
    {
      Command command = transaction.CreateCommand();

      List<string> snapshotTables = SnapShot.GetSnapShotTables();
      foreach (string tableToRestore in snapshotTables)
      {
        // Truncates every snapshot table in full, whatever the year.
        command.ExecuteNonQuery("TRUNCATE TABLE [dbo_SnapShot].[" + tableToRestore + "]");
      }
    }

    /// <summary>
    /// Deletes snapshots from the current data for the archive payroll year being archived.
    /// </summary>
    /// <param name="transaction">Active transaction used to remove records from the current data.</param>
    /// <param name="archiveYear">Archive year for which to delete snapshots.</param>
    private static void DeleteArchiveYearFromSnapshots(Transaction transaction, int archiveYear)
    {
      Command command = transaction.CreateCommand();

      List<string> snapshotTables = SnapShot.GetSnapShotTables();
      foreach (string tableToRestore in snapshotTables)
      {
        // Only the archive year's rows are deleted; other years' snapshots stay in the current
        // books.
        command.ExecuteNonQuery("DELETE FROM [dbo_SnapShot].[" + tableToRestore + "] WHERE [payrollyear] = " + archiveYear);
      }
    }
    
    #region Employee Removal Methods

    /// <summary>
    /// Given a list of the types of employees to remove and the removal type flags, return the list of employees to remove.
    /// </summary>
    /// <param name="transaction">Active transaction used to remove records from the archive.</param>
    /// <param name="employeeRemovals">List of which employees to remove and how.</param>
    /// <returns>List of decimal for the recnums of employ for all the employees that need to be removed.</returns>
    private static List<decimal> GetEmployeesToDelete(Transaction transaction, List<EmployeeRemoval> employeeRemovals)
    {
      List<decimal> employees = new List<decimal>();

      string conditions = string.Empty;
      string whereAND = "";
      string ORDERBY = "employ.recnum";
      string selectSql = "Select " + ORDERBY + " From employ where ";
      foreach (EmployeeRemoval er in employeeRemovals)
      {
        if (er.RemoveAll)
        {
          // Statuses are OR-ed together, e.g. Quit and Retired give "(status = 3) or (status =
          // 8)".
          conditions += whereAND + "(status = " + ((int)er.Status) + ")";
        }
        else if (er.RemoveInactiveOnly)
        {
          conditions += whereAND + "(status = " + ((int)er.Status) + " and inactv = 1)";
        }

        // Set even when an entry adds no condition, so an empty first entry leaves a leading " or"
        // that the Substring below cuts off.
        whereAND = " or ";
      }

      if (conditions.StartsWith(" or"))
      {
        conditions = conditions.Substring(3);
      }

      // With no conditions no query runs and an empty list is returned, so no employees are
      // removed.
      if (conditions.Length > 0)
      {
        selectSql += conditions.Trim() + " Order By employ.recnum";

        string[] data = new string[2];
        RowData rows = MiddleMan.ReadData(transaction, selectSql);
        List<string> fieldData = rows.GetFieldData();

        foreach (string dataField in fieldData)
        {
          data = MBString.ConvertToStringArray(dataField);
          // The second column holds the recnum.
          employees.Add(MBString.Str_Num_Val(data[1]));
        }
      }

      return employees;
    }

    #endregion Employee Removal Methods

    #region Back Up Local Methods

    /// <summary>
    /// Creates a backup for the specified database.
    /// </summary>
    /// <param name="database">The database to back up.</param>
    /// <returns>True if the backup was created.</returns>
    private static bool CreateDefaultBackup(Database database)
    {
      List<string> errorMessages = new List<string>();
      database.BackupDataAndAttachments(DatabaseManager.DefaultBackupLocation, errorMessages, true, false);
      return (errorMessages.Count == 0);
    }

    /// <summary>
    /// Creates a backup of the current dataset so that the archive operation can run.
    /// </summary>
    /// <param name="backupFile">File name and path of the backup just created, on output.</param>
    /// <param name="failureMessage">More details about the failure, on output; will be empty if successful.</param>
    /// <returns>True if the backup was created.</returns>
    private static bool CreateBackup(out string backupFile, out string failureMessage)
    {
      failureMessage = string.Empty;
      List<string> errorMessages = new List<string>();
      // Pre-archive backups go to their own folder, apart from the default backups.
      string tempArchivePath = System.IO.Path.Combine( DatabaseManager.DefaultBackupLocation, "_ArchivedCompanies");

      backupFile = DatabaseConnection.singleton.Database.BackupDataAndAttachments(tempArchivePath, errorMessages, true, false);

      if (errorMessages.Count > 0)
      {
        // Only the first error is reported.
        failureMessage = "Unable to create the backup.\n\n" + errorMessages[0];
        return false;
      }
      return true;
    }

    #endregion Back Up Local Methods

    /// <summary>
    /// Truncates the specified audit tables.
    /// </summary>
    /// <param name="transaction">Active transaction used to remove records from the archive.</param>
    /// <param name="tables">List of the tables to truncate.</param>
    private static void TruncateAuditTables(Transaction transaction, List<string> tables)
    {
      foreach (string table in tables)
      {
        using(Command command = transaction.CreateCommand())
        {
          try
          {
            command.ExecuteNonQuery(string.Format("EXEC(N'TRUNCATE TABLE [dbo_Audit].[{0}]')", table));
          }
          catch (Exception e)
          {
            Log.Exception(e, string.Empty, string.Empty);
          }
        }
      }
    }
  }
}
