/*
 * Runs the main window of the database administration tool. A left-hand task tree chooses which of
 * ten docked UserControl panels is shown in the working area. The constructor records the display
 * DPI factor and creates the panels. Load prunes the tree, sets the minimum form height and
 * restores settings from an XML user config file. Shown then passes a chain of gates
 * (administrator role, OS level, .NET level, disk space, data location), connects to SQL Server
 * and loads databases and scheduled tasks. Clicks are decoded from the node Name ("NodeP" or
 * "NodeP_T") into a panel and task index, and the checked node drives the custom drawing and the
 * F1 help topic.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using NorveTor.Database;
using ZalriRix.DatabaseAdministration.Common;
using Sage.Environment;
using ZalriRix.FileUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using System.Drawing;

namespace ZalriRix.DatabaseAdministration
{
    public partial class Main : Form
    {
        #region Track the user settings so that and operator does not have to keep retyping the exact same values each time
        /// <summary>
        /// Remembered user choices held as internal statics, with these values as defaults when no
        /// config file exists. LoadDefaults overwrites the connection, scheduler and column fields
        /// from the user config file, and SaveDefaults writes them back when the form closes.
        /// </summary>
        internal static int LastWindowHeight = 0;
        internal static int LastWindowWidth = 0;
        internal static int LastWindowLeft = 0;
        internal static int LastWindowRight = 0;
        /// <summary>
        /// Last server plus five previous server names. They are saved and restored as plain
        /// strings. A missing element in the loaded file gives null rather than empty, because of
        /// the explicit XElement-to-string cast.
        /// </summary>
        internal static string ConnectToServer_LastServerName = string.Empty;
        /// <summary>
        /// Integer authentication choice. SaveDefaults stores 0 instead of this value whenever the
        /// last login name is "sa", compared case-insensitively.
        /// </summary>
        internal static int ConnectToServer_AuthenticationMode = 0;
        internal static string ConnectToServer_LastLoginName = string.Empty;
        internal static string ConnectToServer_PreviousServer1 = string.Empty;
        internal static string ConnectToServer_PreviousServer2 = string.Empty;
        internal static string ConnectToServer_PreviousServer3 = string.Empty;
        internal static string ConnectToServer_PreviousServer4 = string.Empty;
        internal static string ConnectToServer_PreviousServer5 = string.Empty;
        /// <summary>
        /// Column widths in pixels for list columns on the working panels. They round-trip through
        /// the ColumnSettings element of the config file.
        /// </summary>
        internal static int Tab2Col1Width = 430;
        internal static int Tab2Col2Width = 150;
        internal static int Tab3Col1Width = 430;
        internal static int Tab3Col2Width = 150;
        internal static int Tab5Col1Width = 340;
        internal static int Tab5Col2Width = 110;
        internal static int Tab5Col3Width = 130;
        /// <summary>
        /// Default scheduled time of one hour past midnight (01:00). It is saved through XElement,
        /// so it is written as an XML duration such as PT1H and read back with the matching
        /// TimeSpan cast.
        /// </summary>
        internal static TimeSpan Scheduler_LastScheduledTime = new TimeSpan(1, 0, 0);
        /// <summary>
        /// Default of 14. On save, any value from 1 to 14 (and any negative value) is written as
        /// 14, while 0 and values above 14 are kept as they are.
        /// </summary>
        internal static int Scheduler_LastMaxBackups = 14;
        #endregion

        private const FileOptions NoBuffering = (FileOptions)0x20000000;
        /// <summary>
        /// Captured from the designer title in Main_Load, before Main_Shown appends the server and
        /// version details to Text.
        /// </summary>
        internal static string ProgramTitle { get; private set; }
        /// <summary>
        /// Re-entrancy guard for SelectedNodeChanged. It is set for the duration of one selection,
        /// so that a nested call made while panels are switching returns at once.
        /// </summary>
        Boolean isNodeSelectionInProgress = false;

        /// <summary>
        /// Created with the form. It is shown only in cloud mode and is closed at the end of
        /// Main_Shown.
        /// </summary>
        public Splash splash = new Splash();

        /// <summary>
        /// Initializes a new instance of the <see cref="Main" /> class.
        /// </summary>
        public Main()
        {
            // The splash is shown with this form as owner before InitializeComponent runs, so it
            // appears while the rest of construction is still in progress.
            if (Cloud.IsSageCloud())
            {
                // This makes the Splash Screen load form faster
                splash.Show(this);
            }

            using(new ScopeLogger("Trace"))
            {
                // Must run first, because the DPI probe below and LoadCustomControls both use
                // controls and the handle that it sets up.
                InitializeComponent();
                
                this.EnsureVisible();

                // Get the display system's DPI scale factor
                using (Graphics graphics = this.CreateGraphics())
                {
                    // DpiX is a float such as 96, 120 or 144. A zero reading falls back to the 96
                    // base, so the factor never becomes 0.
                    int dpiX = Convert.ToInt32(graphics.DpiX);
                    if (dpiX == 0)
                    {
                        // Assume it it at the normal base 96 DPI
                        dpiX = 96;
                    }
                    // Decimal ratio to the 96 DPI base, for example 120 / 96 = 1.25 or 144 / 96 =
                    // 1.5. Main_Load later uses it for the tree row height and the padding
                    // adjustment.
                    UIManagement.DpiFactor = (decimal)dpiX / 96;
                }
                // Runs after InitializeComponent because every panel is parented to
                // pnlWorkingArea, which must already exist.
                LoadCustomControls();
            }
        }

        /// <summary>
        /// Creates the ten task panels, fills each into the working area and adds them in a fixed
        /// order. Each panel's Name is the key that SetWorkingPanel and IsWorkingPanelBusy use to
        /// find it in pnlWorkingArea.Controls.
        /// </summary>
        private void LoadCustomControls()
        {
            using (new ScopeLogger("Trace"))
            {
                // Deployment
                Deployment_Tab.Deployment workingPanel1 = new Deployment_Tab.Deployment();
                workingPanel1.Dock = DockStyle.Fill;
                // This string must match the key used in SetWorkingPanel. Renaming it here without
                // changing that lookup would make the cast there fail.
                workingPanel1.Name = "deploymentPanel";
                workingPanel1.Parent = pnlWorkingArea;
                workingPanel1.TabIndex = 0;

                // BackupRestore
                BackupRestore_Tab.BackupRestore workingPanel2 = new BackupRestore_Tab.BackupRestore();
                workingPanel2.Dock = DockStyle.Fill;
                workingPanel2.Name = "backupRestorePanel";
                workingPanel2.Parent = pnlWorkingArea;
                workingPanel2.TabIndex = 0;

                // UpgradeDatabases
                UpgradeDatabases_Tab.UpgradeDatabases workingPanel3 = new UpgradeDatabases_Tab.UpgradeDatabases();
                workingPanel3.Dock = DockStyle.Fill;
                workingPanel3.Name = "upgradeDatabasesPanel";
                workingPanel3.Parent = pnlWorkingArea;
                workingPanel3.TabIndex = 0;

                // Archive
                Archive_Tab.Archive workingPanel4 = new Archive_Tab.Archive();
                workingPanel4.Dock = DockStyle.Fill;
                workingPanel4.Name = "archivePanel";
                workingPanel4.Parent = pnlWorkingArea;
                workingPanel4.TabIndex = 0;

                // Scheduler
                Scheduler_Tab.Scheduler workingPanel5 = new Scheduler_Tab.Scheduler();
                workingPanel5.Dock = DockStyle.Fill;
                workingPanel5.Name = "schedulerPanel";
                workingPanel5.Parent = pnlWorkingArea;
                workingPanel5.TabIndex = 0;

                // Migration
                Migration_Tab.Migration workingPanel6      = new Migration_Tab.Migration();
                workingPanel6.Dock     = DockStyle.Fill;
                workingPanel6.Name     = "migrationPanel";
                workingPanel6.Parent   = pnlWorkingArea;
                workingPanel6.TabIndex = 0;

                // Admins
                Admins_Tab.Admins workingPanel7    = new Admins_Tab.Admins();
                workingPanel7.Dock     = DockStyle.Fill;
                workingPanel7.Name     = "adminsPanel";
                workingPanel7.Parent   = pnlWorkingArea;
                workingPanel7.TabIndex = 0;

                // ServerManagement
                ServerManagement_Tab.ServerManagement workingPanel8    = new ServerManagement_Tab.ServerManagement();
                workingPanel8.Dock     = DockStyle.Fill;
                workingPanel8.Name     = "serverManagementPanel";
                workingPanel8.Parent   = pnlWorkingArea;
                workingPanel8.TabIndex = 0;

                // Toolbox
                ToolBox_Tab.ToolBox workingPanel9      = new ToolBox_Tab.ToolBox();
                workingPanel9.Dock     = DockStyle.Fill;
                workingPanel9.Name     = "toolboxPanel";
                workingPanel9.Parent   = pnlWorkingArea;
                workingPanel9.TabIndex = 0;

                // AdvancedSettings
                AdvancedSettings_Tab.AdvancedSettings workingPanel10      = new AdvancedSettings_Tab.AdvancedSettings();
                workingPanel10.Dock     = DockStyle.Fill;
                workingPanel10.Name     = "advancedSettingsPanel";
                workingPanel10.Parent   = pnlWorkingArea;
                workingPanel10.TabIndex = 0;

                // Add all of our new UserControl objects to our main working area panel.
                this.pnlWorkingArea.Controls.Add(workingPanel1);
                this.pnlWorkingArea.Controls.Add(workingPanel2);
                this.pnlWorkingArea.Controls.Add(workingPanel3);
                this.pnlWorkingArea.Controls.Add(workingPanel4);
                this.pnlWorkingArea.Controls.Add(workingPanel5);
                this.pnlWorkingArea.Controls.Add(workingPanel6);
                this.pnlWorkingArea.Controls.Add(workingPanel7);
                this.pnlWorkingArea.Controls.Add(workingPanel8);
                this.pnlWorkingArea.Controls.Add(workingPanel9);
                this.pnlWorkingArea.Controls.Add(workingPanel10);
            }
        }


        /// <summary>
        /// Order matters here. Nodes are pruned before they are counted, the counts are used to
        /// compute MinimumSize, and saved window bounds are restored only after MinimumSize is set.
        /// Panels are initialised last, once the working-area color is known.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            using (new ScopeLogger("Trace"))
            {
                // Holds the plain designer title, without the server and version suffixes that
                // Main_Shown adds later.
                ProgramTitle = this.Text;

                // Blank until Main_Shown has connected and knows the login name.
                lblLogin.Text = string.Empty;

                // Must run before the count below, so that the minimum height reflects only the
                // nodes that remain.
                RemoveDisallowedNodes();
                // Scales the 32-pixel designer row height. For example, at a factor of 1.5 it
                // becomes 48.
                treeView1.ItemHeight = (int)(treeView1.ItemHeight * UIManagement.DpiFactor);

                // Count the Nodes that are shown.
                int level1NodeCount = 0;
                int maxLevel2NodeCount = 0;
                // Counts the visible top-level nodes and the largest child list among them. This
                // is the height the tree needs when its longest branch is expanded, since
                // SelectedNodeChanged keeps at most one branch open.
                foreach (TreeNode node in treeView1.Nodes)
                {
                    if (node.IsVisible)
                    {
                        ++level1NodeCount;
                        if (node.Nodes.Count > maxLevel2NodeCount)
                        {
                            maxLevel2NodeCount = node.Nodes.Count;
                        }
                    }
                }
                // Nodes have padding of one row vertically.  Add a little more buffer for aesthetics.
                int treeNodesBottom = treeView1.Top + ((level1NodeCount + maxLevel2NodeCount + 1) * treeView1.ItemHeight);

                // Get the size difference between the lblProgramVersion and the 'version' row right above it.
                int dpiPaddingMarginAdjustment = -12 + (int)(4 * UIManagement.DpiFactor * UIManagement.DpiFactor * UIManagement.DpiFactor);

                // Size the form accordingly so that it can only be resized beings the shortest tree of nodes.
                int newFormHeight = MinimumSize.Height - (lblLogin.Top - treeNodesBottom) + dpiPaddingMarginAdjustment;
                // Worked example at 96 DPI with the designer values: 10 visible top-level nodes,
                // at most 6 children, ItemHeight 32 and tree Top 72 give a bottom of 72 + 17 × 32
                // = 616. The adjustment is −12 + (int)(4 × 1) = −8. The new minimum height is 684
                // − (610 − 616) − 8 = 682. At a factor of 1.5 the adjustment is −12 + (int)13.5 =
                // 1.
                MinimumSize = new Size(MinimumSize.Width, newFormHeight);

                // Set the product edition from the registry.
                ApplicationInfo.SetProductionEditionFromRegistry();

                // Publishes this form's title and icon through ApplicationInfo, while Text is
                // still the plain designer title.
                ApplicationInfo.ApplicationName = this.Text;
                ApplicationInfo.ApplicationIcon = this.Icon;

                // Display version text
                string version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                // Replaces the designer placeholder text with the executing assembly's file
                // version.
                this.lblProgramVersion.Text = "version " + version;
                // Re-anchors the label to the right edge of the header, because AutoSize has
                // changed its width after the new text was set.
                this.lblProgramVersion.Left = pnlHeader.Right - lblProgramVersion.Width;

                // Runs after MinimumSize is set, so a saved height smaller than the new minimum is
                // raised to it when applied.
                LoadDefaults();

                pnlWorkingArea.BackColor = UIManagement.WorkingAreaBackColor;

                // Applies the working-area color to every panel and leaves them all hidden until a
                // node is picked.
                InitializeAllWorkingPanels();
            }
        }

        /// <summary>
        /// Returns false when the SimulateOldOS setting is present. Otherwise it returns true when
        /// AcceptableOSLevel is present, and otherwise uses the real OS check. The simulation
        /// setting wins when both settings are set.
        /// </summary>
        private bool IsMinimumOSLevel()
        {
            using (new ScopeLogger("Trace"))
            {
                // Check a simulation setting.
                if(Settings.Shared.IsSet("SimulateOldOS"))
                {
                    return false;
                }

                if(Settings.Shared.IsSet("AcceptableOSLevel"))
                {
                    return true;
                }

                return OSVersion.HasMinimumRequiredOperatingSystem();
            }
        }

        /// <summary>
        /// Returns true only when no local SQL Server instance is found and the system drive has
        /// less than 10 GB free. With any local instance present, free space is not checked at all.
        /// </summary>
        private bool NotEnoughRoomForSQLExpress()
        {
            using (new ScopeLogger("Trace"))
            {
                // If there are any running local SQL Server instances, then we don't care about the available space.
                if (NorveTor.SQL.Server.EnumerateLocalSQLServers().Count() == 0)
                {
                    // For example, a system directory under C:\Windows gives the root "C:\", which
                    // identifies the drive to measure.
                    string driveLatter = System.IO.Path.GetPathRoot(System.Environment.SystemDirectory);
                    DriveInfo osDriveInfo = new DriveInfo(driveLatter);
                    // 10 × 1024 × 1024 × 1024 = 10,737,418,240 bytes, compared against the space
                    // available to the current user.
                    long requredSpace = 10L * 1024 * 1024 * 1024; // 10 GB to Bytes
                    if (osDriveInfo.AvailableFreeSpace < requredSpace)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// A sequence of startup gates. Each failed gate shows a message, closes the form and
        /// returns, which also runs FormClosing and SaveDefaults. Only after all gates pass does
        /// the method connect, update the title and login label, load databases and tasks, and
        /// possibly jump to the SQL upgrade node.
        /// </summary>
        private void Main_Shown(object sender, EventArgs e)
        {
            using(new ScopeLogger("Trace"))
            {
                if (Cloud.IsSageCloud())
                {
                    // Cloud sessions are re-centred on the primary screen instead of using the
                    // restored saved position.
                    this.CenterOnPrimaryScreen();
                }
                // Capture our resizing now that we are real-size
                this.EnsureVisible();

                // Keeps the splash above the main window while the checks and the connection run.
                // The null-conditional operator allows for a splash that is no longer set.
                splash?.BringToFront();

                // The administrator check comes first. Under UAC, a process that is not elevated
                // reports false even for a member of the group.
                if(IsCurrentUserInAdministratorsRole() == false)
                {
                    MBMessageBox.mbMsgBox("You need to be a member of the local machine Administrator group to run Database Administration.");
                    this.Close();
                    return;
                }

                if(IsMinimumOSLevel() == false)
                {
                    MBMessageBox.mbMsgBox("This machine does not meet the minimum operating system requirements for a Sage 100 Contractor database server." + System.Environment.NewLine + "  " + System.Environment.NewLine +
                                          "Acceptable minimum operating systems are:" + System.Environment.NewLine +
                                          "     Windows Server 2016 (64-bit) " + System.Environment.NewLine +
                                          "     Windows 10 (64-bit)");
                    this.Close();
                    return;
                }

                if(DotNetVersion.IsMinimumDotNetVersion() == false)
                {
                    MBMessageBox.mbMsgBox(DotNetVersion.GetMessageTextForInvalidDotNet());
                    this.Close();
                    return;
                }

                if (this.NotEnoughRoomForSQLExpress())
                {
                    // The drive shown is the first two characters of the system path root, for
                    // example "C:" taken from "C:\".
                    MBMessageBox.mbMsgBox("Sage 100 Contractor requires a local Microsoft® SQL Server® instance." + System.Environment.NewLine + System.Environment.NewLine +
                                          "This machine does not have any SQL Server instances installed, and it does not have enough disk space to install a new SQL Server instance." + System.Environment.NewLine + System.Environment.NewLine +
                                          $"To use this machine as the Sage 100 Contractor database server, ensure that the system drive ({System.IO.Path.GetPathRoot(System.Environment.SystemDirectory).Substring(0,2)}) has at least 10 GB of free disk space.");
                    this.Close();
                    return;
                }

                // When a data location is still needed, the prompt is modal. An empty selection
                // ends the program, and otherwise the server data root becomes a fixed folder name
                // combined with the chosen drive path.
                if (DataLocationPrompt.NeedsDataLocation())
                {
                    using (DataLocationPrompt form = new DataLocationPrompt())
                    {
                        form.ShowDialog();

                        if(string.IsNullOrEmpty(DataLocationPrompt.DriveSelected))
                        {
                            // Close out the Database Administration program.
                            this.Close();
                            return;
                        }
                        PathHelper.DataDirectoryRootOnServer = Path.Combine(DataLocationPrompt.DriveSelected, "Sage100Con");
                    }
                }

                PathHelper.HasRalviZoDirectoryBeenCopied();

                // Connect to a database server
                bool result = true;


                // do these silently
                ConnectToServer.CreateBatchFiles(PathHelper.DownloadsDirectoryOnServer);

                // Cloud mode never shows the connection dialog. It fills the dialog's fields from
                // Cloud settings and calls Connect directly. Any exception escaping this block
                // ends the process with exit code 1.
                if (Cloud.IsSageCloud())
                {
                    //skip this dialog
                    try
                    {
                        if (Cloud.UsesSQLAuthorization())
                        {

                            try
                            {
                                using (ConnectToServer frm = new ConnectToServer())
                                {

                                    // Index 1 of the authentication combo is used for SQL logins
                                    // and index 0, in the branch below, for Windows
                                    // authentication, with credentials taken from the Cloud
                                    // settings.
                                    frm.cmbServerName.Text = Cloud.InstanceName;
                                    frm.cmbAuthentication.SelectedIndex = 1;
                                    frm.txtUserName.Text = Cloud.UserName;
                                    frm.txtPassword.Text = Cloud.Password;

                                    // Writes the non-token key vault values to the diagnostic log
                                    // before connecting. This happens only on development
                                    // machines, as checked inside the method.
                                    SlogAzureKeyVaultValues();

                                    frm.Connect(false);

                                    // Connect sets the hidden dialog's DialogResult. Anything but
                                    // OK stops startup here, before any database work.
                                    if (frm.DialogResult != System.Windows.Forms.DialogResult.OK)
                                    {
                                        this.Close(); // do not continue or add new databases
                                        return;
                                    }
                                }
                            }

                            catch (Exception ex)
                            {
                                // A connection exception in the SQL-login path is reported with
                                // the instance name and full exception text, and startup stops
                                // without exiting the process.
                                Log.Exception(ex);
                                MBMessageBox.mbMsgBox("Failed to connect to SQL Server instanace “" + Cloud.InstanceName + "”.\r\n\r\n" + ex);
                                this.Close(); // do not continue or add new databases
                                return;
                            }
                        }

                        //connect using Windows Auth
                        else
                        {
                            // The Windows-authentication path calls Connect without checking
                            // DialogResult, so control continues to the post-connection steps.
                            using (ConnectToServer frm = new ConnectToServer())
                            {
                                frm.cmbServerName.Text = Cloud.InstanceName;
                                frm.cmbAuthentication.SelectedIndex = 0;
                                frm.Connect(false);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        Log.Exception(ex);
                        System.Environment.Exit(1);
                    }
                }
                else
                {
                    using (ConnectToServer frm = new ZalriRix.DatabaseAdministration.ConnectToServer())
                    {
                        // On-site, the dialog is modal. Either a Cancel or an empty
                        // DatabaseManager.DataSource afterwards counts as a failed connection.
                        if (frm.ShowDialog(this) == DialogResult.Cancel ||
                            string.IsNullOrEmpty(DatabaseManager.DataSource) == true)
                        {
                            result = false;
                        }
                    }
                }

                if (result == false)
                {
                    this.Close();
                }
                else
                {
                    // The wait cursor is set, and DoEvents lets it repaint before the long loads
                    // below block the UI thread.
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();
                    if (Cloud.IsSageCloud())
                    {


                        string sageIDEmail = SageID.GetUserSageIDEmail();

                        string email = SageID.GetUserSageIDEmail();

                        // Both arguments come from the same stored identity email. A null result
                        // means no matching cloud login exists, so the stored identity is deleted
                        // so that another identity can be tried on the next launch.
                        if (Cloud.Login.GetLoginByEmail(sageIDEmail, email) == null)
                        {
                            MBMessageBox.mbMsgBox("“" + email + "”\r\nis not a user in Sage 100 Contractor Cloud.");

                            // UNKNOWN USER - Delete the users Sage ID so next time he can try with a different user name.
                            SageID.DeleteUsersSageIDInfo();

                            Close();
                            return;
                        }

                        // An empty SQL password for the identity stops startup after a message.
                        string password = SageID.GetUserSageIDSQLPassword();

                        if (string.IsNullOrEmpty(password))
                        {
                            MBMessageBox.mbMsgBox("The SQL Server login credentials for " + email + " are invalid.");
                            Close();
                            return;
                        }

                        // These steps run only after the identity and password checks pass: adding
                        // the user to the sample company, writing the optional override file, and
                        // the TCP/IP call on the connected server.
                        SageCloud.AddCurrentSageCloudUserToSampleCompany();

                        CreateAzureKeyVaultOverrideValuesFile();

                        Program.ConnectedServer.SetTCPIPEnabled(false, false);

                    }

                    // Cloud mode replaces the designer title entirely. Both modes then append the
                    // data source and the server's version string, separated by " | ".
                    if (Cloud.IsSageCloud())
                    {
                        this.Text = "Sage 100 Contractor Cloud Database Administration";
                        this.Text += "  |  " + ZalriRix.DatabaseAdministration.Common.DatabaseManager.DataSource;
                    }
                    else
                    {

                        this.Text += "  |  " + ZalriRix.DatabaseAdministration.Common.DatabaseManager.DataSource;
                    }
                    
                    this.Text += String.Format("  |  {0}", Program.ConnectedServer.GetEnhancedVersionString());

                    // The login label is filled only here, after a successful connection. Clicking
                    // it is handled by lblLogin_Click.
                    this.lblLogin.Text = "Logged in as" + System.Environment.NewLine + "“" + Program.ConnectedServer.UserName + "”";

                    // Remember the last login name.
                    Sage.Settings.Application.SetSetting("LastLogin", Program.ConnectedServer.UserName);

                    // Update all the general information and tree nodes
                    ZalriRix.DatabaseAdministration.Common.DatabaseManager.LoadAllDatabases();
                    // Databases are loaded before the scheduler tasks, and both are loaded before
                    // any automatic node selection.
                    ZalriRix.DatabaseAdministration.TaskManager.LoadTasksFromScheduler();
                    
                    // The automatic jump to the SQL upgrade node happens only on-site.
                    if (Cloud.IsSageCloud() == false)
                    {
                        DriveToDefaultSelection();
                    }

                    this.Cursor = Cursors.Default;
                }

                // Runs whenever the gates and connection code did not return early, including
                // after a failed connection that has already called Close.
                CreateSettingsFileForControllingNEXTDefaults();
            }
            // Reached only when Main_Shown runs to its end. After an early return, a splash that
            // was shown is closed along with its owner form.
            splash?.Close();
        }

        /// <summary>
        /// Only in cloud mode on a development machine, this serializes four key vault values into
        /// indented JSON for the diagnostic log. Any failure is logged and swallowed, so connection
        /// continues regardless.
        /// </summary>
        private void SlogAzureKeyVaultValues()
        {
            if (Cloud.IsSageCloud() && Cloud.IsDevMachine())
            {
                try
                {
                    Cloud.AzureKeyVault.AzureKeyVaultOverrides overrideValues = new Cloud.AzureKeyVault.AzureKeyVaultOverrides();

                    overrideValues.APIBaseURI = Cloud.AzureKeyVault.GetAPIBaseUri(true);
                    overrideValues.APIScope = Cloud.AzureKeyVault.GetAPIScope(true);
                    overrideValues.APISiteId = Cloud.AzureKeyVault.GetAPISiteId(true);
                    overrideValues.CustomerId = Cloud.AzureKeyVault.GetCustomerId(true);
                    

                    string overridesJSON = Newtonsoft.Json.JsonConvert.SerializeObject(overrideValues, Newtonsoft.Json.Formatting.Indented);

                    Log.Diagnostic("AzureKeyVault values =\r\n\r\n" + overridesJSON + "\r\n");
                }
                catch (Exception e)
                {
                    Log.Exception(e);
                }
            }
        }

        /// <summary>
        /// Runs only in cloud mode with the shared CreateAzureKeyVaultOverrideValuesFile setting
        /// present. It writes the key vault values, including the access token, as indented JSON.
        /// Any exception, such as an unreachable path, is logged and not rethrown.
        /// </summary>
        private void CreateAzureKeyVaultOverrideValuesFile()
        {
            try
            {
                if (Cloud.IsSageCloud() && Sage.Settings.Shared.IsSet("CreateAzureKeyVaultOverrideValuesFile"))
                {

                    Cloud.AzureKeyVault.AzureKeyVaultOverrides overrideValues = new Cloud.AzureKeyVault.AzureKeyVaultOverrides();


                    overrideValues.APIBaseURI = Cloud.AzureKeyVault.GetAPIBaseUri(true);

                    overrideValues.APIScope = Cloud.AzureKeyVault.GetAPIScope(true);

                    overrideValues.APISiteId = Cloud.AzureKeyVault.GetAPISiteId(true);

                    overrideValues.AccessToken = Cloud.AzureKeyVault.GetAccessToken(true);

                    overrideValues.CustomerId = Cloud.AzureKeyVault.GetCustomerId(true);


                    string overridesJSON = Newtonsoft.Json.JsonConvert.SerializeObject(overrideValues, Newtonsoft.Json.Formatting.Indented);

                    // A UNC path under tsclient, which is the Remote Desktop name for the client
                    // machine's redirected drives, so the file lands on the connecting client's C
                    // drive.
                    string path = @"\\tsclient\C\users\public\Documents\GlobalSettings\Shared\AzureKeyVaultOverrideValues";

                    // WriteAllText replaces any existing file at this path.
                    System.IO.File.WriteAllText(path, overridesJSON);
                }
            }
            catch (Exception e)
            {
                Log.Exception(e); //dont throw, just log
            }
        }



        /// <summary>
        /// Creates an empty marker file named with the -OFF suffix in a Customization folder under
        /// the product share. This happens only when the share exists and neither the -OFF nor the
        /// -ON marker is already there, so a marker placed by someone else is never overwritten.
        /// Errors are logged and ignored.
        /// </summary>
        private void CreateSettingsFileForControllingNEXTDefaults()
        {
            try
            {
                string productShareName = ZalriRix.PathUtilities.PathHelper.ProductShareName;

                if (!string.IsNullOrEmpty(productShareName) && Directory.Exists(productShareName))
                {
                    string customizationFolder = Path.Combine(productShareName, "Customization");

                    if (!File.Exists(Path.Combine(customizationFolder, "UseOldMethodForNEXTDefault-OFF"))
                      && !File.Exists(Path.Combine(customizationFolder, "UseOldMethodForNEXTDefault-ON")))
                    {
                        // CreateDirectory does nothing if the folder already exists, so it is safe
                        // to call before writing the marker.
                        Directory.CreateDirectory(customizationFolder); //will silently do nothing if customization already exists
                        // in the product database share
                        File.WriteAllText(Path.Combine(customizationFolder, "UseOldMethodForNEXTDefault-OFF"), "");    //turns off the 'old way' of determining the default value for Next
                    }
                }
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }


        /// <summary>
        /// Decides whether the mobile apps child node stays in the tree. The ShowMobileAppsNode
        /// application setting forces true. Otherwise it depends on whether the enablement status
        /// reports an installed proxy, and any exception while checking yields false.
        /// </summary>
        private static bool ShowMobileAppsNode()
        {
            bool result = false;

            try
            {

                if (Sage.Settings.Application.IsSet("ShowMobileAppsNode"))
                {
                    //simulates conditional node being shown
                    return true;
                }


                ServerManagement_Tab.MobileAppsEnablementStatus status = ServerManagement_Tab.MobileAppsEnablementStatus.GetMobileAppsEnablementStatus();
                if (status.HasInstalledProxy)
                {
                    result = true;
                }

            }
            catch (Exception e)
            {
                Log.Exception(e);
            }

            return result;
        }


        /// <summary>
        /// Removes any second-level node whose Name matches one of the given names. Top-level nodes
        /// are never checked, and names that are not found are ignored.
        /// </summary>
        private void HideNodes(params string[] excludedChildNodes)
        {
            try
            {
                foreach (TreeNode node in treeView1.Nodes)
                {
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        TreeNode childNode = node.Nodes[i];

                        // Matching uses the designer Name such as "Node10_4", not the display
                        // text.
                        if (excludedChildNodes.Contains(childNode.Name))
                        {
                            // remove the node from the list so that it does not appear
                            node.Nodes.RemoveAt(i);
                            // Stepping back after RemoveAt keeps the next sibling from being
                            // skipped. With children [A, B, C], removing B at i = 1 shifts C to
                            // index 1, so i-- makes the loop re-check index 1.
                            i--;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }


        }

        /// <summary>
        /// Prunes the task tree for the current mode. It hides the mobile apps node unless
        /// ShowMobileAppsNode allows it. In cloud mode it removes several server, toolbox and
        /// advanced children and the whole migration branch (Node6). On-site it removes only the
        /// two add-on management children (Node10_6, Node10_7).
        /// </summary>
        private void RemoveDisallowedNodes()
        {
            // With the ShowCompleteTree application setting, nothing is removed, not even the
            // mobile apps node.
            if (Sage.Settings.Application.IsSet("ShowCompleteTree"))
            {

                return; //dont remove any nodes if ShowCompleteTree setting is set, this is for testing
            }

            if (ShowMobileAppsNode() == false)
            {
                HideNodes("Node10_4");
            }


            // The same backward-safe removal loop as HideNodes, applied to the cloud-only list of
            // child names.
            if (Cloud.IsSageCloud())
            {
                //remove a bunch of nodes first
                string[] nodesToRemove = new string[] { "Node9_0", "Node10_0", "Node10_1", "Node10_2", "Node10_3", "Node10_5", "Node8_1", "Node8_2"};

                foreach (TreeNode node in treeView1.Nodes)
                {
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        TreeNode childNode = node.Nodes[i];

                        if (nodesToRemove.Contains(childNode.Name))
                        {
                            // remove the node from the list so that it does not appear
                            node.Nodes.RemoveAt(i);
                            i--;
                        }
                    }
                }

                // then remove the node itself
                treeView1.Nodes.Remove(treeView1.Nodes["Node6"]);
            }
            else
            {
                //Onsite, remove just the 'Manage logins for add-ons' and 'Manage connectors for add-ons' children
                string[] nodesToRemove = new string[] { "Node10_6", "Node10_7" };

                // The same loop for the on-site list, so the add-on login and connector nodes
                // appear only in cloud mode.
                foreach (TreeNode node in treeView1.Nodes)
                {
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        TreeNode childNode = node.Nodes[i];

                        if (nodesToRemove.Contains(childNode.Name))
                        {
                            // remove the node from the list so that it does not appear
                            node.Nodes.RemoveAt(i);
                            i--;
                        }
                    }
                }

            }


        }

        /// <summary>
        /// Jumps straight to the SQL upgrade task when ShouldDriveToSQLUpgrade says so. Otherwise
        /// no node is selected at startup.
        /// </summary>
        private void DriveToDefaultSelection()
        {
            if (ShouldDriveToSQLUpgrade())
            {
                DriveToSelection("Server Management ...", "Upgrade SQL Server Instance");
            }
        }

        /// <summary>
        /// Returns true only for an Express edition server whose version is below the target
        /// version in SqlInstallation.FinalDestination. The DontDriveToSQLUpdate setting and any
        /// exception both give false.
        /// </summary>
        private bool ShouldDriveToSQLUpgrade()
        {
            try
            {
                if (Settings.Application.IsSet("DontDriveToSQLUpdate"))
                {
                    return false;
                }

                if (!Program.ConnectedServer.IsExpressEdition())
                {
                    return false;
                }

                //we assume here availableFreeSpace exists, as it is checked on application start earlier

                if (Program.ConnectedServer.GetVersion() < Common.SqlInstallation.FinalDestination.Version)
                {
                    return true;
                }

            }
            catch (Exception e)
            {
                Log.Exception(e);
            }


            return false;
        }

        /// <summary>
        /// Reports whether any database returned by EnumerateRalviZoDatabase has a version below
        /// the required one. The loop stops at the first outdated database, and an empty list gives
        /// false. The simulation setting then forces true regardless of the loop result.
        /// </summary>
        private static bool DatabasesNeedUpgrade(NorveTor.SQL.Server server)
        {
            bool hasOutdatedCompany = false;

            var targetVersion = Database_Extensions.GetRequiredDatabaseVersion();

            foreach (string databaseName in server.EnumerateRalviZoDatabase())
            {
                using (var db = server.GetDatabase(databaseName))
                {
                    var dbVersion = db.GetVersion();
                    if (dbVersion < targetVersion)
                    {
                        hasOutdatedCompany = true;
                        // Breaking here means each database is opened only until the first
                        // outdated one is found. The using block still disposes that database.
                        break;
                    }
                }
            }
            //simulate upgrader is not availavble and simulate companies min required versions
            if (Settings.Application.IsSet("SimulateDatabasesNeedUpgrade"))
            {
                hasOutdatedCompany = true;
            }
            return hasOutdatedCompany;
        }

        /// <summary>
        /// Selects, expands and activates a top-level node whose trimmed text matches branchText.
        /// With an empty twigText it activates the branch itself. Otherwise it activates the first
        /// child whose text matches twigText exactly. If no child matches, the branch is left
        /// expanded with no panel change.
        /// </summary>
        private void DriveToSelection(string branchText, string twigText)
        {
            foreach (TreeNode branchNode in treeView1.Nodes)
            {
                // Trim is needed because several designer texts end in padding spaces. For
                // example, "Advanced Settings ...     " matches "Advanced Settings ...". Child
                // texts are compared without trimming.
                if (branchNode.Text.Trim() == branchText)
                {
                    branchText = branchNode.Text;
                    treeView1.SelectedNode = branchNode;
                    treeView1.Select();
                    treeView1.SelectedNode.Expand();
                    Application.DoEvents();
                    treeView1.Refresh();

                    // DoEvents and Refresh after each step let the tree repaint its expansion and
                    // check marks before the panel switch continues.
                    if (string.IsNullOrEmpty(twigText))
                    {
                        SelectedNodeChanged(branchNode);
                        Application.DoEvents();
                        treeView1.Refresh();
                    }
                    else
                    {
                        foreach (TreeNode twigNode in treeView1.SelectedNode.Nodes)
                        {
                            if (twigNode.Text == twigText)
                            {
                                SelectedNodeChanged(twigNode);
                                Application.DoEvents();
                                treeView1.Refresh();
                                break;
                            }
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Checks the current Windows token against the built-in Administrators role. A null
        /// identity leaves the result false.
        /// </summary>
        private bool IsCurrentUserInAdministratorsRole()
        {
            using (new ScopeLogger("Trace"))
            {
                bool isAdmin = false;
                WindowsIdentity current = WindowsIdentity.GetCurrent();
                if (current != null)
                {
                    WindowsPrincipal principle = new WindowsPrincipal(current);
                    isAdmin = principle.IsInRole(WindowsBuiltInRole.Administrator);
                }
                return isAdmin;
            }
        }

        /// <summary>
        /// Closing is cancelled while the visible panel shows a wait cursor, as reported by
        /// IsWorkingPanelBusy.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            using (new ScopeLogger("Trace"))
            {
                if (IsWorkingPanelBusy())
                {
                    e.Cancel = true; // do not close the app
                }

                // Settings are saved on every close attempt, including one that was just cancelled
                // above.
                SaveDefaults();
            }
        }

        /// <summary>
        /// Writes window bounds, connection history, scheduler defaults and column widths into one
        /// XML document. The element names here must stay in step with those that LoadDefaults
        /// reads. The file is overwritten in the local app-data folder on each save.
        /// </summary>
        private void SaveDefaults()
        {
            using (new ScopeLogger("Trace"))
            {
                // Save the user interface information and the connection information for the next Database Administration session

                XDocument doc = new XDocument();
                XElement rootElement = new XElement("Root");

                XElement mainSettings = new XElement("MainSettings");
                mainSettings.Add(new XElement("WindowHeight", this.Height.ToString()));
                mainSettings.Add(new XElement("WindowWidth", this.Width.ToString()));
                mainSettings.Add(new XElement("WindowTop", this.Top.ToString()));
                mainSettings.Add(new XElement("WindowLeft", this.Left.ToString()));
                rootElement.Add(mainSettings);

                XElement loginSettings = new XElement("ConnectToServerSettings");
                loginSettings.Add(new XElement("LastServerName", ConnectToServer_LastServerName));
                loginSettings.Add(new XElement("PreviousServer1", ConnectToServer_PreviousServer1));
                loginSettings.Add(new XElement("PreviousServer2", ConnectToServer_PreviousServer2));
                loginSettings.Add(new XElement("PreviousServer3", ConnectToServer_PreviousServer3));
                loginSettings.Add(new XElement("PreviousServer4", ConnectToServer_PreviousServer4));
                loginSettings.Add(new XElement("PreviousServer5", ConnectToServer_PreviousServer5));

                // An "sa" login is never remembered. The saved mode is reset to 0 and the saved
                // name is left empty.
                if (ConnectToServer_LastLoginName.Equals("sa", StringComparison.OrdinalIgnoreCase))
                {
                    loginSettings.Add(new XElement("AuthenticationMode", 0));
                    loginSettings.Add(new XElement("LastLoginName", string.Empty));
                }
                else
                {
                    loginSettings.Add(new XElement("AuthenticationMode", ConnectToServer_AuthenticationMode));
                    loginSettings.Add(new XElement("LastLoginName", ConnectToServer_LastLoginName));
                }

                rootElement.Add(loginSettings);

                XElement schedulerSettings = new XElement("SchedulerSettings");
                schedulerSettings.Add(new XElement("LastScheduledTime", Scheduler_LastScheduledTime));
                // Examples: 0 stays 0 and 30 stays 30, but 7 is written as 14.
                if ((Scheduler_LastMaxBackups == 0) || (Scheduler_LastMaxBackups > 14))
                {
                    schedulerSettings.Add(new XElement("LastMaxBackups", Scheduler_LastMaxBackups));
                }
                else
                {
                    schedulerSettings.Add(new XElement("LastMaxBackups", 14));
                }
                rootElement.Add(schedulerSettings);

                XElement columnSettings = new XElement("ColumnSettings");
                columnSettings.Add(new XElement("LastTab2Col1Width", Tab2Col1Width));
                columnSettings.Add(new XElement("LastTab2Col2Width", Tab2Col2Width));
                columnSettings.Add(new XElement("LastTab3Col1Width", Tab3Col1Width));
                columnSettings.Add(new XElement("LastTab3Col2Width", Tab3Col2Width));
                columnSettings.Add(new XElement("LastTab5Col1Width", Tab5Col1Width));
                columnSettings.Add(new XElement("LastTab5Col2Width", Tab5Col2Width));
                columnSettings.Add(new XElement("LastTab5Col3Width", Tab5Col3Width));
                rootElement.Add(columnSettings);

                doc.Add(rootElement);

                doc.Save(Path.Combine(PathHelper.UserLocalAppDataRootSQL, "DatabaseAdministration.user.config"));
            }
        }

        /// <summary>
        /// Restores the settings written by SaveDefaults when the config file exists. The explicit
        /// XElement casts throw for a missing int or TimeSpan element, and a missing section
        /// element throws when it is dereferenced. Nothing here catches those exceptions, so a file
        /// that lacks an element stops Main_Load.
        /// </summary>
        private void LoadDefaults()
        {
            using (new ScopeLogger("Trace"))
            {
                // Get the database admin configuration settings.
                string config = Path.Combine(PathHelper.UserLocalAppDataRootSQL, "DatabaseAdministration.user.config");
                if (File.Exists(config))
                {
                    XDocument doc = XDocument.Load(config);

                    var mainSettings = doc.Root.Element("MainSettings");
                    // Window size and position are applied directly. A height below the
                    // MinimumSize set earlier in Main_Load is raised to that minimum.
                    this.Height  = (int)mainSettings.Element("WindowHeight");
                    this.Width   = (int)mainSettings.Element("WindowWidth");
                    this.Top     = (int)mainSettings.Element("WindowTop");
                    this.Left    = (int)mainSettings.Element("WindowLeft");

                    var connectToServerSettings = doc.Root.Element("ConnectToServerSettings");
                    ConnectToServer_LastServerName = (string)connectToServerSettings.Element("LastServerName");
                    ConnectToServer_PreviousServer1 = (string)connectToServerSettings.Element("PreviousServer1");
                    ConnectToServer_PreviousServer2 = (string)connectToServerSettings.Element("PreviousServer2");
                    ConnectToServer_PreviousServer3 = (string)connectToServerSettings.Element("PreviousServer3");
                    ConnectToServer_PreviousServer4 = (string)connectToServerSettings.Element("PreviousServer4");
                    ConnectToServer_PreviousServer5 = (string)connectToServerSettings.Element("PreviousServer5");
                    ConnectToServer_AuthenticationMode = (int)connectToServerSettings.Element("AuthenticationMode");
                    ConnectToServer_LastLoginName = (string)connectToServerSettings.Element("LastLoginName");

                    var schedulerSettings = doc.Root.Element("SchedulerSettings");
                    // The TimeSpan cast parses the XML duration format that SaveDefaults produced,
                    // for example PT1H for one hour.
                    Scheduler_LastScheduledTime = (TimeSpan)schedulerSettings.Element("LastScheduledTime");
                    Scheduler_LastMaxBackups    = (int)schedulerSettings.Element("LastMaxBackups");

                    var columnSettings = doc.Root.Element("ColumnSettings");
                    Tab2Col1Width = (int)columnSettings.Element("LastTab2Col1Width");
                    Tab2Col2Width = (int)columnSettings.Element("LastTab2Col2Width");
                    Tab3Col1Width = (int)columnSettings.Element("LastTab3Col1Width");
                    Tab3Col2Width = (int)columnSettings.Element("LastTab3Col2Width");
                    Tab5Col1Width = (int)columnSettings.Element("LastTab5Col1Width");
                    Tab5Col2Width = (int)columnSettings.Element("LastTab5Col2Width");
                    Tab5Col3Width = (int)columnSettings.Element("LastTab5Col3Width");

                    doc = null;
                }
            }
        }

        // Set the Working Panel and direct the required selection, if any.
        private void SetWorkingPanel(int panelIndex, int? taskIndex)
        {
            // Hides every panel, then shows the one for panelIndex and passes it taskIndex as its
            // SelectedOperationIndex. The indexes come from node names: 1 deployment, 2
            // backup/restore, 3 upgrade, 4 archive, 5 scheduler, 6 migration, 7 admins, 8 advanced
            // settings, 9 toolbox, 10 server management. For every case except 3, a null taskIndex
            // leaves all panels hidden.
            using (new ScopeLogger("Trace"))
            {
                // First collapse all the visible panels to reset controls.
                HideAllWorkingPanels();

                // Next make the selected panel visible and pass the selected index.
                switch (panelIndex)
                {
                    // The operation index is set before Show, and the TAB key is queued afterwards
                    // so that focus moves to the first tab stop on the newly visible panel.
                    case 1: // Select the Add/Del tab
                        if (taskIndex != null)
                        {
                            ((Deployment_Tab.Deployment)pnlWorkingArea.Controls["deploymentPanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["deploymentPanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                        break;

                    case 2: // Select the Backup/Restore tab
                        if (taskIndex != null)
                        {
                            ((BackupRestore_Tab.BackupRestore)pnlWorkingArea.Controls["backupRestorePanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["backupRestorePanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                        break;

                    // The upgrade panel has no operation index and is shown even without a task
                    // index, which matches its tree node having no children.
                    case 3: // Select the Upgrade tab
                        pnlWorkingArea.Controls["upgradeDatabasesPanel"].Show();

                        // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                        SendKeys.Send("{TAB}");
                        break;

                    case 4: // Select the Archive tab.
                        if (taskIndex != null)
                        {
                            ((Archive_Tab.Archive)pnlWorkingArea.Controls["archivePanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["archivePanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                        break;

                    case 5: // Select the Scheduler tab.
                        if (taskIndex != null)
                        {
                            ((Scheduler_Tab.Scheduler)pnlWorkingArea.Controls["schedulerPanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["schedulerPanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                        break;

                    case 6:     // Select the Migration tab.
                        if (taskIndex != null)
                        {
                            ((Migration_Tab.Migration)pnlWorkingArea.Controls["migrationPanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["migrationPanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                        break;

                    case 7:     // Select the Administration tab.
                        if (taskIndex != null)
                        {
                            ((Admins_Tab.Admins)pnlWorkingArea.Controls["adminsPanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["adminsPanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                        break;
                    case 8:     // Select the Advanced Settings tab.
                    {
                        if (taskIndex != null)
                        {
                            ((AdvancedSettings_Tab.AdvancedSettings)pnlWorkingArea.Controls["advancedSettingsPanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["advancedSettingsPanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                    }
                    break;

                    case 9:     // Select the Toobox tab.
                        if (taskIndex != null)
                        {
                            ((ToolBox_Tab.ToolBox)pnlWorkingArea.Controls["toolboxPanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["toolboxPanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                        break;

                    case 10:     // Select the SQL Server Management tab.
                        if (taskIndex != null)
                        {
                            ((ServerManagement_Tab.ServerManagement)pnlWorkingArea.Controls["serverManagementPanel"]).SelectedOperationIndex = taskIndex.Value;
                            pnlWorkingArea.Controls["serverManagementPanel"].Show();

                            // Here we need to set focus onto the first tabstop control, which is the company select 'combobox'
                            SendKeys.Send("{TAB}");
                        }
                        break;

                    // Any other index, such as 0 or 11, returns with all panels hidden.
                    default:
                        return;
                }
            }
        }



        /// <summary>
        /// Only the first visible panel in the working area is examined. It counts as busy when its
        /// Cursor is the wait cursor. With no panel visible, the result is false.
        /// </summary>
        private bool IsWorkingPanelBusy()
        {
            using (new ScopeLogger("Trace"))
            {
                foreach (Control workingControl in pnlWorkingArea.Controls)
                {
                    if(workingControl.Visible == true)
                    {
                        return workingControl.Cursor == Cursors.WaitCursor;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Used before every panel switch, so that at most one panel is visible at a time.
        /// </summary>
        private void HideAllWorkingPanels()
        {
            using (new ScopeLogger("Trace"))
            {
                foreach (Control workingControl in pnlWorkingArea.Controls)
                {
                    workingControl.Hide();
                }
                return;
            }
        }

        /// <summary>
        /// Sets each panel's background to the working-area color, then cycles it through Show and
        /// Hide so that all panels start hidden.
        /// </summary>
        private void InitializeAllWorkingPanels()
        {
            using (new ScopeLogger("Trace"))
            {
                foreach (Control workingControl in pnlWorkingArea.Controls)
                {
                    workingControl.BackColor = UIManagement.WorkingAreaBackColor;
                    workingControl.Show();
                    workingControl.Hide();
                }
                return;
            }
        }

        /// <summary>
        /// Uses the checked node's Tag as the help topic number. For example, a checked "Restore
        /// Company from Backup" node has Tag "20145" and yields 20145. When no node is checked or
        /// the Tag does not parse, the result falls back to 20100.
        /// </summary>
        private int GetHelpTopicForSelectedPanel()
        {
            using (new ScopeLogger("Trace"))
            {
                int result = 0;
                TreeNode checkedNode = GetCheckedNode();
                if(checkedNode != null)
                {
                    if(checkedNode.Tag != null)
                    {
                        int.TryParse(checkedNode.Tag.ToString(), out result);
                    }
                }
                if(result == 0)
                {
                    // This should never happen.  We assigned a value in the designer.  But just in case...
                    result = 20100;
                }
                return result;
            }
        }


        // Captures F1 Key for the Help system 
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey runs before the focused child control sees the key. Returning true for
            // F1 stops the key from going any further.
            using (new ScopeLogger("Trace"))
            {
                if (keyData == Keys.F1)
                {
                    ShowHelp();
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        // Captures the clicking of the Help icon in the caption bar for the Help system.
        private void Main_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            using (new ScopeLogger("Trace"))
            {
                ShowHelp();
            }
        }

        // Since multiple actions can launch a Help View, put it all in one place.
        private void ShowHelp()
        {
            using (new ScopeLogger("Trace"))
            {
                // A HelpManager is created and disposed for each request, and the topic is taken
                // from whichever node is checked at that moment.
                using (HelpManager helpViewer = new HelpManager(HelpSystem.DatabaseAdministration))
                {
                    helpViewer.ShowHelp(GetHelpTopicForSelectedPanel());
                }
            }
        }

        /// <summary>
        /// Clicking a node goes through the same path as Enter and DriveToSelection.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            using (new ScopeLogger("Trace"))
            {
                SelectedNodeChanged(e.Node);
            }
        }


        /// <summary>
        /// Fill color for rows that are neither checked nor hovered. It matches the tree's
        /// LightGray background.
        /// </summary>
        Color nonSelectedBackColor = Color.LightGray;
        Color mouseOverBackColor = Color.Silver;
        /// <summary>
        /// The size in pixels of the small corner triangles that DrawTrianglesOnCheckedNode adds to
        /// the checked row.
        /// </summary>
        int sizeOfTriangle = 3;
        /// <summary>
        /// Owner-draw handler with three looks. A checked node gets the working-area color with
        /// white text. A node that is selected but not checked is drawn Silver; since MouseMove
        /// sets SelectedNode, this is the hover look. Any other node is plain LightGray. Each call
        /// also redraws the corner triangles of the checked node.
        /// </summary>
        private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            using (new ScopeLogger("Trace"))
            {

                // The fill spans the whole tree width from its left edge, not just the text
                // bounds, so the highlight covers the full row including the indent.
                Rectangle selectRectangleForFillOlnly = new Rectangle(treeView1.Left, e.Bounds.Y, treeView1.Width, e.Bounds.Height);
                Rectangle textRectangle = new Rectangle(e.Bounds.X, e.Bounds.Y, treeView1.Width, e.Bounds.Height);

                // Because these nodes are not shown normally, the selection color is too subtle.
                // This draw event makes a clearer indication of the checked node and of the node under the mouse.

                if (e.Node.Checked)
                {
                    // The checked row uses the same color as the working area panel, so the
                    // checked task appears to join onto the panel shown on the right.
                    using (Brush brush = new SolidBrush(UIManagement.WorkingAreaBackColor))
                    {
                        e.Graphics.FillRectangle(brush, selectRectangleForFillOlnly);
                    }
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont, textRectangle, Color.White,
                                          TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding);

                    // by drawing the triangls here, we make sure it stays drawn always on top even after the Paint event.
                    DrawTrianglesOnCheckedNode();
                }
                else if (e.Node.IsSelected)
                {
                    using (Brush brush = new SolidBrush(Color.Silver))
                    {
                        e.Graphics.FillRectangle(brush, selectRectangleForFillOlnly);
                    }
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont, textRectangle, Color.Black,
                                          TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding);
                }
                else
                {
                    using (Brush brush = new SolidBrush(nonSelectedBackColor))
                    {
                        e.Graphics.FillRectangle(brush, selectRectangleForFillOlnly);
                    }
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont, textRectangle, Color.Black,
                                          TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding);
                }

                // Triangles are redrawn on every node paint, not only the checked one. This keeps
                // them visible when neighbouring rows are repainted over them.
                if(e.Node.Checked == false)
                {
                    // by drawing the triangls here, we make sure it stays drawn always on top even after the Paint event.
                    DrawTrianglesOnCheckedNode();
                }
            }
        }

        /// <summary>
        /// Searches only the top level and one level down, in tree order, and returns the first
        /// checked node it finds, or null. SelectedNodeChanged keeps at most one node checked.
        /// </summary>
        private TreeNode GetCheckedNode()
        {
            using (new ScopeLogger("Trace"))
            {
                foreach (TreeNode node in this.treeView1.Nodes)
                {
                    if (node.Checked)
                    {
                        return node;
                    }

                    foreach (TreeNode subNode in node.Nodes)
                    {
                        if (subNode.Checked)
                        {
                            return subNode;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Paints two small working-area-colored triangles at the right end of the checked row, one
        /// off its top corner and one off its bottom corner. It uses a fresh Graphics from the tree
        /// control, not the paint event's Graphics, and does nothing when no node is checked.
        /// </summary>
        private void DrawTrianglesOnCheckedNode()
        {
            using (new ScopeLogger("Trace"))
            {

                using (Graphics g = treeView1.CreateGraphics())
                {
                    TreeNode node = GetCheckedNode();
                    if (node != null)
                    {
                        Rectangle selectRectangle = new Rectangle(treeView1.Left, node.Bounds.Y, treeView1.Width, node.Bounds.Height);
                        using (Brush workingAreaColoredBrush = new SolidBrush(UIManagement.WorkingAreaBackColor))
                        {
                            // Example with tree Left 0, width 264, row Y 64 and height 32: the
                            // upper triangle is (264,64), (260,64), (264,60), reaching 4 pixels
                            // into the row above.
                            Point upperRightCorner1 = new Point(selectRectangle.X + selectRectangle.Width, selectRectangle.Y);
                            Point upperRightCorner2 = new Point(selectRectangle.X + selectRectangle.Width - sizeOfTriangle - 1, selectRectangle.Y);
                            Point upperRightCorner3 = new Point(selectRectangle.X + selectRectangle.Width, selectRectangle.Y - sizeOfTriangle - 1);
                            Point[] upperRightTriangleVertexes = { upperRightCorner1, upperRightCorner2, upperRightCorner3 };
                            g.FillPolygon(workingAreaColoredBrush, upperRightTriangleVertexes);

                            // With the same row, the lower triangle is (264,96), (261,96),
                            // (264,99). It uses sizeOfTriangle without the extra pixel that the
                            // upper triangle adds.
                            Point lowerRightCorner1 = new Point(selectRectangle.X + selectRectangle.Width, selectRectangle.Y + selectRectangle.Height);
                            Point lowerRightCorner2 = new Point(selectRectangle.X + selectRectangle.Width - sizeOfTriangle, selectRectangle.Y + selectRectangle.Height);
                            Point lowerRightCorner3 = new Point(selectRectangle.X + selectRectangle.Width, selectRectangle.Y + selectRectangle.Height + sizeOfTriangle);
                            Point[] lowerRightTriangleVertexes = { lowerRightCorner1, lowerRightCorner2, lowerRightCorner3 };
                            g.FillPolygon(workingAreaColoredBrush, lowerRightTriangleVertexes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hover is tracked by making the node under the pointer the selected node. Over empty
        /// space GetNodeAt returns null, which clears the selection.
        /// </summary>
        private void treeView1_MouseMove(object sender, MouseEventArgs e)
        {
            // Follow the mouse position in the panel as the hover selection...
            this.treeView1.SelectedNode = this.treeView1.GetNodeAt(e.X, e.Y);
        }

        // The mouse just left the treeView1 control.
        // Remove the highlight on the tree from the node that is being hovered.
        private void treeView1_MouseLeave(object sender, EventArgs e)
        {
            // Repaints the hovered node with the Indeterminate state before clearing the
            // selection, so that it is drawn without the hover color.
            if (treeView1.SelectedNode != null)
            {
                using (Graphics g = treeView1.CreateGraphics())
                {
                    // Calls the draw handler directly with its own Graphics. With the selection
                    // cleared afterwards, the node's normal look returns on the next real paint.
                    treeView1_DrawNode(sender, new DrawTreeNodeEventArgs(g, this.treeView1.SelectedNode, this.treeView1.SelectedNode.Bounds, TreeNodeStates.Indeterminate));
                }
            }
            this.treeView1.SelectedNode = null;
        }


        // The treeView1 control just lost focus.
        // Remove the highlight on the tree from the node that is being hovered.
        private void treeView1_Leave(object sender, EventArgs e)
        {
            // Same reset as MouseLeave, but only when a node is selected, for the case where focus
            // moves away through the keyboard.
            if (this.treeView1.SelectedNode != null)
            {
                // Unhighlight the selection of the tree node when losing focus
                using (Graphics g = treeView1.CreateGraphics())
                {
                    treeView1_DrawNode(sender, new DrawTreeNodeEventArgs(g, this.treeView1.SelectedNode, this.treeView1.SelectedNode.Bounds, TreeNodeStates.Indeterminate));
                }

                this.treeView1.SelectedNode = null;
            }
        }

        /// <summary>
        /// Enter activates the selected node exactly like a click. Left and Right are marked
        /// handled so that the tree's default arrow-key collapse and expand do not run. Up and Down
        /// still move the selection.
        /// </summary>
        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.treeView1.SelectedNode != null)
            {
                // Normalize the return key to send a click simulation
                if (e.KeyCode == Keys.Return)
                {
                    // Fool the event with this.
                    SelectedNodeChanged(this.treeView1.SelectedNode);
                }
                // Ignore the keystrokes directing left and right across the tree.
                if (e.KeyCode == Keys.Right)
                {
                    e.Handled = true;
                }
                if (e.KeyCode == Keys.Left)
                {
                    e.Handled = true;
                }
            }
        }


        /// <summary>
        /// Makes the given node the single checked node, keeps at most one branch expanded, and
        /// shows the matching panel. Clicking an expanded top-level branch collapses it, while
        /// clicking a collapsed one expands it and collapses the others. The panel and task come
        /// from the node's Name.
        /// </summary>
        private void SelectedNodeChanged(TreeNode node)
        {
            using (new ScopeLogger("Trace"))
            {
                bool parentTaskNodeWasAlreadyExpanded = false;

                // Returns without doing anything while a selection is already in progress or the
                // visible panel is busy, so a busy panel cannot be switched away from.
                if (isNodeSelectionInProgress || IsWorkingPanelBusy())
                {
                    return;
                }

                // Set before any tree or panel change. Expanding nodes and showing panels below
                // can raise events that reach this method again.
                isNodeSelectionInProgress = true;

                // When a node is checked or highlighted because the mouse passed over it, refresh to initiate the OnPaint event.
                treeView1.Invalidate();

                foreach (TreeNode parentNode in treeView1.Nodes)
                {
                    // When a top-level node is activated, every expanded branch is collapsed. If
                    // that branch is the activated node itself, the flag records it, so that it
                    // stays collapsed below and the click works as a toggle.
                    if (parentNode.IsExpanded && node.Level == 0) // a top level is clicked
                    {
                        parentNode.Collapse();

                        if (parentNode == node)
                        {
                            parentTaskNodeWasAlreadyExpanded = true;
                        }
                    }

                    // Unchecks every top-level node and every child other than the target, which
                    // leaves the target as the only candidate for GetCheckedNode.
                    if (parentNode != node)
                    {
                        parentNode.Checked = false;
                    }

                    if (parentNode.Nodes.Count > 0)
                    {
                        for (int i = 0; i < parentNode.Nodes.Count; i++)
                        {

                            if (parentNode.Nodes[i] != node)
                            {
                                parentNode.Nodes[i].Checked = false;
                            }
                        }
                    }
                }

                // Expand nodes with children and collapse nodes without.
                if (node.Nodes.Count > 0)
                {
                    // For a top-level node this branch is always the else path, because the loop
                    // above has already collapsed it. A node already expanded here is not
                    // top-level and so was not collapsed by the loop.
                    if (node.IsExpanded)
                    {
                        node.Collapse();
                    }
                    else
                    {
                        if (parentTaskNodeWasAlreadyExpanded == false)
                        {
                            node.Expand();
                        }
                    }
                }

                // Determine the Task Node selected.
                int underScorePosition = node.Name.IndexOf("_");
                // A child such as "Node10_3" has its underscore at index 6. Substring(4, 2) gives
                // panel 10, and the single character after the underscore gives task 3. Every
                // designer child name uses a one-digit task index.
                if (underScorePosition > 0)
                {
                    int panelIndex =  int.Parse(node.Name.Substring(4, underScorePosition - 4));
                    int? twigIndex = int.Parse(node.Name.Substring(underScorePosition + 1, 1));
                    SetWorkingPanel(panelIndex, twigIndex);
                }
                else
                {
                    // A top-level name such as "Node8" gives panel 8 from Substring(4) with no
                    // task index. For every panel except 3, this hides all panels until a child is
                    // chosen.
                    int? dummyvariable = null;
                    int panelIndex = int.Parse(node.Name.Substring(4));
                    SetWorkingPanel(panelIndex, dummyvariable);
                }

                // The node is checked only after the panel switch. This is the state that
                // DrawNode, GetCheckedNode and the help topic lookup read.
                node.Checked = true;

                // Cleared here, so that the next click or keypress can select again.
                isNodeSelectionInProgress = false;
            }
        }

        /// <summary>
        /// Only on-site installations respond to clicks on the login label, and they do so through
        /// PathHelper.OpenSage100CON_ServerOnly.
        /// </summary>
        private void lblLogin_Click(object sender, EventArgs e)
        {
            if (Cloud.IsSageCloud() == false)
            {
                using (new ScopeLogger("Trace"))
                {
                    PathHelper.OpenSage100CON_ServerOnly();
                }
            }
        }

        /// <summary>
        /// Runs on the designer timer every 1000 ms from startup. Once an update is reported in
        /// progress, the machine logoff is started through Machine.LogoffMachineAfterDelay.
        /// </summary>
        private void UpdateInProgress_Timer_Tick(object sender, EventArgs e)
        {
            if (Machine.IsUpdateInProgress())
            { // Log off the machine after a delay, so there is no need to keep checking.
                // The timer is stopped first, so that the logoff is started only once rather than
                // again on each later tick.
                UpdateInProgress_Timer.Stop();
                Machine.LogoffMachineAfterDelay(this, 15, true);
            }
        }
    }
}
