/*
 * Helper methods and event handlers for the server management tab. They restore company backups on
 * worker threads while showing progress in lblOutput, and they work out which deleted companies
 * still need a manual restore after a failed operation. They also ping the web API endpoint, open
 * worker-process logs, and post a provisioning request. For the connectors they show, configure,
 * start and stop the services, building the status labels at run time, and they create a connector
 * password and apply it, along with company access changes, to a SQL login. The fields
 * clearTextConnectorPassword and originallySelectedCompanyIndexes are shared by the password
 * buttons, SetUpdateLoginButtonEnablement and btnUpdateConnectorLogin_Click, and
 * GetConnectorServiceInformation is called after each connector action to bring the labels and the
 * start/stop button text back in line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using Newtonsoft.Json;

using Sage.Diagnostics;
using Sage.ExtensionMethods;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DatabaseAdministration.ServerManagement_Tab.ConnectorManagement;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.SharedWithWebApi;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
    public partial class ServerManagement : UserControl
    {
        /// <summary>
        /// Restores the given backups, one company at a time, and shows the progress in the output label.
        /// </summary>
        /// <param name="serversAndBackupsToRestore">SQL server instances mapped to their backups (company name and backup path, tab separated).</param>
        /// <param name="restoringToNewDrive">True, if restoring to a new drive, where output text changes.</param>
        /// <returns>List of successfully restored companies.</returns>
        private async Task<List<string>> RestoreCompanies_Async(Dictionary<Server, List<string>> serversAndBackupsToRestore, bool restoringToNewDrive)
        {
            // Filled only from inside the worker delegate, after a restore returns without
            // throwing, so a company that threw is never in the returned list.
            List<string> restoredCompanies = new List<string>();
            int companyCounter = 0;
            // Used only as the "of N" figure in the progress text; companyCounter runs from 1
            // across all servers, not per server.
            int totalCompanies = Utilities.GetNumberOfItemsInServerDictionary(serversAndBackupsToRestore);
            string outputTextPhrase = string.Empty;
            if (restoringToNewDrive) outputTextPhrase = " to new drive";
            foreach (var kvp in serversAndBackupsToRestore)
            {
                foreach (var backup in kvp.Value)
                {
                    companyCounter++;
                    // Each entry is "company name<TAB>backup path", so index 0 is the name shown
                    // and dropped on failure, and index 1 is the path given to the restore. For
                    // example, "Demo\tD:\Backups\Demo.bak" gives "Demo" and "D:\Backups\Demo.bak".
                    string[] backupInfo = backup.Split('\t');
                    List<string> errors = new List<string>();
                    lblOutput.Text = string.Format("Restoring '{0}'{1} (company {2} of {3})...", backupInfo[0], outputTextPhrase, companyCounter, totalCompanies);
                    // Refresh repaints the label at once, so the text shows before the long
                    // restore starts.
                    lblOutput.Refresh();
                    try
                    {
                        // The restore runs on a thread-pool thread, so the form stays responsive.
                        // After the await, the continuation resumes on the WinForms
                        // synchronization context, which lets the next loop pass set lblOutput
                        // again.
                        await Task.Run(() =>
                        {
                            // New files (.mdf/.ldf) are generated for a backup restore based on the new company name.
                            kvp.Key.RestoreDataAndAttachments(backupInfo[1], true, false, errors);
                            // If successful, add the name of the restored company to the list.
                            restoredCompanies.Add(backupInfo[0]);
                        });
                    }
                    catch (Exception ex)
                    {
                        // A failed restore is logged and does not stop the loop, so the remaining
                        // backups are still tried.
                        Log.Exception(ex);
                        // If a restore fails, drop that company from the database to not leave a "restoring" remnant in the SQL instance.
                        await Task.Run(() =>
                        {
                            // The cleanup drop is not wrapped in its own try, so an exception here
                            // leaves the method and ends the whole restore run.
                            kvp.Key.DropCompanyDatabase(backupInfo[0]);
                        });
                    }
                }
            }
            return restoredCompanies;
        }

        /// <summary>
        /// Restores the given companies from the backups that were taken before the failed operation.
        /// </summary>
        /// <param name="companiesToRestore">Companies to restore.</param>
        /// <returns>List of companies restored successfully.</returns>
        private async Task<List<string>> RestoreDeletedCompaniesAfterFailure(List<string> companiesToRestore)
        {
            // With an empty input list, no restore is attempted and an empty list comes back.
            List<string> restoredCompanies = new List<string>();
            if (companiesToRestore.Count > 0)
            {
                Dictionary<Server, List<string>> serversAndBackupsToRestore = new Dictionary<Server, List<string>>();
                // serversAndBackups is the class-level map of backups taken before the operation.
                // Only entries whose first tab field (the company name) is in companiesToRestore
                // are kept, keyed by the same server.
                foreach (KeyValuePair<Server, List<string>> kvp in serversAndBackups)
                {
                    List<string> matchingBackups = new List<string>();
                    foreach (string backup in kvp.Value)
                    {
                        string currentBackup = backup.Split('\t')[0];
                        if (companiesToRestore.Contains(currentBackup))
                        {
                            matchingBackups.Add(backup);
                        }
                    }
                    // Every server gets an entry, even one with no matching backups;
                    // RestoreCompanies_Async then just runs its inner loop zero times for it.
                    serversAndBackupsToRestore.Add(kvp.Key, matchingBackups);
                }
                // False keeps the progress text without the " to new drive" phrase.
                restoredCompanies = await RestoreCompanies_Async(serversAndBackupsToRestore, false);
            }
            return restoredCompanies;
        }

        private List<string> GetCompaniesToManuallyRestore(List<string> restoredCompanies, List<string> deletedCompanies)
        {
            var manualRestoreList = new List<string>();
            // When at least as many companies were restored as were deleted, the names are not
            // compared and the result is empty. Otherwise every deleted name missing from
            // restoredCompanies is returned; for example, deleted [A, B, C] and restored [A, C]
            // gives [B].
            if (restoredCompanies.Count < deletedCompanies.Count)
            {
                foreach (var deletedCompany in deletedCompanies)
                {
                    if (!restoredCompanies.Contains(deletedCompany))
                    {
                        manualRestoreList.Add(deletedCompany);
                    }
                }
            }
            return manualRestoreList;
        }

        private void ReportFileCopyProgress(int progressValue)
        {
            // baseOutputTextForFileCopy is set by the caller before copying starts. With a base of
            // "Copying files" and 45, the label reads "Copying files (45% complete)...".
            lblOutput.Text = baseOutputTextForFileCopy + " (" + progressValue.ToString() + "% complete)...";
            lblOutput.Refresh();
        }

        private string GetAadapEndpoint()
        {
            try
            {
                // Any failure to read the endpoint is logged and becomes an empty string, so
                // callers get a value rather than an exception.
                return PathHelper.GetWebApiEndpoint();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                return string.Empty;
            }   
        }

        /// <summary>
        /// Tests the AADAP "connector" by hitting the web api end point for AADAP.
        /// </summary>
        private void btnTestEndpoint_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the cursor on every exit, including the early return
                // when the test cannot run.
                this.Cursor = Cursors.WaitCursor;
                lblOutput.Text = "Testing AADAP connector...";
                lblOutput.Refresh();
                string connectorResponseMessage = "AADAP connector is working as expected";
                // The state of the restart button stands for whether the proxy is installed; when
                // it is disabled, no request is sent.
                if(!btnRestartAadap.Enabled)
                {
                    MBMessageBox.mbMsgBox("Unable to test the AADAP connector. Testing the connector requires installation of the proxy.");
                    return;
                }
                try
                {
                    // The endpoint base from GetAadapEndpoint is joined with "/api/ping".
                    string uri = GetAadapEndpoint() + "/api/ping";
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                    // The response is not read. Getting it without an exception counts as success,
                    // and the using block disposes it.
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                    }
                }
                catch (WebException ex)
                {
                    // HttpWebRequest.GetResponse throws WebException for failed connections and
                    // for non-success HTTP status codes, and both are reported here as the API
                    // being unreachable.
                    Log.Exception(ex);
                    connectorResponseMessage = "The AADAP connector is working but can't connect to the server API";
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                    // Any other exception, such as one raised while building the request from the
                    // endpoint string, is reported as the connector not working.
                    connectorResponseMessage = "The AADAP connector is not working";
                }
                lblOutput.Text = connectorResponseMessage;
                lblOutput.Refresh();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Opens the most recently created log file of each running w3wp process.
        /// </summary>
        private void btnOpenIISLog_Click(object sender, EventArgs e)
        {
            // Logs are looked for in a "w3wp" subfolder of the log root.
            string logFolder = Path.Combine(PathHelper.LogDirectoryRoot, "w3wp");
            // we will create folder rather than warn the user that the folder does not exist. Whith OneClik there is a chance that the first
            // log has not yet been created, so the user could see a warning when this method does not fail.
            Directory.CreateDirectory(logFolder);

            // The IDs of the running w3wp processes are captured once. With none running, nothing
            // is opened.
            var pids = Process.GetProcessesByName("w3wp").Select(p => p.Id).ToList();

            foreach (int pid in pids)
            {
                var info = new DirectoryInfo(logFolder);
                // The pattern must match the log file names exactly, including the colon character
                // before the ID. Sorting by creation time and then reversing puts the newest file
                // first.
                var myFile = (from f in info.GetFiles($"* PID：{pid}.slg")
                              orderby f.CreationTimeUtc
                              select f).Reverse().ToArray();

                foreach (FileInfo fo in myFile)
                {
                    // The break after the first file means at most one log, the newest, is opened
                    // per process.
                    Log.OpenLogFile(fo.FullName);
                    break;
                }

            }
        }

        /// <summary>
        /// Calls the entitlement service's AAD provisioning endpoint with the client ID and registration name.
        /// </summary>
        /// <returns>True if the request succeeded.</returns>
        private static bool RequestAzureAD(string clientId, string registrationName)
        {
            // Only a 200 response sets this to true; a 400 or any other status is logged as an
            // error and gives false.
            bool configured = false;
            using (HttpClient client = new HttpClient())
            {
                string requestAADUrl = "https://entitlement.example/EntitlementWebAPI/api/provisioning/aad";
                // Entitlement.IsDev() chooses the development endpoint in place of the production
                // one.
                if (Entitlement.IsDev())
                {
                    requestAADUrl = "https://entitlement-dev.example/EntitlementWebAPI/api/provisioning/aad";
                }
                // Construct the request JSON
                var requestData = new ProvisionAadRequest
                {
                    ClientId = clientId,
                    RegistrationName = registrationName
                };
                // The request body is the ProvisionAadRequest serialized to JSON and sent as UTF-8
                // with an application/json content type.
                var contentObject = JsonConvert.SerializeObject(requestData);
                var sageIdContent = new StringContent(contentObject, Encoding.UTF8, "application/json");
                // The call blocks on the async post with GetAwaiter().GetResult(). Network
                // failures surface as exceptions to the caller rather than as a false result.
                using (HttpResponseMessage response = client.PostAsync(requestAADUrl, sageIdContent).GetAwaiter().GetResult())
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            // On success the response body is read only so it can be written to
                            // the detail log.
                            string content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                            configured = true;
                            Log.Detail($"ResponeCode={(int)response.StatusCode}\r\nRequestAAD request returned contents=\r\n\r\n{content}");
                            break;
                        case HttpStatusCode.BadRequest:
                            string errorServerResponseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                            // A 400 is logged separately from other failures so the server's
                            // validation message can be told apart from a failure to reach it.
                            Log.Error($"ResponeCode={(int)response.StatusCode}\r\nFailed to complete RequestAAD request:\r\n\r\n{errorServerResponseContent}");
                            break;
                        default:
                            string errorContactingServerResponseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                            Log.Error($"ResponeCode={(int)response.StatusCode}\r\n\r\nFailed to contact RequestAAD server:\r\n\r\n{errorContactingServerResponseContent}");
                            break;
                    }
                }
            }
            return configured;
        }


        private List<string> GetAllConnectors()
        {
            // These are the two names that cmbConnectors.Text is compared against in the handlers
            // below.
            List<string> connectors = new List<string>() {SageFieldOps.ConnectorName, hh2CloudServices.ConnectorName, };
            return connectors;
        }

        /// <summary>
        /// Populates labels showing the service statuses for the connector specified in the connector dropdown menu.
        /// Also sets the text of the button for stopping and starting the connector services.
        /// </summary>
        private void GetConnectorServiceInformation()
        {
            // These stay empty if the combo box text matches neither connector name, and in that
            // case no label or button is touched.
            string connectorStatus = string.Empty;
            Dictionary<string, string> connectorServiceNamesAndStatuses = new Dictionary<string, string>();
            if (cmbConnectors.Text == SageFieldOps.ConnectorName)
            {
                // The connector class fills the overall status text and a map of service name to
                // status, which becomes one row of labels per service.
                SageFieldOps.GetServiceStatusInformation(out connectorStatus, out connectorServiceNamesAndStatuses);
                lblConnectorServiceStatus.Text = connectorStatus;
                BuildLabelsForConnectorServiceStatuses(connectorServiceNamesAndStatuses);
                // "Stop Services" is shown only when every service runs; if any service is
                // stopped, the button offers to start them.
                if (SageFieldOps.AreAllServicesRunning())
                {
                    btnStartStopConnectorServices.Text = "Stop Services";
                }
                else
                {
                    btnStartStopConnectorServices.Text = "Start Services";
                }
            }
            // This is a separate check rather than an else, so the matching connector is handled
            // whatever the order of the two names.
            if (cmbConnectors.Text == hh2CloudServices.ConnectorName)
            {
                hh2CloudServices.GetServiceStatusInformation(out connectorStatus, out connectorServiceNamesAndStatuses);
                lblConnectorServiceStatus.Text = connectorStatus;
                BuildLabelsForConnectorServiceStatuses(connectorServiceNamesAndStatuses);
                if (hh2CloudServices.AreAllServicesRunning())
                {
                    btnStartStopConnectorServices.Text = "Stop Services";
                }
                else
                {
                    btnStartStopConnectorServices.Text = "Start Services";
                }
            }
        }

        /// <summary>
        /// Builds labels that show the names and statuses of services for the different connector types.
        /// </summary>
        /// <param name="serviceNamesAndStatuses">Services and their status (Starting, Running, Stopping, Stopped, etc.)</param>
        private void BuildLabelsForConnectorServiceStatuses(Dictionary<string, string> serviceNamesAndStatuses)
        {
            // Clear existing labels with service statuses, if they exist;
            foreach (Label connectorNameLabel in connectorServiceNameLabels)
            {
                // The old labels are removed from the panel and disposed, not just hidden, so
                // repeated calls do not pile up controls or handles.
                pnlManageConnector.Controls.Remove(connectorNameLabel);
                connectorNameLabel.Dispose();
            }
            connectorServiceNameLabels.Clear();
            foreach (Label connectorStatusLabel in connectorServiceStatusLabels)
            {
                pnlManageConnector.Controls.Remove(connectorStatusLabel);
                connectorStatusLabel.Dispose();
            }
            connectorServiceStatusLabels.Clear();
            // The panel is repainted right away so the removed labels vanish before the new ones
            // are laid out.
            pnlManageConnector.Refresh();

            // Create labels with service statuses.
            int staticTextX = 0;
            // Offsets are scaled by UIManagement.DpiFactor. At a factor of 1.5 the name column
            // sits 60 px and the status column 150 px right of the overall status label.
            int nameX = lblConnectorServiceStatus.Left + (int)(40 * UIManagement.DpiFactor);
            int statusX = lblConnectorServiceStatus.Left + (int)(100 * UIManagement.DpiFactor);
            foreach (var service in serviceNamesAndStatuses)
            {
                // staticTextX counts rows from 1, so the first service already sits one row below
                // the overall status label.
                staticTextX += 1;
                // Name of service.
                Label lblServiceName = new Label();
                lblServiceName.Anchor = lblConnectorServiceStatus.Anchor;
                lblServiceName.AutoSize = true;
                lblServiceName.ForeColor = lblConnectorServiceStatus.ForeColor;
                lblServiceName.Font = new Font(lblConnectorServiceStatus.Font, FontStyle.Bold);
                // The row offset is truncated to an int before it is multiplied. At a factor of
                // 1.5 the step is 39 px, so rows sit at Bottom + 39, Bottom + 78, and so on.
                lblServiceName.Location = new Point(nameX, lblConnectorServiceStatus.Bottom + (int)(26 * UIManagement.DpiFactor) * staticTextX);
                // The row number keeps each generated control name distinct within the panel.
                lblServiceName.Name = "lblServiceName_" + staticTextX.ToString();
                lblServiceName.Text = service.Key;
                pnlManageConnector.Controls.Add(lblServiceName);
                // Each label is tracked in its list so the next call can remove and dispose it.
                connectorServiceNameLabels.Add(lblServiceName);

                // Status of service.
                Label lblServiceStatus = new Label();
                lblServiceStatus.Anchor = lblConnectorServiceStatus.Anchor;
                lblServiceStatus.AutoSize = true;
                lblServiceStatus.ForeColor = lblConnectorServiceStatus.ForeColor;
                lblServiceStatus.Font = lblConnectorServiceStatus.Font;
                // The status label starts at the default column and may be moved right by the pass
                // below.
                lblServiceStatus.Location = new Point(statusX, lblConnectorServiceStatus.Bottom + (int)(26 * UIManagement.DpiFactor) * staticTextX);
                lblServiceStatus.Name = "lblServiceStatus_" + staticTextX.ToString();
                lblServiceStatus.Text = service.Value;
                pnlManageConnector.Controls.Add(lblServiceStatus);
                connectorServiceStatusLabels.Add(lblServiceStatus);
            }

            // Align all connector service status labels to the right of the longest service name.
            foreach (Label connectorServiceNameLabel in connectorServiceNameLabels)
            {
                // The status column becomes the rightmost name edge plus 24 px scaled, if that is
                // past the default. For example, with a default of 110 and a name ending at 130 at
                // factor 1, all statuses move to 154.
                int rightEdgeOfName = connectorServiceNameLabel.Right + (int)(24 * UIManagement.DpiFactor);
                if (rightEdgeOfName > statusX)
                {
                    statusX = rightEdgeOfName;
                }
            }
            foreach (Label connectorServiceStatusLabel in connectorServiceStatusLabels)
            {
                // All status labels share one left edge, so the column lines up across rows.
                connectorServiceStatusLabel.Left = statusX;
            }
        }

        /// <summary>
        /// Runs the configuration utility for the connector selected in the connector dropdown list.
        /// </summary>
        private void btnConfigureConnector_Click(object sender, EventArgs e)
        {
            string resultMessage = string.Empty;
            // The output label is cleared first so old text is not left showing while the utility
            // runs.
            lblOutput.Text = string.Empty;
            lblOutput.Refresh();
            if (cmbConnectors.Text == SageFieldOps.ConnectorName)
            {
                // A message box appears only when the utility reports failure with a non-empty
                // message; a silent failure shows nothing.
                if (!SageFieldOps.RunConfigurationUtility(out resultMessage))
                {
                    if (resultMessage.Length > 0)
                    {
                        MBMessageBox.mbMsgBox(resultMessage);
                    }
                }
                // The services are re-read after the utility whether or not it succeeded, since it
                // may have changed service state.
                GetConnectorServiceInformation();
            }
            if (cmbConnectors.Text == hh2CloudServices.ConnectorName)
            {
                // Same flow as the block above, for the other connector name.
                if (!hh2CloudServices.RunConfigurationUtility(out resultMessage))
                {
                    if (resultMessage.Length > 0)
                    {
                        MBMessageBox.mbMsgBox(resultMessage);
                    }
                }
                GetConnectorServiceInformation();
            }
        }

        /// <summary>
        /// Starts or stops the connector selected in the connector dropdown list.
        /// </summary>
        private void btnStartStopConnectorServices_Click(object sender, EventArgs e)
        {
            lblOutput.Text = string.Empty;
            lblOutput.Refresh();
            this.Cursor = Cursors.WaitCursor;

            // The choice between stop and start is made from the live service state, not from the
            // button text.
            if (cmbConnectors.Text == SageFieldOps.ConnectorName)
            {
                // Stopping happens only if every service runs; when only some run, the else branch
                // starts them.
                if (SageFieldOps.AreAllServicesRunning())
                {
                    lblOutput.Text = "Stopping " + SageFieldOps.ConnectorName + " connector services...";
                    lblOutput.Refresh();
                    string resultMessage;
                    // On success the button text flips right away; GetConnectorServiceInformation
                    // below then sets it again from the real service state.
                    if (SageFieldOps.StopServices(out resultMessage))
                    {
                        lblOutput.Text = SageFieldOps.ConnectorName + " connector services stopped";
                        btnStartStopConnectorServices.Text = "Start Services";
                    }
                    else
                    {
                        // The returned message is shown only when it has text, and the output
                        // label states the failure either way.
                        if (resultMessage.Length > 0)
                        {
                            MBMessageBox.mbMsgBox(resultMessage);
                        }
                        lblOutput.Text = "Unable to stop all " + SageFieldOps.ConnectorName + " connector services";
                    }
                }
                else
                {
                    lblOutput.Text = "Starting " + SageFieldOps.ConnectorName + " connector services...";
                    lblOutput.Refresh();
                    string resultMessage;
                    if (SageFieldOps.StartServices(out resultMessage))
                    {
                        lblOutput.Text = SageFieldOps.ConnectorName + " connector services started";
                        btnStartStopConnectorServices.Text = "Stop Services";
                    }
                    else
                    {
                        if (resultMessage.Length > 0)
                        {
                            MBMessageBox.mbMsgBox(resultMessage);
                        }
                        lblOutput.Text = "Unable to start all " + SageFieldOps.ConnectorName + " connector services";
                    }
                }
                // This rebuilds the per-service labels and the overall status after the start or
                // stop attempt.
                GetConnectorServiceInformation();
                lblOutput.Refresh();
            }

            // This mirrors the block above for the other connector name, with the same
            // stop-if-all-running rule.
            if (cmbConnectors.Text == hh2CloudServices.ConnectorName)
            {
                if (hh2CloudServices.AreAllServicesRunning())
                {
                    lblOutput.Text = "Stopping " + hh2CloudServices.ConnectorName + " connector services...";
                    lblOutput.Refresh();
                    string resultMessage;
                    if (hh2CloudServices.StopServices(out resultMessage))
                    {
                        lblOutput.Text = hh2CloudServices.ConnectorName + " connector services stopped";
                        btnStartStopConnectorServices.Text = "Start Services";
                    }
                    else
                    {
                        if (resultMessage.Length > 0)
                        {
                            MBMessageBox.mbMsgBox(resultMessage);
                        }
                        lblOutput.Text = "Unable to stop all " + hh2CloudServices.ConnectorName + " connector services";
                    }
                }
                else
                {
                    lblOutput.Text = "Starting " + hh2CloudServices.ConnectorName + " connector services...";
                    lblOutput.Refresh();
                    string resultMessage;
                    if (hh2CloudServices.StartServices(out resultMessage))
                    {
                        lblOutput.Text = hh2CloudServices.ConnectorName + " connector services started";
                        btnStartStopConnectorServices.Text = "Stop Services";
                    }
                    else
                    {
                        if (resultMessage.Length > 0)
                        {
                            MBMessageBox.mbMsgBox(resultMessage);
                        }
                        lblOutput.Text = "Unable to start all " + hh2CloudServices.ConnectorName + " connector services";
                    }
                }
                GetConnectorServiceInformation();
                lblOutput.Refresh();
            }
            // The cursor is reset here rather than in a finally block, after both connector
            // branches.
            this.Cursor = Cursors.Default;
        }

        private void pnlManageLogin_Paint(object sender, PaintEventArgs e)
        {
            // Custom borders are drawn around three background panels that hold the login fields.
            UIManagement.DrawCustomTextBoxBorder(e, pnlSqlServerInstance_Background);
            UIManagement.DrawCustomTextBoxBorder(e, pnlConnectorLogin_Background);
            UIManagement.DrawCustomTextBoxBorder(e, pnlConnectorPassword_Background);
        }

        /// <summary>
        /// Invalidating on resize forces Paint to run again, so the borders are redrawn at the
        /// panels' new bounds.
        /// </summary>
        private void pnlManageLogin_Resize(object sender, EventArgs e)
        {
            ((Control)sender).Invalidate();
        }

        private void btnGenerateConnectorPassword_Click(object sender, EventArgs e)
        {
            // The real password lives only in clearTextConnectorPassword. While masked, the text
            // box holds asterisks of the same length, so code that needs the password must read
            // the field, not the text box.
            clearTextConnectorPassword = SqlInstallation.CreatePassword();
            txtConnectorPassword.Text = txtConnectorPassword.UseSystemPasswordChar ?
                new string('*', clearTextConnectorPassword.Length) :
                clearTextConnectorPassword;
            btnShowConnectorPassword.Enabled = true;
            // The button caption follows the current mask state, so it offers the opposite action.
            btnShowConnectorPassword.Text = txtConnectorPassword.UseSystemPasswordChar ? "Show Password" : "Hide Password";
            SetUpdateLoginButtonEnablement();
        }
        private void btnShowConnectorPassword_Click(object sender, EventArgs e)
        {
            if (txtConnectorPassword.UseSystemPasswordChar)
            {
                // Show password.
                txtConnectorPassword.UseSystemPasswordChar = false;
                // Unmasking copies the stored password into the text box. Masking writes
                // asterisks, so the stored value stays the source either way.
                txtConnectorPassword.Text = clearTextConnectorPassword;
                btnShowConnectorPassword.Text = "Hide";
            }
            else
            {
                // Hide password.
                txtConnectorPassword.UseSystemPasswordChar = true;
                txtConnectorPassword.Text = new string('*', clearTextConnectorPassword.Length);
                btnShowConnectorPassword.Text = "Show";
            }
        }

        // Take a snapshot so we don’t compare a live collection, and normalize to sorted ints.
        private static List<int> SnapshotCheckedIndices(ListView.CheckedIndexCollection indices)
        {
            // Ordering makes SequenceEqual a set-style comparison: checked indices [3, 1] and [1,
            // 3] both become [1, 3] and compare equal.
            return indices.Cast<int>().OrderBy(i => i).ToList();
        }

        //Determine if button for updating connector login should be enabled.
        private void SetUpdateLoginButtonEnablement()
        {
            // If the login exists, a new password or a change in company access enables the button.
            if (Program.ConnectedServer.HasLogin(txtConnectorLogin.Text))
            {
                // The current checks are compared with originallySelectedCompanyIndexes, the
                // baseline taken after the last successful update.
                var currentChecked = SnapshotCheckedIndices(smbListView1.CheckedIndices);
                var access = !originallySelectedCompanyIndexes.SequenceEqual(currentChecked);
                // The non-short-circuit | evaluates both sides, and either a generated password or
                // a changed selection enables the button. For example, an empty password with
                // changed checks still enables it.
                btnUpdateConnectorLogin.Enabled = clearTextConnectorPassword.Length > 0 | access;
            }
            else
            {
                // A login that does not exist yet needs both a password and at least one checked
                // company before it can be created.
                btnUpdateConnectorLogin.Enabled = clearTextConnectorPassword.Length > 0 && smbListView1.CheckedIndices.Count > 0;
            }

        }

        private void ProvideFeedback(string s) => lblOutput.SetText(s);

        /// <summary>
        /// Updates the login used by connectors to reach the company databases.
        /// </summary>
        private void btnUpdateConnectorLogin_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            string connectorLogin = txtConnectorLogin.Text;
            // Whether the login exists decides between altering its password and creating it, and
            // it also picks the feedback wording at the end.
            var hasLogin = Program.ConnectedServer.HasLogin(connectorLogin);

            //Check if company assignments have changed.
            var currentChecked = SnapshotCheckedIndices(smbListView1.CheckedIndices);
            // The change in company access is worked out before any update runs, so it reflects
            // the selection at the moment of the click.
            var access = !originallySelectedCompanyIndexes.SequenceEqual(currentChecked);

            var loginUpdated = false;
            var accessUpdated = false;
            var errorOccured = false;
            // The login part runs only when a password was generated; a click with only access
            // changes skips it.
            if (clearTextConnectorPassword.Length > 0)
            {
                // Stop services in OneClik if they are running.
                bool fieldOpsServicesWereRunning = SageFieldOps.AreAllServicesRunning();
                // The field-ops connector's services are stopped here whichever connector
                // cmbConnectors shows, and they are only restarted later if they were all running
                // before.
                if (fieldOpsServicesWereRunning)
                {
                    ProvideFeedback("Stopping services...");
                    // The services are stopped directly, whichever connector cmbConnectors shows.
                    if (!SageFieldOps.StopServices(out string stopMessage) && stopMessage.Length > 0)
                    {
                        MBMessageBox.mbMsgBox(stopMessage);
                    }
                }
                // Copy password to windows clipboard
                Clipboard.SetText(clearTextConnectorPassword);
                // The message box is modal, so the login is changed only after the user confirms
                // they have the password on the clipboard.
                MBMessageBox.mbMsgBox("The connector password has been copied to the Windows clipboard. You will need to update the connector settings on the " + cmbConnectors.Text + " web site with this new password after clicking OK.");
                if (hasLogin)
                {
                    // Update the login on the SQL instance.
                    ProvideFeedback("Updating password for connector login...");
                    // A failure is reported and flagged, but the method goes on to restart
                    // services and apply access changes.
                    if (!Program.ConnectedServer.TryChangeLoginPassword(connectorLogin, clearTextConnectorPassword, out string errorText))
                    {
                        MBMessageBox.mbMsgBox($"Unable to alter existing system login '{connectorLogin}'.\n\n{errorText}");
                        errorOccured = true;
                    }
                }
                else
                {
                    // Create new login on database instance. 
                    ProvideFeedback("Creating connector login...");
                    if (!Program.ConnectedServer.TryCreateLogin(connectorLogin, clearTextConnectorPassword, out string errorText))
                    {
                        MBMessageBox.mbMsgBox($"Unable to create new system login '{connectorLogin}'.\n\n{errorText}");
                        errorOccured = true;
                    }
                }
                // Start the services again if they were running before.
                if (fieldOpsServicesWereRunning && !SageFieldOps.AreAllServicesRunning())
                {
                    // The restart happens only if the services were all running before and are not
                    // all running now, which returns them to their earlier state.
                    ProvideFeedback("Restarting services...");
                    if (!SageFieldOps.StartServices(out string startMessage) && startMessage.Length > 0)
                    {
                        MBMessageBox.mbMsgBox(startMessage);
                    }
                }
                GetConnectorServiceInformation();
                // This is set even when the login call failed; errorOccured is what decides the
                // final feedback.
                loginUpdated = true;
            }
            if (access)
            {
                //Change as necessary the users in the listed companies with use of the current connector user.
                foreach (ListViewItem item in smbListView1.Items)
                {
                    // Only items whose checked state differs from the baseline are touched. Newly
                    // checked companies get the API user added or updated, and newly unchecked
                    // ones have it removed.
                    string currentCompany = item.Text;

                    if (item.Checked)
                    {
                        if (!originallySelectedCompanyIndexes.Contains(item.Index))
                        {
                            // The current clearTextConnectorPassword is passed here; if no
                            // password was generated on this click, it is empty at this point.
                            if (!TabPageUtilities.UpsertApiUserToCompany(currentCompany, connectorLogin, clearTextConnectorPassword, out string errorText))
                            {
                                MBMessageBox.mbMsgBox(errorText);
                                errorOccured = true;
                            }
                        }
                    }
                    else
                    {
                        if (originallySelectedCompanyIndexes.Contains(item.Index))
                        {
                            if (!TabPageUtilities.RemoveApiUserFromCompany(currentCompany, connectorLogin, out string errorText))
                            {
                                MBMessageBox.mbMsgBox(errorText);
                                errorOccured = true;
                            }

                        }
                    }
                }
                accessUpdated = true;
            }
            this.Cursor = Cursors.Default;
            // Clear the clear-text password.
            clearTextConnectorPassword = string.Empty;
            // The password field has already been cleared, so a retry after an error needs a new
            // password before the login part runs again.
            if (errorOccured)
            {
                ProvideFeedback("Process failed to update connector login");
            }
            else
            {
                // The new baseline is taken only on full success. After an error the old baseline
                // stays, so the changed rows still count as changes.
                originallySelectedCompanyIndexes = SnapshotCheckedIndices(smbListView1.CheckedIndices);
                btnUpdateConnectorLogin.Enabled = false;
                string feedback = string.Empty;
                // Feedback is joined from the parts that ran. An existing login with changed
                // access gives "Connector login updated with new password and company access
                // changes assigned".
                if (loginUpdated)
                    feedback = "Connector login " + (hasLogin ? "updated with new password" : "created");
                if (accessUpdated)
                {
                    if (feedback.Length > 0)
                        feedback += " and company access changes assigned";
                    else
                        feedback += "Company access changes assigned";
                }
                ProvideFeedback(feedback);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when called with disposing true; the base
            // UserControl then releases everything else.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
