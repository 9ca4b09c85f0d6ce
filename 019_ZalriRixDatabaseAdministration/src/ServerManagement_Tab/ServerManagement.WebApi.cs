/*
 * Backs the web API, proxy and SQL Server instance parts of the server management control: it
 * tests, starts, stops and restarts the web site and the AADAP connector service, and it checks
 * the user's input before an instance is created or removed, companies are moved, or mobile apps
 * are set up. Helpers then configure a new instance, drop a company from the connected server,
 * copy logins and delete an instance's leftover files. LoadLocalServers fills the shared
 * AllLocalInstanceNames and ValidSage100ConLocalServers lists, which the validators and
 * PopulateServersList read and UpdateServerAndInstanceLists keeps sorted. Each button handler
 * disables the controls while it works, then reads the status again and redraws the buttons and
 * labels from it.
 */
namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;
    using Sage.Diagnostics;
    using NorveTor.SharedBetweenClientAndServer_v1;
    using ZalriRix.DatabaseAdministration.Common;
    using ZalriRix.Messaging;
    using Sage.Settings;
    using SMB.DatabaseAdministration;
    #region Global Declarations
    public partial class ServerManagement : UserControl {
        #endregion Global Declarations
        #region btnTestApi
        /// <summary>
        /// Runs the API test on a pool thread so the form stays responsive, then reports the result
        /// in lblOutput. The controls are disabled for the whole test and enabled again before the
        /// result is shown.
        /// </summary>
        private async void btnTestApi_Click(object sender, EventArgs e) {
            using (new ScopeLogger()) {
                Cursor = Cursors.WaitCursor;
                SetControlsEnablement(false);
                // Refresh repaints the label at once, so the message is visible before the test
                // starts.
                this.lblOutput.Text = "Testing server API...";
                this.lblOutput.Refresh();

                // The lambda below writes into this local, and it is read only after the await, so
                // the test has finished writing it by then.
                bool isSuccessful = false;
                Cursor = Cursors.WaitCursor;

                // TestApi blocks on Wait and sleeps for half a second, so it runs on a pool thread
                // and not on the UI thread.
                await System.Threading.Tasks.Task.Run(action: () => isSuccessful = TestApi());

                // After the await, execution is back on the UI thread, where WinForms controls may
                // be changed, so the cursor and labels are set here.
                Cursor = Cursors.Default;
                SetControlsEnablement(true);

                if (isSuccessful) {
                    this.lblOutput.Text = "Server API responded as expected";
                } else {
                    this.lblOutput.Text = "Server API failed to respond. Check logs for more information.";
                }
                this.lblOutput.Refresh();
            }
        }
        /// <summary>
        /// Calls the "/api/test" endpoint on this machine with throwaway values and returns whether
        /// it answered as TestAPICall expects.
        /// </summary>
        private bool TestApi() {
            using (new ScopeLogger()) {
                // The company name is a new GUID and the API key is freshly generated on every
                // run, so no two tests send the same values. The host and port point at the local
                // site.
                TestWebAPI.Parameters parameters = new TestWebAPI.Parameters() {
                    Protocol = "http",
                    Host = System.Environment.MachineName,
                    Port = WebsitePort,
                    CompanyName = Guid.NewGuid().ToString(),
                    Authorization = "TestAPI",
                    ApiKey = NorveTor.SharedBetweenClientAndServer_v1.Helpers.ApiKey.Generate(),
                    Email = "testing@vendor.example",
                };

                // Any exception thrown by the action is handled inside TestAPICall; this catch
                // only sees failures that escape it, logs them and turns them into false.
                try {
                    return TestAPICall("/api/test", parameters,
                        action: () => { TestWebAPI.Test.GetAsync(parameters).Wait(); }
                    );
                }
                catch (Exception ex) {
                    Log.Exception(ex);
                }
                // This line is reached only after an exception has been logged.
                return false;
            }
        }
        /// <summary>
        /// Returns true when the action completes with no exception. It also returns true when
        /// the exception carries feedback codes and every one is 2011 or 2013. If any other code
        /// appears, or none, it returns false and logs each other code.
        /// </summary>
        private bool TestAPICall(string endpointName, TestWebAPI.Parameters parameters, Action action) {
            // The name is given to whichever thread calls this method; when called through
            // btnTestApi_Click, that is the pool thread started by Task.Run.
            Log.SetCurrentThreadName("WebAPI Tester");

            using (new ScopeLogger()) {
                // Starts as true, so an action that throws nothing counts as success.
                bool returnValue = true;
                try {
                    // The half-second pause always comes before the action, even when the service
                    // is already running.
                    System.Threading.Thread.Sleep(millisecondsTimeout: 500);//Allow for service to spin up.
                    action.Invoke();
                }
                catch (Exception ex) {
                    // An exception that yields no feedback codes at all is a failure.
                    IEnumerable<FeedbackCode> codes = FeedbackCode.GetCodesFromException(exception: ex);
                    // No codes at all gives false. With codes present, the loop below decides.
                    returnValue = codes.Any();
                    // With codes [2011, 2013] the result stays true and each code logs a detail
                    // line. With [2011, 500], the 500 sets it to false, and the exception and that
                    // code are logged.
                    foreach(FeedbackCode code in codes) {
                        if (code.Number == 2011 || code.Number == 2013) {
                            returnValue &= true;
                            string message = $"WebAPI endpoint “{endpointName}” responded as expected.";
                            Log.Detail(message);
                        }
                        else {
                            returnValue = false;
                            Log.Exception(ex);
                            Log.Error(code);
                        }
                    }
                }

                // Every failure, whether an unexpected code or an exception without codes, also
                // writes one error line naming the endpoint.
                if (!returnValue) {
                    string message = $"WebAPI endpoint “{endpointName}” failed.";
                    Log.Error(message);
                }

                return returnValue;
            } // scope
        }

        #endregion Location
        #region Restart AADAP & Stop/Start IIS
        /// <summary>
        /// Unlike the test button, this handler restarts the service on the UI thread, so the form
        /// does not respond until the restart call returns.
        /// </summary>
        private void btnRestartAadap_Click(object sender, EventArgs e) {
            using (new ScopeLogger()) {
                lblOutput.Text = "Restarting the Microsoft AADAP Connector service...";
                lblOutput.Refresh();
                this.Cursor = Cursors.WaitCursor;
                SetControlsEnablement(false);

                // Success is not taken from this call; it is judged by the status read after it.
                SetupWebApi.RestartAadapService(AadapServiceName);

                Cursor = Cursors.Default;
                SetControlsEnablement(true);

                // The service status is read again, so the label shows the real state after the
                // restart attempt. Only Running counts as restarted.
                SetupWebApi.WebsiteStatus aadapServiceStatus = SetupWebApi.GetServiceStatus(serviceName: AadapServiceName);
                this.lblAadapStatus.Text = GetWebsiteStatusDescription(status: aadapServiceStatus);
                this.lblAadapStatus.Refresh();

                if (aadapServiceStatus == SetupWebApi.WebsiteStatus.Running) {
                    this.lblOutput.Text = "Microsoft AADAP Connector service restarted";
                } else {
                    this.lblOutput.Text = "Failed to restart the Microsoft AADAP Connector service";
                }
                lblOutput.Refresh();
            }
        }
        /// <summary>
        /// The button toggles: it stops the site when it is Running and starts it when it is
        /// Stopped. Any other status changes nothing but the button states.
        /// </summary>
        private void btnStopStartApi_Click(object sender, EventArgs e) {
            using (new ScopeLogger()) {
                this.lblOutput.Text = string.Empty;
                this.lblOutput.Refresh();

                SetupWebApi.WebsiteStatus websiteStatus = SetupWebApi.GetWebsiteStatus(websiteName: WebsiteName);

                if (websiteStatus == SetupWebApi.WebsiteStatus.Running) {
                    // Answering No returns before anything is changed, so the buttons and status
                    // label keep their previous state.
                    if (MBMessageBox.mbMsgBox("Stopping the server API will block all mobile users from connecting to the server.\n\nDo you want to continue?", Buttons: 0x4 + 0x100) == MBMessageBox.mbNo) {
                        return;
                    }
                    // The result of StopWebsite only picks the message. The button state comes
                    // from the status read again at the end.
                    if (SetupWebApi.StopWebsite(websiteName: WebsiteName)) {
                        this.lblOutput.Text = "Server API stopped";
                        this.lblOutput.Refresh();
                    } else {
                        this.lblOutput.Text = "Failed to stop the server API";
                        this.lblOutput.Refresh();
                    }
                } else if (websiteStatus == SetupWebApi.WebsiteStatus.Stopped) {
                    if (SetupWebApi.StartWebsite(websiteName: WebsiteName)) {
                        this.lblOutput.Text = "Server API started";
                        this.lblOutput.Refresh();
                    } else {
                        this.lblOutput.Text = "Failed to start the server API";
                        this.lblOutput.Refresh();
                    }
                }

                // Re-reading the status makes the button text, its enablement and the label follow
                // the actual site state, even if the stop or start call failed.
                websiteStatus = SetupWebApi.GetWebsiteStatus(websiteName: WebsiteName);
                SetStopStartApiAndTestButtonsAndStatus(status: websiteStatus);
            }
        }
        /// <summary>
        /// Both proxy buttons are usable for every status except NotInstalled. The label is redrawn
        /// on every call.
        /// </summary>
        private void SetAadapButtonAndStatus(SetupWebApi.WebsiteStatus serviceStatus) {
            using (new ScopeLogger()) {
                if (serviceStatus == SetupWebApi.WebsiteStatus.NotInstalled) {
                    this.btnRestartAadap.Enabled = false;
                    this.btnTestEndpoint.Enabled = false;
                }
                else {
                    this.btnRestartAadap.Enabled = true;
                    this.btnTestEndpoint.Enabled = true;
                }
                this.lblAadapStatus.Text = GetWebsiteStatusDescription(status: serviceStatus);
                this.lblAadapStatus.Refresh();
            }
        }
        /// <summary>
        /// Running turns the button into "Stop" and enables Test and the IIS log. Stopped turns it
        /// into "Start" and disables those two. Any other status also shows "Start", but disables
        /// all three.
        /// </summary>
        private void SetStopStartApiAndTestButtonsAndStatus(SetupWebApi.WebsiteStatus status) {
            using (new ScopeLogger()) {

                if (status == SetupWebApi.WebsiteStatus.Running) {
                    // Toggle button and toolTip to “Stop”
                    this.btnStopStartApi.Text = "Stop Server API";
                    toolTip1.SetToolTip(control: btnStopStartApi, caption: "Stop the server API to block communication from mobile apps");
                    this.btnStopStartApi.Enabled = true;

                    this.btnTestApi.Enabled = true;
                    this.btnOpenIISLog.Enabled = true;
                }
                else if (status == SetupWebApi.WebsiteStatus.Stopped) {
                    // Toggle button and toolTip to “Start”
                    this.btnStopStartApi.Text = "Start Server API";
                    toolTip1.SetToolTip(control: btnStopStartApi, caption: "Start the server API to re-enable communication from mobile apps");
                    this.btnStopStartApi.Enabled = true;

                    this.btnTestApi.Enabled = false;
                    this.btnOpenIISLog.Enabled = false;
                }
                else {
                    this.btnStopStartApi.Text = "Start Server API";
                    toolTip1.SetToolTip(control: btnStopStartApi, caption: "Start the server API to re-enable communication from mobile apps");
                    this.btnStopStartApi.Enabled = false;

                    this.btnTestApi.Enabled = false;
                    this.btnOpenIISLog.Enabled = false;
                }

                this.lblWebsiteStatus.Text = GetWebsiteStatusDescription(status);
                this.lblWebsiteStatus.Refresh();
            }
        }

        /// <summary>
        /// NotInstalled is written as "Not Installed"; every other value shows its enum name, for
        /// example Running gives "Running".
        /// </summary>
        private string GetWebsiteStatusDescription(SetupWebApi.WebsiteStatus status) {
            using (new ScopeLogger()) {
                string statusDescription;
                if (status == SetupWebApi.WebsiteStatus.NotInstalled) {
                    statusDescription = "Not Installed";
                }
                else {
                    statusDescription = status.ToString();
                }
                return statusDescription;
            }
        }
        #endregion Stop API/IIS
        #region Validation Methods
        /// <summary>
        /// Two checks: the whole name may hold only letters, digits, "_" and "$", and its first
        /// character must be a letter or "_". "SQL$2" passes both, "2SQL" fails the second, and
        /// "MY-SQL" fails the first. The name must not be empty, because name[0] is read;
        /// IsInstanceCreationValid rejects empty names before calling this.
        /// </summary>
        private bool IsValidInstanceName(string name) {
            using (new ScopeLogger()) {
                // Conditions of [a valid] instance name are those...
                //  where it can only contain characters, numbers, underscores (_) or dollar signs ($)
                //  begins with either a character or an underscore(_).
                //  It is assumed that this value is in all caps
                string regex = @"^[a-zA-Z0-9_\$]*$";
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(regex);

                if (rx.IsMatch(name)) {
                    // This pattern has no anchors, but it is matched against a one-character
                    // string, so it only checks that first character.
                    string regexStartingCharacter = @"[a-zA-Z_]";
                    System.Text.RegularExpressions.Regex rx2 = new System.Text.RegularExpressions.Regex(regexStartingCharacter);

                    if (rx2.IsMatch(name[0].ToString())) {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Compares in upper case, so "sql1" matches an existing "SQL1". The list searched is the
        /// one LoadLocalServers and UpdateServerAndInstanceLists maintain.
        /// </summary>
        private bool IsExistingInstanceName(string name) {
            using (new ScopeLogger()) {
                foreach (string instance in AllLocalInstanceNames) {
                    if (instance.ToUpper() == name.ToUpper()) {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// The checks run in a fixed order, and the first one that fails shows a message, moves
        /// focus to the field at fault and returns false. Only when every check passes, or the user
        /// accepts the older-version warning, does it return true.
        /// </summary>
        private bool IsInstanceCreationValid() {
            using (new ScopeLogger()) {
                //  1. make sure user entered text in the Server Name (instanceName) textbox
                string instanceName = this.txtServerName.Text.Trim().ToUpper();
                if (instanceName.Length == 0) {
                    Messaging.MBMessageBox.mbMsgBox("You need to first enter a name for the new SQL Server.");
                    this.txtServerName.Focus();
                    return false;
                }

                //  2. make sure instanceName is valid server instance name
                if (!IsValidInstanceName(name: instanceName)) {
                    Messaging.MBMessageBox.mbMsgBox("The name you entered is not valid for a SQL Server.\n\nSQL Server names can consist only of characters, numbers, underscores (_) and dollar signs ($).\n\nAdditionally, the name needs to begin with either a letter or an underscore.");
                    this.txtServerName.Focus();
                    return false;
                }

                //  3. make sure instanceName doesn't already exist
                if (IsExistingInstanceName(name: instanceName)) {
                    // The message lists every known local instance name, one per indented line, so
                    // the user can pick a name that is not taken.
                    System.Text.StringBuilder sb = new System.Text.StringBuilder("The name you entered for the new SQL Server already exists.\n\nThe following SQL Servers exist on this machine:\n\n");
                    foreach (string instance in AllLocalInstanceNames) {
                        sb.Append("     " + instance + "\n");
                    }
                    Messaging.MBMessageBox.mbMsgBox(sb.ToString());
                    this.txtServerName.Focus();
                    return false;
                }

                //  4. make sure a valid install file is specified and that it's for the same or newer version
                if (!System.IO.File.Exists(path: this.txtFileLocation.Text)) {
                    Messaging.MBMessageBox.mbMsgBox("Unable to find the specified setup file '" + txtFileLocation.Text + "'.");
                    this.txtFileLocation.Focus();
                    return false;
                }
                else {
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(fileName: txtFileLocation.Text);
                    // To be accepted, the file must report the Microsoft company name, a product
                    // major version of at least 11, and a product name that begins with "Microsoft
                    // SQL Server".
                    if (fileVersionInfo.CompanyName != "Microsoft Corporation" || fileVersionInfo.ProductMajorPart < 11 || !fileVersionInfo.ProductName.StartsWith("Microsoft SQL Server")) {
                        Messaging.MBMessageBox.mbMsgBox("The specified setup file is not a valid Microsoft SQL Server installation for Sage 100 Contractor.");
                        this.txtFileLocation.Focus();
                        return false;
                    }

                    // This is compared with the version of the server the tool is connected to
                    // now.
                    Version currentServerVersion = Program.ConnectedServer.GetVersion();

                    // Only the major parts are compared. A file with major 13 against a connected
                    // server with major 15 brings up the warning; equal majors, or a newer file,
                    // pass without asking.
                    if (fileVersionInfo.ProductMajorPart < currentServerVersion.Major) {
                        string fileDescription = RENBEREN.Database.MinimumSQLServerVersion.GetDescription(new Version(fileVersionInfo.ProductVersion));
                        string currentServerDescription = RENBEREN.Database.MinimumSQLServerVersion.GetDescription(currentServerVersion);
                        string message = "WARNING: The specified setup file is for an older version of Microsoft SQL Server than the one you're currently using.\n\n" +
                                            $"The setup file is for {fileDescription};\nyou're currently using {currentServerDescription}.\n\n" +
                                            $"Do you want to install from this setup file?";

                        // Any answer other than No goes on, and the method returns true.
                        if (MBMessageBox.mbMsgBox(message, Buttons: 0x4 + 0x100) == MBMessageBox.mbNo) {
                            this.txtFileLocation.Focus();
                            return false;
                        }
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// Checks the instance chosen in cmbSqlServers. InstanceNameToRemove is set only when every
        /// check passes.
        /// </summary>
        private bool IsInstanceRemovalValid() {
            using (new ScopeLogger()) {
                // It is cleared first, so a failed check never leaves the name from an earlier run
                // in place.
                InstanceNameToRemove = string.Empty;

                //  1. make sure the connection to the selected server instance is open and we create a new server object for that instance.
                using (NorveTor.SQL.Server server = ZalriRix.DatabaseAdministration.Common.SharedUtilities.GetOtherServer(cmbSqlServers.Text)) {
                    if (server == null) {
                        MBMessageBox.mbMsgBox("Unable to connect to the selected server '" + cmbSqlServers.Text + "'.");
                        return false;
                    }

                    //  2. make sure the connection to the selected server instance has no databases other than the default datbases that are part of the instance.
                    System.Collections.Generic.List<string> dbNames = server.EnumerateNonSystemDatabases();
                    // SageApplicationTelemetry does not count as a user database.
                    // [SageApplicationTelemetry] alone passes; [A, SageApplicationTelemetry] fails
                    // with "one database"; [A, B] fails with "2 databases".
                    if (dbNames.Count > 0) {
                        if (!(dbNames.Count == 1 && dbNames[0] == "SageApplicationTelemetry")) {
                            int cnt = dbNames.Count;
                            if (dbNames.Contains("SageApplicationTelemetry")) {
                                cnt--;
                            }

                            string countString = string.Empty;
                            if (cnt == 1) {
                                countString = "one database";
                            } else {
                                countString = cnt.ToString() + " databases";
                            }
                            Messaging.MBMessageBox.mbMsgBox("Unable to delete the selected SQL Server instance. It contains " + countString + "; only empty instances can be removed.");
                            return false;
                        }
                    }

                    //  3. make sure the correct setup filename is selected (based on the major version for the sql server instance we're trying to remove)
                    if (!System.IO.File.Exists(path: this.txtFileLocation.Text)) {
                        Messaging.MBMessageBox.mbMsgBox("Unable to find the specified setup file '" + txtFileLocation.Text + "'.");
                        this.txtFileLocation.Focus();
                        return false;
                    }
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(fileName: txtFileLocation.Text);
                    // Removal needs a setup file with exactly the instance's major version,
                    // whether newer or older. The message describes both versions through
                    // GetDescription.
                    if (fileVersionInfo.ProductMajorPart != server.GetVersion().Major) {
                        Messaging.MBMessageBox.mbMsgBox("Unable to use the designated SQL Server setup file to remove the selected SQL Server instance. The setup file needs to be the same version as the instance to remove.\n\nYou have selected to remove an instance of " + RENBEREN.Database.MinimumSQLServerVersion.GetDescription(server.GetVersion()) + ", but the setup file is for " + RENBEREN.Database.MinimumSQLServerVersion.GetDescription(new Version(fileVersionInfo.ProductVersion)) + ".");
                        return false;
                    }

                    // The name stored is the instance name the server object reports, not the text
                    // typed in the combo box.
                    InstanceNameToRemove = server.InstanceName;
                } //end of using statement for server
                return true;
            }
        }
        /// <summary>
        /// Checks the company selection, the target server, its version and, for nightly tasks, the
        /// account to run them under. Each failure shows a message and returns false.
        /// </summary>
        private bool IsMoveCompaniesValid() {
            using (new ScopeLogger()) {
                //  1. make sure the user has selected a company or companies to move
                if (smbListView1.CheckedItems.Count == 0) {
                    Messaging.MBMessageBox.mbMsgBox("You need to first select a company or companies to move.");
                    smbListView1.Focus();
                    return false;
                }

                //  2. make sure user has selected a SQL Server to which to move the companies
                if (cmbSqlServers.Text.Length == 0) {
                    string companyString = "companies";
                    if (smbListView1.CheckedItems.Count == 1) {
                        companyString = "company";
                    }
                    Messaging.MBMessageBox.mbMsgBox("You need to first select a SQL Server to which to move the selected " + companyString + ".");
                    this.cmbSqlServers.Focus();
                    return false;
                }

                //  3. make sure the connection to the selected server instance is open and we create a new server object for that instance.
                using (NorveTor.SQL.Server otherServer = ZalriRix.DatabaseAdministration.Common.SharedUtilities.GetOtherServer(cmbSqlServers.Text)) {
                    if (otherServer == null) {
                        Messaging.MBMessageBox.mbMsgBox("Unable to connect to the selected server '" + cmbSqlServers.Text + "'.");
                        return false;
                    }

                    //  4. to make sure the selected server instances we're sending the companies to is the same or a newer version
                    Version currentServerVersion = Program.ConnectedServer.GetVersion();
                    Version otherServerVersion = otherServer.GetVersion();
                    // An older target is refused only when its GetDescription text differs from
                    // the current server's. An older version with the same description is
                    // accepted.
                    if (otherServerVersion < currentServerVersion) {
                        if (RENBEREN.Database.MinimumSQLServerVersion.GetDescription(otherServerVersion) != RENBEREN.Database.MinimumSQLServerVersion.GetDescription(currentServerVersion)) {
                            Messaging.MBMessageBox.mbMsgBox("Unable to move companies to an older version of SQL Server.\n\nThese databases are currently in " + RENBEREN.Database.MinimumSQLServerVersion.GetDescription(currentServerVersion) + " but the selected server '" + cmbSqlServers.Text + "' is " + RENBEREN.Database.MinimumSQLServerVersion.GetDescription(otherServerVersion) + ".");
                            return false;
                        }
                    }

                    //  5. if creating nightly task then make sure user has supplied a username and password
                    if (chkCreateNightlyTaskOnMove.Checked) {
                        // A null result is treated like false, so the current Windows account is
                        // used for the nightly task in both cases.
                        bool? sysAccountVerify = otherServer.VerifyLoginForSystemAccount();
                        if (!(sysAccountVerify.HasValue && sysAccountVerify.Value)) {// the sql server does not allow sa for nighty tasks.
                            string userAccount = string.Empty;
                            if (string.IsNullOrEmpty(Environment.UserDomainName)) {
                                userAccount = Environment.UserName;
                            } else {
                                userAccount = Environment.UserDomainName + "\\" + Environment.UserName;
                            }
                            TaskManager.userAccountForTasks = userAccount;
                            // The password dialog is shown only when no password is stored yet.
                            // Closing it with anything other than OK stops the move.
                            if (string.IsNullOrEmpty(TaskManager.userAccountPassword)) {
                                using (AccountPassword dlg = new AccountPassword()) {
                                    dlg.ShowDialog(owner: this);
                                    if (dlg.DialogResult != DialogResult.OK) {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// The text on btnDoIt says which step the button performs, so the checks are picked by
        /// comparing it with the three DoItButtonText constants. Any other text needs no check and
        /// returns true.
        /// </summary>
        private bool IsEnableMobileAppsValid() {
            // To request Azure AD access, the license must include the Mobility module. The form's
            // window handle is passed to the licensing call.
            if (btnDoIt.Text == DoItButtonText_RequestAzureAD) {
                LicensingHelper.ModuleEntitlement moduleEntitlement = LicensingHelper.ModuleManager.GetModulesFromEntitlement(false, true, this.FindForm().Handle);
                if (!moduleEntitlement.Mobility) {
                    string errorMessage = "Sage mobile apps are not available with your product license. ";
                    errorMessage += "To purchase or learn more about Sage mobile apps, please contact your local Sage 100 Contractor Business Partner ";
                    errorMessage += "or call Sage 100 Contractor Sales toll-free at 1-800-555-0100.";
                    errorMessage += "\n\n";
                    errorMessage += "If you have purchased Sage mobile apps and need assistance, please contact Sage 100 Contractor Customer Support.";
                    Messaging.MBMessageBox.mbMsgBox(errorMessage);
                    return false;
                }
            } else if (btnDoIt.Text == DoItButtonText_InstallProxy) {
                // The install is refused while Windows waits for a restart, before any question is
                // asked.
                if (Sage.Environment.OS.UpdateRestartRequired()) {
                    Messaging.MBMessageBox.mbMsgBox("Before you can install AADAP, Windows needs to restart this machine." + Environment.NewLine + Environment.NewLine
                        + "After restarting the machine, install any pending Windows Updates, and restart once more.");
                    return false;
                }
                var minPowershellVersion = new Version(5, 1, 1, 1);
                if (Sage.Environment.Powershell.GetVersion() < minPowershellVersion) {
                    Messaging.MBMessageBox.mbMsgBox($"Powershell version {minPowershellVersion} or later is required to install the proxy.");
                    return false;
                }
                string message = "AADAP installation can take up to 30 minutes, and in some cases you might need to restart your computer as part of the process." +
                                "\n\nDo you want to continue?";
                if (Messaging.MBMessageBox.mbMsgBox(message, Buttons: 0x4) == MBMessageBox.mbNo) {
                    return false;
                }
                // The extra warning appears only when the connector service is already installed
                // and the shared "AADAPInstalledBySage" setting is not set.
                if (Sage.Environment.Service.IsServiceInstalled(AadapServiceName) && !Sage.Settings.Shared.IsSet("AADAPInstalledBySage")) {
                    if (Messaging.MBMessageBox.mbMsgBox("The Microsoft AAD Application Proxy Connector service (WAPCSvc) is already installed on this machine." + Environment.NewLine + Environment.NewLine
                        + "If Database Administration reconfigures this service for Sage 100 Contractor Mobile apps, the service might no longer work for the application that originally installed it." + Environment.NewLine + Environment.NewLine
                        + "Do you want to continue?", Buttons: 0x4 + 0x100) == MBMessageBox.mbNo) {
                        return false;
                    }
                }
            } else if (btnDoIt.Text == DoItButtonText_UninstallProxy) {
                // Uninstalling needs only this confirmation; answering No cancels it.
                string message = "If you uninstall the proxy service, users will not be able to use their Sage mobile apps.\n\n"
                               + "Do you want to uninstall the proxy service for Sage mobile apps?";
                if (Messaging.MBMessageBox.mbMsgBox(message, Buttons: 0x4 + 0x100) == MBMessageBox.mbNo) {
                    return false;
                }
            }
            return true;
        }
        #endregion Validation Methods
        #region Helper Methods
        /// <summary>
        /// Connects to the new local instance as sa and applies the network, connection, memory,
        /// trace flag, firewall and tempdb settings. Each step runs only if a connection succeeds
        /// within 10 seconds.
        /// </summary>
        private void ConfigureNewServer(string instanceName, string saPassword) {
            using (new ScopeLogger()) {
                // 1. Create a ServerConnection object for the new server instance.
                using (NorveTor.SQL.Server newServer = new NorveTor.SQL.Server(Environment.MachineName + "\\" + instanceName, "sa", saPassword, NorveTor.SQL.Server.Language.English)) {
                    try {
                        // If the connection attempt fails, every step is skipped, but the finally
                        // block still restarts the service.
                        if (newServer.ConnectionPossible(timeOutInSeconds: 10)) {
                            // 2. Turn on/off Allow remote connections via TCP/IP
                            if (!AllowRemoteAccess_Control.Checked) {
                                newServer.SetTCPIPEnabled(enabled: false, restartSQL: true);
                            }

                            // 3. Set the connection string Encrypt setting (ignore the trust setting)
                            NorveTor.SQL.ConnectionSettings csb = new NorveTor.SQL.ConnectionSettings(csb: ZalriRix.DatabaseAdministration.Common.DatabaseManager.GetCSB());
                            csb.DataSource = newServer.DataSource;
                            csb.Encrypt = Encrypt_Control.Checked;

                            // 4. Write the connection settings file
                            Common.DatabaseManager.SetCSB(server: newServer, settings: csb);

                            // 5. Set or remove the RestrictedApplications file.
                            // To determine the Xml file to save we need to do this after the instance name has been set for the new server!
                            SaveRestrictedApplicationsFile(newServer.InstanceName);

                            // 6. Set or remove SQL Connection limits.
                            // Since this just inserts or removes a row from a table, there's not much time window between one connection being opened and the next being closed, which should avoid the haze seen when other connection limits are applied.
                            if (LimitSysAdminLocalMachine_CheckBox.Checked || RestrictAccess_CheckBox.Checked) {
                                // The path passed here is the same "_RestrictedApplications.xml"
                                // file that RemoveInstanceXmlFiles deletes when the instance is
                                // removed.
                                newServer.LimitSQLConnections(System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.SettingsDirectoryOnServer, newServer.InstanceName + "_RestrictedApplications.xml"), LimitSysAdminLocalMachine_CheckBox.Checked, RestrictAccess_CheckBox.Checked);
                            } else {
                                newServer.RemoveConnectionLimits();
                            }

                            // 7. Set the SQL memory size
                            newServer.SetSQLMemorySize(sizeInMB: Program.ConnectedServer.GetSQLMemorySize(), restartSQL: false);

                            // 8. Add trace flag 272
                            newServer.SetTraceFlag(flagNumber: 272, restartSQL: false);

                            // 9. Add firewall exceptions
                            newServer.CreateFirewallExceptionsForSQLServer();

                            // 10. Create a folder for the company databases.
                            string databaseCompanyDirectory = NorveTor.Database.Server_Extensions.CreateDatabaseCompanyDirectory(newServer);

                            // 11. Move TempDB database location
                            newServer.MoveTempDatabaseLocation(path: databaseCompanyDirectory);
                        }
                    } catch (Exception ex) {
                        // An exception ends the remaining steps and is logged, not rethrown, so
                        // the caller cannot tell which steps ran.
                        Log.Exception(ex);
                    } finally {
                        // 12. Restart local sql server service
                        // Must be done last since the restart will release the database files locks
                        newServer.StopLocalSQLService();
                        newServer.StartLocalSQLService();
                    }
                } //end of using statement for server
            }
        }
        /// <summary>
        /// Drops the company only if CompanyShareDeletable allows it. Then the scheduled task, the
        /// entry in the database list and the entries in users' cache files are removed, and it
        /// returns true. Otherwise nothing is changed and it returns false.
        /// </summary>
        private bool RemoveCompanyFromCurrentServer(string companyName, out List<string> filesInUse, out List<string> errors) {
            using (new ScopeLogger()) {
                bool success = false;

                // Both out lists are always assigned, even when deletion is refused, so the caller
                // can read them after a false result.
                filesInUse = new List<string>();
                List<string> errorsFound = new List<string>();


                // CompanyShareDeletable fills filesInUse and errorsFound, and those lists are what
                // the caller gets back.
                if (NorveTor.Database.Server_Extensions.CompanyShareDeletable(othServer: Program.ConnectedServer, companyShareName: companyName, filesInUse: filesInUse, wiseLinkFilesWithErrors: errorsFound)) {
                    NorveTor.Database.Server_Extensions.DropCompanyDatabase(server: Program.ConnectedServer, databaseName: companyName, removeUserNamesFromDB: true);

                    // Remove the scheduled task for this database, if it exists
                    ZalriRix.DatabaseAdministration.TaskObject taskObject = ZalriRix.DatabaseAdministration.TaskManager.GetTaskObjectForDatabase(companyName);
                    if (taskObject != null) {
                        ZalriRix.DatabaseAdministration.TaskManager.DeleteTaskFromScheduler(taskObject.TaskID);
                    }

                    // These run only after the drop, so the list and the cache files are left
                    // unchanged when the company is not deletable.
                    ZalriRix.DatabaseAdministration.Common.DatabaseManager.RemoveDatabaseFromList(databaseName: companyName);
                    ZalriRix.DatabaseAdministration.Common.DatabaseManager.RemoveCompanyFromUsersCacheFiles(companyToRemove: companyName);
                    success = true;
                }
                errors = errorsFound;
                return success;
            }
        }
        /// <summary>
        /// Works in two phases. It first gets one script per login from the connected server, then
        /// runs every script on newServer; the first connection is closed before the second is
        /// opened.
        /// </summary>
        private void CreateCompanyLoginsOnNewServer(List<string> companyLogins, NorveTor.SQL.Server newServer) {
            using (new ScopeLogger()) {
                List<string> sql = new List<string>();
                // The login name is passed as a parameter, and the value of the first column of
                // the first row of the result is stored as the script.
                using (NorveTor.SQL.Database master = Program.ConnectedServer.GetMasterDatabase()) {
                    using (NorveTor.SQL.Connection conn = master.CreateConnection()) {
                        foreach (string loginName in companyLogins) {
                            // 1. copy the existing logins to the new server with the new password
                            using (NorveTor.SQL.Command cmd = conn.CreateCommand()) {
                                cmd.SetParameter("login_name", loginName);
                                string command = (string)cmd.ExecuteScalar("EXEC sp_help_revlogin @login_name");
                                sql.Add(item: command);
                            }
                        }
                    }
                } // master

                // Each script runs in its own command, so one that fails does not stop the others.
                using (NorveTor.SQL.Database master = newServer.GetMasterDatabase()) {
                    using (NorveTor.SQL.Connection conn = master.CreateConnection()) {
                        foreach (string cmd in sql) {
                            using (NorveTor.SQL.Command command = conn.CreateCommand()) {
                                try {
                                    // We need to ignore errors
                                    // There's no error check on WWW accounts (does not exist in SQL 2012 and later, but exists in 2008)
                                    // When trying to add others, they may already exist.
                                    // So any errors should simply be ignored
                                    command.ExecuteNonQuery(cmd);
                                } catch (Exception ex) {
                                    Log.Exception(ex);
                                } // catch exception
                            } // outer command
                        } // inner command loop
                    }
                } //end of using statement for master
            }
        }
        /// <summary>
        /// Deletes the instance's tempdb data and log files from the "Company" folder under the
        /// server's data root, named "&lt;instance&gt;_tempdb.mdf" and ".ldf".
        /// </summary>
        private void RemoveInstanceTempdbFiles(string instanceNameToRemove) {
            using (new ScopeLogger()) {
                List<string> pathsToDeleteFromLocalSqlServerMachine = new List<string>();
                pathsToDeleteFromLocalSqlServerMachine.Add(System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.DataDirectoryRootOnServer, "Company", instanceNameToRemove + "_tempdb.mdf"));
                pathsToDeleteFromLocalSqlServerMachine.Add(System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.DataDirectoryRootOnServer, "Company", instanceNameToRemove + "_tempdb.ldf"));

                DeleteFiles(pathsToDeleteFromLocalSqlServerMachine);
            }
        }
        /// <summary>
        /// Deletes the instance's three settings files: the connection settings in the common data
        /// folder, and the configuration and restricted applications files in the settings folder.
        /// </summary>
        private void RemoveInstanceXmlFiles(string instanceNameToRemove) {
            using (new ScopeLogger()) {
                List<string> pathsToDeleteFromLocalSqlServerMachine = new List<string>();
                pathsToDeleteFromLocalSqlServerMachine.Add(System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.CommonDataDirectoryOnServer, instanceNameToRemove + "_ConnectionSettings.xml"));
                pathsToDeleteFromLocalSqlServerMachine.Add(System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.SettingsDirectoryOnServer, instanceNameToRemove + "_ConfigurationSettings.xml"));
                pathsToDeleteFromLocalSqlServerMachine.Add(System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.SettingsDirectoryOnServer, instanceNameToRemove + "_RestrictedApplications.xml"));

                DeleteFiles(pathsToDeleteFromLocalSqlServerMachine);
            }
        }
        /// <summary>
        /// Builds the text of the results summary, one section per outcome, with a blank line
        /// between sections only when an earlier section was written. For example, 2 moved and 1
        /// backup failure gives the "companies were successfully moved" heading, a blank line, the
        /// two names, a blank line, then the backup heading followed directly by its one name.
        /// </summary>
        private string GenerateResultsMessageForMovingCompanies(List<string> companiesSuccessfullyMoved, List<string> companiesFailedToBackUp, int failedToDeleteCount, List<string> failedToDeleteFilesInUse, List<string> companiesFailedToRestore) {
            using (new ScopeLogger()) {
                // One company moved with no failure of any kind gives an empty string, with no
                // summary text at all.
                if (companiesSuccessfullyMoved.Count == 1 && companiesFailedToBackUp.Count + failedToDeleteCount + companiesFailedToRestore.Count == 0) {
                    return string.Empty;
                }
                System.Text.StringBuilder messageBoxText = new System.Text.StringBuilder();
                if (companiesSuccessfullyMoved.Count > 0) {
                    string companyText = companiesSuccessfullyMoved.Count == 1 ? "company was" : "companies were";
                    // The target server name is read from cmbSqlServers at the time the message is
                    // built.
                    messageBoxText.AppendLine(value: "The following " + companyText + " successfully moved to '" + cmbSqlServers.Text + "':");
                    messageBoxText.AppendLine();
                    foreach (string company in companiesSuccessfullyMoved) {
                        messageBoxText.AppendLine(value: company);
                    }
                }
                if (companiesFailedToBackUp.Count > 0) {
                    if (companiesSuccessfullyMoved.Count > 0) { messageBoxText.AppendLine(); }
                    string companyText = companiesFailedToBackUp.Count == 1 ? "company" : "companies";
                    messageBoxText.Append(value: "The following " + companyText + " could not be moved because a backup could not be made:");
                    messageBoxText.AppendLine();
                    foreach (string company in companiesFailedToBackUp) {
                        messageBoxText.AppendLine(value: company);
                    }
                }
                // The plural in this heading follows failedToDeleteCount, while the names listed
                // come from failedToDeleteFilesInUse.
                if (failedToDeleteCount > 0) {
                    if (companiesSuccessfullyMoved.Count > 0 || companiesFailedToBackUp.Count > 0) { messageBoxText.AppendLine(); }
                    string companyText = failedToDeleteCount == 1 ? "company" : "companies";
                    messageBoxText.AppendLine(value: "The following " + companyText + " could not be moved because the company could not be deleted from the current SQL Server instance:");
                    messageBoxText.AppendLine();
                    foreach (string company in failedToDeleteFilesInUse) {
                        messageBoxText.AppendLine(value: company);
                    }
                }
                if (companiesFailedToRestore.Count > 0) {
                    if (companiesSuccessfullyMoved.Count > 0 || companiesFailedToBackUp.Count > 0 || failedToDeleteCount > 0) { messageBoxText.AppendLine(); }
                    string companyText = companiesFailedToRestore.Count == 1 ? "company" : "companies";
                    messageBoxText.AppendLine(value: "The following " + companyText + " could not be moved because the company backup could not be restored to the new SQL Server instance:");
                    messageBoxText.AppendLine();
                    foreach (string company in companiesFailedToRestore) {
                        messageBoxText.AppendLine(value: company);
                    }
                }
                return messageBoxText.ToString();
            }
        }
        /// <summary>
        /// Adds to or removes from both lists, then sorts them again so they stay in the
        /// alphabetical order LoadLocalServers leaves them in. Adding does not check for
        /// duplicates, and removing takes out only the first equal entry.
        /// </summary>
        private void UpdateServerAndInstanceLists(string serverName, string instanceName, bool isAddingToList = true) {
            using (new ScopeLogger()) {
                if (isAddingToList) {
                    AllLocalInstanceNames.Add(instanceName);
                    ValidSage100ConLocalServers.Add(serverName);
                } else {
                    AllLocalInstanceNames.Remove(instanceName);
                    ValidSage100ConLocalServers.Remove(serverName);
                }
                AllLocalInstanceNames.Sort();
                ValidSage100ConLocalServers.Sort();
            }
        }
        #endregion Helper Methods
        #region Loading/Populating Controls
        /// <summary>
        /// Rebuilds the list view from scratch, one item per database that DatabaseManager knows
        /// about, in that order.
        /// </summary>
        private void PopulateListControl() {
            using (new ScopeLogger()) {
                this.smbListView1.Items.Clear();
                foreach (NorveTor.Database.DatabaseInfo db in ZalriRix.DatabaseAdministration.Common.DatabaseManager.Databases) {
                    this.smbListView1.Items.Add(db.DatabaseName);
                }
            }
        }
        /// <summary>
        /// Reads ValidSage100ConLocalServers, so it shows only what LoadLocalServers or
        /// UpdateServerAndInstanceLists last put there.
        /// </summary>
        private void PopulateServersList() {
            using (new ScopeLogger()) {
                this.cmbSqlServers.Items.Clear();
                this.cmbSqlServers.Items.AddRange(items: ValidSage100ConLocalServers.ToArray());
            }
        }
        /// <summary>
        /// Fills both shared lists from the local SQL Server instances that are running. Every
        /// reachable instance adds its instance name. Only instances other than the connected one,
        /// and only those that meet every requirement, add their data source to the valid list.
        /// </summary>
        private void LoadLocalServers() {
            using (new ScopeLogger()) {
                // Both lists are emptied first, so calling this again does not leave duplicates.
                AllLocalInstanceNames.Clear();
                ValidSage100ConLocalServers.Clear();

                List<string> localSQLServers = NorveTor.SQL.Server.EnumerateRunningLocalSQLServers();
                localSQLServers.Sort();

                foreach (string serverName in localSQLServers) {
                    // The connected server is compared without regard to case. It skips the
                    // validity checks but still adds its instance name below.
                    if (serverName.ToUpper() != Program.ConnectedServer.DataSource.ToUpper()) {

                        using (NorveTor.SQL.Server otherServer = ZalriRix.DatabaseAdministration.Common.SharedUtilities.GetOtherServer(serverName)) {
                            // An instance that cannot be reached is skipped completely, including
                            // the instance name line below, so its name cannot be found by
                            // IsExistingInstanceName.
                            if (otherServer == null) {
                                continue;
                            }

                            // check that each version for each sql server other than the current is the same or newer as the current
                            // also check that the collation is for US, the language is English, and the datasource/service is running
                            if (otherServer.GetVersion() >= NorveTor.Database.MinimumSQLServerVersion.MinimumSQLServer) {
                                if (otherServer.GetCollation() == NorveTor.SQL.Server.Collation.SQL_Latin1_General_CP1_CI_AS) {
                                    if (otherServer.GetLanguage() == NorveTor.SQL.Server.Language.English) {
                                        if (otherServer.IsLocalServerServiceRunning()) {
                                            ValidSage100ConLocalServers.Add(item: otherServer.DataSource);
                                        }
                                    }
                                }
                            }
                        } // end of using statement for temporary server instance
                    } // end of if statement to compare with current sql server

                    // The instance name is the text after the backslash, so "HOST\SQL1" gives
                    // "SQL1". Without a backslash, IndexOf returns -1 and the whole name is kept.
                    AllLocalInstanceNames.Add(item: serverName.Substring(serverName.IndexOf(value: @"\") + 1));
                } // end of foreach over local sql servers
                ValidSage100ConLocalServers.Sort();
                AllLocalInstanceNames.Sort();
            }
        }
        #endregion Loading/Populating Controls
        #region Mouse Events
        /// <summary>
        /// Asks only while no cancel is pending. A Yes sets HasUserCancelled and disables the
        /// button, so the question cannot come up twice.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            using (new ScopeLogger()) {
                if (!HasUserCancelled && Messaging.MBMessageBox.mbMsgBox("Do you want to abort the running process?", Buttons: 0x4) == MBMessageBox.mbYes) { // Yes button was selected.
                    this.HasUserCancelled = true;
                    this.btnCancel.Enabled = false;
                    // The pending marker is added only during the data drive move, and only when
                    // lblOutput already shows text.
                    if (IsRunningMoveDataDriveProcess && lblOutput.Text.Length > 0) {
                        lblOutput.Text = lblOutput.Text + " *** CANCELLATION PENDING ***";
                        lblOutput.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// Saves the control's cursor and shows the default arrow over an enabled Cancel button
        /// while the rest of the control shows the wait cursor.
        /// </summary>
        private void btnCancel_MouseEnter(object sender, EventArgs e) {
            using (new ScopeLogger()) {
                tempCursor = this.Cursor;
                if (btnCancel.Enabled) {
                    this.Cursor = Cursors.Default;
                }
            }
        }
        /// <summary>
        /// Puts back the cursor saved on mouse enter, whether or not it was changed.
        /// </summary>
        private void btnCancel_MouseLeave(object sender, EventArgs e) {
            using (new ScopeLogger()) {
                this.Cursor = this.tempCursor;
            }
        }
        #endregion Mouse Events
    }
}
