/*
 * Shows the server and company entries in the shared settings header in a grid where the user
 * ticks which ones are enabled. The constructor snapshots the current entries. On load the form
 * builds the Windows user name and runs the progress dialog, which adds entries to the header,
 * then binds the grid to the header's array. OK is accepted only when at least one entry is
 * enabled. Cancel, or any close without an OK result, puts the snapshot back into the header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.ExtensionMethods;

namespace NorveTor.ApiInterface.UI
{
    public class ApiSecuritySettingsForm : Form
    {
        #region Private Fields

        /// <summary>
        /// Set by OkButtonClick and read in OnFormClosing; false blocks any close whose
        /// DialogResult is OK.
        /// </summary>
        private bool _okToClose;

        /// <summary>
        /// Deep copies of the header entries as they were before this form changed anything, used
        /// to undo on cancel.
        /// </summary>
        private readonly List<S100CSQLApiAuthentication> _savedAuthentications = new List<S100CSQLApiAuthentication>();

        private string windowsUserName = string.Empty;

        private IContainer components;
        private Button cancelButton;
        private Button okButton;
        private DataGridView companyDataGridView;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewCheckBoxColumn enableAssociationColumn;
        private DataGridViewTextBoxColumn serverNameColumn;
        private DataGridViewTextBoxColumn companyColumn;
        private Label lblListDescription;
        private Button btnConnectToServer;
        private Label lblConnectToServer;
        private TextBox txtServerName;

        #endregion // #Region Private Fields

        #region Constructors

        /// <summary>
        /// Constructs an instance of this object
        /// </summary>
        public ApiSecuritySettingsForm()
        {
            InitializeComponent();
            // Runs before OnLoad, so the snapshot excludes entries the progress dialog adds later.
            SaveCurrentAuthenticationList();
        }

        #endregion //Constructors

        #region Private Methods

        /// <summary>
        /// Save a copy of the current list for use if Cancel is pressed
        /// </summary>
        private void SaveCurrentAuthenticationList()
        {
            // Clearing first keeps a repeated call from holding each entry twice.
            _savedAuthentications.Clear();

            S100CSQLApiAuthentication[] apiAuths = S100CSQLSettingsIO.GetHeader().ApiAuthentications;

            foreach (S100CSQLApiAuthentication apiAuth in apiAuths)
            {
                // Must do a deep copy of the authentications
                _savedAuthentications.Add(apiAuth.Copy());
            }
        }

        #endregion //Private Methods

        #region Public Methods

        /// <summary>
        /// Handle the load event
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            S100CSQLSettingsHelper.RestoreFormPosition(this);

            // An empty domain gives just "user"; otherwise domain "CORP" and user "ann" give
            // "CORP\ann".
            if (String.IsNullOrEmpty(Environment.UserDomainName))
            {
                this.windowsUserName = Environment.UserName;
            }
            else
            {
                this.windowsUserName = Environment.UserDomainName + @"\" + Environment.UserName;
            }

            // Appends to the designer text "Showing all companies where ", producing for example
            // "Showing all companies where CORP\ann is a user".
            lblListDescription.Text += this.windowsUserName + " is a user";

            // An empty server name makes the progress dialog search every SQL Server it lists
            // instead of one.
            LoadListView(string.Empty);

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Load the list view with authentication data for all available servers in backgroum thread
        /// </summary>
        private void LoadListView(string serverName)
        {
            bool foundACompany = false;

            // ShowDialog returns only after the background search finishes and the progress form
            // closes itself, so FoundACompany is final when read.
            using (ApiSecuritySettingFormProgress settingProgress = new ApiSecuritySettingFormProgress(serverName, this.windowsUserName))
            {
                settingProgress.ShowDialog();

                foundACompany = settingProgress.FoundACompany;
            }

            this.Cursor = Cursors.Default;
            // When nothing is found, the warning shown depends on whether all servers or one named
            // server were searched, and the grid keeps its previous data source.
            if (!foundACompany)
            {
                if (String.IsNullOrEmpty(serverName))
                {
                    System.Windows.Forms.MessageBox.Show(StringsCustomerFacing.RalviZoLogin_NoCompaniesFound_Message,
                        StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(StringsCustomerFacing.RalviZoLogin_NoCompaniesFoundOnAServer_Message,
                        StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            // set the data source for the data grid view
            companyDataGridView.DataSource = S100CSQLSettingsIO.GetHeader().ApiAuthentications;
        }

       /// <summary>
       /// Restore the Authentication List to its previous value
       /// </summary>
        void CancelButtonClick(object sender, EventArgs e)
        {
            // ToArray gives the header a new array built from the snapshot objects, dropping
            // entries added and undoing edits made since the constructor ran.
            S100CSQLSettingsIO.GetHeader().ApiAuthentications = _savedAuthentications.ToArray();
        }

        /// <summary>
        /// Validate we have a company enabled
        /// </summary>
        /// <returns></returns>
        private bool ValidateAtLeastOneCompanyEnabled()
        {
            bool oneEnabled = false;
            // An empty entry list leaves oneEnabled false, so the warning appears and false is
            // returned.
            foreach (S100CSQLApiAuthentication apiAuth in S100CSQLSettingsIO.GetHeader().ApiAuthentications)
            {
                if (apiAuth.Enabled)
                {
                    oneEnabled = true;
                    break;
                }
            }
            if (!oneEnabled)
            {
                System.Windows.Forms.MessageBox.Show(StringsCustomerFacing.RalviZoLogin_PromptToEnableCompany_Message,
                    StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Decide whether or not we want to close the form, validate a company is enabled and show a message
        /// </summary>
        void OkButtonClick(object sender, EventArgs e)
        {
            // The button sets the form's DialogResult, then this Click handler runs, and only
            // afterwards does OnFormClosing check the flag this handler stores.
            if (!ValidateAtLeastOneCompanyEnabled())
            {
                _okToClose = false;
                return;
            }
            _okToClose = true;
        }

        /// <summary>
        /// Handle the form closing event
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Both OK and the connect button carry DialogResult.OK, so either click reaches this
            // check; the close is cancelled unless the last OK click passed validation.
            if (this.DialogResult == DialogResult.OK)
            {
                if (!_okToClose)
                {
                    e.Cancel = true;
                }
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Handle the form closed event
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Cancel, the title-bar close, or any other result except OK restores the snapshot, so
            // closing without OK keeps none of the edits.
            if (this.DialogResult != DialogResult.OK)
            {
                S100CSQLSettingsIO.GetHeader().ApiAuthentications = _savedAuthentications.ToArray();
            }
            S100CSQLSettingsHelper.SaveFormPosition(this);
        }

        /// <summary>
        /// Load the companies of the server entered in the text box
        /// </summary>
        private void btnConnectToServer_Click(object sender, EventArgs e)
        {
            // if textbox is empty, do not connect, show warning
            if (txtServerName.Text.Length == 0)
            {
                // Only a completely empty box is rejected; text made only of spaces is passed on
                // as a server name.
                System.Windows.Forms.MessageBox.Show(StringsCustomerFacing.RalviZoLogin_PromptToEnableCompany_Message,
                    StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Searches only the typed server. New entries are added to the header, and the grid is
            // rebound only when that server returns a company.
            LoadListView(txtServerName.Text);
        }

        /// <summary>
        /// Make sure this form is visible after showing it.
        /// </summary>
        private void ApiSecuritySettingsForm_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion // #Region Public Methods

        /// <summary>
        /// Of the columns created here, only enableAssociationColumn, serverNameColumn and
        /// companyColumn are added to the grid. They bind to the Enabled, ServerName and Company
        /// properties, and only Enabled is editable.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.companyDataGridView = new DataGridView();
            this.enableAssociationColumn = new DataGridViewCheckBoxColumn();
            this.serverNameColumn = new DataGridViewTextBoxColumn();
            this.companyColumn = new DataGridViewTextBoxColumn();
            this.lblListDescription = new Label();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.btnConnectToServer = new Button();
            this.lblConnectToServer = new Label();
            this.txtServerName = new TextBox();
            ((ISupportInitialize)(this.companyDataGridView)).BeginInit();
            this.SuspendLayout();
            //
            // cancelButton
            //
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(601, 233);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.CancelButtonClick);
            //
            // okButton
            //
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(520, 233);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButtonClick);
            //
            // companyDataGridView
            //
            this.companyDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.companyDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.companyDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.companyDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.enableAssociationColumn,
                this.serverNameColumn,
                this.companyColumn});
            this.companyDataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this.companyDataGridView.Location = new Point(12, 91);
            this.companyDataGridView.MultiSelect = false;
            this.companyDataGridView.Name = "companyDataGridView";
            this.companyDataGridView.RowHeadersVisible = false;
            this.companyDataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.companyDataGridView.Size = new Size(664, 136);
            this.companyDataGridView.TabIndex = 2;
            //
            // enableAssociationColumn
            //
            this.enableAssociationColumn.DataPropertyName = "Enabled";
            this.enableAssociationColumn.HeaderText = "Enable";
            this.enableAssociationColumn.MinimumWidth = 40;
            this.enableAssociationColumn.Name = "enableAssociationColumn";
            this.enableAssociationColumn.Width = 60;
            //
            // serverNameColumn
            //
            this.serverNameColumn.DataPropertyName = "ServerName";
            this.serverNameColumn.HeaderText = "SQL Server Name";
            this.serverNameColumn.MinimumWidth = 75;
            this.serverNameColumn.Name = "serverNameColumn";
            this.serverNameColumn.ReadOnly = true;
            this.serverNameColumn.Width = 300;
            //
            // companyColumn
            //
            this.companyColumn.DataPropertyName = "Company";
            this.companyColumn.HeaderText = "Company";
            this.companyColumn.MinimumWidth = 100;
            this.companyColumn.Name = "companyColumn";
            this.companyColumn.ReadOnly = true;
            this.companyColumn.Width = 300;
            //
            // lblListDescription
            //
            this.lblListDescription.AutoSize = true;
            this.lblListDescription.Location = new Point(21, 66);
            this.lblListDescription.Name = "lblListDescription";
            this.lblListDescription.Size = new Size(150, 13);
            this.lblListDescription.TabIndex = 3;
            this.lblListDescription.Text = "Showing all companies where ";
            //
            // dataGridViewCheckBoxColumn1
            //
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "Enabled";
            this.dataGridViewCheckBoxColumn1.HeaderText = "Enable";
            this.dataGridViewCheckBoxColumn1.MinimumWidth = 40;
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 60;
            //
            // dataGridViewTextBoxColumn1
            //
            this.dataGridViewTextBoxColumn1.DataPropertyName = "ServerName";
            this.dataGridViewTextBoxColumn1.HeaderText = "SQL Server Name";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 75;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 300;
            //
            // dataGridViewTextBoxColumn2
            //
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Company";
            this.dataGridViewTextBoxColumn2.HeaderText = "Company";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 100;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 250;
            //
            // dataGridViewTextBoxColumn3
            //
            this.dataGridViewTextBoxColumn3.DataPropertyName = "UserName";
            this.dataGridViewTextBoxColumn3.HeaderText = "User Name";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 40;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 136;
            //
            // dataGridViewTextBoxColumn4
            //
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Password";
            this.dataGridViewTextBoxColumn4.HeaderText = "Password";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 40;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 136;
            //
            // btnConnectToServer
            //
            this.btnConnectToServer.DialogResult = DialogResult.OK;
            this.btnConnectToServer.Location = new Point(257, 22);
            this.btnConnectToServer.Name = "btnConnectToServer";
            this.btnConnectToServer.Size = new Size(132, 23);
            this.btnConnectToServer.TabIndex = 4;
            this.btnConnectToServer.Text = "Connect To Server";
            this.btnConnectToServer.UseVisualStyleBackColor = true;
            this.btnConnectToServer.Click += new EventHandler(this.btnConnectToServer_Click);
            //
            // lblConnectToServer
            //
            this.lblConnectToServer.AutoSize = true;
            this.lblConnectToServer.Location = new Point(395, 9);
            this.lblConnectToServer.Name = "lblConnectToServer";
            this.lblConnectToServer.Size = new Size(169, 13);
            this.lblConnectToServer.TabIndex = 5;
            this.lblConnectToServer.Text = "SQL Server Name not listed below";
            //
            // txtServerName
            //
            this.txtServerName.Location = new Point(393, 25);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.Size = new Size(283, 20);
            this.txtServerName.TabIndex = 6;
            //
            // ApiSecuritySettingsForm
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(688, 268);
            this.Controls.Add(this.txtServerName);
            this.Controls.Add(this.lblConnectToServer);
            this.Controls.Add(this.btnConnectToServer);
            this.Controls.Add(this.lblListDescription);
            this.Controls.Add(this.companyDataGridView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(600, 200);
            this.Name = "ApiSecuritySettingsForm";
            this.ShowIcon = false;
            this.Text = "Sage 100 Contractor - Company Settings";
            this.Shown += new EventHandler(this.ApiSecuritySettingsForm_Shown);
            ((ISupportInitialize)(this.companyDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
