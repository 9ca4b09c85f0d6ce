namespace ZalriRix.DatabaseAdministration.Archive_Tab
{
    partial class Archive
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

        private void InitializeComponent()
        {
            this.lblSelectDatabase = new System.Windows.Forms.Label();
            this.cmbDatabases = new System.Windows.Forms.ComboBox();
            this.lblYear = new System.Windows.Forms.Label();
            this.chkIncludePayroll = new System.Windows.Forms.CheckBox();
            this.pnlPayrollOptions = new System.Windows.Forms.Panel();
            this.lblArchiveName = new System.Windows.Forms.Label();
            this.txtArchiveName = new System.Windows.Forms.TextBox();
            this.lblEmployeeRemoval = new System.Windows.Forms.Label();
            this.chkApproveEachEmployeeRemoval = new System.Windows.Forms.CheckBox();
            this.btnArchive = new System.Windows.Forms.Button();
            this.lblOutput = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pnlPayrollOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSelectDatabase
            // 
            this.lblSelectDatabase.AutoSize = true;
            this.lblSelectDatabase.ForeColor = System.Drawing.Color.White;
            this.lblSelectDatabase.Location = new System.Drawing.Point(38, 19);
            this.lblSelectDatabase.Name = "lblSelectDatabase";
            this.lblSelectDatabase.Size = new System.Drawing.Size(199, 17);
            this.lblSelectDatabase.TabIndex = 10;
            this.lblSelectDatabase.Text = "Select the company to archive:";
            // 
            // cmbDatabases
            // 
            this.cmbDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDatabases.BackColor = System.Drawing.Color.LightGray;
            this.cmbDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbDatabases.FormattingEnabled = true;
            this.cmbDatabases.Location = new System.Drawing.Point(264, 15);
            this.cmbDatabases.Name = "cmbDatabases";
            this.cmbDatabases.Size = new System.Drawing.Size(388, 25);
            this.cmbDatabases.Sorted = true;
            this.cmbDatabases.TabIndex = 0;
            this.cmbDatabases.SelectedIndexChanged += new System.EventHandler(this.cmbDatabases_SelectedIndexChanged);
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.ForeColor = System.Drawing.Color.White;
            this.lblYear.Location = new System.Drawing.Point(261, 50);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(0, 17);
            this.lblYear.TabIndex = 11;
            // 
            // chkIncludePayroll
            // 
            this.chkIncludePayroll.AutoSize = true;
            this.chkIncludePayroll.ForeColor = System.Drawing.Color.White;
            this.chkIncludePayroll.Location = new System.Drawing.Point(264, 80);
            this.chkIncludePayroll.Name = "chkIncludePayroll";
            this.chkIncludePayroll.Size = new System.Drawing.Size(260, 21);
            this.chkIncludePayroll.TabIndex = 1;
            this.chkIncludePayroll.Text = "Archive the year's payroll records as well";
            this.chkIncludePayroll.UseVisualStyleBackColor = true;
            // 
            // pnlPayrollOptions
            // 
            this.pnlPayrollOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPayrollOptions.Controls.Add(this.chkApproveEachEmployeeRemoval);
            this.pnlPayrollOptions.Controls.Add(this.lblEmployeeRemoval);
            this.pnlPayrollOptions.Controls.Add(this.txtArchiveName);
            this.pnlPayrollOptions.Controls.Add(this.lblArchiveName);
            this.pnlPayrollOptions.Location = new System.Drawing.Point(0, 75);
            this.pnlPayrollOptions.Name = "pnlPayrollOptions";
            this.pnlPayrollOptions.Size = new System.Drawing.Size(696, 290);
            this.pnlPayrollOptions.TabIndex = 2;
            // 
            // lblArchiveName
            // 
            this.lblArchiveName.AutoSize = true;
            this.lblArchiveName.ForeColor = System.Drawing.Color.White;
            this.lblArchiveName.Location = new System.Drawing.Point(38, 9);
            this.lblArchiveName.Name = "lblArchiveName";
            this.lblArchiveName.Size = new System.Drawing.Size(199, 17);
            this.lblArchiveName.TabIndex = 12;
            this.lblArchiveName.Text = "Name of the archive company:";
            // 
            // txtArchiveName
            // 
            this.txtArchiveName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArchiveName.BackColor = System.Drawing.Color.LightGray;
            this.txtArchiveName.Location = new System.Drawing.Point(264, 5);
            this.txtArchiveName.Name = "txtArchiveName";
            this.txtArchiveName.Size = new System.Drawing.Size(388, 25);
            this.txtArchiveName.TabIndex = 0;
            this.txtArchiveName.TextChanged += new System.EventHandler(this.txtArchiveName_TextChanged);
            this.txtArchiveName.Leave += new System.EventHandler(this.txtArchiveName_Leave);
            // 
            // lblEmployeeRemoval
            // 
            this.lblEmployeeRemoval.AutoSize = true;
            this.lblEmployeeRemoval.ForeColor = System.Drawing.Color.White;
            this.lblEmployeeRemoval.Location = new System.Drawing.Point(38, 44);
            this.lblEmployeeRemoval.Name = "lblEmployeeRemoval";
            this.lblEmployeeRemoval.Size = new System.Drawing.Size(420, 17);
            this.lblEmployeeRemoval.TabIndex = 13;
            this.lblEmployeeRemoval.Text = "After archiving, remove these employees from the current company:";
            // 
            // chkApproveEachEmployeeRemoval
            // 
            this.chkApproveEachEmployeeRemoval.AutoSize = true;
            this.chkApproveEachEmployeeRemoval.ForeColor = System.Drawing.Color.White;
            this.chkApproveEachEmployeeRemoval.Location = new System.Drawing.Point(264, 240);
            this.chkApproveEachEmployeeRemoval.Name = "chkApproveEachEmployeeRemoval";
            this.chkApproveEachEmployeeRemoval.Size = new System.Drawing.Size(260, 21);
            this.chkApproveEachEmployeeRemoval.TabIndex = 6;
            this.chkApproveEachEmployeeRemoval.Text = "Ask before removing each employee";
            this.chkApproveEachEmployeeRemoval.UseVisualStyleBackColor = true;
            // 
            // btnArchive
            // 
            this.btnArchive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnArchive.BackColor = System.Drawing.Color.LightGray;
            this.btnArchive.Enabled = false;
            this.btnArchive.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnArchive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnArchive.ForeColor = System.Drawing.Color.Black;
            this.btnArchive.Location = new System.Drawing.Point(465, 387);
            this.btnArchive.Name = "btnArchive";
            this.btnArchive.Size = new System.Drawing.Size(188, 30);
            this.btnArchive.TabIndex = 3;
            this.btnArchive.Text = "Archive";
            this.btnArchive.UseVisualStyleBackColor = false;
            this.btnArchive.Click += new System.EventHandler(this.btnArchive_Click);
            // 
            // lblOutput
            // 
            this.lblOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblOutput.AutoSize = true;
            this.lblOutput.ForeColor = System.Drawing.Color.Khaki;
            this.lblOutput.Location = new System.Drawing.Point(38, 427);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(55, 17);
            this.lblOutput.TabIndex = 14;
            this.lblOutput.Text = "output...";
            this.lblOutput.UseMnemonic = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar1.Location = new System.Drawing.Point(41, 393);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(388, 18);
            this.progressBar1.TabIndex = 15;
            this.progressBar1.Visible = false;
            // 
            // Archive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(100)))));
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.btnArchive);
            this.Controls.Add(this.pnlPayrollOptions);
            this.Controls.Add(this.chkIncludePayroll);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.cmbDatabases);
            this.Controls.Add(this.lblSelectDatabase);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Archive";
            this.Size = new System.Drawing.Size(696, 455);
            this.VisibleChanged += new System.EventHandler(this.Archive_VisibleChanged);
            this.pnlPayrollOptions.ResumeLayout(false);
            this.pnlPayrollOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSelectDatabase;
        private System.Windows.Forms.ComboBox cmbDatabases;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.CheckBox chkIncludePayroll;
        private System.Windows.Forms.Panel pnlPayrollOptions;
        private System.Windows.Forms.Label lblArchiveName;
        private System.Windows.Forms.TextBox txtArchiveName;
        private System.Windows.Forms.Label lblEmployeeRemoval;
        private System.Windows.Forms.CheckBox chkApproveEachEmployeeRemoval;
        private System.Windows.Forms.Button btnArchive;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
