namespace ZalriRix.DatabaseAdministration.BackupRestore_Tab
{
	partial class BackupRestore
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupRestore));
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblOutput = new System.Windows.Forms.Label();
			this.btnBackupDatabases = new System.Windows.Forms.Button();
			this.btnRunMaintenance = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnRestoreDatabase = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.lblFileLocation = new System.Windows.Forms.Label();
			this.btnBrowseLocationForBackup = new System.Windows.Forms.Button();
			this.txtFileLocation = new System.Windows.Forms.TextBox();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.pnlFileLocation = new System.Windows.Forms.Panel();
			this.pnlTextBoxBackground = new System.Windows.Forms.Panel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.chkUpgradeDatabaseOnRestore = new System.Windows.Forms.CheckBox();
			this.pnlRestoreOptions = new System.Windows.Forms.Panel();
			this.chkCreateNightlyTaskOnRestore = new System.Windows.Forms.CheckBox();
			this.pnlRestoreAsCompanyName = new System.Windows.Forms.Panel();
			this.txtRestoreAsCompanyName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.scheduleSettings1 = new ZalriRix.DatabaseAdministration.Common.ScheduleSettings();
			this.pnlSelectDatabase = new System.Windows.Forms.Panel();
			this.lblInformationAboutBackupForSage = new System.Windows.Forms.Label();
			this.cmbDatabases = new System.Windows.Forms.ComboBox();
			this.lblSelectDatabase = new System.Windows.Forms.Label();
			this.lnkOpenLocalBackupFolder = new System.Windows.Forms.LinkLabel();
			this.smbListView1 = new ZalriRix.DatabaseAdministration.Common.SMBListView(this.components);
			this.pnlFileLocation.SuspendLayout();
			this.pnlTextBoxBackground.SuspendLayout();
			this.pnlRestoreOptions.SuspendLayout();
			this.pnlRestoreAsCompanyName.SuspendLayout();
			this.pnlSelectDatabase.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.BackColor = System.Drawing.Color.LightGray;
			this.btnCancel.Enabled = false;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ForeColor = System.Drawing.Color.Black;
			this.btnCancel.Location = new System.Drawing.Point(257, 387);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 30);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblOutput
			// 
			this.lblOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblOutput.ForeColor = System.Drawing.Color.Khaki;
			this.lblOutput.Location = new System.Drawing.Point(38, 427);
			this.lblOutput.Name = "lblOutput";
			this.lblOutput.Size = new System.Drawing.Size(616, 20);
			this.lblOutput.TabIndex = 29;
			this.lblOutput.Text = "output...";
			this.lblOutput.UseMnemonic = false;
			// 
			// btnBackupDatabases
			// 
			this.btnBackupDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBackupDatabases.BackColor = System.Drawing.Color.LightGray;
			this.btnBackupDatabases.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnBackupDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBackupDatabases.ForeColor = System.Drawing.Color.Black;
			this.btnBackupDatabases.Location = new System.Drawing.Point(515, 387);
			this.btnBackupDatabases.Name = "btnBackupDatabases";
			this.btnBackupDatabases.Size = new System.Drawing.Size(138, 30);
			this.btnBackupDatabases.TabIndex = 3;
			this.btnBackupDatabases.Text = "Create Backup";
			this.toolTip1.SetToolTip(this.btnBackupDatabases, "Back up the selected companies");
			this.btnBackupDatabases.UseVisualStyleBackColor = false;
			this.btnBackupDatabases.Click += new System.EventHandler(this.btnBackupDatabases_Click);
			// 
			// btnRunMaintenance
			// 
			this.btnRunMaintenance.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnRunMaintenance.BackColor = System.Drawing.Color.LightGray;
			this.btnRunMaintenance.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnRunMaintenance.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRunMaintenance.ForeColor = System.Drawing.Color.Black;
			this.btnRunMaintenance.Location = new System.Drawing.Point(402, 387);
			this.btnRunMaintenance.Name = "btnRunMaintenance";
			this.btnRunMaintenance.Size = new System.Drawing.Size(138, 30);
			this.btnRunMaintenance.TabIndex = 4;
			this.btnRunMaintenance.Text = "Run Tune Up";
			this.toolTip1.SetToolTip(this.btnRunMaintenance, "Tune up the selected company databases");
			this.btnRunMaintenance.UseVisualStyleBackColor = false;
			this.btnRunMaintenance.Click += new System.EventHandler(this.btnRunMaintenance_Click);
			// 
			// btnRestoreDatabase
			// 
			this.btnRestoreDatabase.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnRestoreDatabase.BackColor = System.Drawing.Color.LightGray;
			this.btnRestoreDatabase.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnRestoreDatabase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRestoreDatabase.ForeColor = System.Drawing.Color.Black;
			this.btnRestoreDatabase.Location = new System.Drawing.Point(339, 387);
			this.btnRestoreDatabase.Name = "btnRestoreDatabase";
			this.btnRestoreDatabase.Size = new System.Drawing.Size(138, 30);
			this.btnRestoreDatabase.TabIndex = 8;
			this.btnRestoreDatabase.Text = "Restore Company";
			this.toolTip1.SetToolTip(this.btnRestoreDatabase, "Restore company from the selected backup file");
			this.btnRestoreDatabase.UseVisualStyleBackColor = false;
			this.btnRestoreDatabase.Click += new System.EventHandler(this.btnRestoreDatabase_Click);
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnReset.BackColor = System.Drawing.Color.LightGray;
			this.btnReset.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnReset.ForeColor = System.Drawing.Color.Black;
			this.btnReset.Location = new System.Drawing.Point(578, 21);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 26);
			this.btnReset.TabIndex = 3;
			this.btnReset.Text = "Reset";
			this.toolTip1.SetToolTip(this.btnReset, "Reset the company name from the backup file");
			this.btnReset.UseVisualStyleBackColor = false;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// lblFileLocation
			// 
			this.lblFileLocation.AutoSize = true;
			this.lblFileLocation.ForeColor = System.Drawing.Color.White;
			this.lblFileLocation.Location = new System.Drawing.Point(38, 20);
			this.lblFileLocation.Name = "lblFileLocation";
			this.lblFileLocation.Size = new System.Drawing.Size(328, 17);
			this.lblFileLocation.TabIndex = 33;
			this.lblFileLocation.Text = "file location ...  (this is dynamic text controlled by code)";
			// 
			// btnBrowseLocationForBackup
			// 
			this.btnBrowseLocationForBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowseLocationForBackup.BackColor = System.Drawing.Color.LightGray;
			this.btnBrowseLocationForBackup.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnBrowseLocationForBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowseLocationForBackup.ForeColor = System.Drawing.Color.Black;
			this.btnBrowseLocationForBackup.Location = new System.Drawing.Point(578, 40);
			this.btnBrowseLocationForBackup.Name = "btnBrowseLocationForBackup";
			this.btnBrowseLocationForBackup.Size = new System.Drawing.Size(75, 26);
			this.btnBrowseLocationForBackup.TabIndex = 2;
			this.btnBrowseLocationForBackup.Text = "Browse...";
			this.btnBrowseLocationForBackup.UseVisualStyleBackColor = false;
			this.btnBrowseLocationForBackup.Click += new System.EventHandler(this.btnBrowseDataFolder_Click);
			// 
			// txtFileLocation
			// 
			this.txtFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtFileLocation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.txtFileLocation.BackColor = System.Drawing.Color.LightGray;
			this.txtFileLocation.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtFileLocation.Location = new System.Drawing.Point(3, 4);
			this.txtFileLocation.Name = "txtFileLocation";
			this.txtFileLocation.Size = new System.Drawing.Size(522, 18);
			this.txtFileLocation.TabIndex = 0;
			this.txtFileLocation.TextChanged += new System.EventHandler(this.txtLocationForBackup_TextChanged);
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// 
			// pnlFileLocation
			// 
			this.pnlFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlFileLocation.Controls.Add(this.pnlTextBoxBackground);
			this.pnlFileLocation.Controls.Add(this.btnBrowseLocationForBackup);
			this.pnlFileLocation.Controls.Add(this.lblFileLocation);
			this.pnlFileLocation.Location = new System.Drawing.Point(0, 281);
			this.pnlFileLocation.Name = "pnlFileLocation";
			this.pnlFileLocation.Size = new System.Drawing.Size(696, 66);
			this.pnlFileLocation.TabIndex = 1;
			this.pnlFileLocation.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlFileLocation_Paint);
			this.pnlFileLocation.Resize += new System.EventHandler(this.pnlFileLocation_Resize);
			// 
			// pnlTextBoxBackground
			// 
			this.pnlTextBoxBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlTextBoxBackground.BackColor = System.Drawing.Color.LightGray;
			this.pnlTextBoxBackground.Controls.Add(this.txtFileLocation);
			this.pnlTextBoxBackground.Location = new System.Drawing.Point(42, 41);
			this.pnlTextBoxBackground.Name = "pnlTextBoxBackground";
			this.pnlTextBoxBackground.Size = new System.Drawing.Size(528, 23);
			this.pnlTextBoxBackground.TabIndex = 1;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Backup Files|*.zip";
			this.openFileDialog1.RestoreDirectory = true;
			this.openFileDialog1.Title = "Select backup file to restore";
			// 
			// chkUpgradeDatabaseOnRestore
			// 
			this.chkUpgradeDatabaseOnRestore.AutoSize = true;
			this.chkUpgradeDatabaseOnRestore.Checked = true;
			this.chkUpgradeDatabaseOnRestore.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkUpgradeDatabaseOnRestore.ForeColor = System.Drawing.Color.White;
			this.chkUpgradeDatabaseOnRestore.Location = new System.Drawing.Point(41, 63);
			this.chkUpgradeDatabaseOnRestore.Name = "chkUpgradeDatabaseOnRestore";
			this.chkUpgradeDatabaseOnRestore.Size = new System.Drawing.Size(434, 21);
			this.chkUpgradeDatabaseOnRestore.TabIndex = 4;
			this.chkUpgradeDatabaseOnRestore.Text = "Upgrade the company database to the latest version after restoration";
			this.chkUpgradeDatabaseOnRestore.UseVisualStyleBackColor = true;
			// 
			// pnlRestoreOptions
			// 
			this.pnlRestoreOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlRestoreOptions.Controls.Add(this.chkCreateNightlyTaskOnRestore);
			this.pnlRestoreOptions.Controls.Add(this.btnReset);
			this.pnlRestoreOptions.Controls.Add(this.chkUpgradeDatabaseOnRestore);
			this.pnlRestoreOptions.Controls.Add(this.pnlRestoreAsCompanyName);
			this.pnlRestoreOptions.Controls.Add(this.label1);
			this.pnlRestoreOptions.Controls.Add(this.scheduleSettings1);
			this.pnlRestoreOptions.Location = new System.Drawing.Point(0, 119);
			this.pnlRestoreOptions.Name = "pnlRestoreOptions";
			this.pnlRestoreOptions.Size = new System.Drawing.Size(696, 235);
			this.pnlRestoreOptions.TabIndex = 2;
			this.pnlRestoreOptions.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRestoreOptions_Paint);
			this.pnlRestoreOptions.Resize += new System.EventHandler(this.pnlRestoreOptions_Resize);
			// 
			// chkCreateNightlyTaskOnRestore
			// 
			this.chkCreateNightlyTaskOnRestore.AutoSize = true;
			this.chkCreateNightlyTaskOnRestore.ForeColor = System.Drawing.Color.White;
			this.chkCreateNightlyTaskOnRestore.Location = new System.Drawing.Point(41, 99);
			this.chkCreateNightlyTaskOnRestore.Name = "chkCreateNightlyTaskOnRestore";
			this.chkCreateNightlyTaskOnRestore.Size = new System.Drawing.Size(450, 21);
			this.chkCreateNightlyTaskOnRestore.TabIndex = 5;
			this.chkCreateNightlyTaskOnRestore.Text = "Set up a nightly maintenance and backup task for the restored company:";
			this.chkCreateNightlyTaskOnRestore.UseVisualStyleBackColor = true;
			this.chkCreateNightlyTaskOnRestore.CheckedChanged += new System.EventHandler(this.chkCreateNightlyTaskOnRestore_CheckedChanged);
			// 
			// pnlRestoreAsCompanyName
			// 
			this.pnlRestoreAsCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlRestoreAsCompanyName.BackColor = System.Drawing.Color.LightGray;
			this.pnlRestoreAsCompanyName.Controls.Add(this.txtRestoreAsCompanyName);
			this.pnlRestoreAsCompanyName.Location = new System.Drawing.Point(133, 22);
			this.pnlRestoreAsCompanyName.Name = "pnlRestoreAsCompanyName";
			this.pnlRestoreAsCompanyName.Size = new System.Drawing.Size(437, 23);
			this.pnlRestoreAsCompanyName.TabIndex = 1;
			// 
			// txtRestoreAsCompanyName
			// 
			this.txtRestoreAsCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtRestoreAsCompanyName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.txtRestoreAsCompanyName.BackColor = System.Drawing.Color.LightGray;
			this.txtRestoreAsCompanyName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtRestoreAsCompanyName.Location = new System.Drawing.Point(3, 4);
			this.txtRestoreAsCompanyName.Name = "txtRestoreAsCompanyName";
			this.txtRestoreAsCompanyName.Size = new System.Drawing.Size(431, 18);
			this.txtRestoreAsCompanyName.TabIndex = 2;
			this.txtRestoreAsCompanyName.TextChanged += new System.EventHandler(this.txtRestoreAsCompanyName_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(38, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 17);
			this.label1.TabIndex = 33;
			this.label1.Text = "Restore as:";
			// 
			// scheduleSettings1
			// 
			this.scheduleSettings1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.scheduleSettings1.BackColor = System.Drawing.Color.FromArgb(0, 127, 100);
			this.scheduleSettings1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.scheduleSettings1.Location = new System.Drawing.Point(0, 86);
			this.scheduleSettings1.Name = "scheduleSettings1";
			this.scheduleSettings1.Size = new System.Drawing.Size(697, 144);
			this.scheduleSettings1.TabIndex = 7;
			// 
			// pnlSelectDatabase
			// 
			this.pnlSelectDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSelectDatabase.Controls.Add(this.lblInformationAboutBackupForSage);
			this.pnlSelectDatabase.Controls.Add(this.cmbDatabases);
			this.pnlSelectDatabase.Controls.Add(this.lblSelectDatabase);
			this.pnlSelectDatabase.Location = new System.Drawing.Point(0, 15);
			this.pnlSelectDatabase.Name = "pnlSelectDatabase";
			this.pnlSelectDatabase.Size = new System.Drawing.Size(696, 234);
			this.pnlSelectDatabase.TabIndex = 0;
			// 
			// lblInformationAboutBackupForSage
			// 
			this.lblInformationAboutBackupForSage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblInformationAboutBackupForSage.ForeColor = System.Drawing.Color.White;
			this.lblInformationAboutBackupForSage.Location = new System.Drawing.Point(261, 49);
			this.lblInformationAboutBackupForSage.Name = "lblInformationAboutBackupForSage";
			this.lblInformationAboutBackupForSage.Size = new System.Drawing.Size(406, 175);
			this.lblInformationAboutBackupForSage.TabIndex = 34;
			this.lblInformationAboutBackupForSage.Text = resources.GetString("lblInformationAboutBackupForSage.Text");
			// 
			// cmbDatabases
			// 
			this.cmbDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbDatabases.BackColor = System.Drawing.Color.LightGray;
			this.cmbDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbDatabases.FormattingEnabled = true;
			this.cmbDatabases.Location = new System.Drawing.Point(264, 0);
			this.cmbDatabases.Name = "cmbDatabases";
			this.cmbDatabases.Size = new System.Drawing.Size(388, 25);
			this.cmbDatabases.Sorted = true;
			this.cmbDatabases.TabIndex = 0;
			this.cmbDatabases.SelectedIndexChanged += new System.EventHandler(this.cmbDatabases_SelectedIndexChanged);
			// 
			// lblSelectDatabase
			// 
			this.lblSelectDatabase.AutoSize = true;
			this.lblSelectDatabase.ForeColor = System.Drawing.Color.White;
			this.lblSelectDatabase.Location = new System.Drawing.Point(38, 4);
			this.lblSelectDatabase.Name = "lblSelectDatabase";
			this.lblSelectDatabase.Size = new System.Drawing.Size(199, 17);
			this.lblSelectDatabase.TabIndex = 33;
			this.lblSelectDatabase.Text = "Select company to send to Sage:";
			// 
			// lnkOpenLocalBackupFolder
			// 
			this.lnkOpenLocalBackupFolder.ActiveLinkColor = System.Drawing.Color.Blue;
			this.lnkOpenLocalBackupFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lnkOpenLocalBackupFolder.AutoSize = true;
			this.lnkOpenLocalBackupFolder.BackColor = System.Drawing.Color.Transparent;
			this.lnkOpenLocalBackupFolder.ForeColor = System.Drawing.Color.Blue;
			this.lnkOpenLocalBackupFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.lnkOpenLocalBackupFolder.LinkColor = System.Drawing.Color.White;
			this.lnkOpenLocalBackupFolder.Location = new System.Drawing.Point(38, 394);
			this.lnkOpenLocalBackupFolder.Name = "lnkOpenLocalBackupFolder";
			this.lnkOpenLocalBackupFolder.Size = new System.Drawing.Size(125, 17);
			this.lnkOpenLocalBackupFolder.TabIndex = 31;
			this.lnkOpenLocalBackupFolder.TabStop = true;
			this.lnkOpenLocalBackupFolder.Text = "Open backup folder";
			this.lnkOpenLocalBackupFolder.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lnkOpenLocalBackupFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOpenLocalBackupFolder_LinkClicked);
			// 
			// smbListView1
			// 
			this.smbListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.smbListView1.AutoArrange = false;
			this.smbListView1.BackColor = System.Drawing.Color.LightGray;
			this.smbListView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.smbListView1.CheckBoxes = true;
			this.smbListView1.FullRowSelect = true;
			this.smbListView1.GridLines = true;
			this.smbListView1.HideSelection = false;
			this.smbListView1.Location = new System.Drawing.Point(42, 41);
			this.smbListView1.Name = "smbListView1";
			this.smbListView1.ShowGroups = false;
			this.smbListView1.Size = new System.Drawing.Size(609, 240);
			this.smbListView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.smbListView1.TabIndex = 0;
			this.smbListView1.UseCompatibleStateImageBehavior = false;
			this.smbListView1.View = System.Windows.Forms.View.Details;
			this.smbListView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.smbListView1_ColumnWidthChanged);
			this.smbListView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.smbListView1_ItemChecked);
			// 
			// BackupRestore
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(0, 127, 100);
			this.Controls.Add(this.pnlSelectDatabase);
			this.Controls.Add(this.lnkOpenLocalBackupFolder);
			this.Controls.Add(this.pnlRestoreOptions);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblOutput);
			this.Controls.Add(this.btnBackupDatabases);
			this.Controls.Add(this.smbListView1);
			this.Controls.Add(this.pnlFileLocation);
			this.Controls.Add(this.btnRunMaintenance);
			this.Controls.Add(this.btnRestoreDatabase);
			this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "BackupRestore";
			this.Size = new System.Drawing.Size(696, 455);
			this.Load += new System.EventHandler(this.BackupRestore_Load);
			this.VisibleChanged += new System.EventHandler(this.BackupRestore_VisibleChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.BackupRestore_Paint);
			this.Resize += new System.EventHandler(this.BackupRestore_Resize);
			this.pnlFileLocation.ResumeLayout(false);
			this.pnlFileLocation.PerformLayout();
			this.pnlTextBoxBackground.ResumeLayout(false);
			this.pnlTextBoxBackground.PerformLayout();
			this.pnlRestoreOptions.ResumeLayout(false);
			this.pnlRestoreOptions.PerformLayout();
			this.pnlRestoreAsCompanyName.ResumeLayout(false);
			this.pnlRestoreAsCompanyName.PerformLayout();
			this.pnlSelectDatabase.ResumeLayout(false);
			this.pnlSelectDatabase.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private ZalriRix.DatabaseAdministration.Common.SMBListView smbListView1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblOutput;
		private System.Windows.Forms.Button btnBackupDatabases;
		private System.Windows.Forms.Button btnRunMaintenance;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblFileLocation;
		private System.Windows.Forms.Button btnBrowseLocationForBackup;
		private System.Windows.Forms.TextBox txtFileLocation;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Button btnRestoreDatabase;
		private System.Windows.Forms.Panel pnlFileLocation;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.CheckBox chkUpgradeDatabaseOnRestore;
		private System.Windows.Forms.Panel pnlTextBoxBackground;
		private System.Windows.Forms.Panel pnlRestoreOptions;
		private System.Windows.Forms.Panel pnlRestoreAsCompanyName;
		private System.Windows.Forms.TextBox txtRestoreAsCompanyName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnReset;
		private ZalriRix.DatabaseAdministration.Common.ScheduleSettings scheduleSettings1;
		private System.Windows.Forms.CheckBox chkCreateNightlyTaskOnRestore;
		private System.Windows.Forms.Panel pnlSelectDatabase;
		private System.Windows.Forms.ComboBox cmbDatabases;
		private System.Windows.Forms.Label lblSelectDatabase;
		private System.Windows.Forms.LinkLabel lnkOpenLocalBackupFolder;
		private System.Windows.Forms.Label lblInformationAboutBackupForSage;
	}
}
