/*
 * Builds the tab's control tree: creates every control, nests panels, sets layout and tooltips,
 * and wires events to handlers in the partial class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DatabaseAdministration.Common;


namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
  /// <summary>
  /// Tab used to create, restore or move the SQL Server
  /// </summary>
  public partial class ServerManagement : UserControl
  {

    #region Designer layout

    /// <summary>
    /// Layout is suspended on each panel before its settings and children are added, then resumed
    /// with a layout pass at the end.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ServerManagement));
      btnDoIt = new Button();
      toolTip1 = new ToolTip(components);
      EditRestrictions_Button = new Button();
      btnRestartAadap = new Button();
      btnOpenIISLog = new Button();
      btnTestApi = new Button();
      btnTestEndpoint = new Button();
      btnConfigureConnector = new Button();
      btnStartStopConnectorServices = new Button();
      btnUpdateConnectorLogin = new Button();
      btnGenerateConnectorPassword = new Button();
      btnShowConnectorPassword = new Button();
      lblOutput = new Label();
      btnCancel = new Button();
      pnlCreateServer = new Panel();
      LimitSysAdminLocalMachine_CheckBox = new CheckBox();
      RestrictAccess_CheckBox = new CheckBox();
      Encrypt_Control = new CheckBox();
      AllowRemoteAccess_Control = new CheckBox();
      pnlTextBoxBackground = new Panel();
      txtServerName = new TextBox();
      lblServerName = new Label();
      pnlFileLocation = new Panel();
      pnlTextBoxBackground2 = new Panel();
      txtFileLocation = new TextBox();
      btnBrowseLocationForSetupFile = new Button();
      lblFileLocation = new Label();
      pnlServerList = new Panel();
      cmbSqlServers = new ComboBox();
      lblSqlServers = new Label();
      chkCreateNightlyTaskOnMove = new CheckBox();
      openFileDialog1 = new OpenFileDialog();
      pnlSelectNewDataDrive = new Panel();
      lblMoveDriveInformation_1 = new Label();
      lblCurrentDataDrive = new Label();
      btnSelectNewDataDrive = new Button();
      pnlEnableMobileApps = new Panel();
      lblEnableMobileApps_ReinstallServerAPI = new Label();
      lblEnableMobileApps_AADAP_AfterProxyInstallation = new Label();
      lblEnableMobileApps_AADAP_AfterActivation = new Label();
      lblEnableMobileApps_AADAP_BeforeActivation = new Label();
      lblEnableMobileApps_RequestAzureAccount = new Label();
      pnlDiagnosticTools = new Panel();
      lblAadapStatus = new Label();
      lblCurrentStateOfAadapService = new Label();
      lblWebsiteStatus = new Label();
      lblCurrentStateOfWebsite = new Label();
      lblDiagnosticTools = new Label();
      btnStopStartApi = new Button();
      lblEnableMobileApps_Information = new Label();
      pnlUpgradeSqlVersion = new Panel();
      pnlSqlUpgradeNotSuggested = new Panel();
      label10 = new Label();
      label1 = new Label();
      pnlNotExpressEdition = new Panel();
      label13 = new Label();
      label14 = new Label();
      lblCurrentEdition = new Label();
      lblCurrentVersionName = new Label();
      lblCurrentVersionNumber = new Label();
      label6 = new Label();
      label5 = new Label();
      label3 = new Label();
      lblCurrentInstance = new Label();
      label4 = new Label();
      label11 = new Label();
      pnlSqlUpgradeRecommendation = new Panel();
      label2 = new Label();
      lblRecommendedEdition = new Label();
      label9 = new Label();
      lblRecommendedVersionName = new Label();
      label8 = new Label();
      lblRecommendedVersionNumber = new Label();
      label7 = new Label();
      pnlUnableToUpgrade = new Panel();
      label12 = new Label();
      lblUnsupportedOSInstructions = new Label();
      lblReportingServicesInstalled = new Label();
      pnlManageIsvConnectors = new Panel();
      pnlManageLogin = new Panel();
      label17 = new Label();
      label18 = new Label();
      label19 = new Label();
      pnlConnectorPassword_Background = new Panel();
      txtConnectorPassword = new TextBox();
      pnlSqlServerInstance_Background = new Panel();
      txtSqlServerInstance = new TextBox();
      pnlConnectorLogin_Background = new Panel();
      txtConnectorLogin = new TextBox();
      pnlManageConnector = new Panel();
      lblConnectorServiceStatus = new Label();
      lblConnectorDescription = new Label();
      cmbConnectors = new ComboBox();
      label27 = new Label();
      scheduleSettings1 = new ScheduleSettings();
      smbListView1 = new SMBListView(components);
      pnlCreateServer.SuspendLayout();
      pnlTextBoxBackground.SuspendLayout();
      pnlFileLocation.SuspendLayout();
      pnlTextBoxBackground2.SuspendLayout();
      pnlServerList.SuspendLayout();
      pnlSelectNewDataDrive.SuspendLayout();
      pnlEnableMobileApps.SuspendLayout();
      pnlDiagnosticTools.SuspendLayout();
      pnlUpgradeSqlVersion.SuspendLayout();
      pnlSqlUpgradeNotSuggested.SuspendLayout();
      pnlNotExpressEdition.SuspendLayout();
      pnlSqlUpgradeRecommendation.SuspendLayout();
      pnlUnableToUpgrade.SuspendLayout();
      pnlManageIsvConnectors.SuspendLayout();
      pnlManageLogin.SuspendLayout();
      pnlConnectorPassword_Background.SuspendLayout();
      pnlSqlServerInstance_Background.SuspendLayout();
      pnlConnectorLogin_Background.SuspendLayout();
      pnlManageConnector.SuspendLayout();
      this.SuspendLayout();

      // btnDoIt
      btnDoIt.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnDoIt.BackColor = Color.LightGray;
      btnDoIt.FlatAppearance.BorderColor = Color.White;
      btnDoIt.FlatStyle = FlatStyle.Flat;
      btnDoIt.ForeColor = Color.Black;
      btnDoIt.Location = new Point(514, 387);
      btnDoIt.Name = "btnDoIt";
      btnDoIt.Size = new Size(139, 30);
      btnDoIt.TabIndex = 5;
      btnDoIt.Text = "Do It";
      toolTip1.SetToolTip(btnDoIt, "Upgrade the selected company databases to the current version");
      btnDoIt.UseVisualStyleBackColor = false;
      btnDoIt.Click += new EventHandler(btnDoIt_Click);

      // EditRestrictions_Button
      EditRestrictions_Button.Anchor = AnchorStyles.Left;
      EditRestrictions_Button.BackColor = Color.LightGray;
      EditRestrictions_Button.FlatAppearance.BorderColor = Color.White;
      EditRestrictions_Button.FlatStyle = FlatStyle.Flat;
      EditRestrictions_Button.ForeColor = Color.Black;
      EditRestrictions_Button.Location = new Point(457, 253);
      EditRestrictions_Button.Name = "EditRestrictions_Button";
      EditRestrictions_Button.Size = new Size(114, 27);
      EditRestrictions_Button.TabIndex = 7;
      EditRestrictions_Button.Text = "Edit Approvals";
      toolTip1.SetToolTip(EditRestrictions_Button, "Click to edit the list of applications which are approved to access this SQL Server instance");
      EditRestrictions_Button.UseVisualStyleBackColor = false;
      EditRestrictions_Button.Click += new EventHandler(EditRestrictions_Button_Click);

      // btnRestartAadap
      btnRestartAadap.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnRestartAadap.BackColor = Color.LightGray;
      btnRestartAadap.Enabled = false;
      btnRestartAadap.FlatAppearance.BorderColor = Color.White;
      btnRestartAadap.FlatStyle = FlatStyle.Flat;
      btnRestartAadap.ForeColor = Color.Black;
      btnRestartAadap.Location = new Point(38, 69);
      btnRestartAadap.Name = "btnRestartAadap";
      btnRestartAadap.Size = new Size(139, 30);
      btnRestartAadap.TabIndex = 11;
      btnRestartAadap.Text = "Restart AADAP";
      toolTip1.SetToolTip(btnRestartAadap, "Restart the Microsoft AADAP Connector service");
      btnRestartAadap.UseVisualStyleBackColor = false;
      btnRestartAadap.Click += new EventHandler(btnRestartAadap_Click);

      // btnOpenIISLog
      btnOpenIISLog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnOpenIISLog.BackColor = Color.LightGray;
      btnOpenIISLog.FlatAppearance.BorderColor = Color.White;
      btnOpenIISLog.FlatStyle = FlatStyle.Flat;
      btnOpenIISLog.Location = new Point(38, 221);
      btnOpenIISLog.Name = "btnOpenIISLog";
      btnOpenIISLog.Size = new Size(139, 30);
      btnOpenIISLog.TabIndex = 15;
      btnOpenIISLog.Text = "Open Log File";
      toolTip1.SetToolTip(btnOpenIISLog, "Open the log file");
      btnOpenIISLog.UseVisualStyleBackColor = false;
      btnOpenIISLog.Click += new EventHandler(btnOpenIISLog_Click);

      // btnTestApi
      btnTestApi.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnTestApi.BackColor = Color.LightGray;
      btnTestApi.Enabled = false;
      btnTestApi.FlatAppearance.BorderColor = Color.White;
      btnTestApi.FlatStyle = FlatStyle.Flat;
      btnTestApi.ForeColor = Color.Black;
      btnTestApi.Location = new Point(38, 183);
      btnTestApi.Name = "btnTestApi";
      btnTestApi.Size = new Size(139, 30);
      btnTestApi.TabIndex = 14;
      btnTestApi.Text = "Test Server API";
      toolTip1.SetToolTip(btnTestApi, "Test the server's mobile apps API");
      btnTestApi.UseVisualStyleBackColor = false;
      btnTestApi.Click += new EventHandler(btnTestApi_Click);

      // btnTestEndpoint
      btnTestEndpoint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnTestEndpoint.BackColor = Color.LightGray;
      btnTestEndpoint.FlatAppearance.BorderColor = Color.White;
      btnTestEndpoint.FlatStyle = FlatStyle.Flat;
      btnTestEndpoint.Location = new Point(38, 107);
      btnTestEndpoint.Name = "btnTestEndpoint";
      btnTestEndpoint.Size = new Size(139, 30);
      btnTestEndpoint.TabIndex = 12;
      btnTestEndpoint.Text = "Test AADAP";
      toolTip1.SetToolTip(btnTestEndpoint, "Test the Microsoft AADAP Connector");
      btnTestEndpoint.UseVisualStyleBackColor = false;
      btnTestEndpoint.Click += new EventHandler(btnTestEndpoint_Click);

      // btnConfigureConnector
      btnConfigureConnector.Anchor = AnchorStyles.Bottom;
      btnConfigureConnector.BackColor = Color.LightGray;
      btnConfigureConnector.Enabled = false;
      btnConfigureConnector.FlatAppearance.BorderColor = Color.White;
      btnConfigureConnector.FlatStyle = FlatStyle.Flat;
      btnConfigureConnector.ForeColor = Color.Black;
      btnConfigureConnector.Location = new Point(379, 247);
      btnConfigureConnector.Name = "btnConfigureConnector";
      btnConfigureConnector.Size = new Size(160, 30);
      btnConfigureConnector.TabIndex = 44;
      btnConfigureConnector.Text = "Configure Connector";
      toolTip1.SetToolTip(btnConfigureConnector, "Open configuration app for selected connector");
      btnConfigureConnector.UseVisualStyleBackColor = false;
      btnConfigureConnector.Click += new EventHandler(btnConfigureConnector_Click);

      // btnStartStopConnectorServices
      btnStartStopConnectorServices.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnStartStopConnectorServices.BackColor = Color.LightGray;
      btnStartStopConnectorServices.FlatAppearance.BorderColor = Color.White;
      btnStartStopConnectorServices.FlatStyle = FlatStyle.Flat;
      btnStartStopConnectorServices.ForeColor = Color.Black;
      btnStartStopConnectorServices.Location = new Point(545, 247);
      btnStartStopConnectorServices.Name = "btnStartStopConnectorServices";
      btnStartStopConnectorServices.Size = new Size(108, 30);
      btnStartStopConnectorServices.TabIndex = 43;
      btnStartStopConnectorServices.Text = "Start Services";
      toolTip1.SetToolTip(btnStartStopConnectorServices, "Start or stop services for selected connector");
      btnStartStopConnectorServices.UseVisualStyleBackColor = false;
      btnStartStopConnectorServices.Click += new EventHandler(btnStartStopConnectorServices_Click);

      // btnUpdateConnectorLogin
      btnUpdateConnectorLogin.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnUpdateConnectorLogin.BackColor = Color.LightGray;
      btnUpdateConnectorLogin.FlatAppearance.BorderColor = Color.White;
      btnUpdateConnectorLogin.FlatStyle = FlatStyle.Flat;
      btnUpdateConnectorLogin.ForeColor = Color.Black;
      btnUpdateConnectorLogin.Location = new Point(545, 245);
      btnUpdateConnectorLogin.Name = "btnUpdateConnectorLogin";
      btnUpdateConnectorLogin.Size = new Size(108, 30);
      btnUpdateConnectorLogin.TabIndex = 48;
      btnUpdateConnectorLogin.Text = "Update Login";
      toolTip1.SetToolTip(btnUpdateConnectorLogin, "Apply login to the selected companies. \r\n(It will be removed from unselected companies.)");
      btnUpdateConnectorLogin.UseVisualStyleBackColor = false;
      btnUpdateConnectorLogin.Click += new EventHandler(btnUpdateConnectorLogin_Click);

      // btnGenerateConnectorPassword
      btnGenerateConnectorPassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnGenerateConnectorPassword.BackColor = Color.LightGray;
      btnGenerateConnectorPassword.FlatAppearance.BorderColor = Color.White;
      btnGenerateConnectorPassword.FlatStyle = FlatStyle.Flat;
      btnGenerateConnectorPassword.ForeColor = Color.Black;
      btnGenerateConnectorPassword.Location = new Point(439, 118);
      btnGenerateConnectorPassword.Name = "btnGenerateConnectorPassword";
      btnGenerateConnectorPassword.Size = new Size(148, 26);
      btnGenerateConnectorPassword.TabIndex = 57;
      btnGenerateConnectorPassword.Text = "Generate Password";
      toolTip1.SetToolTip(btnGenerateConnectorPassword, "Generate a new password");
      btnGenerateConnectorPassword.UseVisualStyleBackColor = false;
      btnGenerateConnectorPassword.Click += new EventHandler(btnGenerateConnectorPassword_Click);

      // btnShowConnectorPassword
      btnShowConnectorPassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnShowConnectorPassword.BackColor = Color.LightGray;
      btnShowConnectorPassword.FlatAppearance.BorderColor = Color.White;
      btnShowConnectorPassword.FlatStyle = FlatStyle.Flat;
      btnShowConnectorPassword.ForeColor = Color.Black;
      btnShowConnectorPassword.Location = new Point(593, 118);
      btnShowConnectorPassword.Name = "btnShowConnectorPassword";
      btnShowConnectorPassword.Size = new Size(60, 26);
      btnShowConnectorPassword.TabIndex = 58;
      btnShowConnectorPassword.Text = "Show";
      toolTip1.SetToolTip(btnShowConnectorPassword, "Show password after generating a new password.\r\n(Once saved, the password is not known to Sage.)");
      btnShowConnectorPassword.UseVisualStyleBackColor = false;
      btnShowConnectorPassword.Click += new EventHandler(btnShowConnectorPassword_Click);

      // lblOutput
      lblOutput.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      lblOutput.AutoSize = true;
      lblOutput.ForeColor = Color.Khaki;
      lblOutput.Location = new Point(38, 427);
      lblOutput.Name = "lblOutput";
      lblOutput.Size = new Size(55, 17);
      lblOutput.TabIndex = 26;
      lblOutput.Text = "output...";
      lblOutput.UseMnemonic = false;

      // btnCancel
      btnCancel.Anchor = AnchorStyles.Bottom;
      btnCancel.BackColor = Color.LightGray;
      btnCancel.Enabled = false;
      btnCancel.FlatAppearance.BorderColor = Color.White;
      btnCancel.FlatStyle = FlatStyle.Flat;
      btnCancel.ForeColor = Color.Black;
      btnCancel.Location = new Point(432, 387);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new Size(76, 30);
      btnCancel.TabIndex = 6;
      btnCancel.Text = "Cancel";
      btnCancel.UseVisualStyleBackColor = false;
      btnCancel.Click += new EventHandler(btnCancel_Click);
      btnCancel.MouseEnter += new EventHandler(btnCancel_MouseEnter);
      btnCancel.MouseLeave += new EventHandler(btnCancel_MouseLeave);

      // pnlCreateServer
      pnlCreateServer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlCreateServer.Controls.Add(EditRestrictions_Button);
      pnlCreateServer.Controls.Add(LimitSysAdminLocalMachine_CheckBox);
      pnlCreateServer.Controls.Add(RestrictAccess_CheckBox);
      pnlCreateServer.Controls.Add(Encrypt_Control);
      pnlCreateServer.Controls.Add(AllowRemoteAccess_Control);
      pnlCreateServer.Controls.Add(pnlTextBoxBackground);
      pnlCreateServer.Controls.Add(lblServerName);
      pnlCreateServer.Location = new Point(0, 40);
      pnlCreateServer.Name = "pnlCreateServer";
      pnlCreateServer.Size = new Size(696, 326);
      pnlCreateServer.TabIndex = 0;
      pnlCreateServer.Paint += new PaintEventHandler(createServerPanel_Paint);
      pnlCreateServer.Resize += new EventHandler(createServerPanel_Resize);

      // LimitSysAdminLocalMachine_CheckBox
      LimitSysAdminLocalMachine_CheckBox.Anchor = AnchorStyles.Left;
      LimitSysAdminLocalMachine_CheckBox.AutoSize = true;
      LimitSysAdminLocalMachine_CheckBox.ForeColor = Color.White;
      LimitSysAdminLocalMachine_CheckBox.Location = new Point(40, 221);
      LimitSysAdminLocalMachine_CheckBox.Name = "LimitSysAdminLocalMachine_CheckBox";
      LimitSysAdminLocalMachine_CheckBox.Size = new Size(425, 21);
      LimitSysAdminLocalMachine_CheckBox.TabIndex = 5;
      LimitSysAdminLocalMachine_CheckBox.Text = "Limit access for members of the 'sysadmin' role to this machine only";
      LimitSysAdminLocalMachine_CheckBox.UseVisualStyleBackColor = true;

      // RestrictAccess_CheckBox
      RestrictAccess_CheckBox.Anchor = AnchorStyles.Left;
      RestrictAccess_CheckBox.AutoSize = true;
      RestrictAccess_CheckBox.ForeColor = Color.White;
      RestrictAccess_CheckBox.Location = new Point(40, 257);
      RestrictAccess_CheckBox.Name = "RestrictAccess_CheckBox";
      RestrictAccess_CheckBox.Size = new Size(406, 21);
      RestrictAccess_CheckBox.TabIndex = 6;
      RestrictAccess_CheckBox.Text = "Limit access to this SQL Server instance to approved applications";
      RestrictAccess_CheckBox.UseVisualStyleBackColor = true;

      // Encrypt_Control
      Encrypt_Control.Anchor = AnchorStyles.Left;
      Encrypt_Control.AutoSize = true;
      Encrypt_Control.ForeColor = Color.White;
      Encrypt_Control.Location = new Point(40, 185);
      Encrypt_Control.Name = "Encrypt_Control";
      Encrypt_Control.Size = new Size(477, 21);
      Encrypt_Control.TabIndex = 4;
      Encrypt_Control.Text = "Encrypt communication from Sage 100 Contractor to this SQL Server instance";
      Encrypt_Control.UseVisualStyleBackColor = true;

      // AllowRemoteAccess_Control
      AllowRemoteAccess_Control.Anchor = AnchorStyles.Left;
      AllowRemoteAccess_Control.AutoSize = true;
      AllowRemoteAccess_Control.ForeColor = Color.White;
      AllowRemoteAccess_Control.Location = new Point(40, 149);
      AllowRemoteAccess_Control.Name = "AllowRemoteAccess_Control";
      AllowRemoteAccess_Control.Size = new Size(383, 21);
      AllowRemoteAccess_Control.TabIndex = 3;
      AllowRemoteAccess_Control.Text = "Enable other machines to connect to this SQL Server instance";
      AllowRemoteAccess_Control.UseVisualStyleBackColor = true;

      // pnlTextBoxBackground
      pnlTextBoxBackground.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      pnlTextBoxBackground.BackColor = Color.LightGray;
      pnlTextBoxBackground.Controls.Add(txtServerName);
      pnlTextBoxBackground.Location = new Point(335, 1);
      pnlTextBoxBackground.Name = "pnlTextBoxBackground";
      pnlTextBoxBackground.Size = new Size(315, 23);
      pnlTextBoxBackground.TabIndex = 1;

      // txtServerName
      txtServerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      txtServerName.BackColor = Color.LightGray;
      txtServerName.BorderStyle = BorderStyle.None;
      txtServerName.Location = new Point(3, 4);
      txtServerName.MaxLength = 16;
      txtServerName.Name = "txtServerName";
      txtServerName.Size = new Size(310, 18);
      txtServerName.TabIndex = 0;
      txtServerName.TextChanged += new EventHandler(txtServerName_TextChanged);

      // lblServerName
      lblServerName.AutoSize = true;
      lblServerName.ForeColor = Color.White;
      lblServerName.Location = new Point(38, 5);
      lblServerName.Name = "lblServerName";
      lblServerName.Size = new Size(277, 17);
      lblServerName.TabIndex = 0;
      lblServerName.Text = "Enter a name for the new SQL Server instance:";

      // pnlFileLocation
      pnlFileLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      pnlFileLocation.Controls.Add(pnlTextBoxBackground2);
      pnlFileLocation.Controls.Add(btnBrowseLocationForSetupFile);
      pnlFileLocation.Controls.Add(lblFileLocation);
      pnlFileLocation.Location = new Point(0, 68);
      pnlFileLocation.Name = "pnlFileLocation";
      pnlFileLocation.Size = new Size(696, 66);
      pnlFileLocation.TabIndex = 2;
      pnlFileLocation.Paint += new PaintEventHandler(pnlFileLocation_Paint);
      pnlFileLocation.Resize += new EventHandler(pnlFileLocation_Resize);

      // pnlTextBoxBackground2
      pnlTextBoxBackground2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      pnlTextBoxBackground2.BackColor = Color.LightGray;
      pnlTextBoxBackground2.Controls.Add(txtFileLocation);
      pnlTextBoxBackground2.Location = new Point(42, 41);
      pnlTextBoxBackground2.Name = "pnlTextBoxBackground2";
      pnlTextBoxBackground2.Size = new Size(528, 23);
      pnlTextBoxBackground2.TabIndex = 1;

      // txtFileLocation
      txtFileLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      txtFileLocation.AutoCompleteMode = AutoCompleteMode.Suggest;
      txtFileLocation.BackColor = Color.LightGray;
      txtFileLocation.BorderStyle = BorderStyle.None;
      txtFileLocation.Location = new Point(3, 4);
      txtFileLocation.Name = "txtFileLocation";
      txtFileLocation.Size = new Size(522, 18);
      txtFileLocation.TabIndex = 0;
      txtFileLocation.TextChanged += new EventHandler(txtFileLocation_TextChanged);

      // btnBrowseLocationForSetupFile
      btnBrowseLocationForSetupFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnBrowseLocationForSetupFile.BackColor = Color.LightGray;
      btnBrowseLocationForSetupFile.FlatAppearance.BorderColor = Color.White;
      btnBrowseLocationForSetupFile.FlatStyle = FlatStyle.Flat;
      btnBrowseLocationForSetupFile.ForeColor = Color.Black;
      btnBrowseLocationForSetupFile.Location = new Point(578, 40);
      btnBrowseLocationForSetupFile.Name = "btnBrowseLocationForSetupFile";
      btnBrowseLocationForSetupFile.Size = new Size(75, 26);
      btnBrowseLocationForSetupFile.TabIndex = 2;
      btnBrowseLocationForSetupFile.Text = "Browse...";
      btnBrowseLocationForSetupFile.UseVisualStyleBackColor = false;
      btnBrowseLocationForSetupFile.Click += new EventHandler(btnBrowseSetupFile_Click);

      // lblFileLocation
      lblFileLocation.AutoSize = true;
      lblFileLocation.ForeColor = Color.White;
      lblFileLocation.Location = new Point(38, 20);
      lblFileLocation.Name = "lblFileLocation";
      lblFileLocation.Size = new Size(297, 17);
      lblFileLocation.TabIndex = 0;
      lblFileLocation.Text = "Enter the setup file for the SQL Server installation:";

      // pnlServerList
      pnlServerList.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlServerList.Controls.Add(cmbSqlServers);
      pnlServerList.Controls.Add(lblSqlServers);
      pnlServerList.Location = new Point(0, 180);
      pnlServerList.Name = "pnlServerList";
      pnlServerList.Size = new Size(696, 50);
      pnlServerList.TabIndex = 2;

      // cmbSqlServers
      cmbSqlServers.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      cmbSqlServers.BackColor = Color.LightGray;
      cmbSqlServers.DropDownStyle = ComboBoxStyle.DropDownList;
      cmbSqlServers.FlatStyle = FlatStyle.Flat;
      cmbSqlServers.FormattingEnabled = true;
      cmbSqlServers.Location = new Point(298, 23);
      cmbSqlServers.Name = "cmbSqlServers";
      cmbSqlServers.Size = new Size(354, 25);
      cmbSqlServers.Sorted = true;
      cmbSqlServers.TabIndex = 1;
      cmbSqlServers.SelectedIndexChanged += new EventHandler(cmbSqlServers_SelectedIndexChanged);

      // lblSqlServers
      lblSqlServers.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      lblSqlServers.AutoSize = true;
      lblSqlServers.ForeColor = Color.White;
      lblSqlServers.Location = new Point(38, 27);
      lblSqlServers.Name = "lblSqlServers";
      lblSqlServers.Size = new Size(254, 17);
      lblSqlServers.TabIndex = 39;
      lblSqlServers.Text = "Select the destination SQL Server instance:";

      // chkCreateNightlyTaskOnMove
      chkCreateNightlyTaskOnMove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      chkCreateNightlyTaskOnMove.AutoSize = true;
      chkCreateNightlyTaskOnMove.ForeColor = Color.White;
      chkCreateNightlyTaskOnMove.Location = new Point(41, 248);
      chkCreateNightlyTaskOnMove.Name = "chkCreateNightlyTaskOnMove";
      chkCreateNightlyTaskOnMove.Size = new Size(449, 21);
      chkCreateNightlyTaskOnMove.TabIndex = 3;
      chkCreateNightlyTaskOnMove.Text = "Set up nightly maintenance and back up tasks for the moved companies:";
      chkCreateNightlyTaskOnMove.UseVisualStyleBackColor = true;
      chkCreateNightlyTaskOnMove.CheckedChanged += new EventHandler(chkCreateNightlyTaskOnRestore_CheckedChanged);

      // openFileDialog1
      openFileDialog1.Filter = "Setup Files|*.exe";
      openFileDialog1.RestoreDirectory = true;
      openFileDialog1.Title = "Select SQL Server setup file";

      // pnlSelectNewDataDrive
      pnlSelectNewDataDrive.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      pnlSelectNewDataDrive.Controls.Add(lblMoveDriveInformation_1);
      pnlSelectNewDataDrive.Controls.Add(lblCurrentDataDrive);
      pnlSelectNewDataDrive.Controls.Add(btnSelectNewDataDrive);
      pnlSelectNewDataDrive.Location = new Point(0, 40);
      pnlSelectNewDataDrive.Name = "pnlSelectNewDataDrive";
      pnlSelectNewDataDrive.Size = new Size(696, 202);
      pnlSelectNewDataDrive.TabIndex = 27;

      // lblMoveDriveInformation_1
      lblMoveDriveInformation_1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      lblMoveDriveInformation_1.ForeColor = Color.White;
      lblMoveDriveInformation_1.Location = new Point(40, 80);
      lblMoveDriveInformation_1.Name = "lblMoveDriveInformation_1";
      lblMoveDriveInformation_1.Size = new Size(620, 108);
      lblMoveDriveInformation_1.TabIndex = 41;
      lblMoveDriveInformation_1.Text = resources.GetString("lblMoveDriveInformation_1.Text");

      // lblCurrentDataDrive
      lblCurrentDataDrive.AutoSize = true;
      lblCurrentDataDrive.ForeColor = Color.White;
      lblCurrentDataDrive.Location = new Point(37, 6);
      lblCurrentDataDrive.Name = "lblCurrentDataDrive";
      lblCurrentDataDrive.Size = new Size(165, 17);
      lblCurrentDataDrive.TabIndex = 40;
      lblCurrentDataDrive.Text = "The current data drive is C:";

      // btnSelectNewDataDrive
      btnSelectNewDataDrive.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnSelectNewDataDrive.BackColor = Color.LightGray;
      btnSelectNewDataDrive.FlatAppearance.BorderColor = Color.White;
      btnSelectNewDataDrive.FlatStyle = FlatStyle.Flat;
      btnSelectNewDataDrive.ForeColor = Color.Black;
      btnSelectNewDataDrive.Location = new Point(474, 0);
      btnSelectNewDataDrive.Name = "btnSelectNewDataDrive";
      btnSelectNewDataDrive.Size = new Size(180, 30);
      btnSelectNewDataDrive.TabIndex = 3;
      btnSelectNewDataDrive.Text = "Select New Data Drive...";
      btnSelectNewDataDrive.UseVisualStyleBackColor = false;
      btnSelectNewDataDrive.Click += new EventHandler(btnSelectNewDataDrive_Click);

      // pnlEnableMobileApps
      pnlEnableMobileApps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlEnableMobileApps.Controls.Add(lblEnableMobileApps_ReinstallServerAPI);
      pnlEnableMobileApps.Controls.Add(lblEnableMobileApps_AADAP_AfterProxyInstallation);
      pnlEnableMobileApps.Controls.Add(lblEnableMobileApps_AADAP_AfterActivation);
      pnlEnableMobileApps.Controls.Add(lblEnableMobileApps_AADAP_BeforeActivation);
      pnlEnableMobileApps.Controls.Add(lblEnableMobileApps_RequestAzureAccount);
      pnlEnableMobileApps.Controls.Add(pnlDiagnosticTools);
      pnlEnableMobileApps.Controls.Add(lblEnableMobileApps_Information);
      pnlEnableMobileApps.Location = new Point(0, 0);
      pnlEnableMobileApps.Name = "pnlEnableMobileApps";
      pnlEnableMobileApps.Size = new Size(696, 366);
      pnlEnableMobileApps.TabIndex = 28;

      // lblEnableMobileApps_ReinstallServerAPI
      lblEnableMobileApps_ReinstallServerAPI.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblEnableMobileApps_ReinstallServerAPI.ForeColor = Color.White;
      lblEnableMobileApps_ReinstallServerAPI.Location = new Point(40, 337);
      lblEnableMobileApps_ReinstallServerAPI.MaximumSize = new Size(576, 320);
      lblEnableMobileApps_ReinstallServerAPI.Name = "lblEnableMobileApps_ReinstallServerAPI";
      lblEnableMobileApps_ReinstallServerAPI.Size = new Size(392, 99);
      lblEnableMobileApps_ReinstallServerAPI.TabIndex = 59;
      lblEnableMobileApps_ReinstallServerAPI.Text = resources.GetString("lblEnableMobileApps_ReinstallServerAPI.Text");

      // lblEnableMobileApps_AADAP_AfterProxyInstallation
      lblEnableMobileApps_AADAP_AfterProxyInstallation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblEnableMobileApps_AADAP_AfterProxyInstallation.ForeColor = Color.White;
      lblEnableMobileApps_AADAP_AfterProxyInstallation.Location = new Point(40, 295);
      lblEnableMobileApps_AADAP_AfterProxyInstallation.MaximumSize = new Size(576, 320);
      lblEnableMobileApps_AADAP_AfterProxyInstallation.Name = "lblEnableMobileApps_AADAP_AfterProxyInstallation";
      lblEnableMobileApps_AADAP_AfterProxyInstallation.Size = new Size(392, 36);
      lblEnableMobileApps_AADAP_AfterProxyInstallation.TabIndex = 58;
      lblEnableMobileApps_AADAP_AfterProxyInstallation.Text = "If you want to stop using Sage Mobile apps, you can uninstall AADAP. Click Uninstall Proxy.";

      // lblEnableMobileApps_AADAP_AfterActivation
      lblEnableMobileApps_AADAP_AfterActivation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblEnableMobileApps_AADAP_AfterActivation.ForeColor = Color.White;
      lblEnableMobileApps_AADAP_AfterActivation.Location = new Point(40, 236);
      lblEnableMobileApps_AADAP_AfterActivation.MaximumSize = new Size(576, 320);
      lblEnableMobileApps_AADAP_AfterActivation.Name = "lblEnableMobileApps_AADAP_AfterActivation";
      lblEnableMobileApps_AADAP_AfterActivation.Size = new Size(392, 94);
      lblEnableMobileApps_AADAP_AfterActivation.TabIndex = 57;
      lblEnableMobileApps_AADAP_AfterActivation.Text = resources.GetString("lblEnableMobileApps_AADAP_AfterActivation.Text");

      // lblEnableMobileApps_AADAP_BeforeActivation
      lblEnableMobileApps_AADAP_BeforeActivation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblEnableMobileApps_AADAP_BeforeActivation.ForeColor = Color.White;
      lblEnableMobileApps_AADAP_BeforeActivation.Location = new Point(40, 212);
      lblEnableMobileApps_AADAP_BeforeActivation.MaximumSize = new Size(576, 320);
      lblEnableMobileApps_AADAP_BeforeActivation.Name = "lblEnableMobileApps_AADAP_BeforeActivation";
      lblEnableMobileApps_AADAP_BeforeActivation.Size = new Size(392, 22);
      lblEnableMobileApps_AADAP_BeforeActivation.TabIndex = 56;
      lblEnableMobileApps_AADAP_BeforeActivation.Text = "After activating your Azure account, you can install AADAP.";

      // lblEnableMobileApps_RequestAzureAccount
      lblEnableMobileApps_RequestAzureAccount.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblEnableMobileApps_RequestAzureAccount.ForeColor = Color.White;
      lblEnableMobileApps_RequestAzureAccount.Location = new Point(40, 128);
      lblEnableMobileApps_RequestAzureAccount.MaximumSize = new Size(576, 320);
      lblEnableMobileApps_RequestAzureAccount.Name = "lblEnableMobileApps_RequestAzureAccount";
      lblEnableMobileApps_RequestAzureAccount.Size = new Size(392, 80);
      lblEnableMobileApps_RequestAzureAccount.TabIndex = 55;
      lblEnableMobileApps_RequestAzureAccount.Text = resources.GetString("lblEnableMobileApps_RequestAzureAccount.Text");

      // pnlDiagnosticTools
      pnlDiagnosticTools.Controls.Add(btnRestartAadap);
      pnlDiagnosticTools.Controls.Add(lblAadapStatus);
      pnlDiagnosticTools.Controls.Add(btnOpenIISLog);
      pnlDiagnosticTools.Controls.Add(lblCurrentStateOfAadapService);
      pnlDiagnosticTools.Controls.Add(lblWebsiteStatus);
      pnlDiagnosticTools.Controls.Add(btnTestApi);
      pnlDiagnosticTools.Controls.Add(lblCurrentStateOfWebsite);
      pnlDiagnosticTools.Controls.Add(lblDiagnosticTools);
      pnlDiagnosticTools.Controls.Add(btnStopStartApi);
      pnlDiagnosticTools.Controls.Add(btnTestEndpoint);
      pnlDiagnosticTools.Dock = DockStyle.Right;
      pnlDiagnosticTools.Location = new Point(476, 0);
      pnlDiagnosticTools.Name = "pnlDiagnosticTools";
      pnlDiagnosticTools.Size = new Size(220, 366);
      pnlDiagnosticTools.TabIndex = 54;

      // lblAadapStatus
      lblAadapStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblAadapStatus.AutoSize = true;
      lblAadapStatus.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
      lblAadapStatus.ForeColor = Color.White;
      lblAadapStatus.Location = new Point(50, 295);
      lblAadapStatus.Name = "lblAadapStatus";
      lblAadapStatus.Size = new Size(60, 17);
      lblAadapStatus.TabIndex = 51;
      lblAadapStatus.Text = "Running";

      // lblCurrentStateOfAadapService
      lblCurrentStateOfAadapService.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblCurrentStateOfAadapService.AutoSize = true;
      lblCurrentStateOfAadapService.ForeColor = Color.White;
      lblCurrentStateOfAadapService.Location = new Point(35, 276);
      lblCurrentStateOfAadapService.Name = "lblCurrentStateOfAadapService";
      lblCurrentStateOfAadapService.Size = new Size(133, 17);
      lblCurrentStateOfAadapService.TabIndex = 50;
      lblCurrentStateOfAadapService.Text = "AADAP service status:";

      // lblWebsiteStatus
      lblWebsiteStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblWebsiteStatus.AutoSize = true;
      lblWebsiteStatus.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
      lblWebsiteStatus.ForeColor = Color.White;
      lblWebsiteStatus.Location = new Point(50, 344);
      lblWebsiteStatus.Name = "lblWebsiteStatus";
      lblWebsiteStatus.Size = new Size(60, 17);
      lblWebsiteStatus.TabIndex = 43;
      lblWebsiteStatus.Text = "Running";

      // lblCurrentStateOfWebsite
      lblCurrentStateOfWebsite.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblCurrentStateOfWebsite.AutoSize = true;
      lblCurrentStateOfWebsite.ForeColor = Color.White;
      lblCurrentStateOfWebsite.Location = new Point(35, 325);
      lblCurrentStateOfWebsite.Name = "lblCurrentStateOfWebsite";
      lblCurrentStateOfWebsite.Size = new Size(108, 17);
      lblCurrentStateOfWebsite.TabIndex = 42;
      lblCurrentStateOfWebsite.Text = "Server API status:";

      // lblDiagnosticTools
      lblDiagnosticTools.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblDiagnosticTools.AutoSize = true;
      lblDiagnosticTools.ForeColor = Color.White;
      lblDiagnosticTools.Location = new Point(34, 44);
      lblDiagnosticTools.Name = "lblDiagnosticTools";
      lblDiagnosticTools.Size = new Size(105, 17);
      lblDiagnosticTools.TabIndex = 52;
      lblDiagnosticTools.Text = "Diagnostic tools:";

      // btnStopStartApi
      btnStopStartApi.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnStopStartApi.BackColor = Color.LightGray;
      btnStopStartApi.FlatAppearance.BorderColor = Color.White;
      btnStopStartApi.FlatStyle = FlatStyle.Flat;
      btnStopStartApi.ForeColor = Color.Black;
      btnStopStartApi.Location = new Point(38, 145);
      btnStopStartApi.Name = "btnStopStartApi";
      btnStopStartApi.Size = new Size(139, 30);
      btnStopStartApi.TabIndex = 13;
      btnStopStartApi.Text = "Stop Server API";
      btnStopStartApi.UseVisualStyleBackColor = false;
      btnStopStartApi.Click += new EventHandler(btnStopStartApi_Click);

      // lblEnableMobileApps_Information
      lblEnableMobileApps_Information.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblEnableMobileApps_Information.ForeColor = Color.White;
      lblEnableMobileApps_Information.Location = new Point(40, 44);
      lblEnableMobileApps_Information.MaximumSize = new Size(576, 320);
      lblEnableMobileApps_Information.Name = "lblEnableMobileApps_Information";
      lblEnableMobileApps_Information.Size = new Size(392, 80);
      lblEnableMobileApps_Information.TabIndex = 41;
      lblEnableMobileApps_Information.Text = resources.GetString("lblEnableMobileApps_Information.Text");

      // pnlUpgradeSqlVersion
      pnlUpgradeSqlVersion.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlUpgradeSqlVersion.Controls.Add(pnlSqlUpgradeNotSuggested);
      pnlUpgradeSqlVersion.Controls.Add(pnlNotExpressEdition);
      pnlUpgradeSqlVersion.Controls.Add(lblCurrentEdition);
      pnlUpgradeSqlVersion.Controls.Add(lblCurrentVersionName);
      pnlUpgradeSqlVersion.Controls.Add(lblCurrentVersionNumber);
      pnlUpgradeSqlVersion.Controls.Add(label6);
      pnlUpgradeSqlVersion.Controls.Add(label5);
      pnlUpgradeSqlVersion.Controls.Add(label3);
      pnlUpgradeSqlVersion.Controls.Add(lblCurrentInstance);
      pnlUpgradeSqlVersion.Controls.Add(label4);
      pnlUpgradeSqlVersion.Controls.Add(label11);
      pnlUpgradeSqlVersion.Controls.Add(pnlSqlUpgradeRecommendation);
      pnlUpgradeSqlVersion.Controls.Add(pnlUnableToUpgrade);
      pnlUpgradeSqlVersion.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      pnlUpgradeSqlVersion.Location = new Point(0, 0);
      pnlUpgradeSqlVersion.Name = "pnlUpgradeSqlVersion";
      pnlUpgradeSqlVersion.Size = new Size(696, 380);
      pnlUpgradeSqlVersion.TabIndex = 29;

      // pnlSqlUpgradeNotSuggested
      pnlSqlUpgradeNotSuggested.Controls.Add(label10);
      pnlSqlUpgradeNotSuggested.Controls.Add(label1);
      pnlSqlUpgradeNotSuggested.Location = new Point(0, 208);
      pnlSqlUpgradeNotSuggested.Name = "pnlSqlUpgradeNotSuggested";
      pnlSqlUpgradeNotSuggested.Size = new Size(567, 116);
      pnlSqlUpgradeNotSuggested.TabIndex = 73;

      // label10
      label10.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label10.AutoSize = true;
      label10.ForeColor = Color.White;
      label10.Location = new Point(105, 39);
      label10.MaximumSize = new Size(576, 320);
      label10.Name = "label10";
      label10.Size = new Size(414, 17);
      label10.TabIndex = 59;
      label10.Text = "This instance is already using a recommended version of SQL Server. \r\n";

      // label1
      label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label1.AutoSize = true;
      label1.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
      label1.ForeColor = Color.White;
      label1.Location = new Point(40, 6);
      label1.MaximumSize = new Size(576, 320);
      label1.Name = "label1";
      label1.Size = new Size(187, 17);
      label1.TabIndex = 58;
      label1.Text = "There is no need to upgrade.\r";

      // pnlNotExpressEdition
      pnlNotExpressEdition.Controls.Add(label13);
      pnlNotExpressEdition.Controls.Add(label14);
      pnlNotExpressEdition.Location = new Point(0, 208);
      pnlNotExpressEdition.Name = "pnlNotExpressEdition";
      pnlNotExpressEdition.Size = new Size(618, 116);
      pnlNotExpressEdition.TabIndex = 75;

      // label13
      label13.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label13.AutoSize = true;
      label13.ForeColor = Color.White;
      label13.Location = new Point(105, 55);
      label13.MaximumSize = new Size(576, 320);
      label13.Name = "label13";
      label13.Size = new Size(412, 34);
      label13.TabIndex = 59;
      label13.Text = "Because this instance of SQL Server is a purchased copy, \r\nyou need to install upgrades and updates using SQL Server software.";

      // label14
      label14.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label14.AutoSize = true;
      label14.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
      label14.ForeColor = Color.White;
      label14.Location = new Point(40, 6);
      label14.MaximumSize = new Size(576, 320);
      label14.Name = "label14";
      label14.Size = new Size(492, 34);
      label14.TabIndex = 58;
      label14.Text = "You can use this feature to update only the free Express edition of SQL Server,\r\nthe default installation for Sage 100 Contractor.";

      // lblCurrentEdition
      lblCurrentEdition.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblCurrentEdition.AutoSize = true;
      lblCurrentEdition.ForeColor = Color.White;
      lblCurrentEdition.Location = new Point(194, 161);
      lblCurrentEdition.MaximumSize = new Size(576, 320);
      lblCurrentEdition.Name = "lblCurrentEdition";
      lblCurrentEdition.Size = new Size(126, 17);
      lblCurrentEdition.TabIndex = 68;
      lblCurrentEdition.Text = "[EX] Express (64-bit)";

      // lblCurrentVersionName
      lblCurrentVersionName.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblCurrentVersionName.AutoSize = true;
      lblCurrentVersionName.ForeColor = Color.White;
      lblCurrentVersionName.Location = new Point(194, 141);
      lblCurrentVersionName.MaximumSize = new Size(576, 320);
      lblCurrentVersionName.Name = "lblCurrentVersionName";
      lblCurrentVersionName.Size = new Size(161, 17);
      lblCurrentVersionName.TabIndex = 67;
      lblCurrentVersionName.Text = "[EX] SQL Server 2014 RTM";

      // lblCurrentVersionNumber
      lblCurrentVersionNumber.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblCurrentVersionNumber.AutoSize = true;
      lblCurrentVersionNumber.ForeColor = Color.White;
      lblCurrentVersionNumber.Location = new Point(194, 121);
      lblCurrentVersionNumber.MaximumSize = new Size(576, 320);
      lblCurrentVersionNumber.Name = "lblCurrentVersionNumber";
      lblCurrentVersionNumber.Size = new Size(100, 17);
      lblCurrentVersionNumber.TabIndex = 66;
      lblCurrentVersionNumber.Text = "[EX] 12.2000.0.8";

      // label6
      label6.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label6.AutoSize = true;
      label6.ForeColor = Color.White;
      label6.Location = new Point(105, 161);
      label6.MaximumSize = new Size(576, 320);
      label6.Name = "label6";
      label6.Size = new Size(51, 17);
      label6.TabIndex = 62;
      label6.Text = "Edition:";

      // label5
      label5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label5.AutoSize = true;
      label5.ForeColor = Color.White;
      label5.Location = new Point(105, 141);
      label5.MaximumSize = new Size(576, 320);
      label5.Name = "label5";
      label5.Size = new Size(46, 17);
      label5.TabIndex = 61;
      label5.Text = "Name:";

      // label3
      label3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label3.AutoSize = true;
      label3.ForeColor = Color.White;
      label3.Location = new Point(105, 121);
      label3.MaximumSize = new Size(576, 320);
      label3.Name = "label3";
      label3.Size = new Size(62, 17);
      label3.TabIndex = 60;
      label3.Text = "Version#:";

      // lblCurrentInstance
      lblCurrentInstance.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblCurrentInstance.AutoSize = true;
      lblCurrentInstance.ForeColor = Color.White;
      lblCurrentInstance.Location = new Point(194, 44);
      lblCurrentInstance.MaximumSize = new Size(576, 320);
      lblCurrentInstance.Name = "lblCurrentInstance";
      lblCurrentInstance.Size = new Size(187, 17);
      lblCurrentInstance.TabIndex = 59;
      lblCurrentInstance.Text = "[EX] host01.example\\SAGE100CON";

      // label4
      label4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label4.AutoSize = true;
      label4.ForeColor = Color.White;
      label4.Location = new Point(40, 91);
      label4.MaximumSize = new Size(576, 320);
      label4.Name = "label4";
      label4.Size = new Size(193, 17);
      label4.TabIndex = 56;
      label4.Text = "Current SQL Server information:";

      // label11
      label11.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label11.AutoSize = true;
      label11.ForeColor = Color.White;
      label11.Location = new Point(40, 44);
      label11.MaximumSize = new Size(576, 320);
      label11.Name = "label11";
      label11.Size = new Size(126, 17);
      label11.TabIndex = 41;
      label11.Text = "SQL Server instance:";

      // pnlSqlUpgradeRecommendation
      pnlSqlUpgradeRecommendation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      pnlSqlUpgradeRecommendation.Controls.Add(label2);
      pnlSqlUpgradeRecommendation.Controls.Add(lblRecommendedEdition);
      pnlSqlUpgradeRecommendation.Controls.Add(label9);
      pnlSqlUpgradeRecommendation.Controls.Add(lblRecommendedVersionName);
      pnlSqlUpgradeRecommendation.Controls.Add(label8);
      pnlSqlUpgradeRecommendation.Controls.Add(lblRecommendedVersionNumber);
      pnlSqlUpgradeRecommendation.Controls.Add(label7);
      pnlSqlUpgradeRecommendation.Location = new Point(0, 208);
      pnlSqlUpgradeRecommendation.Name = "pnlSqlUpgradeRecommendation";
      pnlSqlUpgradeRecommendation.Size = new Size(690, 133);
      pnlSqlUpgradeRecommendation.TabIndex = 72;

      // label2
      label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      label2.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
      label2.ForeColor = Color.White;
      label2.Location = new Point(40, 6);
      label2.Name = "label2";
      label2.Size = new Size(579, 51);
      label2.TabIndex = 58;
      label2.Text = "This instance is using an old version of SQL Server. You should upgrade to the\r\nrecommended version of SQL Server Express, which is free from Microsoft:";

      // lblRecommendedEdition
      lblRecommendedEdition.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblRecommendedEdition.AutoSize = true;
      lblRecommendedEdition.ForeColor = Color.White;
      lblRecommendedEdition.Location = new Point(194, 94);
      lblRecommendedEdition.MaximumSize = new Size(576, 320);
      lblRecommendedEdition.Name = "lblRecommendedEdition";
      lblRecommendedEdition.Size = new Size(126, 17);
      lblRecommendedEdition.TabIndex = 71;
      lblRecommendedEdition.Text = "[EX] Express (64-bit)";

      // label9
      label9.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label9.AutoSize = true;
      label9.ForeColor = Color.White;
      label9.Location = new Point(105, 54);
      label9.MaximumSize = new Size(576, 320);
      label9.Name = "label9";
      label9.Size = new Size(62, 17);
      label9.TabIndex = 63;
      label9.Text = "Version#:";

      // lblRecommendedVersionName
      lblRecommendedVersionName.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblRecommendedVersionName.AutoSize = true;
      lblRecommendedVersionName.ForeColor = Color.White;
      lblRecommendedVersionName.Location = new Point(194, 74);
      lblRecommendedVersionName.MaximumSize = new Size(576, 320);
      lblRecommendedVersionName.Name = "lblRecommendedVersionName";
      lblRecommendedVersionName.Size = new Size(161, 17);
      lblRecommendedVersionName.TabIndex = 70;
      lblRecommendedVersionName.Text = "[EX] SQL Server 2019 RTM";

      // label8
      label8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label8.AutoSize = true;
      label8.ForeColor = Color.White;
      label8.Location = new Point(105, 74);
      label8.MaximumSize = new Size(576, 320);
      label8.Name = "label8";
      label8.Size = new Size(46, 17);
      label8.TabIndex = 64;
      label8.Text = "Name:";

      // lblRecommendedVersionNumber
      lblRecommendedVersionNumber.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblRecommendedVersionNumber.AutoSize = true;
      lblRecommendedVersionNumber.ForeColor = Color.White;
      lblRecommendedVersionNumber.Location = new Point(194, 54);
      lblRecommendedVersionNumber.MaximumSize = new Size(576, 320);
      lblRecommendedVersionNumber.Name = "lblRecommendedVersionNumber";
      lblRecommendedVersionNumber.Size = new Size(114, 17);
      lblRecommendedVersionNumber.TabIndex = 69;
      lblRecommendedVersionNumber.Text = "[EX] 15.150.2000.5";

      // label7
      label7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label7.AutoSize = true;
      label7.ForeColor = Color.White;
      label7.Location = new Point(105, 94);
      label7.MaximumSize = new Size(576, 320);
      label7.Name = "label7";
      label7.Size = new Size(51, 17);
      label7.TabIndex = 65;
      label7.Text = "Edition:";

      // pnlUnableToUpgrade
      pnlUnableToUpgrade.Controls.Add(label12);
      pnlUnableToUpgrade.Controls.Add(lblUnsupportedOSInstructions);
      pnlUnableToUpgrade.Controls.Add(lblReportingServicesInstalled);
      pnlUnableToUpgrade.Location = new Point(0, 208);
      pnlUnableToUpgrade.Name = "pnlUnableToUpgrade";
      pnlUnableToUpgrade.Size = new Size(693, 168);
      pnlUnableToUpgrade.TabIndex = 74;

      // label12
      label12.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      label12.AutoSize = true;
      label12.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
      label12.ForeColor = Color.White;
      label12.Location = new Point(40, 6);
      label12.MaximumSize = new Size(576, 320);
      label12.Name = "label12";
      label12.Size = new Size(197, 17);
      label12.TabIndex = 69;
      label12.Text = "Unable to upgrade SQL Server.";

      // lblUnsupportedOSInstructions
      lblUnsupportedOSInstructions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblUnsupportedOSInstructions.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      lblUnsupportedOSInstructions.ForeColor = Color.White;
      lblUnsupportedOSInstructions.Location = new Point(105, 39);
      lblUnsupportedOSInstructions.MaximumSize = new Size(576, 320);
      lblUnsupportedOSInstructions.Name = "lblUnsupportedOSInstructions";
      lblUnsupportedOSInstructions.Size = new Size(555, 124);
      lblUnsupportedOSInstructions.TabIndex = 58;
      lblUnsupportedOSInstructions.Text = resources.GetString("lblUnsupportedOSInstructions.Text");

      // lblReportingServicesInstalled
      lblReportingServicesInstalled.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lblReportingServicesInstalled.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      lblReportingServicesInstalled.ForeColor = Color.White;
      lblReportingServicesInstalled.Location = new Point(105, 39);
      lblReportingServicesInstalled.MaximumSize = new Size(576, 320);
      lblReportingServicesInstalled.Name = "lblReportingServicesInstalled";
      lblReportingServicesInstalled.Size = new Size(555, 124);
      lblReportingServicesInstalled.TabIndex = 70;
      lblReportingServicesInstalled.Text = resources.GetString("lblReportingServicesInstalled.Text");

      // pnlManageIsvConnectors
      pnlManageIsvConnectors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlManageIsvConnectors.Controls.Add(pnlManageLogin);
      pnlManageIsvConnectors.Controls.Add(pnlManageConnector);
      pnlManageIsvConnectors.Controls.Add(lblConnectorDescription);
      pnlManageIsvConnectors.Controls.Add(cmbConnectors);
      pnlManageIsvConnectors.Controls.Add(label27);
      pnlManageIsvConnectors.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      pnlManageIsvConnectors.Location = new Point(0, 0);
      pnlManageIsvConnectors.Name = "pnlManageIsvConnectors";
      pnlManageIsvConnectors.Size = new Size(696, 420);
      pnlManageIsvConnectors.TabIndex = 30;

      // pnlManageLogin
      pnlManageLogin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlManageLogin.Controls.Add(btnShowConnectorPassword);
      pnlManageLogin.Controls.Add(btnGenerateConnectorPassword);
      pnlManageLogin.Controls.Add(label17);
      pnlManageLogin.Controls.Add(label18);
      pnlManageLogin.Controls.Add(label19);
      pnlManageLogin.Controls.Add(btnUpdateConnectorLogin);
      pnlManageLogin.Controls.Add(pnlConnectorPassword_Background);
      pnlManageLogin.Controls.Add(pnlSqlServerInstance_Background);
      pnlManageLogin.Controls.Add(pnlConnectorLogin_Background);
      pnlManageLogin.Location = new Point(0, 141);
      pnlManageLogin.Name = "pnlManageLogin";
      pnlManageLogin.Size = new Size(696, 279);
      pnlManageLogin.TabIndex = 57;
      pnlManageLogin.Paint += new PaintEventHandler(pnlManageLogin_Paint);
      pnlManageLogin.Resize += new EventHandler(pnlManageLogin_Resize);

      // label17
      label17.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      label17.AutoSize = true;
      label17.ForeColor = Color.White;
      label17.Location = new Point(40, 34);
      label17.MaximumSize = new Size(576, 320);
      label17.Name = "label17";
      label17.Size = new Size(123, 17);
      label17.TabIndex = 51;
      label17.Text = "SQL Server Instance";

      // label18
      label18.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      label18.AutoSize = true;
      label18.ForeColor = Color.White;
      label18.Location = new Point(40, 78);
      label18.MaximumSize = new Size(576, 320);
      label18.Name = "label18";
      label18.Size = new Size(104, 17);
      label18.TabIndex = 52;
      label18.Text = "Connector Login";

      // label19
      label19.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      label19.AutoSize = true;
      label19.ForeColor = Color.White;
      label19.Location = new Point(40, 122);
      label19.MaximumSize = new Size(576, 320);
      label19.Name = "label19";
      label19.Size = new Size(64, 17);
      label19.TabIndex = 53;
      label19.Text = "Password";

      // pnlConnectorPassword_Background
      pnlConnectorPassword_Background.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      pnlConnectorPassword_Background.BackColor = Color.LightGray;
      pnlConnectorPassword_Background.Controls.Add(txtConnectorPassword);
      pnlConnectorPassword_Background.Location = new Point(173, 119);
      pnlConnectorPassword_Background.Name = "pnlConnectorPassword_Background";
      pnlConnectorPassword_Background.Size = new Size(256, 23);
      pnlConnectorPassword_Background.TabIndex = 56;

      // txtConnectorPassword
      txtConnectorPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      txtConnectorPassword.BackColor = Color.LightGray;
      txtConnectorPassword.BorderStyle = BorderStyle.None;
      txtConnectorPassword.ForeColor = Color.Gray;
      txtConnectorPassword.Location = new Point(3, 4);
      txtConnectorPassword.MaxLength = 80;
      txtConnectorPassword.Name = "txtConnectorPassword";
      txtConnectorPassword.ReadOnly = true;
      txtConnectorPassword.Size = new Size(251, 18);
      txtConnectorPassword.TabIndex = 0;

      // pnlSqlServerInstance_Background
      pnlSqlServerInstance_Background.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      pnlSqlServerInstance_Background.BackColor = Color.LightGray;
      pnlSqlServerInstance_Background.Controls.Add(txtSqlServerInstance);
      pnlSqlServerInstance_Background.Location = new Point(173, 31);
      pnlSqlServerInstance_Background.Name = "pnlSqlServerInstance_Background";
      pnlSqlServerInstance_Background.Size = new Size(256, 23);
      pnlSqlServerInstance_Background.TabIndex = 54;

      // txtSqlServerInstance
      txtSqlServerInstance.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      txtSqlServerInstance.BackColor = Color.LightGray;
      txtSqlServerInstance.BorderStyle = BorderStyle.None;
      txtSqlServerInstance.ForeColor = Color.Gray;
      txtSqlServerInstance.Location = new Point(3, 4);
      txtSqlServerInstance.MaxLength = 80;
      txtSqlServerInstance.Name = "txtSqlServerInstance";
      txtSqlServerInstance.ReadOnly = true;
      txtSqlServerInstance.Size = new Size(251, 18);
      txtSqlServerInstance.TabIndex = 0;

      // pnlConnectorLogin_Background
      pnlConnectorLogin_Background.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      pnlConnectorLogin_Background.BackColor = Color.LightGray;
      pnlConnectorLogin_Background.Controls.Add(txtConnectorLogin);
      pnlConnectorLogin_Background.Location = new Point(173, 75);
      pnlConnectorLogin_Background.Name = "pnlConnectorLogin_Background";
      pnlConnectorLogin_Background.Size = new Size(256, 23);
      pnlConnectorLogin_Background.TabIndex = 55;

      // txtConnectorLogin
      txtConnectorLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      txtConnectorLogin.BackColor = Color.LightGray;
      txtConnectorLogin.BorderStyle = BorderStyle.None;
      txtConnectorLogin.ForeColor = Color.Gray;
      txtConnectorLogin.Location = new Point(3, 4);
      txtConnectorLogin.MaxLength = 80;
      txtConnectorLogin.Name = "txtConnectorLogin";
      txtConnectorLogin.ReadOnly = true;
      txtConnectorLogin.Size = new Size(251, 18);
      txtConnectorLogin.TabIndex = 0;

      // pnlManageConnector
      pnlManageConnector.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlManageConnector.Controls.Add(btnConfigureConnector);
      pnlManageConnector.Controls.Add(lblConnectorServiceStatus);
      pnlManageConnector.Controls.Add(btnStartStopConnectorServices);
      pnlManageConnector.Location = new Point(0, 140);
      pnlManageConnector.Name = "pnlManageConnector";
      pnlManageConnector.Size = new Size(696, 280);
      pnlManageConnector.TabIndex = 58;

      // lblConnectorServiceStatus
      lblConnectorServiceStatus.Anchor = AnchorStyles.Left;
      lblConnectorServiceStatus.AutoSize = true;
      lblConnectorServiceStatus.ForeColor = Color.White;
      lblConnectorServiceStatus.Location = new Point(169, 28);
      lblConnectorServiceStatus.MaximumSize = new Size(576, 320);
      lblConnectorServiceStatus.Name = "lblConnectorServiceStatus";
      lblConnectorServiceStatus.Size = new Size(223, 17);
      lblConnectorServiceStatus.TabIndex = 47;
      lblConnectorServiceStatus.Text = "... shows service status information ...";

      // lblConnectorDescription
      lblConnectorDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      lblConnectorDescription.ForeColor = Color.White;
      lblConnectorDescription.Location = new Point(169, 87);
      lblConnectorDescription.Name = "lblConnectorDescription";
      lblConnectorDescription.Size = new Size(450, 50);
      lblConnectorDescription.TabIndex = 46;
      lblConnectorDescription.Text = "... shows connector description ...";

      // cmbConnectors
      cmbConnectors.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      cmbConnectors.BackColor = Color.LightGray;
      cmbConnectors.DropDownStyle = ComboBoxStyle.DropDownList;
      cmbConnectors.FlatStyle = FlatStyle.Flat;
      cmbConnectors.FormattingEnabled = true;
      cmbConnectors.Location = new Point(172, 41);
      cmbConnectors.Name = "cmbConnectors";
      cmbConnectors.Size = new Size(481, 25);
      cmbConnectors.Sorted = true;
      cmbConnectors.TabIndex = 42;
      cmbConnectors.SelectedIndexChanged += new EventHandler(cmbConnectors_SelectedIndexChanged);

      // label27
      label27.AutoSize = true;
      label27.ForeColor = Color.White;
      label27.Location = new Point(40, 44);
      label27.MaximumSize = new Size(576, 320);
      label27.Name = "label27";
      label27.Size = new Size(114, 17);
      label27.TabIndex = 41;
      label27.Text = "Select the add-on:";

      // scheduleSettings1
      scheduleSettings1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      scheduleSettings1.BackColor = Color.FromArgb(0, 127, 100);
      scheduleSettings1.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      scheduleSettings1.Location = new Point(0, 235);
      scheduleSettings1.Name = "scheduleSettings1";
      scheduleSettings1.Size = new Size(696, 144);
      scheduleSettings1.TabIndex = 4;

      // smbListView1
      smbListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      smbListView1.AutoArrange = false;
      smbListView1.BackColor = Color.LightGray;
      smbListView1.CheckBoxes = true;
      smbListView1.FullRowSelect = true;
      smbListView1.GridLines = true;
      smbListView1.HideSelection = false;
      smbListView1.Location = new Point(41, 40);
      smbListView1.Name = "smbListView1";
      smbListView1.ShowGroups = false;
      smbListView1.Size = new Size(609, 140);
      smbListView1.Sorting = SortOrder.Ascending;
      smbListView1.TabIndex = 1;
      smbListView1.UseCompatibleStateImageBehavior = false;
      smbListView1.View = View.Details;
      smbListView1.ItemChecked += new ItemCheckedEventHandler(smbListView1_ItemChecked);

      // ServerManagement
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = Color.FromArgb(0, 127, 100);
      this.Controls.Add(pnlManageIsvConnectors);
      this.Controls.Add(pnlServerList);
      this.Controls.Add(pnlFileLocation);
      this.Controls.Add(chkCreateNightlyTaskOnMove);
      this.Controls.Add(scheduleSettings1);
      this.Controls.Add(btnCancel);
      this.Controls.Add(lblOutput);
      this.Controls.Add(btnDoIt);
      this.Controls.Add(smbListView1);
      this.Controls.Add(pnlCreateServer);
      this.Controls.Add(pnlUpgradeSqlVersion);
      this.Controls.Add(pnlEnableMobileApps);
      this.Controls.Add(pnlSelectNewDataDrive);
      this.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Name = "ServerManagement";
      this.Size = new Size(696, 455);
      this.Load += new EventHandler(ServerManagement_Load);
      this.VisibleChanged += new EventHandler(ServerManagement_VisibleChanged);
      this.Paint += new PaintEventHandler(ServerManagement_Paint);
      this.Resize += new EventHandler(ServerManagement_Resize);
      pnlCreateServer.ResumeLayout(false);
      pnlCreateServer.PerformLayout();
      pnlTextBoxBackground.ResumeLayout(false);
      pnlTextBoxBackground.PerformLayout();
      pnlFileLocation.ResumeLayout(false);
      pnlFileLocation.PerformLayout();
      pnlTextBoxBackground2.ResumeLayout(false);
      pnlTextBoxBackground2.PerformLayout();
      pnlServerList.ResumeLayout(false);
      pnlServerList.PerformLayout();
      pnlSelectNewDataDrive.ResumeLayout(false);
      pnlSelectNewDataDrive.PerformLayout();
      pnlEnableMobileApps.ResumeLayout(false);
      pnlDiagnosticTools.ResumeLayout(false);
      pnlDiagnosticTools.PerformLayout();
      pnlUpgradeSqlVersion.ResumeLayout(false);
      pnlUpgradeSqlVersion.PerformLayout();
      pnlSqlUpgradeNotSuggested.ResumeLayout(false);
      pnlSqlUpgradeNotSuggested.PerformLayout();
      pnlNotExpressEdition.ResumeLayout(false);
      pnlNotExpressEdition.PerformLayout();
      pnlSqlUpgradeRecommendation.ResumeLayout(false);
      pnlSqlUpgradeRecommendation.PerformLayout();
      pnlUnableToUpgrade.ResumeLayout(false);
      pnlUnableToUpgrade.PerformLayout();
      pnlManageIsvConnectors.ResumeLayout(false);
      pnlManageIsvConnectors.PerformLayout();
      pnlManageLogin.ResumeLayout(false);
      pnlManageLogin.PerformLayout();
      pnlConnectorPassword_Background.ResumeLayout(false);
      pnlConnectorPassword_Background.PerformLayout();
      pnlSqlServerInstance_Background.ResumeLayout(false);
      pnlSqlServerInstance_Background.PerformLayout();
      pnlConnectorLogin_Background.ResumeLayout(false);
      pnlConnectorLogin_Background.PerformLayout();
      pnlManageConnector.ResumeLayout(false);
      pnlManageConnector.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion Designer layout
  }
}
