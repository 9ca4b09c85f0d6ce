namespace ZalriRix.DatabaseAdministration.UpgradeDatabases_Tab
{
    partial class UpgradeDatabases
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
            components = new System.ComponentModel.Container();
            btnUpgradeDatabases = new System.Windows.Forms.Button();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            lblOutput = new System.Windows.Forms.Label();
            btnCancel = new System.Windows.Forms.Button();
            lblCurrentAppVersion = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            smbListView1 = new ZalriRix.DatabaseAdministration.Common.SMBListView(components);
            btnClearAllSelections = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // btnUpgradeDatabases
            // 
            btnUpgradeDatabases.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnUpgradeDatabases.BackColor = System.Drawing.Color.LightGray;
            btnUpgradeDatabases.FlatAppearance.BorderColor = System.Drawing.Color.White;
            btnUpgradeDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnUpgradeDatabases.ForeColor = System.Drawing.Color.Black;
            btnUpgradeDatabases.Location = new System.Drawing.Point(505, 387);
            btnUpgradeDatabases.Name = "btnUpgradeDatabases";
            btnUpgradeDatabases.Size = new System.Drawing.Size(148, 30);
            btnUpgradeDatabases.TabIndex = 1;
            btnUpgradeDatabases.Text = "Upgrade Databases";
            toolTip1.SetToolTip(btnUpgradeDatabases, "Upgrade the selected company databases to the current version");
            btnUpgradeDatabases.UseVisualStyleBackColor = false;
            btnUpgradeDatabases.Click += this.btnUpgradeDatabases_Click;
            // 
            // lblOutput
            // 
            lblOutput.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblOutput.AutoSize = true;
            lblOutput.ForeColor = System.Drawing.Color.Khaki;
            lblOutput.Location = new System.Drawing.Point(38, 427);
            lblOutput.Name = "lblOutput";
            lblOutput.Size = new System.Drawing.Size(55, 17);
            lblOutput.TabIndex = 26;
            lblOutput.Text = "output...";
            lblOutput.UseMnemonic = false;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            btnCancel.BackColor = System.Drawing.Color.LightGray;
            btnCancel.Enabled = false;
            btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
            btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnCancel.ForeColor = System.Drawing.Color.Black;
            btnCancel.Location = new System.Drawing.Point(423, 387);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(76, 30);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += this.btnCancel_Click;
            // 
            // lblCurrentAppVersion
            // 
            lblCurrentAppVersion.AutoSize = true;
            lblCurrentAppVersion.ForeColor = System.Drawing.Color.White;
            lblCurrentAppVersion.Location = new System.Drawing.Point(422, 38);
            lblCurrentAppVersion.Name = "lblCurrentAppVersion";
            lblCurrentAppVersion.Size = new System.Drawing.Size(199, 17);
            lblCurrentAppVersion.TabIndex = 29;
            lblCurrentAppVersion.Text = "<<current application version>>";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = System.Drawing.Color.White;
            label4.Location = new System.Drawing.Point(38, 38);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(384, 17);
            label4.TabIndex = 28;
            label4.Text = "Upgrade company databases to the current database version of";
            // 
            // smbListView1
            // 
            smbListView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            smbListView1.AutoArrange = false;
            smbListView1.BackColor = System.Drawing.Color.LightGray;
            smbListView1.CheckBoxes = true;
            smbListView1.FullRowSelect = true;
            smbListView1.GridLines = true;
            smbListView1.Location = new System.Drawing.Point(41, 77);
            smbListView1.Name = "smbListView1";
            smbListView1.ShowGroups = false;
            smbListView1.Size = new System.Drawing.Size(611, 268);
            smbListView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            smbListView1.TabIndex = 0;
            smbListView1.UseCompatibleStateImageBehavior = false;
            smbListView1.View = System.Windows.Forms.View.Details;
            smbListView1.ColumnWidthChanged += this.smbListView1_ColumnWidthChanged;
            smbListView1.ItemChecked += this.smbListView1_ItemChecked;
            // 
            // btnClearAllSelections
            // 
            btnClearAllSelections.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnClearAllSelections.BackColor = System.Drawing.Color.LightGray;
            btnClearAllSelections.FlatAppearance.BorderColor = System.Drawing.Color.White;
            btnClearAllSelections.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnClearAllSelections.ForeColor = System.Drawing.Color.Black;
            btnClearAllSelections.Location = new System.Drawing.Point(40, 387);
            btnClearAllSelections.Name = "btnClearAllSelections";
            btnClearAllSelections.Size = new System.Drawing.Size(82, 30);
            btnClearAllSelections.TabIndex = 3;
            btnClearAllSelections.Text = "Clear All";
            toolTip1.SetToolTip(btnClearAllSelections, "Clear all selections in the company list above");
            btnClearAllSelections.UseVisualStyleBackColor = false;
            btnClearAllSelections.Click += this.btnClearAllSelections_Click;
            // 
            // UpgradeDatabases
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.FromArgb(0, 127, 100);
            Controls.Add(btnClearAllSelections);
            Controls.Add(lblCurrentAppVersion);
            Controls.Add(label4);
            Controls.Add(btnCancel);
            Controls.Add(lblOutput);
            Controls.Add(btnUpgradeDatabases);
            Controls.Add(smbListView1);
            Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Name = "UpgradeDatabases";
            Size = new System.Drawing.Size(696, 455);
            Load += this.UpgradeDatabases_Load;
            VisibleChanged += this.UpgradeDatabases_VisibleChanged;
            Paint += this.UpgradeDatabases_Paint;
            Resize += this.UpgradeDatabases_Resize;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Common.SMBListView smbListView1;
        private System.Windows.Forms.Button btnUpgradeDatabases;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblCurrentAppVersion;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnClearAllSelections;
    }
}
