/*
 * Downloads, checks and runs the setup programs for a local SQL Server Express instance, its
 * cumulative update and SQL Server Management Studio, and reports progress on a WinForms control.
 * The static constructor decides which SqlDownload entries go into the SQL_CU_SSMS, SQL_SSMS and
 * CU arrays. It may first rewrite the update entry from a configured or downloaded text
 * description, then sets each entry's LocalFileName and builds the bullet-list strings. A caller
 * passes one of those arrays to InstallSQLExpressWithUpdatesAndTools, which for each entry asks
 * its AlreadyInstalled delegate, fetches and validates the file through DownloadFile, and runs its
 * InstallAction delegate. The SQL entries extract the package, run setup with a new generated sa
 * password, confirm that a login works and store the password in SQLPassword; the update entries
 * run setup in patch mode, and the tools entry installs, upgrades or repairs after asking the
 * user.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Sage.Diagnostics;
using Sage.Environment;
using NorveTor.SQL;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using VBUpgradeStubs;

namespace ZalriRix.DatabaseAdministration.Common
{
	/// <summary>
	/// All state here is static and shared by every caller. The first use of any member runs the
	/// static constructor, which makes network requests before that member returns.
	/// </summary>
	internal static class SqlInstallation
	{
        #region Platforms
        /// <summary>
        /// The full set in install order: base SQL package, cumulative update, then tools, or only
        /// base package and tools when no update can be reached. It is assigned only in the static
        /// constructor, and BuildInstallLists and GetRequiredSpaceInGB iterate it.
        /// </summary>
        internal static readonly SqlDownload[] SQL_CU_SSMS;

		/// <summary>
		/// In every branch of the static constructor this holds the base SQL package followed by
		/// the tools entry, with no update.
		/// </summary>
		internal static readonly SqlDownload[] SQL_SSMS;

		/// <summary>
		/// Holds the single update entry when one is reachable, or an empty array otherwise; an
		/// empty array leaves CU_InstallList null after BuildInstallLists.
		/// </summary>
		internal static readonly SqlDownload[] CU;

		/// <summary>
		/// Used only by the update entries' install actions to change the show state of the patch
		/// setup window they find. The async variant posts the request instead of waiting on the
		/// other process's window thread.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

		[DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
		private static extern int SetForegroundWindow(IntPtr point);

		[DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        // https://www.microsoft.com/en-US/download/details.aspx?id=101064
        private static readonly SqlDownload SQL2019_64bit = new SqlDownload
        {
            Name = "Microsoft® SQL Server® 2019 Express Edition",
            ShortName = "Microsoft SQL Server 2019",
            FileName = "SQLEXPR_x64_ENU.exe",
            Uri = "https://download.microsoft.com/download/7/c/1/7c14e92e-bdcb-4f89-b7cf-93543e7112d1/SQLEXPR_x64_ENU.exe",
			FileSize = 261082544,
            ExtractChecksum = "CACE6414A0772226A5A57D53ADAA5101",
            SetupChecksum = "533C0186EEC91A2F5471F20C83307CC5",
            CompanyName = "Microsoft Corporation",
            Version = new Version(15, 0, 2000, 5),
            VersionDescription = "SQL Server 2019 RTM",
            Edition = "Express (64-bit)",
			RequiredSpaceInGB = 10,
			AlreadyInstalled = input =>
				{
					// The input array is built by InstallSQLExpressWithUpdatesAndTools as {
					// instance name, required Version }. The 'as' casts give null on a wrong
					// element type instead of throwing.
					string instanceName = input[0] as string;
					Version minimumVersion = input[1] as Version;

					// This method doesn't work if the result of GetLocalSQLInstance is null,
					// so check here for the SQL Server not being installed.

					if (instanceName == null) return false;

					// An empty name maps to the default instance id and any other name to the
					// named-instance form, e.g. "Dev" becomes "MSSQL$DEV"; upper-casing keeps the
					// id form the same whatever case the caller used.
					string instanceId = String.IsNullOrEmpty(instanceName) ? "MSSQLSERVER" : "MSSQL$" + instanceName.ToUpperInvariant();

					// A null result means no installed files were found for that instance id,
					// which the next line treats as not installed.
					Version existingInstalledVersion = NorveTor.SQL.Server.GetSQLServerVersionFromFileSystem(instanceId);

					if (existingInstalledVersion == null) return false;

					// Version compares component by component, so an instance already patched to
					// 15.0.4430.1 satisfies the 15.0.2000.5 requirement and the base package is
					// skipped.
					return existingInstalledVersion >= minimumVersion;
				},
			InstallAction = input =>
				{
					// The input layout is { this download, instance name, progress control, shared
					// return-code list }, as built by InstallSQLExpressWithUpdatesAndTools.
					SqlDownload download = input[0] as SqlDownload;
					string instanceName = input[1] as string;
					Control outputControl = input[2] as Control;
					List<int> returnCodes = input[3] as List<int>;

					string saPassword; int returnCode;
					// ExtractAndInstallSQLExpress picks "install" or "upgrade" itself, generates
					// the sa password and confirms the new instance. Its result and return code
					// come back here through the out parameters.
					bool returnValue = ExtractAndInstallSQLExpress(download, instanceName, outputControl, out saPassword, out returnCode);

					Log.Information(string.Format("SQL Install Return Code: {0}", returnCode), "", "");

					// The return code goes into the caller's list whatever the outcome, so a
					// cancelled run adds -1 and the caller can inspect every attempt.
					returnCodes.Add(returnCode);

					// Only a successful run overwrites SQLPassword, so a failed attempt leaves any
					// earlier value in place.
					if (returnValue) SQLPassword = saPassword;

					return returnValue;
				}
        };

		// https://www.microsoft.com/en-us/download/details.aspx?id=104781
		private static readonly SqlDownload SQL2022_64bit = new SqlDownload
		{
			Name = "Microsoft® SQL Server® 2022 Express Edition",
			ShortName = "Microsoft SQL Server 2022",
			FileName = "SQLEXPR_x64_ENU.exe",
			Uri = "https://download.microsoft.com/download/3/8/d/38de7036-2433-4207-8eae-06e247e17b25/SQLEXPR_x64_ENU.exe",
			FileSize = 279293816,
			ExtractChecksum = "44497E90745A3636EA10FC1E25A25E34",
			SetupChecksum = "A583144C2F3A2CA2B6014DC92EA1CB42",
			CompanyName = "Microsoft Corporation",
			Version = new Version(16, 0, 1000, 6),
			VersionDescription = "SQL Server 2022 RTM",
			Edition = "Express (64-bit)",
			RequiredSpaceInGB = 10,
			AlreadyInstalled = input =>
				{
					// Same input layout as the SQL Server 2019 entry: { instance name, required
					// Version }.
					string instanceName = input[0] as string;
					Version minimumVersion = input[1] as Version;

					// This method doesn't work if the result of GetLocalSQLInstance is null,
					// so check here for the SQL Server not being installed.

					if (instanceName == null) return false;

					// Same instance-id mapping as the 2019 entry: empty gives the default instance
					// id, anything else the upper-cased named form.
					string instanceId = String.IsNullOrEmpty(instanceName) ? "MSSQLSERVER" : "MSSQL$" + instanceName.ToUpperInvariant();

					// A null version means no files for this instance id were found.
					Version existingInstalledVersion = NorveTor.SQL.Server.GetSQLServerVersionFromFileSystem(instanceId);

					if (existingInstalledVersion == null) return false;

					// True when the installed build is at or above this entry's Version, which
					// skips installation in the caller.
					return existingInstalledVersion >= minimumVersion;
				},
			InstallAction = input =>
				{
					// Same four-element input as the 2019 entry; the shared return-code list is
					// element 3.
					SqlDownload download = input[0] as SqlDownload;
					string instanceName = input[1] as string;
					Control outputControl = input[2] as Control;
					List<int> returnCodes = input[3] as List<int>;

					string saPassword; int returnCode;
					// The extraction, setup run and sa-login confirmation all happen inside
					// ExtractAndInstallSQLExpress.
					bool returnValue = ExtractAndInstallSQLExpress(download, instanceName, outputControl, out saPassword, out returnCode);

					Log.Information(string.Format("SQL Install Return Code: {0}", returnCode), "", "");

					// Recorded whatever the outcome, so the caller sees each attempt's code.
					returnCodes.Add(returnCode);

					// The generated password is kept only when the install reported success.
					if (returnValue) SQLPassword = saPassword;

					return returnValue;
				}
		};

		/// <summary>
		/// The cumulative update entry. When the static constructor uses a description file it
		/// overwrites most of these fields in place. SQL_CU_SSMS[1] and CU[0] both refer to this
		/// same object.
		/// </summary>
		private static readonly SqlDownload SQL2019_Latest_CU = new SqlDownload
		{
			Name = "Microsoft® SQL Server® 2019 Cumulative Update 32",
			ShortName = "Microsoft SQL Server 2019 CU32",
			FileName = "SQLServer2019-KB5054833-x64.exe",
			Uri = "https://download.microsoft.com/download/6/e/7/6e72dddf-dfa4-4889-bc3d-e5d3a0fd11ce/SQLServer2019-KB5054833-x64.exe",
			FileSize = 930763280,
			ExtractChecksum = "",
			SetupChecksum = "AF91C250C8DF301FAAECBF512511505A",
			CompanyName = "Microsoft Corporation",
			Version = new Version(15, 0, 4430, 1),
			VersionDescription = "SQL Server 2019 Cumulative Update 32",
			Edition = "Express (64-bit)",
			RequiredSpaceInGB = 10,
			AlreadyInstalled = input =>
				{
					// Same input layout as the SQL entries: { instance name, required Version };
					// the required Version here is the update's own build number.
					string instanceName = input[0] as string;
					Version minimumVersion = input[1] as Version;

					// This method doesn't work if the result of GetLocalSQLInstance is null,
					// so check here for the SQL Server not being installed.

					if (instanceName == null) return false;
					
					// Same mapping from instance name to instance id as the SQL entries.
					string instanceId = String.IsNullOrEmpty(instanceName) ? "MSSQLSERVER" : "MSSQL$" + instanceName.ToUpperInvariant();

					// A null version means nothing is installed for this instance id, so the
					// update is treated as needed.
					Version existingInstalledVersion = NorveTor.SQL.Server.GetSQLServerVersionFromFileSystem(instanceId);

					if (existingInstalledVersion == null) return false;

					// An instance already at or past this update's build is reported as installed,
					// and the caller skips the patch unless the UpgradeSQL setting is present.
					return existingInstalledVersion >= minimumVersion;
				},
			InstallAction = input =>
				{
					// Only the first three input elements are read, so the caller's return-code
					// list gets no entry from a patch run.
					SqlDownload download = input[0] as SqlDownload;
					string instanceName = input[1] as string;
					Control outputControl = input[2] as Control;

					// The control is shown and messages are pumped once here because the Wait
					// below blocks the UI thread until the patch ends.
					outputControl.Visible = true;
					outputControl.Text = string.Format("Installing {0}…", download.ShortName);
					Application.DoEvents();
					

					// Overwritten with the patch process exit code when the task completes; if the
					// task throws, the Wait below rethrows instead.
					int rc = -1;
					// The patch runs on a pool thread, but Wait blocks the calling thread for the
					// whole patch, so the form does not repaint during it.
					Task.Run(() =>
						{
							// Runs the downloaded package in patch mode against the named instance
							// with quiet, simple UI. RemoveQuotes strips double quotes so the name
							// cannot end the quoted /INSTANCENAME value early.
							ProcessStartInfo processStartInfo = new ProcessStartInfo(download.LocalFileName, string.Format("/ACTION=patch /IACCEPTSQLSERVERLICENSETERMS /INSTANCENAME=\"{0}\" /ENU /SUPPRESSPAIDEDITIONNOTICE /SUPPRESSPRIVACYSTATEMENTNOTICE /QUIETSIMPLE", RemoveQuotes(instanceName)));

							Process installProcess = Process.Start(processStartInfo);
							/*
							 * If we don't get the version right or the version changes and CU install update gets enhabced to make the setup
							 * run in graphic, then the following method with work. If with graphical setup is done, then the patch process
							 * will wait for keypress from user and patch program track will work.
							*/
							bool bFound = false;
							// Keeps scanning until a matching setup window is found or the patch
							// process exits. The loop has no sleep, so it scans as fast as the
							// process list can be read.
							while (!bFound)
							{
								// The patch launches a separate process named setup; this looks at
								// every such process on the machine on each pass.
								foreach (var process in Process.GetProcessesByName("setup"))
								{
									// The setup window title is expected to be the full path of
									// its Setup.exe. The same title is then used as a file path to
									// read version data.
									if (process.MainWindowTitle.EndsWith(@"\Setup.exe", StringComparison.OrdinalIgnoreCase))
									{
										// Reads version resources from the executable named in the
										// window title.
										FileVersionInfo foundProcessFVI = FileVersionInfo.GetVersionInfo(process.MainWindowTitle);

										Version foundVersion = Version.Parse(foundProcessFVI.ProductVersion);

										// The window is acted on only when the setup program's
										// product version equals this entry's Version exactly,
										// e.g. 15.0.4430.1, so setup windows of other builds are
										// left alone.
										if (foundVersion == download.Version)
										{
											// Posts show command 2 to the matched setup window and
											// ends the scan.
											ShowWindowAsync(process.MainWindowHandle, 2);
											bFound = true;
										}
									}
								}
								// Checked after each pass so that a patch which finishes without a
								// matching window still ends the scan.
								if (installProcess.HasExited) break;
							}

							// Waiting here ensures the process has fully exited before ExitCode is
							// read.
							installProcess.WaitForExit();

							// Stored in the captured local so the code after Wait can read it.
							rc = installProcess.ExitCode;
						}).Wait();

					// Success is an exit code of 0 or the one other specific code listed; any
					// other value, including a cancelled patch, is reported as failure to the
					// caller.
					return (rc == 0 || rc == -2042429437);
				}
		};

		/// <summary>
		/// Update entry for the 2022 release with the same shape as the 2019 update entry,
		/// including its process scan and success codes.
		/// </summary>
		private static readonly SqlDownload SQL2022_Latest_CU = new SqlDownload
		{
			Name = "Microsoft® SQL Server® 2022 Cumulative Update 1",
			ShortName = "Microsoft SQL Server 2022 CU1",
			FileName = "SQLServer2022-KB5022375-x64.exe",
			Uri = "https://download.microsoft.com/download/9/6/8/96819b0c-c8fb-4b44-91b5-c97015bbda9f/SQLServer2022-KB5022375-x64.exe",
			FileSize = 363275416,
			ExtractChecksum = "",
			SetupChecksum = "3C8596282F42F20FCFD8B736D5208A8C",
			CompanyName = "Microsoft Corporation",
			Version = new Version(16, 0, 4003, 1),
			VersionDescription = "SQL Server 2022 Cumulative Update 1",
			Edition = "Express (64-bit)",
			RequiredSpaceInGB = 10,
			AlreadyInstalled = input =>
				{
					// Same input layout: { instance name, required Version }.
					string instanceName = input[0] as string;
					Version minimumVersion = input[1] as Version;

					// This method doesn't work if the result of GetLocalSQLInstance is null,
					// so check here for the SQL Server not being installed.

					if (instanceName == null) return false;

					// Same mapping from instance name to instance id as the other SQL entries.
					string instanceId = String.IsNullOrEmpty(instanceName) ? "MSSQLSERVER" : "MSSQL$" + instanceName.ToUpperInvariant();

					// A null version from the file system means nothing is installed for this
					// instance id.
					Version existingInstalledVersion = NorveTor.SQL.Server.GetSQLServerVersionFromFileSystem(instanceId);

					if (existingInstalledVersion == null) return false;

					// True when the installed build is at or above this update's build.
					return existingInstalledVersion >= minimumVersion;
				},
			InstallAction = input =>
				{
					// As with the 2019 update, the return-code list in element 3 is not read here.
					SqlDownload download = input[0] as SqlDownload;
					string instanceName = input[1] as string;
					Control outputControl = input[2] as Control;

					// Shown and painted before the blocking Wait below.
					outputControl.Visible = true;
					outputControl.Text = string.Format("Installing {0}…", download.ShortName);
					Application.DoEvents();


					// Replaced by the patch exit code when the task finishes.
					int rc = -1;
					Task.Run(() =>
						{
							// Same patch-mode arguments as the 2019 update, with quotes stripped
							// from the instance name.
							ProcessStartInfo processStartInfo = new ProcessStartInfo(download.LocalFileName, string.Format("/ACTION=patch /IACCEPTSQLSERVERLICENSETERMS /INSTANCENAME=\"{0}\" /ENU /SUPPRESSPAIDEDITIONNOTICE /SUPPRESSPRIVACYSTATEMENTNOTICE /QUIETSIMPLE", RemoveQuotes(instanceName)));

							// The launched package spawns the setup process that the loop below
							// looks for.
							Process installProcess = Process.Start(processStartInfo);

							/*
							 * If we don't get the version right or the version changes and CU install update gets enhabced to make the setup
							 * run in graphic, then the following method with work. If with graphical setup is done, then the patch process
							 * will wait for keypress from user and patch program track will work.
							*/
							bool bFound = false;
							// Repeats without pause until a setup window of matching version is
							// found or the patch process exits.
							while (!bFound)
							{
								foreach (var process in Process.GetProcessesByName("setup"))
								{
									// The suffix test is case-insensitive, so the lower-case
									// literal matches a title ending in "\Setup.exe" as well.
									if (process.MainWindowTitle.EndsWith(@"\setup.exe", StringComparison.OrdinalIgnoreCase))
									{
										// The window title is used as the executable path for
										// reading version data.
										FileVersionInfo foundProcessFVI = FileVersionInfo.GetVersionInfo(process.MainWindowTitle);

										Version foundVersion = Version.Parse(foundProcessFVI.ProductVersion);

										// Only an exact match with this entry's Version selects
										// the window.
										if (foundVersion == download.Version)
										{
											// Posts show command 2 to the matched window and stops
											// the scan.
											ShowWindowAsync(process.MainWindowHandle, 2);
											bFound = true;
										}
									}
								}
								// Stops the scan if the patch ends before any matching window
								// appears.
								if (installProcess.HasExited) break;
							}

							// Ensures the process has ended before ExitCode is read.
							installProcess.WaitForExit();

							// Captured for the success test after Wait.
							rc = installProcess.ExitCode;
						}).Wait();

					// Same two accepted success codes as the 2019 update entry.
					return (rc == 0 || rc == -2042429437);
				}
		};

		// https://www.microsoft.com/en-US/download/details.aspx?id=100377
		private static readonly SqlDownload SSMS = new SqlDownload()
        {
            Name = "Microsoft® SQL Server® Management Studio 18",
            ShortName = "SQL Server Management Studio",
			Uri = "https://download.microsoft.com/download/8/a/8/8a8073d2-2e00-472b-9a18-88361d105915/SSMS-Setup-ENU.exe",
			FileName = "SSMS-Setup-ENU.exe",
            FileSize = 709679272,
			ExtractChecksum = "",
            SetupChecksum = "40658CD21A76C2BB225815CCAC86FF14",
			CompanyName = "Microsoft Corporation",
            Version = new Version(15, 0, 18424, 0),
			RequiredSpaceInGB = 10,
			AlreadyInstalled = input =>
                {
                    // Read for the same input layout as the SQL entries, but only the version is
                    // used.
                    string instanceName = input[0] as string;
                    Version minimumVersion = input[1] as Version;

					// Expands the 32-bit Program Files variable to the fixed location of the tools
					// executable.
					string ssmsPath = System.Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\Microsoft SQL Server Management Studio 18\Common7\IDE\SSMS.exe");

					// No executable at that path means not installed.
					if (!File.Exists(ssmsPath)) return false;

					// Filled by TryParse below.
					Version existingInstalledVersion;
					
					// A product version string that does not parse counts as not installed, so the
					// install action runs and decides what to do.
					if (!Version.TryParse(FileVersionInfo.GetVersionInfo(ssmsPath).ProductVersion, out existingInstalledVersion)) return false;

					// An installed version at or above this entry's Version skips the tools step.
					return existingInstalledVersion >= minimumVersion;
				},
			InstallAction = input =>
				{
					// Same four-element input as the other entries; the return-code list is not
					// read.
					SqlDownload download = input[0] as SqlDownload;
					string instanceName = input[1] as string;
					Control outputControl = input[2] as Control;

					// Holds which operation was attempted, for the error message after the task
					// ends.
					string ssmsaction = "";

					// Stays -1 when the user declines or nothing is run, and the check below
					// treats -1 as no error.
					int rc = -1;
					// The work runs on a pool thread while the calling thread pumps messages
					// below, so the form stays responsive during a long tools install.
					Task ssmsTask = Task.Run(() =>
						{
							// Same fixed path as the AlreadyInstalled check.
							string ssmsPath = System.Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\Microsoft SQL Server Management Studio 18\Common7\IDE\SSMS.exe");

							// An existing executable leads to upgrade or repair; a missing one
							// leads to a plain install.
							if (File.Exists(ssmsPath))
							{
								// Unlike the AlreadyInstalled check, this parse throws on a
								// malformed version string, which faults the task.
								Version existingInstalledVersion = new Version((FileVersionInfo.GetVersionInfo(ssmsPath).ProductVersion));
								// An upgrade is offered only when the installed tools are older
								// than this entry's Version.
								if (existingInstalledVersion < download.Version)
								{
									// The upgrade runs only if the user answers Yes; a No leaves
									// rc at -1.
									DialogResult dlgResult = MBMessageBox.mbMsgBox(string.Format("Do you want to upgrade the current Microsoft SQL Server Management Studio installation (version {0}) to version {1}?", existingInstalledVersion, download.Version), MBMessageBox.MB_YESNO_Constants.mbNo_Yes);

									if (dlgResult == DialogResult.Yes)
									{
										// The control belongs to the UI thread, so the text change
										// is posted through BeginInvoke rather than set from this
										// pool thread.
										outputControl.BeginInvoke((Action)(() => outputControl.Text = string.Format("Upgrading {0}…", download.ShortName)));
										ssmsaction = "upgrade";
										// Runs the tools installer with passive UI and no restart.
										var installSSMSStartInfo = new ProcessStartInfo(download.LocalFileName, "/install /norestart /passive");
										var installSSMSProcess = Process.Start(installSSMSStartInfo);

										// Blocks this pool thread, not the UI thread, until the
										// installer ends.
										installSSMSProcess.WaitForExit();

										// Read after exit for the check below.
										rc = installSSMSProcess.ExitCode;
									}
								}
								else if (existingInstalledVersion == download.Version)
								{
									// A repair is offered only when the versions match exactly and
									// the SSMSRepair application setting is present; a newer
									// installed version leads to no action.
									if (Sage.Settings.Application.IsSet("SSMSRepair"))
									{
										// Repair runs only on a Yes answer; otherwise rc stays -1.
										DialogResult dlgResult = MBMessageBox.mbMsgBox(string.Format("Do you want to repair the current Microsoft SQL Server Management Studio installation (version {0})?", existingInstalledVersion), MBMessageBox.MB_YESNO_Constants.mbNo_Yes);

										if (dlgResult == DialogResult.Yes)
										{
											// Posted through BeginInvoke for the same thread
											// reason as the upgrade branch.
											outputControl.BeginInvoke((Action)(() => outputControl.Text = string.Format("Repairing {0}…", download.ShortName)));
											ssmsaction = "repair";
											// Same installer run with its repair switch.
											var repairSSMSStartInfo = new ProcessStartInfo(download.LocalFileName, "/repair /norestart /passive");
											var repairSSMSProcess = Process.Start(repairSSMSStartInfo);

											// Blocks only this pool thread until the repair ends.
											repairSSMSProcess.WaitForExit();

											// Read for the check below.
											rc = repairSSMSProcess.ExitCode;
										}
									}
								}
							}
							else
							{
								// No tools found: install without asking, posting the status text
								// to the UI thread.
								outputControl.BeginInvoke((Action)(() => outputControl.Text = string.Format("Installing {0}…", download.ShortName)));
								// Recorded for the error message.
								ssmsaction = "install";
								// Same install arguments as the upgrade branch.
								var installSSMSStartInfo = new ProcessStartInfo(download.LocalFileName, "/install /norestart /passive");
								var installSSMSProcess = Process.Start(installSSMSStartInfo);

								// Waits on this pool thread until the installer ends.
								installSSMSProcess.WaitForExit();

								// Read for the check below.
								rc = installSSMSProcess.ExitCode;
							}
						}
					);
					while (!ssmsTask.Wait(100)) Application.DoEvents();
					// The polling loop above already saw the task complete, so this Wait returns
					// at once.
					ssmsTask.Wait();
					// Exit code 0, the two other listed codes, and -1 (nothing run) are accepted
					// silently; any other code shows a message naming the operation and the code.
					if ((rc != 0) && (rc != 1626) && (rc != 1856439871) && (rc != -1))
					{
						// ssmsaction fills in install, upgrade or repair in this message.
						MBMessageBox.mbMsgBox(string.Format("Unable to {0} SQL Server Management Studio.\r\n\r\nExit Code: {1}", ssmsaction, rc));
					}

					// Returns true whatever happened, so the tools step never clears the overall
					// result in InstallSQLExpressWithUpdatesAndTools.
					return true;
				}
		};

		#endregion

		/// <summary>
		/// Used by ExtractAndInstallSQLExpress when the caller passes a null instance name.
		/// </summary>
		internal static readonly string DefaultInstanceName = "SAGE100CON";

		/// <summary>
		/// Set by the static constructor to the Name of FinalDestination, i.e. the update's name
		/// when an update is available, otherwise the base package's name.
		/// </summary>
		internal static string Description { get; private set; } = null;

		/// <summary>
		/// Bullet list of every entry in SQL_CU_SSMS, built by BuildInstallLists; each item is
		/// preceded by a line break and indentation.
		/// </summary>
		internal static string Everything_InstallList { get; private set; } = null;

		/// <summary>
		/// Bullet list of the entries in SQL_SSMS, built the same way.
		/// </summary>
		internal static string SQL_SSMS_InstallList { get; private set; } = null;

		/// <summary>
		/// Bullet list of the update entry, or null when CU is empty, because the loop that appends
		/// to it never runs.
		/// </summary>
		internal static string CU_InstallList { get; private set; } = null;

		/// <summary>
		/// The last SQL step the chosen list leads to: the update entry when it is reachable,
		/// otherwise the base SQL package entry.
		/// </summary>
		internal static SqlDownload FinalDestination { get; private set; } = null;

		/// <summary>
		/// Written by the SQL entries' install actions after a successful install; it holds the sa
		/// password generated for that run.
		/// </summary>
		internal static string SQLPassword { get; set; } = null;

		#region Static Constructor
		/// <summary>
		/// Runs on first use of the class and makes HEAD requests with 10-second timeouts, plus a
		/// possible GET. The first access can therefore block the calling thread for tens of
		/// seconds when the network is slow or unreachable.
		/// </summary>
		static SqlInstallation()
		{
            // Each array starts null and is assigned in exactly one branch below.
            SQL_CU_SSMS = null;

            SQL_SSMS = null;

            CU = null;

			#region SQL version

			// HEAD request against the built-in update URI.
			bool isAvailable = IsDownloadAvailable(SQL2019_Latest_CU.Uri);
			// Holds true when the application setting LatestCU.txt is empty or missing.
			var existsInRENBERENProgramDataPath = String.IsNullOrEmpty(Sage.Settings.Application.GetSetting("LatestCU.txt"));

			// With the built-in update reachable and no description text in settings, the built-in
			// entries are used unchanged.
			if (isAvailable && existsInRENBERENProgramDataPath)
			{
				// Index 1 is the update entry, which becomes both Description's source and
				// FinalDestination.
				SQL_CU_SSMS = new SqlDownload[] { SQL2019_64bit, SQL2019_Latest_CU, SSMS }; Description = SQL_CU_SSMS[1].Name; FinalDestination = SQL_CU_SSMS[1];
				SQL_SSMS = new SqlDownload[] { SQL2019_64bit, SSMS };
				// The update entry alone, for callers that only patch.
				CU = new SqlDownload[] { SQL2019_Latest_CU };
			}
			else
			{
				// Either the SQLCUURL setting or the built-in description URL.
				string url = GetURLForCUDescription();
				// This branch is reached when the built-in update URI cannot be reached or the
				// LatestCU.txt setting holds text. Even in the second case the description URL
				// must answer a HEAD request before that text is used.
				if (IsDownloadAvailable(url))
				{
					// DownloadFile returns the LatestCU.txt setting when it is non-empty;
					// otherwise it returns the body fetched from the URL, or an empty string on
					// failure.
					string updateLegatorDescription = DownloadFile(url);
					// Splits on any of the three line-ending styles and keeps empty entries, so
					// each field stays at a fixed line position even when a line is blank.
					string[] arrUpdateDescription = updateLegatorDescription.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
					// The same arrays as the first branch. They are built first so the update
					// entry they share can be rewritten in place.
					SQL_CU_SSMS = new SqlDownload[] { SQL2019_64bit, SQL2019_Latest_CU, SSMS };
					SQL_SSMS = new SqlDownload[] { SQL2019_64bit, SSMS };
					CU = new SqlDownload[] { SQL2019_Latest_CU };
					SQL_CU_SSMS[1].Name = arrUpdateDescription[0];
					SQL_CU_SSMS[1].ShortName = arrUpdateDescription[1];
					SQL_CU_SSMS[1].FileName = arrUpdateDescription[2];
					SQL_CU_SSMS[1].Uri = arrUpdateDescription[3];
					SQL_CU_SSMS[1].FileSize = Convert.ToInt64((arrUpdateDescription[4]));
					SQL_CU_SSMS[1].ExtractChecksum = arrUpdateDescription[5];
					SQL_CU_SSMS[1].SetupChecksum = arrUpdateDescription[6];
					// The company name comes from code, not from the description text.
					SQL_CU_SSMS[1].CompanyName = "Microsoft Corporation";
					SQL_CU_SSMS[1].Version = System.Version.Parse(arrUpdateDescription[8]);
					SQL_CU_SSMS[1].VersionDescription = arrUpdateDescription[9];
					SQL_CU_SSMS[1].Edition = arrUpdateDescription[10];

					// The ForceMSC setting, when present, replaces the company name with its
					// value.
					if (Sage.Settings.Application.IsSet("ForceMSC"))
						SQL_CU_SSMS[1].CompanyName = Sage.Settings.Application.GetSetting("ForceMSC");

					// CU[0] already refers to this object; the assignment keeps the two arrays
					// pointing at the same entry.
					CU[0] = SQL_CU_SSMS[1];
					Description = SQL_CU_SSMS[1].Name;
					FinalDestination = SQL_CU_SSMS[1];

					// A described update whose own URI does not answer a HEAD request is dropped,
					// and the lists fall back to the base package plus tools.
					if (!IsDownloadAvailable(SQL_CU_SSMS[1].Uri))
					{
						// In the fallback, SQL_CU_SSMS and SQL_SSMS hold the same two entries, and
						// FinalDestination becomes the base package.
						SQL_CU_SSMS = new SqlDownload[] { SQL2019_64bit, SSMS };
						SQL_SSMS = new SqlDownload[] { SQL2019_64bit, SSMS };
						CU = new SqlDownload[] { };
						Description = SQL_CU_SSMS[0].Name;
						FinalDestination = SQL_CU_SSMS[0];
					}
				}
				else
				{
					// Fallback when the description URL itself cannot be reached: no update entry
					// is used.
					SQL_CU_SSMS = new SqlDownload[] { SQL2019_64bit, SSMS };
					SQL_SSMS = new SqlDownload[] { SQL2019_64bit, SSMS };
					CU = new SqlDownload[] { };
					Description = SQL_CU_SSMS[0].Name;
					FinalDestination = SQL_CU_SSMS[0];
				}
			}
			#endregion

			// Runs last, because it needs the final arrays to set each entry's LocalFileName and
			// build the bullet lists.
			BuildInstallLists();
		}
        #endregion

        /// <summary>
        /// The SQLCUURL application setting, when set, replaces the built-in location of the update
        /// description.
        /// </summary>
        private static string GetURLForCUDescription()
		{
			string settingName = "SQLCUURL";

			if (Sage.Settings.Application.IsSet(settingName)) return Sage.Settings.Application.GetSetting(settingName);
			
			return "https://updates.example/product/20740/LatestCU.txt";
		}

		#region Download methods

		/// <summary>
		/// Does a web request on the passed URI, and returns a Bool value indicating 
		/// if the call was successful. A Return Value of True indicates the URI is valid and can be accessed,
		/// while a False value indicates that the URI is either not valid, not available, or can't be accessed.
		/// </summary>
		/// <param name="uri"></param>
		/// <returns></returns>
		private static bool IsDownloadAvailable(string uri)
		{
			// A HEAD request fetches only the status and headers, so a large installer is not
			// downloaded just to test its URI.
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
			// Ten seconds per check.
			req.Timeout = 10000;
			req.Method = "HEAD";

			try
			{
				using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
				{
					// Only a 200 status counts as available; any other status the request returns
					// without throwing gives false.
					return (resp.StatusCode == HttpStatusCode.OK);
				}
			}
			catch (WebException ex)
			{
				// Timeouts, DNS failures and error statuses raise WebException, which is logged
				// and reported as unavailable.
				Log.Exception(ex, "", "");
				return false;
			}
		}

		/// <summary>
		/// Checks the app setting "LatestCU.txt" first
		/// If not available then download the file from the URI, and then gets the content of the file. 
		/// A Return Value of an empty string indicates a failure in the file download process
		/// A Return Value of Any other (Not empty) values indicates a success in the file download process
		/// </summary>
		/// <param name="uri"></param>
		/// <returns></returns>
		private static string DownloadFile(string uri)
		{
			// A non-empty LatestCU.txt setting is returned as the content, and no request is made.
			string detailsString = Sage.Settings.Application.GetSetting("LatestCU.txt");

			if (!String.IsNullOrEmpty(detailsString)) return detailsString;

			// Stays empty on any failure, which is how callers tell failure apart.
			string fileContents = "";

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
			req.Timeout = 10000;
			// Unlike IsDownloadAvailable, this is a GET, so the body is read.
			req.Method = "GET";

			try
			{
				using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
				{
					if (resp.StatusCode == HttpStatusCode.OK)
					{
						using (StreamReader respStream = new StreamReader(resp.GetResponseStream()))
						{
							// Reads the whole response body as text.
							fileContents = respStream.ReadToEnd();
						}
					}
					else
					{
						// A non-200 status that does not throw is logged, and the empty string is
						// returned.
						Log.Error($"{uri} returns {resp.StatusCode}", "", "");
					}
				}
			}
			catch (WebException ex)
			{
				// Network errors are logged, and the empty string is returned.
				Log.Exception(ex, "", "");
			}

			return fileContents;
		}
		#endregion

		#region Download and Setup methods

		/// <summary>
		/// Sums RequiredSpaceInGB over the full list; with three entries of 10 each the result is
		/// 30, and with the two-entry fallback it is 20.
		/// </summary>
		internal static int GetRequiredSpaceInGB()
		{
			int requiredSpaceInGB = 0;

			foreach (SqlDownload download in SQL_CU_SSMS)
			{
				requiredSpaceInGB += download.RequiredSpaceInGB;
			}

			return requiredSpaceInGB;
		}

		/// <summary>
		/// Installs each entry in the given order. Both the download and the install action are
		/// skipped for entries already at the required version, unless UpgradeSQL is set. The
		/// cancel flag is read by DownloadFile while it polls, so it can be set by a Cancel button
		/// handler that runs during DoEvents.
		/// </summary>
		internal static bool InstallSQLExpressWithUpdatesAndTools(SqlDownload[] downloads, string instanceName, Label progress, List<int> returnCodes, ref bool cancel)
		{
			// The SimulateSuccessfulSQLInstall setting returns success without touching the
			// machine.
			if (Sage.Settings.Application.IsSet("SimulateSuccessfulSQLInstall")) return true;

			// The SimulateUnsuccessfulSQLInstall setting returns failure without touching the
			// machine; the success setting above takes precedence when both are present.
			if (Sage.Settings.Application.IsSet("SimulateUnsuccessfulSQLInstall")) return false;

			// Starts true; an entry that is skipped, or whose download fails, leaves it unchanged.
			var result = true;

			// Array order matters: the base package is installed before the update that patches
			// it, and tools come last.
			foreach (var download in downloads)
			{
				// Each entry gets its own Version as the minimum, so a base package is skipped
				// when the instance already reports that build or later.
				var alreadyInstalled = download.AlreadyInstalled.Invoke(new object[] { instanceName, download.Version });

                // The UpgradeSQL setting forces every entry to run even when already installed.
                if (!alreadyInstalled || Sage.Settings.Application.IsSet("UpgradeSQL"))
                {
                    // Downloads if needed, then checks size, file access and signature. A false
                    // result skips the install action and leaves the result as it is.
                    if (DownloadFile(download, progress, ref cancel))
                    {
                        // sql or cu patch calls the Install Action.

						progress.Text = "Installing " + download.ShortName + "…";

                        // The array passed here is the layout every InstallAction reads; a single
                        // failed action makes the whole result false, and later entries still run.
                        result &= download.InstallAction.Invoke(new object[] { download, instanceName, progress, returnCodes });
                    }
                }
			}

			// True only if every install action that ran returned true.
			return result;
		}

		/// <summary>
		/// Runs setup from an already extracted Setup.exe with a new sa password. The action string
		/// is passed through to InstallSql, which builds arguments only for "install" or "upgrade".
		/// </summary>
		internal static bool InstallSqlFromSetupFile(string fullPathOfSetupFile, string instanceName, out string saPassword, out int returnCode, string action)
		{
			// Stays false unless setup succeeds and the sa login is confirmed.
			bool returnValue = false;
			returnCode = 0;

			// A fresh password on each call; it is returned through the out parameter even when
			// the install fails.
			saPassword = CreatePassword();

			try
			{
				// Blocks until the setup process ends.
				returnCode = InstallSql(fullPathOfSetupFile, instanceName, saPassword, action);

				// Exit code 0 or 3010 is treated as success.
				returnValue = ((returnCode == 0) || (returnCode == 3010));

				if (returnValue)
				{
					// A successful exit is not enough: the method also requires that an sa login
					// with the new password connects.
					returnValue = ConfirmNewSqlInstance(instanceName, saPassword);
				}
			}
			catch (Exception ex)
			{

				Log.Exception(ex, "", "");

				// A failure with this exact message is recorded as -1, the same code the other
				// methods use for a user cancel.
				if (ex.Message == "The operation was canceled by the user")
				{
					returnCode = -1;
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Runs the installer media to uninstall the database engine feature of one instance, and
		/// returns true only when it exits with 0.
		/// </summary>
		internal static bool UninstallSqlInstance(string sqlInstallerMediaFileName, string instanceName, out int returnCode)
		{
			// Stays 0 unless the process reports otherwise or an exception occurs.
			returnCode = 0;

			try
			{
				var processStartInfo = new ProcessStartInfo();
				processStartInfo.FileName = sqlInstallerMediaFileName;
				// Quiet-simple uninstall of the engine feature; quotes are stripped so the
				// instance name stays inside its quoted value.
				processStartInfo.Arguments = @"/ACTION=Uninstall /FEATURES=SQL /QS /INSTANCENAME=""" + RemoveQuotes(instanceName) + @"""";	// 1602 is cancel by user
				// Starts the setup window minimized.
				processStartInfo.WindowStyle = ProcessWindowStyle.Minimized;

				using (Process process = Process.Start(processStartInfo))
				{
					// Waits in 250 ms steps until the process exits.
					do
					{
					} while (!process.WaitForExit(250)); 
					// This next line is waiting for the underlying setup process to exit to read the exit code.
					process.WaitForExit();

					returnCode = process.ExitCode;
				}

				// The user-cancel code is mapped to -1, the value the other methods here use for
				// cancellation.
				if (returnCode == 1602)	//  1602 is cancel by user
				{
					returnCode = -1;
				}
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");

				if (ex.Message == "The operation was canceled by the user")
				{
					returnCode = -1;
				}
			}

			// Any non-zero code, including the -1 for cancel, gives false.
			return returnCode == 0;
		}
        #endregion

        #region Message Texts

        /// <summary>
        /// Builds the message shown after a successful install. It names the instance as
        /// machine\instance, shows the generated sa password, and names the current Windows user as
        /// able to sign in with Windows Authentication.
        /// </summary>
        internal static string InstallationSuccessfulMessageText(string instanceName, string password)
		{
			return String.Format(
@"The new SQL Server instance '" + System.Environment.MachineName + @"\" + instanceName + @"' has been installed.

The password for the 'sa' server login has been set to '" + password + @"'.

Remember this password or change the 'sa' password in Microsoft SQL Server Management Studio.

You should not typically use the 'sa' password to connect to SQL Server. It should only be used for emergencies.

The user that installed SQL Server (" + PathHelper.WindowsUserName + @") is automatically a member of the 'sysadmin' server role.

" + PathHelper.WindowsUserName + @" can connect to this newly installed SQL Server instance using Windows Authentication.
");
		}

		/// <summary>
		/// Builds the failure message from the exit code, the exit message found in the installer's
		/// Summary.txt, and the log folder path; both lookups use the installer file's product
		/// major version.
		/// </summary>
		internal static string InstallationFailureMessageText(string sqlInstallerMediaFileName, string instanceName, int returnCode)
		{
			// The log helpers touch the file system, so they are traced under this scope.
			using (new ScopeLogger("Trace"))
			{
				return 
String.Format(
@"

ExitCode: {0}

Error: {1}

For further details, review the SQL Server installer log files located at {2}.
", returnCode, GetSQLInstallErrorLogSummary(sqlInstallerMediaFileName), GetPathToSqlInstallerLogFiles(sqlInstallerMediaFileName));
			}
		}

		#endregion

		#region Installation methods

		/// <summary>
		/// Validates the self-extracting package at the server downloads path, extracts it to a
		/// sibling folder, and runs Setup.exe in install or upgrade mode. On a zero exit it checks
		/// that sa can log in. The outputs are the generated password and the setup return code (-1
		/// for cancel).
		/// </summary>
		private static bool ExtractAndInstallSQLExpress(SqlDownload download, string instanceName, Control outputControl, out string password, out int returnCode)
        {
            // Traces the whole operation under one scope.
            using (new ScopeLogger("Trace"))
            {
                // A null name selects DefaultInstanceName.
                if (instanceName == null) instanceName = DefaultInstanceName;

				// Built in the machine\instance form that the server enumeration below is compared
				// against.
				string existingInstance = System.Environment.MachineName + @"\" + instanceName;

				string action = "install";

				// An instance with this name already on the machine switches the setup action to
				// upgrade.
				if (Server.EnumerateLocalSQLServers().Contains(existingInstance))
				{
					action = "upgrade";
				}

				// defaults if download is cancelled or fails
				password = "";
                // Combined with result false, this is what the caller sees if the method leaves
                // early.
                returnCode = -1;
                bool result = false;

                // Generated even for an upgrade, where InstallSql does not pass it to setup.
                password = CreatePassword();

                // Reset to 0 so that a path which never runs setup does not report the -1 cancel
                // code.
                returnCode = 0;

                try
                {
					// The same path DownloadFile and BuildInstallLists set as the entry's
					// LocalFileName.
					string extractExe = Path.Combine(PathHelper.DownloadsDirectoryOnServer, download.FileName);

					// Status text is set and painted before the potentially slow check below.
					outputControl.Text = "Validating " + download.ShortName + " setup file...";
					outputControl.Visible = true;
					Application.DoEvents();

					// The check runs on a pool thread, but .Result blocks the calling thread until
					// it returns.
					bool isValidFile = Task.Run(() => SqlDownload.IsValidExtractFile(download, extractExe)).Result;

					// A file that fails validation leaves result false and returnCode 0.
					if (isValidFile)
					{
						// The folder sits beside the package and is named after it, e.g.
						// ...\SQLEXPR_x64_ENU.exe extracts to ...\SQLEXPR_x64_ENU.
						string setupDirectory = Path.Combine(Path.GetDirectoryName(extractExe), Path.GetFileNameWithoutExtension(extractExe));

						// An existing folder is deleted and recreated so files from an earlier
						// extraction do not mix with this one.
						if (Directory.Exists(setupDirectory))
						{
							PathHelper.DeleteRecursiveFolder(setupDirectory);
							Directory.CreateDirectory(setupDirectory);
						}

						ProcessStartInfo processStartInfo = new ProcessStartInfo();
						// Tells the package to extract quietly into the given folder.
						processStartInfo.Arguments = "/X:\"" + setupDirectory + "\" /Q";
						processStartInfo.FileName = extractExe;

						outputControl.Text = "Extracting " + download.ShortName + " setup files...";
						Application.DoEvents();

						// Process.Start may return null, which the check below allows for.
						using (Process extractProcess = Process.Start(processStartInfo))
						{
							if (extractProcess != null)
							{
								// Extraction must finish before the inner Setup.exe is used.
								extractProcess.WaitForExit();

								// Exit code 1602 from the extractor is treated as a user cancel,
								// and the method returns -1 at once.
								if (extractProcess.ExitCode == 1602)
								{
									returnCode = -1;
									return false;	// operation cancelled
								}
							}
							
						}

						outputControl.Text = "Installing " + download.ShortName + "...";
						Application.DoEvents();

						// The extracted setup program the install runs.
						string finalSetupFilePath = Path.Combine(setupDirectory, "Setup.exe");

						// The extracted Setup.exe is also checked before being run. If the check
						// fails, setup is not run and returnCode stays 0.
						if (SqlDownload.IsValidSetupFile(download, finalSetupFilePath))
						{
							// Blocks until setup exits, with the setup window minimized.
							returnCode = InstallSql(finalSetupFilePath, instanceName, password, action);
						}

						// Exit code 0, 3010 or the one other listed code counts as success at this
						// point.
						result = (returnCode == 0) || (returnCode == -2068643838) || returnCode == 3010;

						// Only a clean 0 also requires the sa login check; the other accepted
						// codes keep result true without it.
						if (returnCode == 0)
						{
							// Connects as sa with the generated password and replaces result with
							// whether that worked.
							result = ConfirmNewSqlInstance(instanceName, password);
						}
					}
                }
                catch (Exception ex)
                {
                    Log.Exception(ex, "", "");

                    // An exception with this exact message is reported with the -1 cancel code.
                    if (ex.Message == "The operation was canceled by the user")
                    {
                        returnCode = -1;
                    }
                }

                // False unless the success conditions above were met.
                return result;
            }
        }

		/// <summary>
		/// Builds the setup command line for the given action, runs it minimized, and returns its
		/// exit code. An action other than "install" or "upgrade" leaves Arguments empty and runs
		/// setup with no arguments.
		/// </summary>
		private static int InstallSql(string fullPathOfSetupFile, string instanceName, string saPassword, string action)
		{
			using (new ScopeLogger("Trace"))
			{
				int returnCode = 0;

				string domainUserName = string.Format(@"{0}\{1}", System.Environment.UserDomainName, System.Environment.UserName);

				var processStartInfo = new ProcessStartInfo();
				processStartInfo.FileName = fullPathOfSetupFile;
				string kSQLSVCACCOUNT = string.Empty;
				// Empty unless this machine is a domain controller, in which case the
				// service-account argument is appended to the install command.
				if (Sage.Environment.Machine.IsDomainController()) kSQLSVCACCOUNT = @" /SQLSVCACCOUNT=""NT Authority\System""";

				// Adding the argument /SQLSVCACCOUNT="NT Authority\System" when the server/database machine is also a Windows domain controller running the Active Directory Domain Services role.
				// The SQL Server install fails when the service account is not specified, because the default is the "blank" user. 
				// "Creating the user has failed...A member name must specify a valid windows domain name for an account (C0502FA)"
				//
				// Per Microsoft (https://msdn.microsoft.com/en-us/library/ms144259.aspx):
				//     If you want to specify the NT AUTHORITY\System account, it must be entered in the form of Domain\Username,
				//     so specify "NT AUTHORITY\SYSTEM".  If no specific account name is provided while performing this installation,
				//     the installation process attempts to install the service account as "NT "".  Because this is not a valid
				//     Windows user name (with less than one character) the underlying create account process will fail.

				if (action == "install")
				{
					// A fresh install uses mixed-mode security with the generated sa password, TCP
					// enabled, a fixed collation, the SQL and Tools features, and update-source
					// settings. Quotes are stripped from the instance name.
					processStartInfo.Arguments = @"/ACTION=Install /IACCEPTSQLSERVERLICENSETERMS /UPDATEENABLED=True /UPDATESOURCE=MU" +
										 @" /SQLCOLLATION=SQL_Latin1_General_CP1_CI_AS" +
										 @" /FEATURES=SQL,Tools /QS" +
										 @" /INSTANCENAME=""" + RemoveQuotes(instanceName) + @"""" +
										 @" /SECURITYMODE=SQL /TCPENABLED=1" +
										 @" /SQLSYSADMINACCOUNTS=""" + domainUserName + @"""" +
										 kSQLSVCACCOUNT +
										 @" /SAPWD=""" + saPassword + @"""";
				}
				else if (action == "upgrade")
				{
					// An upgrade passes only the action, license acceptance, update source and
					// instance; no password or accounts are set.
					processStartInfo.Arguments = @"/ACTION=upgrade /IACCEPTSQLSERVERLICENSETERMS /UPDATEENABLED=True /UPDATESOURCE=MU /QS" +
											 @" /INSTANCENAME=""" + RemoveQuotes(instanceName) + @"""";
				}

				// The setup window starts minimized.
				processStartInfo.WindowStyle = ProcessWindowStyle.Minimized;

				// The using block disposes the Process handle after the exit code is read.
				using (Process process = Process.Start(processStartInfo))
				{
					// Waits in 250 ms steps until setup exits.
					do
					{
					} while (!process.WaitForExit(250)); 
					// This next line is waiting for the underlying setup process to exit to read the exit code.
					process.WaitForExit();

					// Read only after both waits.
					returnCode = process.ExitCode;
				}

				// The exit code is logged for every run.
				Log.Diagnostic(string.Format("ZalriRix.DatabaseAdministration.Common.SqlInstallation.InstallSql returns {0}", returnCode), "", "");

				return returnCode;
			}
		}

        /// <summary>
        /// Reports whether the instance machine\instanceName accepts an sa login with the given
        /// password, within the 10-unit limit passed to ConnectionPossible.
        /// </summary>
        private static bool ConfirmNewSqlInstance(string instanceName, string saPassword)
        {
            using (new ScopeLogger("Trace"))
            {
                var returnValue = false;

                // Built in the same machine\instance form used elsewhere; the default instance is
                // not handled separately.
                string newServerName = System.Environment.MachineName + "\\" + instanceName;

                // The Server object is disposed after the check.
                using (var confirmationServer = new Server(newServerName, "sa", saPassword, Server.Language.English))
                {
                    try
                    {
                        // Exceptions during the check are logged, and the method then returns
                        // false.
                        returnValue = confirmationServer.ConnectionPossible(10);
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex, "", "");
                    }
                }
                
                return returnValue;
            }
        }
		#endregion

		#region Private methods
		/// <summary>
		/// Builds a memorable sa password of the form "$", a three-digit number, then three
		/// capitalized words from the list. For example, a number of 7 with words Aardvark, Banjo
		/// and Zinc gives "$007AardvarkBanjoZinc".
		/// </summary>
		public static string CreatePassword()
		{
			//For our random password we will use some words to help it be memorable
			System.Collections.Generic.List<string> possiblePasswords = new System.Collections.Generic.List<string>();
			// The word list is rebuilt on each call. Choices index into it by position, so its
			// order and length set which words can appear.
			possiblePasswords.Add("Aardvark");
			possiblePasswords.Add("Accordion");
			possiblePasswords.Add("Account");
			possiblePasswords.Add("Acoustic");
			possiblePasswords.Add("Acrylic");
			possiblePasswords.Add("Action");
			possiblePasswords.Add("Active");
			possiblePasswords.Add("Activity");
			possiblePasswords.Add("Actor");
			possiblePasswords.Add("Actress");
			possiblePasswords.Add("Adapter");
			possiblePasswords.Add("Addition");
			possiblePasswords.Add("Address");
			possiblePasswords.Add("Advantage");
			possiblePasswords.Add("Advice");
			possiblePasswords.Add("Aftermath");
			possiblePasswords.Add("Afternoon");
			possiblePasswords.Add("Agenda");
			possiblePasswords.Add("Agreement");
			possiblePasswords.Add("Airmail");
			possiblePasswords.Add("Airplane");
			possiblePasswords.Add("Airport");
			possiblePasswords.Add("Airship");
			possiblePasswords.Add("Albatross");
			possiblePasswords.Add("Algebra");
			possiblePasswords.Add("Alibi");
			possiblePasswords.Add("Alley");
			possiblePasswords.Add("Alligator");
			possiblePasswords.Add("Alloy");
			possiblePasswords.Add("Almanac");
			possiblePasswords.Add("Alphabet");
			possiblePasswords.Add("Alto");
			possiblePasswords.Add("Aluminium");
			possiblePasswords.Add("Aluminum");
			possiblePasswords.Add("Ambulance");
			possiblePasswords.Add("Amount");
			possiblePasswords.Add("Amusement");
			possiblePasswords.Add("Angle");
			possiblePasswords.Add("Angora");
			possiblePasswords.Add("Animal");
			possiblePasswords.Add("Ankle");
			possiblePasswords.Add("Answer");
			possiblePasswords.Add("Anteater");
			possiblePasswords.Add("Antelope");
			possiblePasswords.Add("Apartment");
			possiblePasswords.Add("Apparel");
			possiblePasswords.Add("Appeal");
			possiblePasswords.Add("Appendix");
			possiblePasswords.Add("Apple");
			possiblePasswords.Add("Appliance");
			possiblePasswords.Add("Approval");
			possiblePasswords.Add("April");
			possiblePasswords.Add("Aquarius");
			possiblePasswords.Add("Arch");
			possiblePasswords.Add("Archer");
			possiblePasswords.Add("Area");
			possiblePasswords.Add("Argument");
			possiblePasswords.Add("Aries");
			possiblePasswords.Add("Armadillo");
			possiblePasswords.Add("Armchair");
			possiblePasswords.Add("Arrow");
			possiblePasswords.Add("Ashtray");
			possiblePasswords.Add("Asparagus");
			possiblePasswords.Add("Asphalt");
			possiblePasswords.Add("Asterisk");
			possiblePasswords.Add("Astronomy");
			possiblePasswords.Add("Athlete");
			possiblePasswords.Add("Atom");
			possiblePasswords.Add("Attempt");
			possiblePasswords.Add("Attention");
			possiblePasswords.Add("Attic");
			possiblePasswords.Add("August");
			possiblePasswords.Add("Aunt");
			possiblePasswords.Add("Author");
			possiblePasswords.Add("Authority");
			possiblePasswords.Add("Avenue");
			possiblePasswords.Add("Baboon");
			possiblePasswords.Add("Back");
			possiblePasswords.Add("Backbone");
			possiblePasswords.Add("Badge");
			possiblePasswords.Add("Badger");
			possiblePasswords.Add("Bagel");
			possiblePasswords.Add("Bagpipe");
			possiblePasswords.Add("Bail");
			possiblePasswords.Add("Bait");
			possiblePasswords.Add("Baker");
			possiblePasswords.Add("Bakery");
			possiblePasswords.Add("Balance");
			possiblePasswords.Add("Balloon");
			possiblePasswords.Add("Bamboo");
			possiblePasswords.Add("Banana");
			possiblePasswords.Add("Band");
			possiblePasswords.Add("Bandana");
			possiblePasswords.Add("Bangle");
			possiblePasswords.Add("Banjo");
			possiblePasswords.Add("Bank");
			possiblePasswords.Add("Bankbook");
			possiblePasswords.Add("Banker");
			possiblePasswords.Add("Barbara");
			possiblePasswords.Add("Barber");
			possiblePasswords.Add("Barge");
			possiblePasswords.Add("Baritone");
			possiblePasswords.Add("Barometer");
			possiblePasswords.Add("Base");
			possiblePasswords.Add("Baseball");
			possiblePasswords.Add("Basement");
			possiblePasswords.Add("Basin");
			possiblePasswords.Add("Basket");
			possiblePasswords.Add("Bass");
			possiblePasswords.Add("Bassoon");
			possiblePasswords.Add("Bath");
			possiblePasswords.Add("Bathtub");
			possiblePasswords.Add("Beach");
			possiblePasswords.Add("Bead");
			possiblePasswords.Add("Beam");
			possiblePasswords.Add("Bean");
			possiblePasswords.Add("Bear");
			possiblePasswords.Add("Beard");
			possiblePasswords.Add("Beast");
			possiblePasswords.Add("Beauty");
			possiblePasswords.Add("Bedroom");
			possiblePasswords.Add("Beech");
			possiblePasswords.Add("Beef");
			possiblePasswords.Add("Beer");
			possiblePasswords.Add("Beet");
			possiblePasswords.Add("Beetle");
			possiblePasswords.Add("Beggar");
			possiblePasswords.Add("Beginner");
			possiblePasswords.Add("Begonia");
			possiblePasswords.Add("Behavior");
			possiblePasswords.Add("Belief");
			possiblePasswords.Add("Believe");
			possiblePasswords.Add("Bell");
			possiblePasswords.Add("Belt");
			possiblePasswords.Add("Bench");
			possiblePasswords.Add("Beret");
			possiblePasswords.Add("Berry");
			possiblePasswords.Add("Betty");
			possiblePasswords.Add("Bicycle");
			possiblePasswords.Add("Bike");
			possiblePasswords.Add("Bill");
			possiblePasswords.Add("Billboard");
			possiblePasswords.Add("Biology");
			possiblePasswords.Add("Biplane");
			possiblePasswords.Add("Birch");
			possiblePasswords.Add("Bird");
			possiblePasswords.Add("Birth");
			possiblePasswords.Add("Birthday");
			possiblePasswords.Add("Black");
			possiblePasswords.Add("Blanket");
			possiblePasswords.Add("Blinker");
			possiblePasswords.Add("Blizzard");
			possiblePasswords.Add("Block");
			possiblePasswords.Add("Blouse");
			possiblePasswords.Add("Blue");
			possiblePasswords.Add("Board");
			possiblePasswords.Add("Boat");
			possiblePasswords.Add("Bobcat");
			possiblePasswords.Add("Bolt");
			possiblePasswords.Add("Bongo");
			possiblePasswords.Add("Bonsai");
			possiblePasswords.Add("Book");
			possiblePasswords.Add("Bookcase");
			possiblePasswords.Add("Booklet");
			possiblePasswords.Add("Boot");
			possiblePasswords.Add("Border");
			possiblePasswords.Add("Botany");
			possiblePasswords.Add("Bottle");
			possiblePasswords.Add("Boundary");
			possiblePasswords.Add("Bowl");
			possiblePasswords.Add("Bowling");
			possiblePasswords.Add("Brace");
			possiblePasswords.Add("Bracket");
			possiblePasswords.Add("Brake");
			possiblePasswords.Add("Branch");
			possiblePasswords.Add("Brand");
			possiblePasswords.Add("Brandy");
			possiblePasswords.Add("Brass");
			possiblePasswords.Add("Bread");
			possiblePasswords.Add("Break");
			possiblePasswords.Add("Breakfast");
			possiblePasswords.Add("Breath");
			possiblePasswords.Add("Brian");
			possiblePasswords.Add("Brick");
			possiblePasswords.Add("Bridge");
			possiblePasswords.Add("Broccoli");
			possiblePasswords.Add("Brochure");
			possiblePasswords.Add("Broker");
			possiblePasswords.Add("Bronze");
			possiblePasswords.Add("Brow");
			possiblePasswords.Add("Brown");
			possiblePasswords.Add("Brush");
			possiblePasswords.Add("Bubble");
			possiblePasswords.Add("Bucket");
			possiblePasswords.Add("Budget");
			possiblePasswords.Add("Buffer");
			possiblePasswords.Add("Buffet");
			possiblePasswords.Add("Bugle");
			possiblePasswords.Add("Building");
			possiblePasswords.Add("Bulb");
			possiblePasswords.Add("Bull");
			possiblePasswords.Add("Bulldozer");
			possiblePasswords.Add("Bumper");
			possiblePasswords.Add("Burglar");
			possiblePasswords.Add("Burn");
			possiblePasswords.Add("Burst");
			possiblePasswords.Add("Business");
			possiblePasswords.Add("Butane");
			possiblePasswords.Add("Butter");
			possiblePasswords.Add("Button");
			possiblePasswords.Add("Buzzard");
			possiblePasswords.Add("Cabbage");
			possiblePasswords.Add("Cabinet");
			possiblePasswords.Add("Cable");
			possiblePasswords.Add("Cactus");
			possiblePasswords.Add("Cafe");
			possiblePasswords.Add("Cake");
			possiblePasswords.Add("Calculus");
			possiblePasswords.Add("Calendar");
			possiblePasswords.Add("Calf");
			possiblePasswords.Add("Call");
			possiblePasswords.Add("Camera");
			possiblePasswords.Add("Camp");
			possiblePasswords.Add("Candle");
			possiblePasswords.Add("Canoe");
			possiblePasswords.Add("Canvas");
			possiblePasswords.Add("Capital");
			possiblePasswords.Add("Capricorn");
			possiblePasswords.Add("Captain");
			possiblePasswords.Add("Caption");
			possiblePasswords.Add("Caravan");
			possiblePasswords.Add("Carbon");
			possiblePasswords.Add("Card");
			possiblePasswords.Add("Cardboard");
			possiblePasswords.Add("Cardigan");
			possiblePasswords.Add("Care");
			possiblePasswords.Add("Carnation");
			possiblePasswords.Add("Carol");
			possiblePasswords.Add("Carp");
			possiblePasswords.Add("Carpenter");
			possiblePasswords.Add("Carriage");
			possiblePasswords.Add("Carrot");
			possiblePasswords.Add("Cart");
			possiblePasswords.Add("Cartoon");
			possiblePasswords.Add("Case");
			possiblePasswords.Add("Cast");
			possiblePasswords.Add("Castanet");
			possiblePasswords.Add("Catamaran");
			possiblePasswords.Add("Cathedral");
			possiblePasswords.Add("Catsup");
			possiblePasswords.Add("Cattle");
			possiblePasswords.Add("Cause");
			possiblePasswords.Add("Caution");
			possiblePasswords.Add("C-clamp");
			possiblePasswords.Add("Ceiling");
			possiblePasswords.Add("Celery");
			possiblePasswords.Add("Celeste");
			possiblePasswords.Add("Cell");
			possiblePasswords.Add("Cellar");
			possiblePasswords.Add("Cello");
			possiblePasswords.Add("Celsius");
			possiblePasswords.Add("Cement");
			possiblePasswords.Add("Cemetery");
			possiblePasswords.Add("Cent");
			possiblePasswords.Add("Century");
			possiblePasswords.Add("Ceramic");
			possiblePasswords.Add("Cereal");
			possiblePasswords.Add("Chain");
			possiblePasswords.Add("Chair");
			possiblePasswords.Add("Chalk");
			possiblePasswords.Add("Chance");
			possiblePasswords.Add("Change");
			possiblePasswords.Add("Channel");
			possiblePasswords.Add("Character");
			possiblePasswords.Add("Chard");
			possiblePasswords.Add("Charles");
			possiblePasswords.Add("Chauffeur");
			possiblePasswords.Add("Check");
			possiblePasswords.Add("Cheetah");
			possiblePasswords.Add("Chef");
			possiblePasswords.Add("Chemistry");
			possiblePasswords.Add("Cheque");
			possiblePasswords.Add("Chess");
			possiblePasswords.Add("Chicken");
			possiblePasswords.Add("Chicory");
			possiblePasswords.Add("Chief");
			possiblePasswords.Add("Chill");
			possiblePasswords.Add("Chime");
			possiblePasswords.Add("Chin");
			possiblePasswords.Add("Chive");
			possiblePasswords.Add("Chocolate");
			possiblePasswords.Add("Chord");
			possiblePasswords.Add("Cicada");
			possiblePasswords.Add("Cinema");
			possiblePasswords.Add("Circle");
			possiblePasswords.Add("Cirrus");
			possiblePasswords.Add("City");
			possiblePasswords.Add("Clarinet");
			possiblePasswords.Add("Class");
			possiblePasswords.Add("Claus");
			possiblePasswords.Add("Clave");
			possiblePasswords.Add("Clef");
			possiblePasswords.Add("Clerk");
			possiblePasswords.Add("Click");
			possiblePasswords.Add("Client");
			possiblePasswords.Add("Climb");
			possiblePasswords.Add("Clipper");
			possiblePasswords.Add("Cloakroom");
			possiblePasswords.Add("Clock");
			possiblePasswords.Add("Close");
			possiblePasswords.Add("Closet");
			possiblePasswords.Add("Cloth");
			possiblePasswords.Add("Cloud");
			possiblePasswords.Add("Cloudy");
			possiblePasswords.Add("Clover");
			possiblePasswords.Add("Clutch");
			possiblePasswords.Add("Coach");
			possiblePasswords.Add("Coal");
			possiblePasswords.Add("Coast");
			possiblePasswords.Add("Coat");
			possiblePasswords.Add("Cobweb");
			possiblePasswords.Add("Cocktail");
			possiblePasswords.Add("Cocoa");
			possiblePasswords.Add("Coffee");
			possiblePasswords.Add("Coil");
			possiblePasswords.Add("Coin");
			possiblePasswords.Add("Coke");
			possiblePasswords.Add("Cold");
			possiblePasswords.Add("Collar");
			possiblePasswords.Add("College");
			possiblePasswords.Add("Collision");
			possiblePasswords.Add("Colony");
			possiblePasswords.Add("Color");
			possiblePasswords.Add("Colt");
			possiblePasswords.Add("Column");
			possiblePasswords.Add("Columnist");
			possiblePasswords.Add("Comb");
			possiblePasswords.Add("Comfort");
			possiblePasswords.Add("Comic");
			possiblePasswords.Add("Comma");
			possiblePasswords.Add("Command");
			possiblePasswords.Add("Committee");
			possiblePasswords.Add("Community");
			possiblePasswords.Add("Company");
			possiblePasswords.Add("Composer");
			possiblePasswords.Add("Computer");
			possiblePasswords.Add("Condition");
			possiblePasswords.Add("Condor");
			possiblePasswords.Add("Cone");
			possiblePasswords.Add("Conga");
			possiblePasswords.Add("Conifer");
			possiblePasswords.Add("Consonant");
			possiblePasswords.Add("Continent");
			possiblePasswords.Add("Control");
			possiblePasswords.Add("Cook");
			possiblePasswords.Add("Cooking");
			possiblePasswords.Add("Copper");
			possiblePasswords.Add("Copy");
			possiblePasswords.Add("Copyright");
			possiblePasswords.Add("Cord");
			possiblePasswords.Add("Cork");
			possiblePasswords.Add("Cormorant");
			possiblePasswords.Add("Corn");
			possiblePasswords.Add("Cornet");
			possiblePasswords.Add("Cost");
			possiblePasswords.Add("Cotton");
			possiblePasswords.Add("Couch");
			possiblePasswords.Add("Cough");
			possiblePasswords.Add("Country");
			possiblePasswords.Add("Course");
			possiblePasswords.Add("Court");
			possiblePasswords.Add("Cousin");
			possiblePasswords.Add("Cover");
			possiblePasswords.Add("Cowbell");
			possiblePasswords.Add("Cracker");
			possiblePasswords.Add("Craftsman");
			possiblePasswords.Add("Crate");
			possiblePasswords.Add("Crawdad");
			possiblePasswords.Add("Crayfish");
			possiblePasswords.Add("Crayon");
			possiblePasswords.Add("Creator");
			possiblePasswords.Add("Creature");
			possiblePasswords.Add("Credit");
			possiblePasswords.Add("Creditor");
			possiblePasswords.Add("Creek");
			possiblePasswords.Add("Crib");
			possiblePasswords.Add("Cricket");
			possiblePasswords.Add("Crime");
			possiblePasswords.Add("Criminal");
			possiblePasswords.Add("Crocodile");
			possiblePasswords.Add("Crocus");
			possiblePasswords.Add("Croissant");
			possiblePasswords.Add("Crook");
			possiblePasswords.Add("Crop");
			possiblePasswords.Add("Cross");
			possiblePasswords.Add("Crow");
			possiblePasswords.Add("Crowd");
			possiblePasswords.Add("Crown");
			possiblePasswords.Add("Crush");
			possiblePasswords.Add("Cucumber");
			possiblePasswords.Add("Cupboard");
			possiblePasswords.Add("Cupcake");
			possiblePasswords.Add("Curler");
			possiblePasswords.Add("Currency");
			possiblePasswords.Add("Current");
			possiblePasswords.Add("Curtain");
			possiblePasswords.Add("Curve");
			possiblePasswords.Add("Cushion");
			possiblePasswords.Add("Custard");
			possiblePasswords.Add("Customer");
			possiblePasswords.Add("Cuticle");
			possiblePasswords.Add("Cycle");
			possiblePasswords.Add("Cyclone");
			possiblePasswords.Add("Cylinder");
			possiblePasswords.Add("Cymbal");
			possiblePasswords.Add("Daffodil");
			possiblePasswords.Add("Dahlia");
			possiblePasswords.Add("Daisy");
			possiblePasswords.Add("Damage");
			possiblePasswords.Add("Dance");
			possiblePasswords.Add("Dancer");
			possiblePasswords.Add("Danger");
			possiblePasswords.Add("Daniel");
			possiblePasswords.Add("Dash");
			possiblePasswords.Add("Dashboard");
			possiblePasswords.Add("Database");
			possiblePasswords.Add("Date");
			possiblePasswords.Add("Daughter");
			possiblePasswords.Add("David");
			possiblePasswords.Add("Deadline");
			possiblePasswords.Add("Deal");
			possiblePasswords.Add("Deborah");
			possiblePasswords.Add("Debt");
			possiblePasswords.Add("Debtor");
			possiblePasswords.Add("Decade");
			possiblePasswords.Add("December");
			possiblePasswords.Add("Decimal");
			possiblePasswords.Add("Decision");
			possiblePasswords.Add("Decrease");
			possiblePasswords.Add("Deer");
			possiblePasswords.Add("Defense");
			possiblePasswords.Add("Deficit");
			possiblePasswords.Add("Degree");
			possiblePasswords.Add("Delete");
			possiblePasswords.Add("Delivery");
			possiblePasswords.Add("Denim");
			possiblePasswords.Add("Dentist");
			possiblePasswords.Add("Deposit");
			possiblePasswords.Add("Desert");
			possiblePasswords.Add("Design");
			possiblePasswords.Add("Desire");
			possiblePasswords.Add("Desk");
			possiblePasswords.Add("Dessert");
			possiblePasswords.Add("Detail");
			possiblePasswords.Add("Detective");
			possiblePasswords.Add("Diamond");
			possiblePasswords.Add("Dibble");
			possiblePasswords.Add("Dietician");
			possiblePasswords.Add("Digestion");
			possiblePasswords.Add("Digger");
			possiblePasswords.Add("Digital");
			possiblePasswords.Add("Dill");
			possiblePasswords.Add("Dime");
			possiblePasswords.Add("Dimple");
			possiblePasswords.Add("Dinghy");
			possiblePasswords.Add("Dinner");
			possiblePasswords.Add("Dinosaur");
			possiblePasswords.Add("Diploma");
			possiblePasswords.Add("Direction");
			possiblePasswords.Add("Dirt");
			possiblePasswords.Add("Discovery");
			possiblePasswords.Add("Disease");
			possiblePasswords.Add("Dish");
			possiblePasswords.Add("Distance");
			possiblePasswords.Add("Diving");
			possiblePasswords.Add("Division");
			possiblePasswords.Add("Dock");
			possiblePasswords.Add("Doctor");
			possiblePasswords.Add("Dogsled");
			possiblePasswords.Add("Doll");
			possiblePasswords.Add("Dollar");
			possiblePasswords.Add("Dolphin");
			possiblePasswords.Add("Domain");
			possiblePasswords.Add("Donald");
			possiblePasswords.Add("Donkey");
			possiblePasswords.Add("Donna");
			possiblePasswords.Add("Door");
			possiblePasswords.Add("Dorothy");
			possiblePasswords.Add("Double");
			possiblePasswords.Add("Doubt");
			possiblePasswords.Add("Downtown");
			possiblePasswords.Add("Dragon");
			possiblePasswords.Add("Dragonfly");
			possiblePasswords.Add("Drain");
			possiblePasswords.Add("Drake");
			possiblePasswords.Add("Drama");
			possiblePasswords.Add("Draw");
			possiblePasswords.Add("Drawer");
			possiblePasswords.Add("Dream");
			possiblePasswords.Add("Dredger");
			possiblePasswords.Add("Dress");
			possiblePasswords.Add("Dresser");
			possiblePasswords.Add("Dressing");
			possiblePasswords.Add("Drill");
			possiblePasswords.Add("Drink");
			possiblePasswords.Add("Drive");
			possiblePasswords.Add("Driver");
			possiblePasswords.Add("Driving");
			possiblePasswords.Add("Drizzle");
			possiblePasswords.Add("Drop");
			possiblePasswords.Add("Drum");
			possiblePasswords.Add("Dryer");
			possiblePasswords.Add("Duck");
			possiblePasswords.Add("Duckling");
			possiblePasswords.Add("Dugout");
			possiblePasswords.Add("Dungeon");
			possiblePasswords.Add("Dust");
			possiblePasswords.Add("Eagle");
			possiblePasswords.Add("Earth");
			possiblePasswords.Add("Ease");
			possiblePasswords.Add("East");
			possiblePasswords.Add("Edge");
			possiblePasswords.Add("Edger");
			possiblePasswords.Add("Editor");
			possiblePasswords.Add("Editorial");
			possiblePasswords.Add("Education");
			possiblePasswords.Add("Edward");
			possiblePasswords.Add("Effect");
			possiblePasswords.Add("Eggnog");
			possiblePasswords.Add("Eggplant");
			possiblePasswords.Add("Eight");
			possiblePasswords.Add("Elbow");
			possiblePasswords.Add("Element");
			possiblePasswords.Add("Elephant");
			possiblePasswords.Add("Elizabeth");
			possiblePasswords.Add("Ellipse");
			possiblePasswords.Add("Emery");
			possiblePasswords.Add("Employee");
			possiblePasswords.Add("Employer");
			possiblePasswords.Add("Enemy");
			possiblePasswords.Add("Energy");
			possiblePasswords.Add("Engine");
			possiblePasswords.Add("Engineer");
			possiblePasswords.Add("English");
			possiblePasswords.Add("Enquiry");
			possiblePasswords.Add("Entrance");
			possiblePasswords.Add("Epoch");
			possiblePasswords.Add("Epoxy");
			possiblePasswords.Add("Equinox");
			possiblePasswords.Add("Equipment");
			possiblePasswords.Add("Error");
			possiblePasswords.Add("Estimate");
			possiblePasswords.Add("Ethernet");
			possiblePasswords.Add("Euphonium");
			possiblePasswords.Add("Evening");
			possiblePasswords.Add("Event");
			possiblePasswords.Add("Example");
			possiblePasswords.Add("Exchange");
			possiblePasswords.Add("Exhaust");
			possiblePasswords.Add("Existence");
			possiblePasswords.Add("Expansion");
			possiblePasswords.Add("Expert");
			possiblePasswords.Add("Eyebrow");
			possiblePasswords.Add("Eyelash");
			possiblePasswords.Add("Eyeliner");
			possiblePasswords.Add("Face");
			possiblePasswords.Add("Fact");
			possiblePasswords.Add("Factory");
			possiblePasswords.Add("Fall");
			possiblePasswords.Add("Family");
			possiblePasswords.Add("Fang");
			possiblePasswords.Add("Farm");
			possiblePasswords.Add("Farmer");
			possiblePasswords.Add("Faucet");
			possiblePasswords.Add("Fear");
			possiblePasswords.Add("Feast");
			possiblePasswords.Add("Feather");
			possiblePasswords.Add("Feature");
			possiblePasswords.Add("February");
			possiblePasswords.Add("Fedelini");
			possiblePasswords.Add("Feedback");
			possiblePasswords.Add("Feeling");
			possiblePasswords.Add("Feet");
			possiblePasswords.Add("Felony");
			possiblePasswords.Add("Fender");
			possiblePasswords.Add("Ferry");
			possiblePasswords.Add("Ferryboat");
			possiblePasswords.Add("Fiber");
			possiblePasswords.Add("Fibre");
			possiblePasswords.Add("Fiction");
			possiblePasswords.Add("Field");
			possiblePasswords.Add("Fifth");
			possiblePasswords.Add("File");
			possiblePasswords.Add("Find");
			possiblePasswords.Add("Fine");
			possiblePasswords.Add("Fire");
			possiblePasswords.Add("Fireman");
			possiblePasswords.Add("Fireplace");
			possiblePasswords.Add("Firewall");
			possiblePasswords.Add("Fish");
			possiblePasswords.Add("Fisherman");
			possiblePasswords.Add("Flag");
			possiblePasswords.Add("Flame");
			possiblePasswords.Add("Flare");
			possiblePasswords.Add("Flat");
			possiblePasswords.Add("Flavor");
			possiblePasswords.Add("Flax");
			possiblePasswords.Add("Flight");
			possiblePasswords.Add("Flock");
			possiblePasswords.Add("Flood");
			possiblePasswords.Add("Floor");
			possiblePasswords.Add("Flower");
			possiblePasswords.Add("Flute");
			possiblePasswords.Add("Fold");
			possiblePasswords.Add("Font");
			possiblePasswords.Add("Food");
			possiblePasswords.Add("Foot");
			possiblePasswords.Add("Football");
			possiblePasswords.Add("Footnote");
			possiblePasswords.Add("Force");
			possiblePasswords.Add("Forecast");
			possiblePasswords.Add("Forehead");
			possiblePasswords.Add("Forest");
			possiblePasswords.Add("Forgery");
			possiblePasswords.Add("Fork");
			possiblePasswords.Add("Form");
			possiblePasswords.Add("Format");
			possiblePasswords.Add("Fortnight");
			possiblePasswords.Add("Fountain");
			possiblePasswords.Add("Fowl");
			possiblePasswords.Add("Foxglove");
			possiblePasswords.Add("Fragrance");
			possiblePasswords.Add("Frame");
			possiblePasswords.Add("France");
			possiblePasswords.Add("Freckle");
			possiblePasswords.Add("Freeze");
			possiblePasswords.Add("Freezer");
			possiblePasswords.Add("Freighter");
			possiblePasswords.Add("Freon");
			possiblePasswords.Add("Friction");
			possiblePasswords.Add("Friday");
			possiblePasswords.Add("Fridge");
			possiblePasswords.Add("Friend");
			possiblePasswords.Add("Frog");
			possiblePasswords.Add("Front");
			possiblePasswords.Add("Frost");
			possiblePasswords.Add("Frown");
			possiblePasswords.Add("Fuel");
			possiblePasswords.Add("Furniture");
			possiblePasswords.Add("Galley");
			possiblePasswords.Add("Gallon");
			possiblePasswords.Add("Game");
			possiblePasswords.Add("Gander");
			possiblePasswords.Add("Garage");
			possiblePasswords.Add("Garden");
			possiblePasswords.Add("Garlic");
			possiblePasswords.Add("Gasoline");
			possiblePasswords.Add("Gate");
			possiblePasswords.Add("Gateway");
			possiblePasswords.Add("Gauge");
			possiblePasswords.Add("Gazelle");
			possiblePasswords.Add("Gear");
			possiblePasswords.Add("Gearshift");
			possiblePasswords.Add("Geese");
			possiblePasswords.Add("Gemini");
			possiblePasswords.Add("Gender");
			possiblePasswords.Add("Geography");
			possiblePasswords.Add("Geology");
			possiblePasswords.Add("Geometry");
			possiblePasswords.Add("George");
			possiblePasswords.Add("Geranium");
			possiblePasswords.Add("Ghost");
			possiblePasswords.Add("Giant");
			possiblePasswords.Add("Giraffe");
			possiblePasswords.Add("Girdle");
			possiblePasswords.Add("Girl");
			possiblePasswords.Add("Gladiolus");
			possiblePasswords.Add("Glass");
			possiblePasswords.Add("Glider");
			possiblePasswords.Add("Gliding");
			possiblePasswords.Add("Glove");
			possiblePasswords.Add("Glue");
			possiblePasswords.Add("Goal");
			possiblePasswords.Add("Goat");
			possiblePasswords.Add("Gold");
			possiblePasswords.Add("Goldfish");
			possiblePasswords.Add("Golf");
			possiblePasswords.Add("Gondola");
			possiblePasswords.Add("Gong");
			possiblePasswords.Add("Good-bye");
			possiblePasswords.Add("Goose");
			possiblePasswords.Add("Gorilla");
			possiblePasswords.Add("Gosling");
			possiblePasswords.Add("Governor");
			possiblePasswords.Add("Grade");
			possiblePasswords.Add("Grain");
			possiblePasswords.Add("Gram");
			possiblePasswords.Add("Grandson");
			possiblePasswords.Add("Grape");
			possiblePasswords.Add("Graphic");
			possiblePasswords.Add("Grass");
			possiblePasswords.Add("Gray");
			possiblePasswords.Add("Grease");
			possiblePasswords.Add("Green");
			possiblePasswords.Add("Grenade");
			possiblePasswords.Add("Grey");
			possiblePasswords.Add("Grill");
			possiblePasswords.Add("Grip");
			possiblePasswords.Add("Ground");
			possiblePasswords.Add("Group");
			possiblePasswords.Add("Grouse");
			possiblePasswords.Add("Growth");
			possiblePasswords.Add("Guarantee");
			possiblePasswords.Add("Guide");
			possiblePasswords.Add("Guilty");
			possiblePasswords.Add("Guitar");
			possiblePasswords.Add("Gymnast");
			possiblePasswords.Add("Hacksaw");
			possiblePasswords.Add("Hail");
			possiblePasswords.Add("Hair");
			possiblePasswords.Add("Haircut");
			possiblePasswords.Add("Halibut");
			possiblePasswords.Add("Hall");
			possiblePasswords.Add("Hallway");
			possiblePasswords.Add("Hamburger");
			possiblePasswords.Add("Hammer");
			possiblePasswords.Add("Hamster");
			possiblePasswords.Add("Hand");
			possiblePasswords.Add("Handball");
			possiblePasswords.Add("Handle");
			possiblePasswords.Add("Handsaw");
			possiblePasswords.Add("Harbor");
			possiblePasswords.Add("Hardboard");
			possiblePasswords.Add("Hardcover");
			possiblePasswords.Add("Hardhat");
			possiblePasswords.Add("Hardware");
			possiblePasswords.Add("Harmonica");
			possiblePasswords.Add("Harmony");
			possiblePasswords.Add("Harp");
			possiblePasswords.Add("Hate");
			possiblePasswords.Add("Hawk");
			possiblePasswords.Add("Head");
			possiblePasswords.Add("Headlight");
			possiblePasswords.Add("Headline");
			possiblePasswords.Add("Health");
			possiblePasswords.Add("Hearing");
			possiblePasswords.Add("Heart");
			possiblePasswords.Add("Heat");
			possiblePasswords.Add("Heaven");
			possiblePasswords.Add("Hedge");
			possiblePasswords.Add("Height");
			possiblePasswords.Add("Helen");
			possiblePasswords.Add("Helium");
			possiblePasswords.Add("Hell");
			possiblePasswords.Add("Helmet");
			possiblePasswords.Add("Help");
			possiblePasswords.Add("Hemp");
			possiblePasswords.Add("Heron");
			possiblePasswords.Add("Herring");
			possiblePasswords.Add("Hexagon");
			possiblePasswords.Add("Hill");
			possiblePasswords.Add("History");
			possiblePasswords.Add("Hobbies");
			possiblePasswords.Add("Hockey");
			possiblePasswords.Add("Holiday");
			possiblePasswords.Add("Home");
			possiblePasswords.Add("Honey");
			possiblePasswords.Add("Hood");
			possiblePasswords.Add("Hook");
			possiblePasswords.Add("Hope");
			possiblePasswords.Add("Horn");
			possiblePasswords.Add("Horse");
			possiblePasswords.Add("Hose");
			possiblePasswords.Add("Hospital");
			possiblePasswords.Add("Hour");
			possiblePasswords.Add("Hourglass");
			possiblePasswords.Add("House");
			possiblePasswords.Add("Hubcap");
			possiblePasswords.Add("Humidity");
			possiblePasswords.Add("Humor");
			possiblePasswords.Add("Hurricane");
			possiblePasswords.Add("Hyacinth");
			possiblePasswords.Add("Hydrant");
			possiblePasswords.Add("Hydrofoil");
			possiblePasswords.Add("Hydrogen");
			possiblePasswords.Add("Hyena");
			possiblePasswords.Add("Hygienic");
			possiblePasswords.Add("Icicle");
			possiblePasswords.Add("Icon");
			possiblePasswords.Add("Idea");
			possiblePasswords.Add("Ikebana");
			possiblePasswords.Add("Illegal");
			possiblePasswords.Add("Impulse");
			possiblePasswords.Add("Inch");
			possiblePasswords.Add("Income");
			possiblePasswords.Add("Increase");
			possiblePasswords.Add("Index");
			possiblePasswords.Add("Industry");
			possiblePasswords.Add("Innocent");
			possiblePasswords.Add("Input");
			possiblePasswords.Add("Insect");
			possiblePasswords.Add("Insurance");
			possiblePasswords.Add("Interest");
			possiblePasswords.Add("Internet");
			possiblePasswords.Add("Invention");
			possiblePasswords.Add("Inventory");
			possiblePasswords.Add("Invoice");
			possiblePasswords.Add("Iris");
			possiblePasswords.Add("Iron");
			possiblePasswords.Add("Island");
			possiblePasswords.Add("Jacket");
			possiblePasswords.Add("Jaguar");
			possiblePasswords.Add("Jail");
			possiblePasswords.Add("James");
			possiblePasswords.Add("January");
			possiblePasswords.Add("Jasmine");
			possiblePasswords.Add("Jason");
			possiblePasswords.Add("Jeep");
			possiblePasswords.Add("Jeff");
			possiblePasswords.Add("Jelly");
			possiblePasswords.Add("Jellyfish");
			possiblePasswords.Add("Jennifer");
			possiblePasswords.Add("Jewel");
			possiblePasswords.Add("Jogging");
			possiblePasswords.Add("Join");
			possiblePasswords.Add("Joke");
			possiblePasswords.Add("Joseph");
			possiblePasswords.Add("Journey");
			possiblePasswords.Add("Judge");
			possiblePasswords.Add("Judo");
			possiblePasswords.Add("July");
			possiblePasswords.Add("Jumbo");
			possiblePasswords.Add("Jump");
			possiblePasswords.Add("Jumper");
			possiblePasswords.Add("June");
			possiblePasswords.Add("Jury");
			possiblePasswords.Add("Justice");
			possiblePasswords.Add("Jute");
			possiblePasswords.Add("Kale");
			possiblePasswords.Add("Kamikaze");
			possiblePasswords.Add("Kangaroo");
			possiblePasswords.Add("Karate");
			possiblePasswords.Add("Karen");
			possiblePasswords.Add("Kayak");
			possiblePasswords.Add("Kendo");
			possiblePasswords.Add("Kenneth");
			possiblePasswords.Add("Ketchup");
			possiblePasswords.Add("Kettle");
			possiblePasswords.Add("Kevin");
			possiblePasswords.Add("Keyboard");
			possiblePasswords.Add("Kidney");
			possiblePasswords.Add("Kilogram");
			possiblePasswords.Add("Kilometer");
			possiblePasswords.Add("Kimberly");
			possiblePasswords.Add("Kiss");
			possiblePasswords.Add("Kitchen");
			possiblePasswords.Add("Kite");
			possiblePasswords.Add("Kitten");
			possiblePasswords.Add("Kitty");
			possiblePasswords.Add("Knee");
			possiblePasswords.Add("Knife");
			possiblePasswords.Add("Knight");
			possiblePasswords.Add("Knot");
			possiblePasswords.Add("Knowledge");
			possiblePasswords.Add("Kohlrabi");
			possiblePasswords.Add("Laborer");
			possiblePasswords.Add("Lace");
			possiblePasswords.Add("Ladybug");
			possiblePasswords.Add("Lake");
			possiblePasswords.Add("Lamb");
			possiblePasswords.Add("Lamp");
			possiblePasswords.Add("Land");
			possiblePasswords.Add("Language");
			possiblePasswords.Add("Larch");
			possiblePasswords.Add("Lasagna");
			possiblePasswords.Add("Latency");
			possiblePasswords.Add("Latex");
			possiblePasswords.Add("Lathe");
			possiblePasswords.Add("Laugh");
			possiblePasswords.Add("Laundry");
			possiblePasswords.Add("Laura");
			possiblePasswords.Add("Lawyer");
			possiblePasswords.Add("Layer");
			possiblePasswords.Add("Lead");
			possiblePasswords.Add("Leaf");
			possiblePasswords.Add("Learning");
			possiblePasswords.Add("Leather");
			possiblePasswords.Add("Leek");
			possiblePasswords.Add("Legal");
			possiblePasswords.Add("Lemonade");
			possiblePasswords.Add("Lentil");
			possiblePasswords.Add("Leopard");
			possiblePasswords.Add("Letter");
			possiblePasswords.Add("Lettuce");
			possiblePasswords.Add("Level");
			possiblePasswords.Add("Libra");
			possiblePasswords.Add("Library");
			possiblePasswords.Add("License");
			possiblePasswords.Add("Lier");
			possiblePasswords.Add("Lift");
			possiblePasswords.Add("Light");
			possiblePasswords.Add("Lightning");
			possiblePasswords.Add("Lilac");
			possiblePasswords.Add("Lily");
			possiblePasswords.Add("Limit");
			possiblePasswords.Add("Linda");
			possiblePasswords.Add("Line");
			possiblePasswords.Add("Linen");
			possiblePasswords.Add("Link");
			possiblePasswords.Add("Lion");
			possiblePasswords.Add("Lipstick");
			possiblePasswords.Add("Liquid");
			possiblePasswords.Add("Liquor");
			possiblePasswords.Add("Lisa");
			possiblePasswords.Add("List");
			possiblePasswords.Add("Litter");
			possiblePasswords.Add("Liver");
			possiblePasswords.Add("Lizard");
			possiblePasswords.Add("Llama");
			possiblePasswords.Add("Loan");
			possiblePasswords.Add("Lobster");
			possiblePasswords.Add("Lock");
			possiblePasswords.Add("Locket");
			possiblePasswords.Add("Locust");
			possiblePasswords.Add("Look");
			possiblePasswords.Add("Loss");
			possiblePasswords.Add("Lotion");
			possiblePasswords.Add("Love");
			possiblePasswords.Add("Lumber");
			possiblePasswords.Add("Lunch");
			possiblePasswords.Add("Lunchroom");
			possiblePasswords.Add("Lung");
			possiblePasswords.Add("Lunge");
			possiblePasswords.Add("Lute");
			possiblePasswords.Add("Luttuce");
			possiblePasswords.Add("Lycra");
			possiblePasswords.Add("Lynx");
			possiblePasswords.Add("Lyocell");
			possiblePasswords.Add("Lyre");
			possiblePasswords.Add("Lyric");
			possiblePasswords.Add("Macaroni");
			possiblePasswords.Add("Machine");
			possiblePasswords.Add("Macrame");
			possiblePasswords.Add("Magazine");
			possiblePasswords.Add("Magic");
			possiblePasswords.Add("Magician");
			possiblePasswords.Add("Maid");
			possiblePasswords.Add("Mail");
			possiblePasswords.Add("Mailbox");
			possiblePasswords.Add("Mailman");
			possiblePasswords.Add("Makeup");
			possiblePasswords.Add("Mall");
			possiblePasswords.Add("Mallet");
			possiblePasswords.Add("Manager");
			possiblePasswords.Add("Mandolin");
			possiblePasswords.Add("Manicure");
			possiblePasswords.Add("Manx");
			possiblePasswords.Add("Maple");
			possiblePasswords.Add("Maraca");
			possiblePasswords.Add("Marble");
			possiblePasswords.Add("March");
			possiblePasswords.Add("Margaret");
			possiblePasswords.Add("Margin");
			possiblePasswords.Add("Maria");
			possiblePasswords.Add("Marimba");
			possiblePasswords.Add("Mark");
			possiblePasswords.Add("Market");
			possiblePasswords.Add("Mary");
			possiblePasswords.Add("Mascara");
			possiblePasswords.Add("Mask");
			possiblePasswords.Add("Mass");
			possiblePasswords.Add("Match");
			possiblePasswords.Add("Math");
			possiblePasswords.Add("Mattock");
			possiblePasswords.Add("Meal");
			possiblePasswords.Add("Measure");
			possiblePasswords.Add("Mechanic");
			possiblePasswords.Add("Medicine");
			possiblePasswords.Add("Meeting");
			possiblePasswords.Add("Melody");
			possiblePasswords.Add("Memory");
			possiblePasswords.Add("Menu");
			possiblePasswords.Add("Mercury");
			possiblePasswords.Add("Message");
			possiblePasswords.Add("Metal");
			possiblePasswords.Add("Meter");
			possiblePasswords.Add("Methane");
			possiblePasswords.Add("Mice");
			possiblePasswords.Add("Michael");
			possiblePasswords.Add("Michelle");
			possiblePasswords.Add("Microwave");
			possiblePasswords.Add("Middle");
			possiblePasswords.Add("Mile");
			possiblePasswords.Add("Milkshake");
			possiblePasswords.Add("Mimosa");
			possiblePasswords.Add("Mind");
			possiblePasswords.Add("Mine");
			possiblePasswords.Add("Minibus");
			possiblePasswords.Add("Minister");
			possiblePasswords.Add("Mint");
			possiblePasswords.Add("Minute");
			possiblePasswords.Add("Mirror");
			possiblePasswords.Add("Missile");
			possiblePasswords.Add("Mist");
			possiblePasswords.Add("Mistake");
			possiblePasswords.Add("Mitten");
			possiblePasswords.Add("Moat");
			possiblePasswords.Add("Modem");
			possiblePasswords.Add("Mole");
			possiblePasswords.Add("Monday");
			possiblePasswords.Add("Money");
			possiblePasswords.Add("Monkey");
			possiblePasswords.Add("Month");
			possiblePasswords.Add("Moon");
			possiblePasswords.Add("Morning");
			possiblePasswords.Add("Mosquito");
			possiblePasswords.Add("Motion");
			possiblePasswords.Add("Motorboat");
			possiblePasswords.Add("Mountain");
			possiblePasswords.Add("Mouse");
			possiblePasswords.Add("Moustache");
			possiblePasswords.Add("Mouth");
			possiblePasswords.Add("Move");
			possiblePasswords.Add("Multi-hop");
			possiblePasswords.Add("Muscle");
			possiblePasswords.Add("Museum");
			possiblePasswords.Add("Music");
			possiblePasswords.Add("Musician");
			possiblePasswords.Add("Mustard");
			possiblePasswords.Add("Nail");
			possiblePasswords.Add("Name");
			possiblePasswords.Add("Nancy");
			possiblePasswords.Add("Napkin");
			possiblePasswords.Add("Narcissus");
			possiblePasswords.Add("Nation");
			possiblePasswords.Add("Neck");
			possiblePasswords.Add("Need");
			possiblePasswords.Add("Needle");
			possiblePasswords.Add("Neon");
			possiblePasswords.Add("Nephew");
			possiblePasswords.Add("Nerve");
			possiblePasswords.Add("Nest");
			possiblePasswords.Add("Network");
			possiblePasswords.Add("News");
			possiblePasswords.Add("Newsprint");
			possiblePasswords.Add("Newsstand");
			possiblePasswords.Add("Nickel");
			possiblePasswords.Add("Niece");
			possiblePasswords.Add("Night");
			possiblePasswords.Add("Nitrogen");
			possiblePasswords.Add("Node");
			possiblePasswords.Add("Noise");
			possiblePasswords.Add("Noodle");
			possiblePasswords.Add("North");
			possiblePasswords.Add("Nose");
			possiblePasswords.Add("Note");
			possiblePasswords.Add("Notebook");
			possiblePasswords.Add("Notify");
			possiblePasswords.Add("Novel");
			possiblePasswords.Add("November");
			possiblePasswords.Add("Number");
			possiblePasswords.Add("Numeric");
			possiblePasswords.Add("Nurse");
			possiblePasswords.Add("Nylon");
			possiblePasswords.Add("Oatmeal");
			possiblePasswords.Add("Objective");
			possiblePasswords.Add("Oboe");
			possiblePasswords.Add("Ocean");
			possiblePasswords.Add("Ocelot");
			possiblePasswords.Add("Octagon");
			possiblePasswords.Add("Octave");
			possiblePasswords.Add("October");
			possiblePasswords.Add("Octopus");
			possiblePasswords.Add("Odometer");
			possiblePasswords.Add("Offence");
			possiblePasswords.Add("Offer");
			possiblePasswords.Add("Office");
			possiblePasswords.Add("Okra");
			possiblePasswords.Add("Olive");
			possiblePasswords.Add("Onion");
			possiblePasswords.Add("Open");
			possiblePasswords.Add("Opera");
			possiblePasswords.Add("Operation");
			possiblePasswords.Add("Opinion");
			possiblePasswords.Add("Option");
			possiblePasswords.Add("Orange");
			possiblePasswords.Add("Orchestra");
			possiblePasswords.Add("Orchid");
			possiblePasswords.Add("Order");
			possiblePasswords.Add("Ornament");
			possiblePasswords.Add("Ostrich");
			possiblePasswords.Add("Otter");
			possiblePasswords.Add("Ounce");
			possiblePasswords.Add("Output");
			possiblePasswords.Add("Outrigger");
			possiblePasswords.Add("Oval");
			possiblePasswords.Add("Oven");
			possiblePasswords.Add("Overcoat");
			possiblePasswords.Add("Owner");
			possiblePasswords.Add("Oxygen");
			possiblePasswords.Add("Oyster");
			possiblePasswords.Add("Packet");
			possiblePasswords.Add("Page");
			possiblePasswords.Add("Pail");
			possiblePasswords.Add("Pain");
			possiblePasswords.Add("Paint");
			possiblePasswords.Add("Pair");
			possiblePasswords.Add("Pajama");
			possiblePasswords.Add("Palm");
			possiblePasswords.Add("Pamphlet");
			possiblePasswords.Add("Pancake");
			possiblePasswords.Add("Pancreas");
			possiblePasswords.Add("Panda");
			possiblePasswords.Add("Panther");
			possiblePasswords.Add("Pantry");
			possiblePasswords.Add("Paper");
			possiblePasswords.Add("Paperback");
			possiblePasswords.Add("Parade");
			possiblePasswords.Add("Parcel");
			possiblePasswords.Add("Parent");
			possiblePasswords.Add("Park");
			possiblePasswords.Add("Parrot");
			possiblePasswords.Add("Parsnip");
			possiblePasswords.Add("Part");
			possiblePasswords.Add("Particle");
			possiblePasswords.Add("Partner");
			possiblePasswords.Add("Partridge");
			possiblePasswords.Add("Party");
			possiblePasswords.Add("Passbook");
			possiblePasswords.Add("Passenger");
			possiblePasswords.Add("Passive");
			possiblePasswords.Add("Pasta");
			possiblePasswords.Add("Paste");
			possiblePasswords.Add("Pastor");
			possiblePasswords.Add("Pastry");
			possiblePasswords.Add("Patch");
			possiblePasswords.Add("Path");
			possiblePasswords.Add("Patient");
			possiblePasswords.Add("Patio");
			possiblePasswords.Add("Patricia");
			possiblePasswords.Add("Paul");
			possiblePasswords.Add("Payment");
			possiblePasswords.Add("Peace");
			possiblePasswords.Add("Peak");
			possiblePasswords.Add("Peanut");
			possiblePasswords.Add("Pear");
			possiblePasswords.Add("Peen");
			possiblePasswords.Add("Pelican");
			possiblePasswords.Add("Penalty");
			possiblePasswords.Add("Pencil");
			possiblePasswords.Add("Pendulum");
			possiblePasswords.Add("Pentagon");
			possiblePasswords.Add("Peony");
			possiblePasswords.Add("Pepper");
			possiblePasswords.Add("Perch");
			possiblePasswords.Add("Perfume");
			possiblePasswords.Add("Person");
			possiblePasswords.Add("Pest");
			possiblePasswords.Add("Pheasant");
			possiblePasswords.Add("Phone");
			possiblePasswords.Add("Physician");
			possiblePasswords.Add("Piano");
			possiblePasswords.Add("Piccolo");
			possiblePasswords.Add("Picture");
			possiblePasswords.Add("Pigeon");
			possiblePasswords.Add("Pike");
			possiblePasswords.Add("Pillow");
			possiblePasswords.Add("Pilot");
			possiblePasswords.Add("Pimple");
			possiblePasswords.Add("Pine");
			possiblePasswords.Add("Ping");
			possiblePasswords.Add("Pink");
			possiblePasswords.Add("Pint");
			possiblePasswords.Add("Pipe");
			possiblePasswords.Add("Pisces");
			possiblePasswords.Add("Pizza");
			possiblePasswords.Add("Place");
			possiblePasswords.Add("Plain");
			possiblePasswords.Add("Plane");
			possiblePasswords.Add("Planet");
			possiblePasswords.Add("Plant");
			possiblePasswords.Add("Plaster");
			possiblePasswords.Add("Plastic");
			possiblePasswords.Add("Plate");
			possiblePasswords.Add("Platinum");
			possiblePasswords.Add("Play");
			possiblePasswords.Add("Playroom");
			possiblePasswords.Add("Plier");
			possiblePasswords.Add("Plot");
			possiblePasswords.Add("Plywood");
			possiblePasswords.Add("Pocket");
			possiblePasswords.Add("Poet");
			possiblePasswords.Add("Point");
			possiblePasswords.Add("Poison");
			possiblePasswords.Add("Police");
			possiblePasswords.Add("Policeman");
			possiblePasswords.Add("Pollution");
			possiblePasswords.Add("Polo");
			possiblePasswords.Add("Polyester");
			possiblePasswords.Add("Pond");
			possiblePasswords.Add("Popcorn");
			possiblePasswords.Add("Poppy");
			possiblePasswords.Add("Porch");
			possiblePasswords.Add("Porcupine");
			possiblePasswords.Add("Port");
			possiblePasswords.Add("Porter");
			possiblePasswords.Add("Position");
			possiblePasswords.Add("Postage");
			possiblePasswords.Add("Postbox");
			possiblePasswords.Add("Potato");
			possiblePasswords.Add("Poultry");
			possiblePasswords.Add("Pound");
			possiblePasswords.Add("Powder");
			possiblePasswords.Add("Power");
			possiblePasswords.Add("Preface");
			possiblePasswords.Add("Pressure");
			possiblePasswords.Add("Price");
			possiblePasswords.Add("Print");
			possiblePasswords.Add("Printer");
			possiblePasswords.Add("Prison");
			possiblePasswords.Add("Probation");
			possiblePasswords.Add("Process");
			possiblePasswords.Add("Produce");
			possiblePasswords.Add("Product");
			possiblePasswords.Add("Professor");
			possiblePasswords.Add("Profit");
			possiblePasswords.Add("Promotion");
			possiblePasswords.Add("Propane");
			possiblePasswords.Add("Property");
			possiblePasswords.Add("Prose");
			possiblePasswords.Add("Protest");
			possiblePasswords.Add("Protocol");
			possiblePasswords.Add("Pruner");
			possiblePasswords.Add("Ptarmigan");
			possiblePasswords.Add("Puffin");
			possiblePasswords.Add("Pull");
			possiblePasswords.Add("Puma");
			possiblePasswords.Add("Pump");
			possiblePasswords.Add("Pumpkin");
			possiblePasswords.Add("Punch");
			possiblePasswords.Add("Puppy");
			possiblePasswords.Add("Purchase");
			possiblePasswords.Add("Purple");
			possiblePasswords.Add("Purpose");
			possiblePasswords.Add("Push");
			possiblePasswords.Add("Pyjama");
			possiblePasswords.Add("Pyramid");
			possiblePasswords.Add("Quail");
			possiblePasswords.Add("Quality");
			possiblePasswords.Add("Quart");
			possiblePasswords.Add("Quarter");
			possiblePasswords.Add("Quartz");
			possiblePasswords.Add("Queen");
			possiblePasswords.Add("Question");
			possiblePasswords.Add("Quicksand");
			possiblePasswords.Add("Quiet");
			possiblePasswords.Add("Quill");
			possiblePasswords.Add("Quilt");
			possiblePasswords.Add("Quince");
			possiblePasswords.Add("Quit");
			possiblePasswords.Add("Quiver");
			possiblePasswords.Add("Quotation");
			possiblePasswords.Add("Rabbit");
			possiblePasswords.Add("Racing");
			possiblePasswords.Add("Radar");
			possiblePasswords.Add("Radiator");
			possiblePasswords.Add("Radio");
			possiblePasswords.Add("Radish");
			possiblePasswords.Add("Raft");
			possiblePasswords.Add("Rail");
			possiblePasswords.Add("Railway");
			possiblePasswords.Add("Rain");
			possiblePasswords.Add("Rainbow");
			possiblePasswords.Add("Raincoat");
			possiblePasswords.Add("Rainstorm");
			possiblePasswords.Add("Rake");
			possiblePasswords.Add("Ramie");
			possiblePasswords.Add("Random");
			possiblePasswords.Add("Range");
			possiblePasswords.Add("Rate");
			possiblePasswords.Add("Raven");
			possiblePasswords.Add("Ravioli");
			possiblePasswords.Add("Rayon");
			possiblePasswords.Add("Reaction");
			possiblePasswords.Add("Reading");
			possiblePasswords.Add("Reason");
			possiblePasswords.Add("Receipt");
			possiblePasswords.Add("Recess");
			possiblePasswords.Add("Record");
			possiblePasswords.Add("Recorder");
			possiblePasswords.Add("Rectangle");
			possiblePasswords.Add("Reduction");
			possiblePasswords.Add("Refund");
			possiblePasswords.Add("Regret");
			possiblePasswords.Add("Reindeer");
			possiblePasswords.Add("Relation");
			possiblePasswords.Add("Relative");
			possiblePasswords.Add("Relish");
			possiblePasswords.Add("Reminder");
			possiblePasswords.Add("Repair");
			possiblePasswords.Add("Replace");
			possiblePasswords.Add("Report");
			possiblePasswords.Add("Request");
			possiblePasswords.Add("Respect");
			possiblePasswords.Add("Rest");
			possiblePasswords.Add("Result");
			possiblePasswords.Add("Retailer");
			possiblePasswords.Add("Revolve");
			possiblePasswords.Add("Reward");
			possiblePasswords.Add("Rhythm");
			possiblePasswords.Add("Rice");
			possiblePasswords.Add("Richard");
			possiblePasswords.Add("Riddle");
			possiblePasswords.Add("Ring");
			possiblePasswords.Add("Rise");
			possiblePasswords.Add("Risk");
			possiblePasswords.Add("River");
			possiblePasswords.Add("Riverbed");
			possiblePasswords.Add("Road");
			possiblePasswords.Add("Roadway");
			possiblePasswords.Add("Roast");
			possiblePasswords.Add("Robert");
			possiblePasswords.Add("Robin");
			possiblePasswords.Add("Rock");
			possiblePasswords.Add("Rocket");
			possiblePasswords.Add("Roll");
			possiblePasswords.Add("Ronald");
			possiblePasswords.Add("Roof");
			possiblePasswords.Add("Room");
			possiblePasswords.Add("Rooster");
			possiblePasswords.Add("Root");
			possiblePasswords.Add("Rose");
			possiblePasswords.Add("Rotate");
			possiblePasswords.Add("Route");
			possiblePasswords.Add("Router");
			possiblePasswords.Add("Rowboat");
			possiblePasswords.Add("Rugby");
			possiblePasswords.Add("Rule");
			possiblePasswords.Add("Rutabaga");
			possiblePasswords.Add("Ruth");
			possiblePasswords.Add("Sail");
			possiblePasswords.Add("Sailboat");
			possiblePasswords.Add("Sailor");
			possiblePasswords.Add("Salad");
			possiblePasswords.Add("Salary");
			possiblePasswords.Add("Sale");
			possiblePasswords.Add("Salesman");
			possiblePasswords.Add("Salmon");
			possiblePasswords.Add("Salt");
			possiblePasswords.Add("Sampan");
			possiblePasswords.Add("Samurai");
			possiblePasswords.Add("Sand");
			possiblePasswords.Add("Sandra");
			possiblePasswords.Add("Sandwich");
			possiblePasswords.Add("Santa");
			possiblePasswords.Add("Sarah");
			possiblePasswords.Add("Sardine");
			possiblePasswords.Add("Satin");
			possiblePasswords.Add("Saturday");
			possiblePasswords.Add("Sauce");
			possiblePasswords.Add("Save");
			possiblePasswords.Add("Saxophone");
			possiblePasswords.Add("Scale");
			possiblePasswords.Add("Scallion");
			possiblePasswords.Add("Scanner");
			possiblePasswords.Add("Scarecrow");
			possiblePasswords.Add("Scarf");
			possiblePasswords.Add("Scene");
			possiblePasswords.Add("Schedule");
			possiblePasswords.Add("School");
			possiblePasswords.Add("Science");
			possiblePasswords.Add("Scissors");
			possiblePasswords.Add("Scooter");
			possiblePasswords.Add("Scorpio");
			possiblePasswords.Add("Scorpion");
			possiblePasswords.Add("Scraper");
			possiblePasswords.Add("Screen");
			possiblePasswords.Add("Seagull");
			possiblePasswords.Add("Seal");
			possiblePasswords.Add("Seaplane");
			possiblePasswords.Add("Search");
			possiblePasswords.Add("Seashore");
			possiblePasswords.Add("Season");
			possiblePasswords.Add("Seat");
			possiblePasswords.Add("Second");
			possiblePasswords.Add("Secretary");
			possiblePasswords.Add("Secure");
			possiblePasswords.Add("Security");
			possiblePasswords.Add("Segment");
			possiblePasswords.Add("Select");
			possiblePasswords.Add("Selection");
			possiblePasswords.Add("Self");
			possiblePasswords.Add("Semicolon");
			possiblePasswords.Add("Sense");
			possiblePasswords.Add("Sentence");
			possiblePasswords.Add("September");
			possiblePasswords.Add("Servant");
			possiblePasswords.Add("Server");
			possiblePasswords.Add("Session");
			possiblePasswords.Add("Shade");
			possiblePasswords.Add("Shadow");
			possiblePasswords.Add("Shake");
			possiblePasswords.Add("Shallot");
			possiblePasswords.Add("Shampoo");
			possiblePasswords.Add("Shape");
			possiblePasswords.Add("Share");
			possiblePasswords.Add("Shark");
			possiblePasswords.Add("Sharon");
			possiblePasswords.Add("Shears");
			possiblePasswords.Add("Sheep");
			possiblePasswords.Add("Shelf");
			possiblePasswords.Add("Shell");
			possiblePasswords.Add("Shield");
			possiblePasswords.Add("Shingle");
			possiblePasswords.Add("Ship");
			possiblePasswords.Add("Shirt");
			possiblePasswords.Add("Shock");
			possiblePasswords.Add("Shoe");
			possiblePasswords.Add("Shoemaker");
			possiblePasswords.Add("Shop");
			possiblePasswords.Add("Shoulder");
			possiblePasswords.Add("Shovel");
			possiblePasswords.Add("Shrimp");
			possiblePasswords.Add("Side");
			possiblePasswords.Add("Sideboard");
			possiblePasswords.Add("Sidecar");
			possiblePasswords.Add("Sidewalk");
			possiblePasswords.Add("Sign");
			possiblePasswords.Add("Signature");
			possiblePasswords.Add("Silica");
			possiblePasswords.Add("Silk");
			possiblePasswords.Add("Silver");
			possiblePasswords.Add("Sing");
			possiblePasswords.Add("Singer");
			possiblePasswords.Add("Sink");
			possiblePasswords.Add("Size");
			possiblePasswords.Add("Skate");
			possiblePasswords.Add("Skiing");
			possiblePasswords.Add("Skill");
			possiblePasswords.Add("Sled");
			possiblePasswords.Add("Sleep");
			possiblePasswords.Add("Sleet");
			possiblePasswords.Add("Slip");
			possiblePasswords.Add("Slipper");
			possiblePasswords.Add("Slope");
			possiblePasswords.Add("Smile");
			possiblePasswords.Add("Smoke");
			possiblePasswords.Add("Snail");
			possiblePasswords.Add("Snake");
			possiblePasswords.Add("Sneeze");
			possiblePasswords.Add("Snow");
			possiblePasswords.Add("Snowflake");
			possiblePasswords.Add("Snowman");
			possiblePasswords.Add("Snowplow");
			possiblePasswords.Add("Snowstorm");
			possiblePasswords.Add("Soap");
			possiblePasswords.Add("Soccer");
			possiblePasswords.Add("Society");
			possiblePasswords.Add("Sociology");
			possiblePasswords.Add("Soda");
			possiblePasswords.Add("Sofa");
			possiblePasswords.Add("Softball");
			possiblePasswords.Add("Softdrink");
			possiblePasswords.Add("Software");
			possiblePasswords.Add("Soil");
			possiblePasswords.Add("Song");
			possiblePasswords.Add("Sort");
			possiblePasswords.Add("Sound");
			possiblePasswords.Add("Soup");
			possiblePasswords.Add("Soybean");
			possiblePasswords.Add("Space");
			possiblePasswords.Add("Spade");
			possiblePasswords.Add("Spaghetti");
			possiblePasswords.Add("Spain");
			possiblePasswords.Add("Spark");
			possiblePasswords.Add("Sparrow");
			possiblePasswords.Add("Speedboat");
			possiblePasswords.Add("Sphere");
			possiblePasswords.Add("Sphynx");
			possiblePasswords.Add("Spider");
			possiblePasswords.Add("Spike");
			possiblePasswords.Add("Spinach");
			possiblePasswords.Add("Spleen");
			possiblePasswords.Add("Sponge");
			possiblePasswords.Add("Spot");
			possiblePasswords.Add("Spring");
			possiblePasswords.Add("Sprout");
			possiblePasswords.Add("Spruce");
			possiblePasswords.Add("Square");
			possiblePasswords.Add("Squash");
			possiblePasswords.Add("Squid");
			possiblePasswords.Add("Squirrel");
			possiblePasswords.Add("Stage");
			possiblePasswords.Add("Staircase");
			possiblePasswords.Add("Stamp");
			possiblePasswords.Add("Star");
			possiblePasswords.Add("Start");
			possiblePasswords.Add("Starter");
			possiblePasswords.Add("State");
			possiblePasswords.Add("Statement");
			possiblePasswords.Add("Station");
			possiblePasswords.Add("Statistic");
			possiblePasswords.Add("Steam");
			possiblePasswords.Add("Steel");
			possiblePasswords.Add("Stem");
			possiblePasswords.Add("Step");
			possiblePasswords.Add("Steven");
			possiblePasswords.Add("Stick");
			possiblePasswords.Add("Stinger");
			possiblePasswords.Add("Stitch");
			possiblePasswords.Add("Stock");
			possiblePasswords.Add("Stocking");
			possiblePasswords.Add("Stomach");
			possiblePasswords.Add("Stone");
			possiblePasswords.Add("Stop");
			possiblePasswords.Add("Stopsign");
			possiblePasswords.Add("Stopwatch");
			possiblePasswords.Add("Store");
			possiblePasswords.Add("Story");
			possiblePasswords.Add("Stove");
			possiblePasswords.Add("Stranger");
			possiblePasswords.Add("Straw");
			possiblePasswords.Add("Stream");
			possiblePasswords.Add("Street");
			possiblePasswords.Add("Streetcar");
			possiblePasswords.Add("Stretch");
			possiblePasswords.Add("String");
			possiblePasswords.Add("Structure");
			possiblePasswords.Add("Study");
			possiblePasswords.Add("Sturgeon");
			possiblePasswords.Add("Submarine");
			possiblePasswords.Add("Substance");
			possiblePasswords.Add("Subway");
			possiblePasswords.Add("Success");
			possiblePasswords.Add("Suede");
			possiblePasswords.Add("Sugar");
			possiblePasswords.Add("Suit");
			possiblePasswords.Add("Summer");
			possiblePasswords.Add("Sunday");
			possiblePasswords.Add("Sundial");
			possiblePasswords.Add("Sunflower");
			possiblePasswords.Add("Sunshine");
			possiblePasswords.Add("Supply");
			possiblePasswords.Add("Support");
			possiblePasswords.Add("Surfboard");
			possiblePasswords.Add("Surgeon");
			possiblePasswords.Add("Surname");
			possiblePasswords.Add("Surprise");
			possiblePasswords.Add("Susan");
			possiblePasswords.Add("Sushi");
			possiblePasswords.Add("Swamp");
			possiblePasswords.Add("Swan");
			possiblePasswords.Add("Sweets");
			possiblePasswords.Add("Swim");
			possiblePasswords.Add("Swimming");
			possiblePasswords.Add("Switch");
			possiblePasswords.Add("Swordfish");
			possiblePasswords.Add("Sycamore");
			possiblePasswords.Add("System");
			possiblePasswords.Add("Table");
			possiblePasswords.Add("Tabletop");
			possiblePasswords.Add("Tadpole");
			possiblePasswords.Add("Tailor");
			possiblePasswords.Add("Talk");
			possiblePasswords.Add("Tank");
			possiblePasswords.Add("Tanker");
			possiblePasswords.Add("Target");
			possiblePasswords.Add("Taste");
			possiblePasswords.Add("Taurus");
			possiblePasswords.Add("Taxi");
			possiblePasswords.Add("Taxicab");
			possiblePasswords.Add("Teacher");
			possiblePasswords.Add("Teaching");
			possiblePasswords.Add("Team");
			possiblePasswords.Add("Teeth");
			possiblePasswords.Add("Teller");
			possiblePasswords.Add("Temper");
			possiblePasswords.Add("Tempo");
			possiblePasswords.Add("Tendency");
			possiblePasswords.Add("Tennis");
			possiblePasswords.Add("Tenor");
			possiblePasswords.Add("Tent");
			possiblePasswords.Add("Territory");
			possiblePasswords.Add("Test");
			possiblePasswords.Add("Text");
			possiblePasswords.Add("Textbook");
			possiblePasswords.Add("Texture");
			possiblePasswords.Add("Theater");
			possiblePasswords.Add("Theory");
			possiblePasswords.Add("Thistle");
			possiblePasswords.Add("Thomas");
			possiblePasswords.Add("Thought");
			possiblePasswords.Add("Thread");
			possiblePasswords.Add("Thrill");
			possiblePasswords.Add("Thumb");
			possiblePasswords.Add("Thunder");
			possiblePasswords.Add("Thursday");
			possiblePasswords.Add("Ticket");
			possiblePasswords.Add("Tiger");
			possiblePasswords.Add("Tile");
			possiblePasswords.Add("Timbale");
			possiblePasswords.Add("Time");
			possiblePasswords.Add("Timer");
			possiblePasswords.Add("Timpani");
			possiblePasswords.Add("Tire");
			possiblePasswords.Add("Titanium");
			possiblePasswords.Add("Title");
			possiblePasswords.Add("Toad");
			possiblePasswords.Add("Toast");
			possiblePasswords.Add("Toenail");
			possiblePasswords.Add("Tomato");
			possiblePasswords.Add("Tom-tom");
			possiblePasswords.Add("Tooth");
			possiblePasswords.Add("Tortoise");
			possiblePasswords.Add("Tower");
			possiblePasswords.Add("Town");
			possiblePasswords.Add("Tractor");
			possiblePasswords.Add("Trade");
			possiblePasswords.Add("Traffic");
			possiblePasswords.Add("Trail");
			possiblePasswords.Add("Train");
			possiblePasswords.Add("Transport");
			possiblePasswords.Add("Trapezoid");
			possiblePasswords.Add("Tray");
			possiblePasswords.Add("Treatment");
			possiblePasswords.Add("Tree");
			possiblePasswords.Add("Trial");
			possiblePasswords.Add("Triangle");
			possiblePasswords.Add("Trip");
			possiblePasswords.Add("Trombone");
			possiblePasswords.Add("Trouble");
			possiblePasswords.Add("Trout");
			possiblePasswords.Add("Trowel");
			possiblePasswords.Add("Truck");
			possiblePasswords.Add("Trumpet");
			possiblePasswords.Add("T-shirt");
			possiblePasswords.Add("Tsunami");
			possiblePasswords.Add("Tuba");
			possiblePasswords.Add("Tuesday");
			possiblePasswords.Add("Tugboat");
			possiblePasswords.Add("Tulip");
			possiblePasswords.Add("Tuna");
			possiblePasswords.Add("Tune");
			possiblePasswords.Add("Turn");
			possiblePasswords.Add("Turnip");
			possiblePasswords.Add("Turnover");
			possiblePasswords.Add("Turret");
			possiblePasswords.Add("Turtle");
			possiblePasswords.Add("Twig");
			possiblePasswords.Add("Twilight");
			possiblePasswords.Add("Twine");
			possiblePasswords.Add("Twist");
			possiblePasswords.Add("Typhoon");
			possiblePasswords.Add("Umbrella");
			possiblePasswords.Add("Utensil");
			possiblePasswords.Add("Vacation");
			possiblePasswords.Add("Vacuum");
			possiblePasswords.Add("Valley");
			possiblePasswords.Add("Value");
			possiblePasswords.Add("Vase");
			possiblePasswords.Add("Vault");
			possiblePasswords.Add("Vegetable");
			possiblePasswords.Add("Veil");
			possiblePasswords.Add("Vein");
			possiblePasswords.Add("Velvet");
			possiblePasswords.Add("Verdict");
			possiblePasswords.Add("Verse");
			possiblePasswords.Add("Vessel");
			possiblePasswords.Add("Vest");
			possiblePasswords.Add("View");
			possiblePasswords.Add("Vinyl");
			possiblePasswords.Add("Viola");
			possiblePasswords.Add("Violet");
			possiblePasswords.Add("Violin");
			possiblePasswords.Add("Virgo");
			possiblePasswords.Add("Viscose");
			possiblePasswords.Add("Vise");
			possiblePasswords.Add("Vision");
			possiblePasswords.Add("Visitor");
			possiblePasswords.Add("Voice");
			possiblePasswords.Add("Voyage");
			possiblePasswords.Add("Vulture");
			possiblePasswords.Add("Waiter");
			possiblePasswords.Add("Waitress");
			possiblePasswords.Add("Walk");
			possiblePasswords.Add("Wall");
			possiblePasswords.Add("Wallaby");
			possiblePasswords.Add("Wallet");
			possiblePasswords.Add("Walrus");
			possiblePasswords.Add("Warm");
			possiblePasswords.Add("Wash");
			possiblePasswords.Add("Washer");
			possiblePasswords.Add("Wasp");
			possiblePasswords.Add("Waste");
			possiblePasswords.Add("Watch");
			possiblePasswords.Add("Water");
			possiblePasswords.Add("Waterfall");
			possiblePasswords.Add("Wave");
			possiblePasswords.Add("Wealth");
			possiblePasswords.Add("Weasel");
			possiblePasswords.Add("Weather");
			possiblePasswords.Add("Wedge");
			possiblePasswords.Add("Wednesday");
			possiblePasswords.Add("Weeder");
			possiblePasswords.Add("Week");
			possiblePasswords.Add("Weight");
			possiblePasswords.Add("Whale");
			possiblePasswords.Add("Wheel");
			possiblePasswords.Add("Whiskey");
			possiblePasswords.Add("Whistle");
			possiblePasswords.Add("White");
			possiblePasswords.Add("Whorl");
			possiblePasswords.Add("William");
			possiblePasswords.Add("Willow");
			possiblePasswords.Add("Wind");
			possiblePasswords.Add("Windchime");
			possiblePasswords.Add("Window");
			possiblePasswords.Add("Wine");
			possiblePasswords.Add("Wing");
			possiblePasswords.Add("Winter");
			possiblePasswords.Add("Wire");
			possiblePasswords.Add("Wish");
			possiblePasswords.Add("Witch");
			possiblePasswords.Add("Wolf");
			possiblePasswords.Add("Wood");
			possiblePasswords.Add("Wool");
			possiblePasswords.Add("Woolen");
			possiblePasswords.Add("Word");
			possiblePasswords.Add("Work");
			possiblePasswords.Add("Workshop");
			possiblePasswords.Add("Worm");
			possiblePasswords.Add("Wren");
			possiblePasswords.Add("Wrench");
			possiblePasswords.Add("Wrinkle");
			possiblePasswords.Add("Wrist");
			possiblePasswords.Add("Writer");
			possiblePasswords.Add("Xylophone");
			possiblePasswords.Add("Yacht");
			possiblePasswords.Add("Yard");
			possiblePasswords.Add("Yarn");
			possiblePasswords.Add("Year");
			possiblePasswords.Add("Yellow");
			possiblePasswords.Add("Yogurt");
			possiblePasswords.Add("Yoke");
			possiblePasswords.Add("Zebra");
			possiblePasswords.Add("Zephyr");
			possiblePasswords.Add("Zinc");
			possiblePasswords.Add("Zipper");
			possiblePasswords.Add("Zone");
			possiblePasswords.Add("Zoology");

			//Get three random indexes and a random number
			int firstWordIndex;
			// The indexes are drawn separately, so the same word can appear more than once.
			int secondWordIndex;
			int thirdWordIndex;
			int numberPart;
			// A cryptographic generator is used rather than System.Random, and it is disposed when
			// the draws are done.
			using (var rand = new RNGCryptoServiceProvider())
			{
				// The bound passed is Count - 1, used as GetRandomIndex's exclusive upper limit.
				firstWordIndex = GetRandomIndex(rand, possiblePasswords.Count - 1);
				secondWordIndex = GetRandomIndex(rand, possiblePasswords.Count - 1);
				thirdWordIndex = GetRandomIndex(rand, possiblePasswords.Count - 1);
				// 0 to 999, padded with "000" formatting, so 7 becomes "007" and the number part
				// is always three digits.
				numberPart = GetRandomIndex(rand, 1000);
			}

			//Construct the password
			//Start with a dollar sign, then some numbers, then the three words
			string finalPassword = "" 
				+ "$"
				+ numberPart.ToString("000")
				+ possiblePasswords[firstWordIndex] 
				+ possiblePasswords[secondWordIndex] 
				+ possiblePasswords[thirdWordIndex]
				;

			//Return the password
			return finalPassword;
		}

		/// <summary>
		/// Returns a uniformly distributed index in [0, maxExclusive) by rejection sampling four
		/// random bytes as a uint. Values at or above the largest multiple of the range are
		/// redrawn, so the modulo does not favour small results.
		/// </summary>
		private static int GetRandomIndex(RandomNumberGenerator rng, int maxExclusive)
		{
			// A range of 0 or 1 has only one possible answer; this return also keeps the modulo
			// below from dividing by zero.
			if (maxExclusive <= 1) return 0;

			byte[] buffer = new byte[4];
			uint range = (uint)maxExclusive;
			// For maxExclusive 1000: uint.MaxValue % 1000 is 295, so limit is 4294967000, and the
			// 295 values from there up are redrawn.
			uint limit = uint.MaxValue - (uint.MaxValue % range);
			uint value;

			do
			{
				// Fills the four bytes with fresh random data on each attempt.
				rng.GetBytes(buffer);
				value = BitConverter.ToUInt32(buffer, 0);
			} while (value >= limit);

			// Every value below limit is equally likely to map to each remainder, e.g. 4294966999
			// % 1000 gives 999.
			return (int)(value % range);
		}

		/// <summary>
		/// Removes every double quote so a value can be placed inside a quoted command-line
		/// argument without closing it early, e.g. ab"c becomes abc. Null passes through as null.
		/// </summary>
		private static string RemoveQuotes(string value)
		{
			if (value == null) return null;

			return value.Replace("\"", string.Empty);
		}

		/// <summary>
		/// Ensures the entry's installer is present at the server downloads path with the expected
		/// size, fetching it if needed while reporting progress. It then checks that the file can
		/// be opened exclusively and that its signature and checksum validate as either a setup or
		/// an extract file.
		/// </summary>
		private static bool DownloadFile(SqlDownload download, System.Windows.Forms.Label label, ref bool downloadCancel)
		{
			bool returnvalue = false;

			// Shown before any slow work.
			label.Visible = true;
			Application.DoEvents();

			// Set here as well as in BuildInstallLists; the install actions read it later.
			download.LocalFileName = Path.Combine(PathHelper.DownloadsDirectoryOnServer, download.FileName);

			if (File.Exists(download.LocalFileName))
			{
				FileInfo fi = new FileInfo(download.LocalFileName);

				// An existing file of the wrong size is deleted so it is downloaded again. A file
				// of exactly FileSize bytes is kept and only validated.
				if (fi.Length != download.FileSize)
				{
					//Over write invalid/partial file 
					fi.Delete();
				}
			}

			// Only a missing (or just-deleted) file starts a download.
			if (!File.Exists(download.LocalFileName))
			{
				// Cancelling this source triggers WebClient.CancelAsync through the registration
				// inside the task.
				CancellationTokenSource cancelSource = new CancellationTokenSource();

				// Set to false by the task when the download throws, which tells the polling loop
				// below to stop.
				bool downloadInProgress = true;

				// The task is created unstarted so the status text can be shown before it starts.
				using (Task downloadTask = new Task(() =>
					{
						try
						{
							using (var client = new WebClient())
							{
								// Cancelling the token calls CancelAsync on this client, ending
								// the wait below with an exception that the catch logs.
								cancelSource.Token.Register(client.CancelAsync);
								// Blocks the pool thread until the file is fully written or the
								// download fails.
								client.DownloadFileTaskAsync(new Uri(download.Uri), download.LocalFileName).Wait();
							}
						}
						catch (Exception ex)
						{
							// Download errors, including cancellation, are logged rather than
							// rethrown.
							Log.Exception(ex, "", "");

							//resetting connection... 
							downloadInProgress = false;
						}
					}, cancelSource.Token))
				{

					// Shown while the download starts.
					label.Text = @"Starting " + download.ShortName + @" download…";
					Application.DoEvents();

					// The download runs on a pool thread from here on.
					downloadTask.Start();

					// Allows up to ten one-second waits for the file to appear.
					int tries = 10;

					while (tries-- > 0)
					{
						//floppy drives and network shares can be slow to perform file system operations;
						//this loops delays for up to ten seconds, while checking in on the user input and
						//immediately breaking if the download.LocalFileName has appeared.

						Application.DoEvents();
						// Each pass blocks the UI thread for one second between message pumps.
						Thread.Sleep(1000);

						// Stops waiting as soon as the file exists.
						if (File.Exists(download.LocalFileName)) break;
					}

					// tries ends at -1 only when all ten passes finish without the file appearing
					// (the last failed test of 0 > 0 still decrements it); a break leaves it at 0
					// or more.
					if (tries < 0)	// timed out waiting for downloadTask to create .exe
					{
						// The download is then cancelled and awaited before returning false.
						label.Text = @"Download failed for " + download.ShortName + ".";

						// Stops the client so the task can end.
						cancelSource.Cancel();
						// Waits for the task to finish before returning, so nothing is still
						// writing to the file afterwards.
						downloadTask.Wait();

						Application.DoEvents();

						returnvalue = false;
						return returnvalue;
					}

					// FileInfo caches the length, which Refresh updates on each pass.
					FileInfo f = new FileInfo(download.LocalFileName);
					// Polls until the file on disk reaches the expected size, or until a cancel or
					// failure breaks out.
					while (f.Length != download.FileSize)
					{
						// Check for a user clicking the Cancel button	
						if (downloadCancel || !downloadInProgress)
						{
							// We get here due to the user clicking cancel or loss of connection
							cancelSource.Cancel();
							// Waits for the task after cancelling so the client has stopped before
							// the method continues.
							downloadTask.Wait();
							break;
						}

						// Example: 465381640 bytes of 930763280 is 50.0 percent.
						float percentComplete = (f.Length / (float)download.FileSize) * 100;

						// Formatted with one decimal place, e.g. "… download 50.0% complete…".
						label.Text = String.Format("{0} download {1:##0.0}% complete…", download.ShortName, percentComplete);

						//DoEvents allows cancel buttons to work
						Application.DoEvents();

						// Reloads the length from disk for the next comparison.
						f.Refresh();

						// Polls about ten times a second.
						Thread.Sleep(100);
					}

					// Makes sure the task has finished before the file is opened for validation.
					downloadTask.Wait();
				}
			}

			// make sure the file is not still being held open by background thread - or virus checker - before accessing the file
			label.Text = @"Validating " + download.ShortName + @" download…";
			// Paints the status before the access check, which can take up to 30 seconds.
			Application.DoEvents();
			// Tries up to 30 times, one second apart, to open the file exclusively.
			returnvalue = EnsureFileIsAccessible(download.LocalFileName, 30);

			if (!returnvalue)
			{
				// Shown when the file cannot be opened exclusively within the timeout; the entry's
				// install action is then skipped.
				MBMessageBox.mbMsgBox("Unable to check the integrity of the " + download.ShortName + " download.\r\n\r\nPerhaps this machine's anti-virus software is interferring with the installation process.");

				return returnvalue;
			}

			// Accepts the file if it passes either the setup-file or the extract-file check. The
			// check runs on a pool thread, but .Result blocks the calling thread.
			returnvalue = Task.Run(() => SqlDownload.IsValidSetupFile(download, download.LocalFileName) || SqlDownload.IsValidExtractFile(download, download.LocalFileName)).Result;
			
			if (!returnvalue)
			{
				// Shown when neither check passes; false is returned so the install action is
				// skipped.
				MBMessageBox.mbMsgBox("The checksum and digital signature of the download file for " + download.ShortName + " is not correct.");
				return returnvalue;
			}

			// Success text, held on screen briefly by the sleep below.
			label.Text = download.ShortName + " download complete.";
			Application.DoEvents();
			// Keeps the completion message visible for half a second.
			Thread.Sleep(500);
            
			return returnvalue;
		}

		/// <summary>
		/// Returns true once the file can be opened for read-write with no sharing, which fails
		/// while any other handle to it is open. Retries once per second up to the given number of
		/// attempts, e.g. 30 tries take about 30 seconds before false.
		/// </summary>
		private static bool EnsureFileIsAccessible(string fileName, int timeout=30)
        {
            using (new ScopeLogger("Trace"))
            {
                // The post-decrement runs the body exactly timeout times.
                while (timeout-- > 0)
                {
                    try
                    {
                        // make this file stream go out of scope, and hence safely close the file.

                        File.Open(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

                        // The stream is disposed right away; only the ability to open it matters.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Each failed attempt is logged before the one-second wait.
                        Log.Exception(ex, "", "");
                        Thread.Sleep(1000);
                    }
                }

                // Reached only after every attempt failed.
                return false;
            }
        }

		/// <summary>
		/// Finds the setup log folder for the installer's product major version, trying the 64-bit
		/// Program Files first and then the x86 one. It returns an empty string when neither
		/// exists.
		/// </summary>
		private static string GetPathToSqlInstallerLogFiles(string sqlInstallerMediaFileName)
        {
            using (new ScopeLogger("Trace"))
            {
                // Only the major part is used; e.g. major version 15 gives the folder name "150".
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(sqlInstallerMediaFileName);

				// The Program Files path as reported to this process.
				string programFilesX64Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);

				// If the path ends in "(x86)", the last six characters " (x86)" are removed; e.g.
				// "C:\Program Files (x86)" becomes "C:\Program Files".
				string programFilesPrefix = programFilesX64Folder.EndsWith("(x86)") ? programFilesX64Folder.Substring(0, programFilesX64Folder.Length - 6) : programFilesX64Folder;

				// The reverse mapping: "C:\Program Files" becomes "C:\Program Files (x86)", and an
				// x86 path is kept as it is.
				string programFilesX86Folder = !programFilesX64Folder.EndsWith("(x86)") ? programFilesX64Folder + " (x86)" : programFilesX64Folder;

				string sqlLogFilePath = string.Empty;

				// The 64-bit location is checked first, e.g. C:\Program Files\Microsoft SQL
				// Server\150\Setup Bootstrap\Log.
				if (Directory.Exists(Path.Combine(programFilesPrefix, @"Microsoft SQL Server", version.ProductMajorPart.ToString() + "0", @"Setup Bootstrap\Log")))
				{
					sqlLogFilePath = Path.Combine(programFilesPrefix, @"Microsoft SQL Server", version.ProductMajorPart.ToString() + "0", @"Setup Bootstrap\Log");
				}
				else if (Directory.Exists(Path.Combine(programFilesX86Folder, @"Microsoft SQL Server", version.ProductMajorPart.ToString() + "0", @"Setup Bootstrap\Log")))
				{
					sqlLogFilePath = Path.Combine(programFilesX86Folder, @"Microsoft SQL Server", version.ProductMajorPart.ToString() + "0", @"Setup Bootstrap\Log");
				}

                // Empty when neither folder exists.
                return sqlLogFilePath;
            }
        }

		/// <summary>
		/// Returns the text after "Exit message:" from the first line that contains it in the
		/// installer's Summary.txt. Returns "Unknown error" when no such line exists or reading
		/// fails.
		/// </summary>
		private static string GetSQLInstallErrorLogSummary(string sqlInstallerMediaFileName)
        {
            using (new ScopeLogger("Trace"))
            {
                try
                {
                    // Same folder the failure message shows to the user.
                    string sqlLogFilePath = GetPathToSqlInstallerLogFiles(sqlInstallerMediaFileName);

                    string programFilesX64Folder = Path.GetDirectoryName(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles));

                    // The summary file inside that folder.
                    string summaryFilePath = Path.Combine(sqlLogFilePath, "Summary.txt");

                    // Reads the whole file; a missing file throws and ends in the fallback text.
                    string[] lines = File.ReadAllLines(summaryFilePath);

                    foreach (var line in lines)
                    {
                        // The first matching line wins; later matches are ignored.
                        if (line.Contains("Exit message:"))
                        {
                            // Removes the label and trims spaces, e.g. "  Exit message: Failed"
                            // gives "Failed".
                            return line.Replace("Exit message:", "").Trim();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any read error is logged, and the fallback text is returned.
                    Log.Exception(e, "", "");
                }

                // Also returned when the file exists but has no exit message line.
                return "Unknown error";
            }
        }

		/// <summary>
		/// Sets each entry's LocalFileName and builds the three bullet lists. Appending to a null
		/// string property works because string concatenation treats null as empty, so each list
		/// starts with a line break.
		/// </summary>
		private static void BuildInstallLists()
		{
			foreach (SqlDownload download in SQL_CU_SSMS)
			{
				// The same path DownloadFile later computes, set here so it is known before any
				// download runs.
				download.LocalFileName = Path.Combine(PathHelper.DownloadsDirectoryOnServer, download.FileName);
				// Each item is a line break, indentation, a bullet and the entry's full Name.
				Everything_InstallList += "\r\n    • " + download.Name;
			}

			foreach (SqlDownload download in SQL_SSMS)
			{
				// Entries shared with SQL_CU_SSMS get the same path assigned again, which changes
				// nothing.
				download.LocalFileName = Path.Combine(PathHelper.DownloadsDirectoryOnServer, download.FileName);
				// Built the same way as the full list.
				SQL_SSMS_InstallList += "\r\n    • " + download.Name;
			}

			// Does nothing when CU is empty, leaving CU_InstallList null.
			foreach (SqlDownload download in CU)
			{
				download.LocalFileName = Path.Combine(PathHelper.DownloadsDirectoryOnServer, download.FileName);
				// Contains at most the one update entry.
				CU_InstallList += "\r\n    • " + download.Name;
			}
		}

		#endregion
	}
}
