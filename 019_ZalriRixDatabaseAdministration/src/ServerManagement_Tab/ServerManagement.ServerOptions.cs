/*
 * Manages the server options tab of this control. It picks which SQL Server upgrade panel to show
 * from the connected server's version, edition, Reporting Services state and the OS, and loads the
 * server's current access and encryption options into checkboxes. It keeps a temporary copy of a
 * per-instance restricted applications XML file, which is created from the server settings
 * directory, written back under a given instance name, and deleted. It also recomputes which
 * buttons are enabled for the selected operation, and on click validates that operation before
 * running it. The methods share tempRestrictedAppFileName, SelectedOperationIndex,
 * selectedDataDrive and InstanceNameToRemove.
 */
using Microsoft.Win32;
using Sage.Diagnostics;
using Sage.Environment;
using ZalriRix.PathUtilities;
using Sage.Persistence;
using NorveTor.ApplicationTelemetry;
using NorveTor.Database;
using NorveTor.License;
using NorveTor.SQL;
using NorveTor.SQL.SqlResources;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DatabaseAdministration.MobileApplications;
using ZalriRix.DataUtilities;
using ZalriRix.DateMigration;
using ZalriRix.DB;
using ZalriRix.ErrorHandling;
using ZalriRix.Resources;
using ZalriRix.SmbMessaging;
using ZalriRix.StringEncryption;
using ZalriRix.StringUtilities;
using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Windows.Forms;
using Application = Sage.Settings.Application;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
	public partial class ServerManagement : UserControl
	{
		#region Variables and Methods

		/// <summary>
		/// Each branch sets the visibility of all four panels and btnDoIt.Enabled, so the result
		/// does not depend on what an earlier call showed.
		/// </summary>
		private void ConfigureUIForSqlUpgrade()
		{
			bool isExpress = Program.ConnectedServer.IsExpressEdition();
			var serverVersion = Program.ConnectedServer.GetVersion();
			lblCurrentInstance.Text = DatabaseManager.DataSource;
			lblCurrentVersionNumber.Text = serverVersion.ToString();
			lblCurrentVersionName.Text = Program.ConnectedServer.GetVersionNamePlusProductLevel();
			lblCurrentEdition.Text = Program.ConnectedServer.GetEditionString();

			// The "UpgradeSQL" application setting sends an instance that is already current down
			// the upgrade path as well.
			bool upgradeSQL = serverVersion < SqlInstallation.FinalDestination.Version;

			if (upgradeSQL || Sage.Settings.Application.IsSet("UpgradeSQL"))
			{
				// extra check for Reporting Services
				if (serverVersion.Major <= 13 && Program.ConnectedServer.IsReportingServicesInstalled())
				{
					// Reporting Services on major version 13 or lower blocks the upgrade, and the
					// method returns before the OS check runs.
					pnlSqlUpgradeRecommendation.Visible = false;
					pnlSqlUpgradeNotSuggested.Visible = false;
					pnlNotExpressEdition.Visible = false;
					pnlUnableToUpgrade.Visible = true;
					lblUnsupportedOSInstructions.Visible = false;
					lblReportingServicesInstalled.Visible = true;
					btnDoIt.Enabled = false;
					return;
				}

				// check for unsupported OS
				if (!Sage.Environment.OSVersion.IsAcceptableVersion(Sage.Environment.OSVersion.CodeBaseVersions.Windows10 | Sage.Environment.OSVersion.CodeBaseVersions.WindowsServer2019))
				{
					// Fills the <<OSVERSION>> and <<RECOMMENDEDOSVERSION>> placeholders in the
					// label's current text, recommending the server or desktop OS that matches the
					// running one.
					string desc = OSVersion.Description();
					string recommendedOS = OSVersion.IsWindowsServer() ? "Windows Server 2019" : "Windows 10";
					lblUnsupportedOSInstructions.Text = lblUnsupportedOSInstructions.Text.Replace("<<OSVERSION>>", desc).Replace("<<RECOMMENDEDOSVERSION>>", recommendedOS);
					pnlSqlUpgradeRecommendation.Visible = false;
					pnlSqlUpgradeNotSuggested.Visible = false;
					pnlNotExpressEdition.Visible = false;
					pnlUnableToUpgrade.Visible = true;
					lblUnsupportedOSInstructions.Visible = true;
					lblReportingServicesInstalled.Visible = false;
					btnDoIt.Enabled = false;
					return;
				}

				// ok to proceed instead
				if (isExpress)
				{
					#region setup label2 and the Do It button
					// A lower major version is an upgrade and a lower build within the same major
					// is an update. For example, 13.x against a 15.x target gives "Upgrade SQL",
					// while 15.0.2000 against 15.0.4000 gives "Update SQL". If the setting forced
					// this path and neither holds, label2 and the button keep their previous text.
					if (serverVersion.Major < SqlInstallation.FinalDestination.Version.Major)
					{
						label2.Text = string.Format("This instance is using an old version of SQL Server. You should " +
							"upgrade to the\r\nrecommended version of SQL Server Express, which is free from Microsoft:");
						btnDoIt.Text = "Upgrade SQL";
					}
					else if (serverVersion < SqlInstallation.FinalDestination.Version)
					{
						label2.Text = string.Format("An update is available for your version of SQL Server. " +
							"Sage recommends\r\nyou keep your SQL Server software current by installing this update:");
						btnDoIt.Text = "Update SQL";
					}
					#endregion setup label2 and the Do It button

					pnlSqlUpgradeRecommendation.Visible = true;
					pnlSqlUpgradeNotSuggested.Visible = false;
					pnlNotExpressEdition.Visible = false;
					pnlUnableToUpgrade.Visible = false;
					lblRecommendedVersionNumber.Text = SqlInstallation.FinalDestination.Version.ToString();
					lblRecommendedVersionName.Text = SqlInstallation.FinalDestination.VersionDescription;
					lblRecommendedEdition.Text = SqlInstallation.FinalDestination.Edition;
					btnDoIt.Enabled = true;
				}
				else
				{
					// Non-Express editions only get the explanatory panel, and the button stays
					// disabled.
					pnlSqlUpgradeRecommendation.Visible = false;
					pnlSqlUpgradeNotSuggested.Visible = false;
					pnlNotExpressEdition.Visible = true;
					pnlUnableToUpgrade.Visible = false;
					btnDoIt.Enabled = false;
				}
			}
			else
			{
				pnlSqlUpgradeRecommendation.Visible = false;
				pnlSqlUpgradeNotSuggested.Visible = true;
				pnlNotExpressEdition.Visible = false;
				pnlUnableToUpgrade.Visible = false;
				btnDoIt.Enabled = false;
			}
		}

		/// <summary>
		/// Leaves the checkboxes unchanged when no server is connected.
		/// </summary>
		private void SetServerOptionsFromCurrentInstance()
		{
			using (new ScopeLogger())
			{
				if (Program.ConnectedServer != null)
				{
					AllowRemoteAccess_Control.Checked = DatabaseManager.GetRemoteAccess();
					// Encryption is read from the connection string builder rather than from a
					// server setting.
					Encrypt_Control.Checked = new ConnectionSettings(DatabaseManager.GetCSB()).Encrypt;
					LimitSysAdminLocalMachine_CheckBox.Checked = DatabaseManager.GetSysAdminLocalHostOnly();
					RestrictAccess_CheckBox.Checked = DatabaseManager.GetRestrictedAccess();
				}
			}
		}

		/// <summary>
		/// Deleting the old temp file first lets File.Copy, which does not overwrite here, succeed.
		/// If the instance has no file, no temp copy exists afterwards. Errors are logged, not
		/// thrown.
		/// </summary>
		void CreateRestrictedApplicationsTempFile()
		{
			using (new ScopeLogger())
			{
				DeleteRestrictedApplicationsTempFile();

				try
				{
					string releaseBaseFilePath = ZalriRix.PathUtilities.PathHelper.SettingsDirectoryOnServer;
					// For example, an instance named SQLEXPRESS maps to
					// SQLEXPRESS_RestrictedApplications.xml.
					string connectedInstanceFileName = string.Format(@"{0}_RestrictedApplications.xml", Program.ConnectedServer.InstanceName);
					string originalFilePath = Path.Combine(releaseBaseFilePath, connectedInstanceFileName);

					if (File.Exists(originalFilePath))
						File.Copy(originalFilePath, tempRestrictedAppFileName);
				}
				catch (Exception ex)
				{
					Log.Exception(ex);
				}
			}
		}

		/// <summary>
		/// Deletion failures are only logged, so a stale temp file can remain.
		/// </summary>
		void DeleteRestrictedApplicationsTempFile()
		{
			using (new ScopeLogger())
			{
				if (File.Exists(tempRestrictedAppFileName))
				{
					try
					{
						File.Delete(tempRestrictedAppFileName);
					}
					catch (Exception ex)
					{
						Log.Exception(ex);
					}
				}
			}
		}

		/// <summary>
		/// Writes the temp copy over the file named for instanceName, which need not be the
		/// connected instance, replacing any existing file. It does nothing when no temp copy
		/// exists.
		/// </summary>
		void SaveRestrictedApplicationsFile(string instanceName)
		{
			using (new ScopeLogger())
			{
				if (File.Exists(tempRestrictedAppFileName))
				{
					string releaseBaseFilePath = ZalriRix.PathUtilities.PathHelper.SettingsDirectoryOnServer;
					string originalFilePath = Path.Combine(releaseBaseFilePath, string.Format(@"{0}_RestrictedApplications.xml", instanceName));

					try
					{
						File.Copy(tempRestrictedAppFileName, originalFilePath, true);
					}
					catch (Exception ex)
					{
						Log.Exception(ex);
					}
				}
			}
		}

		/// <summary>
		/// UpgradeSqlServer and ManageLoginsForAddons delegate to their own setup methods.
		/// ManageConnectorsForAddons enables the connector buttons instead of btnDoIt, and any
		/// other operation leaves button state unchanged.
		/// </summary>
		void SetButtonEnablement()
		{
			using (new ScopeLogger())
				// can you create an instance - there must be some text in this.txtServerName.Text
				switch ((Operation)SelectedOperationIndex)
				{
					case Operation.CreateInstance:
						btnDoIt.Enabled = txtServerName.Text.Length > 0 &&
							txtFileLocation.Text.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);	// must also have a binary file
						break;

					case Operation.MoveCompanies:
						btnDoIt.Enabled = smbListView1.CheckedItems.Count > 0 &&
							cmbSqlServers.Text.Length > 0;	// need companies to move and a SQL instance to move them to
						break;

					case Operation.RemoveInstance:
						btnDoIt.Enabled = cmbSqlServers.Text.Length > 0 &&
							txtFileLocation.Text.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);	// need a SQL instance to remove and a binary file
						break;

					case Operation.MoveDataDrive:
					{
						// A prefix match rejects the drive that already holds the data root. For
						// example, root "D:\Data" with selection "D:\" disables the button.
						btnDoIt.Enabled = selectedDataDrive.Length > 0 					// user has selected a valid data drive
								&& !ZalriRix.PathUtilities.PathHelper.DataDirectoryRootOnServer.StartsWith(selectedDataDrive);	// can't allow data to be moved to the current drive
						if (btnDoIt.Enabled)
						{
							// The first two characters give the drive letter and colon, so "E:\"
							// shows as "E:".
							this.btnDoIt.Text = "Move Data to " + selectedDataDrive.Substring(0, 2);
							this.toolTip1.SetToolTip(this.btnDoIt, "Move all Sage 100 Contractor data to the " + selectedDataDrive.Substring(0, 2) + " drive");
						}
						else
						{
							this.btnDoIt.Text = "Move Data";
							this.toolTip1.SetToolTip(this.btnDoIt, "Move all Sage 100 Contractor data to a new drive");
						}
					}
						break;

                    case Operation.EnableMobileApps:
                        btnDoIt.Enabled = true;
                        break;

					case Operation.UpgradeSqlServer:
						ConfigureUIForSqlUpgrade();
						break;

					case Operation.ManageLoginsForAddons:
                    {
                        SetUpdateLoginButtonEnablement();
                        break;
                    }

                    case Operation.ManageConnectorsForAddons:
                        btnConfigureConnector.Enabled = this.cmbConnectors.SelectedIndex >= 0;
				        btnStartStopConnectorServices.Enabled = this.cmbConnectors.SelectedIndex >= 0;
				        break;
    				}
		}

		/// <summary>
		/// Text in the server name clears any earlier output message before enablement is
		/// recomputed.
		/// </summary>
		private void txtServerName_TextChanged(object sender, EventArgs e)
		{
			using (new ScopeLogger())
			{
				if (this.txtServerName.Text.Length > 0)
				{
					this.lblOutput.Text = string.Empty;
				}
				SetButtonEnablement();
			}
		}

		/// <summary>
		/// InstanceNameToRemove is cleared both before and after the run, so a value set during
		/// validation or the task does not carry over to the next click.
		/// </summary>
		private void btnDoIt_Click(object sender, EventArgs e)
		{
			using (new ScopeLogger())
			{
				InstanceNameToRemove = string.Empty;
				if (IsValid((Operation)SelectedOperationIndex))
					RunTask((Operation)SelectedOperationIndex);
				InstanceNameToRemove = string.Empty;
			}
		}

		/// <summary>
		/// ManageLoginsForAddons and ManageConnectorsForAddons fall to the default and return
		/// false, so this button never runs them.
		/// </summary>
		private bool IsValid(Operation task)
		{
			using (new ScopeLogger())
				switch (task)
				{
					case Operation.CreateInstance:
						return IsInstanceCreationValid();

					case Operation.MoveCompanies:
						return IsMoveCompaniesValid();

					case Operation.RemoveInstance:
						return IsInstanceRemovalValid();

					case Operation.MoveDataDrive:
						return true;	//if you're on this page, btnDoIt is only enabled when it's valid to press it

                    case Operation.EnableMobileApps:
						return IsEnableMobileAppsValid();

					case Operation.UpgradeSqlServer:
						// The button is enabled for this operation only when
						// ConfigureUIForSqlUpgrade shows the recommendation panel.
						return true;

					default:
						return false;
				}
		}

		#endregion Variables and Methods
	}
}
