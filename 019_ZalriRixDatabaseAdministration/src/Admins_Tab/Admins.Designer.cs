namespace ZalriRix.DatabaseAdministration.Admins_Tab
{
	partial class Admins
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Admins));
			this.btnDoIt = new System.Windows.Forms.Button();
			this.databasesPanel = new System.Windows.Forms.Panel();
			this.cmbDatabases = new System.Windows.Forms.ComboBox();
			this.lblSelectDatabase = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblInstructions = new System.Windows.Forms.Label();
			this.createCompanyAdminPanel = new System.Windows.Forms.Panel();
			this.lblInstructionsForEmptyUserList = new System.Windows.Forms.Label();
			this.cmbSqlLogins = new System.Windows.Forms.ComboBox();
			this.lblSqlLogins = new System.Windows.Forms.Label();
			this.lblOutput = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlSppLoginUserInfo = new System.Windows.Forms.Panel();
			this.chkAddSppLoginToAdministrators = new System.Windows.Forms.CheckBox();
			this.pnlSppLoginLastNameTextBackground = new System.Windows.Forms.Panel();
			this.txtSppLoginLastName = new System.Windows.Forms.TextBox();
			this.lblSppLoginLastName = new System.Windows.Forms.Label();
			this.pnlSppLoginFirstNameTextBackground = new System.Windows.Forms.Panel();
			this.txtSppLoginFirstName = new System.Windows.Forms.TextBox();
			this.lblSppLoginFirstName = new System.Windows.Forms.Label();
			this.pnlSppLoginEmailTextBackground = new System.Windows.Forms.Panel();
			this.txtSppLoginEmail = new System.Windows.Forms.TextBox();
			this.lblSppLoginEmail = new System.Windows.Forms.Label();
			this.cmbSppLogins = new System.Windows.Forms.ComboBox();
			this.btnResetAzureCredentials = new System.Windows.Forms.Button();
			this.btnResetPassword = new System.Windows.Forms.Button();
			this.pnlSppLogin = new System.Windows.Forms.Panel();
			this.pnlSelectSppLogin = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.createSqlLoginPanel = new ZalriRix.DatabaseAdministration.Common.CreateSqlLogin();
			this.smbListView1 = new ZalriRix.DatabaseAdministration.Common.SMBListView(this.components);
			this.databasesPanel.SuspendLayout();
			this.createCompanyAdminPanel.SuspendLayout();
			this.pnlSppLoginUserInfo.SuspendLayout();
			this.pnlSppLoginLastNameTextBackground.SuspendLayout();
			this.pnlSppLoginFirstNameTextBackground.SuspendLayout();
			this.pnlSppLoginEmailTextBackground.SuspendLayout();
			this.pnlSppLogin.SuspendLayout();
			this.pnlSelectSppLogin.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnDoIt
			// 
			this.btnDoIt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDoIt.BackColor = System.Drawing.Color.LightGray;
			this.btnDoIt.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnDoIt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDoIt.ForeColor = System.Drawing.Color.Black;
			this.btnDoIt.Location = new System.Drawing.Point(502, 387);
			this.btnDoIt.Name = "btnDoIt";
			this.btnDoIt.Size = new System.Drawing.Size(150, 30);
			this.btnDoIt.TabIndex = 41;
			this.btnDoIt.Text = "Do It";
			this.btnDoIt.UseVisualStyleBackColor = false;
			this.btnDoIt.Click += new System.EventHandler(this.btnDoIt_Click);
			// 
			// databasesPanel
			// 
			this.databasesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.databasesPanel.Controls.Add(this.cmbDatabases);
			this.databasesPanel.Controls.Add(this.lblSelectDatabase);
			this.databasesPanel.Location = new System.Drawing.Point(0, 40);
			this.databasesPanel.Name = "databasesPanel";
			this.databasesPanel.Size = new System.Drawing.Size(696, 45);
			this.databasesPanel.TabIndex = 0;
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
			this.lblSelectDatabase.Size = new System.Drawing.Size(191, 17);
			this.lblSelectDatabase.TabIndex = 35;
			this.lblSelectDatabase.Text = "Select the company to manage:";
			// 
			// lblInstructions
			// 
			this.lblInstructions.ForeColor = System.Drawing.Color.White;
			this.lblInstructions.Location = new System.Drawing.Point(38, 129);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(218, 192);
			this.lblInstructions.TabIndex = 43;
			this.lblInstructions.Text = "Instructions for operating in the ListView...";
			this.lblInstructions.Visible = false;
			// 
			// createCompanyAdminPanel
			// 
			this.createCompanyAdminPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.createCompanyAdminPanel.Controls.Add(this.lblInstructionsForEmptyUserList);
			this.createCompanyAdminPanel.Controls.Add(this.cmbSqlLogins);
			this.createCompanyAdminPanel.Controls.Add(this.lblSqlLogins);
			this.createCompanyAdminPanel.Location = new System.Drawing.Point(0, 112);
			this.createCompanyAdminPanel.Name = "createCompanyAdminPanel";
			this.createCompanyAdminPanel.Size = new System.Drawing.Size(696, 120);
			this.createCompanyAdminPanel.TabIndex = 3;
			// 
			// lblInstructionsForEmptyUserList
			// 
			this.lblInstructionsForEmptyUserList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblInstructionsForEmptyUserList.ForeColor = System.Drawing.Color.White;
			this.lblInstructionsForEmptyUserList.Location = new System.Drawing.Point(261, 1);
			this.lblInstructionsForEmptyUserList.Name = "lblInstructionsForEmptyUserList";
			this.lblInstructionsForEmptyUserList.Size = new System.Drawing.Size(398, 68);
			this.lblInstructionsForEmptyUserList.TabIndex = 36;
			this.lblInstructionsForEmptyUserList.Text = resources.GetString("lblInstructionsForEmptyUserList.Text");
			this.lblInstructionsForEmptyUserList.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// cmbSqlLogins
			// 
			this.cmbSqlLogins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbSqlLogins.BackColor = System.Drawing.Color.LightGray;
			this.cmbSqlLogins.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSqlLogins.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbSqlLogins.FormattingEnabled = true;
			this.cmbSqlLogins.Location = new System.Drawing.Point(264, 74);
			this.cmbSqlLogins.Name = "cmbSqlLogins";
			this.cmbSqlLogins.Size = new System.Drawing.Size(388, 25);
			this.cmbSqlLogins.Sorted = true;
			this.cmbSqlLogins.TabIndex = 0;
			this.cmbSqlLogins.SelectedIndexChanged += new System.EventHandler(this.cmbSqlLogins_SelectedIndexChanged);
			// 
			// lblSqlLogins
			// 
			this.lblSqlLogins.AutoSize = true;
			this.lblSqlLogins.ForeColor = System.Drawing.Color.White;
			this.lblSqlLogins.Location = new System.Drawing.Point(38, 78);
			this.lblSqlLogins.Name = "lblSqlLogins";
			this.lblSqlLogins.Size = new System.Drawing.Size(195, 17);
			this.lblSqlLogins.TabIndex = 35;
			this.lblSqlLogins.Text = "Select a company administrator:";
			// 
			// lblOutput
			// 
			this.lblOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblOutput.AutoSize = true;
			this.lblOutput.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblOutput.ForeColor = System.Drawing.Color.Khaki;
			this.lblOutput.Location = new System.Drawing.Point(38, 426);
			this.lblOutput.Name = "lblOutput";
			this.lblOutput.Size = new System.Drawing.Size(55, 17);
			this.lblOutput.TabIndex = 46;
			this.lblOutput.Text = "output...";
			this.lblOutput.UseMnemonic = false;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.LightGray;
			this.btnCancel.Enabled = false;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ForeColor = System.Drawing.Color.Black;
			this.btnCancel.Location = new System.Drawing.Point(416, 387);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 30);
			this.btnCancel.TabIndex = 47;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pnlSppLoginUserInfo
			// 
			this.pnlSppLoginUserInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSppLoginUserInfo.Controls.Add(this.chkAddSppLoginToAdministrators);
			this.pnlSppLoginUserInfo.Controls.Add(this.pnlSppLoginLastNameTextBackground);
			this.pnlSppLoginUserInfo.Controls.Add(this.lblSppLoginLastName);
			this.pnlSppLoginUserInfo.Controls.Add(this.pnlSppLoginFirstNameTextBackground);
			this.pnlSppLoginUserInfo.Controls.Add(this.lblSppLoginFirstName);
			this.pnlSppLoginUserInfo.Controls.Add(this.pnlSppLoginEmailTextBackground);
			this.pnlSppLoginUserInfo.Controls.Add(this.lblSppLoginEmail);
			this.pnlSppLoginUserInfo.Location = new System.Drawing.Point(0, 74);
			this.pnlSppLoginUserInfo.Name = "pnlSppLoginUserInfo";
			this.pnlSppLoginUserInfo.Size = new System.Drawing.Size(696, 168);
			this.pnlSppLoginUserInfo.TabIndex = 2;
			this.pnlSppLoginUserInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSppLoginUserInfo_Paint);
			this.pnlSppLoginUserInfo.Resize += new System.EventHandler(this.pnlSppLoginUserInfo_Resize);
			// 
			// chkAddSppLoginToAdministrators
			// 
			this.chkAddSppLoginToAdministrators.AutoSize = true;
			this.chkAddSppLoginToAdministrators.ForeColor = System.Drawing.Color.White;
			this.chkAddSppLoginToAdministrators.Location = new System.Drawing.Point(260, 137);
			this.chkAddSppLoginToAdministrators.Name = "chkAddSppLoginToAdministrators";
			this.chkAddSppLoginToAdministrators.Size = new System.Drawing.Size(256, 21);
			this.chkAddSppLoginToAdministrators.TabIndex = 5;
			this.chkAddSppLoginToAdministrators.Text = "Add the user as a system administrator";
			this.chkAddSppLoginToAdministrators.UseVisualStyleBackColor = true;
			// 
			// pnlSppLoginLastNameTextBackground
			// 
			this.pnlSppLoginLastNameTextBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSppLoginLastNameTextBackground.BackColor = System.Drawing.Color.LightGray;
			this.pnlSppLoginLastNameTextBackground.Controls.Add(this.txtSppLoginLastName);
			this.pnlSppLoginLastNameTextBackground.Location = new System.Drawing.Point(262, 94);
			this.pnlSppLoginLastNameTextBackground.Name = "pnlSppLoginLastNameTextBackground";
			this.pnlSppLoginLastNameTextBackground.Size = new System.Drawing.Size(386, 23);
			this.pnlSppLoginLastNameTextBackground.TabIndex = 4;
			// 
			// txtSppLoginLastName
			// 
			this.txtSppLoginLastName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSppLoginLastName.BackColor = System.Drawing.Color.LightGray;
			this.txtSppLoginLastName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSppLoginLastName.Location = new System.Drawing.Point(3, 4);
			this.txtSppLoginLastName.Name = "txtSppLoginLastName";
			this.txtSppLoginLastName.Size = new System.Drawing.Size(381, 18);
			this.txtSppLoginLastName.TabIndex = 4;
			this.txtSppLoginLastName.TextChanged += new System.EventHandler(this.txtSppLogin_TextChanged);
			// 
			// lblSppLoginLastName
			// 
			this.lblSppLoginLastName.AutoSize = true;
			this.lblSppLoginLastName.ForeColor = System.Drawing.Color.White;
			this.lblSppLoginLastName.Location = new System.Drawing.Point(38, 98);
			this.lblSppLoginLastName.Name = "lblSppLoginLastName";
			this.lblSppLoginLastName.Size = new System.Drawing.Size(161, 17);
			this.lblSppLoginLastName.TabIndex = 6;
			this.lblSppLoginLastName.Text = "Enter the user's last name:";
			// 
			// pnlSppLoginFirstNameTextBackground
			// 
			this.pnlSppLoginFirstNameTextBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSppLoginFirstNameTextBackground.BackColor = System.Drawing.Color.LightGray;
			this.pnlSppLoginFirstNameTextBackground.Controls.Add(this.txtSppLoginFirstName);
			this.pnlSppLoginFirstNameTextBackground.Location = new System.Drawing.Point(262, 51);
			this.pnlSppLoginFirstNameTextBackground.Name = "pnlSppLoginFirstNameTextBackground";
			this.pnlSppLoginFirstNameTextBackground.Size = new System.Drawing.Size(386, 23);
			this.pnlSppLoginFirstNameTextBackground.TabIndex = 3;
			// 
			// txtSppLoginFirstName
			// 
			this.txtSppLoginFirstName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSppLoginFirstName.BackColor = System.Drawing.Color.LightGray;
			this.txtSppLoginFirstName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSppLoginFirstName.Location = new System.Drawing.Point(3, 4);
			this.txtSppLoginFirstName.Name = "txtSppLoginFirstName";
			this.txtSppLoginFirstName.Size = new System.Drawing.Size(381, 18);
			this.txtSppLoginFirstName.TabIndex = 3;
			this.txtSppLoginFirstName.TextChanged += new System.EventHandler(this.txtSppLogin_TextChanged);
			// 
			// lblSppLoginFirstName
			// 
			this.lblSppLoginFirstName.AutoSize = true;
			this.lblSppLoginFirstName.ForeColor = System.Drawing.Color.White;
			this.lblSppLoginFirstName.Location = new System.Drawing.Point(38, 55);
			this.lblSppLoginFirstName.Name = "lblSppLoginFirstName";
			this.lblSppLoginFirstName.Size = new System.Drawing.Size(163, 17);
			this.lblSppLoginFirstName.TabIndex = 4;
			this.lblSppLoginFirstName.Text = "Enter the user's first name:";
			// 
			// pnlSppLoginEmailTextBackground
			// 
			this.pnlSppLoginEmailTextBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSppLoginEmailTextBackground.BackColor = System.Drawing.Color.LightGray;
			this.pnlSppLoginEmailTextBackground.Controls.Add(this.txtSppLoginEmail);
			this.pnlSppLoginEmailTextBackground.Location = new System.Drawing.Point(262, 8);
			this.pnlSppLoginEmailTextBackground.Name = "pnlSppLoginEmailTextBackground";
			this.pnlSppLoginEmailTextBackground.Size = new System.Drawing.Size(386, 23);
			this.pnlSppLoginEmailTextBackground.TabIndex = 0;
			// 
			// txtSppLoginEmail
			// 
			this.txtSppLoginEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSppLoginEmail.BackColor = System.Drawing.Color.LightGray;
			this.txtSppLoginEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSppLoginEmail.Location = new System.Drawing.Point(3, 4);
			this.txtSppLoginEmail.Name = "txtSppLoginEmail";
			this.txtSppLoginEmail.Size = new System.Drawing.Size(381, 18);
			this.txtSppLoginEmail.TabIndex = 0;
			this.txtSppLoginEmail.TextChanged += new System.EventHandler(this.txtSppLogin_TextChanged);
			// 
			// lblSppLoginEmail
			// 
			this.lblSppLoginEmail.AutoSize = true;
			this.lblSppLoginEmail.ForeColor = System.Drawing.Color.White;
			this.lblSppLoginEmail.Location = new System.Drawing.Point(38, 12);
			this.lblSppLoginEmail.Name = "lblSppLoginEmail";
			this.lblSppLoginEmail.Size = new System.Drawing.Size(136, 17);
			this.lblSppLoginEmail.TabIndex = 2;
			this.lblSppLoginEmail.Text = "Enter the user's email:";
			// 
			// cmbSppLogins
			// 
			this.cmbSppLogins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbSppLogins.BackColor = System.Drawing.Color.LightGray;
			this.cmbSppLogins.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSppLogins.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbSppLogins.FormattingEnabled = true;
			this.cmbSppLogins.Location = new System.Drawing.Point(261, 10);
			this.cmbSppLogins.Name = "cmbSppLogins";
			this.cmbSppLogins.Size = new System.Drawing.Size(389, 25);
			this.cmbSppLogins.Sorted = true;
			this.cmbSppLogins.TabIndex = 1;
			this.cmbSppLogins.SelectedIndexChanged += new System.EventHandler(this.cmbSppLogins_SelectedIndexChanged);
			// 
			// btnResetAzureCredentials
			// 
			this.btnResetAzureCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnResetAzureCredentials.BackColor = System.Drawing.Color.LightGray;
			this.btnResetAzureCredentials.Enabled = false;
			this.btnResetAzureCredentials.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnResetAzureCredentials.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnResetAzureCredentials.ForeColor = System.Drawing.Color.Black;
			this.btnResetAzureCredentials.Location = new System.Drawing.Point(177, 387);
			this.btnResetAzureCredentials.Name = "btnResetAzureCredentials";
			this.btnResetAzureCredentials.Size = new System.Drawing.Size(175, 30);
			this.btnResetAzureCredentials.TabIndex = 51;
			this.btnResetAzureCredentials.Text = "Reset Azure Credentials";
			this.btnResetAzureCredentials.UseVisualStyleBackColor = false;
			this.btnResetAzureCredentials.Visible = false;
			this.btnResetAzureCredentials.Click += new System.EventHandler(this.btnResetAzureCredentials_Click);
			// 
			// btnResetPassword
			// 
			this.btnResetPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnResetPassword.BackColor = System.Drawing.Color.LightGray;
			this.btnResetPassword.Enabled = false;
			this.btnResetPassword.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnResetPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnResetPassword.ForeColor = System.Drawing.Color.Black;
			this.btnResetPassword.Location = new System.Drawing.Point(42, 387);
			this.btnResetPassword.Name = "btnResetPassword";
			this.btnResetPassword.Size = new System.Drawing.Size(129, 30);
			this.btnResetPassword.TabIndex = 50;
			this.btnResetPassword.Text = "Reset Password";
			this.btnResetPassword.UseVisualStyleBackColor = false;
			this.btnResetPassword.Visible = false;
			this.btnResetPassword.Click += new System.EventHandler(this.btnResetPassword_Click);
			// 
			// pnlSppLogin
			// 
			this.pnlSppLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSppLogin.Controls.Add(this.pnlSelectSppLogin);
			this.pnlSppLogin.Controls.Add(this.pnlSppLoginUserInfo);
			this.pnlSppLogin.Location = new System.Drawing.Point(0, 0);
			this.pnlSppLogin.Name = "pnlSppLogin";
			this.pnlSppLogin.Size = new System.Drawing.Size(696, 257);
			this.pnlSppLogin.TabIndex = 52;
			// 
			// pnlSelectSppLogin
			// 
			this.pnlSelectSppLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSelectSppLogin.Controls.Add(this.label1);
			this.pnlSelectSppLogin.Controls.Add(this.cmbSppLogins);
			this.pnlSelectSppLogin.Location = new System.Drawing.Point(0, 30);
			this.pnlSelectSppLogin.Name = "pnlSelectSppLogin";
			this.pnlSelectSppLogin.Size = new System.Drawing.Size(696, 45);
			this.pnlSelectSppLogin.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(38, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(204, 17);
			this.label1.TabIndex = 49;
			this.label1.Text = "Select the system login to modify:";
			// 
			// createSqlLoginPanel
			// 
			this.createSqlLoginPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.createSqlLoginPanel.BackColor = System.Drawing.Color.FromArgb(0, 127, 100);
			this.createSqlLoginPanel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.createSqlLoginPanel.Location = new System.Drawing.Point(-39, 40);
			this.createSqlLoginPanel.Name = "createSqlLoginPanel";
			this.createSqlLoginPanel.Size = new System.Drawing.Size(736, 154);
			this.createSqlLoginPanel.TabIndex = 2;
			this.createSqlLoginPanel.Changed += new System.EventHandler(this.createAdminUser1_Changed);
			// 
			// smbListView1
			// 
			this.smbListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.smbListView1.AutoArrange = false;
			this.smbListView1.BackColor = System.Drawing.Color.LightGray;
			this.smbListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.smbListView1.CheckBoxes = true;
			this.smbListView1.FullRowSelect = true;
			this.smbListView1.GridLines = true;
			this.smbListView1.HideSelection = false;
			this.smbListView1.Location = new System.Drawing.Point(42, 124);
			this.smbListView1.Name = "smbListView1";
			this.smbListView1.ShowGroups = false;
			this.smbListView1.Size = new System.Drawing.Size(609, 238);
			this.smbListView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.smbListView1.TabIndex = 1;
			this.smbListView1.UseCompatibleStateImageBehavior = false;
			this.smbListView1.View = System.Windows.Forms.View.Details;
			this.smbListView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.smbListView1_ItemChecked);
			// 
			// Admins
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(0, 127, 100);
			this.Controls.Add(this.pnlSppLogin);
			this.Controls.Add(this.createSqlLoginPanel);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblOutput);
			this.Controls.Add(this.createCompanyAdminPanel);
			this.Controls.Add(this.databasesPanel);
			this.Controls.Add(this.btnDoIt);
			this.Controls.Add(this.smbListView1);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.btnResetPassword);
			this.Controls.Add(this.btnResetAzureCredentials);
			this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "Admins";
			this.Size = new System.Drawing.Size(696, 455);
			this.Load += new System.EventHandler(this.Admins_Load);
			this.VisibleChanged += new System.EventHandler(this.Admins_VisibleChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Admins_Paint);
			this.Resize += new System.EventHandler(this.Admins_Resize);
			this.databasesPanel.ResumeLayout(false);
			this.databasesPanel.PerformLayout();
			this.createCompanyAdminPanel.ResumeLayout(false);
			this.createCompanyAdminPanel.PerformLayout();
			this.pnlSppLoginUserInfo.ResumeLayout(false);
			this.pnlSppLoginUserInfo.PerformLayout();
			this.pnlSppLoginLastNameTextBackground.ResumeLayout(false);
			this.pnlSppLoginLastNameTextBackground.PerformLayout();
			this.pnlSppLoginFirstNameTextBackground.ResumeLayout(false);
			this.pnlSppLoginFirstNameTextBackground.PerformLayout();
			this.pnlSppLoginEmailTextBackground.ResumeLayout(false);
			this.pnlSppLoginEmailTextBackground.PerformLayout();
			this.pnlSppLogin.ResumeLayout(false);
			this.pnlSelectSppLogin.ResumeLayout(false);
			this.pnlSelectSppLogin.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ZalriRix.DatabaseAdministration.Common.CreateSqlLogin createSqlLoginPanel;
		private System.Windows.Forms.Button btnDoIt;
		private System.Windows.Forms.Panel databasesPanel;
		private ZalriRix.DatabaseAdministration.Common.SMBListView smbListView1;
		private System.Windows.Forms.ComboBox cmbDatabases;
		private System.Windows.Forms.Label lblSelectDatabase;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblInstructions;
		private System.Windows.Forms.Panel createCompanyAdminPanel;
		private System.Windows.Forms.ComboBox cmbSqlLogins;
		private System.Windows.Forms.Label lblSqlLogins;
		private System.Windows.Forms.Label lblInstructionsForEmptyUserList;
		private System.Windows.Forms.Label lblOutput;
		public System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlSppLoginUserInfo;
		private System.Windows.Forms.Panel pnlSppLoginEmailTextBackground;
		private System.Windows.Forms.TextBox txtSppLoginEmail;
		private System.Windows.Forms.Label lblSppLoginEmail;
		private System.Windows.Forms.Panel pnlSppLoginLastNameTextBackground;
		private System.Windows.Forms.TextBox txtSppLoginLastName;
		private System.Windows.Forms.Label lblSppLoginLastName;
		private System.Windows.Forms.Panel pnlSppLoginFirstNameTextBackground;
		private System.Windows.Forms.TextBox txtSppLoginFirstName;
		private System.Windows.Forms.Label lblSppLoginFirstName;
		private System.Windows.Forms.CheckBox chkAddSppLoginToAdministrators;
		private System.Windows.Forms.ComboBox cmbSppLogins;
		public System.Windows.Forms.Button btnResetAzureCredentials;
		public System.Windows.Forms.Button btnResetPassword;
		private System.Windows.Forms.Panel pnlSppLogin;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnlSelectSppLogin;
	}
}
