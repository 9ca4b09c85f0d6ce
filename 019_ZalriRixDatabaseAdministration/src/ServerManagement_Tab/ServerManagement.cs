using System;
using System.Windows.Forms;
using System.IO;
using ZalriRix.DatabaseAdministration.Common;
using System.Management;
using System.Diagnostics;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading;
using System.Security.Principal;
using Sd = Sage.Diagnostics;
using Sage.Windows.HelpViewer;
using NorveTor.SQL;
using ZalriRix.DatabaseAdministration.Properties;
using System.ServiceProcess;
using Sage.Win.SMB.LicenseActivationHelper;
using Microsoft.Win32;
using Sage.Win32.SMB;
using ZalriRix.DatabaseAdministration.Foundation;
using ZalriRix.PathUtilities;
using System.Drawing;
using System.Net.NetworkInformation;
using ST = System.Threading;
#if !DEBUG
using System.Net.Sockets;
#endif
using System.Net.Http;
// using ZalriRix.Cloud.AAD; (no such namespace; Cloud is Sage.Cloud, aliased for the project)
using Sage.Installation;
using Sage.Installation.Properties;

namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
    public partial class ServerManagement : UserControl
    {
        private Cursor tempCursor = null;
        public int SelectedOperationIndex = -1;
        private bool HasUserCancelled = false;
        private bool IsRunningMoveDataDriveProcess = false;
        const string MaskedPassword = "********";
        private MobileAppsEnablementStatus MobileEnablementStatus;
        const string DoItButtonText_RequestAzureAD = "Request Azure AD";
        const string DoItButtonText_InstallProxy = "Install Proxy";
        const string DoItButtonText_ReinstallAPI = "Reinstall Server API";
        const string DoItButtonText_UninstallProxy = "Uninstall Proxy";
        const string DoItButtonToolTip_RequestAzureAD = "Request your Azure Active Directory account from Sage";
        const string DoItButtonToolTip_InstallProxy = "Install the proxy service for Sage mobile apps";
        const string DoItButtonToolTip_InstallAPI = "Reinstall the server API for Sage mobile apps";
        const string DoItButtonToolTip_UninstallProxy = "Uninstall the proxy service for Sage mobile apps";

        /// <summary>
        /// Service and site constants
        /// </summary>
        public const string AppPoolName = "Sage 100 Contractor AppPool";
        public const string AppName = "Sage.100.Contractor.WebApi";
        public const string WebsiteName = "Sage 100 Contractor Web API";
        public const string AadapServiceName = "WAPCSvc";

        /// <summary>
        /// Variables used throughout the code
        /// </summary>
        private string baseOutputTextForFileCopy = String.Empty;
        private string InstanceNameToRemove = String.Empty;
        private string clearTextConnectorPassword = String.Empty;
        private List<int> originallySelectedCompanyIndexes = new List<int>();
        private List<System.Windows.Forms.Label> connectorServiceNameLabels = new List<System.Windows.Forms.Label>();
        private List<System.Windows.Forms.Label> connectorServiceStatusLabels = new List<System.Windows.Forms.Label>();
        private List<string> AllLocalInstanceNames = new List<string>();
        private List<string> ValidSage100ConLocalServers = new List<string>();
        private Dictionary<Server, List<string>> serversAndCompanies = new Dictionary<Server, List<string>>();
        private Dictionary<Server, List<string>> serversAndBackups = new Dictionary<Server, List<string>>();
        private List<Server> serversWithTempdbInCompanyFolder = new List<Server>();
        private List<string> affectedServices = new List<string>();
        private string tempRestrictedAppFileName = Path.Combine(PathHelper.SettingsDirectoryOnServer, "TEMP_RestrictedApplications.xml");
        private string selectedDataDrive = String.Empty;
        private StringBuilder fileCopyErrors = new StringBuilder();
        private StringBuilder fileCopyOutput = new StringBuilder();

        public ServerManagement()
        {
            using (new Sd.ScopeLogger())
            {
                InitializeComponent();
                if (Sage.Settings.Shared.IsSet("RalviZo_TCPPortForAADAP"))
                {
                    try
                    {
                        WebsitePort = UInt16.Parse(Sage.Settings.Shared.GetSetting("RalviZo_TCPPortForAADAP"));
                    }
                    catch (Exception ex1)
                    {
                        Sd.Log.Exception(ex1, "Exception while parsing Port value.");
                    }
                }
            }
        }

        private void ServerManagement_Load(object sender, EventArgs e)
        {
            using (new Sd.ScopeLogger())
            {
                lblOutput.Text = String.Empty;
                lblConnectorDescription.Text = String.Empty;
                lblConnectorServiceStatus.Text = String.Empty;

                smbListView1.Columns.Add("Company", smbListView1.Width - (int)(28 * UIManagement.DpiFactor));
                smbListView1.Columns[0].Tag = ColumnDataType.String;
                smbListView1.GridLines = false;
                smbListView1.BorderStyle = BorderStyle.None;

                this.scheduleSettings1.label1.Visible = false;
                scheduleSettings1.SetEnablement(false);

                this.smbListView1.Width = this.btnDoIt.Right - this.smbListView1.Left - 2;

                cmbSqlServers.Left = lblSqlServers.Right + (int)(8 * UIManagement.DpiFactor);
                cmbSqlServers.Width = this.btnDoIt.Right - cmbSqlServers.Left;

                scheduleSettings1.Top = btnDoIt.Top - scheduleSettings1.Height - (int)(8 * UIManagement.DpiFactor);
                scheduleSettings1.cmbScheduledTime.Left = btnDoIt.Left - 1;
                scheduleSettings1.cmbScheduledTime.Width = btnDoIt.Width + 1;
                scheduleSettings1.cmbNumberBackupsToKeep.Left = btnDoIt.Left - 1;
                scheduleSettings1.cmbNumberBackupsToKeep.Width = btnDoIt.Width + 1;
                scheduleSettings1.label2.Left = scheduleSettings1.cmbScheduledTime.Left - scheduleSettings1.label2.Width - (int)(8 * UIManagement.DpiFactor);
                scheduleSettings1.label3.Left = scheduleSettings1.label2.Left;

                // Scan for installed connectors and populate the connector picklist
                cmbConnectors.Items.Clear();
                foreach (string connectorName in GetAllConnectors())
                {
                    cmbConnectors.Items.Add(connectorName);
                }
            }
        }

        /// <summary>
        /// Calls the .ToString() method of the exception parameter, then walks through the list of inner exceptions and
        /// appends the messages of the inner exceptions.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="msg"></param>
        [Conditional("DEBUG")]
        private void MoreExceptionMessage(Exception x, ref string msg)
        {
            using (new Sd.ScopeLogger())
            {
                msg += Environment.NewLine + x.ToString();
                for ( ; x.InnerException != null; x = x.InnerException)
                {
                    msg += Environment.NewLine + Environment.NewLine + x.InnerException.Message;
                }
            }
        }

        /// <summary>
        /// Displays the necessary controls for the selected task.
        /// </summary>
        /// <param name="task">
        /// The task to configure the display for.
        /// </param>
        private void ConfigureFormForSelectedTask(Operation task)
        {
            using (new Sd.ScopeLogger())
            {
                using (Panel p = new Panel())
                {
                    // Hide the User Interface with a neutral colored panel while we make changes to the visible form controls.
                    // This prevents the user from viewing the process of making the changes, which gives the intended UI
                    // appearance a slick un-jumbled look.
                    p.BackColor = this.BackColor;
                    p.Location = this.Location;
                    p.Parent = this;
                    p.Size = this.Size;
                    p.BringToFront();
                    Application.DoEvents();

                    Thread.Sleep(200);

                    switch (task)
                    {
                        case Operation.CreateInstance:
                            pnlCreateServer.Visible = true;
                            pnlFileLocation.Visible = true;
                            smbListView1.Visible = false;
                            pnlEnableMobileApps.Visible = false;
                            pnlUpgradeSqlVersion.Visible = false;
                            pnlServerList.Visible = false;
                            pnlSelectNewDataDrive.Visible = false;
                            chkCreateNightlyTaskOnMove.Visible = false;
                            scheduleSettings1.Visible = false;
                            btnCancel.Visible = false;

                            pnlManageIsvConnectors.Visible = false;
                            pnlManageLogin.Visible = false;
                            pnlManageConnector.Visible = false;
                            btnConfigureConnector.Enabled = false;
                            btnStartStopConnectorServices.Enabled = false;

                            // Move the Setup File Location panel to the server management window
                            pnlFileLocation.Parent = pnlCreateServer;
                            pnlFileLocation.Top = pnlTextBoxBackground.Bottom + (int)(4 * UIManagement.DpiFactor);
                            txtFileLocation.Text = PathHelper.DownloadsDirectoryOnServer;
                            txtFileLocation.AutoCompleteSource = AutoCompleteSource.FileSystem;

                            SetServerOptionsFromCurrentInstance();
                            toolTip1.SetToolTip(btnDoIt, "Create a new instance of SQL Server");
                            btnDoIt.Text = "Create Instance";
                            break;

                        case Operation.MoveCompanies:
                            pnlCreateServer.Visible = false;
                            pnlFileLocation.Visible = false;
                            smbListView1.Visible = true;
                            pnlEnableMobileApps.Visible = false;
                            pnlUpgradeSqlVersion.Visible = false;
                            pnlServerList.Visible = true;
                            pnlSelectNewDataDrive.Visible = false;
                            chkCreateNightlyTaskOnMove.Visible = true;
                            scheduleSettings1.Visible = true;
                            btnCancel.Visible = true;

                            pnlManageIsvConnectors.Visible = false;
                            pnlManageLogin.Visible = false;
                            pnlManageConnector.Visible = false;
                            btnConfigureConnector.Enabled = false;
                            btnStartStopConnectorServices.Enabled = false;

                            lblSqlServers.Text = "Select the destination SQL Server instance:";
                            smbListView1.Columns[0].Text = "Company";

                            smbListView1.Parent = this;
                            smbListView1.Top = (int)(40 * UIManagement.DpiFactor);
                            smbListView1.Left = (int)(41 * UIManagement.DpiFactor);
                            smbListView1.Width = (int)(609 * UIManagement.DpiFactor);
                            smbListView1.Height = btnUpdateConnectorLogin.Top - (int)(40 * UIManagement.DpiFactor) - smbListView1.Top;

                            clearTextConnectorPassword = String.Empty;

                            if (smbListView1.Columns.Count > 0)
                            {
                                smbListView1.Columns[0].Width = smbListView1.Width - (int)(28 * UIManagement.DpiFactor);
                            }
                            this.chkCreateNightlyTaskOnMove.Top = this.scheduleSettings1.Top + (int)(14 * UIManagement.DpiFactor);
                            pnlServerList.Top = this.scheduleSettings1.Top - pnlServerList.Height - (int)(4 * UIManagement.DpiFactor);
                            smbListView1.Height = pnlServerList.Top - smbListView1.Top - 2;
                            pnlServerList.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

                            PopulateServersList();
                            btnCancel.Enabled = false;
                            toolTip1.SetToolTip(btnDoIt, "Move the selected companies from the current instance to the designated instance");
                            btnDoIt.Text = "Move Companies";
                            break;

                        case Operation.RemoveInstance:
                            pnlCreateServer.Visible = false;
                            pnlFileLocation.Visible = true;
                            smbListView1.Visible = false;
                            pnlEnableMobileApps.Visible = false;
                            pnlUpgradeSqlVersion.Visible = false;
                            pnlServerList.Visible = true;
                            pnlSelectNewDataDrive.Visible = false;
                            chkCreateNightlyTaskOnMove.Visible = false;
                            scheduleSettings1.Visible = false;
                            btnCancel.Visible = false;

                            pnlManageIsvConnectors.Visible = false;
                            pnlManageLogin.Visible = false;
                            pnlManageConnector.Visible = false;
                            btnConfigureConnector.Enabled = false;
                            btnStartStopConnectorServices.Enabled = false;

                            lblSqlServers.Text = "Select the SQL Server instance to remove:";
                            pnlServerList.Top = smbListView1.Top - cmbSqlServers.Top;
                            pnlServerList.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                            pnlFileLocation.Top = pnlServerList.Bottom;
                            // Must move the panel to Remove Instance panel in order for Tab key focus to work correctly
                            pnlFileLocation.Parent = this;
                            txtFileLocation.Text = PathHelper.DownloadsDirectoryOnServer;
                            txtFileLocation.AutoCompleteSource = AutoCompleteSource.FileSystem;

                            PopulateServersList();
                            toolTip1.SetToolTip(btnDoIt, "Delete an instance of SQL Server");
                            btnDoIt.Text = "Remove Instance";
                            break;

                        case Operation.MoveDataDrive:
                            pnlCreateServer.Visible = false;
                            pnlFileLocation.Visible = false;
                            smbListView1.Visible = false;
                            pnlEnableMobileApps.Visible = false;
                            pnlUpgradeSqlVersion.Visible = false;
                            pnlServerList.Visible = false;
                            pnlSelectNewDataDrive.Visible = true;
                            chkCreateNightlyTaskOnMove.Visible = false;
                            scheduleSettings1.Visible = false;
                            btnCancel.Visible = true;

                            pnlManageIsvConnectors.Visible = false;
                            pnlManageLogin.Visible = false;
                            pnlManageConnector.Visible = false;
                            btnConfigureConnector.Enabled = false;
                            btnStartStopConnectorServices.Enabled = false;

                            lblCurrentDataDrive.Text = Utilities.SetLabelForDataDrive(lblCurrentDataDrive.Text, PathHelper.DataDirectoryRootOnServer.Substring(0, 2));
                            toolTip1.SetToolTip(btnDoIt, "Move all data to a new drive");
                            btnDoIt.Text = "Move Data";
                            break;

                        case Operation.EnableMobileApps:
                            pnlCreateServer.Visible = false;
                            pnlFileLocation.Visible = false;
                            smbListView1.Visible = false;
                            pnlEnableMobileApps.Visible = true;
                            pnlUpgradeSqlVersion.Visible = false;
                            pnlServerList.Visible = false;
                            pnlSelectNewDataDrive.Visible = false;
                            chkCreateNightlyTaskOnMove.Visible = false;
                            scheduleSettings1.Visible = false;
                            btnCancel.Visible = false;

                            pnlManageIsvConnectors.Visible = false;
                            pnlManageLogin.Visible = false;
                            pnlManageConnector.Visible = false;
                            btnConfigureConnector.Enabled = false;
                            btnStartStopConnectorServices.Enabled = false;

                            ConfigureUIForCurrentMobileEnablementStatus();
                            break;

                        case Operation.UpgradeSqlServer:
                            pnlCreateServer.Visible = false;
                            pnlFileLocation.Visible = false;
                            smbListView1.Visible = false;
                            pnlEnableMobileApps.Visible = false;
                            pnlUpgradeSqlVersion.Visible = true;
                            pnlServerList.Visible = false;
                            pnlSelectNewDataDrive.Visible = false;
                            chkCreateNightlyTaskOnMove.Visible = false;
                            scheduleSettings1.Visible = false;
                            btnCancel.Visible = false;

                            pnlManageIsvConnectors.Visible = false;
                            pnlManageLogin.Visible = false;
                            pnlManageConnector.Visible = false;
                            btnConfigureConnector.Enabled = false;
                            btnStartStopConnectorServices.Enabled = false;

                            toolTip1.SetToolTip(btnDoIt, $"Download and install {SqlInstallation.Description}");
                            btnDoIt.Text = "Upgrade SQL";
                            ConfigureUIForSqlUpgrade();
                            break;

                        case Operation.ManageLoginsForAddons:
                            pnlCreateServer.Visible = false;
                            pnlFileLocation.Visible = false;
                            smbListView1.Visible = true;
                            pnlEnableMobileApps.Visible = false;
                            pnlUpgradeSqlVersion.Visible = false;
                            pnlServerList.Visible = false;
                            pnlSelectNewDataDrive.Visible = false;
                            chkCreateNightlyTaskOnMove.Visible = false;
                            scheduleSettings1.Visible = false;
                            btnCancel.Visible = false;

                            pnlManageIsvConnectors.Visible = true;
                            cmbConnectors.SelectedIndex = -1;
                            pnlManageLogin.Visible = false;
                            pnlManageConnector.Visible = false;
                            btnConfigureConnector.Enabled = false;
                            btnStartStopConnectorServices.Enabled = false;
                            btnUpdateConnectorLogin.Enabled = false;
                            smbListView1.Columns[0].Text = "Select the companies that need to use the selected connector:";

                            smbListView1.Parent = pnlManageLogin;
                            smbListView1.Top = pnlConnectorPassword_Background.Bottom + (int)(20 * UIManagement.DpiFactor);
                            smbListView1.Left = cmbConnectors.Left;
                            smbListView1.Width = cmbConnectors.Width + 1;
                            smbListView1.Height = btnUpdateConnectorLogin.Top - (int)(40 * UIManagement.DpiFactor) - smbListView1.Top;

                            clearTextConnectorPassword = String.Empty;

                            if (smbListView1.Columns.Count > 0)
                            {
                                smbListView1.Columns[0].Width = smbListView1.Width - (int)(28 * UIManagement.DpiFactor);
                            }
                            break;

                        case Operation.ManageConnectorsForAddons:
                            pnlCreateServer.Visible = false;
                            pnlFileLocation.Visible = false;
                            smbListView1.Visible = false;
                            pnlEnableMobileApps.Visible = false;
                            pnlUpgradeSqlVersion.Visible = false;
                            pnlServerList.Visible = false;
                            pnlSelectNewDataDrive.Visible = false;
                            chkCreateNightlyTaskOnMove.Visible = false;
                            scheduleSettings1.Visible = false;
                            btnCancel.Visible = false;

                            pnlManageIsvConnectors.Visible = true;
                            cmbConnectors.SelectedIndex = -1;
                            pnlManageLogin.Visible = false;
                            pnlManageConnector.Visible = false;
                            btnConfigureConnector.Enabled = false;
                            btnStartStopConnectorServices.Enabled = false;
                            btnUpdateConnectorLogin.Enabled = false;
                            break;
                    }

                    lblOutput.Text = String.Empty;
                    SetButtonEnablement();

                    Application.DoEvents();
                }

                Application.DoEvents();
            }
        }

        private void ConfigureUIForCurrentMobileEnablementStatus()
        {
            MobileEnablementStatus = MobileAppsEnablementStatus.GetMobileAppsEnablementStatus();

            if (!MobileEnablementStatus.HasRequestedAzureAccount)
            {
                // Single button, only enabled state
                btnDoIt.Text = DoItButtonText_RequestAzureAD;
                toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_RequestAzureAD);

                // Show these labels
                lblEnableMobileApps_RequestAzureAccount.Visible = true;
                lblEnableMobileApps_AADAP_BeforeActivation.Visible = true;

                // Hide these labels
                lblEnableMobileApps_AADAP_AfterActivation.Visible = false;
                lblEnableMobileApps_AADAP_AfterProxyInstallation.Visible = false;
                lblEnableMobileApps_ReinstallServerAPI.Visible = false;

                // Position the hidden labels below the shown ones
                lblEnableMobileApps_AADAP_AfterActivation.Top = lblEnableMobileApps_AADAP_BeforeActivation.Bottom + 20;
                lblEnableMobileApps_AADAP_AfterProxyInstallation.Top = lblEnableMobileApps_AADAP_BeforeActivation.Bottom + 20;

                // Hide the Diagnostic elements
                pnlDiagnosticTools.Visible = false;
            }
            else if (!MobileEnablementStatus.HasInstalledProxy)
            {
                // Single button, only enabled state
                btnDoIt.Text = DoItButtonText_InstallProxy;
                toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_InstallProxy);

                // Show these labels
                lblEnableMobileApps_AADAP_AfterActivation.Visible = true;

                // Hide these labels
                lblEnableMobileApps_RequestAzureAccount.Visible = false;
                lblEnableMobileApps_AADAP_BeforeActivation.Visible = false;
                lblEnableMobileApps_AADAP_AfterProxyInstallation.Visible = false;
                lblEnableMobileApps_ReinstallServerAPI.Visible = false;

                // Make sure the one shown label is lined up with the Button
                lblEnableMobileApps_AADAP_AfterActivation.Top = lblEnableMobileApps_RequestAzureAccount.Top;
                lblEnableMobileApps_AADAP_AfterActivation.BringToFront();

                // Hide the Diagnostic elements
                pnlDiagnosticTools.Visible = false;
            }
            else
            {
                SetupWebApi.WebsiteStatus websiteStatus = SetupWebApi.GetWebsiteStatus(WebsiteName);
                SetupWebApi.WebsiteStatus aadapStatus = SetupWebApi.GetServiceStatus(AadapServiceName);
                if (aadapStatus != SetupWebApi.WebsiteStatus.Unknown)
                {
                    if (websiteStatus == SetupWebApi.WebsiteStatus.Unknown)
                    {
                        // Single button, only enabled state
                        btnDoIt.Text = DoItButtonText_ReinstallAPI;
                        toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_InstallAPI);

                        // Show these labels
                        lblEnableMobileApps_ReinstallServerAPI.Visible = true;

                        // Hide these labels
                        lblEnableMobileApps_RequestAzureAccount.Visible = false;
                        lblEnableMobileApps_AADAP_BeforeActivation.Visible = false;
                        lblEnableMobileApps_AADAP_AfterActivation.Visible = false;
                        lblEnableMobileApps_AADAP_AfterProxyInstallation.Visible = false;

                        // Make sure the one shown label is lined up with the Button
                        lblEnableMobileApps_ReinstallServerAPI.Top = lblEnableMobileApps_RequestAzureAccount.Top;
                        lblEnableMobileApps_ReinstallServerAPI.BringToFront();

                        // Hide the Diagnostic elements
                        pnlDiagnosticTools.Visible = false;
                    }
                    else
                    {
                        // Single button, only enabled state
                        btnDoIt.Text = DoItButtonText_UninstallProxy;
                        toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_UninstallProxy);

                        // Show these labels
                        lblEnableMobileApps_AADAP_AfterProxyInstallation.Visible = true;

                        // Hide these labels
                        lblEnableMobileApps_RequestAzureAccount.Visible = false;
                        lblEnableMobileApps_AADAP_BeforeActivation.Visible = false;
                        lblEnableMobileApps_AADAP_AfterActivation.Visible = false;
                        lblEnableMobileApps_ReinstallServerAPI.Visible = false;

                        // Make sure the one shown label is lined up with the Button
                        lblEnableMobileApps_AADAP_AfterProxyInstallation.Top = lblEnableMobileApps_RequestAzureAccount.Top;
                        lblEnableMobileApps_AADAP_AfterActivation.BringToFront();

                        // Show the Diagnostic elements
                        pnlDiagnosticTools.Visible = true;
                        SetStopStartApiAndTestButtonsAndStatus(websiteStatus);
                        SetAadapButtonAndStatus(aadapStatus);
                    }
                }
                else
                {
                    // Single button, only enabled state
                    btnDoIt.Text = DoItButtonText_UninstallProxy;
                    toolTip1.SetToolTip(btnDoIt, DoItButtonToolTip_UninstallProxy);

                    // Show these labels
                    lblEnableMobileApps_AADAP_AfterProxyInstallation.Visible = true;

                    // Hide these labels
                    lblEnableMobileApps_RequestAzureAccount.Visible = false;
                    lblEnableMobileApps_AADAP_BeforeActivation.Visible = false;
                    lblEnableMobileApps_AADAP_AfterActivation.Visible = false;
                    lblEnableMobileApps_ReinstallServerAPI.Visible = false;

                    // Make sure the one shown label is lined up with the Button
                    lblEnableMobileApps_AADAP_AfterProxyInstallation.Top = lblEnableMobileApps_RequestAzureAccount.Top;
                    lblEnableMobileApps_AADAP_AfterActivation.BringToFront();

                    // Show the Diagnostic elements
                    pnlDiagnosticTools.Visible = true;
                    SetStopStartApiAndTestButtonsAndStatus(websiteStatus);
                    SetAadapButtonAndStatus(aadapStatus);
                }
            }
        }
    }
}
