/*
 * Moves the whole data system of the local SQL Server instances to another drive, driven from the
 * server management tab. MoveDataDrive_Async runs the sequence on the UI thread. It confirms disk
 * space and user consent, gathers the instances and their databases, and moves tempdb out of the
 * data folder. It then stops services, makes an xcopy backup of the data folder, backs up each
 * company, drops the companies, copies the folder to the new drive, repoints the data root and
 * share, and restores the companies. The helpers share state through instance fields
 * (serversAndCompanies, serversWithTempdbInCompanyFolder, affectedServices, serversAndBackups,
 * fileCopyErrors, fileCopyOutput), so the gather step must run before any step that reads them.
 * HasUserCancelled is polled between and inside steps, and a finally block moves tempdb back when
 * it was moved and restarts the services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.Database;
using static ZalriRix.DatabaseAdministration.ServerManagement_Tab.Utilities;
using System.Diagnostics;
using System.Text;
using System.IO;
using ZalriRix.DataAccess;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
  public partial class ServerManagement : UserControl
  {
    /// <summary>
    /// Runs the whole move and reports the outcome. The flags record how far it got:
    /// hasProcessingStarted picks the cancel message, hasMovedTempdbFiles makes the finally block
    /// move tempdb back, and the failure flags gate later steps and pick the final message. Returns
    /// early with controls re-enabled if the user declines any prompt before work starts.
    /// </summary>
    private async Task MoveDataDrive_Async()
    {
      using (new Sage.Diagnostics.ScopeLogger("Trace"))
      {
        // Cleared at the start so a cancel from an earlier run does not stop this one; later steps
        // and the helpers poll it.
        HasUserCancelled = false;

        bool hasProcessingStarted = false;
        bool hasMovedTempdbFiles = false;
        bool hasFileCopyFailed = false;
        bool hasFileDeletionFailed = false;
        bool hasCompanyBackupsFailed = false;
        bool hasCompanyDeletionFailed = false;

        // Filled only after companies were dropped and not all came back. A non-empty list keeps
        // the company backup folder on disk and triggers the manual-restore message at the end.
        List<string> companiesToManuallyRestore = new List<string>();

        this.Cursor = Cursors.WaitCursor;
        SetControlsEnablement(false);

        lblOutput.Text = "Verifying disk space requirements...";
        lblOutput.Refresh();

        // The drive must have three times the current data folder size free, room for the three
        // things written there: the file-system backup, the new data folder and the company
        // backups. For example, a folder size of 10 needs 30 available; both values come from
        // GetFolderAndDiskInfo in the same unit.
        GetFolderAndDiskInfo(selectedDataDrive, out long sizeOfRalviZoFolder, out long spaceAvailableOnDisk);
        this.Cursor = Cursors.Default;

        if (spaceAvailableOnDisk < sizeOfRalviZoFolder * 3)
        {
          Messaging.MBMessageBox.mbMsgBox(string.Format("There is insufficient disk space available on the selected drive. The drive has {0} GB of available space, but {1} GB is required.", spaceAvailableOnDisk, sizeOfRalviZoFolder * 3));
          // Clearing the selection means a drive must be chosen again before another attempt.
          selectedDataDrive = string.Empty;
          SetControlsEnablement(true);
          return;
        }

        lblOutput.Text = string.Empty;
        lblOutput.Refresh();

        // get user confirmation that they want to proceed
        StringBuilder continueMessage = new StringBuilder();
        // Substring(0, 1) keeps just the drive letter of each path, e.g. 'C' and 'D'.
        continueMessage.AppendLine(string.Format("You have selected to move the entire Sage 100 Contractor data system from drive {0} to drive {1}.", ZalriRix.PathUtilities.PathHelper.DataDirectoryRootOnServer.Substring(0, 1), selectedDataDrive.Substring(0, 1)));
        continueMessage.AppendLine("");
        continueMessage.AppendLine("WARNING: This process will take some time and requires users to stay out of all Sage 100 Contractor companies for the duration of this process. All affected SQL Server database services will be stopped and restarted several times, which immediately terminates any active database connections without warning.");
        continueMessage.AppendLine("");
        continueMessage.AppendLine("Do you want to continue?");

        using (ZalriRix.Messaging.ScrollableMessage smf = new ZalriRix.Messaging.ScrollableMessage(DatabaseAdministration.Common.ApplicationInfo.ApplicationName, null, (double)DatabaseAdministration.Common.UIManagement.DpiFactor))
        {
          // Button2 makes No the default, so pressing Enter declines.
          if (smf.Show(continueMessage.ToString(), Messaging.ScrollableMessage.MsgBoxIcon.Warning, Messaging.ScrollableMessage.MsgBoxButtons.YesNo, Messaging.ScrollableMessage.MsgBoxDefaultButton.Button2) == DialogResult.No)
          {
            SetControlsEnablement(true);
            return;
          }
        }

        // set up paths to be used
        string currentDataDirectoryRootOnServer = ZalriRix.PathUtilities.PathHelper.DataDirectoryRootOnServer;
        // All three paths sit on the target drive. The two temporary folders have fixed names, so
        // a later run can detect leftovers from an interrupted one.
        string newDataDirectoryRootOnServer = Path.Combine(selectedDataDrive, "Sage100Con");
        string tempBackupPath = Path.Combine(selectedDataDrive, "Sage100Tmp");
        string companyBackupsLocation = Path.Combine(selectedDataDrive, "Sage100Tmp_CompanyBackups");

        // delete previous, failed backups
        if (Directory.Exists(tempBackupPath))
        {
          StringBuilder previousBackupMessage = new StringBuilder();
          previousBackupMessage.AppendLine("WARNING: You have a backup file from a previous process of moving the data system to a new drive, which usually indicates that a previous attempt failed.");
          previousBackupMessage.AppendLine("");
          previousBackupMessage.AppendLine("If you continue, this backup file will be lost.");
          previousBackupMessage.AppendLine("");
          previousBackupMessage.AppendLine("Do you want to continue?");
          using (ZalriRix.Messaging.ScrollableMessage smf = new ZalriRix.Messaging.ScrollableMessage(DatabaseAdministration.Common.ApplicationInfo.ApplicationName, null, (double)DatabaseAdministration.Common.UIManagement.DpiFactor))
          {
            if (smf.Show(previousBackupMessage.ToString(), Messaging.ScrollableMessage.MsgBoxIcon.Warning, Messaging.ScrollableMessage.MsgBoxButtons.YesNo, Messaging.ScrollableMessage.MsgBoxDefaultButton.Button2) == DialogResult.No)
            {
              SetControlsEnablement(true);
              return;
            }
          }
          // Removed only after the user says Yes; otherwise the new xcopy backup would merge into
          // a folder that still holds the old files.
          PathUtilities.PathHelper.DeleteRecursiveFolder(tempBackupPath);
        }

        // Stale company backups are removed only after the user agrees. Otherwise they would be mixed in with
        // the new backups, and their presence decides whether companies must be restored by hand.
        if (Directory.Exists(companyBackupsLocation))
        {
          StringBuilder previousCompanyBackupsMessage = new StringBuilder();
          previousCompanyBackupsMessage.AppendLine(string.Format("WARNING: The '{0}' folder contains company backups from a previous process of moving the data system to a new drive. Some of these backups may be needed to manually restore companies.", companyBackupsLocation));
          previousCompanyBackupsMessage.AppendLine("");
          previousCompanyBackupsMessage.AppendLine("If you continue, these backups will be lost.");
          previousCompanyBackupsMessage.AppendLine("");
          previousCompanyBackupsMessage.AppendLine("Do you want to continue?");
          using (ZalriRix.Messaging.ScrollableMessage smf = new ZalriRix.Messaging.ScrollableMessage(DatabaseAdministration.Common.ApplicationInfo.ApplicationName, null, (double)DatabaseAdministration.Common.UIManagement.DpiFactor))
          {
            if (smf.Show(previousCompanyBackupsMessage.ToString(), Messaging.ScrollableMessage.MsgBoxIcon.Warning, Messaging.ScrollableMessage.MsgBoxButtons.YesNo, Messaging.ScrollableMessage.MsgBoxDefaultButton.Button2) == DialogResult.No)
            {
              SetControlsEnablement(true);
              return;
            }
          }
          PathUtilities.PathHelper.DeleteRecursiveFolder(companyBackupsLocation);
        }

        // Set only now, after every prompt that can still return early, and cleared at the very
        // end.
        IsRunningMoveDataDriveProcess = true;
        this.Cursor = Cursors.WaitCursor;

        // get the servers databases to be used
        lblOutput.Text = "Gathering information...";
        lblOutput.Refresh();
        // Fills serversAndCompanies, serversWithTempdbInCompanyFolder and affectedServices, which
        // every later step reads. On a cancel it returns with them partly filled, and later work
        // is then skipped by the HasUserCancelled checks.
        await GatherInformationForMovingDataDrive_Async(currentDataDirectoryRootOnServer);

        // Lets pending window messages run, so input such as a cancel click is handled before the
        // next HasUserCancelled check.
        Application.DoEvents();

        // verify no users in any company
        if (!HasUserCancelled)
        {
          lblOutput.Text = "Checking for active connections to Sage 100 Contractor databases...";
          lblOutput.Refresh();
          // Passing HasUserCancelled by ref lets this check set the cancel flag directly.
          CheckForActiveUsersInSageDatabases(serversAndCompanies, this.FindForm(), ref HasUserCancelled);
        }

        Application.DoEvents();

        // verify no non-Sage databases in any company
        if (!HasUserCancelled)
        {
          lblOutput.Text = "Checking for any non-Sage databases that will be affected...";
          lblOutput.Refresh();

          string nonSageUserDatabases = String.Empty;

          // Produces the warning text to show; an empty string means there is nothing to confirm
          // and no prompt appears.
          CheckForNonSageDatabases(serversAndCompanies, out nonSageUserDatabases);
          
          if (nonSageUserDatabases.Length > 0)
          {
            this.Cursor = Cursors.Default;

            using (ZalriRix.Messaging.ScrollableMessage smf = new ZalriRix.Messaging.ScrollableMessage(DatabaseAdministration.Common.ApplicationInfo.ApplicationName, null, (double)DatabaseAdministration.Common.UIManagement.DpiFactor))
            {
              if (smf.Show(nonSageUserDatabases.ToString(), Messaging.ScrollableMessage.MsgBoxIcon.Warning, Messaging.ScrollableMessage.MsgBoxButtons.YesNo, Messaging.ScrollableMessage.MsgBoxDefaultButton.Button2) == DialogResult.No)
              {
                // Declining here counts as a cancel. hasProcessingStarted stays false, so the
                // plain canceled message is shown.
                HasUserCancelled = true;
              }
              else
              {
                this.Cursor = Cursors.WaitCursor;
              }
            }
          }
        }

        try
        {
          Application.DoEvents();

          // if needed, move tempdb files into company folder location
          if (!HasUserCancelled)
          {
            // Both flags are set before the move. If it stops partway, the finally block still
            // moves tempdb back and the cancel message still reports a restore.
            hasProcessingStarted = true;
            hasMovedTempdbFiles = true;
            lblOutput.Text = "Moving 'tempdb' files to SQL's default location...";
            lblOutput.Refresh();
            // false moves each listed instance's tempdb to that instance's default data location,
            // out of the folder being moved.
            await MoveTempdbFiles_Async(serversWithTempdbInCompanyFolder, false);
          }

          Application.DoEvents();

          // stop services
          if (!HasUserCancelled)
          {
            lblOutput.Text = "Stopping SQL services...";
            lblOutput.Refresh();
            // Stops the instances so their database files are closed for the copy. The helper
            // checks HasUserCancelled before each service and leaves the rest running once it is
            // set.
            await StopServices_Async(affectedServices);
          }

          Application.DoEvents();

          // backup file system
          if (!HasUserCancelled)
          {
            lblOutput.Text = "Backing up file system...";
            lblOutput.Refresh();

            // prepare status label to be updated by the backup process
            baseOutputTextForFileCopy = lblOutput.Text.TrimEnd('.');
            // Created on the UI thread, so Progress<int> posts each report back to it.
            // ReportFileCopyProgress can therefore update the label even though the copy loop runs
            // on a pool thread.
            Progress<int> progress = new Progress<int>(ReportFileCopyProgress);

            // Copies the whole current data folder into tempBackupPath while the services are
            // down.
            if(!(await CopySage100ConDataStore_Async(currentDataDirectoryRootOnServer, tempBackupPath, progress)))
            {
              string error = fileCopyErrors.ToString().TrimEnd('\n').TrimEnd('\r').Trim();
              string output = fileCopyOutput.ToString();

              // A failure is only recorded when xcopy wrote to standard error. A nonzero exit with
              // no error text leaves hasFileCopyFailed false, and the cancel flag decides what
              // happens next.
              if (error.Length > 0)
              {
                hasFileCopyFailed = true;

                // LogFileCopyError is given tempBackupPath and returns the log path that is shown
                // to the user.
                string logFileCreated = LogFileCopyError(tempBackupPath, output, error);

                this.Cursor = Cursors.Default;
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(string.Format("Unable to create the file system backup. {0}.\n\nSee the log file '{1}' for details.", error, logFileCreated));
              }
            }

            progress = null;

            if (HasUserCancelled)
            {
              lblOutput.Text = "CANCELLATION IN PROGRESS: Restarting SQL services...";
            }
            else
            {
              lblOutput.Text = "Restarting SQL services...";
            }
            lblOutput.Refresh();
            // Services are restarted in either case, because the company backup and drop steps
            // that follow work through the running SQL instances.
            await StartServices_Async(affectedServices);
          }
          else
          {
            // Reached when the cancel came before or during the service stop; services are
            // restarted so no instance is left down.
            lblOutput.Text = "CANCELLATION IN PROGRESS: Restarting SQL services...";
            lblOutput.Refresh();
            await StartServices_Async(affectedServices);
          }

          Application.DoEvents();

          // backup companies (on company at a time)
          if (!HasUserCancelled && !hasFileCopyFailed)
          {
            // Each server's list holds name-and-backup-file entries only for companies whose
            // backup reported no errors. A company with errors is skipped, and a cancel or
            // exception ends early. Any shortfall in the count marks the step as failed and blocks
            // the destructive steps below.
            serversAndBackups = await BackupCompanies_Async(serversAndCompanies, companyBackupsLocation);
            if (Utilities.GetNumberOfItemsInServerDictionary(serversAndBackups) < Utilities.GetNumberOfItemsInServerDictionary(serversAndCompanies))
            {
              hasCompanyBackupsFailed = true;
            }
          }

          Application.DoEvents();

          // delete companies
          if (!HasUserCancelled && !hasFileCopyFailed && !hasCompanyBackupsFailed)
          {
            // Cancel is disabled because companies are dropped from here on, and
            // DeleteCompanies_Async does not poll HasUserCancelled.
            btnCancel.Enabled = false;
            List<string> deletedCompanies = await DeleteCompanies_Async(serversAndCompanies);

            // Going on requires that every company was dropped. A partial drop goes to the else
            // branch, which restores the ones that were dropped.
            if (deletedCompanies.Count == Utilities.GetNumberOfItemsInServerDictionary(serversAndCompanies))
            {
              // copy Sage 100Con folder to new location
              lblOutput.Text = "Copying program files to new drive...";
              lblOutput.Refresh();

              // prepare status label to be updated by the backup process
              baseOutputTextForFileCopy = lblOutput.Text.TrimEnd('.');
              Progress<int> progress = new Progress<int>(ReportFileCopyProgress);
              bool wasFileCopySuccessful;
              // Copies the current data folder into the new root on the target drive.
              if (!(wasFileCopySuccessful = await CopySage100ConDataStore_Async(currentDataDirectoryRootOnServer, newDataDirectoryRootOnServer, progress)))
              {
                string error = fileCopyErrors.ToString().TrimEnd('\n').TrimEnd('\r').Trim();
                string output = fileCopyOutput.ToString();

                hasFileCopyFailed = true;

                // The error log goes under tempBackupPath here too, not under the new root.
                string logFileCreated = LogFileCopyError(tempBackupPath, output, error);

                this.Cursor = Cursors.Default;
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(string.Format("Unable to copy the program files to the new drive. {0}.\n\nSee the log file '{1}' for details.", error, logFileCreated));
                this.Cursor = Cursors.WaitCursor;

                // Puts the dropped companies back on the original drive. The restored and dropped
                // lists are passed to GetCompaniesToManuallyRestore to build the list shown at the
                // end.
                List<string> restoredCompanies = await RestoreDeletedCompaniesAfterFailure(deletedCompanies);
                companiesToManuallyRestore = GetCompaniesToManuallyRestore(restoredCompanies, deletedCompanies);
              }

              progress = null;

              if (!hasFileCopyFailed)
              {
                // reset Sage's data drive and SMB share now that program files are on new drive
                lblOutput.Text = "Establishing new drive...";
                lblOutput.Refresh();
                // The order is: remove the old share, point DataDirectoryRootOnServer at the new
                // root, then prepare SMB and read the share name. The calls after the assignment
                // therefore see the new root.
                Program.ConnectedServer.DeleteShareOnly("RalviZo");

                ZalriRix.PathUtilities.PathHelper.DataDirectoryRootOnServer = newDataDirectoryRootOnServer;
                Program.ConnectedServer.PrepareForSMB();
                ZalriRix.PathUtilities.PathHelper.ProductShareName = MiddleMan.GetProductShareName(Program.ConnectedServer);

                // restore companies
                List<string> successfulRestores = await RestoreCompanies_Async(serversAndBackups, true);

                // record the companies that need to be manually restored
                companiesToManuallyRestore = GetCompaniesToManuallyRestore(successfulRestores, deletedCompanies);

                var backupSettings = ZalriRix.PathUtilities.BackupSettings.GetBackupSettings();
                var previousLocalBackupsFolder = backupSettings.LocalBackupsFolder;

                // Update backup folders in BackupSettings.
                if (previousLocalBackupsFolder.StartsWith(currentDataDirectoryRootOnServer.Substring(0, 3)))
                {
                  // Keeps the path below the drive and swaps the drive letter. With a previous
                  // folder of C:\Backups\Data and a selected drive of D:\, Substring(3) is
                  // Backups\Data and the result is D:\Backups\Data. Only a folder on the old data
                  // root's drive reaches this line.
                  var newBackupsFolder = selectedDataDrive + previousLocalBackupsFolder.Substring(3);

                  backupSettings.LocalBackupsFolder = newBackupsFolder;
                  // The new folder is saved and made the default backup location before any files
                  // are moved into it.
                  ZalriRix.PathUtilities.BackupSettings.SaveBackupSettings(backupSettings);
                  DatabaseAdministration.Common.DatabaseManager.SetDefaultBackupLocation();

                  // A backup folder inside the old data root was already copied with it, so only a
                  // folder elsewhere on that drive is copied here.
                  if (!previousLocalBackupsFolder.StartsWith(currentDataDirectoryRootOnServer))
                  {
                    baseOutputTextForFileCopy = "Moving company backup files to new drive";
                    progress = new Progress<int>(ReportFileCopyProgress);

                    await CopySage100ConDataStore_Async(previousLocalBackupsFolder, newBackupsFolder, progress);

                    progress = null;
                  }
                }

                // delete old folder
                try
                {
                  // A failure here does not fail the move. It is logged and only adds a clean-up
                  // note to the success message.
                  ZalriRix.PathUtilities.PathHelper.DeleteRecursiveFolder(currentDataDirectoryRootOnServer);
                }
                catch (Exception ex)
                {
                  // Something was preventing success of deleting certain data folders.
                  Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                  hasFileDeletionFailed = true;
                }

                // delete temp backup folder
                if (Directory.Exists(tempBackupPath))
                {
                  lblOutput.Text = "Deleting functional backup...";
                  lblOutput.Refresh();
                  // The functional backup is removed once the new drive is in use.
                  ZalriRix.PathUtilities.PathHelper.DeleteRecursiveFolder(tempBackupPath);
                }

                // delete company backups if none failed to restore
                if (companiesToManuallyRestore.Count == 0 && Directory.Exists(companyBackupsLocation))
                {
                  // Company backups are kept whenever any company still needs a manual restore,
                  // because the final message points the user to them.
                  ZalriRix.PathUtilities.PathHelper.DeleteRecursiveFolder(companyBackupsLocation);
                }
              }
            }
            else
            {
              // Also blocks the success path. The message below tells the user that the dropped
              // companies will be restored to the original drive.
              hasCompanyDeletionFailed = true;

              this.Cursor = Cursors.Default;
              ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to move data to the selected drive. Some companies could not be deleted from the original drive. Those companies that were successfully deleted will now be restored back to the original drive.");
              this.Cursor = Cursors.WaitCursor;

              List<string> successfulRestores = await RestoreDeletedCompaniesAfterFailure(deletedCompanies);

              // record the companies that need to be manually restored
              companiesToManuallyRestore = GetCompaniesToManuallyRestore(successfulRestores, deletedCompanies);
            }
          }
        }
        finally
        {
          // if needed, move tempdb files back to original location
          if (hasMovedTempdbFiles)
          {
            // Services are started first because moving tempdb back works through each running
            // instance. The move then stops each instance again, and the restart below undoes
            // that.
            if (HasUserCancelled)
            {
              lblOutput.Text = "CANCELLATION IN PROGRESS: Moving 'tempdb' files back to preferred location...";
            }
            else
            {
              lblOutput.Text = "Moving 'tempdb' files to preferred location...";
            }
            lblOutput.Refresh();
            await StartServices_Async(affectedServices);
            // true moves tempdb back and is not stopped by HasUserCancelled, so the restore also
            // completes after a cancel.
            await MoveTempdbFiles_Async(serversWithTempdbInCompanyFolder, true);
          }

          if (HasUserCancelled)
          {
            lblOutput.Text = "CANCELLATION IN PROGRESS: Restarting SQL services...";
          }
          else
          {
            lblOutput.Text = "Restarting SQL services...";
          }
          lblOutput.Refresh();
          // Runs in the finally block after any tempdb move, so instances stopped by the service
          // stop or by the tempdb move are started again.
          await StartServices_Async(affectedServices);
        }

        // After a cancel, the temporary folders are removed the same way as after success. Company
        // backups are kept if a manual restore is pending.
        if (HasUserCancelled)
        {
          // delete temp backup folder
          if (Directory.Exists(tempBackupPath))
          {
            lblOutput.Text = "CANCELLATION IN PROGRESS: Deleting functional backup...";
            lblOutput.Refresh();
            ZalriRix.PathUtilities.PathHelper.DeleteRecursiveFolder(tempBackupPath);
          }

          // delete company backups if none failed to restore
          if (companiesToManuallyRestore.Count == 0 && Directory.Exists(companyBackupsLocation))
          {
            ZalriRix.PathUtilities.PathHelper.DeleteRecursiveFolder(companyBackupsLocation);
          }

          lblOutput.Text = "Operation canceled by the user";
          lblOutput.Refresh();

          // hasProcessingStarted separates a cancel before any change from one made after the
          // tempdb move began.
          if (hasProcessingStarted)
          {
            Messaging.MBMessageBox.mbMsgBox("The operation has been canceled and all data and configuration returned to its original state.");
          }
          else
          {
            Messaging.MBMessageBox.mbMsgBox("The operation has been canceled.");
          }
        }
        else if (hasFileCopyFailed || hasCompanyBackupsFailed || hasCompanyDeletionFailed)
        {
          // Substring(0, 2) gives the drive with its colon, e.g. 'D:'.
          lblOutput.Text = string.Format("Failed to move data to the {0} drive", selectedDataDrive.Substring(0, 2));
          lblOutput.Refresh();
          Messaging.MBMessageBox.mbMsgBox(string.Format("The program was unable to move the Sage 100 Contractor data system to the {0} drive.", selectedDataDrive.Substring(0, 2)));
        }
        else
        {
          lblOutput.Text = string.Format("Data successfully moved to the {0} drive", selectedDataDrive.Substring(0, 2));
          lblOutput.Refresh();
          lblCurrentDataDrive.Text = string.Format("The current data drive is {0}", selectedDataDrive.Substring(0, 2));
          lblCurrentDataDrive.Refresh();
          string deletionFailMsg = string.Empty;
          if (hasFileDeletionFailed)
          {
            // Added only when the old folder could not be fully deleted.
            deletionFailMsg = string.Format("\n\nThe data files could not be entirely removed from the original drive; you should manually delete the {0} folder to clean up the drive.", currentDataDirectoryRootOnServer);
          }
          Messaging.MBMessageBox.mbMsgBox(string.Format("The Sage 100 Contractor data system was successfully moved to the {0} drive.{1}", selectedDataDrive.Substring(0, 2), deletionFailMsg));
        }

        this.Cursor = Cursors.Default;

        // A single company gets a simple message box; several are listed in a scrollable message.
        if (companiesToManuallyRestore.Count > 0)
        {
          if (companiesToManuallyRestore.Count == 1)
          {
            Messaging.MBMessageBox.mbMsgBox(string.Format("IMPORTANT: One company could not be restored by this process and will need to be manually restored.\n\nThe company is '{0}'.\n\nThe backup can be found in the '{1}' folder.", companiesToManuallyRestore[0], companyBackupsLocation));
          }
          else
          {
            StringBuilder manualRestoreMessage = new StringBuilder();
            manualRestoreMessage.AppendLine("IMPORTANT: Some companies could not be restored by this process and will need to be manually restored.");
            manualRestoreMessage.AppendLine("");
            manualRestoreMessage.AppendLine("These companies are:");
            manualRestoreMessage.AppendLine("");

            foreach (string initial in companiesToManuallyRestore)
            {
              manualRestoreMessage.AppendLine("        " + initial);
            }

            manualRestoreMessage.AppendLine("");
            manualRestoreMessage.AppendLine(string.Format("Backups can be found in the '{0}' folder.", companyBackupsLocation));

            using (ZalriRix.Messaging.ScrollableMessage smf = new ZalriRix.Messaging.ScrollableMessage(DatabaseAdministration.Common.ApplicationInfo.ApplicationName, null, (double)DatabaseAdministration.Common.UIManagement.DpiFactor))
            {
              smf.Show(manualRestoreMessage.ToString(), Messaging.ScrollableMessage.MsgBoxIcon.Warning);
            }
          }
        }

        // Cleared so the next move needs a new drive choice; the running flag is cleared last.
        this.selectedDataDrive = string.Empty;
        this.IsRunningMoveDataDriveProcess = false;
      }
    }

    /// <summary>
    /// Starts every named service in turn on a pool thread without checking HasUserCancelled, since
    /// it is also used to recover after a cancel. Returns true when no StartLocalService call
    /// throws.
    /// </summary>
    private async Task<bool> StartServices_Async(List<string> serviceNames)
    {
      await Task.Run(() =>
      {
        foreach (string serviceName in serviceNames)
        {
          Server.StartLocalService(serviceName);
        }
      });

      return true;
    }

    /// <summary>
    /// Stops the services one at a time on a pool thread, checking HasUserCancelled before each.
    /// Returns false when it stops early, leaving the remaining services running; the caller
    /// restarts all of them either way.
    /// </summary>
    private async Task<bool> StopServices_Async(List<string> serviceNames)
    {
      foreach (string serviceName in serviceNames)
      {
        if (HasUserCancelled)
        {
          return false;
        }

        await Task.Run(() =>
        {
          Server.StopLocalService(serviceName);
        });
      }

      return true;
    }

    /// <summary>
    /// For each server it reads tempdb's current physical files and picks a destination: the
    /// company directory when moveToSageLocation is true, the default data location otherwise. It
    /// then moves tempdb, stops the instance and deletes the old files. Only the outbound move
    /// (false) checks HasUserCancelled, between servers.
    /// </summary>
    private async Task<bool> MoveTempdbFiles_Async(List<Server> servers, bool moveToSageLocation)
    {
      foreach (Server server in servers)
      {
        if (HasUserCancelled && moveToSageLocation == false)
        {
          return false;
        }

        // Captured before the move so the files left at the old location can be deleted
        // afterwards.
        List<string> currentFiles = new List<string>();

        using (Database temp = server.GetTempDatabase())
        {
          currentFiles = temp.GetPhysicalFiles();
        }

        string location = string.Empty;

        if (moveToSageLocation)
        {
          location = server.CreateDatabaseCompanyDirectory(); // will create the folder if needed
        }
        else
        {
          location = server.DetermineDefaultDataFileLocation();
        }

        await Task.Run(() =>
        {
          // move tempdb
          server.MoveTempDatabaseLocation(location);
          // Stopping the instance releases its open tempdb files so the old ones can be deleted
          // below. SQL Server applies a tempdb file move at the next start.
          server.StopLocalSQLService();
        });

        // delete the tempdb files from their previous location
        foreach (string file in currentFiles)
        {
          SMB.FileUtilities.MBFile.Delete(file);
        }
      }

      return true;
    }

    /// <summary>
    /// Resets the shared collections, then checks each local SQL instance. An instance with valid
    /// RalviZo databases goes into serversAndCompanies and its service into affectedServices. One
    /// whose tempdb file lies in the current Company folder goes into
    /// serversWithTempdbInCompanyFolder, and its service into affectedServices if not already
    /// there. Returns false if cancelled partway.
    /// </summary>
    private async Task<bool> GatherInformationForMovingDataDrive_Async(string currentDataDirectoryRootOnServer)
    {
      serversAndCompanies = new Dictionary<Server, System.Collections.Generic.List<string>>();
      serversWithTempdbInCompanyFolder = new System.Collections.Generic.List<Server>();
      affectedServices = new System.Collections.Generic.List<string>();

      List<string> serverNames = Server.EnumerateLocalSQLServers();

      foreach (string serverName in serverNames)
      {
        if (HasUserCancelled)
        {
          return false;
        }

        // get these sage 100 connection SQL Server and their databases
        using (Server server = DatabaseAdministration.Common.SharedUtilities.GetOtherServer(serverName))
        {
          List<DatabaseInfo> instanceDatabases = new List<DatabaseInfo>();
          System.Collections.Generic.List<string> databases = new System.Collections.Generic.List<string>();

          await Task.Run(() =>
          {
            // Enumerates off the UI thread; the result is reduced to database names below.
            instanceDatabases = server.EnumerateAllValidRalviZoDatabases();
          });

          foreach (DatabaseInfo database in instanceDatabases)
          {
            databases.Add(database.DatabaseName);
          }

          // An instance without valid databases is left out of serversAndCompanies, so the backup,
          // drop and restore steps skip it.
          if (databases.Count > 0)
          {
            serversAndCompanies.Add(server, databases);
            affectedServices.Add(server.ServiceName);
          }

          // see if this server has it's tempdb files in the current Company folder
          string tempdbPath = Path.Combine(currentDataDirectoryRootOnServer, "Company", serverName.Substring(serverName.IndexOf("\\") + 1) + "_tempdb.mdf");
          // The file name is the instance part after the backslash plus '_tempdb.mdf', so
          // 'HOST\INST' gives INST_tempdb.mdf. A name without a backslash gives IndexOf -1, so the
          // whole name is used.
          if(File.Exists(tempdbPath))
          {
            serversWithTempdbInCompanyFolder.Add(server);
            if (!affectedServices.Contains(server.ServiceName))
            {
              affectedServices.Add(server.ServiceName);
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Copies the contents of sourceDirectory into destinationDirectory with xcopy in a hidden
    /// process. Its standard output and error are collected into fileCopyOutput and fileCopyErrors,
    /// which callers read after a false result. Success means exit code 0.
    /// </summary>
    private async Task<bool> CopySage100ConDataStore_Async(string sourceDirectory, string destinationDirectory, IProgress<int> progress)
    {
      const int MEGABYTE = 1024 * 1024;
      bool isSuccess = false;
      DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourceDirectory);
      DirectoryInfo destinationDirectoryInfo = new DirectoryInfo(destinationDirectory);
      // The source size in whole megabytes, fixed at the start, is the denominator for the
      // progress percentages.
      long sizeOfSourceDirectoryInMegabytes = DirectorySize(sourceDirectoryInfo, true) / MEGABYTE;
      long sizeOfDestinationDirectoryInMegabytes = 0;
      int loopCounter = 0;

      // Replaced on every call, so callers see only the text from the latest copy.
      fileCopyErrors = new StringBuilder();
      fileCopyOutput = new StringBuilder();

      using (Process process = new Process())
      {
        try
        {
          process.StartInfo.RedirectStandardError = true;
          process.StartInfo.RedirectStandardInput = true;
          process.StartInfo.RedirectStandardOutput = true;
          process.ErrorDataReceived += new DataReceivedEventHandler((sender, args) =>
          {
            fileCopyErrors.AppendLine(args.Data);
          });
          process.OutputDataReceived += new DataReceivedEventHandler((sender, args) =>
          {
            fileCopyOutput.AppendLine(args.Data);
          });
          process.StartInfo.UseShellExecute = false;
          process.StartInfo.CreateNoWindow = true;
          process.StartInfo.FileName = "xcopy";
          // Passes source\* and the destination. /E copies all subfolders including empty ones, /H
          // hidden and system files, /K attributes, /O ownership and ACLs, and /X audit settings.
          // /B copies links themselves, /V verifies, /F lists full names, /J uses unbuffered I/O,
          // and /I treats the destination as a folder.
          process.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\" /E /V /F /H /K /O /X /B /J /I", (sourceDirectory + @"\*"), destinationDirectory);

          // Starting and polling run on a pool thread so the UI stays responsive.
          await Task.Run(() =>
          {
            bool isStarted = process.Start();

            if (isStarted)
            {
              process.BeginOutputReadLine();
              process.BeginErrorReadLine();
            }

            // Polls until xcopy exits. A cancel kills the process and the loop waits for
            // HasExited; otherwise, every 100000 passes the destination size is measured and
            // reported.
            while (!process.HasExited)
            {
              if (HasUserCancelled)
              {
                try
                {
                  process.Kill();
                }
                catch (Exception ex)
                {
                  Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                }
              }
              else if (loopCounter >= 100000)
              {
                if (progress != null && sizeOfSourceDirectoryInMegabytes > 0)
                {
                  sizeOfDestinationDirectoryInMegabytes = DirectorySize(destinationDirectoryInfo, true) / MEGABYTE;
                  // Percentage copied: 512 MB in the destination of a 2048 MB source gives 512 *
                  // 100 / 2048 = 25. Multiplying first keeps the percent under integer division.
                  progress.Report((int) (sizeOfDestinationDirectoryInMegabytes * 100 / sizeOfSourceDirectoryInMegabytes));
                  loopCounter = 0;
                }
              }

              loopCounter++;
            }
          });
        }
        finally
        {
          // Exit code 0 is the only success; a killed or failed xcopy yields false.
          isSuccess = (process.ExitCode == 0);
        }
      }

      return isSuccess;
    }

    /// <summary>
    /// Backs up one company at a time into backupLocation and updates the label with a running
    /// count. A company whose backup reports errors is left out while the loop continues; a cancel
    /// or exception returns what was backed up so far. The caller detects any shortfall by
    /// comparing counts.
    /// </summary>
    private async Task<Dictionary<Server, List<string>>> BackupCompanies_Async(Dictionary<Server, List<string>> serversAndCompaniesToBackup, string backupLocation)
    {
      Dictionary<Server, List<string>> serversAndBackups = new Dictionary<Server, List<string>>();

      int companyCounter = 0;
      int totalCompanies = Utilities.GetNumberOfItemsInServerDictionary(serversAndCompaniesToBackup);

      foreach (KeyValuePair<Server, List<string>> kvp in serversAndCompaniesToBackup)
      {
        if (HasUserCancelled)
        {
          return serversAndBackups;
        }

        // One list per server. The same list object is stored on the first success and reassigned
        // on later ones, so it ends up holding all of that server's successful backups.
        List<string> databaseNamePlusBackupFile = new List<string>();
        
        foreach (string databaseName in kvp.Value)
        {
          if (HasUserCancelled)
          {
            return serversAndBackups;
          }

          companyCounter++;
          string backupFile = string.Empty;
          List<string> errors = new List<string>();

          lblOutput.Text = string.Format("Backing up '{0}' (company {1} of {2})...", databaseName, companyCounter, totalCompanies);
          lblOutput.Refresh();
          
          using (Database database = kvp.Key.GetDatabase(databaseName))
          {
            try
            {
              await Task.Run(() =>
              {
                backupFile = database.BackupDataAndAttachments(backupLocation, errors, true, false);
              });

              if (errors.Count == 0)
              {
                // Each entry is the database name, a tab, then the backup file path that was
                // returned.
                databaseNamePlusBackupFile.Add(databaseName + "\t" + backupFile);

                if (!serversAndBackups.ContainsKey(kvp.Key))
                {
                  serversAndBackups.Add(kvp.Key, databaseNamePlusBackupFile);
                }
                else
                {
                  serversAndBackups[kvp.Key] = databaseNamePlusBackupFile;
                }
              }
            }
            catch (Exception ex)
            {
              Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
              return serversAndBackups; // could not back up a company
            }
          }
        }
      }

      return serversAndBackups;
    }

    /// <summary>
    /// Drops each company database in order, shows a running count on the label and returns the
    /// names dropped. The first exception is logged and ends the loop, so the caller sees fewer
    /// names than companies and restores the ones that were returned.
    /// </summary>
    private async Task<List<string>> DeleteCompanies_Async(Dictionary<Server, List<string>> serversAndCompaniesToDelete)
    {
      List<string> deletedCompanies = new List<string>();

      int companyCounter = 0;
      int totalCompanies = Utilities.GetNumberOfItemsInServerDictionary(serversAndCompaniesToDelete);

      foreach (KeyValuePair<Server, List<string>> kvp in serversAndCompaniesToDelete)
      {
        foreach (string databaseName in kvp.Value)
        {
          companyCounter++;

          lblOutput.Text = string.Format("Removing '{0}' from current drive (company {1} of {2})...", databaseName, companyCounter, totalCompanies);
          lblOutput.Refresh();

          try
          {
            await Task.Run(() =>
            {
              kvp.Key.DropCompanyDatabase(databaseName);
              // Added only after DropCompanyDatabase returns, so a failed drop is not listed as
              // deleted.
              deletedCompanies.Add(databaseName);
            });
          }
          catch (Exception ex)
          {
            Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
            return deletedCompanies; // could not delete a company
          }
        }
      }

      return deletedCompanies;
    }
  }
}
