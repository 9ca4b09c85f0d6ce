namespace PelraRo.Licensing.UI
{
    partial class LicenseCheckOutForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Available", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Unavailable", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Available", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("Unavailable", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseCheckOutForm));
            chklistAvailableLicenses = new System.Windows.Forms.ListView();
            ciNameColumn = new System.Windows.Forms.ColumnHeader();
            btnCheckOut = new System.Windows.Forms.Button();
            btnCheckIn = new System.Windows.Forms.Button();
            chklistCheckedOutLicenses = new System.Windows.Forms.ListView();
            coNameColumn = new System.Windows.Forms.ColumnHeader();
            lblAvailbaleLicenses = new System.Windows.Forms.Label();
            lblCheckedOutLicenses = new System.Windows.Forms.Label();
            btnSelectAllAvailable = new System.Windows.Forms.Button();
            btnSelectAllCheckedOut = new System.Windows.Forms.Button();
            btnSelectNoneAvailable = new System.Windows.Forms.Button();
            btnSelectNoneCheckedOut = new System.Windows.Forms.Button();
            btnClose = new System.Windows.Forms.Button();
            btnHelp = new System.Windows.Forms.Button();
            lblHowTo = new System.Windows.Forms.Label();
            btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chklistAvailableLicenses
            // 
            this.chklistAvailableLicenses.CheckBoxes = true;
            this.chklistAvailableLicenses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.ciNameColumn });
            listViewGroup1.Header = "Available";
            listViewGroup1.Name = "grpServerAvail";
            listViewGroup2.Header = "Unavailable";
            listViewGroup2.Name = "grpServerUnavail";
            this.chklistAvailableLicenses.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] { listViewGroup1, listViewGroup2 });
            this.chklistAvailableLicenses.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.chklistAvailableLicenses.Location = new System.Drawing.Point(12, 82);
            this.chklistAvailableLicenses.Name = "chklistAvailableLicenses";
            this.chklistAvailableLicenses.Size = new System.Drawing.Size(266, 244);
            this.chklistAvailableLicenses.TabIndex = 0;
            this.chklistAvailableLicenses.UseCompatibleStateImageBehavior = false;
            this.chklistAvailableLicenses.View = System.Windows.Forms.View.Details;
            this.chklistAvailableLicenses.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklistAvailableLicenses_ItemCheck);
            // 
            // ciNameColumn
            // 
            this.ciNameColumn.Text = "License Name";
            this.ciNameColumn.Width = 260;
            // 
            // btnCheckOut
            // 
            this.btnCheckOut.Location = new System.Drawing.Point(303, 122);
            this.btnCheckOut.Name = "btnCheckOut";
            this.btnCheckOut.Size = new System.Drawing.Size(128, 36);
            this.btnCheckOut.TabIndex = 1;
            this.btnCheckOut.Text = "Check Out -->";
            this.btnCheckOut.UseVisualStyleBackColor = true;
            this.btnCheckOut.Click += new System.EventHandler(this.btnCheckOut_Click);
            // 
            // btnCheckIn
            // 
            this.btnCheckIn.Location = new System.Drawing.Point(303, 174);
            this.btnCheckIn.Name = "btnCheckIn";
            this.btnCheckIn.Size = new System.Drawing.Size(128, 36);
            this.btnCheckIn.TabIndex = 2;
            this.btnCheckIn.Text = "<-- Check In";
            this.btnCheckIn.UseVisualStyleBackColor = true;
            this.btnCheckIn.Click += new System.EventHandler(this.btnCheckIn_Click);
            // 
            // chklistCheckedOutLicenses
            // 
            this.chklistCheckedOutLicenses.CheckBoxes = true;
            this.chklistCheckedOutLicenses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.coNameColumn });
            listViewGroup3.Header = "Available";
            listViewGroup3.Name = "grpCheckedOutAvail";
            listViewGroup4.Header = "Unavailable";
            listViewGroup4.Name = "grpCheckedOutUnavail";
            this.chklistCheckedOutLicenses.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] { listViewGroup3, listViewGroup4 });
            this.chklistCheckedOutLicenses.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.chklistCheckedOutLicenses.Location = new System.Drawing.Point(457, 82);
            this.chklistCheckedOutLicenses.Name = "chklistCheckedOutLicenses";
            this.chklistCheckedOutLicenses.Size = new System.Drawing.Size(266, 244);
            this.chklistCheckedOutLicenses.TabIndex = 3;
            this.chklistCheckedOutLicenses.UseCompatibleStateImageBehavior = false;
            this.chklistCheckedOutLicenses.View = System.Windows.Forms.View.Details;
            this.chklistCheckedOutLicenses.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklistCheckedOutLicenses_ItemCheck);
            // 
            // coNameColumn
            // 
            this.coNameColumn.Text = "License Name";
            this.coNameColumn.Width = 260;
            // 
            // lblAvailbaleLicenses
            // 
            this.lblAvailbaleLicenses.AutoSize = true;
            this.lblAvailbaleLicenses.Location = new System.Drawing.Point(13, 60);
            this.lblAvailbaleLicenses.Name = "lblAvailbaleLicenses";
            this.lblAvailbaleLicenses.Size = new System.Drawing.Size(89, 13);
            this.lblAvailbaleLicenses.TabIndex = 4;
            this.lblAvailbaleLicenses.Text = "Server Licenses: ";
            // 
            // lblCheckedOutLicenses
            // 
            this.lblCheckedOutLicenses.AutoSize = true;
            this.lblCheckedOutLicenses.Location = new System.Drawing.Point(458, 60);
            this.lblCheckedOutLicenses.Name = "lblCheckedOutLicenses";
            this.lblCheckedOutLicenses.Size = new System.Drawing.Size(121, 13);
            this.lblCheckedOutLicenses.TabIndex = 5;
            this.lblCheckedOutLicenses.Text = "Checked Out Licenses: ";
            // 
            // btnSelectAllAvailable
            // 
            this.btnSelectAllAvailable.Location = new System.Drawing.Point(12, 333);
            this.btnSelectAllAvailable.Name = "btnSelectAllAvailable";
            this.btnSelectAllAvailable.Size = new System.Drawing.Size(78, 30);
            this.btnSelectAllAvailable.TabIndex = 6;
            this.btnSelectAllAvailable.Text = "Select All";
            this.btnSelectAllAvailable.UseVisualStyleBackColor = true;
            this.btnSelectAllAvailable.Click += new System.EventHandler(this.btnSelectAllAvailable_Click);
            // 
            // btnSelectAllCheckedOut
            // 
            this.btnSelectAllCheckedOut.Location = new System.Drawing.Point(457, 333);
            this.btnSelectAllCheckedOut.Name = "btnSelectAllCheckedOut";
            this.btnSelectAllCheckedOut.Size = new System.Drawing.Size(78, 30);
            this.btnSelectAllCheckedOut.TabIndex = 7;
            this.btnSelectAllCheckedOut.Text = "Select All";
            this.btnSelectAllCheckedOut.UseVisualStyleBackColor = true;
            this.btnSelectAllCheckedOut.Click += new System.EventHandler(this.btnSelectAllCheckedOut_Click);
            // 
            // btnSelectNoneAvailable
            // 
            this.btnSelectNoneAvailable.Location = new System.Drawing.Point(96, 333);
            this.btnSelectNoneAvailable.Name = "btnSelectNoneAvailable";
            this.btnSelectNoneAvailable.Size = new System.Drawing.Size(78, 30);
            this.btnSelectNoneAvailable.TabIndex = 8;
            this.btnSelectNoneAvailable.Text = "Select None";
            this.btnSelectNoneAvailable.UseVisualStyleBackColor = true;
            this.btnSelectNoneAvailable.Click += new System.EventHandler(this.btnSelectNoneAvailable_Click);
            // 
            // btnSelectNoneCheckedOut
            // 
            this.btnSelectNoneCheckedOut.Location = new System.Drawing.Point(541, 332);
            this.btnSelectNoneCheckedOut.Name = "btnSelectNoneCheckedOut";
            this.btnSelectNoneCheckedOut.Size = new System.Drawing.Size(78, 30);
            this.btnSelectNoneCheckedOut.TabIndex = 9;
            this.btnSelectNoneCheckedOut.Text = "Select None";
            this.btnSelectNoneCheckedOut.UseVisualStyleBackColor = true;
            this.btnSelectNoneCheckedOut.Click += new System.EventHandler(this.btnSelectNoneCheckedOut_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(561, 400);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(78, 30);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(645, 400);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(78, 30);
            this.btnHelp.TabIndex = 11;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // lblHowTo
            // 
            this.lblHowTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHowTo.Location = new System.Drawing.Point(16, 13);
            this.lblHowTo.Name = "lblHowTo";
            this.lblHowTo.Size = new System.Drawing.Size(707, 30);
            this.lblHowTo.TabIndex = 12;
            this.lblHowTo.Text = resources.GetString("lblHowTo.Text");
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(477, 400);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(78, 30);
            this.btnRefresh.TabIndex = 13;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // LicenseCheckOutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(738, 437);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.lblHowTo);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSelectNoneCheckedOut);
            this.Controls.Add(this.btnSelectNoneAvailable);
            this.Controls.Add(this.btnSelectAllCheckedOut);
            this.Controls.Add(this.btnSelectAllAvailable);
            this.Controls.Add(this.lblCheckedOutLicenses);
            this.Controls.Add(this.lblAvailbaleLicenses);
            this.Controls.Add(this.chklistCheckedOutLicenses);
            this.Controls.Add(this.btnCheckIn);
            this.Controls.Add(this.btnCheckOut);
            this.Controls.Add(this.chklistAvailableLicenses);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseCheckOutForm";
            this.Text = "License Check In/Out";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView chklistAvailableLicenses;
        private System.Windows.Forms.Button btnCheckOut;
        private System.Windows.Forms.Button btnCheckIn;
        private System.Windows.Forms.ListView chklistCheckedOutLicenses;
        private System.Windows.Forms.Label lblAvailbaleLicenses;
        private System.Windows.Forms.Label lblCheckedOutLicenses;
        private System.Windows.Forms.Button btnSelectAllAvailable;
        private System.Windows.Forms.Button btnSelectAllCheckedOut;
        private System.Windows.Forms.Button btnSelectNoneAvailable;
        private System.Windows.Forms.Button btnSelectNoneCheckedOut;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label lblHowTo;
        private System.Windows.Forms.ColumnHeader ciNameColumn;
        private System.Windows.Forms.ColumnHeader coNameColumn;
        private System.Windows.Forms.Button btnRefresh;
    }
}
