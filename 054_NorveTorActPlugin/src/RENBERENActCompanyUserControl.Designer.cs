namespace NorveTor.ActPlugin
{
    partial class RENBERENActCompanyUserControl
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
            this.createClientButton = new System.Windows.Forms.Button();
            this.createVendorButton = new System.Windows.Forms.Button();
            this.associationsListView = new System.Windows.Forms.ListView();
            this.serverNameHeader = new System.Windows.Forms.ColumnHeader();
            this.companyHeader = new System.Windows.Forms.ColumnHeader();
            this.typeHeader = new System.Windows.Forms.ColumnHeader();
            this.entityIDHeader = new System.Windows.Forms.ColumnHeader();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.associationsLabel = new System.Windows.Forms.Label();
            this.noAssociationsLabel = new System.Windows.Forms.Label();
            this.createJobButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // createClientButton
            // 
            this.createClientButton.Location = new System.Drawing.Point(425, 254);
            this.createClientButton.Margin = new System.Windows.Forms.Padding(4);
            this.createClientButton.Name = "createClientButton";
            this.createClientButton.Size = new System.Drawing.Size(155, 28);
            this.createClientButton.TabIndex = 3;
            this.createClientButton.Text = "Create client...";
            this.createClientButton.UseVisualStyleBackColor = true;
            this.createClientButton.Click += new System.EventHandler(this.CreateClientButtonClick);
            // 
            // createVendorButton
            // 
            this.createVendorButton.Location = new System.Drawing.Point(588, 254);
            this.createVendorButton.Margin = new System.Windows.Forms.Padding(4);
            this.createVendorButton.Name = "createVendorButton";
            this.createVendorButton.Size = new System.Drawing.Size(155, 28);
            this.createVendorButton.TabIndex = 4;
            this.createVendorButton.Text = "Create vendor...";
            this.createVendorButton.UseVisualStyleBackColor = true;
            this.createVendorButton.Click += new System.EventHandler(this.CreateVendorButtonClick);
            // 
            // associationsListView
            // 
            this.associationsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.serverNameHeader,
            this.companyHeader,
            this.typeHeader,
            this.entityIDHeader,
            this.nameHeader});
            this.associationsListView.FullRowSelect = true;
            this.associationsListView.Location = new System.Drawing.Point(21, 38);
            this.associationsListView.Margin = new System.Windows.Forms.Padding(4);
            this.associationsListView.MultiSelect = false;
            this.associationsListView.Name = "associationsListView";
            this.associationsListView.Size = new System.Drawing.Size(883, 207);
            this.associationsListView.TabIndex = 1;
            this.associationsListView.UseCompatibleStateImageBehavior = false;
            this.associationsListView.View = System.Windows.Forms.View.Details;
            this.associationsListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AssociationsListViewMouseClick);
            // 
            // serverNameHeader
            // 
            this.serverNameHeader.Text = "SQL Server Name";
            this.serverNameHeader.Width = 150;
            // 
            // companyHeader
            // 
            this.companyHeader.Text = "Sage 100 Contractor Company";
            this.companyHeader.Width = 240;
            // 
            // typeHeader
            // 
            this.typeHeader.Text = "Type";
            this.typeHeader.Width = 90;
            // 
            // entityIDHeader
            // 
            this.entityIDHeader.Text = "Number";
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "Name";
            this.nameHeader.Width = 240;
            // 
            // associationsLabel
            // 
            this.associationsLabel.AutoSize = true;
            this.associationsLabel.Location = new System.Drawing.Point(17, 15);
            this.associationsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.associationsLabel.Name = "associationsLabel";
            this.associationsLabel.Size = new System.Drawing.Size(241, 17);
            this.associationsLabel.TabIndex = 0;
            this.associationsLabel.Text = "Associations in Sage 100 Contractor:";
            // 
            // noAssociationsLabel
            // 
            this.noAssociationsLabel.AutoSize = true;
            this.noAssociationsLabel.BackColor = System.Drawing.SystemColors.Window;
            this.noAssociationsLabel.Location = new System.Drawing.Point(369, 122);
            this.noAssociationsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.noAssociationsLabel.Name = "noAssociationsLabel";
            this.noAssociationsLabel.Size = new System.Drawing.Size(165, 17);
            this.noAssociationsLabel.TabIndex = 2;
            this.noAssociationsLabel.Text = "No associations selected";
            // 
            // createJobButton
            // 
            this.createJobButton.Location = new System.Drawing.Point(751, 254);
            this.createJobButton.Margin = new System.Windows.Forms.Padding(4);
            this.createJobButton.Name = "createJobButton";
            this.createJobButton.Size = new System.Drawing.Size(155, 28);
            this.createJobButton.TabIndex = 5;
            this.createJobButton.Text = "Create job...";
            this.createJobButton.UseVisualStyleBackColor = true;
            this.createJobButton.Click += new System.EventHandler(this.CreateJobButtonClick);
            // 
            // RENBERENActCompanyUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.createJobButton);
            this.Controls.Add(this.noAssociationsLabel);
            this.Controls.Add(this.associationsLabel);
            this.Controls.Add(this.createClientButton);
            this.Controls.Add(this.createVendorButton);
            this.Controls.Add(this.associationsListView);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "RENBERENActCompanyUserControl";
            this.Size = new System.Drawing.Size(923, 366);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button createClientButton;
        private System.Windows.Forms.Button createVendorButton;
        private System.Windows.Forms.ListView associationsListView;
        private System.Windows.Forms.Label associationsLabel;
        private System.Windows.Forms.Label noAssociationsLabel;
        private System.Windows.Forms.ColumnHeader companyHeader;
        private System.Windows.Forms.ColumnHeader typeHeader;
        private System.Windows.Forms.ColumnHeader entityIDHeader;
        private System.Windows.Forms.ColumnHeader nameHeader;
        private System.Windows.Forms.Button createJobButton;
        private System.Windows.Forms.ColumnHeader serverNameHeader;
    }
}
