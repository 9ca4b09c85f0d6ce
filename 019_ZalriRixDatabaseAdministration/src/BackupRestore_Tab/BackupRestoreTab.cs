/*
 * Runs four operations on the company databases of the connected server: tune-up, backup of the
 * checked companies, restore of one company from a .zip backup, and a scrubbed support backup of
 * one company. SelectedOperationIndex, cast to Operation, picks the mode. Each time the control
 * becomes visible, ConfigureFormForSelectedTask lays out the controls and fills the list. Each
 * button click calls RunTask, which disables the controls, runs the slow database work on
 * background tasks with await, updates the cached DatabaseManager.Databases entries and enables
 * the controls again. HasUserCancelled is shared state: btnCancel_Click sets it and the tune-up
 * and backup loops read it between companies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using Microsoft.Win32;
using Microsoft.VisualBasic;
using System.Diagnostics;

using System.DirectoryServices.AccountManagement;

using ZalriRix.BusinessLogic;
using BL = ZalriRix.BusinessLogic;
using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using System.Xml.XPath;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using NorveTor.Database;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL;
using Database = NorveTor.SQL.Database;
using ZalriRix.DatabaseAdministration.Common;

namespace ZalriRix.DatabaseAdministration.BackupRestore_Tab
{
	public partial class BackupRestore : UserControl
	{
		/// <summary>
		/// Prompts that ConfigureFormForSelectedTask puts into lblFileLocation, one for each mode
		/// that shows the file location panel; tune-up hides the panel and has no prompt.
		/// </summary>
		private readonly string FileLocationTextForRestore = "Enter the backup file you want to restore:";
		private readonly string FileLocationTextForBackup = "Enter the location for the backup files:";
		private readonly string FileLocationTextForSageBackup = "Enter the location for the backup file:";
		/// <summary>
		/// Suffix added to the selected company name to form the temporary copy used for a support
		/// backup. The restore path and the text handlers test names with EndsWith against it to
		/// spot such backups, and then lock the name, disable Reset and clear the nightly task
		/// option.
		/// </summary>
		private readonly string CompanyNameAppendageForBackupsForSage = "_BackupForSage";
		/// <summary>
		/// Set only by btnCancel_Click and cleared at the start of each RunTask. The tune-up and
		/// backup loops read it only at the top of each iteration, so the company in progress
		/// always finishes first.
		/// </summary>
		private bool HasUserCancelled = false;
		/// <summary>
		/// Public, so code outside this class can set the mode. The shown code only reads it and
		/// casts it to Operation, so it must stay within 0 to 3. VisibleChanged, the browse handler
		/// and the location TextChanged handler rely on it to tell restore mode from the other
		/// modes.
		/// </summary>
		public int SelectedOperationIndex = 0;
		#region Constructor
		public BackupRestore()
        {
            // Builds the designer controls only. The layout for a mode is applied later, in
            // BackupRestore_VisibleChanged.
            InitializeComponent();
        }
		#endregion

		#region Form Events
		private void BackupRestore_Load(object sender, EventArgs e)
		{
			// A backup needs at least one checked company and a non-empty location. A tune-up
			// needs only a checked company. smbListView1_ItemChecked repeats both rules every time
			// a check box changes.
			btnBackupDatabases.Enabled = smbListView1.CheckedItems.Count > 0 && txtFileLocation.Text.Length > 0;
			btnRunMaintenance.Enabled = smbListView1.CheckedItems.Count > 0;

			//Change the listView border from single line to none
			smbListView1.BorderStyle = BorderStyle.None;
			// Turns off the designer's grid lines. The list view's border is drawn instead by
			// BackupRestore_Paint through UIManagement.DrawCustomSMBListViewBorder.
			smbListView1.GridLines = false;

			//We do these things here so that form controls can remain private to this class
			scheduleSettings1.label1.Visible = false;
			// Schedule controls start disabled. chkCreateNightlyTaskOnRestore_CheckedChanged and
			// SetControlsEnablement enable them only while the nightly task box is checked.
			scheduleSettings1.SetEnablement(false);

			// Aligns the schedule combos with the backup button: one pixel further left and one
			// pixel wider, so both right edges match. For example, a button at left 515 and width
			// 138 gives a combo at left 514 and width 139; both right edges are at 653.
			scheduleSettings1.cmbScheduledTime.Left = btnBackupDatabases.Left - 1;
			scheduleSettings1.cmbScheduledTime.Width = btnBackupDatabases.Width + 1;

			// Same alignment for the retention combo, so both combos form one column under the
			// buttons.
			scheduleSettings1.cmbNumberBackupsToKeep.Left = btnBackupDatabases.Left - 1;
			scheduleSettings1.cmbNumberBackupsToKeep.Width = btnBackupDatabases.Width + 1;

			// Ends label2 a gap of 8 pixels, scaled by DpiFactor and truncated by the int cast, to
			// the left of the time combo. At a DpiFactor of 1.25 the gap is 10 pixels, and at 1.5
			// it is 12.
			scheduleSettings1.label2.Left = scheduleSettings1.cmbScheduledTime.Left - scheduleSettings1.label2.Width - (int)(new decimal(8) * UIManagement.DpiFactor);
			// label3 shares label2's left edge, so both labels line up.
			scheduleSettings1.label3.Left = scheduleSettings1.label2.Left;
		}

		/// <summary>
		/// Rearranges the controls for one mode. A temporary panel with the control's own back
		/// colour is laid on top during the change. Disposing it at the end of the using block
		/// takes it off this control, so the user sees only the finished layout.
		/// </summary>
		private void ConfigureFormForSelectedTask(Operation task)
		{
			using (Panel pnl = new Panel())
			{
				//Make this temporary panel paint over everything on the UserControl
				pnl.BackColor = this.BackColor;
				// The cover takes this control's size and is brought in front of every child, so
				// none of the moves below show through it.
				pnl.Location = this.Location;
				pnl.Parent = this;
				pnl.Size = this.Size;
				pnl.BringToFront();
				// DoEvents lets the cover paint before the layout work starts. The 200 ms sleep
				// holds it on screen briefly.
				Application.DoEvents();
				Thread.Sleep(200);

				//Enable and display the controls for this operation

				switch (task)
				{
					// Tune-up: the file location panel is placed as in backup mode but hidden, and
					// the list grows down to where the panel's bottom would be. With the button
					// top at 387, a panel height of 66 and DpiFactor 1, the panel top is
					// 387-66-40=281, and with the list at top 41 the list height is
					// 281+66-41-2=304.
					case Operation.RunMaintenance:
						pnlFileLocation.Top = btnBackupDatabases.Top - pnlFileLocation.Height - (int)(new decimal(40) * UIManagement.DpiFactor);
						pnlFileLocation.Visible = false;
						smbListView1.Height = pnlFileLocation.Top + pnlFileLocation.Height - smbListView1.Top - 2;
						smbListView1.Visible = true;
						pnlRestoreOptions.Visible = false;
						pnlSelectDatabase.Visible = false;
						btnBackupDatabases.Visible = false;
						btnRestoreDatabase.Visible = false;
						btnRunMaintenance.Visible = true;
						btnCancel.Visible = true;
						break;
					// Backup: the location defaults to DatabaseManager.DefaultBackupLocation with
					// folder autocomplete. The list now ends 2 pixels above the visible panel, so
					// with the same numbers its height is 281-41-2=238.
					case Operation.BackupDatabase:
						this.txtFileLocation.Text = DatabaseManager.DefaultBackupLocation;
						this.txtFileLocation.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
						// Setting the location text above can raise
						// txtLocationForBackup_TextChanged, which also sets this button. This
						// later line decides from the checked companies alone, because the default
						// location was just filled in.
						this.btnBackupDatabases.Enabled = this.smbListView1.CheckedItems.Count > 0;
						lblFileLocation.Text = this.FileLocationTextForBackup;
						pnlFileLocation.Top = btnBackupDatabases.Top - pnlFileLocation.Height - (int)(new decimal(40) * UIManagement.DpiFactor);
						// A bottom anchor keeps the panel next to the buttons when the control is
						// resized. Restore mode anchors it to the top instead.
						pnlFileLocation.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
						pnlFileLocation.Visible = true;
						smbListView1.Height = pnlFileLocation.Top - smbListView1.Top - 2;
						smbListView1.Visible = true;
						pnlRestoreOptions.Visible = false;
						pnlSelectDatabase.Visible = false;
						btnRunMaintenance.Visible = false;
						btnRestoreDatabase.Visible = false;
						btnBackupDatabases.Visible = true;
						btnCancel.Visible = true;
						break;
					// Restore: the list is hidden, the location panel moves 18 scaled pixels from
					// the top, and the restore options panel shows under it.
					case Operation.RestoreDatabase:
						smbListView1.Visible = false;
						this.txtFileLocation.Text = DatabaseManager.DefaultRestoreLocation;
						this.txtFileLocation.AutoCompleteSource = AutoCompleteSource.FileSystem;
						// Set after the location text, so it overrides whatever the TextChanged
						// handler just decided. The restore button stays off until the path or the
						// Restore as name changes again.
						this.btnRestoreDatabase.Enabled = false;
						lblFileLocation.Text = this.FileLocationTextForRestore;
						pnlFileLocation.Top = (int)(new decimal(18) * UIManagement.DpiFactor);
						pnlFileLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
						pnlFileLocation.Visible = true;
						pnlRestoreOptions.Visible = true;
						pnlSelectDatabase.Visible = false;
						btnBackupDatabases.Visible = false;
						btnRunMaintenance.Visible = false;
						// Cancel is hidden in restore mode because the restore runs as a single
						// call with no cancellation check.
						btnCancel.Visible = false;
						btnRestoreDatabase.Visible = true;
						break;
					case Operation.CreateBackupForSage:

						// For the Canada edition, swaps one phrase in the resource text of the
						// information label. The Replace has no effect if the phrase is missing,
						// so running it again is harmless.
						if (ApplicationInfo.Product == ProductEdition.Canada)
						{
							lblInformationAboutBackupForSage.Text = lblInformationAboutBackupForSage.Text.Replace("Social Security Numbers", "Social Insurance Numbers");
						}

						smbListView1.Visible = false;
						pnlRestoreOptions.Visible = false;
						// Support backups go to a "Support Backups" folder under
						// DatabaseManager.DefaultRestoreLocation, not under the backup location.
						this.txtFileLocation.Text = Path.Combine(DatabaseManager.DefaultRestoreLocation, "Support Backups");
						this.txtFileLocation.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
						lblFileLocation.Text = this.FileLocationTextForSageBackup;
						pnlFileLocation.Top = btnBackupDatabases.Top - pnlFileLocation.Height - (int)(new decimal(40) * UIManagement.DpiFactor);
						pnlFileLocation.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
						pnlFileLocation.Visible = true;
						// Moves the company selection panel to UIManagement.TopOfFirstControl,
						// where the list view sits in the other modes.
						pnlSelectDatabase.Top = UIManagement.TopOfFirstControl;
						pnlSelectDatabase.Visible = true;
						btnRunMaintenance.Visible = false;
						btnRestoreDatabase.Visible = false;
						btnBackupDatabases.Visible = true;
						btnCancel.Visible = true;
						break;
				}

				// Refills the list only for tune-up and backup. For the other two modes the list
				// is just cleared, and it stays hidden.
				PopulateListViewControl(task);

				// The combo is filled here only when it is shown and still empty.
				// BackupRestore_VisibleChanged calls LoadDatabaseList again right after this
				// method anyway.
				if (pnlSelectDatabase.Visible && cmbDatabases.Items.Count == 0)
				{
					LoadDatabaseList();
				}
				// Clears results left over from an earlier run, so a mode switch starts with an
				// empty output line and no folder link.
				lnkOpenLocalBackupFolder.Visible = false;
				lblOutput.Text = string.Empty;
				Application.DoEvents();
			}

			// Runs after the cover is disposed, so the new layout paints at once.
			Application.DoEvents();
		}

		/// <summary>This method runs the selected operation: tune up, backup,
		/// restore or creation of a support backup.</summary>
		private async void RunTask(Operation task)
		{
			// Holds the exception caught around the restore, so the switch below can log it, await
			// the cleanup and show it outside the catch blocks.
			Exception exceptionToDisplay = null;
			bool ShiftKeyPressed = (ModifierKeys & Keys.Shift) == Keys.Shift;
			string finalRestoreOutput = string.Empty;
			// Cleared here so a cancel from an earlier run cannot stop this one before it starts.
			this.HasUserCancelled = false;
			this.lnkOpenLocalBackupFolder.Visible = false;
			this.lblOutput.Text = string.Empty;
			this.lblOutput.Refresh();

			// Disables every control before the first await, so no second operation can start
			// while this one yields to the message loop. Cancel stays enabled only in the cases
			// that SetControlsEnablement allows.
			SetControlsEnablement(task, false);
			// tasksPerformed counts the companies finished and picks "Backup" or "Backups" in the
			// closing message. errors is one list passed to every backup and restore call, so
			// entries gather across companies.
			int tasksPerformed = 0;
			List<string> errors = new List<string>();

			//Process the selected function here: 
			switch (task)
			{
				case Operation.RunMaintenance:

					// Wait cursor on the control, but the default cursor on Cancel, so Cancel
					// still looks clickable during the run.
					this.Cursor = Cursors.WaitCursor;
					this.btnCancel.Cursor = Cursors.Default;

					DateTime? lastMaintenance = null;

					foreach (ListViewItem databaseItem in this.smbListView1.CheckedItems)
					{
						// DoEvents lets a pending Cancel click run and set HasUserCancelled before
						// the flag is tested. The test falls between companies, never inside one.
						Application.DoEvents();
						if (HasUserCancelled)
						{
							break;
						}

						using (Database database = Program.ConnectedServer.GetDatabase(databaseItem.Text))
						{
							// A company for which HasActiveUsers returns true gets no tune-up and
							// is not counted. It is still unchecked further down.
							if (!DatabaseManager.HasActiveUsers(Program.ConnectedServer, databaseItem.Text, "tune up a database", this.FindForm()))
							{
								lblOutput.Text = "Tuning up the '" + databaseItem.Text + "' database...";
								lblOutput.Refresh();
								// Closes the program's own link to a company database before
								// maintenance mode and exclusive access are taken.
								DatabaseManager.CloseCommunicationWithDatabase();

								// The using block disposes the maintenance mode object when the
								// tune-up ends, even when the tune-up throws.
								using (MaintenanceMode maintenanceMode = new MaintenanceMode(databaseItem.Text, 5, "Tuneup"))
								{
									// Exclusive access is taken before the try and released in the
									// finally block. An exception from the maintenance run
									// therefore still releases it, and the exception then leaves
									// RunTask.
									database.SetExclusiveAccess();
									try
									{

									//RENBEREN2-23883-Tuneups may exceed the 30 seconds before the database shows in maintenance mode.
									await Task.Run(() => database.RunDatabaseMaintenance());

									// Any exception from dropping the extended property is
									// ignored, so the two marker files below are still deleted.
									try
									{
										database.DropExtendedProperty("Sage.Database.DataCorruptionFound");
									}
									catch
									{
									}
									// After a successful tune-up, deletes both marker files from
									// the company's Files folder under the server data directory.
									MBFile.Delete(Path.Combine(PathUtilities.PathHelper.DataDirectoryRootOnServer, "Company", database.Name, "Files", "__DataCorruptionFound"));
									MBFile.Delete(Path.Combine(PathUtilities.PathHelper.DataDirectoryRootOnServer, "Company", database.Name, "Files", "__UnableToCheckDataIntegrity"));

									}
									finally
									{
										// Releases the exclusive access taken before the try, by
										// the method name as this Database type spells it.
										database.ClearExlusiveAccess();
									}
								}

								// Counted only when the tune-up actually ran, that is when
								// HasActiveUsers returned false.
								tasksPerformed++;
								// Reads the new last maintenance time back from the database and
								// copies it into the cached DatabaseInfo. PopulateListViewControl
								// rebuilds the list from that cache after the loop.
								lastMaintenance = database.GetLastMaintenance();

								// Looks up the cache by exact name match. A company missing from
								// the cache just keeps its old entry.
								var currentDatabase = DatabaseManager.Databases.Find(x => x.DatabaseName == databaseItem.Text);
								if (currentDatabase != null)
								{
									currentDatabase.LastMaintenance = lastMaintenance;
								}
							}
						}

						// Unchecked whether or not the tune-up ran, so each checked company is
						// visited once.
						databaseItem.Checked = false;

						if (lastMaintenance != null)
						{
							// SubItems[1] is the second column, "Last Tune Up", which
							// PopulateListViewControl creates.
							databaseItem.SubItems[1].Text = ((DateTime)lastMaintenance).ToString();
						}

						// Repaints now so each company's result shows as soon as it is done.
						smbListView1.Refresh();
					}

					break;

				case Operation.BackupDatabase:

					// The retention reminder appears only when the target is exactly the default
					// backup folder. The number of days comes from
					// BackupSettings.GetBackupSettings().
					if (this.txtFileLocation.Text == DatabaseManager.DefaultBackupLocation)
					{
						MBMessageBox.mbMsgBox("Reminder: Backups placed in this folder are available for " + PathUtilities.BackupSettings.GetBackupSettings().GeneralOnDemandBackupRetentionInDays + " days before they are deleted, according to your backup retention policy.\n\nYou can change the length of time backups are kept on the Advanced Backup Settings tab.");
					}

					this.Cursor = Cursors.WaitCursor;
					this.btnCancel.Cursor = Cursors.Default;

					DateTime? lastBackup;
					// Same pattern as the tune-up loop: cancel check, then work on one company,
					// then uncheck it and update its date.
					foreach (ListViewItem databaseItem in this.smbListView1.CheckedItems)
					{
						Application.DoEvents();
						if (this.HasUserCancelled)
						{
							break;
						}

						using (Database database = Program.ConnectedServer.GetDatabase(databaseItem.Text))
						{
							lblOutput.Text = "Backing up '" + databaseItem.Text + "'...";
							lblOutput.Refresh();
							DatabaseManager.CloseCommunicationWithDatabase();

							// Maintenance mode wraps only the backup call. The last backup time is
							// read after the using block.
							using (MaintenanceMode maintenanceMode = new MaintenanceMode(databaseItem.Text, 10, "Backup"))
							{
								// The backup runs on a thread pool thread and adds any failures to
								// the shared errors list.
								await Task.Run(() => database.BackupDataAndAttachments(this.txtFileLocation.Text, errors));

								// Any error stops the whole run: the break leaves the foreach, not
								// just the using block. The failing company is neither counted nor
								// unchecked, and the message shows errors[0], the first error
								// collected so far.
								if (errors.Count > 0)
								{
									lblOutput.Text = "Failed to create backup of '" + databaseItem.Text + "'";
									lblOutput.Refresh();
									MBMessageBox.mbMsgBox("Unable to create backup of '" + databaseItem.Text + "'.\n\n" + errors[0]);
									break;
								}
							}

							// Reached only after an error-free backup. The new time is copied into
							// the cached DatabaseInfo so the rebuilt list shows it.
							tasksPerformed++;
							lastBackup = database.GetLastBackup();

							var databaseInfo = DatabaseManager.Databases.Find(x => x.DatabaseName == databaseItem.Text);
							if (databaseInfo != null)
							{
								databaseInfo.LastBackup = lastBackup;
							}
						}

						// Unchecking after each success means that, after an error, only the
						// companies not yet backed up stay checked.
						databaseItem.Checked = false;

						if (lastBackup != null)
						{
							// Writes the new backup time into the "Last Backup" column right away.
							databaseItem.SubItems[1].Text = ((DateTime)lastBackup).ToString();
						}

						smbListView1.Refresh();
					}

					break;

				case Operation.RestoreDatabase:

					// Reads the company name stored in the zip. An empty result means the file is
					// not a usable backup. SetControlsEnablement(task, true) comes before every
					// early return because the controls were disabled above.
					string databaseNameFromBackup = Server_Extensions.GetCompanyNameFromZipFile(this.txtFileLocation.Text);

					if (databaseNameFromBackup.Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to restore backup. The selected file is not a valid Sage 100 Contractor company backup.");
						this.SetControlsEnablement(task, true);
						this.txtFileLocation.Focus();
						return;
					}

					// The target name is the trimmed Restore as text. The two names are compared
					// ignoring case, so "Acme" restored as "acme" counts as the same name.
					string databaseNameToRestore = this.txtRestoreAsCompanyName.Text.Trim();

					//Determine if the user wants to restore a backup to a different name
					bool isRestoringWithNewName = databaseNameToRestore.ToLower() != databaseNameFromBackup.ToLower();

					//Determine if we are trying to restore a special "Backup for Sage" file and warn the user if that is the case
					bool isRestoringFileForSageUsage = databaseNameFromBackup.EndsWith(this.CompanyNameAppendageForBackupsForSage);
					// A backup whose stored name ends with the support suffix gets a warning whose
					// default button is No. Answering No abandons the restore.
					if (isRestoringFileForSageUsage)
					{
						string warningText = "WARNING: You are attempting to restore a special backup created for Sage Support.\n\n" +
							"Restoring your company using this backup file will result in an incomplete recovery. Sensitive and personal " +
							"information, as well as attachments, have been removed from this backup file, making it unsuitable for " +
							"recovering company data.\n\n";
						if (MBMessageBox.mbMsgBox(warningText + " Do you want to continue?", MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2) == MsgBoxResult.No)
						{
							this.SetControlsEnablement(task, true);
							this.txtFileLocation.Focus();
							return;
						}
					}

					//Determine what messages to show the user
					string databaseRestoreMessage = string.Empty;
					// The same sentence serves the confirmation and every refusal message below,
					// naming both the source and the target when they differ.
					if (isRestoringWithNewName)
					{
						databaseRestoreMessage = "You have chosen to restore a backup of '" + databaseNameFromBackup + "' as '" + databaseNameToRestore + "'.";
					}
					else
					{
						databaseRestoreMessage = "You have chosen to restore a backup of '" + databaseNameFromBackup + "'.";
					}

					string errorMessage;
					// The name is checked for validity before any server lookup. A non-OK result
					// shows the reason from IsValidCompanyName.
					if (TabPageUtilities.IsValidCompanyName(databaseNameToRestore, out errorMessage) != IsValidDatabaseNameResult.OK)
					{
						MBMessageBox.mbMsgBox("The name you entered in 'Restore as' is not valid. " + errorMessage, MsgBoxStyle.Critical);
						this.SetControlsEnablement(task, true);
						this.txtFileLocation.Focus();
						return;
					}

					// Picks one case by what exists on the server, matching names without regard
					// to case. A new name asks for confirmation unless the support warning was
					// already answered, then runs PrepareForSMB. An existing system database, or
					// an existing non-company database, is refused. An existing company with a new
					// name is refused. The same existing name must be confirmed as an overwrite
					// and must have no active users. Example: backup "Acme" restored as an
					// existing company "Acme2" is refused.
					if (!Program.ConnectedServer.EnumerateDatabases().Contains(databaseNameToRestore, StringComparer.OrdinalIgnoreCase))
					{
						if (!isRestoringFileForSageUsage && MBMessageBox.mbMsgBox(databaseRestoreMessage + "\n\nDo you want to continue?",
							MsgBoxStyle.YesNo) == MsgBoxResult.No)
						{
							this.SetControlsEnablement(task, true);
							this.txtFileLocation.Focus();
							return;
						}

						// Runs only when the target name does not yet exist on the server.
						Server_Extensions.PrepareForSMB(Program.ConnectedServer);
					}
					else if (!Program.ConnectedServer.EnumerateNonSystemDatabases().Contains(databaseNameToRestore, StringComparer.OrdinalIgnoreCase))
					{
						// The name exists but is missing from the non-system list, so it is a SQL
						// Server system database.
						MBMessageBox.mbMsgBox("Unable to restore backup. " + databaseRestoreMessage + "\n\nThat name is a system database used by SQL Server.");
						this.SetControlsEnablement(task, true);
						this.txtFileLocation.Focus();
						return;
					}
					else if (Server_Extensions.EnumerateAllValidRalviZoDatabases(Program.ConnectedServer).Find(x => x.DatabaseName == databaseNameToRestore) == null)
					{
						// The name exists as a user database but is absent from
						// EnumerateAllValidRalviZoDatabases, which this exact name match treats as
						// not a company.
						MBMessageBox.mbMsgBox("Unable to restore backup. " + databaseRestoreMessage + "\n\nA database by that name, though not a Sage 100 Contractor company database, already exists on the server.");
						this.SetControlsEnablement(task, true);
						this.txtFileLocation.Focus();
						return;
					}
					else if (isRestoringWithNewName)
					{
						// A restore under a different name may not overwrite an existing company.
						// Only a restore under the backup's own name may overwrite.
						MBMessageBox.mbMsgBox("Unable to restore backup. " + databaseRestoreMessage + "\n\nThis company already exists. You cannot restore to an existing company when restoring as a different name.");
						this.SetControlsEnablement(task, true);
						this.txtFileLocation.Focus();
						return;
					}
					else
					{
						// The overwrite confirmation defaults to No. If the user agrees, the
						// active users check follows and can still abort the restore.
						if (MBMessageBox.mbMsgBox(databaseRestoreMessage + "\n\nWARNING: This company already exists and will be " +
							"completely overwritten by this backup.\n\nDo you want to continue?", MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2) == MsgBoxResult.No)
						{
							this.SetControlsEnablement(task, true);
							this.txtFileLocation.Focus();
							return;
						}
						else if (DatabaseManager.HasActiveUsers(Program.ConnectedServer, databaseNameToRestore, "restore a company backup", this.FindForm()))
						{
							this.SetControlsEnablement(task, true);
							this.txtFileLocation.Focus();
							return;
						}
					}

					// A nightly task run under an account other than SYSTEM needs that account's
					// password. If TaskManager has none, the AccountPassword dialog must return
					// OK, or the restore is abandoned.
					if (chkCreateNightlyTaskOnRestore.Checked && TaskManager.userAccountForTasks != "SYSTEM" &&
						String.IsNullOrEmpty(TaskManager.userAccountPassword))
					{
						using (AccountPassword formAccountPassword = new AccountPassword())
						{
							formAccountPassword.ShowDialog(this);
							if (formAccountPassword.DialogResult != DialogResult.OK)
							{
								this.SetControlsEnablement(task, true);
								return;
							}
						}
					}

					this.Cursor = Cursors.WaitCursor;
					if (isRestoringWithNewName)
					{
						lblOutput.Text = "Restoring backup of '" + databaseNameFromBackup + "' as '" + databaseNameToRestore + "'...";
					}
					else
					{
						lblOutput.Text = "Restoring backup of '" + databaseNameFromBackup + "'...";
					}
					lblOutput.Refresh();

					// Taken before the restore call and saved later as the RestoreStart extended
					// property.
					DateTime startTime = DateTime.Now;

					// Closes the program's database link before maintenance mode is set for the
					// target name.
					DatabaseManager.CloseCommunicationWithDatabase();

					// Maintenance mode covers the restore, the failure cleanup and all the
					// post-restore steps, because each switch branch runs inside this using block.
					using (MaintenanceMode maintenanceMode = new MaintenanceMode(databaseNameToRestore, 15, "Restore"))
					{
						// 0 means success, 1 an incompatible server version and 2 any other
						// failure. The catch blocks only record the code and the exception; the
						// switch below acts on them.
						int sqlStateValue = 0;
						try
						{
							bool includeAttachments = true;
							// Attachments are always included. The upgrade flag comes from
							// chkUpgradeDatabaseOnRestore.
							await Task.Run(() => Program.ConnectedServer.RestoreDataAndAttachments(databaseNameToRestore, txtFileLocation.Text, includeAttachments, this.chkUpgradeDatabaseOnRestore.Checked, errors));
						}
						catch (IncompatibleServerVersionException sqlEx)
						{
							sqlStateValue = 1;
							exceptionToDisplay = sqlEx;
						}
						catch (Exception ex)
						{
							sqlStateValue = 2;
							exceptionToDisplay = ex;
						}

						switch (sqlStateValue)
						{
							// Version failure: logs the exception, removes any partly restored
							// database on a background thread, resets the UI and reports the
							// error.
							case 1:
								IncompatibleServerVersionException ex1 = (IncompatibleServerVersionException)exceptionToDisplay;
								Log.Exception(ex1);

								await Task.Run(() => CleanUpAfterFailedRestore(databaseNameToRestore));

								this.btnCancel.Enabled = false;
								this.Cursor = Cursors.Default;
								lblOutput.Text = "Failed to restore backup";
								lblOutput.Refresh();
								this.SetControlsEnablement(task, true);

								Version srcVersion = new Version();
								// When both version strings parse, the message names the SQL
								// Server levels that MinimumSQLServerVersion.GetDescription gives
								// for the backup's source and for this server.
								if (Version.TryParse(ex1.SourceVersion, out srcVersion))
								{
									Version dstVersion = new Version();
									if (Version.TryParse(ex1.DestinationVersion, out dstVersion))
									{
										var sourceMinimumRequiredSQLVersion = MinimumSQLServerVersion.GetDescription(srcVersion);
										var destinationMinimumRequiredSQLVersion = MinimumSQLServerVersion.GetDescription(dstVersion);

										string message = $"Unable to restore the selected backup file. The database backup was created by {sourceMinimumRequiredSQLVersion}. {Application.ProductName} Database Administrator is currently connected to {Program.ConnectedServer.DataSource} which is {destinationMinimumRequiredSQLVersion}.\r\n\r\nDatabase backups cannot be restored to older versions of SQL Server.";

										MessageBox.Show(this, message, Application.ProductName + " - Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
										return;
									}
								}

								// Fallback when either version string fails to parse: the
								// exception's own message is shown.
								MessageBox.Show(this, ex1.Message, Application.ProductName + " - Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
								return;

							// Any other restore failure gets the same cleanup and UI reset, then
							// shows the exception message.
							case 2:
								Exception ex2 = exceptionToDisplay;
								Log.Exception(ex2);

								await Task.Run(() => CleanUpAfterFailedRestore(databaseNameToRestore));

								this.btnCancel.Enabled = false;
								this.Cursor = Cursors.Default;
								lblOutput.Text = "Failed to restore backup";
								lblOutput.Refresh();
								this.SetControlsEnablement(task, true);
								MessageBox.Show(this, ex2.Message, Application.ProductName + " - Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
								return;

							// Success: the post-restore steps run on the restored database while
							// maintenance mode is still held.
							default:
								//Perform some after-restore configuration tasks
								using (Database database = Program.ConnectedServer.GetDatabase(databaseNameToRestore))
								{
									// A copy under a new name loses the original's last-run and
									// scheduled properties and gets a fresh DatabaseGuid, so it is
									// not taken for the source company.
									if (isRestoringWithNewName)
									{
										//Remove properties from the restored databases
										database.DropExtendedProperty("Sage.Common.BackupDatabase.LastRun");
										database.DropExtendedProperty("Sage.SADMB_LastRun");
										database.DropExtendedProperty("Sage.SADMB_Scheduled");

										database.SetExtendedProperty("Sage.Common.DatabaseGuid", Guid.NewGuid().ToString());
									}

									//If the task is selected, register this new database on the server
									if (chkCreateNightlyTaskOnRestore.Checked)
									{
										// Any task already registered under the Restore as name is
										// deleted before a new schedule is built from
										// scheduleSettings1, so the company ends up with a single
										// task.
										var existingTaskForDatabase = TaskManager.Tasks.Find(x => x.DatabaseName == this.txtRestoreAsCompanyName.Text);
										if (existingTaskForDatabase != null)
										{
											TaskManager.DeleteTaskFromScheduler(existingTaskForDatabase.TaskID);
										}

										// The UTC time at which the task was created is stored in
										// the database just below.
										TaskManager.CreateSchedule(DatabaseManager.DataSource, databaseNameToRestore, scheduleSettings1);

										//Record the date and time the task was scheduled in the database
										database.SetExtendedProperty("Sage.SADMB_Scheduled", (DateTime?)DateTime.UtcNow);
									}

									// Records when the restore started and ended, which file it
									// came from and that file's creation time on this machine.
									database.SetExtendedProperty("Sage.Database.RestoreStart", (DateTime?)startTime);
									database.SetExtendedProperty("Sage.Database.RestoreEnd", (DateTime?)DateTime.Now);
									database.SetExtendedProperty("Sage.Database.RestoredBackupFile", this.txtFileLocation.Text);
									database.SetExtendedProperty("Sage.Database.RestoredBackupCreationDate", (DateTime?)new FileInfo(this.txtFileLocation.Text).CreationTime);

									//If the user is restoring a Backup For Sage then configure their user account to have access to the restored database
									if (database.Name.EndsWith(this.CompanyNameAppendageForBackupsForSage))
									{
										// Failure to add the current user as company administrator
										// of a restored support copy is only logged; the restore
										// still counts as complete.
										try
										{
											Program.ConnectedServer.AddCurrentUserAsCompanyAdministrator(database.Name);
										}
										catch (Exception ex)
										{
											Log.Exception(ex);
										}
									}

									// Adds the restored company and its users to the users cache
									// files for this SQL Server instance.
									DatabaseManager.AddCompanyToUsersCacheFiles(Program.ConnectedServer.InstanceName, databaseNameToRestore, DatabaseManager.GetUsersFromCompanyDatabase(database));

									// Opens the program's link to the restored database so that
									// DatabaseConnection.singleton can read its edition.
									// CloseCommunicationWithDatabase ends that link after the
									// check.
									DatabaseManager.InitializeCommunicationWithDatabase(Program.ConnectedServer.GetDatabase(database.Name));

									using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
									{
										//Determine the product version of the restored company
										ProductEdition restoredCompanyProductEdition = (ProductEdition)(int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "prdedt", "", ""));

										// An edition that differs from the running program only
										// produces a notice; nothing is blocked.
										if (restoredCompanyProductEdition != ApplicationInfo.Product)
										{
											// Any edition other than UnitedStates is described as
											// Canadian in the notice.
											string restoredDatabaseLocale = restoredCompanyProductEdition == ProductEdition.UnitedStates ? "U.S." : "Canadian";
											string currentProductLocale = ApplicationInfo.Product == ProductEdition.UnitedStates ? "U.S." : "Canadian";
											MBMessageBox.mbMsgBox("NOTE: " + databaseNameToRestore + " is a " +
												restoredDatabaseLocale + " Edition database, but your program is the " +
												currentProductLocale + " Edition.");
										}
									}
									DatabaseManager.CloseCommunicationWithDatabase();
								}

								// Removing and then adding refreshes the cached entry, whether the
								// company is new or was overwritten.
								DatabaseManager.RemoveDatabaseFromList(databaseNameToRestore);

								DatabaseManager.AddDatabaseToList(databaseNameToRestore);

								// Resetting the location raises txtLocationForBackup_TextChanged.
								// Unless the default path is an existing .zip file, that handler
								// clears the Restore as name and unchecks the nightly task.
								this.txtFileLocation.Text = DatabaseManager.DefaultRestoreLocation;

								// Shown after the switch, and only on success; each failure path
								// has already returned.
								finalRestoreOutput = "Restoration of '" + databaseNameFromBackup + "' is complete";
								break;
						}
					}
					break;

				case Operation.CreateBackupForSage:

					// The warning defaults to No. On No, nothing runs and the closing code shows
					// no message because tasksPerformed is still 0.
					if (MBMessageBox.mbMsgBox("WARNING: This special backup is intended for Sage Support only. It will not" +
						" include all your company data and is not suitable for data recovery.\n\nDo you want to continue?",
						MsgBoxStyle.YesNo | MsgBoxStyle.DefaultButton2) == MsgBoxResult.Yes)
					{
						this.Cursor = Cursors.WaitCursor;
						// The temporary copy's name is the selected company plus the suffix, so
						// "Acme" becomes "Acme_BackupForSage".
						string databaseToBackup = cmbDatabases.Text;
						string tempCompanyName = cmbDatabases.Text + CompanyNameAppendageForBackupsForSage;
						string backupFile = string.Empty;
						try
						{
							// Attachments are left out of all three copy steps below: both backups
							// and the temporary restore.
							const bool includeAttachments = false;

							// First backup of the real company, under its maintenance mode.
							// backupFile receives the path of the intermediate zip returned by the
							// call.
							using (MaintenanceMode maintenanceMode = new MaintenanceMode(databaseToBackup, 10, "Backup"))
							{
								this.lblOutput.Text = "Backing up '" + databaseToBackup + "'...";
								this.lblOutput.Refresh();

								using (Database database = Program.ConnectedServer.GetDatabase(databaseToBackup))
								{
									await Task.Run(() => backupFile = database.BackupDataAndAttachments(this.txtFileLocation.Text, errors, includeAttachments, false));
								}
							}

							// Closes the program's link before the temporary restore.
							DatabaseManager.CloseCommunicationWithDatabase();

							this.lblOutput.Text = "Restoring '" + databaseToBackup + "' as '" + tempCompanyName + "'...";
							this.lblOutput.Refresh();

							// Restores the intermediate zip under the temporary name without an
							// upgrade. The real company is never changed.
							await Task.Run(() => Program.ConnectedServer.RestoreDataAndAttachments(tempCompanyName, backupFile, includeAttachments, false, errors));

							// The unscrubbed intermediate zip is deleted as soon as the temporary
							// copy exists.
							MBFile.Delete(backupFile);

							this.lblOutput.Text = "Scrubbing personal information from '" + tempCompanyName + "'...";
							this.lblOutput.Refresh();

							// The script empties a set of tables in the dbo, dbo_Audit and
							// dbo_SnapShot schemas. It disables the audit triggers on the tables
							// it updates and clears their columns, using empty strings and zero in
							// dbo and NULL in dbo_Audit. It rewrites employee names to "Employee",
							// replaces e_mail values with generated addresses, then enables the
							// triggers again.
							string scriptContents = ScrubPersonalInfoFromBackupForSageScript;

							using (Database database = Program.ConnectedServer.GetDatabase(tempCompanyName))
							{
								await Task.Run(() => database.ExecuteScript(scriptContents));

								this.lblOutput.Text = "Backing up '" + tempCompanyName + "'...";
								this.lblOutput.Refresh();

								// Second backup, of the scrubbed copy, marked with
								// isBackupForSage. This is the only file left in the target
								// folder.
								const bool isBackupForSage = true;
								await Task.Run(() => database.BackupDataAndAttachments(this.txtFileLocation.Text, errors, includeAttachments, isBackupForSage));
							}

							this.lblOutput.Text = "Deleting '" + tempCompanyName + "'...";
							this.lblOutput.Refresh();

							// Drops the temporary copy, so the server keeps only the original
							// company.
							await Task.Run(() => Program.ConnectedServer.DropCompanyDatabase(tempCompanyName));

							DatabaseManager.CloseCommunicationWithDatabase();

							// The folder link appears only on success. A tasksPerformed of 1 gives
							// "Backup complete".
							this.lnkOpenLocalBackupFolder.Visible = true;
							tasksPerformed = 1;
						}
						catch (Exception ex2)
						{
							// On any failure the intermediate zip, if one was written, is deleted
							// and the temporary copy is dropped. The UI is then reset and the
							// error is shown.
							Log.Exception(ex2);

							if (File.Exists(backupFile))
							{
								MBFile.Delete(backupFile);
							}

							Program.ConnectedServer.DropCompanyDatabase(tempCompanyName);
							DatabaseManager.CloseCommunicationWithDatabase();

							this.Cursor = Cursors.Default;
							lblOutput.Text = "Backup failed";
							lblOutput.Refresh();
							this.SetControlsEnablement(task, true);
							MessageBox.Show(this, ex2.Message, Application.ProductName + " - Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

							return;
						}
					}

					break;
			}

			//Clean up after the task processing is done and write text to the output area
			btnCancel.Enabled = false;
			// Rebuilds the list from the updated cache, which also clears any remaining checks.
			// For restore and support backup it just clears the hidden list.
			PopulateListViewControl(task);
			this.Cursor = Cursors.Default;

			switch (task)
			{
				case Operation.RunMaintenance:
					// Shown after every tune-up run, including runs that were cancelled or skipped
					// companies because of active users.
					lblOutput.Text = "Tune up complete";
					break;

				case Operation.BackupDatabase:
				case Operation.CreateBackupForSage:
					// A message is shown only with no errors and at least one company done. For
					// example, 3 companies done gives "Backups complete", and 1 gives "Backup
					// complete".
					if (errors.Count == 0 && tasksPerformed > 0)
					{
						if (tasksPerformed == 1)
						{
							lblOutput.Text = "Backup complete";
						}
						else
						{
							lblOutput.Text = "Backups complete";
						}
					}
					break;

				case Operation.RestoreDatabase:
					// Empty unless the restore reached its success branch.
					lblOutput.Text = finalRestoreOutput;
					break;
			}

			lblOutput.Refresh();
			// Re-enables the controls on the normal path. Every early return above already did
			// this itself.
			SetControlsEnablement(task, true);
		}

		/// <summary>
		/// Runs on a background thread after a failed restore. It drops the partly restored
		/// database and its share, logging any error. It then retries deleting the company folder
		/// every 2 seconds, at most 51 times (x from 0 to 50), so for up to about 102 seconds.
		/// Finally it deletes the share again.
		/// </summary>
		private void CleanUpAfterFailedRestore(string databaseName)
		{
			if (Program.ConnectedServer.DoesDatabaseExist(databaseName))
			{
				try
				{
					Program.ConnectedServer.DropDatabase(databaseName);
                    Program.ConnectedServer.DeleteShareOnly(databaseName);
                }
				catch (Exception ex)
				{
					Log.Exception(ex);
				}

				// Counts the folder deletion attempts. The loop ends as soon as the folder is
				// gone.
				int x = 0;
				string databaseFolder = Path.Combine(PathUtilities.PathHelper.DataDirectoryRootOnServer, "Company", databaseName);
				while (Directory.Exists(databaseFolder) && x <= 50)
				{
					Thread.Sleep(2000);
					x++;
					PathUtilities.PathHelper.DeleteRecursiveFolder(databaseFolder); //RENBEREN2-18058 delete folder after restore failure
				}
                // Repeats the share deletion after the folder removal.
                Program.ConnectedServer.DeleteShareOnly(databaseName); //RENBEREN2-18058 re-delete share
            }
		}

		/// <summary>This method populates the ListView control with the companies
		/// for the selected operation.</summary>
		private void PopulateListViewControl(Operation task)
		{
			// Clear removes both the columns and the items, so each mode rebuilds its own two
			// columns. Column widths come from Main.Tab2Col1Width and Main.Tab2Col2Width, which
			// smbListView1_ColumnWidthChanged keeps up to date.
			this.smbListView1.Clear();

			if (task == Operation.RunMaintenance)
			{
				smbListView1.Columns.Add("Company", Main.Tab2Col1Width);
				smbListView1.Columns.Add("Last Tune Up", Main.Tab2Col2Width);

				// Tags mark the first column as text and the second as a date-time.
				smbListView1.Columns[0].Tag = ColumnDataType.String;
				smbListView1.Columns[1].Tag = ColumnDataType.DateTime;

				foreach (DatabaseInfo databaseInfo in DatabaseManager.Databases)
				{
					ListViewItem item = new ListViewItem(databaseInfo.DatabaseName);

					// A company with no recorded tune-up gets an empty second cell, so every item
					// keeps two sub-items for the SubItems[1] writes in RunTask.
					if (databaseInfo.LastMaintenance != null)
					{
						item.SubItems.Add(databaseInfo.LastMaintenance.ToString());
					}
					else
					{
						item.SubItems.Add(string.Empty);
					}

					smbListView1.Items.Add(item);
				}
			}

			// Same layout as the tune-up list, but filled from LastBackup.
			if (task == Operation.BackupDatabase)
			{
				smbListView1.Columns.Add("Company", Main.Tab2Col1Width);
				smbListView1.Columns.Add("Last Backup", Main.Tab2Col2Width);

				smbListView1.Columns[0].Tag = ColumnDataType.String;
				smbListView1.Columns[1].Tag = ColumnDataType.DateTime;

				foreach (DatabaseInfo databaseInfo in DatabaseManager.Databases)
				{
					ListViewItem item = new ListViewItem(databaseInfo.DatabaseName);

					if (databaseInfo.LastBackup != null)
					{
						item.SubItems.Add(databaseInfo.LastBackup.ToString());
					}
					else
					{
						item.SubItems.Add(string.Empty);
					}

					smbListView1.Items.Add(item);
				}
			}
		}

		private void LoadDatabaseList()
		{
			// Rebuilt from the cache each time. The combo's Sorted property keeps the names in
			// alphabetical order, whatever order the cache uses.
			this.cmbDatabases.Items.Clear();

			foreach (var database in DatabaseManager.Databases)
			{
				this.cmbDatabases.Items.Add(database.DatabaseName);
			}
		}

		/// <summary>
		/// Places Cancel 6 pixels left of the backup button. With the backup button at left 515 and
		/// Cancel 76 wide, Cancel goes to 515-76-6=433. The tune-up and restore buttons take the
		/// backup button's exact position, since only one of the three is visible at a time.
		/// </summary>
		private void BackupRestore_Resize(object sender, EventArgs e)
		{
			//These lines of code repair problems with control placement when running in 125% DPI and higher

			btnCancel.Location = new System.Drawing.Point(btnBackupDatabases.Left - btnCancel.Width - 6, btnBackupDatabases.Top);
			btnRunMaintenance.Location = btnBackupDatabases.Location;
			btnRestoreDatabase.Location = btnBackupDatabases.Location;
			cmbDatabases.Refresh();
			this.Invalidate();
		}

		/// <summary>
		/// The operation name comes from whichever button is visible. It stays empty when neither
		/// is visible.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			string operationToCancel = string.Empty;
			if (btnBackupDatabases.Visible)
			{
				operationToCancel = "backup";
			}
			else if (btnRunMaintenance.Visible)
			{
				operationToCancel = "tune up";
			}

			if (MBMessageBox.mbMsgBox("Do you want to abort the running process?\n\nThe process will end when the "
				+ operationToCancel + " of the company currently in progress is complete.",
				MsgBoxStyle.YesNo) == MsgBoxResult.Yes)
			{
				// Only raises the flag. The loop stops before the next company, and Cancel stays
				// disabled with a wait cursor until the run ends.
				this.HasUserCancelled = true;

				this.btnCancel.Cursor = Cursors.WaitCursor;
				this.btnCancel.Enabled = false;
			}
		}

		/// <summary>
		/// Keeps the button states in line with the checks and makes the backup button's text
		/// plural. With two or more companies checked, "Create Backup" becomes "Create Backups".
		/// With one or none checked, the trailing "s" is removed. The EndsWith guard stops it from
		/// being added twice.
		/// </summary>
		private void smbListView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			this.btnBackupDatabases.Enabled = this.smbListView1.CheckedItems.Count > 0 && txtFileLocation.Text.Length > 0;
			this.btnRunMaintenance.Enabled = this.smbListView1.CheckedItems.Count > 0;

			if (this.smbListView1.CheckedItems.Count > 1)
			{
				if (!this.btnBackupDatabases.Text.EndsWith("s"))
				{
					this.btnBackupDatabases.Text += "s";
				}
			}
			else if (this.btnBackupDatabases.Text.EndsWith("s"))
			{
				this.btnBackupDatabases.Text = this.btnBackupDatabases.Text.Substring(0, this.btnBackupDatabases.Text.Length - 1);
			}
		}

		private void btnRunMaintenance_Click(object sender, EventArgs e)
		{
			// Starts the tune-up. RunTask is async void, so this returns at the first await.
			RunTask(Operation.RunMaintenance);
		}

		private void btnBackupDatabases_Click(object sender, EventArgs e)
		{
			// The backup button serves two modes. A visible list means a normal backup, and a
			// visible company selection panel means a support backup.
			if (smbListView1.Visible)
			{
				RunTask(Operation.BackupDatabase);
			}
			else if (pnlSelectDatabase.Visible)
			{
				RunTask(Operation.CreateBackupForSage);
			}
		}

		private void btnRestoreDatabase_Click(object sender, EventArgs e)
		{
			RunTask(Operation.RestoreDatabase);
		}

		private void btnBrowseDataFolder_Click(object sender, EventArgs e)
		{
			// Restore mode asks for a .zip file starting in DefaultRestoreLocation. The other
			// modes ask for a folder, starting at the current text when that folder exists. The
			// Tab keystroke sent after filling the text moves focus on from the browse button.
			if (SelectedOperationIndex == (int)Operation.RestoreDatabase)
			{
				openFileDialog1.InitialDirectory = DatabaseManager.DefaultRestoreLocation;
				openFileDialog1.ShowDialog();

				if (openFileDialog1.FileName.Length > 0)
				{
					this.txtFileLocation.Text = openFileDialog1.FileName;
					SendKeys.Send("{TAB}");
				}
			}
			else
			{
				if (Directory.Exists(this.txtFileLocation.Text))
				{
					this.folderBrowserDialog1.SelectedPath = this.txtFileLocation.Text;
				}
				else
				{
					this.folderBrowserDialog1.SelectedPath = DatabaseManager.DefaultBackupLocation;
				}

				folderBrowserDialog1.ShowDialog();

				if (folderBrowserDialog1.SelectedPath.Length > 0)
				{
					this.txtFileLocation.Text = this.folderBrowserDialog1.SelectedPath;
					SendKeys.Send("{TAB}");
				}
			}
		}

		private void txtLocationForBackup_TextChanged(object sender, EventArgs e)
		{
			// In restore mode, an existing file ending in .zip (any case) fills Restore as with
			// the name stored in the zip. Any other path clears the name and unchecks the nightly
			// task.
			if (SelectedOperationIndex == (int)Operation.RestoreDatabase)
			{
				//Update the company name to restore with the default company name in the backup zip file
				if (txtFileLocation.Text.ToUpper().EndsWith(".ZIP") && File.Exists(txtFileLocation.Text))
				{
					// This assignment can raise txtRestoreAsCompanyName_TextChanged, which sets
					// the nightly task box. The assignments below come later and decide the box's
					// final state.
					txtRestoreAsCompanyName.Text = Server_Extensions.GetCompanyNameFromZipFile(txtFileLocation.Text);

					//Default the "Create nightly task" checkbox
					if (Sage.Settings.Application.IsSet("NoMaintenanceScheduleForRestoringBackups"))
					{
						// The NoMaintenanceScheduleForRestoringBackups application setting turns
						// off the nightly task default.
						chkCreateNightlyTaskOnRestore.Checked = false;
					}
					else
					{
						// Defaults to checked only when a name was found and no task is registered
						// under it yet.
						chkCreateNightlyTaskOnRestore.Checked = txtRestoreAsCompanyName.Text.Length > 0 && TaskManager.Tasks.Find(x => x.DatabaseName == txtRestoreAsCompanyName.Text) == null;
					}
				}
				else
				{
					txtRestoreAsCompanyName.Text = string.Empty;
					chkCreateNightlyTaskOnRestore.Checked = false;
				}
			}

			// Runs in every mode. A support copy name locks the name field and Reset and unchecks
			// the nightly task.
			if (txtRestoreAsCompanyName.Text.EndsWith(this.CompanyNameAppendageForBackupsForSage))
			{
				this.txtRestoreAsCompanyName.Enabled = false;
				this.btnReset.Enabled = false;
				this.chkCreateNightlyTaskOnRestore.Checked = false;
			}
			else
			{
				this.txtRestoreAsCompanyName.Enabled = true;
				this.btnReset.Enabled = true;
			}

			// Backup is allowed with either a checked company or a selected combo entry, plus a
			// non-empty location.
			btnBackupDatabases.Enabled = (smbListView1.CheckedItems.Count > 0 || cmbDatabases.SelectedIndex > -1) &&
				txtFileLocation.Text.Length > 0;
			// Restore needs a non-blank trimmed name and a path ending in .ZIP. This check does
			// not test whether the file exists.
			btnRestoreDatabase.Enabled = txtRestoreAsCompanyName.Text.Trim().Length > 0 && txtFileLocation.Text.Length > 0 && txtFileLocation.Text.ToUpper().EndsWith(".ZIP");
		}


		/// <summary>
		/// Stores the new widths in Main's static fields, so later refills of the list keep them.
		/// Both modes share the same two widths.
		/// </summary>
		private void smbListView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			if (e.ColumnIndex == 0)
			{
				Main.Tab2Col1Width = this.smbListView1.Columns[0].Width;
			}

			if (e.ColumnIndex == 1)
			{
				Main.Tab2Col2Width = this.smbListView1.Columns[1].Width;
			}
		}

		private void SetControlsEnablement(Operation task, bool areControlsEnabled)
		{
			// Walks every control that TabPageUtilities.GetAllControls returns. lblOutput is
			// skipped so the progress text stays readable while the rest is disabled.
			List<Control> controls = TabPageUtilities.GetAllControls(this);

			foreach (Control control in controls)
			{
				if (control.Name == "lblOutput")
				{
					continue;
				}

				if (areControlsEnabled) //The caller wants to enable the controls
				{
					if (control.Name == "btnCancel")
					{
						// Cancel is never enabled once a run is over.
						btnCancel.Enabled = false;
					}
					else if (control.Name == "btnRestoreDatabase")
					{
						// On enabling, the restore button comes back only in restore mode with a
						// path ending in .ZIP.
						btnRestoreDatabase.Enabled = task == Operation.RestoreDatabase && txtFileLocation.Text.Length > 0 && txtFileLocation.Text.ToUpper().EndsWith(".ZIP");
					}
					else if (control.Name == "txtRestoreAsCompanyName")
					{
						// The name field and Reset stay disabled while the name ends with the
						// support suffix, matching txtLocationForBackup_TextChanged.
						this.txtRestoreAsCompanyName.Enabled = !txtRestoreAsCompanyName.Text.EndsWith(this.CompanyNameAppendageForBackupsForSage);
					}
					else if (control.Name == "btnReset")
					{
						this.btnReset.Enabled = !txtRestoreAsCompanyName.Text.EndsWith(this.CompanyNameAppendageForBackupsForSage);
					}
					else if (control is Label || control is CheckBox)
					{
						// Labels and check boxes only change colour here; their Enabled property
						// is left alone.
						control.ForeColor = UIManagement.EnabledTextColor;
					}
					else if (control is ScheduleSettings)
					{
						//RENBEREN2-23197-Maintain the setting for the ability to enable scheduling after a restore.
						((ScheduleSettings)control).SetEnablement(chkCreateNightlyTaskOnRestore.Checked);
					}
					else
					{
						control.Enabled = true;
					}
				}
				else //The caller wants to disable the controls
				{
					if (control.Name == "btnCancel")
					{
						// During a run, Cancel is enabled only for a tune-up or backup with more
						// than one company checked, because cancelling takes effect only between
						// companies. For example, with a single company checked, Cancel stays
						// disabled.
						btnCancel.Enabled = (task == Operation.RunMaintenance || task == Operation.BackupDatabase) && this.smbListView1.CheckedItems.Count > 1;
					}
					else if (control is Label || control is CheckBox)
					{
						control.ForeColor = UIManagement.DisabledTextColor;
					}
					else if (control is ScheduleSettings)
					{
						((ScheduleSettings)control).SetEnablement(false);
					}
					else
					{
						control.Enabled = false;
					}
				}
			}

			// Repaints at once so the new state shows before the caller moves on.
			Refresh();
		}

		private void BackupRestore_VisibleChanged(object sender, EventArgs e)
		{
			// Runs only when the control is shown. It covers the control while the database cache
			// is loaded if empty, the layout is set for SelectedOperationIndex and the combo is
			// reloaded.
			if (this.Visible) //This control is shown again after being hidden
			{
				using (Panel pnl = new Panel())
				{
					//Make this temporary panel paint over everything on the UserControl
					pnl.BackColor = this.BackColor;
					pnl.Location = this.Location;
					pnl.Parent = this;
					pnl.Size = this.Size;
					pnl.BringToFront();
					Application.DoEvents();
					Thread.Sleep(200);

					if (DatabaseManager.Databases.Count == 0)
					{
						DatabaseManager.LoadAllDatabases();
					}
					// This cast assumes SelectedOperationIndex holds a valid Operation value. Any
					// other number matches no case in the switch of ConfigureFormForSelectedTask.
					ConfigureFormForSelectedTask((Operation)SelectedOperationIndex);
					// Reloads the combo every time, even if ConfigureFormForSelectedTask just
					// filled it, so it matches the current cache.
					LoadDatabaseList();
					Application.DoEvents();
				}
				Application.DoEvents();
			}
		}

		private void pnlFileLocation_Paint(object sender, PaintEventArgs e)
		{
			//Force the file location panel to repaint so that it has a custom border
			UIManagement.DrawCustomTextBoxBorder(e, this.pnlTextBoxBackground);
		}

		/// <summary>
		/// Invalidating on resize redraws the border at the panel's new size.
		/// </summary>
		private void pnlFileLocation_Resize(object sender, EventArgs e)
		{
			//When the file location panel is resized then refresh it so that the custom border is redrawn
			((Control)sender).Invalidate();
		}

		/// <summary>
		/// Draws the border around the Restore as text box.
		/// </summary>
		private void pnlRestoreOptions_Paint(object sender, PaintEventArgs e)
		{
			//Force the restore options panel to repaint so that it has a custom border
			UIManagement.DrawCustomTextBoxBorder(e, this.pnlRestoreAsCompanyName);
		}

		private void pnlRestoreOptions_Resize(object sender, EventArgs e)
		{
			//When the restore options panel is resized then refresh it so that the custom border is redrawn
			((Control)sender).Invalidate();
		}

		private void BackupRestore_Paint(object sender, PaintEventArgs e)
		{
			if (smbListView1.Visible)
			{
				// The list view border is drawn on this control's surface, and only while the list
				// is visible.
				UIManagement.DrawCustomSMBListViewBorder(e, smbListView1);
			}
		}

		private void txtRestoreAsCompanyName_TextChanged(object sender, EventArgs e)
		{
			// Enables restore when there is a name and the location ends in .ZIP,
			// case-insensitively.
			btnRestoreDatabase.Enabled = txtRestoreAsCompanyName.Text.Length > 0 && txtFileLocation.Text.Trim().Length > 0 && txtFileLocation.Text.ToUpper().EndsWith(".ZIP");

			// Update the "Create nightly task" checkbox
			this.chkCreateNightlyTaskOnRestore.Checked = TaskManager.Tasks.Find(x => x.DatabaseName == this.txtRestoreAsCompanyName.Text) == null;
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			//Update the company name to restore with the default company name in the backup zip file
			if (txtFileLocation.Text.ToUpper().EndsWith(".ZIP") && File.Exists(txtFileLocation.Text))
			{
				this.txtRestoreAsCompanyName.Text = Server_Extensions.GetCompanyNameFromZipFile(txtFileLocation.Text);
				this.chkCreateNightlyTaskOnRestore.Checked = txtRestoreAsCompanyName.Text.Length > 0 && TaskManager.Tasks.Find(x => x.DatabaseName == this.txtRestoreAsCompanyName.Text) == null;
			}
			else
			{
				this.txtRestoreAsCompanyName.Text = string.Empty;
				this.chkCreateNightlyTaskOnRestore.Checked = false;
			}
		}

		private void chkCreateNightlyTaskOnRestore_CheckedChanged(object sender, EventArgs e)
		{
			// Exact, case-sensitive match on the Restore as text.
			var existingTaskForDatabase = TaskManager.Tasks.Find(x => x.DatabaseName == this.txtRestoreAsCompanyName.Text);

			// Checking the box for a company that already has a task asks whether to replace it.
			// No unchecks the box, which raises this handler again with Checked false, so no
			// second prompt appears.
			if (this.chkCreateNightlyTaskOnRestore.Checked && existingTaskForDatabase != null)
			{
				string currentScheduledMaintenanceTime = TaskManager.GetFormattedScheduledTimeForTask(existingTaskForDatabase);
				string retentionSchedule = this.GetMessageTextForTaskRetentionSetting(existingTaskForDatabase);

				if (MBMessageBox.mbMsgBox("Nightly maintenance and backup is already scheduled for this company. This task is scheduled for " +
					currentScheduledMaintenanceTime + " and " + retentionSchedule + ".\n\nDo you want to replace the existing task?",
					MsgBoxStyle.YesNo) == MsgBoxResult.No)
				{
					this.chkCreateNightlyTaskOnRestore.Checked = false;
				}
			}

			// The schedule controls always follow the box's final state.
			scheduleSettings1.SetEnablement(this.chkCreateNightlyTaskOnRestore.Checked);
		}

		private string GetMessageTextForTaskRetentionSetting(TaskObject taskObject)
		{
			string retentionSetting = string.Empty;

			// Only 0, 1, 7, 14, 21 and 28 have text. Any other MaxBackups value returns an empty
			// string.
			switch (taskObject.MaxBackups)
			{
				case 0:
					retentionSetting = "keeps all backups";
					break;
				case 1:
					retentionSetting = "keeps only the latest backup";
					break;
				case 7:
					retentionSetting = "keeps one week of backups";
					break;
				case 14:
					retentionSetting = "keeps two weeks of backups";
					break;
				case 21:
					retentionSetting = "keeps three weeks of backups";
					break;
				case 28:
					retentionSetting = "keeps four weeks of backups";
					break;
			}

			return retentionSetting;
		}

		private void cmbDatabases_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A new selection clears the previous result and the folder link. Backup is enabled
			// only with a selection and a location.
			if (cmbDatabases.SelectedIndex > -1)
			{
				lnkOpenLocalBackupFolder.Visible = false;
				lblOutput.Text = string.Empty;
			}
			btnBackupDatabases.Enabled = cmbDatabases.SelectedIndex > -1 && txtFileLocation.Text.Length > 0;
		}

		private void lnkOpenLocalBackupFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string folderToOpen = txtFileLocation.Text;

			// Falls back to BackupsDirectoryOnServer when the typed location is not an existing
			// folder. The chosen path is then passed to Process.Start.
			if (!Directory.Exists(folderToOpen))
			{
				folderToOpen = PathUtilities.PathHelper.BackupsDirectoryOnServer;
			}

			Process.Start(folderToOpen);
		}
		#endregion Form Events

		//Removes personal and sensitive information from the temporary copy of a company used for a support backup
		private const string ScrubPersonalInfoFromBackupForSageScript =
			"\r\n" +
			"\r\n" +
			"TRUNCATE TABLE [dbo].[emplic]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[acaind]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[empcnt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[alkdom]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[jobcnt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[jobeml]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[jobdoc]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[acrhst]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[prelen]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[clncnt]\r\n" +
			"TRUNCATE TABLE [dbo].[clneml]\r\n" +
			"GO\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[clndoc]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[vndeml]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[vnddoc]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[srvhst]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[vndcnt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[vndrmt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[stetax]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[cratax]\r\n" +
			"GO\r\n" +
			"\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[emplic]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[acaind]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[empcnt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[alkdom]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[jobcnt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[jobeml]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[jobdoc]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[acrhst]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[prelen]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[clncnt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[clneml]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[clndoc]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[vndeml]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[vnddoc]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[srvhst]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[vndcnt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[vndrmt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[stetax]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[cratax]\r\n" +
			"GO\r\n" +
			"\r\n" +
			"TRUNCATE TABLE [dbo_SnapShot].[emplic]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_SnapShot].[acaind]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_SnapShot].[empcnt]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_SnapShot].[alkdom]\r\n" +
			"GO\r\n" +
			"\r\n" +
			"-- RK 04/29/24 Jira 66996 Additional tables to clear (email stuff)\r\n" +
			"TRUNCATE TABLE [dbo].[emllst]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo].[emlset]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[emllst]\r\n" +
			"GO\r\n" +
			"TRUNCATE TABLE [dbo_Audit].[emlset]\r\n" +
			"GO\r\n" +
			"\r\n" +
			"\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.cmpany_Audit] ON [dbo].[cmpany]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.actpay_Audit] ON [dbo].[actpay]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.actrec_Audit] ON [dbo].[actrec]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.reccln_Audit] ON [dbo].[reccln]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.srvloc_Audit] ON [dbo].[srvloc]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.employ_Audit] ON [dbo].[employ]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.lgrtrn_Audit] ON [dbo].[lgrtrn]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.lgrsub_Audit] ON [dbo].[lgrsub]\r\n" +
			"GO\r\n" +
			"\r\n" +
			"-- RK 04/29/24 Jira 66996 Additional fields to clear (email stuff)\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.altqry_Audit] ON [dbo].[altqry]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.dsptch_Audit] ON [dbo].[dsptch]\r\n" +
			"GO\r\n" +
			"DISABLE TRIGGER [dbo].[TRAU:dbo.remids_Audit] ON [dbo].[remids]\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo].[cmpany]\r\n" +
			"       SET\r\n" +
			"       [cmpad1] = N''\r\n" +
			"      ,[cmpad2] = N''\r\n" +
			"      ,[ctynme] = N''\r\n" +
			"      ,[state_] = N''\r\n" +
			"      ,[zipcde] = N''\r\n" +
			"      ,[licnum] = N''\r\n" +
			"      ,[fedtax] = N''\r\n" +
			"      ,[stetax] = N''\r\n" +
			"      ,[rslnum] = N''\r\n" +
			"      ,[phnnum] = N''\r\n" +
			"      ,[faxnum] = N''\r\n" +
			"      ,[e_mail] = N''\r\n" +
			"      ,[bnkact] = N''\r\n" +
			"      ,[rtnmbr] = N''\r\n" +
			"      ,[orgbnk] = N''\r\n" +
			"      ,[dstbnk] = N''\r\n" +
			"      ,[optrtg] = N''\r\n" +
			"      ,[rtnvnd] = N''\r\n" +
			"      ,[bnkvnd] = N''\r\n" +
			"      ,[orgvnd] = N''\r\n" +
			"      ,[dstvnd] = N''\r\n" +
			"      ,[optvnd] = N''\r\n" +
			"      ,[vndoid] = N''\r\n" +
			"      ,[vndctr] = N''\r\n" +
			"      ,[vndirt] = N''\r\n" +
			"      ,[vndrrt] = N''\r\n" +
			"      ,[vndart] = N''\r\n" +
			"      ,[vndist] = N''\r\n" +
			"      ,[vndsrt] = N''\r\n" +
			"      ,[pyroid] = N''\r\n" +
			"      ,[pyrctr] = N''\r\n" +
			"      ,[pyrirt] = N''\r\n" +
			"      ,[pyrrrt] = N''\r\n" +
			"      ,[pyrart] = N''\r\n" +
			"      ,[pyrist] = N''\r\n" +
			"      ,[pyrsrt] = N''\r\n" +
			"      ,[ccdmid] = N''\r\n" +
			"      ,[ccdmky] = N''\r\n" +
			"      ,[pyrrbc] = N''\r\n" +
			"      ,[vndrbc] = N''\r\n" +
			"      ,[twlnme] = N''\r\n" +
			"      ,[twleml] = N''\r\n" +
			"      ,[twlsid] = N''\r\n" +
			"      ,[twlkey] = N''\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo_Audit].[cmpany]\r\n" +
			"       SET\r\n" +
			"       [cmpad1] = NULL\r\n" +
			"      ,[cmpad2] = NULL\r\n" +
			"      ,[ctynme] = NULL\r\n" +
			"      ,[state_] = NULL\r\n" +
			"      ,[zipcde] = NULL\r\n" +
			"      ,[fedtax] = NULL\r\n" +
			"      ,[stetax] = NULL\r\n" +
			"      ,[rslnum] = NULL\r\n" +
			"      ,[phnnum] = NULL\r\n" +
			"      ,[faxnum] = NULL\r\n" +
			"      ,[e_mail] = NULL\r\n" +
			"      ,[bnkact] = NULL\r\n" +
			"      ,[rtnmbr] = NULL\r\n" +
			"      ,[orgbnk] = NULL\r\n" +
			"      ,[dstbnk] = NULL\r\n" +
			"      ,[optrtg] = NULL\r\n" +
			"      ,[rtnvnd] = NULL\r\n" +
			"      ,[bnkvnd] = NULL\r\n" +
			"      ,[orgvnd] = NULL\r\n" +
			"      ,[dstvnd] = NULL\r\n" +
			"      ,[optvnd] = NULL\r\n" +
			"      ,[vndoid] = NULL\r\n" +
			"      ,[vndctr] = NULL\r\n" +
			"      ,[vndirt] = NULL\r\n" +
			"      ,[vndrrt] = NULL\r\n" +
			"      ,[vndart] = NULL\r\n" +
			"      ,[vndist] = NULL\r\n" +
			"      ,[vndsrt] = NULL\r\n" +
			"      ,[pyroid] = NULL\r\n" +
			"      ,[pyrctr] = NULL\r\n" +
			"      ,[pyrirt] = NULL\r\n" +
			"      ,[pyrrrt] = NULL\r\n" +
			"      ,[pyrart] = NULL\r\n" +
			"      ,[pyrist] = NULL\r\n" +
			"      ,[pyrsrt] = NULL\r\n" +
			"      ,[ccdmid] = NULL\r\n" +
			"      ,[ccdmky] = NULL\r\n" +
			"      ,[pyrrbc] = NULL\r\n" +
			"      ,[vndrbc] = NULL\r\n" +
			"      ,[twlnme] = NULL\r\n" +
			"      ,[twleml] = NULL\r\n" +
			"      ,[twlsid] = NULL\r\n" +
			"      ,[twlkey] = NULL\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo].[actpay]\r\n" +
			"       SET\r\n" +
			"       [ownnme] = N''\r\n" +
			"      ,[addrs1] = N''\r\n" +
			"      ,[addrs2] = N''\r\n" +
			"      ,[ctynme] = N''\r\n" +
			"      ,[state_] = N''\r\n" +
			"      ,[zipcde] = N''\r\n" +
			"      ,[fedidn] = N''\r\n" +
			"      ,[steidn] = N''\r\n" +
			"      ,[resnum] = N''\r\n" +
			"      ,[actnum] = N''\r\n" +
			"      ,[licnum] = N''\r\n" +
			"      ,[usrdf1] = N''\r\n" +
			"      ,[usrdf2] = N''\r\n" +
			"      ,[phnnum] = N''\r\n" +
			"      ,[pagnum] = N''\r\n" +
			"      ,[faxnum] = N''\r\n" +
			"      ,[cllphn] = N''\r\n" +
			"      ,[homphn] = N''\r\n" +
			"      ,[e_mail] = N''\r\n" +
			"      ,[minsts] = 0\r\n" +
			"      ,[contct] = N''\r\n" +
			"      ,[rtnmbr] = N''\r\n" +
			"      ,[bnkact] = N''\r\n" +
			"      ,[acheml] = N''\r\n" +
			"      ,[eftiid] = N''\r\n" +
			"      ,[eftrtn] = N''\r\n" +
			"      ,[eftact] = N''\r\n" +
			"      ,[eftcde] = N''\r\n" +
			"      ,[efteml] = N''\r\n" +
			"      ,[ntetxt] = N''\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo_Audit].[actpay]\r\n" +
			"       SET\r\n" +
			"       [ownnme] = NULL\r\n" +
			"      ,[addrs1] = NULL\r\n" +
			"      ,[addrs2] = NULL\r\n" +
			"      ,[ctynme] = NULL\r\n" +
			"      ,[state_] = NULL\r\n" +
			"      ,[zipcde] = NULL\r\n" +
			"      ,[fedidn] = NULL\r\n" +
			"      ,[steidn] = NULL\r\n" +
			"      ,[resnum] = NULL\r\n" +
			"      ,[actnum] = NULL\r\n" +
			"      ,[licnum] = NULL\r\n" +
			"      ,[usrdf1] = NULL\r\n" +
			"      ,[usrdf2] = NULL\r\n" +
			"      ,[phnnum] = NULL\r\n" +
			"      ,[pagnum] = NULL\r\n" +
			"      ,[faxnum] = NULL\r\n" +
			"      ,[cllphn] = NULL\r\n" +
			"      ,[homphn] = NULL\r\n" +
			"      ,[e_mail] = NULL\r\n" +
			"      ,[minsts] = NULL\r\n" +
			"      ,[contct] = NULL\r\n" +
			"      ,[rtnmbr] = NULL\r\n" +
			"      ,[bnkact] = NULL\r\n" +
			"      ,[acheml] = NULL\r\n" +
			"      ,[eftiid] = NULL\r\n" +
			"      ,[eftrtn] = NULL\r\n" +
			"      ,[eftact] = NULL\r\n" +
			"      ,[eftcde] = NULL\r\n" +
			"      ,[efteml] = NULL\r\n" +
			"      ,[ntetxt] = NULL\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo].[actrec]\r\n" +
			"       SET\r\n" +
			"       [contct] = N''\r\n" +
			"      ,[addrs1] = N''\r\n" +
			"      ,[addrs2] = N''\r\n" +
			"      ,[ctynme] = N''\r\n" +
			"      ,[state_] = N''\r\n" +
			"      ,[zipcde] = N''\r\n" +
			"      ,[phnnum] = N''\r\n" +
			"      ,[faxnum] = N''\r\n" +
			"      ,[usrdf1] = N''\r\n" +
			"      ,[usrdf2] = N''\r\n" +
			"      ,[ntetxt] = N''\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo_Audit].[actrec]\r\n" +
			"       SET\r\n" +
			"       [contct] = NULL\r\n" +
			"      ,[addrs1] = NULL\r\n" +
			"      ,[addrs2] = NULL\r\n" +
			"      ,[ctynme] = NULL\r\n" +
			"      ,[state_] = NULL\r\n" +
			"      ,[zipcde] = NULL\r\n" +
			"      ,[phnnum] = NULL\r\n" +
			"      ,[faxnum] = NULL\r\n" +
			"      ,[usrdf1] = NULL\r\n" +
			"      ,[usrdf2] = NULL\r\n" +
			"      ,[ntetxt] = NULL\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo].[reccln]\r\n" +
			"       SET\r\n" +
			"       [grting] = N''\r\n" +
			"      ,[addrs1] = N''\r\n" +
			"      ,[addrs2] = N''\r\n" +
			"      ,[ctynme] = N''\r\n" +
			"      ,[state_] = N''\r\n" +
			"      ,[zipcde] = N''\r\n" +
			"      ,[bilad1] = N''\r\n" +
			"      ,[bilad2] = N''\r\n" +
			"      ,[bilcty] = N''\r\n" +
			"      ,[bilste] = N''\r\n" +
			"      ,[bilzip] = N''\r\n" +
			"      ,[shpad1] = N''\r\n" +
			"      ,[shpad2] = N''\r\n" +
			"      ,[shpcty] = N''\r\n" +
			"      ,[shpste] = N''\r\n" +
			"      ,[shpzip] = N''\r\n" +
			"      ,[usrdf1] = N''\r\n" +
			"      ,[usrdf2] = N''\r\n" +
			"      ,[usrdf3] = N''\r\n" +
			"      ,[usrdf4] = N''\r\n" +
			"      ,[usrdf5] = N''\r\n" +
			"      ,[usrdf6] = 0\r\n" +
			"      ,[usrdf7] = 0\r\n" +
			"      ,[usrdf8] = 0\r\n" +
			"      ,[usrdf9] = 0\r\n" +
			"      ,[contct] = N''\r\n" +
			"      ,[contc2] = N''\r\n" +
			"      ,[contc3] = N''\r\n" +
			"      ,[cntds1] = N''\r\n" +
			"      ,[cntds2] = N''\r\n" +
			"      ,[cntds3] = N''\r\n" +
			"      ,[phnnum] = N''\r\n" +
			"      ,[phn002] = N''\r\n" +
			"      ,[phn003] = N''\r\n" +
			"      ,[phnext] = N''\r\n" +
			"      ,[phext2] = N''\r\n" +
			"      ,[phext3] = N''\r\n" +
			"      ,[faxnum] = N''\r\n" +
			"      ,[fax002] = N''\r\n" +
			"      ,[fax003] = N''\r\n" +
			"      ,[cllphn] = N''\r\n" +
			"      ,[cell02] = N''\r\n" +
			"      ,[cell03] = N''\r\n" +
			"      ,[pagnum] = N''\r\n" +
			"      ,[pagr02] = N''\r\n" +
			"      ,[pagr03] = N''\r\n" +
			"      ,[e_mail] = N''\r\n" +
			"      ,[email2] = N''\r\n" +
			"      ,[email3] = N''\r\n" +
			"      ,[maploc] = N''\r\n" +
			"      ,[crsstr] = N''\r\n" +
			"      ,[exmnum] = N''\r\n" +
			"      ,[crdnum] = N''\r\n" +
			"      ,[expdte] = NULL\r\n" +
			"      ,[crdnme] = N''\r\n" +
			"      ,[crdtyp] = N''\r\n" +
			"      ,[valtid] = N''\r\n" +
			"      ,[vltnme] = N''\r\n" +
			"      ,[vltmin] = N''\r\n" +
			"      ,[vltlnm] = N''\r\n" +
			"      ,[vltad1] = N''\r\n" +
			"      ,[vltad2] = N''\r\n" +
			"      ,[vltcty] = N''\r\n" +
			"      ,[vltste] = N''\r\n" +
			"      ,[vltzip] = N''\r\n" +
			"      ,[vltcnt] = N''\r\n" +
			"      ,[vlteml] = N''\r\n" +
			"      ,[ntetxt] = N''\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo_Audit].[reccln]\r\n" +
			"       SET\r\n" +
			"       [grting] = NULL\r\n" +
			"      ,[addrs1] = NULL\r\n" +
			"      ,[addrs2] = NULL\r\n" +
			"      ,[ctynme] = NULL\r\n" +
			"      ,[state_] = NULL\r\n" +
			"      ,[zipcde] = NULL\r\n" +
			"      ,[bilad1] = NULL\r\n" +
			"      ,[bilad2] = NULL\r\n" +
			"      ,[bilcty] = NULL\r\n" +
			"      ,[bilste] = NULL\r\n" +
			"      ,[bilzip] = NULL\r\n" +
			"      ,[shpad1] = NULL\r\n" +
			"      ,[shpad2] = NULL\r\n" +
			"      ,[shpcty] = NULL\r\n" +
			"      ,[shpste] = NULL\r\n" +
			"      ,[shpzip] = NULL\r\n" +
			"      ,[usrdf1] = NULL\r\n" +
			"      ,[usrdf2] = NULL\r\n" +
			"      ,[usrdf3] = NULL\r\n" +
			"      ,[usrdf4] = NULL\r\n" +
			"      ,[usrdf5] = NULL\r\n" +
			"      ,[usrdf6] = NULL\r\n" +
			"      ,[usrdf7] = NULL\r\n" +
			"      ,[usrdf8] = NULL\r\n" +
			"      ,[usrdf9] = NULL\r\n" +
			"      ,[contct] = NULL\r\n" +
			"      ,[contc2] = NULL\r\n" +
			"      ,[contc3] = NULL\r\n" +
			"      ,[cntds1] = NULL\r\n" +
			"      ,[cntds2] = NULL\r\n" +
			"      ,[cntds3] = NULL\r\n" +
			"      ,[phnnum] = NULL\r\n" +
			"      ,[phn002] = NULL\r\n" +
			"      ,[phn003] = NULL\r\n" +
			"      ,[phnext] = NULL\r\n" +
			"      ,[phext2] = NULL\r\n" +
			"      ,[phext3] = NULL\r\n" +
			"      ,[faxnum] = NULL\r\n" +
			"      ,[fax002] = NULL\r\n" +
			"      ,[fax003] = NULL\r\n" +
			"      ,[cllphn] = NULL\r\n" +
			"      ,[cell02] = NULL\r\n" +
			"      ,[cell03] = NULL\r\n" +
			"      ,[pagnum] = NULL\r\n" +
			"      ,[pagr02] = NULL\r\n" +
			"      ,[pagr03] = NULL\r\n" +
			"      ,[e_mail] = NULL\r\n" +
			"      ,[email2] = NULL\r\n" +
			"      ,[email3] = NULL\r\n" +
			"      ,[maploc] = NULL\r\n" +
			"      ,[crsstr] = NULL\r\n" +
			"      ,[exmnum] = NULL\r\n" +
			"      ,[crdnum] = NULL\r\n" +
			"      ,[expdte] = NULL\r\n" +
			"      ,[crdnme] = NULL\r\n" +
			"      ,[crdtyp] = NULL\r\n" +
			"      ,[valtid] = NULL\r\n" +
			"      ,[vltnme] = NULL\r\n" +
			"      ,[vltmin] = NULL\r\n" +
			"      ,[vltlnm] = NULL\r\n" +
			"      ,[vltad1] = NULL\r\n" +
			"      ,[vltad2] = NULL\r\n" +
			"      ,[vltcty] = NULL\r\n" +
			"      ,[vltste] = NULL\r\n" +
			"      ,[vltzip] = NULL\r\n" +
			"      ,[vltcnt] = NULL\r\n" +
			"      ,[vlteml] = NULL\r\n" +
			"      ,[ntetxt] = NULL\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo].[srvloc]\r\n" +
			"       SET\r\n" +
			"       [addrs1] = N''\r\n" +
			"      ,[addrs2] = N''\r\n" +
			"      ,[ctynme] = N''\r\n" +
			"      ,[state_] = N''\r\n" +
			"      ,[zipcde] = N''\r\n" +
			"      ,[phnnum] = N''\r\n" +
			"      ,[contct] = N''\r\n" +
			"      ,[maploc] = N''\r\n" +
			"      ,[crsstr] = N''\r\n" +
			"      ,[usrdf1] = N''\r\n" +
			"      ,[ntetxt] = N''\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo_Audit].[srvloc]\r\n" +
			"       SET\r\n" +
			"       [addrs1] = NULL\r\n" +
			"      ,[addrs2] = NULL\r\n" +
			"      ,[ctynme] = NULL\r\n" +
			"      ,[state_] = NULL\r\n" +
			"      ,[zipcde] = NULL\r\n" +
			"      ,[phnnum] = NULL\r\n" +
			"      ,[contct] = NULL\r\n" +
			"      ,[maploc] = NULL\r\n" +
			"      ,[crsstr] = NULL\r\n" +
			"      ,[usrdf1] = NULL\r\n" +
			"      ,[ntetxt] = NULL\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo].[employ]\r\n" +
			"       SET\r\n" +
			"       [lstnme] = N'Employee'\r\n" +
			"      ,[midini] = N''\r\n" +
			"      ,[addrs1] = N''\r\n" +
			"      ,[addrs2] = N''\r\n" +
			"      ,[ctynme] = N''\r\n" +
			"      ,[zipcde] = N''\r\n" +
			"      ,[phnnum] = N''\r\n" +
			"      ,[pagnum] = N''\r\n" +
			"      ,[faxnum] = N''\r\n" +
			"      ,[cllphn] = N''\r\n" +
			"      ,[homnum] = N''\r\n" +
			"      ,[e_mail] = N''\r\n" +
			"      ,[socsec] = N''\r\n" +
			"      ,[dtebth] = NULL\r\n" +
			"      ,[usrdf1] = N''\r\n" +
			"      ,[usrdf2] = N''\r\n" +
			"      ,[ntetxt] = N''\r\n" +
			"      ,[imgfle] = N''\r\n" +
			"      ,[actnum] = N''\r\n" +
			"      ,[rtnmbr] = N''\r\n" +
			"      ,[prente] = 0\r\n" +
			"      ,[acttyp] = 0\r\n" +
			"      ,[depamt] = 0\r\n" +
			"      ,[actnm2] = N''\r\n" +
			"      ,[rtnmb2] = N''\r\n" +
			"      ,[prent2] = 0\r\n" +
			"      ,[acttp2] = 0\r\n" +
			"      ,[dp2amt] = 0\r\n" +
			"      ,[actnm3] = N''\r\n" +
			"      ,[rtnmb3] = N''\r\n" +
			"      ,[prent3] = 0\r\n" +
			"      ,[acttp3] = 0\r\n" +
			"      ,[dp3amt] = 0\r\n" +
			"      ,[actnm4] = N''\r\n" +
			"      ,[rtnmb4] = N''\r\n" +
			"      ,[prent4] = 0\r\n" +
			"      ,[acttp4] = 0\r\n" +
			"      ,[dp4amt] = 0\r\n" +
			"      ,[dirdep] = 0\r\n" +
			"      ,[fullst] = N'Employee, ' + [fstnme]\r\n" +
			"      ,[fulfst] = [fstnme] + N' Employee'\r\n" +
			"      ,[rtetyp] = 0\r\n" +
			"      ,[rtetp2] = 0\r\n" +
			"      ,[rtetp3] = 0\r\n" +
			"      ,[rtetp4] = 0\r\n" +
			"      ,[pyreml] = N''\r\n" +
			"      ,[eftsts] = 0\r\n" +
			"      ,[eftiid] = N''\r\n" +
			"      ,[eftrtn] = N''\r\n" +
			"      ,[eftact] = N''\r\n" +
			"      ,[eftst2] = 0\r\n" +
			"      ,[eftid2] = N''\r\n" +
			"      ,[eftrt2] = N''\r\n" +
			"      ,[eftac2] = N''\r\n" +
			"      ,[eftst3] = 0\r\n" +
			"      ,[eftid3] = N''\r\n" +
			"      ,[eftrt3] = N''\r\n" +
			"      ,[eftac3] = N''\r\n" +
			"      ,[eftst4] = 0\r\n" +
			"      ,[eftid4] = N''\r\n" +
			"      ,[eftrt4] = N''\r\n" +
			"      ,[eftac4] = N''\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo_Audit].[employ]\r\n" +
			"       SET\r\n" +
			"       [lstnme] = N'Employee'\r\n" +
			"      ,[midini] = NULL\r\n" +
			"      ,[addrs1] = NULL\r\n" +
			"      ,[addrs2] = NULL\r\n" +
			"      ,[ctynme] = NULL\r\n" +
			"      ,[zipcde] = NULL\r\n" +
			"      ,[phnnum] = NULL\r\n" +
			"      ,[pagnum] = NULL\r\n" +
			"      ,[faxnum] = NULL\r\n" +
			"      ,[cllphn] = NULL\r\n" +
			"      ,[homnum] = NULL\r\n" +
			"      ,[e_mail] = NULL\r\n" +
			"      ,[socsec] = NULL\r\n" +
			"      ,[dtebth] = NULL\r\n" +
			"      ,[usrdf1] = NULL\r\n" +
			"      ,[usrdf2] = NULL\r\n" +
			"      ,[ntetxt] = NULL\r\n" +
			"      ,[imgfle] = NULL\r\n" +
			"      ,[actnum] = NULL\r\n" +
			"      ,[rtnmbr] = NULL\r\n" +
			"      ,[prente] = NULL \r\n" +
			"      ,[acttyp] = NULL\r\n" +
			"      ,[depamt] = NULL\r\n" +
			"      ,[actnm2] = NULL\r\n" +
			"      ,[rtnmb2] = NULL\r\n" +
			"      ,[prent2] = NULL\r\n" +
			"      ,[acttp2] = NULL\r\n" +
			"      ,[dp2amt] = NULL\r\n" +
			"      ,[actnm3] = NULL\r\n" +
			"      ,[rtnmb3] = NULL\r\n" +
			"      ,[prent3] = NULL\r\n" +
			"      ,[acttp3] = NULL\r\n" +
			"      ,[dp3amt] = NULL\r\n" +
			"      ,[actnm4] = NULL\r\n" +
			"      ,[rtnmb4] = NULL\r\n" +
			"      ,[prent4] = NULL\r\n" +
			"      ,[acttp4] = NULL\r\n" +
			"      ,[dp4amt] = NULL\r\n" +
			"      ,[dirdep] = NULL\r\n" +
			"      ,[fullst] = N'Employee, ' + [fstnme]\r\n" +
			"      ,[fulfst] = [fstnme] + N' Employee'\r\n" +
			"      ,[rtetyp] = NULL\r\n" +
			"      ,[rtetp2] = NULL\r\n" +
			"      ,[rtetp3] = NULL\r\n" +
			"      ,[rtetp4] = NULL\r\n" +
			"      ,[pyreml] = NULL\r\n" +
			"      ,[eftsts] = NULL\r\n" +
			"      ,[eftiid] = NULL\r\n" +
			"      ,[eftrtn] = NULL\r\n" +
			"      ,[eftact] = NULL\r\n" +
			"      ,[eftst2] = NULL\r\n" +
			"      ,[eftid2] = NULL\r\n" +
			"      ,[eftrt2] = NULL\r\n" +
			"      ,[eftac2] = NULL\r\n" +
			"      ,[eftst3] = NULL\r\n" +
			"      ,[eftid3] = NULL\r\n" +
			"      ,[eftrt3] = NULL\r\n" +
			"      ,[eftac3] = NULL\r\n" +
			"      ,[eftst4] = NULL\r\n" +
			"      ,[eftid4] = NULL\r\n" +
			"      ,[eftrt4] = NULL\r\n" +
			"      ,[eftac4] = NULL\r\n" +
			"GO\r\n" +
			"\r\n" +
			"UPDATE [dbo_SnapShot].[employ]\r\n" +
			"       SET\r\n" +
			"       [lstnme] = N'Employee'\r\n" +
			"      ,[midini] = N''\r\n" +
			"      ,[addrs1] = N''\r\n" +
			"      ,[addrs2] = N''\r\n" +
			"      ,[ctynme] = N''\r\n" +
			"      ,[zipcde] = N''\r\n" +
			"      ,[phnnum] = N''\r\n" +
			"      ,[pagnum] = N''\r\n" +
			"      ,[faxnum] = N''\r\n" +
			"      ,[cllphn] = N''\r\n" +
			"      ,[homnum] = N''\r\n" +
			"      ,[e_mail] = N''\r\n" +
			"      ,[socsec] = N''\r\n" +
			"      ,[dtebth] = NULL\r\n" +
			"      ,[usrdf1] = N''\r\n" +
			"      ,[usrdf2] = N''\r\n" +
			"      ,[ntetxt] = N''\r\n" +
			"      ,[imgfle] = N''\r\n" +
			"      ,[actnum] = N''\r\n" +
			"      ,[rtnmbr] = N''\r\n" +
			"      ,[prente] = 0\r\n" +
			"      ,[acttyp] = 0\r\n" +
			"      ,[depamt] = 0\r\n" +
			"      ,[actnm2] = N''\r\n" +
			"      ,[rtnmb2] = N''\r\n" +
			"      ,[prent2] = 0\r\n" +
			"      ,[acttp2] = 0\r\n" +
			"      ,[dp2amt] = 0\r\n" +
			"      ,[actnm3] = N''\r\n" +
			"      ,[rtnmb3] = N''\r\n" +
			"      ,[prent3] = 0\r\n" +
			"      ,[acttp3] = 0\r\n" +
			"      ,[dp3amt] = 0\r\n" +
			"      ,[actnm4] = N''\r\n" +
			"      ,[rtnmb4] = N''\r\n" +
			"      ,[prent4] = 0\r\n" +
			"      ,[acttp4] = 0\r\n" +
			"      ,[dp4amt] = 0\r\n" +
			"      ,[dirdep] = 0\r\n" +
			"      ,[fullst] = N'Employee, ' + [fstnme]\r\n" +
			"      ,[fulfst] = [fstnme] + N' Employee'\r\n" +
			"      ,[rtetyp] = 0\r\n" +
			"      ,[rtetp2] = 0\r\n" +
			"      ,[rtetp3] = 0\r\n" +
			"      ,[rtetp4] = 0\r\n" +
			"      ,[pyreml] = N''\r\n" +
			"      ,[eftsts] = 0\r\n" +
			"      ,[eftiid] = N''\r\n" +
			"      ,[eftrtn] = N''\r\n" +
			"      ,[eftact] = N''\r\n" +
			"      ,[eftst2] = 0\r\n" +
			"      ,[eftid2] = N''\r\n" +
			"      ,[eftrt2] = N''\r\n" +
			"      ,[eftac2] = N''\r\n" +
			"      ,[eftst3] = 0\r\n" +
			"      ,[eftid3] = N''\r\n" +
			"      ,[eftrt3] = N''\r\n" +
			"      ,[eftac3] = N''\r\n" +
			"      ,[eftst4] = 0\r\n" +
			"      ,[eftid4] = N''\r\n" +
			"      ,[eftrt4] = N''\r\n" +
			"      ,[eftac4] = N''\r\n" +
			"GO\r\n" +
			"\r\n" +
			"-- RK 02/28/23 40010 Employee full name visible in some areas of the program in Sage Support Backup\r\n" +
			"-- Anonymize employee name as Payee on ledger transactions for payroll records\r\n" +
			"UPDATE [dbo].[lgrtrn] \r\n" +
			"    SET [payee1] = SUBSTRING([payee1], 1, CHARINDEX(' ', [payee1])) + N'Employee' \r\n" +
			"    WHERE LEN([payee1]) > 1 AND CHARINDEX(' ', [payee1]) > 2 AND [srcnum] IN (16, 17)\r\n" +
			"GO\r\n" +
			"\r\n" +
			"-- Anonymize employee name on ledger subaccounts for payroll deductions set up to use employees as subaccounts\r\n" +
			"UPDATE [dbo].[lgrsub] \r\n" +
			"    SET [shtnme] = SUBSTRING([shtnme], 1, CHARINDEX(' ', [shtnme])) + N'Employee'\r\n" +
			"    FROM [dbo].[lgrsub] \r\n" +
			"    JOIN [dbo].[payded] ON [payded].[crdact] = [lgrsub].[ctract]\r\n" +
			"    WHERE CHARINDEX(' ', [shtnme]) > 2 AND [payded].[empsub] = 1\r\n" +
			"GO\r\n" +
			"UPDATE [dbo].[lgrsub] \r\n" +
			"    SET [lngnme] = SUBSTRING([lngnme], 1, CHARINDEX(' ', [lngnme])) + N'Employee' \r\n" +
			"    FROM [dbo].[lgrsub] \r\n" +
			"    JOIN [dbo].[payded] ON [payded].[crdact] = [lgrsub].[ctract]\r\n" +
			"    WHERE CHARINDEX(' ', [lngnme]) > 2 AND [payded].[empsub] = 1\r\n" +
			"GO\r\n" +
			"\r\n" +
			"-- RK 04/29/24 Jira 66996 Additional fields to clear (email stuff)\r\n" +
			"UPDATE [dbo].[altqry]\r\n" +
			"       SET\r\n" +
			"       [mailto] = N''\r\n" +
			"      ,[mailcc] = N''\r\n" +
			"GO\r\n" +
			"UPDATE [dbo_Audit].[altqry]\r\n" +
			"       SET\r\n" +
			"       [mailto] = NULL\r\n" +
			"      ,[mailcc] = NULL\r\n" +
			"GO\r\n" +
			"UPDATE [dbo].[dsptch]\r\n" +
			"       SET\r\n" +
			"       [e_mail] = N''\r\n" +
			"GO\r\n" +
			"UPDATE [dbo_Audit].[dsptch]\r\n" +
			"       SET\r\n" +
			"       [e_mail] = NULL\r\n" +
			"GO\r\n" +
			"UPDATE [dbo].[remids]\r\n" +
			"       SET\r\n" +
			"       [e_mail] = N'employee.email_' + CAST([recnum] as varchar(max)) + N'@company.com'\r\n" +
			"GO\r\n" +
			"UPDATE [dbo_Audit].[remids]\r\n" +
			"       SET\r\n" +
			"       [e_mail] = N'employee.email_' + CAST([recnum] as varchar(max)) + N'@company.com'\r\n" +
			"GO\r\n" +
			"\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.cmpany_Audit] ON [dbo].[cmpany]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.actpay_Audit] ON [dbo].[actpay]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.actrec_Audit] ON [dbo].[actrec]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.reccln_Audit] ON [dbo].[reccln]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.srvloc_Audit] ON [dbo].[srvloc]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.employ_Audit] ON [dbo].[employ]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.lgrtrn_Audit] ON [dbo].[lgrtrn]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.lgrsub_Audit] ON [dbo].[lgrsub]\r\n" +
			"GO\r\n" +
			"\r\n" +
			"-- RK 04/29/24 Jira 66996 Additional fields to clear (email stuff)\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.altqry_Audit] ON [dbo].[altqry]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.dsptch_Audit] ON [dbo].[dsptch]\r\n" +
			"GO\r\n" +
			"ENABLE TRIGGER [dbo].[TRAU:dbo.remids_Audit] ON [dbo].[remids]\r\n" +
			"GO\r\n";

		/// <summary>
		/// The numbers must match SelectedOperationIndex, which is cast to this enum, and the
		/// RestoreDatabase comparisons made through (int).
		/// </summary>
		private enum Operation
		{
			RunMaintenance = 0,
			BackupDatabase = 1,
			RestoreDatabase = 2,
			CreateBackupForSage = 3
		};
	}
}
