namespace ZalriRix.DatabaseAdministration.Deployment_Tab
{
	partial class Deployment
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblOutput = new System.Windows.Forms.Label();
			this.btnDoIt = new System.Windows.Forms.Button();
			this.pnlCompanyName = new System.Windows.Forms.Panel();
			this.pnlTextBoxBackground = new System.Windows.Forms.Panel();
			this.txtCompanyName = new System.Windows.Forms.TextBox();
			this.lblCompanyName = new System.Windows.Forms.Label();
			this.cmbSqlLogins = new System.Windows.Forms.ComboBox();
			this.lblSqlLogins = new System.Windows.Forms.Label();
			this.pnlSelectDatabase = new System.Windows.Forms.Panel();
			this.cmbDatabases = new System.Windows.Forms.ComboBox();
			this.lblSelectDatabase = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.pnlSelectCompanyAdmin = new System.Windows.Forms.Panel();
			this.btnDeleteAllDatabase = new System.Windows.Forms.Button();
			this.scheduleSettings1 = new ZalriRix.DatabaseAdministration.Common.ScheduleSettings();
			this.pnlCompanyName.SuspendLayout();
			this.pnlTextBoxBackground.SuspendLayout();
			this.pnlSelectDatabase.SuspendLayout();
			this.pnlSelectCompanyAdmin.SuspendLayout();
			this.SuspendLayout();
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
			this.lblOutput.TabIndex = 45;
			this.lblOutput.Text = "output...";
			this.lblOutput.UseMnemonic = false;
			// 
			// btnDoIt
			// 
			this.btnDoIt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDoIt.BackColor = System.Drawing.Color.LightGray;
			this.btnDoIt.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnDoIt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDoIt.ForeColor = System.Drawing.Color.Black;
			this.btnDoIt.Location = new System.Drawing.Point(514, 387);
			this.btnDoIt.Name = "btnDoIt";
			this.btnDoIt.Size = new System.Drawing.Size(138, 30);
			this.btnDoIt.TabIndex = 5;
			this.btnDoIt.Text = "Do It";
			this.toolTip1.SetToolTip(this.btnDoIt, "Perform the selected task");
			this.btnDoIt.UseVisualStyleBackColor = false;
			this.btnDoIt.Click += new System.EventHandler(this.btnDoIt_Click);
			// 
			// pnlCompanyName
			// 
			this.pnlCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlCompanyName.Controls.Add(this.pnlTextBoxBackground);
			this.pnlCompanyName.Controls.Add(this.lblCompanyName);
			this.pnlCompanyName.Location = new System.Drawing.Point(0, 30);
			this.pnlCompanyName.Name = "pnlCompanyName";
			this.pnlCompanyName.Size = new System.Drawing.Size(696, 45);
			this.pnlCompanyName.TabIndex = 1;
			this.pnlCompanyName.Paint += new System.Windows.Forms.PaintEventHandler(this.enterCompanyNamePanel_Paint);
			this.pnlCompanyName.Resize += new System.EventHandler(this.enterCompanyNamePanel_Resize);
			// 
			// pnlTextBoxBackground
			// 
			this.pnlTextBoxBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlTextBoxBackground.BackColor = System.Drawing.Color.LightGray;
			this.pnlTextBoxBackground.Controls.Add(this.txtCompanyName);
			this.pnlTextBoxBackground.Location = new System.Drawing.Point(265, 1);
			this.pnlTextBoxBackground.Name = "pnlTextBoxBackground";
			this.pnlTextBoxBackground.Size = new System.Drawing.Size(385, 23);
			this.pnlTextBoxBackground.TabIndex = 48;
			// 
			// txtCompanyName
			// 
			this.txtCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCompanyName.BackColor = System.Drawing.Color.LightGray;
			this.txtCompanyName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtCompanyName.Location = new System.Drawing.Point(3, 4);
			this.txtCompanyName.MaxLength = 80;
			this.txtCompanyName.Name = "txtCompanyName";
			this.txtCompanyName.Size = new System.Drawing.Size(380, 18);
			this.txtCompanyName.TabIndex = 0;
			this.txtCompanyName.TextChanged += new System.EventHandler(this.txtCompanyName_TextChanged);
			// 
			// lblCompanyName
			// 
			this.lblCompanyName.AutoSize = true;
			this.lblCompanyName.ForeColor = System.Drawing.Color.White;
			this.lblCompanyName.Location = new System.Drawing.Point(38, 5);
			this.lblCompanyName.Name = "lblCompanyName";
			this.lblCompanyName.Size = new System.Drawing.Size(199, 17);
			this.lblCompanyName.TabIndex = 33;
			this.lblCompanyName.Text = "Enter the name for the company:";
			// 
			// cmbSqlLogins
			// 
			this.cmbSqlLogins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbSqlLogins.BackColor = System.Drawing.Color.LightGray;
			this.cmbSqlLogins.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSqlLogins.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmbSqlLogins.FormattingEnabled = true;
			this.cmbSqlLogins.Location = new System.Drawing.Point(264, 1);
			this.cmbSqlLogins.Name = "cmbSqlLogins";
			this.cmbSqlLogins.Size = new System.Drawing.Size(388, 25);
			this.cmbSqlLogins.Sorted = true;
			this.cmbSqlLogins.TabIndex = 1;
			// 
			// lblSqlLogins
			// 
			this.lblSqlLogins.AutoSize = true;
			this.lblSqlLogins.ForeColor = System.Drawing.Color.White;
			this.lblSqlLogins.Location = new System.Drawing.Point(38, 5);
			this.lblSqlLogins.Name = "lblSqlLogins";
			this.lblSqlLogins.Size = new System.Drawing.Size(195, 17);
			this.lblSqlLogins.TabIndex = 39;
			this.lblSqlLogins.Text = "Select a company administrator:";
			// 
			// pnlSelectDatabase
			// 
			this.pnlSelectDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSelectDatabase.Controls.Add(this.cmbDatabases);
			this.pnlSelectDatabase.Controls.Add(this.lblSelectDatabase);
			this.pnlSelectDatabase.Location = new System.Drawing.Point(0, 78);
			this.pnlSelectDatabase.Name = "pnlSelectDatabase";
			this.pnlSelectDatabase.Size = new System.Drawing.Size(696, 45);
			this.pnlSelectDatabase.TabIndex = 0;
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
			this.lblSelectDatabase.Size = new System.Drawing.Size(124, 17);
			this.lblSelectDatabase.TabIndex = 33;
			this.lblSelectDatabase.Text = "select database to...";
			// 
			// pnlSelectCompanyAdmin
			// 
			this.pnlSelectCompanyAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSelectCompanyAdmin.Controls.Add(this.cmbSqlLogins);
			this.pnlSelectCompanyAdmin.Controls.Add(this.lblSqlLogins);
			this.pnlSelectCompanyAdmin.Location = new System.Drawing.Point(0, 78);
			this.pnlSelectCompanyAdmin.Name = "pnlSelectCompanyAdmin";
			this.pnlSelectCompanyAdmin.Size = new System.Drawing.Size(696, 45);
			this.pnlSelectCompanyAdmin.TabIndex = 2;
			// 
			// btnDeleteAllDatabase
			// 
			this.btnDeleteAllDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeleteAllDatabase.BackColor = System.Drawing.Color.LightGray;
			this.btnDeleteAllDatabase.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnDeleteAllDatabase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDeleteAllDatabase.ForeColor = System.Drawing.Color.Black;
			this.btnDeleteAllDatabase.Location = new System.Drawing.Point(41, 387);
			this.btnDeleteAllDatabase.Name = "btnDeleteAllDatabase";
			this.btnDeleteAllDatabase.Size = new System.Drawing.Size(161, 30);
			this.btnDeleteAllDatabase.TabIndex = 46;
			this.btnDeleteAllDatabase.Text = "Delete All Databases";
			this.btnDeleteAllDatabase.UseVisualStyleBackColor = false;
			this.btnDeleteAllDatabase.Visible = false;
			this.btnDeleteAllDatabase.Click += new System.EventHandler(this.btnDeleteAllDatabase_Click);
			// 
			// scheduleSettings1
			// 
			this.scheduleSettings1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.scheduleSettings1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(100)))));
			this.scheduleSettings1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.scheduleSettings1.Location = new System.Drawing.Point(0, 175);
			this.scheduleSettings1.Name = "scheduleSettings1";
			this.scheduleSettings1.Size = new System.Drawing.Size(696, 148);
			this.scheduleSettings1.TabIndex = 3;
			// 
			// Deployment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(100)))));
			this.Controls.Add(this.btnDeleteAllDatabase);
			this.Controls.Add(this.lblOutput);
			this.Controls.Add(this.btnDoIt);
			this.Controls.Add(this.pnlCompanyName);
			this.Controls.Add(this.scheduleSettings1);
			this.Controls.Add(this.pnlSelectCompanyAdmin);
			this.Controls.Add(this.pnlSelectDatabase);
			this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "Deployment";
			this.Size = new System.Drawing.Size(696, 455);
			this.Load += new System.EventHandler(this.Deployment_Load);
			this.VisibleChanged += new System.EventHandler(this.Deployment_VisibleChanged);
			this.Resize += new System.EventHandler(this.Deployment_Resize);
			this.pnlCompanyName.ResumeLayout(false);
			this.pnlCompanyName.PerformLayout();
			this.pnlTextBoxBackground.ResumeLayout(false);
			this.pnlTextBoxBackground.PerformLayout();
			this.pnlSelectDatabase.ResumeLayout(false);
			this.pnlSelectDatabase.PerformLayout();
			this.pnlSelectCompanyAdmin.ResumeLayout(false);
			this.pnlSelectCompanyAdmin.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblOutput;
		private System.Windows.Forms.Button btnDoIt;
		private System.Windows.Forms.Panel pnlCompanyName;
		private System.Windows.Forms.TextBox txtCompanyName;
		private System.Windows.Forms.Label lblCompanyName;
		private System.Windows.Forms.Panel pnlSelectDatabase;
		private System.Windows.Forms.Label lblSelectDatabase;
		private System.Windows.Forms.ComboBox cmbDatabases;
		private System.Windows.Forms.ToolTip toolTip1;
		private ZalriRix.DatabaseAdministration.Common.ScheduleSettings scheduleSettings1;
		private System.Windows.Forms.ComboBox cmbSqlLogins;
		private System.Windows.Forms.Label lblSqlLogins;
		private System.Windows.Forms.Panel pnlTextBoxBackground;
		private System.Windows.Forms.Panel pnlSelectCompanyAdmin;
		private System.Windows.Forms.Button btnDeleteAllDatabase;
	}
}
