/*
 * Runs the server-management operation chosen by the caller and reports progress in lblOutput,
 * with controls disabled while the work runs. RunTask switches on the Operation: it can install or
 * remove a SQL Server instance, move the checked company databases to another server by backup,
 * removal and restore, move the data drive while the web site and app pool are stopped, upgrade
 * SQL Server, or enable mobile apps. EnableMobileApps_Async is driven by btnDoIt.Text, which
 * selects one of four stages: request an account, install the proxy, reinstall the API, or
 * uninstall the proxy. After a stage succeeds it rewrites that text, so the next click runs the
 * next stage. Shared state includes HasUserCancelled, which is polled during moves, and
 * MobileEnablementStatus, which is saved after the account-request, install and uninstall stages
 * succeed.
 */
using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Web.Administration;
using Newtonsoft.Json;
using Sage.ApplicationTelemetry;
using Sage.Database;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.LicensingHelper;
using ZalriRix.Messaging;
using ZalriRix.PreviewHelper;
using ZalriRix.SharedWithWebApi;
using Sage.Updates;
using Environment = System.Environment;
using Path = System.IO.Path;
using Application = System.Windows.Forms.Application;
using Sage.Environment;
using Sage.Settings;
using Task = System.Threading.Tasks.Task;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
	public partial class ServerManagement : UserControl
	{
		#region RunTask

		/// <summary>
		/// Because this method is async void, the caller cannot await it. The closing reset of the
		/// cursor, the Cancel button and the controls runs only after every awaited step in the
		/// chosen case has finished.
		/// </summary>
		async void RunTask(Operation task)
		{

			using ScopeLogger traceLog = new ScopeLogger("Trace");

			// The cancel flag is reset so that a Cancel click from an earlier run cannot stop the
			// MoveCompanies loop before it starts.
			HasUserCancelled = false;
			lblOutput.Text = string.Empty;
			// Refresh paints the cleared label at once, because the work that follows runs on the
			// UI thread and would otherwise delay painting.
			lblOutput.Refresh();

			AppTel.Event(Datum.ScopeType.Internal, "DatabaseAdministrationServerManagement", "ToolName", task.ToString());

			switch (task)
			{

				#region CreateInstance

				case Operation.CreateInstance:

					Cursor = Cursors.WaitCursor;
					SetControlsEnablement(false);

					// The name is trimmed and upper-cased, so " dev " becomes "DEV". That value is
					// passed to setup and later forms the server name MACHINE\DEV.
					string InstanceName = txtServerName.Text.Trim().ToUpper();
					string setupFileLocation = txtFileLocation.Text;

					lblOutput.Text = "Installing...";
					lblOutput.Refresh();

					// On failure the out exitCode picks the branch: -1 is reported as a user
					// cancel, and any other code is passed to InstallationFailureMessageText.
					if (SqlInstallation.InstallSqlFromSetupFile(setupFileLocation, InstanceName, out var version, out var exitCode, "install"))
					{
						lblOutput.Text = "Configuring SQL Server...";
						// DoEvents lets the label paint before the long configuration step, which
						// runs on this thread.
						Application.DoEvents();
						ConfigureNewServer(InstanceName, version);

						// Exit code 3010 still counts as a successful install, but the wording
						// changes to require a reboot.
						if (exitCode == 3010)
						{
							lblOutput.Text = "Installation of SQL Server instance '" + InstanceName + "' completed, but REBOOT IS REQUIRED";
						}
						else
						{
							lblOutput.Text = "Installation of SQL Server instance '" + InstanceName + "' complete";
						}

						Application.DoEvents();
						Cursor = Cursors.Default;
						MBMessageBox.mbMsgBox(SqlInstallation.InstallationSuccessfulMessageText(InstanceName, version));

						// The name box is cleared only on success, so after a failure or cancel
						// the name stays in place for another try.
						txtServerName.Text = string.Empty;

						if (exitCode == 3010)
						{
							MBMessageBox.mbMsgBox("IMPORTANT: You need to restart the computer to complete the installation process before this instance of SQL Server is ready for use.");
						}
						else
						{
							// The new instance is added to the server lists only when no reboot is
							// pending. After a 3010 result the lists are left unchanged.
							UpdateServerAndInstanceLists($@"{System.Environment.MachineName}\{InstanceName}", InstanceName);
						}
					}
					else if (exitCode == -1)
					{

						lblOutput.Text = "Installation canceled by user";
						Application.DoEvents();
						Cursor = Cursors.Default;

					}
					else
					{

						lblOutput.Text = "Installation of new SQL Server failed";
						Application.DoEvents();
						Cursor = Cursors.Default;

						var msg = $@"Failed to install the new SQL Server instance '{System.Environment.MachineName}\{InstanceName}'.";
						MBMessageBox.mbMsgBox(msg + SqlInstallation.InstallationFailureMessageText(setupFileLocation, InstanceName, exitCode));
					}

					break;
				#endregion

				#region MoveCompanies
				// For each checked company the steps run in this order: take exclusive access,
				// back up, remove from the current server, restore on the server named in
				// cmbSqlServers, then register users. A failure at any step records the company in
				// one report list and moves on to the next company.
				case Operation.MoveCompanies:

					// The whole move runs inside this MaintenanceMode scope. The app pool recycle
					// in the inner finally completes before the scope is disposed.
					using (new MaintenanceMode(30, "MoveCompanies"))
					{
						try
						{
							// The count only chooses how removal failures are shown: immediately
							// in a dialog when one company is moved, or collected into headerError
							// for the final report.
							int cntToMove = smbListView1.CheckedItems.Count;            // number of company databases to move
							int cntErrors = 0;
							string leftMargin = new string(' ', 6);
							List<string> headerMoved = new List<string>();
							List<string> headerNoBackup = new List<string>();
							List<string> headerRemoveCompany = new List<string>();
							List<string> headerError = new List<string>();
							// The tasks account setting is captured here and written back in the
							// finally. Any change made while scheduling tasks for moved companies
							// therefore does not remain after the move.
							string userAccountForTasksSetting = TaskManager.userAccountForTasks;   // resolve trust to domain AD authetnicated SQLServer service logins

							SetControlsEnablement(false);
							// The master-database procedures are created once, before any company
							// is processed.
							Utilities.CreateStoredProcsOnMasterDatabaseToScriptLogins();
							try
							{
								foreach (ListViewItem item in smbListView1.CheckedItems)
								{
									// DoEvents lets a Cancel click set HasUserCancelled. The flag
									// is checked only before each company starts, so a company
									// already in progress always runs to its end.
									Application.DoEvents();
									if (HasUserCancelled)
									{
										break;
									}

									List<string> backupMessages = new List<string>();

									using (var db = Program.ConnectedServer.GetDatabase(item.Text))
									{
										// Exclusive access covers the backup. It is cleared before
										// the removal step below.
										db.SetExclusiveAccess();

										// Backup all files in the database. -------------------------------------------- Start
										lblOutput.Text = "Backing up '" + item.Text + "'...";
										lblOutput.Refresh();

										var backupFile = "";
										backupFile = db.BackupDataAndAttachments(Path.Combine(DatabaseManager.DefaultBackupLocation, "_MovedCompanies"), backupMessages, true, false);
										// An empty path means no backup was produced. The company
										// is listed under headerNoBackup and left untouched on the
										// current server.
										if (backupFile.Length == 0)
										{
											headerNoBackup.Add(leftMargin + item.Text);
											continue;
										}

										// Drop the database. --- (but first try fixing up references to file attachments) - Start
										lblOutput.Text = "Removing '" + item.Text + "' from the current server...";
										lblOutput.Refresh();


										db.ClearExlusiveAccess();

										try
										{
											var localFilePaths = new List<string>();           // files local to the server
											var filesInUseOrOtherError = new List<string>();   // inaccessible files, files in use, other errors

											// A false return means the company database is still
											// on the current server, so its move stops here.
											// localFilePaths and filesInUseOrOtherError describe
											// what blocked the removal.
											if (!RemoveCompanyFromCurrentServer(item.Text, out localFilePaths, out filesInUseOrOtherError))
											{
												// It was not possible to remove the database from the current server, so cannot proceed with the move.

												if (cntToMove == 1)
												{
													// With a single company, a non-empty error list is
													// shown as is. Otherwise the local paths that are in
													// use are shown in a scrollable dialog bound to that
													// database.
													if (filesInUseOrOtherError.Count > 0)
													{
														// Show error.
														MBMessageBox.mbMsgBox("Unable to remove '" + item.Text + "' from the current instance.\n\n" + string.Join(System.Environment.NewLine, filesInUseOrOtherError.ToArray()));
													}
													else
													{
														// List users that must be removed.
														using (var dbUsers = Program.ConnectedServer.GetDatabase(item.Text))
														using (var smg = new ScrollableMessage("Sage 100 Contractor Database Administration", dbUsers, (double)UIManagement.DpiFactor))
														{
															smg.Show($@"Cannot remove '{item.Text}' from the current instance because the following resources are in use:

{string.Join(System.Environment.NewLine, localFilePaths.ToArray())}

Inform users to close all applications (including Explorer) that have open files and folders on the file share '\\{System.Environment.MachineName}\{item.Text}'.

You can use the Shared Folders Control Panel (fsmgmt.msc) to forcibly disconnect users.");
														}
													}
												}
												else
												{
													// List files that need user intervention: inaccessible, files in use, and other errors
													if (cntErrors > 0)
													{
														// A blank line is inserted before every failed
														// company after the first, so their blocks in the
														// report stay apart.
														headerError.Add(string.Empty);
													}

													// The wording depends on the number of local paths:
													// one path gives the singular sentence, and any
													// other count gives the plural.
													if (localFilePaths.Count == 1)
													{
														headerError.Add(leftMargin + item.Text + " has an inaccessible file or a file in use:");
													}
													else
													{
														headerError.Add(leftMargin + item.Text + " has inaccessible files or files in use:");
													}

													foreach (var fpName in localFilePaths)
													{
														headerError.Add(leftMargin + leftMargin + fpName);
													}
												}
												// Every removal failure is counted here, whether it
												// was shown at once or queued in headerError. The
												// count is passed to the results message.
												cntErrors++;
												continue;
											}
										}
										catch (Exception ex)
										{
											Log.Exception(ex);
											// An exception during removal is logged and listed
											// under headerRemoveCompany instead of counting toward
											// cntErrors.
											headerRemoveCompany.Add(leftMargin + item.Text + "   Error: " + ex.Message);
											continue;
										}
										// Drop the database. --- (but first try fixing up references to file attachments) - End

										// Restore the database. ---------------------------------------------------------- Start
										lblOutput.Text = "Restoring '" + item.Text + "' to the selected server...";
										lblOutput.Refresh();

										using (Server newServer = SharedUtilities.GetOtherServer(cmbSqlServers.Text))
										{
											var DoesDBExist = true;
											try
											{
												// backupMessages already holds any messages from the
												// backup step, and restore messages or exceptions
												// are added to it. Any entry at all marks the
												// company as failed.
												newServer.RestoreDataAndAttachments(item.Text, backupFile, DoesDBExist, false, backupMessages);
											}
											catch (Exception ex)
											{
												Log.Exception(ex);
												backupMessages.Add(ex.Message);
											}

											if (backupMessages.Count > 0)
											{
												// Only the first message is reported.
												// RemoveCompanyFromCurrentServer has already
												// succeeded by this point, so a restore failure is
												// reported without any rollback.
												headerRemoveCompany.Add(leftMargin + item.Text + "   Error: " + backupMessages[0]);
												continue;
											}

											// Save LAWs in a list for later processing
											List<string> LAWs = new List<string>();
											using (var newDb = newServer.GetDatabase(item.Text))
											{
												// When requested, a nightly schedule is created on
												// the target server and the restored database is
												// stamped with the current UTC time.
												if (chkCreateNightlyTaskOnMove.Checked)
												{
													TaskManager.CreateSchedule(cmbSqlServers.Text, item.Text, scheduleSettings1);
													newDb.SetExtendedProperty("Sage.SADMB_Scheduled", DateTime.UtcNow);
												}
												// The user list read from the restored database
												// feeds both the user cache files and the login
												// creation below.
												LAWs = DatabaseManager.GetUsersFromCompanyDatabase(newDb);
												DatabaseManager.AddCompanyToUsersCacheFiles(newServer.DataSource, item.Text, LAWs);

											}

											// Add recognized users (for system administrator) to the NEW server.
											CreateCompanyLoginsOnNewServer(LAWs, newServer);

											// Remove the company database name from the list
											smbListView1.Items.Remove(item);
										}

										// This line is reached only when the restore produced no
										// messages. It is the sole place where a company counts as
										// moved.
										headerMoved.Add(leftMargin + item.Text);
										// Restore the database. ---------------------------------------------------------- End
									}
								}
							}
							finally
							{
								// Restore tasks setting to previous (local computer's) account.
								TaskManager.userAccountForTasks = userAccountForTasksSetting;

								// The finally re-enables the controls and resets the cursor even
								// if an exception escapes the loop.
								SetControlsEnablement(true);
								Cursor = Cursors.Default;
							}

							// Report results
							if (headerMoved.Count == 0)
							{
								// The summary depends on the count. For example, three moves show
								// "3 companies successfully moved", and a single move shows the
								// name with its six-space margin trimmed.
								lblOutput.Text = "No companies successfully moved";
							}
							else if (headerMoved.Count == 1)
							{
								lblOutput.Text = "'" + headerMoved[0].Trim() + "' successfully moved";
							}
							else
							{
								lblOutput.Text = headerMoved.Count.ToString() + " companies successfully moved";
							}
							lblOutput.Refresh();

							// An empty results message means there is nothing to report, so no
							// dialog is shown.
							var resultsMessage = GenerateResultsMessageForMovingCompanies(headerMoved, headerNoBackup, cntErrors, headerError, headerRemoveCompany);
							if (resultsMessage.Length > 0)
							{
								using (var sm = new ScrollableMessage("Sage 100 Contractor Database Administration", null, (double)UIManagement.DpiFactor))
								{
									sm.Show(resultsMessage, true);
								}
							}
						}
						finally
						{
							// The app pool is recycled whether the move succeeded, failed or threw
							// an exception.
							await SetupWebApi.RecycleAppPool_Async(AppPoolName,AadapServiceName);
						}
					}
					break;

				#endregion
				#region RemoveInstance

				case Operation.RemoveInstance:

					if (InstanceNameToRemove.Length == 0)
					{
						// This return happens before the cursor or controls are changed, so
						// skipping the closing reset at the end of the method leaves nothing
						// disabled.
						return;
					}

					Cursor = Cursors.WaitCursor;
					SetControlsEnablement(false);

					lblOutput.Text = "Removing SQL Server instance '" + InstanceNameToRemove + "'...";
					Application.DoEvents();

					// After a successful uninstall, the instance's tempdb and XML files are
					// removed, the instance is dropped from the lists, and the server list is
					// rebuilt.
					if (SqlInstallation.UninstallSqlInstance(txtFileLocation.Text, InstanceNameToRemove, out var removeExitCode))
					{
						RemoveInstanceTempdbFiles(InstanceNameToRemove);

						RemoveInstanceXmlFiles(InstanceNameToRemove);

						UpdateServerAndInstanceLists(cmbSqlServers.Text, InstanceNameToRemove, false);

						PopulateServersList();

						lblOutput.Text = "SQL Server instance '" + InstanceNameToRemove + "' successfully removed";
						Application.DoEvents();
					}
					else if (removeExitCode == -1)
					{
						lblOutput.Text = "Operation canceled by the user";
						Application.DoEvents();
					}
					else
					{
						lblOutput.Text = "Removal of SQL Server instance '" + InstanceNameToRemove + "' failed";
						Application.DoEvents();
						Cursor = Cursors.Default;

						// The code maps this particular exit code to a message saying setup could
						// not locate the instance. Every other code goes through the generic
						// failure text.
						if (removeExitCode == -2068578302)
						{
							MBMessageBox.mbMsgBox("Unable to remove SQL Server instance '" + InstanceNameToRemove + "'. The designated setup was unable to locate the instance.");
						}
						else
						{
							var msg = $@"Failed to remove SQL Server instance '{InstanceNameToRemove}'.";
							MBMessageBox.mbMsgBox(msg + SqlInstallation.InstallationFailureMessageText(txtFileLocation.Text, InstanceNameToRemove, removeExitCode));
						}

						MBMessageBox.mbMsgBox(SqlInstallation.InstallationFailureMessageText(txtFileLocation.Text, InstanceNameToRemove, removeExitCode));
					}

					break;

				#endregion

				#region MoveDataDrive
				case Operation.MoveDataDrive:

					// Logging is reopened in a folder named after the process, next to the shared
					// settings path. The website and app pool are stopped before the move and
					// restarted in the finally.
					using (new MaintenanceMode(30, "MoveDataDrive"))
					{
						try
						{
							Log.Close();
							Log.Settings.SetSettingsDirectory(Path.Combine(Path.GetDirectoryName(Sage.Settings.Shared.GetPath()), "LogSettings"));
							var currentProc = Process.GetCurrentProcess();
							var logFolder = Path.Combine(Path.GetDirectoryName(Sage.Settings.Shared.GetPath()), Process.GetCurrentProcess().ProcessName);

							PathHelper_Methods.CreateDirectoryWithWideOpenAccess(logFolder);
							// The file name combines the process name, the cleaned user name, the
							// local time and the PID. It uses full-width colon characters, so it
							// contains no ASCII colons, which Windows file names cannot hold.
							Log.Settings.FileName = Path.Combine(logFolder, $"{currentProc.ProcessName} - User： “{WindowsIdentity.GetCurrent().Name.FileSystemClean()}” Date：{DateTime.Now:yyyy-MM-dd HH：mm：ss.FFFFFFF} - PID：{currentProc.Id}.slg");
							Log.Open();

							SetupWebApi.StopWebsite(WebsiteName);
							await SetupWebApi.StopAppPool_Async(AppPoolName);

							await MoveDataDrive_Async();
						}
						finally
						{

							Log.Close();
							// The temporary log is closed before Program.PrepareForSlogging runs.
							// The app pool and website are then started in the reverse order from
							// how they were stopped.
							Program.PrepareForSlogging();
							await SetupWebApi.StartAppPool_Async(AppPoolName);

							SetupWebApi.StartWebsite(WebsiteName);
						}
					}
					break;
				#endregion

				#region EnableMobileApps

				case Operation.EnableMobileApps:

					Cursor = Cursors.WaitCursor;
					SetControlsEnablement(false);

					// The proxy install is attempted only when the OS meets the Windows 10 build
					// base. Otherwise the failure is shown and logged.
					if (Sage.Environment.OSVersion.IsAcceptableVersion(Sage.Environment.OSVersion.CodeBaseVersions.Windows10BuildBase))
					{
						await EnableMobileApps_Async();
					}
					else
					{
						var msg = "Unable to install Proxy: unsupported OS.";
						lblOutput.Text = msg;
						lblOutput.Refresh();

						Log.Error(msg);
					}

					// The UI is reconfigured after either branch, so the button reflects whatever
					// status the attempt left behind.
					ConfigureUIForCurrentMobileEnablementStatus();

					break;

				#endregion

				#region UpgradeSqlServer

				case Operation.UpgradeSqlServer:

					// The choice depends on the major version compared with FinalDestination. For
					// example, with major 14 against 16 the full SQL and SSMS list is offered with
					// a restart; with 16 against 16 only the cumulative updates are offered. A
					// higher major shows the CU list, but neither install branch below runs.
					var serverVersion = Program.ConnectedServer.GetVersion();
					string msgText = serverVersion.Major < SqlInstallation.FinalDestination.Version.Major
						? SqlInstallation.SQL_SSMS_InstallList
						: SqlInstallation.CU_InstallList;

					bool bShutDown = serverVersion.Major < SqlInstallation.FinalDestination.Version.Major;

					// The upgrade proceeds only when the dialog returns mbOK.
					if (MBMessageBox.mbMsgBox("Click OK to upgrade to:" + msgText +
							"\r\n\r\nThis should take about 10 to 15 minutes." +
							"\r\n\r\nAll users connected to any databases within the SQL Server Instance named “" + Program.ConnectedServer.InstanceName + "” will be disconnected." +
							"\r\n\r\n" + (serverVersion.Major < SqlInstallation.FinalDestination.Version.Major ? "A system restart will be required." : ""), 1) == MBMessageBox.mbOK)
					{
						var userCanOperate = true;

						// Handle active connections and get exclusive access for each database in the instance
						foreach (var companyDetail in Program.ConnectedServer.EnumerateAllValidRalviZoDatabases())
						{
							using (var db = Program.ConnectedServer.GetDatabase(companyDetail.DatabaseName))
							{

								if (db.GetActiveUsers().Count > 0)
								{
									string title = $"You cannot upgrade SQL Server while users are connected to the database “{db.Name}”.\n\n" +
																 "You can terminate their connections and continue this operation, or resume this operation after users have closed their own connections.\n\n" +
																 "If you choose to forcibly terminate their connections, you should first contact users to ensure they will not be adversely affected. When you click Terminate Connections, Sage 100 Contractor applications provide users 60 seconds to save their work before being forcibly disconnected from the database; other applications' connections are terminated immediately.";

									ActiveConnections.Show(this, db, title, ApplicationInfo.ApplicationIcon, ApplicationInfo.ApplicationName, UIManagement.DpiFactor);

									userCanOperate &= (db.GetActiveUsers().Count == 0);
								}
							}
						}

						if (userCanOperate)
						{
							using (new WaitCursor(Program.MainForm))
							{
								SetControlsEnablement(false);
								if (serverVersion.Major < SqlInstallation.FinalDestination.Version.Major)
								{
									// Install SSMS first
									var hasUninstalledPreviousMajors = false;
									var failList1 = new List<int>();
									var mustInstallSSMS = SqlInstallation.InstallSQLExpressWithUpdatesAndTools(SqlInstallation.SQL_SSMS,
										Program.ConnectedServer.InstanceName, lblOutput, failList1, ref hasUninstalledPreviousMajors); // install SSMS
									// Inside this branch bShutDown is always true, so the SQL
									// service is stopped and the restart prompt is shown every
									// time this branch runs.
									if (failList1.Contains(3010) || bShutDown)
									{
										Program.ConnectedServer.StopLocalSQLService();
										if (MBMessageBox.mbMsgBox("A system restart is required to complete the " + SqlInstallation.SQL_SSMS[0].Name + " installation.\r\n\r\nClick OK to restart this computer now.", 0) == (int)DialogResult.OK)
										{
											// The computer restarts after a five-second delay, and
											// the application exits first.
											Process.Start("shutdown.exe", "-r -t 5");
											Application.Exit();
										}
									}

									if (mustInstallSSMS)
									{
										Settings.Shared.ClearSetting("InterceptorInstalled");
										lblOutput.Text =
											$"Successfully upgraded SQL Server Instance “{Program.ConnectedServer.InstanceName}”";
										lblOutput.Refresh();
									}
								} 
								else if (serverVersion.Major == SqlInstallation.FinalDestination.Version.Major)
								{
									// Apply CUs
									var hasUninstalledPreviousMajors = false;		// not applicable here
									var failList1 = new List<int>();
									var rslt = SqlInstallation.InstallSQLExpressWithUpdatesAndTools(SqlInstallation.CU,
										Program.ConnectedServer.InstanceName, lblOutput, failList1, ref hasUninstalledPreviousMajors); // install CU
									if (rslt)
									{
										// After the cumulative updates install, the local SQL
										// service is stopped and started again.
										Program.ConnectedServer.StopLocalSQLService();
										Program.ConnectedServer.StartLocalSQLService();
										lblOutput.Text =
											$"Successfully upgraded SQL Server Instance “{Program.ConnectedServer.InstanceName}”";
										lblOutput.Refresh();
									}
								}
							}
						}

						// The title is rebuilt from the current version string. If it differs from
						// the old title, the reported version has changed, and that change is
						// shown as a successful upgrade.
						var oldTitle = Program.MainForm.Text;
						var newTitle = Main.ProgramTitle + "  |  " + DatabaseManager.DataSource + "  |  " + Program.ConnectedServer.GetEnhancedVersionString();

						Program.MainForm.Text = newTitle;
						if (newTitle != oldTitle)
						{
							lblOutput.Text = $"Successfully upgraded SQL Server Instance “{Program.ConnectedServer.InstanceName}”";
							lblOutput.Refresh();
						}

						Program.MainForm.Refresh();
					}
					break;

				#endregion
			}

			// This reset runs after every case except the early return for an empty instance name.
			btnCancel.Enabled = false;

			Cursor = Cursors.Default;
			SetControlsEnablement(true);
		}
		#endregion

		#region EnableMobileApps_Async

		/// <summary>
		/// Each of the four stages ends in a return. A successful stage rewrites btnDoIt's text and
		/// tooltip, which selects the stage the next call will run.
		/// </summary>
		private async Task EnableMobileApps_Async()
		{
			//---------------------------------------------------------------------------
			//
			//   1.
			//        Request Azure Active Directory credentials from Sage.
			//
			//---------------------------------------------------------------------------
			if (btnDoIt.Text == DoItButtonText_RequestAzureAD)
			{

				// Without registration info nothing is requested. Holding Ctrl skips
				// RequestAzureAD and treats the request as already sent.
				if (ProductRegistration.GetRegistrationInfo(out string globalId, out string registrationCode))
				{
					if ((Control.ModifierKeys == Keys.Control) || (RequestAzureAD(globalId, registrationCode)))
					{
						MBMessageBox.mbMsgBox("Sage has received your request. We will send a confirmation email when your account is activated.");

						toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_InstallProxy);
						btnDoIt.Text = DoItButtonText_InstallProxy;

						MobileEnablementStatus.HasRequestedAzureAccount = true;
						MobileAppsEnablementStatus.SaveMobileAppsEnablementStatus(MobileEnablementStatus);

					}
					else
					{
						MBMessageBox.mbMsgBox("Failed to request Azure Active Directory. Contact Sage 100 Contractor Customer Support. Refer your support analyst to Knowledgebase article 'AADAP Failure.'");
					}
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to determine availability of this feature from your product license.");
				}

				return;
			}

			using var dialog = new AzureLogin();
			// A prefilled dialog is never shown; its stored Username, Password and Remember values
			// are used as if OK had been clicked.
			var result = dialog.Prefilled
				? DialogResult.OK
				: dialog.ShowDialog(this);

			if (result != DialogResult.OK)
			{
				return;
			}

			//---------------------------------------------------------------------------
			//
			//   2.
			//        Validate prerequisites.
			//
			//---------------------------------------------------------------------------

			lblOutput.Text = "Ensuring that Powershell.exe can execute...";
			lblOutput.Refresh();

			// Every later stage depends on PowerShell, so a launch failure stops here before any
			// credentials are checked.
			if (!Sage.Environment.Powershell.CanLaunch())
			{
				lblOutput.Text = "Unable to execute Powershell.exe";
				lblOutput.Refresh();

				var msg = $@"Unable to execute Powershell.exe.

Check with your System Administrator regarding Local or Group Policies that prevent Powershell from executing.

Installation of the proxy requires that PowerShell can execute normally. 

Verify that Powershell can run by:

1) Executing “powershell.exe” from a command-prompt with elevated UAC permissions and

2) Running “Windows Powershell” from the Start menu.

When both methods of executing PowerShell work, try re-installing the proxy.";

				MBMessageBox.mbMsgBox(msg);
				Log.Error(msg);

				return;
			}

			//---------------------------------------------------------------------------
			//
			//   3.
			//        Validate credentials.
			//
			//---------------------------------------------------------------------------
			lblOutput.Text = "Validating credentials for Microsoft Azure Active Directory...";
			lblOutput.Refresh();

			var rc = 0;

			// Credentials are validated only for install and uninstall, and only when NoAADAP is
			// not set. Otherwise rc stays 0 and the checks below pass.
			if (btnDoIt.Text == DoItButtonText_InstallProxy || btnDoIt.Text == DoItButtonText_UninstallProxy)
			{
				if (!Settings.Application.IsSet("NoAADAP"))
				{
					rc = await SetupWebApi.ValidateCredentials_Async(dialog.Username, dialog.Password);
					if (rc == 0 && dialog.Remember)
					{
						Credentials.SaveCredentials(dialog.Username, dialog.Password, dialog.Remember);
					}
				}
			}

			// A result of -3 means the credentials were rejected, so any saved ones are cleared.
			// Any other non-zero result is reported as a generic validation failure.
			if (rc == -3)
			{
				lblOutput.Text = "Credentials for Microsoft Azure Active Directory are not valid";
				lblOutput.Refresh();
				Credentials.ClearCredentials();
				return;
			}

			if (rc != 0)
			{
				lblOutput.Text = "Failed to validate credentials for Microsoft Azure Active Directory";
				lblOutput.Refresh();
				return;
			}

			var isSuccessful = false;
			var aadapIsSuccessful = false;
			var isRestartRequired = false;


			//---------------------------------------------------------------------------
			//
			//   4.
			//        INSTALL the IIS website and application pool.
			//
			//---------------------------------------------------------------------------
			if (btnDoIt.Text == DoItButtonText_InstallProxy)
			{
				var webAPIInstalled = false;
				var tcpPortUsedByOthers = false;

				// A busy port is probed with TestApi. If the probe answers, the API counts as
				// already installed and EnableWebApi_Async is skipped; if not, another program
				// owns the port and the install stops.
				if (Sage.Environment.Network.IsTCPPortInUse(WebsitePort))
				{
					await Task.Run(() =>
					{
						webAPIInstalled = TestApi();
						tcpPortUsedByOthers = !webAPIInstalled;
					});
				}

				if (tcpPortUsedByOthers)
				{
					MBMessageBox.mbMsgBox($@"Proxy for Sage mobile apps requires TCP port {WebsitePort}. This port is currently being used by another web service or application (possibly a problematic Sage 100 Contractor Mobile Time install).");
					lblOutput.Text = $@"Unable to use TCP port {WebsitePort}";
					lblOutput.Refresh();
					return;
				}

				if (webAPIInstalled)
				{
					isSuccessful = true;
				}
				else
				{
					// EnableWebApi_Async returns 1 for success and -1 when a restart is required.
					// Any other value is treated as failure.
					rc = await SetupWebApi.EnableWebApi_Async(WebsiteName, WebsitePort, AppPoolName, AppName, AadapServiceName, lblOutput);
					isSuccessful = (rc == 1);
					isRestartRequired = (rc == -1);
				}

				//---------------------------------------------------------------------------
				//
				//   5.
				//        TEST whether you can communicate with the new service.
				//
				//---------------------------------------------------------------------------
				if (isSuccessful)
				{
					lblOutput.Text = "Testing the server API...";
					lblOutput.Refresh();

					// TestApi runs on a pool thread so the UI stays responsive. Its result is
					// written back to the captured local variable.
					await Task.Run(() =>
					{
						isSuccessful = TestApi();
					});
				}

				//---------------------------------------------------------------------------
				//
				//   6.
				//        If supporting Azure Active Directory, install the AADAP service.
				//
				//---------------------------------------------------------------------------
				if (isSuccessful && !Settings.Application.IsSet("NoAADAP"))
				{
					lblOutput.Text = "Setting up Microsoft Azure Active Directory Application Proxy...";
					lblOutput.Refresh();

					// When CleanAADAPBeforeInstall is set, any existing proxy service is
					// uninstalled before the new install.
					if (Settings.Application.IsSet("CleanAADAPBeforeInstall")) {
						await SetupWebApi.UninstallAADAP_Async(dialog.Username, dialog.Password);
					}

					rc = await SetupWebApi.InstallAADAP_Async(dialog.Username, dialog.Password, dialog.Remember ? "NeverExpire" : "");
					// Both 0 and -4 count as success. Choosing to remember the credentials passes
					// "NeverExpire"; otherwise an empty string is passed.
					isSuccessful = (rc == 0 || rc == -4);

					// SimulateAADAPFailure forces the failure path, so the unwind in step 8 runs.
					if (Settings.Application.IsSet("SimulateAADAPFailure"))
					{
						isSuccessful = false;
					}

					if (isSuccessful)
					{
						var isAADAPEnabled = await SetupWebApi.TestForEnabledAADAP_Async(lblOutput);
						isSuccessful = isAADAPEnabled;
						if (isSuccessful)
						{
							aadapIsSuccessful = true;
						}
					}
					else
					{
						// A failed AADAP install clears the saved credentials.
						Credentials.ClearCredentials();
					}
				}

				//---------------------------------------------------------------------------
				//
				//   7.
				//        If successful, update accordingly.
				//
				//---------------------------------------------------------------------------
				if (isSuccessful)
				{
					lblOutput.Text = "Proxy for Sage mobile apps is installed";
					lblOutput.Refresh();

					toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_UninstallProxy);
					btnDoIt.Text = DoItButtonText_UninstallProxy;

					btnTestApi.Enabled = true;
					pnlDiagnosticTools.Visible = true;

					MobileEnablementStatus.HasInstalledProxy = true;
					MobileAppsEnablementStatus.SaveMobileAppsEnablementStatus(MobileEnablementStatus);

					return;
				}

				// A restart-required result returns without unwinding, so the partly installed
				// site is left for the run after the restart.
				if (isRestartRequired)
				{
					lblOutput.Text = "Computer needs to be restarted before continuing";
					lblOutput.Refresh();

					MBMessageBox.mbMsgBox("You need to restart your computer before you can continue. After restarting, return to Database Administration to finish enabling mobile apps.");

					return;
				}

				//---------------------------------------------------------------------------
				//
				//   8.
				//        Remove the proxy API and AADAP service since setup was unsuccessful.
				//
				//---------------------------------------------------------------------------
				if (!Settings.Application.IsSet("NoAPIUnwind"))
				{
					if (aadapIsSuccessful)
					{
						await SetupWebApi.UninstallAADAP_Async(dialog.Username, dialog.Password);
					}

					SetupWebApi.RemoveIISWebsite(WebsiteName);
					SetupWebApi.RemoveIISAppPool(AppPoolName);
				}

				lblOutput.Text = "Failed to install proxy";
				lblOutput.Refresh();

				MBMessageBox.mbMsgBox("Failed to install proxy.\nContact Sage 100 Contractor Customer Support.\nRefer your support analyst to Knowledgebase article 'AADAP Failure.'");

				return;
			}

			//---------------------------------------------------------------------------
			//
			//   9.
			//        REINSTALL the IIS website and application pool (i.e., an upgrade!).
			//        Do NOT install AADAP.
			//
			//---------------------------------------------------------------------------
			if (btnDoIt.Text == DoItButtonText_ReinstallAPI)
			{
				// The reinstall path uses the same return codes as the install path. It never
				// touches AADAP or credentials and does not save MobileEnablementStatus.
				rc = await SetupWebApi.EnableWebApi_Async(WebsiteName, WebsitePort, AppPoolName, AppName, AadapServiceName, lblOutput);
				isSuccessful = (rc == 1);
				isRestartRequired = (rc == -1);

				//---------------------------------------------------------------------------
				//
				//   5.
				//        TEST whether you can communicate with the new service.
				//
				//---------------------------------------------------------------------------
				if (isSuccessful)
				{
					lblOutput.Text = "Testing the server API...";
					lblOutput.Refresh();

					await Task.Run(() =>
					{
						isSuccessful = TestApi();
					});
				}

				//---------------------------------------------------------------------------
				//
				//   7.
				//        If successful, update accordingly.
				//
				//---------------------------------------------------------------------------
				if (isSuccessful)
				{
					lblOutput.Text = "Server API for Sage mobile apps is reinstalled";
					lblOutput.Refresh();

					toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_UninstallProxy);
					btnDoIt.Text = DoItButtonText_UninstallProxy;

					btnTestApi.Enabled = true;
					pnlDiagnosticTools.Visible = true;

					return;
				}

				if (isRestartRequired)
				{
					lblOutput.Text = "Computer needs to be restarted before continuing";
					lblOutput.Refresh();

					MBMessageBox.mbMsgBox("You need to restart your computer before you can continue. After restarting, return to Database Administration to finish enabling mobile apps.");

					return;
				}

				//---------------------------------------------------------------------------
				//
				//   8.
				//        Remove the proxy API since setup was unsuccessful.
				//
				//---------------------------------------------------------------------------
				if (!Settings.Application.IsSet("NoAPIUnwind"))
				{
					SetupWebApi.RemoveIISWebsite(WebsiteName);
					SetupWebApi.RemoveIISAppPool(AppPoolName);
				}

				lblOutput.Text = "Failed to reinstall server API";
				lblOutput.Refresh();

				MBMessageBox.mbMsgBox("Failed to reinstall server API.\nContact Sage 100 Contractor Customer Support.\nRefer your support analyst to Knowledgebase article 'Server API Reinstallation Failure.'");

				return;
			}

			//---------------------------------------------------------------------------
			//
			//   8a.
			//        Uninstall the AADAP service.
			//
			//---------------------------------------------------------------------------
			if (btnDoIt.Text == DoItButtonText_UninstallProxy)
			{
				if (!Settings.Application.IsSet("NoAADAP"))
				{
					lblOutput.Text = "Removing Microsoft Azure Active Directory Application Proxy...";
					lblOutput.Refresh();

					rc = await SetupWebApi.UninstallAADAP_Async(dialog.Username, dialog.Password);
					// Both 0 and -10 count as a successful removal. A result of -3 also clears the
					// saved credentials.
					isSuccessful = (rc == 0 || rc == -10);
					if (rc == -3)
					{
						Credentials.ClearCredentials();
					}
				}
				else
				{
					isSuccessful = true;
				}

				//---------------------------------------------------------------------------
				//
				//   9.
				//        UNINSTALL the IIS website and application pool.
				//
				//---------------------------------------------------------------------------
				if (isSuccessful)
				{
					lblOutput.Text = "Removing IIS website...";
					lblOutput.Refresh();

					// Each removal step runs only if the previous one succeeded. After a failure
					// the later steps are skipped and the button text is left unchanged.
					isSuccessful = SetupWebApi.RemoveIISWebsite(WebsiteName);
				}

				if (isSuccessful)
				{
					lblOutput.Text = "Removing application pool...";
					lblOutput.Refresh();

					isSuccessful = SetupWebApi.RemoveIISAppPool(AppPoolName);
				}

				if (isSuccessful && dialog.Remember && !Settings.Application.IsSet("NoAADAP"))
				{
					// Credentials are saved only after the whole uninstall succeeds, and only when
					// AADAP is in use.
					Credentials.SaveCredentials(dialog.Username, dialog.Password, dialog.Remember);
				}

				if (isSuccessful)
				{
					lblOutput.Text = "Proxy for Sage mobile apps is uninstalled";
					lblOutput.Refresh();

					toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_InstallProxy);
					btnDoIt.Text = DoItButtonText_InstallProxy;

					btnTestApi.Enabled = false;
					pnlDiagnosticTools.Visible = false;

					MobileEnablementStatus.HasInstalledProxy = false;
					MobileAppsEnablementStatus.SaveMobileAppsEnablementStatus(MobileEnablementStatus);
				}
				else
				{
					lblOutput.Text = "Failed to uninstall proxy";
					lblOutput.Refresh();
				}
			}
		}
		#endregion
	}
}
