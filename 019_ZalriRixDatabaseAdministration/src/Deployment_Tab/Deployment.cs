/*
 * Drives a user control that creates, copies, renames and deletes company databases, deploys the
 * sample company, and can wipe every non-system database. The task index in SelectedOperationIndex
 * picks which panels ConfigureFormForSelectedTask shows, and the action button passes that same
 * index to RunTask. RunTask validates the inputs, locks the controls, runs each slow database step
 * on a background task while updating lblOutput, and on success refreshes the shared database
 * list, the users' cache files and the combo boxes. DeleteCompany is shared by the single delete
 * path and the delete-all button. SqlLogins is filled when the control becomes visible and is read
 * later when a company administrator is added.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DatabaseAdministration.Properties;
using ZalriRix.Messaging;
using NorveTor.Database;
using ZalriRix.PathUtilities;
using SettingsSage = Sage.Settings;
using SqlBuilder = System.Data.SqlClient.SqlConnectionStringBuilder;
using SqlDatabase = NorveTor.SQL.Database;
using Database = NorveTor.Database.Database_Extensions;
using Server = NorveTor.Database.Server_Extensions;
using System.ServiceProcess;


namespace ZalriRix.DatabaseAdministration.Deployment_Tab
{
	public partial class Deployment : UserControl
	{

		//***********************************************************
		//                        Private Fields
		//-----------------------------------------------------------

		private List<NorveTor.SQL.Server.Login> SqlLogins = new List<NorveTor.SQL.Server.Login>();
		/// <summary>
		/// Fixed name the sample company is deployed, checked and cached under; the post-task list
		/// update spells out the same literal separately.
		/// </summary>
		private readonly string sampleDatabaseName = "Sample Company";
		/// <summary>
		/// Suffix that marks a company made as a support backup; copy and rename refuse any source
		/// whose name ends with it.
		/// </summary>
		private readonly string CompanyNameAppendageForBackupsForSage = "_BackupForSage";

		/// <summary>
		/// The button handler casts SelectedOperationIndex straight to this enum, so 0 is
		/// NewCompany, 1 CopyCompany, 2 RenameCompany, 3 DeleteCompany and 4 DeploySampleData;
		/// reordering the members changes which task an index runs.
		/// </summary>
		private enum Operation
		{
			NewCompany,
			CopyCompany,
			RenameCompany,
			DeleteCompany,
			DeploySampleData
		}
		/// <summary>
		/// X position where the text box background and both combo boxes start, worked out once in
		/// Deployment_Load.
		/// </summary>
		private int TextOrComboLeftEdge;

		//***********************************************************
		//                        Public Fields
		//-----------------------------------------------------------
		public int SelectedOperationIndex;


		//***********************************************************
		#region Initialization
		//-----------------------------------------------------------

		public Deployment()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Lines the inputs up against the widest prompt and fits the schedule combos under the
		/// action button; every offset is scaled by UIManagement.DpiFactor.
		/// </summary>
		public void Deployment_Load(object sender, System.EventArgs e)
		{
			// The label auto-sizes, so it is briefly given its longest prompt to measure its right
			// edge; the text is cleared again because ConfigureFormForSelectedTask sets the real
			// prompt.
			lblCompanyName.Text = "Enter a name for the new company:";
			// Leaves a 10-pixel gap scaled for DPI, for example 15 pixels when DpiFactor is 1.5.
			TextOrComboLeftEdge = lblCompanyName.Right + (int)(10 * UIManagement.DpiFactor);
			lblCompanyName.Text = string.Empty;
			// The combo boxes sit one pixel left of the text box background and stretch to the
			// right edge of btnDoIt, so all three inputs end in line with the button.
			cmbDatabases.Left = TextOrComboLeftEdge - 1;
			cmbDatabases.Width = (btnDoIt.Right - cmbDatabases.Left);
			pnlTextBoxBackground.Left = TextOrComboLeftEdge;
			pnlTextBoxBackground.Width = (this.btnDoIt.Right - this.pnlTextBoxBackground.Left - 2);
			cmbSqlLogins.Left = TextOrComboLeftEdge - 1;
			cmbSqlLogins.Width = btnDoIt.Right - cmbSqlLogins.Left;
			// The two schedule combos take the button's left edge and width plus one pixel, so
			// they line up with the action button.
			this.scheduleSettings1.cmbScheduledTime.Left = this.btnDoIt.Left - 1;
			this.scheduleSettings1.cmbScheduledTime.Width = (this.btnDoIt.Width + 1);
			this.scheduleSettings1.cmbNumberBackupsToKeep.Left = this.btnDoIt.Left - 1;
			this.scheduleSettings1.cmbNumberBackupsToKeep.Width = (this.btnDoIt.Width + 1);
			// Each schedule label is right-aligned 8 scaled pixels before its combo; label3 copies
			// label2's left edge.
			this.scheduleSettings1.label2.Left = (this.scheduleSettings1.cmbScheduledTime.Left - this.scheduleSettings1.label2.Width) - (int)(8 * UIManagement.DpiFactor);
			this.scheduleSettings1.label3.Left = this.scheduleSettings1.label2.Left;
			// The label offsets are 4 pixels larger than their combos' offsets (42 against 38, 86
			// against 82), which keeps each label level with its taller combo box.
			this.scheduleSettings1.label2.Top = this.scheduleSettings1.label1.Top + (int)(42 * UIManagement.DpiFactor);
			this.scheduleSettings1.cmbScheduledTime.Top = this.scheduleSettings1.label1.Top + (int)(38 * UIManagement.DpiFactor);
			this.scheduleSettings1.label3.Top = this.scheduleSettings1.label1.Top + (int)(86 * UIManagement.DpiFactor);
			this.scheduleSettings1.cmbNumberBackupsToKeep.Top = this.scheduleSettings1.label1.Top + (int)(82 * UIManagement.DpiFactor);
		}

		/// <summary>
		/// Refills the database combo from DatabaseManager.Databases; the combo is sorted, so the
		/// order of the list does not matter, and clearing it also drops any selection.
		/// </summary>
		private void LoadDatabaseList()
		{
			cmbDatabases.Items.Clear();

			foreach (NorveTor.Database.DatabaseInfo dbInfo in DatabaseManager.Databases)
			{
				cmbDatabases.Items.Add(dbInfo.DatabaseName);
			}
		}
		#endregion

		//***********************************************************
		#region Run Task
		//-----------------------------------------------------------

		private void ConfigureFormForSelectedTask(Operation task)
		{
			// A blank panel the size of the control covers it while controls are moved; leaving
			// the using block disposes it, which takes it off the control again.
			using (Panel panel = new Panel())
			{
				panel.BackColor = this.BackColor;
				panel.Location = this.Location;
				panel.Parent = this;
				panel.Size = this.Size;
				panel.BringToFront();

				// The delete-all button is hidden for every task and only shown again in the
				// DeleteCompany case.
				btnDeleteAllDatabase.Visible = btnDeleteAllDatabase.Enabled = false;

				// Pumping messages and waiting 200 ms lets the cover panel paint before the layout
				// changes under it.
				Application.DoEvents();
				System.Threading.Thread.Sleep(200);

				// Visible panels are stacked from UIManagement.TopOfFirstControl, each starting at
				// the previous one's Bottom. The database and administrator panels share the same
				// spot in the designer, and no case shows both.
				switch (task)
				{
					case Operation.NewCompany:
						pnlSelectDatabase.Visible = false;
						lblCompanyName.Text = "Enter a name for the company:";
						pnlCompanyName.Top = UIManagement.TopOfFirstControl;
						pnlCompanyName.Visible = true;
						pnlSelectCompanyAdmin.Top = pnlCompanyName.Bottom;
						pnlSelectCompanyAdmin.Visible = true;
						scheduleSettings1.Visible = true;
						btnDoIt.Text = "Create Company";
						break;

					case Operation.CopyCompany:
						pnlSelectCompanyAdmin.Visible = false;
						lblSelectDatabase.Text = "Select the source company:";
						lblCompanyName.Text = "Enter a name for the new company:";
						pnlSelectDatabase.Top = UIManagement.TopOfFirstControl;
						pnlSelectDatabase.Visible = true;
						pnlCompanyName.Top = pnlSelectDatabase.Bottom;
						pnlCompanyName.Visible = true;
						scheduleSettings1.Visible = true;
						btnDoIt.Text = "Create Company";
						break;

					case Operation.RenameCompany:
						pnlSelectCompanyAdmin.Visible = false;
						lblSelectDatabase.Text = "Select the company to rename:";
						lblCompanyName.Text = "Enter a new name for the company:";
						pnlSelectDatabase.Top = UIManagement.TopOfFirstControl;
						pnlSelectDatabase.Visible = true;
						pnlCompanyName.Top = pnlSelectDatabase.Bottom;
						pnlCompanyName.Visible = true;
						scheduleSettings1.Visible = true;
						btnDoIt.Text = "Rename Company";
						break;

					case Operation.DeleteCompany:
						pnlCompanyName.Visible = false;
						pnlSelectCompanyAdmin.Visible = false;
						scheduleSettings1.Visible = false;
						lblSelectDatabase.Text = "Select the company to delete:";
						pnlSelectDatabase.Top = UIManagement.TopOfFirstControl;
						pnlSelectDatabase.Visible = true;
						btnDoIt.Text = "Delete Company";
						btnDeleteAllDatabase.Visible = btnDeleteAllDatabase.Enabled = (SettingsSage.Application.IsSet("EnableDeleteAllDatabases") || SettingsSage.Application.IsSet("AlwaysEnableDeleteAllDatabases"));
						break;

					case Operation.DeploySampleData:
						pnlSelectDatabase.Visible = false;
						pnlCompanyName.Visible = false;
						pnlSelectCompanyAdmin.Visible = false;
						scheduleSettings1.Visible = false;
						btnDoIt.Text = "Deploy Sample";
						break;
				}

				// The database list is loaded lazily, only when a task needs it and the combo is
				// still empty.
				if (pnlSelectDatabase.Visible && cmbDatabases.Items.Count == 0)
				{
					LoadDatabaseList();
				}

				lblOutput.Text = string.Empty;

				// Must run after the panel visibility is settled, because it enables the action
				// button from which panels are visible.
				SetButtonEnablement();

				Application.DoEvents();
			}
			Application.DoEvents();
		}


		/// <summary>
		/// Async void handler body: it checks the inputs for the chosen task, runs that task, then
		/// updates the lists and caches only when hasRunTask was set. Each validation failure shows
		/// a message, focuses the offending control and returns before any control is disabled.
		/// </summary>
		private async void RunTask(Operation task)
		{
			string errorMessage = string.Empty;
			string newDatabaseName = string.Empty;
			string existingDatabaseName = string.Empty;
			string finalLabelOutput = string.Empty;
			bool hasRunTask = false;

			lblOutput.Text = string.Empty;

			// A new company always needs a company administrator; an empty entry in the login list
			// counts as none.
			if (task == Operation.NewCompany && cmbSqlLogins.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to first select a company administrator.");
				cmbSqlLogins.Focus();
				return;
			}

			// Tasks that act on an existing company need a selection; the selected name is
			// captured here and used for every later step.
			switch (task)
			{
				case Operation.CopyCompany:
				case Operation.RenameCompany:
				case Operation.DeleteCompany:
					if (cmbDatabases.SelectedIndex == -1)
					{
						// Builds the verb from the enum name, for example RenameCompany becomes
						// "Rename" and then "rename", giving "...existing company to rename.".
						MBMessageBox.mbMsgBox("You need to first select an existing company to " + task.ToString().Replace("Company", "").ToLower() + ".");
						cmbDatabases.Focus();
						return;
					}
					else
					{
						existingDatabaseName = cmbDatabases.Text;
					}	
					break;
			}

			// Name checks run in order: the support-backup suffix, name validity, the known
			// company list, every database on this server, and finally other server instances.
			if (task == Operation.NewCompany || task == Operation.CopyCompany || task == Operation.RenameCompany)
			{
				if (txtCompanyName.Text.Trim().Length == 0)
				{
					MBMessageBox.mbMsgBox("You need to first enter a name for the new company.");
					txtCompanyName.Focus();
					return;
				}
				else
				{
					// Ensure the selected company is not a backup that was created for Sage Support and ends with _BackupForSage
					if (cmbDatabases.Text.EndsWith(CompanyNameAppendageForBackupsForSage))
					{
						// For NewCompany the suffix test above still looks at the database combo,
						// but this inner test lets it through.
						if (task == Operation.CopyCompany || task == Operation.RenameCompany)
						{
							string message = string.Empty;
							if (task == Operation.CopyCompany)
							{
								message = "You cannot create a company based on a company that was created as a backup for Sage Support.";
							}
							else if (task == Operation.RenameCompany)
							{
								message = "You cannot rename a company that was created as a backup for Sage Support.";
							}

							MBMessageBox.mbMsgBox(message, MsgBoxStyle.Critical);
							txtCompanyName.Text = string.Empty;
							cmbDatabases.Focus();
							return;
						}
					}

					// Ensure the database name is valid
					if (TabPageUtilities.IsValidCompanyName(txtCompanyName.Text.Trim(), out string reason) != 0)
					{
						MBMessageBox.mbMsgBox("The name you entered for the database is not valid. " + reason, MsgBoxStyle.Critical);
						txtCompanyName.Focus();
						return;
					}
					
					// Ensure the database name is still unique
					if (DatabaseManager.Databases.Find(x => x.DatabaseName == txtCompanyName.Text.Trim()) != null)
					{
						MBMessageBox.mbMsgBox(string.Format("A company with the name '{0}' already exists. You need to enter a company name that doesn't already exist.", txtCompanyName.Text.Trim()));
						txtCompanyName.Focus();
						return;
					}
					else
					{
						// The trimmed text is the name used for every create, copy and restore
						// step.
						newDatabaseName = txtCompanyName.Text.Trim();

						// Ensure the new database name doesn't exist as any database on the SQL server
						if (Program.ConnectedServer.EnumerateDatabases().Contains(newDatabaseName))
						{
							MBMessageBox.mbMsgBox(string.Format("A non-Sage 100 Contractor database with the name '{0}' already exists on the SQL Server. You need to enter a company name that doesn't already exist as a database on the server.", newDatabaseName));
							txtCompanyName.Focus();
							return;
						}
						else
						{
							// Ensure the new database name doesn't exist on a different SQL Server instance
							string instanceName = string.Empty;
							// The helper fills instanceName through ref, so the message can name
							// the instance that already holds the database.
							if (DatabaseManager.DatabaseOnADifferentInstance(txtCompanyName.Text.Trim(), ref instanceName))
							{
								MBMessageBox.mbMsgBox(string.Format("A database with the name '{0}' already exists on a different SQL Server instance named '{1}'. You need to delete the company on the other SQL Server instance before it can be created on this instance.", txtCompanyName.Text.Trim(), instanceName));
								txtCompanyName.Focus();
								return;
							}
						}
					}
				}
			}

			// If creating a company with a scheduled task for backup, then prompt for account password
			if (scheduleSettings1.Visible == true)
			{
				// Scheduled backups need the password of the account the tasks run as, except for
				// SYSTEM; if none is stored, the dialog is shown and cancelling stops the task
				// before anything changes.
				if (TaskManager.userAccountForTasks != "SYSTEM" && string.IsNullOrEmpty(TaskManager.userAccountPassword))
				{
					using (AccountPassword accountPassword = new AccountPassword())
					{
						accountPassword.ShowDialog(this);

						if (accountPassword.DialogResult != DialogResult.OK)
						{
							return;
						}
					}
				}
			}

			// From here the controls stay disabled until the end of the method; any branch that
			// returns early has to restore the cursor and controls itself.
			this.Cursor = Cursors.WaitCursor;
			SetControlsEnablement(false);

			switch (task)
			{
				case Operation.NewCompany:
					// The maintenance mode covers the whole create sequence and is left when the
					// using block ends, whether or not the creation failed.
					using (new MaintenanceMode(newDatabaseName, 10, "New"))
					{

						try
						{
							lblOutput.Text = "Creating '" + newDatabaseName + "'...";
							lblOutput.Refresh();

							// Server preparation runs before the database is created; the creation
							// call returns an object that is disposed at once, since only its side
							// effects are needed.
							Program.ConnectedServer.PrepareForSMB();
							await System.Threading.Tasks.Task.Run(() => Server.CreateNewRalviZoDatabase(Program.ConnectedServer, newDatabaseName, true, ApplicationInfo.Product).Dispose());

							if (cmbSqlLogins.Text.Trim().Length > 0)
							{
								// The login is read on the UI thread before Task.Run, because
								// WinForms controls must not be read from a background thread.
								// errorMessage is a captured local, so the value written through
								// out is visible after the await.
								string selectedCompanyAdministrator = cmbSqlLogins.Text;
								await System.Threading.Tasks.Task.Run(() => TabPageUtilities.AddCompanyAdminUser(newDatabaseName, SqlLogins, selectedCompanyAdministrator, out errorMessage));
							}

							TaskManager.CreateSchedule(DatabaseManager.DataSource, newDatabaseName, scheduleSettings1);

							using (var newDatabase = Program.ConnectedServer.GetDatabase(newDatabaseName))
							{
								newDatabase.SetExtendedProperty("Sage.SADMB_Scheduled", System.DateTime.UtcNow);
							}

							// A failed administrator setup only warns; the company still counts as
							// created and hasRunTask is still set.
							if (errorMessage.Length > 0)
							{
								MBMessageBox.mbMsgBox("The company admin user could not be created. " + errorMessage + "\n\nSolution: Go to the 'Company Admins / SQL Logins' tab to establish a company administrator user for this database.");
							}

							finalLabelOutput = "'" + newDatabaseName + "' is ready for use";
							hasRunTask = true;
						}
						catch (System.Exception ex)
						{
							Sage.Diagnostics.Log.Exception(ex);
							MBMessageBox.mbMsgBox("Unable to create company: " + ex.Message);
							lblOutput.Text = string.Empty;
							lblOutput.Refresh();
						}
					}
					break;

				case Operation.CopyCompany:
					// Obtained outside the try so the finally block can dispose it on every path,
					// including the early version return.
					SqlDatabase sourceDatabase = Program.ConnectedServer.GetDatabase(existingDatabaseName);
					try
					{
						// The source must be at least the version given here; the early return
						// restores the cursor and controls itself, because the reset at the end of
						// the method is skipped.
						if (sourceDatabase.GetVersion() < new SqlDatabase.Version(20, 5, 1.0008m))
						{
							this.Cursor = Cursors.Default;
							MBMessageBox.mbMsgBox("The source company database does not meet the minimum database version for making a new company. You need to first upgrade the database to the latest version.");
							SetControlsEnablement(true);
							return;
						}

						// Both the source and destination names are held in maintenance mode for
						// the whole copy.
						using (new MaintenanceMode(existingDatabaseName, 15, "Copy-Source"))
						using (new MaintenanceMode(newDatabaseName, 15, "Copy-Destination"))
						{

							try
							{
								lblOutput.Text = "Copying '" + existingDatabaseName + "' as '" + newDatabaseName + "'...";
								lblOutput.Refresh();

								List<string> errors = new List<string>();
								SqlDatabase newDatabase = null;

								// CopyDatabase reports problems through the errors list and may
								// return null; the result is assigned inside the lambda and read
								// after the await.
								await System.Threading.Tasks.Task.Run(() => newDatabase = sourceDatabase.CopyDatabase(newDatabaseName, false, false, errors));

								// A copy counts as failed when nothing is returned or any error
								// was recorded; only the first error is shown.
								if (newDatabase == null|| errors.Count > 0)
								{
									string errorString = string.Empty;

									if (errors.Count > 0)
									{
										errorString = "\n\n" + errors[0];
									}

									MBMessageBox.mbMsgBox("Unable to create new company from '" + existingDatabaseName + "'." + errorString);
									lblOutput.Text = "Failed to create new company from '" + existingDatabaseName + "'";
									lblOutput.Refresh();
								}
								else
								{
									// Initialization, clearing, file and attachment copying, the
									// name update and clearing the copy-in-progress flag all share
									// one transaction, so nothing is committed unless every step
									// finishes.
									using (newDatabase)
									{
										using (var newConnection = newDatabase.CreateConnection())
										using (var transaction = newConnection.BeginTransaction())
										{
											lblOutput.Text = "Initializing '" + newDatabaseName + "'...";
											lblOutput.Refresh();
											await System.Threading.Tasks.Task.Run(() => CopyCompanyUtilities.InitializeNewDatabase(transaction));

											lblOutput.Text = "Clearing transactional data from '" + newDatabaseName + "'...";
											lblOutput.Refresh();
											await System.Threading.Tasks.Task.Run(() => CopyCompanyUtilities.ClearTablesAndFields(transaction));

											lblOutput.Text = "Copying non-database files to '" + newDatabaseName + "'...";
											lblOutput.Refresh();
											String sourceCompanyShare = sourceDatabase.GetCompanyUNCShare();
											String newCompanyShare = newDatabase.GetCompanyUNCShare();
											await System.Threading.Tasks.Task.Run(() => CopyCompanyUtilities.CopyFiles(sourceCompanyShare, newCompanyShare));

											lblOutput.Text = "Copying attachment records and files to '" + newDatabaseName + "'...";
											lblOutput.Refresh();
											await System.Threading.Tasks.Task.Run(() => CopyCompanyUtilities.CopyAttachments(sourceDatabase, transaction, sourceCompanyShare, newCompanyShare));

											// Ensure the new company name is set in the database
											newDatabase.SetCompanyName(transaction);

											CopyCompanyUtilities.SetCopyInProgressFlag(transaction, false);

											transaction.Commit();
										}

										lblOutput.Text = "Optimizing the '" + newDatabaseName + "' database...";
										lblOutput.Refresh();
										// Maintenance and history flushing run only after the
										// commit, on the committed data.
										await System.Threading.Tasks.Task.Run(() => { newDatabase.RunDatabaseMaintenance(); newDatabase.FlushHistoryTables(0); });

										TaskManager.CreateSchedule(DatabaseManager.DataSource, newDatabaseName, scheduleSettings1);

										using (var db = Program.ConnectedServer.GetDatabase(newDatabaseName))
										{
											db.SetExtendedProperty("Sage.SADMB_Scheduled", System.DateTime.UtcNow);
										}

										finalLabelOutput = "'" + newDatabaseName + "' is ready for use";
										hasRunTask = true;
									}
								}
							}
							catch (System.Exception ex)
							{
								Sage.Diagnostics.Log.Exception(ex);

								// On any failure a partly created destination database is dropped
								// so the name can be used again; the source is not touched.
								if (Program.ConnectedServer.DoesDatabaseExist(newDatabaseName) == true)
								{
									await System.Threading.Tasks.Task.Run(() => Server.DropCompanyDatabase(Program.ConnectedServer, newDatabaseName));
								}

								MBMessageBox.mbMsgBox("Unable to copy company: " + ex.Message);
								lblOutput.Text = string.Empty;
								lblOutput.Refresh();
							}
						}
					}
					finally
					{
						// Disposes the source database object opened before the try, whether the
						// copy succeeded, failed or returned early.
						if (sourceDatabase != null)
						{
							sourceDatabase.Dispose();
						}
					}
					break;

				case Operation.RenameCompany:
					// Renaming is done by backing up, restoring under the new name and then
					// dropping the original, so it waits for the user's confirmation first.
					if (MBMessageBox.mbMsgBox("You have chosen to rename '" + existingDatabaseName + "' to '" + newDatabaseName + "'.\n\nDo you want to continue?", MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
					{
						List<string> filesInUse = new List<string>();
						List<string> errors = new List<string>();

						// The original's file share must be deletable and the company must have no
						// active users before anything is backed up.
						if (Server.CompanyShareDeletable(Program.ConnectedServer, existingDatabaseName, filesInUse, errors))
						{
							if (DatabaseManager.HasActiveUsers(Program.ConnectedServer, existingDatabaseName, "rename a company", this.FindForm()) == false)
							{
								using (new MaintenanceMode(existingDatabaseName, 15, "Rename-Source"))
								using (new MaintenanceMode(newDatabaseName, 15, "Rename-Destination"))
								{
									try
									{
										bool isRestored = false;

										using (SqlDatabase database = Program.ConnectedServer.GetDatabase(existingDatabaseName))
										{
											lblOutput.Text = "Backing up '" + existingDatabaseName + "'...";
											lblOutput.Refresh();

											string backupFile = string.Empty;
											// The backup goes to a _RenamedCompanies folder under
											// the default backup location, and the returned path
											// is the input for the restore.
											await System.Threading.Tasks.Task.Run(() => backupFile = database.BackupDataAndAttachments(Path.Combine(DatabaseManager.DefaultBackupLocation, "_RenamedCompanies"), errors, true, false));


											// An empty backup path or any recorded error stops the
											// rename before the restore, so the original database
											// stays in place.
											if (backupFile.Length == 0 ||  errors.Count > 0)
											{
												lblOutput.Text = "Failed to back up '" + existingDatabaseName + "'.";
												lblOutput.Refresh();

												string errorString = string.Empty;

												if (errors.Count > 0)
												{
													errorString = "\n\n" + errors[0];
												}

												MBMessageBox.mbMsgBox("Unable to rename '" + existingDatabaseName + "'." + errorString);
												lblOutput.Text = "Failed to rename '" + existingDatabaseName + "'";
												lblOutput.Refresh();
											}
											else
											{
												bool includeAttachments = true;
												lblOutput.Text = "Restoring '" + existingDatabaseName + "' as '" + newDatabaseName + "'...";
												lblOutput.Refresh();
												// Restore errors are thrown to the catch below, so
												// the original is only dropped after the restore has
												// gone through.
												await System.Threading.Tasks.Task.Run(() => Server.RestoreDataAndAttachments(Program.ConnectedServer, newDatabaseName, backupFile, includeAttachments, false, errors));

												if (errors.Count > 0)
												{
													throw new Exception(errors[0]);
												}

												lblOutput.Text = "Deleting '" + existingDatabaseName + "'...";
												lblOutput.Refresh();
												await System.Threading.Tasks.Task.Run(() => Server.DropCompanyDatabase(Program.ConnectedServer, existingDatabaseName));
												isRestored = true;
											}
										}

										// isRestored is only set after the drop, so the schedule
										// is moved to the new name only when the whole rename went
										// through.
										if (isRestored)
										{
											// The scheduled task of the old name is removed before
											// a schedule is created for the new one.
											await System.Threading.Tasks.Task.Run(() => {
												var taskObject = TaskManager.GetTaskObjectForDatabase(existingDatabaseName);
												if (taskObject != null)
												{
													TaskManager.DeleteTaskFromScheduler(taskObject.TaskID);
												}
											});

											TaskManager.CreateSchedule(DatabaseManager.DataSource, newDatabaseName, scheduleSettings1);

											using (var db = Program.ConnectedServer.GetDatabase(newDatabaseName))
											{
												db.SetExtendedProperty("Sage.SADMB_Scheduled", System.DateTime.UtcNow);
											}

											finalLabelOutput = "'" + existingDatabaseName + "' has been renamed to '" + newDatabaseName + "'";
											hasRunTask = true;
										}
									}
									catch (Exception ex)
									{
										Sage.Diagnostics.Log.Exception(ex);
										MBMessageBox.mbMsgBox("Unable to rename company: " + ex.Message);
										lblOutput.Text = string.Empty;
										lblOutput.Refresh();
									}
								}
							}
						}
						else
						{
							if (errors.Count > 0)
							{
								MBMessageBox.mbMsgBox("Failed to rename '" + existingDatabaseName + "'.\n\n" + errors[0]);
								lblOutput.Text = "Failed to rename '" + existingDatabaseName + "'";
								lblOutput.Refresh();
							}
							else if (filesInUse.Count > 0)
							{
								using (var database = Program.ConnectedServer.GetDatabase(existingDatabaseName))
								using (var msg = new ZalriRix.Messaging.ScrollableMessage("Sage 100 Contractor Database Administration", database, (double)UIManagement.DpiFactor))
								{
									msg.Show(string.Format("Cannot rename '{0}' because the following files are inaccessible or in use:\r\n\r\n{1}", existingDatabaseName, string.Join(System.Environment.NewLine, filesInUse.ToArray())));
								}

								lblOutput.Text = "Failed to rename '" + existingDatabaseName + "'";
								lblOutput.Refresh();
							}

							// hasRunTask is already false here, so a failed share check skips the
							// list and cache updates.
							hasRunTask = false;
						}
					}
					break;

				case Operation.DeleteCompany:
					// DefaultButton2 makes No the default answer for this destructive step.
					if (MBMessageBox.mbMsgBox("WARNING: You are about to delete '" + existingDatabaseName + "'.\n\nDo you want to continue?", MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2) == MsgBoxResult.Yes)
					{
						using (new MaintenanceMode(existingDatabaseName, 15, "Delete"))
						{
							bool backupFirst = true;

							// A setting can turn off the backup that is otherwise made before a
							// single company is deleted.
							if (SettingsSage.Application.IsSet("DeleteSingleDatabase_DontBackupFirst"))
							{
								backupFirst = false;
							}

							try
							{
								// DeleteCompany shows its own messages and returns false when the
								// company has active users, its share cannot be deleted, or the
								// user aborts after a failed backup.
								if (await DeleteCompany(existingDatabaseName, backupFirst) == true)
								{
									finalLabelOutput = "'" + existingDatabaseName + "' has been removed";
									hasRunTask = true;
								}
							}
							catch (System.Exception ex)
							{
								Sage.Diagnostics.Log.Exception(ex);
								MBMessageBox.mbMsgBox("Unable to delete company: " + ex.Message);
								lblOutput.Text = string.Empty;
								lblOutput.Refresh();
							}
						}
					}
					break;

				case Operation.DeploySampleData:
                    	
					// Deployment needs a server major version of at least 15; older servers only
					// get a message naming their version.
					if (Program.ConnectedServer.GetVersion().Major < 15)
					{
						string message = Program.ConnectedServer.GetVersionNamePlusProductLevel();
						// Keeps the version text up to the first " (", so the product-level part
						// in parentheses is left out of the message.
						message = message.Substring(0, message.IndexOf(" ("));
						MBMessageBox.mbMsgBox("Unable to deploy the Sample Company because it requires SQL Server 2019 or later. Your system is currently using " + message + ". Before deploying the Sample Company, upgrade your SQL Server instance.\n\nYou may need to install pending Windows updates and restart your computer before upgrading.");
					}
					else
					{
						string instanceName = "";
						// The sample company name must not already exist on another server
						// instance.
						if (DatabaseManager.DatabaseOnADifferentInstance(sampleDatabaseName, ref instanceName))
						{
							MBMessageBox.mbMsgBox(string.Format("A database with the name '{0}' already exists on a different SQL Server instance named '{1}'. You need to delete the company on the other SQL Server instance before it can be created on this instance.", sampleDatabaseName, instanceName));
						}
						else
						{
							// Stops only when a database of that name exists but is not one of the
							// application's company databases; an existing sample company goes on
							// to the redeploy path below.
							if (Program.ConnectedServer.EnumerateNonSystemDatabases().Contains(sampleDatabaseName) && Server.EnumerateRalviZoDatabase(Program.ConnectedServer).Contains(sampleDatabaseName) == false)
							{
								MBMessageBox.mbMsgBox(string.Format("A non-Sage 100 Contractor database with the name '{0}' already exists on the SQL Server. You need to enter a company name that doesn't already exist as a database on the server.", sampleDatabaseName));
							}
							else
							{
								// The sample package is a zip under ProgramsFolder\Sample Data,
								// named after ApplicationInfo.Product.
								string sampleDataSourceFile = Path.Combine(PathHelper.ProgramsFolder, "Sample Data", ApplicationInfo.Product.ToString() + ".zip");
								if (!File.Exists(sampleDataSourceFile))
								{
									MBMessageBox.mbMsgBox("Unable to deploy the " + sampleDatabaseName + ": The source file could not be found. Reinstall the Database Administration application and try again.");
								}
								else
								{
									// An existing sample company is redeployed after a
									// confirmation and an active-user check; otherwise it is
									// deployed fresh.
									if (DatabaseManager.HasSampleCompany)
									{
										if (MBMessageBox.mbMsgBox("The Sample Company already exists. If you continue it will be overwritten, though any changes that have been made to the Users and Groups will be retained.\n\nDo you want to restore the Sample Company to its original state?", MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
										{
											if (DatabaseManager.HasActiveUsers(Program.ConnectedServer, sampleDatabaseName, "redeploy the Sample Company", this.FindForm()) == false)
											{
												using (new MaintenanceMode(sampleDatabaseName, 15, "Redeploy"))
												{
													try
													{
													lblOutput.Text = "Removing existing Sample Company...";
													lblOutput.Refresh();

													// Preserve the existing Groups and Users so they don't have to all be recreated
													var groups = new NorveTor.ORM.dbo.Grplst.PrimaryKeyContainer();
													var users = new NorveTor.ORM.dbo.Usrlst.PrimaryKeyContainer();
													using (var database = Program.ConnectedServer.GetDatabase(sampleDatabaseName))
													using (var connection = database.CreateConnection())
													using (var transaction = connection.BeginTransaction())
													{
														// The group and user rows are read before the
														// database is dropped and written back after the
														// restore.
														groups = NorveTor.ORM.dbo.Grplst.Select_SortedDictionary(transaction);
														users = NorveTor.ORM.dbo.Usrlst.Select_SortedDictionary(transaction);

														transaction.Commit();
													}

													// The existing sample database is dropped before the
													// packaged copy is restored under the same name.
													await System.Threading.Tasks.Task.Run(() => Program.ConnectedServer.DropCompanyDatabase(sampleDatabaseName));

													lblOutput.Text = "Redeploying the Sample Company...";
													lblOutput.Refresh();

													var errors = new List<string>();
													bool includeAttachments = true;
													bool upgradeToLatestVersion = true;
													await System.Threading.Tasks.Task.Run(() => Server.RestoreDataAndAttachments(Program.ConnectedServer, sampleDatabaseName, sampleDataSourceFile, includeAttachments, upgradeToLatestVersion, errors));

													if (errors.Count > 0)
													{
														throw new Exception(errors[0]);
													}

													// The stored row versions come from the dropped
													// database, so they are cleared before the rows are
													// inserted into the restored one.
													foreach (var group in groups.Values)
													{
														group._RowVersion = null;
													}

													foreach (var user in users.Values)
													{
														user._RowVersion = null;
													}

													using (var database = Program.ConnectedServer.GetDatabase(sampleDatabaseName))
													using (var connection = database.CreateConnection())
													using (var transaction = connection.BeginTransaction())
													{
														// Groups are inserted before users, and both in one
														// transaction.
														NorveTor.ORM.dbo.Grplst.Insert(transaction, groups);
														NorveTor.ORM.dbo.Usrlst.Insert(transaction, users);

														transaction.Commit();
													}

													// Failing to add the current login as company
													// administrator is logged but does not fail the
													// deployment.
													try
													{
														await System.Threading.Tasks.Task.Run(() => Server.AddCurrentUserAsCompanyAdministrator(Program.ConnectedServer, sampleDatabaseName));
													}
													catch (Exception ex)
													{
														Sage.Diagnostics.Log.Exception(ex);
														// This error is non-critical so continue on
													}

													finalLabelOutput = "The Sample Company is ready for use";
													hasRunTask = true;
													}
													catch (System.Exception ex)
													{
														Sage.Diagnostics.Log.Exception(ex);
														MBMessageBox.mbMsgBox("Unable to redeploy Sample Company: " + ex.Message);
														lblOutput.Text = string.Empty;
														lblOutput.Refresh();
													}
												}
											}
										}
									}
									else
									{
										using (new MaintenanceMode(sampleDatabaseName, 15, "Deploy"))
										{
											lblOutput.Text = "Deploying the Sample Company...";
											lblOutput.Refresh();

											// The server is prepared before a fresh sample
											// restore, as it is before creating a new company.
											Program.ConnectedServer.PrepareForSMB();

											try
											{
												var errors = new List<string>();
												bool includeAttachments = true;
												bool upgradeToLatestVersion = true;
												await System.Threading.Tasks.Task.Run(() => Server.RestoreDataAndAttachments(Program.ConnectedServer, sampleDatabaseName, sampleDataSourceFile, includeAttachments, upgradeToLatestVersion, errors));

												if (errors.Count > 0)
												{
													throw new Exception(errors[0]);
												}

												try
												{
													await System.Threading.Tasks.Task.Run(() => Server.AddCurrentUserAsCompanyAdministrator(Program.ConnectedServer, sampleDatabaseName));
												}
												catch (Exception ex)
												{
													Sage.Diagnostics.Log.Exception(ex);
													// This error is non-critical so continue on
												}

												using (var database = Program.ConnectedServer.GetDatabase(sampleDatabaseName))
												{
													database.FlushHistoryTables(0);
													// After the history flush, this deletes DROP_USER
													// actions from the security action table whose
													// application name does not start with the product
													// prefix.
													database.ExecuteNonQuery("DELETE FROM [Security].[DDLAction] WHERE [AppName] NOT lIKE N'Sage%' AND [Action] = N'DROP_USER';");
												}

												finalLabelOutput = "The Sample Company is ready for use";
												hasRunTask = true;
											}
											catch (System.Exception ex)
											{
												Sage.Diagnostics.Log.Exception(ex);
												MBMessageBox.mbMsgBox("Unable to deploy Sample Company: " + ex.Message);
												lblOutput.Text = string.Empty;
												lblOutput.Refresh();
											}
										}
									}

									// After either deploy path succeeds, the database is marked as
									// a deployed sample and the backup, restore and scheduling
									// properties are dropped, so those markers are not kept on the
									// deployed company.
									if (hasRunTask == true)
									{
										using (var database = Program.ConnectedServer.GetDatabase(sampleDatabaseName))
										{
											// The whole set of property changes runs on one
											// background task on the same database object.
											await System.Threading.Tasks.Task.Run(() => {
												database.SetExtendedProperty("Sage.Database.SourceType", "Deployed Sample");
												database.DropExtendedProperty("Sage.Common.BackupDatabase.LastRun");
												database.DropExtendedProperty("Sage.Database.RestoredBackupCreationDate");
												database.DropExtendedProperty("Sage.Database.RestoredBackupFile");
												database.DropExtendedProperty("Sage.Database.RestoreEnd");
												database.DropExtendedProperty("Sage.Database.RestoreStart");
												database.DropExtendedProperty("Sage.SADMB_LastRun");
												database.DropExtendedProperty("Sage.SADMB_Scheduled");
											});
										}
									}
								}
							}
						}
					}
					break;
			}

			// The list and cache updates read the combo and text box, so they must run before the
			// controls are reset below.
			if (hasRunTask == true)
			{
				if (task == Operation.NewCompany || task == Operation.CopyCompany || task == Operation.RenameCompany)
				{
					// Copy, rename and new each add the name as typed in the text box; delete and
					// rename remove the combo selection.
					DatabaseManager.AddDatabaseToList(txtCompanyName.Text);
				}

				if (task == Operation.DeleteCompany || task == Operation.RenameCompany)
				{
					DatabaseManager.RemoveDatabaseFromList(cmbDatabases.Text);
				}

				if (task == Operation.DeploySampleData)
				{
					DatabaseManager.AddDatabaseToList("Sample Company");
				}

				// New companies and the sample are cached for a login (the chosen administrator,
				// or the current login for the sample), while copy, rename and delete update the
				// users' cache files.
				if (task == Operation.NewCompany)
				{
					Server.AddCompanyToCache(Program.ConnectedServer, cmbSqlLogins.Text, txtCompanyName.Text);
				}
				else if (task == Operation.CopyCompany)
				{ 
					DatabaseManager.CopyCompanyToUsersCacheFiles(cmbDatabases.Text, txtCompanyName.Text);
				}
				else if (task == Operation.RenameCompany)
				{
					DatabaseManager.ReplaceCompanyInUsersCacheFiles(cmbDatabases.Text, txtCompanyName.Text);
				}
				else if (task == Operation.DeleteCompany)
				{						
					DatabaseManager.RemoveCompanyFromUsersCacheFiles(cmbDatabases.Text);
				}
				else // deploy sample data
				{
					string loginName = Program.ConnectedServer.CurrentLogin();
					Server.AddCompanyToCache(Program.ConnectedServer, loginName, sampleDatabaseName);
				}

				// Reloads the combo and clears the selection and typed name so the next task
				// starts empty, then shows the success text.
				LoadDatabaseList();
				cmbDatabases.SelectedIndex = -1;
				txtCompanyName.Text = string.Empty;

				lblOutput.Text = finalLabelOutput;
				lblOutput.Refresh();
			}

			// Reached by every path except the early returns, so the cursor and controls are
			// always restored after a task was attempted.
			this.Cursor = Cursors.Default;
			SetControlsEnablement(true);
		}

#endregion

#region Events
//-----------------------------------------------------------
        private void btnDoIt_Click(object sender, System.EventArgs e)
        {
			// Fires the async task without awaiting it; the control disabling inside RunTask
			// blocks further clicks while it runs.
			RunTask((Operation)SelectedOperationIndex);
		}

        private void cmbDatabases_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			// Only a real selection clears the previous result text; clearing the selection keeps
			// it.
			if (cmbDatabases.SelectedIndex > -1)
			{
				lblOutput.Text = string.Empty;
			}

			SetButtonEnablement();
		}

        private void txtCompanyName_TextChanged(object sender, System.EventArgs e)
        {
			if (txtCompanyName.Text.Length > 0)
			{
				lblOutput.Text = string.Empty;
			}

			SetButtonEnablement();
		}
		
		private void SetButtonEnablement()
		{
			// The action button needs every visible input filled: both inputs for copy and rename,
			// the selection for delete, the name for new, and nothing for deploy sample.
			if (pnlSelectDatabase.Visible && pnlCompanyName.Visible)
			{
				this.btnDoIt.Enabled = (cmbDatabases.Text.Length > 0 && txtCompanyName.Text.Length > 0);
			}
			else if (pnlSelectDatabase.Visible)
			{
				this.btnDoIt.Enabled = (cmbDatabases.Text.Length > 0);
			}
			else if (pnlCompanyName.Visible)
			{
				this.btnDoIt.Enabled = (txtCompanyName.Text.Length > 0);
			}
			else
			{
				// With neither panel visible, as for deploy sample, the button is always enabled.
				this.btnDoIt.Enabled = true;
			}
		}

		private void Deployment_VisibleChanged(System.Object sender, System.EventArgs e)
		{
			// Runs each time the control is shown: it covers the control, loads the databases if
			// none are known, lays out the current task, reloads the logins and database list, and
			// restores the last schedule choices.
			if (this.Visible)
			{
				using (Panel panel = new Panel())
				{
					panel.BackColor = this.BackColor;
					panel.Location = this.Location;
					panel.Parent = this;
					panel.Size = this.Size;
					panel.BringToFront();

					Application.DoEvents();
					System.Threading.Thread.Sleep(200);

					// The shared database list is only loaded when it is empty, so later visits
					// reuse it.
					if (DatabaseManager.Databases.Count == 0)
					{
						DatabaseManager.LoadAllDatabases();
					}

					ConfigureFormForSelectedTask((Operation)SelectedOperationIndex);

					// An empty first entry lets the administrator be left unselected; with the
					// sorted combo the empty string stays at the top.
					cmbSqlLogins.Items.Clear();
					cmbSqlLogins.Items.Add("");

					if (Program.ConnectedServer != null)
					{
						// The same login list is later passed to AddCompanyAdminUser when a new
						// company is created.
						SqlLogins = Program.ConnectedServer.GetServerLogins();

						foreach (var login in SqlLogins)
						{
							cmbSqlLogins.Items.Add(login.Name);
						}
					}

					LoadDatabaseList();
					// Reloaded on every show, so databases changed elsewhere appear in the list.
					scheduleSettings1.SetCombosToLastUsedValues();

					Application.DoEvents();
				}
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Sets enablement for all controls except lblOutput
		///  </summary>
        private void SetControlsEnablement(bool areControlsEnabled)
        {
			// lblOutput is skipped so progress messages stay readable while everything else is
			// locked.
			List<Control> controls = TabPageUtilities.GetAllControls(this);

			foreach (Control control in controls)
			{
				if (control.Name != "lblOutput")
				{
					// The schedule control handles its own children through SetEnablement.
					if (control is ZalriRix.DatabaseAdministration.Common.ScheduleSettings)
					{
						((ScheduleSettings)control).SetEnablement(areControlsEnabled);
					}
					else if (areControlsEnabled == true)
					{
						// When enabling, each button first re-applies the action button rules.
						if (control is Button)
						{
							SetButtonEnablement();
						}

						// Labels and check boxes are greyed by colour rather than Enabled, so
						// their text keeps the custom colours.
						if (control is Label || control is CheckBox)
						{
							control.ForeColor = UIManagement.EnabledTextColor;
						}
						else
						{
							control.Enabled = true;
						}
					}
					else
					{
						if (control is Label || control is CheckBox)
						{
							control.ForeColor = UIManagement.DisabledTextColor;
						}
						else
						{
							control.Enabled = false;
						}
					}
				}
			}

			this.Refresh();
		}

		/// <summary>
		/// Draws the custom border around the text box background panel, since the text box itself
		/// has no border.
		/// </summary>
		private void enterCompanyNamePanel_Paint(object sender, PaintEventArgs e)
		{
			UIManagement.DrawCustomTextBoxBorder(e, pnlTextBoxBackground);
		}

		/// <summary>
		/// Invalidating on resize makes the custom border repaint at the panel's new size.
		/// </summary>
		private void enterCompanyNamePanel_Resize(object sender, EventArgs e)
		{
			((System.Windows.Forms.Control)sender).Invalidate();
		}

		/// <summary>
		/// The combo boxes are refreshed so they repaint correctly after the control is resized.
		/// </summary>
		private void Deployment_Resize(object sender, EventArgs e)
		{
			cmbDatabases.Refresh();
			cmbSqlLogins.Refresh();
		}

#endregion

		/// <summary>
		/// Deletes every non-system database on the connected server after one confirmation;
		/// afterwards it reloads all lists and shows the button again only if the permanent setting
		/// is on.
		/// </summary>
		private async void btnDeleteAllDatabase_Click(object sender, EventArgs e)
		{
			btnDeleteAllDatabase.Enabled = false;

			// Either the one-time or the permanent setting allows the delete; without them, only
			// the reload and reset below run.
			if (SettingsSage.Application.IsSet("EnableDeleteAllDatabases") || SettingsSage.Application.IsSet("AlwaysEnableDeleteAllDatabases"))
			{
				// The one-time setting is flipped as soon as the click is accepted, even if the
				// user then answers No.
				if (SettingsSage.Application.IsSet("EnableDeleteAllDatabases"))
				{
					SettingsSage.Application.FlipSetting("EnableDeleteAllDatabases");
				}

				// The list includes databases that are not companies of this application, as the
				// confirmation text says.
				var databases = Program.ConnectedServer.EnumerateNonSystemDatabases();

				if (MBMessageBox.mbMsgBox(string.Format("Do you want to delete all databases (including non-Sage databases)?\r\n\r\nThe following databases will be deleted:\r\n\r\n{0}\r\n", string.Join(", ", databases.ToArray())), MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2) == MsgBoxResult.Yes)
				{
					using (new ZalriRix.Messaging.WaitCursor(null))
					{
						bool backupFirst = true;

						// This backup switch is read from the shared settings, unlike the single
						// delete, which reads application settings.
						if (SettingsSage.Shared.IsSet("DeleteAllDatabases_DontBackupFirst"))
						{
							backupFirst = false;
						}

						// Each database goes through DeleteCompany in turn; if it throws, the
						// database is dropped directly when it still exists, and the loop moves on
						// to the next one.
						foreach (string database in databases)
						{
							try
							{
								await DeleteCompany(database, backupFirst);
							}
							catch (System.Exception ex)
							{
								Sage.Diagnostics.Log.Exception(ex);

								if (Program.ConnectedServer.DoesDatabaseExist(database) == true)
								{
									Program.ConnectedServer.DropDatabase(database);
								}
							}
						}

						// All users' cache files are removed once, after the loop.
						DatabaseManager.DeleteAllUsersCacheFiles();

						// Counts the listed databases, for example 1 gives "1 database deleted"
						// and 3 gives "3 databases deleted".
						lblOutput.Text = string.Format("{0} database{1} deleted", databases.Count, (databases.Count > 1 ? "s" : ""));
					}
				}
			}

			// The reload runs whether or not anything was deleted, so the list matches the server
			// again.
			DatabaseManager.LoadAllDatabases();

			LoadDatabaseList();
			cmbDatabases.SelectedIndex = -1;

			txtCompanyName.Text = string.Empty;

			lblOutput.Refresh();

			// Only the permanent setting keeps the button visible; the one-time setting was
			// flipped above.
			btnDeleteAllDatabase.Visible = btnDeleteAllDatabase.Enabled = SettingsSage.Application.IsSet("AlwaysEnableDeleteAllDatabases");
		}

		/// <summary>
		/// Checks for active users and that the company share can be deleted, optionally backs up,
		/// then drops the database and removes its scheduled task. It returns true only when the
		/// drop ran, and shows its own messages for every failure.
		/// </summary>
		async System.Threading.Tasks.Task<bool> DeleteCompany(string existingDatabaseName, bool backupFirst)
		{
			bool result = false;

			List<string> filesInUse = new List<string>();
			List<string> errors = new List<string>();

			// With active users the method returns false and shows nothing further itself.
			if (DatabaseManager.HasActiveUsers(Program.ConnectedServer, existingDatabaseName, "delete a company", this.FindForm()) == false)
			{
				lblOutput.Text = "Preparing to delete '" + existingDatabaseName + "'...";
				lblOutput.Refresh();

				bool isDeletable = false;
				// The share check fills filesInUse and errors; errors is also passed to the backup
				// below.
				await System.Threading.Tasks.Task.Run(() => isDeletable = Server.CompanyShareDeletable(Program.ConnectedServer, existingDatabaseName, filesInUse, errors));

				if (isDeletable)
				{
					lblOutput.Text = "Deleting '" + existingDatabaseName + "'...";
					lblOutput.Refresh();

					bool canContinue = true;

					// The backup goes to a _DeletedCompanies folder under the default backup
					// location.
					if (backupFirst)
					{
						using (var database = Program.ConnectedServer.GetDatabase(existingDatabaseName))
						{
							await System.Threading.Tasks.Task.Run(() => database.BackupDataAndAttachments(Path.Combine(DatabaseManager.DefaultBackupLocation, "_DeletedCompanies"), errors, true, false));
						}

						// A failed backup is reported and the user can still confirm the delete;
						// No is the default and ends the method with false.
						if (errors.Count > 0)
						{
							MBMessageBox.mbMsgBox("Unable to backup '" + existingDatabaseName + "'.\n\n" + errors[0]);

							if (MBMessageBox.mbMsgBox("Warning: Failed to first create a backup of '" + existingDatabaseName + "'. You won't be able to recover the data if you delete the company.\n\nDo you want to delete the company anyway?", MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2) == MsgBoxResult.No)
							{
								lblOutput.Text = "Deletion of '" + existingDatabaseName + "' has been aborted due to backup failure";
								lblOutput.Refresh();
								canContinue = false;
							}
						}
					}

					if (canContinue)
					{
						// Dropping the database and removing its scheduled task run together on
						// one background task.
						await System.Threading.Tasks.Task.Run(() =>
						{
							Server.DropCompanyDatabase(Program.ConnectedServer, existingDatabaseName);

							var task = TaskManager.GetTaskObjectForDatabase(existingDatabaseName);
							if (task != null)
							{
								TaskManager.DeleteTaskFromScheduler(task.TaskID);
							}
						});

						result = true;
					}
				}
				else
				{
					// Share errors take priority; otherwise the in-use files are listed with
					// guidance on closing them.
					if (errors.Count > 0)
					{
						MBMessageBox.mbMsgBox("Unable to delete '" + existingDatabaseName + "'.\n\n" + errors[0]);
					}
					else
					{
						using (var database = Program.ConnectedServer.GetDatabase(existingDatabaseName))
						using (var msg = new ZalriRix.Messaging.ScrollableMessage("Sage 100 Contractor Database Administration", database, (double)UIManagement.DpiFactor))
						{
							// The share path in the message is built from this machine's name and
							// the company name, for example \\SERVER1\Acme for a company named
							// Acme.
							msg.Show(string.Format("Cannot delete '{0}' because the following resources are inaccessible or in use:\r\n\r\n{1}\r\n\r\nCheck file permissions and make files accessible. If files are already accessible, inform users to close all applications (including Explorer) that have open files and folders on the file share '\\\\{2}\\{0}'.\r\n\r\nYou can use the Shared Folders Control Panel (fsmgmt.msc) to forcibly disconnect users.", existingDatabaseName, string.Join(System.Environment.NewLine, filesInUse.ToArray()), System.Environment.MachineName));
						}
					}

					result = false;
					lblOutput.Text = "Failed to delete '" + existingDatabaseName + "'";
					lblOutput.Refresh();
				}
			}

			return result;
		}
	}
}
